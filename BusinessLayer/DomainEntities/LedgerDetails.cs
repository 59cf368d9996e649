/*
 * Holds one ledger row: id, group, subgroup, account head and reference, value type, name, decimal
 * balance, a string date, group nature, status, MOID, and ledger type name and id. It is the item
 * type of LedgerCreation.LedgerList.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class LedgerDetails
    {
        public int Id { get; set; }
        public string GroupName { get; set; }
        public string SubGroup { get; set; }
        public string AccHead { get; set; }
        public string AccHeadRef { get; set; }
        public string ValueType { get; set; }
        public string Name { get; set; }
        public decimal Balance { get; set; }
        public string Date { get; set; }
        public string GroupNature { get; set; }
        public string LStatus { get; set; }
        public int MOID { get; set; }
        public string LedgerTypeName { get; set; }
        public int LedgerTypeId { get; set; }
    }
}
