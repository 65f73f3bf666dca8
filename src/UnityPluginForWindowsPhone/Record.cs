/*
 * Holds one player's cumulative statistics in private fields with get/set pairs: wins, totals,
 * give-ups, consecutive wins, xp, ball totals, best money, achievement, tournament counts and
 * several per-shot counters. Player.getLevel reads getXp on each call, so setXp changes the level
 * reported next time. Nothing here derives, clamps or validates a value.
 */
namespace UnityPluginForWindowsPhone
{
    public class Record
    {
        private int win;

        private int total;

        private int giveup;

        private int winconsec;

        /// <summary>
        /// xp is a long while the win and tour counters are int. getLevel compares it against long
        /// thresholds.
        /// </summary>
        private long xp;

        private long totalball;

        private long bestmoney;

        private long achievement;

        private int wintour;

        private int totaltour;

        private int numballinhit2;

        private int numballinhit3;

        private int numballinhit4;

        private int numballinturn8;

        private int danhgotbi;

        private int danhhoibang;

        private int danhghepbi;

        /// <summary>
        /// Takes seventeen positional parameters, many of the same type, so callers must match this
        /// order exactly. The last three ints are danhgotbi, danhhoibang and danhghepbi, even
        /// though the body assigns danhghepbi before danhhoibang. wtour is stored as wintour.
        /// Swapping two adjacent int arguments compiles cleanly and silently stores the counts in
        /// the wrong fields.
        /// </summary>
        public Record(int win, int total, int giveup, int winconsec, long xp, long totalball, long bestmoney, long achievement, int wtour, int totaltour, int numballinhit2, int numballinhit3, int numballinhit4, int numballinturn8, int danhgotbi, int danhhoibang, int danhghepbi)
        {
            this.win = win;
            this.total = total;
            this.giveup = giveup;
            this.winconsec = winconsec;
            this.xp = xp;
            this.totalball = totalball;
            this.bestmoney = bestmoney;
            this.achievement = achievement;
            this.wintour = wtour;
            this.totaltour = totaltour;
            this.numballinhit2 = numballinhit2;
            this.numballinhit3 = numballinhit3;
            this.numballinhit4 = numballinhit4;
            this.numballinturn8 = numballinturn8;
            this.danhgotbi = danhgotbi;
            this.danhghepbi = danhghepbi;
            this.danhhoibang = danhhoibang;
        }

        public int getNumballinhit2()
        {
            return this.numballinhit2;
        }

        public void setNumballinhit2(int numballinhit2)
        {
            this.numballinhit2 = numballinhit2;
        }

        public int getNumballinhit3()
        {
            return this.numballinhit3;
        }

        public void setNumballinhit3(int numballinhit3)
        {
            this.numballinhit3 = numballinhit3;
        }

        public int getNumballinhit4()
        {
            return this.numballinhit4;
        }

        public void setNumballinhit4(int numballinhit4)
        {
            this.numballinhit4 = numballinhit4;
        }

        public int getNumballinturn8()
        {
            return this.numballinturn8;
        }

        public void setNumballinturn8(int numballinturn8)
        {
            this.numballinturn8 = numballinturn8;
        }

        public int getDanhgotbi()
        {
            return this.danhgotbi;
        }

        public void setDanhgotbi(int danhgotbi)
        {
            this.danhgotbi = danhgotbi;
        }

        public int getDanhhoibang()
        {
            return this.danhhoibang;
        }

        public void setDanhhoibang(int danhhoibang)
        {
            this.danhhoibang = danhhoibang;
        }

        public int getDanhghepbi()
        {
            return this.danhghepbi;
        }

        public void setDanhghepbi(int danhghepbi)
        {
            this.danhghepbi = danhghepbi;
        }

        public int getWintour()
        {
            return this.wintour;
        }

        public void setWintour(int wintour)
        {
            this.wintour = wintour;
        }

        public int getTotaltour()
        {
            return this.totaltour;
        }

        public void setTotaltour(int totaltour)
        {
            this.totaltour = totaltour;
        }

        /// <summary>
        /// The setters replace values rather than add to them. Incrementing a count means reading
        /// it first, as in setWin(getWin() + 1).
        /// </summary>
        public void setWin(int win)
        {
            this.win = win;
        }

        public void setTotal(int total)
        {
            this.total = total;
        }

        public void setGiveup(int giveup)
        {
            this.giveup = giveup;
        }

        public void setWinconsec(int winconsec)
        {
            this.winconsec = winconsec;
        }

        public void setXp(long xp)
        {
            this.xp = xp;
        }

        public void setAchievement(long achi)
        {
            this.achievement = achi;
        }

        public void setTotalball(long totalball)
        {
            this.totalball = totalball;
        }

        public void setBestmoney(long bestmoney)
        {
            this.bestmoney = bestmoney;
        }

        public int getWin()
        {
            return this.win;
        }

        public int getTotal()
        {
            return this.total;
        }

        public int getGiveup()
        {
            return this.giveup;
        }

        public int getWinconsec()
        {
            return this.winconsec;
        }

        /// <summary>
        /// Player.getLevel reads this on every call. For example, a record with xp 3000 yields
        /// level 3 there.
        /// </summary>
        public long getXp()
        {
            return this.xp;
        }

        public long getAchievement()
        {
            return this.achievement;
        }

        public long getTotalball()
        {
            return this.totalball;
        }

        public long getBestmoney()
        {
            return this.bestmoney;
        }
    }
}
