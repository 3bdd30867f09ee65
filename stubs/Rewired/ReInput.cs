// Stand-in for Rewired: ReInput.players, which hands out one Player per id.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerHelper players { get; } = new PlayerHelper();

        public class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                Player player;
                if (!byId.TryGetValue(playerId, out player))
                {
                    player = new Player();
                    byId[playerId] = player;
                }
                return player;
            }
        }
    }
}
