/*
 * Gathers a firm's profile for one form: name, region, description and functional areas, then
 * promoters, shareholders, directors and three capital blocks, plus flags for whether the firm or
 * region already exists. Many plural-named fields, such as Promoternames, ShareHolderNames and
 * DirNames, are single strings rather than lists. firmFunctionalAreas and firmRegions are id/name
 * pairs for the pick lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class BasicFirmInfo
    {
        /// <summary>
        /// Only the functional-area list is created here; firmRegionsList stays null until it is
        /// set.
        /// </summary>
        public BasicFirmInfo()
        {
            firmFunctionalAreasList = new List<firmFunctionalAreas>();
        }

        public int firmID { get; set; }

        [Display(Name="Firm Name")]
        public string firmName { get; set; }

       [Display(Name="Firm Region")]
        public string firmRegionId { get; set; }
        [Display(Name = "Firm Description")]
        public string firmDescription { get; set; }

        [Display(Name="Firm Functional Area")]
        public int firmFunctionalAreaID { get; set; }
        public byte firmLogo { get; set; }
        public List<firmFunctionalAreas> firmFunctionalAreasList { get; set; }

       /// <summary>
       /// Shares its label with firmFunctionalAreaID above but is a separate list of strings; the
       /// class does not keep the two in step.
       /// </summary>
       [Display(Name="Firm Functional Area")]
        public List<string> SelectedFunArea { get; set; } 
        public List<firmRegions> firmRegionsList { get; set; }
        public string ModifiedBy { get; set; }
        public string CreatedBy { get; set; }
        public bool IsRegionExist { get; set; }
        public bool IsFirmExist { get; set; }

        
        public string Regionslist { get; set; }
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
       /// Each capital block stores count, price and amount separately, and nothing here multiplies
       /// them, so 1,000 shares at 10 reads as 10,000 only if the caller sets the amount to that.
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
        public string shares { get; set; }
        public string Eachshare { get; set; }
        public string shareAmount { get; set; }
        public string NatureofBusiness { get; set; }
    }
    public class firmFunctionalAreas
    {
        public int firmFunctionalAreaID { get; set; }
        public string firmFunctionalAreaName { get; set; }
    }

    public class firmRegions
    {
        public int firmRegionID { get; set; }
        public string firmRegionName { get; set; }
    }

}
