/*
 * Pairs a Daysid string with a DaysVal string; both are null until set.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class NoofDays
    {
        public string Daysid { get; set; }
        public string DaysVal { get; set; }
    }
}
