/*
 * Wraps an integer year count that reads zero when unset.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpExperience
    {
        public int NoOfYears { get; set; }
    }
}
