/*
 * Pairs a Type code with its Type_Desc; Miscellaneous.MiscIntrestTypesList holds these.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Misc_IntrestTypes
    {
        public string Type { get; set; }
        public string Type_Desc { get; set; }
    }
}
