/*
 * Holds one name string and is the item type of PaySlipGeneration.monthlst.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class PSMonth
    {
        public string name { get; set; }
    }
}
