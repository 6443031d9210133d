/*
 * A projectile that travels right at 5.4 per move with no vertical speed and leaves a particle
 * trail. On hitting an enemy it damages it by power and is marked dead. Drawing switches the
 * caller's sprite batch to additive blending for the ball sprite and then restarts it.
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
    class PlasmaBall : Projectile
    {
        ParticleEmitter2D ball;

        Vector2 trailPoint;

        Color color = Color.Red;

        public PlasmaBall(Director d, Vector2 p)
            : base(d, p)
        {
            position = p;

            director = d;

            // The 10 by 10 hit box starts at the spawn point.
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
                
                // Trail particles are emitted at an offset of 35 on both axes from the ball's
                // position.
                addballTrail(position);
            }
        }

        public void addballTrail(Vector2 position)
        {
            // The parameter is a Vector2 copy, so this offset does not move the ball itself.
            position.X = position.X + 35f;

            position.Y = position.Y + 35f;

            ball.AddParticles(position);
        }

        public override void hit(Enemy e)
        {
            MainData.soundBank.PlayCue("BallHit");

            // Marked dead before the damage is dealt, so update and draw skip it from then on.
            isDead = true;

            e.damageEnemy(power);

            director.getEffects().addballHit(position);

            director.getEffects().addLaserHit(position);
        }

        public override void draw(SpriteBatch spriteBatch)
        {

            // Needs spriteBatch to have been begun already; the batch is ended, used in immediate
            // additive mode for the red ball, and begun again with default settings, so any
            // settings the caller began with are not kept.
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
