namespace ObservAsst
{
    /// <summary>
    /// One game of the game lists, as parsed from its file name; GameRecord is the line shown and
    /// GameColour its colour.
    /// </summary>
    public class Games
    {
        public int GameId { get; set; }
        public string GameDate { get; set; }
        public string GameTime { get; set; }
        public string GameGrade { get; set; }
        public string GameHomeTeam { get; set; }
        public string GameAwayTeam { get; set; }
        public string GameGround { get; set; }
        public string WhenObserved { get; set; }
        public string GameFile { get; set; }
        public string GameRecord { get; set; }
        public string GameFileOut { get; set; }
        public string GameColour { get; set; }
        public string GameStatus { get; set; }
    }
}
