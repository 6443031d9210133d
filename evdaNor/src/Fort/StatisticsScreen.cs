/*
 * Shows a menu screen listing the player's lifetime totals, which it reads from MainData.
 * LoadContent loads the textures and fonts and builds the list of stat lines once, so the figures
 * are a snapshot taken when the screen opens. Update refreshes the input helper while the screen
 * is active, and HandleInput watches that helper for a B press, which plays a sound and removes
 * the screen. Draw renders the background, the back prompt, a centred title and the stat lines in
 * two columns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

using GameStateManagement;

using evdaNor;
using evdaNor.Engine;
using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;
using System;
using EasyStorage;

namespace Fort
{
    /// <summary>
    /// Shows the player's accumulated game statistics.
    /// </summary>
    class StatisticsScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        SpriteFont gameFont;
        SpriteFont font;
        Texture2D background;
        Texture2D back;
        /// <summary>
        /// Polled in Update only while the screen is active; HandleInput reads it for new button
        /// presses.
        /// </summary>
        InputHelper inputHelper = new InputHelper();
        InputHelper input = new InputHelper();

        /// <summary>
        /// Filled once by setUpStats, and the order of its entries decides where each line is
        /// placed on screen.
        /// </summary>
        List<Stat> stats = new List<Stat>();

        /// <summary>
        /// One line of text with its precomputed top-left draw position; id is its index in the
        /// list.
        /// </summary>
        public struct Stat
        {
            public Vector2 position;
            public int id;
            public string text;

        }

      
        #endregion

        #region Initialization

        public StatisticsScreen()
        {
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created only on the first load and belongs to this screen, so
            // UnloadContent can release everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // load needed graphics
            background = content.Load<Texture2D>("Menu//background");
            back = content.Load<Texture2D>("Menu//Back");

            gameFont = content.Load<SpriteFont>("Menu//menufont");
            font = content.Load<SpriteFont>("Fonts//LargeFont");
            // The lines are built only here, so values that change while the screen is open are
            // not shown until it is opened again.
            setUpStats();

            // Restarts the game loop's timing, so the time spent loading is not treated as one
            // long frame that the loop tries to catch up on.
            ScreenManager.Game.ResetElapsedTime();
        }

        private void setUpStats()
        {
            newStat("Total Score: " + MainData.formatNumber(MainData.getTotalScore()));
            newStat("Stars: " + MainData.getTotalStars());
            newStat("Time Played: " + MainData.getTimePlayed(MainData.STATS_timeSpent));
            // Games played is derived as wins plus losses: 12 won and 3 lost shows 15. Unlike the
            // other lines, this sum is not passed through formatNumber.
            newStat("Games Played: " + (MainData.STATS_LevelsWon + MainData.STATS_LevelsLost));
            newStat("Games Won: " + MainData.formatNumber(MainData.STATS_LevelsWon));
            newStat("Games Lost: " + MainData.formatNumber(MainData.STATS_LevelsLost));
            newStat("Turrets Placed: " + MainData.formatNumber(MainData.STATS_turretsPlaced));
            newStat("Turrets Lost: " + MainData.formatNumber(MainData.STATS_turretsLost));
            newStat("Survival Mode score: " + MainData.formatNumber(MainData.STATS_endless1));
            newStat("Survival Mode Plays: " + MainData.formatNumber(MainData.STATS_endlessAttempts));
            newStat("Enemies Killed: " + MainData.formatNumber(MainData.STATS_kills));
            newStat("Asteroids Opened: " + MainData.formatNumber(MainData.STATS_rocksBroke));
        }

        /// <summary>
        /// Appends a line and lays it out in a two-column grid. Ids 0 to 7 go in the left column at
        /// x 220, and later ids go in the right column at x 720. Each row sits 50 pixels below the
        /// last, starting at y 170. With the twelve lines from setUpStats, id 7 lands at (220, 520)
        /// and id 11 at (720, 320).
        /// </summary>
        private void newStat(string text)
        {
            Stat s = new Stat();
            // The id is taken from the count before Add, so ids run 0, 1, 2 in call order.
            s.id = stats.Count;
            s.text = text;
            
            if (s.id < 8)
            {
                s.position = new Vector2(220, 170 + (s.id * 50));
            }
            else
            {
                s.position = new Vector2(720, 170 + ((s.id-8) * 50));
            }
            

            stats.Add(s);
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset that was loaded through this screen's own content manager.
            content.Unload();
        }



        #endregion


        #region Update and Draw


        /// <summary>
        /// Updates the statistics screen and its input while it is active.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base update runs first, so the transition state and IsActive are current before
            // input is polled.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                inputHelper.Update();

            }
        }

        

        /// <summary>
        /// Lets the user respond to user input, in this case
        /// pressing B returns to the previous screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = MainData.playerIndex;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // IsNewPress fires only on the frame the button goes down, so holding B removes the
            // screen once.
            if (inputHelper.IsNewPress(Buttons.B))
            {
                goBack();
            }




        }

        

        /// <summary>
        /// Plays the back cue, then takes this screen off the manager with RemoveScreen directly
        /// rather than with ExitScreen.
        /// </summary>
        private void goBack()
        {
            MainData.soundBank.PlayCue("Back");

            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Draws the statistics screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Begin with no arguments uses deferred sorting, so the layer depth of 1 on each draw
            // is ignored. Items stack in call order: background, back prompt, title, then stats.
            spriteBatch.Begin();
            spriteBatch.Draw(background, new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            spriteBatch.Draw(back, new Vector2(100, 600), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            string text = "Statistics";
            Vector2 position = new Vector2(640, 120);
            
            // Half the measured size is used as the origin, which centres the title on (640, 120)
            // whatever its length.
            Vector2 origin = font.MeasureString(text)/2;
            evdaNor.Engine.TextManager.drawTextBorder(font, spriteBatch,
                text, Color.Black, Color.White, 1.0f, 0.0f, position, origin);


           

            //Call the drawFunctions
            drawStats(spriteBatch);


            spriteBatch.End();


            // If the game is transitioning between screens, it will draw the
            // transition effect on top of the animating screen.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Draws each stat line at 0.7 scale with a black border and grey fill. A zero origin
        /// anchors each line's top-left at its stored position, which keeps both columns
        /// left-aligned.
        /// </summary>
        private void drawStats(SpriteBatch sb)
        {
            foreach (Stat s in stats)
            {
                TextManager.drawTextBorder(font, sb,
                s.text, Color.Black, new Color(183, 183, 183), 0.7f, 0.0f, s.position, Vector2.Zero);
            }
        }

        #endregion
    }
}
