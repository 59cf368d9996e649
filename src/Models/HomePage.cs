/*
 * View models for the home page, indent, item transfer, issue, asset and depreciation screens,
 * plus department, designation and GST configuration rows. Several pair a selected cost center
 * code with a list of cost centers and carry row lists for display. Lists declared as public
 * fields with initializers start out empty. List auto-properties start out null. So a view can
 * loop over the former without a null check, but not over the latter.
 */
using System;
using System.Web.Mvc;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LanroMex.Models.Purchase;
using LanroMex.Models;
using LanroMex.Models.ReportParameters;
using LanroMex.Models.Accounts;
namespace LanroMex.Models
{
    public class HomePage
    {
        /// <summary>
        /// The Display attribute supplies the label text that MVC label helpers show in place of
        /// the property name.
        /// </summary>
        [Display(Name = "Cost Center")]
        public String CCCode { get; set; }
        public List<CostCenter> lstCostCenter { get; set; }
        /// <summary>
        /// Elements are typed as object, so any shape of chart point can be added, but there is no
        /// compile-time check on what goes in.
        /// </summary>
        public List<Object> PerfomingchartData = new List<Object>();
        public List<Object> NonPerfomingchartData = new List<Object>();



    }
    /// <summary>
    /// Pairs one report detail object with a chart list. The list starts empty, while BRData stays
    /// null until assigned.
    /// </summary>
    public class HomePageReport
    {
        public BudgetReportDetails BRData { get; set; }
        public List<Object> chartData = new List<Object>();

    }
    public class IndentData
    {
        [Display(Name = "Cost Center")]
        public String CCCode { get; set; }

        public String Workflowexists { get; set; }

        public List<IndentCostCenter> lstIndentCostCenter { get; set; }
        /// <summary>
        /// Data, Remarks and Total all hold Indent elements, so a row's role is known only from
        /// which of the three lists it was added to.
        /// </summary>
        public List<Indent> Data = new List<Indent>();
        public List<Indent> Remarks = new List<Indent>();
        public List<Indent> Total = new List<Indent>();
        
        

    }
    public class EmpAssetData
    {
        public List<EmployeeAssetAllocation> Data = new List<EmployeeAssetAllocation>();
    }
    public class IndentCostCenter
    {
        public String CC_Code { get; set; }
        public String CC_Name { get; set; }

    }
    public class ItemsTransferData
    {
        [Display(Name = "Cost Center")]
        public String CCCode { get; set; }
        public List<ItemstrasferCostCenter> ItemsTransferCostCenter { get; set; }
        /// <summary>
        /// Plain ints with no range check. Nothing here keeps Presentlevel within DefineLevel; that
        /// is left to the code that sets them.
        /// </summary>
        public int DefineLevel { get; set; }
        public int Presentlevel { get; set; }
        public string IRefno { get; set; }

        public List<ItemsTransfer> Data = new List<ItemsTransfer>();
        public List<ItemsTransfer> Remarks = new List<ItemsTransfer>();
        public List<ItemsTransfer> Total = new List<ItemsTransfer>();

    }
    /// <summary>
    /// Has the same two members as IndentCostCenter but is a separate type, so a list of one cannot
    /// be assigned where a list of the other is expected.
    /// </summary>
    public class ItemstrasferCostCenter
    {
        public String CC_Code { get; set; }
        public String CC_Name { get; set; }

    }
    public class ItemsTransferRecieptData
    {
        public String IRefno { get; set; }
        public String Type { get; set; }
        /// <summary>
        /// Data and ItemRemarks share the TransferReciept element type and both start as empty
        /// lists, while IRefno and Type stay null until set.
        /// </summary>
        public List<TransferReciept> Data = new List<TransferReciept>();

        public List<TransferReciept> ItemRemarks = new List<TransferReciept>();

    }
    public class ItemsIssueData
    {
        public List<DailyIssue> Data = new List<DailyIssue>();
        public List<DailyIssue> Remarks = new List<DailyIssue>();
    }
    public class CompanyDepData
    {
        public List<CompanyDepreciationConfigure> Data = new List<CompanyDepreciationConfigure>();
    }
    public class ITDepData
    {
        public List<ITDepreciationReport> Data = new List<ITDepreciationReport>();
    }

    public class Departments
    {
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string Status { get; set; }
        public string CreatedBy { get; set; }
    }

    public class Designations
    {
        public string DesignationId { get; set; }
        public string DesignationName { get; set; }
        public string Status { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
    }

    public class GSTConfigData
    {
        public String DCAcode { get; set; }
        public String CGSTSubDCA { get; set; }
        public String SGSTSubDCA { get; set; }
        public String IGSTSubDCA { get; set; }
        public bool SameState { get; set; }

        /// <summary>
        /// Defaults to zero when not set, just as SameState defaults to false.
        /// </summary>
        public int ConfigCount { get; set; }
    }


}
