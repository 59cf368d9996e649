/*
 * Bundles a DCA's basic details with the ids and names of its CC types, tax numbers and payment
 * types, the option lists for each, and the fields of a pending close. It has no logic. CCTypes
 * and CCTypeNames, TaxNos and TaxNames, and PaymentTypes and PaymentNames are separate lists that
 * nothing here keeps the same length.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class DCAdetails
    {
        public BasicDCADetails BasicDCAInfo { get; set; }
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
        /// <summary>
        /// CloseNotificationExist and CloseDatePassed are ints rather than bools, and ClosingDate
        /// reads as DateTime.MinValue when unset.
        /// </summary>
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public int MOID { get; set; }
    }
}
