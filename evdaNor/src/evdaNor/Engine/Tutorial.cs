/*
 * Runs a four-slide help overlay, then closes it through the Director. Each new A press advances
 * one slide, and a press on the last slide switches to fade-out. Fade-out stops reading input and
 * counts update ticks up to limit before calling director.endTutorial. draw layers a dim overlay,
 * the controls picture and a panel, then shows either the current slide with a Next marker or,
 * while fading out, the close image.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace evdaNor.Engine
{
    class Tutorial
    {

        Director director;
        Texture2D controls;
        Texture2D nextTexture;
        Vector2 nextPosition;
        Texture2D background;
        Texture2D fade;

        /// <summary>
        /// Top-left corner shared by the panel, the slides and the close image; the constructor
        /// places the Next marker relative to it.
        /// </summary>
        Vector2 position = new Vector2(200, 500);
        InputHelper input = new InputHelper();

        int timer;
        /// <summary>
        /// Number of update ticks the fade-out lasts before endTutorial is called.
        /// </summary>
        int limit = 100;

        Texture2D tut1;
        Texture2D tut2;
        Texture2D tut3;
        Texture2D tut4;
        Texture2D close;

        bool fadeOut = false;

        /// <summary>
        /// Index of the current slide, from 0 to 3.
        /// </summary>
        int helpSlide = 0;

        public Tutorial(Director d)
        {
            director = d;
            // The Next marker sits 730 pixels right of and 75 below the panel, at (930, 575) for
            // the default position.
            nextPosition = new Vector2(position.X + 730, position.Y + 75);
        }

        public void load(ContentManager content)
        {

            background = content.Load<Texture2D>("Sprites//Interface//tutBackground");
            nextTexture = content.Load<Texture2D>("Sprites//Interface//Next");

            controls = content.Load<Texture2D>("Sprites//Controlls");
            fade = content.Load<Texture2D>("Sprites//LevelFade");

            tut1 = content.Load<Texture2D>("Sprites//Interface//Help//tut1");
            tut2 = content.Load<Texture2D>("Sprites//Interface//Help//tut2");
            tut3 = content.Load<Texture2D>("Sprites//Interface//Help//tut3");
            tut4 = content.Load<Texture2D>("Sprites//Interface//Help//tut4");
            close = content.Load<Texture2D>("Sprites//Interface//Help//tutClose");

        }

        public void update()
        {

            if (fadeOut)
            {
                // Once timer reaches limit it stays there, and every later update calls
                // endTutorial.
                if (timer < limit)
                {
                    timer++;
                }
                else
                {
                    director.endTutorial();
                }
            }
            else
            {
                inputUpdate();
            }
        }

        private void inputUpdate()
        {
            // Input is polled only while not fading out, so A presses during the fade are ignored.
            input.Update();
            if (input.IsNewPress(Buttons.A))
            {
                next();

            }
        }

        private void next()
        {
            MainData.soundBank.PlayCue("Accept");
            // Slides 0 to 2 step forward; an A press on slide 3 starts the fade-out instead.
            if (helpSlide < 3)
            {
                helpSlide++;
            }
            else
            {
                fadeOut = true;
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(fade, Vector2.Zero, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            
            spriteBatch.Draw(controls, new Vector2(0, -30), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            
         
            spriteBatch.Draw(background, position, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);


            if (!fadeOut)
            {
                drawSlides(spriteBatch);



                // The Next marker is hidden on the last slide, where A starts the fade-out instead
                // of advancing.
                if (helpSlide < 3)
                {
                    spriteBatch.Draw(nextTexture, nextPosition, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                }
            }
            else
            {
                spriteBatch.Draw(close, position, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            }
          
        }

        private void drawSlides(SpriteBatch sb)
        {
            // tut1 is the default, so any index outside 0 to 3 still draws the first slide.
            Texture2D slide = tut1;

            if (helpSlide == 0)
            {
                slide = tut1;
            }
            else
            if (helpSlide == 1)
            {
                slide = tut2;
            }
            else
            if (helpSlide == 2)
            {
                slide = tut3;
            }
            else
            if (helpSlide == 3)
            {
                slide = tut4;
            }


            sb.Draw(slide, position, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            

        }



    }
}
