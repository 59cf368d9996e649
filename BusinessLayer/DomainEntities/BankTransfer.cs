/*
 * Holds one transfer between two banks: names, mode of payment, cheque, amount and approval
 * fields, plus the lists used to choose the banks, mode and cheque.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankTransfer
    {
        public String Name { get; set; }
        public String From { get; set; }
        public String To { get; set; }
        public String Mode_of_Pay { get; set; }
        public String Date { get; set; }
        public String No { get; set; }
        public String Remarks { get; set; }
        /// <summary>
        /// Amount is a string, so the caller must parse it before doing arithmetic.
        /// </summary>
        public String Amount { get; set; }
        public String Chequeid { get; set; }
        public List<BankDetails> TranBankFromList { get; set; }
        public List<BankDetails> TranBankToList { get; set; }
        public List<TranPay_Mode> TranPayModeList { get; set; }
        public List<BankchequeNos> WdChequesList { get; set; }
        public string ApprovalStatus { get; set; }
        /// <summary>
        /// FromId and ToId are ints stored separately from the From and To strings; nothing here
        /// keeps the id and the text in step.
        /// </summary>
        public int FromId { get; set; }
        public int ToId { get; set; }
        public String Refno { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
    }
}
