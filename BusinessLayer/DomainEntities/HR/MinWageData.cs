/*
 * Records one minimum wage entry: an id, a state id and name, a decimal amount, a skill type, a
 * string effective date, and DCA and SubDCA codes.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class MinWageData
    {
        public int LabourWageId { get; set; }
        public int Stateid { get; set; }
        public string StateName { get; set; }
        public decimal Amount { get; set; }
        public string SkillType { get; set; }
        public string EffectiveDate { get; set; }
        public string SubDCA { get; set; }
        public string DCA { get; set; }
    }
}
