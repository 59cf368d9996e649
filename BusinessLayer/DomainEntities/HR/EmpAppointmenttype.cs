/*
 * Wraps the single string EAppointmenttype.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpAppointmenttype
    {
        public string EAppointmenttype { get; set; }
    }
}
