/*
 * Holds one term text with a Type string, which ItemTerms lacks.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class AmendItemTerms
    {
        public string Term { get; set; }
        public string Type { get; set; }
    }
}
