using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdaNor.Engine
{
    /// <summary>
    /// An enemy that moves as BasicMob does, with a sprite that pulses in size.
    /// </summary>
    class Pulsor : BasicMob
    {
        float pulse;

        public Pulsor(Director d)
            : base(d)
        {
            texturePath = "Sprites//Mobs//Pulsor";
        }

        public override void localUpdate()
        {
            base.localUpdate();

            pulse += 0.1f;
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // Scales between 0.9 and 1.1 about the middle of the 70x70 sprite.
            float scale = 1f + (float)Math.Sin(pulse) * 0.1f;
            SpriteEffects flip = xSpeed > 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;

            spriteBatch.Draw(texture, position + new Vector2(35, 35), null, Color.White, 0f, new Vector2(35, 35), scale, flip, 1f);
            drawForceField(spriteBatch);
        }
    }
}
