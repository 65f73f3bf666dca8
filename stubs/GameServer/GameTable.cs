// Stand-in game server: a table with its game, from the seating of both players to the end of the game.
namespace GameServer
{
    public class GameTable
    {
        public int tableId;

        /// <summary>The table: 0..6 the stakes of Handlers.Stakes, 7 all-in.</summary>
        public int tourid;

        /// <summary>The stake.</summary>
        public long money;

        /// <summary>Seat 1 (the host) and seat 2; against the virtual user, seat 2 is the virtual user (not an account).</summary>
        public Account[] players = new Account[2];

        public bool virtualuser;

        /// <summary>The seat (1 or 2) of the player who breaks.</summary>
        public int breaker;
    }
}
