/*
 * A straight-moving shot that advances by a fixed speed each update and tests for enemy contact
 * only at intervals. It marks itself dead on a hit or when it leaves a margin around the play
 * area. Once dead it neither updates nor draws, and isProjectileDead exposes that flag. Subclasses
 * can change the texture, speed, power and hit behavior through the protected fields and virtual
 * methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace evdaNor.Engine
{
    class Projectile
    {
        protected string texturePath = "Sprites//Projectiles//Ball";
        protected Texture2D texture;

        protected Vector2 position;

        protected float xSpeed = 5.4f;

        protected float ySpeed = 0;

        protected Director director;

        protected Rectangle hitBox;

        protected bool isDead = false;

        protected int power = 1;

        private int collisionCounter = 0;

        private int collisionLimit = 10;

        public Projectile(Director d, Vector2 p)
        {
            position = p;
            director = d;
            // The hit box is 70 by 70, with its corner at the truncated position.
            hitBox.X = (int)position.X;
            hitBox.Y = (int)position.Y;
            hitBox.Width = 70;
            hitBox.Height = 70;
        }

        public bool isProjectileDead()
        {
            return isDead;
        }

        public virtual void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
        }

        public virtual void update()
        {
            if (isDead == false)
            {
                // The order of these calls matters. The collision test uses the box that was just
                // moved, and a shot that hits is already dead before the bounds check runs.
                move();
                checkCollision();
                checkifMissed();
            }
        }


        protected void checkifMissed()
        {
            if (position.X > 1400)
            {
                isDead = true;
            }
            else if (position.X < -100)
            {
                isDead = true;
            }
            else if (position.Y < -100)
            {
                isDead = true;
            }
            else if (position.Y > 800)
            {
                isDead = true;
            }
        }

        protected void checkCollision()
        {
            // Enemies are tested only on every 12th update, because the counter must reach 11
            // first. At an xSpeed of 5.4, the shot moves 64.8 pixels between tests. The loop stops
            // at the first attackable enemy it overlaps, so one shot hits at most one enemy.
            if (collisionCounter > collisionLimit)
            {
                collisionCounter = 0;
                foreach (Enemy enemy in director.getEnemys())
                {
                    if (enemy.isAttackable() == true)
                    {
                        if (enemy.getHitBox().Intersects(hitBox))
                        {
                            hit(enemy);

                            break;
                        }

                    }
                }
            }
            else
            {
                collisionCounter++;
            }
        }

        public virtual void hit(Enemy e)
        {
            isDead = true;
            e.damageEnemy(power);
        }

        protected void move()
        {
            position.X = position.X + xSpeed;
            position.Y = position.Y + ySpeed;

            hitBox.X = (int)position.X;
            hitBox.Y = (int)position.Y;
        }

        public virtual void draw(SpriteBatch spriteBatch)
        {
            if (isDead == false)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
