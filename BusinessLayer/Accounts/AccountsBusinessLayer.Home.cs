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

    }
}
