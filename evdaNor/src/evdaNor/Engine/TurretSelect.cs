/*
 * Drives a carousel for choosing one of the player's turrets. update compares the player's turret
 * count with its own copy; when they differ, it rebuilds the icon list from each turret's name and
 * icon path and resets the highlight to the first entry. right and left move the highlight with
 * wrap-around, and getSelectedTurret returns the player's turret at that index. draw shows the
 * highlighted icon and its name in the centre and, when there are enough turrets, its neighbours
 * tilted and shrunk on each side. load must run before a rebuild, which loads icon textures
 * through the stored content manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace evdaNor.Engine
{
    class TurretSelect
    {

        /// <summary>
        /// One entry per player turret, in the same order as the player's list, so id matches the
        /// turret's position in that list.
        /// </summary>
        public struct TurretIcon
        {
            
            public Texture2D texture;
            public int id;
            public string name;
        }

        Texture2D iconOverlay;
        Texture2D background;
        Texture2D iconBack;

        Vector2 mainPosition = new Vector2(150, 20);

        List<TurretIcon> icons = new List<TurretIcon>();

        /// <summary>
        /// The player's turret count as of the last update; a mismatch triggers a rebuild.
        /// </summary>
        int turretCount;

        ContentManager content;
        Player player;

        /// <summary>
        /// Indexes both icons and the player's turret list. getSelectedTurret expects the list to
        /// hold at least highlightedTurret + 1 turrets.
        /// </summary>
        int highlightedTurret;

        SpriteFont font;

        public Turret getSelectedTurret()
        {            
            return player.getTurrets()[highlightedTurret];
        }

        public TurretSelect(Player p)
        {
            player = p;

        }

        public void load(ContentManager c)
        {
            content = c;
            iconOverlay = content.Load<Texture2D>("Sprites//IconOverlay");

            background = content.Load<Texture2D>("Sprites//Interface//SelectBackground");
            iconBack = content.Load<Texture2D>("Sprites//Interface//TurretSelectIcon");

            font = content.Load<SpriteFont>("Fonts//LargeFont");
        }

        private void loadIcon(TurretIcon t, string path)
        {
            t.texture = content.Load<Texture2D>(path);
        }

        /// <summary>
        /// Index of the icon shown on the right: the next one, wrapping from the last back to 0.
        /// With one turret or none it returns the highlight itself, which drawRightIcon treats as
        /// no neighbour. With three turrets and the highlight on 2, the result 3 wraps to 0.
        /// </summary>
        private int getRightIcon()
        {
            int result = this.highlightedTurret + 1;
            if (this.turretCount > 1)
            {
                if (result > this.turretCount - 1)
                {
                    result = 0;
                }
            }
            else
            {
                return this.highlightedTurret;
            }
            
            return result;
        }

        /// <summary>
        /// Index of the icon shown on the left: the previous one, wrapping from 0 to the last. It
        /// returns the highlight itself unless there are at least three turrets, so with two
        /// turrets only the right neighbour is drawn. With three turrets and the highlight on 0, -1
        /// wraps to 2.
        /// </summary>
        private int getLeftIcon()
        {
            int result = this.highlightedTurret - 1;

            if (getRightIcon() != this.highlightedTurret)
            {
            
                if (this.turretCount > 2)
                {
                    if (result < 0)
                    {
                        result = this.turretCount - 1;
                    }
                
            
                }
                else
                {
                    return this.highlightedTurret;
                }
            
            }
            else
            {
                return this.highlightedTurret;
            }
            

            return result;
        }

        public void right()
        {
            // The move sound plays only when there is more than one icon to move between.
            if (this.icons.Count > 1)
            {
                MainData.soundBank.PlayCue("MenuMove");
            }
            if (this.highlightedTurret < turretCount - 1)
            {
                this.highlightedTurret += 1;
            }
            else
            {
                this.highlightedTurret = 0;
            }
        }

        public void left()
        {
            if (this.icons.Count > 1)
            {
                MainData.soundBank.PlayCue("MenuMove");
            }
            if (this.highlightedTurret > 0)
            {
                this.highlightedTurret -= 1;
            }
            else
            {
                this.highlightedTurret = turretCount - 1;
            }
        }

        public void update()
        {
            // Icons are rebuilt before turretCount is updated, so the comparison uses the old
            // count. Any change in size, whether turrets were added or removed, sends the
            // highlight back to 0.
            if (turretCount != player.getTurrets().Count)
            {
                this.updateTurretList();
            }
            this.turretCount = player.getTurrets().Count;
        }

        public void updateTurretList()
        {
            icons.Clear();

            int c = 0;
            foreach (Turret t in player.getTurrets())
            {
                TurretIcon ti = new TurretIcon();
                ti.id = c;
                ti.name = t.getName();
                // Each icon texture is loaded by the path its turret reports, through the content
                // manager stored by load.
                ti.texture = content.Load<Texture2D>(t.getIconPath());
                c++;
                icons.Add(ti);
            }

            highlightedTurret = 0;
        }

        public void draw(SpriteBatch spriteBatch)
        {

            // Nothing is drawn while the player has no turrets, and icons are drawn only once the
            // list has been built.
            if (this.turretCount > 0)
            {

                spriteBatch.Draw(background, mainPosition, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

                if (this.icons.Count > 0)
                {
                    drawMiddleIcon(spriteBatch);
                    drawLeftIcon(spriteBatch);
                    drawRightIcon(spriteBatch);
                }
            }
        }

        private void drawMiddleIcon(SpriteBatch sb)
        {
            int x = 165;
            int y = 20;

            // The highlighted icon is drawn at full size, 130 pixels right of and 20 below the
            // panel origin. Its name is drawn at half scale at x offset 165.
            sb.Draw(icons[highlightedTurret].texture, new Vector2(mainPosition.X+130, mainPosition.Y + 20), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            TextManager.drawTextBorder(font, sb, icons[highlightedTurret].name,
            Color.Black, Color.Orange, 0.5f, 0.0f, new Vector2(mainPosition.X + x, mainPosition.Y + y));
        }

        private void drawRightIcon(SpriteBatch sb)
        {
            int x = 280;
            int y = 5;
            float sideScale = 0.6f;
            float sideRotation = MathHelper.ToRadians(60);

            if (getRightIcon() != highlightedTurret)
            {
                // The backing plate is rotated 60 degrees at full size. The icon over it has the
                // same rotation but is scaled to 0.6 and shifted 1 pixel right and 10 down.
                sb.Draw(iconBack, new Vector2(mainPosition.X + x, mainPosition.Y + y), null, Color.White, sideRotation, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                sb.Draw(icons[getRightIcon()].texture, new Vector2(mainPosition.X + x + 1, mainPosition.Y + y + 10), null, Color.White, sideRotation, new Vector2(0, 0), sideScale, SpriteEffects.None, 1);
            }
        }

        private void drawLeftIcon(SpriteBatch sb)
        {
            int x = 25;
            int y = 60;
            float sideScale = 0.6f;
            float sideRotation = MathHelper.ToRadians(-60);

            // Mirrors drawRightIcon with a -60 degree tilt and an offset of 25 by 60 from the
            // panel. It is skipped when getLeftIcon finds no separate neighbour.
            if (getLeftIcon() != highlightedTurret)
            {
                sb.Draw(iconBack, new Vector2(mainPosition.X + x, mainPosition.Y + y), null, Color.White, sideRotation, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                sb.Draw(icons[getLeftIcon()].texture, new Vector2(mainPosition.X + x + 10, mainPosition.Y + y - 10), null, Color.White, sideRotation, new Vector2(0, 0), sideScale, SpriteEffects.None, 1);
            }
        }




    }
}
