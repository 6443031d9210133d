/*
 * Offers a trial player the full game and acts on new presses from its own InputHelper, not from
 * the InputState argument. That helper is refreshed in Update only while the screen is active, and
 * HandleInput checks A before B, so a frame with both new presses takes only A. LoadContent must
 * run before Draw, because Draw uses the textures and font it loads. UnloadContent releases them
 * through the screen's own ContentManager.
 */
using System;
using GameStateManagement;
using evdaNor;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Fort
{
    /// <summary>
    /// Offers the full game to a trial player. A opens the marketplace; B leaves, exiting the game
    /// when the screen came from Exit and going back to the main menu otherwise.
    /// </summary>
    class BuyScreen : GameScreen
    {
        ContentManager content;
        SpriteFont font;
        Texture2D background;
        Texture2D back;
        InputHelper inputHelper = new InputHelper();

        /// <summary>
        /// Set by the caller. When true, B exits the whole game. When false, B removes this screen
        /// and adds a new main menu.
        /// </summary>
        bool exitOnLeave;

        public BuyScreen(bool exitOnLeave)
        {
            this.exitOnLeave = exitOnLeave;

            // The base Update uses this when another screen covers this one. The on-time stays
            // zero, so the screen comes fully on in a single frame.
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The manager is made on the first load only, and a later LoadContent reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            background = content.Load<Texture2D>("Menu//background");
            back = content.Load<Texture2D>("Menu//Back");
            font = content.Load<SpriteFont>("Fonts//LargeFont");

            // Reads the pad once now, so the press that opened this screen does not open the
            // marketplace as well.
            inputHelper.Update();

            // Tells the game loop not to count the loading time as elapsed, so it does not run
            // catch-up updates afterwards.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // IsActive is false while another screen has focus or while this one is transitioning
            // off or hidden, so presses made then are never read.
            if (IsActive)
                inputHelper.Update();
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // After the marketplace is shown, this screen stays open.
            if (inputHelper.IsNewPress(Buttons.A))
            {
                MainData.soundBank.PlayCue("Accept");
                Guide.ShowMarketplace(MainData.controllingPlayer);
            }
            else if (inputHelper.IsNewPress(Buttons.B))
            {
                MainData.soundBank.PlayCue("Back");

                if (exitOnLeave)
                {
                    ScreenManager.Game.Exit();
                }
                else
                {
                    ScreenManager.RemoveScreen(this);
                    // The new menu takes the controlling player from MainData, not this screen's
                    // ControllingPlayer.
                    ScreenManager.AddScreen(new MainMenuScreen(), MainData.controllingPlayer);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(back, new Vector2(100, 600), Color.White);

            TextManager.drawTextBorder(font, spriteBatch, "Unlock Full Game", Color.Black, Color.White, 1.0f, 0.0f, new Vector2(640, 120));
            TextManager.drawTextBorder(font, spriteBatch, "The full game opens all 20 levels,", Color.Black, Color.Gold, 0.7f, 0.0f, new Vector2(640, 260));
            TextManager.drawTextBorder(font, spriteBatch, "Survival Mode and Statistics.", Color.Black, Color.Gold, 0.7f, 0.0f, new Vector2(640, 320));
            TextManager.drawTextBorder(font, spriteBatch, "A: Buy now", Color.Black, Color.White, 0.7f, 0.0f, new Vector2(640, 440));

            spriteBatch.End();

            // TransitionPosition is 0 once the screen is fully on, so the fade runs only during a
            // transition. Halfway through one, 0.5 is passed as the fade amount.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(TransitionPosition);
        }
    }
}
