using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EZFX40.Tests
{
	/// <summary>
	/// One window for every test that needs a GraphicsDevice. MonoGame's DesktopGL crashes when a Game
	/// is created after another was disposed, so this one runs on its own thread for the whole test
	/// run and plays the tests' scenarios one at a time.
	/// </summary>
	sealed class TestGame : Game
	{
		sealed class Scenario
		{
			public Action<TestGame> Load;
			public Func<GameTime, bool> Frame;
			public Action<TestGame, GameTime> Paint;
			public bool Finished;
			public Exception Error;
			public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
		}

		static readonly BlockingCollection<Scenario> s_queue = new BlockingCollection<Scenario>();
		static readonly Lazy<Thread> s_thread = new Lazy<Thread>(() =>
		{
			Thread thread = new Thread(() => new TestGame().Run()) { IsBackground = true };
			thread.Start();
			return thread;
		});
		private Scenario m_current;

		private TestGame()
		{
			new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";
		}

		/// <summary>
		/// Runs load once, then frame before the components update on each frame until it returns
		/// true (no frame: one frame), and paint in place of the plain Draw.
		/// </summary>
		public static void Play(Action<TestGame> load, Func<GameTime, bool> frame = null, Action<TestGame, GameTime> paint = null)
		{
			Scenario scenario = new Scenario { Load = load, Frame = frame, Paint = paint };
			_ = s_thread.Value;
			s_queue.Add(scenario);
			Assert.True(scenario.Done.Wait(TimeSpan.FromSeconds(60)), "The scenario did not finish.");
			if (scenario.Error != null)
				ExceptionDispatchInfo.Capture(scenario.Error).Throw();
		}

		protected override void Update(GameTime gameTime)
		{
			try
			{
				if (m_current == null)
				{
					if (!s_queue.TryTake(out m_current))
						return;
					m_current.Load(this);
				}
				m_current.Finished = m_current.Frame == null || m_current.Frame(gameTime);
				base.Update(gameTime);
			}
			catch (Exception ex)
			{
				End(ex);
			}
		}

		protected override void Draw(GameTime gameTime)
		{
			if (m_current == null)
				return;
			try
			{
				if (m_current.Paint != null)
					m_current.Paint(this, gameTime);
				else
					base.Draw(gameTime);
				if (m_current.Finished)
					End(null);
			}
			catch (Exception ex)
			{
				End(ex);
			}
		}

		private void End(Exception error)
		{
			Components.Clear();
			Content.Unload();
			m_current.Error = error;
			m_current.Done.Set();
			m_current = null;
		}

		public void DrawComponents(GameTime gameTime)
		{
			base.Draw(gameTime);
		}

		/// <summary>
		/// Draws into a 64 by 64 target cleared to background (black by default) and returns its pixels.
		/// </summary>
		public Color[] Render(Action draw, Color background = default)
		{
			using (RenderTarget2D target = new RenderTarget2D(GraphicsDevice, 64, 64))
			{
				GraphicsDevice.SetRenderTarget(target);
				GraphicsDevice.Clear(background);
				draw();
				GraphicsDevice.SetRenderTarget(null);
				Color[] pixels = new Color[64 * 64];
				target.GetData(pixels);
				return pixels;
			}
		}
	}
}
