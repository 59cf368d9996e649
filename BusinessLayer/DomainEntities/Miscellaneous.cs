/*
 * Carries one miscellaneous entry: creator, date, Intrest_type, client and sub-client, the Misc
 * and MiscDed CC, DCA and SubDCA codes with decimal amounts, and the name, bank, pay mode, number,
 * DateTime date, remarks and final amount. It also carries lists of interest types, CCs, DCAs,
 * SubDCAs, clients, sub-clients, pay modes, banks and cheques, along with approval, role,
 * reference and status fields. The class has no logic, so its list properties stay null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Miscellaneous
    {
        public string CreatedBy { get; set; }
        public string Date { get; set; }
        public string Intrest_type { get; set; }
        public string clientid { get; set; }
        public string Subclient { get; set; }
        public string Misc_CC_Code { get; set; }
        public string Misc_DCA_Code { get; set; }
        public string Misc_Sub_DCA_Code { get; set; }
        public decimal MiscAmount { get; set; }
        /// <summary>
        /// MiscDed_CC_Code and its DCA and SubDCA siblings are distinct from the MiscDedCCCode
        /// group further down, and each property keeps its own value.
        /// </summary>
        public string MiscDed_CC_Code { get; set; }
        public string MiscDed_DCA_Code { get; set; }
        public string MiscDed_Sub_DCA_Code { get; set; }
        public decimal MiscDedAmount { get; set; }
        public string Misc_Name { get; set; }
        public string MiscBank { get; set; }
        public string Mode_of_Pay { get; set; }
        public string Misc_No { get; set; }
        public DateTime Misc_Date { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Misc_final_Amount is stored, not derived from MiscAmount and MiscDedAmount.
        /// </summary>
        public decimal Misc_final_Amount { get; set; }
        public List<Misc_IntrestTypes> MiscIntrestTypesList { get; set; }
        public List<MiscDedCC> MiscDedCcCodesList { get; set; }
        public List<CashpaymentCostCenter> MiscCcCodesList { get; set; }
        public List<DCA> MiscDcaCodesList { get; set; }
        public List<MiscClient> Clientlist { get; set; }
        public List<MiscSubClient> Subclientlist { get; set; }
        public List<SubDCA> MiscSdcaCodesList { get; set; }
        public List<Pay_Mode> MiscPayModeList { get; set; }
        public List<BankDetails> MiscBanksList { get; set; }
        public List<BankchequeNos> MiscChequesList { get; set; }
        public string ApprovalStatus { get; set; }
        public int RoleID { get; set; }
        public string Refno { get; set; }
        public string Status { get; set; }
        public string MiscDedCCCode { get; set; }
        public string MiscDedDCACode { get; set; }
        public string MiscDedSubDCACode { get; set; }
        /// <summary>
        /// The properties ending in Val form a third parallel set of code strings, and nothing here
        /// copies values between them and the plain code fields.
        /// </summary>
        public string Misc_CC_CodeVal { get; set; }
        public string Misc_DCA_CodeVal { get; set; }
        public string Misc_Sub_DCA_CodeVal { get; set; }
        public string MiscDed_CC_CodeVal { get; set; }
        public string MiscDed_DCA_CodeVal { get; set; }
        public string MiscDed_Sub_DCA_CodeVal { get; set; }
        public string ClientIdVAL { get; set; }
        public string SubClientIdVAL { get; set; }
        public int BankID { get; set; }
        /// <summary>
        /// PaymentDate is a string, separate from the DateTime Misc_Date, and the two are set
        /// independently.
        /// </summary>
        public string PaymentDate { get; set; }
    }
}
