/*
 * An existing leave rule: leave type, effective date, carry-forward flag and integer IDs. It also
 * holds an OtherLeavesData list of ELorPaidLeaveRule entries.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ExistingElPaidLeave
    {
        public int leavetypeid { get; set; }
        public string EffectiveDate { get; set; }
        public string CarryFWd { get; set; }
        public int ELPaidCategoryId { get; set; }
        public int ELPaidId { get; set; }
        public List<ELorPaidLeaveRule> OtherLeavesData { get; set; }
    }
}
