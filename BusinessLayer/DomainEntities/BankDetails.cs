namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankDetails
    {
        public int Bankid { get; set; }
        public string BankName { get; set; }
    }
}
