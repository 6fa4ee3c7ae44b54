/*
 * Data record pairing a name with four integer totals and a separate TotT total.
 */
using Xamarin.Forms;

namespace ObservAsst
{
    public class VTotals
    {
        public string TotName { get; set; }
        public int Tot1 { get; set; }
        public int Tot2 { get; set; }
        public int Tot3 { get; set; }
        public int Tot4 { get; set; }
        public int TotT { get; set; }

    }
}
