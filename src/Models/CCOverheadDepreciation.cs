/*
 * Carries one overhead/depreciation entry for a CC: cost center, report type, rate, value, amount,
 * WEF date and operation type, with the lists that feed its choices. Operationtypes,
 * CCODReporttypes and Deptype are identical code/name pairs for those lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class CCOverheadDepreciation
    {
        public int Id { get; set; }

        [Display(Name="CostCenter")]
        public string CostCenter { get; set; }

        [Display(Name="ReportType")]
        public string ReportType { get; set; }
        
        /// <summary>
        /// InterestRate, Value and Amount are decimals, while ccvalue and overheadpercent further
        /// down are strings; the class does not convert between them.
        /// </summary>
        [Display(Name="InterestRate")]
        public decimal InterestRate { get; set; }

        [Display(Name = "Value")]
       public decimal Value { get; set; }

      public decimal Amount { get; set; }
      public string Action { get; set; }
       public int RoleId { get; set; }

       public string Createdby { get; set; }
       public string CCName { get; set; }


       [Display(Name="WEF – With Effect From")]
       public string wefdate { get; set; }

       /// <summary>
       /// These four lists are never created here.
       /// </summary>
       public List<CCODReporttypes> TypesList { get; set; }
       public List<CostCenter> CCCodesList { get; set; }
       public List<Deptype> DeptypeList { get; set; }

       public string ccvalue { get; set; }

       public string overheadpercent { get; set; }

       [Display(Name = "Operation Type")]
       public string Otype { get; set; }
       public List<Operationtypes> OperationtypeList {get; set; }

    }
    public class Operationtypes
    {
        public string OType { get; set; }
        public string OTypeName { get; set; }
    }

    public class CCODReporttypes
    {
        public string Type { get; set; }
        public string TypeName { get; set; }
    }

    public class Deptype
    {
        public string Type { get; set; }
        public string TypeName { get; set; }
    }
}
