// Stand-in game server: one account, holding what the login's Player layout sends (MessageId.cs), with plain defaults.
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public int userid;

        public string nick;

        public string name;

        /// <summary>0 Facebook, 1 account and password, 2 guest (the login type byte of msg 1).</summary>
        public int login;

        public string password;

        public string deviceId;

        public string fbId;

        public string status = string.Empty;

        public long moneys = Accounts.StartMoney;

        public long jewel;

        public int numspin;

        /// <summary>"id&amp;1:id&amp;0" items; 1 = the cue in use. Cue ids start at 1.</summary>
        public string shopstick = "1&1";

        public long vip;

        public int win;

        public int total;

        public int giveup;

        public int winconsec;

        public long xp;

        public long totalball;

        public long bestmoney;

        public long achievement;

        public int wintour;

        public int totaltour;

        public int numballinhit2;

        public int numballinhit3;

        public int numballinhit4;

        public int numballinturn8;

        public int danhgotbi;

        public int danhhoibang;

        public int danhghepbi;

        public long moneyearn;

        public long moneymax;

        /// <summary>"id+number" items joined by ':'.</summary>
        public string thanhtich = string.Empty;

        public int[] numwin = new int[5];

        public bool[] isdcchoichungkettour = new bool[5];

        public List<Reward> rewards = new List<Reward>();

        /// <summary>The day (days since year 1) of the last login, for the daily reward.</summary>
        public int lastLoginDay;

        /// <summary>Unix seconds of the last free-gold claim.</summary>
        public long lastFreeGold;

        /// <summary>The userids of the account's friends, in the order they were added.</summary>
        public List<int> friends = new List<int>();

        /// <summary>The rounds this account has won of each all-in match under way, by the opponent's userid.</summary>
        public Dictionary<string, int> rounds = new Dictionary<string, int>();

        /// <summary>The gift codes this account has used.</summary>
        public List<string> giftcodes = new List<string>();

        /// <summary>The last game against a virtual user (running while its outcome is 0); null before the first.</summary>
        public VirtualGame virtualgame;
    }
}
