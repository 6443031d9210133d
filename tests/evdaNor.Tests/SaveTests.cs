/*
 * Checks that stored progress and options come back from the save device. One test makes two runs:
 * the first loses level one with music at 3, and the second keeps the save, starts with zeroed
 * counters, and loads them on reaching the main menu. The other test writes known figures, resets
 * the player in memory, and compares each formatted line on the statistics screen. For example,
 * level scores of 1500 and 12000 give 13,500, and 3725 seconds give 01h:02m:05s.
 */
using System.Collections.Generic;
using System.Linq;
using Fort;
using Xunit;

namespace evdaNor.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ALostLevelSavesProgressAndOptionsThatTheNextRunLoads()
        {
            GameRun.Play(LoseLevelOne, trial: false);
            // The keepSave flag leaves the first run's save in place for this run to load.
            GameRun.Play(LoadAtStart, trial: false, keepSave: true);
        }

        static IEnumerable<int> LoseLevelOne(GameRun run)
        {
            foreach (int f in LevelTests.ToLevelOne(run)) yield return f;
            // Music is set before the loss, so the save made on losing holds level 3.
            MainData.musicLevel = 3;
            run.Director.endTutorial();
            // The enemy's asteroid is opened and nothing stops the enemy.
            foreach (int f in LevelTests.MoveAndPress(run, 7, 2)) yield return f;
            run.Fast = true;
            foreach (int f in run.Until(() => MainData.STATS_LevelsLost == 1, 12000)) yield return f;
            yield return 1;
        }

        static IEnumerable<int> LoadAtStart(GameRun run)
        {
            // Before the main menu is reached, the counters in memory are still zero.
            Assert.Equal(0, MainData.STATS_LevelsLost);
            foreach (int f in run.ToMainMenu()) yield return f;
            Assert.Equal(1, MainData.STATS_LevelsLost);
            Assert.Equal(1, MainData.STATS_rocksBroke);
            Assert.Equal(1, MainData.getPlayerStarsForLevel(0));
            Assert.Equal(3, MainData.musicLevel);
            // A music level of 3 gives a volume of 0.3.
            Assert.Equal(0.3f, ((float[])GameRun.Field(MainData.music, "_volume"))[0]);
        }

        [Fact]
        public void StatisticsShowTheStoredFigures()
        {
            GameRun.Play(Statistics, trial: false);
        }

        static IEnumerable<int> Statistics(GameRun run)
        {
            MainData.levels[0] = 1500;
            MainData.levels[3] = 12000;
            MainData.levelStars[0] = 2;
            MainData.levelStars[3] = 3;
            MainData.STATS_timeSpent = 3725;
            MainData.STATS_LevelsWon = 2;
            MainData.STATS_LevelsLost = 5;
            MainData.STATS_turretsPlaced = 9;
            MainData.STATS_turretsLost = 4;
            MainData.STATS_endless1 = 2500;
            MainData.STATS_endlessAttempts = 6;
            MainData.STATS_kills = 1234;
            MainData.STATS_rocksBroke = 40;
            // The figures are written to the save and then cleared in memory, so the screen shows
            // what was loaded. Games played is 2 won plus 5 lost, which gives 7.
            GameRun.WriteSave();
            MainData.newPlayer();

            foreach (int f in run.ToMainMenu()) yield return f;
            foreach (int f in run.Choose(2)) yield return f;
            StatisticsScreen screen = run.Top<StatisticsScreen>();
            Assert.Equal(new[] { "Total Score: 13,500", "Stars: 5", "Time Played: 01h:02m:05s", "Games Played: 7",
                "Games Won: 2", "Games Lost: 5", "Turrets Placed: 9", "Turrets Lost: 4", "Survival Mode score: 2,500",
                "Survival Mode Plays: 6", "Enemies Killed: 1,234", "Asteroids Opened: 40" },
                ((List<StatisticsScreen.Stat>)GameRun.Field(screen, "stats")).Select(s => s.text));
        }
    }
}
