/*
 * Defines a turret that turns a gun sprite toward an enemy and launches rocket projectiles. Each
 * update either fires, once gunTimer has reached gunLimit, or advances the timer by reloadSpeed;
 * it then re-aims and runs the inherited collision check. Aiming follows the first enemy whose
 * isAttackable returns true, while firing targets the first enemy that is not a Portal. Each
 * rocket starts from the gun's current angle.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace evdaNor.Engine
{
    /// <summary>
    /// Turret that fires a homing rocket at the first non-portal enemy each time the reload timer
    /// reaches gunLimit.
    /// </summary>
    class RocketTurret : Turret
    {

        Texture2D gunTexture;

        float gunRotation;

        public RocketTurret(Director d)
            : base(d)
        {
            director = d;
            texturePath = "Sprites//Turrets//RocketBase";
            iconPath = "Sprites//Turrets//RocketIcon";
            // One tick per update, so the next rocket is ready gunLimit updates after the last
            // shot.
            reloadSpeed = 1;
            name = "Missile";
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            gunTexture = content.Load<Texture2D>("Sprites//Turrets//RocketTurret");
        }

        public override void update()
        {
            // When no target is found, fireRocket leaves gunTimer at its limit. The turret stays
            // primed and fires on the first update that has a target.
            if (gunTimer >= gunLimit)
            {
                fireRocket();
            }
            else
            {
                gunTimer+=reloadSpeed;
            }

            pointToTarget();
            checkCollisions();
        }

        private void pointToTarget()
        {
            Enemy enemy = new Enemy(director);
            bool gotEnemy = false;

            foreach (Enemy e in director.getEnemys())
            {
                if (e.isAttackable())
                {
                    enemy = e; gotEnemy = true; break;
                }
            }


            if (gotEnemy)
            {
                float xDiff = this.position.X - enemy.getPosition().X;
                float yDiff = this.position.Y - enemy.getPosition().Y;

                // Atan2 of turret minus enemy gives the angle from the enemy to the turret, and
                // adding 180 degrees turns it round to face the enemy. For an enemy straight to
                // the right, the differences are (-d, 0), Atan2 gives pi, and the sum of 2 pi
                // points right. If no enemy qualifies, the previous angle is kept.
                gunRotation = (float)Math.Atan2(yDiff, xDiff);
                gunRotation += MathHelper.ToRadians(180);
            }
        }

        private void fireRocket()
        {
            bool gotEnemy = false;
            Enemy enemy = new Enemy(director);


            foreach (Enemy e in director.getEnemys())
            {
                if (e is Portal == false)
                {
                    gotEnemy = true;
                    enemy = e;
                    break;
                }
            }


            if (gotEnemy)
            {
                MainData.soundBank.PlayCue("rocketFire");

                // The rocket starts 32 pixels right of and 32 pixels below the turret's position,
                // and its angle is the gun angle less a quarter turn.
                Rocket r = new Rocket(director, enemy, new Vector2(this.position.X + 32, this.position.Y + 32), this.gunRotation - MathHelper.ToRadians(90));
                r.load(director.getContent());
                director.addProjectile(r);
                // The timer resets only after a rocket has actually been launched.
                gunTimer = 0;
            }

        }

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            // The gun is placed 36 by 33 pixels into the base and rotated about pixel (32, 36) of
            // its own texture, so it turns in place over the base.
            spriteBatch.Draw(gunTexture, new Vector2(position.X + 36, position.Y + 33), null, Color.White, gunRotation, new Vector2(32,36), 1, SpriteEffects.None, 1);
        }
    }
}
