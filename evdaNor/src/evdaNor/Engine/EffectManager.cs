/*
 * Holds one particle emitter per visual effect (impacts, deaths, trails, firing), each reached
 * through an add method that shifts the given position before emitting. load creates every emitter
 * and must precede update or draw. update advances all eight with the frame's GameTime. draw
 * expects a SpriteBatch already begun: it ends that batch, draws every emitter in an immediate
 * additive batch, then begins a default batch so the caller can keep drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using EZFX_40.EZFX2D;

namespace evdaNor.Engine
{
    class EffectManager
    {
        Director director;
        ParticleEmitter2D explosionAsteroid;
        ParticleEmitter2D laserHit;
        ParticleEmitter2D death;
        ParticleEmitter2D ballHit;
        ParticleEmitter2D ball;
        ParticleEmitter2D laserFire;
        ParticleEmitter2D rocketTrail;
        ParticleEmitter2D exploderBang;

        public void addLaserFire(Vector2 position) {
            // Vector2 is a struct passed by value, so these shifts never alter the caller's
            // vector. Laser fire moves up-left: (100,100) becomes (65,65).
            position.X = position.X - 35;
            position.Y = position.Y - 35;
            laserFire.AddParticles(position);
        }
        public void addballTrail(Vector2 position) {
            // Most effects shift down-right by 35 on both axes, e.g. (100,200) becomes (135,235).
            position.X = position.X + 35;
            position.Y = position.Y + 35;
            ball.AddParticles(position);
        }
        public void addballHit(Vector2 position) {
            position.X = position.X + 35;
            position.Y = position.Y + 35;
            ballHit.AddParticles(position);
        }

        public void addAsteroidBreak(Vector2 position) {
            position.X = position.X + 35;
            position.Y = position.Y + 35;
            explosionAsteroid.AddParticles(position);
        }

        public void addDead(Vector2 position)
        {
            position.X = position.X + 35;
            position.Y = position.Y + 35;
            death.AddParticles(position);
        }

        public void addLaserHit(Vector2 position) {
            position.X = position.X + 35;
            position.Y = position.Y + 35;
            laserHit.AddParticles(position);
        }

        public void addRocketTrail(Vector2 position) {
            // The rocket trail only rises 10 pixels, with no horizontal shift.
            position.Y = position.Y - 10;
            rocketTrail.AddParticles(position);
        }

        public void addExploderBang(Vector2 position) {
            position.X = position.X + 35;
            position.Y = position.Y + 35;
            exploderBang.AddParticles(position);
        }
        
        public EffectManager(Director d)
        {
            director = d;
        }

        public void load(ContentManager content)
        {
            explosionAsteroid = new ParticleEmitter2D(@"ParticleSettings//Blast", 3, content);
            laserHit = new ParticleEmitter2D(@"ParticleSettings\LaserHit", 5, content);
            death = new ParticleEmitter2D(@"ParticleSettings\Death", 4, content);
            ballHit = new ParticleEmitter2D(@"ParticleSettings\BallHit", 3, content);
            ball = new ParticleEmitter2D(@"ParticleSettings\Ball", 4, content);
            laserFire = new ParticleEmitter2D(@"ParticleSettings\LaserFire", 4, content);
            rocketTrail = new ParticleEmitter2D(@"ParticleSettings\RocketTrail", 4, content);
            exploderBang = new ParticleEmitter2D(@"ParticleSettings\ExploderBang", 3, content);
        }

        public void update(GameTime gameTime)
        {
            explosionAsteroid.Update(gameTime);
            laserHit.Update(gameTime);
            death.Update(gameTime);
            ballHit.Update(gameTime);
            ball.Update(gameTime);
            laserFire.Update(gameTime);
            rocketTrail.Update(gameTime);
            exploderBang.Update(gameTime);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Ending here requires the caller to have begun the batch. XNA throws if End is called
            // with no batch open.
            spriteBatch.End();

            // Immediate mode submits each draw as it is issued, and additive blending makes
            // overlapping particles brighten rather than cover each other.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);

            explosionAsteroid.Draw(ref spriteBatch);
            laserHit.Draw(ref spriteBatch);
            death.Draw(ref spriteBatch);
            ballHit.Draw(ref spriteBatch);
            ball.Draw(ref spriteBatch);
            laserFire.Draw(ref spriteBatch);
            rocketTrail.Draw(ref spriteBatch);
            exploderBang.Draw(ref spriteBatch);

            spriteBatch.End();

            // Reopens a batch with default settings so the caller's later Draw and End calls still
            // pair up. Any custom settings from the caller's own Begin are not restored.
            spriteBatch.Begin();
        }
    }
}
