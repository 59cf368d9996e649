/*
 * Holds login data for two pairs of credentials, plus user details such as the id, cost centre
 * code strings and first-login and firm flags.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class UserInformation
    {
        /// <summary>
        /// Required rejects null, empty and whitespace input during MVC validation and reports
        /// "Required." as the error message.
        /// </summary>
        [Required(ErrorMessage = "Required.")]
        [Display(Name = "User Name")]
        public string Username { get; set; }
        [Required(ErrorMessage = "Required.")]
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public int UID { get; set; }
        public string ccCodes { get; set; }
        public string ccCodeswithnames { get; set; }
        public bool IsFirstTimeLogin { get; set; }
        public bool IsFirmexist { get; set; }

        /// <summary>
        /// Password and EmpPassword are both Required, so model validation passes only when both
        /// are filled, whichever pair the user types into.
        /// </summary>
        [Display(Name = "User Name")]
        public string EmpUsername { get; set; }
        [Required(ErrorMessage = "Required.")]
        public string EmpPassword { get; set; }
        public string FirstName { get; set; }
        public string pmCodes { get; set; }
    }
}
