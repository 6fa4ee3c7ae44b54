/*
 * Two settable strings; Profile.cpt keeps an array of seven of these.
 */
namespace ObservAsst
{
    public class ProfType
    {
        public string ThisUmpType { get; set; }
        public string ThisUmpTypeL { get; set; }
    }
}
