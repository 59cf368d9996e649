namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankchequeNos
    {
    }
}
