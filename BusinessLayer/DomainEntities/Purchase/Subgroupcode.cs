/*
 * Subgroupval and Subgrouptext string pair; both are null until set.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Subgroupcode
    {
        public string Subgroupval { get; set; }
        public string Subgrouptext { get; set; }
    }
}
