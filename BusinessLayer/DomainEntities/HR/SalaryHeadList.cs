using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    /// <summary>
    /// Holds one row that pairs an earning head with a deduction head, each with a name, a decimal
    /// amount and an amount type. Unset strings stay null and unset amounts stay zero.
    /// </summary>
    public class SalaryHeadList
    {
        public String EarningHeadName { get; set; }
        public decimal EarningHeadAmount { get; set; }
        public String EarningAmountType { get; set; }
        public String DeductionHeadName { get; set; }
        public decimal DeductionHeadAmount { get; set; }
        public String DeductionAmountType { get; set; }
    }
}
