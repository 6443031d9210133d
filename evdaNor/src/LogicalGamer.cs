using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
/// <summary>
/// Defines the logical gamertags used by a game. By referring to gamertags logically, you allow
/// players to change which gamertag corresponds with logical gamer index 1 (One) while a game is still
/// active.
/// </summary>
public static class LogicalGamer
{
    /// <summary>
    /// Starts as the identity mapping, logical One to PlayerIndex.One and so on.
    /// </summary>
    static readonly PlayerIndex[] playerIndices = 
            {
                PlayerIndex.One,
                PlayerIndex.Two,
                PlayerIndex.Three,
                PlayerIndex.Four,
            };

    public static PlayerIndex GetPlayerIndex(LogicalGamerIndex index)
    {
        return playerIndices[(int)index];
    }

    public static void SetPlayerIndex(LogicalGamerIndex gamerIndex, PlayerIndex playerIndex)
    {
        // Rewrites the shared table, so every later GetPlayerIndex sees the new mapping. An index
        // outside 0..3 throws.
        playerIndices[(int)gamerIndex] = playerIndex;
    }
}
