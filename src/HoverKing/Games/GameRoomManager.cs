namespace GalroVan.HoverKing.Games
{
    /// <summary>
    /// Holds the race room that the wait room found, for the race scene that it loads next.
    /// </summary>
    public class GameRoomManager
    {
        /// <summary>
        /// The room as the server created it. A course id of 0 lets the scene pick its own course.
        /// </summary>
        public class GameRoomProperties
        {
            public int RaceLeagueId;
            public int RaceCourseId;
            public int RaceLineId;
            public int RaceGamerCount;
        }

        private static GameRoomManager instance = new GameRoomManager();

        public static GameRoomManager Instance { get { return instance; } }

        /// <summary>
        /// Starts with an empty room so that the tutorial and development rooms start on their own
        /// course; the wait room clears it before it looks for a new one.
        /// </summary>
        public GameRoomProperties GameRoom = new GameRoomProperties();

        /// <summary>
        /// The gamer's session in the room, given by Columbus when the gamer registers.
        /// </summary>
        public string SessionUid = string.Empty;
    }
}
