/*
 * Plain data record: a period, time text, two second counts, a type string and RunScore.
 */
namespace ObservAsst
{
    public class WormMove
    {
        public int Period { get; set; }
        public string CTime { get; set; }
        public long CSec { get; set; }
        public long CumSec { get; set; }
        public string wtype { get; set; }
        public int RunScore { get; set; }
    }
}
