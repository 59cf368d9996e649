/*
 * Carries data for assigning a budget to a cost center for a year. AssignCCBudget holds one
 * assignment with its workflow fields and the type, sub-type, cost center and year lists a form
 * offers. AssignCCandDCABudget holds the same selection fields, with lists of the small
 * CCTypesList, SubTypeList and YearList pairs plus a cost center list. AssignAllCCDetails is a
 * flat row of type, name and state, and none of the classes compute anything.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Budget
{
    /// <summary>
    /// Amount is a decimal and BudgetCreationDate is a DateTime, so unbound values read as 0 and
    /// DateTime.MinValue; ReturnCreatedate keeps a date as text alongside them.
    /// </summary>
    public class AssignCCBudget
    {
        public Int32 Budgetid { get; set; }

        /// <summary>
        /// CCTypeID is an int while CCType and SubType are strings, so a selected type can travel
        /// as either a number or text.
        /// </summary>
        [Display(Name = "Cost Center ID")]
        public int CCTypeID { get; set; }

        [Display(Name = "Cost Center Type")]
        public string CCType { get; set; }

        [Display(Name = "Cost Center SubType")]
        public string SubType { get; set; }

        [Display(Name = "Cost Center Name")]
        public string CostCenter { get; set; }

        [Display(Name = "Year")]
        public string Year { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        [Display(Name = "Amount")]
        public decimal Amount { get; set; }

        public string Createdby { get; set; }

        public string Action { get; set; }

        public string Status { get; set; }

        public string ApprovalNote { get; set; }

        public Int32 RoleId { get; set; }

        public Int32 CC_Id { get; set; }
        public string CC_Name { get; set; }

        public DateTime BudgetCreationDate { get; set; }
        /// <summary>
        /// The four picker lists are null until a caller fills them.
        /// </summary>
        public List<CCTypes> CCTypeNameList { get; set; }
        public List<CC_SubTypes> SubTypeNameList { get; set; }
        public List<CostCenter> CostCenterNameList { get; set; }
        public List<CC_FinancialYear> YearNameList { get; set; }
        public Int32 MOID { get; set; }
        public Int32 UID { get; set; }
        public string ReturnCreatedate { get; set; }
    }

    /// <summary>
    /// Unlike AssignCCBudget, this type has no workflow fields besides BudgetWFStatuslist. Its
    /// picker lists use the pair types declared below rather than CCTypes, CC_SubTypes and
    /// CC_FinancialYear.
    /// </summary>
    public class AssignCCandDCABudget
    {
        [Display(Name = "Cost Center ID")]
        public int CCTypeID { get; set; }

        [Display(Name = "Cost Center Type")]
        public string CCType { get; set; }

        [Display(Name = "Cost Center SubType")]
        public string SubType { get; set; }

        [Display(Name = "Cost Center Name")]
        public string CostCenter { get; set; }

        [Display(Name = "Year")]
        public string Year { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        [Display(Name = "Amount")]
        public decimal Amount { get; set; }

        public List<CCDetails> CClist { get; set; }

        public List<CCTypesList> CCTypeNameList { get; set; }
        public List<SubTypeList> SubTypeNameList { get; set; }
        public List<CostCenterList> CostCenterNameList { get; set; }
        public List<YearList> YearNameList { get; set; }
        public List<MasterWorkFlowStatus> BudgetWFStatuslist { get; set; }
    }


    public class CCTypesList
    {
        public string CCType { get; set; }
        public string Name { get; set; }
    }

    public class SubTypeList
    {
        public string SubType { get; set; }
        public string SubTypeName { get; set; }
    }
    public class YearList
    {
        public string Year { get; set; }
        public string YearName { get; set; }
    }
    public class AssignAllCCDetails
    {
        public String CCType { get; set; }
        public String CCName { get; set; }
        public String State { get; set; }
    }
}
