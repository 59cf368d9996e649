/*
 * Pairs a Type with a separate TypeValue, both held as strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class AdvanceLoanType
    {
        public string TypeValue { get; set; }
        public string Type { get; set; }
    }
}
