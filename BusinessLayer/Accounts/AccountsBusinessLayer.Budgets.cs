/*
 * Runs the budget workflow against a PostgreSQL database. It covers a cost centre's yearly budget,
 * the split of that budget into account-head (DCA) budgets, and additions or subtractions to
 * either, each passed through the Approvals workflow under its operation number. Every write runs
 * inside Db.InTransaction with the same tx given to each statement: rows are inserted or updated,
 * Approvals.Start or Approvals.Decide yields a status, and that status is written back.
 * BudgetRebalance keeps ccbudgets.balancebudget equal to the budget value minus the non-rejected
 * DCA budgets, and approved amendments shift value and balance together. DCA amendments are staged
 * as 'Temp', marked '0' while checked and submitted, then take the workflow's status. The query
 * methods feed screens with filter lists and with items waiting for a role or returned to their
 * submitter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Budgets: a cost centre's yearly budget (MOID 134), its split over account heads (136, one approval record per cost
    /// centre budget), and amendments of both (140 per amendment, 142 per cost centre budget). The DCA budgets of a cost
    /// centre stay within its budget; ccbudgets.balancebudget is what is not given to its account heads.
    /// Amendment types: "Addition" and "Subtraction".
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Operation numbers under which Approvals keys each workflow. The SQL strings below repeat
        /// them as literals (134, 136, 140, 142), so a change here has to be made in those strings
        /// too.
        /// </summary>
        private const int CCBudgetOp = 134, DCABudgetOp = 136, CCBudgetAmendOp = 140, DCABudgetAmendOp = 142;
        /// <summary>
        /// Type name that makes an amendment negative. Any other type text is treated as an
        /// addition and is stored as "Addition".
        /// </summary>
        private const string Subtraction = "Subtraction";

        /// <summary>
        /// Shared select of cost centre and budget columns, with amounts cast to text and the
        /// creation date formatted DD-MM-YYYY. Callers append their own where or join clause after
        /// the trailing space. GetVerificationDCABudgets replaces b.status with a.status in this
        /// text so the row shows the approval's status instead.
        /// </summary>
        private const string BudgetCCColumns =
            @"select c.cc_id, c.cc_code, c.cc_name, c.cc_type, c.cc_subtype, b.ccbudgetid, b.fyyear, b.status, b.budgetvalue::text as budgetvalue,
                     b.balancebudget::text as balancebudget, to_char(b.createddate, 'DD-MM-YYYY') as createddate
              from ccbudgets b join costcenters c on c.cc_code = b.cc_code ";

        // A filter value the screens send for "all" is none.
        private static string BudgetFilter(string value)
        {
            // An empty value, "0", anything starting with "-" (such as "-1" or "-- Select --") and
            // "Select" all become null, which the queries test with "@x::text is null" to skip
            // that filter. A real value such as a year string passes through unchanged.
            return string.IsNullOrWhiteSpace(value) || value == "0" || value.StartsWith("-") || value == "Select" ? null : value;
        }

        private static string BudgetOutcome(string status)
        {
            // Maps the workflow status to the word handed back to the screen: Approvals.Active
            // becomes Approvals.Approved, Approvals.Pending becomes Approvals.Verified, and any
            // other status, such as a return or rejection, is passed back unchanged.
            return status == Approvals.Active ? Approvals.Approved : status == Approvals.Pending ? Approvals.Verified : status;
        }

        private static string UserNameOf(int uid)
        {
            // The verification lists compare this user name with approvals.createdby to find the
            // items returned to this user.
            return (string)Db.Scalar("select username from users where uid = @uid", new { uid });
        }

        private static void BudgetRebalance(int ccBudgetId, NpgsqlTransaction tx)
        {
            // Sets the balance to the budget value minus the sum of every DCA budget of the same
            // code and year that is not 'Rejected', so pending rows count too; with no such rows
            // coalesce gives 0. Example: budget 100000 with DCA budgets of 30000 approved and
            // 20000 pending leaves a balance of 50000.
            Db.Execute(
                @"update ccbudgets b set balancebudget = b.budgetvalue - coalesce((select sum(d.dcabudgetvalue) from dcabudgets d
                         where d.cccode = b.cc_code and d.fyyear = b.fyyear and d.status <> 'Rejected'), 0)
                  where b.ccbudgetid = @ccBudgetId", new { ccBudgetId }, tx);
        }

        private static object CCBudgetIdOf(string ccCode, string year, NpgsqlTransaction tx = null)
        {
            // Matches the code and year in any status. Db.Scalar gives an object, and callers
            // treat null as no budget before casting it to int.
            return Db.Scalar("select ccbudgetid from ccbudgets where cc_code = @ccCode and fyyear = @year", new { ccCode, year }, tx);
        }

        // ---- Lookups

        /// <summary>The financial years ("2026-27", April to March) around today.</summary>
        private const string FinancialYears =
            @"select to_char(y, 'YYYY') || '-' || to_char(y + interval '1 year', 'YY') as year
              from generate_series(date_trunc('year', now() - interval '3 months') - interval '1 year',
                                   date_trunc('year', now() - interval '3 months') + interval '1 year', interval '1 year') as y";

        public List<CC_FinancialYear> GetCCFinancialYear()
        {
            // FinancialYears takes now minus three months and truncates it to the year, which is
            // the calendar year in which the current April-to-March year starts; generate_series
            // then yields that year with the one before and the one after. Example: in January to
            // March of year N the base is N-1, giving N-2 to N-1, N-1 to N and N to N+1, each
            // formatted as four digits, a dash and two digits.
            return Db.Query<CC_FinancialYear>(FinancialYears + " order by year");
        }

        public List<Years> GetAllFinancialYears()
        {
            // Every year already used in ccbudgets is joined with the generated years. The union
            // removes duplicates, and both columns carry the same text.
            return Db.Query<Years>("select year, year as yearvalue from (select fyyear as year from ccbudgets union " + FinancialYears + ") as years order by year");
        }

        public List<CostCenter> GetCostCenters(string cctype, string subtype)
        {
            // cctype may arrive as a type name or as a cctypes id in text form, so both matches
            // are tried. Only active cost centres are listed.
            return Db.Query<CostCenter>(
                @"select c.cc_id, c.cc_code, c.cc_name from costcenters c
                  where c.status = 'Active' and (@cctype::text is null or c.cc_type = @cctype or c.cc_type = (select cctypename from cctypes where cctypeid::text = @cctype))
                    and (@subtype::text is null or c.cc_subtype = @subtype) order by c.cc_code",
                new { cctype = BudgetFilter(cctype), subtype = BudgetFilter(subtype) });
        }

        /// <summary>A cost centre's type and its latest approved budget.</summary>
        public List<CostCenterType> GetCCDetailsbyID(string ccCode)
        {
            // The left join keeps the cost centre when its type name has no cctypes entry, giving
            // a null type id. assignedbudget is the value of the 'Active' budget with the greatest
            // fyyear text, or 0 when there is none.
            return Db.Query<CostCenterType>(
                @"select t.cctypeid as costcentertypeid, c.cc_type as costcentertypename,
                         coalesce((select b.budgetvalue from ccbudgets b where b.cc_code = c.cc_code and b.status = 'Active' order by b.fyyear desc limit 1), 0) as assignedbudget
                  from costcenters c left join cctypes t on t.cctypename = c.cc_type where c.cc_code = @ccCode", new { ccCode });
        }

        public List<CCDetails> GetCCDetails(string roleID, string year, string ccSubType, string ccType)
        {
            // Lists budgets of every status, newest year first, and cost centres without a budget
            // row are left out by the inner join. Each filter passes through BudgetFilter, and
            // ccType matches either the type name or its id as text.
            return Db.Query<CCDetails>(BudgetCCColumns +
                @"where (@year::text is null or b.fyyear = @year) and (@ccSubType::text is null or c.cc_subtype = @ccSubType)
                    and (@ccType::text is null or c.cc_type = @ccType or c.cc_type = (select cctypename from cctypes where cctypeid::text = @ccType))
                  order by b.fyyear desc, c.cc_code",
                new { year = BudgetFilter(year), ccSubType = BudgetFilter(ccSubType), ccType = BudgetFilter(ccType) });
        }

        /// <summary>The cost centres with an approved budget (one row per year).</summary>
        public List<CCDetails> GetBudgetCostCenters()
        {
            return Db.Query<CCDetails>(BudgetCCColumns + "where b.status = 'Active' order by c.cc_code, b.fyyear");
        }

        public List<CCDetails> GetBudgetAssignedCC()
        {
            // Returns the same list as GetBudgetCostCenters.
            return GetBudgetCostCenters();
        }

        public List<CCDetails> GetBudgetAssignedCCByID(string ccCode, string year)
        {
            // Returns only the approved budget; when the year is filtered out, every approved year
            // of the cost centre is returned.
            return Db.Query<CCDetails>(BudgetCCColumns + "where b.status = 'Active' and b.cc_code = @ccCode and (@year::text is null or b.fyyear = @year)",
                new { ccCode, year = BudgetFilter(year) });
        }

        public List<CostCenter> GetBudgetAssignedCCByCCType(int cctypeId, string subType, string fnYear)
        {
            // distinct folds a cost centre's budgets in several years into one row. A cctypeId of
            // 0 means any type; any other value is turned into its type name through cctypes.
            return Db.Query<CostCenter>(
                @"select distinct c.cc_id, c.cc_code, c.cc_name from ccbudgets b join costcenters c on c.cc_code = b.cc_code
                  where b.status = 'Active' and (@cctypeId = 0 or c.cc_type = (select cctypename from cctypes where cctypeid = @cctypeId))
                    and (@subType::text is null or c.cc_subtype = @subType) and (@fnYear::text is null or b.fyyear = @fnYear) order by c.cc_code",
                new { cctypeId, subType = BudgetFilter(subType), fnYear = BudgetFilter(fnYear) });
        }

        /// <summary>The account heads a cost centre type's budgets can be split over (0: any type).</summary>
        public List<BasicDCADetails> GetBudgetDCADetails(int ccTypeID)
        {
            // cctypeids is an array column on each account head, and = any keeps the heads whose
            // array lists the given type.
            return Db.Query<BasicDCADetails>(
                "select dcaid, dcacode, dcaname, dcatypeid, status from dcas where status = 'Active' and (@ccTypeID = 0 or @ccTypeID = any(cctypeids)) order by dcacode",
                new { ccTypeID });
        }

        /// <summary>The active account heads of the cost centre's type and those with a budget in the cost centre and year.</summary>
        public List<DCABudgetDetails> GetDCABudgetDetails(string ccCode, string subtype, string year, int ccTypeId)
        {
            // The left join from dcas keeps account heads that have no budget yet, shown with zero
            // amounts and a null dcabudgetid. The or branch also brings in heads already budgeted
            // in this cost centre and year, even if inactive or not linked to its type. ccCode and
            // year are echoed as columns so every row carries them.
            return Db.Query<DCABudgetDetails>(
                @"select b.dcabudgetid, d.dcacode, d.dcaname, @ccCode::text as cccode, @year::text as fyyear, coalesce(b.dcabudgetvalue, 0) as dcabudgetvalue,
                         coalesce(b.dcabudgetbalance, 0) as dcabudgetbalance, coalesce(b.consumedbudget, 0) as consumedbudget, b.remarks, b.status as amendstatus
                  from dcas d left join dcabudgets b on b.dcacode = d.dcacode and b.cccode = @ccCode and b.fyyear = @year
                  where (d.status = 'Active' and (select t.cctypeid from costcenters c join cctypes t on t.cctypename = c.cc_type where c.cc_code = @ccCode) = any(d.cctypeids))
                     or b.dcabudgetid is not null order by d.dcacode", new { ccCode, year });
        }

        // ---- Cost centre budgets (134)

        public string SaveCCAssignedBudget(AssignCCBudget budget)
        {
            return Db.InTransaction(tx =>
            {
                // Either the code or the numeric id can identify the cost centre.
                string cc = (string)Db.Scalar("select cc_code from costcenters where cc_code = @CostCenter or cc_id = @CC_Id", new { budget.CostCenter, budget.CC_Id }, tx);
                // An existing budget for the code and year blocks a new one whatever its status,
                // including a rejected one.
                if (CCBudgetIdOf(cc, budget.Year, tx) != null)
                {
                    return "Budget already assigned to " + cc + " for " + budget.Year;
                }
                // The row starts pending, with its whole amount as balance because no DCA budget
                // exists yet. The returned id becomes the approval record.
                int id = (int)Db.Scalar(
                    @"insert into ccbudgets (cc_code, fyyear, budgetvalue, balancebudget, remarks, status, createdby)
                      values (@cc, @Year, @Amount, @Amount, @Remarks, @Pending, @Createdby) returning ccbudgetid",
                    new { cc, budget.Year, budget.Amount, budget.Remarks, Pending = Approvals.Pending, budget.Createdby }, tx);
                // Approvals.Start keys the workflow on operation 134 and the budget id as text,
                // and the status it returns replaces the pending one.
                string status = Approvals.Start(CCBudgetOp, id.ToString(), budget.Createdby, tx);
                Db.Execute("update ccbudgets set status = @status where ccbudgetid = @id", new { status, id }, tx);
                return "Submitted";
            });
        }

        /// <summary>
        /// Aliases the columns to the AssignCCBudget names. moid is a constant 134 so each row
        /// names its workflow, and the left join keeps budgets whose type has no cctypes row.
        /// </summary>
        private const string CCBudgetColumns =
            @"select b.ccbudgetid as budgetid, c.cc_id, b.cc_code as costcenter, c.cc_name, t.cctypeid, c.cc_type as cctype, c.cc_subtype as subtype,
                     b.fyyear as year, b.budgetvalue as amount, b.remarks, b.status, b.createdby, b.createddate as budgetcreationdate, 134 as moid
              from ccbudgets b join costcenters c on c.cc_code = b.cc_code left join cctypes t on t.cctypename = c.cc_type ";

        /// <summary>The budgets waiting for the role, and those returned to the user who submitted them.</summary>
        public List<AssignCCBudget> GetVerificationCCBudget(string roleid, string uid)
        {
            // Each budget is joined to its approval record and kept when pendingapprovals lists
            // the role for it, or when it was returned and this user submitted it. roleid and uid
            // arrive as numeric strings, and int.Parse throws on anything else.
            return Db.Query<AssignCCBudget>(CCBudgetColumns +
                @"join approvals a on a.moid = 134 and a.recordid = b.ccbudgetid::text
                  where exists(select 1 from pendingapprovals p where p.moid = 134 and p.recordid = a.recordid and p.roleid = @roleId)
                     or (a.status = 'Returned' and a.createdby = @user) order by b.ccbudgetid",
                new { roleId = int.Parse(roleid), user = UserNameOf(int.Parse(uid)) });
        }

        public AssignCCBudget GetCCBudgetbyId(int budgetid)
        {
            return Db.Single<AssignCCBudget>(CCBudgetColumns + "where b.ccbudgetid = @budgetid", new { budgetid });
        }

        /// <summary>The approver's decision (Action: Verified/Approved, Returned, Rejected); null when the budget is not waiting for the user's role.</summary>
        public string ApproveCostCenterBudget(AssignCCBudget approval)
        {
            // The role used for the decision is read from users by UID and is not taken from the
            // input.
            int roleId = (int)Db.Scalar("select roleid from users where uid = @UID", new { approval.UID });
            return Db.InTransaction(tx =>
            {
                // Decide records the action for the role and returns the new status; when it
                // returns null nothing is written.
                string status = Approvals.Decide(CCBudgetOp, approval.Budgetid.ToString(), roleId, approval.Action, approval.ApprovalNote, approval.Createdby, tx);
                if (status == null)
                {
                    return null;
                }
                // The budget takes the workflow status; once it is 'Active', the lookups and
                // SaveDcaBudgets treat it as approved.
                Db.Execute("update ccbudgets set status = @status, modifiedby = @Createdby, modifieddate = now() where ccbudgetid = @Budgetid",
                    new { status, approval.Createdby, approval.Budgetid }, tx);
                return BudgetOutcome(status);
            });
        }

        /// <summary>Corrects a returned budget and submits it again; null when it is not returned.</summary>
        public string UpdateCCBudget(AssignCCBudget updation)
        {
            return Db.InTransaction(tx =>
            {
                // Only a row in 'Returned' status is changed, and a null Year keeps the stored
                // year. The count of updated rows shows whether the budget was in that state.
                int count = Db.Execute(
                    @"update ccbudgets set fyyear = coalesce(@Year, fyyear), budgetvalue = @Amount, remarks = @Remarks, modifiedby = @Createdby, modifieddate = now()
                      where ccbudgetid = @Budgetid and status = 'Returned'",
                    new { updation.Year, updation.Amount, updation.Remarks, updation.Createdby, updation.Budgetid }, tx);
                if (count == 0)
                {
                    return null;
                }
                // The amount may have changed, so the balance is recomputed against the existing
                // DCA budgets before resubmission. Example: a new amount of 80000 with 30000 in
                // DCA budgets gives a balance of 50000.
                BudgetRebalance(updation.Budgetid, tx);
                // Approval is started again under operation 134 and the same id, and its status
                // replaces 'Returned'.
                string status = Approvals.Start(CCBudgetOp, updation.Budgetid.ToString(), updation.Createdby, tx);
                Db.Execute("update ccbudgets set status = @status where ccbudgetid = @Budgetid", new { status, updation.Budgetid }, tx);
                return "Submitted";
            });
        }

        // ---- DCA budgets (136, recorded per cost centre budget)

        public string SaveDCAAssignedBudget(DCABudgetDetails dcaBudgetAssigned)
        {
            // Form fields arrive as comma lists of codes and amounts and go straight to
            // SaveDcaBudgets.
            return SaveDcaBudgets(dcaBudgetAssigned.CCCode, dcaBudgetAssigned.FYyear, dcaBudgetAssigned.DCACode, dcaBudgetAssigned.DcaAmounts,
                dcaBudgetAssigned.Remarks, dcaBudgetAssigned.CreatedBy);
        }

        public string UpdateDCAAssignedBudget(UpdateDCABudget update)
        {
            // Takes the same path as a first assignment; SaveDcaBudgets upserts, so the two differ
            // only in the fields read.
            return SaveDcaBudgets(update.UCCCode, update.UFYyear, update.UDCACode, update.UDcaAmounts, update.URemarks, update.UCreatedBy);
        }

        public string AssignDCABudgetFromAmendment(AssignDCABudget assign)
        {
            // A null list is treated as empty, which gives empty code and amount lists.
            var rows = assign.DCABudgetDetails ?? new List<DCABudgetDetails>();
            // Amounts are written in the invariant culture because SaveDcaBudgets parses them in
            // the same culture; a comma decimal separator would otherwise split one amount into
            // two list entries.
            return SaveDcaBudgets(assign.CCCode, assign.FYyear, string.Join(",", rows.Select(r => r.DCACode)),
                string.Join(",", rows.Select(r => r.DCABudgetValue.ToString(CultureInfo.InvariantCulture))), assign.Remarks, assign.CreatedBy);
        }

        /// <summary>
        /// Sets the budgets of the account heads (codes and amounts as matching comma lists) in an approved cost centre budget,
        /// provided all its DCA budgets stay within it, and submits them for approval.
        /// </summary>
        private static string SaveDcaBudgets(string ccCode, string year, string codes, string amounts, string remarks, string createdBy)
        {
            // Splitting a null or empty list yields a single empty entry, which the pairing step
            // drops.
            string[] codeList = (codes ?? "").Split(',').Select(c => c.Trim()).ToArray();
            string[] amountList = (amounts ?? "").Split(',').Select(a => a.Trim()).ToArray();
            // Codes and amounts are paired by position, Zip stops at the shorter list, and pairs
            // with an empty side are dropped. Example: codes "D1, D2,D3" with amounts "100,,50"
            // give D1=100 and D3=50. decimal.Parse throws on non-numeric text before any
            // transaction starts.
            var pairs = codeList.Zip(amountList, (c, a) => new { c, a }).Where(p => p.c != "" && p.a != "")
                .Select(p => new { dcacode = p.c, amount = decimal.Parse(p.a, CultureInfo.InvariantCulture) }).ToList();
            return Db.InTransaction(tx =>
            {
                // Only an approved ('Active') cost centre budget can be split. Its id becomes the
                // approval record and its value is the upper limit.
                var budget = Db.Single<AssignDCABudget>("select ccbudgetid, budgetvalue as ccbudget from ccbudgets where cc_code = @ccCode and fyyear = @year and status = 'Active'",
                    new { ccCode, year }, tx);
                if (budget == null)
                {
                    return "No approved budget for " + ccCode + " in " + year;
                }
                // Sums the DCA budgets that this call does not replace: every non-rejected row of
                // the cost centre and year whose code is not among the submitted codes, or all of
                // them when none are submitted. Example: a limit of 100000, 60000 on other heads
                // and 30000 plus 15000 submitted gives 105000, so the save is refused.
                decimal others = Convert.ToDecimal(Db.Scalar(
                    @"select coalesce(sum(dcabudgetvalue), 0) from dcabudgets where cccode = @ccCode and fyyear = @year and status <> 'Rejected'
                      and dcacode <> all(@codes)", new { ccCode, year, codes = pairs.Select(p => p.dcacode).ToArray() }, tx));
                if (others + pairs.Sum(p => p.amount) > budget.CCBudget)
                {
                    return "DCA budgets exceed the cost center budget";
                }
                // Each pair is upserted on (cccode, dcacode, fyyear). A new row starts with its
                // balance equal to its value; an existing row keeps its consumption, so balance =
                // new value minus consumed, e.g. a value raised to 50000 with 12000 consumed
                // leaves 38000. Status '0' marks the rows of this submission.
                foreach (var p in pairs)
                {
                    Db.Execute(
                        @"insert into dcabudgets (cccode, dcacode, fyyear, dcabudgetvalue, dcabudgetbalance, remarks, status, createdby)
                          values (@ccCode, @dcacode, @year, @amount, @amount, @remarks, '0', @createdBy)
                          on conflict (cccode, dcacode, fyyear) do update set dcabudgetvalue = excluded.dcabudgetvalue,
                             dcabudgetbalance = excluded.dcabudgetvalue - dcabudgets.consumedbudget, remarks = excluded.remarks, status = '0',
                             modifiedby = @createdBy, modifieddate = now()",
                        new { ccCode, p.dcacode, year, p.amount, remarks, createdBy }, tx);
                }
                // One approval under operation 136, keyed by the cost centre budget id, covers all
                // its DCA budgets. Its status is then copied to the rows marked '0' and to any
                // previously returned rows.
                string status = Approvals.Start(DCABudgetOp, budget.CCBudgetId.ToString(), createdBy, tx);
                Db.Execute("update dcabudgets set status = @status where cccode = @ccCode and fyyear = @year and status in ('0', 'Returned')",
                    new { status, ccCode, year }, tx);
                // The balance is recomputed last so that the new pending rows count against the
                // cost centre's balance.
                BudgetRebalance(budget.CCBudgetId, tx);
                return "Submitted";
            });
        }

        /// <summary>The cost centres whose DCA budgets wait for the role, and those returned to the user who submitted them.</summary>
        public List<CCDetails> GetVerificationDCABudgets(string roleid, string uid)
        {
            // Uses the same rule as the other verification lists, on approval records of operation
            // 136 keyed by cost centre budget id.
            return Db.Query<CCDetails>(BudgetCCColumns.Replace("b.status", "a.status") +
                @"join approvals a on a.moid = 136 and a.recordid = b.ccbudgetid::text
                  where exists(select 1 from pendingapprovals p where p.moid = 136 and p.recordid = a.recordid and p.roleid = @roleId)
                     or (a.status = 'Returned' and a.createdby = @user) order by b.ccbudgetid",
                new { roleId = int.Parse(roleid), user = UserNameOf(int.Parse(uid)) });
        }

        /// <summary>
        /// Lists the DCA budget rows of one cost centre and year whose status is '0' or 'Returned',
        /// with moid fixed at 136 and the creation date formatted DD-MM-YYYY.
        /// </summary>
        private const string DcaBudgetRows =
            @"select x.dcabudgetid, x.dcacode, d.dcaname, x.cccode, c.cc_name as ccname, c.cc_type, x.fyyear, x.dcabudgetvalue, x.dcabudgetbalance,
                     x.consumedbudget, x.remarks, x.createdby, x.status as amendstatus, 136 as moid, to_char(x.createddate, 'DD-MM-YYYY') as dcabudgetcreationdate
              from dcabudgets x join costcenters c on c.cc_code = x.cccode left join dcas d on d.dcacode = x.dcacode
              where x.cccode = @ccCode and x.fyyear = @year and x.status in ('0', 'Returned') order by x.dcacode";

        public List<DCABudgetDetails> GetVerifyDCABudgetbyId(string ccCode, string year, string ccType, int roleid)
        {
            return Db.Query<DCABudgetDetails>(DcaBudgetRows, new { ccCode, year });
        }

        public AssignDCABudget GetDCABudgetUpdationbyId(string ccCode, string year, string ccType)
        {
            // The header comes from the cost centre budget in any status. When there is none, an
            // empty object is used so the row list can still be attached.
            AssignDCABudget budget = Db.Single<AssignDCABudget>(
                @"select b.ccbudgetid, b.cc_code as cccode, b.fyyear, c.cc_type as cctype, coalesce(t.cctypeid, 0) as cctypeid, b.remarks,
                         b.budgetvalue as ccbudget, b.balancebudget as ccbudgetbalance
                  from ccbudgets b join costcenters c on c.cc_code = b.cc_code left join cctypes t on t.cctypename = c.cc_type
                  where b.cc_code = @ccCode and b.fyyear = @year", new { ccCode, year }) ?? new AssignDCABudget();
            budget.DCABudgetDetails = Db.Query<DCABudgetDetails>(DcaBudgetRows, new { ccCode, year });
            return budget;
        }

        /// <summary>The approver's decision on the DCA budgets of a cost centre and year; null when they are not waiting for the role.</summary>
        public string ApproveDCABudget(DCABudgetDetails approve)
        {
            return Db.InTransaction(tx =>
            {
                // The cost centre budget id is the approval record for operation 136. With no
                // budget for the code and year, Decide is not called and the result is null.
                object id = CCBudgetIdOf(approve.CCCode, approve.FYyear, tx);
                string status = id == null ? null
                    : Approvals.Decide(DCABudgetOp, id.ToString(), approve.RoleId, approve.Action, approve.ApprovalNote, approve.CreatedBy, tx);
                if (status == null)
                {
                    return null;
                }
                // Only rows whose status is '0' take the new status.
                Db.Execute("update dcabudgets set status = @status, modifiedby = @CreatedBy, modifieddate = now() where cccode = @CCCode and fyyear = @FYyear and status = '0'",
                    new { status, approve.CreatedBy, approve.CCCode, approve.FYyear }, tx);
                // The balance is recomputed so that rows now marked 'Rejected' stop counting
                // against the cost centre budget.
                BudgetRebalance((int)id, tx);
                return BudgetOutcome(status);
            });
        }

        // ---- Cost centre budget amendments (140, per amendment)

        private static decimal AmendDelta(string type, decimal value)
        {
            // Gives the signed change: a Subtraction of 5000 gives -5000, and any other type gives
            // +5000.
            return type == Subtraction ? -value : value;
        }

        public string SaveCCAmendBudget(AmendCCBudget amend)
        {
            return Db.InTransaction(tx =>
            {
                // The approved budget is found by its id or by code and year; either key is
                // enough.
                AmendCCBudget budget = Db.Single<AmendCCBudget>(
                    @"select ccbudgetid as budgetid, budgetvalue as oldbudget, balancebudget as oldbudgetbalance from ccbudgets
                      where (ccbudgetid = @BudgetId or (cc_code = @CCCode and fyyear = @FYYear)) and status = 'Active'",
                    new { amend.BudgetId, amend.CCCode, amend.FYYear }, tx);
                if (budget == null)
                {
                    return "No approved budget for " + amend.CCCode + " in " + amend.FYYear;
                }
                decimal delta = AmendDelta(amend.AmendmentType, amend.AmendedValue);
                // A subtraction may not take the balance below zero, while additions always pass.
                // Example: a balance of 20000 and a subtraction of 25000 gives -5000, so the
                // amendment is refused.
                if (budget.OldBudgetBalance + delta < 0)
                {
                    return "Amendment exceeds the balance budget of the cost center";
                }
                // Stores the budget and balance before the change and the projected values after
                // it. The type is normalised so only 'Subtraction' or 'Addition' is saved.
                int id = (int)Db.Scalar(
                    @"insert into ccbudgetamendments (budgetid, amendmenttype, amendedvalue, oldbudget, oldbudgetbalance, newbudget, newbudgetbalance, status, createdby)
                      values (@BudgetId, @AmendmentType, @AmendedValue, @OldBudget, @OldBudgetBalance, @NewBudget, @NewBudgetBalance, @Pending, @CreatedBy)
                      returning ccbudgetamendmentid",
                    new
                    {
                        budget.BudgetId, AmendmentType = amend.AmendmentType == Subtraction ? Subtraction : "Addition", amend.AmendedValue,
                        budget.OldBudget, budget.OldBudgetBalance, NewBudget = budget.OldBudget + delta, NewBudgetBalance = budget.OldBudgetBalance + delta,
                        Pending = Approvals.Pending, amend.CreatedBy
                    }, tx);
                SubmitCCAmend(id, amend.CreatedBy, tx);
                return "Submitted";
            });
        }

        private static void SubmitCCAmend(int id, string createdBy, NpgsqlTransaction tx)
        {
            // Each cost centre amendment is its own approval record under operation 140, keyed by
            // the amendment id.
            string status = Approvals.Start(CCBudgetAmendOp, id.ToString(), createdBy, tx);
            SetCCAmendStatus(id, status, createdBy, tx);
        }

        /// <summary>Stores the amendment's status; an approved one changes the cost centre's budget and balance.</summary>
        private static void SetCCAmendStatus(int id, string status, string by, NpgsqlTransaction tx)
        {
            // Only an approved amendment moves money. Budget and balance both shift by the signed
            // amount read from the stored row, e.g. 100000 and 40000 with an addition of 10000
            // become 110000 and 50000. The amendment's new values are then overwritten with the
            // actual results, which can differ from the earlier projection if the budget changed
            // in between.
            if (status == Approvals.Active)
            {
                Db.Execute(
                    @"update ccbudgets b set budgetvalue = b.budgetvalue + s.delta, balancebudget = b.balancebudget + s.delta, modifiedby = @by, modifieddate = now()
                      from (select budgetid, case when amendmenttype = 'Subtraction' then -amendedvalue else amendedvalue end as delta
                            from ccbudgetamendments where ccbudgetamendmentid = @id) s where b.ccbudgetid = s.budgetid",
                    new { id, by }, tx);
                Db.Execute(
                    @"update ccbudgetamendments m set newbudget = b.budgetvalue, newbudgetbalance = b.balancebudget from ccbudgets b
                      where b.ccbudgetid = m.budgetid and m.ccbudgetamendmentid = @id", new { id }, tx);
            }
            // The status is stored for every outcome, whether approved or not.
            Db.Execute("update ccbudgetamendments set status = @status, modifiedby = @by, modifieddate = now() where ccbudgetamendmentid = @id",
                new { status, by, id }, tx);
        }

        /// <summary>
        /// Column set for the amendment lists. oldmendedvalue repeats amendedvalue, amendmentdate
        /// repeats createddate, and moid is fixed at 140.
        /// </summary>
        private const string CCAmendColumns =
            @"select m.ccbudgetamendmentid, m.budgetid, b.cc_code as cccode, c.cc_name as ccname, c.cc_type as cctype, c.cc_subtype as subtype, b.fyyear,
                     m.amendmenttype, m.amendedvalue, m.amendedvalue as oldmendedvalue, m.oldbudget, m.oldbudgetbalance, m.newbudget, m.newbudgetbalance,
                     m.status, m.createdby, m.createddate, m.createddate as amendmentdate, 140 as moid
              from ccbudgetamendments m join ccbudgets b on b.ccbudgetid = m.budgetid join costcenters c on c.cc_code = b.cc_code ";

        public List<AmendCCBudget> GetApprovalCCAmendBudgetCDetails(string roleid, string uid)
        {
            // Uses the same pending-for-role or returned-to-user rule as the other lists, on
            // approval records of operation 140 keyed by amendment id.
            return Db.Query<AmendCCBudget>(CCAmendColumns +
                @"join approvals a on a.moid = 140 and a.recordid = m.ccbudgetamendmentid::text
                  where exists(select 1 from pendingapprovals p where p.moid = 140 and p.recordid = a.recordid and p.roleid = @roleId)
                     or (a.status = 'Returned' and a.createdby = @user) order by m.ccbudgetamendmentid",
                new { roleId = int.Parse(roleid), user = UserNameOf(int.Parse(uid)) });
        }

        public AmendCCBudget GetApprovalCCAmendBudgetById(int amedBudgetid, string amendType)
        {
            return Db.Single<AmendCCBudget>(CCAmendColumns + "where m.ccbudgetamendmentid = @amedBudgetid", new { amedBudgetid });
        }

        /// <summary>The approver's decision (VerificationType: Verified/Approved, Returned, Rejected); null when it is not waiting for the role.</summary>
        public string ApproveCostCenterBudgetAmend(AmendCCBudget ccAmend)
        {
            return Db.InTransaction(tx =>
            {
                // The decision is read from VerificationType rather than Action, and the role
                // comes from the input.
                string status = Approvals.Decide(CCBudgetAmendOp, ccAmend.CCBudgetAmendmentid.ToString(), ccAmend.RoleId, ccAmend.VerificationType,
                    ccAmend.ApprovalNote, ccAmend.CreatedBy, tx);
                if (status == null)
                {
                    return null;
                }
                // For an approved decision, SetCCAmendStatus also applies the change to the cost
                // centre budget.
                SetCCAmendStatus(ccAmend.CCBudgetAmendmentid, status, ccAmend.CreatedBy, tx);
                return BudgetOutcome(status);
            });
        }

        /// <summary>Corrects a returned amendment and submits it again; null when it is not returned.</summary>
        public string UpdateCCAmendBudget(AmendCCBudget amend)
        {
            return Db.InTransaction(tx =>
            {
                // Reads the cost centre's current balance, but only when the amendment is
                // 'Returned'; null means there is nothing to correct.
                decimal? balance = (decimal?)Db.Scalar(
                    @"select b.balancebudget from ccbudgetamendments m join ccbudgets b on b.ccbudgetid = m.budgetid
                      where m.ccbudgetamendmentid = @CCBudgetAmendmentid and m.status = 'Returned'", new { amend.CCBudgetAmendmentid }, tx);
                if (balance == null)
                {
                    return null;
                }
                // The check uses today's balance, not the balance stored when the amendment was
                // first submitted.
                if (balance + AmendDelta(amend.AmendmentType, amend.AmendedValue) < 0)
                {
                    return "Amendment exceeds the balance budget of the cost center";
                }
                // The projection is rebuilt from the stored old values, which are not refreshed
                // here. Example: old values 100000 and 40000 with a subtraction of 15000 give
                // 85000 and 25000.
                Db.Execute(
                    @"update ccbudgetamendments set amendmenttype = @type, amendedvalue = @AmendedValue, newbudget = oldbudget + @delta,
                         newbudgetbalance = oldbudgetbalance + @delta where ccbudgetamendmentid = @CCBudgetAmendmentid",
                    new { type = amend.AmendmentType == Subtraction ? Subtraction : "Addition", amend.AmendedValue,
                          delta = AmendDelta(amend.AmendmentType, amend.AmendedValue), amend.CCBudgetAmendmentid }, tx);
                SubmitCCAmend(amend.CCBudgetAmendmentid, amend.CreatedBy, tx);
                return "Submitted";
            });
        }

        // ---- DCA budget amendments: staged ('Temp'), then submitted per cost centre budget (142)

        private const string DcaAmendColumns =
            @"select m.dcabudgetamendmentid, b.cc_code as cccode, c.cc_name as ccname, b.fyyear, m.dcacode, d.dcaname, m.amendmenttype, m.amendedvalue,
                     m.status, m.createdby, m.createddate, m.createddate as amendmentdate, m.ccbudgetid, x.dcabudgetid, x.dcabudgetvalue as dcabudget,
                     x.dcabudgetbalance, b.balancebudget as ccbalance, b.budgetvalue as ccbudget
              from dcabudgetamendments m join ccbudgets b on b.ccbudgetid = m.ccbudgetid join costcenters c on c.cc_code = b.cc_code
                   left join dcas d on d.dcacode = m.dcacode left join dcabudgets x on x.cccode = b.cc_code and x.fyyear = b.fyyear and x.dcacode = m.dcacode ";

        /// <summary>The account heads of a cost centre with an approved budget and no amendment staged or waiting.</summary>
        public List<DCA> GetUnAmendedDCAByCCID(string ccCode, string cctype, string subType, string fnYear)
        {
            // Returns account heads with an approved DCA budget in the cost centre (and year, when
            // given) that have no amendment in 'Temp' or '0' for the same cost centre budget.
            // distinct merges a head budgeted in several years.
            return Db.Query<DCA>(
                @"select distinct d.dcaid, d.dcacode, d.dcaid::text as dcaidstr from dcabudgets x join dcas d on d.dcacode = x.dcacode
                  join ccbudgets b on b.cc_code = x.cccode and b.fyyear = x.fyyear
                  where x.cccode = @ccCode and (@fnYear::text is null or x.fyyear = @fnYear) and x.status = 'Active'
                    and not exists(select 1 from dcabudgetamendments m where m.ccbudgetid = b.ccbudgetid and m.dcacode = x.dcacode and m.status in ('Temp', '0'))
                  order by d.dcacode", new { ccCode, fnYear = BudgetFilter(fnYear) });
        }

        private static int InsertDcaAmend(AmendDCABudget amend, string status, NpgsqlTransaction tx)
        {
            // Inserting through a select on ccbudgets attaches the amendment to an approved
            // budget, matched by code and year or by CCBudgetId. The row whose id equals
            // CCBudgetId is preferred, because true sorts first under desc. When nothing matches
            // no row is inserted and the result falls back to 0.
            return Db.Scalar(
                @"insert into dcabudgetamendments (ccbudgetid, dcacode, amendmenttype, amendedvalue, status, createdby)
                  select ccbudgetid, @DCACode, @type, @AmendedValue, @status, @CreatedBy from ccbudgets
                  where ((cc_code = @CCCode and fyyear = @FYYear) or ccbudgetid = @CCBudgetId) and status = 'Active' order by ccbudgetid = @CCBudgetId desc limit 1
                  returning dcabudgetamendmentid",
                new { amend.DCACode, type = amend.AmendmentType == Subtraction ? Subtraction : "Addition", amend.AmendedValue, status, amend.CreatedBy,
                      amend.CCCode, amend.FYYear, amend.CCBudgetId }, tx) as int? ?? 0;
        }

        public bool AmendDCABudgetTemp(AmendDCABudget amend)
        {
            // Returns true when a staged row was created.
            return Db.InTransaction(tx => InsertDcaAmend(amend, "Temp", tx) > 0);
        }

        public List<AmendDCABudget> GetAmendedDCA(string cccode)
        {
            // Returns the staged rows of the cost centre across all years.
            return Db.Query<AmendDCABudget>(DcaAmendColumns + "where b.cc_code = @cccode and m.status = 'Temp' order by m.dcabudgetamendmentid", new { cccode });
        }

        public bool DeleteDCAAmendBudget(AmendDCABudget amend)
        {
            // Only staged rows can be deleted, and the result shows whether one was.
            return Db.Execute("delete from dcabudgetamendments where dcabudgetamendmentid = @DCABudgetAmendmentId and status = 'Temp'",
                new { amend.DCABudgetAmendmentId }) > 0;
        }

        public string SaveSingleDCAAmendBudget(AmendDCABudget amend)
        {
            return Db.InTransaction(tx =>
            {
                // The amendment is staged first so SubmitDcaAmends can find it by id; 0 means no
                // approved budget matched.
                int id = InsertDcaAmend(amend, "Temp", tx);
                if (id == 0)
                {
                    return "No approved budget for " + amend.CCCode + " in " + amend.FYYear;
                }
                // The cost centre budget id is read back from the new row because InsertDcaAmend
                // may have chosen the budget by code and year.
                string result = SubmitDcaAmends((int)Db.Scalar("select ccbudgetid from dcabudgetamendments where dcabudgetamendmentid = @id", new { id }, tx),
                    new[] { id }, amend.CreatedBy, tx);
                // When a check fails, SubmitDcaAmends puts the row back to 'Temp', and it is then
                // deleted, so a failed single amendment leaves nothing staged.
                if (result != "Submitted")
                {
                    Db.Execute("delete from dcabudgetamendments where dcabudgetamendmentid = @id", new { id }, tx);
                }
                return result;
            });
        }

        /// <summary>Submits the staged amendments of a cost centre (those in AmendIDs, else all of them).</summary>
        public string MultipleDCAAmend(AmendDCABudget amend)
        {
            return Db.InTransaction(tx =>
            {
                // Returns the staged rows of the cost centre, across every year when FYYear is
                // filtered out.
                List<AmendDCABudget> staged = Db.Query<AmendDCABudget>(DcaAmendColumns + "where b.cc_code = @CCCode and (@FYYear::text is null or b.fyyear = @FYYear) and m.status = 'Temp'",
                    new { amend.CCCode, FYYear = BudgetFilter(amend.FYYear) }, tx);
                // AmendIDs is an optional comma list of amendment ids, and int.Parse throws on a
                // non-numeric entry. When ids are given, only those staged rows are kept.
                var ids = (amend.AmendIDs ?? "").Split(',').Where(s => s.Trim() != "").Select(s => int.Parse(s.Trim())).ToList();
                if (ids.Count > 0)
                {
                    staged = staged.Where(s => ids.Contains(s.DCABudgetAmendmentId)).ToList();
                }
                if (staged.Count == 0)
                {
                    return "No amendments to submit";
                }
                string result = null;
                // Amendments are submitted per cost centre budget with one approval each; the text
                // returned is that of the last group processed.
                foreach (var group in staged.GroupBy(s => s.CCBudgetId))
                {
                    result = SubmitDcaAmends(group.Key, group.Select(s => s.DCABudgetAmendmentId).ToArray(), amend.CreatedBy, tx);
                }
                return result;
            });
        }

        /// <summary>
        /// Submits amendments of one cost centre budget for approval, provided the additions waiting fit in the cost centre's balance
        /// and the subtractions fit in the account heads' budget balances.
        /// </summary>
        private static string SubmitDcaAmends(int ccBudgetId, int[] ids, string createdBy, NpgsqlTransaction tx)
        {
            // Marks the chosen rows '0' so the check below sees them together with any rows of the
            // same budget already in '0'.
            Db.Execute("update dcabudgetamendments set status = '0' where dcabudgetamendmentid = any(@ids)", new { ids }, tx);
            // Two checks run over all '0' rows of the budget. Total additions must not exceed the
            // cost centre balance; e.g. a balance of 20000 against additions of 15000 and 8000
            // fails. Each head's total subtractions must not exceed its DCA balance, and a head
            // without a DCA budget fails outright. With no additions the sum is null and the first
            // check does not fire; the case gives null when both pass.
            string fault = (string)Db.Scalar(
                @"select case when sum(m.amendedvalue) filter (where m.amendmenttype = 'Addition') > max(b.balancebudget) then 'Additions exceed the balance budget of the cost center'
                              when bool_or(x.dcabudgetbalance < s.taken or x.dcabudgetid is null) then 'Amendment exceeds the balance budget of the DCA' end
                  from dcabudgetamendments m join ccbudgets b on b.ccbudgetid = m.ccbudgetid
                  join (select dcacode, coalesce(sum(amendedvalue) filter (where amendmenttype = 'Subtraction'), 0) as taken
                        from dcabudgetamendments where ccbudgetid = @ccBudgetId and status = '0' group by dcacode) s on s.dcacode = m.dcacode
                  left join dcabudgets x on x.cccode = b.cc_code and x.fyyear = b.fyyear and x.dcacode = m.dcacode
                  where m.ccbudgetid = @ccBudgetId and m.status = '0'", new { ccBudgetId }, tx);
            if (fault != null)
            {
                // On failure the chosen rows go back to 'Temp' and the message is returned;
                // callers that need another state set it themselves.
                Db.Execute("update dcabudgetamendments set status = 'Temp' where dcabudgetamendmentid = any(@ids)", new { ids }, tx);
                return fault;
            }
            // One approval per cost centre budget runs under operation 142, keyed by the budget
            // id, and its status is then applied to the '0' rows.
            string status = Approvals.Start(DCABudgetAmendOp, ccBudgetId.ToString(), createdBy, tx);
            SetDcaAmendStatus(ccBudgetId, status, tx);
            return "Submitted";
        }

        /// <summary>Stores the status of the amendments waiting; approved ones change the account heads' budgets and the cost centre's balance.</summary>
        private static void SetDcaAmendStatus(int ccBudgetId, string status, NpgsqlTransaction tx)
        {
            // On approval each head's amendments are netted and added to both its value and its
            // balance. Example: +10000 and -4000 on one head give +6000.
            if (status == Approvals.Active)
            {
                Db.Execute(
                    @"update dcabudgets x set dcabudgetvalue = x.dcabudgetvalue + s.delta, dcabudgetbalance = x.dcabudgetbalance + s.delta, modifieddate = now()
                      from ccbudgets b, (select dcacode, sum(case when amendmenttype = 'Subtraction' then -amendedvalue else amendedvalue end) as delta
                            from dcabudgetamendments where ccbudgetid = @ccBudgetId and status = '0' group by dcacode) s
                      where b.ccbudgetid = @ccBudgetId and x.cccode = b.cc_code and x.fyyear = b.fyyear and x.dcacode = s.dcacode",
                    new { ccBudgetId }, tx);
            }
            // All '0' rows of the budget take the status, whether or not it is an approval.
            Db.Execute("update dcabudgetamendments set status = @status where ccbudgetid = @ccBudgetId and status = '0'", new { status, ccBudgetId }, tx);
            // The cost centre balance is recomputed from the changed DCA values, so approved
            // additions lower it and subtractions raise it.
            BudgetRebalance(ccBudgetId, tx);
        }

        /// <summary>
        /// Summarises the amendments of each cost centre budget whose status equals the 142
        /// approval's status, linking the approval to the budget by its id as text. Additions,
        /// subtractions and their signed total are returned as text.
        /// </summary>
        private const string DcaAmendSummary =
            @"select b.ccbudgetid, b.cc_code as cccode, c.cc_name as ccname, c.cc_type, c.cc_subtype as subtype, b.fyyear, m.status, 142 as moid,
                     b.budgetvalue as ccbudget, b.balancebudget as ccbalance, to_char(max(m.createddate), 'DD-MM-YYYY') as amddate, a.createdby,
                     coalesce(sum(m.amendedvalue) filter (where m.amendmenttype = 'Addition'), 0)::text as dcaaddition,
                     coalesce(sum(m.amendedvalue) filter (where m.amendmenttype = 'Subtraction'), 0)::text as dcasubstraction,
                     sum(case when m.amendmenttype = 'Subtraction' then -m.amendedvalue else m.amendedvalue end)::text as totalamdvalue
              from approvals a join ccbudgets b on b.ccbudgetid::text = a.recordid join costcenters c on c.cc_code = b.cc_code
                   join dcabudgetamendments m on m.ccbudgetid = b.ccbudgetid and m.status = a.status
              where a.moid = 142 ";

        /// <summary>
        /// Appended after any extra conditions; grouping by budget and status gives one row per
        /// budget and status.
        /// </summary>
        private const string DcaAmendGroup = " group by b.ccbudgetid, c.cc_id, m.status, a.createdby order by b.ccbudgetid";

        /// <summary>The cost centres whose DCA amendments wait for the role, and those returned to the user who submitted them.</summary>
        public List<AmendDCABudget> GetVerificationDCAAmends(string roleid, string uid)
        {
            // The pending-for-role or returned-to-user condition is added ahead of the grouping.
            return Db.Query<AmendDCABudget>(DcaAmendSummary +
                @"and (exists(select 1 from pendingapprovals p where p.moid = 142 and p.recordid = a.recordid and p.roleid = @roleId)
                       or (a.status = 'Returned' and a.createdby = @user))" + DcaAmendGroup,
                new { roleId = int.Parse(roleid), user = UserNameOf(int.Parse(uid)) });
        }

        public AmendDCABudget GetVerifyDCABudgetAmendbyId(string ccCode, string fyear, string ctype, string status)
        {
            return Db.Single<AmendDCABudget>(DcaAmendSummary + "and b.cc_code = @ccCode and b.fyyear = @fyear" + DcaAmendGroup, new { ccCode, fyear });
        }

        public List<AmendDCABudgetGrid> GetDCABudgetAmendgrid(string ccCode, string fyear, string status)
        {
            // Returns per-head totals of additions and subtractions whose status matches the 142
            // approval's status for the code and year.
            return Db.Query<AmendDCABudgetGrid>(
                @"select m.dcacode as adca, d.dcaname as adcaname,
                         coalesce(sum(m.amendedvalue) filter (where m.amendmenttype = 'Addition'), 0)::text as aaddition,
                         coalesce(sum(m.amendedvalue) filter (where m.amendmenttype = 'Subtraction'), 0)::text as asubstraction
                  from approvals a join ccbudgets b on b.ccbudgetid::text = a.recordid join dcabudgetamendments m on m.ccbudgetid = b.ccbudgetid and m.status = a.status
                       left join dcas d on d.dcacode = m.dcacode
                  where a.moid = 142 and b.cc_code = @ccCode and b.fyyear = @fyear group by m.dcacode, d.dcaname order by m.dcacode", new { ccCode, fyear });
        }

        /// <summary>The approver's decision on the amendments of a cost centre and year; null when they are not waiting for the role.</summary>
        public string ApproveDCABudgetAmend(AmendDCABudget approve)
        {
            return Db.InTransaction(tx =>
            {
                // As in ApproveDCABudget, the cost centre budget id keys the approval, and a
                // missing budget gives null without calling Decide.
                object id = CCBudgetIdOf(approve.CCCode, approve.FYYear, tx);
                string status = id == null ? null
                    : Approvals.Decide(DCABudgetAmendOp, id.ToString(), approve.RoleId, approve.Action, approve.ApprovalNote, approve.CreatedBy, tx);
                if (status == null)
                {
                    return null;
                }
                // The status, and for an approval the budget changes, are applied through
                // SetDcaAmendStatus.
                SetDcaAmendStatus((int)id, status, tx);
                return BudgetOutcome(status);
            });
        }

        /// <summary>Corrects a returned amendment (when one is given) and submits the returned amendments of the cost centre again.</summary>
        public string UpdateApprovalDCABudgetAmend(AmendDCABudget amend)
        {
            return Db.InTransaction(tx =>
            {
                // Resubmission covers every 'Returned' amendment of the cost centre budget; if
                // there are none the result is null.
                object id = CCBudgetIdOf(amend.CCCode, amend.FYYear, tx);
                int[] ids = Db.Query<AmendDCABudget>("select dcabudgetamendmentid from dcabudgetamendments where ccbudgetid = @id and status = 'Returned'",
                    new { id }, tx).Select(a => a.DCABudgetAmendmentId).ToArray();
                if (ids.Length == 0)
                {
                    return null;
                }
                // The given amendment is corrected only if it is one of the returned ones; any
                // other id is ignored.
                if (ids.Contains(amend.DCABudgetAmendmentId))
                {
                    Db.Execute("update dcabudgetamendments set amendmenttype = @type, amendedvalue = @AmendedValue where dcabudgetamendmentid = @DCABudgetAmendmentId",
                        new { type = amend.AmendmentType == Subtraction ? Subtraction : "Addition", amend.AmendedValue, amend.DCABudgetAmendmentId }, tx);
                }
                // The resubmission is recorded under the submitter stored on the 142 approval
                // record, not under the caller.
                string createdBy = (string)Db.Scalar("select createdby from approvals where moid = 142 and recordid = @id::text", new { id }, tx);
                string result = SubmitDcaAmends((int)id, ids, createdBy, tx);
                if (result != "Submitted")
                {
                    // SubmitDcaAmends resets failed rows to 'Temp', so they are put back to
                    // 'Returned' to stay in the returned list.
                    Db.Execute("update dcabudgetamendments set status = 'Returned' where dcabudgetamendmentid = any(@ids)", new { ids }, tx);
                }
                return result;
            });
        }
    }
}
