/*
 * Declares the callbacks for incoming server messages, one method per incoming id in MessageId,
 * for example DONEAFTERSHOT to doneaftershot. A message's payload is that method's parameters in
 * the same order, read with myIO. So adding, removing or reordering a parameter changes what is
 * read off the wire, and the MessageId listing for that id must change with it. The interfaces
 * share no state. Each interface groups the replies of one request or one event, such as a success
 * callback next to its exception one.
 */
namespace UnityPluginForWindowsPhone
{
    // The listener interfaces: the Messenger calls them from its receive threads.
    public interface actioncodeListener
    {
        /// <summary>
        /// ac and ac2 carry StatusOfCodeAction codes; eg1 and eg2 arrive as bools and tt1 and tt2
        /// as single bytes, in that order.
        /// </summary>
        void doneaftershot(int ac, int ac2, int sac, bool eg1, bool eg2, int dec, int ost, int vn, int trangthaiban, byte tt1, byte tt2);
    }

    public interface chinhbongListener
    {
        /// <summary>
        /// The three arrays come from DONECHINHBONG with 16 entries each, each array sent as a
        /// short count and then its items; messengerturnnum is the turn number the positions belong
        /// to.
        /// </summary>
        void donechinhbong(int messengerturnnum, double[] chinhposx, double[] chinhposy, int[] chinhingame);
    }

    public interface endgameListener
    {
        void donereqendgame(bool reg);
    }

    public interface endtimelineListener
    {
        /// <summary>
        /// ac is a StatusOfCodeAction code and tn the turn number, both sent as ints before the two
        /// bytes.
        /// </summary>
        void doneendtimeline(int ac, int tn, byte tt1, byte tt2);
    }

    public interface xinthuaListener
    {
        void donexinthua(string nick);
    }

    public interface xuly6timelineListener
    {
        void donexuly6timeline(byte bt);
    }

    public interface loginListener
    {
        /// <summary>
        /// The Player is read from DONELOGIN's long layout (the ten constructor values, then
        /// Record, lists and arrays) before mess; a failed login arrives instead as EXCEPTIONLOGIN
        /// with only a string.
        /// </summary>
        void doneLogin(Player player, string mess);
        void exceptionLogin(string mess);
    }

    public interface registerListener
    {
        void exceptionRegister(string mess);
    }

    public interface updateversionListener
    {
        void doneupdateversion(string link);
    }

    public interface dangnhaptrungListener
    {
        void donedangnhaptrung(string mess);
    }

    public interface disvaolaiListner
    {
        void donevaolai();
        void exceptionvaolai();
        /// <summary>
        /// Each seat is seven values in a fixed order: userid, nick, name, xp, login, idstick, vip;
        /// player 1's seven come before player 2's.
        /// </summary>
        void playwithuservirtual(int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, long vip1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, long vip2);
    }

    public interface reconnectstartgameListener
    {
        /// <summary>
        /// DONERECONNECTSTARTGAME carries all 65 values, sxtimeline is sent as a double, and
        /// receiving it also sets Messenger.isrecv17.
        /// </summary>
        void donereconnectstartgame(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localballfirstcontactinwall, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr, long vip1, long vip2);
    }

    public interface reconnectstartgamecase2Listener
    {
        /// <summary>
        /// The second rejoin case sends no ball arrays; the table instead comes from newpos and
        /// newarc at the end, 16 entries each.
        /// </summary>
        void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] newpos, double[] newarc, long vip1, long vip2);
    }

    public interface reconnectstartgamecase4Listener
    {
        /// <summary>
        /// Here sxtimeline and the position arrays are floats, yet they travel as doubles like
        /// every other float.
        /// </summary>
        void donereconnectstartgamecase4(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int userid2, string nick2, string name2, long xp2, int login2);
    }

    public interface naptheListener
    {
        /// <summary>
        /// style 0 means gold and 1 means jewel; a MONEY message updating the player's balance is
        /// sent just before this reply.
        /// </summary>
        void donenapthe(byte style, long money, long vip, string mess);
        void exceptionnapthe(string mess);
    }

    public interface disconnectListener
    {
        void donedisconnect(bool dcn);
    }

    public interface outhomeListener
    {
        void doneouthome(bool og);
    }

    public interface reconnectListener
    {
        void donereconnect(bool drn);
    }

    public interface addfriendListener
    {
        void doneaddfriend(string mess);
    }

    public interface profilegameplayListener
    {
        /// <summary>
        /// The last five ints are win counts in the order vietnam, china, india, german, america.
        /// </summary>
        void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica);
    }

    public interface goitin74Listener
    {
        void donegoitin74(byte bt);
    }

    public interface viruserendcodeListener
    {
        /// <summary>
        /// Arrives once the game against the virtual user is over, after the MONEY and RECORD
        /// messages that update the player.
        /// </summary>
        void donequitgame(byte ac);
    }

    public interface moidauListener
    {
        void donemoidau(string nick, string name, int tourid);
        void donedau(int tourid);
        void exceptiondau(string mess);
    }

    public interface moidautattayListener
    {
        void donemoidautattay();
    }

    public interface moidautourListener
    {
        void donemoidautour(byte style, long moeny, int tourid);
    }

    public interface nhanfreegoldListener
    {
        void donefreegold(int id, string mess);
    }

    public interface nhanthuongListener
    {
        void donenhanthuong();
        void exceptionnhanthuong(string mess);
    }

    public interface publicsyninvitefriendListner
    {
        void donepublicsyninvitefriend(byte idmoi, int syninvite, int simpleid, long money, string name, long level, long vip);
        void exceptionsyninvitefriend(string mess);
    }

    public interface findplayerListener
    {
        /// <summary>
        /// The reply to FINDGAME, sent once the table is full: hostplayer is the receiver's seat (1
        /// the host) and isshootable says the receiver breaks.
        /// </summary>
        void donefindplayer(bool virtualuser, int hostplayer, bool isshootable, Table table);
    }
}
