using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace evdaNor.Engine
{
    /// <summary>
    /// The base turret fires a Projectile when an attackable enemy shares its row and gunTimer has
    /// reached gunLimit. It dies when an enemy touches its hit box.
    /// </summary>
    class Turret
    {
        protected string texturePath = "Sprites//Turrets//Turret";

        protected string iconPath = "Sprites//Turrets//Turret";

        protected string name = "Turret";

        protected Vector2 position;

        protected int xTile;

        protected int yTile;

        protected Texture2D texture;

        protected Rectangle hitBox = new Rectangle();

        protected int gunLimit = MINIMUM_COOL_DOWN;

        /// <summary>
        /// The reload a turret needs before it fires again; the spin gun counts up to it.
        /// </summary>
        protected const int MINIMUM_COOL_DOWN = 400;

        /// <summary>
        /// The timer starts above gunLimit (400), so the first shot goes as soon as an enemy enters the
        /// row. After that, at reloadSpeed 1, it takes 400 updates to recharge.
        /// </summary>
        protected int gunTimer = 6000;

        protected int reloadSpeed = 1;

        protected Director director;

        private bool isDead = false;

        private int collisionCounter = 0;

        private int collisionLimit = 20;

        public Turret(Director d)
        {
            director = d;

        }

        public string getName()
        {
            return name;
        }

        public string getTexturePath()
        {
            return texturePath;
        }

        public string getIconPath()
        {
            return iconPath;
        }

        /// <summary>
        /// A 32x32 box inset 16 px into the tile. Example: position (100, 200) gives a box at (116,
        /// 216).
        /// </summary>
        protected void setHitBox()
        {
            hitBox.Height = 32;
            hitBox.Width = 32;
            hitBox.X = (int)position.X + 16;
            hitBox.Y = (int)position.Y + 16;
        }

        public void setUp(int x, int y)
        {
            xTile = x;
            yTile = y;

            // director.tiles must hold [x, y]. setUp must run before update or draw.
            position = director.tiles[x, y].getPosition();

            setHitBox();

        }

        /// <summary>
        /// The hit box stays where setUp put it.
        /// </summary>
        public void setPosition(Vector2 p)
        {
            position = p;
        }

        public Rectangle getHitBox()
        {
            return hitBox;
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public int getX()
        {
            return xTile;
        }

        public int getY()
        {
            return yTile;

        }

        public bool isTurretDead()
        {
            return isDead;
        }

        public virtual void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
        }

        public virtual void update()
        {
            // When charged with no target, gunTimer stays at or above gunLimit, so the row is checked
            // again every update.
            if (gunTimer >= gunLimit)
            {
                fireProjectile();
            }
            else
            {
                gunTimer = gunTimer + reloadSpeed;
            }

            checkCollisions();

        }

        protected void checkCollisions()
        {
            // Collisions are checked only every 22nd update: the counter climbs from 0 to 21, then
            // resets.
            if (collisionCounter > collisionLimit)
            {
                collisionCounter = 0;
                foreach (Enemy enemy in director.getEnemys())
                {
                    // Unlike projectiles, this does not check isAttackable. Only the first enemy
                    // touching the turret takes the 2 damage.
                    if (enemy.getHitBox().Intersects(hitBox))
                    {
                        turretDead();
                        enemy.damageEnemy(2);

                        break;
                    }
                }
            }
            else
            {
                collisionCounter++;
            }
        }

     

        public void turretDead()
        {
            director.getScoreManager().addTurretDestroyed(position);
            isDead = true;
            // Clearing the tile frees it for another turret. The isDead flag is all this object
            // keeps.
            director.tiles[xTile, yTile].clear();
            director.getEffects().addAsteroidBreak(position);
            director.getEffects().addDead(position);
        }

        protected void fireProjectile()
        {
            if (isEnemyThere())
            {
                Projectile n = new Projectile(director, position);
                n.load(director.getContent());
                director.addProjectile(n);
                // The timer is reset only when a shot is actually fired.
                gunTimer = 0;
            }
        }

        protected bool isEnemyThere()
        {
            // The match is on row alone, whatever the enemy's X position.
            foreach (Enemy e in director.getEnemys())
            {
                if (e.isAttackable() == true)
                {
                    if (e.getRow() == yTile)
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        public virtual void draw(SpriteBatch spriteBatch)
        {
             spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);    
        }


    }
}
