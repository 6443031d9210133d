/*
 * Sets up the window, the audio engine and the screen manager, then starts the game with a
 * background screen and the start screen. The audio objects are stored in static MainData fields
 * for other classes to use, such as the sound bank whose cues are played elsewhere.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

using GameStateManagement;

using evdaNor.Menu.Screens;

namespace evdaNor
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;

        ScreenManager screenManager;

        static readonly string[] preloadAssets =
        {
            "Menu//gradient",
        };

        public Game1()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);

            // Asks for a 1280 by 720 back buffer in a window.
            graphics.PreferredBackBufferWidth = 1280;

            graphics.PreferredBackBufferHeight = 720;

            graphics.IsFullScreen = false;

            graphics.ApplyChanges();

            Window.Title = "Nova Remnant";

            Components.Add(new GamerServicesComponent(this));

            // The XACT engine, wave bank and sound bank load from files under Content\Audio; both
            // banks take the engine, so it is created first.
            MainData.audioEngine = new AudioEngine("Content\\Audio\\evdaNor.xgs");

            MainData.waveBank = new WaveBank(MainData.audioEngine, "Content\\Audio\\waveBank.xwb");

            MainData.soundBank = new SoundBank(MainData.audioEngine, "Content\\Audio\\soundBank.xsb");

            MainData.music = MainData.audioEngine.GetCategory("Music");

            MainData.soundEffects = MainData.audioEngine.GetCategory("Default");

            // Create the screen manager component.
            screenManager = new ScreenManager(this);

            // Activate the first screens.
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen(), null);

            // Added after BackgroundScreen, and neither screen has a controlling player.
            screenManager.AddScreen(new StartScreen(), null);
        }

        /// <summary>
        /// Override load content of game to preload all assets
        /// </summary>
        protected override void LoadContent()
        {
            // Loads each listed asset once, so the content manager has it cached before screens
            // need it.
            foreach (string asset in preloadAssets)
            {
                Content.Load<object>(asset);
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // Clears to black; base.Draw then draws the components, including the screen manager.
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
