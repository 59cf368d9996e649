/*
 * Holds one staff type name and is the item type of SalaryMinWages.Stafftypelist.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class SalaryStatfftype
    {
        public string StafftypeName { get; set; }
    }
}
