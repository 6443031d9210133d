// Stand-in for the Xbox LIVE services component. As the console's services also bring the controllers, it adds a
// KeyboardGamePad (keyboard -> virtual Xbox 360 controller) when no controller is connected.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }

        public override void Initialize()
        {
            // Game's constructor has started SDL's joystick subsystem; a real pad keeps PlayerIndex.One.
            if (Stubs.VirtualGamePad.SDL_NumJoysticks() == 0)
                Game.Components.Add(new Stubs.KeyboardGamePad(Game));
            base.Initialize();
        }
    }
}
