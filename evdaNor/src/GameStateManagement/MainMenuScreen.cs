using Microsoft.Xna.Framework;
using GameStateManagement;
using Microsoft.Xna.Framework.GamerServices;

namespace GameStateManagement
{
    #region MainMenu Screen

    /// <summary>
    /// Top-level menu. Which entries appear depends on the trial flag, and that flag is read only
    /// once, here in the constructor.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")                                  
        {
            // Create our menu entries.
            levelsMenuEntry = new MenuEntry("Levels");
            survivalMenuEntry = new MenuEntry("Survival Mode");
            statsMenuEntry = new MenuEntry("Statistics");
            awardsMenuEntry = new MenuEntry("Awards");
            optionsMenuEntry = new MenuEntry("Options");
            creditsMenuEntry = new MenuEntry("Credits");
            purchaseMenuEntry = new MenuEntry("Unlock Full Game");
            exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            levelsMenuEntry.Selected += levelsMenuEntrySelected;
            survivalMenuEntry.Selected += survivalMenuEntrySelected;
            statsMenuEntry.Selected += statsMenuEntrySelected;
            awardsMenuEntry.Selected += awardsMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            purchaseMenuEntry.Selected += purchaseMenuEntrySelected;
            // Exit is routed through OnCancel, so choosing Exit and pressing back both show the
            // same confirmation box.
            exitMenuEntry.Selected += OnCancel;            

            // Add entries to the menu.
            MenuEntries.Add(levelsMenuEntry);
            MenuEntries.Add(survivalMenuEntry);
            MenuEntries.Add(statsMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);


            // Add additional entries to the menu if we are on the core game
            if (evdaNor.MainData.trialModeStatus)
            {                     
                // The purchase entry is added only when the trial flag is set at construction
                // time. The list is not rebuilt if the flag changes while this screen is open.
                MenuEntries.Add(purchaseMenuEntry);                            
            }

            MenuEntries.Add(exitMenuEntry);

        }


        
        #region data

        MenuEntry levelsMenuEntry;
        MenuEntry survivalMenuEntry;
        MenuEntry statsMenuEntry;
        MenuEntry awardsMenuEntry;
        MenuEntry optionsMenuEntry;
        MenuEntry creditsMenuEntry;
        MenuEntry purchaseMenuEntry;
        MenuEntry exitMenuEntry;

        #endregion

        #region Menu selection

        /// <summary>
        /// Event handler for when the Levels menu entry is selected.
        /// </summary>
        void levelsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new Fort.LevelSelectScreen(), evdaNor.MainData.controllingPlayer);
        }
        /// <summary>
        /// Event handler for when the survival menu entry is selected.
        /// </summary>
        void survivalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Survival mode opens only in the full game. In the trial, the entry stays in the list
            // and its text explains why nothing opened.
            if (!evdaNor.MainData.trialModeStatus)
            {
                ScreenManager.AddScreen(new Fort.SurvivalScreen(), evdaNor.MainData.controllingPlayer);
            }
            else
            {
                //In Trial mode, play an error and change the entry text
                evdaNor.MainData.soundBank.PlayCue("Error");
                survivalMenuEntry.Text = "Survival Mode - Full Game Only!";
            }
        }
        /// <summary>
        /// Event handler for when the stats menu entry is selected.
        /// </summary>
        void statsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Statistics follows the same full-game-only rule as Survival.
            if (!evdaNor.MainData.trialModeStatus)
            {
                ScreenManager.AddScreen(new Fort.StatisticsScreen(), evdaNor.MainData.controllingPlayer);
            }
            else 
            {
                //In Trial mode, play an error and change the entry text
                evdaNor.MainData.soundBank.PlayCue("Error");
                statsMenuEntry.Text = "Statistics - Full Game Only!";
                statsMenuEntry.Position = new Vector2(400, 300);
            }
        }

        void purchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            evdaNor.MainData.soundBank.PlayCue("Accept");
            //show the purchase store 
            try
            {
                // The inner catch handles only a missing privilege, falling back to a sign-in
                // prompt. The outer catch swallows any other failure from either Guide call, so
                // selecting this entry never throws.
                try
                {
                    Guide.ShowMarketplace(evdaNor.MainData.controllingPlayer);
                }
                catch (GamerPrivilegeException)
                {
                    // If the current profile doesn't have the proper privilege, prompt them to sign in!
                    Guide.ShowSignIn(1, true);
                }
            }
            catch
            {
                // The guide could not be shown, ignore it
            }
        }
        /// <summary>
        /// Event handler for when the awards menu entry is selected.
        /// </summary>
        void awardsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            //Add the levels screen in the background
            ScreenManager.AddScreen(new Fort.LevelSelectScreen(), evdaNor.MainData.controllingPlayer);

            //Load the GameCompletedScreen
            LoadingScreen.Load(ScreenManager, true, evdaNor.MainData.controllingPlayer, new evdaNor.Menu.Screens.GameCompletedScreen());

        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), evdaNor.MainData.controllingPlayer);
        }

        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new Fort.CreditsScreen(), evdaNor.MainData.controllingPlayer);
        }

        /// <summary>
        /// When the user cancels the main menu, verify this choice
        /// </summary>
        /// <param name="playerIndex"></param>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Only Accepted is handled, so declining just closes the box and leaves the main menu
            // open.
            const string message = "Are you sure you want to exit ?";

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            //If the system is still on the trial version, show the buy screen.
            if (evdaNor.MainData.trialModeStatus)
            { ScreenManager.AddScreen(new Fort.BuyScreen(true), evdaNor.MainData.controllingPlayer); }
            //otherwise just exit.
            else { ScreenManager.Game.Exit(); }
        }

        #endregion
    }

    #endregion
}
