namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    /// <summary>
    /// One bank entry with an integer ID, a name, an Action and a creator.
    /// </summary>
    public class EmployeeBanks
    {
        public int Bankid { get; set; }
        public string BankName { get; set; }
        public string Action { get; set; }
        public string CreatedBy { get; set; }
    }
}
