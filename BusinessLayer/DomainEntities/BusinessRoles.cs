/*
 * Holds a business role: its name, description, functional areas, reporting line, status and the
 * cost-centre types it applies to. Typed lists are included for display.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BusinessRoles
    {
        public int UserRoleID { get; set; }
        public string RoleName { get; set; }
        public string RoleDescription { get; set; }
        public string FunctionalArea { get; set; }
        /// <summary>
        /// FunctionalAreaIDs is an array that starts null; it is separate from both FunctionalArea
        /// and FunctionalAreaList.
        /// </summary>
        public int[] FunctionalAreaIDs { get; set; }
        public string ReportingTo { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public List<FunctionalAreas> FunctionalAreaList { get; set; }
        public List<UserRoles> RoleList { get; set; }
        public string ApplicableForCC { get; set; }
        /// <summary>
        /// CCTypeIDs and CCTypeNames are two independent lists, and nothing here keeps them the
        /// same length or order.
        /// </summary>
        public List<int> CCTypeIDs { get; set; }
        public List<string> CCTypeNames { get; set; }
        public List<CCTypes> CCtypeList { get; set; }
        public string ApplicableCCTypes { get; set; }
        public List<CCTypes> ApplicableCCTypeslist { get; set; }
    }
}
