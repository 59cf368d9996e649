/*
 * A plain property bag with no logic and no initialisers, so POData stays null and NoofExtendDays
 * and RoleId stay zero until a caller sets them.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TransitDays
    {
        public string PONO { get; set; }
        public string Transtype { get; set; }
        public string Action { get; set; }
        public int NoofExtendDays { get; set; }
        public int RoleId { get; set; }
        public string CreatedBy { get; set; }
        public List<POQuantityData> POData { get; set; }
    }
}
