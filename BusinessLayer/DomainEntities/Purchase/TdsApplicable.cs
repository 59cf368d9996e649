/*
 * Id and Name string pair; both are null until set.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TdsApplicable
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
