/*
 * Pairs an int IndentId with an IndentNo string; SupplierPO uses it for both Indentlist and
 * PartIndentlist.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SupplierIndent
    {
        public int IndentId { get; set; }
        public string IndentNo { get; set; }
    }
}
