/*
 * Drives the main menu, the exit prompt and the options screen with pad buttons, the left stick
 * and the keyboard, and checks which screens each input opens or closes. The scenarios track where
 * the selection stands across screens: after a sub-screen closes, the menu keeps its entry, and
 * the next steps count from there. The options scenario also writes a save through MainData, then
 * checks that the volume arrays and the save file follow the option changes.
 */
using System.Collections.Generic;
using System.Linq;
using Fort;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Stubs;
using Xunit;

namespace evdaNor.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MainMenuMovesWithEveryInputAndOpensItsEntries()
        {
            GameRun.Play(run => MainMenu(run), trial: false);
        }

        static IEnumerable<int> MainMenu(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            MainMenuScreen menu = run.Top<MainMenuScreen>();
            // Index steps in every script follow this order, from Levels at 0 to Exit at 5.
            Assert.Equal(new[] { "Levels", "Survival Mode", "Statistics", "Options", "Credits", "Exit" }, GameRun.Entries(menu));

            // The entries are stacked down the screen, each centred.
            List<MenuEntry> entries = (List<MenuEntry>)GameRun.Field(menu, "menuEntries");
            for (int i = 1; i < entries.Count; i++)
                Assert.True(entries[i].Position.Y > entries[i - 1].Position.Y);
            // The screen is 1280 wide, as StartTests checks, so a centred entry starts within this
            // range.
            Assert.InRange(entries[0].Position.X, 400, 640);

            // D-pad down twice, then A: Statistics.
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.True(run.Has<StatisticsScreen>());
            foreach (int f in run.Press(Buttons.B)) yield return f;
            Assert.False(run.Has<StatisticsScreen>());

            // Left stick down and the down arrow, then Enter: Credits.
            run.Pad.SetAxis(VirtualGamePad.Axis.LeftY, -1);
            yield return 3;
            run.Pad.SetAxis(VirtualGamePad.Axis.LeftY, 0);
            yield return 3;
            foreach (int f in run.Key(GameRun.Down)) yield return f;
            foreach (int f in run.Key(GameRun.Enter)) yield return f;
            Assert.True(run.Has<CreditsScreen>());
            foreach (int f in run.Press(Buttons.B)) yield return f;

            // Up wraps from the first entry to Exit; Escape closes the box it opens.
            for (int i = 0; i < 5; i++)
                foreach (int f in run.Press(Buttons.DPadUp)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.True(run.Has<MessageBoxScreen>());
            foreach (int f in run.Key(GameRun.Escape)) yield return f;
            foreach (int f in run.Until(() => !run.Has<MessageBoxScreen>())) yield return f;

            // The selection is still on Exit after the box closes, so one step down wraps to
            // Levels.
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.True(run.Has<LevelSelectScreen>());
        }

        [Fact]
        public void ExitAsksFirstThenExitsTheFullGame()
        {
            // The exits flag is passed for a run that is expected to end with the game exiting.
            // The final Assert.Fail is reached only if the script keeps running after the second
            // A.
            GameRun.Play(Exit, trial: false, exits: true);
        }

        static IEnumerable<int> Exit(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;

            // B on the main menu asks; B on the box cancels it and the menu stays.
            bool cancelled = false;
            foreach (int f in run.Press(Buttons.B)) yield return f;
            // The handler is attached only after the box exists, between the B that opens it and
            // the B that cancels it.
            run.Top<MessageBoxScreen>().Cancelled += (s, e) => cancelled = true;
            foreach (int f in run.Press(Buttons.B)) yield return f;
            foreach (int f in run.Until(() => !run.Has<MessageBoxScreen>())) yield return f;
            Assert.True(cancelled);
            Assert.True(run.Top<MainMenuScreen>().IsActive);

            // Choosing Exit asks the same; A accepts, and the game exits.
            for (int i = 0; i < 5; i++)
                foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            // The first A opens the same box from the Exit entry, and the second A accepts it.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            yield return 100;
            Assert.Fail("the game did not exit");
        }

        [Fact]
        public void OptionsStepTheVolumesAndDeleteTheSave()
        {
            GameRun.Play(Options, trial: false);
        }

        static IEnumerable<int> Options(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            // Saving with a non-zero kill count puts a save file on the device for the delete
            // entry to remove.
            MainData.STATS_kills = 7;
            Assert.True(MainData.savePlayerData());
            // Music is set to 0 after saving, so the options show music as muted.
            MainData.musicLevel = 0;

            for (int i = 0; i < 3; i++)
                foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            OptionsMenuScreen options = run.Top<OptionsMenuScreen>();
            Assert.Equal("Delete Game Data", GameRun.Entries(options)[2]);
            Assert.EndsWith("Muted", GameRun.Entries(options)[1]);

            // Effects step from 10 round to 0, shown as Muted; music from 0 to 1.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.Equal(0, MainData.effectsLevel);
            Assert.EndsWith("Muted", GameRun.Entries(options)[0]);
            Assert.Equal(0f, ((float[])GameRun.Field(MainData.soundEffects, "_volume"))[0]);
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.Equal(1, MainData.musicLevel);
            Assert.EndsWith(": 1", GameRun.Entries(options)[1]);
            // The volume is the level divided by 10: level 1 gives 0.1, and SaveTests has level 3
            // giving 0.3.
            Assert.Equal(0.1f, ((float[])GameRun.Field(MainData.music, "_volume"))[0]);

            // Delete asks first, then deletes the save, resets the player and closes.
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            // The first A only opens the confirmation, so the file is still present.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.True(MainData.saveDevice.FileExists("evdaNor", "MainSave.xml"));
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.False(MainData.saveDevice.FileExists("evdaNor", "MainSave.xml"));
            Assert.Equal(0, MainData.STATS_kills);
            // Resetting the player puts music back at 7 and kills back at 0.
            Assert.Equal(7, MainData.musicLevel);
            Assert.False(run.Has<OptionsMenuScreen>());

            // Back closes the options.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            for (int i = 0; i < 3; i++)
                foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Until(() => !run.Has<OptionsMenuScreen>())) yield return f;
        }
    }
}
