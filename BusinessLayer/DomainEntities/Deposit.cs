/*
 * Carries one transfer: the cost centre, its amount, bank, date, transfer amount and description.
 * It adds lists of destinations, banks and cost centres, with approval status, id, role and
 * creator.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Deposit
    {
        public string Transfer_Cost_Center { get; set; }
        /// <summary>
        /// CC_Amount is a decimal while CCAmount holds an amount as a string, and nothing here
        /// keeps them equal.
        /// </summary>
        public decimal CC_Amount { get; set; }
        public string Transfer_Bank { get; set; }
        public DateTime Transfer_Date { get; set; }
        public decimal Transfer_Amount { get; set; }
        public string Description { get; set; }
        public List<TransferTo> Transfer_ToList { get; set; }
        public List<BankDetails> Transfer_BanksList { get; set; }
        public List<BankDepositCostCenter> Transfer_CcList { get; set; }
        public string ApprovalStatus { get; set; }
        public int Id { get; set; }
        public string CCAmount { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
    }
}
