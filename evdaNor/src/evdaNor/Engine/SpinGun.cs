/*
 * A turret whose gun sprite spins steadily and fires a SpinBall along its current angle once its
 * timer reaches MINIMUM_COOL_DOWN, provided any enemy exists. load picks a random starting angle
 * and spin direction. update counts the timer up by reloadSpeed, fires, checks collisions and
 * advances the rotation, and draw puts the rotating gun over the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace evdaNor.Engine
{
    class SpinGun : Turret
    {
        Texture2D gunTexture;

        float gunRotation;

        float rotationSpeed = .04f;

        public SpinGun(Director d)
            : base(d)
        {
            director = d;

            texturePath = "Sprites//Turrets//SpinGunBase";

            iconPath = "Sprites//Turrets//SpinIcon";

            // Added to gunTimer on each update until the timer reaches MINIMUM_COOL_DOWN.
            reloadSpeed = 4;
        }

        public void setUp(int x, int y) 
        {
            xTile = x;

            yTile = y;

            // Snaps the turret to the position of the tile at the given indices.
            position = director.tiles[x, y].getPosition();
        }

        public void setPosition(Vector2 p)
        {
            position = p;
        }

        public override void load(ContentManager content)  
        {
            // Next(7) gives a whole number from 0 to 6, which is used as a starting angle in
            // radians.
            gunRotation = director.getRandom().Next(7);

            int rand = director.getRandom().Next(MainData.HUNDRED);

            if (rand > 50)
            {
                rotationSpeed = -rotationSpeed;
            }

            texture = content.Load<Texture2D>(texturePath);

            gunTexture = content.Load<Texture2D>("Sprites//Turrets//SpinGunTurret");

            name = "Spinner";
        }

        public override void update()  
        {
            // The timer is reset only when a shot is actually fired, so with no enemies the gun
            // tries again on every update.
            if (gunTimer >= MINIMUM_COOL_DOWN)
            {
                fireSpinBall();
            }
            else
            {
                gunTimer += reloadSpeed;
            }

            checkCollisions();

            if (gunRotation >= MathHelper.ToRadians(360f))
            {
                gunRotation = 0f;
            }

            gunRotation += rotationSpeed;
        }

        private void fireSpinBall()
        {
            if (director.getEnemys().Count > 0)
            {
                MainData.soundBank.PlayCue("SpinShoot");

                // The shot starts 35 pixels right of and below the turret's position, at the gun
                // angle minus MainData.NINETY converted from degrees.
                SpinBall shot = new SpinBall(director, new Vector2(position.X + 35f,
                    position.Y + 35f), gunRotation - MathHelper.ToRadians(MainData.NINETY));

                shot.load(director.getContent());

                director.addProjectile(shot);

                gunTimer = 0;
            }
        }

        public override void draw(SpriteBatch spriteBatch)  
        {
            //Layer depth needs to be above trail
            spriteBatch.Draw(texture, position, null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(0, 0), MinimumThresholds.NO_SCALE, SpriteEffects.None, 1f);   
            // The gun sprite is rotated about its (32, 32) origin and placed at the turret
            // position plus (36, 33).
            spriteBatch.Draw(gunTexture, new Vector2(position.X + 36f,
                position.Y + 33f), null, Color.White, gunRotation, new Vector2(32f, 32f), MinimumThresholds.NO_SCALE,
                SpriteEffects.None, 1f);
        }
    }
}
