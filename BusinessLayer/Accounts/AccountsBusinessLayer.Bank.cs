/*
 * Keeps bank records (cheque books, their individual cheque numbers and bank withdrawals) moving
 * through approval. Each save runs in one Db.InTransaction lambda. The row is inserted, or updated
 * only when it is Returned. Then cheque numbers are regenerated or claimed, and BankSubmit starts
 * approval and writes the resulting status into approvalstatus. Decisions go through BankDecide.
 * The verification queries combine a column list with BankWaitingFor and BankTrail, which tie each
 * row to pendingapprovals and approvalhistory by the operation code and the record key as text.
 * Cheques are shared with other record kinds through chequenos.usedin, which holds a prefix plus
 * the record id.
 */
using System;
using System.Collections.Generic;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Bank side of accounts: banks, cheque books (master operation 1202) and bank withdrawals (1204). Each record
    /// keeps its approval status in approvalstatus and is keyed in the approval tables by its id.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Operation codes passed to Approvals and embedded in SQL; ChequeColumns and
        /// WithdrawalColumns repeat 1202 and 1204 as literals, so a change here must be made there
        /// too.
        /// </summary>
        private const int ChequeBookOperation = 1202;
        private const int WithdrawalOperation = 1204;

        /// <summary>Starts (or restarts) a record of a bank table at the first approval level and stores its status.</summary>
        private static string BankSubmit(int moid, string table, string key, object id, string createdBy, NpgsqlTransaction tx)
        {
            // The id goes in as text so it matches the ::text key comparisons in BankWaitingFor
            // and BankTrail; the status Approvals.Start returns is stored, but the caller always
            // receives "Submitted".
            string status = Approvals.Start(moid, id.ToString(), createdBy, tx);
            // Runs on the caller's tx, so the status write belongs to the same transaction as the
            // insert or update that came before it.
            Db.Execute("update " + table + " set approvalstatus = @status where " + key + " = @id", new { status, id }, tx);
            return "Submitted";
        }

        /// <summary>The role's decision on a record of a bank table; its new status, or null when it is not waiting for the role.</summary>
        private static string BankDecide(int moid, string table, string key, object id, string action, string remarks, int roleId, string createdBy)
        {
            // Opens its own transaction, so the decision and the status write share one tx.
            return Db.InTransaction(tx =>
            {
                string status = Approvals.Decide(moid, id.ToString(), roleId, action, remarks, createdBy, tx);
                // A null status means the record is not waiting for this role; the row is then
                // left as it is and null reaches the caller.
                if (status != null)
                    Db.Execute("update " + table + " set approvalstatus = @status where " + key + " = @id", new { status, id }, tx);
                return status;
            });
        }

        /// <summary>The condition on a record (alias t, key column) that it waits for the role (@roleid) or was returned.</summary>
        private static string BankWaitingFor(int moid, string key)
        {
            // Returned records match for every role, because that branch does not look at
            // pendingapprovals; any other record needs a pendingapprovals row for this operation,
            // record and @roleid. The query must alias its table t and supply a roleid parameter.
            // Example: moid 1204 with key "id" gives "p.moid = 1204 and p.recordid = t.id::text".
            return "(t.approvalstatus = 'Returned' or exists(select 1 from pendingapprovals p where p.moid = " + moid
                + " and p.recordid = t." + key + "::text and p.roleid = @roleid))";
        }

        private static string BankTrail(int moid)
        {
            // Returns an unclosed scalar subquery; every caller appends " and h.recordid = <key>)"
            // to finish it. It joins the history as "action: remarks" in historyid order,
            // separated by "; ", e.g. "Verified: ok; Returned: fix date", with missing remarks
            // left blank after the colon.
            return "(select string_agg(h.action || ': ' || coalesce(h.remarks, ''), '; ' order by h.historyid) from approvalhistory h where h.moid = " + moid;
        }

        public List<BankDetails> Getbanks()
        {
            return Db.Query<BankDetails>("select bankid, bankname from bankdetails where status = 'Active' order by bankname");
        }

        public List<BankDetails> Getbanksfordeposit()
        {
            return Getbanks();
        }

        /// <summary>The unused cheque numbers of the bank's approved cheque books.</summary>
        public List<BankchequeNos> GetChequeNos(string bankname)
        {
            // n.chequenoid is returned as chequeid, the id BankUseCheque later claims. Only
            // cheques of Active books whose usedin is null are listed.
            return Db.Query<BankchequeNos>(
                @"select n.chequenoid as chequeid, n.chequeno from chequenos n join chequebooks b on b.chequeid = n.chequeid
                  where b.bankname = @bankname and b.approvalstatus = 'Active' and n.usedin is null order by n.chequenoid", new { bankname });
        }

        /// <summary>A cheque book: the numbers from first to last become its cheques (kept at the first number's width).</summary>
        public string Savechequedetails(ChequeBook chequeDetails)
        {
            return Db.InTransaction(tx =>
            {
                // Insert, cheque numbering and submission share one tx; the new chequeid feeds
                // both later steps.
                int id = (int)Db.Scalar(
                    @"insert into chequebooks (bankname, chequeopeningdate, firstchequeno, lastchequeno, remarks, createdby)
                      values (@BankName, @ChequeOpeningDate, @FirstChequeno, @LastChequeno, @Remarks, @CreatedBy) returning chequeid",
                    new { chequeDetails.BankName, chequeDetails.ChequeOpeningDate, chequeDetails.FirstChequeno, chequeDetails.LastChequeno, chequeDetails.Remarks, chequeDetails.CreatedBy }, tx);
                BankNumberCheques(id, tx);
                return BankSubmit(ChequeBookOperation, "chequebooks", "chequeid", id, chequeDetails.CreatedBy, tx);
            });
        }

        /// <summary>
        /// Rebuilds a book's cheques from its stored first and last numbers. Deleting first lets a
        /// corrected book be renumbered without duplicates. Example: first "000101", last "000105"
        /// gives "000101" through "000105". Both numbers are cast to bigint, so they must be
        /// numeric text; when last is below first, generate_series yields no rows and the book gets
        /// no cheques.
        /// </summary>
        private static void BankNumberCheques(int id, NpgsqlTransaction tx)
        {
            Db.Execute("delete from chequenos where chequeid = @id", new { id }, tx);
            Db.Execute(
                @"insert into chequenos (chequeid, chequeno)
                  select b.chequeid, lpad(n::text, length(b.firstchequeno), '0') from chequebooks b,
                         generate_series(b.firstchequeno::bigint, b.lastchequeno::bigint) n where b.chequeid = @id", new { id }, tx);
        }

        /// <summary>
        /// Returns the opening date raw and as "DD-Mon-YYYY" text. The literal "1202 as moid" is
        /// also the anchor GetVerificationchequebyId replaces, so it must stay textually identical.
        /// </summary>
        private const string ChequeColumns =
            @"select t.chequeid, t.bankname, t.chequeopeningdate, to_char(t.chequeopeningdate, 'DD-Mon-YYYY') as chqopeningdate, t.firstchequeno,
                     t.lastchequeno, t.remarks, t.approvalstatus, t.createdby, to_char(t.createddate, 'DD-Mon-YYYY') as creationdate, " + "1202 as moid from chequebooks t ";

        public List<ChequeBook> GetVerificationchequeDetails(string roleid)
        {
            // int.Parse throws on a role id that is not an integer.
            return Db.Query<ChequeBook>(ChequeColumns + "where " + BankWaitingFor(ChequeBookOperation, "chequeid") + " order by t.chequeid",
                new { roleid = int.Parse(roleid) });
        }

        public List<ChequeBook> GetVerificationchequebyId(int chqid)
        {
            // Splices the approval trail in after moid by string replacement, closing BankTrail's
            // subquery on the chequeid key.
            return Db.Query<ChequeBook>(ChequeColumns.Replace("1202 as moid", "1202 as moid, " + BankTrail(ChequeBookOperation) + " and h.recordid = t.chequeid::text) as approvalremarks")
                + "where t.chequeid = @chqid", new { chqid });
        }

        public ChequeBook GetReturnVerificationchequebyId(int chqid)
        {
            return Db.Single<ChequeBook>(ChequeColumns + "where t.chequeid = @chqid", new { chqid });
        }

        public string Verifycheque(ChequeBook checkbookDetail)
        {
            // Apprstatus carries the decision action handed to BankDecide.
            return BankDecide(ChequeBookOperation, "chequebooks", "chequeid", checkbookDetail.chequeid, checkbookDetail.Apprstatus,
                checkbookDetail.ApprovalRemarks, checkbookDetail.RoleID, checkbookDetail.CreatedBy);
        }

        /// <summary>A returned cheque book corrected and submitted again.</summary>
        public string updatecheque(ChequeBook checkbookDetail)
        {
            return Db.InTransaction(tx =>
            {
                // The approvalstatus = 'Returned' filter makes only returned books editable; any
                // other state matches no row, and the method returns "Not returned" without
                // renumbering or resubmitting.
                int count = Db.Execute(
                    @"update chequebooks set bankname = @BankName, chequeopeningdate = @ChequeOpeningDate, firstchequeno = @FirstChequeno,
                             lastchequeno = @LastChequeno, remarks = @Remarks where chequeid = @chequeid and approvalstatus = 'Returned'",
                    new { checkbookDetail.BankName, checkbookDetail.ChequeOpeningDate, checkbookDetail.FirstChequeno, checkbookDetail.LastChequeno, checkbookDetail.Remarks, checkbookDetail.chequeid }, tx);
                if (count == 0)
                    return "Not returned";
                // Renumbering after the update picks up a changed first or last number by deleting
                // and reinserting this book's cheques.
                BankNumberCheques(checkbookDetail.chequeid, tx);
                return BankSubmit(ChequeBookOperation, "chequebooks", "chequeid", checkbookDetail.chequeid, checkbookDetail.CreatedBy, tx);
            });
        }

        /// <summary>A withdrawal from a bank; a cheque it is paid by is taken from the bank's unused cheques.</summary>
        public string Savebankwithdrawldetails(Withdrawal bankwithdrawlrgs)
        {
            return Db.InTransaction(tx =>
            {
                // From takes precedence over BankName, and Amount passes through BankAmount before
                // it is stored.
                int id = (int)Db.Scalar(
                    @"insert into bankwithdrawals (name, bankname, modeofpay, date, no, remarks, amount, createdby)
                      values (@Name, @bankname, @Mode_of_Pay, @Date, @No, @Remarks, @amount, @Createdby) returning id",
                    new { bankwithdrawlrgs.Name, bankname = bankwithdrawlrgs.From ?? bankwithdrawlrgs.BankName, bankwithdrawlrgs.Mode_of_Pay, bankwithdrawlrgs.Date,
                          bankwithdrawlrgs.No, bankwithdrawlrgs.Remarks, amount = BankAmount(bankwithdrawlrgs.Amount), bankwithdrawlrgs.Createdby }, tx);
                // Claims the cheque under usedin "WD-<id>"; when a valid cheque id is given, its
                // number replaces the No just inserted.
                BankUseCheque("bankwithdrawals", "WD-", id, bankwithdrawlrgs.Chequeid, tx);
                return BankSubmit(WithdrawalOperation, "bankwithdrawals", "id", id, bankwithdrawlrgs.Createdby, tx);
            });
        }

        /// <summary>Takes the chosen cheque (releasing one the record held before) and stores its number on the record.</summary>
        private static void BankUseCheque(string table, string prefix, int id, string chequeid, NpgsqlTransaction tx, string numberColumn = "no")
        {
            // e.g. prefix "WD-" and id 17 give "WD-17", which is also how Getprint labels the
            // withdrawal.
            string usedin = prefix + id;
            // Releasing before claiming lets a resubmitted record swap cheques, and the old one
            // becomes unused again.
            Db.Execute("update chequenos set usedin = null where usedin = @usedin", new { usedin }, tx);
            int cheque;
            // A null or non-numeric chequeid stops here: no cheque is held, and the number column
            // keeps whatever the caller stored.
            if (!int.TryParse(chequeid, out cheque))
                return;
            // The "usedin is null" condition keeps a cheque already held by another record from
            // being taken.
            Db.Execute("update chequenos set usedin = @usedin where chequenoid = @cheque and usedin is null", new { usedin, cheque }, tx);
            // The target table must have an id column. numberColumn names where the cheque's
            // number goes: "no" for withdrawals and "number" for general payments.
            Db.Execute("update " + table + " set chequeid = @cheque, " + numberColumn + " = (select chequeno from chequenos where chequenoid = @cheque) where id = @id",
                new { cheque, id }, tx);
        }

        private static string WithdrawalColumns(string extra)
        {
            // extra lands right after moid, so callers pass either nothing or a leading comma and
            // a column.
            return @"select t.id, t.name, t.bankname, t.modeofpay, t.no, to_char(t.date, 'DD-Mon-YYYY') as date, t.remarks, t.amount, t.approvalstatus,
                            t.createdby, 1204 as moid" + extra + " from bankwithdrawals t ";
        }

        public List<BankWithDrawnDetails> GetVerificationWithdrawnDetails(string roleid)
        {
            return Db.Query<BankWithDrawnDetails>(WithdrawalColumns("") + "where " + BankWaitingFor(WithdrawalOperation, "id") + " order by t.id",
                new { roleid = int.Parse(roleid) });
        }

        public List<BankWithDrawnDetails> GetVerificationwithdrawnbyId(int id)
        {
            return Db.Query<BankWithDrawnDetails>(WithdrawalColumns(", " + BankTrail(WithdrawalOperation) + " and h.recordid = t.id::text) as approvalremarks")
                + "where t.id = @id", new { id });
        }

        public Withdrawal GetReturnVerificationwithdrawnbyId(int id)
        {
            // bankname comes back both as the quoted "from" column and as bankname, which matches
            // the From ?? BankName choice on save; chequeid and amount come back as text.
            return Db.Single<Withdrawal>(
                @"select id, name, bankname as ""from"", bankname, modeofpay as mode_of_pay, date, no, chequeid::text as chequeid, remarks, amount::text as amount,
                         approvalstatus, createdby from bankwithdrawals where id = @id", new { id });
        }

        public string Verifywithdraw(BankWithDrawnDetails apprwithdrawVal)
        {
            return BankDecide(WithdrawalOperation, "bankwithdrawals", "id", apprwithdrawVal.Id, apprwithdrawVal.Approvalstatus,
                apprwithdrawVal.ApprovalRemarks, apprwithdrawVal.RoleId, apprwithdrawVal.Createdby);
        }

        /// <summary>A returned withdrawal corrected and submitted again.</summary>
        public string updatewithdraw(Withdrawal deposit)
        {
            return Db.InTransaction(tx =>
            {
                // Clearing chequeid here, together with the release in BankUseCheque, means a
                // resubmission without a cheque id drops the old cheque.
                int count = Db.Execute(
                    @"update bankwithdrawals set name = @Name, bankname = @bankname, modeofpay = @Mode_of_Pay, date = @Date, no = @No, chequeid = null,
                             remarks = @Remarks, amount = @amount where id = @Id and approvalstatus = 'Returned'",
                    new { deposit.Name, bankname = deposit.From ?? deposit.BankName, deposit.Mode_of_Pay, deposit.Date, deposit.No, deposit.Remarks,
                          amount = BankAmount(deposit.Amount), deposit.Id }, tx);
                if (count == 0)
                    return "Not returned";
                BankUseCheque("bankwithdrawals", "WD-", deposit.Id, deposit.Chequeid, tx);
                return BankSubmit(WithdrawalOperation, "bankwithdrawals", "id", deposit.Id, deposit.Createdby, tx);
            });
        }

        /// <summary>The voucher of a bank withdrawal (refno: its id).</summary>
        public PrintBankpayments Getprint(string refno)
        {
            // A refno that is not an integer leaves id at 0, and the query still runs with it; a
            // null result becomes an empty PrintBankpayments. tranno is rebuilt as "WD-" plus the
            // id.
            int id;
            int.TryParse(refno, out id);
            return Db.Single<PrintBankpayments>(
                @"select 'WD-' || id as tranno, to_char(date, 'DD-Mon-YYYY') as paymentdate, modeofpay, bankname, no, remarks, amount::text as amount,
                         createdby as submittedby, name as payto from bankwithdrawals where id = @id", new { id }) ?? new PrintBankpayments();
        }
    }
}
