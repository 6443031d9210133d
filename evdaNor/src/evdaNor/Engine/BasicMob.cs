/*
 * Defines a basic enemy that draws a sprite with a particle flame trailing from a fixed offset.
 * The constructor sets a slow negative horizontal speed and 5 health. load must run before
 * localUpdate or draw, because it creates the emitter. Each localUpdate advances the emitter and
 * emits at the mob's position plus the jet offset, and draw renders the flame after the sprite and
 * force field.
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
    class BasicMob : Enemy
    {
        #region data
                     
        /// <summary>
        /// Offset from the sprite's top-left corner to the flame origin; at position (100, 200) the
        /// particles start at (142, 232).
        /// </summary>
        Vector2 jetPosition = new Vector2(42, 32);
        //2D ParticleEmitter for the engine flame
        ParticleEmitter2D flameJet;
        


        #endregion

        #region methods
        public BasicMob(Director d) : base(d)

        {
            director = d;
            texturePath = "Sprites//Mobs//BasicMob";
            xSpeed = -0.1f;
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
            Vector2 flamepos = new Vector2((position.X + jetPosition.X), (jetPosition.Y + position.Y) );
            
            flameJet.AddParticles(flamepos);
            
            
            
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // The sprite is flipped for any speed of zero or below, so the default speed of -0.1
            // draws it flipped; only a positive speed draws it unflipped.
            if (xSpeed > 0)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0, new Vector2(0,0), 1.0f, SpriteEffects.None, 1.0f);
            }
            else
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.FlipHorizontally, 1.0f);
            }
            drawForceField(spriteBatch);
            flameJet.Draw(ref spriteBatch);
        }
        #endregion
    }
}
