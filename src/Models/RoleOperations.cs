/*
 * Holds one role operation as a numeric id and a description.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class RoleOperations
    {
        public int RoleOperationID { get; set; }
        public string RoleOperationDescription { get; set; }
    }
}
