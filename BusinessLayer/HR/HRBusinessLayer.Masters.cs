/*
 * Reads and writes the HR master and rule tables through Db with raw SQL, one small method per
 * screen action. Lookups join names from empcategorys, states, dcas and subdcas, turn dates into
 * 'YYYY-MM-DD' text through Day, and often offer only the categories or states that have no rule
 * yet. Saves that fan out over selected states first check for a clash in any of them, then insert
 * one row per state inside Db.InTransaction. Single-row saves run without a transaction. Gratuity
 * and PF/ESI rules are insert-only and are read back newest first by id, so older rows stay as
 * history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// HR masters and rules: employee categories, the rule tabs of HR/HRRules (holidays, leave, advance, notice period,
    /// salary heads and minimum wages, gratuity, professional tax, PF/ESI, payroll days) and the employee banks.
    /// Saves answer "Saved"/"Updated", "Exist" for a rule already there, deletes "Deleted".
    /// </summary>
    public partial class HRBusinessLayer
    {
        /// <summary>
        /// A self-join gives each category the name of the one it reports to. A missing reporttoid
        /// or roleid reads back as 0 rather than null, with reportto null.
        /// </summary>
        private const string CategorySql =
            @"select c.categoryid, c.categorycode, c.categoryname, coalesce(c.reporttoid, 0) as reporttoid, r.categoryname as reportto, coalesce(c.roleid, 0) as roleid
              from empcategorys c left join empcategorys r on r.categoryid = c.reporttoid ";

        /// <summary>
        /// Builds SQL text, not a parameter, and is only given fixed column names in this class:
        /// Day("h.holidaydate") yields to_char(h.holidaydate, 'YYYY-MM-DD').
        /// </summary>
        private static string Day(string column) { return "to_char(" + column + ", 'YYYY-MM-DD')"; }

        /// <summary>
        /// Splits on commas and trims each part, keeping empty parts. Null or "" gives one "" item,
        /// and "3, ,5" gives "3", "", "5", so callers skip blanks themselves.
        /// </summary>
        private static List<string> Items(string csv)
        {
            return (csv ?? "").Split(',').Select(s => s.Trim()).ToList();
        }

        public List<CostCenter> GetAllCostCenters()
        {
            return Db.Query<CostCenter>("select cc_id, cc_code, cc_name from costcenters where status = 'Active' order by cc_code");
        }

        public List<Designations> GetAllDesignations()
        {
            return Db.Query<Designations>("select designationid, designationname, status, createdby from designations where status = 'Active' order by designationname");
        }

        public List<EmpCategorys> GetAllEmpCategories()
        {
            return Db.Query<EmpCategorys>(CategorySql + "order by c.categoryid");
        }

        /// <summary>The categories an employee of the category may report to: all the others.</summary>
        public List<EmpCategorys> GetEmpReportToCategories(int categoryid)
        {
            // Every category except the given one.
            return Db.Query<EmpCategorys>(CategorySql + "where c.categoryid <> @categoryid order by c.categoryid", new { categoryid });
        }

        public string SaveNewEmpCategory(HRRules hrRules)
        {
            var c = hrRules.EmpCategorysData;
            // The duplicate check ignores case and matches either code or name, so 'mgr' clashes
            // with an existing 'MGR'.
            if ((bool)Db.Scalar("select exists(select 1 from empcategorys where upper(categorycode) = upper(@CategoryCode) or upper(categoryname) = upper(@CategoryName))", new { c.CategoryCode, c.CategoryName }))
                return "Exist";
            // ReportToId 0 means no parent and is stored as null, which CategorySql reads back as
            // 0.
            Db.Execute("insert into empcategorys (categorycode, categoryname, reporttoid) values (@CategoryCode, @CategoryName, @reporttoid)",
                new { c.CategoryCode, c.CategoryName, reporttoid = c.ReportToId == 0 ? (int?)null : c.ReportToId });
            return "Saved";
        }

        public string UpdateEmpCategory(HRRules mapResult)
        {
            var c = mapResult.EmpCategorysData;
            // Same check as on save but skipping the category's own row, so it may keep its code
            // or name.
            if ((bool)Db.Scalar("select exists(select 1 from empcategorys where categoryid <> @CategoryId and (upper(categorycode) = upper(@CategoryCode) or upper(categoryname) = upper(@CategoryName)))", new { c.CategoryId, c.CategoryCode, c.CategoryName }))
                return "Exist";
            Db.Execute("update empcategorys set categorycode = @CategoryCode, categoryname = @CategoryName, reporttoid = @reporttoid where categoryid = @CategoryId",
                new { c.CategoryId, c.CategoryCode, c.CategoryName, reporttoid = c.ReportToId == 0 ? (int?)null : c.ReportToId });
            return "Updated";
        }

        public List<State> GetCostCenterStatesList()
        {
            return Db.Query<State>("select state_id, state_name from states order by state_name");
        }

        public List<DCA> GetDCAForHRRules()
        {
            // dcaidstr is filled with the code, not with dcaid.
            return Db.Query<DCA>("select dcaid, dcacode, dcacode as dcaidstr from dcas where status = 'Active' order by dcacode");
        }

        public List<SubDCA> GetSubDCAbyDCA(string dca)
        {
            // The parent is matched by its code, not its id; only active sub heads are returned.
            return Db.Query<SubDCA>("select s.subdcaid, s.subdcacode, s.subdcaname, d.dcacode, s.subdcacode as subdcaidstr from subdcas s join dcas d on d.dcaid = s.dcaid where d.dcacode = @dca and s.status = 'Active' order by s.subdcacode", new { dca });
        }

        // ---- Holidays: one row per state, listed per holiday with its states.
        public List<Holidays> GetAllHolidays()
        {
            // holidays keeps one row per state. Grouping on name, date and type folds them into
            // one entry with the state names sorted and comma-joined, so two rows for one date
            // give 'StateA, StateB'.
            return Db.Query<Holidays>(
                @"select h.holidayname, " + Day("h.holidaydate") + @" as holidaydate, h.holidaytype, string_agg(s.state_name, ', ' order by s.state_name) as holidaystate
                  from holidays h join states s on s.state_id = h.stateid group by h.holidayname, h.holidaydate, h.holidaytype order by h.holidaydate");
        }

        public string SaveNewHoliday(HRRules hrRules)
        {
            var h = hrRules.HolidaysData;
            // With no states selected, the check finds nothing, the loop inserts nothing and
            // 'Saved' is returned.
            var states = h.SelectedState ?? new List<int>();
            return Db.InTransaction(tx =>
            {
                // A clash is any selected state that already has a holiday on that date, whatever
                // its name; then nothing is inserted. HolidayDate is text cast to date in SQL.
                if ((bool)Db.Scalar("select exists(select 1 from holidays where holidaydate = @HolidayDate::date and stateid = any(@states))", new { h.HolidayDate, states = states.ToArray() }, tx))
                    return "Exist";
                // One row per selected state, all written with tx.
                foreach (int stateid in states)
                    Db.Execute("insert into holidays (holidayname, holidaydate, holidaytype, stateid, createdby) values (@HolidayName, @HolidayDate::date, @HolidayType, @stateid, @CreatedBy)",
                        new { h.HolidayName, h.HolidayDate, h.HolidayType, stateid, hrRules.CreatedBy }, tx);
                return "Saved";
            });
        }

        public string DeleteHoliday(HRRules hrRules)
        {
            // Removes the holiday from every state at once, keyed on name and date.
            Db.Execute("delete from holidays where holidayname = @HolidayName and holidaydate = @HolidayDate::date", new { hrRules.HolidaysData.HolidayName, hrRules.HolidaysData.HolidayDate });
            return "Deleted";
        }

        // ---- Leave rules per leave type, category and state.
        private const string LeaveRuleSql =
            @"select l.elpaidid, l.leavetypeid, t.leavetypename as leavetype, l.categoryid as elpaidcategoryid, c.categoryname as elpaidcategory, l.stateid,
                     s.state_name as elpaidstate, l.noofleaves, l.carryforwardtonextyear, to_char(l.effectivedate, 'YYYY-MM-DD') as effectivedate,
                     l.creditedby, l.nofleavesforcredited
              from leaverules l join leavetypes t on t.leavetypeid = l.leavetypeid join empcategorys c on c.categoryid = l.categoryid
                   join states s on s.state_id = l.stateid ";

        public List<LeaveTypes> GetEmpLeaveTypes()
        {
            return Db.Query<LeaveTypes>("select leavetypeid, leavetypename from leavetypes order by leavetypeid");
        }

        public List<ELorPaidLeaveRule> GetAllLPaidLeavesData()
        {
            // LeaveRuleSql uses inner joins, so a rule whose leave type, category or state row is
            // missing is not listed.
            return Db.Query<ELorPaidLeaveRule>(LeaveRuleSql + "order by t.leavetypeid, c.categoryname, s.state_name");
        }

        /// <summary>The EL/paid leave rule in force (the latest), with the other leave rules.</summary>
        public ExistingElPaidLeave CheckCustomLeaveExistForPageload()
        {
            // Takes the newest rule of leave type 1 by elpaidid. With none, an empty
            // ExistingElPaidLeave is used so the other rules can still be attached.
            var existing = Db.Single<ExistingElPaidLeave>(
                @"select leavetypeid, " + Day("effectivedate") + @" as effectivedate, carryforwardtonextyear as carryfwd, categoryid as elpaidcategoryid, elpaidid
                  from leaverules where leavetypeid = 1 order by elpaidid desc limit 1") ?? new ExistingElPaidLeave();
            // Every rule of the other leave types, lowest elpaidid first.
            existing.OtherLeavesData = Db.Query<ELorPaidLeaveRule>(LeaveRuleSql + "where l.leavetypeid <> 1 order by l.elpaidid");
            return existing;
        }

        public string SaveELorPaidLeaveRule(HRRules hrRules)
        {
            var l = hrRules.ELorPaidLeaveRuleData;
            var states = l.SelectedState ?? new List<int>();
            // ElPaidLeaveEffectiveDate wins when filled, otherwise EffectiveDate is used; an empty
            // result is stored as a null date through nullif.
            string effectivedate = string.IsNullOrEmpty(l.ElPaidLeaveEffectiveDate) ? l.EffectiveDate : l.ElPaidLeaveEffectiveDate;
            // The clash check runs before the transaction and outside it. States are joined to CSV
            // only so CheckCustomLeaveExist can split them again.
            if (CheckCustomLeaveExist(l.LeaveTypeId, l.ELPaidCategoryId, string.Join(",", states)) == "Exist")
                return "Exist";
            // One rule row per selected state, all written with tx; with no states selected
            // nothing is inserted.
            return Db.InTransaction(tx =>
            {
                foreach (int stateid in states)
                    Db.Execute(
                        @"insert into leaverules (leavetypeid, categoryid, stateid, noofleaves, carryforwardtonextyear, effectivedate, creditedby, nofleavesforcredited, createdby)
                          values (@LeaveTypeId, @ELPaidCategoryId, @stateid, @NoofLeaves, @CarryforwardToNextYear, nullif(@effectivedate, '')::date, @Creditedby, @NofleavesForCredited, @CreatedBy)",
                        new { l.LeaveTypeId, l.ELPaidCategoryId, stateid, l.NoofLeaves, l.CarryforwardToNextYear, effectivedate, l.Creditedby, l.NofleavesForCredited, hrRules.CreatedBy }, tx);
                return "Saved";
            });
        }

        public string DeleteELPaidLeave(HRRules hrRules)
        {
            // Deletes a single rule row, so the same rule in other states remains.
            Db.Execute("delete from leaverules where elpaidid = @ELPaidId", new { hrRules.ELorPaidLeaveRuleData.ELPaidId });
            return "Deleted";
        }

        /// <summary>The categories that have no rule yet for the leave type.</summary>
        public List<EmpCategorys> GetEmpCategoriesForOtherLeaves(int leavetypeid)
        {
            // Categories with no rule of this leave type in any state; a rule in a single state is
            // enough to hide the category.
            return Db.Query<EmpCategorys>(CategorySql + "where not exists(select 1 from leaverules l where l.categoryid = c.categoryid and l.leavetypeid = @leavetypeid) order by c.categoryid", new { leavetypeid });
        }

        /// <summary>"Exist" when the leave type has a rule for the category in one of the states (CSV of state ids).</summary>
        public string CheckCustomLeaveExist(int leavetypeid, int categoryId, string states)
        {
            // Blank parts are skipped and the rest go through int.Parse, which throws
            // FormatException on text like 'x'. '3, 5' gives {3, 5}, while '' gives an empty array
            // and so 'NotExist'.
            int[] ids = Items(states).Where(s => s != "").Select(int.Parse).ToArray();
            bool exists = (bool)Db.Scalar("select exists(select 1 from leaverules where leavetypeid = @leavetypeid and categoryid = @categoryId and stateid = any(@ids))", new { leavetypeid, categoryId, ids });
            return exists ? "Exist" : "NotExist";
        }

        /// <summary>How the leave type is credited to the category (Monthly/Quarterly/Yearly), "" when not set.</summary>
        public string GetCreditedPortionForLeave(int leavetypeid, int categoryid)
        {
            // Newest rule for the type and category by elpaidid; no row gives "" through the ??
            // fallback.
            return (string)Db.Scalar("select creditedby from leaverules where leavetypeid = @leavetypeid and categoryid = @categoryid order by elpaidid desc limit 1", new { leavetypeid, categoryid }) ?? "";
        }

        // ---- Advance (LTA/SA) rules, one per category.
        public List<EmpCategorys> GetEmpCategoriesForAdvanceRule()
        {
            // Offers only categories with no advance rule, which keeps one rule per category.
            return Db.Query<EmpCategorys>(CategorySql + "where not exists(select 1 from advancerules a where a.categoryid = c.categoryid) order by c.categoryid");
        }

        public List<AdvanceRules> GetAllAdvanceRuleData()
        {
            // Separate left joins name the LTA and SA heads, so a rule with unset or unknown heads
            // is still listed with null names.
            return Db.Query<AdvanceRules>(
                @"select a.*, " + Day("a.effectivedate") + @" as effectivedate, c.categoryname, l.dcaname as ltadcaname, ls.subdcaname as ltasubdcaname, s.dcaname as sadcaname, ss.subdcaname as sasubdcaname
                  from advancerules a join empcategorys c on c.categoryid = a.categoryid left join dcas l on l.dcacode = a.ltadca left join subdcas ls on ls.subdcacode = a.ltasubdca
                       left join dcas s on s.dcacode = a.sadca left join subdcas ss on ss.subdcacode = a.sasubdca order by c.categoryname");
        }

        public string SaveHRAdvanceRule(HRRules hrRules)
        {
            var a = hrRules.AdvanceRuleData;
            // The duplicate check applies only to new rules (AdvanceId 0); an update keeps its
            // category, since the update below never changes categoryid.
            if (a.AdvanceId == 0 && (bool)Db.Scalar("select exists(select 1 from advancerules where categoryid = @CategoryId)", new { a.CategoryId }))
                return "Exist";
            var values = new { a.AdvanceId, a.CategoryId, a.EmpServiceYears, a.LTAAmountLimitExceed, a.LTAApplicableForNP, a.SAAmountLimitExceed, a.SAApplicableForNP, a.EffectiveDate, a.LTADCA, a.LTASubDCA, a.SADCA, a.SASubDCA, hrRules.CreatedBy };
            // A non-zero AdvanceId updates in place and overwrites createdby with the current
            // user.
            if (a.AdvanceId != 0)
            {
                Db.Execute(@"update advancerules set empserviceyears = @EmpServiceYears, ltaamountlimitexceed = @LTAAmountLimitExceed, ltaapplicablefornp = @LTAApplicableForNP,
                             saamountlimitexceed = @SAAmountLimitExceed, saapplicablefornp = @SAApplicableForNP, effectivedate = nullif(@EffectiveDate, '')::date,
                             ltadca = @LTADCA, ltasubdca = @LTASubDCA, sadca = @SADCA, sasubdca = @SASubDCA, createdby = @CreatedBy where advanceid = @AdvanceId", values);
                return "Updated";
            }
            // An empty EffectiveDate becomes null through nullif before the date cast.
            Db.Execute(@"insert into advancerules (categoryid, empserviceyears, ltaamountlimitexceed, ltaapplicablefornp, saamountlimitexceed, saapplicablefornp, effectivedate, ltadca, ltasubdca, sadca, sasubdca, createdby)
                         values (@CategoryId, @EmpServiceYears, @LTAAmountLimitExceed, @LTAApplicableForNP, @SAAmountLimitExceed, @SAApplicableForNP, nullif(@EffectiveDate, '')::date, @LTADCA, @LTASubDCA, @SADCA, @SASubDCA, @CreatedBy)", values);
            return "Saved";
        }

        public string DeleteAdvanceRule(HRRules objHR)
        {
            Db.Execute("delete from advancerules where advanceid = @AdvanceId", new { objHR.AdvanceRuleData.AdvanceId });
            return "Deleted";
        }

        // ---- Notice-period rules, one per category.
        public List<EmpCategorys> GetEmpCategoriesForNoticePeriod()
        {
            return Db.Query<EmpCategorys>(CategorySql + "where not exists(select 1 from noticeperiodrules n where n.noticeperiodcategoryid = c.categoryid) order by c.categoryid");
        }

        public List<EmployeeNoticePeriodRules> GetNoticePeriodData()
        {
            return Db.Query<EmployeeNoticePeriodRules>(
                @"select n.*, " + Day("n.npeffectivedate") + @" as npeffectivedate, c.categoryname as noticeperiodcategory
                  from noticeperiodrules n join empcategorys c on c.categoryid = n.noticeperiodcategoryid order by c.categoryname");
        }

        public string SaveHRNoticePeriodRule(HRRules objHR)
        {
            var n = objHR.EmployeeNoticePeriodRulesData;
            var values = new { n.NoticePeriodId, n.NoticePeriodCategoryId, n.InProbServingNoticePeriod, n.AfterProbServingNoticePeriod, n.ProbationAge, n.NPEffectiveDate, objHR.CreatedBy };
            // A non-zero id updates without a duplicate check, and the category itself is not
            // changed.
            if (n.NoticePeriodId != 0)
            {
                Db.Execute(@"update noticeperiodrules set inprobservingnoticeperiod = @InProbServingNoticePeriod, afterprobservingnoticeperiod = @AfterProbServingNoticePeriod,
                             probationage = @ProbationAge, npeffectivedate = nullif(@NPEffectiveDate, '')::date, createdby = @CreatedBy where noticeperiodid = @NoticePeriodId", values);
                return "Updated";
            }
            // Only new rules are checked, which keeps one rule per category. The whole values
            // object is bound, but only NoticePeriodCategoryId is read.
            if ((bool)Db.Scalar("select exists(select 1 from noticeperiodrules where noticeperiodcategoryid = @NoticePeriodCategoryId)", values))
                return "Exist";
            Db.Execute(@"insert into noticeperiodrules (noticeperiodcategoryid, inprobservingnoticeperiod, afterprobservingnoticeperiod, probationage, npeffectivedate, createdby)
                         values (@NoticePeriodCategoryId, @InProbServingNoticePeriod, @AfterProbServingNoticePeriod, @ProbationAge, nullif(@NPEffectiveDate, '')::date, @CreatedBy)", values);
            return "Saved";
        }

        public string DeleteNoticePeriod(HRRules objHR)
        {
            Db.Execute("delete from noticeperiodrules where noticeperiodid = @NoticePeriodId", new { objHR.EmployeeNoticePeriodRulesData.NoticePeriodId });
            return "Deleted";
        }

        // ---- Staff salary heads (per category and state) and labour minimum wages (per state and skill type).
        public List<EmpCategorys> GetEmpCategoriesForSalaryHeadRule()
        {
            // Every category is offered; states are filtered afterwards by GetStatesListForSalary.
            return GetAllEmpCategories();
        }

        /// <summary>The states where the category has no salary structure yet.</summary>
        public List<State> GetStatesListForSalary(int categoryId)
        {
            // States where this category has no staffsalaryrules row yet.
            return Db.Query<State>("select state_id, state_name from states s where not exists(select 1 from staffsalaryrules r where r.stateid = s.state_id and r.categoryid = @categoryId) order by state_name", new { categoryId });
        }

        /// <summary>The states with no minimum wage yet for the skill type.</summary>
        public List<State> GetCostCenterStatesForMinWage(string skilltype)
        {
            // States with no minwages row yet for this skill type.
            return Db.Query<State>("select state_id, state_name from states s where not exists(select 1 from minwages w where w.stateid = s.state_id and w.skilltype = @skilltype) order by state_name", new { skilltype });
        }

        /// <summary>
        /// Staff: one structure per selected state (SWSelectedState) whose heads come as CSV in HeadNames, HeadTypes
        /// (Earning/Deduction), PercentageorAmountstypes (Percentage/Amount) and PercentageorAmounts. Labour: the minimum
        /// wage of SkillType for each selected state.
        /// </summary>
        public string SaveHRSalaryRules(SalaryMinWages objHR)
        {
            // A null selection becomes an empty array: the check finds nothing and the loop
            // inserts nothing.
            int[] states = (objHR.SWSelectedState ?? new List<int>()).ToArray();
            // StaffType 'Labour' switches to minimum wages; any other value is handled as staff.
            bool labour = objHR.StaffType == "Labour";
            // The clash query follows the chosen table: labour by skill type, staff by category,
            // each against any selected state.
            string exists = labour ? "select exists(select 1 from minwages where skilltype = @SkillType and stateid = any(@states))"
                                   : "select exists(select 1 from staffsalaryrules where categoryid = @CategoryId and stateid = any(@states))";
            // SkillType and CategoryId are both bound; each query reads only its own.
            if ((bool)Db.Scalar(exists, new { objHR.SkillType, objHR.CategoryId, states }))
                return "Exist";
            // The four CSV lists are read in parallel by index: head i takes names[i],
            // headTypes[i], types[i] and amounts[i]. For example, HeadNames 'Basic, HRA',
            // HeadTypes 'Earning, Earning', types 'Amount, Percentage' and amounts '15000, 40'
            // give two heads per state. A list shorter than names makes the List indexer throw
            // ArgumentOutOfRangeException.
            List<string> names = Items(objHR.HeadNames), headTypes = Items(objHR.HeadTypes), types = Items(objHR.PercentageorAmountstypes), amounts = Items(objHR.PercentageorAmounts);
            return Db.InTransaction(tx =>
            {
                // Each selected state gets its own rule or wage row, written with tx.
                foreach (int stateid in states)
                {
                    if (labour)
                    {
                        Db.Execute(@"insert into minwages (stateid, skilltype, amount, da, effectivedate, dca, subdca, createdby)
                                     values (@stateid, @SkillType, @Amount, @DA, nullif(@EffectiveDate, '')::date, @DCA, @SubDCA, @CreatedBy)",
                            new { stateid, objHR.SkillType, objHR.Amount, objHR.DA, objHR.EffectiveDate, objHR.DCA, objHR.SubDCA, objHR.CreatedBy }, tx);
                        // Labour rows carry no heads, so the head loop is skipped.
                        continue;
                    }
                    // returning salaryruleid hands the new rule's id to the heads inserted below.
                    int ruleid = (int)Db.Scalar(@"insert into staffsalaryrules (categoryid, stateid, effectivedate, dca, subdca, createdby)
                                                  values (@CategoryId, @stateid, nullif(@EffectiveDate, '')::date, @DCA, @SubDCA, @CreatedBy) returning salaryruleid",
                        new { objHR.CategoryId, stateid, objHR.EffectiveDate, objHR.DCA, objHR.SubDCA, objHR.CreatedBy }, tx);
                    // A blank name skips that index in all four lists. Amounts parse with the
                    // invariant culture, so '40.5' reads the same on any server locale, and
                    // non-numeric text throws FormatException inside the transaction.
                    for (int i = 0; i < names.Count; i++)
                        if (names[i] != "")
                            Db.Execute("insert into staffsalaryheads (salaryruleid, headname, headtype, type, amount) values (@ruleid, @headname, @headtype, @type, @amount)",
                                new { ruleid, headname = names[i], headtype = headTypes[i], type = types[i], amount = decimal.Parse(amounts[i], System.Globalization.CultureInfo.InvariantCulture) }, tx);
                }
                return "Saved";
            });
        }

        public List<SalaryMinWages> GetAllStaffSalryHeads()
        {
            // One entry per staff rule, then one extra query per rule for its heads.
            var rules = Db.Query<SalaryMinWages>(
                @"select r.categoryid, c.categoryname, r.stateid, s.state_name as state, " + Day("r.effectivedate") + @" as effectivedate, r.dca, r.subdca, 'Staff' as stafftype
                  from staffsalaryrules r join empcategorys c on c.categoryid = r.categoryid join states s on s.state_id = r.stateid order by c.categoryname, s.state_name");
            // Heads are matched through category and state, not a single salaryruleid. headtype
            // desc puts 'Earning' before 'Deduction', then heads sort by name.
            foreach (var rule in rules)
                rule.StaffSalaryHeadsList = Db.Query<StaffSalaryHeads>(
                    @"select h.headname, h.headtype, h.type, h.amount from staffsalaryheads h join staffsalaryrules r on r.salaryruleid = h.salaryruleid
                      where r.categoryid = @CategoryId and r.stateid = @StateId order by h.headtype desc, h.headname", new { rule.CategoryId, rule.StateId });
            return rules;
        }

        public List<MinWageData> GetAllMinWageRule()
        {
            return Db.Query<MinWageData>(
                @"select w.labourwageid, w.stateid, s.state_name as statename, w.amount, w.skilltype, " + Day("w.effectivedate") + @" as effectivedate, w.dca, w.subdca
                  from minwages w join states s on s.state_id = w.stateid order by s.state_name, w.skilltype");
        }

        public string DeleteHRSalaryHeadMinWage(SalaryMinWages objHR)
        {
            // Labour deletes one wage row by id, and a missing MinimumWageData sends id 0. Staff
            // deletes every rule of the category in that state.
            if (objHR.StaffType == "Labour")
                Db.Execute("delete from minwages where labourwageid = @id", new { id = objHR.MinimumWageData == null ? 0 : objHR.MinimumWageData.LabourWageId });
            else
                Db.Execute("delete from staffsalaryrules where categoryid = @CategoryId and stateid = @StateId", new { objHR.CategoryId, objHR.StateId });
            return "Deleted";
        }

        // ---- Gratuity and PF/ESI: firm-wide, the latest row in force.
        public GratuityEligibility GetGratuityeRuleData()
        {
            // Newest rule by gratutityruleid; with none, an empty GratuityEligibility is returned
            // instead of null.
            return Db.Single<GratuityEligibility>(
                @"select g.*, " + Day("g.effectivedate") + @" as effectivedate, d.dcaname, s.subdcaname
                  from gratuityrules g left join dcas d on d.dcacode = g.dca left join subdcas s on s.subdcacode = g.subdca order by g.gratutityruleid desc limit 1") ?? new GratuityEligibility();
        }

        public string SaveHRGratuityRule(GratuityEligibility objHR)
        {
            // Each save adds a row, so earlier rules stay as history and GetGratuityeRuleData
            // shows only the last.
            Db.Execute(@"insert into gratuityrules (elgibilityinyear, indays, effectivedate, dca, subdca, createdby)
                         values (@ElgibilityInYear, @InDays, nullif(@EffectiveDate, '')::date, @DCA, @SubDCA, @CreatedBy)",
                new { objHR.ElgibilityInYear, objHR.InDays, objHR.EffectiveDate, objHR.DCA, objHR.SubDCA, objHR.CreatedBy });
            return "Saved";
        }

        /// <summary>
        /// Three pairs of left joins name the pf, esi and pfemployee heads. The order by ruleid
        /// desc lets GetPFESIRuleData take the newest with limit 1 and GetPFESIHistory list newest
        /// first.
        /// </summary>
        private const string PFESISql =
            @"select p.*, to_char(p.pfeffectdate, 'YYYY-MM-DD') as pfeffectdate, to_char(p.esieffectdate, 'YYYY-MM-DD') as esieffectdate,
                     a.dcaname as pfdcaname, b.subdcaname as pfsubdcaname, c.dcaname as esidcaname, d.subdcaname as esisubdcaname,
                     e.dcaname as pfemployeedcaname, f.subdcaname as pfemployeesubdcaname
              from pfesirules p left join dcas a on a.dcacode = p.pfdca left join subdcas b on b.subdcacode = p.pfsubdca
                   left join dcas c on c.dcacode = p.esidca left join subdcas d on d.subdcacode = p.esisubdca
                   left join dcas e on e.dcacode = p.pfemployeedca left join subdcas f on f.subdcacode = p.pfemployeesubdca
              order by p.ruleid desc";

        public PFESIRules GetPFESIRuleData()
        {
            // With no rules, an empty PFESIRules comes back with RuleId 0.
            return Db.Single<PFESIRules>(PFESISql + " limit 1") ?? new PFESIRules();
        }

        public List<PFESIRules> GetPFESIHistory()
        {
            return Db.Query<PFESIRules>(PFESISql);
        }

        public string SaveHRPFESIRule(PFESIRules objHR)
        {
            // Each save inserts a new rule; earlier ones remain and show in GetPFESIHistory.
            Db.Execute(@"insert into pfesirules (employeecontribution, employercontribution, pfadmincharge, pfeffectdate, esisalarylimit, esipercentage, esiemployerpercentage,
                             esieffectdate, pfdca, pfsubdca, esidca, esisubdca, pfemployeedca, pfemployeesubdca, createdby)
                         values (@EmployeeContribution, @EmployerContribution, @PFAdminCharge, nullif(@PFEffectDate, '')::date, @ESISalaryLimit, @ESIPercentage, @ESIEmployerPercentage,
                             nullif(@ESIEffectDate, '')::date, @PFDCA, @PFSubDCA, @ESIDCA, @ESISubDCA, @PFEmployeeDCA, @PFEmployeeSubDCA, @CreatedBy)",
                new
                {
                    objHR.EmployeeContribution, objHR.EmployerContribution, objHR.PFAdminCharge, objHR.PFEffectDate, objHR.ESISalaryLimit, objHR.ESIPercentage, objHR.ESIEmployerPercentage,
                    objHR.ESIEffectDate, objHR.PFDCA, objHR.PFSubDCA, objHR.ESIDCA, objHR.ESISubDCA, objHR.PFEmployeeDCA, objHR.PFEmployeeSubDCA, objHR.CreatedBy
                });
            return "Saved";
        }

        /// <summary>"Exist" when the rule in force has ESI (a salary limit and a rate), else "NotExist".</summary>
        public string CheckifESIExistforCC(string empRefno)
        {
            var rule = GetPFESIRuleData();
            // RuleId 0 marks the empty fallback, meaning no rule at all. A limit of 15000 with a
            // rate of 1.5 gives 'Exist'; a zero limit or a zero rate gives 'NotExist'.
            return rule.RuleId != 0 && rule.ESISalaryLimit > 0 && rule.ESIPercentage > 0 ? "Exist" : "NotExist";
        }

        // ---- Professional tax per category and state.
        public List<EmpCategorys> GetEmpCategoriesForTaxRule()
        {
            return GetAllEmpCategories();
        }

        public List<State> GetStatesListForTax(int categoryId)
        {
            // States with no professional tax rule yet for the category.
            return Db.Query<State>("select state_id, state_name from states s where not exists(select 1 from professionaltaxrules t where t.stateid = s.state_id and t.categoryid = @categoryId) order by state_name", new { categoryId });
        }

        public List<ProfessionalTaxRules> GetProfessionalTaxData()
        {
            return Db.Query<ProfessionalTaxRules>(
                @"select t.*, " + Day("t.effectivedate") + @" as effectivedate, c.categoryname, s.state_name as state, d.dcaname, sd.subdcaname
                  from professionaltaxrules t join empcategorys c on c.categoryid = t.categoryid join states s on s.state_id = t.stateid
                       left join dcas d on d.dcacode = t.dca left join subdcas sd on sd.subdcacode = t.subdca order by c.categoryname, s.state_name");
        }

        public string SaveHRTaxRule(ProfessionalTaxRules objHR)
        {
            int[] states = (objHR.PTSelectedState ?? new List<int>()).ToArray();
            // A clash is any selected state that already has a rule for the category; nothing is
            // saved then.
            if ((bool)Db.Scalar("select exists(select 1 from professionaltaxrules where categoryid = @CategoryId and stateid = any(@states))", new { objHR.CategoryId, states }))
                return "Exist";
            return Db.InTransaction(tx =>
            {
                // One rule per selected state, written with tx; with no states selected nothing is
                // inserted.
                foreach (int stateid in states)
                    Db.Execute(@"insert into professionaltaxrules (categoryid, stateid, applicaletowhome, percentageinsalary, effectivedate, dca, subdca, createdby)
                                 values (@CategoryId, @stateid, @ApplicaleToWhome, @PercentageInSalary, nullif(@EffectiveDate, '')::date, @DCA, @SubDCA, @Createdby)",
                        new { objHR.CategoryId, stateid, objHR.ApplicaleToWhome, objHR.PercentageInSalary, objHR.EffectiveDate, objHR.DCA, objHR.SubDCA, objHR.Createdby }, tx);
                return "Saved";
            });
        }

        public string DeleteProfessionalTax(ProfessionalTaxRules objHR)
        {
            Db.Execute("delete from professionaltaxrules where professionaltaxid = @ProfessionalTaxId", new { objHR.ProfessionalTaxId });
            return "Deleted";
        }

        // ---- Payroll generation day and payment day per financial year.
        public string SaveHROtherRules(OtherConfigurations obj)
        {
            // Writes the generation day and the payment day as two keyed rows for the year; the
            // lambda's 0 only fills the required return and is dropped.
            Db.InTransaction(tx =>
            {
                // A key whose value is empty is left as stored rather than cleared.
                foreach (var kv in new[] { Tuple.Create("PayRollGenerationDay", obj.PayroleDate), Tuple.Create("PaymentDay", obj.PaymentDay) })
                    if (!string.IsNullOrEmpty(kv.Item2))
                        Db.Execute(@"insert into otherconfigurations (key, year, value, effectivedate, createdby) values (@key, @Year, @value, nullif(@EffectiveDate, '')::date, @CreatedBy)
                                     on conflict (key, year) do update set value = excluded.value, effectivedate = excluded.effectivedate, createdby = excluded.createdby",
                            new { key = kv.Item1, obj.Year, value = kv.Item2, obj.EffectiveDate, obj.CreatedBy }, tx);
                return 0;
            });
            // 'Saved' comes back even when both values were empty and nothing was written.
            return "Saved";
        }

        public List<OtherConfigurations> GetOtherConfigurations()
        {
            // Ordered by year, then by key.
            return Db.Query<OtherConfigurations>("select key, value, year, " + Day("effectivedate") + " as effectivedate from otherconfigurations order by year, key");
        }

        public string DeleteOtherRules(OtherConfigurations obj)
        {
            // Removes one key for one year only.
            Db.Execute("delete from otherconfigurations where key = @Key and year = @Year", new { obj.Key, obj.Year });
            return "Deleted";
        }

        // ---- Banks employees are paid into.
        public List<BankDetails> GetEmployeeBanks()
        {
            return Db.Query<BankDetails>("select bankid, bankname from employeebanks order by bankname");
        }

        public string SaveEmployeeBank(EmployeeBanks mapResult)
        {
            // on conflict (bankname) do nothing makes an existing name insert zero rows, and that
            // zero count becomes 'Exist'.
            int saved = Db.Execute("insert into employeebanks (bankname, createdby) values (@BankName, @CreatedBy) on conflict (bankname) do nothing", new { mapResult.BankName, mapResult.CreatedBy });
            return saved == 0 ? "Exist" : "Saved";
        }
    }
}
