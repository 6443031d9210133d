/*
 * Checks all twenty levels. The first test reads each level's name, score thresholds and map
 * through the game's own loaders. The second runs the game as a GameRun script, which yields frame
 * counts to wait, opens each level, releases every enemy and places every turret, so every asset a
 * level uses must load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using evdaNor.Engine;
using Fort;
using GameStateManagement;
using Xunit;

namespace evdaNor.Tests
{
    public class ContentTests
    {
        [Fact]
        public void EveryLevelFileReadsThroughTheGame()
        {
            // Level files are read relative to the current directory, which is set here to the
            // test output folder.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);

            for (int n = 1; n <= 20; n++)
            {
                string number = n.ToString();
                Assert.False(string.IsNullOrWhiteSpace(MainData.getLevelName(number)));

                // Two stars from the second threshold, three from the third.
                int[] scores = MainData.getLevelScore(number);
                Assert.True(scores[0] < scores[1] && scores[1] < scores[2], "thresholds of level " + n);

                Director director = new Director(n);
                string codes = string.Concat(new Spawner(director).loadMap(number).Cast<string>());
                // Each map has exactly 60 codes from the known set, with at least one code from
                // each of the two groups below.
                Assert.Matches("^[.blsztmr*<#0^O!+}]{60}$", codes);
                Assert.Matches("[blsztmr]", codes);
                Assert.Matches("[*<#0^O!+}]", codes);
                // Every code other than a dot must put a rock on its tile.
                Assert.Equal(codes.Count(c => c != '.'), director.tiles.Cast<Tile>().Count(t => t.hasRock()));
            }

            // gameInProgress is cleared so that later tests start with no game in progress.
            MainData.gameInProgress = false;
        }

        [Fact]
        public void EveryLevelOpensWithEveryAssetItUses()
        {
            GameRun.Play(OpenEveryLevel, trial: false);
        }

        static IEnumerable<int> OpenEveryLevel(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;

            for (int n = 1; n <= 20; n++)
            {
                GameplayScreen level = new GameplayScreen(n);
                LoadingScreen.Load(run.Screens, true, null, level);
                // Loading is finished once this level is the topmost gameplay screen and active.
                foreach (int f in run.Until(() => run.Top<GameplayScreen>() == level && level.IsActive)) yield return f;

                // Every enemy is released, which loads it, and every turret placed.
                Director director = run.Director;
                run.ClearField();
                List<Turret> turrets = director.getPlayer().getTurrets();
                for (int x = 0; x < director.getWidth(); x++)
                {
                    for (int y = 0; y < director.getHeight(); y++)
                    {
                        // Each clear tile takes the currently selected turret until the player's
                        // list is empty; that turret is read before placeTower and then removed
                        // from the list.
                        if (turrets.Count > 0 && director.tiles[x, y].isClear())
                        {
                            Turret t = director.getPlayer().getSelectedTurret();
                            director.placeTower(x, y);
                            turrets.Remove(t);
                        }
                    }
                }
                Assert.Empty(turrets);
                // Thirty frames pass with everything in play before the next level opens.
                yield return 30;
            }
        }
    }
}
