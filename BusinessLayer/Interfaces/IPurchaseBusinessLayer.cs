namespace TalvaroLocalApplication.BusinessLayer.Interfaces
{
    public partial interface IPurchaseBusinessLayer
    {
    }
}
