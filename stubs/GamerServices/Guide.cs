// Stand-in for the Xbox LIVE Guide: it answers unpaid. Trial mode stays on and nothing can be bought or signed into.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>Only a test's own code sets this; nothing in the game or the stubs does.</summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace (stand-in) for player " + player + ": nothing can be bought here");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Sign-in (stand-in), " + paneCount + " pane(s), online only " + onlineOnly + ": nothing to sign into here");
        }
    }

    public class GamerPrivilegeException : Exception { }
}
