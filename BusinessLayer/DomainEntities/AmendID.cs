/*
 * Wraps a single Int32 id and is the element type of AmendDCABudget.AmendIDList.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AmendID
    {
        public Int32 Amendid { get; set; }
    }
}
