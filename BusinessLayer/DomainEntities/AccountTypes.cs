/*
 * Two string properties that Db.Query fills from same-named columns.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AccountTypes
    {
        public string AcType { get; set; }
        public string AcType_Desc { get; set; }
    }
}
