using System;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The balls of the online table and the shot runner. The ball objects and their shadows are drawn where myProgram
/// has the balls (scene = (10x + 1.25, 10y)). A shot, the local player's or the opponent's relayed by the server
/// (Messenger.isrecvforshootball), is stepped through myProgram frame by frame; when every ball rests the shot's facts
/// go to the game once (setparaaftershot). The game against the virtual user runs its table through the twin
/// OfflineVirUserClientMoveBall.
/// </summary>
public class ClientMoveBall : MonoBehaviour
{
	/// <summary>The scene's ball objects ball0..ball15 and their shadows ballshadow0..ballshadow15.</summary>
	public GameObject[] ball;
	public GameObject[] ballshadow;
	public static GameObject[] Ball;
	public static GameObject[] BallShadow;
	/// <summary>flag[i]: ball i went down a pocket and its object is hidden.</summary>
	public static bool[] flag = new bool[16];
	/// <summary>The balls are placed; a shot is running; a run shot waits for its ruling.</summary>
	public static bool init;
	public static bool shoted;
	public static bool shotdeal;
	/// <summary>The table of the loaded game scene.</summary>
	public static ClientMoveBall current;

	private void OnEnable()
	{
		current = this;
		shoted = shotdeal = false;
		Ball = ball;
		BallShadow = ballshadow;
		rack();
		setVisibleAllBallAndShadow(true);
		init = true;
	}

	/// <summary>A new table's balls: racked, or on a rejoin where the game left them.</summary>
	protected virtual void rack()
	{
		myProgram.rack();
		if (ShareNetWork.player != null && ShareNetWork.player.numvaolai != 0)
		{
			playcontrol.vaolai();
		}
	}

	/// <summary>The game has begun and is not over.</summary>
	public virtual bool gamestarted
	{
		get { return EightBallClientGamePlay.initflag && !EightBallClientGamePlay.isfinished; }
	}

	/// <summary>The turn is the local player's.</summary>
	public virtual bool localonturn
	{
		get { return EightBallClientGamePlay.isshootable; }
	}

	/// <summary>The shooter must call a pocket before the shot.</summary>
	public virtual bool mustcallhole
	{
		get { return EightBallClientGamePlay.isselecthole; }
	}

	protected virtual bool newshot
	{
		get { return EightBallClientGamePlay.isnewshot; }
	}

	/// <summary>A turn is open: the balls rest and the next shot may be taken (the clocks run).</summary>
	public bool turnopen
	{
		get { return gamestarted && newshot && !shoted; }
	}

	/// <summary>The local player may aim, place the cue ball and shoot.</summary>
	public bool localturn
	{
		get { return turnopen && localonturn; }
	}

	/// <summary>Starts a shot: the cue ball at (cuex, cuey) struck along (dx, dy, dz), hitx / hity ball radii off its centre, at power m/s.</summary>
	public void shoot(double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey)
	{
		beforeshot(dx, dy, dz, hitx, hity, power, cuex, cuey);
		ClientClickManager.batmesbatgl = false;
		myProgram.shot(dx, dy, dz, hitx, hity, power, cuex, cuey);
		shoted = true;
	}

	private void Update()
	{
		if (!shoted)
		{
			poll();
			return;
		}
		bool moving = true;
		for (int k = (int)Math.Round(Time.deltaTime / myProgram.DT); k > 0 && moving; k--)
		{
			moving = myProgram.step();
		}
		for (int i = 0; i < 16; i++)
		{
			draw(i);
		}
		if (!moving)
		{
			endshot();
		}
	}

	/// <summary>The balls rest: the shot's facts, worked out from myProgram's record of the shot, go to the game.</summary>
	private void endshot()
	{
		shoted = false;
		shotdeal = true;
		myProgram.ballinfo[] b = myProgram.balls.ball;
		int first = myProgram.firsttouch;
		int[] bih = myProgram.inhole.ToArray();
		bool ball8inhole = myProgram.inhole.Contains(8);
		int numberballinwall = 0;
		bool small = false, big = false, selected = false, selectedbig = false, selectedsmall = false;
		for (int i = 1; i < 16; i++)
		{
			if (b[i].bivabang != -1)
			{
				numberballinwall++;
				small |= i < 8;
				big |= i > 8;
			}
		}
		foreach (int i in bih)
		{
			if (i != 0 && CallHole.hasselectedhole != -1 && EightBallClientGamePlay.hamchuyendoilo(b[i].lobivuavao) == CallHole.hasselectedhole)
			{
				selected = true;
				selectedbig |= i > 8;
				selectedsmall |= i < 8;
			}
		}
		aftershot(first, first == -1 ? b[0].bivabang != -1 : b[first].bongcaidavabang, Array.Exists(bih, i => i != 0), b[0].in_game == 0, bih.Length, ball8inhole, bih,
			numberballinwall, small, big, ball8inhole ? b[8].lobivuavao : -1, selected, selectedbig, selectedsmall);
	}

	/// <summary>
	/// Before the shot: the game clears the last turn's marks and counts the shot; the shooter's client hands it to the
	/// server for the opponent.
	/// </summary>
	protected virtual void beforeshot(double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey)
	{
		EightBallClientGamePlay.khongphaicophabong = !EightBallClientGamePlay.checkcophabong();
		EightBallClientGamePlay.setparabeforeshot();
		EightBallClientGamePlay.hitnum++;
		if (!EightBallClientGamePlay.isshootable)
		{
			return;
		}
		Message M = new Message(MessageId.SHOT);
		myIO.writeInt(ShareNetWork.player.userid, M);
		myIO.writeInt(EightBallClientGamePlay.turnnum, M);
		foreach (double d in new[] { dx, dy, dz, hitx, hity, power, cuex, cuey })
		{
			myIO.writeDouble(d, M);
		}
		ShareNetWork.session.sendMessageUDP(M, ConnectionUDP.BIT_udp);
	}

	/// <summary>
	/// The shot's facts: the ball the cue ball touched first (-1 none), whether the cue ball had met a cushion first,
	/// an object ball pocketed, the cue ball pocketed, the pocketed balls in order, the 8 pocketed and its pocket,
	/// the object balls that met a cushion (solids, stripes), what fell in the called pocket. The 2D table keeps every
	/// ball on the cloth, so none left the table.
	/// </summary>
	protected virtual void aftershot(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, bool selectholehasball, bool selectholehasbigball, bool selectholehassmallball)
	{
		EightBallClientGamePlay.setparaaftershot(ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole, ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall, holeball8in, selectholehasball, selectholehasbigball, selectholehassmallball, 0, new int[0]);
	}

	/// <summary>Between shots: the watcher replays the shot the server relays for this turn; after a rejoin, either player replays the shot that was under way.</summary>
	protected virtual void poll()
	{
		if (!Messenger.isrecvforshootball || !gamestarted || EightBallClientGamePlay.isshootable && !playcontrol.iscasereconnectshouldshot)
		{
			return;
		}
		Messenger.isrecvforshootball = playcontrol.iscasereconnectshouldshot = false;
		if (Messenger.shootturnnum == EightBallClientGamePlay.turnnum)
		{
			shoot(Messenger.dx, Messenger.dy, Messenger.dz, Messenger.hitx, Messenger.hity, Messenger.power, Messenger.cuex, Messenger.cuey);
		}
	}

	/// <summary>Ball i's object where the ball is; a ball that went down is hidden once.</summary>
	private static void draw(int i)
	{
		myProgram.ballinfo b = myProgram.balls.ball[i];
		if (b.in_game != 0)
		{
			Ball[i].transform.position = new Vector3((float)b.r.x * 10f + 1.25f, (float)b.r.y * 10f, 0f);
			BallShadow[i].transform.position = new Vector3((float)b.r.x * 10f + 1.25f, (float)b.r.y * 10f, -1f);
		}
		else if (!flag[i])
		{
			flag[i] = true;
			Ball[i].GetComponent<Renderer>().enabled = false;
			BallShadow[i].SetActive(false);
		}
	}

	/// <summary>Shows (or hides) every ball on the table and its shadow; a pocketed ball stays hidden.</summary>
	public static void setVisibleAllBallAndShadow(bool b)
	{
		for (int i = 0; i < 16; i++)
		{
			bool on = b && myProgram.balls.ball[i].in_game != 0;
			flag[i] = !on;
			Ball[i].GetComponent<Renderer>().enabled = on;
			BallShadow[i].SetActive(on);
			draw(i);
		}
	}

	/// <summary>
	/// Takes the cue ball out of its pocket (or off a ball it lies on) and puts it on the head spot, or the nearest
	/// free place along the head string.
	/// </summary>
	public static void callgetballfromhole()
	{
		myProgram.ballinfo c = myProgram.balls.ball[0];
		for (int k = 0; ; k++)
		{
			double x = (k % 2 == 0 ? 1 : -1) * ((k + 1) / 2) * 2.2 * myProgram.R;
			if (free(x, EightBallMoveCueBall.HEADSTRING))
			{
				c.r = new vmath.vec { x = x, y = EightBallMoveCueBall.HEADSTRING };
				break;
			}
		}
		c.in_game = 1;
		c.in_hole = 0;
		flag[0] = false;
		Ball[0].GetComponent<Renderer>().enabled = true;
		BallShadow[0].SetActive(true);
		draw(0);
	}

	/// <summary>No ball but the cue ball lies within a ball's width of (x, y).</summary>
	public static bool free(double x, double y)
	{
		for (int i = 1; i < 16; i++)
		{
			myProgram.ballinfo b = myProgram.balls.ball[i];
			if (b.in_game != 0 && (b.r.x - x) * (b.r.x - x) + (b.r.y - y) * (b.r.y - y) < 4 * myProgram.R * myProgram.R)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The cue ball takes the place its object was put at (the ball in hand).</summary>
	public static void setposforcueball()
	{
		Vector3 p = Ball[0].transform.position;
		myProgram.balls.ball[0].r = new vmath.vec { x = (p.x - 1.25) / 10, y = p.y / 10.0 };
	}

	public static void resetstaticvar()
	{
		init = shoted = shotdeal = false;
	}
}
