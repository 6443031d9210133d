using System.Collections.Generic;
using evdaNor.Menu.Screens;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace evdaNor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartScreenOpensTheMainMenuAndLoadsThePlayer()
        {
            GameRun.Play(Script);
        }

        static IEnumerable<int> Script(GameRun run)
        {
            foreach (int f in run.Until(() => run.Has<StartScreen>())) yield return f;
            Assert.Equal(1280, run.Game1.GraphicsDevice.Viewport.Width);
            Assert.Equal(720, run.Game1.GraphicsDevice.Viewport.Height);
            Assert.Equal("Nova Remnant", run.Game1.Window.Title);
            Assert.IsType<BackgroundScreen>(run.Screens.GetScreens()[0]);

            // A saved player.
            MainData.STATS_kills = 42;
            GameRun.WriteSave();
            MainData.newPlayer();
            MainData.hasGameLoaded = false;

            // A on pad One chooses player one, counted from 0 as the input arrays are.
            MainData.playerIndex = 3;
            foreach (int f in run.ToMainMenu()) yield return f;
            Assert.Equal(0, MainData.playerIndex);
            Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.One, MainData.controllingPlayer);

            // The save device is chosen on a later update, then the player's data is loaded.
            Assert.True(MainData.hasGameLoaded);
            Assert.Equal(42, MainData.STATS_kills);
            // A load that finds the save says so.
            Assert.True(MainData.loadPlayerData());
        }
    }
}
