/*
 * Builds the site frame for a role: its menu entries per section, a count of pending approvals per
 * master operation, and the approval-status choices offered for a master operation. The three menu
 * methods share one query that differs only in the section type. The status methods each settle on
 * a master operation id and pass it, with the role, to Approvals.Choices. Choices then pairs each
 * returned status with its button text from ChoiceTexts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Site shell: the role's menus, the pending-approval notifications and the approval-status choices.</summary>
    public partial class AccountsBusinessLayer
    {
        public List<MenuItems> GetMenuItems(int roleId)
        {
            return Menu(roleId, "Main");
        }

        public List<MenuItems> GetMenuReportItems(int roleId)
        {
            return Menu(roleId, "Report");
        }

        public List<MenuItems> GetMenuConfigurationItems(int roleId)
        {
            return Menu(roleId, "Configuration");
        }

        /// <summary>
        /// The type value picks the menu section, and rows are ordered by sortorder with menuitemid
        /// breaking ties, so entries with equal sortorder keep a stable order.
        /// </summary>
        private static List<MenuItems> Menu(int roleId, string type)
        {
            return Db.Query<MenuItems>(
                @"select firmfunctionalareaid, firmfunctionalareaname, groupname, path, ul, li, subli, type, page
                  from menuitems where roleid = @roleId and type = @type order by sortorder, menuitemid",
                new { roleId, type });
        }

        /// <summary>Per master operation, the number of records waiting for the role (pendingapprovals).</summary>
        public List<GetNotification> GetNotifications(string roleId, string ccCodes, string uid)
        {
            // Counts come from grouping the role's pendingapprovals rows per moid, and every row
            // carries the fixed type 'Approval'. roleId goes through Convert.ToInt32, so a
            // non-numeric string throws FormatException and a null string becomes 0.
            return Db.Query<GetNotification>(
                @"select p.roleid, p.moid, m.operationdescription as operationname, count(*) as count,
                         'Approval' as type, m.notificationpath as path
                  from pendingapprovals p join masteroperations m on m.moid = p.moid
                  where p.roleid = @role
                  group by p.roleid, p.moid, m.operationdescription, m.notificationpath
                  order by p.moid", new { role = Convert.ToInt32(roleId) });
        }

        public List<Approvalstatus> Getapprstatus(int mid, int rid)
        {
            return Choices(mid, rid);
        }

        /// <summary>checktype names the master operation: its MOID or its operation code (e.g. "CostCenter").</summary>
        public List<Approvalstatus> Getapprstatusother(string checktype, int rid, string ccCode)
        {
            // The text matches either the moid written as text or the operation code ignoring
            // case, so "118" and "costcenter" both resolve. A null checktype is sent as an empty
            // string rather than as a null parameter.
            object moid = Db.Scalar("select moid from masteroperations where moid::text = @checktype or lower(operationcode) = lower(@checktype)",
                new { checktype = checktype ?? "" });
            // When no operation matches, the method returns an empty list and Choices is never
            // called.
            return moid == null ? new List<Approvalstatus>() : Choices((int)moid, rid);
        }

        public List<Approvalstatus> GetapprstatusDCA(string checktype, int rid)
        {
            return Choices(DcasMoid, rid);
        }

        public List<Approvalstatus> GetapprstatusSDCA(string checktype, int rid)
        {
            return Choices(SubDcasMoid, rid);
        }

        public List<Approvalstatus> GetapprstatusIT(string checktype, int rid)
        {
            return Choices(ITCodeCreation, rid);
        }

        public List<Approvalstatus> GetapprstatusBANK(string checktype, int rid)
        {
            return Choices(BankAccountCreation, rid);
        }

        /// <summary>
        /// Holds the button text for four statuses. Choices indexes this dictionary directly, so
        /// any other status from Approvals.Choices throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> ChoiceTexts = new Dictionary<string, string>
        {
            { Approvals.Verified, "Verify" }, { Approvals.Approved, "Approve" }, { Approvals.Returned, "Return" }, { Approvals.Rejected, "Reject" }
        };

        private static List<Approvalstatus> Choices(int moid, int roleId)
        {
            return Approvals.Choices(moid, roleId).Select(c => new Approvalstatus { Status = c, StatusText = ChoiceTexts[c] }).ToList();
        }
    }
}
