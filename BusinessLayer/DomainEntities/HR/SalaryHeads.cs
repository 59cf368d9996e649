/*
 * Pairs a salary head name with its head type.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class SalaryHeads
    {
        public string HeadType { get; set; }
        public string HeadName { get; set; }
    }
}
