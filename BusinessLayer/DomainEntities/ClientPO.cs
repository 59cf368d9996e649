namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>
    /// This is a numeric PO id with its number string, and an unset id reads 0.
    /// </summary>
    public class ClientPO
    {
        public int ClientPOId { get; set; }
        public string PONumber { get; set; }
    }
}
