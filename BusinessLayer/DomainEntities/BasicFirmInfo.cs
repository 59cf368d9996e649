/*
 * Carries a firm's profile as plain properties: name, regions and functional areas. It also holds
 * promoters, shareholders, directors and three capital tiers, each as a share count, a price per
 * share and an amount. There is no logic or validation.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BasicFirmInfo
    {
        public int firmID { get; set; }
        public string firmName { get; set; }
        public string firmRegionId { get; set; }
        public string firmDescription { get; set; }
        public int firmFunctionalAreaID { get; set; }
        public byte firmLogo { get; set; }
        public List<firmFunctionalAreas> firmFunctionalAreasList { get; set; }
        /// <summary>
        /// SelectedFunArea is a list of strings, separate from the single int firmFunctionalAreaID.
        /// </summary>
        public List<string> SelectedFunArea { get; set; }
        public List<firmRegions> firmRegionsList { get; set; }
        public string ModifiedBy { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// IsRegionExist and IsFirmExist default to false until set.
        /// </summary>
        public bool IsRegionExist { get; set; }
        public bool IsFirmExist { get; set; }
        public string Regionslist { get; set; }
        /// <summary>
        /// Promoter, shareholder and director details are each held as a single string rather than
        /// a list.
        /// </summary>
        public string Promoternames { get; set; }
        public string PromoterAddress { get; set; }
        public string ShareHolderNames { get; set; }
        public string ShareHolderPrecent { get; set; }
        public string ShareHolderNoofShares { get; set; }
        public string ShareHolderSharePrice { get; set; }
        public string ShareHolderTotal { get; set; }
        public string DirNames { get; set; }
        public string Diraddresses { get; set; }
        public string DirDesignations { get; set; }
        public string Dirmailids { get; set; }
        public string DirIsSuperUser { get; set; }
        public string Superuserpwd { get; set; }
        /// <summary>
        /// Each capital Amount is stored, not computed. For example, 1000 shares at 10 give 10000
        /// only if the caller sets Amount to that value.
        /// </summary>
        public int AccountCapitalNoofShare { get; set; }
        public decimal AccountCapitalEachSharePrice { get; set; }
        public decimal AccountCapitalAmount { get; set; }
        public int IssuedCapitalNoofShare { get; set; }
        public decimal IssuedCapitalEachSharePrice { get; set; }
        public decimal IssuedCapitalAmount { get; set; }
        public int PaidCapitalNoofShare { get; set; }
        public decimal PaidCapitalEachSharePrice { get; set; }
        public decimal PaidCapitalAmount { get; set; }
        public string CapitalType { get; set; }
        /// <summary>
        /// shares, Eachshare and shareAmount are string forms kept apart from the typed capital
        /// fields above.
        /// </summary>
        public string shares { get; set; }
        public string Eachshare { get; set; }
        public string shareAmount { get; set; }
        public string NatureofBusiness { get; set; }
    }
}
