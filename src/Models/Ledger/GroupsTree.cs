/*
 * Represents one node of a group tree whose Groups list holds child nodes of the same type. The
 * constructor makes that list empty, so a new node can take children without a null check.
 */
using System.Collections.Generic;
using System.Web;

namespace LanroMex.Models.Ledger
{
    public class GroupsTree
    {
        public GroupsTree()
        {
            Groups = new List<GroupsTree>();
        }

        public int Rowno { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public int? SubGroupid { get; set; }
        public int Compareid { get; set; }


        public IList<GroupsTree> Groups { get; set; }
    }
}
