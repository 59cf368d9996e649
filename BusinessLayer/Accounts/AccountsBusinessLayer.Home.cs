using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        // HomeController, NotificationComponent (and shared with Budget, Ledger, BusinessInfo)
























        // LedgerController






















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
