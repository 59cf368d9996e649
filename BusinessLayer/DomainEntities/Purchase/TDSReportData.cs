/*
 * Holds two TDSReport lists, TDSData and ITData; both are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TDSReportData
    {
        public List<TDSReport> TDSData { get; set; }
        public List<TDSReport> ITData { get; set; }
    }
}
