/*
 * Keeps the tax master: it lists active account heads to choose from, saves and edits general and
 * GST taxes, lists the taxes waiting for a role and records an approver's decision. Both kinds of
 * tax use the same private helpers, which take the operation id and derive the taxtype text
 * 'General' or 'GST' from it. A save inserts the row with status '0' and calls Submit with the new
 * taxid in the same transaction, so the row and its approval entry commit or roll back together.
 * An edit resubmits only a returned tax.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// The tax master: general taxes (master operation 118) and GST taxes (120), each against an account head,
    /// saved to wait for their approval hierarchy; keyed in the approval tables by taxid.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        private const int GeneralTax = 118;
        private const int GstTax = 120;

        public List<DCA> GetAllDCA()
        {
            // Only active DCAs are listed, ordered by code, and dcaidstr joins code and name, so
            // code "A1" with name "Rent" reads "A1 - Rent".
            return Db.Query<DCA>("select dcaid, dcacode, dcacode || ' - ' || dcaname as dcaidstr from dcas where status = 'Active' order by dcacode");
        }

        public string SaveGeneralTax(CreateTaxes generaltaxes) { return SaveTax(generaltaxes, GeneralTax); }

        public string SaveGstTax(CreateTaxes generaltaxes) { return SaveTax(generaltaxes, GstTax); }

        public string UpdateGeneralTax(CreateTaxes generaltaxes) { return UpdateTax(generaltaxes, GeneralTax); }

        public string UpdateGstTax(CreateTaxes generaltaxes) { return UpdateTax(generaltaxes, GstTax); }

        public List<CreateTaxes> GetAllGeneralTaxDetials()
        {
            return Db.Query<CreateTaxes>(TaxColumns + " where t.taxtype = 'General' order by t.taxid");
        }

        public List<CreateTaxes> GetAllGstTaxDetials()
        {
            return Db.Query<CreateTaxes>(TaxColumns + " where t.taxtype = 'GST' order by t.taxid");
        }

        public List<CreateTaxes> GetVerificationGstTaxes(string roleId) { return TaxesWaiting(GstTax, roleId); }

        public CreateTaxes GetVerificationGstTaxebyid(int id) { return TaxById(id); }

        public string ApproveTaxGST(CreateTaxes gst) { return ApproveTax(gst, GstTax); }

        public List<CreateTaxes> GetVerificationGeneralTaxes(string roleId) { return TaxesWaiting(GeneralTax, roleId); }

        public CreateTaxes GetVerificationGeneralTaxesbyid(int taxid) { return TaxById(taxid); }

        public string ApproveTaxGeneral(CreateTaxes gentax) { return ApproveTax(gentax, GeneralTax); }

        /// <summary>
        /// The left join keeps taxes that have no state. A missing dcaid or stateid comes back as
        /// 0, and appfrom is the date as "YYYY-MM-DD" text. Callers append either a where clause or
        /// a further join.
        /// </summary>
        private const string TaxColumns =
            @"select t.taxid, t.taxtype, t.moid, coalesce(t.dcaid, 0) as dcaid, t.taxfor, t.subdca, t.taxname, t.taxno,
                     coalesce(t.stateid, 0) as stateid, s.state_name as state, t.applicablefrom, to_char(t.applicablefrom, 'YYYY-MM-DD') as appfrom,
                     t.remarks, t.status, t.createdby, t.createddate
              from taxes t left join states s on s.state_id = t.stateid";

        /// <summary>
        /// Builds the parameter object that both the insert and the update use. A DcaId or StateId
        /// of 0 becomes null, so the insert stores no id and the update's coalesce keeps the old
        /// one. The date is chosen by DateOrNull from ApplicableFrom and AppFrom, and type and moid
        /// follow from the operation id.
        /// </summary>
        private static object TaxValues(CreateTaxes tax, int moid)
        {
            DateTime? from = DateOrNull(tax.ApplicableFrom, tax.AppFrom);
            return new
            {
                tax.TaxId, dcaid = tax.DcaId == 0 ? (int?)null : tax.DcaId, tax.SubDCA, tax.TaxName, tax.TaxNo,
                stateid = tax.StateId == 0 ? (int?)null : tax.StateId, from, tax.Remarks, tax.CreatedBy,
                type = moid == GstTax ? "GST" : "General", moid
            };
        }

        private static string SaveTax(CreateTaxes tax, int moid)
        {
            return Db.InTransaction(tx =>
            {
                // The subquery fills taxfor with the chosen DCA's code, or null when dcaid is null
                // or matches no DCA. The returned taxid becomes the record id given to Submit.
                int taxid = (int)Db.Scalar(
                    @"insert into taxes (taxtype, moid, dcaid, taxfor, subdca, taxname, taxno, stateid, applicablefrom, remarks, status, createdby)
                      values (@type, @moid, @dcaid, (select dcacode from dcas where dcaid = @dcaid), @SubDCA, @TaxName, @TaxNo, @stateid, @from,
                              @Remarks, '0', @CreatedBy) returning taxid",
                    TaxValues(tax, moid), tx);
                return Submit(moid, "taxes", "taxid", taxid.ToString(), tax.CreatedBy, tx);
            });
        }

        /// <summary>Edits a tax; a returned one is submitted again (back to the first level).</summary>
        private static string UpdateTax(CreateTaxes tax, int moid)
        {
            return Db.InTransaction(tx =>
            {
                // The lookup also filters on taxtype, so editing a GST tax through the general
                // path finds no row and returns "Tax not found" without changing anything.
                object status = Db.Scalar("select status from taxes where taxid = @TaxId and taxtype = @type", new { tax.TaxId, type = moid == GstTax ? "GST" : "General" }, tx);
                if (status == null)
                {
                    return "Tax not found";
                }
                // coalesce keeps the stored DCA, taxfor, state and date when the new value is
                // null, for example when DcaId is 0. Subdca, name, number and remarks are
                // overwritten even when they are null.
                Db.Execute(
                    @"update taxes set dcaid = coalesce(@dcaid, dcaid), taxfor = coalesce((select dcacode from dcas where dcaid = @dcaid), taxfor),
                             subdca = @SubDCA, taxname = @TaxName, taxno = @TaxNo, stateid = coalesce(@stateid, stateid),
                             applicablefrom = coalesce(@from, applicablefrom), remarks = @Remarks
                      where taxid = @TaxId", TaxValues(tax, moid), tx);
                // The status was read before the update. Only a tax whose status equals
                // Approvals.Returned goes to Submit again; for any other status the fields change
                // and "Updated" is returned.
                if ((string)status != Approvals.Returned)
                {
                    return "Updated";
                }
                return Submit(moid, "taxes", "taxid", tax.TaxId.ToString(), tax.CreatedBy, tx);
            });
        }

        private static List<CreateTaxes> TaxesWaiting(int moid, string roleId)
        {
            // The inner join keeps only taxes of this operation that have a pendingapprovals row
            // for the role. recordid is text, hence the taxid::text comparison.
            return Db.Query<CreateTaxes>(
                TaxColumns + " join pendingapprovals p on p.moid = @moid and p.recordid = t.taxid::text where p.roleid = @role order by t.taxid",
                new { moid, role = Convert.ToInt32(roleId) });
        }

        private static CreateTaxes TaxById(int taxid)
        {
            return Db.Single<CreateTaxes>(TaxColumns + " where t.taxid = @taxid", new { taxid });
        }

        /// <summary>The approver's decision (Action) on a tax: Verified/Approved moves it on, Returned, Rejected; null when it does not wait for the role.</summary>
        private static string ApproveTax(CreateTaxes tax, int moid)
        {
            // taxid is passed as text, the same form in which pendingapprovals stores recordid.
            return Decide(moid, "taxes", "taxid", tax.TaxId.ToString(), tax.RoleId, tax.Action, tax.ApprovalNote, tax.CreatedBy);
        }
    }
}
