/*
 * One notification entry: an operation name with an integer count, plus role, MOID, CC code, type
 * and a path.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GetNotification
    {
        public int RoleID { get; set; }
        public int MOID { get; set; }
        public string OperationName { get; set; }
        public int Count { get; set; }
        public string CCCode { get; set; }
        public string Type { get; set; }
        public string Path { get; set; }
    }
}
