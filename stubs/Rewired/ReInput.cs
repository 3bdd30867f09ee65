// Stand-in for Rewired: ReInput.players, which hands out one Player per id.
using System.Collections.Generic;

namespace Rewired;

public static class ReInput
{
    public static PlayerHelper players { get; } = new();

    public class PlayerHelper
    {
        readonly Dictionary<int, Player> byId = new();

        public Player GetPlayer(int playerId)
        {
            if (!byId.TryGetValue(playerId, out Player player)) byId[playerId] = player = new Player();
            return player;
        }
    }
}
