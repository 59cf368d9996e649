/*
 * Wraps one DCA record's form. BasicDCAInfo holds the record itself, the int lists hold CC type,
 * tax-number and payment-type ids, and the string lists hold their names. The remaining lists
 * carry the options plus pending closings, and the closing block matches the one on AddCostCenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class DCAdetails
    {
        /// <summary>
        /// Not created here, so code must assign it before reading its fields, or the read throws
        /// NullReferenceException.
        /// </summary>
        public BasicDCADetails BasicDCAInfo { get; set; }

        /// <summary>
        /// Ids and names sit in separate lists, and nothing here keeps their counts equal.
        /// </summary>
        public List<int> CCTypes { get; set; }
        public List<int> TaxNos { get; set; }
        public List<int> PaymentTypes { get; set; }

        public List<string> TaxNames { get; set; }
        public List<string> CCTypeNames { get; set; }
        public List<string> PaymentNames { get; set; }

        public List<TypeOfTaxes> TypeOfTaxList { get; set; }
        public List<NatureOfTaxes> NatureOfTaxList { get; set; }
        public List<TaxNos> TaxNoList { get; set; }
        public List<CCTypes> CCtypeList { get; set; }
        public List<PaymentTypes> PaymentTypesList { get; set; }
        public List<ITCodes> ITCodesList { get; set; }

        public List<CloseVerificationPending> lstDCAPending { get; set; }

        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        /// <summary>
        /// MOID appears both here and on BasicDCADetails, and the two are separate values.
        /// </summary>
        public int MOID { get; set; }
    }
    public class BasicDCADetails
    {
        public int DCAID { get; set; }
        public string DCACode { get; set; }
        public string DCAName { get; set; }
        public int DCATypeID { get; set; }
        public string DCATypeName { get; set; }
        public int TypeOfTaxID { get; set; }
        public string TypeOfTaxName { get; set; }
        public int NatureOfTaxID { get; set; }
        public string NatureOfTaxName { get; set; }
        public int ITCodeID { get; set; }
        public string ITCodeName { get; set; }
        public string Status { get; set; }
        public string DCAStatus { get; set; }
        /// <summary>
        /// CloseDate stays DateTime.MinValue until it is set.
        /// </summary>
        public DateTime CloseDate { get; set; }
        public string Remarks { get; set; }

        public string Action { get; set; }
        public string Createdby { get; set; }
        public int RoleId { get; set; }
        public int MOID { get; set; }
        public string DCACloseStatus { get; set; }

    }
}
