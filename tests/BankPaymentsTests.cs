/*
 * End-to-end tests of the bank payment screens. Each test signs in as role 100 to enter records
 * and as role 102 (and 108 for a second level) to decide them. Banks, cost centres and payees get
 * random suffixes, so tests don't share rows. Forms are posted with Site.Json, pages are read with
 * Site.Page, and records are found in approver grids by regular expressions over the HTML. Levels
 * sets an operation's approval roles before the try block, and finally calls it with the id alone,
 * so nothing set here outlives a failing assertion.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class BankPaymentsTests
{
    /// <summary>
    /// Inserts a bank named "Bank " plus the first 8 hex digits of a new GUID ("N" format has no
    /// dashes), uses that text as the account number too, and returns the name.
    /// </summary>
    private static string NewBank()
    {
        string bank = "Bank " + Guid.NewGuid().ToString("N")[..8];
        Db.Execute("insert into bankdetails (bankname, accountno) values (@b, @b)", ("b", bank));
        return bank;
    }

    /// <summary>The id in the grid's link (action?key=id or action/id) on the row that shows the text.</summary>
    private static string IdIn(string grid, string text, string key) =>
        Regex.Match(grid, Regex.Escape(text) + @"(?:.|\n)*?(?:" + key + @"=|/)(\d+)""").Groups[1].Value;

    /// <summary>
    /// Saves a cheque book for the bank and returns JsonMessage. These tests expect "Submitted"
    /// whether or not approval levels are set.
    /// </summary>
    private static string SaveChequeBook(Site site, string bank, string first, string last) =>
        site.Json("/Accounts/NewSavechequeDetails", ("BankName", bank), ("ChequeOpeningDate", "2026-04-01"), ("FirstChequeno", first), ("LastChequeno", last),
            ("Remarks", "book")).GetProperty("JsonMessage").GetString();

    /// <summary>
    /// The bank's free cheque numbers in reply order. A cheque taken by a submitted withdrawal,
    /// transfer or payment drops out, e.g. 500 and 501 become just 501.
    /// </summary>
    private static string[] Cheques(Site site, string bank) =>
        site.Json("/Accounts/GetChequeNos", ("bankname", bank)).EnumerateArray().Select(c => c.GetProperty("ChequeNo").GetString()).ToArray();

    /// <summary>
    /// Posts a decision on cheque book id and returns Data. The first of two levels gets "0", a
    /// final decision gets the new status (Active, Returned, Rejected), and a decision on a record
    /// the approver no longer holds gets null.
    /// </summary>
    private static string DecideCheque(Site approver, string id, string action) =>
        approver.Json("/AccountsApproval/ApproveCheque", ("chqid", id), ("Appstatus", action), ("AppRemarks", "r"), ("RId", "0")).GetProperty("Data").GetString();

    [Fact]
    public void BankPaymentsHubShowsItsTabs()
    {
        // Role 100 is the admin used throughout; its menu must contain the bank payments hub.
        var admin = SignedIn(100);
        Assert.Contains(admin.Json("/Home/GetMenuItems").EnumerateArray(), m => m.GetProperty("Path").GetString() == "Accounts/BankPayments");
        string hub = admin.Page("/Accounts/BankPayments");
        Assert.Contains("<td>152</td>", hub);
        Assert.Contains("/Accounts/Withdrawal", hub);
        // TransactionRefno=000 opens the form for a new entry; a real ref opens an existing one,
        // as the general payment test shows.
        Assert.Contains("/Accounts/GeneralPayable?TransactionRefno=000", hub);
        Assert.Contains("Vendor invoices payable", admin.Page("/Accounts/VendorInvoicePayable"));
    }

    [Fact]
    public void ChequeBookWaitsForApprovalBeforeItsChequesAreOffered()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank();
        // A bank inserted straight into the table appears as an option on the cheque book form at
        // once.
        Assert.Contains(">" + bank + "</option>", admin.Page("/Accounts/ChequeBookCreation"));
        // Two levels for cheque books: 102 verifies, then 108 approves.
        Levels(1202, 102, 108);
        try
        {
            Assert.Equal("Submitted", SaveChequeBook(admin, bank, "000098", "000101"));
            // A book that is only waiting for approval offers no cheques.
            Assert.Empty(Cheques(admin, bank));
            Assert.Contains("Cheque books waiting", chief.Page("/AccountsApproval/VerifyCheque"));
            // The id comes from the chqid link on the grid row that shows this bank.
            string id = IdIn(chief.Page("/AccountsApproval/VerifyChequeGrid"), bank, "chqid");
            Assert.Contains("Decision", chief.Page("/AccountsApproval/VerifyChequeView?chqid=" + id));
            // The first level's verification returns "0", not a final status.
            Assert.Equal("0", DecideCheque(chief, id, "Verified"));
            Assert.DoesNotContain(bank, chief.Page("/AccountsApproval/VerifyChequeGrid"));
            // Once verified, the record leaves role 102's grid, so a second decision by the same
            // role yields null.
            Assert.Null(DecideCheque(chief, id, "Verified"));
            Assert.Equal("Active", DecideCheque(SignedIn(108), id, "Approved"));
            // The approved book from 000098 to 000101 offers four cheques, in order, with their
            // leading zeros.
            Assert.Equal(new[] { "000098", "000099", "000100", "000101" }, Cheques(admin, bank));
        }
        finally
        {
            Levels(1202);
        }
    }

    [Fact]
    public void ReturnedChequeBookIsCorrectedAndSubmittedAgainRejectedOneOffersNoCheques()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), other = NewBank();
        // With one level only, role 102's approval is final.
        Levels(1202, 102);
        try
        {
            SaveChequeBook(admin, bank, "10", "12");
            SaveChequeBook(admin, other, "20", "21");
            string id = IdIn(chief.Page("/AccountsApproval/VerifyChequeGrid"), bank, "chqid");
            string rejected = IdIn(chief.Page("/AccountsApproval/VerifyChequeGrid"), other, "chqid");
            Assert.Equal("Returned", DecideCheque(chief, id, "Returned"));
            // A returned book stays in the approver's grid, but behind an UpdateChequeView link
            // instead of the decision link.
            Assert.Contains("UpdateChequeView?chqid=" + id, chief.Page("/AccountsApproval/VerifyChequeGrid"));
            Assert.Contains("value=\"10\"", admin.Page("/AccountsApproval/UpdateChequeView?chqid=" + id));
            // The correction moves the first cheque from 10 to 11, so after approval only 11 and
            // 12 are offered.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateCheque", ("chequeid", id), ("BankName", bank), ("ChequeOpeningDate", "2026-04-02"),
                ("FirstChequeno", "11"), ("LastChequeno", "12")).GetProperty("Data").GetString());
            Assert.Equal("Active", DecideCheque(chief, id, "Approved"));
            Assert.Equal(new[] { "11", "12" }, Cheques(admin, bank));

            Assert.Equal("Rejected", DecideCheque(chief, rejected, "Rejected"));
            // A rejected book offers no cheques at all.
            Assert.Empty(Cheques(admin, other));
        }
        finally
        {
            Levels(1202);
        }
    }

    [Fact]
    public void WithdrawalByChequeTakesTheChequeAndWaitsForEachLevel()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), payee = "Payee " + Guid.NewGuid().ToString("N")[..6];
        // With no levels for cheque books, this book is active as soon as it is saved, so its
        // cheques can be drawn at once.
        Levels(1202);
        SaveChequeBook(admin, bank, "500", "501");
        Assert.Contains(">" + bank + "</option>", admin.Page("/Accounts/Withdrawal"));
        // The first free cheque, 500; its Chequeid is posted with the withdrawal.
        var cheque = admin.Json("/Accounts/BindWdCheques", ("BankName", bank)).EnumerateArray().First();
        Levels(1204, 102, 108);
        try
        {
            Assert.Equal("Submitted", admin.Json("/Accounts/NewSavebankwithdrawlDetails", ("Name", payee), ("From", bank), ("Mode_of_Pay", "Cheque"),
                ("Chequeid", cheque.GetProperty("Chequeid").GetString()), ("Date", "2026-05-03"), ("Amount", "1250.50"), ("Remarks", "site cash"))
                .GetProperty("operationstatus").GetString());
            // Submitting takes cheque 500 out of the free list before any approval, leaving only
            // 501.
            Assert.Equal(new[] { "501" }, Cheques(admin, bank));
            string grid = chief.Page("/AccountsApproval/VerifyBankWithdrawnGrid");
            Assert.Contains("<td>500</td>", grid);
            string id = IdIn(grid, payee, "Id");
            Assert.Contains("1250.50", chief.Page("/AccountsApproval/VerifyWithdrawnView?Id=" + id));
            // The first level answers status "0"; role 108's approval then answers "Active".
            Assert.Equal("0", chief.Json("/AccountsApproval/ApproveWithdraw", ("Id", id), ("Approvalstatus", "Verified")).GetProperty("status").GetString());
            Assert.Equal("Active", SignedIn(108).Json("/AccountsApproval/ApproveWithdraw", ("Id", id), ("Approvalstatus", "Approved")).GetProperty("status").GetString());
            // The voucher is looked up by the withdrawal id and must show the payee and "Cheque
            // 500".
            string voucher = admin.Page("/Accounts/ViewPrintWithdraw?Refno=" + id);
            Assert.Contains(payee, voucher);
            Assert.Contains("Cheque 500", voucher);
        }
        finally
        {
            Levels(1204);
        }
    }

    [Fact]
    public void ReturnedWithdrawalIsCorrectedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), payee = "Payee " + Guid.NewGuid().ToString("N")[..6];
        Levels(1204, 102);
        try
        {
            // Paid by demand draft with number DD1, so no cheque book is needed for this bank.
            admin.Json("/Accounts/NewSavebankwithdrawlDetails", ("Name", payee), ("From", bank), ("Mode_of_Pay", "DD"), ("No", "DD1"), ("Date", "2026-05-03"), ("Amount", "10"));
            string id = IdIn(chief.Page("/AccountsApproval/VerifyBankWithdrawnGrid"), payee, "Id");
            Assert.Equal("Returned", chief.Json("/AccountsApproval/ApproveWithdraw", ("Id", id), ("Approvalstatus", "Returned")).GetProperty("status").GetString());
            // The returned record's edit form shows the old number, DD1.
            Assert.Contains("value=\"DD1\"", admin.Page("/AccountsApproval/UpdateWithdrawnView?Id=" + id));
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateBankWithdraw", ("Id", id), ("Name", payee), ("From", bank), ("Mode_of_Pay", "DD"),
                ("No", "DD2"), ("Date", "2026-05-04"), ("Amount", "20")).GetProperty("status").GetString());
            // The grid now shows DD2, so the correction replaced the old number.
            Assert.Contains("<td>DD2</td>", chief.Page("/AccountsApproval/VerifyBankWithdrawnGrid"));
        }
        finally
        {
            Levels(1204);
        }
    }

    [Fact]
    public void CostCentreCashDepositLeavesItsCashAndWaitsForApproval()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), cc = "CC" + Guid.NewGuid().ToString("N")[..6];
        // Gives the new cost centre a central day-book row of 1000 to deposit from.
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Site ' || @c, 'Performing')", ("c", cc));
        Db.Execute("insert into centraldaybook (mode, cccode, amount, status) values ('2', @c, 1000, 'Active')", ("c", cc));
        string form = admin.Page("/Accounts/Deposit");
        Assert.Contains(">" + bank + "</option>", form);
        Assert.Contains("value=\"" + cc + "\"", form);
        Levels(1206, 102);
        try
        {
            // Depositing 700 of the 1000 leaves a cash amount of 300 and 700 pending while the
            // deposit waits.
            Assert.Equal("Submitted", admin.Json("/Accounts/NewSaveCCCashbankdepositDetails", ("Transfer_Cost_Center", cc), ("Transfer_Bank", bank),
                ("Transfer_Date", "2026-06-01"), ("Transfer_Amount", "700"), ("Description", "takings")).GetProperty("result").GetString());
            var cash = admin.Json("/Accounts/GetCCAmount", ("CC", cc))[0];
            Assert.Equal(300m, cash.GetProperty("CC_Amount").GetDecimal());
            Assert.Equal(700m, cash.GetProperty("PendingAmount").GetDecimal());
            string id = IdIn(chief.Page("/AccountsApproval/VerifyBankDepositGrid"), cc, "Id");
            Assert.Contains("takings", chief.Page("/AccountsApproval/VerifyBankDepositView/" + id));
            Assert.Equal("Returned", chief.Json("/AccountsApproval/ApproveBankDeposit", ("Id", id), ("Approvalstatus", "Returned")).GetProperty("status").GetString());
            // The returned deposit's form shows the amount with two decimals, 700.00.
            Assert.Contains("value=\"700.00\"", admin.Page("/AccountsApproval/UpdateBankDepositView/" + id));
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateBankDeposit", ("Id", id), ("Transfer_Cost_Center", cc), ("Transfer_Bank", bank),
                ("Transfer_Date", "2026-06-02"), ("Transfer_Amount", "650")).GetProperty("status").GetString());
            Assert.Equal("Active", chief.Json("/AccountsApproval/ApproveBankDeposit", ("Id", id), ("Approvalstatus", "Approved")).GetProperty("status").GetString());
            // Once the corrected 650 is approved, 1000 − 650 = 350 is left.
            Assert.Equal(350m, admin.Json("/Accounts/GetCCAmount", ("CC", cc))[0].GetProperty("CC_Amount").GetDecimal());
            // Passed the deposit's own id, the amount is 1000 = 350 + 650, i.e. the cash without
            // this deposit counted.
            Assert.Equal(1000m, admin.Json("/Accounts/GetCCAmountUpdate", ("CC", cc), ("BankTranID", id))[0].GetProperty("CC_Amount").GetDecimal());
        }
        finally
        {
            Levels(1206);
        }
    }

    [Fact]
    public void BankTransferByChequeIsReturnedCorrectedAndApproved()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string from = NewBank(), to = NewBank();
        // Clears cheque book levels first, so the from bank's cheques 700 and 701 are active as
        // soon as the book is saved.
        Levels(1202);
        SaveChequeBook(admin, from, "700", "701");
        Assert.Contains(">" + to + "</option>", admin.Page("/Accounts/Banktransfer"));
        Levels(1208, 102);
        try
        {
            // Pays by the from bank's first free cheque; reads result from the reply.
            Assert.Equal("Submitted", admin.Json("/Accounts/NewSavebanktransferDetails", ("Name", "funding"), ("From", from), ("To", to), ("Mode_of_Pay", "Cheque"),
                ("Chequeid", admin.Json("/Accounts/GetChequeNos", ("bankname", from))[0].GetProperty("Chequeid").GetString()), ("Date", "2026-07-01"),
                ("Amount", "5000")).GetProperty("result").GetString());
            string grid = chief.Page("/AccountsApproval/VerifyBankTransferGrid");
            // The ref has the form BT- and digits, taken from the row whose next cells are funding
            // and the from bank.
            string refno = Regex.Match(grid, @"<td>(BT-\d+)</td><td>funding</td><td>" + from).Groups[1].Value;
            Assert.Contains("<td>700</td>", grid);
            Assert.Contains(to, chief.Page("/AccountsApproval/VerifyBankTransferView?TranRefno=" + refno));
            Assert.Equal("Returned", chief.Json("/AccountsApproval/ApproveBankTransfer", ("Refno", refno), ("Approvalstatus", "Returned")).GetProperty("status").GetString());
            Assert.Contains("value=\"2026-07-01\"", admin.Page("/AccountsApproval/UpdateBankTransferView?TranRefno=" + refno));
            // The correction switches from cheque to RTGS/E-Trans with number UTR9.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateBankTransfer", ("Refno", refno), ("Name", "funding"), ("From", from), ("To", to),
                ("Mode_of_Pay", "RTGS/E-Trans"), ("No", "UTR9"), ("Date", "2026-07-02"), ("Amount", "5000")).GetProperty("status").GetString());
            // After the switch, cheque 700 is offered again next to 701.
            Assert.Equal(new[] { "700", "701" }, Cheques(admin, from));
            Assert.Equal("Active", chief.Json("/AccountsApproval/ApproveBankTransfer", ("Refno", refno), ("Approvalstatus", "Approved")).GetProperty("status").GetString());
        }
        finally
        {
            Levels(1208);
        }
    }

    /// <summary>A new active cost centre, DCA and sub-DCA of it; their codes.</summary>
    private static (string Cc, string Dca, string Sdca) NewAccountHeads()
    {
        // One 6-hex-digit code gives the CC, D and S codes. The sub-DCA insert finds its parent by
        // selecting the DCA just made, so it must come after it.
        string code = Guid.NewGuid().ToString("N")[..6];
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values ('CC' || @c, 'Site ' || @c, 'Performing')", ("c", code));
        Db.Execute("insert into dcas (dcacode, dcaname) values ('D' || @c, 'Head ' || @c)", ("c", code));
        Db.Execute("insert into subdcas (dcaid, subdcacode, subdcaname) select dcaid, 'S' || @c, 'Sub ' || @c from dcas where dcacode = 'D' || @c", ("c", code));
        return ("CC" + code, "D" + code, "S" + code);
    }

    [Fact]
    public void MiscellaneousReceiptIsBookedLessItsDeductionAndApproved()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), client = "CL" + Guid.NewGuid().ToString("N")[..6];
        var (cc, dca, sdca) = NewAccountHeads();
        Db.Execute("insert into clients (client_code, client_name) values (@c, 'Client ' || @c)", ("c", client));
        // The sub-client code is the client code plus S, with branch North, which
        // BindMiscsubclient returns as SubClientName.
        Db.Execute("insert into subclients (subclientcode, clientcode, branch) values (@c || 'S', @c, 'North')", ("c", client));
        string form = admin.Page("/Accounts/Miscellaneous");
        Assert.Contains(">Client " + client + "</option>", form);
        Assert.Contains(">Intrest From Others</option>", form);
        Assert.Equal("North", admin.Json("/Accounts/BindMiscsubclient", ("Clientid", client))[0].GetProperty("SubClientName").GetString());
        // A second DCA, with suffix X and cctypeids {3}, must not be offered for this cost centre,
        // while the plain one is.
        Db.Execute("insert into dcas (dcacode, dcaname, cctypeids) values (@c || 'X', 'Capital only', '{3}')", ("c", dca));
        var dcas = admin.Json("/Accounts/BindMiscDCA", ("CC_code", cc)).EnumerateArray().Select(d => d.GetProperty("DCACode").GetString()).ToList();
        Assert.Contains(dca, dcas);
        Assert.DoesNotContain(dca + "X", dcas);
        Assert.Equal(sdca, admin.Json("/Accounts/BindMiscSDCA", ("DCA", dca))[0].GetProperty("SubDCACode").GetString());
        Assert.Contains(admin.Json("/Accounts/BindMiscDedCC", ("Value", cc)).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == cc);
        Assert.Contains(admin.Json("/Accounts/BinddednormalCC").EnumerateArray(), c => c.GetProperty("CC_Id").GetString() == cc);
        Levels(1210, 102);
        try
        {
            (string, string)[] misc = { ("Intrest_type", "Intrest From Clients"), ("clientid", client), ("Subclient", client + "S"), ("Misc_CC_Code", cc),
                ("Misc_DCA_Code", dca), ("Misc_Sub_DCA_Code", sdca), ("MiscAmount", "1000"), ("MiscDed_CC_Code", cc), ("MiscDed_DCA_Code", dca),
                ("MiscDedAmount", "100"), ("Misc_Name", "FD interest " + client), ("MiscBank", bank), ("Mode_of_Pay", "RTGS/E-Trans"), ("Misc_No", "UTR1"),
                ("Misc_Date", "2026-08-01") };
            // A receipt of 1000 with a deduction of 100 on the same heads; the view then shows
            // final 1000 − 100 = 900.00.
            Assert.Equal("Submitted", admin.Json("/Accounts/Savemisc", misc).GetProperty("data").GetString());
            string refno = Regex.Match(chief.Page("/AccountsApproval/VerifyMiscGrid"), @"<td>(MS-\d+)</td><td>FD interest " + client).Groups[1].Value;
            Assert.Contains("final 900.00", chief.Page("/AccountsApproval/VerifyMiscView?TranRefno=" + refno));
            Assert.Equal("Returned", chief.Json("/AccountsApproval/ApproveMisc", ("Refno", refno), ("Approvalstatus", "Returned")).GetProperty("Message").GetString());
            // The returned receipt's edit form re-selects its sub-DCA.
            Assert.Contains("<option selected=\"selected\">" + sdca + "</option>", admin.Page("/AccountsApproval/UpdateMiscView?TranRefno=" + refno));
            // Resubmits the same fields with the deduction cut to 50 and the ref added, so the
            // approved receipt shows 1000 − 50 = 950.00.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateMisc", misc.Select(f => f.Item1 == "MiscDedAmount" ? (f.Item1, "50") : f).Append(("Refno", refno)).ToArray())
                .GetProperty("Message").GetString());
            Assert.Equal("Active", chief.Json("/AccountsApproval/ApproveMisc", ("Refno", refno), ("Approvalstatus", "Approved")).GetProperty("Message").GetString());
            Assert.Contains("final 950.00", chief.Page("/AccountsApproval/VerifyMiscView?TranRefno=" + refno));
        }
        finally
        {
            Levels(1210);
        }
    }

    [Fact]
    public void GeneralPaymentByChequeWaitsForApprovalAndAReturnedOneIsCorrected()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), payee = "Vendor " + Guid.NewGuid().ToString("N")[..6];
        var (cc, dca, sdca) = NewAccountHeads();
        // Reads the bank id as text with a PostgreSQL cast, because the payment form posts BankId,
        // not the name.
        string bankid = Db.Scalar("select bankid::text from bankdetails where bankname = @b", ("b", bank)).ToString();
        Levels(1202);
        SaveChequeBook(admin, bank, "900", "901");
        string form = admin.Page("/Accounts/GeneralPayable?TransactionRefno=000");
        // The form's bank option has the bank id as its value and the name as its text.
        Assert.Contains("value=\"" + bankid + "\">" + bank + "<", form);
        Assert.Contains(admin.Json("/Accounts/GetDCAByCC", ("CCCode", cc)).EnumerateArray(), d => d.GetProperty("DCACode").GetString() == dca);
        Levels(1212, 102);
        try
        {
            (string, string)[] pay = { ("Action", "New"), ("BankTransactionRefNo", "000"), ("CCCode", cc), ("DCACode", dca), ("SubDcaCode", sdca), ("Name", payee),
                ("BankId", bankid), ("ModeofPay", "Cheque"), ("chequeid", admin.Json("/Accounts/GetChequeNos", ("bankname", bank))[0].GetProperty("Chequeid").GetString()),
                ("TransactionDate", "2026-09-01"), ("TransactionAmount", "4200"), ("Remarks", "repairs") };
            // Cheque 900 is taken on submit, leaving 901.
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveGeneralPayment", pay).GetProperty("SaveResults").GetString());
            Assert.Equal(new[] { "901" }, Cheques(admin, bank));
            string refno = Regex.Match(chief.Page("/AccountsApproval/VerifyGeneralPaymentGrid"), @"<td>(GP-\d+)</td><td>" + payee + "</td>").Groups[1].Value;
            Assert.Contains("<td>900</td>", chief.Page("/AccountsApproval/VerifyGeneralPaymentGrid"));
            Assert.Contains("Decision", chief.Page("/AccountsApproval/VerifyGeneralPaymentView?Transrefno=" + refno));
            // The approver's note is kept and shown in the view as "Returned: wrong amount".
            Assert.Equal("Returned", chief.Json("/AccountsApproval/ApproveGeneralPayment", ("BankTransactionRefNo", refno), ("Status", "Returned"), ("ApprovalNote", "wrong amount"))
                .GetProperty("result").GetString());
            Assert.Contains("Returned: wrong amount", chief.Page("/AccountsApproval/VerifyGeneralPaymentView?Transrefno=" + refno));
            Assert.Contains("value=\"4200.00\"", admin.Page("/Accounts/GeneralPayable?TransactionRefno=" + refno));
            // Copies the fields with amount 4000, Action Update and the real ref in place of 000.
            var fixedPay = pay.Select(f => f.Item1 == "TransactionAmount" ? (f.Item1, "4000") : f.Item1 == "Action" ? (f.Item1, "Update") : f.Item1 == "BankTransactionRefNo" ? (f.Item1, refno) : f);
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveGeneralPayment", fixedPay.ToArray()).GetProperty("SaveResults").GetString());
            Assert.Equal("Active", chief.Json("/AccountsApproval/ApproveGeneralPayment", ("BankTransactionRefNo", refno), ("Status", "Approved")).GetProperty("result").GetString());
            Assert.Contains("4000.00", admin.Page("/AccountsApproval/VerifyGeneralPaymentView?Transrefno=" + refno));
        }
        finally
        {
            Levels(1212);
        }
    }

    [Fact]
    public void RefundPaysTheDepositWithItsInterestOnceApprovedAndAReturnedOneIsCorrected()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), party = "Party " + Guid.NewGuid().ToString("N")[..6];
        var (cc, dca, sdca) = NewAccountHeads();
        string form = admin.Page("/Accounts/Refund");
        Assert.Contains(">Other Refunds</option>", form);
        Assert.Contains(">" + cc + "</option>", form);
        Levels(1214, 102);
        try
        {
            (string, string)[] refund = { ("paymentcategory", "1"), ("RefundType", "SD"), ("Refund_CC_Code", cc), ("Refund_DCA_Code", dca), ("Refund_Sub_DCA_Code", sdca),
                ("Amount", "10000"), ("RefIntCC", cc), ("RefIntDCA", dca), ("RefIntAmount", "300"), ("Refund_Name", party), ("Bank", bank), ("Mode_of_Pay", "DD"),
                ("Refund_No", "DD7"), ("Refpayment_Date", "2026-10-01") };
            // A refund of 10000 plus 300 interest; the view shows final 10000 + 300 = 10300.00.
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveRefund", refund).GetProperty("JsonMessage").GetString());
            string refno = Regex.Match(chief.Page("/AccountsApproval/VerifyRefundGrid"), @"<td>(RF-\d+)</td><td>" + party + "</td>").Groups[1].Value;
            Assert.Contains("final 10300.00", chief.Page("/AccountsApproval/VerifyRefundView?Refno=" + refno));
            // This handler's fields are posted with a "Refno." prefix, unlike the other approve
            // handlers.
            Assert.Equal("Returned", chief.Json("/AccountsApproval/ApproveRefund", ("Refno.Refno", refno), ("Refno.Approvalstatus", "Returned")).GetProperty("Message").GetString());
            Assert.Contains("value=\"DD7\"", admin.Page("/AccountsApproval/UpdateRefundView?Refno=" + refno));
            // Cutting the interest to 250 gives final 10000 + 250 = 10250.00 after approval; this
            // reply is read from Data, not Message.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateRefund", refund.Select(f => f.Item1 == "RefIntAmount" ? (f.Item1, "250") : f).Append(("Refno", refno)).ToArray())
                .GetProperty("Data").GetString());
            Assert.Equal("Active", chief.Json("/AccountsApproval/ApproveRefund", ("Refno.Refno", refno), ("Refno.Approvalstatus", "Approved")).GetProperty("Message").GetString());
            Assert.Contains("final 10250.00", chief.Page("/AccountsApproval/VerifyRefundView?Refno=" + refno));
        }
        finally
        {
            Levels(1214);
        }
    }

    /// <summary>
    /// Finds a UL- ref on the row whose third cell is the name; the second cell may hold any text.
    /// </summary>
    private static string LoanRef(Site approver, string grid, string name) =>
        Regex.Match(approver.Page("/AccountsApproval/" + grid), @"<td>(UL-\d+)</td><td>[^<]*</td><td>" + name + "</td>").Groups[1].Value;

    /// <summary>
    /// Posts a loan decision and reads result: "Active", "Returned" and so on.
    /// </summary>
    private static string DecideLoan(Site approver, string refno, string action) =>
        approver.Json("/AccountsApproval/ApproveLoan", ("BankTransactionRefNo", refno), ("Status", action)).GetProperty("result").GetString();

    [Fact]
    public void UnsecuredLoanIsTakenToppedUpAndRepaidEachEntryOnceApproved()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), lender = "Lender " + Guid.NewGuid().ToString("N")[..6];
        string bankid = Db.Scalar("select bankid::text from bankdetails where bankname = @b", ("b", bank)).ToString();
        var (_, dca, _) = NewAccountHeads();
        string form = admin.Page("/Accounts/UnSecuredLoan");
        Assert.Contains(">Loan Return</option>", form);
        Assert.Contains(">" + bank + "</option>", form);
        Levels(1216, 102);
        try
        {
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveNewUnsecuredLoan", ("LoanType", "New"), ("Name", lender), ("LoanDate", "2026-01-10"),
                ("RateOfIntrest", "9.5"), ("LoanAmount", "100000"), ("BankID", bankid), ("ModeofPay", "RTGS/E-Trans"), ("PaymentDate", "2026-01-10"),
                ("UnsLoanPaymentNo", "UTR-A")).GetProperty("SaveResults").GetString());
            string loan = LoanRef(chief, "VerifyUnsecuredLoanGrid", lender);
            // A new loan is not in the Existing list until it is approved.
            Assert.DoesNotContain(admin.Json("/Accounts/BindUnsLoan_No", ("LoanType", "Existing")).EnumerateArray(), l => l.GetProperty("LoanNo").GetString() == loan);
            Assert.Contains("rate 9.50", chief.Page("/AccountsApproval/VerifyNewLoanView?TransRefno=" + loan + "&Type=New"));
            Assert.Equal("Active", DecideLoan(chief, loan, "Approved"));
            var number = admin.Json("/Accounts/BindUnsLoan_No", ("LoanType", "Existing")).EnumerateArray().Single(l => l.GetProperty("LoanNo").GetString() == loan);
            // Looking the loan up by its numeric id returns the lender's name.
            Assert.Equal(lender, admin.Json("/Accounts/BindUnsLoan_Details", ("Loanid", number.GetProperty("UnsecuredLoadId").GetInt32().ToString()))[0].GetProperty("Name").GetString());

            // A top-up of 20000 on the approved loan, listed in its own grid.
            admin.Json("/Accounts/SaveNewUnsecuredLoan", ("LoanType", "Existing"), ("LoanNo", loan), ("LoanAmount", "20000"), ("BankID", bankid), ("ModeofPay", "DD"),
                ("PaymentDate", "2026-02-01"));
            Assert.Equal("Active", DecideLoan(chief, LoanRef(chief, "VerifyUnsecuredLoanExistingGrid", lender), "Approved"));
            // 100000 + 20000 = 120000 is now to be returned.
            Assert.Equal(120000m, admin.Json("/Accounts/GetLoanReturnAmount", ("Loanno", loan)).GetProperty("data").GetDecimal());

            // The deduction DCAs are asked for by the loan date.
            Assert.Contains(admin.Json("/Accounts/GetLoanReturnDeductionDCA", ("loandate", "2026-01-10")).EnumerateArray(), d => d.GetProperty("DCACode").GetString() == dca);
            // A repayment of 50000 with a 500 deduction; the grid shows 50000 − 500 = 49500.00
            // paid out.
            admin.Json("/Accounts/SaveNewUnsecuredLoan", ("LoanType", "Return"), ("LoanNo", loan), ("LoanAmount", "50000"), ("BankID", bankid), ("ModeofPay", "DD"),
                ("PaymentDate", "2026-03-01"), ("DeductionDCA", dca), ("DeductionAmount", "500"));
            string repay = LoanRef(chief, "VerifyUnsecuredLoanReturnGrid", lender);
            Assert.Contains("<td>49500.00</td>", chief.Page("/AccountsApproval/VerifyUnsecuredLoanReturnGrid"));
            Assert.Equal("Returned", DecideLoan(chief, repay, "Returned"));
            // The returned repayment reopens in VerifyNewLoanView with Type=Return and shows
            // 50000.00.
            Assert.Contains("value=\"50000.00\"", admin.Page("/AccountsApproval/VerifyNewLoanView?TransRefno=" + repay + "&Type=Return"));
            // Corrected to 40000 with a deduction of 400.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateUnsecuredLoan", ("BankTransactionRefNo", repay), ("LoanAmount", "40000"), ("BankID", bankid),
                ("ModeofPay", "DD"), ("PaymentDate", "2026-03-02"), ("DeductionDCA", dca), ("DeductionAmount", "400")).GetProperty("result").GetString());
            Assert.Equal("Active", DecideLoan(chief, repay, "Approved"));
            // 120000 − 40000 = 80000: the deduction is not taken off the amount left to return.
            Assert.Equal(80000m, admin.Json("/Accounts/GetLoanReturnAmount", ("Loanno", loan)).GetProperty("data").GetDecimal());
            var dates = admin.Json("/Accounts/GetLoanReturnDate", ("LoanNumber", loan))[0];
            // The return date is the corrected payment date, not the first one.
            Assert.Equal("2026-03-02", dates.GetProperty("ReturnPayDate").GetString());
        }
        finally
        {
            Levels(1216);
        }
    }

    /// <summary>
    /// Finds an FD- ref on the row whose next cell is the FDR number.
    /// </summary>
    private static string FDRef(Site approver, string grid, string fdrno) =>
        Regex.Match(approver.Page("/AccountsApproval/" + grid), @"<td>(FD-\d+)</td><td>" + fdrno + "</td>").Groups[1].Value;

    /// <summary>
    /// Each FD action is decided through the named handler; its reply is read from status.
    /// </summary>
    private static string DecideFD(Site approver, string handler, string refno, string action) =>
        approver.Json("/AccountsApproval/" + handler, ("BankTransactionRefNo", refno), ("Status", action)).GetProperty("status").GetString();

    /// <summary>
    /// Whether GetParFDnos offers the FDR number for closing.
    /// </summary>
    private static bool Offered(Site site, string fdrno) =>
        site.Json("/Accounts/GetParFDnos").EnumerateArray().Any(f => f.GetProperty("FDRNo").GetString() == fdrno);

    [Fact]
    public void FixedDepositIsOpenedClosedInPartsAndInFullEachOnceApproved()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), fdrno = "FDR" + Guid.NewGuid().ToString("N")[..6];
        Assert.Contains(">Partial Close</a>", admin.Page("/Accounts/FDPayments"));
        Levels(1218, 102);
        // 1218 governs opening (the interest test sets it alone before opening); 1220 is set too
        // for the closings.
        Levels(1220, 102);
        try
        {
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveOpenFD", ("Action", "New"), ("FDRNo", fdrno), ("FDRFromDate", "2026-01-01"), ("FDRToDate", "2027-01-01"),
                ("FDRROI", "7.25"), ("FDRAmount", "100000"), ("PaymentBankName", bank), ("PaymentModeofPay", "RTGS/E-Trans"), ("FDRPaymentDate", "2026-01-01"))
                .GetProperty("result").GetString());
            // The FD is offered only after its opening is approved, and no longer once the full
            // close is approved.
            Assert.False(Offered(admin, fdrno));
            string open = FDRef(chief, "VerifyOpenFDGrid", fdrno);
            Assert.Contains("at 7.25", chief.Page("/AccountsApproval/VerifyOpenFDView?TransactionRefno=" + open));
            Assert.Equal("Active", DecideFD(chief, "ApproveOpenFD", open, "Approved"));
            Assert.True(Offered(admin, fdrno));
            Assert.Contains(">" + fdrno + "</option>", admin.Page("/Accounts/ViewFdPartialClose?TransactionRefno=000"));

            // A partial close of 40000 with 1500 interest and a 150 deduction: 40000 + 1500 − 150
            // = 41350.00 paid, and 100000 − 40000 = 60000 left.
            admin.Json("/Accounts/SaveParitalFD", ("Action", "New"), ("Fdtype", "Partial"), ("FDRNo", fdrno), ("FDRClosingDate", "2026-06-01"), ("FDRAmount", "40000"),
                ("IntAmount", "1500"), ("DedAmounts", "150"), ("PaymentBankName", bank), ("FDRPaymentDate", "2026-06-01"));
            string partial = FDRef(chief, "VerifyPartialFDGrid", fdrno);
            Assert.Contains("amount 41350.00", chief.Page("/AccountsApproval/VerifyPartialFDView?TransactionRefno=" + partial));
            Assert.Equal("Active", DecideFD(chief, "ApprovePartialFD", partial, "Approved"));
            Assert.Equal(60000m, admin.Json("/Accounts/GetFDDetailsbyFdno", ("fdno", fdrno))[0].GetProperty("FDRBalanceAmount").GetDecimal());

            // A full close posts no amount; the grid shows the remaining 60000.00.
            admin.Json("/Accounts/SaveParitalFD", ("Action", "New"), ("Fdtype", "Close"), ("FDRNo", fdrno), ("FDRClosingDate", "2027-01-01"), ("PaymentBankName", bank));
            string close = FDRef(chief, "VerifyCloseFDGrid", fdrno);
            Assert.Contains("<td>60000.00</td>", chief.Page("/AccountsApproval/VerifyCloseFDGrid"));
            Assert.Contains("Decision", chief.Page("/AccountsApproval/VerifyCloseFDView?TransactionRefno=" + close));
            // The full close is also decided through ApprovePartialFD.
            Assert.Equal("Active", DecideFD(chief, "ApprovePartialFD", close, "Approved"));
            Assert.False(Offered(admin, fdrno));
            // The approved close is now the FD's last transaction.
            Assert.Equal(close, admin.Json("/Accounts/GetFDLastTransactionDetails", ("fdno", fdrno))[0].GetProperty("BankTransactionRefNo").GetString());
        }
        finally
        {
            Levels(1218);
            Levels(1220);
        }
    }

    [Fact]
    public void FDInterestIsReturnedCorrectedAndBookedOnItsDca()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string bank = NewBank(), fdrno = "FDR" + Guid.NewGuid().ToString("N")[..6];
        var (cc, dca, sdca) = NewAccountHeads();
        Levels(1218);
        // With no levels for 1218, the FD opens at once and is offered on the interest form.
        admin.Json("/Accounts/SaveOpenFD", ("Action", "New"), ("FDRNo", fdrno), ("FDRAmount", "5000"), ("PaymentBankName", bank));
        Assert.Contains(">" + fdrno + "</option>", admin.Page("/Accounts/ViewFdInterest?TransactionRefno=000"));
        // cc[2..] drops the "CC" prefix, so the name is "Site " followed by the code.
        Assert.Equal("Site " + cc[2..], admin.Json("/Accounts/GetNamebyCode", ("Code", cc), ("Type", "CC")).GetProperty("Name").GetString());
        // GetAppSetting returns DCA as JSON null.
        Assert.Equal(JsonValueKind.Null, admin.Json("/Accounts/GetAppSetting").GetProperty("DCA").ValueKind);
        Levels(1222, 102);
        try
        {
            (string, string)[] interest = { ("Action", "New"), ("FDRNo", fdrno), ("IntDate", "2026-03-31"), ("IntAmount", "120"), ("ParIntcc", cc), ("ParIntdca", dca),
                ("ParIntsdca", sdca), ("DedAmounts", "12"), ("PaymentBankName", bank), ("FDRPaymentDate", "2026-03-31") };
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveFDInterest", interest).GetProperty("result").GetString());
            string refno = FDRef(chief, "VerifyFDInterestGrid", fdrno);
            Assert.Equal("Returned", DecideFD(chief, "ApproveFDInterest", refno, "Returned"));
            Assert.Contains("value=\"120.00\"", admin.Page("/AccountsApproval/VerifyFDInterestView?TransactionRefno=" + refno));
            // The returned interest opens with 120.00 both in the approval view and on the entry
            // form.
            Assert.Contains("value=\"120.00\"", admin.Page("/Accounts/ViewFdInterest?TransactionRefno=" + refno));
            // Changes the amount to 150 and appends the ref as BankTransactionRefNo.
            var corrected = interest.Select(f => f.Item1 == "IntAmount" ? (f.Item1, "150") : f).Append(("BankTransactionRefNo", refno)).ToArray();
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateFDInterest", corrected).GetProperty("status").GetString());
            Assert.Equal("Active", DecideFD(chief, "ApproveFDInterest", refno, "Approved"));
            // The DCA's balance as of the next day is the approved 150, with the 12 deduction not
            // subtracted.
            Assert.Equal(150m, admin.Json("/Accounts/CheckBalanceofIntFdDca", ("Intdate", "2026-04-01"), ("IntDCACode", dca), ("IntCC", cc))[0].GetProperty("Balance").GetDecimal());
        }
        finally
        {
            Levels(1222);
        }
    }
}
