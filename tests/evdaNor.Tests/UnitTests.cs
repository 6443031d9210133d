using System;
using System.Collections.Generic;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace evdaNor.Tests
{
    /// <summary>
    /// The turrets, enemies and shots, on a running level one, most on its empty top row.
    /// </summary>
    public class UnitTests
    {
        static int Health(Enemy e)
        {
            return (int)GameRun.Field(e, "health");
        }

        /// <summary>
        /// Starts level one without its tutorial, puts the turret at the left end of the top row,
        /// releases the enemy at column 6 and checks its speed, then runs the rest fast.
        /// </summary>
        static IEnumerable<int> Duel(GameRun run, Func<Director, Turret> turret, Func<Director, Enemy> enemy, float speed, Func<Director, Enemy, IEnumerable<int>> rest)
        {
            foreach (int f in LevelTests.ToLevelOne(run)) yield return f;
            Director director = run.Director;
            director.endTutorial();

            run.Place(turret(director), 0, 0);
            Enemy e = enemy(director);
            director.spawnEnemey(e, 6, 0);
            yield return 0;

            // Sixty updates, before any shot has come near.
            Vector2 start = e.getPosition();
            yield return 59;
            Assert.Equal(speed * 60, Math.Abs(e.getPosition().X - start.X), 0.01f);

            run.Fast = true;
            foreach (int f in rest(director, e)) yield return f;
        }

        [Fact]
        public void ScannerShootsDownItsRowAtAFastMob()
        {
            GameRun.Play(run => Duel(run, d => new Scanner(d), d => new FastMob(d), 0.2f, Kill), trial: false);
        }

        static IEnumerable<int> Kill(Director d, Enemy e)
        {
            yield return 1000;
            Assert.True(e.getIsDead());
        }

        [Fact]
        public void SlowTurretSlowsAHeavyMob()
        {
            GameRun.Play(run => Duel(run, d => new SlowTurret(d), d => new HeavyMob(d), 0.05f, Slow), trial: false);
        }

        static IEnumerable<int> Slow(Director d, Enemy e)
        {
            yield return 200;
            Assert.Equal(10, Health(e));
            Assert.True((int)GameRun.Field(e, "slowCounter") < 200);
        }

        [Fact]
        public void MissileSteersItsRocketOntoAHeavyMob()
        {
            GameRun.Play(run => Duel(run, d => new RocketTurret(d), d => new HeavyMob(d), 0.05f, Rocket), trial: false);
        }

        static IEnumerable<int> Rocket(Director d, Enemy e)
        {
            yield return 300;
            Assert.Equal(5, Health(e));
        }

        [Fact]
        public void SpinGunFiresSpinBallsThatHitAPulsor()
        {
            GameRun.Play(run => Duel(run, d => new SpinGun(d), d => new Pulsor(d), 0.1f, Spin), trial: false);
        }

        static IEnumerable<int> Spin(Director d, Enemy e)
        {
            List<Projectile> shots = (List<Projectile>)GameRun.Field(d, "projectiles");
            Assert.Contains(shots, p => p is SpinBall);

            // A ball sent along the angle to the pulsor's middle hits it.
            int health = Health(e);
            Vector2 from = d.tiles[0, 0].getPosition() + new Vector2(35, 35);
            Vector2 to = e.getPosition() + new Vector2(35, 35);
            SpinBall ball = new SpinBall(d, from, (float)Math.Atan2(to.Y - from.Y, to.X - from.X));
            ball.load(d.getContent());
            d.addProjectile(ball);
            yield return 200;
            Assert.True(ball.isProjectileDead());
            Assert.True(Health(e) < health);
        }

        [Fact]
        public void BackLaserHurtsOnlyWhatIsInItsBeamAndLightsAMirrorThatTurnsItsOwn()
        {
            GameRun.Play(Beams, trial: false);
        }

        static IEnumerable<int> Beams(GameRun run)
        {
            foreach (int f in LevelTests.ToLevelOne(run)) yield return f;
            Director director = run.Director;
            director.endTutorial();
            Mirror mirror = new Mirror(director);
            run.Place(mirror, 0, 0);
            run.Place(new BackLaser(director), 9, 0);
            Changer changer = new Changer(director);
            director.spawnEnemey(changer, 6, 0);
            run.Fast = true;

            // The beam stops at the changer and hurts it; hit, the changer jumps to the next row,
            // out of the beam, which goes on to the mirror and hurts it no more.
            foreach (int f in run.Until(() => changer.getRow() == 1)) yield return f;
            int health = Health(changer);
            yield return 1000;
            Assert.Equal(health, Health(changer));

            // The lit mirror sends its own beam down; turned once that beam has run its full
            // length, the beam follows the new angle.
            Laser beam = (Laser)GameRun.Field(mirror, "laser");
            Func<Vector2> from = () => (Vector2)GameRun.Field(beam, "position");
            foreach (int f in run.Until(() => Vector2.Distance(((Laser.Finder)GameRun.Field(beam, "finder")).finderPosition, from()) > 1300, 100)) yield return f;
            for (int i = 0; i < 5; i++)
            {
                mirror.moveAngleLeft();
                yield return 0;
            }
            float angle = (float)GameRun.Field(mirror, "angle");
            for (int i = 0; i < 10; i++)
            {
                yield return 0;
                Vector2 to = (Vector2)GameRun.Field(beam, "targetPosition") - from();
                if ((bool)GameRun.Field(beam, "isOn"))
                    Assert.Equal(MathHelper.PiOver2 + angle, (float)Math.Atan2(to.Y, to.X), 0.005f);
            }
        }

        [Fact]
        public void BattleShipCarrierAndItsPodsDrawTheirJetFlames()
        {
            GameRun.Play(Flames, trial: false);
        }

        static IEnumerable<int> Flames(GameRun run)
        {
            foreach (int f in LevelTests.ToLevelOne(run)) yield return f;
            Director director = run.Director;
            director.endTutorial();
            director.spawnEnemey(new BattleShip(director), 2, 0);
            director.spawnEnemey(new Carrier(director), 4, 3);
            yield return 10;
            Assert.Equal(4, director.getEnemys().Count);

            // Each ship drawn alone shows its flame at the jet, 32 px into the hull, and the plain
            // hull further in.
            GraphicsDevice device = run.Game1.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, 1280, 720))
            using (SpriteBatch batch = new SpriteBatch(device))
            {
                Color[] pixels = new Color[1280 * 720];
                foreach (Enemy e in director.getEnemys())
                {
                    device.SetRenderTarget(target);
                    device.Clear(Color.Transparent);
                    batch.Begin();
                    e.draw(batch);
                    batch.End();
                    device.SetRenderTarget(null);
                    target.GetData(pixels);
                    int x = (int)e.getPosition().X, y = (int)e.getPosition().Y;
                    Assert.NotEqual(pixels[(y + 65) * 1280 + x + 65], pixels[(y + 32) * 1280 + x + 32]);
                }
            }
        }
    }
}
