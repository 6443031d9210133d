/*
 * Tests the 2D particle emitter's pool, spawning, updating and drawing. Most tests build an
 * emitter straight from settings through Emitter and inspect its pool through Particles,
 * ParticleCount and FreeParticleCount. Tests that need content or a GraphicsDevice run inside
 * TestGame.Play and read pixels from its 64 by 64 render target. The tests take the newest
 * particle to sit at the slot whose index is the live count before the spawn.
 */
using System;
using EZFX_40.EZFX2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace EZFX40.Tests
{
	public class ParticleEmitter2DTests
	{
		/// <summary>
		/// Only the elapsed part carries the given seconds; total time stays zero.
		/// </summary>
		static GameTime Step(double seconds)
		{
			return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
		}

		/// <summary>
		/// An emitter built from settings and Initialize, with one-second particles, one per spawn.
		/// </summary>
		static ParticleEmitter2D Emitter(int instances, Action<ParticleSettings> change = null)
		{
			// Equal minimum and maximum lifetime and speed make every particle last exactly one
			// second at one speed, so ages and positions below can be predicted.
			ParticleSettings settings = new ParticleSettings { m_minLifetime = 1, m_maxLifetime = 1, m_minSpeed = 10, m_maxSpeed = 10 };
			// The change runs before the constructor and Initialize see the settings, so altered
			// particle counts size the pool.
			change?.Invoke(settings);
			ParticleEmitter2D emitter = new ParticleEmitter2D(settings, instances);
			emitter.Initialize();
			return emitter;
		}

		static int Live(ParticleEmitter2D emitter)
		{
			// ParticleCount is the pool's size and FreeParticleCount its unused slots, so their
			// difference is the number of live particles.
			return emitter.ParticleCount - emitter.FreeParticleCount;
		}

		[Fact]
		public void ContentConstructorLoadsSettingsThenTextureAndBuildsThePool()
		{
			ParticleEmitter2D emitter = null, dotted = null;
			// Loading content needs a GraphicsDevice, so both emitters are built inside the shared
			// test game.
			TestGame.Play(game =>
			{
				emitter = new ParticleEmitter2D("Sparks", 3, game.Content);
				// A texture named with a leading .\ is found in the content folder too.
				dotted = new ParticleEmitter2D(new ParticleSettings { m_TextureFilename = @".\particle" }, 1);
				dotted.InitializeAndLoadContent(game.Content);
			});

			Assert.True(emitter.Initalized);
			Assert.Equal("particle", emitter.Settings.m_TextureFilename);
			// The pool holds maxNumParticles slots for each of the 3 instances.
			Assert.Equal(3 * emitter.Settings.m_maxNumParticles, emitter.ParticleCount);
			// A freshly built pool is entirely free.
			Assert.Equal(emitter.ParticleCount, emitter.FreeParticleCount);
			// A zero origin is taken from the 16 by 16 texture.
			Assert.Equal(new Vector2(8, 8), emitter.Settings.m_origin);
			Assert.Equal("particle", dotted.Settings.m_TextureFilename);
			Assert.True(dotted.Initalized);
		}

		[Fact]
		public void EmitsAtAPointAndInEveryShape()
		{
			// The fourteen spawns below each add one particle, so the pool must hold at least
			// fourteen slots.
			ParticleEmitter2D e = Emitter(20);
			// Runs one spawn call, checks that it added exactly one live particle, and returns the
			// position stored in the slot at the old live count.
			Func<Action, Vector2> spawned = spawn =>
			{
				int before = Live(e);
				spawn();
				Assert.Equal(before + 1, Live(e));
				return e.Particles[before].m_position;
			};
			Vector2 o = new Vector2(100, 100), p;
			Rectangle r = new Rectangle(10, 20, 30, 40);
			Vector2 t1 = new Vector2(0, 0), t2 = new Vector2(60, 0), t3 = new Vector2(0, 60);
			// Accepts a point on any edge of the right triangle (0,0), (60,0), (0,60): y = 0, x =
			// 0, or x + y = 60, each within 0.01.
			Func<Vector2, bool> onTriangle = q => Math.Abs(q.Y) < 0.01f || Math.Abs(q.X) < 0.01f || Math.Abs(q.X + q.Y - 60) < 0.01f;

			Assert.Equal(o, spawned(() => e.AddParticles(o)));
			// A precision of 2 compares the distance with the radius 50 to two decimal places.
			Assert.Equal(50, Vector2.Distance(o, spawned(() => e.AddParticlesAboutCircle(50, o))), 2);
			// The lower bound of 0.1 expects the filled point to lie off the exact centre but
			// within the radius.
			Assert.InRange(Vector2.Distance(o, spawned(() => e.AddParticlesFillCircle(50, o))), 0.1f, 50);
			p = spawned(() => e.AddParticlesInHalfCircle(50, o));
			Assert.Equal(50, Vector2.Distance(o, p), 2);
			// The half circle lies on the side at or to the right of the centre.
			Assert.True(p.X >= o.X - 0.01f);
			p = spawned(() => e.AddParticlesAboutRectangle(r));
			Assert.True(r.Left <= p.X && p.X <= r.Right && r.Top <= p.Y && p.Y <= r.Bottom);
			// A point about the rectangle lies on its border, so at least one coordinate equals an
			// edge.
			Assert.True(p.X == r.Left || p.X == r.Right || p.Y == r.Top || p.Y == r.Bottom);
			Assert.True(r.Contains(spawned(() => e.AddParticlesFillRectangle(r))));
			p = spawned(() => e.AddParticlesInLine(new Vector2(0, 0), new Vector2(100, 0)));
			// The point lies strictly between the line's two ends.
			Assert.True(p.Y == 0 && p.X > 0 && p.X < 100);
			// Turned 90 degrees about its start, the line runs down the y axis.
			p = spawned(() => e.AddParticlesInLine(new Vector2(0, 0), new Vector2(100, 0), 90, 1));
			Assert.True(Math.Abs(p.X) < 0.01f && p.Y > 0 && p.Y < 100);
			Assert.True(onTriangle(spawned(() => e.AddParticlesAboutTriangle(t1, t2, t3))));
			p = spawned(() => e.AddParticlesFillTriangle(t1, t2, t3, 0));
			// A filled point stays inside the triangle: x >= 0, y >= 0 and x + y <= 60.
			Assert.True(p.X >= 0 && p.Y >= 0 && p.X + p.Y <= 60.01f);

			// The rotating shapes share one sweep that advances by the given degrees on every call.
			Assert.Equal(new Vector2(100, 150), spawned(() => e.AddParticlesAboutRotatingCircle(o, 90, 0, 50)), new VectorComparer());
			Assert.Equal(new Vector2(50, 100), spawned(() => e.AddParticlesAboutRotatingCircle(o, 90, 0, 50)), new VectorComparer());
			// At 270 degrees the offset is (0, -50) from the rectangle's corner (10,20), giving
			// (10, -30).
			Assert.Equal(new Vector2(10, -30), spawned(() => e.AddParticlesAboutRotatingRectangle(new Rectangle(10, 20, 1, 1), 90, 50)), new VectorComparer());
			// At 360 degrees the offset is (50, 0), so the point lies on the triangle shifted 50
			// along x.
			Assert.True(onTriangle(spawned(() => e.AddParticlesAboutRotatingTriangle(t1, t2, t3, 0, 90, 50)) - new Vector2(50, 0)));
		}

		[Fact]
		public void UpdateInItsThreeFormsMovesAndAgesLiveParticlesAndFreesDeadOnes()
		{
			// The x velocity key (0,1) gives an x velocity of 1 from time 0.
			ParticleEmitter2D e = Emitter(1, s => s.m_VelocityX = new[] { new Vector2(0, 1) });
			e.AddParticles(Vector2.Zero);

			// The velocity key at time 0 applies once the particle has aged, from the second update.
			e.Update(Step(0.1));
			Assert.Equal(Vector2.Zero, e.Particles[0].m_position);
			e.Update(Step(0.1));
			// Each aged update then moves the particle 1 along x, from (0,0) to (1,0).
			Assert.Equal(new Vector2(1, 0), e.Particles[0].m_position, new VectorComparer());
			e.Update(Step(0.1), new Vector2(5, 0));
			// The one-vector form adds its vector too: 1 + 1 + 5 = 7.
			Assert.Equal(new Vector2(7, 0), e.Particles[0].m_position, new VectorComparer());
			e.Update(Step(0.1), new Vector2(10, 3), new Vector2(10, 0));
			// The two-vector form adds the step of 1 and the first vector less the second, (0,3),
			// giving (8, 3).
			Assert.Equal(new Vector2(8, 3), e.Particles[0].m_position, new VectorComparer());
			// Four updates of 0.1 seconds give an age of 0.4.
			Assert.Equal(0.4f, e.Particles[0].m_timeSinceStart, 3);
			Assert.Equal(0, e.FreeParticleCount);

			// Another 0.7 seconds take the age to 1.1, past the one-second lifetime, so the
			// particle dies and its slot is freed.
			e.Update(Step(0.7));
			Assert.False(e.Particles[0].m_active);
			Assert.Equal(1, e.FreeParticleCount);
		}

		[Fact]
		public void DrawDrawsTheLiveParticlesOnly()
		{
			Color[] live = null, dead = null;
			TestGame.Play(game =>
			{
				SpriteBatch batch = new SpriteBatch(game.GraphicsDevice);
				ParticleEmitter2D e = new ParticleEmitter2D("Sparks", 1, game.Content);
				Action draw = () =>
				{
					batch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
					e.Draw(ref batch);
					batch.End();
				};
				e.AddParticles(new Vector2(32, 32));
				e.Update(Step(0.01));
				// The short update ages the particle once so that it is drawn; after the
				// one-second update it has died, so the second render must be entirely black.
				live = game.Render(draw);
				e.Update(Step(1));
				dead = game.Render(draw);
			});

			// Pixel (32,32) is at index 32 * 64 + 32 in the row-major array; strong red there
			// shows the particle, while the corner pixel stays black.
			Assert.True(live[32 * 64 + 32].R > 100);
			Assert.Equal(0, live[0].R + live[0].G + live[0].B);
			Assert.All(dead, c => Assert.Equal(0, c.R + c.G + c.B));
		}

		[Fact]
		public void ResetParticlesFreesAllAndResetEffectCountResizesThePool()
		{
			// Three particles per spawn across two instances give a pool of 6.
			ParticleEmitter2D e = Emitter(2, s => { s.m_minNumParticles = 3; s.m_maxNumParticles = 3; });
			e.AddParticles(Vector2.Zero);
			Assert.Equal(3, Live(e));

			e.ResetParticles();
			Assert.Equal(6, e.FreeParticleCount);
			Assert.All(e.Particles, p => Assert.False(p.m_active));

			// Five instances of three slots each make 15 slots, all free.
			e.ResetEffectCount(5);
			Assert.Equal(15, e.ParticleCount);
			Assert.Equal(15, e.FreeParticleCount);
		}

		[Fact]
		public void SpawningBeforeThePoolExistsThrowsWhileUpdateAndDrawDoNothing()
		{
			// Without Initialize, no pool exists yet.
			ParticleEmitter2D e = new ParticleEmitter2D(new ParticleSettings(), 1);
			SpriteBatch batch = null;

			// Assert.Throws matches the exact type, so the spawn must throw a plain Exception.
			Assert.Throws<Exception>(() => e.AddParticles(Vector2.Zero));
			e.Update(Step(0.1));
			e.Draw(ref batch);
			Assert.Equal(0, e.ParticleCount);
		}

		[Fact]
		public void SpawnCountFollowsMinAndExclusiveMaxAndStopsWhenThePoolIsFull()
		{
			// Counts are drawn from 2 up to, but not including, 5, so each call adds 2 to 4; the
			// 500 slots easily hold 40 spawns of at most 4.
			ParticleEmitter2D e = Emitter(100, s => { s.m_minNumParticles = 2; s.m_maxNumParticles = 5; });
			for (int i = 0; i < 40; i++)
			{
				int before = Live(e);
				e.AddParticles(Vector2.Zero);
				Assert.InRange(Live(e) - before, 2, 4);
			}

			ParticleEmitter2D small = Emitter(1, s => { s.m_minNumParticles = 2; s.m_maxNumParticles = 5; });
			// The one-instance pool has 5 slots, and this call leaves none free without throwing.
			small.AddParticles(Vector2.Zero, 10);
			Assert.Equal(0, small.FreeParticleCount);
		}

		[Fact]
		public void KeysApplyOnlyAfterTheirTimeAndDeviationKeepsTheSpeed()
		{
			ParticleEmitter2D e = Emitter(1, s =>
			{
				s.m_VelocityX = new[] { new Vector2(0, 3) };
				s.m_VelocityY = new[] { new Vector2(0, 4) };
				s.m_VelocityDeviation = new[] { new Vector2(0, 90) };
				s.m_Red = new[] { new Vector2(0, 10), new Vector2(0.5f, 200) };
			});
			e.AddParticles(Vector2.Zero);

			// After the first update no velocity key has applied yet, and red comes from the first
			// red key, 10.
			e.Update(Step(0.2));
			Assert.Equal(Vector2.Zero, e.Particles[0].m_velocity);
			Assert.Equal(10, e.Particles[0].m_color.R);

			e.Update(Step(0.2));
			Vector2 v = e.Particles[0].m_velocity;
			// The velocity (3,4) has length 5, and deviation turns it without changing that
			// length.
			Assert.Equal(5, v.Length(), 3);
			// 90 degrees of deviation turn the heading of (3,4) by at most 45 degrees either way.
			Assert.InRange(Math.Atan2(v.Y, v.X), Math.Atan2(4, 3) - Math.PI / 4 - 0.02, Math.Atan2(4, 3) + Math.PI / 4 + 0.02);
			Assert.Equal(10, e.Particles[0].m_color.R);

			e.Update(Step(0.2));
			// By the third update the age of 0.6 has passed the 0.5 key, so red becomes 200.
			Assert.Equal(200, e.Particles[0].m_color.R);
			Assert.InRange(e.Particles[0].m_color.A, 100, 103);
		}

		[Fact]
		public void ComponentLoadsThroughTheGameAndUpdatesAndDrawsItselfWithItsBlendState()
		{
			ParticleEmitter2DComponent component = null;
			Color pixel = default;
			int frames = 0;
			TestGame.Play(
				game => component = new ParticleEmitter2DComponent(new SpriteBatch(game.GraphicsDevice), game, "Sparks", 4, BlendState.Additive),
				t =>
				{
					// Spawned before the components update, so each particle is aged and coloured once before it is drawn.
					component.AddParticles(new Vector2(32, 32));
					return ++frames == 3;
				},
				(game, t) =>
				{
					// The component is expected to have added itself to the game's components.
					Assert.Contains(component, game.Components);
					// Paint runs on every frame, so pixel holds the third frame's render: the
					// game's components drawn into a target cleared to blue (0,0,128).
					pixel = game.Render(() => game.DrawComponents(t), new Color(0, 0, 128))[32 * 64 + 32];
				});

			Assert.True(pixel.R > 100);
			// Additive blending keeps the blue background under the particles.
			Assert.True(pixel.B >= 128);
		}
	}

	/// <summary>
	/// Treats vectors within 0.01 of each other as equal for Assert.Equal; every hash is 0, so
	/// near-equal vectors are never separated by their hashes.
	/// </summary>
	sealed class VectorComparer : System.Collections.Generic.IEqualityComparer<Vector2>
	{
		public bool Equals(Vector2 a, Vector2 b)
		{
			return Vector2.Distance(a, b) < 0.01f;
		}

		public int GetHashCode(Vector2 v)
		{
			return 0;
		}
	}
}
