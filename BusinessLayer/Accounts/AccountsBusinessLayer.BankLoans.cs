/*
 * Unsecured loan rows are written in a fixed order inside one transaction. First a bare row is
 * inserted so the database can supply its id and bank transaction refno. For a New loan that refno
 * is then copied into loanno, and the remaining columns are filled through LoanSet and LoanValues.
 * The cheque is recorded and the row is handed to BankSubmit. Reads share the LoanColumns select
 * list, ApproveLoan passes the decision to BankDecide, and UpdateUnsecuredLoan repeats the
 * fill-and-submit steps only for a row in Returned status. Balance and date lookups read only
 * Active rows grouped by loanno.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Unsecured loans (master operation 1216, keyed by refno "UL-id"): a new loan, more money on an existing one, and
    /// repayments; what is owed on a loan is its approved receipts less its approved repayments.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Passed to every Bank* helper here, but LoanColumns also hard-codes 1216 as moid, and
        /// GetLoanbyRefno finds that exact text to splice in a column, so the constant and the
        /// literal must change together.
        /// </summary>
        private const int LoanOperation = 1216;

        public List<UnsecuredLoanTypes> GetUnsLoanPaymentTypes()
        {
            // The CASE puts New first and Existing second; any other type, such as Return, falls
            // into group 3, and rows within that group have no set order.
            return Db.Query<UnsecuredLoanTypes>("select type, typedesc from unsecuredloantypes order by case type when 'New' then 1 when 'Existing' then 2 else 3 end");
        }

        /// <summary>The approved new loans.</summary>
        public List<UnsecuredLoanNumbers> GetUnsecuredLoanNumbers()
        {
            // Only Active New rows are offered, so an Existing or Return entry must pick the
            // number of an approved new loan; id is aliased to the entity's UnsecuredLoadId
            // spelling.
            return Db.Query<UnsecuredLoanNumbers>(
                "select id as unsecuredloadid, loanno from unsecuredloans where loantype = 'New' and approvalstatus = 'Active' order by id");
        }

        /// <summary>
        /// The coalesce calls turn a null bankid or chequeid into 0 so they bind to integers,
        /// loantype is read twice (as loantype and type), and loanamount is also read as
        /// paymentamount. The text ends with a space because callers append "from ..." directly.
        /// </summary>
        private const string LoanColumns =
            @"select t.id as unsecuredloadid, t.banktransactionrefno, t.loantype, t.loantype as type, t.loanno, t.loandate, t.name, t.rateofintrest, t.loanamount,
                     coalesce(t.bankid, 0) as bankid, t.bank, t.modeofpay, t.paymentdate, t.unsloanpaymentno, coalesce(t.chequeid, 0) as chequeid, t.deductiondca,
                     t.deductionsdca, t.deductionamount, t.loanfinalamount::text as loanfinalamount, t.loanamount as paymentamount, t.remarks,
                     t.approvalstatus as status, t.createdby, 1216 as moid ";

        public List<UnSecuredLoan> GetUnsecuredLoanDetails(int loanid)
        {
            // Gives a list of zero or one row, since id identifies a single row.
            return Db.Query<UnSecuredLoan>(LoanColumns + "from unsecuredloans t where t.id = @loanid", new { loanid });
        }

        /// <summary>
        /// Return rows count negative and all other rows positive; e.g. New 100000 + Existing 20000
        /// − Return 30000 = 90000. With no Active rows the coalesce gives 0, and rows that are
        /// pending or returned are not counted.
        /// </summary>
        public decimal GetLoanReturnAmount(string loanno)
        {
            return Convert.ToDecimal(Db.Scalar(
                @"select coalesce(sum(case when loantype = 'Return' then -(loanamount) else loanamount end), 0) from unsecuredloans
                  where loanno = @loanno and approvalstatus = 'Active'", new { loanno }));
        }

        /// <summary>The loan's date (ReturnLoanDate) and its last approved repayment's date (ReturnPayDate).</summary>
        public List<UnSecuredLoan> GetLoanReturnDate(string loanNumber)
        {
            // min(loandate) covers every Active row of the loan, while returnpaydate takes the
            // latest paymentdate among Return rows only, so it is null before any repayment;
            // grouping by loanno yields one row, or none if nothing is Active.
            return Db.Query<UnSecuredLoan>(
                @"select loanno, to_char(min(loandate), 'YYYY-MM-DD') as returnloandate,
                         to_char(max(paymentdate) filter (where loantype = 'Return'), 'YYYY-MM-DD') as returnpaydate
                  from unsecuredloans where loanno = @loanNumber and approvalstatus = 'Active' group by loanno", new { loanNumber });
        }

        public List<DCA> GetUnsLoanDedDCA(string loandate)
        {
            // The null cost centre makes GetDCAFormisc's @cc null test pass, so every active DCA
            // is listed.
            return GetDCAFormisc(null, loandate);
        }

        /// <summary>
        /// When LoanDate or Name is null, the value is taken from the New row with the same loanno,
        /// so Existing and Return entries inherit the loan's date and name. bank is looked up by
        /// BankID (an unknown id leaves it null). loanfinalamount is derived, e.g. 50000 − 1500 =
        /// 48500. chequeid is cleared here, and both callers run BankUseCheque after this update.
        /// </summary>
        private const string LoanSet =
            @"loandate = coalesce(@LoanDate, (select min(loandate) from unsecuredloans where loanno = @LoanNo and loantype = 'New')), name = coalesce(@Name, (select min(name) from unsecuredloans where loanno = @LoanNo and loantype = 'New')),
              rateofintrest = @RateOfIntrest, loanamount = @LoanAmount, bankid = @BankID, bank = (select bankname from bankdetails where bankid = @BankID),
              modeofpay = @ModeofPay, paymentdate = @PaymentDate, unsloanpaymentno = @UnsLoanPaymentNo, chequeid = null, deductiondca = @DeductionDCA,
              deductionsdca = @DeductionSDCA, deductionamount = @DeductionAmount, loanfinalamount = @LoanAmount - @DeductionAmount, remarks = @Remarks";

        /// <summary>
        /// Property names must match LoanSet's parameters. DateTime.MinValue becomes null so
        /// LoanSet's date fallback applies. A Return entry with LoanAmount 0 takes paymentAmount
        /// instead, e.g. LoanAmount 0 and paymentAmount 30000 store 30000.
        /// </summary>
        private static object LoanValues(UnSecuredLoan l)
        {
            return new
            {
                LoanDate = l.LoanDate == DateTime.MinValue ? (DateTime?)null : l.LoanDate, l.LoanNo, Name = Chosen(l.Name), l.RateOfIntrest,
                LoanAmount = l.LoanType == "Return" && l.LoanAmount == 0 ? l.paymentAmount : l.LoanAmount, l.BankID, l.ModeofPay, l.PaymentDate, l.UnsLoanPaymentNo,
                DeductionDCA = Chosen(l.DeductionDCA), DeductionSDCA = Chosen(l.DeductionSDCA), l.DeductionAmount, l.Remarks, l.BankTransactionRefNo
            };
        }

        /// <summary>A new loan (its number is its refno), more money on an existing loan, or a repayment (LoanType New/Existing/Return).</summary>
        public string SaveNewUnsecuredLoan(UnSecuredLoan unsloan)
        {
            // Insert, number assignment, column fill, cheque and submission commit or fail
            // together.
            return Db.InTransaction(tx =>
            {
                // Only type, number and creator are written here; the database returns the new id
                // and its banktransactionrefno, which key every later step.
                var row = Db.Single<UnSecuredLoan>(
                    @"insert into unsecuredloans (loantype, loanno, createdby) values (@LoanType, @LoanNo, @Createdby)
                      returning id as unsecuredloadid, banktransactionrefno", new { unsloan.LoanType, LoanNo = Chosen(unsloan.LoanNo), unsloan.Createdby }, tx);
                // The loantype filter makes this touch only a New row, so a new loan's number
                // becomes its refno while Existing and Return rows keep the number they were
                // given.
                Db.Execute("update unsecuredloans set loanno = banktransactionrefno where id = @UnsecuredLoadId and loantype = 'New'", new { row.UnsecuredLoadId }, tx);
                // Must be set before the LoanSet update, whose WHERE clause binds this value.
                unsloan.BankTransactionRefNo = row.BankTransactionRefNo;
                // Re-read so LoanValues carries the final loanno into LoanSet's fallback
                // subqueries, which find the New row by that number.
                unsloan.LoanNo = (string)Db.Scalar("select loanno from unsecuredloans where id = @UnsecuredLoadId", new { row.UnsecuredLoadId }, tx);
                Db.Execute("update unsecuredloans set " + LoanSet + " where banktransactionrefno = @BankTransactionRefNo", LoanValues(unsloan), tx);
                // A chequeid of 0 is passed as null; the row id, the "UL-" prefix and the
                // unsloanpaymentno column go to BankUseCheque.
                BankUseCheque("unsecuredloans", "UL-", row.UnsecuredLoadId, unsloan.chequeid == 0 ? null : unsloan.chequeid.ToString(), tx, "unsloanpaymentno");
                // BankSubmit's string is the method's result, and it runs on the same transaction
                // as the writes above.
                return BankSubmit(LoanOperation, "unsecuredloans", "banktransactionrefno", row.BankTransactionRefNo, unsloan.Createdby, tx);
            });
        }

        /// <summary>The entries of a kind (New/Existing/Return) waiting for the role, or returned.</summary>
        public List<UnSecuredLoan> GetVerificationUnsecuredLoans(string roleId, string kind)
        {
            // int.Parse throws FormatException on a non-numeric roleId; the parameter is named
            // roleid because that is the name the BankWaitingFor condition binds.
            return Db.Query<UnSecuredLoan>(LoanColumns + "from unsecuredloans t where t.loantype = @kind and " + BankWaitingFor(LoanOperation, "banktransactionrefno")
                + " order by t.id", new { roleid = int.Parse(roleId), kind });
        }

        public UnSecuredLoan GetLoanbyRefno(string transRefno, string type)
        {
            // The text replace appends BankTrail's subquery, closed here with the refno match, as
            // an approvalnote column; when no row is found, an empty UnSecuredLoan is returned
            // instead of null.
            return Db.Single<UnSecuredLoan>(LoanColumns.Replace("1216 as moid", "1216 as moid, " + BankTrail(LoanOperation) + " and h.recordid = t.banktransactionrefno) as approvalnote")
                + "from unsecuredloans t where t.banktransactionrefno = @transRefno", new { transRefno }) ?? new UnSecuredLoan();
        }

        public string ApproveLoan(UnSecuredLoan unsLoan)
        {
            // Status and ApprovalNote come from the caller's entity, while the refno identifies
            // the row under decision.
            return BankDecide(LoanOperation, "unsecuredloans", "banktransactionrefno", unsLoan.BankTransactionRefNo, unsLoan.Status, unsLoan.ApprovalNote,
                unsLoan.Roleid, unsLoan.Createdby);
        }

        /// <summary>A returned entry corrected and submitted again.</summary>
        public string UpdateUnsecuredLoan(UnSecuredLoan ls)
        {
            return Db.InTransaction(tx =>
            {
                // Only a row in Returned status qualifies; any other refno yields null and the
                // method returns "Not returned" without writing.
                var row = Db.Single<UnSecuredLoan>("select id as unsecuredloadid, loanno, loantype from unsecuredloans where banktransactionrefno = @BankTransactionRefNo and approvalstatus = 'Returned'",
                    new { ls.BankTransactionRefNo }, tx);
                if (row == null)
                    return "Not returned";
                // LoanNo and LoanType come from the stored row, so a resubmission cannot change
                // them; LoanSet's fallbacks and LoanValues' Return amount rule then work on the
                // stored values.
                ls.LoanNo = row.LoanNo;
                ls.LoanType = row.LoanType;
                Db.Execute("update unsecuredloans set " + LoanSet + " where banktransactionrefno = @BankTransactionRefNo", LoanValues(ls), tx);
                BankUseCheque("unsecuredloans", "UL-", row.UnsecuredLoadId, ls.chequeid == 0 ? null : ls.chequeid.ToString(), tx, "unsloanpaymentno");
                return BankSubmit(LoanOperation, "unsecuredloans", "banktransactionrefno", ls.BankTransactionRefNo, ls.Createdby, tx);
            });
        }
    }
}
