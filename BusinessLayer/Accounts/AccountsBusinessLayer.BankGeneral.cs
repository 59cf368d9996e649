/*
 * Records general payments made from a bank against a cost centre, a DCA and an optional sub-DCA,
 * and takes them through approval. SaveGeneralPayment either hands a correction to
 * UpdateGeneralPayment or creates the row in one transaction: it fills the row through
 * GeneralPaymentSet, claims any chosen cheque with BankUseCheque and calls BankSubmit. The refno
 * "GP-<id>" is both the approval key and the cheque's usedin mark. Reads use
 * GeneralPaymentColumns, which joins the code names and, for a single payment, the approval trail.
 */
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>General payments by bank (master operation 1212, keyed by refno "GP-id") on a CC/DCA/sub-DCA.</summary>
    public partial class AccountsBusinessLayer
    {
        private const int GeneralPaymentOperation = 1212;

        public List<BankDetails> GetBankDetails()
        {
            return Getbanks();
        }

        public List<DCA> GetDCAByCC(string ccCode)
        {
            return GetDCAFormisc(ccCode, null);
        }

        private static object GeneralPaymentValues(GeneralPayment g)
        {
            int bankid;
            // A BankId that is not an integer becomes 0, and the bank-name subquery in
            // GeneralPaymentSet then looks up bankid 0.
            int.TryParse(g.BankId, out bankid);
            return new
            {
                g.CCCode, g.DCACode, SubDcaCode = Chosen(g.SubDcaCode), g.Name, bankid, g.ModeofPay, g.Number, transactiondate = BankDate(g.TransactionDate),
                amount = BankAmount(g.TransactionAmount), g.Remarks, g.BankTransactionRefNo
            };
        }

        /// <summary>
        /// chequeid is always cleared here, and BankUseCheque sets it again afterwards when a
        /// cheque is chosen. The bank name is copied from bankdetails at save time.
        /// </summary>
        private const string GeneralPaymentSet =
            @"cccode = @CCCode, dcacode = @DCACode, subdcacode = @SubDcaCode, name = @Name, bankid = @bankid,
              bank = (select bankname from bankdetails where bankid = @bankid), modeofpay = @ModeofPay, number = @Number, chequeid = null,
              transactiondate = @transactiondate, transactionamount = @amount, remarks = @Remarks";

        /// <summary>A new general payment ("New"), or a returned one corrected ("Update"); a cheque it is paid by is taken from the bank's cheques.</summary>
        public string SaveGeneralPayment(GeneralPayment generalPayment)
        {
            if (generalPayment.Action == "Update")
                return UpdateGeneralPayment(generalPayment);
            return Db.InTransaction(tx =>
            {
                // Only createdby is inserted, to obtain the id. The refno is built as "GP-" + id
                // (e.g. 42 gives "GP-42"), and the update below finds the row by that refno, so
                // the stored refno must equal it.
                int id = (int)Db.Scalar("insert into generalpayments (createdby) values (@Createdby) returning id", new { generalPayment.Createdby }, tx);
                generalPayment.BankTransactionRefNo = "GP-" + id;
                Db.Execute("update generalpayments set " + GeneralPaymentSet + " where refno = @BankTransactionRefNo", GeneralPaymentValues(generalPayment), tx);
                // A chequeid of 0 means no cheque and is passed as null, so BankUseCheque only
                // releases. A chosen cheque's number goes into the number column.
                BankUseCheque("generalpayments", "GP-", id, generalPayment.chequeid == 0 ? null : generalPayment.chequeid.ToString(), tx, "number");
                return BankSubmit(GeneralPaymentOperation, "generalpayments", "refno", generalPayment.BankTransactionRefNo, generalPayment.Createdby, tx);
            });
        }

        private static string GeneralPaymentColumns(string extra)
        {
            // Returns chequeid as 0 when there is none, the same convention the save methods read.
            // cccodename and dcacodename read "code - name", with the name left blank when the
            // code has no match.
            return @"select t.id as banktransactionid, t.refno as banktransactionrefno, t.cccode, t.cccode || ' - ' || coalesce(c.cc_name, '') as cccodename, t.dcacode,
                            t.dcacode || ' - ' || coalesce(d.dcaname, '') as dcacodename, t.subdcacode, s.subdcaname as subdcaname, t.name, t.bankid::text as bankid, t.bank,
                            t.modeofpay, t.number, coalesce(t.chequeid, 0) as chequeid, to_char(t.transactiondate, 'YYYY-MM-DD') as transactiondate,
                            t.transactionamount::text as transactionamount, t.transactionamount as oldamount, t.remarks, t.approvalstatus as status, t.createdby,
                            1212 as moid" + extra + @"
                     from generalpayments t left join costcenters c on c.cc_code = t.cccode left join dcas d on d.dcacode = t.dcacode
                          left join subdcas s on s.subdcacode = t.subdcacode ";
        }

        public List<GeneralPayment> GetVerificationGeneralPayments(string roleId)
        {
            return Db.Query<GeneralPayment>(GeneralPaymentColumns("") + "where " + BankWaitingFor(GeneralPaymentOperation, "refno") + " order by t.id",
                new { roleid = int.Parse(roleId) });
        }

        public GeneralPayment GetGeneralPaymentsbyRefno(string transactionRefno)
        {
            return Db.Single<GeneralPayment>(
                GeneralPaymentColumns(", " + BankTrail(GeneralPaymentOperation) + " and h.recordid = t.refno) as approvalnote") + "where t.refno = @transactionRefno",
                new { transactionRefno }) ?? new GeneralPayment();
        }

        public string ApproveGeneralPayment(GeneralPayment generalPayment)
        {
            // Status carries the decision action and Roleid the deciding role.
            return BankDecide(GeneralPaymentOperation, "generalpayments", "refno", generalPayment.BankTransactionRefNo, generalPayment.Status,
                generalPayment.ApprovalNote, generalPayment.Roleid, generalPayment.Createdby);
        }

        /// <summary>A returned general payment corrected and submitted again.</summary>
        public string UpdateGeneralPayment(GeneralPayment generalPayment)
        {
            return Db.InTransaction(tx =>
            {
                // "returning id" gives null when no Returned row has this refno, which leads to
                // "Not returned". The id is needed for the cheque's usedin mark and for
                // BankUseCheque's where-id clause.
                object id = Db.Scalar("update generalpayments set " + GeneralPaymentSet + " where refno = @BankTransactionRefNo and approvalstatus = 'Returned' returning id",
                    GeneralPaymentValues(generalPayment), tx);
                if (id == null)
                    return "Not returned";
                BankUseCheque("generalpayments", "GP-", (int)id, generalPayment.chequeid == 0 ? null : generalPayment.chequeid.ToString(), tx, "number");
                return BankSubmit(GeneralPaymentOperation, "generalpayments", "refno", generalPayment.BankTransactionRefNo, generalPayment.Createdby, tx);
            });
        }
    }
}
