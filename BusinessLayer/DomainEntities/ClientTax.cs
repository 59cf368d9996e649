namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>A GST line of a client (or of a sub-client): its number in a state.</summary>
    public class ClientTax
    {
        public string ClientCode { get; set; }
        public string SubClientCode { get; set; }
        public int StateId { get; set; }
        public string State { get; set; }
        public string GSTNo { get; set; }
        public string Status { get; set; }
    }
}
