/*
 * Holds one user's client-side state: identity, currency, ranking lists, tournament flags,
 * per-slot counters and the XP level curve. Three constructors build it for different uses. The
 * first fills a full profile and allocates most of its lists. The two shorter ones set only
 * identity, xp, login, idstick and vip, and leave the lists and several arrays null. getLevel
 * reads xp from record and getLevelOther reads the xp field. Both overwrite MaxXp as a side
 * effect, so MaxXp and MaxOldXp are meaningful only after one of them has been called.
 */
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    public class Player
    {
        public SynFriendInvite syninvite;

        public List<RevInvite> vRevInvite;

        public List<friends> vFriends;

        public List<ThongTin> vThongtin;

        public List<Thuong> vThuong;

        public List<KhuyenMai> vKhuyenMai;

        public List<notificationongame> vNotificationOnGame;

        public Table table;

        public string nick;

        public string name;

        public bool ishero;

        public string status;

        public int userid;

        public long moneys;

        public long jewel;

        public int numspin;

        public string shopstick;

        public long moneyearn;

        public long moneymax;

        public int ilogin;

        public Record record;

        public long MaxXp;

        public long MaxOldXp;

        public int[] _simplenumberplayer;

        public int[] _tournumberplayer;

        public int tableidpref;

        public int touridpref;

        public int idtournamentpref;

        public bool simplepref;

        public List<Rank> vrankday;

        public List<Rank> vrankweek;

        public List<Rank> vrankmonth;

        public int myrankday;

        public int myrankweek;

        public int myrankmonth;

        public long xp;

        public long vip;

        public int login;

        public int idstick;

        /// <summary>
        /// These four arrays get five slots from their field initializers, which run before any
        /// constructor body. The constructors' zeroing loops index all four by
        /// sohuyhieutour.Length, so the arrays must stay the same size or those loops go out of
        /// range.
        /// </summary>
        public int[] numwin = new int[5];

        public int[] sohuyhieutour = new int[5];

        public int[] sotrancanthangdedatdanhhieu = new int[5];

        public int[] sotrandanthangdatdanhhieu = new int[5];

        public int simpleplayId;

        public int tourId;

        public Tournament tournament;

        public bool iswaitvaolai;

        public int numvaolai;

        public bool[] isdcchoichungkettour;

        public string thanhtich = string.Empty;

        public string messthongbaothuong = string.Empty;

        public string iconthongbaothuong = string.Empty;

        /// <summary>
        /// Full-profile constructor. It allocates vNotificationOnGame, vThongtin, vThuong,
        /// vKhuyenMai and vRevInvite as empty lists, but leaves vFriends, the rank lists, table,
        /// record and tournament null.
        /// </summary>
        public Player(string nick, string name, string status, int userid, long moneys, long jewel, int numspin, string shopstick, int login, long vip)
        {
            this.ishero = false;
            for (int i = 0; i < this.sohuyhieutour.Length; i++)
            {
                this.sohuyhieutour[i] = 0;
                this.sotrancanthangdedatdanhhieu[i] = 0;
                this.sotrandanthangdatdanhhieu[i] = 0;
                this.numwin[i] = 0;
            }
            this.isdcchoichungkettour = new bool[5];
            for (int i = 0; i < this.isdcchoichungkettour.Length; i++)
            {
                this.isdcchoichungkettour[i] = false;
            }
            // tableidpref, touridpref, simpleplayId and tourId start at -1, while idtournamentpref
            // is never assigned and keeps its default 0.
            this.tableidpref = (this.touridpref = -1);
            // Constructing this profile also writes to shared static state, resetting
            // ShareNetWork.session.ID to 0. This side effect reaches outside the new object.
            ShareNetWork.session.ID = 0;
            this.simplepref = true;
            this.nick = nick;
            this.name = name;
            this.status = status;
            this.vip = vip;
            this.userid = userid;
            this.moneys = moneys;
            this.jewel = jewel;
            this.numspin = numspin;
            this.shopstick = shopstick;
            this.ilogin = login;
            this.simpleplayId = (-1);
            this.tourId = (-1);
            this.iswaitvaolai = false;
            this.numvaolai = 0;
            // The two counter arrays have different sizes, 8 for the simple array and 5 for the
            // tournament array.
            this._simplenumberplayer = new int[8];
            this._tournumberplayer = new int[5];
            this.messthongbaothuong = string.Empty;
            this.vNotificationOnGame = new List<notificationongame>();
            this.vThongtin = new List<ThongTin>();
            this.vThuong = new List<Thuong>();
            this.vKhuyenMai = new List<KhuyenMai>();
            this.vRevInvite = new List<RevInvite>();
        }

        /// <summary>
        /// Lighter constructor that sets ishero to false. Every list, table, record and
        /// isdcchoichungkettour stay null, so getLevel fails on such an instance until record is
        /// assigned; getLevelOther, which reads the xp field, is the one that works here.
        /// </summary>
        public Player(int userid, string nick, string name, long xp, int login, int idstick, long vip)
        {
            this.ishero = false;
            for (int i = 0; i < this.sohuyhieutour.Length; i++)
            {
                this.numwin[i] = 0;
                this.sohuyhieutour[i] = 0;
                this.sotrancanthangdedatdanhhieu[i] = 0;
                this.sotrandanthangdatdanhhieu[i] = 0;
            }
            this.nick = nick;
            this.name = name;
            this.userid = userid;
            this.xp = xp;
            this.login = login;
            this.idstick = idstick;
            this.vip = vip;
        }

        /// <summary>
        /// Same as the previous constructor, except that ishero comes from the caller. It likewise
        /// leaves the lists, record and isdcchoichungkettour null.
        /// </summary>
        public Player(int userid, string nick, string name, bool ishero, long xp, int login, int idstick, long vip)
        {
            for (int i = 0; i < this.sohuyhieutour.Length; i++)
            {
                this.numwin[i] = 0;
                this.sohuyhieutour[i] = 0;
                this.sotrancanthangdedatdanhhieu[i] = 0;
                this.sotrandanthangdatdanhhieu[i] = 0;
            }
            this.userid = userid;
            this.ishero = ishero;
            this.nick = nick;
            this.name = name;
            this.xp = xp;
            this.login = login;
            this.idstick = idstick;
            this.vip = vip;
        }

        /// <summary>
        /// Walks the level curve upward from level 1 until record's xp no longer exceeds MaxXp. It
        /// leaves MaxXp at the returned level's threshold and MaxOldXp at the threshold below it.
        /// For level n ≥ 2 the threshold is (5n + n(n+1)/2 − 1) × 200, so levels 2, 3 and 4 end at
        /// 2400, 4000 and 5800. Example: xp 3000 passes 1000 and 2400, stops at 4000, and returns 3
        /// with MaxOldXp 2400. Because the test is strict, xp of exactly 1000 stays level 1. record
        /// must be non-null, or a NullReferenceException is thrown.
        /// </summary>
        public int getLevel()
        {
            int level = 1;
            this.MaxXp = 1000L;
            this.MaxOldXp = 0L;
            while (this.record.getXp() > this.MaxXp)
            {
                level++;
                this.MaxOldXp = this.MaxXp;
                // The threshold formula is evaluated in int arithmetic and only then widened to
                // long.
                this.MaxXp = (long)((level * 5 + level * (level + 1) / 2 - 1) * 200);
            }
            return level;
        }

        /// <summary>
        /// Uses the same curve as getLevel but reads the xp field. It never updates MaxOldXp, which
        /// keeps whatever an earlier getLevel call left there. Example: xp 5000 returns 4 with
        /// MaxXp 5800.
        /// </summary>
        public int getLevelOther()
        {
            int level = 1;
            this.MaxXp = 1000L;
            while (this.xp > this.MaxXp)
            {
                level++;
                this.MaxXp = (long)((level * 5 + level * (level + 1) / 2 - 1) * 200);
            }
            return level;
        }
    }
}
