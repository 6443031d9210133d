/*
 * Defines a rotatable turret that fires a beam only for a short burst after on is called. The
 * first time update runs, it creates its laser and registers it with the director. While active,
 * update aims the laser from the sprite's center along the mirror angle plus 90 degrees, and
 * otherwise turns it off. moveAngleLeft and moveAngleRight change that angle in small steps.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using evdaNor;

namespace evdaNor.Engine
{
    class Mirror : Turret
    {
        #region data

        Laser laser;
        int limit = 15;
        int counter;
        float angle;
        float rotSpeed = 0.01f;
        bool activated;
        Color color = Color.White;
        Vector2 origin = new Vector2(35, 35);
        #endregion

        #region methods

        public Mirror(Director d) : base(d)
        {
            
            texturePath = "Sprites//Turrets//Mirror";
            iconPath = texturePath;
            reloadSpeed = 3;
            name = "Mirror";
        }

        public override void update() 
        {
            if (laser == null) 
            {
                laser = new Laser(position, MathHelper.ToRadians(180), director, this);
                laser.load(director.getContent());
                //add the laser to director;
                director.addLaser(laser);
            }

            if (activated)
            {
                Vector2 laserPosition = new Vector2(position.X + 35, position.Y + 35);
                
                laser.setPosition(laserPosition, angle + MathHelper.ToRadians(90));
                laser.on();
               
            }else
            {
                laser.off();
            }

            // Trace: after on, updates 1 to 16 raise the counter to 16 with the laser on; update
            // 17 still turns it on before this check clears activated, and update 18 turns it off.
            if (counter > limit)
            {
                activated = false;
            }
            else
            {
                counter++;
            }

            checkCollisions();
        }

        public void moveAngleLeft()
        {
            MainData.soundBank.PlayCue("mirrorMove");
            // Each call turns the mirror by 0.01 radian and plays the move cue, so a full turn
            // takes about 628 calls.
            angle += rotSpeed;
        }

        public void moveAngleRight()
        {
            MainData.soundBank.PlayCue("mirrorMove");
            angle -= rotSpeed;
        }

        public void on()
        {
            activated = true ;
            counter = 0;
        }
        

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, new Vector2(position.X + 35, position.Y + 35), null, color, angle, origin, 1.0f, SpriteEffects.None, 1.0f);
        } 
        #endregion
    }
}
