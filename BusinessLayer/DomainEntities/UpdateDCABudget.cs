/*
 * Holds one budget update request. Every property carries a U prefix except RoleId, and only
 * UOldBudgetAmount is a decimal; UDcaAmounts is a string.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UpdateDCABudget
    {
        public string UDCACode { get; set; }
        public string UCCCode { get; set; }
        public string UDcaAmounts { get; set; }
        public string UFYyear { get; set; }
        public string UAction { get; set; }
        public decimal UOldBudgetAmount { get; set; }
        public string UCreatedBy { get; set; }
        public string URemarks { get; set; }
        public Int32 RoleId { get; set; }
    }
}
