using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself. Normally one screen will transition off at the same time as
    /// the next screen is transitioning on, but for larger transitions that can
    /// take longer to load their data, we want the menu system to be entirely
    /// gone before we start loading the game. This is done as follows:
    ///
    /// - Tell all the existing screens to transition off.
    /// - Activate a loading screen, which will transition on at the same time.
    /// - The loading screen watches the state of the previous screens.
    /// - When it sees they have finished transitioning off, it activates the real
    ///   next screen, which may take a long time to load its data. The loading
    ///   screen will be the only thing displayed while this load is taking place.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// When false, nothing is drawn at all, so short loads back to the menus do not flash the
        /// loading message.
        /// </summary>
        bool loadingIsSlow;
        /// <summary>
        /// Set in Draw and read in Update, so the load starts on the Update after a frame has been
        /// drawn with only this screen present.
        /// </summary>
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;

        Texture2D portal;

        /// <summary>
        /// Icon rotation in radians. It grows by 0.01 per drawn frame, so a full turn takes about
        /// 628 frames, roughly 10.5 seconds at 60 frames a second.
        /// </summary>
        float rot = 0;
        #endregion

        #region Initialization


        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                            loadingIsSlow,
                                                            screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the loading screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                // This screen removes itself before adding the new ones. RemoveScreen also drops
                // it from the manager's pending update list, so it is not updated again this
                // frame.
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    // Null entries in screensToLoad are skipped, so callers may pass null in the
                    // list.
                    if (screen != null)
                    {
                        // AddScreen calls LoadContent once the manager is initialized, so the slow
                        // load actually runs here, inside this Update.
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }


                // Once the load has finished, we use ResetElapsedTime to tell
                // the  game timing mechanism that we have just finished a very
                // long frame, and that it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        /// <summary>
        /// Draws the loading screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                // Once set, this stays true, and the next Update removes this screen.
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font;

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

                
                Vector2 textSize = font.MeasureString("Loading");
                // Centres the text, then pushes it 200 px below centre. Example: a 1280x720
                // viewport with text measuring 200x50 gives (540, 535).
                Vector2 textPosition = (viewportSize - textSize) / 2;
                textPosition.Y += 200.0f;

                // The text fades in with the transition.
                Color color = Color.White * TransitionAlpha;

                spriteBatch.Begin();
                spriteBatch.DrawString(font, "Loading", textPosition, color);

                // The frame that loads the icon does not draw it; the icon appears from the next
                // drawn frame on.
                if (portal == null)
                {
                    ContentManager content = ScreenManager.Game.Content;
                    portal = content.Load<Texture2D>("Menu\\LoadingIcon");
                }
                else
                {
                    rot += 0.01f;
                    // The position is fixed and not derived from the viewport. The origin (137,
                    // 133) is the pivot the icon spins around.
                    spriteBatch.Draw(portal,
                     new Vector2(650, 350),
                     null,
                     Color.White,
                     rot,
                     new Vector2(137.0f, 133.0f),
                     1.0f,
                     SpriteEffects.None, 1);
                }

                spriteBatch.End();
            }
        }


        #endregion
    }
}
