/*
 * Pairs employee id and name strings; EmployeeAssetAllocation.EmployeeList holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Employees
    {
        public string Employeeid { get; set; }
        public string EmployeeName { get; set; }
    }
}
