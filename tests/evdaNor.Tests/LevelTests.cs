/*
 * Plays the game through scripted pad input and checks what the levels, survival mode, pause menu
 * and in-level controls leave behind. Each scenario is an iterator that GameRun.Play drives:
 * between input calls it yields a number, which is the wait handed to the runner before the script
 * resumes. Scenarios are built from shared helpers: ToLevelOne, ToLevel, MoveAndPress and
 * WinAndContinue. The tests read MainData's static counters after Play returns, and the scripts
 * read Director and Player through run.Director. Some scripts write to MainData directly before
 * navigating, for example to unlock later levels.
 */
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
            // Entry 0 of the main menu is Levels.
            foreach (int f in run.Choose(0)) yield return f;
            foreach (int f in run.Until(() => run.Has<LevelSelectScreen>())) yield return f;
            // Level select ignores A until its load delay has passed.
            yield return 60;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            // A GameplayScreen can already be on the stack while it is still inactive and ignoring
            // input, so the wait also needs IsActive.
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && run.Top<GameplayScreen>().IsActive)) yield return f;
        }

        [Fact]
        public void LevelOneIsWonByBreakingRocksAndPlacingTheTurret()
        {
            // With trial set to false, finishing a level goes on to the next one. LevelFive, run
            // without that argument, ends at the buy screen instead.
            GameRun.Play(run => WinLevelOne(run), trial: false);
            Assert.Equal(1, MainData.STATS_LevelsWon);
            Assert.Equal(0, MainData.STATS_LevelsLost);
            Assert.True(MainData.getPlayerStarsForLevel(0) >= 1);
        }

        static IEnumerable<int> WinLevelOne(GameRun run)
        {
            foreach (int f in ToLevelOne(run)) yield return f;
            // This is read only after the gameplay screen is active, so it is the director of the
            // level that was just started.
            Director director = run.Director;

            // The tutorial comes first: four slides, then it fades out.
            Assert.NotNull(GameRun.Field(director, "tut"));
            for (int i = 0; i < 4; i++)
                foreach (int f in run.Press(Buttons.A)) yield return f;
            // Waits for the fade-out, after which the field is null.
            yield return 110;
            Assert.Null(GameRun.Field(director, "tut"));

            // The cannon's asteroid is at column 2, row 2; the enemy's at column 7.
            Player player = director.getPlayer();
            // Two steps right and two steps down land on column 2, row 2, so the cursor must start
            // at 0,0.
            foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            Assert.Equal(2, player.getX());
            Assert.Equal(2, player.getY());

            // The first A on the asteroid breaks its rock and puts one turret in the player's
            // hand.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.False(director.tiles[2, 2].hasRock());
            Assert.Single(player.getTurrets());

            // The second A on the same tile places that turret. It moves from the player's list to
            // the director's list.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.Empty(player.getTurrets());
            Assert.IsType<BasicTurret>(director.getTurrets().Single());

            // Five more steps right bring the cursor from column 2 to column 7 on row 2. A opens
            // the enemy's asteroid, which releases the single BasicMob.
            for (int i = 0; i < 5; i++)
                foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.IsType<BasicMob>(director.getEnemys().Single());

            // Fast runs the wait for the cannon to kill the enemy quickly, and the second argument
            // bounds it. Fast is reset so that the review's input runs at normal speed.
            run.Fast = true;
            foreach (int f in run.Until(() => director.getEnemys().Count == 0, 6000)) yield return f;
            run.Fast = false;

            // The review shows after the fade; Continue goes on to level 2.
            yield return 150;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            // levelNumber counts from 1 here, so level one is 1 and the next level is 2.
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && MainData.levelNumber == 2)) yield return f;
        }
    
        [Fact]
        public void LevelIsLostWhenAnEnemyLeavesTheScreen()
        {
            GameRun.Play(LoseLevelOne, trial: false);
            Assert.Equal(0, MainData.STATS_LevelsWon);
            // The level is lost twice: once on the first attempt and once on the replay. Only the
            // first attempt places a cannon, so one turret is lost.
            Assert.Equal(2, MainData.STATS_LevelsLost);
            Assert.Equal(1, MainData.STATS_turretsLost);
        }

        static IEnumerable<int> LoseLevelOne(GameRun run)
        {
            foreach (int f in ToLevelOne(run)) yield return f;
            GameplayScreen first = run.Top<GameplayScreen>();
            Director director = run.Director;
            // Skips the tutorial slides directly instead of pressing through them.
            director.endTutorial();

            // The cannon goes onto the tile that the enemy was released on, and the enemy kills it.
            foreach (int f in MoveAndPress(run, 2, 2)) yield return f;
            // From 2,2, five steps right reach 7,2, and A opens the enemy's asteroid.
            foreach (int f in MoveAndPress(run, 5, 0)) yield return f;
            // A third A, still at 7,2, places the cannon on the tile where the enemy was released.
            foreach (int f in run.Press(Buttons.A)) yield return f;
            Assert.Single(director.getTurrets());
            foreach (int f in run.Until(() => director.getTurrets().Count == 0, 60)) yield return f;
            // Nothing was killed, and a lost turret does not take the score below zero (RulesTests
            // shows that floor).
            Assert.Equal(0, director.getScore());

            run.Fast = true;
            // The enemy walks off the screen, and the loss is counted once the level ends.
            foreach (int f in run.Until(() => MainData.STATS_LevelsLost == 1, 12000)) yield return f;
            run.Fast = false;

            // Continue plays the level again.
            yield return 150;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            // Continue builds a new GameplayScreen. Comparing it with first makes sure the wait
            // does not pass on the old screen.
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && run.Top<GameplayScreen>() != first && run.Top<GameplayScreen>().IsActive)) yield return f;
            Assert.Equal(1, MainData.levelNumber);

            // Lost again, Menu goes back to level select.
            director = run.Director;
            director.endTutorial();
            // On a fresh level the cursor starts at 0,0 again. This goes straight to 7,2 and only
            // releases the enemy, with no cannon to stop it.
            foreach (int f in MoveAndPress(run, 7, 2)) yield return f;
            run.Fast = true;
            foreach (int f in run.Until(() => MainData.STATS_LevelsLost == 2, 12000)) yield return f;
            run.Fast = false;
            yield return 150;
            // B on the review chooses Menu rather than Continue.
            foreach (int f in run.Press(Buttons.B)) yield return f;
            foreach (int f in run.Until(() => run.Has<LevelSelectScreen>() && run.Has<MainMenuScreen>())) yield return f;
            Assert.False(MainData.gameInProgress);
        }

        /// <summary>
        /// Moves the cursor right and down by these steps, then presses A.
        /// </summary>
        internal static IEnumerable<int> MoveAndPress(GameRun run, int right, int down)
        {
            // All right steps come first, then all down steps. With zero for both, it only presses
            // A where the cursor already is.
            for (int i = 0; i < right; i++)
                foreach (int f in run.Press(Buttons.DPadRight)) yield return f;
            for (int i = 0; i < down; i++)
                foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
        }
    
        /// <summary>
        /// Opens level select and starts the level at this grid position, with every level before
        /// it won.
        /// </summary>
        static IEnumerable<int> ToLevel(GameRun run, int right, int down)
        {
            // Gives levels 1 to 19, indexed 0 to 18, one star each, so every level on the grid can
            // be chosen.
            for (int i = 0; i < 19; i++)
                MainData.levelStars[i] = 1;
            foreach (int f in run.ToMainMenu()) yield return f;
            foreach (int f in run.Choose(0)) yield return f;
            yield return 60;
            // The steps count from the first level on the grid. With 4,0 this reaches level 5, and
            // with 1,0 it reaches level 2.
            foreach (int f in MoveAndPress(run, right, down)) yield return f;
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && run.Top<GameplayScreen>().IsActive)) yield return f;
        }

        /// <summary>
        /// Clears the field, waits for the review and continues.
        /// </summary>
        static IEnumerable<int> WinAndContinue(GameRun run)
        {
            // Emptying the field wins the level. The wait of 150 lets the review appear before A
            // chooses Continue.
            run.ClearField();
            yield return 150;
            foreach (int f in run.Press(Buttons.A)) yield return f;
        }

        [Fact]
        public void LevelFiveOfTheTrialLeadsToTheBuyScreen()
        {
            // Run without the trial argument, this test expects the buy screen after level 5.
            GameRun.Play(LevelFive);
        }

        static IEnumerable<int> LevelFive(GameRun run)
        {
            foreach (int f in ToLevel(run, 4, 0)) yield return f;
            Assert.Equal(5, MainData.levelNumber);
            foreach (int f in WinAndContinue(run)) yield return f;
            // In this run, continuing from level 5 opens the buy screen instead of level 6.
            foreach (int f in run.Until(() => run.Has<BuyScreen>() && run.Top<BuyScreen>().IsActive)) yield return f;

            // Leaving it brings the main menu back.
            foreach (int f in run.Press(Buttons.B)) yield return f;
            Assert.True(run.Has<MainMenuScreen>());
            Assert.False(run.Has<BuyScreen>());
        }

        [Fact]
        public void LevelTwentyLeadsToTheCompletedGame()
        {
            GameRun.Play(LevelTwenty, trial: false);
        }

        static IEnumerable<int> LevelTwenty(GameRun run)
        {
            // Up from the first level wraps to the bottom row.
            foreach (int f in run.ToMainMenu()) yield return f;
            for (int i = 0; i < 19; i++)
                MainData.levelStars[i] = 1;
            foreach (int f in run.Choose(0)) yield return f;
            yield return 60;
            // Up from level 1 goes to the first column of the bottom row. Four steps right then
            // reach level 20, so the bottom row starts at level 16 when rows are five wide, as
            // ToLevel's 4,0 giving level 5 shows.
            foreach (int f in run.Press(Buttons.DPadUp)) yield return f;
            foreach (int f in MoveAndPress(run, 4, 0)) yield return f;
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && run.Top<GameplayScreen>().IsActive)) yield return f;
            Assert.Equal(20, MainData.levelNumber);

            foreach (int f in WinAndContinue(run)) yield return f;
            foreach (int f in run.Until(() => run.Has<Menu.Screens.GameCompletedScreen>())) yield return f;
            // Stars are indexed from 0, so 19 is level 20.
            Assert.True(MainData.getPlayerStarsForLevel(19) >= 1);

            // A counts only once the score and the stars have counted up.
            run.Fast = true;
            // Fast speeds up the count-up of starDisplay to the total stars. Until then the screen
            // would ignore A.
            foreach (int f in run.Until(() => (int)GameRun.Field(run.Top<Menu.Screens.GameCompletedScreen>(), "starDisplay") == MainData.getTotalStars(), 2000)) yield return f;
            run.Fast = false;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            // The main menu is pushed on top at once, while the completed screen is still leaving.
            Assert.IsType<MainMenuScreen>(run.Screens.GetScreens().Last());
            // The completed screen goes as the menu comes.
            foreach (int f in run.Until(() => !run.Has<Menu.Screens.GameCompletedScreen>(), 120)) yield return f;
        }

        [Fact]
        public void SurvivalRoundsFollowUntilALoss()
        {
            GameRun.Play(Survival, trial: false);
            Assert.Equal(1, MainData.STATS_endlessAttempts);
            Assert.True(MainData.STATS_endless1 > 0);
        }

        static IEnumerable<int> Survival(GameRun run)
        {
            foreach (int f in run.ToMainMenu()) yield return f;
            // Entry 1 of the main menu is Survival Mode.
            foreach (int f in run.Choose(1)) yield return f;
            Assert.True(run.Has<SurvivalScreen>());
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Until(() => run.Has<GameplayScreen>() && run.Top<GameplayScreen>().IsActive)) yield return f;
            Director director = run.Director;
            // A levelNumber of 0 marks the survival run, not a numbered level.
            Assert.Equal(0, MainData.levelNumber);

            // A cleared round is followed at once by the next.
            run.ClearField();
            // Two waits are enough for the next round to start and for new rocks to be placed.
            yield return 2;
            Assert.Equal(2, director.getRound());
            Assert.Contains(director.tiles.Cast<Tile>(), t => t.hasRock());

            // An enemy that leaves the screen ends the run with a new high score.
            run.ClearField();
            // With the field cleared, this one enemy is the only thing on it. Nothing stops it, so
            // it leaves the screen.
            director.spawnEnemey(new BasicMob(director), 2000f, 0);
            foreach (int f in run.Until(() => MainData.STATS_endlessAttempts == 1)) yield return f;
            // The run's score is recorded as a new high score. The test later checks that the
            // stored survival score is above 0.
            Assert.True((bool)GameRun.Field(director, "newHighScore"));

            yield return 30;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Until(() => run.Has<SurvivalScreen>() && run.Has<MainMenuScreen>())) yield return f;
        }

        [Fact]
        public void PauseMenuResumesShowsControlsAndOptionsAndQuits()
        {
            GameRun.Play(Pause, trial: false);
        }

        static IEnumerable<int> Pause(GameRun run)
        {
            foreach (int f in ToLevel(run, 1, 0)) yield return f;
            GameplayScreen game = run.Top<GameplayScreen>();

            foreach (int f in run.Press(Buttons.Start)) yield return f;
            // Start pushes the pause menu over the game, and the game stays inactive beneath it.
            Assert.Equal(new[] { "Resume", "Controls", "Options", "Quit" }, GameRun.Entries(run.Top<PauseMenuScreen>()));
            Assert.False(game.IsActive);

            // Choose counts from the current entry. Here Choose(1) from Resume opens Controls, and
            // after Controls closes, another Choose(1) reaches Options.
            foreach (int f in run.Choose(1)) yield return f;
            Assert.True(run.Has<NovaRemnant.Menu.Screens.ControlScreen>());
            foreach (int f in run.Press(Buttons.B)) yield return f;
            Assert.False(run.Has<NovaRemnant.Menu.Screens.ControlScreen>());

            // The options leave out Delete Game Data while a game is in progress.
            foreach (int f in run.Choose(1)) yield return f;
            // From the main menu the options have a Delete Game Data entry at index 2. Here one
            // entry fewer is listed.
            Assert.Equal(3, GameRun.Entries(run.Top<OptionsMenuScreen>()).Length);
            foreach (int f in run.Press(Buttons.B)) yield return f;
            foreach (int f in run.Until(() => run.Top<PauseMenuScreen>().IsActive)) yield return f;

            // Resume, from the top of the list.
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.DPadDown)) yield return f;
            foreach (int f in run.Press(Buttons.A)) yield return f;
            foreach (int f in run.Until(() => !run.Has<PauseMenuScreen>() && game.IsActive)) yield return f;

            foreach (int f in run.Press(Buttons.Start)) yield return f;
            foreach (int f in run.Until(() => run.Top<PauseMenuScreen>().IsActive)) yield return f;
            // From Resume, three steps down reach Quit.
            foreach (int f in run.Choose(3)) yield return f;
            foreach (int f in run.Until(() => run.Has<MainMenuScreen>() && !run.Has<GameplayScreen>())) yield return f;
            // Quitting to the main menu clears the flag that marks a game in progress.
            Assert.False(MainData.gameInProgress);
        }
    
        [Fact]
        public void ShouldersStepThroughTheTurretsAndTriggersTurnTheMirrorUnderTheCursor()
        {
            GameRun.Play(Controls, trial: false);
        }

        static IEnumerable<int> Controls(GameRun run)
        {
            foreach (int f in ToLevelOne(run)) yield return f;
            Director director = run.Director;
            director.endTutorial();
            Player player = director.getPlayer();

            // The mirror is put on tile 0,0 under the cursor, and two turrets are added to the
            // hand. The wait lets the game take them up before input begins.
            Mirror mirror = new Mirror(director);
            run.Place(mirror, 0, 0);
            player.getTurrets().Add(new Scanner(director));
            player.getTurrets().Add(new SlowTurret(director));
            yield return 2;

            // The hand is Scanner then SlowTurret. Stepping wraps both ways: right from the last
            // turret returns to the first, and left from the first returns to the last.
            foreach (int f in run.Press(Buttons.RightShoulder)) yield return f;
            Assert.IsType<SlowTurret>(player.getSelectedTurret());
            foreach (int f in run.Press(Buttons.RightShoulder)) yield return f;
            Assert.IsType<Scanner>(player.getSelectedTurret());
            foreach (int f in run.Press(Buttons.LeftShoulder)) yield return f;
            Assert.IsType<SlowTurret>(player.getSelectedTurret());

            // Held triggers keep turning the mirror, the left one one way, the right one back.
            run.Pad.SetAxis(Stubs.VirtualGamePad.Axis.LeftTrigger, 1);
            yield return 20;
            run.Pad.SetAxis(Stubs.VirtualGamePad.Axis.LeftTrigger, 0);
            yield return 3;
            float turned = (float)GameRun.Field(mirror, "angle");
            Assert.True(turned > 0.1f);
            // The right trigger, held half as long, turns the angle back below the value reached
            // with the left trigger.
            run.Pad.SetAxis(Stubs.VirtualGamePad.Axis.RightTrigger, 1);
            yield return 10;
            run.Pad.SetAxis(Stubs.VirtualGamePad.Axis.RightTrigger, 0);
            yield return 3;
            Assert.True((float)GameRun.Field(mirror, "angle") < turned);
        }
    }
}
