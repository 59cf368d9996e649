/*
 * Holds two flags, QtyExist and POExist, and both read false until set.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class CheckPOType
    {
        public bool QtyExist { get; set; }
        public bool POExist { get; set; }
    }
}
