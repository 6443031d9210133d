/*
 * An enemy with 15 health and a small negative horizontal speed that emits a jet-flame particle
 * trail and draws a force field over its hull. The emitter exists only after load, so load must
 * run before localUpdate or draw.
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
    ///     A slow, sturdy vessel that drifts across the screen trailing a jet flame.
    /// </summary>
    internal class BattleShip : Enemy
    {
        private ParticleEmitter2D flameJet;
        /// <summary>
        /// Offset from the ship's top-left position to the point where flame particles are emitted.
        /// </summary>
        private readonly Vector2 jetPosition = new Vector2(32, 32);

        public BattleShip(Director d) : base(d)
        {
            director = d;

            texturePath = @"Sprites//Mobs//BattleShip";
            xSpeed = -0.1f;
            setHealth(15);

            setEnemyDirection();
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
            // Particles start at the current position plus the offset, so the trail follows the
            // ship on every update.
            flameJet.AddParticles(new Vector2(position.X + jetPosition.X, jetPosition.Y + position.Y));

            //reset Hitbox
            if (hitBox.Width != 140)
            {
                // The width is forced back to 140 on every update, so any other change lasts only
                // until the next update.
                hitBox.Width = 140;
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // With a positive xSpeed the sprite is drawn as loaded; with zero or a negative speed,
            // like the default, it is mirrored.
            if (xSpeed > 0)
                spriteBatch.Draw(texture, position, null, Color.White,
                    0, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
            else
                spriteBatch.Draw(texture, position, null, Color.White,
                    0, new Vector2(0f, 0f), 1f, SpriteEffects.FlipHorizontally, 1f);

            // Drawn after the hull so the force field sits on top, then the flame.
            drawForceField(spriteBatch);
            flameJet.Draw(ref spriteBatch);
        }
    }
}
