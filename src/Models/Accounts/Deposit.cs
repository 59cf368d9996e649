/*
 * Describes a deposit to a bank with its cost center, amounts, date and remarks. Deposit is the
 * entry model with DateTime and decimal fields. DepositDetails and DepositDetailsReturn carry
 * similar data with amounts and dates as strings. The small helper classes give list elements.
 * None of the classes contain logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class Deposit
    {
        #region Properties       
        [Display(Name = "Cost Center")]
        public string Transfer_Cost_Center { get; set; }

        /// <summary>
        /// CC_Amount is a decimal while CCAmount further down is a string; they are separate
        /// properties, and nothing here keeps them in step.
        /// </summary>
        [Display(Name = "Cost Center Amount")]
        public decimal CC_Amount { get; set; }

        /// <summary>
        /// Labelled "Deposit To"; Transfer_BanksList holds BankDetails, not the Transfer_Banks
        /// class defined below.
        /// </summary>
        [Display(Name = "Deposit To")]
        public string Transfer_Bank { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so it is DateTime.MinValue when unset.
        /// </summary>
        [Display(Name = "Deposit Date")]
        public DateTime Transfer_Date { get; set; }

        [Display(Name = "Deposit Amount")]
        public decimal Transfer_Amount { get; set; }

        [Display(Name = "Remarks")]
        public string Description { get; set; }

        /// <summary>
        /// All three lists stay null until assigned.
        /// </summary>
        public List<TransferTo> Transfer_ToList { get; set; }

        public List<BankDetails> Transfer_BanksList { get; set; }
        public List<BankDepositCostCenter> Transfer_CcList { get; set; }

        public string ApprovalStatus { get; set; }
        public int Id { get; set; }
        public string CCAmount { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        #endregion
    }

    public class TransferTo
    {
        public string Name { get; set; }
        public string Desc { get; set; }
    }

    /// <summary>
    /// A bank id and name, both held as strings.
    /// </summary>
    public class Transfer_Banks
    {
        public string Bank_Id { get; set; }
        public string Bank_Name { get; set; }
    }

    /// <summary>
    /// Holds only a single decimal CC_Amount.
    /// </summary>
    public class Transfer_CcDetails
    {
        public decimal CC_Amount { get; set; }
    }

    /// <summary>
    /// Same kind of deposit record but with Amount and Date as strings, plus approval and
    /// transaction status fields and an int MOID.
    /// </summary>
    public class DepositDetails
    {
        #region DepositDetails       
        public int Id { get; set; }
        public string TransferCostCenter { get; set; }

        public string Amount { get; set; }

        public string Bank { get; set; }

        public string Date { get; set; }

        public string Remarks { get; set; }

        public string Approvalstatus { get; set; }

        public string ApprovalRemarks { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string TranStatus { get; set; }
        public int MOID { get; set; }
        #endregion
    }
    /// <summary>
    /// Mirrors Deposit's property names, so values can be copied by name. CC_Amount, Transfer_Date
    /// and Transfer_Amount are strings here, and it has no RoleID or Createdby.
    /// </summary>
    public class DepositDetailsReturn
    {
        public int Id { get; set; }

        public string Transfer_Cost_Center { get; set; }

        public string CC_Amount { get; set; }

        public string Transfer_Bank { get; set; }

        public string Transfer_Date { get; set; }

        public string Transfer_Amount { get; set; }

        public string Description { get; set; }
        public List<TransferTo> Transfer_ToList { get; set; }

        public List<BankDetails> Transfer_BanksList { get; set; }
        public List<BankDepositCostCenter> Transfer_CcList { get; set; }

        public string ApprovalStatus { get; set; }
    }
}
