/*
 * Holds one employee transfer from one CC to another, with relieving and joining dates, remarks,
 * employee names, ToCCCode choices and approval fields. Every scalar here is a string, RoleID and
 * MOID included, unlike the int RoleID and MOID in other entities.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmployeeTransfer
    {
        public string EmployeeId { get; set; }
        public string FromCC { get; set; }
        public string ToCC { get; set; }
        public string RelievingDate { get; set; }
        public string JoiningDate { get; set; }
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
}
