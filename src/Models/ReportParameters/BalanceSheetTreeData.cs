/*
 * One node of a balance sheet tree: its label, its own and parent ids, a node type, a ledger id,
 * its nullable amounts in data, and a nested list of child nodes of the same type, null unless
 * assigned.
 */
using System.Collections.Generic;

namespace LanroMex.Models.ReportParameters
{
    public class BalanceSheetTreeData
    {   
        public dataPrice data { get; set; }

        public virtual List<BalanceSheetTreeData> children { get; set; }

        public string text { get; set; }

        public int ParentId { get; set; }

        public int Id { get; set; }

        public string ntype { get; set; }

        public int LedgerID { get; set; }

    }
}
