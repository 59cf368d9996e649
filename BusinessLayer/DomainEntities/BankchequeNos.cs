/*
 * Pairs a cheque id with a cheque number, both as strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankchequeNos
    {
        public string Chequeid { get; set; }
        public string ChequeNo { get; set; }
    }
}
