/*
 * Holds one withdrawal entry: name, source, mode of pay, date, number, remarks and amount. It also
 * carries lists of banks, pay modes and cheque numbers, and an id, role, creator and approval
 * status for the record.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Withdrawal
    {
        public string Name { get; set; }
        public string From { get; set; }
        public string Mode_of_Pay { get; set; }
        public DateTime Date { get; set; }
        public string No { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Kept as text, not a number, like CCAmount below, so any parsing falls to the code
        /// reading it.
        /// </summary>
        public string Amount { get; set; }
        public List<BankDetails> WdBanksList { get; set; }
        public List<Pay_Mode> WdPayModeList { get; set; }
        public List<BankchequeNos> WdChequesList { get; set; }
        public string ApprovalStatus { get; set; }
        public int Id { get; set; }
        public string CCAmount { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string BankName { get; set; }
        public string Chequeid { get; set; }
    }
}
