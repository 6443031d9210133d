/*
 * Shows a full-screen picture of the controls with a back prompt, and the B button leaves it. Its
 * own content manager loads three textures, and unloading that manager frees them together. Update
 * polls the gamepad helper only while the screen is active, and HandleInput reads that helper, so
 * B takes effect only on frames where an active Update has refreshed it. Going back plays the
 * "Back" cue and removes the screen from the screen manager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using evdaNor;

using evdaNor.Engine;

using GameStateManagement;


namespace NovaRemnant.Menu.Screens
{
    class ControlScreen : GameScreen
    {
        private ContentManager content;

        Texture2D background;

        Texture2D control;

        Texture2D back;

        /// <summary>
        /// Refreshed in Update and read in HandleInput for the B button.
        /// </summary>
        InputHelper inputHelper = new InputHelper();

        InputHelper input = new InputHelper();

        public ControlScreen()
        {
            // Gives the screen a half-second transition-off time.
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // Created once, on the first load, from the game's services with "Content" as its
            // root.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            background = content.Load<Texture2D>("Menu//background");

            control = content.Load<Texture2D>("Sprites//Controlls");

            back = content.Load<Texture2D>("Menu//Back");
            
            // Tells the game that a long load has just happened, so it does not try to catch up on
            // elapsed frames afterwards.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
                inputHelper.Update();
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Conv playerIndex to int so input engine doesn't freak out and idle.
            int playerIndex = MainData.playerIndex;

            // MainData.playerIndex is used as the index into the per-player keyboard and gamepad
            // state arrays of the InputState passed in.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected =
                !gamePadState.IsConnected &&
                input.GamePadWasConnected[playerIndex];

            // The B press comes from inputHelper, which polls MainData.controllingPlayer, and not
            // from the InputState passed in.
            if (inputHelper.IsNewPress(Buttons.B))
            {
                goBack();
            }
        }

        void goBack()
        {
            MainData.soundBank.PlayCue("Back");

            ScreenManager.RemoveScreen(this);
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // The background and the control picture are drawn at the origin with no rotation or
            // offset; the back prompt follows at (100, 600).
            spriteBatch.Draw(background, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.None, 1f);

            spriteBatch.Draw(control, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.None, 1f);

            spriteBatch.Draw(back, new Vector2(100, 600), null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.None, 1f);

            spriteBatch.End();

            // If the screen manager is fading to black we need to call
            // this, otherwise we don't need to calculate it.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
