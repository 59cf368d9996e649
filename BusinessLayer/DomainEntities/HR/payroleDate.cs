/*
 * Holds one CalculationDate string, used as the item of both OtherConfigurations date lists.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class payroleDate
    {
        public string CalculationDate { get; set; }
    }
}
