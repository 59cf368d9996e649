/*
 * Holds a cost centre's numeric CC_Id, its CC_Code and its CC_Name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CostCenter
    {
        public int CC_Id { get; set; }
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
}
