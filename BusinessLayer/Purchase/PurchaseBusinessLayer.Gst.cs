using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// GST lookups of the invoice screens: a vendor's or client's GST numbers, and the account head and the CGST/SGST/IGST
    /// sub heads an invoice's tax goes to (gstconfigs, per configuration type: Purchase, Service, Sales).
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>The GST numbers of a vendor (taxtype "Vendor") or a client (any other), by vendor or client code.</summary>
        public List<DomainEntities.TaxNo> GetVendorClientGSTNos(string taxtype, string taxfor)
        {
            return Db.Query<DomainEntities.TaxNo>(taxtype == "Vendor"
                ? "select row_number() over (order by statename)::int as taxnoid, taxno || ' (' || statename || ')' as taxnoname from vendorgst where vendorcode = @taxfor"
                : "select clientgstid as taxnoid, gstno as taxnoname from clientgst where clientcode = @taxfor and status = 'Active' order by gstno", new { taxfor });
        }

        /// <summary>
        /// The configured heads for the configuration type; SameState when the company's and the vendor's or client's GST
        /// numbers share their state code (first two characters): CGST and SGST apply, otherwise IGST.
        /// </summary>
        public DomainEntities.GSTConfigData GetInvoiceGSTConfigDCASDCA(string companyGST, string vendorClientGSTNo, string invoiceType, string cccode, string taxtype,
            string pono, string invDate, string configtyp, string vendorOrClient)
        {
            var config = Db.Single<DomainEntities.GSTConfigData>(
                @"select dcacode, cgstsubdca, sgstsubdca, igstsubdca, (select count(*) from gstconfigs where configtype = @configtyp)::int as configcount
                  from gstconfigs where configtype = @configtyp", new { configtyp }) ?? new DomainEntities.GSTConfigData();
            config.SameState = (companyGST ?? "").Length >= 2 && (vendorClientGSTNo ?? "").Length >= 2 && companyGST.Substring(0, 2) == vendorClientGSTNo.Substring(0, 2);
            return config;
        }
    }
}
