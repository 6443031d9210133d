/*
 * Base enemy that crawls horizontally along one grid row and ends the game when it leaves the
 * screen. Each update moves it, runs the localUpdate hook that subclasses override, advances the
 * hit shield, and then checks the screen bounds. Damage lowers health, scores the kill the first
 * time health reaches zero, and flashes a shield tinted by the remaining health. A slow effect
 * halves speed for a fixed number of updates. Drawing flips the sprite when the enemy moves left
 * and overlays the shield with additive blending.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using evdaNor.Menu;

namespace evdaNor.Engine
{
    //Basic mob class, circle!! - carriers and turrets will extend this class -enemies that crawl from left to right toward player 
    class Enemy
    {
        /// <summary>
        /// Static, so every enemy shares one force-field texture, which each load call reloads.
        /// </summary>
        protected static Texture2D textureForceField;
        protected string texturePath = "Sprites//Mobs//mob";
        protected static string forceFieldPath = "Sprites//Mobs//ForceField";
        protected Vector2 position;
        protected float xSpeed;
        protected bool attackable = true;
        protected int row;
        protected int column;
        protected Texture2D texture;
        protected Director director;
        protected int health = 5;
        protected int healthMax = 5;
        protected Rectangle hitBox;

        //Enemy shield thats triggered when hit
        private int shieldCounter;
        private int shieldLimit = 100;
        private bool shieldVisible;
        private Color shieldColor = Color.White;
        private float shieldRotation;
        private float shieldScale = 1.4f;

        /// <summary>
        /// Starts far above slowLimit, so a new enemy moves at full speed until slowEnemy is
        /// called.
        /// </summary>
        protected int slowCounter = 90000;
        protected int slowLimit = 200;

        protected bool isDead;

        public Enemy(Director d)
        {

            director = d;
            // Copies the field-initialised health of 5. A subclass that sets health later in its
            // own constructor leaves healthMax unchanged unless it calls setHealth.
            healthMax = health;
        }

        public virtual void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            textureForceField = content.Load<Texture2D>(forceFieldPath);
        }

        protected void setEnemyDirection()
        {
            // Next(100) values from 51 to 99 flip the sign, so about 49 percent of enemies reverse
            // the direction given by xSpeed.
            int ranNum = director.getRandom().Next(100);
            if (ranNum > 50)
            {
                xSpeed = -xSpeed;
            }
        }

        public void setHealth(int value)
        {
            health = value;
            healthMax = health;
        }

        public void setUp(int x, int y)
        {
            row = y;
            column = x;
            // Carriers are moved to inner tiles before the tile lookup, so their position comes
            // from the clamped row and column.
            if (this is Carrier)
                carrierCheck();
            // Tiles are indexed [column, row]. The hit box is a fixed 70 by 70 square at the
            // tile's corner.
            position = director.tiles[column, row].getPosition();

            hitBox.X = (int)position.X;
            hitBox.Y = (int)position.Y;
            hitBox.Width = 70;
            hitBox.Height = 70;
        }

        private void carrierCheck()
        {
            // Clamps row to 2 through 4 and column to 2 through 6.
            if (row <= 1)
            {
                row = 2;
            }
            if(row >= 5)
            {
                row = 4;
            }
            if (column <= 1)
            {
                column = 2;
            }
            if (column >= 7)
            {
                column = 6;
            }
        }
        //This setUpMethods are used to spawn the mob at a random point in the lane.
        public void setUp(float x, int y)
        {
            // Only the row's Y comes from the tile in column 0; X is replaced by the given value,
            // and column is recorded as 6 whatever x is.
            position = director.tiles[0, y].getPosition();
            position.X = x;
            row = y;
            column = 6;

            hitBox.X = (int)position.X;
            hitBox.Y = (int)position.Y;
            hitBox.Width = 70;
            hitBox.Height = 70;

            MainData.soundBank.PlayCue("mobSpawn");
        }

        public void changeDirection()
        {
            xSpeed = -xSpeed;
        }

        public void setPosition(Vector2 p)
        {
            position = p;
        }

        public void setRow(int r)
        {
            row = r;
        }

        public void kill()
        {
            isDead = true;
        }

        public void damageEnemy(int amount)
        {
            health -= amount;
            if (health <= 0)
            {
                // The isDead guard means repeated hits on a dead enemy never add another score or
                // death effect.
                if (!isDead)
                {
                    director.getScoreManager().addEnemyKill(new Vector2(position.X + 15, position.Y));
                    director.getEffects().addDead(position);
                }
                isDead = true;

            }
            // Runs on every hit, including the killing hit.
            shieldFlash();
        }

        public void slowEnemy()
        {
            // Restarts the slow window: move then runs at half speed for the next 200 updates.
            slowCounter = 0;
        }

        public bool isAttackable()
        {
            return attackable;
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public float getSpeedX()
        {
            return xSpeed;
        }

        public int getRow()
        {
            return row;
        }
        public int getColumn()
        {
            return column;
        }

        public bool getIsDead()
        {
            return isDead;
        }

        public Rectangle getHitBox()
        {
            return hitBox;
        }

        public string getTexturePath()
        {
            return texturePath;
        }

        public virtual void update()
        {

            // Order matters: the hit box is synced inside move, then subclass logic runs, then the
            // shield fades, and the bounds check sees the final position.
            move();

            localUpdate();

            shieldUpdate();
            if (hasLeftScreen())
            {
                director.lostGame();
            }
        }

        private void shieldUpdate()
        {
            if (shieldVisible)
            {
                // The shield stays visible for about 100 updates, shrinking by 0.001 each update
                // and jittering to a random rotation.
                if (shieldCounter >= shieldLimit)
                {
                    shieldVisible = false;
                }
                else
                {
                    shieldCounter++;
                }
                float n = (float)shieldCounter / shieldLimit;
                // Alpha fades with the counter: at 50 of 100 it is 135, and at 100 it is 10.
                shieldColor.A = (byte)((250 - (n * 250)) + 10);
                shieldRotation = (float)director.getRandom().NextDouble();
                shieldScale -= .001f;
            }
        }

        private void shieldFlash()
        {
            shieldScale = 1.3f;
            shieldVisible = true;
            shieldColor = Color.White;
            shieldCounter = 0;
            // Tint goes from cyan toward red as health drops. With health 3 of 5, n is 0.6, so R
            // is 97 and G and B are 153; at health 0 it is pure red.
            float n = MathHelper.Clamp((float)health / healthMax, 0f, 1f);
            shieldColor.R = (byte)(250 - (n * 255));
            shieldColor.B = (byte)(n * 255);
            shieldColor.G = (byte)(n * 255);
        }

        protected bool hasLeftScreen()
        {
            // Bounds are the 1280-pixel screen width widened by the 70-pixel sprite width on each
            // side, so X below -70 or above 1350 counts as leaving the screen.
            int OFFSETPLUS = 1280 + 70;
            int OFFSETMINUS = -70;
            if (position.X < OFFSETMINUS)
                return true;
            if (position.X > OFFSETPLUS)
                return true;
            return false;
        }

        public virtual void localUpdate()
        {
        }

        protected void move()
        {
            if (slowCounter >= slowLimit)
            {
                // Position uses xSpeed as a per-update step, not scaled by elapsed time.
                position.X += xSpeed;
            }
            else
            {
                slowCounter++;
                // While slowed, an effect is spawned at the enemy on every update, and the step is
                // halved.
                director.getEffects().addballHit(position);
                position.X += xSpeed / 2;
            }
            hitBox.X = (int)position.X;
            hitBox.Y = (int)position.Y;

        }


        public virtual void draw(SpriteBatch spriteBatch)
        {
            // The sprite is drawn unflipped only when moving right; a zero or negative speed draws
            // it flipped.
            if (xSpeed > 0)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);

            }
            else
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.FlipHorizontally, 1f);

            }

            drawForceField(spriteBatch);
        }
        protected void drawForceField(SpriteBatch spriteBatch)
        {
            if (shieldVisible)
            {
                spriteBatch.End();
                // The shield is drawn in its own additive batch and a default batch is begun again
                // afterwards, so callers must have a batch open and close it themselves.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive);
                // Origin 35,35 at position + 35 centres the rotating shield on the 70-pixel
                // sprite.
                spriteBatch.Draw(textureForceField, new Vector2(position.X + 35, position.Y + 35), null, shieldColor, shieldRotation, new Vector2(35, 35), shieldScale, SpriteEffects.None, 1f);
                spriteBatch.End();
                spriteBatch.Begin();
            }
        }
        public void drawHitBox(SpriteBatch sb)
        {
            // Marks the four hit-box corners with tiny gold copies of the force-field texture.
            sb.Draw(textureForceField, new Vector2(hitBox.X, hitBox.Y), null, Color.Gold, shieldRotation, new Vector2(0,0), .1f, SpriteEffects.None, 1f);
            sb.Draw(textureForceField, new Vector2(hitBox.X + hitBox.Width, hitBox.Y), null, Color.Gold, shieldRotation, new Vector2(0, 0), .1f, SpriteEffects.None, 1f);
            sb.Draw(textureForceField, new Vector2(hitBox.X, hitBox.Y + hitBox.Height), null, Color.Gold, shieldRotation, new Vector2(0, 0), .1f, SpriteEffects.None, 1f);
            sb.Draw(textureForceField, new Vector2(hitBox.X + hitBox.Width, hitBox.Y + hitBox.Height), null, Color.Gold, shieldRotation, new Vector2(0, 0), .1f, SpriteEffects.None, 1f);




        }
    }
}
