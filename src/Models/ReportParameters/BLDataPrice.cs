/*
 * Holds two nullable amounts, Price and ChildPrice, either of which may be left unset.
 */
namespace LanroMex.Models.ReportParameters
{
    public class BLDataPrice
    {
        public double? Price { get; set; }

        public double? ChildPrice { get; set; }
    }
}
