/*
 * Wraps a single Type string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class GenerateType
    {
        public string Type { get; set; }
    }
}
