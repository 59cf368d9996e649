/*
 * Two string properties Db.Query fills from cc_code and cc_name columns.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AccountantCostCenter
    {
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
}
