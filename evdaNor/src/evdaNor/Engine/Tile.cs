using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace evdaNor.Engine
{
    /// <summary>
    /// One cell of the field. It holds an asteroid with a turret or an enemy inside, a placed
    /// turret, or nothing. Row r lies at Y = r * 100 + 110, the lanes that Changer jumps between;
    /// the ten columns are 100 px apart, inside the warning marks at X 70 and 1100.
    /// </summary>
    class Tile
    {
        Director director;
        int x, y;
        Vector2 position;

        Texture2D rockTexture;
        float rotation;

        bool rock;
        bool turretOnTile;
        Turret turret;
        Enemy enemy;

        public Tile(int x, int y, Director d)
        {
            this.x = x;
            this.y = y;
            director = d;
            position = new Vector2(x * 100 + 100, y * 100 + 110);
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public void load(ContentManager content)
        {
            rockTexture = content.Load<Texture2D>("Sprites//Rock");
        }

        public void clear()
        {
            rock = false;
            turretOnTile = false;
            turret = null;
            enemy = null;
        }

        /// <summary>
        /// Puts an asteroid on the tile with this turret inside, for the player to gain.
        /// </summary>
        public void giveTurret(Turret t)
        {
            clear();
            rock = true;
            turret = t;
        }

        /// <summary>
        /// Puts an asteroid on the tile with this enemy inside, released when it breaks.
        /// </summary>
        public void giveMob(Enemy e)
        {
            clear();
            rock = true;
            enemy = e;
        }

        public void turretPlaced()
        {
            turretOnTile = true;
        }

        public bool hasRock()
        {
            return rock;
        }

        public bool isClear()
        {
            return !rock && !turretOnTile;
        }

        /// <summary>
        /// Opens the asteroid: a turret inside goes to the player, an enemy inside is spawned here.
        /// </summary>
        public void breakRock()
        {
            if (!rock)
                return;

            rock = false;
            director.rocksBroke++;
            director.getEffects().addAsteroidBreak(position);

            if (turret != null)
            {
                MainData.soundBank.PlayCue("turretGain");
                director.getPlayer().getTurrets().Add(turret);
                turret = null;
            }

            if (enemy != null)
            {
                director.spawnEnemey(enemy, x, y);
                enemy = null;
            }
        }

        public void update()
        {
            // Asteroids turn slowly in place.
            if (rock)
                rotation += 0.005f;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            if (rock)
            {
                spriteBatch.Draw(rockTexture, position + new Vector2(35, 35), null, Color.White, rotation, new Vector2(35, 35), 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
