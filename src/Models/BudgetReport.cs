/*
 * Plain data holders for report rows, workflow flags, ledger lookups and code lookups, with no
 * behavior of their own. Every value comes from whatever code fills the properties. Unset numbers
 * read as zero, unset booleans as false and unset lists as null. Some classes only wrap others:
 * BudgetReportInvoiceData holds two row lists, and BasicBusinessInfoSetup holds workflow status
 * rows beside a role id.
 */
using System;
using System.Web.Mvc;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LanroMex.Models.Purchase;
using LanroMex.Models.Accounts;

namespace LanroMex.Models
{
    /// <summary>
    /// One row per date and description, with each debit column kept as its own decimal. Nothing
    /// here derives TotalDebit from the other debit columns, so the code that fills a row must keep
    /// them consistent.
    /// </summary>
    public class BudgetReportDCASummary
    {

        public System.DateTime Date { get; set; }
        public string Description { get; set; }
        public decimal credit { get; set; }

        public decimal cashdebit { get; set; }

        public decimal indent { get; set; }

        public decimal PO { get; set; }

        public decimal chequedebit { get; set; }

        public decimal ICF { get; set; }

        public decimal TotalDebit { get; set; }

        /// <summary>
        /// Kept as a string while Date is a DateTime, so no parsing or date validation happens on
        /// this value inside the model.
        /// </summary>
        public string paydate { get; set; }
        public string DCACode { get; set; }
        public decimal InvoiceDebit { get; set; }
        public decimal InternalDebit { get; set; }
        public decimal BankDebit { get; set; }
    }
    
    public class CCCInvoiceStatus
    {
        public int Rowno { get; set; }
        public string Description { get; set; }
        public decimal Status { get; set; }
    }
    public class CCCInvoiceandBudgetConsumption
    {
        public string Desc { get; set; }
        public string ProjectbudgetCunsumption { get; set; }

    }
    /// <summary>
    /// Both lists are auto-properties without initializers, so any reader must expect null when the
    /// filling code skipped one of them.
    /// </summary>
    public class BudgetReportInvoiceData
    {
        public List<CCCInvoiceStatus> InvoiceStatusDetails { get; set; }
        public List<CCCInvoiceandBudgetConsumption> InvoiceAndBudgetConsumed { get; set; }
    }
    /// <summary>
    /// Groups a whole list of invoice rows under one row number, so one instance stands for a
    /// numbered group, not a single invoice.
    /// </summary>
    public class CCAllClientInvoiceDetials
    {
        public int Rowno { get; set; }
        public List<ClientInvoiceCreation> InvDetails { get; set; }
    }
    public class MasterWorkFlowStatus
    {
        public int MID { get; set; }
        public string MasterCode { get; set; }
        public bool WorkflowExist { get; set; }
        public int Roleid { get; set; }
    }
    public class BasicBusinessInfoSetup
    {
        public List<MasterWorkFlowStatus> Statuslist { get; set; }
        public int Roleid { get; set; }
    }
    public class CheckSubClient
    {
        /// <summary>
        /// Typed as int rather than bool, so what each value means is decided by the code that sets
        /// and reads it.
        /// </summary>
        public int WFExist { get; set; }
        public int SubClientCExist { get; set; }
    }
    public class LedgerTypes
    {
        public string LedgerTypeId { get; set; }
        public string LedgerTypeName { get; set; }
    }


    public class UserApplicableforCC
    {
        public string ApplicableforCC { get; set; }
        public List<CostCenter> UserCC { get; set; }
    }
    public class FirmRegionDetails
    {
        public bool isRegionExist { get; set; }
        public List<Groups> Groups { get; set; }
    }
    public class Ledgers
    {
        public int LedgerId { get; set; }
        public string LedgerName { get; set; }
    }
    public class PGConfig
    {
        public string pfconfigid { get; set; }
        public string pfconfigvalue { get; set; }
    }
    public class Codes
    {
        public string codeid { get; set; }
        public string codevalue { get; set; }
    }
    public class AllCodes
    {
        public string acodeid { get; set; }
        public string acodevalue { get; set; }
    }
}
