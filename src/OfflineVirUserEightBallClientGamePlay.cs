/*
 * Runs an offline eight-ball match between the local user and a computer opponent, keeping nearly
 * all match state in static fields that other components read and set. reStart either starts a
 * fresh match or restores a saved one from PlayerPrefs, charging the time spent away against the
 * shot clock. Each shot goes through setparabeforeshot, then setparaaftershot, which turns the
 * rule's decision into action codes, then doneaftershot. For ordinary codes doneaftershot flags
 * the result for Update; for end codes it sends message 75 and waits for the listener callback.
 * Update applies the action code: it swaps turns, sets cue-ball placement, assigns ball groups,
 * saves and sends state, and queues texts that the CallMessage coroutine shows one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Registered in reStart as the messenger's listener, so donegoitin74 and donequitgame arrive from
/// the network side and only set flags; Update acts on those flags on the next frame.
/// </summary>
public class OfflineVirUserEightBallClientGamePlay : MonoBehaviour, goitin74Listener, viruserendcodeListener
{
	private const float TIMEOUT = 4f;

	/// <summary>
	/// Six rows of two entries, read as bangloaitru[lobivuavao - 1, 0 or 1] in
	/// getthanhtichbichambang. A ball whose bivabang equals either entry for the pocket it entered
	/// is not counted, so lobivuavao must lie in 1..6.
	/// </summary>
	public int[,] bangloaitru = new int[6, 2]
	{
		{ 0, 1 },
		{ 2, 3 },
		{ 0, 4 },
		{ 2, 4 },
		{ 3, 5 },
		{ 1, 5 }
	};

	public GameObject StickScene;

	public GameObject totalObject;

	public GameObject loadingObject;

	/// <summary>
	/// Copied from PublicControl on enable and indexed by idstick - 1, so stick ids are 1-based; an
	/// id of 0 would index -1.
	/// </summary>
	private Sprite[] StickTable;

	/// <summary>
	/// Turn owner: when true, setstickuser shows the local "you" stick and saveshootinfo records
	/// the shot. player2 is the opponent's counterpart. After reStart exactly one of the two is
	/// true, and Update flips both together.
	/// </summary>
	public static bool player1;

	public static bool player2;

	/// <summary>
	/// True means the first player's group is the balls numbered below 8; displayball then feeds
	/// smallball into menu 1. Set by setballcollectionformaster or setballcollectionforslave.
	/// </summary>
	public static bool selectballforfirstplayer;

	public static bool selectballforsecondplayer;

	public int shottype;

	public static GameObject gamemes;

	public static GameObject gamemenumng;

	public static OfflineVirUserMessageManager msgmng;

	public static OfflineVirUserBallMenuManager menumng;

	public static bool penalty;

	public static bool endgameplayer1;

	public static bool endgameplayer2;

	public static bool isrecv;

	/// <summary>
	/// Result code that drives Update. 0 and 4 end the game; 3, 6, 7, 20 and 21 pass the turn; 1
	/// and 5 keep it; 11 and 12 keep it and assign groups.
	/// </summary>
	public static int actioncode;

	public static int actioncode2;

	public static int supactioncode;

	/// <summary>
	/// Rule decision for the last shot, read by showmesaftershot to choose the foul texts.
	/// </summary>
	public static int decision;

	public static int oldshottype;

	public static bool isnewshot;

	public static int firstmoveadv;

	public static bool penaltyadv;

	public static bool isselectball;

	public static bool isrecvreqendgame;

	public static bool reqendgame;

	/// <summary>
	/// Both use -100 to mean inactive; Update acts only on values above 0. wintime starts a
	/// 3-second delay before winlosegame, and any positive quittime ends the game on the next frame
	/// that the timeline is ready.
	/// </summary>
	public static float wintime;

	public static float quittime;

	public static bool isrestart;

	public static bool iswaitingaftershot;

	public bool needsynshot;

	public static int turnnum;

	/// <summary>
	/// NaN until reStart copies the cue ball's position; setparaaftershot and Update's code 20 path
	/// refresh it.
	/// </summary>
	public static Vector3 cueballpos = new Vector3(float.NaN, float.NaN, float.NaN);

	/// <summary>
	/// The three checklownetwork values are stages of a no-reply watchdog that doneaftershot starts
	/// after sending message 75; -100 marks a stage as idle.
	/// </summary>
	public static float checklownetwork2;

	public static float checklownetwork;

	public static float checklownetwork3;

	public static OfflineVirUserEightBallGameRule gamerule;

	/// <summary>
	/// Stamped by doneaftershot; Update waits until more than 0.1 s have passed before applying the
	/// result.
	/// </summary>
	public static float aftershottime;

	public static bool initflag = false;

	public static bool batmes = true;

	public static bool isdoistick;

	public static float gameplay_timeRemaining;

	public static float timeplayer1giuturn;

	public static float timeplayer2giuturn;

	public static int isshooting;

	public static int virisshooting;

	private bool isrecvendgame;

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
	/// Count and ids of balls pocketed on the last shot. localbih has six slots, matching the six
	/// ball-menu positions, so nbih above 6 would overrun it on restore.
	/// </summary>
	public static int nbih = 0;

	public static int tempnbih = 0;

	public static int[] localbih = null;

	public static int[] templocalbih = null;

	public static bool localballfirstcontactinwall = false;

	public static bool localnewballinhole = false;

	public static bool localball0inhole = false;

	public static bool localball8inhole = false;

	public static bool localsmallballinwall = false;

	public static bool localbigballinwall = false;

	public static int localballfirsttouch = 0;

	public static int localnumberballinhole = 0;

	public static int localnumberballinwall = 0;

	/// <summary>
	/// Entry i stands for ball i + 1 in smallball and ball i + 9 in bigball; true means the ball
	/// has not been pocketed (see setsmallbigball).
	/// </summary>
	public static bool[] smallball = new bool[7];

	public static bool[] bigball = new bool[7];

	public static bool isinsaveinfo = false;

	/// <summary>
	/// Held while a message is sent and sendmessage or sendmessage74 is stored, so the stored copy
	/// always matches the last send.
	/// </summary>
	public static object locksend = new object();

	private bool isquitgame = false;

	/// <summary>
	/// Set by the listener callbacks; Update clears every watchdog stage whenever either flag is
	/// up, then lowers both.
	/// </summary>
	public static bool danhangoitin74 = false;

	public static bool danhangoitin75 = false;

	private string nickxinthua;

	private bool isxinthua;

	public static List<string> arraymes = new List<string>();

	public static bool isfinished = false;

	public static bool messageon = true;

	public static bool endruniteew = false;

	public static int tourid;

	public static bool needinvisiblecallhole = false;

	public static int hasselecthole;

	public static bool isselecthole = false;

	/// <summary>
	/// Last message 75 sent by doneaftershot and last message 74 sent by sendvirtualinfo. The
	/// needsendmes flags are set to 1 and the times stamped right after each send; all are cleared
	/// on reset.
	/// </summary>
	public static Message sendmessage = null;

	public static Message sendmessage74 = null;

	public static int needsendmes = 0;

	public static int needsendmes74 = 0;

	public static float timeneedsendmes = -1f;

	public static float timeneedsendmes74 = -1f;

	public int oldselectball;

	/// <summary>
	/// Running total of own-group balls pocketed across consecutive local turns. It resets when the
	/// local player loses the turn, and Update awards showthanhtich(6) once it reaches 8 on the
	/// shot that also pockets the 8.
	/// </summary>
	public int bongvaolotheoluot;

	/// <summary>
	/// Gates the three trick-shot achievement checks in Update; OnEnable sets it false.
	/// </summary>
	public static bool khongphaicophabong = false;

	public GameObject mesarraytexture;

	public GameObject mesicontexture;

	public UIAtlas mesatlas;

	/// <summary>
	/// Count of achievement banners still pending. While it is above 0 the next message keeps the
	/// achievement background, and the count goes down by one instead.
	/// </summary>
	public int thanhtichvuadat;

	/// <summary>
	/// Marks all fourteen group balls as still on the table; reStart calls this before any restore
	/// overwrites the arrays.
	/// </summary>
	public void initsbb()
	{
		for (int i = 0; i < 7; i++)
		{
			smallball[i] = (bigball[i] = true);
		}
	}

	/// <summary>
	/// Runs resetstaticvar first, then looks up the message and menu managers by GameObject name.
	/// If either object is missing, Find returns null and GetComponent throws. init runs later from
	/// Update, not here.
	/// </summary>
	private void OnEnable()
	{
		StickTable = PublicControl.StickTable;
		// Also adds one to ShareNetWork.vuachoidon when simpleplayId is 0 or more.
		resetstaticvar();
		wintime = -100f;
		arraymes.Clear();
		isrestart = false;
		isrecvendgame = false;
		initflag = false;
		gamemes = GameObject.Find("BallMesScript");
		msgmng = gamemes.GetComponent<OfflineVirUserMessageManager>();
		gamemenumng = GameObject.Find("BallMenuScript");
		menumng = gamemenumng.GetComponent<OfflineVirUserBallMenuManager>();
		mesarraytexture.GetComponent<UISprite>().atlas = mesatlas;
		thanhtichvuadat = 0;
		khongphaicophabong = false;
	}

	/// <summary>
	/// Called once from Update, only after OfflineVirUserControl and OfflineVirUserClientMoveBall
	/// have finished their own initialisation, because reStart reads ball 0's transform.
	/// </summary>
	private void init()
	{
		reStart();
		initflag = true;
	}

	public static void setrestart()
	{
		isrestart = true;
	}

	/// <summary>
	/// Builds a fresh match, or restores a saved one when a virtual match has been saved before. It
	/// runs from init and again from Update whenever isrestart is set.
	/// </summary>
	private void reStart()
	{
		initsbb();
		arraymes.Clear();
		// Registers this instance with the messenger so that end-game replies and message-74
		// replies reach donequitgame and donegoitin74.
		ShareNetWork.session.itsMessenger.setVirUserEndCodeListener(this);
		ShareNetWork.session.itsMessenger.setgoitin74Listener(this);
		shottype = OfflineVirUserEightBallShotType.FIRST_SHOT;
		gamerule = new OfflineVirUserEightBallGameRule(shottype);
		bongvaolotheoluot = 0;
		isshooting = (virisshooting = 0);
		isrecvreqendgame = false;
		isselectball = false;
		penalty = false;
		isquitgame = false;
		endgameplayer1 = (endgameplayer2 = false);
		oldshottype = -1;
		wintime = (quittime = -100f);
		checklownetwork3 = (checklownetwork2 = (checklownetwork = -100f));
		isfinished = false;
		isrecv = false;
		messageon = false;
		OfflineVirUserEightBallMoveCueBall.firstmove = 1;
		firstmoveadv = 1;
		penaltyadv = false;
		turnnum = 1;
		isnewshot = true;
		// A nonzero tourmaster decides who breaks (1 means the local player); otherwise
		// virfirstturn decides.
		if (ShareNetWork.tourmaster != 0)
		{
			if (ShareNetWork.tourmaster == 1)
			{
				player1 = true;
				player2 = false;
			}
			else
			{
				player1 = false;
				player2 = true;
			}
		}
		else if (ShareNetWork.virfirstturn)
		{
			player1 = true;
			player2 = false;
		}
		else
		{
			player1 = false;
			player2 = true;
		}
		nbih = 0;
		localbih = new int[6];
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		supactioncode = -2;
		needsynshot = false;
		iswaitingaftershot = false;
		needsendmes = 0;
		timeneedsendmes = -1f;
		needsendmes74 = 0;
		timeneedsendmes74 = -1f;
		isselecthole = false;
		needinvisiblecallhole = false;
		isxinthua = false;
		hasselecthole = -1;
		isinsaveinfo = false;
		batmes = true;
		EightBallClientGamePlay.batmes = true;
		OfflineVirUserTotalTimer.totaltime1 = 180;
		OfflineVirUserTotalTimer.totaltime2 = 180;
		timeplayer1giuturn = (timeplayer2giuturn = 0f);
		// The restore path runs only for a virtual user whose loadvirdata is 1 and
		// loadvirdatafirsttime is 0. The fresh path below sets loadvirdata to 1, so the next
		// reStart restores.
		if (ShareNetWork.virtualuser && PlayerPrefs.GetInt("loadvirdata", 0) == 1 && PlayerPrefs.GetInt("loadvirdatafirsttime", 0) == 0)
		{
			// Every value was written by savevirtualinfo through string concatenation, so
			// bool.Parse reads "True" or "False" here; a missing key gives an empty string and
			// Parse throws.
			shottype = int.Parse(PlayerPrefs.GetString("shottype"));
			gamerule.shottype = shottype;
			player1 = bool.Parse(PlayerPrefs.GetString("player1"));
			player2 = bool.Parse(PlayerPrefs.GetString("player2"));
			penalty = bool.Parse(PlayerPrefs.GetString("penalty"));
			isselectball = bool.Parse(PlayerPrefs.GetString("isselectball"));
			selectballforfirstplayer = bool.Parse(PlayerPrefs.GetString("selectballforfirstplayer"));
			selectballforsecondplayer = bool.Parse(PlayerPrefs.GetString("selectballforsecondplayer"));
			endgameplayer1 = bool.Parse(PlayerPrefs.GetString("endgameplayer1"));
			endgameplayer2 = bool.Parse(PlayerPrefs.GetString("endgameplayer2"));
			OfflineVirUserEightBallMoveCueBall.firstmove = int.Parse(PlayerPrefs.GetString("firstmove"));
			hasselecthole = int.Parse(PlayerPrefs.GetString("hasselecthole"));
			tourid = int.Parse(PlayerPrefs.GetString("tourid"));
			// Stored as seven space-separated booleans; fewer than seven tokens throws when the
			// array is indexed.
			string @string = PlayerPrefs.GetString("smallball");
			char[] separator = new char[1] { ' ' };
			string[] array = @string.Split(separator);
			for (int i = 0; i < 7; i++)
			{
				smallball[i] = bool.Parse(array[i].Trim());
			}
			gamerule.setsmallball(smallball);
			string string2 = PlayerPrefs.GetString("bigball");
			char[] separator2 = new char[1] { ' ' };
			string[] array2 = string2.Split(separator2);
			for (int j = 0; j < 7; j++)
			{
				bigball[j] = bool.Parse(array2[j].Trim());
			}
			gamerule.setbigball(bigball);
			// Ball ids are read only up to nbih, while the six menu slots are still rebuilt below
			// from localbih.
			nbih = int.Parse(PlayerPrefs.GetString("nbih").Trim());
			char[] separator3 = new char[1] { ' ' };
			string[] array3 = PlayerPrefs.GetString("localbih").Split(separator3);
			for (int k = 0; k < nbih; k++)
			{
				localbih[k] = int.Parse(array3[k]);
			}
			// Slots 1..nbih show the pocketed balls at their slot positions; the rest are hidden.
			for (int l = 0; l < 6; l++)
			{
				if (l < nbih)
				{
					msgmng.setBallMenuVisible(l + 1);
					msgmng.setVisible(localbih[l]);
					msgmng.setBallPos(localbih[l], l + 1);
				}
				else
				{
					msgmng.setBallMenuInvisible(l + 1);
				}
			}
			// Group menus are shown only once the groups have been assigned.
			if (isselectball)
			{
				menumng.setVisiblaAll();
				menumng.setrightpos(selectballforsecondplayer, 1);
				menumng.setrightpos(selectballforfirstplayer, 2);
				displayball();
			}
			gameplay_timeRemaining = float.Parse(PlayerPrefs.GetString("timeline").Trim());
			// Time of the save; elapsed seconds are rounded up and each second costs five clock
			// units.
			DateTime d = DateTime.Parse(PlayerPrefs.GetString("playtime"));
			if (ShareNetWork.player.tourId >= 0)
			{
				// The saved totals default to "1" when their keys are absent; this is read only in
				// a tournament.
				OfflineVirUserTotalTimer.totaltime1 = int.Parse(PlayerPrefs.GetString("totaltimer1", "1").Trim());
				OfflineVirUserTotalTimer.totaltime2 = int.Parse(PlayerPrefs.GetString("totaltimer2", "1").Trim());
			}
			float num = (float)Math.Ceiling((DateTime.Now - d).TotalSeconds);
			// Local turn: the clock keeps running and is clamped to at least 35. Example: 148 left
			// and 10 s away gives 98; 25 s away gives 23, which is clamped to 35. If the time runs
			// out, the turn passes to the opponent.
			if (player1)
			{
				if (gameplay_timeRemaining - 5f * num > 0f)
				{
					gameplay_timeRemaining -= 5f * num;
					if (gameplay_timeRemaining < 35f)
					{
						gameplay_timeRemaining = 35f;
					}
					isshooting = PlayerPrefs.GetInt("isshooting", 0);
				}
				else
				{
					player1 = false;
					player2 = true;
					// The turn has passed. Example: 148 left and 60 s away gives 300 - 148 - 115 =
					// 37 ≥ 0, so timeplayer1giuturn = 2·37/3 ≈ 24.7 and the clock is set to 35.
					// With 30 s away, 150 - 148 - 115 < 0, so timeplayer1giuturn = 148 and the
					// clock becomes 148 + 150 - 150 = 148.
					if (5f * num - gameplay_timeRemaining - 115f >= 0f)
					{
						timeplayer1giuturn = 2f * (5f * num - gameplay_timeRemaining - 115f) / 3f;
						gameplay_timeRemaining = 35f;
					}
					else
					{
						timeplayer1giuturn = gameplay_timeRemaining;
						gameplay_timeRemaining = gameplay_timeRemaining + 150f - 5f * num;
						timeplayer2giuturn = gameplay_timeRemaining;
					}
					OfflineVirUserClientClickManager.useraovuasangturn = true;
				}
			}
			else
			{
				// Opponent's turn: two thirds of any overshoot past the remaining clock go to
				// timeplayer1giuturn; the clock is then reduced and clamped to 35.
				if (5f * num - gameplay_timeRemaining >= 0f)
				{
					timeplayer1giuturn = 2f * (5f * num - gameplay_timeRemaining) / 3f;
				}
				gameplay_timeRemaining -= 5f * num;
				if (gameplay_timeRemaining < 35f)
				{
					gameplay_timeRemaining = 35f;
				}
				if (player2)
				{
					OfflineVirUserClientClickManager.useraovuasangturn = true;
					virisshooting = PlayerPrefs.GetInt("virisshooting", 0);
					// In a tournament, a saved opponent shot in progress is resumed by handing
					// control back to the AI instead of waiting for a new aim.
					if (virisshooting == 1 && ShareNetWork.player.tourId >= 0)
					{
						OfflineVirUserClientClickManager.useraovuasangturn = false;
						OfflineVirUserClientClickManager.AIwillshoot = true;
						OfflineVirUserClientClickManager.chodanh = true;
					}
				}
				else
				{
					OfflineVirUserClientClickManager.useraovuasangturn = false;
				}
			}
			// Hole calling exists only in tournament play (tourid > 1 or player tourId ≥ 1); the
			// side already on the 8 re-enters hole selection.
			if ((tourid > 1 || ShareNetWork.player.tourId >= 1) && !isfinished)
			{
				if (player1)
				{
					if (endgameplayer1)
					{
						isselecthole = true;
					}
					else
					{
						isselecthole = false;
					}
				}
				else if (player2)
				{
					if (endgameplayer2)
					{
						isselecthole = true;
					}
					else
					{
						isselecthole = false;
					}
				}
				if (isselecthole)
				{
					setcolorallholes(new Color(0f, 200f, 200f));
					poker.SetActive(true);
					OfflineVirUserCallHole.cantouch = true;
				}
				// A hole that was already called overrides selection mode and shows its marker
				// again through setcallpoker.
				if (hasselecthole != -1)
				{
					isselecthole = false;
					poker.SetActive(false);
					OfflineVirUserCallHole.hasselectedhole = hasselecthole;
					setcallpoker(hasselecthole);
				}
				else
				{
					OfflineVirUserCallHole.hasselectedhole = -1;
					// An opponent who is still selecting gets its AI selection timer restarted
					// from now.
					if (isselecthole && player2)
					{
						OfflineVirUserCallHoleAI.AISelectHoleTime = Time.time;
					}
				}
			}
		}
		else
		{
			// Fresh match: queues the welcome text for whoever breaks and saves at once (with a
			// 148 clock), so a restart before the first shot can restore.
			tourid = ShareNetWork.player.table.tourid;
			if (player1)
			{
				arraymes.Add(VN.chaomungbanthamgiachoibanphabong);
			}
			else
			{
				arraymes.Add(VN.chaomungbanthamgiachoidoithuphabong);
			}
			savevirtualinfo(true);
			PlayerPrefs.SetInt("loadvirdata", 1);
		}
		// The cue stick is lowered during the opponent's turn and raised for the local player's
		// turn, unless it is already in that state.
		if (player2)
		{
			if (OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup)
			{
				OfflineVirUserStick.ismoveup = false;
				OfflineVirUserStick.movedownstick();
			}
		}
		else if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown)
		{
			OfflineVirUserStick.ismovedown = false;
			OfflineVirUserStick.moveupstick();
		}
		setstickuser(player1);
		cueballpos = OfflineVirUserClientMoveBall.Ball[0].transform.position;
		// Seeds the aiming circle around the cue ball with angle 0; Update reseeds it after each
		// shot with the current alpha.
		OfflineVirUserAssemblyCSharp.vmath.initPointInCircle(OfflineVirUserClientClickManager.MAX_ANGLE_DIVIDE, OfflineVirUserClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, 0f);
		OfflineVirUserClientClickManager.corcueball3d = cueballpos;
		endruniteew = false;
	}

	/// <summary>
	/// Returns all static match state to its idle values. gamerule becomes null, so getAction,
	/// updateshottype and the other gamerule users need reStart to have run first. turnnum becomes
	/// -1 here and 1 in reStart.
	/// </summary>
	public static void resetstaticvar()
	{
		if (ShareNetWork.player.simpleplayId >= 0)
		{
			ShareNetWork.vuachoidon++;
		}
		batmes = true;
		gamerule = null;
		player1 = (player2 = false);
		isrecvreqendgame = false;
		isselectball = false;
		penalty = false;
		endgameplayer1 = (endgameplayer2 = false);
		oldshottype = -1;
		timeplayer1giuturn = (timeplayer2giuturn = 0f);
		wintime = (quittime = -100f);
		checklownetwork3 = (checklownetwork2 = (checklownetwork = -100f));
		isfinished = false;
		needsendmes = 0;
		timeneedsendmes = -1f;
		needsendmes74 = 0;
		timeneedsendmes74 = -1f;
		isrecv = false;
		messageon = false;
		firstmoveadv = 1;
		isshooting = (virisshooting = 0);
		penaltyadv = false;
		turnnum = -1;
		isnewshot = false;
		nbih = 0;
		localbih = null;
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		supactioncode = -2;
		actioncode = (actioncode2 = (decision = -1));
		iswaitingaftershot = false;
		tourid = -1;
		isselecthole = false;
		needinvisiblecallhole = false;
		hasselecthole = -1;
		initflag = false;
		aftershottime = -1f;
		isinsaveinfo = false;
	}

	/// <summary>
	/// true selects the local player's stick sprite for both the scene and the aiming cue; false
	/// selects the opponent's. Both use idstick - 1 into StickTable.
	/// </summary>
	private void setstickuser(bool isshootable)
	{
		if (isshootable)
		{
			StickScene.GetComponent<SpriteRenderer>().sprite = StickTable[ShareNetWork.player.table.you.idstick - 1];
			OfflineVirUserClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[ShareNetWork.player.table.you.idstick - 1];
		}
		else
		{
			StickScene.GetComponent<SpriteRenderer>().sprite = StickTable[ShareNetWork.player.table.sale.idstick - 1];
			OfflineVirUserClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[ShareNetWork.player.table.sale.idstick - 1];
		}
	}

	public void resetballmenu()
	{
		menumng.reStart();
	}

	/// <summary>
	/// Hides the six pocketed-ball slots and balls 1..16 except 8 (j == 7 is ball 8).
	/// </summary>
	public static void resetmsgmng()
	{
		for (int i = 0; i < 6; i++)
		{
			msgmng.setBallMenuInvisible(i + 1);
		}
		for (int j = 0; j < 16; j++)
		{
			if (j != 7)
			{
				msgmng.setInvisible(j + 1);
			}
		}
	}

	/// <summary>
	/// Colours the marker of the called hole green for a local call and red for the opponent's
	/// call, then shows it. Touch is turned off for any hsh; values outside 1..6 only turn it off.
	/// </summary>
	private void setcallpoker(int hsh)
	{
		if (player1)
		{
			if (hsh == 1)
			{
				callpoker1.GetComponent<SpriteRenderer>().color = Color.green;
			}
			if (hsh == 2)
			{
				callpoker2.GetComponent<SpriteRenderer>().color = Color.green;
			}
			if (hsh == 3)
			{
				callpoker3.GetComponent<SpriteRenderer>().color = Color.green;
			}
			if (hsh == 4)
			{
				callpoker4.GetComponent<SpriteRenderer>().color = Color.green;
			}
			if (hsh == 5)
			{
				callpoker5.GetComponent<SpriteRenderer>().color = Color.green;
			}
			if (hsh == 6)
			{
				callpoker6.GetComponent<SpriteRenderer>().color = Color.green;
			}
		}
		else
		{
			if (hsh == 1)
			{
				callpoker1.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (hsh == 2)
			{
				callpoker2.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (hsh == 3)
			{
				callpoker3.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (hsh == 4)
			{
				callpoker4.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (hsh == 5)
			{
				callpoker5.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (hsh == 6)
			{
				callpoker6.GetComponent<SpriteRenderer>().color = Color.red;
			}
		}
		OfflineVirUserCallHole.cantouch = false;
		if (hsh == 1)
		{
			callpoker1.SetActive(true);
		}
		if (hsh == 2)
		{
			callpoker2.SetActive(true);
		}
		if (hsh == 3)
		{
			callpoker3.SetActive(true);
		}
		if (hsh == 4)
		{
			callpoker4.SetActive(true);
		}
		if (hsh == 5)
		{
			callpoker5.SetActive(true);
		}
		if (hsh == 6)
		{
			callpoker6.SetActive(true);
		}
	}

	/// <summary>
	/// Clears the per-shot display before a shot. It resets the timeline, hides the ball-in-hand
	/// markers and sets firstmove to 0, so the cue ball can no longer be placed once the shot
	/// starts.
	/// </summary>
	public static void setparabeforeshot()
	{
		resetmsgmng();
		OfflineVirUserEightBallTimeLine.resettimeline = true;
		OfflineVirUserEightBallMoveCueBall.firstmove = 0;
		OfflineVirUserEightBallMoveCueBall.setInvisibleAll();
		penalty = false;
		OfflineVirUserHitPoint.needreset = true;
		isnewshot = false;
		OfflineVirUserListAudio.numsound = 100;
	}

	/// <summary>
	/// Applies a finished shot. It restores balls that left the table, reconciles the 8-ball pocket
	/// with the called hole, feeds the rule, stores the shot results in the local* fields and
	/// updates the groups. It then gets decision and action codes and hands them to doneaftershot.
	/// </summary>
	public static void setparaaftershot(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, int numberballouttable, int[] bot)
	{
		// Each ball listed in bot goes back into play at its physics position scaled by 10 with a
		// 1.25 x offset; the shadow goes at z = -1.
		for (int i = 0; i < numberballouttable; i++)
		{
			int num = bot[i];
			OfflineVirUserAssemblyCSharp.myProgram.balls.ball[num].in_game = 1;
			OfflineVirUserClientMoveBall.Ball[num].GetComponent<Renderer>().enabled = true;
			OfflineVirUserClientMoveBall.BallShadow[num].SetActive(true);
			OfflineVirUserClientMoveBall.Ball[num].transform.position = new Vector3((float)OfflineVirUserAssemblyCSharp.myProgram.balls.ball[num].r.x * 10f + 1.25f, (float)OfflineVirUserAssemblyCSharp.myProgram.balls.ball[num].r.y * 10f, 0f);
			OfflineVirUserClientMoveBall.BallShadow[num].transform.position = new Vector3((float)OfflineVirUserAssemblyCSharp.myProgram.balls.ball[num].r.x * 10f + 1.25f, (float)OfflineVirUserAssemblyCSharp.myProgram.balls.ball[num].r.y * 10f, -1f);
			OfflineVirUserClientMoveBall.flag[num] = false;
		}
		// With a called hole, each pocket has one matching call: 1↔5, 2↔2, 3↔4, 4↔3, 5↔1, 6↔6.
		// Example: the 8 drops in pocket 1 with hole 3 called, so ball0inhole is set and the rule
		// sees the shot as a cue-ball pocket. With hole 5 called nothing changes. A holeball8in of
		// -1 always sets it.
		if (ball8inhole && OfflineVirUserCallHole.hasselectedhole != -1)
		{
			if (holeball8in == 1 && OfflineVirUserCallHole.hasselectedhole != 5 && !ball0inhole)
			{
				ball0inhole = true;
			}
			else if (holeball8in == 2 && OfflineVirUserCallHole.hasselectedhole != 2 && !ball0inhole)
			{
				ball0inhole = true;
			}
			else if (holeball8in == 3 && OfflineVirUserCallHole.hasselectedhole != 4 && !ball0inhole)
			{
				ball0inhole = true;
			}
			else if (holeball8in == 4 && OfflineVirUserCallHole.hasselectedhole != 3 && !ball0inhole)
			{
				ball0inhole = true;
			}
			else if (holeball8in == 5 && OfflineVirUserCallHole.hasselectedhole != 1 && !ball0inhole)
			{
				ball0inhole = true;
			}
			else if (holeball8in == 6 && OfflineVirUserCallHole.hasselectedhole != 6 && !ball0inhole)
			{
				ball0inhole = true;
			}
			else if (holeball8in == -1)
			{
				ball0inhole = true;
			}
		}
		gamerule.setAllParas(ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole, ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall);
		cueballpos = OfflineVirUserClientMoveBall.Ball[0].transform.position;
		// The call is cleared here, but hiding the markers is left to Update through
		// needinvisiblecallhole.
		if (OfflineVirUserCallHole.hasselectedhole != -1)
		{
			needinvisiblecallhole = true;
			OfflineVirUserCallHole.hasselectedhole = -1;
		}
		isselecthole = false;
		hasselecthole = -1;
		nbih = numberballinhole;
		// Stores the caller's array itself rather than a copy, then clears the pocketed balls from
		// smallball and bigball.
		localbih = bih;
		setsmallbigball(localbih, nbih);
		localballfirsttouch = ballfirsttouch;
		localballfirstcontactinwall = ballfirstcontactinwall;
		localnewballinhole = newballinhole;
		localball0inhole = ball0inhole;
		localball8inhole = ball8inhole;
		localsmallballinwall = smallballinwall;
		localbigballinwall = bigballinwall;
		localnumberballinwall = numberballinwall;
		// Only the side whose turn it was is evaluated; actioncode2 = 5 is replaced by getAction
		// below.
		if (player1)
		{
			decision = gamerule.getDecision(endgameplayer1, selectballforfirstplayer);
			actioncode = gamerule.getActionAfterDecision(decision, endgameplayer1);
			actioncode2 = 5;
		}
		if (player2)
		{
			decision = gamerule.getDecision(endgameplayer2, selectballforsecondplayer);
			actioncode = gamerule.getActionAfterDecision(decision, endgameplayer2);
			actioncode2 = 5;
		}
		// The shot type before updateshottype may advance it; showmesaftershot and doneaftershot
		// need the old value.
		oldshottype = gamerule.getshottype();
		updateshottype(actioncode);
		// For code 2, getAction also overwrites actioncode itself with 20 or 21; for other codes
		// actioncode keeps the rule's value.
		actioncode2 = getAction(actioncode);
		// With nothing pocketed, localbih is replaced by an empty six-slot array, so later
		// restores and menu rebuilds index a valid array.
		if (nbih <= 0)
		{
			localbih = new int[6];
		}
		OfflineVirUserEightBallTimeLine.resettimeline = true;
		isrecv = false;
		doneaftershot(actioncode, actioncode2, gamerule.getshottype(), endgameplayer1, endgameplayer2, decision, oldshottype, 1);
	}

	/// <summary>
	/// Sends message 74 in this order: userid, five state flags, seven smallball flags, seven
	/// bigball flags, oldplayer, nbih and the two TotalTimer totals. The send and the stored copy
	/// happen under locksend; the resend flags are set afterwards.
	/// </summary>
	private static void sendvirtualinfo(bool oldplayer)
	{
		lock (locksend)
		{
			Message message = new Message(74);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeBoolean(isselectball, message);
			myIO.writeBoolean(selectballforfirstplayer, message);
			myIO.writeBoolean(selectballforsecondplayer, message);
			myIO.writeBoolean(endgameplayer1, message);
			myIO.writeBoolean(endgameplayer2, message);
			for (int i = 0; i < 7; i++)
			{
				myIO.writeBoolean(smallball[i], message);
			}
			for (int j = 0; j < 7; j++)
			{
				myIO.writeBoolean(bigball[j], message);
			}
			myIO.writeBoolean(oldplayer, message);
			myIO.writeInt(nbih, message);
			myIO.writeInt(TotalTimer.totaltime1, message);
			myIO.writeInt(TotalTimer.totaltime2, message);
			ShareNetWork.session.sendMessageUDP(message, 1);
			sendmessage74 = message;
		}
		timeneedsendmes74 = Time.time;
		needsendmes74 = 1;
	}

	/// <summary>
	/// Saves the match to PlayerPrefs for a later restore. It writes the x, y, in_hole and in_game
	/// values of all 16 balls as space-separated lists, plus the turn and group flags, clock, save
	/// time, timers, pocketed ids and player info. isinsaveinfo stays true for the whole write.
	/// </summary>
	private static void savevirtualinfo(bool firsttime)
	{
		isinsaveinfo = true;
		string text = string.Empty;
		for (int i = 0; i < 16; i++)
		{
			// Only the first value is written without a leading space, giving the "a b c" format
			// that reStart splits on spaces.
			if (text.Equals(string.Empty))
			{
				text += OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r.x;
			}
			else
			{
				text = text + " " + OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r.x;
			}
		}
		PlayerPrefs.SetString("ballpositionx", text);
		string text2 = string.Empty;
		for (int j = 0; j < 16; j++)
		{
			if (text2.Equals(string.Empty))
			{
				text2 += OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r.y;
			}
			else
			{
				text2 = text2 + " " + OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r.y;
			}
		}
		PlayerPrefs.SetString("ballpositiony", text2);
		string text3 = string.Empty;
		for (int k = 0; k < 16; k++)
		{
			if (text3.Equals(string.Empty))
			{
				text3 += OfflineVirUserAssemblyCSharp.myProgram.balls.ball[k].in_hole;
			}
			else
			{
				text3 = text3 + " " + OfflineVirUserAssemblyCSharp.myProgram.balls.ball[k].in_hole;
			}
		}
		PlayerPrefs.SetString("ballinhole", text3);
		string text4 = string.Empty;
		for (int l = 0; l < 16; l++)
		{
			if (text4.Equals(string.Empty))
			{
				text4 += OfflineVirUserAssemblyCSharp.myProgram.balls.ball[l].in_game;
			}
			else
			{
				text4 = text4 + " " + OfflineVirUserAssemblyCSharp.myProgram.balls.ball[l].in_game;
			}
		}
		PlayerPrefs.SetString("ballingame", text4);
		PlayerPrefs.SetString("shottype", string.Empty + gamerule.shottype);
		PlayerPrefs.SetString("player1", string.Empty + player1);
		PlayerPrefs.SetString("player2", string.Empty + player2);
		PlayerPrefs.SetString("penalty", string.Empty + penalty);
		PlayerPrefs.SetString("isselectball", string.Empty + isselectball);
		PlayerPrefs.SetString("selectballforfirstplayer", string.Empty + selectballforfirstplayer);
		PlayerPrefs.SetString("selectballforsecondplayer", string.Empty + selectballforsecondplayer);
		PlayerPrefs.SetString("endgameplayer1", string.Empty + endgameplayer1);
		PlayerPrefs.SetString("endgameplayer2", string.Empty + endgameplayer2);
		PlayerPrefs.SetString("firstmove", string.Empty + OfflineVirUserEightBallMoveCueBall.firstmove);
		PlayerPrefs.SetString("hasselecthole", string.Empty + hasselecthole);
		PlayerPrefs.SetString("tourid", string.Empty + tourid);
		string empty = string.Empty;
		for (int m = 0; m < 7; m++)
		{
			if (empty.Equals(string.Empty))
			{
				empty += smallball[m];
			}
			else
			{
				empty = empty + " " + smallball[m];
			}
		}
		PlayerPrefs.SetString("smallball", empty);
		string empty2 = string.Empty;
		for (int n = 0; n < 7; n++)
		{
			if (empty2.Equals(string.Empty))
			{
				empty2 += bigball[n];
			}
			else
			{
				empty2 = empty2 + " " + bigball[n];
			}
		}
		PlayerPrefs.SetString("bigball", empty2);
		// The first save of a match stores a 148 clock; later saves store the timeline's current
		// remaining time.
		if (!firsttime)
		{
			PlayerPrefs.SetString("timeline", string.Empty + OfflineVirUserEightBallTimeLine.timeRemaining);
		}
		else
		{
			float value = 148f;
			PlayerPrefs.SetString("timeline", string.Empty + value);
		}
		// Read back by reStart to work out how long the player was away.
		PlayerPrefs.SetString("playtime", string.Concat(string.Empty, DateTime.Now));
		PlayerPrefs.SetString("totaltimer1", string.Empty + OfflineVirUserTotalTimer.totaltime1);
		PlayerPrefs.SetString("totaltimer2", string.Empty + OfflineVirUserTotalTimer.totaltime2);
		string empty3 = string.Empty;
		// Joins only the first nbih ids; with nbih 0 the key holds an empty string.
		for (int num = 0; num < nbih; num++)
		{
			if (num == 0)
			{
				empty3 = empty3 + string.Empty + localbih[num];
			}
			else
			{
				empty3 = empty3 + " " + localbih[num];
			}
		}
		PlayerPrefs.SetString("nbih", string.Empty + nbih);
		PlayerPrefs.SetString("localbih", string.Empty + empty3);
		string value2 = string.Concat(string.Empty, ShareNetWork.player.table.Listlayer[0].userid, " ", ShareNetWork.player.table.Listlayer[0].nick, " ", ShareNetWork.player.table.Listlayer[0].name, " ", ShareNetWork.player.table.Listlayer[0].xp, " ", ShareNetWork.player.table.Listlayer[0].login, " ", ShareNetWork.player.table.Listlayer[0].idstick);
		PlayerPrefs.SetString("playerinfo1", value2);
		string value3 = string.Concat(string.Empty, ShareNetWork.player.table.Listlayer[1].userid, " ", ShareNetWork.player.table.Listlayer[1].nick, " ", ShareNetWork.player.table.Listlayer[1].name, " ", ShareNetWork.player.table.Listlayer[1].xp, " ", ShareNetWork.player.table.Listlayer[1].login, " ", ShareNetWork.player.table.Listlayer[1].idstick);
		PlayerPrefs.SetString("playerinfo2", value3);
		PlayerPrefs.SetString("touridvir", value3);
		PlayerPrefs.SetString("tableidvir", value3);
		PlayerPrefs.SetString("moneyvir", value3);
		PlayerPrefs.SetString("simplevir", value3);
		// Both shot-in-progress flags are cleared, so a restore does not replay a shot recorded
		// before this save.
		PlayerPrefs.SetInt("isshooting", 0);
		PlayerPrefs.SetInt("virisshooting", 0);
		isinsaveinfo = false;
	}

	/// <summary>
	/// Records the local player's shot parameters while it is their turn, so a restore can resume
	/// that shot. On the opponent's turn it only clears isshooting.
	/// </summary>
	public static void saveshootinfo(double dx, double dy, double dz, double pw, double hitx, double hity, double cuex, double cuey)
	{
		if (player1)
		{
			PlayerPrefs.SetInt("isshooting", 1);
			PlayerPrefs.SetString("dxx", string.Empty + dx);
			PlayerPrefs.SetString("dyy", string.Empty + dy);
			PlayerPrefs.SetString("dzz", string.Empty + dz);
			PlayerPrefs.SetString("pww", string.Empty + pw);
			PlayerPrefs.SetString("hitxx", string.Empty + hitx);
			PlayerPrefs.SetString("hityy", string.Empty + hity);
			PlayerPrefs.SetString("cuexx", string.Empty + cuex);
			PlayerPrefs.SetString("cueyy", string.Empty + cuey);
		}
		else
		{
			PlayerPrefs.SetInt("isshooting", 0);
		}
	}

	/// <summary>
	/// Opponent counterpart of saveshootinfo, using the "vir" keys. It also saves both total
	/// timers, which reStart reads back in tournaments.
	/// </summary>
	public static void savevirshootinfo(double dx, double dy, double dz, double pw, double hitx, double hity, double cuex, double cuey)
	{
		if (player2)
		{
			PlayerPrefs.SetInt("virisshooting", 1);
			PlayerPrefs.SetString("virdxx", string.Empty + dx);
			PlayerPrefs.SetString("virdyy", string.Empty + dy);
			PlayerPrefs.SetString("virdzz", string.Empty + dz);
			PlayerPrefs.SetString("virpww", string.Empty + pw);
			PlayerPrefs.SetString("virhitxx", string.Empty + hitx);
			PlayerPrefs.SetString("virhityy", string.Empty + hity);
			PlayerPrefs.SetString("vircuexx", string.Empty + cuex);
			PlayerPrefs.SetString("vircueyy", string.Empty + cuey);
			PlayerPrefs.SetString("totaltimer1", string.Empty + OfflineVirUserTotalTimer.totaltime1);
			PlayerPrefs.SetString("totaltimer2", string.Empty + OfflineVirUserTotalTimer.totaltime2);
		}
		else
		{
			PlayerPrefs.SetInt("virisshooting", 0);
		}
	}

	/// <summary>
	/// Maps rule codes to the second action code: 4 and 0 swap places, and 3 and any unlisted code
	/// pass through. Code 2 becomes 20 when gamerule reports the cue ball pocketed and 21
	/// otherwise, and both static codes are overwritten with it. Example: rule code 0 returns 4
	/// while actioncode stays 0.
	/// </summary>
	public static int getAction(int code)
	{
		if (code == 4)
		{
			return 0;
		}
		if (code == 0)
		{
			return 4;
		}
		if (code == 2)
		{
			if (gamerule.getBall0InHole())
			{
				actioncode = 20;
				actioncode2 = 20;
				return 20;
			}
			actioncode = 21;
			actioncode2 = 21;
			return 21;
		}
		if (code == 3)
		{
			return 3;
		}
		return code;
	}

	/// <summary>
	/// Moves the shot type forward after a shot. In SHOT_BALL_HAS_SPEC a player whose group flags
	/// are all false moves to the 8 (endgame). In SHOT_BALL_NOT_SPEC with code 1 the shooter's
	/// group is fixed when the pocketed balls are not mixed. A FIRST_SHOT always advances.
	/// </summary>
	public static void updateshottype(int ac1)
	{
		if (gamerule.getshottype() == OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC)
		{
			if (!endgameplayer1)
			{
				bool[] col = ((!selectballforfirstplayer) ? gamerule.getbigballcol() : gamerule.getsmallballcol());
				bool flag = checkendball(col);
				if (flag)
				{
					endgameplayer1 = true;
				}
			}
			if (!endgameplayer2)
			{
				bool[] col2 = ((!selectballforsecondplayer) ? gamerule.getbigballcol() : gamerule.getsmallballcol());
				bool flag2 = checkendball(col2);
				if (flag2)
				{
					endgameplayer2 = true;
				}
			}
		}
		// checkonetypeballinhole is false when the pocketed ids include only one group, or only 0
		// and 8. The group is then taken from bih[0], so a first id of 0 counts as the below-8
		// group.
		if (player1 && gamerule.getshottype() == OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC && ac1 == 1 && !checkonetypeballinhole(gamerule.getNumberBallInHole(), gamerule.getBallInHole()))
		{
			gamerule.changeShotType();
			setballcollectionformaster(gamerule.getNumberBallInHole(), gamerule.getBallInHole());
		}
		if (player2 && gamerule.getshottype() == OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC && ac1 == 1 && !checkonetypeballinhole(gamerule.getNumberBallInHole(), gamerule.getBallInHole()))
		{
			gamerule.changeShotType();
			setballcollectionforslave(gamerule.getNumberBallInHole(), gamerule.getBallInHole());
		}
		if (gamerule.getshottype() == OfflineVirUserEightBallShotType.FIRST_SHOT)
		{
			gamerule.changeShotType();
		}
	}

	/// <summary>
	/// For a local shooter, a first pocketed id below 8 gives the local player the below-8 group
	/// (code 11); any other id gives them the 9–15 group (code 12). Nothing happens when nothing
	/// was pocketed.
	/// </summary>
	public static void setballcollectionformaster(int numballinhole, int[] bih)
	{
		if (numballinhole != 0)
		{
			if (bih[0] < 8)
			{
				selectballforfirstplayer = true;
				selectballforsecondplayer = false;
				actioncode = 11;
			}
			else
			{
				selectballforfirstplayer = false;
				selectballforsecondplayer = true;
				actioncode = 12;
			}
		}
	}

	/// <summary>
	/// Mirror for an opponent shot: the opponent takes the group of bih[0] and the local player the
	/// other, so the codes stay from the local player's side (12 when the opponent took below 8).
	/// </summary>
	public static void setballcollectionforslave(int numballinhole, int[] bih)
	{
		if (numballinhole != 0)
		{
			if (bih[0] < 8)
			{
				selectballforfirstplayer = false;
				selectballforsecondplayer = true;
				actioncode = 12;
			}
			else
			{
				selectballforfirstplayer = true;
				selectballforsecondplayer = false;
				actioncode = 11;
			}
		}
	}

	/// <summary>
	/// True when all seven flags are false, meaning the group is cleared; the array needs at least
	/// seven entries.
	/// </summary>
	public static bool checkendball(bool[] bc)
	{
		bool result = true;
		for (int i = 0; i < 7; i++)
		{
			if (bc[i])
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// True when nothing was pocketed or both groups were pocketed; otherwise false. Examples: {3,
	/// 11} → true; {3, 5} → false; {8} → false.
	/// </summary>
	public static bool checkonetypeballinhole(int numballinhole, int[] bih)
	{
		bool flag = false;
		bool flag2 = false;
		if (numballinhole == 0)
		{
			return true;
		}
		for (int i = 0; i < numballinhole; i++)
		{
			if (bih[i] < 8 && bih[i] > 0)
			{
				flag = true;
			}
			if (bih[i] > 8)
			{
				flag2 = true;
			}
		}
		if (flag && flag2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// iTween calls this when a message has slid off. It starts the next queued message, using the
	/// same background logic as Update, or clears endruniteew so Update can start one later.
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
			{
				thanhtichvuadat--;
			}
			StartCoroutine("CallMessage");
		}
		else
		{
			endruniteew = false;
		}
	}

	/// <summary>
	/// endruniteew is set before anything else so that Update never starts a second copy. The
	/// message slides in over 0.75 s, stays 4 s and slides out over 0.8 s, then checkcompletemsg
	/// runs.
	/// </summary>
	private IEnumerator CallMessage()
	{
		endruniteew = true;
		stvMessage.GetComponent<UILabel>().text = arraymes[0];
		arraymes.RemoveAt(0);
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 0.75f);
		yield return new WaitForSeconds(4f);
		iTween.MoveTo(sFrameMessage, iTween.Hash("x", sPivotOffMessage.transform.position.x, "y", sPivotOffMessage.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", base.gameObject));
	}

	/// <summary>
	/// Ends the scene. It hides balls and menus, resets the static state of this and several
	/// related components, records the outcome for the loading scene and swaps to the loading
	/// object. Update calls it with (1, 1) after the win delay and (0, 2) on quit.
	/// </summary>
	public void winlosegame(int i, int b)
	{
		wintime = -100f;
		OfflineVirUserClientClickManager.resetposforguideline();
		OfflineVirUserClientMoveBall.setVisibleAllBallAndShadow(false);
		resetmsgmng();
		resetballmenu();
		if (i != 0)
		{
			bgwinmes.SetActive(false);
		}
		OfflineVirUserListAudio.numsound = 100;
		OfflineVirUserControl.resetstaticvar();
		OfflineVirUserClientClickManager.resetstaticvar();
		OfflineVirUserEightBallMoveCueBall.resetstaticvar();
		OfflineVirUserEightBallTimeLine.resetstaticvar();
		resetstaticvar();
		OfflineVirUserClientMoveBall.resetstaticvar();
		// The outcome b is stored only outside tournaments or after a UDP disconnect; a tournament
		// at stage 2 sets the final-round flag instead.
		if (ShareNetWork.player.tourId < 0 || ShareNetWork.disconnectudp)
		{
			ShareNetWork.iGameOver = b;
		}
		else if (ShareNetWork.stagetournament == 2)
		{
			ShareNetWork.dangdautranfinaltour = true;
		}
		OfflineVirUserLoadingControl.vaoscene = false;
		loadingObject.SetActive(true);
		totalObject.SetActive(false);
	}

	/// <summary>
	/// Marks the match finished for code 0 or 4. Code 0 queues a text, code 4 shows bgwinmes; both
	/// lower the stick and start the 3-second wintime. Any other code only sets isfinished.
	/// </summary>
	private void treatcodeendgame(int ac)
	{
		isfinished = true;
		if (ac == 0)
		{
			arraymes.Add(VN.banlanguoithuacuoc);
			if (OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup)
			{
				OfflineVirUserStick.ismoveup = false;
				OfflineVirUserStick.movedownstick();
			}
			wintime = Time.time;
		}
		else
		{
			if (ac != 4)
			{
				return;
			}
			if (OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup)
			{
				OfflineVirUserStick.ismoveup = false;
				OfflineVirUserStick.movedownstick();
			}
			bgwinmes.SetActive(true);
			wintime = Time.time;
		}
	}

	/// <summary>
	/// Per-frame order: restart, first-time init, hiding the call markers, stick refresh, quit
	/// timing, the no-reply watchdog, end timers and message display, and finally the one-time
	/// application of a shot result.
	/// </summary>
	private void Update()
	{
		if (OfflineVirUserControl.initcontrol && isrestart)
		{
			reStart();
		}
		if (OfflineVirUserControl.initcontrol && !initflag)
		{
			// init waits until the ball mover is ready, and nothing else runs in that frame.
			if (!OfflineVirUserClientMoveBall.init)
			{
				return;
			}
			init();
		}
		if (needinvisiblecallhole)
		{
			needinvisiblecallhole = false;
			poker.SetActive(false);
			if (OfflineVirUserCallHole.hasselectedhole == -1)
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
			setstickuser(player1);
		}
		if (isquitgame)
		{
			quittime = Time.time;
		}
		// Stages of the watchdog, at most one per frame. 4 s after message 75 with no reply, while
		// ball 8's in_game is 0, stage 3 starts and a warning is queued. Stage 2 starts 8 s later
		// and replaces the queue with the warning. After a further 4 s setnullUDP is called, 16 s
		// after the send. Any reply, a finished match, or ball 8 back in play resets every stage.
		if (isfinished || danhangoitin74 || danhangoitin75)
		{
			checklownetwork = (checklownetwork2 = (checklownetwork3 = -100f));
			danhangoitin74 = (danhangoitin75 = false);
		}
		else if (Time.time - checklownetwork2 > 4f && checklownetwork2 > 0f)
		{
			checklownetwork2 = -100f;
			if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[8].in_game == 0)
			{
				ShareNetWork.session.setnullUDP();
			}
			else
			{
				checklownetwork = (checklownetwork2 = (checklownetwork3 = -100f));
				danhangoitin74 = (danhangoitin75 = false);
			}
		}
		else if (Time.time - checklownetwork3 > 8f && checklownetwork3 > 0f)
		{
			if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[8].in_game == 0)
			{
				checklownetwork2 = Time.time;
			}
			else
			{
				checklownetwork = (checklownetwork2 = (checklownetwork3 = -100f));
				danhangoitin74 = (danhangoitin75 = false);
			}
			checklownetwork3 = -100f;
			arraymes.Clear();
			arraymes.Add(VN.ketnoimangcovande);
		}
		else if (Time.time - checklownetwork > 4f && checklownetwork > 0f)
		{
			if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[8].in_game == 0)
			{
				checklownetwork3 = Time.time;
			}
			else
			{
				checklownetwork = (checklownetwork2 = (checklownetwork3 = -100f));
				danhangoitin74 = (danhangoitin75 = false);
			}
			checklownetwork = -100f;
			arraymes.Add(VN.ketnoimangcovande);
		}
		if (OfflineVirUserEightBallTimeLine.initflag)
		{
			// Fires 3 s after treatcodeendgame set wintime.
			if (Time.time - wintime > 3f && wintime > 0f)
			{
				winlosegame(1, 1);
			}
			if (quittime > 0f)
			{
				winlosegame(0, 2);
			}
			// Starts the next message only when none is on screen; see checkcompletemsg for the
			// same logic at the end of each message.
			if (arraymes.Count > 0 && !endruniteew)
			{
				if (thanhtichvuadat == 0)
				{
					mesarraytexture.GetComponent<UISprite>().spriteName = "bg_tb";
					mesicontexture.GetComponent<UISprite>().spriteName = "ball_tb";
					mesicontexture.GetComponent<UISprite>().SetDimensions(28, 28);
				}
				else if (thanhtichvuadat > 0)
				{
					thanhtichvuadat--;
				}
				StartCoroutine("CallMessage");
			}
		}
		// Continues only when an end-game reply has arrived, or when a shot result is pending, the
		// balls' shoted flag is off and more than 0.1 s has passed since doneaftershot; in both
		// cases the timeline must be ready.
		if ((!isrecvendgame || !OfflineVirUserEightBallTimeLine.initflag) && (!isrecv || !OfflineVirUserEightBallTimeLine.initflag || OfflineVirUserClientMoveBall.shoted || !(Time.time - aftershottime > 0.1f)))
		{
			return;
		}
		OfflineVirUserListAudio.numsound = 100;
		// flag keeps who shot before any turn swap; the save, the chat and the achievement checks
		// below need the shooter, not the next player.
		bool flag = player1;
		// Shot type at the time of the shot; the achievement getters read 0 or 1 as "either group
		// counts".
		oldselectball = gamerule.getshottype();
		for (int i = 0; i < 6; i++)
		{
			if (i < nbih)
			{
				msgmng.setBallMenuVisible(i + 1);
				msgmng.setVisible(localbih[i]);
				msgmng.setBallPos(localbih[i], i + 1);
			}
			else
			{
				msgmng.setBallMenuInvisible(i + 1);
			}
		}
		// Code 3 passes the turn with no ball in hand (firstmove 0). Code 7 passes it with a
		// penalty and firstmove 5.
		if (actioncode == 3 || actioncode == 7)
		{
			isnewshot = true;
			player1 = !player1;
			player2 = !player2;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			switch (actioncode)
			{
			case 3:
				penalty = false;
				OfflineVirUserEightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
				break;
			case 7:
				penalty = true;
				OfflineVirUserEightBallMoveCueBall.firstmove = 5;
				firstmoveadv = 0;
				penaltyadv = false;
				break;
			}
		}
		else if (actioncode == 20)
		{
			isnewshot = true;
			player1 = !player1;
			player2 = !player2;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			getCueBallFromHole();
			cueballpos = OfflineVirUserClientMoveBall.Ball[0].transform.position;
			penalty = true;
			OfflineVirUserEightBallMoveCueBall.firstmove = 5;
			firstmoveadv = 0;
			penaltyadv = false;
		}
		else if (actioncode == 21)
		{
			isnewshot = true;
			player1 = !player1;
			player2 = !player2;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			penalty = true;
			OfflineVirUserEightBallMoveCueBall.firstmove = 5;
			firstmoveadv = 0;
			penaltyadv = false;
		}
		else if (actioncode == 5 || actioncode == 1)
		{
			isnewshot = true;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			penalty = false;
			OfflineVirUserEightBallMoveCueBall.firstmove = 0;
			firstmoveadv = 0;
			penaltyadv = false;
		}
		else if (actioncode == 0 || actioncode == 4)
		{
			treatcodeendgame(actioncode);
		}
		else if (actioncode == 6)
		{
			isnewshot = true;
			player1 = !player1;
			player2 = !player2;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			penalty = true;
			OfflineVirUserEightBallMoveCueBall.firstmove = 1;
			firstmoveadv = 0;
			penaltyadv = false;
		}
		else if (actioncode == 11)
		{
			isnewshot = true;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			penalty = false;
			OfflineVirUserEightBallMoveCueBall.firstmove = 0;
			firstmoveadv = 0;
			penaltyadv = false;
			isselectball = true;
			menumng.setVisiblaAll();
			menumng.setrightpos(false, 1);
			menumng.setrightpos(true, 2);
			arraymes.Add(VN.bansedanhbongmau);
		}
		else if (actioncode == 12)
		{
			isnewshot = true;
			OfflineVirUserEightBallTimeLine.setclienttimeline = true;
			penalty = false;
			OfflineVirUserEightBallMoveCueBall.firstmove = 0;
			firstmoveadv = 0;
			penaltyadv = false;
			isselectball = true;
			menumng.setVisiblaAll();
			menumng.setrightpos(true, 1);
			menumng.setrightpos(false, 2);
			arraymes.Add(VN.bansedanhbongkhoang);
		}
		// An unfinished match is saved and broadcast with the shooter flag from before the swap.
		if (!isfinished)
		{
			savevirtualinfo(false);
			sendvirtualinfo(flag);
		}
		displayball();
		// Plays sound 5 when play goes on and the local player is to shoot.
		if (player1 && actioncode != 0 && actioncode != 4)
		{
			OfflineVirUserListAudio.volume = 1f;
			OfflineVirUserListAudio.numsound = 5;
		}
		if (player2)
		{
			OfflineVirUserGoiYChat.settext1 = true;
			OfflineVirUserGoiYChat.settext2 = true;
			OfflineVirUserGoiYChat.olp = flag;
			OfflineVirUserGoiYChat.settext3 = true;
			OfflineVirUserGoiYChat.settext4 = true;
			OfflineVirUserGoiYChat.GoiChat();
		}
		showmesaftershot();
		// Achievements apply only when the local player shot and kept the turn, including a game
		// ended with code 4. Losing the turn resets the streak.
		if (!isfinished || (isfinished && actioncode == 4))
		{
			if (flag && player1)
			{
				if (khongphaicophabong)
				{
					bool thanhtichmuonbi = getthanhtichmuonbi(nbih, localbih, selectballforfirstplayer);
					if (thanhtichmuonbi)
					{
						showthanhtich(0);
					}
					bool thanhtichbongcaivabang = getthanhtichbongcaivabang(nbih, localbih, selectballforfirstplayer);
					if (thanhtichbongcaivabang)
					{
						showthanhtich(1);
					}
					bool thanhtichbichambang = getthanhtichbichambang(nbih, localbih, selectballforfirstplayer);
					if (thanhtichbichambang)
					{
						showthanhtich(2);
					}
				}
				// Example: two own-group balls in one shot give num 2 and award 3. A return of 100
				// means the 8 was pocketed while on it; it counts as 1 toward the streak and
				// allows the streak award.
				int num = getthanhtichnhieubongvaolo(nbih, localbih, selectballforfirstplayer);
				bool flag2 = false;
				if (num == 2)
				{
					showthanhtich(3);
				}
				if (num == 3)
				{
					showthanhtich(4);
				}
				if (num == 4)
				{
					showthanhtich(5);
				}
				else if (num == 100)
				{
					num = 1;
					flag2 = true;
				}
				bongvaolotheoluot += num;
				if (bongvaolotheoluot >= 8 && flag2)
				{
					bongvaolotheoluot = 0;
					showthanhtich(6);
				}
			}
			else if (flag && !player1)
			{
				bongvaolotheoluot = 0;
			}
		}
		// The stick and the aiming circle are refreshed last, because the code blocks above may
		// have changed the turn and the cue ball.
		displayallholes();
		stickmoveaftershot();
		setstickuser(player1);
		OfflineVirUserAssemblyCSharp.vmath.initPointInCircle(OfflineVirUserClientClickManager.MAX_ANGLE_DIVIDE, OfflineVirUserClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, OfflineVirUserClientClickManager.alpha);
		OfflineVirUserClientClickManager.corcueball3d = cueballpos;
		OfflineVirUserClientMoveBall.shotdeal = false;
		// Clears the AI shot flags so the opponent starts its next turn from scratch.
		OfflineVirUserClientClickManager.dachonxongAI = (OfflineVirUserClientClickManager.AIwillshoot = (OfflineVirUserClientClickManager.chodanh = false));
		OfflineVirUserClientClickManager.batmesbatgl = true;
		// Clears the pending flags so this result is applied only once.
		isrecv = false;
		if (isrecvendgame)
		{
			isrecvendgame = false;
		}
	}

	/// <summary>
	/// Awards achievement i (0..6). It clears the message queue so the banner shows next,
	/// increments the matching record counter, queues its text and icon, raises thanhtichvuadat and
	/// reports i in message 49. Any i other than -1 sends the message, even if no case matched.
	/// </summary>
	public void showthanhtich(int i)
	{
		arraymes.Clear();
		mesarraytexture.GetComponent<UISprite>().spriteName = "bg_tb_tt";
		OfflineVirUserListAudio.volume = 1f;
		OfflineVirUserListAudio.numsound = 7;
		switch (i)
		{
		case 0:
			ShareNetWork.player.record.setDanhghepbi(ShareNetWork.player.record.getDanhghepbi() + 1);
			arraymes.Add(VN.thanhtichghepbivaolo);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_danhghepbi_vaolo";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		case 1:
			ShareNetWork.player.record.setDanhgotbi(ShareNetWork.player.record.getDanhgotbi() + 1);
			arraymes.Add(VN.thanhtichgotbivaolo);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_danhgot_vaolo";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		case 2:
			ShareNetWork.player.record.setDanhhoibang(ShareNetWork.player.record.getDanhhoibang() + 1);
			arraymes.Add(VN.thanhtichhoibangvaolo);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_danh_bi_dich_batbang_vaolo";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		case 3:
			ShareNetWork.player.record.setNumballinhit2(ShareNetWork.player.record.getNumballinhit2() + 1);
			arraymes.Add(VN.thanhtichhaibivaolocungluc);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1co2bivaolo";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		case 4:
			ShareNetWork.player.record.setNumballinhit3(ShareNetWork.player.record.getNumballinhit3() + 1);
			arraymes.Add(VN.thanhtichbabivaolocungluc);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1co3bivaolo";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		case 5:
			ShareNetWork.player.record.setNumballinhit4(ShareNetWork.player.record.getNumballinhit4() + 1);
			arraymes.Add(VN.thanhtichbonbivaolocungluc);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1co4bivaolo";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		case 6:
			ShareNetWork.player.record.setNumballinturn8(ShareNetWork.player.record.getNumballinturn8() + 1);
			arraymes.Add(VN.thanhtich1codonban);
			mesicontexture.GetComponent<UISprite>().spriteName = "thanhtich_1turn_nhieubi";
			mesicontexture.GetComponent<UISprite>().SetDimensions(35, 35);
			thanhtichvuadat++;
			break;
		}
		if (i != -1)
		{
			Message message = new Message(49);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(i, message);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		Debug.Log(" showthanhtich " + thanhtichvuadat);
	}

	/// <summary>
	/// True when a pocketed ball that counts has bongbibongcaichamdautien false. Which balls count
	/// depends on the shot type: with type 0 or 1 any ball counts; on the 8 (endgameplayer1) only
	/// the 8; otherwise only the ballcollection group (ids below 8 when true, above 8 when false).
	/// The next two getters use the same selection.
	/// </summary>
	public bool getthanhtichmuonbi(int nbih, int[] bih, bool ballcollection)
	{
		if (nbih <= 0)
		{
			return false;
		}
		if (oldselectball == 0 || oldselectball == 1)
		{
			for (int i = 0; i < nbih; i++)
			{
				if (!OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].bongbibongcaichamdautien)
				{
					return true;
				}
			}
			return false;
		}
		if (endgameplayer1)
		{
			for (int j = 0; j < nbih; j++)
			{
				if (bih[j] == 8 && !OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].bongbibongcaichamdautien)
				{
					return true;
				}
			}
			return false;
		}
		if (ballcollection)
		{
			for (int k = 0; k < nbih; k++)
			{
				if (bih[k] < 8 && !OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].bongbibongcaichamdautien)
				{
					return true;
				}
			}
			return false;
		}
		for (int l = 0; l < nbih; l++)
		{
			if (bih[l] > 8 && !OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].bongbibongcaichamdautien)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same selection as getthanhtichmuonbi; true when a counted ball has bongcaidavabang set.
	/// </summary>
	public bool getthanhtichbongcaivabang(int nbih, int[] bih, bool ballcollection)
	{
		if (nbih <= 0)
		{
			return false;
		}
		if (oldselectball == 0 || oldselectball == 1)
		{
			for (int i = 0; i < nbih; i++)
			{
				if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].bongcaidavabang)
				{
					return true;
				}
			}
			return false;
		}
		if (endgameplayer1)
		{
			for (int j = 0; j < nbih; j++)
			{
				if (bih[j] == 8 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].bongcaidavabang)
				{
					return true;
				}
			}
			return false;
		}
		if (ballcollection)
		{
			for (int k = 0; k < nbih; k++)
			{
				if (bih[k] < 8 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].bongcaidavabang)
				{
					return true;
				}
			}
			return false;
		}
		for (int l = 0; l < nbih; l++)
		{
			if (bih[l] > 8 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].bongcaidavabang)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same selection; a counted ball qualifies when bivabang is not -1 and matches neither
	/// bangloaitru entry for its pocket. Example: pocket 3 (row {0, 4}) with bivabang 2 qualifies,
	/// with 4 it does not.
	/// </summary>
	public bool getthanhtichbichambang(int nbih, int[] bih, bool ballcollection)
	{
		if (nbih <= 0)
		{
			return false;
		}
		if (oldselectball == 0 || oldselectball == 1)
		{
			for (int i = 0; i < nbih; i++)
			{
				if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != -1 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 0] && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[i]].lobivuavao - 1, 1])
				{
					return true;
				}
			}
			return false;
		}
		if (endgameplayer1)
		{
			for (int j = 0; j < nbih; j++)
			{
				if (bih[j] == 8 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].bivabang != -1 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].lobivuavao - 1, 0] && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[j]].lobivuavao - 1, 1])
				{
					return true;
				}
			}
			return false;
		}
		if (ballcollection)
		{
			for (int k = 0; k < nbih; k++)
			{
				if (bih[k] < 8 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].bivabang != -1 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].lobivuavao - 1, 0] && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[k]].lobivuavao - 1, 1])
				{
					return true;
				}
			}
			return false;
		}
		for (int l = 0; l < nbih; l++)
		{
			if (bih[l] > 8 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].bivabang != -1 && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].lobivuavao - 1, 0] && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].bivabang != bangloaitru[OfflineVirUserAssemblyCSharp.myProgram.balls.ball[bih[l]].lobivuavao - 1, 1])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With shot type 0 or 1 it returns nbih. On the 8 it returns 100 if the 8 was pocketed, else
	/// 0. Otherwise it counts the ballcollection group among the pocketed ids. Example: below-8
	/// group with bih {2, 5, 12} returns 2.
	/// </summary>
	public int getthanhtichnhieubongvaolo(int nbih, int[] bih, bool ballcollection)
	{
		if (nbih <= 0)
		{
			return 0;
		}
		int num = 0;
		if (oldselectball == 0 || oldselectball == 1)
		{
			for (int i = 0; i < nbih; i++)
			{
				num++;
			}
			return num;
		}
		if (endgameplayer1)
		{
			for (int j = 0; j < nbih; j++)
			{
				if (bih[j] == 8)
				{
					return 100;
				}
			}
			return 0;
		}
		if (ballcollection)
		{
			for (int k = 0; k < nbih; k++)
			{
				if (bih[k] < 8)
				{
					num++;
				}
			}
			return num;
		}
		for (int l = 0; l < nbih; l++)
		{
			if (bih[l] > 8)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Next(1, 41) yields 1..40, so values 1..8 (one time in five) set a random chat line.
	/// </summary>
	public void setrandomchat()
	{
		System.Random random = new System.Random();
		int num = random.Next(1, 41);
		if (num < 9 && num != 0)
		{
			ChatInGameControl.isrndchat = num;
		}
	}

	/// <summary>
	/// Same draw, but only 1..3 (3 in 40) set a chat line.
	/// </summary>
	public void setrandomchat2()
	{
		System.Random random = new System.Random();
		int num = random.Next(1, 41);
		if (num < 4 && num != 0)
		{
			ChatInGameControl.isrndchat = num;
		}
	}

	/// <summary>
	/// Tournament only, and not after the match ends. A local player on the 8 gets the
	/// hole-selection overlay with touch on. An opponent on the 8 gets it with touch off and the AI
	/// selection timer started.
	/// </summary>
	private void displayallholes()
	{
		if (isfinished)
		{
			return;
		}
		if (tourid > 1 || ShareNetWork.player.tourId >= 1)
		{
			if (endgameplayer1 && player1)
			{
				arraymes.Add(VN.banduocgoilo);
				isselecthole = true;
				setcolorallholes(new Color(0f, 200f, 200f));
				poker.SetActive(true);
				OfflineVirUserCallHole.cantouch = true;
			}
		}
		if (tourid <= 1 && ShareNetWork.player.tourId < 1)
		{
			return;
		}
		if (endgameplayer2 && player2)
		{
			arraymes.Add(VN.doithudcgoilo);
			isselecthole = true;
			setcolorallholes(new Color(0f, 200f, 200f));
			poker.SetActive(true);
			OfflineVirUserCallHole.cantouch = false;
			OfflineVirUserCallHoleAI.AISelectHoleTime = Time.time;
		}
	}

	/// <summary>
	/// Applies one colour to all six pocket highlight sprites.
	/// </summary>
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
	/// Once groups are set, menu 1 shows the first player's group flags and menu 2 the second's.
	/// The 8 indicators change when a player is on the 8.
	/// </summary>
	public void displayball()
	{
		if (isselectball)
		{
			if (selectballforfirstplayer)
			{
				menumng.setballpos(getsmallballcol(), 1);
			}
			else
			{
				menumng.setballpos(getbigballcol(), 1);
			}
			if (selectballforsecondplayer)
			{
				menumng.setballpos(getsmallballcol(), 2);
			}
			else
			{
				menumng.setballpos(getbigballcol(), 2);
			}
			if (endgameplayer1)
			{
				menumng.setVisibleSecondBallMenu8(false);
			}
			if (endgameplayer2)
			{
				menumng.setVisibleFirstBallMenu8(true);
			}
		}
	}

	/// <summary>
	/// Only raises a flag that the ball mover handles on its own update.
	/// </summary>
	public static void setPosforCueBall()
	{
		OfflineVirUserClientMoveBall.setposforcueball = true;
	}

	/// <summary>
	/// Flags the ball mover to take the cue ball out of the pocket and calls resetball0 at once.
	/// </summary>
	public static void getCueBallFromHole()
	{
		OfflineVirUserClientMoveBall.getballfromhole = true;
		OfflineVirUserClientMoveBall.resetball0();
	}

	/// <summary>
	/// Clears the flag of each pocketed group ball; ids 0 and 8 are skipped. Example: bih {3, 12}
	/// sets smallball[2] and bigball[3] to false.
	/// </summary>
	public static void setsmallbigball(int[] bih, int nnih)
	{
		for (int i = 0; i < nnih; i++)
		{
			if (bih[i] > 0 && bih[i] < 8)
			{
				smallball[bih[i] - 1] = false;
			}
			else if (bih[i] > 8 && bih[i] < 16)
			{
				bigball[bih[i] - 9] = false;
			}
		}
	}

	/// <summary>
	/// Returns the shared static array itself, so any change made by the caller changes the match
	/// state.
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
	/// Checks every pair of in-game balls; any two closer than 0.06857 in physics units cause
	/// setnullUDP to be called.
	/// </summary>
	public static void kiemtrabonglongnhau()
	{
		for (int i = 0; i < 16; i++)
		{
			if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game == 0)
			{
				continue;
			}
			for (int j = i; j < 16; j++)
			{
				if (i != j && OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].in_game != 0 && OfflineVirUserAssemblyCSharp.vmath.vec_abs(OfflineVirUserAssemblyCSharp.vmath.vec_diff(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r, OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r)) < 0.06857000291347504)
				{
					ShareNetWork.session.setnullUDP();
				}
			}
		}
	}

	/// <summary>
	/// Queues the after-shot texts for the shot type and decision from setparaaftershot. Turns have
	/// already swapped, so player1 gets the texts for the side that now shoots and player2 those
	/// for the side that just lost the turn. Unknown types fall back to the plain pair.
	/// </summary>
	public void showmesaftershot()
	{
		switch (oldshottype)
		{
		case 0:
			if (decision == 0)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidodoithudanhloi);
				}
				if (player2)
				{
					arraymes.Add(VN.danhbongbiloi);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 2)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcai);
				}
				if (player2)
				{
					arraymes.Add(VN.loidobongcaixuonglo);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 3)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.dichuyenbongcaidochambangnho4);
				}
				if (player2)
				{
					arraymes.Add(VN.loisobongchambangnho4);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 4)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
				}
				if (player2)
				{
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			break;
		case 1:
			if (decision == 0)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidodanhbongbiloi);
				}
				if (player2)
				{
					arraymes.Add(VN.danhbongbiloi);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 2)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcai);
				}
				if (player2)
				{
					arraymes.Add(VN.loidobongcaixuonglo);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 3)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidochambong8truoc);
				}
				if (player2)
				{
					arraymes.Add(VN.loichambongtam8truoc);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 4)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
				}
				if (player2)
				{
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			break;
		case 2:
			if (decision == 0)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidodanhbongbiloi);
				}
				if (player2)
				{
					arraymes.Add(VN.danhbongbiloi);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 2)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcai);
				}
				if (player2)
				{
					arraymes.Add(VN.loidobongcaixuonglo);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 3)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.bandichuyenbongcaidodoithudanhsaibong);
				}
				if (player2)
				{
					arraymes.Add(VN.loikochambongminh);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 4)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidokhongvabang);
				}
				if (player2)
				{
					arraymes.Add(VN.loikhongbongnaovabang);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			else if (decision == 5)
			{
				if (player1)
				{
					arraymes.Add(VN.denluotban);
				}
				if (player2)
				{
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
			break;
		default:
			if (player1)
			{
				arraymes.Add(VN.denluotban);
			}
			if (player2)
			{
				arraymes.Add(VN.banbimatluotdanh);
			}
			break;
		}
	}

	/// <summary>
	/// Lowers the stick when the game ends or the opponent is to shoot; otherwise raises it, unless
	/// the local player is choosing a hole.
	/// </summary>
	public void stickmoveaftershot()
	{
		if (actioncode == 0 || actioncode == 4 || player2)
		{
			if (OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup)
			{
				OfflineVirUserStick.ismoveup = false;
				OfflineVirUserStick.movedownstick();
			}
		}
		else if ((OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) && !isselecthole)
		{
			OfflineVirUserStick.ismovedown = false;
			OfflineVirUserStick.moveupstick();
		}
	}

	/// <summary>
	/// For ordinary codes it stores the result and sets isrecv for Update to apply after 0.1 s. For
	/// end codes 0 and 4 it sends message 75 instead and starts the watchdog, leaving isrecv false
	/// so Update waits for donequitgame.
	/// </summary>
	public static void doneaftershot(int ac, int ac2, int sac, bool eg1, bool eg2, int dec, int ost, int tn)
	{
		if (ac != 0 && ac != 4)
		{
			iswaitingaftershot = false;
			actioncode = ac;
			actioncode2 = ac2;
			supactioncode = sac;
			endgameplayer1 = eg1;
			endgameplayer2 = eg2;
			decision = dec;
			oldshottype = ost;
			turnnum = tn;
			aftershottime = Time.time;
			isrecv = true;
			return;
		}
		// Message 75 outcome byte: local shooter 0→2, 4→1; opponent shooter 0→4, 4→3; it stays 0
		// if neither player is set.
		int num = 0;
		if (player1)
		{
			if (ac == 0)
			{
				num = 2;
			}
			else
			{
				num = 1;
			}
		}
		else if (player2)
		{
			if (ac == 0)
			{
				num = 4;
			}
			else
			{
				num = 3;
			}
		}
		isrecv = false;
		checklownetwork = (checklownetwork2 = (checklownetwork3 = -100f));
		danhangoitin74 = (danhangoitin75 = false);
		checklownetwork = Time.time;
		Message message = new Message(75);
		myIO.writeInt(ShareNetWork.player.userid, message);
		myIO.writeByte(num, message);
		lock (locksend)
		{
			ShareNetWork.session.sendMessageUDP(message, 1);
			sendmessage = message;
		}
		timeneedsendmes = Time.time;
		needsendmes = 1;
	}

	/// <summary>
	/// Returns -1 before groups are fixed or when neither player is set. Otherwise, for the player
	/// to shoot, it returns 0 or 1 when gamerule's small or big null check is true for their group,
	/// else 2.
	/// </summary>
	public static int getballcollection()
	{
		if (gamerule.getshottype() == OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC || gamerule.getshottype() == OfflineVirUserEightBallShotType.FIRST_SHOT)
		{
			return -1;
		}
		if (player1)
		{
			if (selectballforfirstplayer)
			{
				if (checksmallballnull())
				{
					return 0;
				}
				return 2;
			}
			if (checkbigballnull())
			{
				return 1;
			}
			return 2;
		}
		if (player2)
		{
			if (selectballforsecondplayer)
			{
				if (checksmallballnull())
				{
					return 0;
				}
				return 2;
			}
			if (checkbigballnull())
			{
				return 1;
			}
			return 2;
		}
		return -1;
	}

	public static bool checksmallballnull()
	{
		return gamerule.checksmallballnull();
	}

	public static bool checkbigballnull()
	{
		return gamerule.checkbigballnull();
	}

	/// <summary>
	/// Returns false if any ball 1..15 is out of play. Otherwise it needs some ball within 0.017145
	/// of (0, 0.654), some within that distance of (0, 0.533) and some of (0, 0.774), checked in
	/// that order and stopping at the first miss.
	/// </summary>
	public static bool checkcophabong()
	{
		bool flag = false;
		for (int i = 1; i < 16; i++)
		{
			if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game == 0)
			{
				return false;
			}
			if (Math.Sqrt(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r.x * OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r.x + (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r.y - 0.654) * (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r.y - 0.654)) < 0.017145)
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return false;
		}
		flag = false;
		for (int j = 1; j < 16; j++)
		{
			if (Math.Sqrt(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r.x * OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r.x + (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r.y - 0.533) * (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[j].r.y - 0.533)) < 0.017145)
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return false;
		}
		flag = false;
		for (int k = 1; k < 16; k++)
		{
			if (Math.Sqrt(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[k].r.x * OfflineVirUserAssemblyCSharp.myProgram.balls.ball[k].r.x + (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[k].r.y - 0.774) * (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[k].r.y - 0.774)) < 0.017145)
			{
				flag = true;
			}
		}
		return flag;
	}

	/// <summary>
	/// Reply to message 75. It marks the reply for the watchdog, then either starts quitting (ac 0)
	/// or sets the final code and iwin. Codes 2 and 3 give actioncode 0 and iwin 1, and others give
	/// 4 and iwin 0. isrecvendgame lets Update apply the result.
	/// </summary>
	public virtual void donequitgame(byte ac)
	{
		danhangoitin75 = true;
		if (ac == 0)
		{
			isquitgame = true;
			return;
		}
		if (ac == 2 || ac == 3)
		{
			actioncode = 0;
			ShareNetWork.player.table.iwin = 1;
		}
		else
		{
			actioncode = 4;
			ShareNetWork.player.table.iwin = 0;
		}
		iswaitingaftershot = false;
		isrecvendgame = true;
	}

	/// <summary>
	/// Reply to message 74; it only raises the flag that makes Update clear the watchdog.
	/// </summary>
	public virtual void donegoitin74(byte bt)
	{
		danhangoitin74 = true;
	}
}
