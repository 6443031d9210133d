using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdaNor.Engine
{
    /// <summary>
    /// The missile turret's shot: it leaves along the angle it is given, steers toward its target
    /// while the target lives, leaves a rocket trail and damages the target when it reaches it.
    /// </summary>
    class Rocket : Projectile
    {
        const float speed = 5f;
        /// <summary>
        /// Radians the rocket can turn in one update.
        /// </summary>
        const float turnRate = 0.05f;

        Enemy target;
        float angle;

        public Rocket(Director d, Enemy e, Vector2 p, float a)
            : base(d, p)
        {
            target = e;
            angle = a;
            texturePath = "Sprites//Projectiles//Rocket";
            power = 5;

            hitBox.Width = 10;
            hitBox.Height = 10;
        }

        public override void update()
        {
            if (isDead)
                return;

            if (!target.getIsDead())
            {
                steer();
            }

            xSpeed = (float)Math.Cos(angle) * speed;
            ySpeed = (float)Math.Sin(angle) * speed;
            move();

            director.getEffects().addRocketTrail(position);

            if (!target.getIsDead() && hitBox.Intersects(target.getHitBox()))
            {
                hit(target);
            }

            checkifMissed();
        }

        /// <summary>
        /// Turns toward the middle of the target by at most turnRate, the short way round.
        /// </summary>
        private void steer()
        {
            Vector2 aim = target.getPosition() + new Vector2(35, 35) - position;
            float difference = MathHelper.WrapAngle((float)Math.Atan2(aim.Y, aim.X) - angle);

            angle += MathHelper.Clamp(difference, -turnRate, turnRate);
        }

        public override void hit(Enemy e)
        {
            MainData.soundBank.PlayCue("BallHit");

            base.hit(e);

            director.getEffects().addLaserHit(position - new Vector2(35, 35));
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            if (!isDead)
            {
                // The sprite points up, a quarter turn back from the flight angle.
                spriteBatch.Draw(texture, position, null, Color.White, angle + MathHelper.PiOver2, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
