using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Payroll (operation 408): a month's pay of the active staff with registered salary heads, worked out from the heads
    /// pro rata to the days paid (approved attendance P, L, H and the Sundays), less PF/ESI, professional tax and advance
    /// instalments by the rules; generated as a draft, edited per employee, submitted, approved and paid. Payslips and the
    /// bank payment file read the approved payroll of a month.
    /// </summary>
    public partial class HRBusinessLayer
    {
        private const int PayRollOperation = 408;
        private const string Generated = "Generated";
        private const string Submitted = "Submitted";

        private static decimal Round(decimal value) { return Math.Round(value, 2, MidpointRounding.AwayFromZero); }

        public PayRollGeneration GetPayRollgenerationRuleDate()
        {
            DateTime now = DateTime.Now;
            string year = now.Year + "-" + (now.Year + 1).ToString().Substring(2, 2);
            string day = (string)Db.Scalar("select value from otherconfigurations where key = 'PayRollGenerationDay' and year = @year", new { year });
            var rule = GetPFESIRuleData();
            var p = new PayRollGeneration
            {
                RuleDateStatus = day == null ? "NotExist" : "Exist", RuleMonthStatus = day == null ? "NotExist" : "Exist",
                PFStatus = rule.RuleId != 0 && rule.EmployeeContribution > 0 ? "Exist" : "NotExist",
                ESIStatus = rule.RuleId != 0 && rule.ESIPercentage > 0 ? "Exist" : "NotExist", MOID = PayRollOperation
            };
            if (day != null)
                p.PayRoleDate = new DateTime(now.Year, now.Month, Math.Min(int.Parse(day), DateTime.DaysInMonth(now.Year, now.Month))).ToString("yyyy-MM-dd");
            p.PayRoleExistStatus = (bool)Db.Scalar("select exists(select 1 from payrolls where payrollforthedate = @PayRoleDate and status not in ('Generated', 'Returned', 'Rejected'))", new { p.PayRoleDate })
                ? "Exist" : "NotExist";
            return p;
        }

        private class PayrollRow
        {
            public long TransactionRefNo { get; set; }
            public string Status { get; set; }
        }

        private class PayEmployee
        {
            public string EmpRefNo { get; set; }
            public string JoiningCostCenter { get; set; }
            public int CategoryId { get; set; }
            public int StateId { get; set; }
            public int P { get; set; }
            public int L { get; set; }
            public int H { get; set; }
        }

        private class Head
        {
            public string HeadName { get; set; }
            public string HeadType { get; set; }
            public decimal Amount { get; set; }
            public string Tag { get; set; }
        }

        /// <summary>The draft payroll of the date (made when there is none); "Submitted" when it has gone for approval.</summary>
        public GenaratedPayRollData GetGenaratedPayRollData(string type, string createdBy, string payRoleDate)
        {
            var existing = Db.Single<PayrollRow>(
                "select transactionrefno, status from payrolls where payrollforthedate = @payRoleDate and status <> 'Rejected' order by transactionrefno desc limit 1", new { payRoleDate });
            if (existing != null && existing.Status != Generated && existing.Status != Approvals.Returned)
                return Payroll(0, type, Submitted);
            long id = existing != null ? existing.TransactionRefNo : Db.InTransaction(tx => Generate(payRoleDate, createdBy, GetPFESIRuleData(), tx));
            return Payroll(id, type, id == 0 ? "NoEmployees" : Generated);
        }

        private static long Generate(string date, string createdBy, PFESIRules rule, NpgsqlTransaction tx)
        {
            DateTime day = DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            int days = DateTime.DaysInMonth(day.Year, day.Month);
            int sundays = Enumerable.Range(1, days).Count(d => new DateTime(day.Year, day.Month, d).DayOfWeek == DayOfWeek.Sunday);
            string month = date.Substring(0, 7);
            var staff = Db.Query<PayEmployee>(
                @"select e.emprefno, e.joiningcostcenter, e.categoryid, coalesce(c.stateid, 0) as stateid, x.p, x.l, x.h
                  from employeeregistrations e left join costcenters c on c.cc_code = e.joiningcostcenter
                       cross join lateral (select count(*) filter (where d.attendancetype = 'P') as p, count(*) filter (where d.attendancetype = 'L') as l,
                                                  count(*) filter (where d.attendancetype = 'H') as h
                                           from attendancedetails d join attendances a on a.attendanceid = d.attendanceid
                                           where d.empid = e.emprefno and a.status = 'Active' and left(a.attendancedate, 7) = @month) x
                  where e.status = 'Active' and exists(select 1 from employeesalaryheads s where s.emprefno = e.emprefno) order by e.emprefno", new { month }, tx);
            if (staff.Count == 0)
                return 0;
            long id = (long)Db.Scalar("insert into payrolls (payrollforthedate, status, createdby) values (@date, @Generated, @createdBy) returning transactionrefno",
                new { date, Generated, createdBy }, tx);
            foreach (var e in staff)
            {
                int paid = Math.Min(days, e.P + e.L + e.H + sundays);
                var heads = Db.Query<Head>("select headname, headtype, amount from employeesalaryheads where emprefno = @EmpRefNo", new { e.EmpRefNo }, tx);
                heads.ForEach(h => h.Amount = Round(h.Amount * paid / days));
                decimal basic = heads.Where(h => h.HeadName == "Basic").Sum(h => h.Amount);
                decimal gross = heads.Where(h => h.HeadType != "Deduction").Sum(h => h.Amount);
                if (rule.EmployeeContribution > 0 && !heads.Any(h => h.HeadName == "PF"))
                    heads.Add(new Head { HeadName = "PF", HeadType = "Deduction", Amount = Round(basic * rule.EmployeeContribution / 100) });
                if (rule.ESIPercentage > 0 && gross <= rule.ESISalaryLimit)
                    heads.Add(new Head { HeadName = "ESI", HeadType = "Deduction", Amount = Round(gross * rule.ESIPercentage / 100) });
                var tax = Db.Single<ProfessionalTaxRules>("select applicaletowhome, percentageinsalary from professionaltaxrules where categoryid = @CategoryId and stateid = @StateId",
                    new { e.CategoryId, e.StateId }, tx);
                decimal from;
                if (tax != null && decimal.TryParse(tax.ApplicaleToWhome, NumberStyles.Number, CultureInfo.InvariantCulture, out from) && gross >= from)
                    heads.Add(new Head { HeadName = "Professional Tax", HeadType = "Deduction", Amount = Round(gross * tax.PercentageInSalary / 100) });
                heads.AddRange(Db.Query<Head>(
                    @"select 'Advance ' || transactionrefno as headname, 'Deduction' as headtype, least(ltabalance, round(ltaamount / noofinstallments, 2)) as amount
                      from ltarequests where employeeid = @EmpRefNo and loanstatus = 'Running' and ltabalance > 0", new { e.EmpRefNo }, tx));
                foreach (var h in heads)
                    Db.Execute("insert into payrolldetails values (@id, @EmpRefNo, @HeadName, @HeadType, @Amount, 'Yes')", new { id, e.EmpRefNo, h.HeadName, h.HeadType, h.Amount }, tx);
                decimal deduction = heads.Where(h => h.HeadType == "Deduction").Sum(h => h.Amount);
                Db.Execute(
                    @"insert into payrollemployees values (@id, @EmpRefNo, @JoiningCostCenter, @CategoryId, @P, @L, @sundays, @paid, @gross, @deduction, @net, @gross, @deduction, @net)",
                    new { id, e.EmpRefNo, e.JoiningCostCenter, e.CategoryId, e.P, e.L, sundays, paid, gross, deduction, net = gross - deduction }, tx);
            }
            return id;
        }

        /// <summary>A payroll as the screens read it: its staff, their heads, and the rows of the main grid for the type.</summary>
        private static GenaratedPayRollData Payroll(long id, string type, string status)
        {
            var data = new GenaratedPayRollData
            {
                PayRollExistStatus = status, Type = type, MOID = PayRollOperation.ToString(), CurrentTransactionNo = id.ToString(),
                MonthlySalaryData = Db.Query<EmpMonthlyDATA>(
                    @"select row_number() over (order by p.employeeid) as rowno, p.employeeid, p.employeeid as emprefno, p.joiningcostcenter, c.cc_name as ccname,
                             p.categoryid::text as categoryid, k.categoryname as category, p.gross::text as gross, p.totaldeduction::text as totaldeduction, p.netamount::text as netamount,
                             p.originalgross::text as originalgross, p.originaltotaldeduction::text as originaltotaldeduction, p.originalnetamount::text as originalnetamount,
                             p.transactionrefno::text as transactionrefno, p.noofpresentdays, p.noofpldays, p.totalsalarydays::text as totalsalarydays, p.noofsundays::text as noofsundays,
                             r.payrollforthedate, e.firstname, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as empname
                      from payrollemployees p join payrolls r on r.transactionrefno = p.transactionrefno join employeeregistrations e on e.emprefno = p.employeeid
                           left join costcenters c on c.cc_code = p.joiningcostcenter left join empcategorys k on k.categoryid = p.categoryid
                      where p.transactionrefno = @id order by p.employeeid", new { id }),
                MonthlySalaryDetailsData = Db.Query<MonthlySalaryDetails>(
                    "select employeeid, salaryhead, headtype, headamount, transactionrefno::text as transactionrefno, iseditable from payrolldetails where transactionrefno = @id order by employeeid, headtype desc, salaryhead", new { id })
            };
            data.TotalNetAmount = data.MonthlySalaryData.Sum(m => decimal.Parse(m.NetAmount, CultureInfo.InvariantCulture));
            data.CurrentDate = data.MonthlySalaryData.Select(m => m.PayRollFortheDate).FirstOrDefault();
            data.MainGridData = data.MonthlySalaryData
                .GroupBy(m => type == "CostCenter" ? m.JoiningCostCenter : type == "EmployeeCategory" ? m.CategoryId : m.EmpRefno)
                .Select(g => (object)new Dictionary<string, object>
                {
                    { "TransactionRefNo", id }, { "PayRollFortheDate", g.First().PayRollFortheDate }, { "MOID", (long)PayRollOperation },
                    { "CC_Code", g.First().JoiningCostCenter }, { "CC_Name", g.First().CCName }, { "CategoryId", g.First().CategoryId }, { "CategoryName", g.First().Category },
                    { "EmpRefNo", g.Key }, { "FirstName", g.First().EmpName }, { "NetValue", g.Sum(m => decimal.Parse(m.NetAmount, CultureInfo.InvariantCulture)) }
                }).ToList();
            return data;
        }

        public List<StaffSalaryHeads> GetBonusHeadTypesForEmployee(string empRefno)
        {
            return new[] { "Earning", "Bonus", "Deduction" }.Select(t => new StaffSalaryHeads { HeadType = t }).ToList();
        }

        /// <summary>The heads of the type in the salary structure of the employee's category and state.</summary>
        public List<StaffSalaryHeads> GetBonusHeadsForEmployee(string employeeid, string type)
        {
            return Db.Query<StaffSalaryHeads>(
                @"select h.headname, h.headtype, h.type, h.amount::text as amount from staffsalaryheads h join staffsalaryrules r on r.salaryruleid = h.salaryruleid
                  join employeeregistrations e on e.categoryid = r.categoryid join costcenters c on c.cc_code = e.joiningcostcenter and c.stateid = r.stateid
                  where e.emprefno = @employeeid and h.headtype = @type order by h.headname", new { employeeid, type });
        }

        /// <summary>Sets the employee's heads in the payroll (the heads posted replace those of the same name) and works out the totals again.</summary>
        private static string SaveEmployeePay(string transactionRefNo, string payRollForDate, string empReno, List<NewlyAddelist> heads, params string[] status)
        {
            return Db.InTransaction(tx =>
            {
                object id = Db.Scalar(
                    "select transactionrefno from payrolls where (transactionrefno::text = @transactionRefNo or (@transactionRefNo is null and payrollforthedate = @payRollForDate)) and status = any(@status) order by 1 desc limit 1",
                    new { transactionRefNo, payRollForDate, status }, tx);
                if (id == null)
                    return "NotExist";
                foreach (var h in heads ?? new List<NewlyAddelist>())
                {
                    Db.Execute("delete from payrolldetails where transactionrefno = @id and employeeid = @empReno and salaryhead = @SalaryHead", new { id, empReno, h.SalaryHead }, tx);
                    Db.Execute("insert into payrolldetails values (@id, @empReno, @SalaryHead, @HeadType, @amount, coalesce(@IsEditable, 'Yes'))",
                        new { id, empReno, h.SalaryHead, h.HeadType, amount = decimal.Parse(h.HeadAmount, CultureInfo.InvariantCulture), h.IsEditable }, tx);
                }
                Db.Execute(
                    @"update payrollemployees p set gross = t.gross, totaldeduction = t.deduction, netamount = t.gross - t.deduction
                      from (select coalesce(sum(headamount) filter (where headtype <> 'Deduction'), 0) as gross, coalesce(sum(headamount) filter (where headtype = 'Deduction'), 0) as deduction
                            from payrolldetails where transactionrefno = @id and employeeid = @empReno) t
                      where p.transactionrefno = @id and p.employeeid = @empReno", new { id, empReno }, tx);
                return Submitted;
            });
        }

        public string SavePayRollForSingleEmp(SingleEmpPayRoll objsingleemppayroll)
        {
            var s = objsingleemppayroll;
            return SaveEmployeePay(string.IsNullOrEmpty(s.TransactionRefNo) ? null : s.TransactionRefNo, s.PayRollForDate, s.EmpReno, s.NewlyAddelistData, Generated, Approvals.Returned);
        }

        public string UpdatePayRollForSingleEmp(SingleEmpPayRoll objemppayRoll)
        {
            var s = objemppayRoll;
            return SaveEmployeePay(s.TransactionRefNo ?? s.NewlyAddelistData?.Select(n => n.TransactionRefNo).FirstOrDefault(), s.PayRollForDate, s.EmpReno, s.NewlyAddelistData, Approvals.Pending);
        }

        /// <summary>Submits the draft payroll to the approval hierarchy; "Exist" when it is not a draft.</summary>
        public string SavePayRoll(PayRollGeneration objpayroll)
        {
            var p = objpayroll;
            return Db.InTransaction(tx =>
            {
                if (!new[] { Generated, Approvals.Returned }.Contains((string)Db.Scalar("select status from payrolls where transactionrefno = @TransactionRefno", new { p.TransactionRefno }, tx)))
                    return "Exist";
                string status = Approvals.Start(PayRollOperation, p.TransactionRefno.ToString(), p.CreatedBy, tx);
                Db.Execute("update payrolls set status = @status, remarks = @Remarks where transactionrefno = @TransactionRefno", new { status, p.Remarks, p.TransactionRefno }, tx);
                if (status == Approvals.Active)
                    Recover(p.TransactionRefno, tx);
                return Submitted;
            });
        }

        /// <summary>The payroll waiting for the role.</summary>
        public GenaratedPayRollData GetVerificationPayRollData(string type, int id)
        {
            object transaction = Db.Scalar(
                "select r.transactionrefno from payrolls r join pendingapprovals p on p.moid = @moid and p.recordid = r.transactionrefno::text where p.roleid = @id order by 1 limit 1",
                new { moid = PayRollOperation, id });
            return transaction == null ? Payroll(0, type, "NotExist") : Payroll((long)transaction, type, "Exist");
        }

        public List<BankDetails> GetBankDetails()
        {
            return Db.Query<BankDetails>("select bankid, bankname from bankdetails where status = 'Active' order by bankname");
        }

        /// <summary>The role's decision with the payment (bank, mode, date, number); the last approval recovers the advance instalments.</summary>
        public string ApprovePayRoll(PayRollGeneration objemppayRoll)
        {
            var p = objemppayRoll;
            string status = Decide("payrolls", "transactionrefno", PayRollOperation, p.TransactionRefno.ToString(), p.Roleid, p.Action, p.Note ?? p.Remarks, p.CreatedBy);
            if (status != null)
                Db.InTransaction(tx =>
                {
                    Db.Execute(@"update payrolls set bankid = nullif(@BankId, 0), modeofpay = coalesce(@ModeofPay, modeofpay), transactiondate = coalesce(@TransactionDate, transactiondate),
                                 number = coalesce(@Number, number) where transactionrefno = @TransactionRefno", new { p.BankId, p.ModeofPay, p.TransactionDate, p.Number, p.TransactionRefno }, tx);
                    if (status == Approvals.Active)
                        Recover(p.TransactionRefno, tx);
                    return 0;
                });
            return status;
        }

        /// <summary>Books the advance instalments of an approved payroll against the advances; a repaid advance is closed.</summary>
        private static void Recover(long id, NpgsqlTransaction tx)
        {
            Db.Execute(
                @"insert into ltarecoveries select substr(d.salaryhead, 9), r.payrollforthedate, d.headamount
                  from payrolldetails d join payrolls r on r.transactionrefno = d.transactionrefno where d.transactionrefno = @id and d.salaryhead like 'Advance %'", new { id }, tx);
            Db.Execute(
                @"update ltarequests l set ltabalance = l.ltabalance - d.headamount, noofbalanceinstallments = greatest(l.noofbalanceinstallments - 1, 0),
                         loanstatus = case when l.ltabalance - d.headamount <= 0 then 'Closed' else l.loanstatus end
                  from payrolldetails d where d.transactionrefno = @id and d.salaryhead = 'Advance ' || l.transactionrefno", new { id }, tx);
        }

        private static string Month(string month, string year)
        {
            int number = Array.FindIndex(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames, m => string.Equals(m, month, StringComparison.OrdinalIgnoreCase)) + 1;
            return year + "-" + (number == 0 ? month : number.ToString("00"));
        }

        /// <summary>The employee's (reference number or sign-in) payslip of the month from the approved payroll, with the leave balances.</summary>
        public PaySlipGeneration GetPSReportData(string month, string year, string empUID)
        {
            string ym = Month(month, year);
            var slip = new PaySlipGeneration { EffectiveMonth = month, Year = year, EmpUID = empUID, PSLeaveData = new List<LeaveDetails>(), PSEarningData = new List<EarningDetails>(), PSDeducationData = new List<DeductionDetails>() };
            slip.PSReportData = Db.Single<PSReportDetails>(
                @"select e.emprefno as employeecode, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as name, e.designationname as designation, e.bankname, e.department,
                         e.bankaccountno as acno, p.joiningcostcenter as cccode, e.pfnumber as pf, c.cc_name as location, e.uannumber as uan, e.esinumber as esi, e.dateofbirth as empdob,
                         (p.noofpresentdays + p.noofpldays)::text as payabledays, extract(day from (left(r.payrollforthedate, 7) || '-01')::date + interval '1 month' - interval '1 day')::text as totaldays,
                         (extract(day from (left(r.payrollforthedate, 7) || '-01')::date + interval '1 month' - interval '1 day') - p.totalsalarydays)::text as lop, p.transactionrefno::text as ptrans
                  from employeeregistrationview e join payrollemployees p on p.employeeid = e.emprefno join payrolls r on r.transactionrefno = p.transactionrefno
                       left join costcenters c on c.cc_code = p.joiningcostcenter
                  where (e.emprefno = @empUID or e.username = @empUID) and r.status = 'Active' and left(r.payrollforthedate, 7) = @ym order by r.transactionrefno desc limit 1",
                new { empUID, ym });
            if (slip.PSReportData == null)
            {
                slip.PSReportData = new PSReportDetails();
                return slip;
            }
            var key = new { empUID = slip.PSReportData.EmployeeCode, ym };
            const string Details = @"select d.salaryhead as name, d.headamount as amount from payrolldetails d join payrolls r on r.transactionrefno = d.transactionrefno
                                     where d.employeeid = @empUID and r.status = 'Active' and left(r.payrollforthedate, 7) = @ym and d.headtype ";
            slip.PSEarningData = Db.Query<EarningDetails>(Details + "<> 'Deduction' order by d.headtype desc, d.salaryhead", key);
            slip.PSDeducationData = Db.Query<DeductionDetails>(Details + "= 'Deduction' order by d.salaryhead", key);
            slip.PSLeaveData = Db.Query<LeaveDetails>(
                @"select t.leavetypename as leavetype, l.noofleaves::text as openingbalance, coalesce(a.availed, 0)::text as availedleave, (l.noofleaves - coalesce(a.availed, 0))::text as closingbalance
                  from employeeregistrations e join costcenters c on c.cc_code = e.joiningcostcenter join leaverules l on l.categoryid = e.categoryid and l.stateid = c.stateid
                       join leavetypes t on t.leavetypeid = l.leavetypeid
                       left join lateral (select sum(noofleaves) as availed from leaveapplications x where x.employeeid = e.emprefno and x.leavetypeid = l.leavetypeid
                                          and x.status = 'Active' and left(x.fromdate, 4) = left(@ym, 4)) a on true
                  where e.emprefno = @empUID order by t.leavetypeid", key);
            return slip;
        }

        /// <summary>The bank payment lines (one per employee) of the month's approved payroll.</summary>
        public CMSPaymentFormat GetCMSReportData(string month, string year)
        {
            return new CMSPaymentFormat
            {
                EffectiveMonth = month, Year = year,
                CMSReportData = Db.Query<CMSReportDetails>(
                    @"select b.accountno as debitacno, e.bankaccountno as beneficiaryacno, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as beneficiaryname, p.netamount::text as amount,
                             r.modeofpay as paymentmode, r.transactiondate as date, e.ifsccode as ifsc, c.cc_name as payablelocation, c.cc_name as printlocation,
                             e.contactmobile as beneficiarymobile, e.workemail as beneficiaryemail, e.presentaddress as beneficiaryaddress1, e.emprefno as additionaldetails1,
                             'Salary ' || @month || ' ' || @year as remarks
                      from payrolls r join payrollemployees p on p.transactionrefno = r.transactionrefno join employeeregistrations e on e.emprefno = p.employeeid
                           left join bankdetails b on b.bankid = r.bankid left join costcenters c on c.cc_code = p.joiningcostcenter
                      where r.status = 'Active' and left(r.payrollforthedate, 7) = @ym order by e.emprefno", new { month, year, ym = Month(month, year) })
            };
        }
    }
}
