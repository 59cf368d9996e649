/*
 * Pairs an emiid string with an emivalue string, with no behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class EMICount
    {
        public string emiid { get; set; }
        public string emivalue { get; set; }
    }
}
