/*
 * Holds one item's allocation to an employee: search text, employee and item details, validity
 * dates, separate allocation and de-allocation remarks, reference numbers and statuses, plus
 * employee and allocation-type option lists.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class EmployeeAssetAllocation
    {
        public string SearchItem { get; set; }
        public string Employeeid { get; set; }
        /// <summary>
        /// Validfrom and Validupto are strings, so this class enforces no ordering between them.
        /// </summary>
        public string Validfrom { get; set; }
        public string Validupto { get; set; }
        public string AllocationRemarks { get; set; }
        /// <summary>
        /// Allocation and de-allocation each keep their own remarks, reference number and status
        /// fields, next to a general Remarks and Appstatus.
        /// </summary>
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
}
