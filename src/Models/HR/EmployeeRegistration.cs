/*
 * Models an employee record for registration and approval. EmployeeRegistration carries personal,
 * job, bank, statutory and login fields, the option lists behind its choices, and child lists for
 * family, children, qualifications, experience and documents. Next to those lists it also holds
 * flat single-row fields named like the row classes, so one new entry can be carried on the
 * parent. Salary rules, the approval trail and the salary-access role are nested objects. Most
 * values, including dates, ages and amounts, are strings, so parsing and range checks fall to the
 * code that fills or reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.HR
{
    /// <summary>
    /// One object serves as both the form's values and its view data. Scalar fields hold the
    /// employee's data, List properties hold options and row collections, and every reference-typed
    /// member stays null until a caller assigns it.
    /// </summary>
    public class EmployeeRegistration
    {
        /// <summary>
        /// The same property name and type appear on ReporttoEmp, which pairs it with FirstName for
        /// the report-to options.
        /// </summary>
        public string EmpRefNo { get; set; }

        [Display(Name = "Joining Type")]
        public string JoiningType { get; set; }

        [Display(Name = "Staff Category")]
        public string Category { get; set; }

        [Display(Name = "Appointment Type")]
        public string Appointmenttype { get; set; }

        [Display(Name = "Old EmployeeID")]
        public string OldEmpUsername { get; set; }

        [Display(Name = "First Name")]
        public string FirstName { get; set; }


        [Display(Name = "Last Name")]
        public string LastName { get; set; }

        [Display(Name = "Middle Name")]
        public string MiddleName { get; set; }

        /// <summary>
        /// Date of birth and age are separate strings and nothing here derives one from the other,
        /// so whoever sets them must keep them consistent.
        /// </summary>
        [Display(Name = "Date Of Birth")]
        public string DateofBirth { get; set; }

        [Display(Name = "Age")]
        public string EmpAge { get; set; }

        [Display(Name = "Gender")]
        public string Gender { get; set; }

        [Display(Name = "Martial Status")]
        public string MartialStatus { get; set; }

        [Display(Name = "Dateof Marriage")]
        public string DateofMarriage { get; set; }

        [Display(Name = "Nominee Name")]
        public string NomineeName { get; set; }

        [Display(Name = "Nominee Relation")]
        public string NomineeRelation { get; set; }

        [Display(Name = "Nominee DateofBirth")]
        public string NomineeDateofBirth { get; set; }

        [Display(Name = "Nominee Age")]
        public string NomineeAge { get; set; }

        [Display(Name = "Permanent Address")]
        public string PermanentAddress { get; set; }

        [Display(Name = "Present Address")]
        public string PresentAddress { get; set; }

        [Display(Name = "Contact Work PhoneNo")]
        public string ContactWorkPhone { get; set; }

        [Display(Name = "Contact Mobile")]
        public string ContactMobile { get; set; }

        [Display(Name = "Place of Birth")]
        public string PlaceofBirth { get; set; }

        [Display(Name = "Work Email")]
        public string WorkEmail { get; set; }

        public string Experience { get; set; }

        /// <summary>
        /// DesignationId is an int and defaults to 0 when no value is bound, while DesignatedAs and
        /// DesignationName hold text beside it.
        /// </summary>
        public int DesignationId { get; set; }

        [Display(Name = "Designated As")]
        public string DesignatedAs { get; set; }

        [Display(Name = "Joining Date")]
        public string JoiningDate { get; set; }

        [Display(Name = "Job Type")]
        public string JobType { get; set; }

        [Display(Name = "Joining CostCenter")]
        public string JoiningCostCenter { get; set; }

        [Display(Name = "Transit Days")]
        public string TransitDay { get; set; }

        [Display(Name = "Report To")]
        public string ReportTo { get; set; }

        /// <summary>
        /// Department is text and DepartmentId is an int key. EmpDepartments stores its
        /// DepartmentId as a string, so moving a value between them needs a parse that can fail on
        /// non-numeric text.
        /// </summary>
        public string Department { get; set; }

        public int DepartmentId { get; set; }

        /// <summary>
        /// These option lists are not linked by anything in this class to the scalar field each one
        /// serves. Each is null until filled.
        /// </summary>
        public List<Designations> DesignationList { get; set; }

        public List<CostCenter> CCCodesList { get; set; }

        [Display(Name = "Bank AccountNo")]
        public string BankAccountNo { get; set; }

        [Display(Name = "Bank Name")]
        public string BankName { get; set; }

        [Display(Name = "IFSC Code")]
        public string IFSCcode { get; set; }

        [Display(Name = "Bank Address")]
        public string BankAddress { get; set; }

        public List<BankDetails> BankNamesList { get; set; }

        /// <summary>
        /// ReportToCategoryList and EmpCategoryList both use EmpCategorys, so the same category
        /// shape backs the report-to choices and the staff category choices.
        /// </summary>
        public List<EmpCategorys> ReportToCategoryList { get; set; }

        public List<EmpJoiningType> EmpJoiningTypeList { get; set; }

        public List<EmpCategorys> EmpCategoryList { get; set; }

        public List<EmpData> EmpDataList { get; set; }

        public List<EmpAppointmenttype> EmpAppointmenttypeList { get; set; }

        public List<EmpSex> EmpSexList { get; set; }

        public List<EmpMaritalStatus> EmpMaritalStatusList { get; set; }

        public List<UserRole> EmpRoleList { get; set; }

        public List<EmpJobType> EmpJobTypeList { get; set; }

        public List<EmpTransitDays> EmpTransitDaysList { get; set; }

        public List<EmpDepartments> EmpDeptList { get; set; }

        /// <summary>
        /// Row collections for the repeating sections. Each element type also has its own Action
        /// string, carried per row.
        /// </summary>
        public List<FamilyMember> FamilyMemberData { get; set; }

        public List<Childrens> ChildrensData { get; set; }

        public List<AcademicQualification> AcademicQualificationData { get; set; }

        public List<TechnicalQualification> TechnicalData { get; set; }

        public List<ExperienceHistory> ExperienceData { get; set; }

        public List<EmpDocument> DocumentData { get; set; }

        public string Createdby { get; set; }

        public int RoleId { get; set; }

        /// <summary>
        /// These flat fields hold one family-member row, named as on FamilyMember, so a single
        /// entry can be bound on the parent alongside FamilyMemberData.
        /// </summary>
        public string FMName { get; set; }

        public string FMDateofBirth { get; set; }

        public string FMAge { get; set; }

        public string FMGender { get; set; }

        public string FMRelation { get; set; }

        public string FMWork { get; set; }

        public string FMMobileNo { get; set; }

        /// <summary>
        /// These hold one child row, with names matching the Childrens properties.
        /// </summary>
        public string ChildName { get; set; }

        public string ChildDateofBirth { get; set; }

        public string ChildAge { get; set; }

        public string ChildGender { get; set; }

        public string ChildMaritalStatus { get; set; }

        /// <summary>
        /// These hold one academic row. FromYear and ToYear here belong to this academic row.
        /// </summary>
        public string AcademicClass { get; set; }

        public string NameofUniversity { get; set; }

        public string FromYear { get; set; }

        public string ToYear { get; set; }

        public string Percentage { get; set; }

        public string TechnicalSkill { get; set; }

        /// <summary>
        /// This is a string here but a decimal on TechnicalQualification, so copying a row across
        /// needs a parse that fails on text such as "two".
        /// </summary>
        public string ExperienceYears { get; set; }

        public string OrganisationName { get; set; }

        /// <summary>
        /// ExperienceHistory calls these FromYear and ToYear. The Exp prefix keeps them apart from
        /// the academic FromYear and ToYear on this same class.
        /// </summary>
        public string ExpFromYear { get; set; }

        public string ExpToYear { get; set; }

        public string Role { get; set; }

        public string DocName { get; set; }

        /// <summary>
        /// This is a string here, but EmpDocument.DocBinaryData is a byte array, so moving content
        /// between the two needs an encoding step in each direction.
        /// </summary>
        public string DocBinaryData { get; set; }

        public string DesignationName { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// Salary head data appears both as this collection and as the SalaryHeads, SalHeadAmounts
        /// and SalaryHeadTypes strings. This class does not link the two forms.
        /// </summary>
        public List<StaffSalaryHeads> StaffSalaryHeadList { get; set; }

        public string Action { get; set; }

        public string ApprovalNote { get; set; }

        public string SalaryHeads { get; set; }

        public string SalHeadAmounts { get; set; }

        public string SalaryHeadTypes { get; set; }

        /// <summary>
        /// Id and MOID are ints that default to 0. EmployeeTransfer carries MOID as a string.
        /// </summary>
        public int Id { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// The salary rule, the approval trail and the salary-access role are nested references
        /// that stay null until set, so readers must check them before dereferencing.
        /// </summary>
        public EmpSalaryRuleData SalaryRuleData { get; set; }

        public int MOID { get; set; }

        public List<ApprovedFlow> ApprovedFlowData { get; set; }

        public string SalaryAccess { get; set; }

        public string SalaryExist { get; set; }

        public StaffSalaryAccessRoleData SalaryAccessRoleData { get; set; }

        [Display(Name = "PF Number")]
        public string PFNumber { get; set; }

        [Display(Name = "ESI Number")]
        public string ESINumber { get; set; }

        /// <summary>
        /// UANExist is a bool and defaults to false when unbound, unlike the string flags
        /// SalaryAccess, SalaryExist, UsernameAccess and UpdateAcces, whose unset value is null.
        /// </summary>
        public bool UANExist { get; set; }

        public List<ReporttoEmp> ReporttoEmplist { get; set; }

        public string UsernameAccess { get; set; }

        [Display(Name = "User Name")]
        public string UserName { get; set; }

        /// <summary>
        /// Pwd and NormalPwd are separate plain strings. The code that sets them decides which form
        /// each one holds.
        /// </summary>
        public string Pwd { get; set; }

        public string ReportToName { get; set; }

        public string JoiningCCName { get; set; }

        public string NormalPwd { get; set; }

        /// <summary>
        /// Statutory identifiers are strings, so leading zeros are kept and no length or format is
        /// checked here.
        /// </summary>
        [Display(Name = "Aadhar Number")]
        public string AdharNo { get; set; }

        [Display(Name = "PAN Number")]
        public string PanNo { get; set; }

        [Display(Name = "UAN Number")]
        public string UANNumber { get; set; }

        public string UpdateAcces { get; set; }

    }


    /// <summary>
    /// A department row whose id, name, status and creator are all strings.
    /// </summary>
    public class EmpDepartments
    {
        public string DepartmentId { get; set; }

        public string DepartmentName { get; set; }

        public string Status { get; set; }

        public string CreatedBy { get; set; }
    }

    public class EmpJoiningCategory
    {
        public string EJoiningCategory { get; set; }
    }

    /// <summary>
    /// This and the single-field classes around it each wrap one value, a string or an int for
    /// EmpTransitDays, so lists of them can carry the form's options.
    /// </summary>
    public class EmpJoiningType
    {
        public string EJoiningType { get; set; }
    }

    public class EmpData
    {
        public string EmpUserName { get; set; }
    }

    public class EmpAppointmenttype
    {
        public string EAppointmenttype { get; set; }
    }

    public class EmpSex
    {
        public string ESex { get; set; }
    }

    public class EmpMaritalStatus
    {
        public string EMaritalStatus { get; set; }
    }

    public class EmpJobType
    {
        public string EJobType { get; set; }
    }

    public class EmpTransitDays
    {
        /// <summary>
        /// Transit days are ints here, but TransitDay on EmployeeRegistration is a string, so a
        /// chosen number ends up stored as text.
        /// </summary>
        public int ETransitdayno { get; set; }
    }

    /// <summary>
    /// One family-member row. Its Display names give the labels when the row is shown through label
    /// helpers.
    /// </summary>
    public class FamilyMember
    {
        [Display(Name = "Name")]
        public string FMName { get; set; }

        [Display(Name = "Date of Birth")]
        public string FMDateofBirth { get; set; }

        [Display(Name = "Age")]
        public string FMAge { get; set; }

        [Display(Name = "Gender")]
        public string FMGender { get; set; }

        [Display(Name = "Relation")]
        public string FMRelation { get; set; }

        [Display(Name = "Work Phone No")]
        public string FMWork { get; set; }

        [Display(Name = "Mobile No")]
        public string FMMobileNo { get; set; }

        public string Action { get; set; }
    }

    public class Childrens
    {
        [Display(Name = "Name")]
        public string ChildName { get; set; }

        [Display(Name = "Date Of Birth")]
        public string ChildDateofBirth { get; set; }

        [Display(Name = "Age")]
        public string ChildAge { get; set; }

        [Display(Name = "Gender")]
        public string ChildGender { get; set; }

        [Display(Name = "Marital Status")]
        public string ChildMaritalStatus { get; set; }

        public string Action { get; set; }
    }

    /// <summary>
    /// Each academic row carries its own DegreeList and AcademicYearsList, so options can travel
    /// with the row. Both lists are null until set.
    /// </summary>
    public class AcademicQualification
    {
        [Display(Name = "Academic Class")]
        public string AcademicClass { get; set; }

        [Display(Name = "Name of University")]
        public string NameofUniversity { get; set; }

        [Display(Name = "FromYear")]
        public string FromYear { get; set; }

        [Display(Name = "ToYear")]
        public string ToYear { get; set; }

        [Display(Name = "Percentage")]
        public string Percentage { get; set; }

        public List<EmpDegrees> DegreeList { get; set; }

        public List<AcademicYears> AcademicYearsList { get; set; }

        public string Action { get; set; }
    }

    public class TechnicalQualification
    {
        [Display(Name = "Technical Skill")]
        public string TechnicalSkill { get; set; }

        /// <summary>
        /// This is a decimal, so fractional values such as 2.5 years fit here.
        /// </summary>
        [Display(Name = "Experience Years")]
        public decimal ExperienceYears { get; set; }

        public string Action { get; set; }
    }

    public class ExperienceHistory
    {
        [Display(Name = "Organisation Name")]
        public string OrganisationName { get; set; }

        [Display(Name = "From Year")]
        public string FromYear { get; set; }

        [Display(Name = "To Year")]
        public string ToYear { get; set; }

        [Display(Name = "Role")]
        public string Role { get; set; }

        /// <summary>
        /// Year options for this row, reusing AcademicYears with its int Year.
        /// </summary>
        public List<AcademicYears> YearsList { get; set; }

        public string Action { get; set; }
    }

    public class EmpDocument
    {
        public int Id { get; set; }

        public string EmployeeId { get; set; }

        [Display(Name = "Document Name")]
        public string DocName { get; set; }

        /// <summary>
        /// Raw document bytes. Path, FileType and PDFBaseData sit beside them as strings, and any
        /// of these can be null, so readers must check which one is filled.
        /// </summary>
        public byte[] DocBinaryData { get; set; }

        public string Path { get; set; }

        public string FileType { get; set; }

        public string PDFBaseData { get; set; }

        public string Action { get; set; }

        public int RoleId { get; set; }

        public List<EmpDocuments> EmpDocumentslst { get; set; }
    }
    /// <summary>
    /// Bank fields named as on EmployeeRegistration, plus a list of document names.
    /// </summary>
    public class EmpBankDetails
    {
        public string BankAccountNo { get; set; }

        public string BankName { get; set; }

        public string IFSCcode { get; set; }

        public string BankAddress { get; set; }

        public List<EmpDocuments> EmpDocumentslst { get; set; }
    }

    public class EmpDegrees
    {
        public string DegreeName { get; set; }
    }

    public class AcademicYears
    {
        public int Year { get; set; }
    }


    public class EmpDocuments
    {
        public string DocumentName { get; set; }
    }


    public class EmpDesignation
    {
        public Designations DesignationData { get; set; }

        public List<Designations> EmpDesignationslst { get; set; }
    }


    /// <summary>
    /// Basic is a decimal, while GrossAmount, NetAmount and TotalDeduction are strings, so this
    /// class computes no totals and the text is whatever its filler wrote.
    /// </summary>
    public class EmpSalaryRuleData
    {
        public string RuleStatus { get; set; }

        public decimal Basic { get; set; }

        /// <summary>
        /// Heads are split by kind into earning, deduction and bonus lists. AllSalaryHeadList holds
        /// the side-by-side rows defined below.
        /// </summary>
        public List<StaffSalaryHeads> EarningSalaryHeadList { get; set; }

        public List<StaffSalaryHeads> DeductionSalaryHeadList { get; set; }

        public List<StaffSalaryHeads> BonusSalaryHeadList { get; set; }

        public string GrossAmount { get; set; }

        public string NetAmount { get; set; }

        public string TotalDeduction { get; set; }

        public List<StaffSalaryHeadDesignList> AllSalaryHeadList { get; set; }

        public int MaxHeadCount { get; set; }

        public string MaxHeadCountType { get; set; }
    }


    /// <summary>
    /// Each row pairs one earning head with one deduction head, so a list of rows lines the two
    /// kinds up side by side. A side with no head keeps null text and a 0 amount.
    /// </summary>
    public class StaffSalaryHeadDesignList
    {
        public string EarningHeadName { get; set; }

        public decimal EarningHeadAmount { get; set; }

        public string EarningAmountType { get; set; }

        public string DeductionHeadName { get; set; }

        public decimal DeductionHeadAmount { get; set; }

        public string DeductionAmountType { get; set; }
    }
    /// <summary>
    /// One approval step, holding the role, the user name and the note as strings.
    /// </summary>
    public class ApprovedFlow
    {
        public string Role { get; set; }

        public string Username { get; set; }

        public string Note { get; set; }
    }

    /// <summary>
    /// Basic sits beside an int StateId, which is 0 when unset, and a RuleStatus string.
    /// </summary>
    public class CategorySalaryRuleData
    {
        public decimal Basic { get; set; }

        public int StateId { get; set; }

        public string RuleStatus { get; set; }
    }

    /// <summary>
    /// Pairs a role name with its int id.
    /// </summary>
    public class StaffSalaryAccessRoleData
    {
        public string RoleName { get; set; }

        public int RoleId { get; set; }
    }

    public class ReporttoEmp
    {
        public string EmpRefNo { get; set; }

        public string FirstName { get; set; }
    }

    /// <summary>
    /// A bank entry with an int Bankid, a name, an Action string and its creator.
    /// </summary>
    public class EmployeeBanks
    {
        public int Bankid { get; set; }

        [Display(Name = "Bank Name")]
        public string BankName { get; set; }

        public string Action { get; set; }

        public string CreatedBy { get; set; }
    }

    /// <summary>
    /// Wraps a single Name string.
    /// </summary>
    public class Doclist
    {
        public string Name { get; set; }
    }
}
