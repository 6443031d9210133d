using System;
using System.Collections.Generic;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Xunit;

namespace evdaNor.Tests
{
    /// <summary>
    /// The turrets, enemies and shots, on the empty top row of a running level one.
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
    }
}
