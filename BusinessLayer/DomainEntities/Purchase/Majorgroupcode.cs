/*
 * Pairs a major group value with its text; ItemCodeCreation.MajorgroupcodeList holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Majorgroupcode
    {
        public string Majorgroupval { get; set; }
        public string Majorgrouptext { get; set; }
    }
}
