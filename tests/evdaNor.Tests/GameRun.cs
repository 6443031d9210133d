using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using evdaNor;
using evdaNor.Engine;
using Fort;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace evdaNor.Tests
{
    /// <summary>
    /// Runs the real game from its start, as the controller stand-in's launcher does, with a script
    /// that takes one step per frame after the game's own update. The script presses buttons on the
    /// virtual controller that the stand-in attaches, and yields the number of frames to wait.
    /// </summary>
    class GameRun : GameComponent
    {
        public readonly Game1 Game1;
        public VirtualGamePad Pad;
        /// <summary>
        /// Skips drawing while set, for long stretches of play that need no loading screen.
        /// </summary>
        public bool Fast;

        IEnumerator<int> steps;
        int wait;

        GameRun(Game1 game) : base(game)
        {
            Game1 = game;
            UpdateOrder = 100;
        }

        /// <param name="keepSave">Plays on with the last run's save folder, as a next start of the game would.</param>
        public static void Play(Func<GameRun, IEnumerable<int>> script, bool trial = true, bool exits = false, bool keepSave = false)
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            // Each run saves into a folder of its own.
            if (!keepSave)
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("evdaNor").FullName);
            Guide.SimulateTrialMode = trial;
            MainData.newPlayer();
            MainData.trialModeStatus = false;
            MainData.gameInProgress = false;
            MainData.playerIndex = 0;
            MainData.controllingPlayer = PlayerIndex.One;

            // MonoGame shuts its sound system down with each game and expects no second one in
            // the process, so the sound system is started again for the next.
            typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController")
                .GetMethod("EnsureInitialized", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            try
            {
                using (Game1 game = new Game1())
                {
                    KeyboardGamePad keyboard = new KeyboardGamePad(game);
                    game.Components.Add(keyboard);
                    GameRun run = new GameRun(game) { Pad = keyboard.Pad };
                    run.steps = script(run).GetEnumerator();
                    game.Components.Add(run);
                    game.Exiting += (s, e) => run.Exited = run.steps != null;
                    game.IsFixedTimeStep = false;
                    game.Run();
                    // Either the script ran to its end, or the game exited while the script expected it to.
                    Assert.Equal(exits, run.Exited);
                }
            }
            finally
            {
                // The game's GL context waits to be deleted on the next game's loop, after SDL has
                // been shut down and started again, which crashes; it is dropped instead.
                ((List<IntPtr>)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>
        /// Set when the game itself exits before the script has finished.
        /// </summary>
        bool Exited;

        public override void Update(GameTime gameTime)
        {
            if (Fast)
                Game.SuppressDraw();

            if (wait > 0)
            {
                wait--;
                return;
            }

            if (steps.MoveNext())
            {
                wait = steps.Current;
            }
            else
            {
                steps = null;
                Game.Exit();
            }
        }

        /// <summary>
        /// Writes MainData's values as the player's save, where the save device keeps the game's container.
        /// </summary>
        public static void WriteSave()
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "evdaNor");
            Directory.CreateDirectory(folder);
            using (FileStream file = File.Create(Path.Combine(folder, "MainSave.xml")))
                new XmlSerializer(typeof(SaveData)).Serialize(file, new SaveData());
        }

        public ScreenManager Screens
        {
            get { return MainData.screenManager; }
        }

        public T Top<T>() where T : GameScreen
        {
            return Screens.GetScreens().OfType<T>().LastOrDefault();
        }

        public bool Has<T>() where T : GameScreen
        {
            return Top<T>() != null;
        }

        /// <summary>
        /// Waits until the condition holds, failing after limit frames.
        /// </summary>
        public IEnumerable<int> Until(Func<bool> condition, int limit = 600)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < limit, "condition not met in " + limit + " frames");
                yield return 0;
            }
        }

        /// <summary>
        /// Presses and releases a button, leaving the game a few frames to see each change.
        /// </summary>
        public IEnumerable<int> Press(Buttons button)
        {
            Pad.SetButton(button, true);
            yield return 3;
            Pad.SetButton(button, false);
            yield return 3;
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(byte[] ev);

        public const int Enter = 13, Escape = 27, Down = 0x40000051;

        /// <summary>
        /// Presses and releases a key (an SDL key code) through SDL's event queue, as the keyboard
        /// would.
        /// </summary>
        public IEnumerable<int> Key(int key)
        {
            // SDL_KEYDOWN, then SDL_KEYUP; the key code sits at byte 20 of the event.
            foreach (int type in new[] { 0x300, 0x301 })
            {
                byte[] ev = new byte[56];
                BitConverter.GetBytes(type).CopyTo(ev, 0);
                BitConverter.GetBytes(key).CopyTo(ev, 20);
                SDL_PushEvent(ev);
                yield return 3;
            }
        }

        /// <summary>
        /// From the start screen to the main menu, past the screen manager's start-up input lock.
        /// </summary>
        public IEnumerable<int> ToMainMenu()
        {
            foreach (int f in Until(() => Has<Menu.Screens.StartScreen>() && GamePad.GetState(PlayerIndex.One).IsConnected)) yield return f;
            foreach (int f in Press(Buttons.A)) yield return f;
            foreach (int f in Until(() => Has<MainMenuScreen>())) yield return f;
            yield return 110;
        }

        /// <summary>
        /// Chooses the main menu entry at this index, counted from the top.
        /// </summary>
        public IEnumerable<int> Choose(int entry)
        {
            for (int i = 0; i < entry; i++)
                foreach (int f in Press(Buttons.DPadDown)) yield return f;
            foreach (int f in Press(Buttons.A)) yield return f;
        }

        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return field.GetValue(owner);
            }
        }

        public Director Director
        {
            get { return (Director)Field(Top<GameplayScreen>(), "director"); }
        }

        public static string[] Entries(MenuScreen menu)
        {
            return ((List<MenuEntry>)Field(menu, "menuEntries")).Select(e => e.Text).ToArray();
        }

        /// <summary>
        /// Does what play would: opens every asteroid and kills every enemy.
        /// </summary>
        public void ClearField()
        {
            foreach (Tile t in Director.tiles)
                t.breakRock();
            foreach (Enemy e in Director.getEnemys())
                e.damageEnemy(1000);
        }

        /// <summary>
        /// Puts one turret on a clear tile, as the player's A does.
        /// </summary>
        public void Place(Turret turret, int x, int y)
        {
            Director.getPlayer().getTurrets().Insert(0, turret);
            Director.placeTower(x, y);
            Director.getPlayer().getTurrets().Remove(turret);
        }
    }
}
