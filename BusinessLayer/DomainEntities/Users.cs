using System.Collections.Generic;
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Users
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string LoginType { get; set; }
        public string Createdby { get; set; }
        public int Userid { get; set; }
        public string CongfirmPassword { get; set; }
        public string UserRole { get; set; }
        public int RoleID { get; set; }
        public string Action { get; set; }
        public string CCCode { get; set; }
        public List<UserRole> UserRoleList { get; set; }
        public List<CostCenter> UserCCList { get; set; }
        public List<string> SelectedCCCode { get; set; }
        public int WorkFlowLevelId { get; set; }
        public string Status { get; set; }
        public string MOID { get; set; }
        public string CheckUpdationType { get; set; }
        public string RemarksNote { get; set; }
        public int VerificationRoleID { get; set; }
        public List<CostCenter> SelectedCCDetails { get; set; }
        public bool VerificationPendingExist { get; set; }
        public string OriginalPassword { get; set; }
        public bool isFirstTimeLogin { get; set; }
        public string ApplicableForCC { get; set; }
        public int RoleCCCount { get; set; }
        public bool isSuperAdmin { get; set; }
        public NewUsers NewUserDetails { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        public List<Departments> DepartmentList { get; set; }
        public string Department { get; set; }
        public int DesignationId { get; set; }
        public List<Designations> DesignationList { get; set; }
        public string ApplicableForCCType { get; set; }
        public bool islowestlevel { get; set; }
    }
}
