/*
 * Wraps a single document name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpDocuments
    {
        public string DocumentName { get; set; }
    }
}
