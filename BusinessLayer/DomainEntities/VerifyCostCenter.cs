/*
 * A plain pair holding a cost centre code and its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class VerifyCostCenter
    {
        public string CCCode { get; set; }
        public string CCNAME { get; set; }
    }
}
