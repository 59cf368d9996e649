using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class HRBusinessLayer : IHRBusinessLayer
    {

    }
}
