/*
 * Serves the set-up screens: which master operations have an approval hierarchy, the firm's lookup
 * lists, the single firm profile, and role permissions for each operation. "Has a hierarchy"
 * always means at least one workflowlevels row for that moid. SaveFirmInfo updates the
 * lowest-firmid row and inserts only when no row exists, both inside one transaction.
 * SaveRoleOperaions upserts on masteroperationid, so saving again replaces the earlier settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        // Set-up dashboards: per master operation asked for (in the order asked), whether an approval hierarchy is defined for it.
        public List<MasterWorkFlowStatus> GetMasterWorkFlowStatus(string statusIdsCsv, int roleId)
        {
            // The CSV is parsed by HierarchyCsvIds into the ids the query unnests.
            int[] ids = HierarchyCsvIds(statusIdsCsv).ToArray();
            // unnest with ordinality keeps the caller's order and any duplicates, so "110,108"
            // returns 110 first. The left join still returns a row for an unknown id, with a null
            // mastercode. roleId is only echoed back.
            return Db.Query<MasterWorkFlowStatus>(
                @"select i.id as mid, m.operationcode as mastercode, @roleId as roleid,
                         exists(select 1 from workflowlevels w where w.moid = i.id) as workflowexist
                  from unnest(@ids) with ordinality as i(id, n) left join masteroperations m on m.moid = i.id
                  order by i.n", new { ids, roleId });
        }

        public List<firmFunctionalAreas> GetFirmFunctionalAreas()
        {
            // Regions and functional areas are listed in id order.
            return Db.Query<firmFunctionalAreas>("select firmfunctionalareaid, firmfunctionalareaname from firmfunctionalareas order by firmfunctionalareaid");
        }

        public List<firmRegions> GetFirmRegions()
        {
            return Db.Query<firmRegions>("select firmregionid, firmregionname from firmregions order by firmregionid");
        }

        // The firm's one profile row: the first save creates it (ending the first-run set-up), later saves update it.
        public string SaveFirmInfo(BasicFirmInfo firm)
        {
            // One parameter object feeds both the update and the insert. The selected areas are
            // joined with commas, and null stays null. user is CreatedBy, else ModifiedBy; it is
            // written to modifiedby on update and to createdby on insert.
            var values = new
            {
                firmName = firm.firmName, firm.firmDescription, firm.firmRegionId, firm.firmFunctionalAreaID,
                selectedFunArea = firm.SelectedFunArea == null ? null : string.Join(",", firm.SelectedFunArea),
                firm.Regionslist, firm.NatureofBusiness, firm.Promoternames, firm.PromoterAddress,
                firm.ShareHolderNames, firm.ShareHolderPrecent, firm.ShareHolderNoofShares, firm.ShareHolderSharePrice, firm.ShareHolderTotal,
                firm.DirNames, firm.Diraddresses, firm.DirDesignations, firm.Dirmailids, firm.DirIsSuperUser,
                firm.AccountCapitalNoofShare, firm.AccountCapitalEachSharePrice, firm.AccountCapitalAmount,
                firm.IssuedCapitalNoofShare, firm.IssuedCapitalEachSharePrice, firm.IssuedCapitalAmount,
                firm.PaidCapitalNoofShare, firm.PaidCapitalEachSharePrice, firm.PaidCapitalAmount,
                firm.CapitalType, user = firm.CreatedBy ?? firm.ModifiedBy
            };
            return Db.InTransaction(tx =>
            {
                // Only the row with the lowest firmid is updated, even if there are more. With no
                // rows, the subquery yields NULL, nothing matches, and updated is 0.
                int updated = Db.Execute(
                    @"update firminfo set firmname = @firmName, firmdescription = @firmDescription, firmregionid = @firmRegionId,
                             firmfunctionalareaid = @firmFunctionalAreaID, selectedfunarea = @selectedFunArea, regionslist = @Regionslist,
                             natureofbusiness = @NatureofBusiness, promoternames = @Promoternames, promoteraddress = @PromoterAddress,
                             shareholdernames = @ShareHolderNames, shareholderprecent = @ShareHolderPrecent, shareholdernoofshares = @ShareHolderNoofShares,
                             shareholdershareprice = @ShareHolderSharePrice, shareholdertotal = @ShareHolderTotal,
                             dirnames = @DirNames, diraddresses = @Diraddresses, dirdesignations = @DirDesignations, dirmailids = @Dirmailids,
                             dirissuperuser = @DirIsSuperUser,
                             accountcapitalnoofshare = @AccountCapitalNoofShare, accountcapitaleachshareprice = @AccountCapitalEachSharePrice,
                             accountcapitalamount = @AccountCapitalAmount, issuedcapitalnoofshare = @IssuedCapitalNoofShare,
                             issuedcapitaleachshareprice = @IssuedCapitalEachSharePrice, issuedcapitalamount = @IssuedCapitalAmount,
                             paidcapitalnoofshare = @PaidCapitalNoofShare, paidcapitaleachshareprice = @PaidCapitalEachSharePrice,
                             paidcapitalamount = @PaidCapitalAmount, capitaltype = @CapitalType, modifiedby = @user, modifieddate = now()
                      where firmid = (select min(firmid) from firminfo)", values, tx);
                // The insert runs only when nothing was updated, which happens on the first save.
                // Both statements share the transaction.
                if (updated == 0)
                {
                    Db.Execute(
                        @"insert into firminfo (firmname, firmdescription, firmregionid, firmfunctionalareaid, selectedfunarea, regionslist,
                                 natureofbusiness, promoternames, promoteraddress, shareholdernames, shareholderprecent, shareholdernoofshares,
                                 shareholdershareprice, shareholdertotal, dirnames, diraddresses, dirdesignations, dirmailids, dirissuperuser,
                                 accountcapitalnoofshare, accountcapitaleachshareprice, accountcapitalamount, issuedcapitalnoofshare,
                                 issuedcapitaleachshareprice, issuedcapitalamount, paidcapitalnoofshare, paidcapitaleachshareprice,
                                 paidcapitalamount, capitaltype, createdby)
                          values (@firmName, @firmDescription, @firmRegionId, @firmFunctionalAreaID, @selectedFunArea, @Regionslist,
                                 @NatureofBusiness, @Promoternames, @PromoterAddress, @ShareHolderNames, @ShareHolderPrecent, @ShareHolderNoofShares,
                                 @ShareHolderSharePrice, @ShareHolderTotal, @DirNames, @Diraddresses, @DirDesignations, @Dirmailids, @DirIsSuperUser,
                                 @AccountCapitalNoofShare, @AccountCapitalEachSharePrice, @AccountCapitalAmount, @IssuedCapitalNoofShare,
                                 @IssuedCapitalEachSharePrice, @IssuedCapitalAmount, @PaidCapitalNoofShare, @PaidCapitalEachSharePrice,
                                 @PaidCapitalAmount, @CapitalType, @user)", values, tx);
                }
                return "Saved Successfully";
            });
        }

        // The master operations that have an approval hierarchy, each with the roles saved for its create/update/read/delete.
        public List<MasterOperations> GetWorkFlowMasterOperations()
        {
            // Operations without a hierarchy are left out. The left join returns null role lists
            // for operations that have never had permissions saved.
            return Db.Query<MasterOperations>(
                @"select m.moid as masteroperationid, m.operationdescription as masteroperationdescription,
                         p.createoperroleids, p.updateoperroleids, p.readoperroleids, p.deleteoperroleids
                  from masteroperations m left join roleoperations p on p.masteroperationid = m.moid
                  where exists(select 1 from workflowlevels w where w.moid = m.moid)
                  order by m.moid");
        }

        // One row per master operation; a later save replaces it.
        public string SaveRoleOperaions(RoleOperationDetails op)
        {
            // ON CONFLICT (masteroperationid) needs a unique index on that column. A resave
            // overwrites every field, including createdby, and resets createddate to now(). This
            // statement runs outside any explicit transaction.
            Db.Execute(
                @"insert into roleoperations (masteroperationid, createstatus, updatestatus, readstatus, deletestatus,
                         createoperroleids, updateoperroleids, readoperroleids, deleteoperroleids, workflowtype, createdby)
                  select @MasterOperationId, @Createstatus, @Updatestatus, @Readstatus, @Deletestatus,
                         @Createoperroleids, @Updateoperroleids, @Readoperroleids, @Deleteoperroleids,
                         @WorkFlowType, @Createdby
                  on conflict (masteroperationid) do update set createstatus = excluded.createstatus, updatestatus = excluded.updatestatus,
                         readstatus = excluded.readstatus, deletestatus = excluded.deletestatus,
                         createoperroleids = excluded.createoperroleids, updateoperroleids = excluded.updateoperroleids,
                         readoperroleids = excluded.readoperroleids, deleteoperroleids = excluded.deleteoperroleids,
                         workflowtype = excluded.workflowtype, createdby = excluded.createdby, createddate = now()",
                new
                {
                    op.MasterOperationId, op.Createstatus, op.Updatestatus, op.Readstatus, op.Deletestatus,
                    op.Createoperroleids, op.Updateoperroleids, op.Readoperroleids, op.Deleteoperroleids, op.WorkFlowType, op.Createdby
                });
            // The same message comes back whatever the upsert did; a statement that fails never
            // reaches this line.
            return "Saved Successfully";
        }
    }
}
