/*
 * A miscellaneous receipt is saved in one transaction. A row holding only its creator is inserted
 * to obtain a refno. MiscValues then fills it through MiscSet, and BankSubmit submits it.
 * Verification lists and the detail view share MiscColumns, VerifyMisc passes the decision to
 * BankDecide, and updatemisc rewrites and resubmits only Returned rows. The remaining queries
 * supply the screens' dropdowns, with DCAs filtered by the chosen cost centre's type and sub-DCAs
 * by DCA code.
 */
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Miscellaneous bank receipts (master operation 1210, keyed by refno "MS-id") and the cost centre, DCA, sub-DCA
    /// and client lookups of the bank screens.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Must stay equal to the 1210 literal in MiscColumns.
        /// </summary>
        private const int MiscOperation = 1210;

        public List<CashpaymentCostCenter> GetCashCostCenter()
        {
            // cc_code is returned both as cc_id and as cc_code, so the value a screen posts back
            // is the code itself.
            return Db.Query<CashpaymentCostCenter>("select cc_code as cc_id, cc_code from costcenters where status = 'Active' order by cc_code");
        }

        public List<MiscDedCC> Getmiscdedcc(string value)
        {
            // Returns the same active cost centre list as GetCashCostCenter.
            return Db.Query<MiscDedCC>("select cc_code as cc_id, cc_code from costcenters where status = 'Active' order by cc_code");
        }

        /// <summary>The active DCAs; for a cost centre, those of its type (or of every type).</summary>
        public List<DCA> GetDCAFormisc(string cc, string date)
        {
            // A null cc lists every active DCA. Otherwise a DCA qualifies when its cctypeids array
            // is empty or contains the cost centre's type id, found by matching cc_type to
            // cctypename. For a type id of 3, {1,3} and {} qualify while {2} does not. An unknown
            // cost centre gives null, which leaves only DCAs with empty arrays. The ::text cast
            // gives the null parameter a type.
            return Db.Query<DCA>(
                @"select d.dcaid, d.dcacode, d.dcacode || ' - ' || d.dcaname as dcaidstr from dcas d
                  where d.status = 'Active' and (@cc::text is null or cardinality(d.cctypeids) = 0
                        or (select t.cctypeid from costcenters c join cctypes t on t.cctypename = c.cc_type where c.cc_code = @cc) = any(d.cctypeids))
                  order by d.dcacode", new { cc = Chosen(cc) });
        }

        public List<SubDCA> GetSDCAFormisc(string dca)
        {
            // The filter is on the DCA code, not its id, and only active sub-DCAs are returned;
            // dcacode is included so each row carries its parent.
            return Db.Query<SubDCA>(
                @"select s.subdcaid, s.subdcacode, s.subdcaname, s.subdcacode || ' - ' || s.subdcaname as subdcaidstr, d.dcacode
                  from subdcas s join dcas d on d.dcaid = s.dcaid where d.dcacode = @dca and s.status = 'Active' order by s.subdcacode", new { dca });
        }

        public List<MiscClient> GetAllMiscClient()
        {
            return Db.Query<MiscClient>("select client_code as clientid, client_name as clientname from clients where status = 'Active' order by client_name");
        }

        public List<MiscSubClient> GetSubclientMisc(string clientid)
        {
            // The incoming clientid is matched against clientcode, so it must be the client_code
            // that GetAllMiscClient returns as clientid.
            return Db.Query<MiscSubClient>(
                "select subclientcode, branch as subclientname from subclients where clientcode = @clientid and status = 'Active' order by subclientcode", new { clientid });
        }

        public List<Misc_IntrestTypes> GetMiscPaymentTypes()
        {
            return Db.Query<Misc_IntrestTypes>("select type, type_desc from miscinteresttypes order by type");
        }

        private static object MiscValues(Miscellaneous m)
        {
            // Property names must match MiscSet's parameters, and Refno is the key of the update.
            return new
            {
                m.Intrest_type, clientid = Chosen(m.clientid), Subclient = Chosen(m.Subclient), m.Misc_CC_Code, m.Misc_DCA_Code, m.Misc_Sub_DCA_Code, m.MiscAmount,
                MiscDed_CC_Code = Chosen(m.MiscDed_CC_Code), MiscDed_DCA_Code = Chosen(m.MiscDed_DCA_Code), MiscDed_Sub_DCA_Code = Chosen(m.MiscDed_Sub_DCA_Code),
                m.MiscDedAmount, m.Misc_Name, m.MiscBank, m.Mode_of_Pay, m.Misc_No, m.Misc_Date, m.Remarks, m.CreatedBy, m.Refno
            };
        }

        /// <summary>
        /// misc_final_amount is derived in SQL, e.g. 10000 − 250 = 9750, so the caller's own final
        /// amount is never stored.
        /// </summary>
        private const string MiscSet =
            @"intrest_type = @Intrest_type, clientid = @clientid, subclient = @Subclient, misc_cc_code = @Misc_CC_Code, misc_dca_code = @Misc_DCA_Code,
              misc_sub_dca_code = @Misc_Sub_DCA_Code, miscamount = @MiscAmount, miscded_cc_code = @MiscDed_CC_Code, miscded_dca_code = @MiscDed_DCA_Code,
              miscded_sub_dca_code = @MiscDed_Sub_DCA_Code, miscdedamount = @MiscDedAmount, misc_final_amount = @MiscAmount - @MiscDedAmount, misc_name = @Misc_Name,
              miscbank = @MiscBank, mode_of_pay = @Mode_of_Pay, misc_no = @Misc_No, misc_date = @Misc_Date, remarks = @Remarks";

        /// <summary>A miscellaneous receipt; its final amount is the amount less the deduction.</summary>
        public string Savemiscellaneousdetails(Miscellaneous miscellaneous)
        {
            // The insert, fill and submission commit together or not at all.
            return Db.InTransaction(tx =>
            {
                // The database generates refno on insert; nothing else is known about the row
                // until the update below.
                string refno = (string)Db.Scalar("insert into miscellaneous (createdby) values (@CreatedBy) returning refno", new { miscellaneous.CreatedBy }, tx);
                // Must precede the update, whose WHERE clause binds @Refno.
                miscellaneous.Refno = refno;
                Db.Execute("update miscellaneous set " + MiscSet + " where refno = @Refno", MiscValues(miscellaneous), tx);
                return BankSubmit(MiscOperation, "miscellaneous", "refno", refno, miscellaneous.CreatedBy, tx);
            });
        }

        /// <summary>
        /// extra is placed just before "from", so a non-empty value must begin with a comma. The
        /// aliases map columns to MiscDetails properties, and the final amount is returned as text.
        /// </summary>
        private static string MiscColumns(string extra)
        {
            return @"select t.refno, to_char(t.createddate, 'DD-Mon-YYYY') as invoicedate, t.clientid, t.subclient, t.misc_cc_code as miscintcccode,
                            t.misc_dca_code as miscintdcacode, t.misc_sub_dca_code as miscintsubdcacode, t.miscamount as miscintamount,
                            t.miscded_cc_code as miscdedcccode, t.miscded_dca_code as miscdeddcacode, t.miscded_sub_dca_code as miscdedsubdcacode,
                            t.miscdedamount, t.misc_name as name, t.miscbank as bank, t.mode_of_pay as modeofpay, t.misc_no as no,
                            to_char(t.misc_date, 'DD-Mon-YYYY') as paymentdate, t.remarks, t.misc_final_amount::text as amount, t.approvalstatus,
                            t.approvalstatus as status, t.createdby, 1210 as moid" + extra + " from miscellaneous t ";
        }

        public List<MiscDetails> GetVerificationMiscDetails(string roleid)
        {
            // int.Parse throws on a non-numeric roleid.
            return Db.Query<MiscDetails>(MiscColumns("") + "where " + BankWaitingFor(MiscOperation, "refno") + " order by t.id", new { roleid = int.Parse(roleid) });
        }

        public List<MiscDetails> GetVerificationmiscbyId(string tranRefno)
        {
            // BankTrail's subquery, closed here by the refno match, adds the approval history as
            // approvalremarks.
            return Db.Query<MiscDetails>(MiscColumns(", " + BankTrail(MiscOperation) + " and h.recordid = t.refno) as approvalremarks") + "where t.refno = @tranRefno",
                new { tranRefno });
        }

        public Miscellaneous GetReturnVerificationmiscbyId(string tranRefno)
        {
            // Columns keep their stored names, unlike MiscColumns' aliases, so they bind to
            // Miscellaneous for editing a returned entry.
            return Db.Single<Miscellaneous>(
                @"select refno, intrest_type, clientid, subclient, misc_cc_code, misc_dca_code, misc_sub_dca_code, miscamount, miscded_cc_code, miscded_dca_code,
                         miscded_sub_dca_code, miscdedamount, misc_final_amount, misc_name, miscbank, mode_of_pay, misc_no, misc_date,
                         to_char(misc_date, 'DD-Mon-YYYY') as paymentdate, remarks, approvalstatus, approvalstatus as status, createdby
                  from miscellaneous where refno = @tranRefno", new { tranRefno });
        }

        public string VerifyMisc(MiscDetails nt)
        {
            // Approvalstatus and ApprovalRemarks from the entity form the decision recorded
            // against Refno.
            return BankDecide(MiscOperation, "miscellaneous", "refno", nt.Refno, nt.Approvalstatus, nt.ApprovalRemarks, nt.RoleID, nt.Createdby);
        }

        /// <summary>A returned miscellaneous receipt corrected and submitted again.</summary>
        public string updatemisc(Miscellaneous newdeposit)
        {
            return Db.InTransaction(tx =>
            {
                // A count of 0 means the refno is missing or not in Returned status, so "Not
                // returned" is returned and nothing is submitted.
                int count = Db.Execute("update miscellaneous set " + MiscSet + " where refno = @Refno and approvalstatus = 'Returned'", MiscValues(newdeposit), tx);
                return count == 0 ? "Not returned" : BankSubmit(MiscOperation, "miscellaneous", "refno", newdeposit.Refno, newdeposit.CreatedBy, tx);
            });
        }
    }
}
