/*
 * Holds an id and a name, both kept as strings.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MobilizationAdv
    {
        public string movadvid { get; set; }
        public String movadvname { get; set; }
    }
}
