/*
 * Holds one skill name and is the item type of SalaryMinWages.SkillCategorylist.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class SkillCategory
    {
        public string SkillName { get; set; }
    }
}
