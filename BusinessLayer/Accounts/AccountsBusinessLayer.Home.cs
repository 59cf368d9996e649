using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        // HomeController, NotificationComponent (and shared with Budget, Ledger, BusinessInfo)

        public List<CCTypes> GetCostCenterTypesnew()
        {
            throw new NotImplementedException();
        }

        public List<NPCCOfficetype> GetNPCCCostCenterBranchTypes()
        {
            throw new NotImplementedException();
        }



        public FirmRegionDetails GetGroupRegions()
        {
            throw new NotImplementedException();
        }

        public List<StoreTypes> GetCCStoreTypes()
        {
            throw new NotImplementedException();
        }

        public List<NaturOfGroups> GetNatureofGroups()
        {
            throw new NotImplementedException();
        }

        public AddCostCenter GetCCDetailsForGridbyId(int ccid)
        {
            throw new NotImplementedException();
        }




        public List<CCDetails> CheckCCCodeExist(string ccCode)
        {
            throw new NotImplementedException();
        }

        public List<AddCostCenter> GetCCExtraDetailsbyId(int ccid, string cctype)
        {
            throw new NotImplementedException();
        }

        public List<AddCostCenter> GetCostCenterDetails()
        {
            throw new NotImplementedException();
        }

        public string SaveNewCostCenter(AddCostCenter newCost)
        {
            throw new NotImplementedException();
        }

        public string UpdateCostCenter(AddCostCenter newCost)
        {
            throw new NotImplementedException();
        }

        public string CloseCostCenter(AddCostCenter updateCost)
        {
            throw new NotImplementedException();
        }

        public string UpdateCCStatus(AddCostCenter updateCost)
        {
            throw new NotImplementedException();
        }

        public string SaveITCode(ITCode newItcode)
        {
            throw new NotImplementedException();
        }

        public List<ITCode> GetAllItCodeDetails()
        {
            throw new NotImplementedException();
        }

        public List<ITCode> CheckITCodeExist(string itcode)
        {
            throw new NotImplementedException();
        }

        public string EditITCode(ITCode newItcode)
        {
            throw new NotImplementedException();
        }

        public List<AddClient> GetAllClientDetails()
        {
            throw new NotImplementedException();
        }


        public List<SubClient> GetSubClientbyClientCode(string clientCode)
        {
            throw new NotImplementedException();
        }

        public List<Check> CheckSubClientbyClientCode(string clientCode)
        {
            throw new NotImplementedException();
        }

        public List<AddClient> GetClientDetailsbyCode(string clientcode)
        {
            throw new NotImplementedException();
        }

        public List<ClientTax> GetTaxesForClient(string clientcode)
        {
            throw new NotImplementedException();
        }

        public string SaveNewClientDetails(AddClient client)
        {
            throw new NotImplementedException();
        }

        public string UpdateClient(AddClient client)
        {
            throw new NotImplementedException();
        }

        public string SaveNewSubClient(AddSubClient newSubClient)
        {
            throw new NotImplementedException();
        }

        public string UpdateSubClientDetails(AddSubClient newSubClient)
        {
            throw new NotImplementedException();
        }

        public bool DeleteClientGST(AddClient newSubClient)
        {
            throw new NotImplementedException();
        }

        public List<AddBankDetails> GetAllBankDetails()
        {
            throw new NotImplementedException();
        }

        public string SaveNewBankDetails(AddBankDetails newBankDETAILS)
        {
            throw new NotImplementedException();
        }

        public string UpdateBankDetails(AddBankDetails newBankDETAILS)
        {
            throw new NotImplementedException();
        }

        public List<AddSubClient> GetSubClientDtails(string clientCode, string subclient)
        {
            throw new NotImplementedException();
        }






        public List<DCA> GetAllDcaForSubDca()
        {
            throw new NotImplementedException();
        }

        public string AddDCADetails(AddEditDCA newDCADetails)
        {
            throw new NotImplementedException();
        }

        public string EditDCADetails(AddEditDCA newDCADetails)
        {
            throw new NotImplementedException();
        }

        public List<DCAdetails> GetDCADetails()
        {
            throw new NotImplementedException();
        }

        public DCAdetails GetApprovedDcabyId(int dcaId, int dcatypeid)
        {
            throw new NotImplementedException();
        }

        public List<SubDCA> GetSubDCADetails()
        {
            throw new NotImplementedException();
        }

        public string AddSubDCADetails(SubDCA newSubDCADetails)
        {
            throw new NotImplementedException();
        }

        public string EditSubDCADetails(SubDCA newSubDCADetails)
        {
            throw new NotImplementedException();
        }


        public List<CheckSubClient> CheckSubClientbyClientCodebyRoleid(string clientCode, int roleid)
        {
            throw new NotImplementedException();
        }

        public List<MasterGroup> GetMasterGroupbsbyNature(string natureGroupId)
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> GetAllSubGroupsbyGroupid(string gropupId)
        {
            throw new NotImplementedException();
        }

        // LedgerController
        public List<LedgerTypes> GetLedgerTypes()
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> GetSubGroup(string gropupId)
        {
            throw new NotImplementedException();
        }

        public List<LedgerAccHead> GetLedgerAccHeads(string groupid, int subgroupid, string ledgertype)
        {
            throw new NotImplementedException();
        }

        public List<LedgerAccHead> GetLedgerAccHeadsbyLedgerType(string ledgertype)
        {
            throw new NotImplementedException();
        }

        public string SaveLedger(LedgerCreation domlegder)
        {
            throw new NotImplementedException();
        }

        public List<LedgerDetails> GetAllLedgerDetails()
        {
            throw new NotImplementedException();
        }

        public string EditLedger(LedgerCreation domlegder)
        {
            throw new NotImplementedException();
        }

        public List<MasterGroup> GetAllMasterGroupDetials()
        {
            throw new NotImplementedException();
        }

        public string SaveUpdateMasterGroup(MasterGroup domlegder)
        {
            throw new NotImplementedException();
        }

        public string UpdateMasterGroup(MasterGroup domlegder)
        {
            throw new NotImplementedException();
        }

        public List<MasterGroup> GetGroups()
        {
            throw new NotImplementedException();
        }

        public string SaveSubGroup(SubGroup domlegder)
        {
            throw new NotImplementedException();
        }

        public string UpdateSubGroup(SubGroup domlegder)
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> GetAllSubGroupDetials()
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> GetSubGroupsForChildGroup()
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> BindSubGroupsForChildGroup()
        {
            throw new NotImplementedException();
        }

        public string SaveChildGroup(SubGroup domlegder)
        {
            throw new NotImplementedException();
        }

        public string UpdateChildGroup(SubGroup domlegder)
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> GetAllChildGroupDetails()
        {
            throw new NotImplementedException();
        }

        public List<IncomeExpAccountHead> GetIncomeExpenditureAccountHeads()
        {
            throw new NotImplementedException();
        }

        public List<MasterGroup> GetGroupsForLedger(string ledgertype, string accHead, string accHeadRef)
        {
            throw new NotImplementedException();
        }

        public List<SubGroup> GetSubGroupsForLedger(string ledgertype, string accHead, string accHeadRef, string groupid)
        {
            throw new NotImplementedException();
        }

        // BudgetController
        public List<CCDetails> GetCCDetails(string roleID, string year, string ccSubType, string ccType)
        {
            throw new NotImplementedException();
        }

        public List<DCABudgetDetails> GetDCABudgetDetails(string ccCode, string subtype, string year, int ccTypeId)
        {
            throw new NotImplementedException();
        }


        public List<CostCenter> GetCostCenters(string cctype, string subtype)
        {
            throw new NotImplementedException();
        }

        public string SaveCCAssignedBudget(AssignCCBudget assignCCBudgetEntity)
        {
            throw new NotImplementedException();
        }

        public List<CostCenterType> GetCCDetailsbyID(string ccCode)
        {
            throw new NotImplementedException();
        }

        public List<BasicDCADetails> GetBudgetDCADetails(int ccTypeID)
        {
            throw new NotImplementedException();
        }

        public List<CCDetails> GetBudgetCostCenters()
        {
            throw new NotImplementedException();
        }


        public string SaveCCAmendBudget(AmendCCBudget amendCCBudgetEntity)
        {
            throw new NotImplementedException();
        }

        public List<CCDetails> GetBudgetAssignedCC()
        {
            throw new NotImplementedException();
        }

        public List<CCDetails> GetBudgetAssignedCCByID(string ccCode, string year)
        {
            throw new NotImplementedException();
        }

        public string SaveSingleDCAAmendBudget(AmendDCABudget amendDCABudgetEntity)
        {
            throw new NotImplementedException();
        }

        public bool AmendDCABudgetTemp(AmendDCABudget amendDCABudgetEntity)
        {
            throw new NotImplementedException();
        }

        public List<AmendDCABudget> GetAmendedDCA(string cccode)
        {
            throw new NotImplementedException();
        }

        public bool DeleteDCAAmendBudget(AmendDCABudget amendDCABudgetEntity)
        {
            throw new NotImplementedException();
        }

        public string MultipleDCAAmend(AmendDCABudget amendDCABudgetEntity)
        {
            throw new NotImplementedException();
        }

        public List<DCA> GetUnAmendedDCAByCCID(string ccCode, string cctype, string subType, string fnYear)
        {
            throw new NotImplementedException();
        }

        public string AssignDCABudgetFromAmendment(AssignDCABudget assignDCABudgetEntity)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetBudgetAssignedCCByCCType(int cctypeId, string subType, string fnYear)
        {
            throw new NotImplementedException();
        }

    }
}
