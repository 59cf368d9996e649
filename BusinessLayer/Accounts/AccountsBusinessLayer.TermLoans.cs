/*
 * Records term loans and their instalment payments, lists those waiting for a role, and handles
 * approvals and corrections of returned ones. Loans and payments follow one path: insert with
 * status '0' inside a transaction, call Approvals.Start with the new key, and write the status it
 * returns back onto the row. Amounts, counts and dates arrive as strings and are parsed in C#, and
 * the read queries turn numbers back into text. A payment points to its loan by loanno, which is
 * "TL" followed by termloanid, and the balance query sums the principal of payments that are
 * neither returned nor rejected.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Term loans (master operation 1304, keyed by termloanid) and their instalment payments (1306, keyed by tno).</summary>
    public partial class AccountsBusinessLayer
    {
        private const int TermLoan = 1304;
        private const int TermLoanPaymentOperation = 1306;

        public string SaveTLDetails(Termloancreation t)
        {
            return Db.InTransaction(tx =>
            {
                int id = (int)Db.Scalar(
                    @"insert into termloans (loantype, agencyno, loanapplieddate, disbursalamt, processingamt, totalamt, installmentstartdate, installmentenddate,
                                             installmentnos, intrestrate, loanpurpose, bankname, bankdate, modeofpay, instrumentno, emitype, emifrequency, status, createdby)
                      values (@LoanType, @AgencyNo, @applied, @disbursal, @processing, @total, @istart, @iend, @nos, @rate, @Loanpurpose, @BankName, @bankdate,
                              @Modeofpay, @Instrumentno, @Emitype, @Emifrequency, '0', @Createdby) returning termloanid",
                    TermLoanValues(t), tx);
                // loanno needs the generated id, so it is written by a second update in the same
                // transaction: termloanid 15 gives "TL15".
                string loanno = "TL" + id;
                // Approvals.Start runs inside the transaction, and the status it returns replaces
                // the initial '0'.
                string status = Approvals.Start(TermLoan, id.ToString(), t.Createdby, tx);
                Db.Execute("update termloans set loanno = @loanno, status = @status where termloanid = @id", new { loanno, status, id }, tx);
                return "Submitted " + loanno;
            });
        }

        private static object TermLoanValues(Termloancreation t)
        {
            // decimal.Parse throws when DisbursalAmt is empty or not a number. An empty processing
            // amount counts as 0.
            decimal disbursal = decimal.Parse(t.DisbursalAmt), processing = string.IsNullOrEmpty(t.ProcessingAmt) ? 0 : decimal.Parse(t.ProcessingAmt);
            // total defaults to disbursal plus processing when TotalAmt is empty, so 100000 and
            // 2500 give 102500. An empty instalment count, rate or date becomes null. Termloanid
            // is included so the update can use it in its where clause.
            return new
            {
                t.LoanType, t.AgencyNo, applied = DateOrNull(t.LoanAppliedDate, null), disbursal, processing,
                total = string.IsNullOrEmpty(t.TotalAmt) ? disbursal + processing : decimal.Parse(t.TotalAmt),
                istart = DateOrNull(t.Installmentstartdate, null), iend = DateOrNull(t.InstallmentEndDate, null),
                nos = string.IsNullOrEmpty(t.InstallmentNos) ? (int?)null : int.Parse(t.InstallmentNos),
                rate = string.IsNullOrEmpty(t.IntrestRate) ? (decimal?)null : decimal.Parse(t.IntrestRate),
                t.Loanpurpose, t.BankName, bankdate = DateOrNull(t.Bankdate, null), t.Modeofpay, t.Instrumentno, t.Emitype, t.Emifrequency, t.Createdby,
                t.Termloanid
            };
        }

        /// <summary>
        /// Numbers are cast to text and dates are also given as "YYYY-MM-DD" text. moid is the
        /// literal 1304.
        /// </summary>
        private const string TermLoanRows =
            @"select t.termloanid, t.loanno, t.loantype, t.agencyno, t.loanapplieddate, t.disbursalamt::text as disbursalamt, t.processingamt::text as processingamt,
                     t.totalamt::text as totalamt, t.installmentstartdate, t.installmentenddate, t.installmentnos::text as installmentnos, t.intrestrate::text as intrestrate,
                     t.loanpurpose, t.bankname, t.bankdate, t.modeofpay, t.instrumentno, t.emitype, t.emifrequency, t.status, 1304 as moid, t.createdby,
                     to_char(t.loanapplieddate, 'YYYY-MM-DD') as appdate, to_char(t.installmentstartdate, 'YYYY-MM-DD') as istartdate,
                     to_char(t.installmentenddate, 'YYYY-MM-DD') as ienddate, to_char(t.bankdate, 'YYYY-MM-DD') as bkdate
              from termloans t";

        public List<Termloancreation> GetVerificationtlDetails(string roleid)
        {
            // The left join keeps loans that are not pending for the role. The where clause then
            // keeps those pending for this role plus every loan in status 'Returned', whichever
            // role asks.
            return Db.Query<Termloancreation>(TermLoanRows +
                " left join pendingapprovals p on p.moid = 1304 and p.recordid = t.termloanid::text and p.roleid = @roleid where p.recordid is not null or t.status = 'Returned' order by t.termloanid",
                new { roleid = Convert.ToInt32(roleid) });
        }

        public List<Termloancreation> GetVerificationtlbyId(string rowid)
        {
            // rowid is compared with termloanid as text, so a non-numeric value finds no row
            // instead of failing the query.
            return Db.Query<Termloancreation>(TermLoanRows + " where t.termloanid::text = @rowid", new { rowid });
        }

        public Termloancreation GetReturnVerificationtlId(string rowid)
        {
            return Db.Single<Termloancreation>(TermLoanRows + " where t.termloanid::text = @rowid", new { rowid });
        }

        public string Verifytermloan(Termloancreation t)
        {
            // Appstatus carries the decision and AppRemarks the note, for operation 1304 on the
            // termloans table.
            return Decide(TermLoan, "termloans", "termloanid", t.Termloanid.ToString(), t.RoleId, t.Appstatus, t.AppRemarks, t.Createdby);
        }

        /// <summary>Corrects a returned loan and sends it for approval again.</summary>
        public string UpdateTermLoanData(Termloancreation t)
        {
            return Db.InTransaction(tx =>
            {
                // Only a loan in status 'Returned' may be corrected. Any other loan gets "Not
                // returned" and nothing changes.
                if (Db.Scalar("select 1 from termloans where termloanid = @Termloanid and status = 'Returned'", new { t.Termloanid }, tx) == null)
                {
                    return "Not returned";
                }
                // Loan type and agency keep their values when null. The amounts, count, rate,
                // purpose and EMI fields are replaced, so an empty count or rate clears them.
                // Dates and bank details are not updated here.
                Db.Execute(
                    @"update termloans set loantype = coalesce(@LoanType, loantype), agencyno = coalesce(@AgencyNo, agencyno), disbursalamt = @disbursal,
                             processingamt = @processing, totalamt = @total, installmentnos = @nos, intrestrate = @rate, loanpurpose = @Loanpurpose,
                             emitype = @Emitype, emifrequency = @Emifrequency
                      where termloanid = @Termloanid", TermLoanValues(t), tx);
                // Approval starts over through Approvals.Start, and the status it returns replaces
                // 'Returned'.
                string status = Approvals.Start(TermLoan, t.Termloanid.ToString(), t.Createdby, tx);
                Db.Execute("update termloans set status = @status where termloanid = @Termloanid", new { status, t.Termloanid }, tx);
                return "Submitted";
            });
        }

        /// <summary>The approved loans to pay instalments on.</summary>
        public List<Termloannos> GetAllloans(string type)
        {
            // Lists only 'Active' loans whose agencyno matches an agency code. loanvalue reads
            // like "TL15 - " followed by the agency name.
            return Db.Query<Termloannos>(
                "select t.loanno as loanid, t.loanno || ' - ' || a.agencyname as loanvalue from termloans t join termloanagencies a on a.agencyid = t.agencyno where t.status = 'Active' order by t.termloanid");
        }

        /// <summary>A loan's agency, amount, principal paid (payments not returned or rejected), balance and next instalment number.</summary>
        public List<TermloanPayment> GetAgencycode(string type)
        {
            // The lateral subquery sums principal and counts payments for each loan, leaving out
            // 'Returned' and 'Rejected' ones, so pending payments still count. For example, total
            // 102500 with payments of 10000 and 5000 gives paid 15000, balance 87500 and instno 3.
            // The type argument is the loanno.
            return Db.Query<TermloanPayment>(
                @"select t.loanno, a.agencyid || ' - ' || a.agencyname as agencycodeandname, t.totalamt::text as pricipleamt, s.paid::text as sumpricipleamt,
                         (t.totalamt - s.paid)::text as balamount, (t.totalamt - s.paid)::text as balpricipleamt, s.n + 1 as instno
                  from termloans t join termloanagencies a on a.agencyid = t.agencyno,
                       lateral (select coalesce(sum(principleamt), 0) as paid, count(*)::int as n from termloanpayments p
                                where p.loanno = t.loanno and p.status not in ('Returned', 'Rejected')) s
                  where t.loanno = @type", new { type });
        }

        public string Savetermloanpaymentdetails(TermloanPayment p)
        {
            return Db.InTransaction(tx =>
            {
                // decimal.Parse throws on an empty Principleamt, while empty interest becomes 0
                // and an empty date becomes null. instno is stored as the caller sent it.
                int tno = (int)Db.Scalar(
                    @"insert into termloanpayments (loanno, paymenttype, instno, principleamt, intrestamt, bank, modeofpay, instrumentno, bankdate, remarks, status, createdby)
                      values (@LoanNos, @PaymentType, @instno, @principle, @interest, @Bank, @Mode_of_Pay, @No, @date, @Remarks, '0', @Createdby) returning tno",
                    new
                    {
                        p.LoanNos, p.PaymentType, p.instno, principle = decimal.Parse(p.Principleamt), interest = string.IsNullOrEmpty(p.IntrestAmt) ? 0 : decimal.Parse(p.IntrestAmt),
                        p.Bank, p.Mode_of_Pay, p.No, date = string.IsNullOrEmpty(p.Date) ? (DateTime?)null : DateTime.Parse(p.Date), p.Remarks, p.Createdby
                    }, tx);
                // The new tno is the record id for operation 1306, and the status from
                // Approvals.Start replaces '0' in the same transaction.
                string status = Approvals.Start(TermLoanPaymentOperation, tno.ToString(), p.Createdby, tx);
                Db.Execute("update termloanpayments set status = @status where tno = @tno", new { status, tno }, tx);
                return "Submitted " + tno;
            });
        }

        /// <summary>
        /// bank is stored as text and matched against bankid as text; the left join keeps payments
        /// whose bank is not in bankdetails. The inner joins drop payments whose loan or agency row
        /// is missing. totalamount is principal plus interest, and moid is the text '1306'.
        /// </summary>
        private const string TermLoanPaymentRows =
            @"select p.tno::text as tno, p.loanno, p.loanno as loannos, p.paymenttype, p.instno, p.principleamt::text as principleamt, p.intrestamt::text as intrestamt,
                     (p.principleamt + p.intrestamt)::text as totalamount, p.bank, b.bankname, p.modeofpay, p.modeofpay as mode_of_pay, p.instrumentno, p.instrumentno as no,
                     to_char(p.bankdate, 'YYYY-MM-DD') as bdate, p.remarks, p.status as paymentstatus, '1306' as moid, p.createdby,
                     a.agencyid || ' - ' || a.agencyname as acodeandname
              from termloanpayments p join termloans t on t.loanno = p.loanno join termloanagencies a on a.agencyid = t.agencyno
                   left join bankdetails b on b.bankid::text = p.bank";

        public List<TermloanPayment> GetVerificationtlPDetails(string roleid)
        {
            // The left join keeps payments not pending for the role. The where clause keeps those
            // pending for this role plus every payment in status 'Returned'.
            return Db.Query<TermloanPayment>(TermLoanPaymentRows +
                " left join pendingapprovals pa on pa.moid = 1306 and pa.recordid = p.tno::text and pa.roleid = @roleid where pa.recordid is not null or p.status = 'Returned' order by p.tno",
                new { roleid = Convert.ToInt32(roleid) });
        }

        public List<TermloanPayment> GetVerificationtlpbyId(string rowid)
        {
            return Db.Query<TermloanPayment>(TermLoanPaymentRows + " where p.tno::text = @rowid", new { rowid });
        }

        public TermloanPayment GetReturnupdateVerificationtlId(string rowid)
        {
            return Db.Single<TermloanPayment>(TermLoanPaymentRows + " where p.tno::text = @rowid", new { rowid });
        }

        public string Verifytermloanpayment(TermloanPayment p)
        {
            // TNO is already text and is passed unchanged as the record id.
            return Decide(TermLoanPaymentOperation, "termloanpayments", "tno", p.TNO, p.RoleId, p.Apprstatus, p.ApprovalRemarks, p.Createdby);
        }

        /// <summary>Corrects a returned payment and sends it for approval again.</summary>
        public string ReturnUpdateTermLoanpaymentData(TermloanPayment p)
        {
            return Db.InTransaction(tx =>
            {
                // tno is matched as text, and only a payment in status 'Returned' may be
                // corrected.
                if (Db.Scalar("select 1 from termloanpayments where tno::text = @TNO and status = 'Returned'", new { p.TNO }, tx) == null)
                {
                    return "Not returned";
                }
                // Approvals.Start runs while the parameters are built, before the update, and its
                // status is written in the same statement. Remarks keep their old value when null,
                // while both amounts are replaced.
                Db.Execute(
                    @"update termloanpayments set principleamt = @principle, intrestamt = @interest, remarks = coalesce(@Remarks, remarks), status = @status
                      where tno::text = @TNO",
                    new
                    {
                        principle = decimal.Parse(p.Principleamt), interest = string.IsNullOrEmpty(p.IntrestAmt) ? 0 : decimal.Parse(p.IntrestAmt), p.Remarks,
                        status = Approvals.Start(TermLoanPaymentOperation, p.TNO, p.Createdby, tx), p.TNO
                    }, tx);
                return "Submitted";
            });
        }
    }
}
