/*
 * Drives the game in trial mode through scripted menu input and checks what trial players can and
 * cannot reach. Each scenario is an iterator run by GameRun.Play, which advances the game by the
 * frame counts it yields and resumes it to check state. The scenarios check that survival,
 * statistics and level six stay locked, that leaving goes through the buy screen, and that a
 * purchase swaps in the full main menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fort;
using GameStateManagement;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace evdaNor.Tests
{
    public class TrialTests
    {
        [Fact]
        public void TrialKeepsSurvivalStatisticsAndLaterLevelsClosed()
        {
            StringWriter console = new StringWriter();
            TextWriter standard = Console.Out;
            // Console output is captured so the marketplace call can be seen, and it is restored
            // in finally so a failing run leaves later tests writing to the real console.
            Console.SetOut(console);
            try
            {
                GameRun.Play(Trial);
            }
            finally
            {
                Console.SetOut(standard);
            }
            Assert.Contains("Marketplace", console.ToString());
        }

        static IEnumerable<int> Trial(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            MainMenuScreen menu = run.Top<MainMenuScreen>();
            Assert.True(MainData.trialModeStatus);
            // In trial mode, index 5 of the main menu entries is the unlock entry.
            Assert.Equal("Unlock Full Game", GameRun.Entries(menu)[5]);

            foreach (int f in run.Choose(1)) yield return f;
            // Choosing a locked entry opens no screen; it only relabels the entry as full game
            // only.
            Assert.False(run.Has<SurvivalScreen>());
            Assert.Equal("Survival Mode - Full Game Only!", GameRun.Entries(menu)[1]);

            foreach (int f in run.Choose(1)) yield return f;
            Assert.False(run.Has<StatisticsScreen>());
            Assert.Equal("Statistics - Full Game Only!", GameRun.Entries(menu)[2]);

            // Unlock Full Game calls the marketplace.
            foreach (int f in run.Choose(3)) yield return f;

            // With levels 1 to 5 won, level 6 is still locked in the trial.
            for (int i = 0; i < 5; i++)
                MainData.levelStars[i] = 1;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.True(run.Has<LevelSelectScreen>());
            yield return 60;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            yield return 30;
            // With no loading screen on the stack, the locked sixth level was not started.
            Assert.False(run.Has<LoadingScreen>());
        }

        [Fact]
        public void TrialExitGoesThroughTheBuyScreen()
        {
            // With exits set, the run may end by the game exiting, so reaching Assert.Fail means
            // that exit never happened.
            GameRun.Play(TrialExit, exits: true);
        }

        static IEnumerable<int> TrialExit(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            foreach (int f in run.Press(Buttons.B)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.True(run.Has<BuyScreen>());
            foreach (int f in run.Press(Buttons.B)) yield return f;
            yield return 100;
            Assert.Fail("the game did not exit");
        }

        [Fact]
        public void BuyingTheGameReplacesTheScreensWithTheFullMainMenu()
        {
            GameRun.Play(Buy);
        }

        static IEnumerable<int> Buy(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            foreach (int f in run.Choose(3)) yield return f;
            Assert.True(run.Has<OptionsMenuScreen>());

            // Turning off the simulated trial acts as a purchase, and the yielded frame lets the
            // game react to it.
            Guide.SimulateTrialMode = false;
            yield return 1;
            Assert.False(MainData.trialModeStatus);
            GameScreen[] screens = run.Screens.GetScreens();
            // Only the background and a new main menu remain, so the options screen was removed.
            Assert.Equal(2, screens.Length);
            Assert.IsType<BackgroundScreen>(screens[0]);
            Assert.DoesNotContain("Unlock Full Game", GameRun.Entries((MainMenuScreen)screens[1]));
        }
    }
}
