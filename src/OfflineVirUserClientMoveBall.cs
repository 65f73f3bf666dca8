using System;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The table of the game against the virtual user: the same balls and shot runner, ruled on by the game on this client.
/// The game asks for the cue ball's moves through flags, read between shots.
/// </summary>
public class OfflineVirUserClientMoveBall : ClientMoveBall
{
	/// <summary>Asks for the cue ball to take the place its object was put at (the ball in hand).</summary>
	public static new bool setposforcueball;
	/// <summary>Asks for the cue ball to come out of its pocket.</summary>
	public static bool getballfromhole;

	public override bool gamestarted
	{
		get { return OfflineVirUserEightBallClientGamePlay.initflag && !OfflineVirUserEightBallClientGamePlay.isfinished; }
	}

	public override bool localonturn
	{
		get { return OfflineVirUserEightBallClientGamePlay.player1; }
	}

	public override bool mustcallhole
	{
		get { return OfflineVirUserEightBallClientGamePlay.isselecthole; }
	}

	protected override bool newshot
	{
		get { return OfflineVirUserEightBallClientGamePlay.isnewshot; }
	}

	/// <summary>A game the player left unfinished (the server seats him in it again) goes on with the balls where they were last saved.</summary>
	protected override void rack()
	{
		base.rack();
		if (ShareNetWork.virtualuser && PlayerPrefs.GetInt("loadvirdata", 0) == 1 && PlayerPrefs.GetInt("loadvirdatafirsttime", 0) == 0)
		{
			string[][] saved = Array.ConvertAll(new[] { "ballpositionx", "ballpositiony", "ballingame", "ballinhole" }, k => PlayerPrefs.GetString(k).Split(' '));
			for (int i = 0; i < 16; i++)
			{
				myProgram.ballinfo b = myProgram.balls.ball[i];
				b.r = new vmath.vec { x = double.Parse(saved[0][i]), y = double.Parse(saved[1][i]) };
				b.in_game = int.Parse(saved[2][i]);
				b.in_hole = int.Parse(saved[3][i]);
			}
		}
	}

	/// <summary>Puts the cue ball back on the table now (see callgetballfromhole).</summary>
	public static void resetball0()
	{
		callgetballfromhole();
	}

	/// <summary>Before the shot: the shot is saved for a resume (the player's or the virtual user's), and the game clears the last turn's marks.</summary>
	protected override void beforeshot(double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey)
	{
		OfflineVirUserEightBallClientGamePlay.khongphaicophabong = !OfflineVirUserEightBallClientGamePlay.checkcophabong();
		OfflineVirUserEightBallClientGamePlay.saveshootinfo(dx, dy, dz, power, hitx, hity, cuex, cuey);
		OfflineVirUserEightBallClientGamePlay.savevirshootinfo(dx, dy, dz, power, hitx, hity, cuex, cuey);
		OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
	}

	protected override void aftershot(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, bool selectholehasball, bool selectholehasbigball, bool selectholehassmallball)
	{
		OfflineVirUserEightBallClientGamePlay.setparaaftershot(ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole, ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall, holeball8in, 0, new int[0]);
	}

	protected override void poll()
	{
		if (setposforcueball)
		{
			setposforcueball = false;
			ClientMoveBall.setposforcueball();
		}
		if (getballfromhole)
		{
			getballfromhole = false;
			if (myProgram.balls.ball[0].in_game == 0)
			{
				resetball0();
			}
		}
	}
}
