/*
 * Option and OptionDesc string pair; SupplierPO.SearchOptionlist holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ReportSearchOption
    {
        public string Option { get; set; }
        public string OptionDesc { get; set; }
    }
}
