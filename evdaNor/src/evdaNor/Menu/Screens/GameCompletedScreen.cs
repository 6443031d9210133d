/*
 * Shows the end-of-game screen with an animated tally of the player's total score and stars from
 * MainData. Each active update counts the displayed score up toward the total, playing a tick
 * sound for each step. Only once the score matches does the star count start rising one at a time,
 * at a pace chosen in LoadContent from the number of stars. Draw shows the score throughout, and
 * shows the star count with a grid of star icons once the score has finished. An A press is
 * accepted only after the displayed stars equal the total; it then exits this screen and opens the
 * main menu over a background screen.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using EasyStorage;

using evdaNor.Engine;

namespace evdaNor.Menu.Screens
{
    class GameCompletedScreen : GameScreen
    {
        ContentManager content;
        SpriteFont font;
        Texture2D background;
        Texture2D continueTexture;
        InputHelper inputHelper = new InputHelper();

        /// <summary>
        /// The values currently on screen. They start at 0 and climb toward the MainData totals.
        /// </summary>
        int scoreDisplay;
        int starDisplay;
        int starTimer;
        Texture2D star;
        /// <summary>
        /// Updates to wait between stars: fewer stars get a slower pace, more stars a faster one.
        /// </summary>
        int starLimit = 30;

        public GameCompletedScreen()
        {
           
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            background = content.Load<Texture2D>("Menu//background");
            star = content.Load<Texture2D>("Menu//LevelSelect//Star");
            continueTexture = content.Load<Texture2D>("Sprites//Interface//Continue");
            font = content.Load<SpriteFont>("Fonts//LargeFont");

            // More than 30 stars uses 20 and fewer than 10 uses 60; anything from 10 to 30 keeps
            // the default of 30.
            if (MainData.getTotalStars() > 30)
            {
                starLimit = 20;
            }
            if (MainData.getTotalStars() < 10)
            {
                starLimit = 60;
            }

            // Restarts the game loop's timing, so the load time is not counted as one long frame.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                inputHelper.Update();

                updateScore();
            }
        }

        private void updateScore()
        {
            // Each step adds one hundredth of the remaining gap plus one, so the count moves fast
            // at first and slows near the end without overshooting. Counting to 10000 from 0, the
            // steps add 101, then 99 to reach 200, and the last steps add 1.
            if (scoreDisplay < MainData.getTotalScore())
            {
                MainData.soundBank.PlayCue("MenuMove");
                scoreDisplay += (MainData.getTotalScore() - scoreDisplay) / 100 + 1;
            }
            else
            {
                // Once the score is reached, it is pinned to the total and the star tally takes
                // over on every later update.
                scoreDisplay = MainData.getTotalScore();
                updateStars();
                
            }
        }

        private void updateStars()
        {
            // starTimer climbs to starLimit + 1, and the next update adds a star and resets it.
            // With a limit of 30, a star appears every 32 updates. After all stars are shown, the
            // timer keeps cycling without adding more.
            if (starTimer > starLimit)
            {
                if (starDisplay < MainData.getTotalStars())
                {
                    MainData.soundBank.PlayCue("MenuMove");
                    starDisplay++;

                }
                starTimer = 0;
            }
            else
            {
                starTimer++;
            }


        }

        /// <summary>
        /// Lets the user respond to user input, in this case
        /// pressing A returns to the main menu once the count-up is done.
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



            // inputHelper is refreshed only in Update while the screen is active, and IsNewPress
            // fires only on the frame A goes down.
            if (inputHelper.IsNewPress(Buttons.A))
            {
                closeScreen();
            }
            
        }

        private void closeScreen()
        {
            // A press is ignored until every star has been counted. With zero total stars this
            // holds at once, so A works even while the score is still counting.
            if (starDisplay == MainData.getTotalStars())
            {
                MainData.soundBank.PlayCue("Accept");
                // ExitScreen lets this screen transition off over TransitionOffTime. The
                // background is added before the main menu, so the menu sits above it.
                ExitScreen();
                ScreenManager.AddScreen(new BackgroundScreen(), MainData.controllingPlayer);
                ScreenManager.AddScreen(new MainMenuScreen(), MainData.controllingPlayer);

            }

        }

        /// <summary>
        /// Draws the game completed screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(background, new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            spriteBatch.Draw(continueTexture, new Vector2(1000, 600), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            string text = "Game Completed";
            Vector2 position = new Vector2(640, 120);

            Vector2 origin = font.MeasureString(text) / 2;
            evdaNor.Engine.TextManager.drawTextBorder(font, spriteBatch,
                text, Color.Black, Color.White, 1.0f, 0.0f, position, origin);
            
            drawScore(spriteBatch);
            // The star count and grid appear only after the score count has finished.
            if (scoreDisplay == MainData.getTotalScore())
            {
                drawStars(spriteBatch);
            }
            spriteBatch.End();


            // If the game is transitioning between screens, it will draw the
            // transition effect on top of the animating screen.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        private void drawScore(SpriteBatch sb)
        {
            string text = "Score: " + MainData.formatNumber(scoreDisplay);
            Vector2 position = new Vector2(640, 230);

            Vector2 origin = font.MeasureString(text) / 2;
            evdaNor.Engine.TextManager.drawTextBorder(font, sb, text,
            Color.Black, Color.White, 1.0f, 0.0f, position, origin);

            
        }

        private void drawStars(SpriteBatch sb)
        {
            string text = "Stars: " + starDisplay;
            Vector2 position = new Vector2(640, 300);

            Vector2 origin = font.MeasureString(text) / 2;
            evdaNor.Engine.TextManager.drawTextBorder(font, sb, text,
            Color.Black, Color.White, 1.0f, 0.0f, position, origin);

            // Stars are laid out ten per row, 40 pixels apart at 0.4 scale, starting at (430,
            // 340). Star 23 lands in column 3, row 2, at (550, 420).
            for (int i = 0; i < starDisplay; i++)
            {
                sb.Draw(star, new Vector2(430 + 40 * getX(i), 340 + (getY(i) * 40)), null, Color.White, 0,
                    new Vector2(0, 0), 0.4f, SpriteEffects.None, 1);

            }
        }

        /// <summary>
        /// Column of the star within its row of ten: the count modulo 10 for any non-negative
        /// count.
        /// </summary>
        private int getX(int count)
        {
            while (count >= 10)
            {

                count -= 10;

            }

            return count;
        }

        /// <summary>
        /// Row of ten that the star falls in. From star 60 onward, every star goes to row 6.
        /// </summary>
        private int getY(int count)
        {
            if (count < 10)
            {
                return 0;
            }
            else
            if (count < 20)
            {
                return 1;
            }
            else
            if (count < 30)
            {
                return 2;
            }
            else
            if (count < 40)
            {
                return 3;
            }
            else
            if (count < 50)
            {
                return 4;
            }
            else
            if (count < 60)
            {
                return 5;
            }
            else
                return 6;
        }
    }
}
