/*
 * Wraps one integer ETransitdayno that reads zero when unset.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpTransitDays
    {
        public int ETransitdayno { get; set; }
    }
}
