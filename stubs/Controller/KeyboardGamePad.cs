// Stand-in for a player's Xbox 360 controller: passes keyboard changes to a VirtualGamePad. The launcher in
// Program.cs adds it to the game. Its keys are ones the game does not read itself (the menus read Enter, Escape,
// Up and Down), so no key press counts twice.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Stubs
{
    public class KeyboardGamePad : GameComponent
    {
        static readonly Keys[] keys = { Keys.Space, Keys.Back, Keys.X, Keys.Y, Keys.Tab, Keys.P, Keys.W, Keys.S,
            Keys.A, Keys.D, Keys.Q, Keys.E };
        static readonly Buttons[] buttons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.Start,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.LeftShoulder, Buttons.RightShoulder };

        KeyboardState m_last;

        public VirtualGamePad Pad { get; private set; }

        public KeyboardGamePad(Game game) : base(game)
        {
            Pad = new VirtualGamePad();
        }

        public override void Update(GameTime gameTime)
        {
            // Edge-triggered: only a key going down or up touches the pad, so tests may press its buttons too.
            KeyboardState now = Keyboard.GetState();
            for (int i = 0; i < keys.Length; i++)
                if (now.IsKeyDown(keys[i]) != m_last.IsKeyDown(keys[i]))
                    Pad.SetButton(buttons[i], now.IsKeyDown(keys[i]));
            if (now.IsKeyDown(Keys.Z) != m_last.IsKeyDown(Keys.Z))
                Pad.SetAxis(VirtualGamePad.Axis.LeftTrigger, now.IsKeyDown(Keys.Z) ? 1 : 0);
            if (now.IsKeyDown(Keys.C) != m_last.IsKeyDown(Keys.C))
                Pad.SetAxis(VirtualGamePad.Axis.RightTrigger, now.IsKeyDown(Keys.C) ? 1 : 0);
            m_last = now;
        }
    }
}
