/*
 * A refund is saved in one transaction: a row holding only its creator is inserted to get a refno,
 * RefundValues fills it through RefundSet, and BankSubmit submits it. Verification lists and the
 * detail view share RefundColumns, VerifyRefund passes the decision to BankDecide, and
 * updateRefund rewrites and resubmits only a Returned refund.
 */
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Refunds paid from a bank (master operation 1214, keyed by refno "RF-id").</summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Must stay equal to the 1214 literal in RefundColumns.
        /// </summary>
        private const int RefundOperation = 1214;

        public List<RefundpaymentType> GetRefundPaymentTypes()
        {
            return Db.Query<RefundpaymentType>("select paymentcatid, paymentcatname from refundpaymenttypes order by paymentcatid");
        }

        /// <summary>
        /// Unlike loans and miscellaneous receipts, the final amount adds the interest, e.g. 20000
        /// + 1200 = 21200, and is computed in SQL rather than taken from the caller.
        /// </summary>
        private const string RefundSet =
            @"paymentcategory = @paymentcategory, refundtype = @RefundType, fdrno = @Fdrno, refund_cc_code = @Refund_CC_Code, refund_dca_code = @Refund_DCA_Code,
              refund_sub_dca_code = @Refund_Sub_DCA_Code, amount = @Amount, refintcc = @RefIntCC, refintdca = @RefIntDCA, refintsdca = @RefIntSDCA,
              refintamount = @RefIntAmount, refund_final_amount = @Amount + @RefIntAmount, refund_name = @Refund_Name, bank = @Bank, mode_of_pay = @Mode_of_Pay,
              refund_no = @Refund_No, refpayment_date = @Refpayment_Date, remarks = @Remarks";

        /// <summary>
        /// Property names must match RefundSet's parameters, and Refno is the key of the update.
        /// </summary>
        private static object RefundValues(Refund r)
        {
            return new
            {
                r.paymentcategory, r.RefundType, r.Fdrno, r.Refund_CC_Code, r.Refund_DCA_Code, Refund_Sub_DCA_Code = Chosen(r.Refund_Sub_DCA_Code), r.Amount,
                RefIntCC = Chosen(r.RefIntCC), RefIntDCA = Chosen(r.RefIntDCA), RefIntSDCA = Chosen(r.RefIntSDCA), r.RefIntAmount, r.Refund_Name, r.Bank,
                r.Mode_of_Pay, r.Refund_No, r.Refpayment_Date, r.Remarks, r.Refno
            };
        }

        public string Saverefunddetails(Refund rDetails)
        {
            return Db.InTransaction(tx =>
            {
                // Refno is set from the insert before the update, because the update's WHERE
                // clause binds it.
                rDetails.Refno = (string)Db.Scalar("insert into refunds (createdby) values (@Createdby) returning refno", new { rDetails.Createdby }, tx);
                Db.Execute("update refunds set " + RefundSet + " where refno = @Refno", RefundValues(rDetails), tx);
                // The submission runs on the same transaction, so a failure there also discards
                // the new row.
                return BankSubmit(RefundOperation, "refunds", "refno", rDetails.Refno, rDetails.Createdby, tx);
            });
        }

        private static string RefundColumns(string extra)
        {
            // The stored amount is read as refamount and refund_final_amount as amount, so a
            // screen's "amount" is the total including interest; extra must begin with a comma.
            return @"select t.refno, to_char(t.createddate, 'DD-Mon-YYYY') as date, t.paymentcategory, t.refundtype, t.refund_cc_code, t.refund_dca_code,
                            t.refund_sub_dca_code, t.amount as refamount, t.refintcc, t.refintdca, t.refintsdca, t.refintamount, t.refund_name as name, t.bank,
                            t.mode_of_pay as modeofpay, t.refund_no as no, to_char(t.refpayment_date, 'DD-Mon-YYYY') as paymentdate, t.remarks,
                            t.refund_final_amount as amount, t.approvalstatus, t.approvalstatus as status, t.createdby, 1214 as moid" + extra + " from refunds t ";
        }

        public List<RefundDetails> GetVerificationRefundDetails(string roleid)
        {
            // int.Parse throws on a non-numeric roleid.
            return Db.Query<RefundDetails>(RefundColumns("") + "where " + BankWaitingFor(RefundOperation, "refno") + " order by t.id", new { roleid = int.Parse(roleid) });
        }

        public List<RefundDetails> GetVerificationrefundbyId(string refno)
        {
            // BankTrail's subquery, closed by the refno match, adds the approval history as
            // approvalremarks.
            return Db.Query<RefundDetails>(RefundColumns(", " + BankTrail(RefundOperation) + " and h.recordid = t.refno) as approvalremarks") + "where t.refno = @refno",
                new { refno });
        }

        public Refund GetReturnVerificationrefundbyId(string refno)
        {
            // Stored column names are kept so they bind to Refund for editing a returned entry.
            return Db.Single<Refund>(
                @"select refno, paymentcategory, refundtype, fdrno, refund_cc_code, refund_dca_code, refund_sub_dca_code, amount, refintcc, refintdca, refintsdca,
                         refintamount, refund_final_amount, refund_name, bank, mode_of_pay, refund_no, refpayment_date, remarks, approvalstatus, approvalstatus as status,
                         createdby from refunds where refno = @refno", new { refno });
        }

        public string VerifyRefund(RefundDetails nt)
        {
            return BankDecide(RefundOperation, "refunds", "refno", nt.Refno, nt.Approvalstatus, nt.ApprovalRemarks, nt.RoleID, nt.Createdby);
        }

        /// <summary>A returned refund corrected and submitted again.</summary>
        public string updateRefund(Refund refundDetails)
        {
            return Db.InTransaction(tx =>
            {
                // A count of 0 means the refno is missing or not in Returned status; "Not
                // returned" is then returned and nothing is submitted.
                int count = Db.Execute("update refunds set " + RefundSet + " where refno = @Refno and approvalstatus = 'Returned'", RefundValues(refundDetails), tx);
                return count == 0 ? "Not returned" : BankSubmit(RefundOperation, "refunds", "refno", refundDetails.Refno, refundDetails.Createdby, tx);
            });
        }
    }
}
