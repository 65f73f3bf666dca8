// Stand-in game server: a player's game against a virtual user, kept on the player's account (so it survives the app
// being closed, and a restart of the server) until it ends.
namespace GameServer
{
    public class VirtualGame
    {
        /// <summary>The virtual user's userid; the table's tour id and table id; the stake.</summary>
        public int virtualid;

        public int tourid;

        public int tableid;

        public long money;

        /// <summary>The solids 1..7 and stripes 9..15 still on the table at the last report after a shot.</summary>
        public bool[] balls = { true, true, true, true, true, true, true, true, true, true, true, true, true, true };

        /// <summary>0 while the game runs; then how it ended, as the client reported it (1..4, msg 75).</summary>
        public int outcome;
    }
}
