/*
 * Groups DCA code, tax, cost-centre type and payment selections with lookup lists in one object of
 * settable properties, which Db.Query fills from same-named columns.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AddEditDCA
    {
        public int TypeOfTax { get; set; }
        public int NatureOfTax { get; set; }
        public String DCACode { get; set; }
        public String DCAName { get; set; }
        public int DCACodeID { get; set; }
        /// <summary>
        /// These List&lt;int&gt; and List&lt;string&gt; properties can't be filled by Db.Query,
        /// since Convert.ChangeType has no conversion into a list.
        /// </summary>
        public List<int> TaxNoIDs { get; set; }
        public List<int> CCTypeIDs { get; set; }
        public List<int> CCTypeIDsgeneral { get; set; }
        public List<int> PaymentTypeIDs { get; set; }
        public int ITCodeID { get; set; }
        public int DCATypeID { get; set; }
        public string ModifiedBy { get; set; }
        public string Action { get; set; }
        public string RemarksNote { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public string DCAStatus { get; set; }
        public List<string> TaxNames { get; set; }
        public List<string> CCTypeNames { get; set; }
        public List<string> PaymentNames { get; set; }
        public List<TypeOfTaxes> TypeOfTaxList { get; set; }
        public List<NatureOfTaxes> NatureOfTaxList { get; set; }
        public List<TaxNos> TaxNoList { get; set; }
        public List<CCTypes> CCtypeList { get; set; }
        public List<CCTypesGeneral> CCtypeListGeneral { get; set; }
        public List<PaymentTypes> PaymentTypesList { get; set; }
        public List<ITCodes> ITCodesList { get; set; }
        public List<Taxes> DCATaxes { get; set; }
        public String ITCheck { get; set; }
        public List<ITCheck> Itchecking { get; set; }
        public String ITCodename { get; set; }
        public String CheckUpdationType { get; set; }
        /// <summary>
        /// Lowercase status and DCAStatus are separate properties: a status column goes to status
        /// and a dcastatus column goes to DCAStatus.
        /// </summary>
        public string status { get; set; }
    }
}
