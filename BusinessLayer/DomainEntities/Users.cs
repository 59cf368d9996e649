namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Users
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string LoginType { get; set; }
        public string Createdby { get; set; }
    }
}
