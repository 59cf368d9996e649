/*
 * Manages cost-centre rows and the lookup lists their form needs, along with the approval helpers
 * used for them. A new cost centre is inserted with the pending status and handed to Submit.
 * Submit starts approval under operation 106, keyed by cc_code, and copies the resulting status
 * onto the row. An edit resubmits when the stored row was returned or the form marks it '000'.
 * ApproveCostCenter goes through Decide, which applies a role's decision and writes the resulting
 * status onto the row in its own transaction. DateOrNull and CostCenterValues turn posted form
 * values into query parameters, and DateOrNull is also used by the configuration saves.
 */
using System;
using System.Collections.Generic;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Cost centres (costcenters) and the lists their form offers; a new cost centre waits for approval
    /// (master operation 106, keyed by cc_code), and so does a returned one once corrected.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// The literal 106 also appears in CostCenterColumns and in the approval list query, so all
        /// three must change together.
        /// </summary>
        private const int CostCenterCreation = 106;

        /// <summary>
        /// Dates come back both as values and as 'YYYY-MM-DD' text under several names for the
        /// form. groupid and stateid read 0 when null, mirroring CostCenterValues, which turns 0
        /// back into null on save.
        /// </summary>
        private const string CostCenterColumns =
            @"select c.cc_id, c.cc_code as cccode, c.cc_type as cctype, c.npccofficetype, c.cc_subtype as subtype, c.zenletrofinalofferno,
                     c.finalofferdate, to_char(c.finalofferdate, 'YYYY-MM-DD') as finaloffdate, to_char(c.finalofferdate, 'YYYY-MM-DD') as upfinalofferdate,
                     c.clientacceptancereferenceno, c.clientacceptancedate, to_char(c.clientacceptancedate, 'YYYY-MM-DD') as upclientacceptancedate,
                     coalesce(c.groupid, 0) as groupid, g.firmregionname as ""group"", c.cc_name as ccname, c.ccinchargename, c.inchargephno,
                     c.siteaddress, c.phoneno, c.voucherlimit, c.daylimit, c.status, coalesce(c.stateid, 0) as stateid, s.state_name as state,
                     c.cc_status, c.cc_status as ccstatus, c.storetype, c.isstoreapplicable, c.clientinchargename, c.clientinchargephno,
                     c.clientinchargemailid, c.createdby, c.closingdate, c.closeremarks, 106 as moid
              from costcenters c left join states s on s.state_id = c.stateid left join firmregions g on g.firmregionid = c.groupid";

        /// <summary>
        /// GetCostCenterTypes below returns the same list.
        /// </summary>
        public List<CCTypes> GetCostCenterTypesnew()
        {
            return GetCCTypes();
        }

        public List<CCTypes> GetCostCenterTypes()
        {
            return GetCCTypes();
        }

        public List<NPCCOfficetype> GetNPCCCostCenterBranchTypes()
        {
            return Db.Query<NPCCOfficetype>("select npcctypeid, cctypename from npccofficetypes order by npcctypeid");
        }

        public List<CC_SubTypes> GetCostCenterSubTypes()
        {
            return Db.Query<CC_SubTypes>("select cc_subtype from ccsubtypes order by cc_subtype");
        }

        public List<State> GetStatesList()
        {
            return Db.Query<State>("select state_id, state_name from states order by state_name");
        }

        /// <summary>The regions the firm's profile chose (groups of cost centres); none chosen: no groups.</summary>
        public FirmRegionDetails GetGroupRegions()
        {
            // regionslist is a comma list in firminfo. Spaces are removed before splitting, so '1,
            // 3' matches regions 1 and 3.
            List<Groups> groups = Db.Query<Groups>(
                @"select r.firmregionid as groupid, r.firmregionname as groupname from firmregions r
                  where r.firmregionid::text = any(select unnest(string_to_array(replace(regionslist, ' ', ''), ',')) from firminfo)
                  order by r.firmregionid");
            // An empty list sets isRegionExist to false.
            return new FirmRegionDetails { isRegionExist = groups.Count > 0, Groups = groups };
        }

        public List<StoreTypes> GetCCStoreTypes()
        {
            return Db.Query<StoreTypes>("select value, typename from storetypes order by sortorder");
        }

        public AddCostCenter GetCCDetailsForGridbyId(int ccid)
        {
            return Db.Single<AddCostCenter>(CostCenterColumns + " where c.cc_id = @ccid", new { ccid });
        }

        /// <summary>The cost centre with the code (any status); none when the code is free.</summary>
        public List<CCDetails> CheckCCCodeExist(string ccCode)
        {
            // The match ignores case, so 'abc1' finds 'ABC1', and closed or pending rows count as
            // taken.
            return Db.Query<CCDetails>("select cc_id, cc_code, cc_name, cc_type, cc_subtype, status from costcenters where upper(cc_code) = upper(@ccCode)",
                new { ccCode });
        }

        public List<AddCostCenter> GetCCExtraDetailsbyId(int ccid, string cctype)
        {
            // A null cctype returns the row whatever its type; the ::text cast gives PostgreSQL a
            // type for the parameter when it is null.
            return Db.Query<AddCostCenter>(CostCenterColumns + " where c.cc_id = @ccid and (@cctype::text is null or c.cc_type = @cctype)", new { ccid, cctype });
        }

        public List<AddCostCenter> GetCostCenterDetails()
        {
            return Db.Query<AddCostCenter>(CostCenterColumns + " order by c.cc_code");
        }

        /// <summary>Saves a new cost centre; it waits for approval (106). "Exist" when the code is taken.</summary>
        public string SaveNewCostCenter(AddCostCenter newCost)
        {
            return Db.InTransaction(tx =>
            {
                // The row is inserted with the pending status. When the code already exists, on
                // conflict returns no row, id is null, and no approval is started.
                object id = Db.Scalar(
                    @"insert into costcenters (cc_code, cc_name, cc_type, cc_subtype, npccofficetype, zenletrofinalofferno, finalofferdate,
                                               clientacceptancereferenceno, clientacceptancedate, groupid, ccinchargename, inchargephno, siteaddress,
                                               phoneno, voucherlimit, daylimit, stateid, storetype, isstoreapplicable, clientinchargename,
                                               clientinchargephno, clientinchargemailid, status, createdby)
                      values (@CCCode, @CCName, @CCType, @SubType, @NPCCOfficeType, @ZENLETROFinalOfferNo, @finalofferdate, @ClientAcceptanceReferenceNo,
                              @clientacceptancedate, @groupid, @CCInchargeName, @InchargePhNo, @SiteAddress, @PhoneNo, @VoucherLimit, @DayLimit, @stateid,
                              @StoreType, @IsStoreApplicable, @ClientInchargeName, @ClientInchargePhNo, @ClientInchargemailid, @Pending, @Createdby)
                      on conflict (cc_code) do nothing returning cc_id",
                    CostCenterValues(newCost, null, null), tx);
                return id == null ? "Exist" : Submit(CostCenterCreation, "costcenters", "cc_code", newCost.CCCode, newCost.Createdby, tx);
            });
        }

        /// <summary>Edits a cost centre; a returned one (or one opened for correction, status "000") waits for approval again.</summary>
        public string UpdateCostCenter(AddCostCenter newCost)
        {
            return Db.InTransaction(tx =>
            {
                // The stored status and code are read first, because the resubmit check and the
                // approval key use the stored values.
                AddCostCenter current = Db.Single<AddCostCenter>("select status, cc_code as cccode from costcenters where cc_id = @CC_Id", new { newCost.CC_Id }, tx);
                if (current == null)
                {
                    return "Not found";
                }
                // cc_type keeps its stored value when CCType is null, and cc_code and status are
                // not changed. The Up* date texts from the edit form take precedence over the
                // bound dates.
                Db.Execute(
                    @"update costcenters set cc_name = @CCName, cc_type = coalesce(@CCType, cc_type), cc_subtype = @SubType, npccofficetype = @NPCCOfficeType,
                             zenletrofinalofferno = @ZENLETROFinalOfferNo, finalofferdate = @finalofferdate, clientacceptancereferenceno = @ClientAcceptanceReferenceNo,
                             clientacceptancedate = @clientacceptancedate, groupid = @groupid, ccinchargename = @CCInchargeName, inchargephno = @InchargePhNo,
                             siteaddress = @SiteAddress, phoneno = @PhoneNo, voucherlimit = @VoucherLimit, daylimit = @DayLimit, stateid = @stateid,
                             storetype = @StoreType, isstoreapplicable = @IsStoreApplicable, clientinchargename = @ClientInchargeName,
                             clientinchargephno = @ClientInchargePhNo, clientinchargemailid = @ClientInchargemailid, modifiedby = @Createdby, modifieddate = now()
                      where cc_id = @CC_Id",
                    CostCenterValues(newCost, newCost.UpFinalOfferDate, newCost.UpClientAcceptanceDate), tx);
                // Resubmits when the stored status is Returned or the posted status is '000'.
                // Otherwise the row keeps its status and the answer is 'Updated'.
                return current.status == Approvals.Returned || newCost.status == "000"
                    ? Submit(CostCenterCreation, "costcenters", "cc_code", current.CCCode, newCost.Createdby, tx)
                    : "Updated";
            });
        }

        /// <summary>Closes the cost centre: no longer active, with its closing date (today when none) and remarks.</summary>
        public string CloseCostCenter(AddCostCenter updateCost)
        {
            // Closes the row directly, without a close request or approval. Either the id or the
            // code is enough to match, and a null closing date becomes current_date.
            int count = Db.Execute(
                @"update costcenters set status = 'Closed', cc_status = 'Closed', closingdate = coalesce(@closingdate, current_date), closeremarks = @CloseRemarks
                  where cc_id = @CC_Id or cc_code = @CCCode",
                new { closingdate = DateOrNull(updateCost.ClosingDate, null), updateCost.CloseRemarks, updateCost.CC_Id, updateCost.CCCode });
            return count == 0 ? "Not found" : "Closed";
        }

        public string UpdateCCStatus(AddCostCenter updateCost)
        {
            // A count of 0 means neither the id nor the code matched.
            int count = Db.Execute("update costcenters set cc_status = @CC_Status where cc_id = @CC_Id or cc_code = @CCCode",
                new { updateCost.CC_Status, updateCost.CC_Id, updateCost.CCCode });
            return count == 0 ? "Not found" : "Updated";
        }

        /// <summary>The cost centres waiting for the role's approval.</summary>
        public List<AddCostCenter> GetApprovalCostCenterDetails(string roleid, string uid)
        {
            // roleid arrives as text: a non-numeric value throws FormatException, and null
            // converts to 0.
            return Db.Query<AddCostCenter>(
                CostCenterColumns + " join pendingapprovals p on p.moid = 106 and p.recordid = c.cc_code where p.roleid = @roleid order by c.cc_code",
                new { roleid = Convert.ToInt32(roleid) });
        }

        public AddCostCenter GetApprovalCCbyCC(string ccCode, int uid)
        {
            return Db.Single<AddCostCenter>(CostCenterColumns + " where c.cc_code = @ccCode", new { ccCode });
        }

        /// <summary>The approver's decision (Action) on a cost centre: "Verified"/"Approved", "Returned", "Rejected"; null when not waiting for the role.</summary>
        public string ApproveCostCenter(AddCostCenter approval)
        {
            // The decision is taken under operation 106 with the cost-centre code as the record
            // id; Decide sets the answers.
            return Decide(CostCenterCreation, "costcenters", "cc_code", approval.CCCode, approval.RoleId, approval.Action, approval.RemarksNote, approval.Createdby);
        }

        private static object CostCenterValues(AddCostCenter cc, string finalOfferDate, string acceptanceDate)
        {
            // A groupid or stateid of 0 is sent as null, so an unchosen group or state stores no
            // value. Pending supplies the status of an inserted row.
            return new
            {
                cc.CC_Id, cc.CCCode, cc.CCName, cc.CCType, cc.SubType, cc.NPCCOfficeType, cc.ZENLETROFinalOfferNo,
                finalofferdate = DateOrNull(cc.FinalOfferDate, finalOfferDate), cc.ClientAcceptanceReferenceNo,
                clientacceptancedate = DateOrNull(cc.ClientAcceptanceDate, acceptanceDate), groupid = cc.GroupID == 0 ? (int?)null : cc.GroupID,
                cc.CCInchargeName, cc.InchargePhNo, cc.SiteAddress, cc.PhoneNo, cc.VoucherLimit, cc.DayLimit,
                stateid = cc.StateID == 0 ? (int?)null : cc.StateID, cc.StoreType, cc.IsStoreApplicable, cc.ClientInchargeName,
                cc.ClientInchargePhNo, cc.ClientInchargemailid, Pending = Approvals.Pending, cc.Createdby
            };
        }

        /// <summary>The date a form posted: the text when given, else the bound date; null when neither is set.</summary>
        private static DateTime? DateOrNull(DateTime date, string text)
        {
            DateTime parsed;
            // TryParse uses the current culture. Unparsable text falls back to the bound date, so
            // 'abc' with a default bound date gives null.
            if (!string.IsNullOrEmpty(text) && DateTime.TryParse(text, out parsed))
            {
                return parsed;
            }
            return date == default(DateTime) ? (DateTime?)null : date;
        }

        /// <summary>Starts a saved record's approval (its table's status follows the approval's).</summary>
        private static string Submit(int moid, string table, string key, string recordId, string createdBy, NpgsqlTransaction tx)
        {
            // The row's status column takes whatever status Approvals.Start returns, within the
            // caller's tx, and the answer is 'Submitted' in every case.
            string status = Approvals.Start(moid, recordId, createdBy, tx);
            // The ::text cast lets numeric and text keys both compare with the string record id.
            Db.Execute("update " + table + " set status = @status where " + key + "::text = @recordId", new { status, recordId }, tx);
            return "Submitted";
        }

        /// <summary>
        /// A role's decision on a record waiting at its level; the record takes the approval's status. Returns "Verified" (moved on),
        /// "Approved" (active), "Returned" or "Rejected"; null when the record is not waiting for the role.
        /// </summary>
        private static string Decide(int moid, string table, string key, string recordId, int roleId, string action, string remarks, string createdBy,
            Action<NpgsqlTransaction> onActive = null)
        {
            // Decide opens its own transaction. onActive, when given, runs in the same tx, only
            // after the row has turned Active.
            return Db.InTransaction(tx =>
            {
                string status = Approvals.Decide(moid, recordId, roleId, action, remarks, createdBy, tx);
                // The record is not waiting for this role, so the table row keeps its status.
                if (status == null)
                {
                    return null;
                }
                Db.Execute("update " + table + " set status = @status where " + key + "::text = @recordId", new { status, recordId }, tx);
                if (status == Approvals.Active && onActive != null)
                {
                    onActive(tx);
                }
                // Active answers Approvals.Approved, and Pending, meaning the record moved to the
                // next level, answers Approvals.Verified. Returned and Rejected pass through, so a
                // middle approver's approval answers Verified.
                return status == Approvals.Active ? Approvals.Approved : status == Approvals.Pending ? Approvals.Verified : status;
            });
        }
    }
}
