/*
 * Holds a current depreciation rate and value beside the values they should change to, all four as
 * strings that nothing here parses or checks.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AssetDepPercentageConfigure
    {
        public string CurrentDepreciationRate { get; set; }
        public string ToBeChangedAs { get; set; }
        public string CurrentDepreciationvalue { get; set; }
        public string ChangedNewValue { get; set; }
    }
}
