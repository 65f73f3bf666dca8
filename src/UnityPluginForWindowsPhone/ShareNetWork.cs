/*
 * Static state shared by every scene. Session and connectServer write the connection flags, and
 * the reconnect callbacks fill the s*, local* and shot fields that playcontrol.vaolai copies on a
 * rejoin. The helpers turn numeric values into VN strings, tiers and badge counts, using the fixed
 * tables vippoints and winsperbadge.
 */
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    /// <summary>What the screens share: the connection, the logged-in player and the state between scenes.</summary>
    public class ShareNetWork
    {
        /// <summary>
        /// connectServer replaces this on each call, and Session.closeTCP updates the flags only
        /// when it is this session.
        /// </summary>
        public static Session session;
        public static string defIP = "127.0.0.1";
        public static int port = 1919;
        public static bool isConnect;
        /// <summary>
        /// disconnect is set when a TCP send finds no stream and when the current session's TCP
        /// closes; disconnectudp is set when UDP fails and cleared when a UDP socket opens.
        /// </summary>
        public static bool disconnect;
        public static bool disconnectudp;
        /// <summary>
        /// connectServer sets this to true on every call.
        /// </summary>
        public static bool isdoccongxong;
        public static int gui105;
        public static int nhan105;
        public static string channel = "android";
        public static string devicepush = string.Empty;
        public static string paramlanguage = "en";
        public static string paramnamelanguage = "name";

        public static Player player;
        public static Player tempplayer1;
        public static Player tempplayer2;
        public static Table temptable;
        public static bool isLogin;
        public static bool isBackLogin;
        public static int iSettingLogin;
        public static int iApps;
        public static int iCallShop;
        public static int iGameOver;
        public static int addxp;
        public static bool guigoitin5roi;
        public static int startgamenum;
        public static List<OStick> arrStick = new List<OStick>();
        public static List<ThanhTich> arrthanhtich;
        public static long[] moneysimple = new long[8];
        public static int[] numwin = new int[5];
        public static bool issetnumwintour;
        public static int baotri;
        public static int timebaotri;
        public static bool vaoscenetournament;
        public static int stagetournament;
        public static bool dangdautranfinaltour;
        public static bool thangluon;
        public static bool thuadohetthoigiantong;
        public static string ratio = string.Empty;
        public static int virratio1;
        public static int virratio2;
        public static bool virtualuser;
        public static bool virfirstturn;
        public static int tourmaster;
        public static int vuachoidon;
        public static bool isplaywithvirtual;
        public static float timevaogameplay;

        public static bool isshowdialogpublic;
        public static bool isshowdialognotification;
        public static string iscontentdialognotification = string.Empty;
        public static string linkdialognotification = string.Empty;
        public static bool iscalldrawiconpublicinvite;
        public static bool ischuyentumenuvaofriend;
        public static bool isclickdongytimtourchungket;
        public static bool isclickdongytimtourvongloai;
        public static bool iscothemoidau;
        public static bool isdangmanhinhdongbodoithu;
        public static bool isdangogameovertattay;
        public static bool iskhongdongbomoichoibanbenua;
        public static bool isloadfriend;
        public static bool matchinvite;
        public static bool isshowinvitefriend;
        public static bool isinvitecommit;
        public static string datainvitefriend = string.Empty;
        public static bool issreadyhowinvitefriend;
        public static bool isvuacongtieninvite;
        public static int numbuttonanimetion;
        public static int numthuonganimation;
        public static bool iscallfreegold;
        public static bool isdonefreegold;
        public static int minfreegold;
        public static int secfreegold;
        public static int moneyusingplayoffline;
        public static int numplayofflinenotlogin;
        public static int numrate;

        // The unfinished game a rejoin resumes (written by the reconnect callbacks).
        public static string sml, ssl, ml, sl, tc;
        public static bool sishootable, sisnewshot, hasshoted, spenalty, spenaltyadv;
        public static int hostplayerin, sfirstmove, sfirstmoveadv, snbih, slocalballfirsttouch;
        public static float sxtimeline;
        /// <summary>
        /// playcontrol.vaolai reads 16 entries of sposx, sposy and singame and takes ssmallball,
        /// sbigball and slocalbih as they are, so these must be filled before a rejoin that is not
        /// racked.
        /// </summary>
        public static double[] sposx, sposy;
        public static int[] singame, slocalbih;
        public static bool[] ssmallball, sbigball;
        public static bool sselectballforfirstplayer, sselectballforsecondplayer, sendgameplayer1, sendgameplayer2, sisselectball;
        public static bool localfirstcontactinwall, localnewballinhole, localball0inhole, localball8inhole;
        public static int localnumberballinwall;
        public static bool localsmallballinwall, localbigballinwall, localselectholehasball, localselectholehasbigball, localselectholehassmallball;
        public static int isaftershot;
        public static double dx, dy, dz, hitx, hity, power, cuex, cuey;
        public static int hasselectholerecv;
        public static bool isselectholerecv;
        public static int[] newpos, reconnewpos;
        public static double[] newarc, reconnewarc;

        /// <summary>
        /// These are VIP-point thresholds in rising order; getVip counts how many of them are
        /// reached.
        /// </summary>
        private static readonly long[] vippoints = { 1, 10, 50, 200, 500 };

        /// <summary>
        /// These are wins per badge for tournaments 0..4; getsohuyhieu and getsohuyhieumodeplayer
        /// index it by tour, so tour must be in that range.
        /// </summary>
        private static readonly int[] winsperbadge = { 1, 2, 3, 4, 5 };

        /// <summary>
        /// Opens a new Session to defIP:port, keeping the Messenger (and its listeners) of the old one.
        /// The new session replaces the old one even when it fails, so sends just set the flags.
        /// </summary>
        public static bool connectServer()
        {
            isdoccongxong = true;
            Session old = session;
            // The Messenger is reused so the listeners it holds keep working across the reconnect.
            Session s = new Session(old != null ? old.itsMessenger : new Messenger());
            if (old != null)
            {
                // The old session is closed while it is still the current one, so its closeTCP
                // sets disconnect and clears isConnect.
                old.setnullTCP();
            }
            // The new session is stored before connecting, so flags raised by its own closing
            // apply to it.
            session = s;
            isConnect = false;
            if (!s.connect(defIP, port))
            {
                disconnect = true;
                return false;
            }
            // This is cleared only on success, because the teardown above set it.
            disconnect = false;
            isConnect = true;
            return true;
        }

        /// <summary>Whether the device has a network at all (it always has here).</summary>
        public static bool IsConnected()
        {
            return true;
        }

        /// <summary>Zeroes the UDP keep-alive counters.</summary>
        public static void resetpck()
        {
            gui105 = 0;
            nhan105 = 0;
        }

        /// <summary>The VIP tier 0..5 of a VIP value (10000 per VIP point).</summary>
        public static int getVip(long vip)
        {
            int tier = 0;
            // For example, vip 1,000,000 gives 100 points, which reaches 1, 10 and 50 but not 200,
            // so the tier is 3. Zero or negative values give tier 0, and 500 or more points give
            // tier 5.
            while (tier < vippoints.Length && vip / 10000L >= vippoints[tier])
            {
                tier++;
            }
            return tier;
        }

        public static string getNameVip(int tier)
        {
            // Tier 0 and any value outside 1..5 give the normal name.
            switch (tier)
            {
                case 1: return VN.vipdong;
                case 2: return VN.vipbac;
                case 3: return VN.vipvang;
                case 4: return VN.vipkimcuong;
                case 5: return VN.vipbachkim;
                default: return VN.vipbinhthuong;
            }
        }

        /// <summary>The rank title of an achievement value: rank n from 50*n*(n+1) points.</summary>
        public static string getAchievement(long achievement)
        {
            string[] names = { VN.achiNewbie, VN.achiTraining, VN.achiBeginner, VN.achiStaff, VN.achiProfessional, VN.achiExpert, VN.achiWarrior, VN.achiMaster,
                VN.achiSuperMaster, VN.achiGrandMaster, VN.achiChampion, VN.achiHero, VN.achiKing, VN.achiTitan, VN.achiPoolGod };
            int n = 0;
            // The thresholds are 100, 300, 600 and so on. For 350: 100 ≤ 350 gives n 1, 300 ≤ 350
            // gives n 2, and 600 > 350 stops, so the title is names[2]. n stops at 14 once 10500
            // is reached.
            while (n + 1 < names.Length && achievement >= 50L * (n + 1) * (n + 2))
            {
                n++;
            }
            return names[n];
        }

        /// <summary>Fills the player's badge count for a tournament from its wins there.</summary>
        public static void getsohuyhieu(Player p, int tour)
        {
            // For tour 2 with 7 wins: 7 / 3 is 2 badges, 3 wins are needed per badge, and 7 % 3
            // leaves 1 win toward the next.
            p.sohuyhieutour[tour] = getsohuyhieumodeplayer(tour, p.numwin[tour]);
            p.sotrancanthangdedatdanhhieu[tour] = winsperbadge[tour];
            p.sotrandanthangdatdanhhieu[tour] = p.numwin[tour] % winsperbadge[tour];
        }

        /// <summary>Badges for a number of wins in a tournament: one per winsperbadge[tour] wins.</summary>
        public static int getsohuyhieumodeplayer(int tour, int wins)
        {
            // Integer division rounds down, so partial progress earns no badge.
            return wins / winsperbadge[tour];
        }

        /// <summary>A name short enough for the table labels.</summary>
        public static string thugonten(string name)
        {
            if (name == null)
            {
                return string.Empty;
            }
            name = name.Trim();
            // The name is trimmed before it is measured. Longer than 12 characters, it becomes its
            // first 10 plus "..", so the result is never longer than 12; for example, a
            // 14-character name becomes 10 characters plus "..".
            return name.Length <= 12 ? name : name.Substring(0, 10) + "..";
        }
    }
}
