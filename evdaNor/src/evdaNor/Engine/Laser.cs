#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using EZFX_40.EZFX2D;
#endregion

namespace evdaNor.Engine
{
    /// <summary>
    /// This class will be basically a beam, when created it will be used by a turret,
    /// it will hit an enemy turret and turn it off for its lifetime.
    /// </summary>
    class Laser
    {
        bool disabled = false;


        ParticleEmitter2D laserStart;
        ParticleEmitter2D laserSparks;
        ParticleEmitter2D laserEnd;

        Texture2D texture;
        Texture2D textureOverlay;

        Vector2 position;
        Vector2 previousPosition;

        Vector2 targetPosition;
        Vector2 overlayScale;

        float angle;
        float previousAngle;

        Enemy enemy;//this is the enemy that was hit

        Director director;

        int counter;
        int limit = 50;
        int dCounter;//damage time tracking
        int dLimit = 300;
        int power = 2;
        bool isOn = false;

        float maxDistance = 1300;

        Mirror sourceMirror;//if created by a mirror that means it is outgoing
        Color color = Color.White;//cause it will be creepy to always be blue

        /// <summary>
        /// This is the construvctor that will be used when the object is responsible
        /// for loading, drawing, and being killed
        /// </summary>
        /// <param name="p">the position this laser will be fired from/placed at</param>
        /// <param name="a">the angle of fire</param>
        /// <param name="d">the director reference so we can utilize its functionallity</param>
        public Laser(Vector2 p, float a, Director d)
        {
            position = p;
            director = d;
            angle = a + MathHelper.ToRadians(90);
            // The finder starts at the muzzle, and update() moves it in steps until it hits
            // something or passes maxDistance.
            finder.send(position, angle);
            maxFinder.send(position, angle);
            // Only this value is raised here; send() sets speed back to 50 and move() always steps
            // 50 units, so this assignment does not change how far either finder travels per
            // update.
            maxFinder.speed = 4000;//super speeed :)
        }

        public Laser(Vector2 p, float a, Director d, Mirror m)
        {
            position = p;
            director = d;
            sourceMirror = m;
            angle = a + MathHelper.ToRadians(90);
            finder.send(position, angle);
            maxFinder.send(position, angle);
            maxFinder.speed = 4000;//super speeed :)
        }

        public void setPosition(Vector2 p, float a)
        {
            position = p;
            angle = a + MathHelper.ToRadians(90);
        }

        /// <summary>
        /// this sends a laser as a bounce from an input position and rotation
        /// </summary>
        /// <param name="p">the position the bounce will start at</param>
        /// <param name="angle">the angle the bounce will start at</param>
        public void mirrorSet(Vector2 p, float angle)
        {
            // The bounce direction goes straight to send(), so it does not get the 90 degree
            // offset that the constructors and setPosition() add.
            position = p;
            maxFinder.send(p, angle);
            finder.isIdle = true;//so it doesnt move

            Vector2 distance = new Vector2();

            // The finder is stepped until it lies maxDistance from the bounce point p.
            do
            {
                maxFinder.update();
                // Only Length() of this vector is compared, so its sign and direction do not
                // matter here.
                distance = getDistance(position, maxFinder.finderPosition);
            }
            while (distance.Length() < maxDistance);

            targetPosition = maxFinder.finderPosition;
        }

        /// <summary>
        /// The finder is used to check collision with enemies its so we can end the laser when it collides
        /// with an enemy, the maFinder is used to render how far the laser goes so we can apply 
        /// a target position properly
        /// 
        /// </summary>
        #region variables for locating a target
        Finder finder = new Finder();
        /// <summary>
        /// maxFinder ignores collisions and only measures the full beam length, while finder stops
        /// at the first enemy or mirror.
        /// </summary>
        Finder maxFinder = new Finder();
        #endregion

        public void load(ContentManager content)
        {
            #region textures
            texture = content.Load<Texture2D>("Sprites//Projectiles//Laser");
            textureOverlay = content.Load<Texture2D>("Sprites//Projectiles//Laser2");
            #endregion

            #region emitters
            laserStart = new ParticleEmitter2D("ParticleSettings\\LaserFire", 2, content);
            laserSparks = new ParticleEmitter2D("ParticleSettings\\LaserFire", 1, content);
            laserEnd = new ParticleEmitter2D("ParticleSettings\\LaserHit", 2, content);
            #endregion
        }


        public void on()
        {
            disabled = false;
            isOn = true;
            MainData.soundBank.PlayCue("laser");//it doesnt play if its only played when first shot
            // update() has to run before the emitters are fed, so targetPosition already holds the
            // end point they spawn at and draw toward.
            update();//we need to update to get location
            laserStart.Update(director.getGameTime());
            laserEnd.Update(director.getGameTime());
            laserSparks.Update(director.getGameTime());

            laserStart.AddParticles(position);
            laserEnd.AddParticles(targetPosition);


            laserSparks.AddParticlesInLine(position, targetPosition);
            //update the comparers
            previousPosition = position;
            previousAngle = angle;
        }


        public void off()
        {
            isOn = false;
        }

        /// <summary>
        /// this sets up a finder to find the max distance, then it sets the target position
        /// to that position.
        /// 
        /// NEW UPDATED FEATURE TO CHECK FOR ENEMIES, so laser reacts upon them and stop when hits an enemy
        /// </summary>
        public void update()
        {
            // Damage runs every update, even between finder rescans, so an enemy found earlier
            // keeps taking damage until the finder is relaunched or position or angle changes.
            damageEnemy();//this checks our laser for damage

            #region This sets a time limit to when the laser will update
            // The finder is relaunched from the muzzle about every 51 updates, which lets the beam
            // shorten again onto an enemy that moved into its path, and drops the enemy that may
            // have moved out of it.
            if (counter > limit)
            {
                //updates
                finder.send(position, angle);
                enemy = null;

                counter = 0;
            }
            else
                counter++;

            finder.update();
            // Collisions are checked after each step, so an enemy or mirror thinner than the 50
            // unit step can be passed over between two checks.
            checkCollisions(finder);
            #endregion
            //this stops checking if the distance is past the maxDistance
            if (!finder.isIdle && getDistance(position, finder.finderPosition).Length() > maxDistance)
            {
                targetPosition = finder.finderPosition;
                finder.isIdle = true;
            }
            //this updates when position or angle changes that wayit is not needed to wait
            if (position != previousPosition || angle != previousAngle)
            {
                // Moving or turning drops the current target, so damage stops until a later finder
                // step hits an enemy again.
                enemy = null;

                maxFinder.send(position, angle);
                // Idling the finder here means no new hit can be found until the counter above
                // relaunches it.
                finder.isIdle = true;

                Vector2 distance = new Vector2();

                // This runs the whole sweep in one frame: 1300 units at 50 units per step takes
                // about 26 iterations.
                do
                {
                    maxFinder.update();
                    distance = getDistance(position, maxFinder.finderPosition);
                }
                while (distance.Length() < maxDistance);

                targetPosition = maxFinder.finderPosition;
            }

            updateColor();
        }

        /// <summary>
        /// this updates colors of some effects in the laser
        /// </summary>
        private void updateColor()
        {
            // Red and green are randomised each frame while blue stays 255, which makes the beam
            // flicker between pale colours.
            color.R = (byte)director.getRandom().Next(100, 250);
            color.G = (byte)director.getRandom().Next(100,250);

            overlayScale.X = 0.4f - (float)director.getRandom().NextDouble() / 5;
            // The overlay scale follows the beam length minus up to 1/12, so it stays about as
            // long as the beam while jittering a little.
            overlayScale.Y = getScaleStretch().X - (float)director.getRandom().NextDouble() / 12;
        }

        private void checkCollisions(Finder f)
        {
            // Every attackable enemy is tested, so when several overlap the finder the last one in
            // the list becomes the target.
            foreach (Enemy t in director.getEnemys())
            {
                if (t.isAttackable())//this way it only checks enemys that are on the map
                {
                    if (f.hitBox.Intersects(t.getHitBox()))
                    {
                        //it collides so end it
                        f.isIdle = true;
                        targetPosition = f.finderPosition;
                        enemy = t;//here
                        // f is a struct passed by value, so writing it back is what stores the
                        // stopped, idle state in the field.
                        finder = f;//update the real finder with the new location

                    }
                }
            }


            checkMirrors(f);
        }

        private void checkMirrors(Finder f)
        {
            foreach (Turret m in director.getTurrets())
            {
                if (m is Mirror)
                {
                    if (f.hitBox.Intersects(m.getHitBox()))
                    {
                        // A laser that came out of a mirror skips that mirror, so the new beam
                        // does not stop at its own start point.
                        if (sourceMirror != null)
                        {
                            if (!sourceMirror.Equals(m))
                            {
                                f.isIdle = true;
                                // The mirror is switched on every step that the finder overlaps
                                // it.
                                ((Mirror)m).on();
                                targetPosition = f.finderPosition;
                                finder = f;
                            }
                            
                        }
                        
                        else
                        {
                            f.isIdle = true;
                            ((Mirror)m).on();
                            targetPosition = f.finderPosition;
                            finder = f;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// This function damages the enemy
        /// </summary>
        public void damageEnemy()
        {
            // A hit lands only after more than 300 updates, dealing power (2) once; the counter
            // resets only when there is an enemy, so a new target is hit on the next call.
            if (dCounter > dLimit)
            {
                if (enemy != null)
                {
                    enemy.damageEnemy(power);
                    dCounter = 0;
                }
            }
            else
            {
                dCounter++;
            }
        }
        /// <summary>
        /// This will return the distance from one vector to another
        /// </summary>
        private Vector2 getDistance(Vector2 position, Vector2 targetPosition)
        {
            return targetPosition - position;
        }
        /// <summary>
        /// this finds out the scale needed to the stretch the laser from the start position to the end position.
        /// to make the laser beam look like it is a beam from start to end.
        /// </summary>
        private Vector2 getScaleStretch()
        {
            Vector2 value = new Vector2();
            // The texture is stretched along its height: a 650 unit beam with a 130 pixel tall
            // texture gives a scale of 5.
            value.X = getDistance(position, targetPosition).Length() / texture.Height;
            
            //this gets the distance (length) and selects the x portion, which is the initial laser needed to stretch
            //then we need to divide it by the height of the texture 

            return value;
        }

        /// <summary>
        /// this finds the rotation so we can rotate the beam to be in the position we want.
        /// </summary>
        private float getRotation()
        {
            float result;

            float a = targetPosition.X - position.X;
            float b = targetPosition.Y - position.Y;

            result = (float)Math.Atan2(b,a);
            // Subtracting 90 degrees turns the texture's vertical axis to point along the beam.
            result -= MathHelper.ToRadians(90);
            return result;
        }

        /// <summary>
        /// this function calculates how much the overlay must stretch
        /// </summary>
        private Vector2 overlayStretch()
        {
            Vector2 value = Vector2.Zero;
            value.X = 0.3f;
            value.Y = getScaleStretch().X;
            // These last two assignments replace the values set above, so the result is only
            // random noise.
            value.X = (float)director.getRandom().NextDouble() / 2;
            value.Y = (float)director.getRandom().NextDouble() / 10;

            return value;
        }

        /// <summary>
        /// this draws the texture in the start position and stretched out to the end position
        /// </summary>
        public void draw(SpriteBatch sb)
        {
            if (!disabled && isOn)
            {
                #region draws the laser with additive blend
                // The batch is restarted with additive blend so the beam and particles brighten
                // what is under them, then restarted with defaults so later draws keep the
                // caller's default state.
                sb.End();
                sb.Begin(SpriteSortMode.Deferred, BlendState.Additive);

                
                    // The sprite is drawn at the beam midpoint with a centred origin, so it
                    // stretches evenly toward both ends.
                    sb.Draw(texture, position + getDistance(position, targetPosition) / 2,
                        null, color, getRotation(),
                        new Vector2(texture.Width, texture.Height) / 2, new Vector2(0.3f, getScaleStretch().X),//stretch it on the Y axis to meet target position 
                        SpriteEffects.None, 1.0f);

                    sb.Draw(textureOverlay, position + getDistance(position, targetPosition) / 2, null, color,
                       getRotation(), new Vector2(texture.Width, texture.Height) / 2, overlayScale, SpriteEffects.None,
                       1.0f);
                


                laserStart.Draw(ref sb);
                laserEnd.Draw(ref sb);
                laserSparks.Draw(ref sb);
                

                sb.End();
                sb.Begin();
                #endregion
            }
            // Draw sets disabled and on() clears it, so the beam shows only in frames where on()
            // ran before draw.
            disabled = true;
        }


        #region Struct
        /// <summary>
        /// This struct is used to check for collision with objects in the game, it moves from the projectiles position to that position
        /// for as long as it needs
        /// 
        /// this struct is used to find a suitable target, this is a fake projectile that checks for target
        /// </summary>
        
        public struct Finder
        {
            public void send(Vector2 p, float angle)
            {
                isIdle = false;
                finderPosition = p;
                // Facing is turned half a turn here, and move() subtracts the direction, so the
                // two reversals cancel.
                rotation = angle + MathHelper.ToRadians(180);
                speed = 50;//slow because we need to find target
                hitBox.Width = 32;
                hitBox.Height = 32;
            }

            public void update()
            {
                if (!isIdle)
                {
                    move();

                }

            }
            private void move()
            {
                Vector2 direction;
                Vector2 normalized = new Vector2(0, -1);//it looks like it goes this direction, we rotate with the angle

                Matrix transform;

                transform = Matrix.CreateRotationZ(rotation);

                direction = Vector2.Transform(normalized, transform);

                // The step is always 50 units; the speed field is not read.
                direction = direction * 50;

                finderPosition += -direction;//move the finder along with the speed given

                // The hit box corner tracks the finder position, so the 32 by 32 box lies to the
                // lower right of the ray point.
                hitBox.X = (int)finderPosition.X;
                hitBox.Y = (int)finderPosition.Y;
            }
            public Vector2 finderPosition;
            public float rotation;
            public float speed;
            public Rectangle hitBox;
            public bool isIdle;
        }
        #endregion
    }
}
