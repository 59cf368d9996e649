/*
 * Pairs two lists, lstDCA and lstSubDCA, in one object; both stay null until a caller assigns
 * them.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TransportData
    {
        public List<DCA> lstDCA { get; set; }
        public List<SubDCAS> lstSubDCA { get; set; }
    }
}
