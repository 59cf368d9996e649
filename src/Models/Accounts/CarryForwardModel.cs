/*
 * Six plain data holders, each pairing a string identifier with a string display name. They carry
 * no logic, validation or shared state, so any value, null included, is stored and returned
 * unchanged.
 */
using System.Web;

namespace LanroMex.Models.Accounts
{
    #region[CCType]
    public class CCType
    {
        /// <summary>
        /// Identifiers are strings rather than numbers, so leading zeros or letters in a code are
        /// kept.
        /// </summary>
        public string CCTypeId { get; set; }
        public string CCTypeName { get; set; }
    }
    #endregion
    #region[SubType]
    public class CCSubType
    {
        public string SubtypeID { get; set; }
        public string SubtypeName { get; set; }
    }
    #endregion
    #region[CC_Code]
    public class CCCode
    {
        public string CC_Code { get; set; }
        public string CC_CodeName { get; set; }
    }
    #endregion
    #region[GDCACode]
    public class GDCACode
    {
        public string DCA_Code { get; set; }
        public string DCA_Name { get; set; }
    }
    #endregion
    #region[SubDCACode]
    public class SUBDCACode
    {
        public string SubDCA_Code { get; set; }
        public string SubDca_Name { get; set; }
    }
    #endregion
    #region[PaymentMode]
    public class PaymentMode
    {
        /// <summary>
        /// Both properties are settable and stay null until assigned.
        /// </summary>
        public string Payment_Id { get; set; }
        public string Payment_Name { get; set; }
    }
    #endregion
}
