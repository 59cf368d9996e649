/*
 * Maintains the firm's bank account master and feeds new and returned accounts into approval. New
 * accounts are inserted with the Approvals.Pending status and handed to Submit. Edits from either
 * screen go through UpdateBank, which resubmits only an account whose stored status was
 * Approvals.Returned and otherwise just saves the changes. Reads share BankColumns, which adds the
 * current workflow level and the nature, group and sub-group names. The verification list narrows
 * it to accounts with a pendingapprovals row for the role.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// The firm's bank accounts (bankdetails); a new one waits for approval (master operation 240, keyed by bankid),
    /// and so does a returned one once corrected.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Repeated as the literal 240 in BankColumns and GetVerificationBankAccounts.
        /// </summary>
        private const int BankAccountCreation = 240;

        /// <summary>
        /// The left joins keep accounts with no approvals row (workflowlevelid is then 0) or
        /// unmatched group ids; group ids are compared as text. Dates are also returned as
        /// "YYYY-MM-DD" text for the return screen, and status appears twice, as status and
        /// bankstatus.
        /// </summary>
        private const string BankColumns =
            @"select b.bankid, b.bankname, b.accountholdername, b.accountno, b.accopeningdate, b.accounttype, b.openingbalance, b.minimumbalance,
                     b.balanceason, to_char(b.accopeningdate, 'YYYY-MM-DD') as returnaccopeningdate, to_char(b.balanceason, 'YYYY-MM-DD') as returnbalanceason,
                     b.banklocation, b.naturegroupid, b.groupid, b.subgroupid, n.naturegroupname, mg.groupname, sg.name as subgroupname,
                     b.status, b.status as bankstatus, b.createdby,
                     coalesce(a.workflowlevelid, 0) as workflowlevelid, 240 as moid
              from bankdetails b left join approvals a on a.moid = 240 and a.recordid = b.bankid::text
                   left join naturofgroups n on n.naturegroupid::text = b.naturegroupid left join mastergroups mg on mg.id::text = b.groupid
                   left join subgroups sg on sg.id::text = b.subgroupid";

        public List<AddBankDetails> GetAllBankDetails()
        {
            return Db.Query<AddBankDetails>(BankColumns + " order by b.bankname, b.accountno");
        }

        /// <summary>Saves a new bank account; it waits for approval (240).</summary>
        public string SaveNewBankDetails(AddBankDetails newBankDETAILS)
        {
            return Db.InTransaction(tx =>
            {
                // One BankValues object supplies all the parameters, and its Pending value becomes
                // the new account's status.
                int id = (int)Db.Scalar(
                    @"insert into bankdetails (bankname, accountholdername, accountno, accopeningdate, accounttype, openingbalance, minimumbalance,
                                               balanceason, banklocation, naturegroupid, groupid, subgroupid, status, createdby)
                      values (@BankName, @AccountHolderName, @Accountno, @accopeningdate, @AccountType, @OpeningBalance, @MinimumBalance,
                              @balanceason, @Banklocation, @NatureGroupId, @GroupId, @SubGroupId, @Pending, @Createdby) returning bankid",
                    BankValues(newBankDETAILS, null, null), tx);
                // Submit receives the new bankid as text, the form the approvals and
                // pendingapprovals joins compare against.
                return Submit(BankAccountCreation, "bankdetails", "bankid", id.ToString(), newBankDETAILS.Createdby, tx);
            });
        }

        /// <summary>Edits a bank account; a returned one waits for approval again.</summary>
        public string UpdateBankDetails(AddBankDetails newBankDETAILS)
        {
            // Null screen dates leave BankValues to work from the entity's own AccOpeningDate and
            // BalanceAsOn.
            return UpdateBank(newBankDETAILS, null, null);
        }

        /// <summary>The bank accounts waiting for the role's approval.</summary>
        public List<AddBankDetails> GetVerificationBankAccounts(string roleId)
        {
            // Only accounts with a pendingapprovals row for the role are listed; Returned accounts
            // are not added as they are for bank records. Convert.ToInt32 gives 0 for a null
            // roleId and throws on non-numeric text.
            return Db.Query<AddBankDetails>(
                BankColumns + " join pendingapprovals p on p.moid = 240 and p.recordid = b.bankid::text where p.roleid = @roleId order by b.bankid",
                new { roleId = Convert.ToInt32(roleId) });
        }

        public AddBankDetails GetVerificationBankbyid(int id)
        {
            return Db.Single<AddBankDetails>(BankColumns + " where b.bankid = @id", new { id });
        }

        /// <summary>The approver's decision (Action) on a bank account: "Verified"/"Approved", "Returned", "Rejected"; null when not waiting for the role.</summary>
        public string ApproveBankAccounts(AddBankDetails bank)
        {
            // The bankid is passed as text to match the approval key written by Submit.
            return Decide(BankAccountCreation, "bankdetails", "bankid", bank.Bankid.ToString(), bank.RoleId, bank.Action, bank.ApprovalNote, bank.Createdby);
        }

        /// <summary>A returned bank account corrected on its approval screen (dates as ReturnAccOpeningDate/ReturnBalanceAsOn text): it waits for approval again.</summary>
        public string UpdateReturnedbankAcc(AddBankDetails bank)
        {
            return UpdateBank(bank, bank.ReturnAccOpeningDate, bank.ReturnBalanceAsOn);
        }

        private static string UpdateBank(AddBankDetails bank, string openingDate, string balanceAsOn)
        {
            return Db.InTransaction(tx =>
            {
                // Reads the status first, inside the same transaction; when no row comes back, or
                // the status is null, the method ends with "Not found".
                string current = (string)Db.Scalar("select status from bankdetails where bankid = @Bankid", new { bank.Bankid }, tx);
                if (current == null)
                {
                    return "Not found";
                }
                // coalesce keeps the stored dates and group ids when their parameters are null;
                // every other listed column is always overwritten, and the editor's Createdby goes
                // to modifiedby.
                Db.Execute(
                    @"update bankdetails set bankname = @BankName, accountholdername = @AccountHolderName, accountno = @Accountno,
                             accopeningdate = coalesce(@accopeningdate, accopeningdate), accounttype = @AccountType, openingbalance = @OpeningBalance,
                             minimumbalance = @MinimumBalance, balanceason = coalesce(@balanceason, balanceason), banklocation = @Banklocation,
                             naturegroupid = coalesce(@NatureGroupId, naturegroupid), groupid = coalesce(@GroupId, groupid),
                             subgroupid = coalesce(@SubGroupId, subgroupid), modifiedby = @Createdby, modifieddate = now()
                      where bankid = @Bankid",
                    BankValues(bank, openingDate, balanceAsOn), tx);
                // The status is from the read before the update, and the update does not touch
                // status. So a Returned account is resubmitted, and any other state returns
                // "Updated" without entering approval.
                return current == Approvals.Returned
                    ? Submit(BankAccountCreation, "bankdetails", "bankid", bank.Bankid.ToString(), bank.Createdby, tx)
                    : "Updated";
            });
        }

        /// <summary>
        /// Shared by insert and update: Bankid serves the update's where clause and Pending the
        /// insert's status. The screen text dates are handed to DateOrNull together with the entity
        /// dates.
        /// </summary>
        private static object BankValues(AddBankDetails bank, string openingDate, string balanceAsOn)
        {
            return new
            {
                bank.Bankid, bank.BankName, bank.AccountHolderName, bank.Accountno, accopeningdate = DateOrNull(bank.AccOpeningDate, openingDate),
                bank.AccountType, bank.OpeningBalance, bank.MinimumBalance, balanceason = DateOrNull(bank.BalanceAsOn, balanceAsOn), bank.Banklocation,
                bank.NatureGroupId, bank.GroupId, bank.SubGroupId, Pending = Approvals.Pending, bank.Createdby
            };
        }
    }
}
