/*
 * Holds one tax number entry: its id, what it is for, an int type, a state id, the tax number, a
 * SubDCA string and a name.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class Taxes
    {
        public int TaxNoID { get; set; }
        public string TaxFor { get; set; }
        public int TaxType { get; set; }

        public string StateId { get; set; }
        public string TaxNo { get; set; }
        public string SubDCA { get; set; }
        public string TaxName { get; set; }
    }
}
