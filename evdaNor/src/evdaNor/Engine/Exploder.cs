/*
 * Defines a stationary enemy that counts down and then destroys what stands on the eight tiles
 * around it. Each localUpdate emits flame particles and advances the counter. It also spins the
 * sprite faster as the count grows, randomizes the red channel and sends the remaining count to
 * the text manager. Once the counter passes the limit, explode breaks rocks or kills turrets
 * around the mob's column and row, adds a bang effect and damages the mob itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using evdaNor;
using EZFX_40.EZFX2D;

namespace evdaNor.Engine
{
    class Exploder : Enemy
    {
        #region data

    
        Vector2 jetPosition = new Vector2(32, 32);
        //2D ParticleEmitter for the engine flame
        ParticleEmitter2D flameJet;
        int bombCounter;
        int bombLimit = 1000;
        Color color = Color.White;
        float rotation;

        #endregion

        #region methods

        public Exploder(Director d)
            : base(d)
        {
            director = d;
            texturePath = "Sprites//Mobs//Exploder";
            xSpeed = 0f;
            setHealth(5);
            setEnemyDirection();
        }

        /// <summary>
        /// load texture
        /// </summary>
        /// <param name="content"></param>
        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            textureForceField = content.Load<Texture2D>(forceFieldPath);
            flameJet = new ParticleEmitter2D(".\\ParticleSettings\\JetFlame", 1, content);
           
        }

        public override void localUpdate()
        {
            //update flameJet

            flameJet.Update(director.getGameTime());
            //position flame object
            Vector2 flamepos = new Vector2((position.X + jetPosition.X), (jetPosition.Y + position.Y));

            flameJet.AddParticles(flamepos);

            // Trace: the counter climbs from 0 to 1001 over 1001 updates, so explode first runs on
            // update 1002, and again on any later update.
            if (bombCounter > bombLimit)
            {
                explode();
            }
            else
            {
                bombCounter++;
            }

            // The increment grows with the counter, so the spin speeds up: 0.5 radians per update
            // at count 500, and just over 1 near the end.
            rotation += ((float)bombCounter / bombLimit);

            color.R = (byte)director.getRandom().Next(0, 250);

            // Integer division shows a countdown from 10 at count 0 down to 0 from count 901 on;
            // past the limit, (1000 - 1001) / 100 truncates to 0 as well.
            director.getTextManager().addNegativePoints(((bombLimit - bombCounter) / 100).ToString(), position);

        }

        /// <summary>
        /// Covers the eight tiles around the mob's column and row; the mob's own tile is not
        /// included.
        /// </summary>
        private void explode()
        {
            //get tiles around into positions
            //pointer moves down row by row

            //row 1
            destroyTile(column - 1, row - 1);
            destroyTile(column, row - 1);
            destroyTile(column + 1, row - 1);
            //row 2
            destroyTile(column - 1, row);
            destroyTile(column + 1, row);
            //row 3
            destroyTile(column - 1, row + 1);
            destroyTile(column, row + 1);
            destroyTile(column + 1, row + 1);
            //add effect
            director.getEffects().addExploderBang(position);
            //damage enemy far beyond its health to ensure destruction
            damageEnemy(100);
        }

        /// <summary>
        /// A rock takes precedence: breaking it returns at once, so a turret on the same tile is
        /// left standing; otherwise only the first turret found at that tile is killed.
        /// </summary>
        private void destroyTile(int x, int y)
        {
            if (isTileValid(x, y))
            {
                //check for Rocks
                if (director.tiles[x, y].hasRock())
                {
                    director.tiles[x, y].breakRock();
                    return;
                }
                //check for turrets
                foreach (Turret t in director.getTurrets())
                {

                    if (t.getX() == x && t.getY() == y)
                    {
                        t.turretDead();
                        break;
                    }

                }
            }

        }
        /// <summary>
        /// check if tile position is valid
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        bool isTileValid(int x, int y)
        {
            //check if X is valid
            if (x < 0 || x > director.getWidth() - 1)
            { return false; }
            //check if Y is valid
            if (y < 0 || y >  director.getHeight()-1)
            { return false; }

            //is there anything destructible at the tile?
            if (!director.tiles[x, y].hasRock())
            {
                foreach (Turret t in director.getTurrets())
                {

                    if (t.getX() == x && t.getY() == y)
                    {
                        return true;
                    }

                }
                return false;
            }
            else
            {
                return true;
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // Ends the caller's batch to switch to additive blending, so draw needs a batch
            // already begun; the closing Begin reopens one with default settings for the caller to
            // keep drawing into.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive);
            // Drawing at position + 35 with origin (35, 35) keeps the sprite where an unrotated
            // draw at position would put it, while it spins about that point.
            spriteBatch.Draw(texture, new Vector2(position.X + 35, position.Y + 35), null, color, rotation, new Vector2(35, 35), 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.End();
            spriteBatch.Begin();
            drawForceField(spriteBatch);
        }
        #endregion
    }
}
