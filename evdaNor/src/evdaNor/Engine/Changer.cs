/*
 * An enemy that jumps to a random neighbouring lane when its health changes, leaving an afterimage
 * at its old spot that fades out over the following updates. It also emits a flame-jet particle
 * stream from a fixed offset on its sprite. Enemy.update calls localUpdate once per frame, and
 * localUpdate runs the jet, then the lane check, then the blur fade. Only one afterimage exists at
 * a time, and a new jump waits until the current one has fully faded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using EZFX_40.EZFX2D;
namespace evdaNor.Engine
{
    class Changer : Enemy
    {
        int pastHealth;

        /// <summary>
        /// Loaded in load; localUpdate and draw use it, so load must run before the first update.
        /// </summary>
        ParticleEmitter2D flameJet;
        /// <summary>
        /// Offset from the enemy's top-left corner where jet particles are spawned.
        /// </summary>
        Vector2 jetPosition = new Vector2(32, 32);

        Texture2D blur;
        Vector2 blurPosition = new Vector2(3000, 3000);
        Color blurColor = Color.White;
        /// <summary>
        /// Starts above blurLimit, so no afterimage is drawn at spawn and the first hit can trigger
        /// a jump at once.
        /// </summary>
        int blurCounter = 600;
        int blurLimit = 500;


        public Changer(Director d)
            : base(d)
        {
            director = d;
            texturePath = "Sprites//Mobs//Changer";
            xSpeed = -.1f;
            health = 7;
            // Snapshot compared with health on each update; a difference means the enemy took
            // damage since the last update.
            pastHealth = health;
            setEnemyDirection();
        }

        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);
            textureForceField = content.Load<Texture2D>(forceFieldPath);
            blur = content.Load<Texture2D>("Sprites//Mobs//ChangerBlur");
            flameJet = new ParticleEmitter2D(@".\ParticleSettings\JetFlame", 1, content);
        }
        public override void localUpdate()
        {
            flameJet.Update(director.getGameTime());
            flameJet.AddParticles(new Vector2(position.X + jetPosition.X, jetPosition.Y + position.Y));
            changeLane();
            updateBlur();
        }

        private void changeLane()
        {
            
            // Damage taken while a blur is still fading never triggers a later jump, because
            // pastHealth is resynced below on every update.
            if (pastHealth != health && blurCounter >= blurLimit)
            {
                newBlur();
                MainData.soundBank.PlayCue("turretGain");
                // Next(100) gives 0 to 99, so 51 to 99 prefer moving up. At an edge row the move
                // is reversed, which keeps a row that starts within 0 to 4 inside that range.
                int ranIntA = director.getRandom().Next(100);
                if (ranIntA > 50)
                {
                    if (row > 0)
                        upLane();
                    else
                        downLane();

                }
                else
                {
                    if (row < 4)
                        downLane();
                    else
                        upLane();
                }
            }
            pastHealth = health;

        }

        private void newBlur()
        {
            blurCounter = 0;
            blurColor = Color.White;
            blurPosition = position;
        }
        private void updateBlur()
        {
            if (blurCounter < blurLimit)
            {
                blurCounter++;
                // Alpha falls linearly with the counter: at 250 of 500 it is 135, and at 500 it is
                // 10.
                float n = (float)blurCounter / blurLimit;
                blurColor.A = (byte)((250 - (n * 250)) + 10);
            }

        }

        private void upLane()
        {
            setLane(row - 1);
            row--;
        }

        private void downLane()
        {
            setLane(row + 1);
            row++;
        }

        private void setLane(int r)
        {
            // Row r maps to y = r*100 + 110, so row 2 gives 310, and X is kept. The hit box
            // catches up on the next move.
            setPosition(new Vector2(position.X, (r * 100) + 110));
        }
        public override void draw(SpriteBatch spriteBatch)
        {
             if (xSpeed > 0)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            }
            else
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.FlipHorizontally, 1f);
            }

            drawForceField(spriteBatch);
             flameJet.Draw(ref spriteBatch);
             // The afterimage needs additive blending, so the caller's batch is ended and a
             // default batch is begun again afterwards, leaving it open for the caller's later
             // draws and End.
             if (blurCounter < blurLimit)
             {
                 spriteBatch.End();
                 spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

                 if (xSpeed > 0)
                 {
                     spriteBatch.Draw(blur, blurPosition, null, blurColor, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
                 }
                 else
                 {
                     spriteBatch.Draw(blur, blurPosition, null, blurColor, 0f, new Vector2(0, 0), 1f, SpriteEffects.FlipHorizontally, 1f);
                 }
                 spriteBatch.End();
                 spriteBatch.Begin();
             }

        }



    }
}
