using Microsoft.Xna.Framework;
using evdaNor;
using NovaRemnant.Menu.Screens;

namespace GameStateManagement
{
    /// <summary>
    /// Popup menu over a game in progress. The controls picture and the options are reached from
    /// here; the options hide Delete Game Data while the game is in progress.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        public PauseMenuScreen()
            : base("Paused")
        {
            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume");
            MenuEntry controlsMenuEntry = new MenuEntry("Controls");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit");

            resumeGameMenuEntry.Selected += OnCancel;
            controlsMenuEntry.Selected += controlsMenuEntrySelected;
            optionsMenuEntry.Selected += optionsMenuEntrySelected;
            quitGameMenuEntry.Selected += quitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        void controlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ControlScreen(), MainData.controllingPlayer);
        }

        void optionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), MainData.controllingPlayer);
        }

        /// <summary>
        /// Leaves the level unsaved and goes back to the main menu.
        /// </summary>
        void quitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MainData.gameInProgress = false;
            MainData.soundBank.PlayCue("Back");
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            // Darken the game behind the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }
    }
}
