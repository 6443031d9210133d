/*
 * Each update either adds one tick of reload or, once fully charged, tries to fire, then runs the
 * inherited contact check and resizes the charge bar from gunTimer. If no attackable enemy is in
 * its row, firing does nothing, so gunTimer stays at its limit and the row is tested again on the
 * next update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace evdaNor.Engine
{
    /// <summary>
    /// The cannon fires a PlasmaBall with a sound cue and draws a charge bar that fills as gunTimer
    /// approaches gunLimit.
    /// </summary>
    class BasicTurret : Turret
    {
        Texture2D charge;

        Rectangle chargeRectangle = new Rectangle();

        public BasicTurret(Director d)
            : base(d)
        {
            director = d;
            texturePath = "Sprites//Turrets//BasicTurret";
            iconPath = texturePath;

            reloadSpeed = 1;
            name = "Cannon";
        }

        public void setUp(int x, int y)
        {
            xTile = x;
            yTile = y;

            position = director.tiles[x, y].getPosition();

            // Starts the charge source rectangle at the full 70x70 tile.
            chargeRectangle.X = 0;
            chargeRectangle.Y = 0;
            chargeRectangle.Width = 70;
            chargeRectangle.Height = 70;
        }

        public void setPosition(Vector2 p)
        {
            position = p;
        }


        public override void load(ContentManager content)
        {
            texture = content.Load<Texture2D>(texturePath);

            charge = content.Load<Texture2D>("Sprites//Turrets//CannonCharge");
        }

        public override void update()
        {
            if (gunTimer >= gunLimit)
            {
                firePlasma();
            }
            else
            {
                gunTimer = gunTimer + reloadSpeed;
            }

            checkCollisions();

            updateCharge();

        }

        private void firePlasma()
        {
            if (isEnemyThere())
            {
                MainData.soundBank.PlayCue("BasicTurretFire");
                PlasmaBall n = new PlasmaBall(director, position);
                n.load(director.getContent());
                director.addProjectile(n);
                // The timer resets only after a shot is actually made, which starts a 400-update
                // reload at reloadSpeed 1.
                gunTimer = 0;
            }
        }

        private void updateCharge()
        {
            // The bar width is the charge texture width less 10, scaled by gunTimer/400; at
            // gunTimer 200 it is half of that. The starting gunTimer of 6000 falls through to the
            // else branch, so a full 70-pixel bar shows before the first shot.
            if (gunTimer <= gunLimit)
            {
                chargeRectangle.Height = 70;
                float percent = (float)gunTimer / gunLimit;
                chargeRectangle.Width = (int)((charge.Width - 10) * percent);
            }
            else
            {
                chargeRectangle.Height = 70;
                chargeRectangle.Width = 70;
            }
        }


        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
            drawCharge(spriteBatch);
        }

        private void drawCharge(SpriteBatch spriteBatch)
        {
            // This switches the shared batch to additive blending for the bar and then reopens it
            // with default settings, so it must be called between the caller's Begin and End.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            spriteBatch.Draw(charge, position, chargeRectangle, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);

            spriteBatch.End();
            spriteBatch.Begin();
        }

    }
}
