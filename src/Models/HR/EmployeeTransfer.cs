/*
 * Models moving an employee between cost centers: who moves, the from and to codes, the relieving
 * and joining dates and remarks, plus destination options and workflow fields such as status and
 * return notes. Every value is a string, including RoleID and MOID.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.HR
{
    public class EmployeeTransfer
    {
        /// <summary>
        /// The label lets this one field take either an id or a name, so its content is not
        /// guaranteed to be an id.
        /// </summary>
        [Display(Name = "Search By EmployeeId/Name")]
        public string EmployeeId { get; set; }


        [Display(Name = "Transfer From CostCenter")]
        public string FromCC { get; set; }

        [Display(Name = "Transfer To CostCenter")]
        public string ToCC { get; set; }

        [Display(Name = "Relieving CostCenter Date")]
        public string RelievingDate { get; set; }

        [Display(Name = "Joining CostCenter Date")]
        public string JoiningDate { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        public string EmpRefNo { get; set; }

        public string FirstName { get; set; }

        public List<ToCCCode> ToCCCodelist { get; set; }

        public string Createdby { get; set; }

        public string RoleID { get; set; }

        public string lid { get; set; }

        public string EmployeeName { get; set; }

        public string Status { get; set; }

        public string MOID { get; set; }

        public string ReturnNotes { get; set; }
    }

    public class ToCCCode
    {
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }

    }
}
