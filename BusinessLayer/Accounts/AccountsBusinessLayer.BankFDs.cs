/*
 * Records fixed deposit entries in fdtransactions (openings, partial or full closings, and
 * interest credits) and takes each one through approval. SaveFD does the work for all three kinds.
 * It inserts a new entry or edits a Returned one and writes the fields from FDSet and FDValues. It
 * then recomputes a full closing's amount from the FD's balance and calls BankSubmit with the
 * kind's operation code. The verification, lookup and decision methods are thin wrappers: they
 * pick the operation code and fdtype, reuse FDColumns for columns and the approval trail, and pass
 * decisions to BankDecide keyed by banktransactionrefno. FDBalance, a correlated subquery on alias
 * t, supplies the balance for listings, lookups and closings.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Fixed deposits, keyed by refno "FD-id": opening one (master operation 1218), closing part or all of it (1220) and
    /// interest credited (1222). An FD's balance is its approved opening less its approved closings.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Partial and Close entries share 1220; the verification lists tell them apart by fdtype.
        /// </summary>
        private const int OpenFDOperation = 1218;
        private const int CloseFDOperation = 1220;
        private const int FDInterestOperation = 1222;

        /// <summary>
        /// Needs the outer row aliased t. Open entries add, other non-interest entries subtract,
        /// and only Active ones count. Example: an opening of 100000, an approved partial closing
        /// of 30000 and a still-pending one of 20000 give 70000. With no matching entries the
        /// balance is 0.
        /// </summary>
        private const string FDBalance =
            @"(select coalesce(sum(case b.fdtype when 'Open' then b.fdramount else -b.fdramount end), 0) from fdtransactions b
               where b.fdrno = t.fdrno and b.fdtype <> 'Interest' and b.approvalstatus = 'Active')";

        private static string FDColumns(int moid)
        {
            // paymentamount depends on fdtype. Open gives fdramount; Interest gives intamount
            // minus dedamounts; Partial and Close give fdramount plus intamount minus dedamounts,
            // e.g. 30000 + 1200 − 120 = 31080. moid is embedded both as a column and in the trail,
            // so the caller's operation code decides which approval history appears.
            return @"select t.id as banktransactionid, t.banktransactionrefno, t.fdtype, t.fdtype as transactiontype, t.fdrno, to_char(t.fdrfromdate, 'YYYY-MM-DD') as fdrfromdate,
                            to_char(t.fdrtodate, 'YYYY-MM-DD') as fdrtodate, t.fdrroi, t.fdramount, t.fdramount as oldfdramount, " + FDBalance + @" as fdrbalanceamount,
                            to_char(t.fdrclosingdate, 'YYYY-MM-DD') as fdrclosingdate, to_char(t.intdate, 'YYYY-MM-DD') as intdate, t.intamount::text as intamount,
                            t.paymentbankname, t.paymentbankname as bankname, t.paymentmodeofpay, t.paymentmodeofpay as modeofpay,
                            to_char(t.fdrpaymentdate, 'YYYY-MM-DD') as fdrpaymentdate, t.paymentno, t.paymentremarks,
                            (case t.fdtype when 'Open' then t.fdramount when 'Interest' then t.intamount - t.dedamounts
                                  else t.fdramount + t.intamount - t.dedamounts end)::text as paymentamount,
                            t.parintcc, t.parintdca, t.parintsdca, t.deddcas, t.dedsdcas, t.dedamounts::text as dedamounts, t.approvalstatus as status, t.createdby,
                            " + moid + " as moid, " + BankTrail(moid) + " and h.recordid = t.banktransactionrefno) as approvalnote from fdtransactions t ";
        }

        public List<FdpaymentType> GetFDPaymentTypes()
        {
            return Db.Query<FdpaymentType>("select fdtran_id, fdtran_name from fdpaymenttypes order by sortorder");
        }

        /// <summary>The approved FDs with a balance left.</summary>
        public List<FDNumber> GetFDNumbers()
        {
            // Approved openings whose FDBalance is above zero, so fully closed FDs drop out of the
            // list.
            return Db.Query<FDNumber>("select t.fdrno from fdtransactions t where t.fdtype = 'Open' and t.approvalstatus = 'Active' and " + FDBalance + " > 0 order by t.fdrno");
        }

        public List<FDPayments> GetFDDetailsbyFdno(string fdno)
        {
            return Db.Query<FDPayments>(FDColumns(OpenFDOperation) + "where t.fdrno = @fdno and t.fdtype = 'Open' and t.approvalstatus = 'Active'", new { fdno });
        }

        public List<FDPayments> GetFDLastTransaction(string fdno)
        {
            // The newest Active entry of any fdtype, interest included, chosen by the highest id.
            return Db.Query<FDPayments>(FDColumns(CloseFDOperation) + "where t.fdrno = @fdno and t.approvalstatus = 'Active' order by t.id desc limit 1", new { fdno });
        }

        public List<DCA> GetPartialFdDca(DateTime closingdate)
        {
            return GetDCAFormisc(null, null);
        }

        public List<DCABalance> CheckBalanceofIntFdDca(DateTime intdate, string intDCACode, string intCC)
        {
            // Sums approved interest booked to that cost centre and DCA up to intdate, giving 0
            // when there is none; the DCA code is echoed back as dcacode.
            return Db.Query<DCABalance>(
                @"select @intDCACode as dcacode, coalesce(sum(intamount), 0) as balance from fdtransactions
                  where parintdca = @intDCACode and parintcc = @intCC and intdate <= @intdate and approvalstatus = 'Active'", new { intdate, intDCACode, intCC });
        }

        /// <summary>The name of a cost centre (type "CC"), DCA ("DCA") or sub-DCA ("SDCA").</summary>
        public NamebyCode GetNamebyCode(string code, string type)
        {
            // Any type other than "CC" or "DCA" is looked up as a sub-DCA; a code with no match
            // gives a null name.
            return Db.Single<NamebyCode>(
                @"select @code as code, case @type when 'CC' then (select cc_name from costcenters where cc_code = @code)
                                                   when 'DCA' then (select dcaname from dcas where dcacode = @code)
                                                   else (select subdcaname from subdcas where subdcacode = @code) end as name", new { code, type });
        }

        public FDIntDeductionData GetFDIntDeductionData()
        {
            // Takes the first row of fdintdeductiondata, or an empty FDIntDeductionData when the
            // lookup gives null.
            return Db.Single<FDIntDeductionData>("select cc, dca, subdca from fdintdeductiondata limit 1") ?? new FDIntDeductionData();
        }

        /// <summary>
        /// Each parameter name must match a property FDValues produces; the same SET list serves
        /// the first fill of a new entry and the correction of a returned one.
        /// </summary>
        private const string FDSet =
            @"fdrno = @FDRNo, fdrfromdate = @fromdate, fdrtodate = @todate, fdrroi = @FDRROI, fdramount = @FDRAmount, fdrclosingdate = @closingdate,
              intdate = @intdate, intamount = @intamount, paymentbankname = @PaymentBankName, paymentmodeofpay = @PaymentModeofPay, fdrpaymentdate = @paydate,
              paymentno = @PaymentNo, paymentremarks = @PaymentRemarks, parintcc = @ParIntcc, parintdca = @ParIntdca, parintsdca = @ParIntsdca,
              deddcas = @DedDcas, dedsdcas = @DedSDcas, dedamounts = @dedamounts";

        private static object FDValues(FDPayments f)
        {
            // BankTransactionRefNo feeds the where clauses in SaveFD. Dates go through BankDate,
            // amounts through BankAmount, and the CC/DCA choices through Chosen.
            return new
            {
                f.FDRNo, fromdate = BankDate(f.FDRFromDate), todate = BankDate(f.FDRToDate), f.FDRROI, f.FDRAmount, closingdate = BankDate(f.FDRClosingDate),
                intdate = BankDate(f.IntDate), intamount = BankAmount(f.IntAmount), f.PaymentBankName, f.PaymentModeofPay, paydate = BankDate(f.FDRPaymentDate),
                f.PaymentNo, f.PaymentRemarks, ParIntcc = Chosen(f.ParIntcc), ParIntdca = Chosen(f.ParIntdca), ParIntsdca = Chosen(f.ParIntsdca),
                DedDcas = Chosen(f.DedDcas), DedSDcas = Chosen(f.DedSDcas), dedamounts = BankAmount(f.DedAmounts), f.BankTransactionRefNo
            };
        }

        /// <summary>A new FD entry of the type, or (Action "Update") a returned one corrected; a full closing takes the FD's whole balance.</summary>
        private static string SaveFD(FDPayments f, string type, int moid)
        {
            return Db.InTransaction(tx =>
            {
                // Action "Update" is set by the Update* wrappers before they call the matching
                // Save method.
                if (f.Action == "Update")
                {
                    // Only Returned entries are editable; when no row matches, the method returns
                    // "Not returned" and nothing is submitted.
                    if (Db.Execute("update fdtransactions set " + FDSet + " where banktransactionrefno = @BankTransactionRefNo and approvalstatus = 'Returned'", FDValues(f), tx) == 0)
                        return "Not returned";
                }
                else
                {
                    // Inserts only the type, FD number and creator and takes the refno the table
                    // generates, then fills the rest with FDSet so new and corrected entries share
                    // one column list. The new refno is written back into the caller's FDPayments.
                    f.BankTransactionRefNo = (string)Db.Scalar("insert into fdtransactions (fdtype, fdrno, createdby) values (@type, @FDRNo, @Createdby) returning banktransactionrefno",
                        new { type, f.FDRNo, f.Createdby }, tx);
                    Db.Execute("update fdtransactions set " + FDSet + " where banktransactionrefno = @BankTransactionRefNo", FDValues(f), tx);
                }
                // For a Close entry, fdramount is replaced by the FD's remaining balance whatever
                // amount was sent, e.g. opened at 100000 with an approved 30000 partial closing
                // gives 70000. This runs before BankSubmit writes the entry's status; other types
                // keep their amount.
                Db.Execute("update fdtransactions t set fdramount = " + FDBalance + " where t.banktransactionrefno = @BankTransactionRefNo and t.fdtype = 'Close'",
                    new { f.BankTransactionRefNo }, tx);
                return BankSubmit(moid, "fdtransactions", "banktransactionrefno", f.BankTransactionRefNo, f.Createdby, tx);
            });
        }

        private static string ClosingType(FDPayments f)
        {
            // "Close" in either Fdtype or TransactionType makes a full closing; anything else is
            // saved as Partial.
            return f.Fdtype == "Close" || f.TransactionType == "Close" ? "Close" : "Partial";
        }

        public string SaveOpenFD(FDPayments fDPayments)
        {
            return SaveFD(fDPayments, "Open", OpenFDOperation);
        }

        public string SaveParitalFD(FDPayments fDPayments)
        {
            return SaveFD(fDPayments, ClosingType(fDPayments), CloseFDOperation);
        }

        public string SaveFDInterest(FDPayments fDPayments)
        {
            return SaveFD(fDPayments, "Interest", FDInterestOperation);
        }

        public string UpdateOpenFD(FDPayments apprval)
        {
            // Changes the caller's object so SaveFD takes its correction path.
            apprval.Action = "Update";
            return SaveOpenFD(apprval);
        }

        public string UpdateParitalFD(FDPayments apprtfdVal)
        {
            apprtfdVal.Action = "Update";
            return SaveParitalFD(apprtfdVal);
        }

        public string UpdateFDInterest(FDPayments apprtfdVal)
        {
            apprtfdVal.Action = "Update";
            return SaveFDInterest(apprtfdVal);
        }

        private static List<FDPayments> WaitingFDs(int moid, string type, string roleId)
        {
            // Filters by fdtype as well as approval state, because one operation code covers both
            // closing types.
            return Db.Query<FDPayments>(FDColumns(moid) + "where t.fdtype = @type and " + BankWaitingFor(moid, "banktransactionrefno") + " order by t.id",
                new { type, roleid = int.Parse(roleId) });
        }

        private static FDPayments FDByRefno(int moid, string refno)
        {
            // A refno with no entry gives an empty FDPayments rather than null.
            return Db.Single<FDPayments>(FDColumns(moid) + "where t.banktransactionrefno = @refno", new { refno }) ?? new FDPayments();
        }

        public List<FDPayments> GetVerificationOpenFD(string roleId)
        {
            return WaitingFDs(OpenFDOperation, "Open", roleId);
        }

        public List<FDPayments> GetVerificationPartialFD(string roldid)
        {
            return WaitingFDs(CloseFDOperation, "Partial", roldid);
        }

        public List<FDPayments> GetVerificationCloseFD(string roleid)
        {
            return WaitingFDs(CloseFDOperation, "Close", roleid);
        }

        public List<FDPayments> GetVerificationFDInterest(string roleid)
        {
            return WaitingFDs(FDInterestOperation, "Interest", roleid);
        }

        public FDPayments GetOpenFDbyTransno(string transactionRefno)
        {
            return FDByRefno(OpenFDOperation, transactionRefno);
        }

        public FDPayments GetPartialFDbyTransno(string transactionRefno)
        {
            // Partial and full closings both read their trail from operation 1220.
            return FDByRefno(CloseFDOperation, transactionRefno);
        }

        public FDPayments GetCloseFDbyTransno(string transactionRefno)
        {
            return FDByRefno(CloseFDOperation, transactionRefno);
        }

        public FDPayments GetFDInterestbyTransno(string transactionRefno)
        {
            return FDByRefno(FDInterestOperation, transactionRefno);
        }

        private static string DecideFD(int moid, FDPayments f)
        {
            // Status carries the decision action and Roleid the deciding role.
            return BankDecide(moid, "fdtransactions", "banktransactionrefno", f.BankTransactionRefNo, f.Status, f.ApprovalNote, f.Roleid, f.Createdby);
        }

        public string ApproveOpenFD(FDPayments apprval)
        {
            return DecideFD(OpenFDOperation, apprval);
        }

        public string ApprovePartialFD(FDPayments apprPfdVal)
        {
            return DecideFD(CloseFDOperation, apprPfdVal);
        }

        public string ApproveFDInterest(FDPayments apprfditVal)
        {
            return DecideFD(FDInterestOperation, apprfditVal);
        }
    }
}
