namespace Renlevan
{
    #region CLASS PlayerData

    /// <summary>
    /// A player's record on the server. Field names are the JSON names on the wire.
    /// </summary>
    public class PlayerData
    {
        public string id;
        public string playerName;
        public string facebookId;
        public string googleId;
        public string gamecenterId;
        public string photoUrl;
        public string facebookAccessToken;
    }

    #endregion CLASS PlayerData

    #region CLASS LeaderboardItemData

    /// <summary>
    /// One row of a server leaderboard; self is nonzero on the asking player's own row.
    /// </summary>
    public class LeaderboardItemData
    {
        public int position;
        public int score;
        public int self;
        public string name;
        public int rewindCount;
    }

    #endregion CLASS LeaderboardItemData

    #region CLASS ScorePositionData

    /// <summary>
    /// Where a score sent with the game stats places the player, globally and among friends, and the
    /// friend just above.
    /// </summary>
    public class ScorePositionData
    {
        public int global_position;
        public int social_position;
        public string next_name;
        public int next_score;
    }

    #endregion CLASS ScorePositionData
}
