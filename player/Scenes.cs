// The start's scene table: what each scene file would hold. A scene lists its scripts (each on an object of
// its own name, or "Object=Script") and its layout: "Parent: child child" places objects under a parent, a leading
// "-" makes an object start inactive, "name@x" places it at that x, "A=B" makes A another name of object B, and
// "S/name" is an object called name that only the script on object S gets for its field of that name. A public
// field of an engine or NGUI type that the scene would have wired gets a placeholder object named after the field;
// within one scene, fields of the same name share one object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Build is the only public member; Program hands it to PlayerLoop.sceneTable before the first
    /// LoadScene, so scenes are built by name from the tables below.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Keyed by scene name; each entry is "Object=Script" or a bare script name placed on an
        /// object of that name. Entries are handled in list order: scripts are added in this order,
        /// and a script-typed field is filled with the first matching script in it. Several entries
        /// may share one object, as the GamePlay scripts do.
        /// </summary>
        private static readonly Dictionary<string, string[]> scripts = new Dictionary<string, string[]>
        {
            { "Game", new[] { "FrameLogin=LoginControl", "PublicControl", "MessagePublic", "OfflineControl", "OfflineDisConnectManager", "FrameMenu=MenuControl", "PanelTour=SelectSimpleTour", "FrameLevelUp=LevelUp", "PanelInvite=FindPlayerControl", "FrameGameOver=GameOverControl" } },
            { "FindPlayer", new[] { "FindPlayer=FindPlayerControl" } },
            { "Info", new[] { "PublicInfo", "Info=InfoPlayer", "PublicControl" } },
            // The panels come before ShopControl, whose OnEnable opens the one asked for.
            { "Shop", new[] { "FrameMuaGold=MuaGoldControl", "FrameKimCuong=MuaKimCuong", "PanelRecon=ShopRecon", "ShopPublic", "RootShop", "MessagePublic", "FrameShop=ShopControl" } },
            { "GamePlayScene", new[] { "GamePlay=EightBallClientGamePlay", "GamePlay=ClientMoveBall", "GamePlay=MainListAudio", "GamePlay=ChatInGameControl",
                "table=ClientClickManager", "ball0=EightBallMoveCueBall", "StickScene=Stick", "HitPoint=HitPoint", "poker=CallHole",
                "Clocks=TotalTimer", "Clocks=EightBallTimeLine", "Messages=MessageManager", "BallMenuScript=BallMenuManager", "GoiY=GoiYChat",
                "loadingObject=LoadingControl", "GamePlay=OfflineDisConnectManager", "GamePlay=ClientControl" } },
            { "GamePlayVirUserComputerScene", new[] { "GamePlay=OfflineVirUserControl", "GamePlay=OfflineVirUserEightBallClientGamePlay",
                "GamePlay=OfflineVirUserClientMoveBall", "GamePlay=OfflineVirUserCallHoleAI", "GamePlay=OfflineVirUserListAudio", "GamePlay=ChatInGameControl",
                "GamePlay=WindownControl", "table=OfflineVirUserClientClickManager", "ball0=OfflineVirUserEightBallMoveCueBall", "StickScene=OfflineVirUserStick",
                "HitPoint=OfflineVirUserHitPoint", "poker=OfflineVirUserCallHole", "Clocks=OfflineVirUserTotalTimer", "Clocks=OfflineVirUserEightBallTimeLine",
                "BallMesScript=OfflineVirUserMessageManager", "BallMenuScript=OfflineVirUserBallMenuManager", "GoiY=OfflineVirUserGoiYChat", "loadingObject=OfflineVirUserLoadingControl" } },
        };

        // The table of both game scenes: the cloth with its balls, pockets and cue, the clocks, the cue at the side, the
        // hit point, the pocketed-ball strip (its object is "Messages" online), the group menus, chat and messages.
        private static readonly string gameTable = @"
-loadingObject
totalObject: table Clocks StickScene HitPoint BallMesScript BallMenuScript GoiY -chatother -bgwinmes -scriptdisable
table: -poker -callpoker1 -callpoker2 -callpoker3 -callpoker4 -callpoker5 -callpoker6 cue guideline -hand stick_bg
poker: p1 p2 p3 p4 p5 p6
Clocks: tvtimeline tvtotaltime1 tvtotaltime2
BallMenuScript: -menu1 -menu2
menu1: -menu1eight
menu2: -menu2eight
GoiY: goiy0 goiy1 goiy2 goiy3
sFrameMessage: stvMessage mesarraytexture mesicontexture
-Pivots: sPivotOnMessage sPivotOffMessage
-Assets: mesatlas
" + Row("table", "ball", 16) + Row("table", "ballshadow", 16) + Row("BallMesScript", "-ballmenu", 6) + Row("BallMesScript", "-ballicon", 16)
            + Row("menu1", "menu1ball", 7) + Row("menu2", "menu2ball", 7);

        /// <summary>
        /// Each value is a scene's layout text for Build. A parent may head several lines, as
        /// Record does in Info, and each line adds more children to the same object. The
        /// GamePlayScene layout is gameTable with every BallMesScript, in parent lines and Row
        /// output alike, renamed to Messages; the offline scene appends its extra lines to
        /// gameTable unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> layouts = new Dictionary<string, string>
        {
            { "Game", @"
FrameLogin: ButtonLogin -DialogLoginUser -DialogSignUp -sBack sQuit sTroGiup sShare
ButtonLogin: sButtonFace sButtonUser sButtonQuest sButtonGoogle
DialogLoginUser: login accountlogin passlogin inputaccountherelogin inputpasswordherelogin sUserName sPass remembertlogin Note NoteBut sButtonLogin
DialogSignUp: register accountregister passwordregister retypasswordgegister inputaccounthereregister inputpasswordhereregister inputretypasswordhereregister sRUserName sRPass sRRePass sButtonRegister
-DialogPlayOffline: gamemode entryfee50
-PanelBaotri: tvminbaotri
LogoPublic
sFrameMessage: stvMessage
-TopTotalMoney: tvMoney tvJewel
-FrameMenu: moiban nhanngay thanhtich nhanthuong gopy tvFreeGold sDefaultButtonAnimation -sButtonInviteBonusAchi
sButtonInviteBonusAchi: -scontentInviteFriend -scontentthuong -scontentthanhtich -sbgnenthanhtich -tvnamethanhtichanimetion
scontentthuong: tvmoneythuongbuttonanimation tvcontentthuongbuttionanimation
scontentthanhtich: tvmoneythanhtichbuttonanimation tvcontentthanhtichbuttionanimation
-ScrollMenu
-Bottom: OfflineDisConnectManager
TotalMoney=TopTotalMoney PublicBottom=Bottom BottomPublic=Bottom TopLogo=LogoPublic PanelMenu=FrameMenu ScrollMenuView=ScrollMenu
-PanelTour: ViewCamera sFrofile ScrollTour -sFrameReq -sDialogRate sgoogleanalytics
FrameSimple=PanelTour ScrollSimple=ScrollTour scrollsimple=ScrollTour
sFrofile: tvName tvLevel sBlue sAvatar
sFrameReq: tvReqContent tvReqMoney tvReqStar sYes sNo sAccept
ScrollTour: sHochiMinh@0 sToRonTo@10 sJakarta@20 sMoscow@30 sLasVeGas@40 sToKyO@50 sLonDon@60 sMonaco@70
sHochiMinh: sHoChiMinhContent -sHoChiMinhInfo
sToRonTo: sWorldContent -sWorldInfo
sJakarta: sJakataContent -sJakataInfo sStarJakata
sMoscow: sMoscowContent -sMoscowInfo sStarMoscow
sLasVeGas: sLasvegasContent -sLasvegasInfo sStarLasVeGas
sToKyO: sTokyoContent -sTokyoInfo sStarTokyo
sLonDon: sLondonContent -sLodonInfo sStarLondon
sMonaco: sMonacoContent -sMonacoInfo sStarMonaco
sHoChiMinhContent: NumPlayer7
sHoChiMinhInfo: prizehcm playeronlinehcm entryfeehcm tylegamehcm luatchoitomtathcm luatchoilonghcm
sWorldContent: NumPlayer0
sWorldInfo: prizehanoi playeronlinehanoi entryfeehanoi tylegamehanoi luatchoitomtathanoi luatchoilonghanoi
sJakataContent: NumPlayer1
sJakataInfo: prizejakatar playeronlinejakatar entryfeejakatar tylegamejakatar luatchoitomtatjakatar luatchoilongjakatar
sMoscowContent: NumPlayer2
sMoscowInfo: prizemoscow playeronlinemoscow entryfeemoscow tylegamemoscow luatchoitomtatmoscow luatchoilongmoscow
sLasvegasContent: NumPlayer3
sLasvegasInfo: prizelasvegas playeronlinelasvegas entryfeelasvegas tylegamelasvegas luatchoitomtatlasvegas luatchoilonglasvegas
sTokyoContent: NumPlayer4
sTokyoInfo: prizetokyo playeronlinetokyo entryfeetokyo tylegametokyo luatchoitomtattokyo luatchoilongtokyo
sLondonContent: NumPlayer5
sLodonInfo: prizelondon playeronlinelondon entryfeelondon tylegamelondon luatchoitomtatlondon luatchoilonglondon
sMonacoContent: NumPlayer6
sMonacoInfo: prizemonaco playeronlinemonaco entryfeemonaco tylegamemonaco luatchoitomtatmonaco luatchoilongmonaco
sFrameMoiDau: tvnamemoidau tvchipmoidau
sFrameMoiDauTatTay: cshowinvitetattay
sFrameMoiDauTour: tvtitleinvitetour tvcointour schiptourmoney schiptourjewel tvfreetour tvthuphitour sicontour
sFrameMoiDauFriend: tvcoinmoidaufriend tvmoidaufriend
-Pivots: sBotton sPivotBotton sPivotOnMessage sPivotOffMessage spivotonmoidau spivotoffmoidau spivotonmoidautattay spivotoffmoidautaytay
-FrameWorld -ScrollWorld -FrameGameOver -FrameLuckyBox -FrameGameOverTatTay -FrameLevelUp
sDialogLevelup=FrameLevelUp FrameGameover=FrameGameOver FrameGameoverTatTay=FrameGameOverTatTay
FrameGameOver: tvgameoverresult tvgameovermoney tvgameovertotal tvgameoverrecord
-FrameDialogDisconnect -FrameDialogReconnect -FrameDialogSimpleTour -FrameDialogQuitGame -FrameUpdateVersion -FrameRate -FrameBaoTri
-FrameRecon30s -FrameTour -FrameNotification -Framequangcao FrameReconnect=FrameLogin -sBgReconnect -PanelInvite -FrameLoadding -FrameDialogInvite -sFrameSynInviteFriend
-PanelLoading -sFrameDialogReconnect -sDialogQuit -sDialogUpdate -DialogInvite -DialogInviteTatTay -ackcontrol
PanelInvite: tvFind
" },
            { "FindPlayer", "FindPlayer: tvFind" },
            { "Info", @"
PublicInfo: camInfo uigame
-Info: Header Record Badges Friends Achievements
Header: sAvatar tvName tvLevel sStar sXp sBlue tvMoney Chip sCue
Record: rank tvtrinhdo winthebiggest tienthanglonnhat chipthanglonnhat totalwinnings tongtienlonnhat chiptongtienlonnhat earnwinnings sotienkiemdc chipsotienkiemdc
Record: tournamentwon wintour gamewon chienthang winpercentage tile winstreak thanglientiep ballsintothehole bongvaolo
Badges: shuyhieuvietnam tvnumhuyhieuvietnam shuyhieuchina tvnumhuyhieuchina shuyhieuindia tvnumhuyhieuindia shuyhieugerman tvnumhuyhieugerman shuyhieuamerica tvnumhuyhieuamerica
Friends: newestfriends -arrObjectFriend0 -arrObjectFriend1 -arrObjectFriend2 -arrObjectFriend3 -arrObjectFriend4
Achievements: newestachievement -arrObjectAchi0 -arrObjectAchi1 -arrObjectAchi2 -arrObjectAchi3 -arrObjectAchi4
arrObjectAchi0: -arrtvNumAchi0
arrObjectAchi1: -arrtvNumAchi1
arrObjectAchi2: -arrtvNumAchi2
arrObjectAchi3: -arrtvNumAchi3
arrObjectAchi4: -arrtvNumAchi4
sFrameMessage: stvMessage
sDefaultButtonAnimation -sButtonInviteBonusAchi
sButtonInviteBonusAchi: -scontentInviteFriend -scontentthuong -scontentthanhtich -sbgnenthanhtich -tvnamethanhtichanimetion
scontentthuong: tvmoneythuongbuttonanimation tvcontentthuongbuttionanimation
scontentthanhtich: tvmoneythanhtichbuttonanimation tvcontentthanhtichbuttionanimation
-PublicBottom: moiban nhanngay thanhtich nhanthuong gopy tvFreeGold
-FrameMenu -ScrollMenu -FrameSimple -ScrollSimple -FrameWorld -ScrollWorld -LogoPublic -TotalMoney -FrameGameOver -FrameLuckyBox -FrameGameOverTatTay
-FrameDialogDisconnect -FrameDialogReconnect -FrameDialogSimpleTour -FrameDialogQuitGame -FrameLevelUp -FrameUpdateVersion -FrameRate -FrameBaoTri
-FrameRecon30s -FrameTour -FrameNotification -Framequangcao -FrameReconnect -sBgReconnect -PanelInvite -FrameLoadding -FrameDialogInvite -sFrameSynInviteFriend
-PanelBaotri: tvminbaotri
-Pivots: sPivotOnMessage sPivotOffMessage spivotonmoidau spivotoffmoidau spivotonmoidautattay spivotoffmoidautaytay
sFrameMoiDau: tvnamemoidau tvchipmoidau
sFrameMoiDauTatTay: cshowinvitetattay
sFrameMoiDauTour: tvtitleinvitetour tvcointour schiptourmoney schiptourjewel tvfreetour tvthuphitour sicontour
sFrameMoiDauFriend: tvcoinmoidaufriend tvmoidaufriend
" },
            { "Shop", @"
sTotalMoneyPublic: tvTotalMoney totalJewel
FrameShop
-FrameBuyStick: force aim spin
" + ShopPanel("FrameMuaGold", "", "gold") + ShopPanel("FrameKimCuong", "FrameKimCuong/", "jewel") + @"
PanelShop=FrameShop PanelMuaGold=FrameMuaGold PanelGold=FrameMuaGold FrameJewel=FrameKimCuong PanelMuaJewel=FrameKimCuong PanelKimCuong=FrameKimCuong
tvMoneyTotal=tvTotalMoney FrameKimCuong/tvMoneyTotal=totalJewel
-PanelRecon -uigame
MessagePublic: stvMessage
" },
            { "GamePlayScene", gameTable.Replace("BallMesScript", "Messages") },
            { "GamePlayVirUserComputerScene", gameTable + @"
totalObject: Players
Players: savataryou sstaryou tvNameMaster tvLevelMaster savatarother sstarother tvNameOther tvLevelOther coin coinlb tvTiencuoc ratiolb tvRatio -cup -tourlb
-FrameInfo: sProAvatar sstarinfo tvname tvlevel tvachi sproStick saddfriend rank totalwinnings earnwinnings winthebiggest tournamentwon gamewon winpercentage
FrameInfo: winstreak ballsintothehole moneymax chipmoneymax moneyearn chipmoneyearn moneywin chipmoneywin totalball win wintour tilethang winconsec
FrameInfo: shuyhieuvietnam shuyhieuchina shuyhieuindia shuyhieugerman shuyhieuamerica
FrameInfo: tvnumhuyhieuvietnam tvnumhuyhieuchina tvnumhuyhieuindia tvnumhuyhieugerman tvnumhuyhieuamerica
Assets: a1 a2 a3 a4 txt debugtext doyouwanttoquit
" },
        };

        /// <summary>A layout line placing the objects prefix0..prefix(n-1) under the parent.</summary>
        private static string Row(string parent, string prefix, int n)
        {
            // Row("table", "ball", 3) gives "table: ball0 ball1 ball2" plus a newline. A prefix
            // with a leading "-", as "-ballicon", carries it onto each name, so every object of
            // that row starts inactive.
            return parent + ":" + string.Concat(Enumerable.Range(0, n).Select(i => " " + prefix + i)) + "\n";
        }

        /// <summary>The Shop's gold or diamond panel (one is a copy of the other); p scopes its objects to its script.</summary>
        private static string ShopPanel(string frame, string p, string s)
        {
            // Holds the four price buttons' lines; each starts with a newline, so when it is
            // placed right after "{p}tvsale" below it ends that line and adds its own.
            string prices = string.Empty;
            foreach (string n in new[] { "099", "999", "2999", "4999" })
            {
                // For p "FrameKimCuong/" and n "099" this gives "FrameKimCuong/Button099:
                // -FrameKimCuong/sSale099 FrameKimCuong/tvprice099 -FrameKimCuong/tvsaleprice099"
                // and a second line putting FrameKimCuong/tvsale099 under that sale price. The "-"
                // goes before the prefix, which is where Place looks for it.
                prices += $"\n{p}Button{n}: -{p}sSale{n} {p}tvprice{n} -{p}tvsaleprice{n}\n{p}tvsaleprice{n}: {p}tvsale{n}";
            }
            // Names carrying p become keys scoped to the panel's script, so the diamond panel gets
            // objects named like the gold panel's but separate; names with s appended differ
            // between the two panels by that suffix instead. With p empty, the gold panel's names
            // are plain keys that any script can get.
            return $@"
-{frame}: {p}FrameMainGold -{p}FrameDialogInfoVip -{p}FrameGiftCodeDialog -{p}Frameloading
{p}FrameMainGold: buygolds{s} buydiamond{s} freegold{s} earnvippointsbuypurchasingdiamondsor{s} {p}ButtonBack {p}sVip -{p}sSaleimage {p}ButtonVip {p}ButtonSendGiftCode {p}Button099 {p}Button999 {p}Button2999 {p}Button4999
{p}sVip: {p}sStar {p}tvvaluevip
{p}sSaleimage: {p}tvsale{prices}
{p}FrameDialogInfoVip: youare{s} {p}tvyournamvip vippoint{s} {p}tvyourvaluevip {p}pivotcurrentvip01 {p}pivotcurrentvip02 {p}pivotcurrentvip03 {p}pivotcurrentvip04 {p}pivotcurrentvip05 {p}scurrvip
{p}FrameGiftCodeDialog: {p}sMaSoGiftCode
{p}sMaSoGiftCode: {p}tvmasogiftcodedefalut
";
        }

        /// <summary>Builds the named scene; a scene whose scripts are not in this code is empty.</summary>
        public static void Build(string scene)
        {
            // Maps each key, a plain name or "Script/name", to one object for this build, so every
            // mention of a key in the layout and every field wired to it reach the same object. It
            // is local, so each Build starts with no names.
            Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
            GameObject Named(string name)
            {
                if (!named.TryGetValue(name, out GameObject go))
                {
                    // The object is named after the text past the first '/'; with no '/', IndexOf
                    // gives -1 and the whole key is kept. "FrameKimCuong/tvprice099" makes an
                    // object called tvprice099 under that scoped key.
                    go = new GameObject(name.Substring(name.IndexOf('/') + 1));
                    named[name] = go;
                }
                return go;
            }

            // A scene without a layout gets only the objects its scripts sit on and the
            // placeholders that wiring makes; a scene in neither table builds nothing.
            if (layouts.TryGetValue(scene, out string layout))
            {
                // Trimming drops the indentation of the verbatim strings, and empty entries are
                // skipped, such as the blank line each layout starts with.
                foreach (string line in layout.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    // "Parent: a b" splits into the parent and its children; a line without a
                    // colon is only children, which get no parent. The children are always taken
                    // from the last piece.
                    string[] halves = line.Split(':');
                    GameObject parent = null;
                    if (halves.Length > 1)
                    {
                        // The parent goes through Place too, so "-Pivots: ..." both deactivates
                        // Pivots and puts the listed objects under it.
                        parent = Place(Named, halves[0].Trim());
                    }
                    foreach (string child in halves[halves.Length - 1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] alias = child.Split('=');
                        if (alias.Length > 1)
                        {
                            // "TotalMoney=TopTotalMoney" makes the key TotalMoney reach the
                            // TopTotalMoney object, creating it if no earlier line has; an alias
                            // is never parented, even on a parent's line. A scoped key, as in
                            // "FrameKimCuong/tvMoneyTotal=totalJewel", reroutes that field for one
                            // script only.
                            named[alias[0]] = Named(alias[1]);
                            continue;
                        }
                        GameObject go = Place(Named, child);
                        if (parent != null)
                        {
                            // An object listed under two parents ends up under the one whose line
                            // comes last.
                            go.transform.parent = parent.transform;
                        }
                    }
                }
            }

            // Parallel lists: placed[i] is a script and on[i] the key of its object plus "/", the
            // prefix under which its scoped field names are looked up.
            List<MonoBehaviour> placed = new List<MonoBehaviour>();
            List<string> on = new List<string>();
            if (scripts.TryGetValue(scene, out string[] names))
            {
                foreach (string entry in names)
                {
                    string[] parts = entry.Split('=');
                    // The type is found by name in the assembly that holds LoginControl; with
                    // throwOnError set, a name not found there throws instead of giving null.
                    Type type = typeof(LoginControl).Assembly.GetType(parts[parts.Length - 1], true);
                    placed.Add((MonoBehaviour)Named(parts[0]).AddComponent(type));
                    on.Add(parts[0] + "/");
                }
            }
            // Wiring waits until every script is added, so a script field can be filled with a
            // script whose entry comes later in the table.
            for (int i = 0; i < placed.Count; i++)
            {
                // The lambda runs only inside this Wire call, while i still names this script. For
                // a field tvMoneyTotal of the script on FrameKimCuong it first tries the key
                // "FrameKimCuong/tvMoneyTotal", here the alias to totalJewel; other scripts fall
                // back to the plain key, a shared object made on first use.
                Wire(placed[i], field => Named(named.ContainsKey(on[i] + field) ? on[i] + field : field), placed);
            }
        }

        /// <summary>
        /// Reads one layout entry: "sToRonTo@10" gives sToRonTo at x 10, and "-sWorldInfo" gives
        /// sWorldInfo inactive. A malformed number after '@' makes float.Parse throw.
        /// </summary>
        private static GameObject Place(Func<string, GameObject> named, string entry)
        {
            string[] at = entry.Split('@');
            bool inactive = at[0].StartsWith("-");
            GameObject go = named(inactive ? at[0].Substring(1) : at[0]);
            if (at.Length > 1)
            {
                go.transform.position = new Vector3(float.Parse(at[1], CultureInfo.InvariantCulture), 0, 0);
            }
            // Only deactivates, never activates: once listed with "-", an object stays inactive on
            // later mentions. In Info, sButtonInviteBonusAchi is made inactive on the line before
            // the one that lists its children, and stays so.
            if (inactive)
            {
                go.SetActive(false);
            }
            return go;
        }

        /// <summary>Fills the script's unset public fields as the scene file would.</summary>
        private static void Wire(MonoBehaviour script, Func<string, GameObject> named, List<MonoBehaviour> placed)
        {
            // Only public instance fields are filled; private ones are left as the script's own
            // code sets them.
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = field.FieldType;
                // A field that already holds a value is kept as it is.
                if (field.GetValue(script) != null)
                {
                    continue;
                }
                if (t == typeof(GameObject))
                {
                    field.SetValue(script, named(field.Name));
                }
                else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly)
                {
                    GameObject go = named(field.Name);
                    Component existing = Array.Find(go.GetComponents<Component>(), c => t.IsInstanceOfType(c));
                    field.SetValue(script, existing ?? go.AddComponent(t));
                }
                else if (t == typeof(Sprite))
                {
                    // An art asset the scene would have wired (the default avatar, the table's cue backgrounds): a blank sprite.
                    field.SetValue(script, new Sprite());
                }
                else if (t == typeof(GameObject[]))
                {
                    // The scene's objects named after the field with an index: arrObjectFriend0, arrObjectFriend1, ...
                    List<GameObject> items = new List<GameObject>();
                    // Counts up from index 0 and stops at the first name missing from the scene's
                    // objects, so arrObjectFriend0 to arrObjectFriend4 give five items and a gap
                    // ends the array early; with no match the field gets an empty array. The check
                    // goes by object name, while the items come from named, which tries the
                    // script's scoped key first.
                    while (PlayerLoop.sceneObjects.Any(go => go.name == field.Name + items.Count))
                    {
                        items.Add(named(field.Name + items.Count));
                    }
                    field.SetValue(script, items.ToArray());
                }
                else if (typeof(MonoBehaviour).IsAssignableFrom(t))
                {
                    // A script-typed field gets the first placed script, in table order, of that
                    // type or a subtype, or null if this scene placed none.
                    field.SetValue(script, placed.Find(p => t.IsInstanceOfType(p)));
                }
            }
        }
    }
}
