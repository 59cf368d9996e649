namespace LanroMex.Notifications
{
    /// <summary>
    /// One line of the header bell: the number of records of a master operation waiting for the role.
    /// </summary>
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
