/*
 * Holds the current depreciation rate and the rate it is to become, each with its own value field,
 * all as strings with no format checks.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Accounts
{
    public class AssetDepPercentageConfigure
    {
        [Display(Name = "Current Depreciation Rate")]
        public string CurrentDepreciationRate { get; set; }

        [Display(Name = "To Be Changed As")]
        public string ToBeChangedAs { get; set; }
        public string CurrentDepreciationvalue { get; set; }
        public string ChangedNewValue { get; set; }
    }
}
