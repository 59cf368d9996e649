/*
 * Pairs an int HSNID with a code string; ItemCodeCreation.HsnCodesList holds these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class HSNCodes
    {
        public int HSNID { get; set; }
        public string HSNCode { get; set; }
    }
}
