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

            foreach (int f in run.ToMainMenu()) yield return f;
            Assert.True(MainData.hasGameLoaded || MainData.saveDevice != null);
        }
    }
}
