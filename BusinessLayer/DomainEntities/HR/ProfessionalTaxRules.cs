/*
 * Describes one professional tax rule: an id, the applicable category, a salary percentage, a
 * string effective date, states, and DCA and SubDCA codes with names. States appear as the State
 * lists PTaxStates and PTSelectedstateDetails, the id list PTSelectedState, and the single State
 * and StateId fields. The class does not keep these in sync.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ProfessionalTaxRules
    {
        public int ProfessionalTaxId { get; set; }
        public string ApplicaleToWhome { get; set; }
        public decimal PercentageInSalary { get; set; }
        public string EffectiveDate { get; set; }
        public string CategoryName { get; set; }
        public int CategoryId { get; set; }
        public string Createdby { get; set; }
        public List<State> PTaxStates { get; set; }
        public List<int> PTSelectedState { get; set; }
        public List<State> PTSelectedstateDetails { get; set; }
        public string State { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> SubDCACodes { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        public int StateId { get; set; }
    }
}
