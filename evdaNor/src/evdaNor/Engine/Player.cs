using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace evdaNor.Engine
{
    /// <summary>
    /// The player's cursor on the field and the turrets the player holds. The D-pad or left stick
    /// moves the cursor, A opens an asteroid or places the selected turret, the shoulder buttons
    /// step through the turrets and the triggers turn a mirror under the cursor.
    /// </summary>
    class Player
    {
        Director director;
        Texture2D texture;
        Vector2 position;
        int x, y;

        List<Turret> turrets = new List<Turret>();
        TurretSelect turretSelect;
        InputHelper input = new InputHelper();

        public Player(Director d)
        {
            director = d;
            turretSelect = new TurretSelect(this);
        }

        public int getX()
        {
            return x;
        }

        public int getY()
        {
            return y;
        }

        /// <summary>
        /// The Director snaps the cursor to the tile under it every update.
        /// </summary>
        public void setPosition(Vector2 p)
        {
            position = p;
        }

        public List<Turret> getTurrets()
        {
            return turrets;
        }

        public Turret getSelectedTurret()
        {
            return turretSelect.getSelectedTurret();
        }

        public void load(ContentManager content)
        {
            texture = content.Load<Texture2D>("Sprites//Cursor");
            turretSelect.load(content);
        }

        public void update()
        {
            input.Update();
            // Brought in step with the turret list before anything reads the selection.
            turretSelect.update();

            moveCursor();

            if (input.IsNewPress(Buttons.A))
            {
                useTile();
            }

            if (input.IsNewPress(Buttons.LeftShoulder))
            {
                turretSelect.left();
            }

            if (input.IsNewPress(Buttons.RightShoulder))
            {
                turretSelect.right();
            }

            turnMirror();
        }

        private void moveCursor()
        {
            if (input.IsNewPress(Buttons.DPadLeft) || input.IsNewPress(Buttons.LeftThumbstickLeft))
                x--;
            if (input.IsNewPress(Buttons.DPadRight) || input.IsNewPress(Buttons.LeftThumbstickRight))
                x++;
            if (input.IsNewPress(Buttons.DPadUp) || input.IsNewPress(Buttons.LeftThumbstickUp))
                y--;
            if (input.IsNewPress(Buttons.DPadDown) || input.IsNewPress(Buttons.LeftThumbstickDown))
                y++;

            x = MathHelper.Clamp(x, 0, director.getWidth() - 1);
            y = MathHelper.Clamp(y, 0, director.getHeight() - 1);
        }

        private void useTile()
        {
            Tile tile = director.tiles[x, y];

            if (tile.hasRock())
            {
                tile.breakRock();
            }
            else if (turrets.Count > 0 && tile.isClear())
            {
                // The selection is read before placing, so the turret that went onto the field is
                // the one taken from the player.
                Turret t = getSelectedTurret();
                director.placeTower(x, y);
                turrets.Remove(t);
            }
            else
            {
                MainData.soundBank.PlayCue("Error");
            }
        }

        /// <summary>
        /// Holding a trigger keeps turning the mirror under the cursor.
        /// </summary>
        private void turnMirror()
        {
            foreach (Turret t in director.getTurrets())
            {
                if (t is Mirror && t.getX() == x && t.getY() == y)
                {
                    if (input.LeftTriggerPosition > 0.5f)
                        ((Mirror)t).moveAngleLeft();
                    if (input.RightTriggerPosition > 0.5f)
                        ((Mirror)t).moveAngleRight();
                }
            }
        }

        /// <summary>
        /// Read while a level's review shows: A continues, B goes back to the menu.
        /// </summary>
        public void playerReviewScreenUpdate()
        {
            input.Update();

            if (input.IsNewPress(Buttons.A))
            {
                director.reviewContinue();
            }
            else if (input.IsNewPress(Buttons.B))
            {
                director.reviewMenu();
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            turretSelect.draw(spriteBatch);
        }
    }
}
