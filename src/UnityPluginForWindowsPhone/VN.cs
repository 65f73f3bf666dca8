/*
 * Collects the game's user-facing English text as public static string fields that other code
 * reads by name. The fields are neither const nor readonly, so any code can overwrite one at
 * runtime, and every later reader then sees the new text. Many values are fragments with leading
 * or trailing spaces, meant to be joined with numbers or names. Several keys hold identical or
 * near-identical text. The empty constructor exists only because the class is not static;
 * instances carry no state.
 */
namespace UnityPluginForWindowsPhone
{
    public class VN
    {
        public static string ketnoithanhcong = "Successfully connected to the server!";

        /// <summary>
        /// Has a leading space and no number, so a caller puts the count in front: 5 becomes "5
        /// more minute(s)".
        /// </summary>
        public static string phutnua = " more minute(s)";

        public static string trandaucuabandaketthuc = "Your previous match has ended!";

        public static string chuaketnoimangvuilongketnoidesudung = "No network, Please reconnect to play!";

        public static string vuilongthuchienlaithaotacsau10s = "Please touch after 10s!";

        public static string ketnoithatbai = "Connect failed!";

        public static string bancandangnhapdetieptucchoi = "You need login to continue!";

        public static string duongcohuyenao = "Nice game of pool";

        public static string gamebiadinhcao = "The World's #1 Pool game - now on Store!";

        public static string bandangsudunggaynayroi = "You are using this stick.";

        public static string banchuaducapdodesudunggaynay = "You are not enough level to use this stick!";

        /// <summary>
        /// capdo and khach end with a space, so a number or name can follow directly. For example,
        /// capdo + 12 gives "Level 12".
        /// </summary>
        public static string capdo = "Level ";

        public static string khach = "Guest ";

        /// <summary>
        /// thang2daucach and dathangduoc have spaces on both sides so they can sit between two
        /// names, as in "A win B".
        /// </summary>
        public static string thang2daucach = " win ";

        public static string trandaudienraratcangthang = "The match was very interesting and dramatic ";

        public static string dathangduoc = " won ";

        public static string toimuonchoilai = "I want to play again";

        public static string toikhongchoitiep = "Sorry, I can't play.";

        /// <summary>
        /// Has a leading space so it can follow the xp figure: 250 + cachkinhnghiem gives "250
        /// Exp".
        /// </summary>
        public static string cachkinhnghiem = " Exp";

        public static string hethongchuanbibaotri = "The system is maintaining, please come back later!";

        public static string trandautattay = "Match All-in, ";

        /// <summary>
        /// Five separate fixed strings for the counts 5 down to 1, with no format placeholder.
        /// Changing the wording means editing all five the same way.
        /// </summary>
        public static string trandaubatdausau5s = "Match will start after 5s";

        public static string trandaubatdausau4s = "Match will start after 4s";

        public static string trandaubatdausau3s = "Match will start after 3s";

        public static string trandaubatdausau2s = "Match will start after 2s";

        public static string trandaubatdausau1s = "Match will start after 1s";

        public static string chuanbivaotrandau = "Ready new game...";

        public static string thuong1daucach = "Reward ";

        public static string nhanthuong = "Reward: ";

        public static string nhanthuongthanhcong = "Received reward success.";

        /// <summary>
        /// States a fixed amount, 1 diamond, inside the text. If the amount given elsewhere
        /// changes, this string must change with it.
        /// </summary>
        public static string vualencapnhan1kimcuong = "Level up, reward 1 diamond.";

        public static string luot = "Spins: ";

        public static string toivuaquayhopmayman = "I just spinned lucky box.";

        public static string nhanduoc = "Received:";

        /// <summary>
        /// These four fragments and lan build one sentence by concatenation, with counts placed
        /// between them. The first ends with two spaces, and the middle three begin with "times;",
        /// so each one expects a number just before it.
        /// </summary>
        public static string gap10k20k = "10k-50k:  ";

        public static string lan100k200kgap = "times; 100k-200k: more than ";

        public static string lan300kgap = "times; 300k: more than ";

        public static string lan500kgap = "times; 500k: more than ";

        public static string lan = " times";

        public static string guimacachnhau1phut = "please wait for 1 minute.";

        /// <summary>
        /// makoderong and masokhongderong differ only by the trailing period.
        /// </summary>
        public static string makoderong = "Code can't be empty";

        public static string masokhongderong = "Code can't be empty.";

        /// <summary>
        /// Maintenance warnings exist only for 30, 22, 14 and 6 seconds, spaced 8 seconds apart. No
        /// string exists for any other interval.
        /// </summary>
        public static string hethongsebaotritrong30s = "The system shall be maintained the 30s";

        public static string hethongsebaotritrong22s = "The system shall be maintained the 22s";

        public static string hethongsebaotritrong14s = "The system shall be maintained the 14s";

        public static string hethongsebaotritrong6s = "The system shall be maintained the 6s";

        /// <summary>
        /// xephangcuaban ends with a colon so the rank can follow. banchuadcxephang is the text for
        /// when there is no rank to show.
        /// </summary>
        public static string xephangcuaban = "Your rank:";

        public static string banchuadcxephang = "You haven't ranked";

        public static string khongtheketnoilai = "Unable to reconnect, Please check network.";

        public static string bankhongdutienthamgia = "You are not enough gold to play!";

        public static string banchuaducapdothamgiacua = "You are not enough level to play!";

        public static string chihotrotaikhoanzalravan = "Just supports users who login by Zalravan's account!";

        /// <summary>
        /// Seven reason labels, followed by the wait message, the empty-comment message and the two
        /// result messages for sending a comment.
        /// </summary>
        public static string toithichcothupro = "I like Billiard Pro";

        public static string toighetcothupro = "I hate Billiard Pro";

        public static string toicantrogiup = "I need help";

        public static string toikhongvaochoidc = "I'm not into playing";

        public static string thongbaoloi = "Report a bug";

        public static string gopynangcap = "Upgrade game";

        public static string lydokhac = "Other reasons";

        public static string gopycachnhau5phut = "Please wait for 5 minutes.";

        public static string noidunggopykodetrong = "Comment can't be empty.";

        public static string camonbangopy = "Thank for your comments, we will review and improve game.";

        public static string guigopykhongthanhcong = "Send comment unsuccessfully.";

        /// <summary>
        /// Ends with a space so the earned amount can be appended.
        /// </summary>
        public static string moibanbechoithanhcong = "Invite friend successfully, you get ";

        public static string chaomungbanthamgiachoibanphabong = "Welcome to play. You are breaking balls ";

        public static string chaomungbanthamgiachoidoithuphabong = "Welcome to play. Opponent is breaking balls";

        public static string banlanguoithuacuoc = "You lose!";

        /// <summary>
        /// doithuketnoikem and doithuketnoikemdoigiaylat hold the same text but are separate
        /// fields, so changing one leaves the other as it was.
        /// </summary>
        public static string doithuketnoikem = "Waiting for opponent's response";

        public static string doithuketnoikemdoigiaylat = "Waiting for opponent's response";

        public static string cachdabocuoc = " leave match";

        public static string bansedanhbongmau = "You are Solids";

        public static string bansedanhbongkhoang = "You are Stripes";

        /// <summary>
        /// Ends with a newline so whatever is appended lands on the next line. doithudcgoilo below
        /// works the same way.
        /// </summary>
        public static string banduocgoilo = "You call hole\n";

        public static string doithudcgoilo = "Opponent calls hole\n";

        public static string ketthucbando6luotkodanh = "The game is ended because no hits during 6 turns";

        public static string denluotban = "It's your turn";

        /// <summary>
        /// Several cue-ball-in-hand keys share the text "You have cue ball in hand." or differ from
        /// it only by the period. Each key is separate, so edits must be made key by key.
        /// </summary>
        public static string banduocdichuyenbongcaidodoithudanhloi = "You have cue ball in hand";

        public static string danhbongbiloi = "You should hit your ball";

        public static string banbimatluotdanh = "You lose turn";

        public static string banduocdichuyenbongcai = "You have cue ball in hand.";

        public static string loidobongcaixuonglo = "Penalty: You hit the cue ball into the hole.";

        public static string dichuyenbongcaidochambangnho4 = "You have cue ball in hand, because total balls touched the rails <4";

        public static string loisobongchambangnho4 = "Penalty: Total balls touched the rails <4";

        public static string banduocdichuyenbongcaidodanhbongbiloi = "You have cue ball in hand.";

        public static string banduocdichuyenbongcaidochambong8truoc = "You have cue ball in hand, the opponent hits 8 Ball";

        public static string loichambongtam8truoc = "Penalty: You hit ball 8 before being allowed";

        public static string bandichuyenbongcaidodoithudanhsaibong = "You have ball in hand, the opponent didn't hit his balls";

        /// <summary>
        /// Uses the typographic apostrophe ’ rather than ASCII ', as do thangdothoigiantong and the
        /// en dash in chonlodanhbi8khongduongdan. Any font that renders this text needs those
        /// glyphs.
        /// </summary>
        public static string loikochambongminh = "Penalty: you didn’t hit your ball";

        public static string banduocdichuyenbongcaidokhongvabang = "You have cue ball in hand, because no ball touched the rails";

        public static string loikhongbongnaovabang = "Penalty: No ball touched the rails";

        /// <summary>
        /// The embedded \n splits the message across two lines.
        /// </summary>
        public static string ketnoibichamxindoi = "Connection is low.\nPlease wait!";

        public static string danhxoaydebilechdich = "Spin shot may change the direction of the balls because of surface friction";

        public static string xindoidongbo = "Please wait ... ";

        public static string ketnoimangcovande = "Low connection!";

        public static string banvuathuchiendanh = "You've hit the ball...";

        public static string keogayduluc = "Pull the stick out enough power to hit cue ball.";

        public static string dichuyenduongdan = "In any area of the table, you can slide and adjust aiming line.";

        public static string chamvaokeotay = "Touch on the power bar and pull out to create force.";

        public static string keocangxa = "Farther you touch the cue ball, Slower the aim moves.";

        public static string daylabimuctieu = "This is cue ball";

        public static string banphaidangnhap = "You must login to play";

        public static string doithudangban = "Opponent is busy!";
        public static string doithumatketnoi = "Opponent is disconnected!";

        /// <summary>
        /// Messages naming Player 1 and Player 2, each split into two lines by \n. The four
        /// win/lose variants cover both players with both outcomes, in both wording orders.
        /// </summary>
        public static string chaomungchoioffile2nguoi = "Welcome to you\nPlayers 1 is breaking";

        public static string nguoichoi1thuanguoichoi2thang = "Player 1 loses\nPlayer 2 wins";

        public static string nguoichoi1thangnguoichoi2thua = "Player 1 wins\nPlayer 2 loses";

        public static string nguoichoi2thuanguoichoi1thang = "Player 2 loses\nPlayer 1 wins";

        public static string nguoichoi2thangnguoichoi1thua = "Player 2 wins\nPlayer 1 loses";

        public static string nguoichoi1maunguoichoi2khoang = "Player 1 is solids\nPlayer 2 is stripes";

        public static string nguoichoi1khoangnguoichoi2mau = "Player 1 is stripes\nPlayer 2 is solids";

        public static string denluotnguoi1bandichuyencai = "It's player 1's turn\nYou have cue ball in hand";

        public static string loidodanhbongcai = "Penalty: Hit the cue ball";

        public static string denluotnguoichoi2dichuyenbongcai = "It's player 2's turn\nYou have cue ball in hand";

        public static string loidobongcairoixuonglo = "Penalty: You hit the cue ball into the hole";

        public static string denluotnguoi1 = "It's player 1's turn";

        public static string denluotnguoi2 = "It's player 2's turn";

        public static string dodanhbongbiloi = "You hit foul";

        public static string loidokhongdanhbongdachon = "Penalty: You hit foul ball";

        public static string loidokhongcobinaovabang = "Penalty: No ball touched the rails after contact";

        /// <summary>
        /// Messages that address the reader as "You" against a side called "Player" or "Com", again
        /// two lines where \n appears.
        /// </summary>
        public static string chaomungthamgianguoichoiphabong = "Welcome to play\nPlayer is breaking";

        public static string nguoichoithuamaythang = "You lose\nPlayer wins";

        public static string nguoichoithangmaythua = "You win\nPlayer loses";

        public static string banthangcuoc = "You win";

        public static string banthuacuoc = "You lose";

        public static string nguoichoimaumaykhoang = "You are solids\nPlayer is stripes";

        public static string nguoikhoangmaymau = "You are stripes\nPlayer is solids";

        public static string denluotnguoichoidichuyenbongcai = "It's your turn\nYou have cue ball in hand";

        public static string loidanhbong = "You hit foul";

        public static string denluotmaydichuyenbongcai = "It's player's turn\nPlayer has cue ball in hand";

        public static string denluotnguoichoi = "It's your turn.";

        public static string denluotnguoimay = "It's Com's turn.";

        public static string ketthucthoigiantong = "You lose due to the end of total timer";

        public static string thangdothoigiantong = "You win due to the end of opponent’s total timer";

        public static string thanhtichghepbivaolo = "You 've potted a ball without hitting it";

        public static string thanhtichgotbivaolo = "You 've potted a ball with cue ball hit the rail before";

        public static string thanhtichhoibangvaolo = "You 've potted a ball after hitting the rail";

        public static string thanhtichhaibivaolocungluc = "You 've potted 2 balls in a single shot";

        public static string thanhtichbabivaolocungluc = "You 've potted 3 balls in a single shot";

        public static string thanhtichbonbivaolocungluc = "You 've potted 4 balls in a single shot";

        public static string thanhtich1codonban = "You 've won a game in a turn";

        public static string linkgame = "https://play.google.com/store/apps/details?id=com.billiard.tour01";

        /// <summary>
        /// tuket, banket and chungket start with a space, so a round label can follow a preceding
        /// name or number.
        /// </summary>
        public static string tuket = " Quarterfinal";

        public static string banket = " Semifinal";

        public static string chungket = " Final";

        public static string trandaubatdau = "Match is starting";

        public static string trandaudangdienra = "Match in progress";

        public static string dangchodoithu = "Awaiting players";

        /// <summary>
        /// These four countdown prefixes end with a space so the remaining time can be appended
        /// after them.
        /// </summary>
        public static string chungketbatdausau = "The finals 'll begin in ";

        public static string banke2tbatdausau = "The semifinal 2 will begin in ";

        public static string banke1tbatdausau = "The semifinal 1 will begin in ";

        public static string giaidaubatdausau = "Tournament is starting in ";

        public static string tendangnhaphoacmatkhaukoderong = "Account or pass is empty, please try again!";

        public static string bankhongducapdothamgia = "You 're not enough level!";

        public static string doithukhongducapdothamgia = "Opponent 's not enough level!";

        public static string invitesuccessandwaitforyourfriendaccept = "Invite success and wait for accept.";

        public static string inviteedplay = "Invited play";

        /// <summary>
        /// Has spaces on both sides, so it sits between two values: a name before it and a second
        /// value after it.
        /// </summary>
        public static string sendyouramatchat = " challenge you at ";

        public static string choikhungketgiaidaumoi = "Start new Final Tournament";
        public static string choichungketmienphi = "Play Final Round";
        public static string choivongloaigiaidaumoi = "Start new Tournament";

        public static string vongchungkethoa = "FINAL ROUND";

        public static string vongloaihoa = "ROUND 1";

        public static string quavongloaiduocvaochoichungketmienphi = "Win round 1 to get FREE entry to Final";

        public static string tieuchuan = "Standard";

        public static string chonlodanhbi8 = "Call Pocket 8 ball";

        public static string chonlodanhbi8khongduongdan = "Call Pocket 8 ball – No guideline";

        public static string chonlokhongduongdan = "Call Pocket - No guideline";

        /// <summary>
        /// vodichcach, a count, langiaidaudegianhhuyhieuthu, a number with one of the ordinal
        /// suffixes below, and huyhieu concatenate to, for example, "Win the tournament 3 times to
        /// get the 2nd medal".
        /// </summary>
        public static string vodichcach = "Win the tournament ";

        public static string langiaidaudegianhhuyhieuthu = " times to get the ";

        /// <summary>
        /// These are ordinal suffix fragments only. Choosing st, nd, rd or th for a given number is
        /// left to callers.
        /// </summary>
        public static string ts1 = "st";

        public static string nd2 = "nd";

        public static string rd3 = "rd";

        public static string th = "th";

        public static string huyhieu = " medal";

        /// <summary>
        /// Label variants end with a colon and button variants do not, so each text has two keys.
        /// </summary>
        public static string top5trongngaylabel = "Top 5 of Day:";

        public static string top50giaidaulabel = "Top 50 of Tournament:";

        public static string top5trongngaybutton = "Top 5 of Day";

        public static string top50giaidaubutton = "Top 50 of Tournament";

        public static string chuacodulieuxephang = "No rank!";

        /// <summary>
        /// Six VIP tier labels, from vipbinhthuong to vipbachkim. Any mapping from a vip number to
        /// a label lives outside this class.
        /// </summary>
        public static string vipbinhthuong = "Nomal";

        public static string vipdong = "Bronze VIP";

        public static string vipbac = "Silver VIP";

        public static string vipvang = "Gold VIP";

        public static string vipkimcuong = "Diamond VIP";

        public static string vipbachkim = "Platinum VIP";

        /// <summary>
        /// Fifteen achievement titles, listed from Newbie through Pool God. Their field order is
        /// the only ordering defined here.
        /// </summary>
        public static string achiNewbie = "Newbie";

        public static string achiTraining = "Training";

        public static string achiBeginner = "Beginner";

        public static string achiStaff = "Staff";

        public static string achiProfessional = "Professional";

        public static string achiExpert = "Expert";

        public static string achiWarrior = "Warrior";

        public static string achiMaster = "Master";

        public static string achiSuperMaster = "Super Master";

        public static string achiGrandMaster = "Grand Master";

        public static string achiChampion = "Champion";

        public static string achiHero = "Hero";

        public static string achiKing = "King";

        public static string achiTitan = "Titan";

        public static string achiPoolGod = "Pool God";

        public static string nhancach = "Get ";

        /// <summary>
        /// Short stand-alone phrases from playallin through seeyouagain. None contains a
        /// placeholder or spacing for concatenation.
        /// </summary>
        public static string playallin = "Play All-In?";

        public static string goodluck = "Good luck";

        public static string thanks = "Thanks";

        public static string seemyturn = "See my turn!";

        public static string youaremaster = "You're Master";

        public static string goodjob = "Good job!";

        public static string niceshot = "Nice shot";

        public static string wellplayer = "Well played";

        public static string hurryup = "Hurry up!";

        public static string solucky = "So lucky!";

        public static string hehe = "Hehe";

        public static string lookilebeginer = "Looklike Beginner";

        public static string nicestick = "Nice stick";

        public static string trymore = "Try more";

        public static string onemoregame = "One more game?";

        public static string seeyouagain = "See you again, bye!";

        /// <summary>
        /// Turn-change labels; them2luot, them1luot and them5luot are declared out of numeric
        /// order.
        /// </summary>
        public static string matluot = "Lost turn";

        public static string them2luot = "Add 2 turns";

        public static string them1luot = "Add 1 turn";

        public static string them5luot = "Add 5 turns";

        /// <summary>
        /// These begin with a space and follow a player name. For example, a name + vodichgiaidau
        /// gives "&lt;name&gt; is champion of Tournament".
        /// </summary>
        public static string vaochoivongloai = " play Round 1";

        public static string vaochoichungket = " play Final Round";

        public static string nhatvongloai = " is 1st of Round 1";

        public static string vodichgiaidau = " is champion of Tournament";

        /// <summary>
        /// Fourteen separate wait strings, counting from 14s down to 1s. Only the 14s text has a
        /// space before "(", so the strings are not uniform.
        /// </summary>
        public static string dangoidongbodoithu14s = "Being in sync with opponents, please wait... (14s)";

        public static string dangoidongbodoithu13s = "Being in sync with opponents, please wait...(13s)";

        public static string dangoidongbodoithu12s = "Being in sync with opponents, please wait...(12s)";

        public static string dangoidongbodoithu11s = "Being in sync with opponents, please wait...(11s)";

        public static string dangoidongbodoithu10s = "Being in sync with opponents, please wait...(10s)";

        public static string dangoidongbodoithu9s = "Being in sync with opponents, please wait...(9s)";

        public static string dangoidongbodoithu8s = "Being in sync with opponents, please wait...(8s)";

        public static string dangoidongbodoithu7s = "Being in sync with opponents, please wait...(7s)";

        public static string dangoidongbodoithu6s = "Being in sync with opponents, please wait...(6s)";

        public static string dangoidongbodoithu5s = "Being in sync with opponents, please wait...(5s)";

        public static string dangoidongbodoithu4s = "Being in sync with opponents, please wait...(4s)";

        public static string dangoidongbodoithu3s = "Being in sync with opponents, please wait...(3s)";

        public static string dangoidongbodoithu2s = "Being in sync with opponents, please wait...(2s)";

        public static string dangoidongbodoithu1s = "Being in sync with opponents, please wait...(1s)";

        public static string doithukhongtraloi = "The opponent does not respond, the match can not start!";

        /// <summary>
        /// Empty constructor; because every member is static, an instance adds nothing.
        /// </summary>
        public VN()
        {
        }
    }
}
