// Stand-in for a player's Xbox 360 controller: starts the real game with a KeyboardGamePad, so that the keyboard
// plays it where no controller is connected.
using evdaNor;

namespace Stubs
{
    static class Program
    {
        static void Main()
        {
            using (Game1 game = new Game1())
            {
                // SDL is started by the Game's constructor, so the virtual controller is attached after it.
                game.Components.Add(new KeyboardGamePad(game));
                game.Run();
            }
        }
    }
}
