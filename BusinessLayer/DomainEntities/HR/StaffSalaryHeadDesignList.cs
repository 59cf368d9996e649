/*
 * Has the same members as SalaryHeadList, declared with string instead of String, which is the
 * same type: an earning head and a deduction head in one row.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class StaffSalaryHeadDesignList
    {
        public string EarningHeadName { get; set; }
        public decimal EarningHeadAmount { get; set; }
        public string EarningAmountType { get; set; }
        public string DeductionHeadName { get; set; }
        public decimal DeductionHeadAmount { get; set; }
        public string DeductionAmountType { get; set; }
    }
}
