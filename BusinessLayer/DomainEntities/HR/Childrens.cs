namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    /// <summary>
    /// One child entry: name, birth date, age, gender and marital status as strings, plus an Action
    /// string.
    /// </summary>
    public class Childrens
    {
        public string ChildName { get; set; }
        public string ChildDateofBirth { get; set; }
        public string ChildAge { get; set; }
        public string ChildGender { get; set; }
        public string ChildMaritalStatus { get; set; }
        public string Action { get; set; }
    }
}
