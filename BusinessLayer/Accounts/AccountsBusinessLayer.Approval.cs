using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {




































    }
}
