/*
 * Holds one refund type as a Type_Id and a Type_Name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Refund_Type
    {
        public string Type_Id { get; set; }
        public string Type_Name { get; set; }
    }
}
