using System;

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
        public DateTime Dob { get; set; }
        public string Mobile { get; set; }
        public string workemail { get; set; }
        public string Department { get; set; }
        public int DesignationId { get; set; }
        public string ReportTo { get; set; }
        public string JoiningCostCenter { get; set; }
        public string Status { get; set; }
    }
}
