/*
 * Holds one unit as a Unitsval value string and its Unitstext label.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Units
    {
        public string Unitsval { get; set; }
        public string Unitstext { get; set; }
    }
}
