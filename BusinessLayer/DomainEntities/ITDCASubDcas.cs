/*
 * Holds a code and name pair, listed in ITCode.lstITDcaSubdca.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ITDCASubDcas
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
