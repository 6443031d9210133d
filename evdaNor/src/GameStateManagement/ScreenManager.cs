using evdaNor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace GameStateManagement
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains the stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {

        #region Fields

        /// <summary>
        /// Input is not read until iCounter passes iLimit. With iLimit at 100, the first 101
        /// updates skip input.Update, which is about 1.7 seconds at 60 updates a second.
        /// </summary>
        int iCounter = 0;//counter for lock out of input

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        int iLimit = 100;


        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont menuFont;
        Texture2D blankTexture;

        bool isInitialized;
        bool traceEnabled;

        #endregion

        #region Properties


        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }


        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        public SpriteFont MenuFont
        {
            get { return menuFont; }
        }


        /// <summary>
        /// If true, the manager collects a list of all the screens
        /// each time it is updated.
        /// </summary>
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
            // Registers this manager for global access. Constructing another manager replaces it.
            MainData.screenManager = this;

        }


        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // From here on, AddScreen and RemoveScreen load and unload screen content directly.
            isInitialized = true;
        }


        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("Fonts//LargeFont");
            menuFont = content.Load<SpriteFont>("Menu//menufont");

            blankTexture = content.Load<Texture2D>("Menu//blank");


            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {

            // Until the count passes the limit, screens still receive input, but it is never
            // updated.
            if (iCounter > iLimit)
            {
                input.Update();
            }
            else
            {
                iCounter++;
            }


            MainData.audioEngine.Update();

            MainData.soundBank.PlayCue("Music");


            // The flag is only re-read while it is true. Once the game leaves trial mode this
            // block never runs again.
            if (MainData.trialModeStatus)
            {
                bool trialModeStatusOld = MainData.trialModeStatus;

                MainData.trialModeStatus = Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode;

                // On the change from trial to full, the whole stack is replaced by a fresh
                // background and main menu. The copy below then picks up only the new screens.
                if (trialModeStatusOld != MainData.trialModeStatus)
                {
                    // The list is cleared directly, not through RemoveScreen.
                    screens.Clear();
                    this.AddScreen(new BackgroundScreen(), MainData.controllingPlayer);
                    this.AddScreen(new MainMenuScreen(), MainData.controllingPlayer);
                }

            }

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // If the game window is not active, no screen receives input this frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                // Screens are taken from the end of the list, so the most recently added, topmost
                // screen is updated first.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens that are transitioning on or active can take input or cover the
                // screens below them.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        // Only the first such screen from the top receives input each frame.
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Trace screens?
            if (traceEnabled)
                TraceScreens();
        }


        /// <summary>
        /// Collects a list of all the screen names, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

        }


        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Screens are drawn in list order, so later-added screens paint over earlier ones.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = MainData.controllingPlayer;
            screen.ScreenManager = this;
            // This is reset so a screen that exited earlier can be added again.
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // This covers screens removed while the update loop is running, so they are not
            // updated later in the same frame.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            // Because this is a copy, callers may loop over it while ExitScreen or RemoveScreen
            // changes the real list.
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {

            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            // An alpha of 0 leaves the frame unchanged and 1 paints it fully black.
            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             Color.Black * alpha);

            spriteBatch.End();
        }


        #endregion
    }
}
