/*
 * Holds one row of userid, nick, name, xp, achievement, ilogin and vip, set once in that parameter
 * order. Player keeps these in vFriends, which none of Player's constructors allocate.
 */
namespace UnityPluginForWindowsPhone
{
    public class friends
    {
        public int userid;

        public string nick;

        public string name;

        public long xp;

        public long achievement;

        public int ilogin;

        public long vip;

        public friends(int userid, string nick, string name, long xp, long achievement, int ilogin, long vip)
        {
            this.userid = userid;
            this.nick = nick;
            this.name = name;
            this.xp = xp;
            this.achievement = achievement;
            this.ilogin = ilogin;
            this.vip = vip;
        }
    }
}
