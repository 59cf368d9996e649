using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        // HomeController, NotificationComponent (and shared with Budget, Ledger, BusinessInfo)



        public List<NaturOfGroups> GetNatureofGroups()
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

        public AddBankDetails GetBankCloseVerificationPendings(int bankId, int roleId)
        {
            throw new NotImplementedException();
        }

        public string SaveBankCloseNotifications(AddBankDetails newBank)
        {
            throw new NotImplementedException();
        }

        public string CloseBankAccounts(AddBankDetails closeBankAcc)
        {
            throw new NotImplementedException();
        }

        public AddCostCenter GetCCCloseVerificationPendings(string ccCode, int roleId, string ccType)
        {
            throw new NotImplementedException();
        }

        public string SaveCCCloseNotifications(AddCostCenter newCClst)
        {
            throw new NotImplementedException();
        }

        public DCAdetails GetDCACloseVerificationPendings(int dcaId, string dcaCode, int roleId)
        {
            throw new NotImplementedException();
        }

        public string CloseDcaNotifications(BasicDCADetails newDCA)
        {
            throw new NotImplementedException();
        }

        public SubDCA GetSubDCACloseVerificationPendings(string subDcacode, int roleId)
        {
            throw new NotImplementedException();
        }

        public string CloseSubDcaNotifications(SubDCA newsubdcalst)
        {
            throw new NotImplementedException();
        }

        public ITCode GetITCloseVerificationPendings(int itId, int roleId, string itCode)
        {
            throw new NotImplementedException();
        }

        public string CloseITNotifications(ITCode newIT)
        {
            throw new NotImplementedException();
        }

        public AddClient GetClientCloseVerificationPendings(string clientCode, int roleId)
        {
            throw new NotImplementedException();
        }

        public string CloseClientNotifications(AddClient newCL)
        {
            throw new NotImplementedException();
        }

        public AddSubClient GetSubClientCloseVerificationPendings(string subClientCode, int roleId)
        {
            throw new NotImplementedException();
        }

        public string CloseSubClientNotifications(AddSubClient closesubClient)
        {
            throw new NotImplementedException();
        }

        public List<ITCode> GetCloseITDetailsbyRoleid(int roleid, string linenofunctionality)
        {
            throw new NotImplementedException();
        }

        public List<ClosingDetailsForAll> GetClosingDetailsForAll()
        {
            throw new NotImplementedException();
        }

        public List<AddCostCenter> GetCloseCCDetailsbyRoleid(int roleid, string linenofunctionality, string createdby)
        {
            throw new NotImplementedException();
        }

        public List<AddBankDetails> GetCloseBankDetailsbyRoleid(int roleid, string linenofunctionality)
        {
            throw new NotImplementedException();
        }

        public List<DCAdetails> GetCloseDCADetailsbyRoleid(int roleid, string linenofunctionality)
        {
            throw new NotImplementedException();
        }

        public List<SubDCA> GetCloseSubDCADetailsbyRoleid(int roleid, string linenofunctionality)
        {
            throw new NotImplementedException();
        }

        public List<AddClient> GetCloseClientDetailsbyRoleid(int roleid, string linenofunctionality)
        {
            throw new NotImplementedException();
        }

        public List<AddSubClient> GetCloseSubClientDetailsbyRoleid(int roleid, string linenofunctionality)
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

        public List<AddTermLoan> GetAllATLDetails()
        {
            throw new NotImplementedException();
        }

        public string SaveAgency(AddTermLoan newagency)
        {
            throw new NotImplementedException();
        }

        public string EditTermLoanAgency(AddTermLoan newagency)
        {
            throw new NotImplementedException();
        }

        public AddTermLoan GetAgencyCloseVerificationPendings(int agencyId, int roleId, string agencyCode)
        {
            throw new NotImplementedException();
        }

        public string CloseAgencyNotifications(AddTermLoan newTL)
        {
            throw new NotImplementedException();
        }

        public List<AddTermLoan> GetCloseTLAgemcyDetailsbyRoleid(int roleid, string linenofunctionality)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetCCForODAccrued(string otype)
        {
            throw new NotImplementedException();
        }

        public List<CCOverheadDepreciation> Getwefdate()
        {
            throw new NotImplementedException();
        }

        public List<CCOverheadDepreciation> GetCCValue(string ccCvalue)
        {
            throw new NotImplementedException();
        }

        public List<CCOverheadDepreciation> GetCCOverheadpercent(string ccCvalue)
        {
            throw new NotImplementedException();
        }

        public List<CCOverheadDepreciation> DepriciationConfigGrid()
        {
            throw new NotImplementedException();
        }

        public string SaveCCAccurateValues(CCOverheadDepreciation newEslst)
        {
            throw new NotImplementedException();
        }

        public string SaveCCDepValues(CCOverheadDepreciation newlst)
        {
            throw new NotImplementedException();
        }

        public string SaveCCOverheadValues(CCOverheadDepreciation newlst)
        {
            throw new NotImplementedException();
        }

        public List<CCOverheadDepreciation> GetCCAccurateDetails(string type)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetCCForOD(string type)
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
