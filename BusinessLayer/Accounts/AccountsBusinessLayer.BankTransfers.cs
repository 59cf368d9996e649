/*
 * Two approval flows live here. A cost centre's cash deposit is inserted in a single statement and
 * submitted by its numeric id. GetCCAmountsNew works out how much cash is available to deposit and
 * how much is already pending. A bank-to-bank transfer is inserted with its date and amount parsed
 * by BankDate and BankAmount, its cheque is recorded, and it is submitted by refno. Each flow has
 * a verification list, a detail view with the approval trail, a BankDecide step, and an update
 * that applies only while the entry is Returned.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// A cost centre's cash deposited into a bank (master operation 1206, keyed by id) and bank-to-bank transfers
    /// (1208, keyed by refno "BT-id").
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Must stay equal to the 1206 literal in DepositColumns.
        /// </summary>
        private const int DepositOperation = 1206;
        /// <summary>
        /// Must stay equal to the 1208 literal in TransferColumns.
        /// </summary>
        private const int TransferOperation = 1208;

        public List<BankDepositCostCenter> GetBankDepositCostCenter()
        {
            return Db.Query<BankDepositCostCenter>("select cc_code, cc_name from costcenters where status = 'Active' order by cc_code");
        }

        public List<BankDepositCostCenterAmount> GetCCAmounts(string cc)
        {
            // A null bankTranId parses to id 0, so no deposit is counted back or left out of the
            // pending total unless one has id 0.
            return GetCCAmountsNew(cc, null);
        }

        /// <summary>
        /// The cost centre's cash in hand (the cash book's cccash, which deposits not returned or rejected have left), with the
        /// deposit being corrected (bankTranId) counted back in; PendingAmount: its deposits waiting for approval.
        /// </summary>
        public List<BankDepositCostCenterAmount> GetCCAmountsNew(string cc, string bankTranId)
        {
            int id;
            // A failed parse, including a null input, leaves id at 0.
            int.TryParse(bankTranId, out id);
            // cc_amount is the cccash balance plus the edited deposit's own amount unless it is
            // Returned or Rejected; the coalesce to '' makes a null status count. With balance
            // 40000 and deposit 5 of 10000 being edited, the result is 50000. pendingamount sums
            // this cost centre's deposits in status '0', excluding the edited one.
            return Db.Query<BankDepositCostCenterAmount>(
                @"select @cc as cc_code,
                         coalesce((select balance from cccash where cc_code = @cc), 0)
                       + coalesce((select transfer_amount from bankdeposits where id = @id and coalesce(approvalstatus, '') not in ('Returned', 'Rejected')), 0) as cc_amount,
                         coalesce((select sum(transfer_amount) from bankdeposits where transfer_cost_center = @cc and approvalstatus = '0' and id <> @id), 0) as pendingamount",
                new { cc, id });
        }

        public string Saveccbanktransferdetails(Deposit newCCCashbankdeposit)
        {
            var d = newCCCashbankdeposit;
            return Db.InTransaction(tx =>
            {
                // The (int) unboxing requires the returned id to come back as a boxed int; any
                // other numeric type throws InvalidCastException.
                int id = (int)Db.Scalar(
                    @"insert into bankdeposits (transfer_cost_center, transfer_bank, transfer_date, transfer_amount, description, createdby)
                      values (@Transfer_Cost_Center, @Transfer_Bank, @Transfer_Date, @Transfer_Amount, @Description, @Createdby) returning id",
                    new { d.Transfer_Cost_Center, d.Transfer_Bank, d.Transfer_Date, d.Transfer_Amount, d.Description, d.Createdby }, tx);
                // Deposits are keyed by the integer id column, not a refno.
                return BankSubmit(DepositOperation, "bankdeposits", "id", id, d.Createdby, tx);
            });
        }

        private static string DepositColumns(string extra)
        {
            // id is selected so the verification screens can pass it back to
            // GetVerificationdepositbyId and Verifydeposit.
            return @"select t.id, t.transfer_cost_center as transfercostcenter, t.transfer_amount::text as amount, t.transfer_bank as bank,
                            to_char(t.transfer_date, 'DD-Mon-YYYY') as date, t.description as remarks, t.approvalstatus, t.createdby, 1206 as moid" + extra
                 + " from bankdeposits t ";
        }

        public List<DepositDetails> GetVerificationBankDepositDetails(string roleid)
        {
            // int.Parse throws on a non-numeric roleid.
            return Db.Query<DepositDetails>(DepositColumns("") + "where " + BankWaitingFor(DepositOperation, "id") + " order by t.id", new { roleid = int.Parse(roleid) });
        }

        public List<DepositDetails> GetVerificationdepositbyId(int id)
        {
            // The id is cast to text because the trail's recordid is compared as text.
            return Db.Query<DepositDetails>(DepositColumns(", " + BankTrail(DepositOperation) + " and h.recordid = t.id::text) as approvalremarks") + "where t.id = @id", new { id });
        }

        public Deposit GetReturnVerificationdepositbyId(int id)
        {
            return Db.Single<Deposit>(
                @"select id, transfer_cost_center, transfer_bank, transfer_date, transfer_amount, description, approvalstatus, createdby
                  from bankdeposits where id = @id", new { id });
        }

        public string Verifydeposit(DepositDetails apprdepositVal)
        {
            // The deposit's integer Id is the record key handed to BankDecide.
            return BankDecide(DepositOperation, "bankdeposits", "id", apprdepositVal.Id, apprdepositVal.Approvalstatus, apprdepositVal.ApprovalRemarks,
                apprdepositVal.RoleID, apprdepositVal.Createdby);
        }

        /// <summary>A returned deposit corrected and submitted again.</summary>
        public string updatedeposit(Deposit deposit)
        {
            return Db.InTransaction(tx =>
            {
                // A count of 0 means the id is missing or not in Returned status, so nothing is
                // submitted.
                int count = Db.Execute(
                    @"update bankdeposits set transfer_cost_center = @Transfer_Cost_Center, transfer_bank = @Transfer_Bank, transfer_date = @Transfer_Date,
                             transfer_amount = @Transfer_Amount, description = @Description where id = @Id and approvalstatus = 'Returned'",
                    new { deposit.Transfer_Cost_Center, deposit.Transfer_Bank, deposit.Transfer_Date, deposit.Transfer_Amount, deposit.Description, deposit.Id }, tx);
                return count == 0 ? "Not returned" : BankSubmit(DepositOperation, "bankdeposits", "id", deposit.Id, deposit.Createdby, tx);
            });
        }

        public string Savebankdepositdetails(BankTransfer newcbanktransfer)
        {
            var t = newcbanktransfer;
            return Db.InTransaction(tx =>
            {
                // The date and amount are parsed rather than bound as given: an unparseable date
                // is stored as null and an unparseable amount as 0.
                int id = (int)Db.Scalar(
                    @"insert into banktransfers (name, frombank, tobank, modeofpay, date, no, remarks, amount, createdby)
                      values (@Name, @From, @To, @Mode_of_Pay, @date, @No, @Remarks, @amount, @Createdby) returning id",
                    new { t.Name, t.From, t.To, t.Mode_of_Pay, date = BankDate(t.Date), t.No, t.Remarks, amount = BankAmount(t.Amount), t.Createdby }, tx);
                BankUseCheque("banktransfers", "BT-", id, t.Chequeid, tx);
                // The refno is built as "BT-" + id, e.g. id 42 gives BT-42, and it must equal the
                // refno the table holds for this row for the submission to match it.
                return BankSubmit(TransferOperation, "banktransfers", "refno", "BT-" + id, t.Createdby, tx);
            });
        }

        private static string TransferColumns(string extra)
        {
            // extra is placed just before "from", so a non-empty value must begin with a comma.
            return @"select t.refno, t.name, t.frombank, t.tobank, t.modeofpay, t.no, to_char(t.date, 'DD-Mon-YYYY') as date, t.remarks, t.amount::text as amount,
                            t.approvalstatus, t.createdby, 1208 as moid" + extra + " from banktransfers t ";
        }

        public List<BankTransferDetails> GetVerificationBankTransferDetails(string roleid)
        {
            // int.Parse throws on a non-numeric roleid.
            return Db.Query<BankTransferDetails>(TransferColumns("") + "where " + BankWaitingFor(TransferOperation, "refno") + " order by t.id", new { roleid = int.Parse(roleid) });
        }

        public List<BankTransferDetails> GetVerificationtransferbyId(string tranRefno)
        {
            // BankTrail's subquery, closed by the refno match, adds the approval history as
            // approvalremarks.
            return Db.Query<BankTransferDetails>(TransferColumns(", " + BankTrail(TransferOperation) + " and h.recordid = t.refno) as approvalremarks") + "where t.refno = @tranRefno",
                new { tranRefno });
        }

        public BankTransfer GetReturnVerificationbanktransferbyId(string tranRefno)
        {
            // from and to are quoted because they are SQL keywords; the aliases map back to
            // BankTransfer properties, and the date comes out as YYYY-MM-DD text, which BankDate
            // parses back on update.
            return Db.Single<BankTransfer>(
                @"select refno, name, frombank as ""from"", tobank as ""to"", modeofpay as mode_of_pay, to_char(date, 'YYYY-MM-DD') as date, no, chequeid::text as chequeid,
                         remarks, amount::text as amount, approvalstatus, createdby from banktransfers where refno = @tranRefno", new { tranRefno });
        }

        public string VerifyTransfer(BankTransferDetails apprwithdrawVal)
        {
            // The transfer's Refno is the record key handed to BankDecide.
            return BankDecide(TransferOperation, "banktransfers", "refno", apprwithdrawVal.Refno, apprwithdrawVal.Approvalstatus, apprwithdrawVal.ApprovalRemarks,
                apprwithdrawVal.RoleID, apprwithdrawVal.Createdby);
        }

        /// <summary>A returned transfer corrected and submitted again.</summary>
        public string updatetransfer(BankTransfer deposit)
        {
            var t = deposit;
            return Db.InTransaction(tx =>
            {
                // returning id gives the row id to the cheque step; chequeid is cleared before
                // BankUseCheque runs, and the null check below treats no returned id as no
                // Returned row with this refno.
                object id = Db.Scalar(
                    @"update banktransfers set name = @Name, frombank = @From, tobank = @To, modeofpay = @Mode_of_Pay, date = @date, no = @No, chequeid = null,
                             remarks = @Remarks, amount = @amount where refno = @Refno and approvalstatus = 'Returned' returning id",
                    new { t.Name, t.From, t.To, t.Mode_of_Pay, date = BankDate(t.Date), t.No, t.Remarks, amount = BankAmount(t.Amount), t.Refno }, tx);
                if (id == null)
                    return "Not returned";
                // The id comes from the update's returning clause, and the (int) cast needs it
                // boxed as an int.
                BankUseCheque("banktransfers", "BT-", (int)id, t.Chequeid, tx);
                return BankSubmit(TransferOperation, "banktransfers", "refno", t.Refno, t.Createdby, tx);
            });
        }

        /// <summary>
        /// Parsing uses the invariant culture, so a YYYY-MM-DD string reads the same on any
        /// machine; a null or unparseable string gives null rather than throwing.
        /// </summary>
        private static DateTime? BankDate(string date)
        {
            DateTime value;
            return DateTime.TryParse(date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value) ? value : (DateTime?)null;
        }

        private static DateTime? BankDate(DateTime value)
        {
            // default(DateTime), which equals DateTime.MinValue, becomes null so an unset date is
            // not stored as year 1.
            return value == default(DateTime) ? (DateTime?)null : value;
        }

        private static decimal BankAmount(string value)
        {
            decimal amount;
            // NumberStyles.Number with the invariant culture accepts signs, a decimal point and
            // thousands commas, so "1,250.50" gives 1250.50, while null or "abc" gives 0.
            return decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out amount) ? amount : 0;
        }
    }
}
