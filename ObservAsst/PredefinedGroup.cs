/*
 * Holds one row of settable fields with no logic: an integer group id, umpire type with
 * description and sequence, report category, comment group, report sequence and two text fields.
 */
namespace ObservAsst
{
    public class PredefinedGroup
    {
        public int GroupId { get; set; }
        public string UmpireType { get; set; }
        public string UmpireTypeDescription { get; set; }
        public int UmpireTypeSeq { get; set; }
        public string ReportCategory { get; set; }
        public string CommentGroup { get; set; }
        public int ReportSeq { get; set; }
        public string GroupLine { get; set; }
        public string QuickGroup { get; set; }
    }
}
