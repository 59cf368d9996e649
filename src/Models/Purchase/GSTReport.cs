/*
 * Carries both the filter inputs of a GST report (date range, GST number, search mode) and the
 * columns of one report row, which hold client, vendor and government tax figures. Two lists of
 * string pairs hold the choices for the GST number and search mode. Every date and amount is a
 * string, so sorting, summing or comparing them needs parsing by the code that fills or reads the
 * model.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class GSTReport
    {
        /// <summary>
        /// Typed as text rather than DateTime, so model binding never rejects its format; checking
        /// and parsing the date is left to the code that uses it.
        /// </summary>
        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }

        [Display(Name = "GST No")]
        public string GSTno { get; set; }

        [Display(Name = "Search By")]
        public string Searchby { get; set; }

        public List<GSTNo> GSTList { get; set; }

        public List<GSTType> GSTtypeList { get; set; }

        public string Invoice_date { get; set; }

        public string Modifieddate { get; set; }

        public string ClientInvoiceNo { get; set; }

        public string ClientName { get; set; }

        public string ClientGST { get; set; }

        [DisplayFormat(DataFormatString = "{0:n0}")]
        public string ClientBasic { get; set; }

        [DisplayFormat(DataFormatString = "{0:n0}")]
        public string ClientIGST { get; set; }

        public string ClientCGST { get; set; }

        public string ClientSGST { get; set; }

        public string VendorInvoiceNo { get; set; }

        public string VendorName { get; set; }

        public string VendorGSTNo { get; set; }

        public string VendorBasicValue { get; set; }

        public string VendorIGST { get; set; }

        public string VendorCGST { get; set; }

        public string VendorSGST { get; set; }

        /// <summary>
        /// No rule in this class links the government columns to the client or vendor columns; each
        /// holds whatever string was assigned.
        /// </summary>
        public string GovtIGST { get; set; }

        public string GovtCGST { get; set; }

        public string GovtSGST { get; set; }

        public string Total { get; set; }

        public string PenalInterest { get; set; }

    }

    /// <summary>
    /// The class name differs from the report's GSTno property only in letter case, which C# treats
    /// as two separate names.
    /// </summary>
    public class GSTNo
    {
        public string GSTID { get; set; }
        public string GSTText { get; set; }
    }
    public class GSTType
    {
        public string GSTTypeID { get; set; }
        public string GSTTypeText { get; set; }
    }
}
