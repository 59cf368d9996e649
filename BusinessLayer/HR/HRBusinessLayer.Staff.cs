/*
 * Keeps the HR staff registration: lookups for the entry form, the save, edit and approval of a
 * registration, and the reads that rebuild it for display. SaveStaffRegistration inserts a row to
 * get its reference number, fills it through the shared StaffColumns list and Columns object, then
 * replaces its detail lists, documents and salary heads with SaveDetails and SaveSalary. It then
 * starts the approval through Approvals and stores the status that comes back.
 * UpdateStaffRegistration and ApproveStaffRegistration do their work in one Db.InTransaction call
 * in the same way. On the read side, GetStaffDetailsbyRefNo and GetSalaryHeadsForCategory both
 * pass salary heads through Salary, which builds totals and a side-by-side earning and deduction
 * layout.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// HR staff records: the employee registration with its detail lists, documents and salary heads, approved through
    /// master operation 400; the last approval gives the employee a sign-in. Saves answer "Submited" as the callers expect.
    /// </summary>
    public partial class HRBusinessLayer
    {
        /// <summary>
        /// The same number keys the pendingapprovals rows read by GetVerificationStaff and the
        /// choices read by GetVerificationStaffDatabyId, so those rows must carry this operation
        /// id.
        /// </summary>
        private const int StaffRegistration = 400;
        /// <summary>
        /// Each of the three saves returns this string on success. ApproveStaffRegistration returns
        /// null instead when the registration is not waiting for the role.
        /// </summary>
        private const string Submited = "Submited";

        public List<UserRole> GetUserRoles()
        {
            // Only roles with status Active are listed, ordered by their id.
            return Db.Query<UserRole>("select roleid, rolecode, rolename, applicableforcc from userroles where status = 'Active' order by roleid");
        }

        public List<EmpDepartments> GetAllDeparments()
        {
            // Only active departments are listed, sorted by name for the picker.
            return Db.Query<EmpDepartments>("select departmentid, departmentname, status, createdby from departments where status = 'Active' order by departmentname");
        }

        public List<EmpDegrees> GetEmpDegrees()
        {
            return Db.Query<EmpDegrees>("select degreename from empdegrees order by degreename");
        }

        public List<EmpDocuments> GetEmpDocuments()
        {
            return Db.Query<EmpDocuments>("select documentname from empdocuments order by documentname");
        }

        /// <summary>The active staff of the category the given category reports to.</summary>
        public List<ReporttoEmp> GetReportToEmpid(int categoryId)
        {
            // The join picks the staff whose own category is the reporttoid of the given category.
            // For example, if category 5 reports to category 2, this lists the active staff of
            // category 2 by first name.
            return Db.Query<ReporttoEmp>(
                @"select e.emprefno, e.firstname from employeeregistrations e join empcategorys c on c.reporttoid = e.categoryid
                  where c.categoryid = @categoryId and e.status = 'Active' order by e.firstname", new { categoryId });
        }

        /// <summary>"Exist" when an active staff member is there to report to; the first one has none.</summary>
        public string CheckReportToForFirstUser()
        {
            // An exists query always yields one boolean row, so the cast holds. Any active
            // registration of any category counts, so only a database with none answers
            // "NotExist".
            return (bool)Db.Scalar("select exists(select 1 from employeeregistrations where status = 'Active')") ? "Exist" : "NotExist";
        }

        public StaffSalaryAccessRoleData GetStaffSalaryAccessRole()
        {
            // When no access role is configured, a placeholder with RoleName "NotConfigured" and a
            // default RoleId comes back. GetVerificationStaffDatabyId compares that RoleId with
            // the caller's role.
            return Db.Single<StaffSalaryAccessRoleData>("select r.roleid, r.rolename from staffsalaryaccessrole a join userroles r on r.roleid = a.roleid")
                ?? new StaffSalaryAccessRoleData { RoleName = "NotConfigured" };
        }

        /// <summary>Staff who left (not active) of the category whose name starts with the prefix, to join again.</summary>
        public List<EmployeeRegistration> GetOldEmpForRejoin(string category, string prefix)
        {
            // The category is compared as text, so the string is passed as given. The prefix is
            // matched case-insensitively at the start of the first name, and any % or _ inside it
            // act as ilike wildcards.
            return Db.Query<EmployeeRegistration>(
                "select * from employeeregistrationview where categoryid::text = @category and status = 'Left' and firstname ilike @prefix || '%' order by firstname", new { category, prefix });
        }

        /// <summary>The salary rule of the category in the state of the cost centre: RuleStatus null when there is none.</summary>
        public CategorySalaryRuleData CheckSalaryRuleForStaffCategory(int categoryId, string joiningCostCenter)
        {
            // The rule is found by joining the cost centre to the rule through the state, and
            // basic is the amount of the head named Basic, or 0 without one. With no matching
            // rule, an empty object with a null RuleStatus is returned, and
            // GetSalaryHeadsForCategory tests exactly that.
            return Db.Single<CategorySalaryRuleData>(
                @"select r.stateid, 'RuleExist' as rulestatus, coalesce((select h.amount from staffsalaryheads h where h.salaryruleid = r.salaryruleid and h.headname = 'Basic'), 0) as basic
                  from staffsalaryrules r join costcenters c on c.stateid = r.stateid where r.categoryid = @categoryId and c.cc_code = @joiningCostCenter",
                new { categoryId, joiningCostCenter }) ?? new CategorySalaryRuleData();
        }

        /// <summary>The category's salary heads in the cost centre's state, percentages worked out on the Basic head.</summary>
        public EmpSalaryRuleData GetSalaryHeadsForCategory(int categoryId, string joiningCostCenter)
        {
            var rule = CheckSalaryRuleForStaffCategory(categoryId, joiningCostCenter);
            // Without a rule, Salary still builds a full result with empty lists and totals of
            // "0.00".
            if (rule.RuleStatus == null)
                return Salary(new List<StaffSalaryHeads>(), "RuleNotExist", 0);
            // Percentage heads are worked out on the Basic amount and rounded to two places; other
            // heads keep their own amount. For example, basic 20000 and HRA at 40 gives 8000.00.
            // Ordering by headtype descending puts Earning, then Deduction, then Bonus.
            var heads = Db.Query<StaffSalaryHeads>(
                @"select h.headname, h.headtype, h.type, h.amount::text as amount, case when h.type = 'Percentage' then round(@basic * h.amount / 100, 2) else h.amount end as staffamount, @basic as basic
                  from staffsalaryheads h join staffsalaryrules r on r.salaryruleid = h.salaryruleid join costcenters c on c.stateid = r.stateid
                  where r.categoryid = @categoryId and c.cc_code = @joiningCostCenter order by h.headtype desc, h.headname", new { basic = rule.Basic, categoryId, joiningCostCenter });
            return Salary(heads, "RuleExist", rule.Basic);
        }

        /// <summary>
        /// Splits the heads by type. Gross sums the earnings and the deduction total sums the
        /// deductions; bonus heads are listed but left out of both totals, and heads of any other
        /// type appear in no list. AllSalaryHeadList pairs the earnings and deductions by position
        /// into as many rows as the longer list. For example, 3 earnings and 1 deduction give 3
        /// rows, where rows 2 and 3 have a null deduction name and 0 amount, and MaxHeadCountType
        /// is "Earning" (a tie also gives "Earning").
        /// </summary>
        private static EmpSalaryRuleData Salary(List<StaffSalaryHeads> heads, string status, decimal basic)
        {
            var earnings = heads.Where(h => h.HeadType == "Earning").ToList();
            var deductions = heads.Where(h => h.HeadType == "Deduction").ToList();
            decimal gross = earnings.Sum(h => h.StaffAmount), deducted = deductions.Sum(h => h.StaffAmount);
            int count = System.Math.Max(earnings.Count, deductions.Count);
            return new EmpSalaryRuleData
            {
                RuleStatus = status, Basic = basic, EarningSalaryHeadList = earnings, DeductionSalaryHeadList = deductions,
                BonusSalaryHeadList = heads.Where(h => h.HeadType == "Bonus").ToList(),
                GrossAmount = gross.ToString("0.00", CultureInfo.InvariantCulture), TotalDeduction = deducted.ToString("0.00", CultureInfo.InvariantCulture),
                NetAmount = (gross - deducted).ToString("0.00", CultureInfo.InvariantCulture), MaxHeadCount = count,
                MaxHeadCountType = earnings.Count >= deductions.Count ? "Earning" : "Deduction",
                AllSalaryHeadList = Enumerable.Range(0, count).Select(i => new StaffSalaryHeadDesignList
                {
                    EarningHeadName = i < earnings.Count ? earnings[i].HeadName : null, EarningHeadAmount = i < earnings.Count ? earnings[i].StaffAmount : 0,
                    EarningAmountType = i < earnings.Count ? earnings[i].Type : null, DeductionHeadName = i < deductions.Count ? deductions[i].HeadName : null,
                    DeductionHeadAmount = i < deductions.Count ? deductions[i].StaffAmount : 0, DeductionAmountType = i < deductions.Count ? deductions[i].Type : null
                }).ToList()
            };
        }

        /// <summary>
        /// Builds the parameter object for StaffColumns plus EmpRefNo for the where clause, so its
        /// property names must match the @ names there. A designation or department of 0 means none
        /// was chosen and is written as null.
        /// </summary>
        private static object Columns(EmployeeRegistration e)
        {
            return new
            {
                e.EmpRefNo, e.JoiningType, e.CategoryId, e.Appointmenttype, e.OldEmpUsername, e.FirstName, e.MiddleName, e.LastName, e.DateofBirth, e.Gender,
                e.MartialStatus, e.DateofMarriage, e.NomineeName, e.NomineeRelation, e.NomineeDateofBirth, e.PermanentAddress, e.PresentAddress, e.ContactWorkPhone,
                e.ContactMobile, e.PlaceofBirth, e.WorkEmail, e.Experience, DesignationId = e.DesignationId == 0 ? (int?)null : e.DesignationId, e.JoiningDate, e.JobType,
                e.JoiningCostCenter, e.TransitDay, e.ReportTo, DepartmentId = e.DepartmentId == 0 ? (int?)null : e.DepartmentId, e.BankAccountNo, e.BankName, e.IFSCcode,
                e.BankAddress, e.PFNumber, e.ESINumber, e.UANNumber, e.AdharNo, e.PanNo, e.Createdby
            };
        }

        /// <summary>
        /// This shared SET list serves both the new and the edited registration. Status, createdby,
        /// emprefno and username are not in it, so an edit never changes them.
        /// </summary>
        private const string StaffColumns =
            @"joiningtype = @JoiningType, categoryid = @CategoryId, appointmenttype = @Appointmenttype, oldempusername = @OldEmpUsername, firstname = @FirstName,
              middlename = @MiddleName, lastname = @LastName, dateofbirth = @DateofBirth, gender = @Gender, martialstatus = @MartialStatus, dateofmarriage = @DateofMarriage,
              nomineename = @NomineeName, nomineerelation = @NomineeRelation, nomineedateofbirth = @NomineeDateofBirth, permanentaddress = @PermanentAddress,
              presentaddress = @PresentAddress, contactworkphone = @ContactWorkPhone, contactmobile = @ContactMobile, placeofbirth = @PlaceofBirth, workemail = @WorkEmail,
              experience = @Experience, designationid = @DesignationId, joiningdate = @JoiningDate, jobtype = @JobType, joiningcostcenter = @JoiningCostCenter,
              transitday = @TransitDay, reportto = @ReportTo, departmentid = @DepartmentId, bankaccountno = @BankAccountNo, bankname = @BankName, ifsccode = @IFSCcode,
              bankaddress = @BankAddress, pfnumber = @PFNumber, esinumber = @ESINumber, uannumber = @UANNumber, adharno = @AdharNo, panno = @PanNo";

        /// <summary>Replaces the registration's detail lists, documents and (when given) salary heads with the ones posted.</summary>
        private static void SaveDetails(EmployeeRegistration e, string emprefno, NpgsqlTransaction tx)
        {
            // The five detail tables are cleared before the inserts in the same transaction, so
            // each save fully replaces them. A null list leaves that table empty for the
            // registration.
            foreach (string table in new[] { "familymembers", "childrens", "academicqualifications", "technicalqualifications", "experiencehistorys" })
                Db.Execute("delete from " + table + " where emprefno = @emprefno", new { emprefno }, tx);
            // The inserts give no column names, so the order of the values must follow the table's
            // column order.
            foreach (var f in e.FamilyMemberData ?? new List<FamilyMember>())
                Db.Execute("insert into familymembers values (@emprefno, @FMName, @FMDateofBirth, @FMAge, @FMGender, @FMRelation, @FMWork, @FMMobileNo)",
                    new { emprefno, f.FMName, f.FMDateofBirth, f.FMAge, f.FMGender, f.FMRelation, f.FMWork, f.FMMobileNo }, tx);
            foreach (var c in e.ChildrensData ?? new List<Childrens>())
                Db.Execute("insert into childrens values (@emprefno, @ChildName, @ChildDateofBirth, @ChildAge, @ChildGender, @ChildMaritalStatus)",
                    new { emprefno, c.ChildName, c.ChildDateofBirth, c.ChildAge, c.ChildGender, c.ChildMaritalStatus }, tx);
            foreach (var a in e.AcademicQualificationData ?? new List<AcademicQualification>())
                Db.Execute("insert into academicqualifications values (@emprefno, @AcademicClass, @NameofUniversity, @FromYear, @ToYear, @Percentage)",
                    new { emprefno, a.AcademicClass, a.NameofUniversity, a.FromYear, a.ToYear, a.Percentage }, tx);
            foreach (var t in e.TechnicalData ?? new List<TechnicalQualification>())
                Db.Execute("insert into technicalqualifications values (@emprefno, @TechnicalSkill, @ExperienceYears)", new { emprefno, t.TechnicalSkill, t.ExperienceYears }, tx);
            foreach (var x in e.ExperienceData ?? new List<ExperienceHistory>())
                Db.Execute("insert into experiencehistorys values (@emprefno, @OrganisationName, @FromYear, @ToYear, @Role)", new { emprefno, x.OrganisationName, x.FromYear, x.ToYear, x.Role }, tx);
            // Documents are handled apart from the lists: null DocumentData keeps the stored
            // documents, while an empty list removes them all.
            if (e.DocumentData != null)
            {
                Db.Execute("delete from empdocument where employeeid = @emprefno", new { emprefno }, tx);
                foreach (var d in e.DocumentData)
                    Db.Execute("insert into empdocument (employeeid, docname, docbinarydata, path, filetype) values (@emprefno, @DocName, @DocBinaryData, @Path, @FileType)",
                        new { emprefno, d.DocName, d.DocBinaryData, d.Path, d.FileType }, tx);
            }
            // Salary heads are saved last, and only when they are posted.
            SaveSalary(e, emprefno, tx);
        }

        /// <summary>The salary heads posted as CSV (SalaryHeads, SalaryHeadTypes, SalHeadAmounts) replace the registered ones.</summary>
        private static void SaveSalary(EmployeeRegistration e, string emprefno, NpgsqlTransaction tx)
        {
            // An empty SalaryHeads keeps the registered heads as they are.
            if (!string.IsNullOrEmpty(e.SalaryHeads))
            {
                Db.Execute("delete from employeesalaryheads where emprefno = @emprefno", new { emprefno }, tx);
                // The three lists are read by the same index, so types and amounts need at least
                // as many entries as names.
                List<string> names = Items(e.SalaryHeads), types = Items(e.SalaryHeadTypes), amounts = Items(e.SalHeadAmounts);
                // Entries with blank names are skipped. Amounts are parsed with the invariant
                // culture, so "1500.50" reads as 1500.50, and text that is not a number throws
                // during the save.
                for (int i = 0; i < names.Count; i++)
                    if (names[i] != "")
                        Db.Execute("insert into employeesalaryheads values (@emprefno, @headname, @headtype, @amount)",
                            new { emprefno, headname = names[i], headtype = types[i], amount = decimal.Parse(amounts[i], CultureInfo.InvariantCulture) }, tx);
            }
        }

        public string SaveStaffRegistration(EmployeeRegistration empRegBusiness)
        {
            return Db.InTransaction(tx =>
            {
                // The database generates the reference number, returned by the insert. The status
                // '0' only holds the row until the approval start sets the real status below.
                string emprefno = (string)Db.Scalar(
                    "insert into employeeregistrations (status, createdby) values ('0', @Createdby) returning emprefno", new { empRegBusiness.Createdby }, tx);
                // Setting the number on the object lets Columns bind @EmpRefNo for the update, and
                // lets the caller see the new number.
                empRegBusiness.EmpRefNo = emprefno;
                Db.Execute("update employeeregistrations set " + StaffColumns + " where emprefno = @EmpRefNo", Columns(empRegBusiness), tx);
                SaveDetails(empRegBusiness, emprefno, tx);
                // Approvals.Start gives the registration's first status, which is then stored on
                // the row.
                string status = Approvals.Start(StaffRegistration, emprefno, empRegBusiness.Createdby, tx);
                Db.Execute("update employeeregistrations set status = @status where emprefno = @emprefno", new { status, emprefno }, tx);
                return Submited;
            });
        }

        /// <summary>Saves the edit; a returned registration waits again at the first level.</summary>
        public string UpdateStaffRegistration(EmployeeRegistration empRegBusiness)
        {
            return Db.InTransaction(tx =>
            {
                Db.Execute("update employeeregistrations set " + StaffColumns + " where emprefno = @EmpRefNo", Columns(empRegBusiness), tx);
                SaveDetails(empRegBusiness, empRegBusiness.EmpRefNo, tx);
                // The status is read inside the transaction after the update. Only a Returned
                // registration restarts the approval; any other keeps its place in the chain.
                if ((string)Db.Scalar("select status from employeeregistrations where emprefno = @EmpRefNo", new { empRegBusiness.EmpRefNo }, tx) == Approvals.Returned)
                    Db.Execute("update employeeregistrations set status = @status where emprefno = @EmpRefNo",
                        new { status = Approvals.Start(StaffRegistration, empRegBusiness.EmpRefNo, empRegBusiness.Createdby, tx), empRegBusiness.EmpRefNo }, tx);
                return Submited;
            });
        }

        /// <summary>
        /// The role's decision (Action) with its note, and the salary heads the role sets. The last approval makes the
        /// registration active and gives the employee a sign-in (UserName, NormalPwd). Null when not waiting for the role.
        /// </summary>
        public string ApproveStaffRegistration(EmployeeRegistration empRegdata)
        {
            return Db.InTransaction(tx =>
            {
                // Decide returns null when the registration is not waiting for this role, and then
                // nothing in this method is written.
                string status = Approvals.Decide(StaffRegistration, empRegdata.EmpRefNo, empRegdata.RoleId, empRegdata.Action, empRegdata.ApprovalNote, empRegdata.Createdby, tx);
                if (status == null)
                    return null;
                // Heads are replaced only when the role posted them, because SaveSalary skips
                // empty SalaryHeads.
                SaveSalary(empRegdata, empRegdata.EmpRefNo, tx);
                Db.Execute("update employeeregistrations set status = @status where emprefno = @EmpRefNo", new { status, empRegdata.EmpRefNo }, tx);
                // Records the approval note against the registration, with the role and the user
                // who acted.
                Note("employeeregistrations", "emprefno", empRegdata.EmpRefNo, empRegdata.RoleId, empRegdata.Createdby, empRegdata.ApprovalNote, tx);
                // A sign-in is created only on the step that leaves the registration Active and
                // only when a user name is given; otherwise the registration turns active with no
                // employees row.
                if (status == Approvals.Active && !string.IsNullOrEmpty(empRegdata.UserName))
                {
                    // Profile fields are copied from the registration row, with the category
                    // stored as text, while the name and password come from the posted data.
                    Db.Execute(
                        @"insert into employees (username, password, firstname, middlename, lastname, gender, mobile, workemail, category, joiningcostcenter, designationid, status, createdby)
                          select @UserName, @NormalPwd, firstname, middlename, lastname, gender, contactmobile, workemail, categoryid::text, joiningcostcenter, designationid, 'Active', @Createdby
                          from employeeregistrations where emprefno = @EmpRefNo",
                        new { empRegdata.UserName, empRegdata.NormalPwd, empRegdata.Createdby, empRegdata.EmpRefNo }, tx);
                    // Stores the new user name on the registration, which links it to the
                    // employees row.
                    Db.Execute("update employeeregistrations set username = @UserName where emprefno = @EmpRefNo", new { empRegdata.UserName, empRegdata.EmpRefNo }, tx);
                }
                return Submited;
            });
        }

        /// <summary>The registration with its lists, documents and registered salary.</summary>
        public EmployeeRegistration GetStaffDetailsbyRefNo(string empRegno)
        {
            var e = Db.Single<EmployeeRegistration>("select * from employeeregistrationview where emprefno = @empRegno", new { empRegno });
            // An unknown reference number gives null, and GetVerificationStaffDatabyId passes that
            // on.
            if (e == null)
                return null;
            // One key object is reused for all the detail queries of this registration.
            var key = new { e.EmpRefNo };
            e.FamilyMemberData = Db.Query<FamilyMember>("select * from familymembers where emprefno = @EmpRefNo", key);
            e.ChildrensData = Db.Query<Childrens>("select * from childrens where emprefno = @EmpRefNo", key);
            e.AcademicQualificationData = Db.Query<AcademicQualification>("select * from academicqualifications where emprefno = @EmpRefNo", key);
            e.TechnicalData = Db.Query<TechnicalQualification>("select * from technicalqualifications where emprefno = @EmpRefNo", key);
            e.ExperienceData = Db.Query<ExperienceHistory>("select * from experiencehistorys where emprefno = @EmpRefNo", key);
            e.DocumentData = Db.Query<EmpDocument>("select id, employeeid, docname, docbinarydata, path, filetype from empdocument where employeeid = @EmpRefNo order by id", key);
            // Registered heads already hold final amounts, so no percentage is worked out again.
            // The amount is read both as text for display and as the number Salary sums, and the
            // type is not read.
            var heads = Db.Query<StaffSalaryHeads>("select headname, headtype, amount::text as amount, amount as staffamount from employeesalaryheads where emprefno = @EmpRefNo", key);
            e.StaffSalaryHeadList = heads;
            e.SalaryExist = heads.Count > 0 ? "SalaryExist" : "SalaryNotExist";
            // Basic is the sum of the heads named Basic. For example, a single Basic head of 20000
            // gives 20000; with none it is 0.
            e.SalaryRuleData = Salary(heads, heads.Count > 0 ? "RuleExist" : "RuleNotExist", heads.Where(h => h.HeadName == "Basic").Sum(h => h.StaffAmount));
            return e;
        }

        /// <summary>The registration as the role sees it: may it set the salary (SalaryAccess), is it the last level (UsernameAccess).</summary>
        public EmployeeRegistration GetVerificationStaffDatabyId(string empRefNo, int roleid)
        {
            var e = GetStaffDetailsbyRefNo(empRefNo);
            if (e == null)
                return null;
            // Only the one configured salary-access role may set the salary.
            e.SalaryAccess = GetStaffSalaryAccessRole().RoleId == roleid ? "Exist" : "NotExist";
            // "Exist" when Approved is among the role's choices for this operation, so the
            // username field is offered to that role.
            e.UsernameAccess = Approvals.Choices(StaffRegistration, roleid).Contains(Approvals.Approved) ? "Exist" : "NotExist";
            // Puts the operation number on the returned record.
            e.MOID = StaffRegistration;
            return e;
        }

        public List<EmployeeRegistration> GetVerificationStaff(int roleid)
        {
            // Lists the registrations that have a pending approval row for this operation and this
            // role.
            return Db.Query<EmployeeRegistration>(
                @"select v.* from employeeregistrationview v join pendingapprovals p on p.moid = @moid and p.recordid = v.emprefno
                  where p.roleid = @roleid order by v.emprefno", new { moid = StaffRegistration, roleid });
        }

        public List<EmployeeRegistration> GetAllStaff(int roleid)
        {
            // Returns every registration in the view, whatever its status, ordered by reference
            // number.
            return Db.Query<EmployeeRegistration>("select * from employeeregistrationview order by emprefno");
        }
    }
}
