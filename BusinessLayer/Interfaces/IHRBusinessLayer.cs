namespace TalvaroLocalApplication.BusinessLayer.Interfaces
{
    public partial interface IHRBusinessLayer
    {
    }
}
