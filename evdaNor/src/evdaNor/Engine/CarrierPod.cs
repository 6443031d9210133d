/*
 * An enemy that moves at its carrier's horizontal speed, trails a flame-jet particle emitter and
 * periodically spawns a FastMob at its own position, turned to head the opposite way. Each
 * localUpdate advances the jet, deals lethal-scale damage once the carrier is dead, then runs the
 * spawn counter. load must run before localUpdate or draw, since the textures and the jet emitter
 * are created there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using EZFX_40.EZFX2D;

namespace evdaNor.Engine
{
    class CarrierPod : Enemy
    {
        EZFX_40.EZFX2D.ParticleEmitter2D flameJet;
        /// <summary>
        /// Offset from the pod's position at which jet particles are emitted each update.
        /// </summary>
        Vector2 jetPosition = new Vector2(32, 32);
        Carrier carrier;
        int spawnCounter;
        /// <summary>
        /// Number of counted updates between spawns: the counter climbs from 0 to 700, then the
        /// next call spawns and resets, so a mob appears on every 701st localUpdate.
        /// </summary>
        int spawnLimit = 700;

        public CarrierPod(Director d, Carrier c)
            : base(d)
        {
            this.director = d;
            texturePath = @"Sprites//Mobs//CarrierPod";
            this.carrier = c;
            // The speed is copied once here, so later changes to the carrier's speed are not
            // followed.
            xSpeed = carrier.getSpeedX();
            setHealth(5);
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            textureForceField = content.Load<Texture2D>(forceFieldPath);
            flameJet = new ParticleEmitter2D(@".\ParticleSettings\JetFlame", 1, content);
        }

        public override void localUpdate()
        {
            flameJet.Update(director.getGameTime());
            flameJet.AddParticles(new Vector2(position.X + jetPosition.X, jetPosition.Y + position.Y));

            if (carrier.getIsDead())
            {
                // 1000 is far above the 5 health set in the constructor, so a dead carrier takes
                // its pods down with it.
                damageEnemy(1000);
            }

            spawn();
        }

        public void normalSpeed() {
            slowCounter = slowLimit + 9999;
        }

        void spawn() {
            if (spawnCounter >= spawnLimit)
            {
                spawnCounter = 0;
                FastMob m = new FastMob(director);
                director.getEffects().addballHit(position);
                director.spawnEnemey(m, position.X, row);

                // When the new mob moves the same way as the pod, it is flipped to move the other
                // way. If either speed is zero, neither branch matches and no flip happens.
                if (xSpeed > 0 && m.getSpeedX() > 0)
                {
                    m.changeDirection();
                }
                else if (xSpeed < 0 && m.getSpeedX() < 0)
                {
                    m.changeDirection();
                }
            }
            else
            {
                spawnCounter++;
            }
        }

        void getX()
        {
            
        }

        public override void draw(SpriteBatch spriteBatch)
        {

            // Only a positive speed draws unflipped. Zero or negative speed mirrors the sprite.
            if (xSpeed > 0)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0, new Vector2(0f, 0f), 1, SpriteEffects.None, 1);
            }
            else
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0, new Vector2(0f, 0f), 1, SpriteEffects.FlipHorizontally, 1);
            }
            drawForceField(spriteBatch);
            // The jet is drawn last, so it appears over the sprite and force field.
            flameJet.Draw(ref spriteBatch);
        }
    }
}
