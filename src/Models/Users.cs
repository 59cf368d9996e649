/*
 * Holds user data in several types. Users has login, role, cost centre and workflow fields and an
 * embedded NewUsers record. NewUsers carries an employee's personal, joining, contact and nominee
 * details along with role and cost centre fields. ReporttoEmpData wraps a status with a
 * ReporttoEmp list, and WorkFlowLevels lists one master operation's approval levels as FlowLevel
 * entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace LanroMex.Models
{
    public class Users
    {
        /// <summary>
        /// Userid is the numeric key, and Username is labelled Email ID here but User Name in
        /// NewUsers.
        /// </summary>
        public int Userid { get; set; }

        [Display(Name = "Email ID")]
        public string Username { get; set; }

        /// <summary>
        /// Password, CongfirmPassword and OriginalPassword are three separate strings, and nothing
        /// in this class compares them.
        /// </summary>
        [Display(Name = "Password")]
        public string Password { get; set; }
        [Display(Name = "Confirm Password")]
        public string CongfirmPassword { get; set; }

        /// <summary>
        /// The role appears as UserRole text and as the int RoleID, and no link between them is
        /// enforced here.
        /// </summary>
        [Display(Name = "Role")]
        public string UserRole { get; set; }
        public string Createdby { get; set; }

        public int RoleID { get; set; }

        public string Action { get; set; }

        /// <summary>
        /// CCCode holds one code, while SelectedCCCode holds several, and both carry the Cost
        /// Center label.
        /// </summary>
        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        /// <summary>
        /// UserRoleList and the other list properties start null until they are assigned.
        /// </summary>
        public List<UserRole> UserRoleList { get; set; }

        public List<CostCenter> UserCCList { get; set; }

        [Display(Name = "Cost Center")]
        public List<string> SelectedCCCode { get; set; }

        public int WorkFlowLevelId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// MOID is a string here, though it is an int in the other models.
        /// </summary>
        public string MOID { get; set; }
        public string CheckUpdationType { get; set; }
        public string RemarksNote { get; set; }
        public int VerificationRoleID { get; set; }
        public List<CostCenter> SelectedCCDetails { get; set; }
        public bool VerificationPendingExist { get; set; }
        public string OriginalPassword { get; set; }
        public bool isFirstTimeLogin { get; set; }
        public string ApplicableForCC { get; set; }
        /// <summary>
        /// RoleCCCount is a plain int with no link to the lengths of the lists in this class.
        /// </summary>
        public int RoleCCCount { get; set; }
        public bool isSuperAdmin { get; set; }
        #region extra fields for employee changes

        /// <summary>
        /// NewUserDetails starts null, so code that reads it must assign or check it first.
        /// </summary>
        public NewUsers NewUserDetails { get; set; }
        /// <summary>
        /// These name fields repeat the ones inside NewUserDetails as separate copies, and nothing
        /// keeps the two sets in step.
        /// </summary>
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }

        /// <summary>
        /// Department is a string and DesignationId is an int, and each sits next to its own list.
        /// </summary>
        public List<Departments> DepartmentList { get; set; }
        public string Department { get; set; }

        public int DesignationId { get; set; }
        public List<Designations> DesignationList { get; set; }


        public string ApplicableForCCType { get; set; }
        public string LoginType { get; set; }

        /// <summary>
        /// islowestlevel, like isFirstTimeLogin and isSuperAdmin, is a bool that defaults to false.
        /// </summary>
        public bool islowestlevel { get; set; }
        #endregion
    }

    /// <summary>
    /// Every labelled property shows its Display name through MVC label helpers.
    /// </summary>
    public class NewUsers
    {
        public int Userid { get; set; }

        [Display(Name = "User Name")]
        public string Username { get; set; }

        [Display(Name = "Role")]
        public string UserRole { get; set; }

        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        [Display(Name = "Joining Category")]
        public string joiningcategory { get; set; }

        [Display(Name = "Joining Type")]
        public string JoiningType { get; set; }

        [Display(Name = "Category")]
        public string Category { get; set; }

        [Display(Name = "Appointment type")]
        public string Appointmenttype { get; set; }

        [Display(Name = "First Name")]
        public string Firstname { get; set; }

        [Display(Name = "Middle Name")]
        public string Middlename { get; set; }

        [Display(Name = "Last Name")]
        public string Lastname { get; set; }

        [Display(Name = "Gender")]
        public string Gender { get; set; }

        /// <summary>
        /// Dob is a DateTime that defaults to DateTime.MinValue, while UpDob is a separate string
        /// with the same DOB label.
        /// </summary>
        [Display(Name = "DOB")]
        public DateTime Dob { get; set; }

        /// <summary>
        /// Age is stored as a string and is not computed from Dob here.
        /// </summary>
        [Display(Name = "Age")]
        public string Age { get; set; }

        [Display(Name = "Martial Status")]
        public string MartialStatus { get; set; }

        /// <summary>
        /// DateofMarriage and UpDateofMarriage are two separate strings that share one label.
        /// </summary>
        [Display(Name = "Date of Marriage")]
        public string DateofMarriage { get; set; }

        [Display(Name = "Spouse Name")]
        public string SpouseName { get; set; }

        [Display(Name = "Nominee Name")]
        public string NomineeName { get; set; }

        [Display(Name = "Relation")]
        public string Relation { get; set; }

        [Display(Name = "Nominee Gender")]
        public string NomineeGender { get; set; }

        [Display(Name = "Mobile")]
        public string Mobile { get; set; }

        [Display(Name = "Work E-Mail")]
        public string workemail { get; set; }

        [Display(Name = "Job Type")]
        public string Jobtype { get; set; }

        [Display(Name = "Permanent Address")]
        public string PermanentAddress { get; set; }

        [Display(Name = "Designated as")]
        public string Appointed { get; set; }

        [Display(Name = "Department")]
        public string Department { get; set; }

        /// <summary>
        /// RoleId is an int, while UserRole above is a string.
        /// </summary>
        [Display(Name = "Role Id")]
        public int RoleId { get; set; }
        [Display(Name = "Password")]
        public string Password { get; set; }

        public string Createdby { get; set; }

        public string Action { get; set; }
        public string OriginalPassword { get; set; }

        public List<CostCenter> UserCCList { get; set; }

        public List<UserRole> UserRoleList { get; set; }

        [Display(Name = "DOB")]
        public string UpDob { get; set; }

        [Display(Name = "Date of Marriage")]
        public string UpDateofMarriage { get; set; }

        public string Status { get; set; }
        public List<Departments> DepartmentList { get; set; }

        public List<Designations> DesignationList { get; set; }
        public int DesignationId { get; set; }
        public string ApplicableForCC { get; set; }
        /// <summary>
        /// SelectedCCCode holds codes as strings and SelectedCCDetails holds CostCenter objects,
        /// and nothing here keeps them aligned.
        /// </summary>
        [Display(Name = "Cost Center")]
        public List<string> SelectedCCCode { get; set; }
        public List<CostCenter> SelectedCCDetails { get; set; }
        public int RoleCCCount { get; set; }
        public string ApplicableForCCType { get; set; }
        public string DepartmentName { get; set; }

        /// <summary>
        /// ReportTo is a string that sits next to the ReporttoEmplist list.
        /// </summary>
        [Display(Name = "Report To")]
        public string ReportTo { get; set; }

        /// <summary>
        /// JoiningCostCenter is a separate string from CCCode and SelectedCCCode.
        /// </summary>
        [Display(Name = "Joining CostCenter")]
        public string JoiningCostCenter { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<ReporttoEmp> ReporttoEmplist { get; set; }

        /// <summary>
        /// AdharNo and PanNo are plain strings, with no format check in this class.
        /// </summary>
        [Display(Name = "Aadhar Number")]
        public string AdharNo { get; set; }

        [Display(Name = "PAN Number")]
        public string PanNo { get; set; }
        public List<EmpCategorys> EmpCategorysList { get; set; }
    }

    public class ReporttoEmpData
    {
        /// <summary>
        /// Status is a string, and the list next to it starts null.
        /// </summary>
        public string Status { get; set; }
        public List<ReporttoEmp> ReporttoEmplist { get; set; }
    }

    public class WorkFlowLevels
    {
        public int MasterOperationID { get; set; }
        public string MasterOperationCode { get; set; }
        public string MasterOperationDescription { get; set; }

        /// <summary>
        /// lstFlowDetails starts null, and its order and level numbers are whatever the code
        /// filling it provides.
        /// </summary>
        public List<FlowLevel> lstFlowDetails { get; set; }

        public bool VerificationPendingExist { get; set; }
    }

    public class FlowLevel
    {
        public int MasterID { get; set; }
        /// <summary>
        /// LevelOfApproval is an int, and the role is held both as an id and as a code.
        /// </summary>
        public int LevelOfApproval { get; set; }
        public int UserRoleID { get; set; }
        public string UserRoleCode { get; set; }
    }
}
