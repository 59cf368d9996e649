using System.Collections.Generic;

namespace LanroMex.Models
{
    public class MenuItems
    {
        public int FirmFunctionalAreaId { get; set; }
        public string FirmFunctionalAreaName { get; set; }
        public string GroupName { get; set; }
        public string Path { get; set; }
        public string UL { get; set; }
        public string LI { get; set; }
        public string SUBLI { get; set; }
        public string Type { get; set; }
        public string Page { get; set; }
        public string SessionCCVal { get; set; }
        public string SessionCCText { get; set; }
        public List<AccountantCostCenter> AccountantCostCenter { get; set; }
    }
    public class Approvalstatus { }
    public class Check { }
    public class ClientTax { }
    public class ClosingDetailsForAll { }
    public class VerificationPending
    {
        public int MasterId { get; set; }
        public string OperationDescription { get; set; }
        public string RecordId { get; set; }
        public int LevelNo { get; set; }
    }
    public class roleids { }
    public class IncomeExpAccountHead { }
}
