/*
 * Shows the saved survival records from MainData, the three best scores and the number of runs,
 * and lets the player start a run or go back. On A, it plays the accept cue and hands
 * LoadingScreen a new GameplayScreen for level 0 with the MainData controlling player. B removes
 * this screen. Presses come from the screen's own InputHelper, which Update refreshes only while
 * the screen is active. The statistics are read anew on every Draw.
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
    /// Shows the three best survival scores and the number of runs; A starts a survival run and B
    /// goes back.
    /// </summary>
    class SurvivalScreen : GameScreen
    {
        ContentManager content;
        SpriteFont font;
        Texture2D background;
        Texture2D back;
        Texture2D playGame;
        InputHelper inputHelper = new InputHelper();

        public SurvivalScreen()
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
            playGame = content.Load<Texture2D>("Menu//PlayGame");
            font = content.Load<SpriteFont>("Fonts//LargeFont");

            // Reads the pad once now, so the press that opened this screen does not count as a new
            // press and start a run at once.
            inputHelper.Update();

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

            // Presses made while another screen has focus, or while this one is leaving, are never
            // read.
            if (IsActive)
                inputHelper.Update();
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // A is checked first, so a frame with both new presses starts a run and ignores B.
            if (inputHelper.IsNewPress(Buttons.A))
            {
                MainData.soundBank.PlayCue("Accept");
                // Level 0 is the survival run.
                LoadingScreen.Load(ScreenManager, true, MainData.controllingPlayer, new GameplayScreen(0));
            }
            else if (inputHelper.IsNewPress(Buttons.B))
            {
                MainData.soundBank.PlayCue("Back");
                // Only this screen is removed, so the screen that opened it is left on top.
                ScreenManager.RemoveScreen(this);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(back, new Vector2(100, 600), Color.White);
            // The play prompt sits at lower right, across from the back prompt at (100, 600).
            spriteBatch.Draw(playGame, new Vector2(860, 550), Color.White);

            TextManager.drawTextBorder(font, spriteBatch, "Survival Mode", Color.Black, Color.White, 1.0f, 0.0f, new Vector2(640, 120));

            // Rebuilt on every frame, so a score saved elsewhere shows on the next Draw.
            string[] lines =
            {
                "1st: " + MainData.formatNumber(MainData.STATS_endless1),
                "2nd: " + MainData.formatNumber(MainData.STATS_endless2),
                "3rd: " + MainData.formatNumber(MainData.STATS_endless3),
                "Plays: " + MainData.formatNumber(MainData.STATS_endlessAttempts),
            };

            for (int i = 0; i < lines.Length; i++)
            {
                // Rows start at y 240 and are 70 apart, giving 240, 310, 380 and 450, in grey at
                // scale 0.8.
                TextManager.drawTextBorder(font, spriteBatch, lines[i], Color.Black, new Color(183, 183, 183), 0.8f, 0.0f, new Vector2(640, 240 + i * 70));
            }

            spriteBatch.End();

            // Fades only during a transition, since TransitionPosition is 0 once the screen is
            // fully on.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(TransitionPosition);
        }
    }
}
