/*
 * Holds TDS settings input (TdsNames, DCACode, SDCACode, and HUFRate and OtherRate as strings)
 * together with an option list for names, DCAs and SDCAs. The date appears both as the string Date
 * and as the DateTime TDSDate.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TDSConfigure
    {
        public string TdsNames { get; set; }
        public string DCACode { get; set; }
        public string SDCACode { get; set; }
        public string Date { get; set; }
        public string HUFRate { get; set; }
        public string OtherRate { get; set; }
        public string AddTdsName { get; set; }
        public string AddTdscode { get; set; }
        public string Createdby { get; set; }
        public DateTime TDSDate { get; set; }
        public List<TDSNames> TDSNamelist { get; set; }
        public List<TDSDCAs> TDSDCalist { get; set; }
        public List<TDSSDCAs> TDSSDCalist { get; set; }
        public string TDSCode { get; set; }
    }
}
