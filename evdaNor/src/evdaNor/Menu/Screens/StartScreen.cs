/*
 * Title screen that shows particle effects with a pulsing play prompt and waits for a player to
 * start. When the A button is pressed on any gamepad, or Enter on the keyboard, it records which
 * player is in control. It then creates a shared save device, prompts for storage, and loads
 * player data once a device is chosen. Finally it opens the main menu. The selected flag makes
 * this start sequence run only once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using evdaNor.Engine;
using EZFX_40.EZFX2D;

namespace evdaNor.Menu.Screens
{
    class StartScreen : GameStateManagement.GameScreen
    {
        ContentManager content;
               
        InputHelper inputHelper = new InputHelper();

        /// <summary>
        /// Holds the save device created in startGame.
        /// </summary>
        IAsyncSaveDevice saveDevice;
        /// <summary>
        /// Set by startGame; once true, input is no longer polled.
        /// </summary>
        bool selected = false;

        Texture2D title;
        Texture2D playGame;
        ParticleEmitter2D sun;
        ParticleEmitter2D glow;

        //Pulsing effect
        int counter;
        /// <summary>
        /// One pulse cycle lasts about 200 updates: the scale grows for the first half and shrinks
        /// for the second.
        /// </summary>
        int limit = 200;
        float scale = 1f;

       
        public StartScreen()
        {
        }

        #region Load and Unload

        public override void LoadContent()
        {
            // The content manager is created once and reused if LoadContent runs again;
            // UnloadContent releases everything it loaded.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            sun = new ParticleEmitter2D(@"ParticleSettings\sun", 20, content);
            glow = new ParticleEmitter2D(@"ParticleSettings\blueGlow", 2, content);
            title = content.Load<Texture2D>(@"Sprites\Title");
            playGame = content.Load<Texture2D>(@"Sprites\PlayGame");

            // Resets elapsed time after loading, so the time spent loading is not passed to the
            // next update.
            ScreenManager.Game.ResetElapsedTime();

        }

        public override void UnloadContent()
        {
            content.Unload();

        }
        #endregion

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Particles and the pulse advance only while this screen is active.
            if (IsActive)
            {
                inputHelper.Update();
                sun.Update(gameTime);
                sun.AddParticles(new Vector2(640, 350));
                glow.Update(gameTime);
                glow.AddParticles(new Vector2(640, 350));
                // Counter 0 to 100 adds 0.0008 per update, reaching about 1.081. Counter 101 to
                // 200 subtracts it again, and at 201 the counter and scale reset to 0 and exactly
                // 1.
                if (counter <= limit / 2)
                {
                    counter++;
                    scale += .0008f;
                }
                else if (counter <= limit)
                {
                    counter++;
                    scale -= .0008f;
                }
                else
                {
                    counter = 0;
                    scale = 1f;

                }
            }
           
            
        }

        public override void HandleInput(GameStateManagement.InputState input)
        {
            // Rejects a null input state.
            if (input == null)
                throw new ArgumentNullException("input");
            int playerIndex = MainData.playerIndex;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];
            // Input is polled only until a start is triggered.
            if (!selected)
                getPlayer();
           
        }

        private void getPlayer()
        {    
            // Defaults to player one on each poll, so starting with Enter keeps player one in
            // control.
            MainData.controllingPlayer = PlayerIndex.One;
            int playerIndexAdd = -1;
            // Gamepads are polled directly in order One to Four, and the first one with A held
            // wins. playerIndexAdd tracks the 0-based number, so pad Three gives 2.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                playerIndexAdd++;
                if (GamePad.GetState(i).Buttons.A == ButtonState.Pressed)
                {
                    MainData.controllingPlayer = i;
                    MainData.playerIndex = playerIndexAdd;
                    startGame();
                    break;
                }
            }
            // Enter is checked only if no gamepad has started the game during this poll.
            if (!selected && Keyboard.GetState().IsKeyDown(Keys.Enter))
            {

                startGame();
            }
        }

        private void startGame()
        {
            selected = true;
            MainData.soundBank.PlayCue("Accept");
             //used for trial versions
            MainData.trialModeStatus = Guide.IsTrialMode;
            #region Create Context
            SharedSaveDevice localDevice = new SharedSaveDevice();

            ScreenManager.Game.Components.Add(localDevice);
            saveDevice = localDevice;
            // Canceling the device selector or disconnecting the device answers with Prompt, so
            // the player is asked to choose storage again.
            localDevice.DeviceSelectorCanceled += (s, e) =>
            {
                e.Response = SaveDeviceEventResponse.Prompt;
            };
            localDevice.DeviceDisconnected += (s, e) =>
            {
                e.Response = SaveDeviceEventResponse.Prompt;
            };
            localDevice.PromptForDevice();
            // When a device is chosen it is stored globally and player data is loaded from it.
            localDevice.DeviceSelected += (s, e) =>
            {
                MainData.saveDevice = (SaveDevice)s;
                MainData.loadPlayerData();
            };
            #endregion
            // The main menu opens right away for the controlling player, without waiting for the
            // device to be chosen.
            ScreenManager.AddScreen(new GameStateManagement.MainMenuScreen(), MainData.controllingPlayer);
            MainData.trialModeStatus = Guide.IsTrialMode;

        }

#region Draw
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.End();
            // Particles are drawn in an additive batch first, then the title and the scaled play
            // prompt are drawn in a default batch on top.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
            sun.Draw(ref spriteBatch);
            glow.Draw(ref spriteBatch);
            spriteBatch.End();
            spriteBatch.Begin();
            spriteBatch.Draw(title, new Vector2(360, 50), null, Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            spriteBatch.Draw(playGame, new Vector2(500, 500), null, Color.White, 0f, new Vector2(0, 0), scale, SpriteEffects.None, 1f);
            spriteBatch.End();
            // During transitions the frame is darkened toward black by the inverse of
            // TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
#endregion
    }
}
