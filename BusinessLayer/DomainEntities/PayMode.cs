using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PayMode
    {
        public string Mode { get; set; }
        public string ModeDesc { get; set; }
    }
}
