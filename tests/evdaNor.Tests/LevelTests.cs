using System.Collections.Generic;
using System.Linq;
using evdaNor.Engine;
using Fort;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace evdaNor.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Opens level select from the main menu and starts the first level.
        /// </summary>
        internal static IEnumerable<int> ToLevelOne(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            foreach (int f in run.Choose(0)) yield return f;
            foreach (int f in run.Until(() => run.Has<LevelSelectScreen>())) yield return f;
            // Level select ignores A until its load delay has passed.
            yield return 60;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && run.Top<GameplayScreen>().IsActive)) yield return f;
        }

        [Fact]
        public void LevelOneIsWonByBreakingRocksAndPlacingTheTurret()
        {
            GameRun.Play(run => WinLevelOne(run), trial: false);
            Assert.Equal(1, MainData.STATS_LevelsWon);
            Assert.Equal(0, MainData.STATS_LevelsLost);
            Assert.True(MainData.getPlayerStarsForLevel(0) >= 1);
        }

        static IEnumerable<int> WinLevelOne(GameRun run)
        {
            foreach (int f in ToLevelOne(run)) yield return f;
            Director director = run.Director;

            // The tutorial comes first: four slides, then it fades out.
            for (int i = 0; i < 4; i++)
                foreach (int f in run.Press(Buttons.A)) yield return f;
            yield return 110;

            // The cannon's asteroid is at column 2, row 2; the enemy's at column 7.
            Player player = director.getPlayer();
            foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            Assert.Equal(2, player.getX());
            Assert.Equal(2, player.getY());

            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.False(director.tiles[2, 2].hasRock());
            Assert.Single(player.getTurrets());

            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.Empty(player.getTurrets());
            Assert.IsType<BasicTurret>(director.getTurrets().Single());

            for (int i = 0; i < 5; i++)
                foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.IsType<BasicMob>(director.getEnemys().Single());

            run.Fast = true;
            foreach (int f in run.Until(() => director.getEnemys().Count == 0, 6000)) yield return f;
            run.Fast = false;

            // The review shows after the fade; Continue goes on to level 2.
            yield return 150;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && MainData.levelNumber == 2)) yield return f;
        }
    }
}
