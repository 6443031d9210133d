/*
 * Lists the libraries used, as fixed lines under a title, and removes itself when B is pressed.
 * Its own InputHelper is refreshed in Update only while the screen is active, and HandleInput
 * reads presses from that helper. The InputState argument is only checked for null. Content is
 * loaded through a private ContentManager, which UnloadContent releases.
 */
using System;
using GameStateManagement;
using evdaNor;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Fort
{
    /// <summary>
    /// The credits; B goes back.
    /// </summary>
    class CreditsScreen : GameScreen
    {
        ContentManager content;
        SpriteFont font;
        Texture2D background;
        Texture2D back;
        InputHelper inputHelper = new InputHelper();

        /// <summary>
        /// Drawn in this order, one row each. Every added entry pushes the list 55 pixels further
        /// down.
        /// </summary>
        static readonly string[] credits =
        {
            "Particle effects: EZFX 2D",
            "Screen management: GameStateManagement",
            "Save data: EasyStorage",
            "Made with XNA Game Studio 4.0",
        };

        public CreditsScreen()
        {
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // Made on the first load only, and reused if LoadContent runs again.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            background = content.Load<Texture2D>("Menu//background");
            back = content.Load<Texture2D>("Menu//Back");
            font = content.Load<SpriteFont>("Fonts//LargeFont");

            // Keeps the loading time from counting as elapsed game time.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Input is not refreshed while another screen has focus or this one is leaving.
            if (IsActive)
                inputHelper.Update();
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (inputHelper.IsNewPress(Buttons.B))
            {
                MainData.soundBank.PlayCue("Back");
                // No screen is added, so whatever lies below this one is left on top.
                ScreenManager.RemoveScreen(this);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(back, new Vector2(100, 600), Color.White);

            TextManager.drawTextBorder(font, spriteBatch, "Credits", Color.Black, Color.White, 1.0f, 0.0f, new Vector2(640, 120));

            for (int i = 0; i < credits.Length; i++)
            {
                // Rows start at y 220 and are 55 apart, so four entries sit at 220, 275, 330 and
                // 385. They use grey text at scale 0.7.
                TextManager.drawTextBorder(font, spriteBatch, credits[i], Color.Black, new Color(183, 183, 183), 0.7f, 0.0f, new Vector2(640, 220 + i * 55));
            }

            spriteBatch.End();

            // Fades only while TransitionPosition is above 0, that is, during a transition.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(TransitionPosition);
        }
    }
}
