// Stand-in game server: a reward waiting for an account (the Player's vThuong entries).
namespace GameServer
{
    public class Reward
    {
        public int id;

        public long money;

        public long jewel;

        public string title;

        public string idimage;
    }
}
