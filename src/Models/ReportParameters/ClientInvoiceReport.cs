/*
 * Holds the filters for a client invoice report (report type, client, sub-client, cost center, PO
 * number and date range), the option lists that fill each filter, and the resulting invoice rows.
 * Filter values and dates are strings, while each row's money columns are decimals, so totals can
 * be summed without parsing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    public class ClientInvoiceReport
    {
        [Display (Name="Report Type")]
        public string ReportType { get; set; }


        [Display(Name = "Client Code")]
        public string Clientcode { get; set; }


        [Display(Name = "Sub Client Code")]
        public string SubClientcode { get; set; }

        [Display(Name = "Cost Center Code")]
        public string CCCode { get; set; }

        [Display(Name = "PO Number")]
        public string PONO { get; set; }

        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string  ToDate { get; set; }




        /// <summary>
        /// Each list supplies the choices for one filter above, and the last holds the result rows;
        /// all stay null until the caller fills them.
        /// </summary>
        public List<ReportClients> ClientList { get; set; }

        public List<SubClient> SubClientList { get; set; }

        public List<CostCenter> CCList { get; set; }

        public List<ClientPO> POList { get; set; }

        public List<ClientInvoiceData> ClientInvoiceDataList { get; set; }

    }

    /// <summary>
    /// One client option, pairing the code with its name.
    /// </summary>
    public class ReportClients
    {
        public string Clientcode { get; set; }
        public string clientname { get; set; }
    }

    /// <summary>
    /// One invoice row of the report: identifying codes, numbers and dates as strings, then decimal
    /// amount columns such as basic value, tax, total, retention, advance and hold, which default
    /// to zero when unset.
    /// </summary>
    public class ClientInvoiceData
    {
        public string ClientCode { get; set; }
        public string SubClientCode { get; set; }
        public string ClientInvoiceNo { get; set; }
        public string PoNumber { get; set; }

        public string RANO { get; set; }
        public string InvoiceDate { get; set; }
        public string date { get; set; }
        public string  CCCode { get; set; }
        public decimal BasicValue { get; set; }
        public decimal txtamt { get; set; }
        public decimal Total { get; set; }
        public decimal Retention { get; set; }
        public decimal Advance { get; set; }
        public decimal Hold { get; set; }
        public decimal ClientDed { get; set; }
        public decimal AnyOther { get; set; }
        public decimal credit { get; set; }

        public string paymenttype { get; set; }

        public string status { get; set; }

        public string TransactionStatus { get; set; }
    }
}
