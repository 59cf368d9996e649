/*
 * Serves the cash screens. It looks up cost centres, account heads and sub heads, and the cash
 * each cost centre holds. It records cash payments and cost-centre cash transfers. Each save
 * inserts a row with placeholder status '0', builds a voucher number from the generated id ("CV"
 * or "CT"), hands that number to Approvals.Start and writes back the number and the status it
 * returns, all on one tx. The approval screens list what waits for a role, pass the decision to
 * Decide, and let Returned records be corrected and submitted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Cash: the accountant's cost centres, general payments by cash (master operation 146, keyed by voucher number), cash transfers between cost centres (148)
    /// and the cash a cost centre holds (view cccash).
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// The same number is written literally into CashPaymentRows and PendingCash, so a change
        /// here has to be made in that SQL too.
        /// </summary>
        private const int CashPayment = 146;

        // The cost centres a login works in: its own for a CC-bound role, all active ones otherwise.
        private const string AccountantCCs =
            @"select c.cc_code, c.cc_name from costcenters c
              where c.status = 'Active' and (not exists(select 1 from users u join userroles r on r.roleid = u.roleid where u.uid = @uid and r.applicableforcc = 'Yes')
                    or exists(select 1 from usercostcenters uc where uc.uid = @uid and uc.cc_code = c.cc_code))
              order by c.cc_code";

        public List<AccountantCostCenter> GetACCCashCostCenter(string uid, string roleid)
        {
            // roleid is not used; whether the login is bound to cost centres comes from its role
            // in users/userroles via uid. Convert.ToInt32 turns a null uid into 0 and throws on
            // non-numeric text.
            return Db.Query<AccountantCostCenter>(AccountantCCs, new { uid = Convert.ToInt32(uid) });
        }

        public List<MenuItems> GetACCCashCostCenterMenu(string uid, string roleid)
        {
            // Wraps the same query as a subquery and turns each row into a menu pair whose value
            // is the code and whose text is "code - name".
            return Db.Query<MenuItems>(
                "select cc_code as sessionccval, cc_code || ' - ' || cc_name as sessionccText from (" + AccountantCCs + ") c",
                new { uid = Convert.ToInt32(uid) });
        }

        /// <summary>Type "2" (debit from other CC): the other active cost centres; else the cost centre itself.</summary>
        public List<CashpaymentCostCenter> GetCashCC(string cc, string type)
        {
            // The boolean comparison picks the side: type "2" makes the right side false, so only
            // rows with cc_code <> @cc match; any other type makes it true, so only @cc itself
            // matches. A null type becomes "" so that comparison never turns null; a null cc still
            // yields no rows.
            return Db.Query<CashpaymentCostCenter>(
                "select cc_code as cc_id, cc_code || ' - ' || cc_name as cc_code from costcenters where status = 'Active' and (cc_code = @cc) = (@type <> '2') order by cc_code",
                new { cc, type = type ?? "" });
        }

        /// <summary>The active account heads that apply to the cost centre's type.</summary>
        public List<CashpaymentAccountHead> GetCashDCA(string cashcc)
        {
            // The head is kept when the cost centre's type id is in the head's cctypeids array; an
            // unknown cost centre code gives an empty list.
            return Db.Query<CashpaymentAccountHead>(
                @"select d.dcacode, d.dcaname from dcas d join costcenters c on c.cc_code = @cashcc join cctypes t on t.cctypename = c.cc_type
                  where d.status = 'Active' and t.cctypeid = any(d.cctypeids) order by d.dcacode", new { cashcc });
        }

        public List<CashpaymentSubAccountHead> GetCashSDCA(string cashdca)
        {
            // Active sub heads of the head with this code, found through dcaid.
            return Db.Query<CashpaymentSubAccountHead>(
                @"select s.subdcacode as sdcacode, s.subdcaname as sdcaname from subdcas s join dcas d on d.dcaid = s.dcaid
                  where d.dcacode = @cashdca and s.status = 'Active' order by s.subdcacode", new { cashdca });
        }

        public List<GeneralPayablebyCash> GetCCCash(string cashcc)
        {
            // The balance is returned twice as text, once for the amount field and once as the own
            // balance; a cost centre with no cccash row gives an empty list.
            return Db.Query<GeneralPayablebyCash>(
                "select cc_code as gpcash_cccode, balance::text as ccamount, balance::text as selfccbalance from cccash where cc_code = @cashcc", new { cashcc });
        }

        /// <summary>Books the payment against the chosen cost centre (the own one on a self debit) and sends it for approval.</summary>
        public string SaveGeneralCashPaymentDetails(GeneralPayablebyCash p)
        {
            // Every statement below gets the same tx, so the insert, the approval start and the
            // voucher update run as one unit.
            return Db.InTransaction(tx =>
            {
                // selfcccode is always the own cost centre; paidagainstcccode is the other one
                // only for mode "2". For example, mode "2" with own "A" and chosen "B" books
                // against "B", while mode "1" books against "A". A missing paid date becomes
                // today, and the invoice date may stay null. decimal.Parse uses the current
                // culture and throws on empty or non-numeric amounts.
                int cid = (int)Db.Scalar(
                    @"insert into cashpayments (transactionmode, selfcccode, paidagainstcccode, invoiceno, invoicedate, paymentdate, dcacode, subdcacode,
                                                name, remarks, amount, status, createdby)
                      values (@GPCash_TransactionMode, @OtherCash_CCCode, @against, @GPCash_InvoiceNo, @invoicedate, @paiddate, @GPCash_DCACode, @GPCash_SDCACode,
                              @GPCash_Name, @GPCash_Remarks, @amount, '0', @Createdby) returning cid",
                    new
                    {
                        p.GPCash_TransactionMode, p.OtherCash_CCCode, against = p.GPCash_TransactionMode == "2" ? p.GPCash_CCCode : p.OtherCash_CCCode,
                        p.GPCash_InvoiceNo, invoicedate = DateOrNull(p.GPCash_Date, null), paiddate = DateOrNull(p.GPCash_PaidDate, null) ?? DateTime.Today,
                        p.GPCash_DCACode, p.GPCash_SDCACode, p.GPCash_Name, p.GPCash_Remarks, amount = decimal.Parse(p.GPCash_Amount), p.Createdby
                    }, tx);
                // The number needs the generated cid, so it is set after the insert: cid 57 gives
                // "CV57".
                string voucherno = "CV" + cid;
                // The voucher number is the record id the approval rows carry; PendingCash later
                // matches pendingapprovals.recordid against it.
                string status = Approvals.Start(CashPayment, voucherno, p.Createdby, tx);
                // Replaces the placeholder status '0' with whatever the approval start returned.
                Db.Execute("update cashpayments set voucherno = @voucherno, status = @status where cid = @cid", new { voucherno, status, cid }, tx);
                return "Submitted " + voucherno;
            });
        }

        /// <summary>A cash payment as its printed voucher, the amount also in words.</summary>
        public PrintCashVoucher Getprintcashvoucher(string vid)
        {
            // The vendor and payto fields both come from the name column.
            PrintCashVoucher v = Db.Single<PrintCashVoucher>(
                @"select to_char(paymentdate, 'DD-MM-YYYY') as date, voucherno as vrno, paidagainstcccode as cccode, name as vendor, subdcacode as subdca,
                         dcacode, name as payto, remarks, amount::text as amount
                  from cashpayments where voucherno = @vid", new { vid });
            // Covers a voucher number that matches no payment, in which case null is returned.
            if (v != null)
            {
                // numeric::text always uses '.', hence the invariant culture.
                decimal amount = decimal.Parse(v.amount, System.Globalization.CultureInfo.InvariantCulture);
                // Only two decimals are kept: 1234.56 gives 56 paise, and 0.567 also gives 56.
                int paise = (int)((amount - Math.Floor(amount)) * 100);
                // For example 1234.56 becomes "Rupees One Thousand Two Hundred Thirty Four and
                // Fifty Six Paise Only"; a whole amount drops the paise part.
                v.Rupees = "Rupees " + Words((long)Math.Floor(amount)) + (paise > 0 ? " and " + Words(paise) + " Paise" : "") + " Only";
            }
            return v;
        }

        /// <summary>
        /// Indexed directly by values 0 to 19; Words sends every number below 20 here.
        /// </summary>
        private static readonly string[] Ones =
        {
            "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen",
            "Sixteen", "Seventeen", "Eighteen", "Nineteen"
        };

        /// <summary>
        /// Indexed by the tens digit; slots 0 and 1 stay empty because those numbers never reach
        /// Tens.
        /// </summary>
        private static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        // A whole number in words, Indian style (thousand, lakh, crore).
        private static string Words(long n)
        {
            // Each step splits off the largest unit and recurses on the quotient and the
            // remainder, skipping a zero remainder. 0 gives "Zero".
            if (n < 20) return Ones[n];
            if (n < 100) return Tens[n / 10] + (n % 10 > 0 ? " " + Ones[n % 10] : "");
            if (n < 1000) return Ones[n / 100] + " Hundred" + (n % 100 > 0 ? " " + Words(n % 100) : "");
            // Thousands run up to 99,999, so 45,000 gives "Forty Five Thousand" rather than a
            // lakh.
            if (n < 100000) return Words(n / 1000) + " Thousand" + (n % 1000 > 0 ? " " + Words(n % 1000) : "");
            // 12,50,000 gives Words(12) "Twelve" + " Lakh" + Words(50000) "Fifty Thousand".
            if (n < 10000000) return Words(n / 100000) + " Lakh" + (n % 100000 > 0 ? " " + Words(n % 100000) : "");
            // The crore quotient recurses as well: 1,000,000,000 gives "One Hundred Crore".
            return Words(n / 10000000) + " Crore" + (n % 10000000 > 0 ? " " + Words(n % 10000000) : "");
        }

        // Cash payments as the approval screens list them.
        private const string CashPaymentRows =
            @"select cp.cid, cp.voucherno, cp.selfcccode, cp.paidagainstcccode, cp.dcacode, cp.subdcacode, to_char(cp.invoicedate, 'YYYY-MM-DD') as invoicedate,
                     to_char(cp.paymentdate, 'YYYY-MM-DD') as paymentdate, cp.name, cp.remarks, cp.amount::text as amount, cp.status as approvalstatus, 146 as moid
              from cashpayments cp";

        /// <summary>
        /// Starts with a space so it can follow "from cashpayments cp". As written it is an inner
        /// join that keeps only payments waiting for this role; prefixed with " left" it keeps all.
        /// </summary>
        private const string PendingCash = " join pendingapprovals pa on pa.moid = 146 and pa.recordid = cp.voucherno and pa.roleid = @roleid";

        public List<VerifyCostCenter> GetVerifyCostCenter(string roleid)
        {
            // Distinct cost centres that payments waiting for the role are booked against, for the
            // first filter.
            return Db.Query<VerifyCostCenter>(
                "select distinct c.cc_code as cccode, c.cc_name as ccname from cashpayments cp" + PendingCash +
                " join costcenters c on c.cc_code = cp.paidagainstcccode order by 1", new { roleid = Convert.ToInt32(roleid) });
        }

        public List<VerifyAccountHead> GetAllCashDCAs(string cc, string roleid)
        {
            // The account heads of those waiting payments on one cost centre, for the second
            // filter.
            return Db.Query<VerifyAccountHead>(
                "select distinct d.dcacode, d.dcaname from cashpayments cp" + PendingCash +
                " join dcas d on d.dcacode = cp.dcacode where cp.paidagainstcccode = @cc order by 1", new { cc, roleid = Convert.ToInt32(roleid) });
        }

        public List<GeneralPayablebyCashDetails> GetVerificationGeneralpayablebycashDetailsFirst(string roleid)
        {
            // The nulls become "" in CashFilter, so every filter is off.
            return GetVerificationGeneralpayablebycashDetails(roleid, null, null, null, null);
        }

        /// <summary>The payments waiting for the role, narrowed by cost centre, account head, month name and year where given ("0"/empty: all).</summary>
        public List<GeneralPayablebyCashDetails> GetVerificationGeneralpayablebycashDetails(string roleid, string cc, string dca, string month, string year)
        {
            // The left join keeps every payment; the where then keeps those pending for this role
            // plus every Returned one, whatever the role. The month must be the full English name
            // as PostgreSQL prints it with FM (e.g. "March", no padding), and the year four
            // digits.
            return Db.Query<GeneralPayablebyCashDetails>(CashPaymentRows + " left" + PendingCash +
                @" where (pa.recordid is not null or cp.status = 'Returned') and (@cc = '' or cp.paidagainstcccode = @cc) and (@dca = '' or cp.dcacode = @dca)
                     and (@month = '' or to_char(cp.paymentdate, 'FMMonth') = @month) and (@year = '' or to_char(cp.paymentdate, 'YYYY') = @year)
                   order by cp.cid",
                new { roleid = Convert.ToInt32(roleid), cc = CashFilter(cc), dca = CashFilter(dca), month = CashFilter(month), year = CashFilter(year) });
        }

        public List<GeneralPayablebyCashDetails> GetVerificationgeneralpayablebycashbyId(string bankTranid)
        {
            // bankTranid carries a voucher number here; the list is empty when nothing matches.
            return Db.Query<GeneralPayablebyCashDetails>(CashPaymentRows + " where cp.voucherno = @bankTranid", new { bankTranid });
        }

        public GeneralPayablebyCash GetUpdategeneralpayablebycashbyId(string voucherID)
        {
            // Maps the columns onto the entry form's fields; the invoice date falls back to the
            // payment date when it was left empty.
            return Db.Single<GeneralPayablebyCash>(
                @"select cid, cid as id, voucherno, transactionmode as gpcash_transactionmode, paidagainstcccode as gpcash_cccode, selfcccode as othercash_cccode,
                         paidagainstcccode, invoiceno as gpcash_invoiceno, coalesce(invoicedate, paymentdate) as gpcash_date, paymentdate as gpcash_paiddate,
                         dcacode as gpcash_dcacode, subdcacode as gpcash_sdcacode, name as gpcash_name, remarks as gpcash_remarks,
                         amount::text as gpcash_amount, status as approvalstatus, createdby
                  from cashpayments where voucherno = @voucherID", new { voucherID });
        }

        /// <summary>The role's decision (Approvalstatus: Verified/Approved/Returned/Rejected) on a waiting payment; null when it does not wait for the role.</summary>
        public string VerifyGeneralPayablebycash(GeneralPayablebyCashDetails nt)
        {
            // The transfer screen goes through the same Decide with 148 and cccashtransfers.
            return Decide(CashPayment, "cashpayments", "voucherno", nt.Voucherno, nt.RoleID, nt.Approvalstatus, nt.ApprovalRemarks, nt.Createdby);
        }

        /// <summary>Corrects a returned payment and sends it for approval again.</summary>
        public string SaveUpdateGeneralCashPaymentDetails(GeneralPayablebyCash p)
        {
            return Db.InTransaction(tx =>
            {
                // Only a Returned row yields its maker; null means the voucher is missing or not
                // Returned, and nothing is changed.
                string createdby = (string)Db.Scalar("select createdby from cashpayments where voucherno = @Voucherno and status = 'Returned'", new { p.Voucherno }, tx);
                if (createdby == null)
                {
                    return "Not returned";
                }
                // Self cost centre, dates and voucher number keep their stored values. C#
                // evaluates Approvals.Start while building the parameters, so the approval
                // restarts under the stored maker before this update runs.
                Db.Execute(
                    @"update cashpayments set transactionmode = @GPCash_TransactionMode, paidagainstcccode = @against, invoiceno = @GPCash_InvoiceNo,
                             dcacode = @GPCash_DCACode, subdcacode = @GPCash_SDCACode, name = @GPCash_Name, remarks = @GPCash_Remarks, amount = @amount,
                             status = @status
                      where voucherno = @Voucherno",
                    new
                    {
                        p.GPCash_TransactionMode, against = p.GPCash_TransactionMode == "2" ? p.GPCash_CCCode : p.OtherCash_CCCode, p.GPCash_InvoiceNo,
                        p.GPCash_DCACode, p.GPCash_SDCACode, p.GPCash_Name, p.GPCash_Remarks, amount = decimal.Parse(p.GPCash_Amount),
                        status = Approvals.Start(CashPayment, p.Voucherno, createdby, tx), p.Voucherno
                    }, tx);
                return "Submitted";
            });
        }

        /// <summary>
        /// Like CashPayment, this number is also written literally into TransferRows and the
        /// pending join below.
        /// </summary>
        private const int CCCashTransferOperation = 148;

        public List<CCCashTransfer> GetCash(string cashcc)
        {
            // The balance comes back once as a number and twice as text, for the display and
            // amount fields.
            return Db.Query<CCCashTransfer>(
                "select cc_code as othercash_cccode, balance as sessionccbalance, balance::text as ccbalance, balance::text as ccamount from cccash where cc_code = @cashcc",
                new { cashcc });
        }

        /// <summary>Moves cash from the own cost centre (OtherCash_CCCode) to another (CashTransferCCCode); it goes for approval (148).</summary>
        public string Savecccashtransferdetails(CCCashTransfer t)
        {
            return Db.InTransaction(tx =>
            {
                // Same sequence as a cash payment: placeholder status '0', and today when no
                // transfer date is given.
                int id = (int)Db.Scalar(
                    @"insert into cccashtransfers (fromcccode, tocccode, amount, remarks, transferdate, status, createdby)
                      values (@OtherCash_CCCode, @CashTransferCCCode, @amount, @CCTransferRemarks, @date, '0', @Createdby) returning transferid",
                    new { t.OtherCash_CCCode, t.CashTransferCCCode, amount = decimal.Parse(t.CCTransferAmount), t.CCTransferRemarks, date = DateOrNull(t.CCTransferDate, null) ?? DateTime.Today, t.Createdby }, tx);
                // Transfer id 12 gives "CT12".
                string voucherno = "CT" + id;
                string status = Approvals.Start(CCCashTransferOperation, voucherno, t.Createdby, tx);
                Db.Execute("update cccashtransfers set voucherno = @voucherno, status = @status where transferid = @id", new { voucherno, status, id }, tx);
                return "Submitted " + voucherno;
            });
        }

        /// <summary>
        /// Both cost centres are inner-joined for their names, so a transfer whose from or to code
        /// is missing from costcenters drops out. The columns reuse the payment aliases
        /// (selfcccode, paidagainstcccode).
        /// </summary>
        private const string TransferRows =
            @"select t.voucherno, t.fromcccode as selfcccode, t.tocccode as paidagainstcccode, f.cc_code || ' - ' || f.cc_name as selfcccodename,
                     o.cc_code || ' - ' || o.cc_name as othercccodename, to_char(t.transferdate, 'YYYY-MM-DD') as paymentdate, t.remarks, t.amount::text as amount,
                     t.status as approvalstatus, 148 as moid, t.createdby
              from cccashtransfers t join costcenters f on f.cc_code = t.fromcccode join costcenters o on o.cc_code = t.tocccode";

        public List<CCCashTransferDetails> GetVerificationCCcashtransferDetails(string roleid)
        {
            // Same rule as cash payments: pending for this role or Returned, but with no further
            // filters.
            return Db.Query<CCCashTransferDetails>(TransferRows +
                " left join pendingapprovals p on p.moid = 148 and p.recordid = t.voucherno and p.roleid = @roleid where p.recordid is not null or t.status = 'Returned' order by t.transferid", new { roleid = Convert.ToInt32(roleid) });
        }

        public List<CCCashTransferDetails> GetVerificationcccashtransferbyId(string voucherid)
        {
            return Db.Query<CCCashTransferDetails>(TransferRows + " where t.voucherno = @voucherid", new { voucherid });
        }

        public CCCashTransfer GetUpdationcccashtransferbyId(string voucherID)
        {
            // Loads a transfer into the entry form, with the amount as text.
            return Db.Single<CCCashTransfer>(
                @"select t.transferid as id, t.voucherno, t.fromcccode as othercash_cccode, t.tocccode as cashtransfercccode, t.amount::text as cctransferamount,
                         t.remarks as cctransferremarks, t.transferdate as cctransferdate, t.status as approvalstatus, t.createdby
                  from cccashtransfers t where t.voucherno = @voucherID", new { voucherID });
        }

        /// <summary>The cost centres cash may go to: the active ones other than the login's (a comma list).</summary>
        public List<CashtransferCostCenter> GetCashtransferCostCenter(string sessionCC)
        {
            // "A,B" excludes A and B. Parts are not trimmed, so "A, B" leaves B listed; a null
            // list becomes {""} and excludes nothing.
            return Db.Query<CashtransferCostCenter>(
                "select cc_code as cc_id, cc_code || ' - ' || cc_name as cc_code from costcenters where status = 'Active' and not (cc_code = any(@own)) order by cc_code",
                new { own = (sessionCC ?? "").Split(',') });
        }

        public string VerifyCCCashTransfer(CCCashTransferDetails nt)
        {
            // Same path as VerifyGeneralPayablebycash, with 148 and cccashtransfers.
            return Decide(CCCashTransferOperation, "cccashtransfers", "voucherno", nt.Voucherno, nt.RoleID, nt.Approvalstatus, nt.ApprovalRemarks, nt.Createdby);
        }

        /// <summary>Corrects a returned transfer and sends it for approval again.</summary>
        public string SaveUpdatecccashtransferDetails(CCCashTransfer t)
        {
            return Db.InTransaction(tx =>
            {
                // Scalar gives null when no Returned row exists, and the transfer stays untouched.
                if (Db.Scalar("select 1 from cccashtransfers where voucherno = @Voucherno and status = 'Returned'", new { t.Voucherno }, tx) == null)
                {
                    return "Not returned";
                }
                // A null destination keeps the stored one; the from cost centre and the date never
                // change. Unlike payments, the approval restarts under the caller's Createdby.
                Db.Execute(
                    @"update cccashtransfers set tocccode = coalesce(@CashTransferCCCode, tocccode), amount = @amount, remarks = @CCTransferRemarks, status = @status
                      where voucherno = @Voucherno",
                    new
                    {
                        t.CashTransferCCCode, amount = decimal.Parse(t.CCTransferAmount), t.CCTransferRemarks,
                        status = Approvals.Start(CCCashTransferOperation, t.Voucherno, t.Createdby, tx), t.Voucherno
                    }, tx);
                return "Submitted";
            });
        }

        private static string CashFilter(string value)
        {
            // null, blank or "0" become "", which every query reads as "no filter": "0" gives "",
            // while "CC01" stays "CC01".
            return string.IsNullOrWhiteSpace(value) || value == "0" ? "" : value;
        }
    }
}
