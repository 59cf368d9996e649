/*
 * Holds an overhead or depreciation entry for one cost centre, with a rate, value, amount and
 * effective date, plus the lists used to choose report type, cost centre, type and operation.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCOverheadDepreciation
    {
        public int Id { get; set; }
        public string CostCenter { get; set; }
        public string ReportType { get; set; }
        /// <summary>
        /// InterestRate, Value and Amount are independent decimals; Amount is not computed from the
        /// rate here.
        /// </summary>
        public decimal InterestRate { get; set; }
        public decimal Value { get; set; }
        public decimal Amount { get; set; }
        public string Action { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public string CCName { get; set; }
        public string wefdate { get; set; }
        public List<CCODReporttypes> TypesList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<Deptype> DeptypeList { get; set; }
        /// <summary>
        /// ccvalue and overheadpercent are strings, separate from the decimal fields above.
        /// </summary>
        public string ccvalue { get; set; }
        public string overheadpercent { get; set; }
        public string Otype { get; set; }
        public List<Operationtypes> OperationtypeList { get; set; }
    }
}
