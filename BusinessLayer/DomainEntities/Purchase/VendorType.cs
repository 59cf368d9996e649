/*
 * Holds one vendor type as a Type code and its display Name.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class VendorType
    {
        public string Type { get; set; }
        public string Name { get; set; }
    }
}
