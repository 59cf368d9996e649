/*
 * Backs an IT code add/edit form: the code being entered plus the existing codes, with ITCodess
 * supplying each code's id, code and name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class AddEditITCode
    {
        /// <summary>
        /// Creates the list up front so a view can loop over it without a null check.
        /// </summary>
        public AddEditITCode()
        {
            existingITCodesList = new List<ITCodess>();
        }

        [Display(Name="IT Code*")]
        public int ITCodeID { get; set; }

        [Display(Name = "IT Code*")]
        public string ITCode { get; set; }

        [Display(Name = "IT Head*")]
        public string ITHead { get; set; }
        public List<ITCodess> existingITCodesList { get; set; }  
    }
    public class ITCodess
    {
        public int ITCodeID { get; set; }
        public string ITCode { get; set; }
        public string ITCodename { get; set; }
    }

}
