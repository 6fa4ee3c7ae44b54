namespace ObservAsst
{
    /// <summary>
    /// One recorded comment of a game: on an umpire, or (UmpId 0) a score or period entry.
    /// </summary>
    public class Comments
    {
        public int CommentId { get; set; }
        public int GameId { get; set; }
        public int UmpId { get; set; }
        public int Period { get; set; }
        public string CTime { get; set; }
        public string CommentType { get; set; }
        public string CommentTypeAbbrev { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public string Comment { get; set; }
    }
}
