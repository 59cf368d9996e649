/*
 * TdsCode and TdsName string pair; both are null until set.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TdsCodes
    {
        public string TdsCode { get; set; }
        public string TdsName { get; set; }
    }
}
