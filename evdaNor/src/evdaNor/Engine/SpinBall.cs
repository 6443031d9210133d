using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdaNor.Engine
{
    /// <summary>
    /// The spin gun's shot: it flies along the angle it is given and damages the first enemy it
    /// hits, as the other shots do.
    /// </summary>
    class SpinBall : Projectile
    {
        const float speed = 4f;

        public SpinBall(Director d, Vector2 p, float angle)
            : base(d, p)
        {
            texturePath = "Sprites//Projectiles//SpinBall";

            xSpeed = (float)Math.Cos(angle) * speed;
            ySpeed = (float)Math.Sin(angle) * speed;

            hitBox.Width = 10;
            hitBox.Height = 10;
        }

        public override void hit(Enemy e)
        {
            MainData.soundBank.PlayCue("BallHit");

            base.hit(e);

            // The effect offsets assume a tile corner; the ball's position is its middle.
            director.getEffects().addballHit(position - new Vector2(35, 35));
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            if (!isDead)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
