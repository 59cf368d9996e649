/*
 * Holds one advance rule for a category, with a service-year threshold and an effective date. LTA
 * and SA each get separate amount-limit and NP flags, plus DCA and SubDCA codes with names. The
 * single DCACodes list is shared by both, while LTA and SA each have their own SubDCA list.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class AdvanceRules
    {
        public int AdvanceId { get; set; }
        public int CategoryId { get; set; }
        public int EmpServiceYears { get; set; }
        public string LTAAmountLimitExceed { get; set; }
        public string LTAApplicableForNP { get; set; }
        public string SAAmountLimitExceed { get; set; }
        public string SAApplicableForNP { get; set; }
        public string EffectiveDate { get; set; }
        public string Createdby { get; set; }
        public string CategoryName { get; set; }
        public string LTADCA { get; set; }
        public string LTASubDCA { get; set; }
        public string LTADCAName { get; set; }
        public string LTASubDCAName { get; set; }
        public string SADCA { get; set; }
        public string SASubDCA { get; set; }
        public string SADCAName { get; set; }
        public string SASubDCAName { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> LTASubDCACodes { get; set; }
        public List<SubDCA> SASubDCACodes { get; set; }
    }
}
