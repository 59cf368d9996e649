/*
 * Pairs define id and value strings; Indent.IndentDefineTypeList holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class IndentDefineType
    {
        public string Defineid { get; set; }
        public string DefineValue { get; set; }
    }
}
