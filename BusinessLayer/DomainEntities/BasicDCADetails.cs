/*
 * Holds a DCA definition: code, name, type, tax and IT-code links, each as an id with a name. It
 * also carries its status, closing data and approval fields.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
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
        /// <summary>
        /// Status, DCAStatus and DCACloseStatus are three separate strings; setting one does not
        /// change the others.
        /// </summary>
        public string Status { get; set; }
        public string DCAStatus { get; set; }
        /// <summary>
        /// CloseDate is not nullable, so a DCA with no close date shows DateTime.MinValue.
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
