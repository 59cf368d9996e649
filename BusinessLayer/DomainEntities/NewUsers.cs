/*
 * Gathers one user's account, personal, job and nominee fields, together with lists typed
 * CostCenter, UserRole, Departments, Designations, ReporttoEmp and EmpCategorys. Most scalar
 * fields are strings. Userid, RoleId, DesignationId and RoleCCCount are ints that read zero until
 * set, and Dob is a DateTime. No list is initialised, so each one is null until a caller assigns
 * it.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NewUsers
    {
        public int Userid { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string UserRole { get; set; }
        public int RoleId { get; set; }
        public string CCCode { get; set; }
        public string Category { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Dob is a DateTime that defaults to DateTime.MinValue, while UpDob and UpDateofMarriage
        /// hold strings; nothing here keeps the two forms in step.
        /// </summary>
        public DateTime Dob { get; set; }
        public string Mobile { get; set; }
        public string workemail { get; set; }
        public string Department { get; set; }
        public int DesignationId { get; set; }
        public string ReportTo { get; set; }
        public string JoiningCostCenter { get; set; }
        public string Status { get; set; }
        public string joiningcategory { get; set; }
        public string JoiningType { get; set; }
        public string Appointmenttype { get; set; }
        /// <summary>
        /// Age is a string, and this class does not derive it from Dob.
        /// </summary>
        public string Age { get; set; }
        public string MartialStatus { get; set; }
        public string DateofMarriage { get; set; }
        public string SpouseName { get; set; }
        public string NomineeName { get; set; }
        public string Relation { get; set; }
        public string NomineeGender { get; set; }
        public string Jobtype { get; set; }
        public string PermanentAddress { get; set; }
        public string Appointed { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
        public string OriginalPassword { get; set; }
        /// <summary>
        /// UserCCList, SelectedCCDetails and CCCodesList share the CostCenter element type but are
        /// separate lists.
        /// </summary>
        public List<CostCenter> UserCCList { get; set; }
        public List<UserRole> UserRoleList { get; set; }
        public string UpDob { get; set; }
        public string UpDateofMarriage { get; set; }
        public List<Departments> DepartmentList { get; set; }
        public List<Designations> DesignationList { get; set; }
        public string ApplicableForCC { get; set; }
        /// <summary>
        /// SelectedCCCode holds bare code strings, while SelectedCCDetails holds CostCenter
        /// objects; this class does not keep their contents or counts aligned.
        /// </summary>
        public List<string> SelectedCCCode { get; set; }
        public List<CostCenter> SelectedCCDetails { get; set; }
        /// <summary>
        /// RoleCCCount is set independently of any list's Count.
        /// </summary>
        public int RoleCCCount { get; set; }
        public string ApplicableForCCType { get; set; }
        public string DepartmentName { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<ReporttoEmp> ReporttoEmplist { get; set; }
        public string AdharNo { get; set; }
        public string PanNo { get; set; }
        public List<EmpCategorys> EmpCategorysList { get; set; }
    }
}
