/*
 * An enemy carrying two pods, one in the row above it and one in the row below, which it spawns
 * itself through the director on its first update. Each update keeps the pods' slow state in step
 * with its own, drops its health to 5 once both pods are dead, feeds a flame particle jet at its
 * position and forces its hit box width to 210. Drawing puts poles to living pods first, then the
 * body, flipped when it moves left, then the force field and the flame jet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using EZFX_40.EZFX2D;

namespace evdaNor.Engine
{
    class Carrier : Enemy
    {
        ParticleEmitter2D flameJet;

        Texture2D poleTextureUp;

        Texture2D poleTextureBottom;

        CarrierPod topPod;

        CarrierPod bottomPod;

        /// <summary>
        /// Offset from the carrier's position at which flame particles are emitted each update.
        /// </summary>
        Vector2 jetPosition = new Vector2(32f, 32f);

        public Carrier(Director d)
            : base(d)
        {
            director = d;

            texturePath = "Sprites//Mobs//Carrier";

            // A negative speed means it moves left; drawing and pod placement both branch on the
            // sign of xSpeed.
            xSpeed = -0.1f;

            setHealth(40);

            setEnemyDirection();
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);

            textureForceField = content.Load<Texture2D>(forceFieldPath);

            flameJet = new ParticleEmitter2D(".\\ParticleSettings\\JetFlame", 1, content);

            poleTextureUp = content.Load<Texture2D>("Sprites//Mobs//PoleUp");

            poleTextureBottom = content.Load<Texture2D>("Sprites//Mobs//PoleBottom");

        }

        public override void localUpdate()
        {
            updatePods();

            flameJet.Update(director.getGameTime());

            flameJet.AddParticles(new Vector2(position.X + jetPosition.X, jetPosition.Y + position.Y));

            // The width is reset every update, so any other change to hitBox.Width lasts only
            // until this runs.
            if (hitBox.Width != 210)
            {
                hitBox.Width = 210;
            }
        }


        private void updatePods()
        {
            // setPods must run before the dead checks below, because the pods stay null until it
            // has run once.
            setPods();

            // With both pods gone, a carrier above 6 health is cut to 5; for example, health 40
            // with both pods dead becomes 5, while health of 6 or less is left alone.
            if (health > 6 && topPod.getIsDead() && bottomPod.getIsDead())
            {
                health = 5;
            }

            // While the carrier's slowCounter is under slowLimit, both pods are slowed too;
            // otherwise both run at normal speed.
            if (slowCounter < slowLimit)
            {
                topPod.slowEnemy();

                bottomPod.slowEnemy();
            }
            else
            {
                topPod.normalSpeed();

                bottomPod.normalSpeed();
            }
        }

        private void setPods()
        {
            // Only the first call spawns pods; later calls leave them as they are, even once they
            // are dead.
            if (topPod == null)
            {
                topPod = new CarrierPod(director, this);

                bottomPod = new CarrierPod(director, this);

                // A carrier moving left places its pods one column further along, at column + 1.
                if (xSpeed > 0f)
                {
                    director.spawnEnemey(topPod, column, row - 1);

                    director.spawnEnemey(bottomPod, column, row + 1);
                }
                else
                {
                    director.spawnEnemey(topPod, column + 1, row - 1);

                    director.spawnEnemey(bottomPod, column + 1, row + 1);
                }
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            drawPoles(spriteBatch);

            if (xSpeed > 0f)
            {
                spriteBatch.Draw(texture, position, null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, 
                    MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.None, 1f);
            }
            else
            {
                spriteBatch.Draw(texture, position, null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS,
                    MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.FlipHorizontally, 1f);
            }

            drawForceField(spriteBatch);

            flameJet.Draw(ref spriteBatch);
        }

        /// <summary>
        /// Checks for null because draw can run before the first update has created the pods.
        /// </summary>
        private void drawPoles(SpriteBatch sb)
        {
            if (topPod != null)
            {
                if (!topPod.getIsDead())
                {
                    // When moving right, the pole is drawn 30 pixels right of the pod and
                    // unflipped; when moving left, it sits at the pod's X and is flipped.
                    if (xSpeed > 0f)
                    {
                        sb.Draw(poleTextureUp, new Vector2(topPod.getPosition().X + 30f, topPod.getPosition().Y + 35f),
                            null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE,
                            SpriteEffects.None, 1f);
                    }
                    else
                    {
                        sb.Draw(poleTextureUp, new Vector2(topPod.getPosition().X, topPod.getPosition().Y + 35f), null, Color.White,
                            MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.FlipHorizontally, 
                            1f);
                    }
                }
            }

            if (bottomPod != null)
            {
                if (!bottomPod.getIsDead())
                {
                    if (xSpeed > 0f)
                    {
                        // The bottom pole takes its X from the bottom pod but its Y from the
                        // carrier, 35 pixels below the carrier's position.
                        sb.Draw(poleTextureBottom, new Vector2(bottomPod.getPosition().X + 30f, position.Y + 35f), 
                            null, Color.White, MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, 
                            SpriteEffects.None, 1f);
                    }
                    else
                    {
                        sb.Draw(poleTextureBottom, new Vector2(bottomPod.getPosition().X, position.Y + 35f), null, Color.White, 
                            MinimumThresholds.MINIMUM_ROTATION, new Vector2(MinimumThresholds.NO_XPOS, MinimumThresholds.NO_YPOS), MinimumThresholds.NO_SCALE, SpriteEffects.FlipHorizontally,
                            1f);
                    }
                }
            }
        }
    }
}
