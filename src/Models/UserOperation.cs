/*
 * Holds a role id with an access name, and a type that starts each instance with its own empty
 * list of enumUserOperation values.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class UserOperation
    {
        List<enumUserOperation> EnumList = new List<enumUserOperation>();
    }

    public class UserOperationDetails
    {
        public int RoleId { get; set; }
        public string Accessname { get; set; }
    }
}
