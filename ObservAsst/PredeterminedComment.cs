/*
 * Holds the same group, umpire type and report ordering fields as PredefinedGroup, plus a
 * disposition and a comment text, in settable properties with no logic.
 */
namespace ObservAsst
{
    public class PredeterminedComment
    {
        public int GroupId { get; set; }
        public string UmpireType { get; set; }
        public string UmpireTypeDescription { get; set; }
        public int UmpireTypeSeq { get; set; }
        public string ReportCategory { get; set; }
        public string CommentGroup { get; set; }
        public int ReportSeq { get; set; }
        public string CommentDisposition { get; set; }
        public string PComment { get; set; }
    }
}
