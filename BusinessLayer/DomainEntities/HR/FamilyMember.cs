/*
 * One family-member entry: name, birth date, age, gender, relation, work and mobile number, all
 * strings, plus an Action string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class FamilyMember
    {
        public string FMName { get; set; }
        public string FMDateofBirth { get; set; }
        public string FMAge { get; set; }
        public string FMGender { get; set; }
        public string FMRelation { get; set; }
        public string FMWork { get; set; }
        public string FMMobileNo { get; set; }
        public string Action { get; set; }
    }
}
