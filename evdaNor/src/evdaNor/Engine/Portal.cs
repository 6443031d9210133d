/*
 * A stationary enemy that cannot be attacked after loading. It runs three phases driven by
 * per-update counters: it grows from zero scale over about 200 updates, then spawns eight
 * BasicMobs one at a time, then shrinks and damages itself past its remaining health. It is drawn
 * spinning, with additive blending.
 */
#region

using EZFX_40.EZFX2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace evdaNor.Engine
{
    /// <summary>
    ///     Portal
    ///     A very strong mob used to spawn a hoard of weaker mobs,
    ///     after which it closes and destroys itself.
    /// </summary>
    internal class Portal : Enemy
    {
        private ParticleEmitter2D flameJet;
        private readonly Vector2 jetPosition = new Vector2(32, 32);
        /// <summary>
        /// Counts growth updates, and once it reaches growLimit the spawning phase starts.
        /// </summary>
        private int growCounter;
        private readonly int growLimit = 200;
        private Enemy mobType;
        private float rotation;
        private float scale;
        private int spawnCounter;
        /// <summary>
        /// The counter resets to 0 and must climb back to 800, so each spawn comes 801 updates
        /// after the previous one.
        /// </summary>
        private readonly int spawnLimit = 800;
        /// <summary>
        /// Mobs left to spawn; at zero the portal switches to closing.
        /// </summary>
        private int enemyAmount = 8;
        private int closeCounter;

        public Portal(Director d) : base(d)
        {
            director = d;

            texturePath = @"Sprites//Mobs//Portal";
            xSpeed = 0;
            setHealth(800);
            setEnemyDirection();
            mobType = new BasicMob(d);
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            textureForceField = content.Load<Texture2D>(forceFieldPath);
            flameJet = new ParticleEmitter2D(@".\ParticleSettings\JetFlame", 1, content);
            attackable = false;
        }

        public override void localUpdate()
        {
            grow();

            if (growCounter >= growLimit)
            {
                spawn();
            }

            flameJet.Update(director.getGameTime());
            flameJet.AddParticles(new Vector2(position.X + jetPosition.X, jetPosition.Y + position.Y));

            rotation += .03f;
            // Wraps the spin angle back to 0 after a full turn of 2π radians.
            if (rotation >= MathHelper.ToRadians(360))
            {
                rotation = 0;
            }
        }

        private void grow()
        {
            if (growCounter <= growLimit)
            {
                growCounter++;
                // Adds a spin boost that fades as the portal grows, using the previous scale:
                // before update 100, scale is 0.495, so the boost is about 0.1.
                rotation += ((1 - scale)/5);
                scale = growCounter/(float) growLimit;
            }
        }

        private void spawn()
        {
            if (enemyAmount>0){
                if (spawnCounter >= spawnLimit)
                {
                    spawnCounter = 0;
                    director.getEffects().addballHit(position);
                    // Each mob appears at the portal's own grid column and row.
                    director.spawnEnemey(new BasicMob(director), column, row);
                    enemyAmount--;
                }
                else
                {
                    spawnCounter++;
                }
            } else
            {
                close();
            }
            
        }

        private void close()
        {
            
            if (closeCounter <= growLimit)
            {
                closeCounter++;
                rotation += ((1 - scale) / 5);
                // Scale falls by 1/200 per update, the reverse of grow.
                scale = 1-(closeCounter / (float)growLimit);
            }
            else
            {
                // Deals ten more damage than the portal's remaining health once closing is done.
                damageEnemy(health+10);
            }

        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // Ends the caller's batch and reopens it with additive blending for the portal alone.
            // The batch is then reopened with default settings, so the caller must have a batch
            // open and can keep drawing afterward.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive);

            // Offsetting the position by 32 and rotating around the (35, 35) origin spins the
            // sprite about a point near its center.
            spriteBatch.Draw(texture, new Vector2(position.X + 32, position.Y + 32), null, Color.White,
                rotation, new Vector2(35, 35), scale, SpriteEffects.None, 1f);
            spriteBatch.End();
            spriteBatch.Begin();
        }
    }
}
