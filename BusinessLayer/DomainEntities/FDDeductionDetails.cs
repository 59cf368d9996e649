/*
 * Holds one deduction line of CCCode, DCACode and SubDCACode, with DeductionValue kept as text
 * rather than a number.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FDDeductionDetails
    {
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string DeductionValue { get; set; }
    }
}
