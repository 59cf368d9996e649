/*
 * Keeps account heads (dcas) and their sub heads (subdcas), and sends each create, edit and
 * approval through approval operations 108 and 110. Adds insert a row with status '0' and call
 * Submit in the same transaction. Edits update the row and call Resubmitted. Approvals may first
 * apply the approver's corrections and then call Decide. DcaValues builds one parameter object
 * that both the insert and the update use. DcaColumns and SubDcaColumns are shared selects that
 * the verification queries extend with a pendingapprovals join. DcaRow turns their comma-joined
 * array columns back into lists.
 */
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Account heads (dcas, operation 108): general (type 1) or tax (type 2, with a type and nature of tax), for some
    /// cost-centre types, with an IT code; and their sub account heads (subdcas, operation 110).
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// These ids are also written literally (108, 110) in the SQL below, so changing a constant
        /// does not change those queries.
        /// </summary>
        private const int DcasMoid = 108;
        private const int SubDcasMoid = 110;

        /// <summary>
        /// Only Active IT codes are listed, sorted by code.
        /// </summary>
        public List<ITCodes> GetITCodes()
        {
            return Db.Query<ITCodes>("select itid as itcodeid, itcode, itname as itcodename from itcodes where status = 'Active' order by itcode");
        }

        public List<TypeOfTaxes> GetTypeOfTaxes()
        {
            return Db.Query<TypeOfTaxes>("select typeoftaxid, typeoftaxname from typeoftaxes order by typeoftaxid");
        }

        public List<NatureOfTaxes> GetNatureOfTaxes()
        {
            return Db.Query<NatureOfTaxes>("select natureoftaxid, natureoftaxname from natureoftaxes order by natureoftaxid");
        }

        /// <summary>
        /// Only Active heads are offered as parents. dcaidstr carries the id again as text.
        /// </summary>
        public List<DCA> GetAllDcaForSubDca()
        {
            return Db.Query<DCA>("select dcaid, dcacode, dcaid::text as dcaidstr from dcas where status = 'Active' order by dcacode");
        }

        public string AddDCADetails(AddEditDCA dca)
        {
            return Db.InTransaction(tx =>
            {
                // nullif stores a 0 from the form as NULL for the optional tax and IT references.
                // When no tax numbers are posted, taxnoids becomes an empty array.
                int id = (int)Db.Scalar(
                    @"insert into dcas (dcacode, dcaname, dcatypeid, typeoftaxid, natureoftaxid, itcodeid, itcheck, cctypeids, taxnoids, status, createdby)
                      values (@DCACode, @DCAName, @type, nullif(@TypeOfTax, 0), nullif(@NatureOfTax, 0), nullif(@ITCodeID, 0), @ITCheck,
                              @ccTypes, coalesce(@taxNos, '{}'::int[]), '0', @Createdby) returning dcaid",
                    DcaValues(dca), tx);
                return Submit(DcasMoid, "dcas", "dcaid", id.ToString(), dca.Createdby, tx);
            });
        }

        public string EditDCADetails(AddEditDCA dca)
        {
            // The update and the resubmission commit or fail together.
            return Db.InTransaction(tx =>
            {
                UpdateDca(dca, tx);
                return Resubmitted(DcasMoid, "dcas", "dcaid", dca.DCACodeID, dca.Createdby, tx);
            });
        }

        public List<DCAdetails> GetDCADetails()
        {
            return Db.Query<DcaRow>(DcaColumns + " order by d.dcacode").Select(r => r.Details()).ToList();
        }

        public DCAdetails GetApprovedDcabyId(int dcaId, int dcatypeid)
        {
            return GetDcabyId(dcaId, dcatypeid);
        }

        public DCAdetails GetDcabyId(int dcaId, int dcatypeid)
        {
            // When no row matches, this returns null instead of a DCAdetails.
            DcaRow row = Db.Single<DcaRow>(DcaColumns + " where d.dcaid = @dcaId", new { dcaId });
            return row == null ? null : row.Details();
        }

        public List<BasicDCADetails> GetVerificationDCA(string roleid)
        {
            // The inner join keeps only heads that have a pending approval for this role. roleid
            // is cast to int inside the SQL.
            return Db.Query<BasicDCADetails>(
                DcaColumns + " join pendingapprovals p on p.moid = 108 and p.recordid = d.dcaid::text where p.roleid = cast(@roleid as int) order by d.dcaid",
                new { roleid });
        }

        /// <summary>The approver's decision; a posted name means the approver corrected the DCA on the update screen first.</summary>
        public string ApproveDCA(AddEditDCA appDCA)
        {
            // The correction runs in its own transaction and commits before Decide is called, so
            // it stays even if the decision step fails.
            if (!string.IsNullOrEmpty(appDCA.DCAName))
            {
                Db.InTransaction(tx => UpdateDca(appDCA, tx));
            }
            return Decide(DcasMoid, "dcas", "dcaid", appDCA.DCACodeID.ToString(), appDCA.RoleId, appDCA.Action, appDCA.RemarksNote, appDCA.Createdby);
        }

        public List<SubDCA> GetSubDCADetails()
        {
            return Db.Query<SubDCA>(SubDcaColumns + " order by s.subdcacode");
        }

        public string AddSubDCADetails(SubDCA subDca)
        {
            return Db.InTransaction(tx =>
            {
                int id = (int)Db.Scalar(
                    @"insert into subdcas (dcaid, subdcacode, subdcaname, itcodeid, status, createdby)
                      values (@DCACodeID, @SubDCACode, @SubDCAName, nullif(@ITCodeID, 0), '0', @Createdby) returning subdcaid",
                    new { subDca.DCACodeID, subDca.SubDCACode, subDca.SubDCAName, subDca.ITCodeID, subDca.Createdby }, tx);
                return Submit(SubDcasMoid, "subdcas", "subdcaid", id.ToString(), subDca.Createdby, tx);
            });
        }

        public string EditSubDCADetails(SubDCA subDca)
        {
            return Db.InTransaction(tx =>
            {
                UpdateSubDca(subDca, subDca.SubDCACodeID, tx);
                return Resubmitted(SubDcasMoid, "subdcas", "subdcaid", subDca.SubDCACodeID, subDca.Createdby, tx);
            });
        }

        public List<SubDCA> GetVerificationSubDCA(string roleid)
        {
            return Db.Query<SubDCA>(
                SubDcaColumns + " join pendingapprovals p on p.moid = 110 and p.recordid = s.subdcaid::text where p.roleid = cast(@roleid as int) order by s.subdcaid",
                new { roleid });
        }

        /// <summary>The approver's decision; a posted name means the approver corrected the sub-DCA first.</summary>
        public string ApproveSubDCA(SubDCA appsubDCA)
        {
            // SubDCACodeID is preferred, and SubDCAID is used when it is 0.
            int id = appsubDCA.SubDCACodeID != 0 ? appsubDCA.SubDCACodeID : appsubDCA.SubDCAID;
            if (!string.IsNullOrEmpty(appsubDCA.SubDCAName))
            {
                Db.InTransaction(tx => UpdateSubDca(appsubDCA, id, tx));
            }
            return Decide(SubDcasMoid, "subdcas", "subdcaid", id.ToString(), appsubDCA.RoleId, appsubDCA.Action, appsubDCA.RemarksNote, appsubDCA.Createdby);
        }

        private static int UpdateDca(AddEditDCA dca, Npgsql.NpgsqlTransaction tx)
        {
            // A blank code, a null ITCheck or null tax numbers keep the stored values. A 0 type of
            // tax, nature of tax or IT code clears the column to NULL. cctypeids is always
            // replaced, with an empty array when none are posted. dcatypeid is never changed by an
            // edit.
            return Db.Execute(
                @"update dcas set dcacode = coalesce(nullif(@DCACode, ''), dcacode), dcaname = @DCAName, typeoftaxid = nullif(@TypeOfTax, 0),
                         natureoftaxid = nullif(@NatureOfTax, 0), itcodeid = nullif(@ITCodeID, 0), itcheck = coalesce(@ITCheck, itcheck),
                         cctypeids = @ccTypes, taxnoids = coalesce(@taxNos, taxnoids), modifiedby = @Createdby, modifieddate = now()
                  where dcaid = @DCACodeID",
                DcaValues(dca), tx);
        }

        private static int UpdateSubDca(SubDCA subDca, int id, Npgsql.NpgsqlTransaction tx)
        {
            // A 0 parent id and a blank code keep the stored values. A 0 IT code clears the column
            // to NULL.
            return Db.Execute(
                @"update subdcas set dcaid = coalesce(nullif(@DCACodeID, 0), dcaid), subdcacode = coalesce(nullif(@SubDCACode, ''), subdcacode),
                         subdcaname = @SubDCAName, itcodeid = nullif(@ITCodeID, 0), modifiedby = @Createdby, modifieddate = now()
                  where subdcaid = @id",
                new { subDca.DCACodeID, subDca.SubDCACode, subDca.SubDCAName, subDca.ITCodeID, subDca.Createdby, id }, tx);
        }

        /// <summary>The type is the form's (1 general, 2 tax), else tax when a type of tax is chosen; general DCAs may post their CC types apart.</summary>
        private static object DcaValues(AddEditDCA d)
        {
            // The tax-type list wins when it is non-empty, else the general list is used. If both
            // are null, an empty array is stored.
            List<int> ccTypes = d.CCTypeIDs != null && d.CCTypeIDs.Count > 0 ? d.CCTypeIDs : d.CCTypeIDsgeneral;
            // For example, DCATypeID 0 with TypeOfTax 3 gives type 2, and DCATypeID 0 with
            // TypeOfTax 0 gives type 1.
            return new
            {
                d.DCACode, d.DCAName, type = d.DCATypeID != 0 ? d.DCATypeID : d.TypeOfTax != 0 ? 2 : 1, d.TypeOfTax, d.NatureOfTax, d.ITCodeID,
                d.ITCheck, ccTypes = (ccTypes ?? new List<int>()).ToArray(), taxNos = d.TaxNoIDs == null ? null : d.TaxNoIDs.ToArray(), d.Createdby, d.DCACodeID
            };
        }

        /// <summary>
        /// Nullable ids come back as 0, and dcatypename is 'Tax' only for type 2. Type names are
        /// joined in cctypeid order, not in the array's order: array {3,1} lists type 1's name
        /// first, while cctypeidlist stays "3,1".
        /// </summary>
        private const string DcaColumns =
            @"select d.dcaid, d.dcacode, d.dcaname, d.dcatypeid, case d.dcatypeid when 2 then 'Tax' else 'General' end as dcatypename,
                     coalesce(d.typeoftaxid, 0) as typeoftaxid, t.typeoftaxname, coalesce(d.natureoftaxid, 0) as natureoftaxid, n.natureoftaxname,
                     coalesce(d.itcodeid, 0) as itcodeid, i.itname as itcodename, d.status, d.status as dcastatus, d.createdby, 108 as moid,
                     array_to_string(d.cctypeids, ',') as cctypeidlist, array_to_string(d.taxnoids, ',') as taxnoidlist,
                     (select string_agg(c.cctypename, ',' order by c.cctypeid) from cctypes c where c.cctypeid = any(d.cctypeids)) as cctypenamelist
              from dcas d left join typeoftaxes t on t.typeoftaxid = d.typeoftaxid left join natureoftaxes n on n.natureoftaxid = d.natureoftaxid
                   left join itcodes i on i.itid = d.itcodeid";

        /// <summary>
        /// The inner join to dcas drops any sub head whose parent row is missing. The id is
        /// repeated as subdcaidstr and subdcacodeid for the screens.
        /// </summary>
        private const string SubDcaColumns =
            @"select s.subdcaid, s.subdcaid::text as subdcaidstr, s.subdcaid as subdcacodeid, s.dcaid as dcacodeid, d.dcacode, d.dcaname,
                     s.subdcacode, s.subdcaname, coalesce(s.itcodeid, 0) as itcodeid, i.itname as itcodedescription, s.status,
                     s.status as subdcastatus, s.createdby, 110 as moid
              from subdcas s join dcas d on d.dcaid = s.dcaid left join itcodes i on i.itid = s.itcodeid";

        /// <summary>A DCA row with its cost-centre types and tax numbers as text lists.</summary>
        private class DcaRow : BasicDCADetails
        {
            public string CCTypeIdList { get; set; }
            public string CCTypeNameList { get; set; }
            public string TaxNoIdList { get; set; }

            public DCAdetails Details()
            {
                // Id lists go through HierarchyCsvIds. Names are split on commas with empty
                // entries dropped, so a null list becomes an empty list.
                return new DCAdetails
                {
                    BasicDCAInfo = Basic(),
                    MOID = DcasMoid,
                    CCTypes = HierarchyCsvIds(CCTypeIdList),
                    CCTypeNames = (CCTypeNameList ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList(),
                    TaxNos = HierarchyCsvIds(TaxNoIdList)
                };
            }

            /// <summary>The row as a plain BasicDCADetails (what the screens map).</summary>
            public BasicDCADetails Basic()
            {
                var basic = new BasicDCADetails();
                // The copy uses reflection over every BasicDCADetails property, so a property
                // added there is copied with no change here. DcaRow's own three list properties
                // are not on that type and are left behind.
                foreach (var p in typeof(BasicDCADetails).GetProperties())
                {
                    p.SetValue(basic, p.GetValue(this));
                }
                return basic;
            }
        }
    }
}
