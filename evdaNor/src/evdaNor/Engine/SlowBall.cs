/*
 * Fires like the plasma ball, moving right at 5.4 with a 10 by 10 hit box and a particle trail,
 * but on impact it slows the enemy instead of damaging it. It is drawn orange-red with additive
 * blending.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using EZFX_40.EZFX2D;

namespace evdaNor.Engine
{
    class SlowBall : Projectile
    {
        /// <summary>
        /// Static, so every SlowBall shares this one color.
        /// </summary>
        private static Color color = Color.OrangeRed;   

        ParticleEmitter2D ball;

        Vector2 trailPoint;

        public SlowBall(Director d, Vector2 p)
            : base(d, p)
        {
            position = p;

            director = d;

            hitBox.X = (int)position.X;

            hitBox.Y = (int)position.Y;

            hitBox.Width = 10;

            hitBox.Height = 10;

            xSpeed = 5.4f;

            ySpeed = MinimumThresholds.NO_YPOS;

            texturePath = "Sprites//Projectiles//Ball";
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>("Sprites//Projectiles//Ball");

            ball = new ParticleEmitter2D("ParticleSettings\\Ball", 1, content);
        }

        public override void update()
        {
            if (!isDead)
            {
                move();

                checkCollision();

                checkifMissed();
                                
                trailPoint.X = position.X + 35f;

                trailPoint.Y = position.Y + 35f;

                ball.Update(director.getGameTime());
                
                // Particles are added at the ball's position shifted 35 on both axes.
                ball.AddParticles(new Vector2(position.X + 35f, position.Y + 35f));
            }
        }

        public override void hit(Enemy e)
        {
            MainData.soundBank.PlayCue("BallHit");

            // Dies on its first hit; slowEnemy is its only effect on the enemy.
            isDead = true;

            e.slowEnemy();

            // Both hit effects play at the ball's position.
            director.getEffects().addballHit(position);

            director.getEffects().addLaserHit(position);
        }

        public override void draw(SpriteBatch spriteBatch)
        {

            // Requires a sprite batch that has been begun; the batch is ended and begun again,
            // first in immediate additive mode for the ball and then with default settings for the
            // caller.
            if (!isDead)
            {
                ball.Draw(ref spriteBatch);

                spriteBatch.End();

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);

                spriteBatch.Draw(texture, position, null, color, MinimumThresholds.MINIMUM_ROTATION, new Vector2(0, 0), MinimumThresholds.NO_SCALE, SpriteEffects.None, DrawingLayerDepths.MID_DEPTH);

                spriteBatch.End();

                spriteBatch.Begin();
            }
        }
    }
}
