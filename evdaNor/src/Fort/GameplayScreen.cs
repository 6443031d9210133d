using System;
using GameStateManagement;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Fort
{
    /// <summary>
    /// Plays one level, or the survival run when the level number is 0. The Director does the
    /// work; this screen loads it, updates it while the screen is active and draws it.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        ContentManager content;
        Director director;
        int levelNumber;

        public GameplayScreen(int level)
        {
            levelNumber = level;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // The Director is built here rather than in the constructor, because it marks a game as
            // in progress as soon as it exists.
            director = new Director(levelNumber);
            director.load(content);

            // Stops the game from trying to catch up on the time spent loading.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The level stands still while the pause menu or another screen has focus.
            if (IsActive)
            {
                director.update(gameTime);
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (input.IsPauseGame(ControllingPlayer))
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The Director and the sprites end and restart this batch when they change blending,
            // so it is begun once here and ended once after them.
            spriteBatch.Begin();
            director.draw(spriteBatch);
            spriteBatch.End();

            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(TransitionPosition);
        }
    }
}
