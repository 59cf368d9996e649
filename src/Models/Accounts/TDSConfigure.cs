/*
 * Holds a TDS configuration entry with its name, account codes, effective date and two rates, plus
 * fields for adding a new TDS name. It also holds the lists of names and codes. The three small
 * classes at the end are the id and name pairs for those lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models.Accounts
{
    public class TDSConfigure
    {
        [Display(Name = "TDS Names")]
        public string TdsNames { get; set; }

        [Display(Name = "DCA Code")]
        public string DCACode { get; set; }

        [Display(Name = "SDCA Code")]
        public string SDCACode { get; set; }

        /// <summary>
        /// Labelled "WEF Date" but stored as a string; TDSDate is a separate DateTime, with no
        /// conversion between them here.
        /// </summary>
        [Display(Name = "WEF Date")]
        public string Date { get; set; }

        /// <summary>
        /// Both rates are labelled as percentages but are strings, so this model enforces no
        /// numeric range on them.
        /// </summary>
        [Display(Name = "Individual/HUF Rate in %")]
        public string HUFRate { get; set; }

        [Display(Name = "Others Rate in %")]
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


    /// <summary>
    /// An id and a name, both strings; TDSDCAs and TDSSDCAs below have the same shape.
    /// </summary>
    public class TDSNames
    {

        public string TDSId { get; set; }
        public string TDSname { get; set; }

    }

    public class TDSDCAs
    {

        public string TDSdcaid { get; set; }
        public string TDSdcaname { get; set; }
    }

    public class TDSSDCAs
    {

        public string TDSsdcaid { get; set; }
        public string TDSsdcaname { get; set; }
    }
}
