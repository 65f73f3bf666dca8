/*
 * Stores one ranking row (user id, nick, name, money, achievement, xp and vip) in private fields,
 * with a getter and setter for each. Player keeps lists of these for day, week and month. Setters
 * store values unchecked, so negative numbers or null names pass straight through.
 */
namespace UnityPluginForWindowsPhone
{
    public class Rank
    {
        private int userid;
        private string nick;
        private string name;
        private long money;
        private long achievement;
        private long xp;
        private long vip;
        /// <summary>
        /// Parameters run userid, nick, name, money, achievement, xp, vip. Callers must match this
        /// order exactly, because the four adjacent long parameters can be swapped without any
        /// compile error.
        /// </summary>
        public Rank(int userid, string nick, string name, long money, long achievement, long xp,long vip)
        {
            this.nick = nick;
            this.name = name;
            this.money = money;
            this.achievement = achievement;
            this.xp = xp;
            this.vip = vip;
            this.userid = userid;
        }
        public void setName(string name)
        {
            this.name=name;
        }
        public string getName()
        {
            return this.name;
        }
        public void setXp(long xp)
        {
            this.xp=xp;
        }
        public long getXp()
        {
            return this.xp;
        }
        public string getNick()
        {
            return this.nick;
        }
        public void setNick(string nick)
        {
            this.nick=nick;
        }
        public long getMoney()
        {
            return this.money;
        }
        public void setMoney(long money)
        {
            this.money=money;
        }
        public long getAchievement()
        {
            return this.achievement;
        }
        public void setAchievement(long achievement)
        {
            this.achievement=achievement;
        }
        public long getVip()
        {
            return this.vip;
        }
        public void setVip(long vip)
        {
            this.vip = vip;
        }
        public int getUserid()
        {
            return userid;
        }
        public void setUserid(int userid)
        {
            this.userid = userid;
        }
    }
}
