namespace ObservAsst
{
    /// <summary>
    /// A score: goals, behinds and points.
    /// </summary>
    public class AScores
    {
        public int G { get; set; }
        public int B { get; set; }
        public int P { get; set; }
    }
}
