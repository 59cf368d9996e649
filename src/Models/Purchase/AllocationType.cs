/*
 * Holds one selectable entry as a pair of strings: an id and its display value.
 */
using System.Web;

namespace LanroMex.Models.Purchase
{
    public class AllocationType
    {
        public string Selectionid { get; set; }
        public string SelectionValue { get; set; }
    }
}
