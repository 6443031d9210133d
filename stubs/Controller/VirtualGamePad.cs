// Stand-in for an Xbox 360 controller: an SDL virtual game controller in the game's own process, which MonoGame
// reports through GamePad.GetState. Create it after the Game is constructed (SDL is started then).
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Stubs
{
    public class VirtualGamePad
    {
        public enum Axis { LeftX, LeftY, RightX, RightY, LeftTrigger, RightTrigger }

        // SDL's game controller button order.
        static readonly Buttons[] order = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton,
            Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        const string SDL = "libSDL2-2.0.so.0";
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        readonly IntPtr m_joystick;

        public VirtualGamePad()
        {
            // Type 1 is a game controller: 6 axes, 15 buttons, no hats.
            m_joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            if (m_joystick == IntPtr.Zero)
                throw new InvalidOperationException("SDL could not attach a virtual controller");
        }

        public void SetButton(Buttons button, bool pressed)
        {
            SDL_JoystickSetVirtualButton(m_joystick, Array.IndexOf(order, button), (byte)(pressed ? 1 : 0));
        }

        /// <summary>value as GamePadState reports it: sticks -1..1 (up is +Y), triggers 0..1.</summary>
        public void SetAxis(Axis axis, float value)
        {
            int raw = axis >= Axis.LeftTrigger ? (int)(value * ushort.MaxValue) + short.MinValue
                : (int)((axis == Axis.LeftY || axis == Axis.RightY ? -value : value) * short.MaxValue);
            SDL_JoystickSetVirtualAxis(m_joystick, (int)axis, (short)Math.Clamp(raw, short.MinValue, short.MaxValue));
        }
    }
}
