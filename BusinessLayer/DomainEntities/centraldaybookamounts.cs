/*
 * Holds two balance figures as text, Allccbalance and Pendingbalance.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class centraldaybookamounts
    {
        public string Allccbalance { get; set; }
        public string Pendingbalance { get; set; }
    }
}
