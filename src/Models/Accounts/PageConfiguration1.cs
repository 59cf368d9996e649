/*
 * Holds a page configuration choice: what it is for, a selected type and code with their values,
 * and lists of Codes, AllCodes and PGConfig entries. It has properties only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class PageConfiguration1
    {
        [Display(Name = "Configuration For")]
        public string configfor { get; set; }

        public List<PGConfig> pgconfiglist { get; set; }

        /// <summary>
        /// Code shows as "Type" and AllCode as "Codes"; each has a companion string, CodeValue and
        /// AllCodeval.
        /// </summary>
        [Display(Name = "Type")]
        public string Code { get; set; }
        public string CodeValue { get; set; }
        [Display(Name = "Codes")]
        public string AllCode { get; set; }
        public string AllCodeval { get; set; }
        public List<Codes> CodesList { get; set; }
        public List<AllCodes> AllCodesList { get; set; }
        public string ConfigValue { get; set; }
        public string Configurationfor { get; set; }
        public string Configcategories { get; set; }
        /// <summary>
        /// RoleID is a string here, unlike the int role fields in the other account models.
        /// </summary>
        public string RoleID { get; set; }
        public string Createdby { get; set; }
    }
}
