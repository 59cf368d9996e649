/*
 * Carries the fields of one client record together with a sub-client's person, phone and
 * tax-number fields, plus the lists a form needs for its drop-downs. The Display names are what
 * MVC label helpers show, so the client fields and the SC_ fields share labels such as "TIN No"
 * and "Phone No". ClientIDList and ClintGstStates are small value/description pairs for such
 * lists.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;


namespace LanroMex.Models
{
    public class AddClientAndSubClient
    {

        [Display(Name = "Client Classification")]
        public string Category { get; set; }
        [Display(Name = "Client Name")]
        public string Client_Name { get; set; }
        [Display(Name = "TIN No")]
        public string TINNo { get; set; }
        [Display(Name = "PAN No")]
        public string PANNo { get; set; }
        [Display(Name = "TAN No")]
        public string TANNo { get; set; }
        [Display(Name = "Contact Person")]
        public string Contact_Person_Name { get; set; }
        [Display(Name = "Phone No")]
        public string Person_PhoneNo { get; set; }
        [Display(Name = "Address")]
        public string Address { get; set; }
        [Display(Name = "GST Applicable")]
        public bool GST_Applicable { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        [Display(Name = "GST No")]
        public decimal GST_No { get; set; }
        [Display(Name = "Client ID")]
        public string ClientID { get; set; }
        [Display(Name = "Branch")]
        public string Branch { get; set; }
        /// <summary>
        /// None of the three lists is created in this class, so each stays null until a caller
        /// assigns it.
        /// </summary>
        public List<CategoryList> CategoryNameList { get; set; }

        public List<ClientIDList> ClientIDsList { get; set; }

        public List<State> StatesList { get; set; }
        [Display(Name = "Person Name")]
        public string Person_Name { get; set; }
        [Display(Name = "Phone No")]
        public string SC_Phone_No { get; set; }
        [Display(Name = "TIN No")]
        public string SC_TINNo { get; set; }
        [Display(Name = "PAN No")]
        public string SC_PANNo { get; set; }
        [Display(Name = "TAN No")]
        public string SC_TANNo { get; set; }
        [Display(Name = "GST Applicable")]
        public string SC_GST_Applicable { get; set; }

    }
    public class ClientIDList
    {
        public string ClientID { get; set; }
        public string Client { get; set; }
    }
    public class ClintGstStates
    {
        public string State { get; set; }
        public string State_Desc { get; set; }
    }
}
