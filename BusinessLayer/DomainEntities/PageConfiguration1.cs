/*
 * Holds a configuration target, a list of PGConfig pairs, single and all-code selections with
 * their lists, and role and creator strings.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PageConfiguration1
    {
        public string configfor { get; set; }
        public List<PGConfig> pgconfiglist { get; set; }
        public string Code { get; set; }
        public string CodeValue { get; set; }
        public string AllCode { get; set; }
        public string AllCodeval { get; set; }
        /// <summary>
        /// CodesList and AllCodesList start null and must be assigned before items are added.
        /// </summary>
        public List<Codes> CodesList { get; set; }
        public List<AllCodes> AllCodesList { get; set; }
        public string ConfigValue { get; set; }
        public string Configurationfor { get; set; }
        public string Configcategories { get; set; }
        public string RoleID { get; set; }
        public string Createdby { get; set; }
    }
}
