/*
 * Carries a cost center and its day limit, both held as text, plus a Codelist of CCodes value-text
 * pairs; the lowercase code, name and value properties are plain strings with no Display label.
 */
using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class CostCenterDayLimitConfig

    {

        [Display(Name = "Cost Center")]

        public string CostCenter { get; set; }

        [Display(Name = "Day Limit")]

        public string DayLimit { get; set; }

        public string code { get; set; }

        public string name { get; set; }

        public string value { get; set; }

        public List<CCodes> Codelist { get; set; }

    }   



    public class CCodes

    {

        public string Codevalue { get; set; }

        public string CodeText { get; set; }

    }

}
