using EZFX_40.EZFX2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EZFXExample
{
	/// <summary>
	/// A ParticleEmitter2DComponent that emits in a few of its shapes every frame. Esc quits.
	/// </summary>
	public class ExampleGame : Game
	{
		private ParticleEmitter2DComponent m_sparks;

		public ExampleGame()
		{
			new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 800, PreferredBackBufferHeight = 600 };
			Content.RootDirectory = "Content";
		}

		protected override void LoadContent()
		{
			// The component adds itself to Components and loads Sparks and its texture through Content;
			// 150 instances keep the pool large enough for five shapes every frame.
			m_sparks = new ParticleEmitter2DComponent(new SpriteBatch(GraphicsDevice), this, "Sparks", 150, BlendState.Additive);
		}

		protected override void Update(GameTime gameTime)
		{
			if (Keyboard.GetState().IsKeyDown(Keys.Escape))
				Exit();

			m_sparks.AddParticlesAboutCircle(100, new Vector2(180, 170));
			m_sparks.AddParticlesFillRectangle(new Rectangle(320, 80, 160, 180));
			m_sparks.AddParticlesAboutTriangle(new Vector2(640, 70), new Vector2(740, 260), new Vector2(540, 260));
			m_sparks.AddParticlesInLine(new Vector2(80, 450), new Vector2(330, 450));
			m_sparks.AddParticlesAboutRotatingCircle(new Vector2(580, 440), 4, 10, 100);

			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			base.Draw(gameTime);
		}

		public static void Main()
		{
			using (ExampleGame game = new ExampleGame())
				game.Run();
		}
	}
}
