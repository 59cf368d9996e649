/*
 * Carries an employee asset allocation form: an asset search box, the employee and validity
 * period, separate allocation and de-allocation remarks, and the fields of the selected item and
 * of existing allocation records. AllocationRemarks and DeAllocationRemarks share the display
 * label Remarks, so generated labels cannot tell them apart, and Remarks is a third, unlabelled
 * field.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class EmployeeAssetAllocation
    {
        [Display(Name = "Search Here Only Assets")]
        public string SearchItem { get; set; }

        
        [Display(Name = "EmployeeId/Name")]
        public string Employeeid { get; set; }

        /// <summary>
        /// Validfrom and Validupto are strings, and no member here checks that the start is not
        /// after the end.
        /// </summary>
        [Display(Name = "Valid From")]
        public string Validfrom { get; set; }

        [Display(Name = "Valid UpTo")]
        public string Validupto { get; set; }

        [Display(Name = "Remarks")]
        public string AllocationRemarks { get; set; }

        [Display(Name = "Remarks")]
        public string DeAllocationRemarks { get; set; }

        public string EmpRefno { get; set; }

        public string EmpCCCode { get; set; }

        public List<Employees> EmployeeList { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public string Specification { get; set; }

        public string Units { get; set; }

        public string Rid { get; set; }

        public string Createdby { get; set; }

        public string RoleID { get; set; }

        public string Empname { get; set; }

        public string AllocationRefno { get; set; }

        public string DeAllocationRefno { get; set; }

        public string AllocationStatus { get; set; }

        public string DeAllocationStatus { get; set; }

        public string MOID { get; set; }

        public string Appstatus { get; set; }

        public string Remarks { get; set; }

        public string Allocationtype { get; set; }

        public List<AllocationType> AllocationList { get; set; }
    }

    /// <summary>
    /// One option of EmployeeList, pairing the employee identifier with the name shown.
    /// </summary>
    public class Employees
    {
        public string Employeeid { get; set; }
        public string EmployeeName { get; set; }
    }
}
