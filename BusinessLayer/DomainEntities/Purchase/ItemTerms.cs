/*
 * Holds a single term string; AmendItemTerms adds a Type.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemTerms
    {
        public string Term { get; set; }
    }
}
