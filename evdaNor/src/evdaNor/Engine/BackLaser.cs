/*
 * A turret that keeps a single laser beam, created on its first update and aimed at 180 degrees.
 * It switches the beam on when an attackable enemy is to its left in the same row, or when a
 * Mirror occupies that row. Each update also runs the inherited contact check, which can destroy
 * the turret, and steps a looping charge animation. Drawing puts down the turret sprite and then
 * overlays a slice of the charge texture with additive blending; the slice and its opacity shrink
 * over each cycle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace evdaNor.Engine
{
    class BackLaser : Turret
    {
        private Laser laser;

        private Texture2D charge;

        private int chargeCounter;

        private int chargeLimit = 10;

        private Color color = Color.White;

        private Rectangle chargeRectangle = new Rectangle();

        private Color chargeColor = Color.White;


        public BackLaser(Director d)
            : base(d)
        {
            texturePath = "Sprites//Turrets//BackLaser";
            iconPath = texturePath;

            reloadSpeed = 3;
            name = "Laser";
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            charge = content.Load<Texture2D>("Sprites//Turrets//LaserCharge");

        }

        public override void update()
        {

        

            // The beam is built lazily, so it uses the position that setUp has already set. Its
            // origin sits 35 pixels right of and below the turret's corner, and it is registered
            // with the director only once.
            if (laser == null)
            {
                Vector2 p = new Vector2(position.X + 35, position.Y + 35);
                laser = new Laser(p, MathHelper.ToRadians(180), director);
                laser.load(director.getContent());
                director.addLaser(laser);
            }

            if (enemyInFront() == true)
            {
                laser.on();
            }

           
            if (gunTimer >= gunLimit)
            {
                gunTimer = 0;
            }
            else
            {
                gunTimer = gunTimer + reloadSpeed;
            }


            // The inherited contact check tests enemies only on every 22nd update, because its
            // counter must climb past 20 first.
            checkCollisions();

            updateCharge();
        }

        private bool enemyInFront()
        {
            bool pass = false;

            foreach (Enemy e in director.getEnemys())
            {
                if (e.isAttackable() == true)
                {
                    if (e.getRow() == yTile)
                    {
                        if (e.getPosition().X < position.X)
                        {
                            pass = true;
                            break;
                        }

                    }
                }
            }

            // Any Mirror in the same row counts, wherever it stands in that row.
            foreach (Turret t in director.getTurrets())
            {
                if (t is Mirror)
                {
                    if (t.getY() == yTile)
                    {
                        pass = true;
                        break;
                    }

                }
            }

            return pass;
        }

        private void updateCharge()
        {
            // The counter runs from 1 to 10 in the shrinking phase, and the eleventh call resets
            // it, giving an 11-update loop. At counter 5, percent is 0.5, so the source slice
            // starts halfway across the texture, covers the other half, and alpha is 127.
            chargeCounter++;
            if (chargeCounter <= chargeLimit)
            {
                chargeRectangle.Height = 70;
                float percent = (float)chargeCounter / chargeLimit;
                chargeRectangle.Width = (int)(charge.Width * (1f - percent));
                chargeRectangle.X = (int)(charge.Width * percent);
                chargeColor.A = (byte)((1f - percent) * 255);
            }
            else
            {
                chargeColor = Color.White;
                chargeCounter = 0;
                chargeRectangle.X = 0;
                chargeRectangle.Height = 70;
                chargeRectangle.Width = 70;
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, color, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
            drawCharge(spriteBatch);
        }

        private void drawCharge(SpriteBatch spriteBatch)
        {
            // This ends the caller's batch to switch to additive blending, then reopens it with
            // default settings. The caller must therefore be inside Begin, and any custom batch
            // settings are lost for later draws.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            spriteBatch.Draw(charge, position, chargeRectangle, chargeColor, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);

            spriteBatch.End();
            spriteBatch.Begin();
        }
    }
}
