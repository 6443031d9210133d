using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace evdaNor.Engine
{
    /// <summary>
    /// The floating texts over the field (points won and lost, the exploder's countdown), and the
    /// outlined text drawing that the screens share.
    /// </summary>
    class TextManager
    {
        struct FloatingText
        {
            public string text;
            public Vector2 position;
            public Color color;
            public int life;
        }

        /// <summary>
        /// Updates a text stays up, rising and fading as it goes.
        /// </summary>
        const int textLife = 40;

        Director director;
        SpriteFont font;
        List<FloatingText> texts = new List<FloatingText>();

        public TextManager(Director d)
        {
            director = d;
        }

        public void load(ContentManager content)
        {
            font = content.Load<SpriteFont>("Fonts//LargeFont");
        }

        public void addPoints(string text, Vector2 position)
        {
            addText(text, position, Color.Gold);
        }

        public void addNegativePoints(string text, Vector2 position)
        {
            addText(text, position, Color.Red);
        }

        void addText(string text, Vector2 position, Color color)
        {
            FloatingText t = new FloatingText();
            // Texts start over the middle of the 70x70 sprite whose corner is given.
            t.position = position + new Vector2(35, 35);
            t.text = text;
            t.color = color;
            t.life = textLife;
            texts.Add(t);
        }

        public void update()
        {
            // Walked backwards so finished texts can be removed in place.
            for (int i = texts.Count - 1; i >= 0; i--)
            {
                FloatingText t = texts[i];
                t.life--;
                t.position.Y -= 0.5f;

                if (t.life <= 0)
                    texts.RemoveAt(i);
                else
                    texts[i] = t;
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            foreach (FloatingText t in texts)
            {
                float fade = (float)t.life / textLife;
                drawTextBorder(font, spriteBatch, t.text, Color.Black * fade, t.color * fade, 0.5f, 0, t.position);
            }
        }

        /// <summary>
        /// Draws outlined text centred on position.
        /// </summary>
        public static void drawTextBorder(SpriteFont font, SpriteBatch sb, string text, Color backColor, Color frontColor, float scale, float rotation, Vector2 position)
        {
            drawTextBorder(font, sb, text, backColor, frontColor, scale, rotation, position, font.MeasureString(text) / 2);
        }

        /// <summary>
        /// Draws outlined text about the given origin: four copies in the back colour, offset
        /// diagonally by one scaled pixel, then the front colour on top.
        /// </summary>
        public static void drawTextBorder(SpriteFont font, SpriteBatch sb, string text, Color backColor, Color frontColor, float scale, float rotation, Vector2 position, Vector2 origin)
        {
            sb.DrawString(font, text, position + new Vector2(1 * scale, 1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(-1 * scale, -1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(-1 * scale, 1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(1 * scale, -1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);

            sb.DrawString(font, text, position, frontColor, rotation, origin, scale, SpriteEffects.None, 1);
        }
    }
}
