namespace evdaNor
{
    /// <summary>
    /// What MainData writes to and reads from the save file. A new SaveData carries MainData's
    /// current values, so serializing `new SaveData()` saves the player's progress.
    /// </summary>
    public class SaveData
    {
        //options
        public int effectsLevel = MainData.effectsLevel;
        public int musicLevel = MainData.musicLevel;
        //levels
        public int[] levels = MainData.levels;
        public int[] levelStars = MainData.levelStars;

        #region STATS
        public int STATS_kills = MainData.STATS_kills;
        public long STATS_timeSpent = MainData.STATS_timeSpent;
        public int STATS_LevelsWon = MainData.STATS_LevelsWon;
        public int STATS_LevelsLost = MainData.STATS_LevelsLost;
        public int STATS_rocksBroke = MainData.STATS_rocksBroke;
        public int STATS_turretsPlaced = MainData.STATS_turretsPlaced;
        public int STATS_turretsLost = MainData.STATS_turretsLost;
        public int STATS_endless1 = MainData.STATS_endless1;
        public int STATS_endless2 = MainData.STATS_endless2;
        public int STATS_endless3 = MainData.STATS_endless3;
        public int STATS_endlessAttempts = MainData.STATS_endlessAttempts;
        #endregion
    }
}
