/*
 * Holds one name string and is the item type of OtherConfigurations.monthlst.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class payrolemonth
    {
        public string name { get; set; }
    }
}
