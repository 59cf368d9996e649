using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class State
    {
        public int State_ID { get; set; }
        public string State_Name { get; set; }
    }
}
