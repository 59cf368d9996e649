/*
 * Holds one transfer target as a Name string and a Desc string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TransferTo
    {
        public string Name { get; set; }
        public string Desc { get; set; }
    }
}
