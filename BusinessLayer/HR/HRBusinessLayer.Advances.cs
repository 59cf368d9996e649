/*
 * Runs the staff advance and employee transfer workflows directly against the database through Db,
 * with raw SQL and named parameters. An advance row in ltarequests is inserted for the employee
 * and reviewed by the reporting manager. It is then handed to Approvals.Start, and each role's
 * decision goes through Decide. An 'Active' answer turns it into a running loan with a balance. A
 * transfer row in employeetransfers is started with Approvals.Start when saved, and whenever an
 * answer comes back Active, MoveSql rewrites the employee's joiningcostcenter. Both flows find the
 * rows a role must act on by joining pendingapprovals on the operation number and the record id.
 */
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Staff advances (operation 406): the employee asks, the reporting manager reviews, the hierarchy approves with the
    /// cost centre and account heads of the advance rule; then a running loan until recovered or closed early.
    /// Employee transfers (operation 410): the approval moves the employee to the new cost centre.
    /// </summary>
    public partial class HRBusinessLayer
    {
        /// <summary>
        /// Operation numbers written as moid in pendingapprovals and passed to Approvals.Start and
        /// Decide; TransferSql repeats 410 as a literal.
        /// </summary>
        private const int AdvanceOperation = 406;
        private const int TransferOperation = 410;

        /// <summary>
        /// Shared select that Advances extends with a where, join or order tail. reportfinalstatus
        /// shows the furthest stage reached: loanstatus if set, else requeststatus, else the
        /// manager's status. For example, a request the manager refused shows the manager's status
        /// while the other two are null. Left joins keep a request whose cost centre or heads are
        /// unset; the inner join to employees drops requests with no employee row.
        /// </summary>
        private const string AdvanceSql =
            @"select l.*, l.transactionrefno, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as employename, l.employeeid, to_char(l.createddate, 'YYYY-MM-DD') as requesteddate,
                     @moid as moid, c.cc_name as ccname, d.dcaname, s.subdcaname, coalesce(l.loanstatus, l.requeststatus, l.reporttomgrstatus) as reportfinalstatus
              from ltarequests l join employeeregistrations e on e.emprefno = l.employeeid left join costcenters c on c.cc_code = l.cccode
                   left join dcas d on d.dcacode = l.ltadca left join subdcas s on s.subdcacode = l.ltasubdca ";

        private static List<LongTermAdvance> Advances(string where, object values)
        {
            // @moid is replaced as text in the shared select only, before the tail is appended. A
            // tail's own @moid, as in LTARequestDataForVerification, therefore still binds from
            // values.
            return Db.Query<LongTermAdvance>(AdvanceSql.Replace("@moid", AdvanceOperation.ToString()) + where, values);
        }

        /// <summary>The signed-in employee's request; it waits for the reporting manager.</summary>
        public string SaveEmployeeLTARequest(LongTermAdvance longTermAdvance)
        {
            var a = longTermAdvance;
            // Insert-select: employeeid is the emprefno of the registration whose username equals
            // Createdby, so a username with no registration writes no row.
            Db.Execute(
                @"insert into ltarequests (employeeid, advancetype, ltaamount, noofinstallments, empremarks, paymentrequestdate, createdby)
                  select emprefno, @AdvanceType, @LTAAmount, @NoOfInstallments, @EmpRemarks, @PaymentRequestDate, @Createdby from employeeregistrations where username = @Createdby",
                new { a.AdvanceType, a.LTAAmount, a.NoOfInstallments, a.EmpRemarks, a.PaymentRequestDate, a.Createdby });
            return Submited;
        }

        /// <summary>Requests of the staff who report to the signed-in manager, waiting for the manager.</summary>
        public List<LongTermAdvance> LTARequestDataForManager(string createdBy)
        {
            // The subquery turns the manager's username into an emprefno. Only staff whose
            // reportto equals it and whose manager review is still 'Pending' are listed, lowest
            // ltaid first.
            return Advances("where l.reporttomgrstatus = 'Pending' and e.reportto = (select emprefno from employeeregistrations where username = @createdBy) order by l.ltaid", new { createdBy });
        }

        /// <summary>The request with how it stands against the advance rule of the employee's category.</summary>
        public LongTermAdvance LTARequestData(string employeeID, string transactionRefNo, string advanceType)
        {
            // The transaction reference alone picks the request; an unknown reference returns null
            // before any rule is checked.
            var a = Advances("where l.transactionrefno = @transactionRefNo", new { transactionRefNo }).FirstOrDefault();
            if (a == null)
                return null;
            // Evaluates the category's advance rule in SQL. experiencerule requires a joining date
            // at least empserviceyears back: with 3, the employee must have joined on or before
            // today minus 3 years. amountlimitrule caps the amount only when the flag for this
            // type ('LTA' uses the LTA flag, anything else the SA flag) is 'Yes'. The cap is the
            // sum of the employee's Earning heads: heads of 20000 + 5000 and a request of 30000
            // give NotSatisfied. noticeperiodrule is a constant. No row back, such as no rule for
            // the category, gives RuleNotExist.
            a.EmpLTARuleData = Db.Single<EmpLTARuleStatus>(
                @"select 'RuleExist' as ruleexist,
                         case when e.joiningdate::date <= current_date - make_interval(years => r.empserviceyears) then 'Satisfied' else 'NotSatisfied' end as experiencerule,
                         case when (case when l.advancetype = 'LTA' then r.ltaamountlimitexceed else r.saamountlimitexceed end) = 'Yes'
                                   and l.ltaamount > coalesce((select sum(amount) from employeesalaryheads h where h.emprefno = e.emprefno and h.headtype = 'Earning'), 0)
                              then 'NotSatisfied' else 'Satisfied' end as amountlimitrule,
                         'Satisfied' as noticeperiodrule
                  from ltarequests l join employeeregistrations e on e.emprefno = l.employeeid join advancerules r on r.categoryid = e.categoryid
                  where l.transactionrefno = @transactionRefNo", new { transactionRefNo }) ?? new EmpLTARuleStatus { RuleExist = "RuleNotExist" };
            return a;
        }

        /// <summary>The manager's review (ReportToMgrStatus Approved/Rejected); an approved request goes to the hierarchy.</summary>
        public string SaveReportToMgrLTARequest(LongTermAdvance longTermAdvance)
        {
            var a = longTermAdvance;
            // Both updates and Approvals.Start are given the same tx, so the manager's status and
            // the start of approval are written together.
            return Db.InTransaction(tx =>
            {
                Db.Execute("update ltarequests set reporttomgrstatus = @ReportToMgrStatus, reportingmgrremarks = @ReportingMgrRemarks where transactionrefno = @TransactionRefNo",
                    new { a.ReportToMgrStatus, a.ReportingMgrRemarks, a.TransactionRefNo }, tx);
                // Only an approved review starts approval, and requeststatus takes whatever
                // Approvals.Start returns. Any other review status leaves requeststatus untouched.
                if (a.ReportToMgrStatus == Approvals.Approved)
                    Db.Execute("update ltarequests set requeststatus = @status where transactionrefno = @TransactionRefNo",
                        new { status = Approvals.Start(AdvanceOperation, a.TransactionRefNo, a.Createdby, tx), a.TransactionRefNo }, tx);
                return Submited;
            });
        }

        public List<LongTermAdvance> LTARequestDataForVerification(string createdBy, int roleID)
        {
            // Only requests that have a pendingapprovals row for operation 406 and this role
            // survive the join.
            return Advances("join pendingapprovals p on p.moid = @moid and p.recordid = l.transactionrefno where p.roleid = @roleID order by l.ltaid",
                new { moid = AdvanceOperation, roleID });
        }

        /// <summary>The cost centre and account heads the advance is booked to, from the rule of the employee's category.</summary>
        public AdvanceRuleForLTA GETLTARule(string employeeID, string transactionRefNo, string status, string advanceType)
        {
            // The lateral subquery picks the SA heads when advanceType is 'SA' and the LTA heads
            // for any other value. The cost centre is always the employee's joiningcostcenter. An
            // employee whose category has no rule (inner join) gets RuleNotExist.
            return Db.Single<AdvanceRuleForLTA>(
                @"select 'RuleExist' as rulestatus, e.joiningcostcenter as cccode, c.cc_name as ccname, x.dca as ltadca, x.subdca as ltasubdca, d.dcaname as ltadcaname, s.subdcaname as ltasubdcaname
                  from employeeregistrations e join advancerules r on r.categoryid = e.categoryid left join costcenters c on c.cc_code = e.joiningcostcenter
                       cross join lateral (select case when @advanceType = 'SA' then r.sadca else r.ltadca end as dca, case when @advanceType = 'SA' then r.sasubdca else r.ltasubdca end as subdca) x
                       left join dcas d on d.dcacode = x.dca left join subdcas s on s.subdcacode = x.subdca
                  where e.emprefno = @employeeID", new { employeeID, advanceType }) ?? new AdvanceRuleForLTA { RuleStatus = "RuleNotExist" };
        }

        /// <summary>The cost centres an advance may be booked to: the employee's first, then the others.</summary>
        public List<CostCenter> GetLTACostCenters(string employeeID)
        {
            // Ordering by the boolean cc_code <> joining centre sorts false first, so the
            // employee's own centre leads and the rest follow by code. An unknown employee
            // coalesces to '', which makes every row true and leaves plain code order.
            return Db.Query<CostCenter>(
                @"select c.cc_id, c.cc_code, c.cc_name from costcenters c where c.status = 'Active'
                  order by c.cc_code <> coalesce((select joiningcostcenter from employeeregistrations where emprefno = @employeeID), ''), c.cc_code", new { employeeID });
        }

        /// <summary>The role's decision with the cost centre, account heads and disbursement date; the last approval starts the loan.</summary>
        public string ApproveLTARequest(LongTermAdvance longTermAdvance)
        {
            var a = longTermAdvance;
            // Decide is given the table, key column, operation, reference, role, action, note,
            // user and the status column to write; a null answer skips the update below.
            string status = Decide("ltarequests", "transactionrefno", AdvanceOperation, a.TransactionRefNo, a.RoleID, a.Action, a.ApprovalNote, a.Createdby, "requeststatus");
            if (status != null)
                Db.Execute(
                    @"update ltarequests set cccode = coalesce(@CCCode, cccode), ltadca = coalesce(@LTADCA, ltadca), ltasubdca = coalesce(@LTASubDCA, ltasubdca),
                             disbursementdate = coalesce(@DisbursementDate, disbursementdate), loanstatus = case when @status = 'Active' then 'Running' end,
                             ltabalance = case when @status = 'Active' then ltaamount else 0 end, noofbalanceinstallments = case when @status = 'Active' then noofinstallments else 0 end
                      where transactionrefno = @TransactionRefNo", new { status, a.CCCode, a.LTADCA, a.LTASubDCA, a.DisbursementDate, a.TransactionRefNo });
            return status;
        }

        public List<LongTermAdvance> LTARequestRorReport()
        {
            // Every request, lowest ltaid first, with no parameters bound.
            return Advances("order by l.ltaid", null);
        }

        /// <summary>The advance with its disbursement (credit) and the recoveries from pay (debit).</summary>
        public LongTermAdvance LTADetailsbyTransNo(string transactionRefNo)
        {
            var a = Advances("where l.transactionrefno = @transactionRefNo", new { transactionRefNo }).FirstOrDefault();
            // The credit row appears only once loanstatus is set, which happens at the final
            // approval. Recoveries follow as debits in the dabit column, all sorted by date (order
            // by 1): a 60000 credit, then 5000 debits.
            if (a != null)
                a.EmployeeLTAMonthlylst = Db.Query<EmployeeLTAMonthlyData>(
                    @"select disbursementdate as salarypaydate, ltaamount as credit, 0 as dabit from ltarequests where transactionrefno = @transactionRefNo and loanstatus is not null
                      union all select salarypaydate, 0, amount from ltarecoveries where transactionrefno = @transactionRefNo order by 1", new { transactionRefNo });
            return a;
        }

        /// <summary>Closes a running advance early.</summary>
        public string SaveLTAPreClose(LongTermAdvance obj)
        {
            // The loanstatus = 'Running' filter makes this touch nothing for unknown, pending or
            // already closed advances. The affected-row count separates those cases from a real
            // close.
            int closed = Db.Execute(
                @"update ltarequests set loanstatus = 'Closed', closingdate = @ClosingDate, closingremarks = @ClosingRemarks, ltabalance = 0, noofbalanceinstallments = 0
                  where transactionrefno = @TransactionRefNo and loanstatus = 'Running'", new { obj.ClosingDate, obj.ClosingRemarks, obj.TransactionRefNo });
            return closed == 0 ? "NotRunning" : Submited;
        }

        // ---- Transfers
        public List<EmployeeRegistration> GetEmployeeExtender(string prefix)
        {
            // Case-insensitive prefix match on reference or first name over active staff; an empty
            // prefix matches every active employee.
            return Db.Query<EmployeeRegistration>(
                "select * from employeeregistrationview where status = 'Active' and (emprefno ilike @prefix || '%' or firstname ilike @prefix || '%') order by emprefno", new { prefix });
        }

        public List<EmployeeTransfer> GetEmployeeCCCode(string empid)
        {
            // fromcc is the employee's current joiningcostcenter.
            return Db.Query<EmployeeTransfer>("select emprefno as employeeid, emprefno, firstname, joiningcostcenter as fromcc from employeeregistrations where emprefno = @empid", new { empid });
        }

        public List<ToCCCode> GetAllEmpCC(string cc)
        {
            // Active centres other than the given one; a null cc is coalesced to '', so nothing is
            // excluded.
            return Db.Query<ToCCCode>("select cc_code, cc_name from costcenters where status = 'Active' and cc_code <> coalesce(@cc, '') order by cc_code", new { cc });
        }

        /// <summary>The transfer waits for approval; "Exist" while another of the employee's waits.</summary>
        public string SaveEmployeeTransferDetails(EmployeeTransfer employeeTransfer)
        {
            var t = employeeTransfer;
            // The pending check, the insert, the approval start and a possible move all run with
            // the same tx.
            return Db.InTransaction(tx =>
            {
                // A transfer of this employee still at status '0' blocks a new one.
                if ((bool)Db.Scalar("select exists(select 1 from employeetransfers where employeeid = @EmployeeId and status = '0')", new { t.EmployeeId }, tx))
                    return "Exist";
                // fromcc is copied from the employee's current centre at save time; the row starts
                // at '0', and returning lid gives its key.
                int lid = (int)Db.Scalar(
                    @"insert into employeetransfers (employeeid, fromcc, tocc, relievingdate, joiningdate, remarks, status, createdby)
                      values (@EmployeeId, (select joiningcostcenter from employeeregistrations where emprefno = @EmployeeId), @ToCC, @RelievingDate, @JoiningDate, @Remarks, '0', @Createdby) returning lid",
                    new { t.EmployeeId, t.ToCC, t.RelievingDate, t.JoiningDate, t.Remarks, t.Createdby }, tx);
                // lid goes in as text, the form that pendingapprovals.recordid and MoveSql compare
                // against.
                string status = Approvals.Start(TransferOperation, lid.ToString(), t.Createdby, tx);
                Db.Execute("update employeetransfers set status = @status where lid = @lid", new { status, lid }, tx);
                // When Approvals.Start already answers Active, the employee moves at once inside
                // the same transaction.
                if (status == Approvals.Active)
                    Db.Execute(MoveSql, new { lid = lid.ToString() }, tx);
                return Submited;
            });
        }

        /// <summary>Moves the employee of an approved transfer (lid) to its cost centre.</summary>
        private const string MoveSql = "update employeeregistrations e set joiningcostcenter = t.tocc from employeetransfers t where t.lid::text = @lid and e.emprefno = t.employeeid";

        /// <summary>
        /// lid is cast to text to match the string ids callers pass. moid is the literal '410',
        /// equal to TransferOperation, and approvalnote surfaces as returnnotes.
        /// </summary>
        private const string TransferSql =
            @"select t.lid::text as lid, t.employeeid, t.employeeid as emprefno, e.firstname, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as employeename, t.fromcc, t.tocc,
                     t.relievingdate, t.joiningdate, t.remarks, t.status, t.approvalnote as returnnotes, t.createdby, '410' as moid
              from employeetransfers t join employeeregistrations e on e.emprefno = t.employeeid ";

        public List<EmployeeTransfer> VerifyEmployeeTransferGrid(string roleid)
        {
            // roleid arrives as a string, so the stored role id is cast to text for the
            // comparison.
            return Db.Query<EmployeeTransfer>(TransferSql + "join pendingapprovals p on p.moid = @moid and p.recordid = t.lid::text where p.roleid::text = @roleid order by t.lid",
                new { moid = TransferOperation, roleid });
        }

        public List<EmployeeTransfer> VerifyEmployeeTransferView(string lvid)
        {
            return Db.Query<EmployeeTransfer>(TransferSql + "where t.lid::text = @lvid", new { lvid });
        }

        /// <summary>The role's decision (Status) with its note; the last approval moves the employee to the new cost centre.</summary>
        public string ApproveEmployeeTransfer(EmployeeTransfer mapResult)
        {
            // RoleID goes through Convert.ToInt32, which throws on non-numeric text. Unlike
            // ApproveLTARequest, no status column name is passed.
            string status = Decide("employeetransfers", "lid", TransferOperation, mapResult.lid, System.Convert.ToInt32(mapResult.RoleID), mapResult.Status, mapResult.ReturnNotes, mapResult.Createdby);
            // Only an Active answer runs MoveSql; any other answer leaves the employee's cost
            // centre as it is.
            if (status == Approvals.Active)
                Db.Execute(MoveSql, new { mapResult.lid });
            return status;
        }

        /// <summary>Staff with transfers, by reference number or first name.</summary>
        public List<EmployeeRegistration> GetEmployeeExtenderReport(string prefix)
        {
            // Only staff with at least one transfer, whatever its status, and a reference or first
            // name starting with the prefix.
            return Db.Query<EmployeeRegistration>(
                @"select * from employeeregistrationview v where exists(select 1 from employeetransfers t where t.employeeid = v.emprefno)
                  and (emprefno ilike @prefix || '%' or firstname ilike @prefix || '%') order by emprefno", new { prefix });
        }

        /// <summary>The transfers of the employee (Lvid: the employee's reference number).</summary>
        public List<EmployeeTransfer> VerifyEmployeeTransferReportView(string lvid)
        {
            // lvid is matched against employeeid, not lid, so every transfer of that employee is
            // listed in lid order.
            return Db.Query<EmployeeTransfer>(TransferSql + "where t.employeeid = @lvid order by t.lid", new { lvid });
        }
    }
}
