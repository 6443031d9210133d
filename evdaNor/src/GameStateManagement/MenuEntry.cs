using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using evdaNor.Engine;


namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;

        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;

        /// <summary>
        /// The position at which the entry is drawn. This is set by the MenuScreen
        /// each frame in Update.
        /// </summary>
        Vector2 position;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Selected;
      

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // With no subscribers the event is null, so raising it unchecked would throw.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }


        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                      GameTime gameTime)
        {
            // Fade the selection effect in while the entry is selected, out otherwise.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // fadeSpeed is four times the elapsed seconds, so a full fade in or out takes 0.25 s.
            // The result is clamped to 0..1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }



        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected,
                                                    GameTime gameTime)
        {
            // Draw the selected entry in wheat, otherwise grey.
            Color color = isSelected ? Color.Wheat : new Color(183, 183, 183);

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;

            // The range is 0..2 with a period of about 1.05 s (2π / 6).
            float pulsate = (float)Math.Sin(time * 6) + 1;

            // Unselected entries stay at 1.2; fully selected ones pulse between 1.2 and 1.3.
            float scale = 1.2f + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color *= screen.TransitionAlpha;

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;
           

            // Half the line spacing vertically: position marks the left edge at the middle of the
            // line.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);


            TextManager.drawTextBorder(font, spriteBatch, text, Color.Black, color, scale, 0, position, origin);

        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            ScreenManager screenManager = screen.ScreenManager;
            SpriteFont font = screenManager.Font;

            // Unscaled line spacing, independent of the 1.2+ draw scale.
            return font.LineSpacing;
        }

        /// <summary>
        /// Queries how wide the entry is, used for centering on the screen.
        /// </summary>
        public virtual int GetWidth(MenuScreen screen)
        {
            ScreenManager screenManager = screen.ScreenManager;
            SpriteFont font = screenManager.Font;

            // Measures the current Text unscaled, so changing Text changes centring.
            return (int)font.MeasureString(Text).X;
        }

        #endregion

    }
}
