namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// The message ids, both ways. Outgoing (client to server) and incoming (server to client) are two
    /// separate id spaces. An incoming payload is the callback's parameters in order, written with myIO:
    /// b byte, bool, i int, s short, l long, d double (a float is sent as a double), str string;
    /// arrays and lists are a short count, then the items. Any incoming id may come over TCP or UDP.
    /// Player (in DONELOGIN), in this order:
    ///   the 10 ctor args: str nick, str name, str status, i userid, l moneys, l jewel, i numspin,
    ///   str shopstick ("id&amp;1:id&amp;0", 1 = in use), i login, l vip;
    ///   Record, its 17 ctor args: i win, i total, i giveup, i winconsec, l xp, l totalball, l bestmoney,
    ///   l achievement, i wtour, i totaltour, i numballinhit2, i numballinhit3, i numballinhit4,
    ///   i numballinturn8, i danhgotbi, i danhhoibang, i danhghepbi;
    ///   l moneyearn, l moneymax, str thanhtich ("id+number" items joined by ':'),
    ///   int[] numwin (5), int[] _simplenumberplayer (8), int[] _tournumberplayer (5),
    ///   bool[] isdcchoichungkettour (5),
    ///   vThuong: count, then each i id, l money, l jewel, str title, str idimage;
    ///   vKhuyenMai: count, then each i id, i hot, i value, str content, str image, str details.
    /// </summary>
    public static class MessageId
    {
        // Outgoing.
        public const int LOGIN = 1;
        public const int REGISTER = 3;
        public const int ENDSHOT = 8;
        public const int OUTHOME = 10;          // TCP: str "True"/"False"
        public const int CHINHBONGACK = 10;     // UDP: i userid, i turnnum, b kieubong
        public const int PRESHOT = 22;
        public const int ACHIEVEMENT = 49;
        public const int RELOGIN = 58;
        public const int CLAIMREWARD = 68;
        public const int VIRTUALINFO = 74;
        public const int VIRTUALEND = 75;
        public const int OFFLINEMONEY = 79;
        public const int PROFILE = 80;
        public const int FBINVITE = 85;
        public const int ADDFRIEND = 90;
        public const int ACCEPTFRIENDINVITE = 91;
        public const int FREEGOLD = 95;
        public const int PING = 105;            // TCP: b 1; UDP: i userid, b 1
        public const int GIFTCODE = 117;
        public const int PURCHASE = 119;
        public const int ACCEPTINVITE = 120;

        // Outgoing, issue 7 (table play).
        public const int SHOT = 100;            // UDP: i userid, i turnnum, d dx, d dy, d dz, d hitx, d hity, d power, d cuex, d cuey -> the opponent's SHOOTBALL
        public const int HOLECALL = 101;        // UDP: i userid, i turnnum, i hole (1..6) -> both players' CALLHOLE
        public const int FINDGAME = 102;        // TCP: i tourid (the table, player.simpleplayId) -> DONEFINDPLAYER once the table is full

        // Incoming, issue 7.
        public const int DONEFINDPLAYER = 110;  // i tourid, i tableid, l money, bool simple, bool virtualuser, i hostplayer (the receiver's seat, 1 the host),
                                                // bool isshootable (the receiver breaks), then each seat's player: i userid, str nick, str name, l xp, i login, i idstick, l vip

        // Incoming, one per listener callback.
        public const int DONELOGIN = 1;                     // Player (layout above), str mess
        public const int EXCEPTIONLOGIN = 2;                // str mess
        public const int EXCEPTIONREGISTER = 4;             // str mess
        public const int DONEUPDATEVERSION = 5;             // str link
        public const int DONEDANGNHAPTRUNG = 6;             // str mess
        public const int DONEVAOLAI = 7;                    // (none)
        public const int EXCEPTIONVAOLAI = 9;               // (none)
        public const int PLAYWITHUSERVIRTUAL = 11;          // i tourid, i tableid, l money, bool simple, i userid1, str nick1, str name1, l xp1, i login1, i idstick1, l vip1, the same 7 for player 2
        public const int DONERECONNECTSTARTGAME = 17;       // the 65 params of donereconnectstartgame in order (float as d); also sets Messenger.isrecv17
        public const int DONERECONNECTSTARTGAMECASE2 = 19;  // the 43 params of donereconnectstartgamecase2 in order
        public const int DONERECONNECTSTARTGAMECASE4 = 21;  // the 46 params of donereconnectstartgamecase4 in order (float, float[] as d)
        public const int DONEOUTHOME = 30;                  // bool og
        public const int DONEDISCONNECT = 31;               // bool dcn
        public const int DONERECONNECT = 32;                // bool drn
        public const int DONENAPTHE = 33;                   // b style (0 gold, 1 jewel), l money, l vip, str mess
        public const int EXCEPTIONNAPTHE = 34;              // str mess
        public const int DONEPROFILE = 35;                  // i userid, l moneymax, l moneyearn, l bestmoney, l totalball, l achi, i win, i total, i winconsec, i wtour, i ttour, l vip, i numwin x5 (vietnam, china, india, german, america)
        public const int DONEADDFRIEND = 36;                // str mess
        public const int DONENHANTHUONG = 37;               // (none)
        public const int EXCEPTIONNHANTHUONG = 38;          // str mess
        public const int DONEFREEGOLD = 39;                 // i id, str mess
        public const int DONEMOIDAU = 40;                   // str nick, str name, i tourid
        public const int DONEDAU = 41;                      // i tourid
        public const int EXCEPTIONDAU = 42;                 // str mess
        public const int DONEMOIDAUTATTAY = 43;             // (none)
        public const int DONEMOIDAUTOUR = 44;               // b style, l money, i tourid
        public const int DONEPUBLICSYNINVITEFRIEND = 45;    // b idmoi, i syninvite, i simpleid, l money, str name, l level, l vip
        public const int EXCEPTIONSYNINVITEFRIEND = 46;     // str mess
        public const int DONEAFTERSHOT = 50;                // i ac, i ac2, i sac, bool eg1, bool eg2, i dec, i ost, i vn, i trangthaiban, b tt1, b tt2
        public const int DONECHINHBONG = 51;                // i turnnum, double[] posx, double[] posy, int[] ingame (16 each)
        public const int DONEREQENDGAME = 52;               // bool reg
        public const int DONEENDTIMELINE = 53;              // i ac, i tn, b tt1, b tt2
        public const int DONEXINTHUA = 54;                  // str nick
        public const int DONEGOITIN74 = 74;                 // b bt
        public const int DONEQUITGAME = 75;                 // b ac
        public const int DONEXULY6TIMELINE = 126;           // b bt

        // Incoming, statics only.
        public const int PONG = 105;                        // UDP reply to PING (payload not read): ShareNetWork.nhan105++
        public const int LOBBYINFO = 60;                    // long[] moneysimple (7 stakes); sticks: count, then each i id, str name, l money, l jewel, str image, i sm, i dd, i dx, i lv -> ShareNetWork.moneysimple, arrStick
        public const int CALLHOLE = 61;                     // i turnnum, i hole (1..6) -> Messenger.isrecvforcallhole/isrecvforcallholeturnnum/calledhole
        public const int SHOOTBALL = 62;                    // i turnnum, d dx, d dy, d dz, d hitx, d hity, d power, d cuex, d cuey -> Messenger.shootturnnum, dx..cuey, isrecvforshootball
        public const int SHOTVALUES = 63;                   // s v1, s v2, s v3, s v4, s v5, i v6, s hsb -> Messenger.v1..v6, hsb
        public const int NEWPOS = 64;                       // int[] newpos, double[] newarc (16 each) -> ShareNetWork.newpos/newarc
        public const int XINTHUA = 65;                      // bool normal, str nick -> Messenger.isrecvnormalxinthua (normal) or isrecvforxinthua, nickxinthua
        public const int THANGLUON = 66;                    // (none) -> ShareNetWork.thangluon
        public const int BAOTRI = 67;                       // i baotri (1 = maintenance), i timebaotri (minutes) -> ShareNetWork.baotri/timebaotri
        public const int TOURINFO = 68;                     // bool vaoscenetournament, i stagetournament, int[] numwin (5) -> those, issetnumwintour = true (and the logged-in player's numwin)
        public const int MATCHINFO = 69;                    // str ratio ("nick:a:b"), i virratio1, i virratio2 -> ShareNetWork.ratio/virratio1/virratio2
        public const int REVINVITE = 70;                    // i userid, str name, i simpleid -> player.vRevInvite, ShareNetWork.issreadyhowinvitefriend = true

        // Issue 4. Incoming, statics only; each is sent just before the reply that shows the money.
        public const int MONEY = 80;                        // l moneys, l jewel -> ShareNetWork.player.moneys/jewel
        public const int INVITEBONUS = 81;                  // l moneys -> ShareNetWork.player.moneys, isvuacongtieninvite = true

        // Issue 8. Incoming, statics only; sent with MONEY just before DONEQUITGAME (the game against the virtual user is over), or the online game's end.
        public const int RECORD = 120;                      // i win, i total, i winconsec, l xp, l totalball, l bestmoney, l moneyearn, l moneymax -> ShareNetWork.player.record, moneyearn, moneymax,
                                                            // ShareNetWork.addxp (the experience it adds)

        // Issue 9. Incoming, statics only.
        public const int GAMECOUNT = 130;                   // i turnnum, i hitnum, b totaltime1, b totaltime2 (the host's first) -> playcontrol (a rejoin's
                                                            // counters, which DONERECONNECTSTARTGAME* lack; sent just before it)
    }
}
