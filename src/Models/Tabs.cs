/*
 * Holds the name of the active tab as a string.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class Tabs
    {
        public string ActiveTab { get; set; }
    }
}
