/*
 * Exercises the accounts screens end to end: cash payments, journal vouchers, term loans and their
 * payments, general payment invoices, and general invoices paid by cash or bank. It also covers
 * cash transfers between cost centres, day-book cash and the cash voucher report. Data is seeded
 * with SQL under random codes, then driven through Site sessions for a role-100 login and approver
 * logins, and balances are read back from JSON lookups and tables. Several flows submit two
 * documents, approve one and return the other, correct the returned one and check that the
 * approved one cannot be corrected. Each test that gives Levels approver roles calls it again with
 * the number alone in a finally block, so that call runs even when an assertion fails.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

/// <summary>Accounts home, cash payments, journal vouchers, term loans and general invoices.</summary>
public class CashJournalTests
{
    /// <summary>
    /// Appends the first eight hex digits of a new GUID to the prefix, so Code("CC") gives a
    /// ten-character code. The random part makes clashes between tests and runs unlikely.
    /// </summary>
    private static string Code(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    private static Site SignedIn(int roleId, string cc = null)
    {
        // When a cost centre is given, the new user is linked to it in usercostcenters by username
        // before Site.SignedIn is called. The tests expect such a login to see only that cost
        // centre in its session menu.
        string user = Db.NewUser(roleId);
        if (cc != null)
            Db.Execute("insert into usercostcenters (uid, cc_code) select uid, @c from users where username = @u", ("c", cc), ("u", user));
        return Site.SignedIn(roleId, user);
    }

    /// <summary>A new active cost centre holding the cash given (an approved day-book entry).</summary>
    private static string CashCC(decimal cash)
    {
        // The Active day-book row of mode '2' gives the cost centre its cash, which the tests read
        // back through GetCCCash. For example, CashCC(1000) less a payment of 250 reads 750.00.
        string cc = Code("CC");
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Cash ' || @c, 'Performing')", ("c", cc));
        Db.Execute("insert into centraldaybook (mode, cccode, amount, status) values ('2', @c, @a, 'Active')", ("c", cc), ("a", cash));
        return cc;
    }

    /// <summary>A new active DCA of performing cost centres with one sub-DCA; returns the DCA code (the sub-DCA is the code + "S").</summary>
    private static string Dca()
    {
        // The head takes type ids {1}, and the payment test expects it to be offered for a
        // Performing cost centre but not for a Non Performing one. The sub-DCA insert finds its
        // parent by the new head's dcaid.
        string dca = Code("D");
        Db.Execute("insert into dcas (dcacode, dcaname, cctypeids) values (@d, 'Head ' || @d, '{1}')", ("d", dca));
        Db.Execute("insert into subdcas (dcaid, subdcacode, subdcaname) select dcaid, @d || 'S', 'Sub ' || @d from dcas where dcacode = @d", ("d", dca));
        return dca;
    }

    /// <summary>
    /// Returns the first property of the JSON reply as text, whatever its name, so approval
    /// endpoints that name their result differently can all be compared with plain strings. An
    /// empty object makes First throw.
    /// </summary>
    private static string Decide(Site approver, string action, params (string, string)[] fields) =>
        approver.Json(action, fields).EnumerateObject().First().Value.ToString();

    [Fact]
    public void AccountsHomeListsTheLoginsCostCentresInTheSessionMenu()
    {
        string own = CashCC(0);
        var admin = SignedIn(100);
        Assert.Contains("Cash payments", admin.Page("/Accounts/Index"));
        Assert.Contains("Sample", admin.Page("/Accounts/Sample"));
        // The role-100 login's list includes the new cost centre even though no link row ties it
        // to that login.
        Assert.Contains(admin.Json("/Accounts/GetAllSessionCC").EnumerateArray(), m => m.GetProperty("SessionCCVal").GetString() == own);

        // A role-104 login tied to own sees exactly one entry, and it is own.
        var site = SignedIn(104, own);
        var menu = site.Json("/Accounts/GetAllSessionCC").EnumerateArray().ToList();
        Assert.Equal(own, Assert.Single(menu).GetProperty("SessionCCVal").GetString());
    }

    private static string PayCash(Site site, string own, string from, string dca, string amount)
    {
        // Mode "1" is sent when from equals own and "2" otherwise. The sub-DCA is the head's code
        // plus "S", matching what Dca creates.
        string saved = site.Json("/Accounts/NewSaveGeneralCashPaymentDetails", ("GPCash_TransactionMode", from == own ? "1" : "2"),
            ("OtherCash_CCCode", own), ("GPCash_CCCode", from), ("GPCash_DCACode", dca), ("GPCash_SDCACode", dca + "S"), ("GPCash_Name", "Porter"),
            ("GPCash_PaidDate", "2026-03-05"), ("GPCash_Amount", amount)).GetProperty("SaveResults").GetString();
        // The reply must start "Submitted CV". Dropping the ten characters of "Submitted " leaves
        // the voucher number that the approval and print endpoints take.
        Assert.StartsWith("Submitted CV", saved);
        return saved["Submitted ".Length..];
    }

    /// <summary>
    /// Single() fails the test unless the lookup returns exactly one row. The amount is compared as
    /// text with two decimals.
    /// </summary>
    private static string Cash(Site site, string cc) =>
        site.Json("/Accounts/GetCCCash", ("Cashcc", cc)).EnumerateArray().Single().GetProperty("CCAmount").GetString();

    [Fact]
    public void CashPaymentFromAnotherCostCentreWaitsAtEachLevelAndIsApproved()
    {
        // other starts with 1000 of cash and own with none, and the payment is charged to other.
        string own = CashCC(0), other = CashCC(1000), dca = Dca();
        var admin = SignedIn(100);
        // Levels gets roles 102 then 108, and hr is expected not to see the voucher until chief
        // has verified it.
        Levels(146, 102, 108);
        try
        {
            string page = admin.Page("/Accounts/CashPayments");
            Assert.Contains("General payable by cash", page);
            Assert.Contains("Supplier", admin.Page("/Accounts/SupplierCashPayment") + admin.Page("/Accounts/ServiceProviderCashPayment"));
            Assert.Contains(">Cash " + own + "</option>", page);
            Assert.Contains(admin.Json("/Accounts/GetAllCashCC", ("cc", own), ("Type", "2")).EnumerateArray(), c => c.GetProperty("CC_Id").GetString() == other);
            Assert.Contains(admin.Json("/Accounts/GetAllCashDCAs", ("Cashcc", other)).EnumerateArray(), d => d.GetProperty("DCACode").GetString() == dca);
            string office = Code("CC");
            Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Office', 'Non Performing')", ("c", office));
            Assert.DoesNotContain(admin.Json("/Accounts/GetAllCashDCAs", ("Cashcc", office)).EnumerateArray(), d => d.GetProperty("DCACode").GetString() == dca);
            Assert.Equal(dca + "S", admin.Json("/Accounts/GetCashSDCA", ("Cashdca", dca)).EnumerateArray().Single().GetProperty("SDCACode").GetString());

            string voucher = PayCash(admin, own, other, dca, "250");
            // The cash leaves other at submission, before any approval: 1000 − 250 = 750.00.
            Assert.Equal("750.00", Cash(admin, other));
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("Cash payments waiting", chief.Page("/AccountsApproval/VerifyGeneralPayablebyCash"));
            Assert.Contains(voucher, chief.Page("/AccountsApproval/GetVerificationGeneralpayablebycashDetailsFirst"));
            // The grid filters by cost centre, head, month and year. The voucher is found when the
            // head and month match the payment, and not when the month differs and head and year
            // are 0.
            Assert.Contains(voucher, chief.Page($"/AccountsApproval/VerifyGeneralpayablebycashGrid?cc={other}&dca={dca}&month=March&year=2026"));
            Assert.DoesNotContain(voucher, chief.Page($"/AccountsApproval/VerifyGeneralpayablebycashGrid?cc={other}&dca=0&month=April&year=0"));
            Assert.Equal(dca, chief.Json("/AccountsApproval/GetAllCashDCAs", ("cc", other)).EnumerateArray().Single().GetProperty("DCACode").GetString());
            Assert.DoesNotContain(voucher, hr.Page("/AccountsApproval/GetVerificationGeneralpayablebycashDetailsFirst"));
            Assert.Contains("Decision", chief.Page("/AccountsApproval/VerifyGeneralpayablebycashView?BankTranid=" + voucher));

            Assert.Equal("Verified", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", voucher), ("Approvalstatus", "Verified")));
            Assert.Equal("Approved", Decide(hr, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", voucher), ("Approvalstatus", "Approved")));
            Assert.Contains("(Active)", hr.Page("/AccountsApproval/VerifyGeneralpayablebycashView?BankTranid=" + voucher));
            // The print spells the 250 out in words.
            Assert.Contains("Rupees Two Hundred Fifty Only", hr.Page("/Accounts/ViewCashVoucherPrint?Vid=" + voucher));
            // Deciding again on an already approved voucher gives an empty result.
            Assert.Equal("", Decide(hr, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", voucher), ("Approvalstatus", "Approved")));
        }
        finally
        {
            Levels(146);
        }
    }

    [Fact]
    public void ReturnedCashPaymentIsCorrectedAndRejectedOneGivesItsCashBack()
    {
        // own holds 500, and both payments are charged to it: 100 and 150, leaving 250.
        string own = CashCC(500), dca = Dca();
        var admin = SignedIn(100);
        Levels(146, 102);
        try
        {
            string returned = PayCash(admin, own, own, dca, "100"), rejected = PayCash(admin, own, own, dca, "150");
            var chief = SignedIn(102);
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", returned), ("Approvalstatus", "Returned")));
            Assert.Equal("Rejected", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", rejected), ("Approvalstatus", "Rejected")));
            // Returning and rejecting each give their cash back: 250 + 100 + 150 = 500.00.
            Assert.Equal("500.00", Cash(admin, own));
            // The voucher is matched between > and < so that a longer number containing it does
            // not count.
            Assert.Contains(">" + returned + "<", admin.Page("/AccountsApproval/GetVerificationGeneralpayablebycashDetailsFirst"));

            Assert.Contains("value=\"100.00\"", admin.Page("/AccountsApproval/UpdateGeneralpayablebycashView?VoucherID=" + returned));
            // Correcting the returned voucher to 120 takes that amount from the cash again. The
            // rejected voucher cannot be corrected and gets "Not returned".
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/NewUpdateGeneralCashPaymentDetails", ("Voucherno", returned), ("GPCash_TransactionMode", "1"),
                ("OtherCash_CCCode", own), ("GPCash_DCACode", dca), ("GPCash_Amount", "120")).GetProperty("Message").GetString());
            Assert.Equal("Not returned", admin.Json("/AccountsApproval/NewUpdateGeneralCashPaymentDetails", ("Voucherno", rejected), ("GPCash_TransactionMode", "1"),
                ("OtherCash_CCCode", own), ("GPCash_Amount", "1")).GetProperty("Message").GetString());
            // 500 − 120 = 380.00, so the rejected voucher's cash was not taken again.
            Assert.Equal("380.00", Cash(admin, own));
            // The corrected voucher needs only 102, the one role given to Levels in this test.
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", returned), ("Approvalstatus", "Approved")));
        }
        finally
        {
            Levels(146);
        }
    }

    /// <summary>A new active ledger (under a new master group); returns its id.</summary>
    private static string Ledger(string name)
    {
        // The ledger goes into the group with the highest id, which is taken to be the one just
        // inserted. RETURNING hands back the new ledgerid from the same statement.
        Db.Execute("insert into mastergroups (naturegroupid, groupname) values (1, @n)", ("n", name));
        return Db.Scalar("insert into ledgers (ledgertypeid, groupid, ledgername) select 3, max(id), @n from mastergroups returning ledgerid", ("n", name)).ToString();
    }

    /// <summary>
    /// Posts a two-line voucher that debits the first id and credits the second by the same amount,
    /// with equal totals. It returns the voucher number that follows "Submitted ".
    /// </summary>
    private static string Journal(Site site, string ids, string amount) =>
        site.Json("/Accounts/Savejournal", ("JVCreationDate", "2026-04-01"), ("JVRemarks", "Rent accrual"), ("Ledgerids", ids), ("Trantypes", "Debit,Credit"),
            ("Ledgeramounts", amount + "," + amount), ("SumDebitamount", amount), ("SumCreditamount", amount)).GetProperty("JsonMessage").GetString()["Submitted ".Length..];

    [Fact]
    public void JournalVoucherWaitsAtEachLevelIsApprovedOrReturnedAndCorrected()
    {
        string rent = Code("Rent "), cash = Code("Cash ");
        // ids lists rent first and cash second, so rent is debited and cash credited.
        string ids = Ledger(rent) + "," + Ledger(cash);
        var admin = SignedIn(100);
        Assert.Contains("Journal voucher", admin.Page("/Accounts/JournalVoucher"));
        Assert.Contains(admin.Json("/Accounts/GetLedger").EnumerateArray(), l => l.GetProperty("LedgerName").GetString() == rent);
        Assert.Equal(rent, admin.Json("/Accounts/GetLedgerWithLID", ("Lid", ids.Split(',')[0])).EnumerateArray().Single().GetProperty("LedgerName").GetString());
        // Only the shape of this reply is checked: it must be a JSON array, empty or not.
        Assert.Equal(JsonValueKind.Array, admin.Json("/Accounts/GetCostCenterbyInvType", ("InvType", "InvoiceService")).ValueKind);
        Levels(1302, 102, 108);
        try
        {
            string approved = Journal(admin, ids, "400"), returned = Journal(admin, ids, "90");
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains(approved, chief.Page("/AccountsApproval/VerifyJournalVoucher"));
            Assert.Contains(approved, chief.Page("/AccountsApproval/VerifyJournalVoucherGrid"));
            // hr, the second role given to Levels, sees nothing until chief has verified.
            Assert.DoesNotContain(approved, hr.Page("/AccountsApproval/VerifyJournalVoucherGrid"));
            Assert.Contains("Rent accrual", chief.Page("/AccountsApproval/VerifyJournalVoucherView?TranNo=" + approved));
            var lines = chief.Json("/AccountsApproval/GetJVledgerDetailsbyTranno", ("TranNo", approved)).EnumerateArray().ToList();
            // The lines come back in posting order, each with its ledger name and type.
            Assert.Equal(new[] { rent + " Debit", cash + " Credit" }, lines.Select(l => l.GetProperty("Ledgers").GetString() + " " + l.GetProperty("Trantypes").GetString()));

            Assert.Equal("Verified", Decide(chief, "/AccountsApproval/ApproveJV", ("TranNo", approved), ("Action", "Verified"), ("ApprovalNote", "checked")));
            Assert.Equal("Approved", Decide(hr, "/AccountsApproval/ApproveJV", ("TranNo", approved), ("Action", "Approved")));
            Assert.Contains("(Active)", hr.Page("/AccountsApproval/VerifyJournalVoucherView?TranNo=" + approved));
            // The view shows chief's note after "Chief Director:" and one further field; the
            // pattern allows anything except a colon between them.
            Assert.Matches("Chief Director:[^:]*:checked", hr.Page("/AccountsApproval/VerifyJournalVoucherView?TranNo=" + approved));

            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/ApproveJV", ("TranNo", returned), ("Action", "Returned")));
            Assert.Contains(">" + returned + "<", admin.Page("/AccountsApproval/VerifyJournalVoucherGrid"));
            // Correcting the returned voucher posts the full set of lines again, now 95 on each
            // side.
            Assert.Equal("Submitted", Decide(admin, "/AccountsApproval/Saveupdatejournal", ("TranNo", returned), ("JVRemarks", "Fixed"), ("Ledgerids", ids),
                ("Trantypes", "Debit,Credit"), ("Ledgeramounts", "95,95"), ("SumDebitamount", "95"), ("SumCreditamount", "95")));
            // The approved voucher is not in the returned state, so it cannot be corrected.
            Assert.Equal("Not returned", Decide(admin, "/AccountsApproval/Saveupdatejournal", ("TranNo", approved), ("Ledgerids", "")));
            Assert.Contains("95.00", chief.Page("/AccountsApproval/VerifyJournalVoucherGrid"));
        }
        finally
        {
            Levels(1302);
        }
    }

    /// <summary>An approved term loan of 1200 from a new agency (saved on its screen, no hierarchy); returns the loan number.</summary>
    private static string Loan(Site admin, out string agency)
    {
        // Each call creates its own agency and bank account, and the total is disbursal 1000 plus
        // processing 200. The term-loan test calls Levels(1304, 102, 108) first and sees the loan
        // wait, while the payment test calls Levels(1304) alone and pays against the loan at once.
        agency = Code("TLA");
        Db.Execute("insert into termloanagencies (agencyid, agencyname, status) values (@a, 'Agency ' || @a, 'Active')", ("a", agency));
        string bank = Db.Scalar("insert into bankdetails (bankname, accountno) values ('Loan bank', @n) returning bankid", ("n", Code("AC"))).ToString();
        return admin.Json("/Accounts/SaveTLDetails", ("LoanType", "Capital"), ("AgencyNo", agency), ("LoanAppliedDate", "2026-01-10"), ("DisbursalAmt", "1000"),
            ("ProcessingAmt", "200"), ("InstallmentNos", "12"), ("Emitype", "Monthly"), ("IntrestRate", "9.5"), ("Loanpurpose", "Plant"), ("BankName", bank),
            ("Modeofpay", "Cheque")).GetProperty("JsonMessage").GetString()["Submitted ".Length..];
    }

    [Fact]
    public void TermLoanWaitsAtEachLevelIsApprovedOrReturnedAndCorrected()
    {
        var admin = SignedIn(100);
        Levels(1304, 102, 108);
        try
        {
            // The form is loaded before any loan is saved and only checked afterwards.
            string form = admin.Page("/Accounts/TermLoanCreation");
            string loan = Loan(admin, out string agency), returned = Loan(admin, out _);
            Assert.Contains("Capital", form);
            // The view, decision and update endpoints take a row id, which is the loan number
            // without its first two characters.
            string id = loan[2..], returnedId = returned[2..];
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("Term loans waiting", chief.Page("/AccountsApproval/VerifyTermLoan"));
            Assert.Contains("<td>" + loan + "</td>", chief.Page("/AccountsApproval/VerifyTermLoanGrid"));
            Assert.DoesNotContain("<td>" + loan + "</td>", hr.Page("/AccountsApproval/VerifyTermLoanGrid"));
            // Disbursal / processing / total: 1000 + 200 = 1200.
            Assert.Contains("1000.00 / 200.00 / 1200.00", chief.Page("/AccountsApproval/VerifyTermLoanView?rowid=" + id));
            // A loan waiting for approval is not offered for debit payments; once hr approves it,
            // it is.
            Assert.DoesNotContain(admin.Json("/Accounts/GetAllloans", ("Type", "Debit")).EnumerateArray(), l => l.GetProperty("Loanid").GetString() == loan);

            Assert.Equal("Verified", Decide(chief, "/AccountsApproval/Approvetermloan", ("Rowid", id), ("appstatus", "Verified")));
            Assert.Equal("Approved", Decide(hr, "/AccountsApproval/Approvetermloan", ("Rowid", id), ("appstatus", "Approved")));
            Assert.Contains("(Active)", hr.Page("/AccountsApproval/VerifyTermLoanView?rowid=" + id));
            Assert.Contains(admin.Json("/Accounts/GetAllloans", ("Type", "Debit")).EnumerateArray(), l => l.GetProperty("Loanid").GetString() == loan);

            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/Approvetermloan", ("Rowid", returnedId), ("appstatus", "Returned")));
            // The returned loan's form shows its 1200.00 total. After the correction to 1500 with
            // no processing charge, chief's grid shows 1500.00.
            Assert.Contains("value=\"1200.00\"", admin.Page("/AccountsApproval/UpdateTermLoanView?Rowid=" + returnedId));
            Assert.Equal("Submitted", Decide(admin, "/AccountsApproval/UpdateTermLoanData", ("Termloanid", returnedId), ("DisbursalAmt", "1500"), ("ProcessingAmt", "0"),
                ("Emitype", "Yearly")));
            Assert.Equal("Not returned", Decide(admin, "/AccountsApproval/UpdateTermLoanData", ("Termloanid", id), ("DisbursalAmt", "1")));
            Assert.Contains("1500.00", chief.Page("/AccountsApproval/VerifyTermLoanGrid"));
        }
        finally
        {
            Levels(1304);
        }
    }

    [Fact]
    public void TermLoanPaymentLowersTheBalanceWaitsForApprovalAndIsCorrectedWhenReturned()
    {
        var admin = SignedIn(100);
        // Levels(1304) is given no roles before the loan is saved.
        Levels(1304);
        string loan = Loan(admin, out string agency);
        // Takes the highest bank id, which the test treats as the account Loan has just inserted.
        string bank = Db.Scalar("select max(bankid) from bankdetails").ToString();
        Levels(1306, 102);
        try
        {
            Assert.Contains("Self Debit", admin.Page("/Accounts/TLPayments"));
            // Pays instalment 1 on the loan with the given principal and an interest of 10, and
            // returns the payment number.
            string Pay(string principle) => admin.Json("/Accounts/SaveTermloanPaymentDetails", ("PaymentType", "Debit"), ("LoanNos", loan), ("instno", "1"),
                ("Principleamt", principle), ("IntrestAmt", "10"), ("Bank", bank), ("Mode_of_Pay", "Cheque"), ("No", "C1"), ("Date", "2026-02-10"))
                .GetProperty("JsonMessage").GetString()["Submitted ".Length..];
            string paid = Pay("100"), returned = Pay("50");
            var state = admin.Json("/Accounts/GetAgencycode", ("Type", loan)).EnumerateArray().Single();
            Assert.Equal(agency + " - Agency " + agency, state.GetProperty("Agencycodeandname").GetString());
            // Both payments lower the balance by their principal at once, without the interest:
            // 1200 − 100 − 50 = 1050.00.
            Assert.Equal("1050.00", state.GetProperty("BalAmount").GetString());
            // After two payments the next instalment number is 3.
            Assert.Equal(3, state.GetProperty("instno").GetInt32());

            var chief = SignedIn(102);
            Assert.Contains("Term-loan payments waiting", chief.Page("/AccountsApproval/VerifyTermLoanPayment"));
            Assert.Contains("<td>" + paid + "</td>", chief.Page("/AccountsApproval/VerifyTermLoanpaymentGrid"));
            // Principal / interest / total: 100 + 10 = 110.
            Assert.Contains("100.00 / 10.00 / 110.00", chief.Page("/AccountsApproval/VerifyTermLoanPaymentView?rowid=" + paid));
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/Approvetermloanpayment", ("Rowid", paid), ("appstatus", "Approved")));
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/Approvetermloanpayment", ("Rowid", returned), ("appstatus", "Returned")));
            // Returning gives the 50 back: 1050 + 50 = 1100.00.
            Assert.Equal("1100.00", admin.Json("/Accounts/GetAgencycode", ("Type", loan)).EnumerateArray().Single().GetProperty("BalAmount").GetString());

            Assert.Contains("value=\"50.00\"", admin.Page("/AccountsApproval/UpdateTermLoanpaymentView?Rowid=" + returned));
            // The corrected 60 comes off again and the approved payment cannot be corrected,
            // leaving 1100 − 60 = 1040.00.
            Assert.Equal("Submitted", Decide(admin, "/AccountsApproval/ReturnUpdateTermLoanpaymentData", ("TNO", returned), ("Principleamt", "60")));
            Assert.Equal("Not returned", Decide(admin, "/AccountsApproval/ReturnUpdateTermLoanpaymentData", ("TNO", paid), ("Principleamt", "1")));
            Assert.Equal("1040.00", admin.Json("/Accounts/GetAgencycode", ("Type", loan)).EnumerateArray().Single().GetProperty("BalAmount").GetString());
        }
        finally
        {
            Levels(1306);
        }
    }

    [Fact]
    public void GeneralPaymentInvoiceWaitsForApprovalAndAReturnedOneIsCorrected()
    {
        string cc = CashCC(0);
        // The Plant sub-type makes the cost centre appear in the sub-type lookup below.
        Db.Execute("update costcenters set cc_subtype = 'Plant' where cc_code = @c", ("c", cc));
        var admin = SignedIn(100);
        Assert.Contains("Non Performing", admin.Page("/Accounts/GeneralPaymentInvoice"));
        Assert.Contains(admin.Json("/Accounts/GetCostCenterbySubTypeForGPInvoice", ("SubType", "Plant")).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == cc);
        Levels(1308, 102);
        try
        {
            // Sends the default invoice fields, drops any whose key is also in more, and appends
            // the more pairs. So Save(("InvoiceAmount", "600")) sends 600 instead of 640. The
            // respid is returned untrimmed.
            string Save(params (string, string)[] more) => admin.Json("/Accounts/InsertUpdateGenPayInvoice", new[] { ("CCType", "Performing"), ("CCSubType", "Plant"),
                ("CCCode", cc), ("PartyName", "Vendor"), ("InvoiceDate", "2026-05-02"), ("InvoiceAmount", "640"), ("GSTNo", "GST1") }
                .Where(f => more.All(m => m.Item1 != f.Item1)).Concat(more).ToArray())
                .GetProperty("respid").GetString();
            // Saves two identical invoices and trims "Submitted " from each reply.
            string approved = Save()["Submitted ".Length..], returned = Save()["Submitted ".Length..];
            var chief = SignedIn(102);
            Assert.Contains("General payment invoices waiting", chief.Page("/AccountsApproval/VerifyGeneralPayInvoice"));
            Assert.Contains("<td>" + approved + "</td>", chief.Page("/AccountsApproval/VerifyGeneralPayInvoiceGrid"));
            Assert.Contains("Vendor", chief.Page("/AccountsApproval/VerifyGeneralPayInvoiceView?Invoiceno=" + approved));
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/ApproveGenPayInvoice", ("InvoiceNo", approved), ("Action", "Approved"), ("ApprovalNote", "fine")));
            Assert.Contains("Chief Director:", chief.Page("/AccountsApproval/VerifyGeneralPayInvoiceView?Invoiceno=" + approved));
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/ApproveGenPayInvoice", ("InvoiceNo", returned), ("Action", "Returned")));
            // The returned invoice is still listed in chief's grid, and its view links to the save
            // endpoint for correction.
            Assert.Contains("<td>" + returned + "</td>", chief.Page("/AccountsApproval/VerifyGeneralPayInvoiceGrid"));
            Assert.Contains("InsertUpdateGenPayInvoice", chief.Page("/AccountsApproval/VerifyGeneralPayInvoiceView?Invoiceno=" + returned));
            // Passing InvoiceNo to the same save endpoint corrects a returned invoice, while the
            // approved one is refused.
            Assert.Equal("Submitted " + returned, Save(("InvoiceNo", returned), ("InvoiceAmount", "600")));
            Assert.Equal("Not returned", Save(("InvoiceNo", approved)));
            Assert.Contains("600.00", chief.Page("/AccountsApproval/VerifyGeneralPayInvoiceGrid"));
        }
        finally
        {
            Levels(1308);
        }
    }

    [Fact]
    public void GeneralInvoiceIsApprovedThenPaidByCashOrBankEachPaymentApprovedByItsOperation()
    {
        // cc holds 500 of cash for the cash payment below.
        string cc = CashCC(500), dca = Dca();
        var admin = SignedIn(100);
        Assert.Contains("New general invoice", admin.Page("/Accounts/GeneralInvoiceCreation"));
        Assert.Contains(admin.Json("/Accounts/GetCostCentersbyType", ("CCType", "Performing"), ("SubType", "0")).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == cc);
        // 1310 and 1312 get role 102 and 1314 gets role 108. The test expects chief to decide the
        // invoice and its cash payment, and hr the bank payment.
        Levels(1310, 102);
        Levels(1312, 102);
        Levels(1314, 108);
        try
        {
            string invoice = admin.Json("/Accounts/InsertGeneralInvoice", ("CostCentertype", "Performing"), ("CostCenter", cc), ("DCACode", dca), ("Name", "Transporter"),
                ("InvoiceAmount", "1000"), ("InvoiceDate", "2026-06-01")).GetProperty("respid").GetString()["Submitted ".Length..];
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("General invoices waiting", chief.Page("/Accounts/VerifyGeneralInvoice"));
            Assert.Contains("<td>" + invoice + "</td>", chief.Page("/Accounts/VerifyGeneralInvoiceGrid"));
            // The invoice is not offered for payment until it has been approved.
            Assert.Empty(admin.Json("/Accounts/GetGeneralInvoice", ("CCCode", cc)).EnumerateArray());
            Assert.Equal("Approved", Decide(chief, "/Accounts/ApproveGeneralInvoice", ("InvoiceNo", invoice), ("Action", "Approved"), ("ApprovalNote", "ok")));
            Assert.Contains("<td>Chief Director</td>", chief.Page("/Accounts/VerifyGeneralInvoiceView?Invno=" + invoice));

            // A role-104 login tied to cc makes the cash payment out of that cost centre's own
            // cash.
            var site = SignedIn(104, cc);
            string cashForm = site.Page("/Accounts/GeneralInvoicePayment");
            Assert.Contains("By cash", cashForm);
            Assert.Contains(">Cash " + cc + "</option>", cashForm);
            Assert.Equal("1000.00", site.Json("/Accounts/GetGeneralInvoice", ("CCCode", cc)).EnumerateArray().Single().GetProperty("Balance").ToString());
            // Paying 300 by cash from cc takes it at once: 500 − 300 = 200.00.
            string cash = site.Json("/Accounts/SaveGenInvCashPayment", ("InvoiceNo", invoice), ("DebitType", "SelfCC"), ("SelfCC", cc), ("CashDCACode", dca),
                ("PaidAmount", "300"), ("PaidDate", "2026-06-02")).GetProperty("result").GetString()["Submitted ".Length..];
            Assert.Equal("200.00", Cash(site, cc));

            Assert.Contains("By bank", admin.Page("/Accounts/GeneralInvoicePayment"));
            string bank = admin.Json("/Accounts/SaveGenInvBankPayment", ("InvoiceNo", invoice), ("SelfCC", cc), ("Modeofpay", "Cheque"), ("TransactionNo", "CH9"),
                ("TransactionDate", "2026-06-03"), ("PaidAmount", "200")).GetProperty("result").GetString()["Submitted ".Length..];
            // The invoice balance counts both payments while they wait: 1000 − 300 − 200 = 500.
            Assert.Equal(500m, admin.Json("/Accounts/GetInvoiceData", ("InvoiceNo", invoice)).GetProperty("Balance").GetDecimal());

            string cashGrid = chief.Page("/Accounts/VerifyGenInvPayGrid?Paytype=Cash");
            Assert.Contains("<td>" + cash + "</td>", cashGrid);
            // The bank payment is in neither of chief's grids but is in hr's bank grid.
            Assert.DoesNotContain("<td>" + bank + "</td>", cashGrid + chief.Page("/Accounts/VerifyGenInvPayGrid?Paytype=Bank"));
            Assert.Contains("<td>" + bank + "</td>", hr.Page("/Accounts/VerifyGenInvPayGrid?Paytype=Bank"));
            Assert.Contains("<td>" + cash + "</td>", chief.Page("/Accounts/VerifyGenInvPay?Paytype=Cash"));
            Assert.Contains("Transporter", chief.Page($"/Accounts/VerifyGenInvPayView?Refno={cash}&Type=Cash"));
            // chief cannot decide the bank payment and gets an empty result.
            Assert.Equal("", Decide(chief, "/Accounts/ApproveGenInvBankPayment", ("TransactionRefNo", bank), ("Action", "Approved")));
            Assert.Equal("Approved", Decide(chief, "/Accounts/ApproveGenInvCashPayment", ("TransactionRefNo", cash), ("Action", "Approved"), ("ApprovalNote", "paid")));
            // hr rejects the bank payment, so its 200 goes back onto the invoice: 1000 − 300 =
            // 700.
            Assert.Equal("Rejected", Decide(hr, "/Accounts/ApproveGenInvBankPayment", ("TransactionRefNo", bank), ("Action", "Rejected")));
            Assert.Contains("<td>paid</td>", chief.Page($"/Accounts/VerifyGenInvPayView?Refno={cash}&Type=Cash"));
            Assert.Equal(700m, admin.Json("/Accounts/GetInvoiceData", ("InvoiceNo", invoice)).GetProperty("Balance").GetDecimal());
        }
        finally
        {
            Levels(1310);
            Levels(1312);
            Levels(1314);
        }
    }

    [Fact]
    public void CashTransferLeavesItsCostCentreAtOnceAndReachesTheOtherWhenApproved()
    {
        // own starts with 400 and other with nothing; GetCash reports the same 400 under
        // CCBalance.
        string own = CashCC(400), other = CashCC(0);
        var site = SignedIn(100);
        Assert.Contains("Cost-centre cash transfer", site.Page("/Accounts/CashPayments"));
        Assert.Equal("400.00", site.Json("/Accounts/GetCash", ("Cashcc", own)).EnumerateArray().Single().GetProperty("CCBalance").GetString());
        Levels(148, 102);
        try
        {
            // Moves the amount from own to other with a remark and returns the voucher number.
            string Transfer(string amount) => site.Json("/Accounts/NewSaveCCCashtransferDetails", ("OtherCash_CCCode", own), ("CashTransferCCCode", other),
                ("CCTransferAmount", amount), ("CCTransferRemarks", "float")).GetProperty("result").GetString()["Submitted ".Length..];
            string approved = Transfer("150"), returned = Transfer("100");
            // Both transfers leave own at once (400 − 150 − 100 = 150.00), while other receives
            // nothing before approval.
            Assert.Equal("150.00", Cash(site, own));
            Assert.Equal("0.00", Cash(site, other));
            var chief = SignedIn(102);
            Assert.Contains("cash transfers waiting", chief.Page("/AccountsApproval/VerifyCCCashTransfer"));
            Assert.Contains("<td>" + approved + "</td>", chief.Page("/AccountsApproval/VerifyCCCashTransferGrid"));
            Assert.Contains("Cash " + other, chief.Page("/AccountsApproval/VerifycccashtransferView?voucherid=" + approved));
            // The decision is sent with RId set to 102, chief's role number, alongside the voucher
            // and status.
            string Approve(string voucher, string status) => Decide(chief, "/AccountsApproval/ApproveCCCashTransfer", ("Voucherno", voucher), ("Appstatus", status), ("RId", "102"));
            Assert.Equal("Approved", Approve(approved, "Approved"));
            // Approval credits other with 150.00.
            Assert.Equal("150.00", Cash(site, other));
            Assert.Equal("Returned", Approve(returned, "Returned"));
            // Returning the 100 puts it back on own: 150 + 100 = 250.00.
            Assert.Equal("250.00", Cash(site, own));

            string edit = site.Page("/AccountsApproval/UpdatecccashtransferView?VoucherID=" + returned);
            // The edit form preselects the saved target. For a login tied to own, own is not among
            // the page's options.
            Assert.Contains("<option selected=\"selected\" value=\"" + other + "\">", edit);
            Assert.DoesNotContain("value=\"" + own + "\">", SignedIn(104, own).Page("/AccountsApproval/UpdatecccashtransferView?VoucherID=" + returned));
            // Correcting to 120 takes that amount from own again (250 − 120 = 130.00), and the
            // approved transfer cannot be corrected.
            Assert.Equal("Submitted", Decide(site, "/AccountsApproval/UpdateCCCashTransfer", ("Voucherno", returned), ("CashTransferCCCode", other), ("CCTransferAmount", "120")));
            Assert.Equal("Not returned", Decide(site, "/AccountsApproval/UpdateCCCashTransfer", ("Voucherno", approved), ("CCTransferAmount", "1")));
            Assert.Equal("130.00", Cash(site, own));
        }
        finally
        {
            Levels(148);
        }
    }

    [Fact]
    public void DayBookCashReachesTheCostCentreWhenApprovedAndAReturnedEntryIsCorrected()
    {
        string cc = CashCC(0);
        // Gives the cost centre a day limit of 5000, which is read back below.
        Db.Execute("insert into ccdaylimits (cc_code, daylimit) values (@c, 5000)", ("c", cc));
        var admin = SignedIn(100);
        Assert.Contains("CostCenter</option>", admin.Page("/Accounts/CentralDayBook"));
        Levels(1316, 102);
        try
        {
            // Sends cash to the cost centre through the day book and returns the entry number.
            string Give(string amount) => admin.Json("/Accounts/SaveCDBDetails", ("TransferType", "2"), ("CostCenter", cc), ("Amount", amount), ("Remarks", "float"))
                .GetProperty("JsonMessage").GetString()["Submitted ".Length..];
            string approved = Give("700"), returned = Give("300");
            var limit = admin.Json("/Accounts/GetCClimitAmount", ("code", cc)).EnumerateArray().Single();
            // The lookup returns the limit together with 1000.00, which matches the two waiting
            // entries, 700 + 300.
            Assert.Equal("5000.00 1000.00", limit.GetProperty("DayLimit").GetString() + " " + limit.GetProperty("value").GetString());
            Assert.NotEqual("0", admin.Json("/Accounts/GetCashAmounts").EnumerateArray().Single().GetProperty("Pendingbalance").GetString());

            var chief = SignedIn(102);
            Assert.Contains("day book entries waiting", chief.Page("/AccountsApproval/VerifyCentralDayBook"));
            Assert.Contains("<td>" + approved + "</td>", chief.Page("/AccountsApproval/VerifyCentralDayBookGrid"));
            Assert.Contains("Cash " + cc, chief.Page("/AccountsApproval/VerifycdbView?rowid=" + approved));
            string Approve(string row, string status) => chief.Json("/AccountsApproval/Approvecenrtaldaybook", ("Rowid", row), ("appstatus", status), ("Remarks", "ok"))
                .GetProperty("Data").GetString();
            // Cash reaches the cost centre only on approval: 0.00 before and 700.00 after.
            Assert.Equal("0.00", Cash(admin, cc));
            Assert.Equal("Approved", Approve(approved, "Approved"));
            Assert.Equal("700.00", Cash(admin, cc));
            Assert.Equal("Returned", Approve(returned, "Returned"));
            Assert.Contains("value=\"300.00\"", admin.Page("/AccountsApproval/UpdatecdbView?Rowid=" + returned));
            // The returned entry is corrected to 250 while the approved one cannot be corrected.
            // Once approved, the correction brings the cash to 700 + 250 = 950.00.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateCentralDaybookData", ("Rowid", returned), ("Amount", "250")).GetProperty("Data").GetString());
            Assert.Equal("Not returned", admin.Json("/AccountsApproval/UpdateCentralDaybookData", ("Rowid", approved), ("Amount", "1")).GetProperty("Data").GetString());
            Assert.Equal("Approved", Approve(returned, "Approved"));
            Assert.Equal("950.00", Cash(admin, cc));
        }
        finally
        {
            Levels(1316);
        }
    }

    [Fact]
    public void CashVoucherReportListsACostCentresVouchersWithRunningBalanceFiltersAndTotals()
    {
        // Attaches the IT code to the head's sub-DCA so the report can be filtered by it.
        string own = CashCC(1000), dca = Dca(), it = Code("IT");
        Db.Execute("insert into itcodes (itcode, itname) values (@i, 'Tax ' || @i)", ("i", it));
        Db.Execute("update subdcas set itcodeid = (select itid from itcodes where itcode = @i) where subdcacode = @s", ("i", it), ("s", dca + "S"));
        var admin = SignedIn(100);
        Levels(146);
        string voucher = PayCash(admin, own, own, dca, "200");
        // The cash book now holds the 1000 seeded by CashCC, the payment of 200 and an Active bank
        // deposit of 100 inserted directly.
        Db.Execute("insert into bankdeposits (transfer_cost_center, transfer_bank, transfer_date, transfer_amount, approvalstatus) values (@c, 'Bank', '2026-03-06', 100, 'Active')",
            ("c", own));
        Assert.Contains(">Cash " + own + "</option>", admin.Page("/Accounts/AccountReportsPopUp"));
        // Tells whether a lookup's array holds an entry whose key equals the given value.
        bool Has(string path, string key, string value, params (string, string)[] fields) =>
            admin.Json(path, fields).EnumerateArray().Any(x => x.GetProperty(key).GetString() == value);
        Assert.True(Has("/Accounts/GetCashBookPaidAgainstCC", "CC_Code", own));
        Assert.True(Has("/Accounts/GetCashBookPaidToCC", "CC_Code", own, ("CCCode", own)));
        Assert.True(Has("/Accounts/GetCashBookDCA", "DCACode", dca, ("CCCode", own), ("PaidAgainstCC", own)));
        Assert.True(Has("/Accounts/GetCashBookSDCA", "SubDCACode", dca + "S", ("CCCode", own), ("DCACode", dca), ("PaidAgainstCC", own)));
        Assert.True(Has("/Accounts/GetCashBookITCodes", "ITCode", it, ("CCCode", ""), ("PaidAgainstCC", own)));

        var lines = admin.Json("/Accounts/GetCashVocherRepostDetails", ("PaidAgainstCC", own)).EnumerateArray().ToList();
        // The report lists the payment, the deposit and the day-book entry in that order, with
        // debits of 200, 100 and 0. The day-book 1000 is a credit, and the last running balance is
        // 1000 − 200 − 100 = 700.
        Assert.Equal(new[] { "Cash Payment", "Bank Deposit", "Day Book" }, lines.Select(l => l.GetProperty("VoucherType").GetString()));
        Assert.Equal(new[] { 200m, 100m, 0m }, lines.Select(l => l.GetProperty("Debit").GetDecimal()));
        Assert.Equal(700m, lines.Last().GetProperty("Balance").GetDecimal());
        Assert.Equal("700.00", Cash(admin, own));
        // Filtering by head and IT code leaves only the payment, and a start date far in the
        // future leaves nothing.
        Assert.Equal(it, admin.Json("/Accounts/GetCashVocherRepostDetails", ("PaidAgainstCC", own), ("DCA", dca), ("ITCode", it)).EnumerateArray().Single().GetProperty("ITCode").GetString());
        Assert.Empty(admin.Json("/Accounts/GetCashVocherRepostDetails", ("PaidAgainstCC", own), ("Fromdate", "2099-01-01")).EnumerateArray());
        var total = admin.Json("/Accounts/GetCashVocherRepostTotal", ("PaidAgainstCC", own)).EnumerateArray().Single();
        // Totals are credit 1000, debit 200 + 100 = 300 and balance 700, each formatted to two
        // decimals so all three are compared in one string.
        Assert.Equal("1000.00 300.00 700.00", string.Join(" ", new[] { "Credit", "Debit", "Balance" }.Select(k => total.GetProperty(k).GetDecimal().ToString("0.00"))));

        // The endpoint returns the Url of the report page for these filters. That page is then
        // loaded and must list the voucher and the 700.00 balance.
        string url = admin.Json("/Accounts/ControllerMethodHere", ("PaidAgainstCC", own), ("ReportBy", "PaidDate")).GetProperty("Url").GetString();
        string report = admin.Page(url);
        Assert.Contains("<td>" + voucher + "</td>", report);
        Assert.Contains("<td>700.00</td>", report);
    }
}
