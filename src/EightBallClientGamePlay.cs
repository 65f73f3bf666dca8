/*
 * Runs the client side of a networked two-player eight-ball match inside a Unity scene. The
 * session messenger calls the listener methods (doneaftershot, doneendtimeline, donexinthua,
 * donereqendgame, donexuly6timeline, donechinhbong); most of them only store the server's answer
 * in static fields and raise flags such as isrecv, isxinthua or isrecvreqendgame. Update then
 * reads those flags on a later frame. It hands over the turn, sets penalties, picks banner
 * messages, awards achievements and ends the match through winlosegame. After a local shot,
 * setparaaftershot snaps ball positions to a fixed grid, reports them with testtour and
 * synAfterShotData, and arms iswaitingaftershot; doneaftershot accepts only the next turn number.
 * Much of the state is static and shared with playcontrol, ClientMoveBall, EightBallMoveCueBall
 * and TotalTimer, so resetstaticvar must run before reStart refills it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// MonoBehaviour for the match scene. Implementing the listener interfaces lets OnEnable register
/// this instance with the messenger so the done* methods below receive server results.
/// </summary>
public class EightBallClientGamePlay : MonoBehaviour, actioncodeListener, chinhbongListener, endgameListener, endtimelineListener, xinthuaListener, xuly6timelineListener
{
    /// <summary>
    /// Seconds a banner stays fully shown in CallMessage. Each message also spends 0.75 s sliding
    /// in and 0.8 s sliding out, so one banner takes about 5.55 s in all.
    /// </summary>
    private const float TIMEOUT = 4f;
    public GameObject StickScene;
    public UnityEngine.GameObject loadingObject;
    public UnityEngine.GameObject totalObject;
    /// <summary>
    /// Copied from PublicControl in OnEnable. setstickuser indexes it with idstick - 1, so stick
    /// ids start at 1.
    /// </summary>
    private Sprite[] StickTable;
    /// <summary>
    /// True while the local player holds the turn. Update flips it on turn-passing action codes,
    /// and it picks stick sprites, marker colours, messages and who may touch the hole picker.
    /// </summary>
    public static bool isshootable;
    /// <summary>
    /// Raised outside this class. Update clears it and redraws the stick sprite for the current
    /// shooter.
    /// </summary>
    public static bool isdoistick;
    /// <summary>
    /// Group flags per player slot. START_TURN_SELECT_BALL sets first false and second true, and
    /// the INZONE variant sets the reverse; displayball and showmenubyinfornetwork combine them
    /// with playcontrol.hostplayer to choose which ball set each menu side shows.
    /// </summary>
    public static bool selectballforfirstplayer;
    public static bool selectballforsecondplayer;
    public int shottype;
    public static UnityEngine.GameObject gamemes;
    public static UnityEngine.GameObject gamemenumng;
    public static MessageManager msgmng;
    public static BallMenuManager menumng;
    /// <summary>
    /// NaN until reStart copies the cue ball's position. It is refreshed after every shot and
    /// whenever the cue ball is fetched back from a hole.
    /// </summary>
    public static Vector3 cueballpos = new Vector3(float.NaN, float.NaN, float.NaN);
    public static bool penalty;
    public static bool endgameplayer1;
    public static bool endgameplayer2;
    public static double cueballposxindouble;
    public static double cueballposyindouble;
    public static double cueballposzindouble;
    /// <summary>
    /// Set by doneaftershot and doneendtimeline once a server result is stored. While it is true,
    /// Update applies that result, then clears it at the end of the same block.
    /// </summary>
    public static bool isrecv;
    /// <summary>
    /// Server result codes. actioncode decides most branches in Update; actioncode2 is used instead
    /// of actioncode for end-of-game handling when hostplayer is not 1. decision selects the foul
    /// text in showmesaftershot; supactioncode is only stored.
    /// </summary>
    public static int actioncode;
    public static int actioncode2;
    public static int supactioncode;
    public static int decision;
    public static int oldshottype;
    /// <summary>
    /// False while a shot is being played (setparabeforeshot) and true once Update has applied the
    /// server's answer. While it is true, Update keeps the slow-network watch disarmed.
    /// </summary>
    public static bool isnewshot;
    /// <summary>
    /// Opponent-side copies of EightBallMoveCueBall.firstmove and penalty. Each turn-passing branch
    /// writes them as the mirror image of the local values.
    /// </summary>
    public static int firstmoveadv;
    public static bool penaltyadv;
    public static bool isselectball;
    /// <summary>
    /// Set together by donereqendgame. In Update, reqendgame false means the local player wins and
    /// true means they lose.
    /// </summary>
    public static bool isrecvreqendgame;
    public static bool reqendgame;
    /// <summary>
    /// -100 means idle. Setting it to Time.time starts a 3 s countdown in Update, after which the
    /// match is closed; winlosegame sets it back to -100.
    /// </summary>
    public static float wintime;
    public static bool isrestart;
    public static bool iswaitingaftershot;
    /// <summary>
    /// True only while Update is applying a received shot result; other code can test it to avoid
    /// acting mid-update.
    /// </summary>
    public static bool inupdaterecv;
    /// <summary>
    /// Raised by reStart when a reconnect says the shot must be sent again; it is only set in this
    /// class.
    /// </summary>
    public bool needsynshot;
    /// <summary>
    /// lawnum holds the highest result number accepted by doneaftershot, so repeated or older
    /// results are ignored. turnnum must advance by exactly one per result or the UDP session is
    /// dropped; hitnum and turnnum are written into outgoing reports.
    /// </summary>
    public static int endtimelinenum;
    public static int lawnum;
    public static int turnnum;
    public static int hitnum;
    /// <summary>
    /// Three staged timers for a missing server answer, all -100 when idle. checklownetwork starts
    /// at shot end; after 6 s it arms checklownetwork3, after 8 more it arms checklownetwork2, and
    /// after 10 more the session is dropped.
    /// </summary>
    public static float checklownetwork3;
    public static float checklownetwork2;
    public static float checklownetwork;
    /// <summary>
    /// Start time of the 8 s wait after donexuly6timeline, or -100 while idle.
    /// </summary>
    public float timeketthuc6luot;
    /// <summary>
    /// Set when the FOLD_INTIMELINE_CUECOLLECTION branch fetches the cue ball from a hole.
    /// chinhbong then starts at ball 1, so the server correction does not move the cue ball that
    /// was just placed.
    /// </summary>
    public bool cochinhbongcaitulo;
    public GameObject poker;
    public GameObject callpoker1;
    public GameObject callpoker2;
    public GameObject callpoker3;
    public GameObject callpoker4;
    public GameObject callpoker5;
    public GameObject callpoker6;
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    public GameObject p5;
    public GameObject p6;
    public GameObject sFrameMessage;
    public GameObject stvMessage;
    public GameObject sPivotOnMessage;
    public GameObject sPivotOffMessage;
    public GameObject bgwinmes;
    public GameObject scriptdisable;
    /// <summary>
    /// Count and ids of balls potted on the last shot. localbih is reset to six empty slots when
    /// nothing dropped, so loops over nbih never index a null array after a shot.
    /// </summary>
    public static int nbih;
    public static int tempnbih;
    public static int[] localbih;
    public static int[] templocalbih;
    public static bool localballfirstcontactinwall;
    public static bool localnewballinhole;
    public static bool localball0inhole;
    public static bool localball8inhole;
    public static bool localsmallballinwall;
    public static bool localbigballinwall;
    public static int localballfirsttouch;
    public static int localnumberballinhole;
    public static int localnumberballinwall;
    public static bool localselectholehasball;
    public static bool localselectholehasbigball;
    public static bool localselectholehassmallball;
    /// <summary>
    /// Nick of the player reported as forfeiting. Update compares it with the local nick to decide
    /// which side forfeited.
    /// </summary>
    private string nickxinthua;
    private bool isxinthua;
    /// <summary>
    /// Raised by donexuly6timeline. Update turns it into the timeketthuc6luot start time once
    /// timeline setup is done.
    /// </summary>
    private bool ketthuc6luot;
    public static bool isfinished;
    public static bool endruniteew;
    public static int tourid;
    /// <summary>
    /// needinvisiblecallhole asks Update to hide the hole picker on the next frame. hasselecthole
    /// is -1 when no hole is called, otherwise 1 to 6. isselecthole means the current shooter still
    /// has to call a hole.
    /// </summary>
    public static bool needinvisiblecallhole;
    public static int hasselecthole;
    public static bool isselecthole;
    /// <summary>
    /// Last after-shot report built by synAfterShotData. The two needsend fields are set to 1 and
    /// -1 after each send; they are kept for use outside this class.
    /// </summary>
    public static Message endshotmessage;
    public static int needsendendshotmes;
    public static float timeneedsendendshotmes;
    /// <summary>
    /// Seconds for each side. OnEnable and reStart set 180; the live values come from TotalTimer,
    /// which the server updates.
    /// </summary>
    public static int totaltime1;
    public static int totaltime2;
    public static float turntime;
    /// <summary>
    /// Snapshots taken before Update applies a result. The achievement checks use them to tell
    /// whether the same player kept the turn and whether groups were already chosen at the time of
    /// the shot.
    /// </summary>
    public bool oldplayer;
    public bool oldlselectball;
    /// <summary>
    /// Gates the three touch-based achievement checks in Update. This class only sets it to false,
    /// in OnEnable.
    /// </summary>
    public static bool khongphaicophabong;
    /// <summary>
    /// Number of queued banners that should keep the achievement skin. Each time a banner starts, a
    /// zero count restores the default skin and a positive count is decreased by one instead.
    /// </summary>
    public int thanhtichvuadat;
    /// <summary>
    /// Own balls potted over consecutive shots while the local player keeps the turn. It resets to
    /// 0 when the turn passes, and reaching 8 together with the eight ball awards bongvao5bi1luot.
    /// </summary>
    public int bongvaolotheoluot;
    public GameObject mesarraytexture;
    public GameObject mesicontexture;
    public UIAtlas mesatlas;
    /// <summary>
    /// Indexed by lobivuavao - 1, so it has one row per hole 1 to 6. getthanhtichbichambang ignores
    /// a cushion value equal to either entry of the row. For example, a ball entering hole 3 uses
    /// row {0, 4}, so a cushion value of 0 or 4 does not count.
    /// </summary>
    public int[,] bangloaitru = new int[6, 2]
    {
      {
        0,
        1
      },
      {
        2,
        3
      },
      {
        0,
        4
      },
      {
        2,
        4
      },
      {
        3,
        5
      },
      {
        1,
        5
      }
    };
    /// <summary>
    /// False until Update has run init, which waits for ClientMoveBall.init because reStart reads
    /// ball transforms.
    /// </summary>
    public static bool initflag = false;
    /// <summary>
    /// Seven flags per group, true while the ball is still on the table. smallball[k] tracks ball
    /// k+1 (balls 1 to 7) and bigball[k] tracks ball k+9 (balls 9 to 15); balls 0 and 8 are not
    /// tracked.
    /// </summary>
    public static bool[] smallball = new bool[7];
    public static bool[] bigball = new bool[7];
    /// <summary>
    /// Held while testtour and synAfterShotData build and send, so the two reports are never
    /// written at the same time.
    /// </summary>
    public static System.Object locksend = new System.Object();
    public static bool batmes = true;
    /// <summary>
    /// FIFO of banner texts. Update or checkcompletemsg starts CallMessage for the head whenever no
    /// banner is running (endruniteew false).
    /// </summary>
    public static List<string> arraymes = new List<string>();
    public static bool messageon = true;

    /// <summary>
    /// Marks all fourteen group balls as still on the table; reStart calls it before any reconnect
    /// data can overwrite the arrays.
    /// </summary>
    public void initsbb()
    {
        for (int i = 0; i < 7; i++)
        {
            smallball[i] = true;
            bigball[i] = true;
        }
    }

    /// <summary>
    /// Runs each time the scene object is enabled. It clears shared state first and only then
    /// registers with the messenger, so a listener call cannot land in half-reset fields; init
    /// waits for Update.
    /// </summary>
    private void OnEnable()
    {
        StickTable = PublicControl.StickTable;
        resetstaticvar();
        // resetstaticvar sets these to 0, so the 180 s budget has to be applied after it.
        totaltime1 = totaltime2 = 180;
        turntime = Time.time;
        wintime = -100f;
        arraymes.Clear();
        // Registers this instance for every listener interface the class implements. From then on
        // the messenger delivers results to the done* methods below.
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setActionCodeListener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setEndgameListener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setXinthuaListener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setEndTimeLineListener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setgoitin126Listener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setchinhbongListener(this);
        // Found by name; if either object is missing, GetComponent throws on the null and the rest
        // of OnEnable is skipped.
        gamemes = GameObject.Find("Messages");
        msgmng = gamemes.GetComponent<MessageManager>();
        gamemenumng = GameObject.Find("BallMenuScript");
        menumng = gamemenumng.GetComponent<BallMenuManager>();
        timeneedsendendshotmes = -1f;
        needsendendshotmes = 0;
        endtimelinenum = 0;
        hitnum = turnnum = lawnum = 0;
        endshotmessage = null;
        mesarraytexture.GetComponent<UISprite>().atlas = mesatlas;
        bongvaolotheoluot = thanhtichvuadat = 0;
        khongphaicophabong = false;
        // Makes Update run init again, which repeats reStart for this round.
        initflag = false;
    }

    /// <summary>
    /// Called once from Update after ClientMoveBall is ready; initflag stops a second call.
    /// </summary>
    private void init()
    {
        reStart();
        initflag = true;
    }

    /// <summary>
    /// Only raises the flag; this class does not read it.
    /// </summary>
    public static void setrestart()
    {
        isrestart = true;
    }

    /// <summary>
    /// Prepares a round. A fresh game queues a welcome banner; a reconnect
    /// (playcontrol.initbyotherplayer) copies turn counters, timers, penalties, potted balls,
    /// groups and hole state from playcontrol. Any exception drops the UDP session instead of
    /// leaving a half-built table.
    /// </summary>
    private void reStart()
    {
        try
        {
            initsbb();
            arraymes.Clear();
            shottype = EightBallShotType.FIRST_SHOT;
            isrecvreqendgame = false;
            isselectball = false;
            penalty = false;
            batmes = true;
            OfflineVirUserEightBallClientGamePlay.batmes = true;
            endgameplayer1 = false;
            endgameplayer2 = false;
            oldshottype = -1;
            wintime = -100f;
            localball0inhole = false;
            checklownetwork3 = checklownetwork2 = checklownetwork = timeketthuc6luot = -100f;
            isfinished = ketthuc6luot = false;
            isrecv = false;
            messageon = false;
            EightBallMoveCueBall.firstmove = 1;
            firstmoveadv = 1;
            penaltyadv = false;
            inupdaterecv = false;
            turnnum = 0;
            hitnum = 0;
            totaltime1 = totaltime2 = 180;
            // Who shoots first and whether a new shot may start are taken from playcontrol, which
            // the lobby code fills before the scene starts.
            isnewshot = playcontrol.isnewshot;
            isshootable = playcontrol.isshootable;
            nbih = 0;
            localbih = new int[6];
            localballfirsttouch = 0;
            localnumberballinhole = 0;
            localnumberballinwall = 0;
            supactioncode = -2;
            needsynshot = false;
            iswaitingaftershot = false;
            // Table tour id, used with the player's own tourId to decide whether holes must be
            // called.
            tourid = UnityPluginForWindowsPhone.ShareNetWork.player.table.tourid;
            isselecthole = false;
            needinvisiblecallhole = false;
            isxinthua = false;
            hasselecthole = -1;
            endtimelinenum = 0;
            lawnum = 0;
            localselectholehassmallball = localselectholehasbigball = localselectholehasball = false;
            timeneedsendendshotmes = -1f;
            needsendendshotmes = 0;
            TotalTimer.totaltime1 = TotalTimer.totaltime2 = 180;

            // Reconnect path. The flag is cleared first so a later reStart in the same scene takes
            // the fresh-game path.
            if (playcontrol.initbyotherplayer)
            {
                playcontrol.initbyotherplayer = false;
                // Restoring the counters lets the next doneaftershot pass its check that turnnum
                // grows by exactly one.
                turnnum = playcontrol.turnnum;
                hitnum = playcontrol.hitnum;

                // TotalTimer.totaltime1 is filled from playcontrol.totaltime1 when hostplayer is 1
                // and from totaltime2 when it is 2; doneaftershot and doneendtimeline use the same
                // swap for tt1 and tt2.
                if (playcontrol.hostplayer == 1)
                {
                    TotalTimer.totaltime1 = playcontrol.totaltime1;
                    TotalTimer.totaltime2 = playcontrol.totaltime2;
                }
                else if (playcontrol.hostplayer == 2)
                {
                    TotalTimer.totaltime1 = playcontrol.totaltime2;
                    TotalTimer.totaltime2 = playcontrol.totaltime1;
                }

                firstmoveadv = playcontrol.myfirstmoveadv;
                penaltyadv = playcontrol.mypenaltyadv;
                EightBallMoveCueBall.firstmove = playcontrol.myfirstmove;
                penalty = playcontrol.mypenalty;
                // These assignments share playcontrol's arrays rather than copy them, so later
                // writes such as setsmallbigball also change playcontrol's arrays.
                localbih = playcontrol.mylocalbih;
                nbih = playcontrol.mynbih;
                selectballforfirstplayer = playcontrol.mys1;
                selectballforsecondplayer = playcontrol.mys2;
                endgameplayer1 = playcontrol.mye1;
                endgameplayer2 = playcontrol.mye2;
                isselectball = playcontrol.isselectball;
                smallball = playcontrol.mysmallball;
                bigball = playcontrol.mybigball;

                // Hole calling is only used when the table tourid is above 1 for a player with
                // tourId < 0, or when the player's tourId is positive.
                if ((tourid > 1 && UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0) ||
                     UnityPluginForWindowsPhone.ShareNetWork.player.tourId > 0)
                {
                    hasselecthole = playcontrol.hasselecthole;

                    // The shooter must call a hole when they are on the eight. The shooter's flag
                    // is endgameplayer1 for host 1 and endgameplayer2 for host 2; when the local
                    // player is not shooting, the other flag is used.
                    if (endgameplayer1 || endgameplayer2)
                    {
                        if (playcontrol.hostplayer == 1 && isshootable)
                            if (endgameplayer1) isselecthole = true; else isselecthole = false;
                        else if (playcontrol.hostplayer == 1 && !isshootable)
                            if (endgameplayer2) isselecthole = true; else isselecthole = false;
                        else if (playcontrol.hostplayer == 2 && isshootable)
                            if (endgameplayer2) isselecthole = true; else isselecthole = false;
                        else if (playcontrol.hostplayer == 2 && !isshootable)
                            if (endgameplayer1) isselecthole = true; else isselecthole = false;
                    }

                    // In higher tours (table tourid > 3 but not FOUR_ROUND_TOUR, or the player's
                    // tourId >= 4), every shot after groups are chosen needs a called hole.
                    if (!isselecthole)
                        if ((tourid > 3 && tourid != StatusOfTour.FOUR_ROUND_TOUR && UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0)
                             || UnityPluginForWindowsPhone.ShareNetWork.player.tourId >= 4)
                            if (isselectball)
                                isselecthole = true;
                            else
                                isselecthole = false;

                    // If a hole was already called before the reconnect, its marker is shown again
                    // and no new call is asked for. Otherwise every marker is hidden, all holes
                    // are tinted, and the picker is shown, touchable only by the shooter.
                    if (isselecthole)
                        if (hasselecthole != -1)
                        {
                            isselecthole = false;
                            CallHole.hasselectedhole = hasselecthole;
                            setcallpoker(hasselecthole);
                        }
                        else
                        {
                            CallHole.hasselectedhole = -1;
                            callpoker1.SetActive(false);
                            callpoker2.SetActive(false);
                            callpoker3.SetActive(false);
                            callpoker4.SetActive(false);
                            callpoker5.SetActive(false);
                            callpoker6.SetActive(false);
                            setcolorallholes(new Color(0f, 200f, 200f));
                            poker.SetActive(true);
                            if (isshootable)
                                CallHole.cantouch = true;
                        }
                }

                // Must run after nbih, localbih and the group flags above are restored, since it
                // draws from them.
                showmenubyinfornetwork();
                localballfirsttouch = playcontrol.myfirsttouch;
                localballfirstcontactinwall = playcontrol.myfirstcontactinwall;
                localnewballinhole = playcontrol.mynewbih;
                localball0inhole = playcontrol.myball0inhole;
                localball8inhole = playcontrol.myball8inhole;
                localnumberballinwall = playcontrol.mynumbinwall;
                localsmallballinwall = playcontrol.mysmallballinwall;
                localbigballinwall = playcontrol.mybigballinwall;
                localselectholehasball = playcontrol.myselectholehasball;
                localselectholehasbigball = playcontrol.myselectholehasbigball;
                localselectholehassmallball = playcontrol.myselectholehassmallball;

                // If cue-ball placement is pending and the cue ball lies closer than 0.6858 units
                // (planar distance) to any ball still in play, ClientMoveBall is asked to take the
                // cue ball from the hole again; the loop stops at the first such ball.
                if (EightBallMoveCueBall.firstmove > 0)
                {
                    for (int i = 1; i < 16; i++)
                    {
                        if (AssemblyCSharp.myProgram.balls.ball[i].in_game != 0)
                        {
                            float distance = (float)Math.Sqrt((ClientMoveBall.Ball[0].transform.position.x - ClientMoveBall.Ball[i].transform.position.x) * (ClientMoveBall.Ball[0].transform.position.x - ClientMoveBall.Ball[i].transform.position.x) + (ClientMoveBall.Ball[0].transform.position.y - ClientMoveBall.Ball[i].transform.position.y) * (ClientMoveBall.Ball[0].transform.position.y - ClientMoveBall.Ball[i].transform.position.y));
                            if (distance < 0.6858f)
                            {
                                ClientMoveBall.callgetballfromhole();
                                break;
                            }
                        }
                    }
                }
                // The reconnect reported an unfinished shot. The stick is lowered and isnewshot
                // cleared so no new shot starts before the sync.
                if (playcontrol.iscasereconnectshouldshot)
                {
                    needsynshot = true;
                    if (Stick.isinup || Stick.ismoveup)
                    {
                        Stick.ismoveup = false;
                        Stick.movedownstick();
                    }
                    isnewshot = false;
                }
            }
            else
            {
                // Fresh game: the welcome text depends on whether the local player breaks.
                if (isshootable)
                    arraymes.Add(UnityPluginForWindowsPhone.VN.chaomungbanthamgiachoibanphabong);
                else
                    arraymes.Add(UnityPluginForWindowsPhone.VN.chaomungbanthamgiachoidoithuphabong);
            }
            // The non-shooter gets no cue-ball move markers.
            if (!isshootable)
            {
                EightBallMoveCueBall.setInvisibleAll();
            }
            // Seeds the aiming circle around the cue ball. This needs the ball transforms, which
            // is why init waits for ClientMoveBall.init.
            cueballpos = ClientMoveBall.Ball[0].transform.position;
            vmath.initPointInCircle(ClientClickManager.MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, ClientClickManager.alpha);
            endruniteew = false;
        }
        catch (Exception)
        {
            // Any failure while rebuilding the round drops the UDP session, which leaves recovery
            // to the reconnect path.
            UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
        }
    }

    /// <summary>
    /// Returns shared statics to their pre-game values; OnEnable and winlosegame call it. localbih
    /// becomes null until reStart allocates it, and both timers become 0 until OnEnable sets 180.
    /// </summary>
    public static void resetstaticvar()
    {
        batmes = true;
        isshootable = false;
        isrecvreqendgame = false;
        isselectball = inupdaterecv = false;
        penalty = false;
        endgameplayer1 = false;
        endgameplayer2 = false;
        oldshottype = -1;
        wintime = -100f;
        localball0inhole = false;
        checklownetwork3 = checklownetwork2 = checklownetwork = -100f;
        totaltime1 = totaltime2 = 0;
        isfinished = false;
        isrecv = false;
        messageon = false;
        firstmoveadv = 1;
        penaltyadv = false;
        endtimelinenum = 0;
        lawnum = 0;
        turnnum = 0;
        isnewshot = false;
        nbih = 0;
        hitnum = 0;
        localbih = null;
        localballfirsttouch = 0;
        localnumberballinhole = 0;
        localnumberballinwall = 0;
        supactioncode = -2;
        actioncode = -1;
        actioncode2 = -1;
        decision = -1;
        iswaitingaftershot = false;
        tourid = -1;
        isselecthole = false;
        needinvisiblecallhole = false;
        hasselecthole = -1;
        localselectholehassmallball = localselectholehasbigball = localselectholehasball = false;
        timeneedsendendshotmes = -1f;
        needsendendshotmes = 0;
        initflag = false;
    }

    /// <summary>
    /// Shows the marker for hole hsh (1 to 6; other values show nothing). It is green when the
    /// local player is shooting and red when the opponent called it; once a hole is set, the
    /// shooter can no longer touch the picker.
    /// </summary>
    private void setcallpoker(int hsh)
    {
        if (isshootable)
        {
            if (hsh == 1)
                callpoker1.GetComponent<SpriteRenderer>().color = Color.green;
            if (hsh == 2)
                callpoker2.GetComponent<SpriteRenderer>().color = Color.green;
            if (hsh == 3)
                callpoker3.GetComponent<SpriteRenderer>().color = Color.green;
            if (hsh == 4)
                callpoker4.GetComponent<SpriteRenderer>().color = Color.green;
            if (hsh == 5)
                callpoker5.GetComponent<SpriteRenderer>().color = Color.green;
            if (hsh == 6)
                callpoker6.GetComponent<SpriteRenderer>().color = Color.green;
        }
        else
        {
            if (hsh == 1)
                callpoker1.GetComponent<SpriteRenderer>().color = Color.red;
            if (hsh == 2)
                callpoker2.GetComponent<SpriteRenderer>().color = Color.red;
            if (hsh == 3)
                callpoker3.GetComponent<SpriteRenderer>().color = Color.red;
            if (hsh == 4)
                callpoker4.GetComponent<SpriteRenderer>().color = Color.red;
            if (hsh == 5)
                callpoker5.GetComponent<SpriteRenderer>().color = Color.red;
            if (hsh == 6)
                callpoker6.GetComponent<SpriteRenderer>().color = Color.red;
        }

        if (isshootable)
            CallHole.cantouch = false;

        if (hsh == 1)
            callpoker1.SetActive(true);
        if (hsh == 2)
            callpoker2.SetActive(true);
        if (hsh == 3)
            callpoker3.SetActive(true);
        if (hsh == 4)
            callpoker4.SetActive(true);
        if (hsh == 5)
            callpoker5.SetActive(true);
        if (hsh == 6)
            callpoker6.SetActive(true);
    }

    public void resetballmenu()
    {
        menumng.reStart();
    }

    /// <summary>
    /// Hides the six potted-ball slots and the ball icons 1 to 16 except icon 8, which the loop
    /// skips at i = 7.
    /// </summary>
    public static void resetmsgmng()
    {
        for (int i = 0; i < 6; i++)
            msgmng.setBallMenuInvisible(i + 1);

        for (int i = 0; i < 16; i++)
            if (i != 7)
                msgmng.setInvisible(i + 1);
    }

    /// <summary>
    /// Clears per-turn UI and flags when a shot starts. firstmove 0 ends cue-ball placement,
    /// isnewshot false lets Update's network watch run, and CallHole.cantouch false freezes the
    /// hole choice for the shot.
    /// </summary>
    public static void setparabeforeshot()
    {
        resetmsgmng();
        EightBallTimeLine.resettimeline = true;
        EightBallMoveCueBall.firstmove = 0;
        EightBallMoveCueBall.setInvisibleAll();
        penalty = false;
        HitPoint.needreset = true;
        isnewshot = false;
        MainListAudio.numsound = 100;
        CallHole.cantouch = false;
    }

    /// <summary>
    /// Called after the local simulation of a shot ends. It reports tour data, snaps positions to a
    /// 1e-7 grid, puts back balls that left the table, trims the potted list at the first -1,
    /// applies the called-hole rule for the eight, sends the after-shot report, clears the hole
    /// call and starts the network watch.
    /// </summary>
    public static void setparaaftershot(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, bool selectholehasball, bool selectholehasbigball, bool selectholehassmallball, int numberballouttable, int[] bot)
    {
        // Sent before the positions are snapped, so it carries the turn counters as they were
        // during the shot.
        testtour(hitnum, turnnum);
        int[] intuhien = new int[16];
        int[] intuhien2 = new int[16];

        // autoround runs first, then the int cast truncates toward zero. For example, x =
        // 0.12345678 gives 1234567 and is stored back as 0.1234567, so the local value equals what
        // synAfterShotData later sends as an integer.
        for (int i = 0; i < 16; i++)
        {
            AssemblyCSharp.myProgram.balls.ball[i].r.x = vmath.autoround(AssemblyCSharp.myProgram.balls.ball[i].r.x);
            intuhien[i] = (int)(10000000 * AssemblyCSharp.myProgram.balls.ball[i].r.x);
            AssemblyCSharp.myProgram.balls.ball[i].r.x = (double)((double)(intuhien[i]) * (double)(0.0000001));

            AssemblyCSharp.myProgram.balls.ball[i].r.y = vmath.autoround(AssemblyCSharp.myProgram.balls.ball[i].r.y);
            intuhien2[i] = (int)(10000000 * AssemblyCSharp.myProgram.balls.ball[i].r.y);
            AssemblyCSharp.myProgram.balls.ball[i].r.y = (double)((double)(intuhien2[i]) * (double)(0.0000001));

            AssemblyCSharp.myProgram.balls.ball[i].r.z = 0;

            // Table to world mapping used throughout: world x = 10·r.x + 1.25, world y = 10·r.y.
            // The shadow sits at z = -1 behind the ball.
            ClientMoveBall.Ball[i].transform.position = new Vector3((float)AssemblyCSharp.myProgram.balls.ball[i].r.x * 10 + 1.25f, (float)AssemblyCSharp.myProgram.balls.ball[i].r.y * 10, 0);
            ClientMoveBall.BallShadow[i].transform.position = new Vector3((float)AssemblyCSharp.myProgram.balls.ball[i].r.x * 10 + 1.25f, (float)AssemblyCSharp.myProgram.balls.ball[i].r.y * 10, -1);
        }

        // bot lists balls that left the table during the shot. They are marked in play again and
        // shown at their stored coordinates.
        for (int i = 0; i < numberballouttable; i++)
        {
            int t = bot[i];
            AssemblyCSharp.myProgram.balls.ball[t].in_game = 1;
            ClientMoveBall.Ball[t].GetComponent<Renderer>().enabled = true;
            ClientMoveBall.BallShadow[t].SetActive(true);
            ClientMoveBall.Ball[t].transform.position = new Vector3((float)AssemblyCSharp.myProgram.balls.ball[t].r.x * 10 + 1.25f, (float)AssemblyCSharp.myProgram.balls.ball[t].r.y * 10, 0);
            ClientMoveBall.BallShadow[t].transform.position = new Vector3((float)AssemblyCSharp.myProgram.balls.ball[t].r.x * 10 + 1.25f, (float)AssemblyCSharp.myProgram.balls.ball[t].r.y * 10, -1);
            ClientMoveBall.flag[t] = false;
        }

        isrecv = false;
        // The report stops at the first -1 in bih. For example, numberballinhole 3 with bih {4,
        // -1, …} sends one ball. nbih below still takes the untrimmed count.
        int numberballinhole2 = numberballinhole;
        int[] bih2 = new int[numberballinhole2];

        for (int i = 0; i < numberballinhole2; i++)
        {
            if (bih[i] == -1)
            {
                numberballinhole2 = i;
                break;
            }
            else
                bih2[i] = bih[i];
        }

        int[] ingarr = new int[16];
        for (int i = 0; i < 16; i++)
            ingarr[i] = AssemblyCSharp.myProgram.balls.ball[i].in_game;

        double[] rax = new double[16];
        double[] ray = new double[16];

        for (int i = 0; i < 16; i++)
        {
            rax[i] = AssemblyCSharp.myProgram.balls.ball[i].r.x;
            ray[i] = AssemblyCSharp.myProgram.balls.ball[i].r.y;
        }

        // When a player is on the eight and it drops with a hole called, the drop hole is matched
        // against the call through the pairs 1-5, 2-2, 3-4, 4-3, 5-1, 6-6 (the same as
        // hamchuyendoilo). A mismatch, or an unknown hole (-1), makes the report say the cue ball
        // dropped.
        if (endgameplayer1 || endgameplayer2)
        {
            if (ball8inhole && CallHole.hasselectedhole != -1)
            {
                if (holeball8in == 1 && CallHole.hasselectedhole != 5 && !ball0inhole)
                    ball0inhole = true;
                else if (holeball8in == 2 && CallHole.hasselectedhole != 2 && !ball0inhole)
                    ball0inhole = true;
                else if (holeball8in == 3 && CallHole.hasselectedhole != 4 && !ball0inhole)
                    ball0inhole = true;
                else if (holeball8in == 4 && CallHole.hasselectedhole != 3 && !ball0inhole)
                    ball0inhole = true;
                else if (holeball8in == 5 && CallHole.hasselectedhole != 1 && !ball0inhole)
                    ball0inhole = true;
                else if (holeball8in == 6 && CallHole.hasselectedhole != 6 && !ball0inhole)
                    ball0inhole = true;
                else if (holeball8in == -1)
                    ball0inhole = true;
            }
        }

        synAfterShotData(ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole2, ball8inhole, bih2, numberballinwall, smallballinwall, bigballinwall, selectholehasball, selectholehasbigball, selectholehassmallball, intuhien, intuhien2, ingarr);

        // The call is used up by this shot. Update hides the markers on its next frame.
        if (CallHole.hasselectedhole != -1)
        {
            needinvisiblecallhole = true;
            CallHole.hasselectedhole = -1;
        }

        isselecthole = false;
        hasselecthole = -1;
        // Starts the 6/8/10 s watch in Update that waits for the server's answer.
        checklownetwork = Time.time;
        cueballpos = ClientMoveBall.Ball[0].transform.position;
        nbih = numberballinhole;
        localbih = bih;

        // Nothing dropped: fresh six-slot array so later display loops have a valid array.
        if (nbih <= 0)
        {
            nbih = 0;
            localbih = new int[6];
        }

        localballfirsttouch = ballfirsttouch;
        localballfirstcontactinwall = ballfirstcontactinwall;
        localnewballinhole = newballinhole;
        localball0inhole = ball0inhole;
        localball8inhole = ball8inhole;
        localsmallballinwall = smallballinwall;
        localbigballinwall = bigballinwall;
        localnumberballinwall = numberballinwall;
        localselectholehasball = selectholehasball;
        localselectholehasbigball = selectholehasbigball;
        localselectholehassmallball = selectholehassmallball;
    }

    /// <summary>
    /// Redraws the potted-ball row and the group menu from restored data after a reconnect. Side 1
    /// and side 2 of the menu are swapped for host 2, as in displayball.
    /// </summary>
    private void showmenubyinfornetwork()
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < nbih)
            {
                msgmng.setBallMenuVisible(i + 1);
                msgmng.setVisible(localbih[i]);
                msgmng.setBallPos(localbih[i], i + 1);
            }
            else
                msgmng.setBallMenuInvisible(i + 1);
        }
        if (isselectball)
        {
            menumng.setVisiblaAll();
            if (playcontrol.hostplayer == 1)
            {
                menumng.setrightpos(selectballforfirstplayer, 1);
                menumng.setrightpos(selectballforsecondplayer, 2);
            }
            else
            {
                menumng.setrightpos(selectballforsecondplayer, 1);
                menumng.setrightpos(selectballforfirstplayer, 2);
            }
            displayball();
        }
    }

    /// <summary>
    /// iTween calls this by name when a banner has slid out (see the oncomplete hash in
    /// CallMessage), so renaming it breaks the chain. It starts the next queued banner or marks the
    /// banner area free.
    /// </summary>
    private void checkcompletemsg()
    {
        if (arraymes.Count > 0)
        {
            if (thanhtichvuadat == 0)
            {
                mesarraytexture.GetComponent<UISprite>().spriteName = "bg_tb";
                mesicontexture.GetComponent<UISprite>().spriteName = "ball_tb";
                mesicontexture.GetComponent<UISprite>().SetDimensions(28, 28);
            }
            else if (thanhtichvuadat > 0)
                thanhtichvuadat--;

            StartCoroutine("CallMessage");
        }
        else
            endruniteew = false;
    }

    /// <summary>
    /// Coroutine started by name. It takes the head of arraymes, slides the frame in, holds for
    /// TIMEOUT, then slides out and hands control to checkcompletemsg. endruniteew stays true for
    /// the whole cycle so Update starts no other banner.
    /// </summary>
    private IEnumerator CallMessage()
    {
        endruniteew = true;
        stvMessage.GetComponent<UILabel>().text = arraymes[0];
        arraymes.RemoveAt(0);
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 0.75f);
        yield return new WaitForSeconds(TIMEOUT);
        iTween.MoveTo(sFrameMessage, iTween.Hash("x", sPivotOffMessage.transform.position.x, "y", sPivotOffMessage.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", base.gameObject));
    }

    /// <summary>
    /// Closes the match and returns to the loading view. For non-tour games or a lost UDP link, b
    /// is stored in ShareNetWork.iGameOver; at the final stage of a tournament a flag is set
    /// instead. Statics of four classes are reset before the scene objects are switched.
    /// </summary>
    public void winlosegame(int b)
    {
        wintime = -100f;
        ClientClickManager.resetposforguideline();
        ClientMoveBall.setVisibleAllBallAndShadow(false);
        resetmsgmng();
        resetballmenu();
        bgwinmes.SetActive(false);
        scriptdisable.SetActive(false);
        MainListAudio.numsound = 100;

        // Only one of these paths runs; a tour game that is not at the final stage records
        // neither.
        if (UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0 || UnityPluginForWindowsPhone.ShareNetWork.disconnectudp)
            UnityPluginForWindowsPhone.ShareNetWork.iGameOver = b;
        else if (UnityPluginForWindowsPhone.ShareNetWork.stagetournament == StatusOfStateOfFacebookTourney.FINAL)
        {
            UnityPluginForWindowsPhone.ShareNetWork.dangdautranfinaltour = true;
        }

        playcontrol.resetstaticvar();
        ClientMoveBall.resetstaticvar();
        resetstaticvar();
        UnityPluginForWindowsPhone.Messenger.resetstaticvar();
        System.GC.Collect();

        LoadingControl.vaoscene = false;
        loadingObject.SetActive(true);
        totalObject.SetActive(false);
    }

    /// <summary>
    /// Handles a forfeit once Update knows who forfeited. FOLD_FOR_YOU (used when the nick is the
    /// local one) closes the match at once; FOLD_TIMELINE records LOSE, shows the end overlay and
    /// starts the 3 s wintime countdown. Either way the stick is lowered and tattay set.
    /// </summary>
    private void xulyxinthua(int ac)
    {
        isfinished = true;
        UnityPluginForWindowsPhone.ShareNetWork.player.table.tattay = true;
        if (ac == StatusOfCodeAction.FOLD_FOR_YOU)
        {
            if (Stick.isinup || Stick.ismoveup)
            {
                Stick.ismoveup = false;
                Stick.movedownstick();
            }
            winlosegame(StatusOfStartGame.OTHER_FOLD);
        }
        else if (ac == StatusOfCodeAction.FOLD_TIMELINE)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwin = StatusOfWinLose.LOSE;
            if (Stick.isinup || Stick.ismoveup)
            {
                Stick.ismoveup = false;
                Stick.movedownstick();
            }
            bgwinmes.SetActive(true);
            wintime = Time.time;
        }
    }

    /// <summary>
    /// Applies the end-of-game code from a shot result. Update passes actioncode for host 1 and
    /// actioncode2 otherwise. FOLD_FOR_YOU records WIN with a banner; FOLD_TIMELINE records LOSE
    /// and shows the overlay. Both start the 3 s wintime countdown.
    /// </summary>
    private void treatcodeendgame(int ac)
    {
        isfinished = true;
        if (ac == StatusOfCodeAction.FOLD_FOR_YOU)
        {
            arraymes.Add(UnityPluginForWindowsPhone.VN.banlanguoithuacuoc);
            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwin = StatusOfWinLose.WIN;
            if (Stick.isinup || Stick.ismoveup)
            {
                Stick.ismoveup = false;
                Stick.movedownstick();
            }
            wintime = Time.time;
        }
        else if (ac == StatusOfCodeAction.FOLD_TIMELINE)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwin = StatusOfWinLose.LOSE;
            bgwinmes.SetActive(true);
            if (Stick.isinup || Stick.ismoveup)
            {
                Stick.ismoveup = false;
                Stick.movedownstick();
            }
            wintime = Time.time;
        }
    }

    /// <summary>
    /// Per-frame driver, and the order of its steps matters. The forfeit and hole-call branches
    /// return early, so each costs one frame. Everything after the EightBallTimeLine.initsafetime
    /// check waits for the timeline, and the received shot result is applied last.
    /// </summary>
    private void Update()
    {
            // Nothing runs until ClientMoveBall has built the balls, because reStart reads their
            // transforms.
            if (!initflag)
            {
                if (!ClientMoveBall.init)
                {
                    return;
                }
                init();
            }
            // Starts the next banner only while none is running; later banners start from
            // checkcompletemsg.
            if (arraymes.Count > 0 && !endruniteew)
            {
                if (thanhtichvuadat == 0)
                {
                    mesarraytexture.GetComponent<UISprite>().spriteName = "bg_tb";
                    mesicontexture.GetComponent<UISprite>().spriteName = "ball_tb";
                    mesicontexture.GetComponent<UISprite>().SetDimensions(28, 28);
                }
                else if (thanhtichvuadat > 0)
                    thanhtichvuadat--;

                StartCoroutine("CallMessage");
            }

            // Forfeit noticed through Messenger's static flags. It is copied into isxinthua and
            // handled further down on a later frame, once initsafetime allows.
            if (UnityPluginForWindowsPhone.Messenger.isrecvforxinthua || UnityPluginForWindowsPhone.Messenger.isrecvnormalxinthua)
            {
                UnityPluginForWindowsPhone.Messenger.isrecvforxinthua = false;
                UnityPluginForWindowsPhone.Messenger.isrecvnormalxinthua = false;
                nickxinthua = UnityPluginForWindowsPhone.Messenger.nickxinthua;
                isxinthua = true;
                return;
            }

            // thangluon names no player, so the forfeiter is taken to be any table entry whose
            // nick differs from the local one (the last such entry wins).
            if (UnityPluginForWindowsPhone.ShareNetWork.thangluon)
            {
                UnityPluginForWindowsPhone.ShareNetWork.thangluon = false;
                for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Count; i++)
                    if (!UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[i].nick.Equals(UnityPluginForWindowsPhone.ShareNetWork.player.nick))
                        nickxinthua = UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[i].nick;
                isxinthua = true;
                return;
            }

            // A hole call is applied only when its turn number equals turnnum, so a call from an
            // earlier turn is dropped.
            if (UnityPluginForWindowsPhone.Messenger.isrecvforcallhole)
            {
                UnityPluginForWindowsPhone.Messenger.isrecvforcallhole = false;
                if (UnityPluginForWindowsPhone.Messenger.isrecvforcallholeturnnum == turnnum)
                {
                    isselecthole = false;
                    poker.SetActive(false);
                    hasselecthole = UnityPluginForWindowsPhone.Messenger.calledhole;
                    CallHole.hasselectedhole = hasselecthole;
                    setcallpoker(hasselecthole);
                }
                return;
            }

            // Follow-up to setparaaftershot: hides the picker, and the markers once no hole is
            // called.
            if (needinvisiblecallhole)
            {
                needinvisiblecallhole = false;
                poker.SetActive(false);
                if (CallHole.hasselectedhole == -1)
                {
                    callpoker1.SetActive(false);
                    callpoker2.SetActive(false);
                    callpoker3.SetActive(false);
                    callpoker4.SetActive(false);
                    callpoker5.SetActive(false);
                    callpoker6.SetActive(false);
                }
            }

            if (isdoistick)
            {
                isdoistick = false;
                setstickuser(isshootable);
            }

            // Slow-network watch, idle while finished or between shots. Example: a shot ends at t
            // = 100; at 106 the first warning is queued, at 114 the second, and at 124 the session
            // is dropped. Only one stage moves per frame because of the else chain.
            if (isfinished || isnewshot)
            {
                checklownetwork = checklownetwork2 = checklownetwork3 = -100f;
            }
            else if (Time.time - checklownetwork2 > 10f && checklownetwork2 > 0 && !isnewshot)
            {
                checklownetwork2 = -100.0f;
                UnityPluginForWindowsPhone.myDebug.mDebug(1, "\n---Timeout, reconnect do da ve xong nhung ko thay server gui endshot ve\n");
                UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
            }
            else if (Time.time - checklownetwork3 > 8f && checklownetwork3 > 0 && !isnewshot)
            {
                checklownetwork3 = -100.0f;
                checklownetwork2 = Time.time;
                arraymes.Add(UnityPluginForWindowsPhone.VN.doithuketnoikem);
            }
            else if (Time.time - checklownetwork > 6f && checklownetwork > 0 && !isnewshot)
            {
                checklownetwork = -100.0f;
                checklownetwork3 = Time.time;
                arraymes.Add(UnityPluginForWindowsPhone.VN.doithuketnoikemdoigiaylat);
            }

            // Nothing below runs until EightBallTimeLine has finished its setup.
            if (!EightBallTimeLine.initsafetime)
            {
                return;
            }

            if (ketthuc6luot)
            {
                ketthuc6luot = false;
                timeketthuc6luot = Time.time;
            }

            // 8 s after donexuly6timeline: saved play and table ids are cleared, stored with
            // SaveInformationToPref, and the session is dropped.
            if (Time.time - timeketthuc6luot > 8f && timeketthuc6luot > 0)
            {
                UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = -1;
                if (UnityPluginForWindowsPhone.ShareNetWork.player.table != null)
                {
                    UnityPluginForWindowsPhone.ShareNetWork.player.table.tableId = -1;
                    UnityPluginForWindowsPhone.ShareNetWork.player.tableidpref = -1;
                    UnityPluginForWindowsPhone.ShareNetWork.player.touridpref = -1;
                    UnityPluginForWindowsPhone.ShareNetWork.player.idtournamentpref = -1;
                    UnityPluginForWindowsPhone.ShareNetWork.player.simplepref = true;
                    UnityPluginForWindowsPhone.ShareNative.SaveInformationToPref(UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId, UnityPluginForWindowsPhone.ShareNetWork.player.table.tableId, UnityPluginForWindowsPhone.ShareNetWork.player.idtournamentpref, true);
                }
                UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
            }

            // 3 s after a result set wintime. For FOUR_ROUND_TOUR, ratio is read as "nick:a:b"; a
            // and b go to iwintattay1/2, swapped when the nick is not the local one, and this
            // game's result is added. Example: "ownnick:1:0", host 1, actioncode FOLD_TIMELINE
            // gives iwintattay1 = 2, which sets tattay.
            if (Time.time - wintime > 3f && wintime > 0)
            {
                if (tourid == StatusOfTour.FOUR_ROUND_TOUR)
                {
                    String intuhi = UnityPluginForWindowsPhone.ShareNetWork.ratio;
                    if (intuhi.Split(':')[0].Equals(UnityPluginForWindowsPhone.ShareNetWork.player.nick))
                    {
                        UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay1 = Convert.ToInt16(intuhi.Split(':')[1]);
                        UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay2 = Convert.ToInt16(intuhi.Split(':')[2]);
                    }
                    else
                    {
                        UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay2 = Convert.ToInt16(intuhi.Split(':')[1]);
                        UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay1 = Convert.ToInt16(intuhi.Split(':')[2]);
                    }

                    if (playcontrol.hostplayer == 1)
                    {
                        if (actioncode == StatusOfCodeAction.FOLD_FOR_YOU)
                            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay2++;
                        else
                            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay1++;
                    }
                    else
                    {
                        if (actioncode2 == StatusOfCodeAction.FOLD_FOR_YOU)
                            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay2++;
                        else
                            UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay1++;
                    }

                    if (UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay1 == 2 || UnityPluginForWindowsPhone.ShareNetWork.player.table.iwintattay2 == 2)
                        UnityPluginForWindowsPhone.ShareNetWork.player.table.tattay = true;

                    winlosegame(StatusOfStartGame.GAMEOVER_INROUND);
                }
                else if (tourid < 0 && UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0)
                {
                    UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
                }
                else
                    winlosegame(StatusOfStartGame.GAMEOVER_ERROR);
            }

            // Local forfeit: thuadohetthoigiantong marks a tour loss with under 5 s of own time
            // left. Opponent forfeit: their name is shown unless, in a tour, their time is under 2
            // s, in which case the time-out win text is shown.
            if (isxinthua)
            {
                isxinthua = false;
                if (nickxinthua.Equals(UnityPluginForWindowsPhone.ShareNetWork.player.nick))
                {
                    UnityPluginForWindowsPhone.ShareNetWork.thuadohetthoigiantong = false;
                    if ((UnityPluginForWindowsPhone.ShareNetWork.player.tourId >= 0 && TotalTimer.totaltime1 < 5))
                        UnityPluginForWindowsPhone.ShareNetWork.thuadohetthoigiantong = true;
                    xulyxinthua(StatusOfCodeAction.FOLD_FOR_YOU);
                }
                else
                {
                    for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Count; i++)
                        if (UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[i].nick.Equals(nickxinthua))
                        {
                            if ((UnityPluginForWindowsPhone.ShareNetWork.player.tourId >= 0 && TotalTimer.totaltime2 >= 2) || (UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0))
                            {
                                arraymes.Add(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[i].name + UnityPluginForWindowsPhone.VN.cachdabocuoc);
                            }
                            else
                                arraymes.Add(UnityPluginForWindowsPhone.VN.thangdothoigiantong);
                            break;
                        }
                    xulyxinthua(StatusOfCodeAction.FOLD_TIMELINE);
                }
            }

            // Server-decided end of game. reqendgame false means a win with a banner; true means a
            // loss with the overlay. Both start the wintime countdown.
            if (isrecvreqendgame)
            {
                isrecvreqendgame = false;
                if (!reqendgame)
                {
                    isfinished = true;
                    UnityPluginForWindowsPhone.ShareNetWork.player.table.iwin = StatusOfWinLose.WIN;
                    if (Stick.isinup || Stick.ismoveup)
                    {
                        Stick.ismoveup = false;
                        Stick.movedownstick();
                    }

                    arraymes.Add(UnityPluginForWindowsPhone.VN.banlanguoithuacuoc);
                    wintime = Time.time;
                }
                else
                {
                    isfinished = true;
                    UnityPluginForWindowsPhone.ShareNetWork.player.table.iwin = StatusOfWinLose.LOSE;
                    if (Stick.isinup || Stick.ismoveup)
                    {
                        Stick.ismoveup = false;
                        Stick.movedownstick();
                    }
                    bgwinmes.SetActive(true);
                    wintime = Time.time;
                }
            }

            // Applies the stored server result. It snapshots the shooter and group state, updates
            // potted balls, then sets turn, penalties and placement per action code. After that it
            // queues messages, checks achievements, moves the stick, asks for a hole call if
            // needed, and re-arms for the next shot.
            if (isrecv)
            {
                // A result that arrives while the local shot is still marked in progress drops the
                // session.
                if (ClientMoveBall.shoted)
                {
                    UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
                }
                cochinhbongcaitulo = false;
                inupdaterecv = true;
                oldplayer = isshootable;
                oldlselectball = isselectball;

                // These codes start a fresh turn from the timeline, so any called hole and its
                // markers are cleared before the shared steps below. Any other code with no shot
                // handled by ClientMoveBall (shotdeal false) drops the session.
                if (actioncode == StatusOfCodeAction.END_TURN_INTIMELINE || actioncode == StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)
                {
                    EightBallClientGamePlay.setparabeforeshot();
                    ClientClickManager.setInVisibleAll();
                    if (CallHole.hasselectedhole != -1)
                        CallHole.hasselectedhole = -1;

                    poker.SetActive(false);
                    if (CallHole.hasselectedhole == -1)
                    {
                        callpoker1.SetActive(false);
                        callpoker2.SetActive(false);
                        callpoker3.SetActive(false);
                        callpoker4.SetActive(false);
                        callpoker5.SetActive(false);
                        callpoker6.SetActive(false);
                    }
                    isselecthole = false;
                    hasselecthole = -1;
                }
                else if (!ClientMoveBall.shotdeal)
                {
                    UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
                }
                // Marks the potted balls as gone in the group arrays before the menus are redrawn.
                EightBallClientGamePlay.setsmallbigball(localbih, nbih);
                MainListAudio.numsound = 100;

                for (int i = 0; i < 6; i++)
                {
                    if (i < nbih)
                    {
                        msgmng.setBallMenuVisible(i + 1);
                        msgmng.setVisible(localbih[i]);
                        msgmng.setBallPos(localbih[i], i + 1);
                    }
                    else
                        msgmng.setBallMenuInvisible(i + 1);
                }

                // Turn-passing codes flip isshootable. END_TURN clears all penalty state. For
                // FOLL_AFTER_FOLD_INTIMELINE_INROUND the new shooter gets penalty and
                // TIME_OUT_OF_AFTERSHOT placement; when the new shooter is the opponent, only the
                // adv copies are set.
                if (actioncode == StatusOfCodeAction.END_TURN || actioncode == StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)
                {
                    isshootable = !isshootable;
                    EightBallTimeLine.setclienttimeline = true;
                    if (actioncode == StatusOfCodeAction.END_TURN)
                    {
                        penalty = false;
                        EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.STATUS_NOTHING;
                        firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                        penaltyadv = false;
                    }
                    else if (actioncode == StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)
                    {
                        if (isshootable)
                        {
                            penalty = true;
                            EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                            firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                            penaltyadv = false;
                        }
                        else
                        {
                            firstmoveadv = StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                            penaltyadv = true;
                        }
                    }
                }
                else if (actioncode == StatusOfCodeAction.FOLD_INTIMELINE_CUECOLLECTION)
                {
                    isshootable = !isshootable;
                    EightBallTimeLine.setclienttimeline = cochinhbongcaitulo = true;
                    getCueBallFromHole();
                    cueballpos = ClientMoveBall.Ball[0].transform.position;
                    if (isshootable)
                    {
                        penalty = true;
                        EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                        firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                        penaltyadv = false;
                    }
                    else
                    {
                        firstmoveadv = StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                        penaltyadv = true;
                    }
                }
                else if (actioncode == StatusOfCodeAction.FOLD_INTIMELINE)
                {
                    isshootable = !isshootable;
                    EightBallTimeLine.setclienttimeline = true;
                    if (isshootable)
                    {
                        penalty = true;
                        EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                        firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                        penaltyadv = false;
                    }
                    else
                    {
                        firstmoveadv = StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                        penaltyadv = true;
                    }
                }
                else if (actioncode == StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_CUECOLLECTION || actioncode == StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE)
                {
                    EightBallTimeLine.setclienttimeline = true;
                    penalty = false;
                    EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.STATUS_NOTHING;
                    firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                    penaltyadv = false;
                }
                else if (actioncode == StatusOfCodeAction.FOLD_FOR_YOU || actioncode == StatusOfCodeAction.FOLD_TIMELINE)
                {
                    isshootable = false;
                    if (playcontrol.hostplayer == 1)
                        treatcodeendgame(actioncode);
                    else
                        treatcodeendgame(actioncode2);
                }
                else if (actioncode == StatusOfCodeAction.END_TURN_INTIMELINE)
                {
                    isshootable = !isshootable;
                    EightBallTimeLine.setclienttimeline = true;

                    if (isshootable)
                    {
                        penalty = true;
                        EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.ALWAYS_TIMELINE;
                        firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                        penaltyadv = false;
                    }
                    else
                    {
                        firstmoveadv = StatusOfEightBallTimeLine.ALWAYS_TIMELINE;
                        penaltyadv = true;
                    }
                }
                else if (actioncode == StatusOfCodeAction.START_TURN_SELECT_BALL)
                {
                    EightBallTimeLine.setclienttimeline = true;
                    penalty = false;
                    EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.STATUS_NOTHING;
                    firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                    penaltyadv = false;
                    isselectball = true;
                    menumng.setVisiblaAll();
                    selectballforfirstplayer = false;
                    selectballforsecondplayer = true;
                    if (playcontrol.hostplayer == 1)
                        arraymes.Add(UnityPluginForWindowsPhone.VN.bansedanhbongmau);
                    else
                        arraymes.Add(UnityPluginForWindowsPhone.VN.bansedanhbongkhoang);
                    if (playcontrol.hostplayer == 1)
                    {
                        menumng.setrightpos(false, 1);
                        menumng.setrightpos(true, 2);
                    }
                    else
                    {
                        menumng.setrightpos(true, 1);
                        menumng.setrightpos(false, 2);
                    }
                }
                else if (actioncode == StatusOfCodeAction.START_TURN_SELECT_BALL_INZONE)
                {
                    EightBallTimeLine.setclienttimeline = true;
                    penalty = false;
                    EightBallMoveCueBall.firstmove = StatusOfEightBallTimeLine.STATUS_NOTHING;
                    firstmoveadv = StatusOfEightBallTimeLine.STATUS_NOTHING;
                    penaltyadv = false;
                    isselectball = true;
                    menumng.setVisiblaAll();
                    selectballforfirstplayer = true;
                    selectballforsecondplayer = false;
                    if (playcontrol.hostplayer == 1)
                        arraymes.Add(UnityPluginForWindowsPhone.VN.bansedanhbongkhoang);
                    else
                        arraymes.Add(UnityPluginForWindowsPhone.VN.bansedanhbongmau);
                    if (playcontrol.hostplayer == 1)
                    {
                        menumng.setrightpos(true, 1);
                        menumng.setrightpos(false, 2);
                    }
                    else
                    {
                        menumng.setrightpos(false, 1);
                        menumng.setrightpos(true, 2);
                    }
                }

                displayball();

                // Turn-start sound for the local shooter, except when the game just ended.
                if (isshootable && actioncode != StatusOfCodeAction.FOLD_FOR_YOU && actioncode != StatusOfCodeAction.FOLD_TIMELINE)
                {
                    MainListAudio.volume = 1f;
                    MainListAudio.numsound = 5;
                }

                if (!isshootable)
                {
                    GoiYChat.settext1 = GoiYChat.settext2 = true;
                    GoiYChat.olp = oldplayer;
                    GoiYChat.settext3 = GoiYChat.settext4 = true;
                    GoiYChat.GoiChat();
                }

                showmesaftershot();

                // Achievements count only when the same local player keeps the turn (oldplayer and
                // isshootable). intushycol is the local player's group flag and daudanhin8 their
                // on-the-eight flag, chosen by host side. A lost turn resets the running count.
                if (!isfinished || (isfinished && actioncode == StatusOfCodeAction.FOLD_TIMELINE))
                {
                    if (oldplayer && isshootable)
                    {
                        arraymes.Clear();
                        bool intushycol;
                        bool daudanhin8;

                        if (playcontrol.hostplayer == 1)
                        {
                            intushycol = selectballforsecondplayer;
                            daudanhin8 = endgameplayer1;
                        }
                        else
                        {
                            intushycol = selectballforfirstplayer;
                            daudanhin8 = endgameplayer2;
                        }

                        if (khongphaicophabong)
                        {
                            bool xvc = getthanhtichmuonbi(nbih, localbih, intushycol, daudanhin8);
                            if (xvc)
                                showthanhtich(StatusOfThanhTich.cotinhtoigianmuon);
                            bool abc = getthanhtichbongcaivabang(nbih, localbih, intushycol, daudanhin8);
                            if (abc)
                                showthanhtich(StatusOfThanhTich.cotinhchamnhau);
                            bool xyz = getthanhtichbichambang(nbih, localbih, intushycol, daudanhin8);
                            if (xyz)
                                showthanhtich(StatusOfThanhTich.cotinhthudinhthomfmvaolo);
                        }

                        // 2, 3 or 4 own balls show the matching award. 100 means the eight dropped
                        // while on the eight and counts as one ball plus the flag. Example: runs
                        // of 3, 2 and 2 then the eight reach 8 and award bongvao5bi1luot.
                        int aa = getthanhtichnhieubongvaolo(nbih, localbih, intushycol, daudanhin8);
                        bool ssss = false;

                        if (aa == 2)
                            showthanhtich(StatusOfThanhTich.BONGVAOLO2NGU);
                        if (aa == 3)
                            showthanhtich(StatusOfThanhTich.BONGVAOLO3NGU);
                        if (aa == 4)
                            showthanhtich(StatusOfThanhTich.BONGVAOLO4NGU);
                        else if (aa == 100)
                        {
                            aa = 1;
                            ssss = true;
                        }

                        bongvaolotheoluot += aa;

                        if (bongvaolotheoluot >= 8 && ssss)
                        {
                            bongvaolotheoluot = 0;
                            showthanhtich(StatusOfThanhTich.bongvao5bi1luot);
                        }
                    }
                    else if (oldplayer && !isshootable)
                    {
                        bongvaolotheoluot = 0;
                    }
                }

                // Final re-arm. Stick and sprite follow the new shooter, a hole call is asked for
                // if needed, per-shot lists are cleared, and isnewshot true stops the network
                // watch until the next shot.
                stickmoveaftershot();

                setstickuser(isshootable);

                displayallholes();

                ClientClickManager.batmesbatgl = true;
                ClientMoveBall.shotdeal = false;
                EightBallMoveCueBall.listmoveball.Clear();
                ClientClickManager.listalphaprocess.Clear();
                ClientClickManager.firstendshot = true;
                isrecv = false;
                inupdaterecv = false;
                isnewshot = true;
            }
    }

    /// <summary>
    /// Awards achievement i. It bumps the matching record counter, queues its banner, switches to
    /// the achievement skin and counts it in thanhtichvuadat. A message (type 49) with userid and
    /// code byte is then sent for any i other than -1, even one matching no branch.
    /// </summary>
    public void showthanhtich(int i)
    {
        mesarraytexture.GetComponent<UISprite>().spriteName = "bg_tb_tt";
        int ii = -1;
        MainListAudio.volume = 1f;
        MainListAudio.numsound = 7;

        if (i == StatusOfThanhTich.cotinhtoigianmuon)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setDanhghepbi(UnityPluginForWindowsPhone.ShareNetWork.player.record.getDanhghepbi() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtichghepbivaolo);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_danhghepbi_vaolo";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }
        if (i == StatusOfThanhTich.cotinhchamnhau)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setDanhgotbi(UnityPluginForWindowsPhone.ShareNetWork.player.record.getDanhgotbi() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtichgotbivaolo);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_danhgot_vaolo";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }
        if (i == StatusOfThanhTich.cotinhthudinhthomfmvaolo)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setDanhhoibang(UnityPluginForWindowsPhone.ShareNetWork.player.record.getDanhhoibang() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtichhoibangvaolo);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_danh_bi_dich_batbang_vaolo";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }
        if (i == StatusOfThanhTich.BONGVAOLO2NGU)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setNumballinhit2(UnityPluginForWindowsPhone.ShareNetWork.player.record.getNumballinhit2() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtichhaibivaolocungluc);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1co2bivaolo";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }
        if (i == StatusOfThanhTich.BONGVAOLO3NGU)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setNumballinhit3(UnityPluginForWindowsPhone.ShareNetWork.player.record.getNumballinhit3() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtichbabivaolocungluc);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1co3bivaolo";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }
        if (i == StatusOfThanhTich.BONGVAOLO4NGU)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setNumballinhit4(UnityPluginForWindowsPhone.ShareNetWork.player.record.getNumballinhit4() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtichbonbivaolocungluc);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1co4bivaolo";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }
        if (i == StatusOfThanhTich.bongvao5bi1luot)
        {
            UnityPluginForWindowsPhone.ShareNetWork.player.record.setNumballinturn8(UnityPluginForWindowsPhone.ShareNetWork.player.record.getNumballinturn8() + 1);
            arraymes.Add(UnityPluginForWindowsPhone.VN.thanhtich1codonban);
            mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1turn_nhieubi";
            mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
            thanhtichvuadat++;
            ii = i;
        }

        if (i != -1)
        {
            Message M = new Message(49);
            UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, M);
            UnityPluginForWindowsPhone.myIO.writeByte(i, M);
            UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(M, UnityPluginForWindowsPhone.ConnectionUDP.BIT_udp);
        }
    }

    /// <summary>
    /// True if a potted ball of the shooter's target was not flagged bongbibongcaichamdautien. The
    /// four getthanhtich methods share the target rule: before groups were chosen (oldlselectball
    /// false) any potted ball counts; on the eight only ball 8; otherwise ids below 8 when
    /// ballcollection is true and above 8 when false.
    /// </summary>
    public bool getthanhtichmuonbi(int nbih, int[] bih, bool ballcollection, bool eg)
    {
        if (nbih <= 0)
            return false;
        if (!oldlselectball)
        {
            for (int i = 0; i < nbih; i++)
            {
                if (!AssemblyCSharp.myProgram.balls.ball[bih[i]].bongbibongcaichamdautien)
                    return true;
            }
            return false;
        }
        if (eg)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] == 8 && !AssemblyCSharp.myProgram.balls.ball[bih[i]].bongbibongcaichamdautien)
                    return true;
            return false;
        }
        if (ballcollection)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] < 8 && !AssemblyCSharp.myProgram.balls.ball[bih[i]].bongbibongcaichamdautien)
                    return true;
            return false;
        }
        for (int i = 0; i < nbih; i++)
            if (bih[i] > 8 && !AssemblyCSharp.myProgram.balls.ball[bih[i]].bongbibongcaichamdautien)
                return true;
        return false;
    }

    /// <summary>
    /// Same target rule as getthanhtichmuonbi; true if a target ball has bongcaidavabang set.
    /// </summary>
    public bool getthanhtichbongcaivabang(int nbih, int[] bih, bool ballcollection, bool eg)
    {
        if (nbih <= 0)
            return false;
        if (!oldlselectball)
        {
            for (int i = 0; i < nbih; i++)
            {
                if (AssemblyCSharp.myProgram.balls.ball[bih[i]].bongcaidavabang)
                    return true;
            }
            return false;
        }
        if (eg)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] == 8 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bongcaidavabang)
                    return true;
            return false;
        }
        if (ballcollection)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] < 8 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bongcaidavabang)
                    return true;
            return false;
        }
        for (int i = 0; i < nbih; i++)
            if (bih[i] > 8 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bongcaidavabang)
                return true;
        return false;
    }

    /// <summary>
    /// Same target rule; true if a target ball has a cushion value (bivabang, -1 when none) that is
    /// not in the bangloaitru row of its hole. Example: hole 2 uses row {2, 3}, so a value of 4
    /// counts. lobivuavao must be 1 to 6 or the table index fails.
    /// </summary>
    public bool getthanhtichbichambang(int nbih, int[] bih, bool ballcollection, bool eg)
    {
        if (nbih <= 0)
            return false;
        if (!oldlselectball)
        {
            for (int i = 0; i < nbih; i++)
            {
                if (AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != -1 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 0] && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 1])
                    return true;
            }
            return false;
        }
        if (eg)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] == 8 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != -1 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 0] && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 1])
                    return true;
            return false;
        }
        if (ballcollection)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] < 8 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != -1 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 0] && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 1])
                    return true;
            return false;
        }
        for (int i = 0; i < nbih; i++)
            if (bih[i] > 8 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != -1 && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 0] && AssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[AssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 1])
                return true;
        return false;
    }

    /// <summary>
    /// Counts potted target balls with the same rule. Before groups are chosen every potted ball
    /// counts; on the eight the result is 100 if ball 8 dropped, else 0.
    /// </summary>
    public int getthanhtichnhieubongvaolo(int nbih, int[] bih, bool ballcollection, bool eg)
    {
        if (nbih <= 0)
            return 0;
        int cnt = 0;
        if (!oldlselectball)
        {
            for (int i = 0; i < nbih; i++)
            {
                cnt++;
            }
            return cnt;
        }
        if (eg)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] == 8)
                    return 100;
            return 0;
        }
        if (ballcollection)
        {
            for (int i = 0; i < nbih; i++)
                if (bih[i] < 8)
                    cnt++;
            return cnt;
        }
        for (int i = 0; i < nbih; i++)
            if (bih[i] > 8)
                cnt++;
        return cnt;
    }

    /// <summary>
    /// Stick sprite for whoever shoots: the local player's idstick (you) or the opponent's (sale),
    /// both 1-based into StickTable.
    /// </summary>
    private void setstickuser(bool isshootable)
    {
        if (isshootable)
        {
            StickScene.GetComponent<SpriteRenderer>().sprite = StickTable[UnityPluginForWindowsPhone.ShareNetWork.player.table.you.idstick - 1];
            ClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[UnityPluginForWindowsPhone.ShareNetWork.player.table.you.idstick - 1];
        }
        else
        {
            StickScene.GetComponent<SpriteRenderer>().sprite = StickTable[UnityPluginForWindowsPhone.ShareNetWork.player.table.sale.idstick - 1];
            ClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[UnityPluginForWindowsPhone.ShareNetWork.player.table.sale.idstick - 1];
        }
    }

    /// <summary>
    /// After a result, decides whether the new shooter must call a hole, using the same rules as
    /// reStart. It queues the matching banner, tints the holes and opens the picker, which only the
    /// shooter may touch. Skipped once the game is finished.
    /// </summary>
    private void displayallholes()
    {
        if (isfinished)
            return;

        if ((UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0 && tourid > 1) ||
            UnityPluginForWindowsPhone.ShareNetWork.player.tourId >= 1)
        {
            if (endgameplayer1 || endgameplayer2)
            {
                if (playcontrol.hostplayer == 1 && isshootable)
                    if (endgameplayer1) isselecthole = true; else isselecthole = false;
                else if (playcontrol.hostplayer == 1 && !isshootable)
                    if (endgameplayer2) isselecthole = true; else isselecthole = false;
                else if (playcontrol.hostplayer == 2 && isshootable)
                    if (endgameplayer2) isselecthole = true; else isselecthole = false;
                else if (playcontrol.hostplayer == 2 && !isshootable)
                    if (endgameplayer1) isselecthole = true; else isselecthole = false;
            }
        }

        if (!isselecthole)
            if ((tourid > 3 && tourid != StatusOfTour.FOUR_ROUND_TOUR && UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0)
                 || UnityPluginForWindowsPhone.ShareNetWork.player.tourId >= 4)
                if (isselectball)
                    isselecthole = true;
                else
                    isselecthole = false;

        if (isselecthole)
        {
            if (isshootable)
                arraymes.Add(UnityPluginForWindowsPhone.VN.banduocgoilo);
            else
                arraymes.Add(UnityPluginForWindowsPhone.VN.doithudcgoilo);
            setcolorallholes(new Color(0f, 200f, 200f));
            poker.SetActive(true);
            if (isshootable)
                CallHole.cantouch = true;
        }
    }

    private void setcolorallholes(Color color)
    {
        p1.GetComponent<UISprite>().color = color;
        p2.GetComponent<UISprite>().color = color;
        p3.GetComponent<UISprite>().color = color;
        p4.GetComponent<UISprite>().color = color;
        p5.GetComponent<UISprite>().color = color;
        p6.GetComponent<UISprite>().color = color;
    }

    /// <summary>
    /// Fills both group menus. For host 1 a true flag shows the small group (balls 1 to 7); for
    /// host 2 the mapping is reversed. The eight-ball slot is shown or hidden per side when a
    /// player is on the eight.
    /// </summary>
    public void displayball()
    {
        if (isselectball)
        {
            if (playcontrol.hostplayer == 1)
            {
                if (selectballforfirstplayer)
                    menumng.setballpos(getsmallballcol(), 1);
                else
                    menumng.setballpos(getbigballcol(), 1);

                if (selectballforsecondplayer)
                    menumng.setballpos(getsmallballcol(), 2);
                else
                    menumng.setballpos(getbigballcol(), 2);
            }
            else
            {
                if (selectballforfirstplayer)
                    menumng.setballpos(getbigballcol(), 1);
                else
                    menumng.setballpos(getsmallballcol(), 1);

                if (selectballforsecondplayer)
                    menumng.setballpos(getbigballcol(), 2);
                else
                    menumng.setballpos(getsmallballcol(), 2);
            }

            if (playcontrol.hostplayer == 1)
            {
                if (endgameplayer1)
                    menumng.setVisibleSecondBallMenu8(false);
                if (endgameplayer2)
                    menumng.setVisibleFirstBallMenu8(true);
            }
            else
            {
                if (endgameplayer1)
                    menumng.setVisibleSecondBallMenu8(true);
                if (endgameplayer2)
                    menumng.setVisibleFirstBallMenu8(false);
            }
        }
    }

    public static void setPosforCueBall()
    {
        ClientMoveBall.setposforcueball();
    }

    public static void getCueBallFromHole()
    {
        ClientMoveBall.callgetballfromhole();
    }

    /// <summary>
    /// Ball ids 1 to 7 clear smallball[id - 1] and ids 9 to 15 clear bigball[id - 9]; 0 and 8 are
    /// ignored. Example: id 12 clears bigball[3].
    /// </summary>
    public static void setsmallbigball(int[] bih, int nnih)
    {
        for (int i = 0; i < nnih; i++)
            if (bih[i] > 0 && bih[i] < 8)
                smallball[bih[i] - 1] = false;
            else if (bih[i] > 8 && bih[i] < 16)
                bigball[bih[i] - 9] = false;
    }

    /// <summary>
    /// Returns the shared static array itself, so callers see later updates and can change it.
    /// </summary>
    public bool[] getsmallballcol()
    {
        return smallball;
    }

    public bool[] getbigballcol()
    {
        return bigball;
    }

    /// <summary>
    /// Builds and sends message type 22. It holds userid, tableId, the two counters, Messenger's v1
    /// to v5 as shorts, v6 as int and hsb as short, then newpos and newarc at indexes 0, 1, 8 and
    /// 15, or four -1 values when either array is null.
    /// </summary>
    public static void testtour(int hitnumint, int turnnumint)
    {
        lock (locksend)
        {
            Message M = new Message(22);
            UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, M);
            UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.table.tableId, M);
            UnityPluginForWindowsPhone.myIO.writeInt(hitnumint, M);
            UnityPluginForWindowsPhone.myIO.writeInt(turnnumint, M);
            UnityPluginForWindowsPhone.myIO.writeShort(UnityPluginForWindowsPhone.Messenger.v1, M);
            UnityPluginForWindowsPhone.myIO.writeShort(UnityPluginForWindowsPhone.Messenger.v2, M);
            UnityPluginForWindowsPhone.myIO.writeShort(UnityPluginForWindowsPhone.Messenger.v3, M);
            UnityPluginForWindowsPhone.myIO.writeShort(UnityPluginForWindowsPhone.Messenger.v4, M);
            UnityPluginForWindowsPhone.myIO.writeShort(UnityPluginForWindowsPhone.Messenger.v5, M);
            UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.Messenger.v6, M);
            UnityPluginForWindowsPhone.myIO.writeShort(UnityPluginForWindowsPhone.Messenger.hsb, M);
            if (UnityPluginForWindowsPhone.ShareNetWork.newpos != null)
            {
                UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.newpos[0], M);
                UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.newpos[1], M);
                UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.newpos[8], M);
                UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.newpos[15], M);
            }
            else
            {
                UnityPluginForWindowsPhone.myIO.writeInt(-1, M);
                UnityPluginForWindowsPhone.myIO.writeInt(-1, M);
                UnityPluginForWindowsPhone.myIO.writeInt(-1, M);
                UnityPluginForWindowsPhone.myIO.writeInt(-1, M);
            }
            if (UnityPluginForWindowsPhone.ShareNetWork.newarc != null)
            {
                UnityPluginForWindowsPhone.myIO.writeDouble(UnityPluginForWindowsPhone.ShareNetWork.newarc[0], M);
                UnityPluginForWindowsPhone.myIO.writeDouble(UnityPluginForWindowsPhone.ShareNetWork.newarc[1], M);
                UnityPluginForWindowsPhone.myIO.writeDouble(UnityPluginForWindowsPhone.ShareNetWork.newarc[8], M);
                UnityPluginForWindowsPhone.myIO.writeDouble(UnityPluginForWindowsPhone.ShareNetWork.newarc[15], M);
            }
            else
            {
                UnityPluginForWindowsPhone.myIO.writeDouble(-1, M);
                UnityPluginForWindowsPhone.myIO.writeDouble(-1, M);
                UnityPluginForWindowsPhone.myIO.writeDouble(-1, M);
                UnityPluginForWindowsPhone.myIO.writeDouble(-1, M);
            }
            UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(M, UnityPluginForWindowsPhone.ConnectionUDP.BIT_udp);
        }
    }

    /// <summary>
    /// Builds and sends message type 8, the after-shot report. After the header fields it writes a
    /// zero byte, then numberballinhole potted ids, 16 x integers, 16 y integers and 16 in-play
    /// booleans (in_game == 1). Its length therefore grows with the potted count.
    /// </summary>
    public static void synAfterShotData(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, bool selectholehasball, bool selectholehasbigball, bool selectholehassmallball, int[] sposx, int[] sposy, int[] singame)
    {
        lock (locksend)
        {
            Message M = new Message(8);
            UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, M);
            UnityPluginForWindowsPhone.myIO.writeInt(EightBallClientGamePlay.hitnum, M);
            UnityPluginForWindowsPhone.myIO.writeInt(EightBallClientGamePlay.turnnum, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(EightBallClientGamePlay.isshootable, M);
            // The same count is written again later; this field carries it offset by 60.
            UnityPluginForWindowsPhone.myIO.writeInt(60 + numberballinhole, M);
            UnityPluginForWindowsPhone.myIO.writeInt(ballfirsttouch, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(ballfirstcontactinwall, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(newballinhole, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(ball0inhole, M);
            UnityPluginForWindowsPhone.myIO.writeInt(numberballinhole, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(ball8inhole, M);
            UnityPluginForWindowsPhone.myIO.writeInt(numberballinwall, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(smallballinwall, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(bigballinwall, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(selectholehasball, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(selectholehasbigball, M);
            UnityPluginForWindowsPhone.myIO.writeBoolean(selectholehassmallball, M);
            UnityPluginForWindowsPhone.myIO.writeByte(0, M);

            for (int i = 0; i < numberballinhole; i++)
                UnityPluginForWindowsPhone.myIO.writeInt(bih[i], M);

            for (int i = 0; i < 16; i++)
                UnityPluginForWindowsPhone.myIO.writeInt(sposx[i], M);

            for (int i = 0; i < 16; i++)
                UnityPluginForWindowsPhone.myIO.writeInt(sposy[i], M);

            bool tmp = true;
            for (int i = 0; i < 16; i++)
            {
                if (singame[i] == 1)
                    tmp = true;
                else
                    tmp = false;

                UnityPluginForWindowsPhone.myIO.writeBoolean(tmp, M);
            }

            endshotmessage = M;
            // The answer may come back before the send returns, so the wait is marked first.
            iswaitingaftershot = true;
            UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(M, UnityPluginForWindowsPhone.ConnectionUDP.BIT_udp);
        }
        timeneedsendendshotmes = -1f;
        needsendendshotmes = 1;
    }

    /// <summary>
    /// True only when all fifteen object balls are in play and, for each of three points on x = 0
    /// at y = 0.654, 0.533 and 0.774, some ball lies closer than 0.0171450. The first missing point
    /// returns false.
    /// </summary>
    public static bool checkcophabong()
    {
        bool ccpb = false;

        for (int i = 1; i < 16; i++)
        {
            if (AssemblyCSharp.myProgram.balls.ball[i].in_game == 0)
                return false;

            if (Math.Sqrt(AssemblyCSharp.myProgram.balls.ball[i].r.x * AssemblyCSharp.myProgram.balls.ball[i].r.x + (AssemblyCSharp.myProgram.balls.ball[i].r.y - 0.654) * (AssemblyCSharp.myProgram.balls.ball[i].r.y - 0.654)) < 0.0171450)
                ccpb = true;
        }
        if (!ccpb)
            return false;

        ccpb = false;
        for (int i = 1; i < 16; i++)
        {
            if (Math.Sqrt(AssemblyCSharp.myProgram.balls.ball[i].r.x * AssemblyCSharp.myProgram.balls.ball[i].r.x + (AssemblyCSharp.myProgram.balls.ball[i].r.y - 0.533) * (AssemblyCSharp.myProgram.balls.ball[i].r.y - 0.533)) < 0.0171450)
                ccpb = true;
        }
        if (!ccpb)
            return false;

        ccpb = false;
        for (int i = 1; i < 16; i++)
        {
            if (Math.Sqrt(AssemblyCSharp.myProgram.balls.ball[i].r.x * AssemblyCSharp.myProgram.balls.ball[i].r.x + (AssemblyCSharp.myProgram.balls.ball[i].r.y - 0.774) * (AssemblyCSharp.myProgram.balls.ball[i].r.y - 0.774)) < 0.0171450)
                ccpb = true;
        }

        return ccpb;
    }

    /// <summary>
    /// Listener for the server's after-shot answer. It is ignored unless vn is above lawnum and a
    /// report is pending. trangthaiban must be turnnum + 1; otherwise the session is dropped, but
    /// the result is still stored. Example: turnnum 4, trangthaiban 5, vn 9 with lawnum 8 gives
    /// turnnum 5 and lawnum 9.
    /// </summary>
    public virtual void doneaftershot(int ac, int ac2, int sac, bool eg1, bool eg2, int dec, int ost, int vn, int trangthaiban, byte tt1, byte tt2)
    {
        if (lawnum >= vn)
            return;

        if (!iswaitingaftershot)
            return;

        if (turnnum != trangthaiban - 1)
        {
            UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
        }
        else
            turnnum = trangthaiban;

        lawnum = vn;
        iswaitingaftershot = false;

        // tt1 and tt2 are in host order; for host 2 they are swapped so TotalTimer.totaltime1
        // stays the local player's clock.
        if (playcontrol.hostplayer == 1)
        {
            if (TotalTimer.totaltime1 != tt1)
            {
                TotalTimer.totaltime1 = tt1;
            }
            if (TotalTimer.totaltime2 != tt2)
            {
                TotalTimer.totaltime2 = tt2;
            }
        }
        else if (playcontrol.hostplayer == 2)
        {
            if (TotalTimer.totaltime1 != tt2)
            {
                TotalTimer.totaltime1 = tt2;
            }
            if (TotalTimer.totaltime2 != tt1)
            {
                TotalTimer.totaltime2 = tt1;
            }
        }

        actioncode = ac;
        actioncode2 = ac2;
        supactioncode = sac;
        endgameplayer1 = eg1;
        endgameplayer2 = eg2;
        decision = dec;
        oldshottype = ost;

        // Raised last, after every field is written, so Update never sees a partly stored result.
        isrecv = true;
    }

    /// <summary>
    /// Listener for a turn ended by the timeline. It uses the same turn-number and timer rules as
    /// doneaftershot but has no vn or waiting guard. decision 7 and oldshottype -1 are fixed for
    /// this case.
    /// </summary>
    public virtual void doneendtimeline(int ac, int tn, byte tt1, byte tt2)
    {
        if (turnnum != tn - 1)
        {
            UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
        }
        else
            turnnum = tn;

        EightBallTimeLine.resettimeline = true;

        if (playcontrol.hostplayer == 1)
        {
            if (TotalTimer.totaltime1 != tt1)
            {
                TotalTimer.totaltime1 = tt1;
            }
            if (TotalTimer.totaltime2 != tt2)
            {
                TotalTimer.totaltime2 = tt2;
            }
        }
        else if (playcontrol.hostplayer == 2)
        {
            if (TotalTimer.totaltime1 != tt2)
            {
                TotalTimer.totaltime1 = tt2;
            }
            if (TotalTimer.totaltime2 != tt1)
            {
                TotalTimer.totaltime2 = tt1;
            }
        }

        actioncode = ac;
        supactioncode = -1;
        decision = 7;
        oldshottype = -1;
        isrecv = true;
    }

    /// <summary>
    /// Only queues the banner and raises ketthuc6luot; bt is not read.
    /// </summary>
    public virtual void donexuly6timeline(byte bt)
    {
        arraymes.Add(UnityPluginForWindowsPhone.VN.ketthucbando6luotkodanh);
        ketthuc6luot = true;
    }

    public virtual void donereqendgame(bool reg)
    {
        reqendgame = reg;
        isrecvreqendgame = true;
    }

    public virtual void donexinthua(string nick)
    {
        nickxinthua = nick;
        isxinthua = true;
    }

    /// <summary>
    /// A position correction is applied only for the current turn and when no shot is being played
    /// or handled.
    /// </summary>
    public virtual void donechinhbong(int messengerturnnum, double[] chinhposx, double[] chinhposy, int[] chinhingame)
    {
        if (messengerturnnum != turnnum)
            return;
        if (ClientMoveBall.shotdeal || ClientMoveBall.shoted)
            return;

        chinhbong(chinhposx, chinhposy, chinhingame);
    }

    /// <summary>
    /// Queues turn-start texts after a result. For NORMAL, CHINHBONG and BREAKBALL shots, decisions
    /// 0, 2, 3 and 4 (and 5 for BREAKBALL) pick a pair of texts for the shooter or the other side;
    /// other decisions add nothing. Unknown shot types get only the plain turn text.
    /// </summary>
    public void showmesaftershot()
    {
        if (oldshottype == GameType.NORMAL)
        {
            if (decision == 0)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcaidodoithudanhloi);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.danhbongbiloi);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 2)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcai);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loidobongcaixuonglo);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 3)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.dichuyenbongcaidochambangnho4);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loisobongchambangnho4);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 4)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
        }
        else if (oldshottype == GameType.CHINHBONG)
        {
            if (decision == 0)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcaidodanhbongbiloi);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.danhbongbiloi);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 2)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcai);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loidobongcaixuonglo);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 3)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcaidochambong8truoc);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loichambongtam8truoc);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 4)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
        }
        else if (oldshottype == GameType.BREAKBALL)
        {
            if (decision == 0)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcaidodanhbongbiloi);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.danhbongbiloi);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 2)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcai);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loidobongcaixuonglo);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 3)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.bandichuyenbongcaidodoithudanhsaibong);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loikochambongminh);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 4)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banduocdichuyenbongcaidokhongvabang);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.loikhongbongnaovabang);
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
            else if (decision == 5)
            {
                if (isshootable)
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
                }
                else
                {
                    arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
                }
            }
        }
        else
        {
            if (isshootable)
            {
                arraymes.Add(UnityPluginForWindowsPhone.VN.denluotban);
            }
            else
            {
                arraymes.Add(UnityPluginForWindowsPhone.VN.banbimatluotdanh);
            }
        }
    }

    /// <summary>
    /// Raises the stick for the local shooter and lowers it otherwise; after FOLD codes it is only
    /// lowered.
    /// </summary>
    public void stickmoveaftershot()
    {
        if (actioncode == StatusOfCodeAction.FOLD_FOR_YOU || actioncode == StatusOfCodeAction.FOLD_TIMELINE)
        {
            if (Stick.isinup || Stick.ismoveup)
            {
                Stick.ismoveup = false;
                Stick.movedownstick();
            }
        }
        else
        {
            if (isshootable)
            {
                if (Stick.isindown || Stick.ismovedown)
                {
                    Stick.ismovedown = false;
                    Stick.moveupstick();
                }
            }
            else
            {
                if (Stick.isinup || Stick.ismoveup)
                {
                    Stick.ismoveup = false;
                    Stick.movedownstick();
                }
            }
        }
    }

    /// <summary>
    /// Pairs hole numbers 1-5 and 3-4 and keeps 2 and 6; any other value gives 0.
    /// </summary>
    public static int hamchuyendoilo(int i)
    {
        if (i == 1)
            return 5;
        if (i == 2)
            return 2;
        if (i == 3)
            return 4;
        if (i == 4)
            return 3;
        if (i == 5)
            return 1;
        if (i == 6)
            return 6;
        return 0;
    }

    /// <summary>
    /// Applies server positions, skipping the cue ball when cochinhbongcaitulo is set. kieubong
    /// reports what differed: 1 for an in-play mismatch (in_game itself is not changed), 2 once any
    /// x differs, 3 once any y differs, with later checks overwriting earlier ones. It is sent back
    /// in message type 10 with turnnum.
    /// </summary>
    public void chinhbong(double[] chinhposx, double[] chinhposy, int[] chinhingame)
    {
        byte kieubong = 0;
        int ni;
        if (cochinhbongcaitulo)
            ni = 1;
        else
            ni = 0;

        for (int i = ni; i < 16; i++)
            if (AssemblyCSharp.myProgram.balls.ball[i].in_game != chinhingame[i])
                kieubong = 1;

        for (int i = ni; i < 16; i++)
            if (!doubleconhunhau(chinhposx[i], AssemblyCSharp.myProgram.balls.ball[i].r.x))
            {
                AssemblyCSharp.myProgram.balls.ball[i].r.x = chinhposx[i];

                ClientMoveBall.Ball[i].transform.position = new Vector3(10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.x + 1.25f, 10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.y, 0);
                ClientMoveBall.BallShadow[i].transform.position = new Vector3(10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.x + 1.25f, 10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.y, -1f);
                kieubong = 2;
            }

        for (int i = ni; i < 16; i++)
            if (!doubleconhunhau(chinhposy[i], AssemblyCSharp.myProgram.balls.ball[i].r.y))
            {
                AssemblyCSharp.myProgram.balls.ball[i].r.y = chinhposy[i];

                ClientMoveBall.Ball[i].transform.position = new Vector3(10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.x + 1.25f, 10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.y, 0);
                ClientMoveBall.BallShadow[i].transform.position = new Vector3(10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.x + 1.25f, 10f * (float)AssemblyCSharp.myProgram.balls.ball[i].r.y, -1f);
                kieubong = 3;
            }

        Message M = new Message(10);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, M);
        UnityPluginForWindowsPhone.myIO.writeInt(turnnum, M);
        UnityPluginForWindowsPhone.myIO.writeByte(kieubong, M);
        UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(M, UnityPluginForWindowsPhone.ConnectionUDP.BIT_udp);
    }

    /// <summary>
    /// Absolute tolerance of 1e-15. Positions snapped to the 1e-7 grid in setparaaftershot
    /// therefore compare equal only when they are on the same grid step.
    /// </summary>
    public static bool doubleconhunhau(double d1, double d2)
    {
        double hamsaiso = 0.000000000000001;
        if (Math.Abs(d1 - d2) < hamsaiso)
            return true;
        return false;
    }
}
