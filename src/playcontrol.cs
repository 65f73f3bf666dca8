using AssemblyCSharp;
using UnityPluginForWindowsPhone;

/// <summary>
/// The online game as it is handed to the game scene, by the finding of the game (a new game: who breaks) or by a
/// rejoin (the whole state of the game under way, from the server's reconnect messages). The host is player 1 and
/// the clocks are in the host's order.
/// </summary>
public class playcontrol
{
	public static int hostplayer = 1;
	public static bool isshootable;
	public static bool isnewshot;
	public static bool initbyotherplayer;
	public static bool iscasereconnectshouldshot;
	public static int turnnum;
	public static int hitnum;
	public static int totaltime1 = 180;
	public static int totaltime2 = 180;
	public static int myfirstmove;
	public static bool mypenalty;
	public static int myfirstmoveadv;
	public static bool mypenaltyadv;
	public static int mynbih;
	public static int[] mylocalbih = new int[6];
	public static bool mys1;
	public static bool mys2;
	public static bool mye1;
	public static bool mye2;
	public static bool isselectball;
	public static bool[] mysmallball = new bool[7];
	public static bool[] mybigball = new bool[7];
	public static int hasselecthole = -1;
	public static int myfirsttouch;
	public static bool myfirstcontactinwall;
	public static bool mynewbih;
	public static bool myball0inhole;
	public static bool myball8inhole;
	public static int mynumbinwall;
	public static bool mysmallballinwall;
	public static bool mybigballinwall;
	public static bool myselectholehasball;
	public static bool myselectholehasbigball;
	public static bool myselectholehassmallball;

	/// <summary>
	/// A rejoin (ShareNetWork.player.numvaolai 17, or 19 while the balls were still racked) takes the game as the server's
	/// reconnect messages left it in ShareNetWork (the counters came before, in their own message) and puts the balls
	/// where they lie. A shot that was under way is handed to the table to replay (Messenger.isrecvforshootball).
	/// </summary>
	public static void vaolai()
	{
		bool racked = ShareNetWork.player.numvaolai == 19;
		ShareNetWork.player.numvaolai = 0;
		initbyotherplayer = true;
		hostplayer = ShareNetWork.hostplayerin;
		isshootable = ShareNetWork.sishootable;
		isnewshot = ShareNetWork.sisnewshot;
		mypenalty = ShareNetWork.spenalty;
		myfirstmove = ShareNetWork.sfirstmove;
		mypenaltyadv = ShareNetWork.spenaltyadv;
		myfirstmoveadv = ShareNetWork.sfirstmoveadv;
		iscasereconnectshouldshot = racked ? ShareNetWork.hasshoted : ShareNetWork.isaftershot != 0;
		if (!racked)
		{
			for (int i = 0; i < 16; i++)
			{
				myProgram.balls.ball[i].r = new vmath.vec { x = ShareNetWork.sposx[i], y = ShareNetWork.sposy[i] };
				myProgram.balls.ball[i].in_game = ShareNetWork.singame[i];
			}
			mysmallball = ShareNetWork.ssmallball;
			mybigball = ShareNetWork.sbigball;
			mynbih = ShareNetWork.snbih;
			mylocalbih = ShareNetWork.slocalbih;
			mys1 = ShareNetWork.sselectballforfirstplayer;
			mys2 = ShareNetWork.sselectballforsecondplayer;
			mye1 = ShareNetWork.sendgameplayer1;
			mye2 = ShareNetWork.sendgameplayer2;
			isselectball = ShareNetWork.sisselectball;
			hasselecthole = ShareNetWork.hasselectholerecv;
			myfirsttouch = ShareNetWork.slocalballfirsttouch;
			myfirstcontactinwall = ShareNetWork.localfirstcontactinwall;
			mynewbih = ShareNetWork.localnewballinhole;
			myball0inhole = ShareNetWork.localball0inhole;
			myball8inhole = ShareNetWork.localball8inhole;
			mynumbinwall = ShareNetWork.localnumberballinwall;
			mysmallballinwall = ShareNetWork.localsmallballinwall;
			mybigballinwall = ShareNetWork.localbigballinwall;
			myselectholehasball = ShareNetWork.localselectholehasball;
			myselectholehasbigball = ShareNetWork.localselectholehasbigball;
			myselectholehassmallball = ShareNetWork.localselectholehassmallball;
		}
		if (iscasereconnectshouldshot)
		{
			Messenger.shootturnnum = turnnum;
			Messenger.dx = ShareNetWork.dx;
			Messenger.dy = ShareNetWork.dy;
			Messenger.dz = ShareNetWork.dz;
			Messenger.hitx = ShareNetWork.hitx;
			Messenger.hity = ShareNetWork.hity;
			Messenger.power = ShareNetWork.power;
			Messenger.cuex = ShareNetWork.cuex;
			Messenger.cuey = ShareNetWork.cuey;
			Messenger.isrecvforshootball = true;
		}
	}

	/// <summary>A game is over: nothing is handed on.</summary>
	public static void resetstaticvar()
	{
		hostplayer = 1;
		isshootable = isnewshot = initbyotherplayer = iscasereconnectshouldshot = false;
		turnnum = hitnum = 0;
		totaltime1 = totaltime2 = 180;
		myfirstmove = myfirstmoveadv = mynbih = 0;
		mypenalty = mypenaltyadv = false;
		mylocalbih = new int[6];
		mys1 = mys2 = mye1 = mye2 = isselectball = false;
		mysmallball = new bool[7];
		mybigball = new bool[7];
		hasselecthole = -1;
		myfirsttouch = mynumbinwall = 0;
		myfirstcontactinwall = mynewbih = myball0inhole = myball8inhole = mysmallballinwall = mybigballinwall = false;
		myselectholehasball = myselectholehasbigball = myselectholehassmallball = false;
	}
}
