/*
 * Lets the player change the sound effect level, the music level and auto save, and delete saved
 * data, all of which are held in evdaNor.MainData. The constructor copies the stored values into
 * local fields, builds the entries and wires each entry's Selected event to a handler. Each
 * handler changes its local value, writes it back to MainData and then rewrites the entry texts
 * through SetMenuEntryText. Deleting goes through a confirmation message box, whose Accepted event
 * does the actual work and closes this screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    class OptionsMenuScreen : MenuScreen
    {
        private MenuEntry effectsEntry;
        
        private MenuEntry musicEntry;

        private MenuEntry autoEntry;

        private MenuEntry deleteEntry;

        /// <summary>
        /// Local copy of MainData.effectsLevel; the select handler keeps it in the range 0 to 10,
        /// where 0 is shown as Muted.
        /// </summary>
        int effectsLevel;

        int musicLevel;

        /// <summary>
        /// The constructor replaces this true initializer with the MainData value.
        /// </summary>
        bool autoSave = true;

        public OptionsMenuScreen()
            : base("Options")
        {
            autoSave = evdaNor.MainData.autoSaveEnabled;

            effectsLevel = evdaNor.MainData.effectsLevel;

            musicLevel = evdaNor.MainData.musicLevel;

            effectsEntry = new MenuEntry("Sound Effect Level :" + effectsLevel);
            
            musicEntry = new MenuEntry("Music Level : " + musicLevel);

            autoEntry = new MenuEntry("Auto Save Enabled : " + getAutoAnswer());

            deleteEntry = new MenuEntry("Delete Game Data");
    
            // Needs all three entries to exist already, since it writes the text of each one.
            SetMenuEntryText();

            MenuEntry back = new MenuEntry("Back");

            effectsEntry.Selected += effectsEntrySelected;

            musicEntry.Selected += musicEntrySelected;

            autoEntry.Selected += autoEntrySelected;

            deleteEntry.Selected += deleteEntrySelected;

            back.Selected += OnCancel;

            MenuEntries.Add(effectsEntry);

            MenuEntries.Add(musicEntry);

            // Deleting game data is offered only while no game is in progress.
            if (!evdaNor.MainData.gameInProgress)
            {
                MenuEntries.Add(deleteEntry);
            }

            MenuEntries.Add(back);
        }

        /// <summary>
        /// Writes every entry's text from the current values, so a level of 0 shows as Muted from
        /// the start too.
        /// </summary>
        void SetMenuEntryText()
        {
            effectsEntry.Text = "Sound Effect Level : " + (effectsLevel != 0 ? effectsLevel.ToString() : "Muted");
            musicEntry.Text = "Music Level : " + (musicLevel != 0 ? musicLevel.ToString() : "Muted");
            autoEntry.Text = "Auto Save Enabled : " + getAutoAnswer();
        }

        void effectsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Cycles through 1 to 10 and then wraps: a level of 10 becomes 11, fails the range
            // check and is set to 0, which displays as Muted.
            effectsLevel++;

            if (effectsLevel > 10)
            {
                effectsLevel = 0;
            }

            if (effectsLevel != 0)
            {
                effectsEntry.Text = "Sound Effect Level : " + effectsLevel;
            }
            else
            {
                effectsEntry.Text = "Sound Effect Level : Muted";
            }

            // The level goes into MainData before setEffectsLevel is called, so the shared value
            // is already updated when that call runs.
            evdaNor.MainData.effectsLevel = effectsLevel;

            evdaNor.MainData.setEffectsLevel();

            // Rewrites every entry's text, so the form built by SetMenuEntryText replaces the text
            // set just above.
            SetMenuEntryText();
        }

        void musicEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            musicLevel++;

            if (musicLevel > 10)
            {
                musicLevel = 0;
            }

            if (musicLevel != 0)
            {
                musicEntry.Text = "Music Level: " + musicLevel;
            }
            else
            {
                musicEntry.Text = "Music Level: Muted";
            }

            evdaNor.MainData.musicLevel = musicLevel;

            evdaNor.MainData.setMusicLevel();

            SetMenuEntryText();
        }

        void deleteEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen msg = new MessageBoxScreen("Are you sure you want to delete all game data?");

            // Nothing is deleted here; the data is removed only if the player accepts the message
            // box.
            msg.Accepted += ConfirmDeleteMessageBoxAccepted;
            this.ScreenManager.AddScreen(msg, ControllingPlayer);
        }

        void ConfirmDeleteMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Deletes the save, starts fresh player data through newPlayer, then removes this
            // options screen.
            evdaNor.MainData.deleteSave();
            evdaNor.MainData.newPlayer();
            this.ScreenManager.RemoveScreen(this);
        }

        void autoEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!autoSave)
            {
                autoSave = true;
            }
            else if (autoSave)
            {
                autoSave = false;
            }

            // Only the MainData flag changes here; unlike the sound levels, no setter is called.
            evdaNor.MainData.autoSaveEnabled = autoSave;

            autoEntry.Text = "Auto Save Enabled : " + getAutoAnswer();

            SetMenuEntryText();
        }

        string getAutoAnswer()
        {
            if (autoSave)
            {
                return "Yes";
            }

            return "No";
        }
    }
}
