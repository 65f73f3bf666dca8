using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Aiming in the game against the virtual user: the player's aim as online, and the virtual user's turn. When the
/// turn is its own it thinks a moment, picks a shot, puts the cue ball in hand down where that shot is best, waits for
/// its pocket call when the table asks for one (OfflineVirUserCallHoleAI) and shoots through the same table.
/// The shot is picked by trying the likely ones on the table (myProgram, put back as it was after each try): a legal
/// ball into a pocket along a clear line, first the plainest; the first try that pots a ball of its own and keeps the
/// cue ball on the table is taken, else the plainest.
/// </summary>
public class OfflineVirUserClientClickManager : ClientClickManager
{
	/// <summary>Seconds the virtual user thinks before it picks its shot, and then before it shoots.</summary>
	public const float THINK = 1.5f;
	public const float AIM = 1f;
	/// <summary>The cue ball's scene point when the turn began (the game sets it).</summary>
	public static Vector3 corcueball3d;
	/// <summary>The virtual user has just got the turn, will shoot, waits to shoot, has chosen its shot.</summary>
	public static bool useraovuasangturn;
	public static bool AIwillshoot;
	public static bool chodanh;
	public static bool dachonxongAI;
	/// <summary>The pocket (1..6 as CallHole numbers them) the chosen shot sends its ball to.</summary>
	public static int aihole = 1;
	/// <summary>The chosen shot: dx, dy, dz, hitx, hity, power, cuex, cuey.</summary>
	private static double[] aishot;
	private static float aitime;

	protected override void Update()
	{
		base.Update();
		if (!ClientMoveBall.current.turnopen || !OfflineVirUserEightBallClientGamePlay.player2)
		{
			return;
		}
		if (!AIwillshoot)
		{
			useraovuasangturn = false;
			AIwillshoot = true;
			aitime = Time.time;
		}
		else if (!dachonxongAI && (chodanh || Time.time - aitime > THINK))
		{
			// chodanh already set: the game was resumed while the virtual user's shot ran, and that shot is taken again.
			aishot = chodanh ? Array.ConvertAll(new[] { "virdxx", "virdyy", "virdzz", "virhitxx", "virhityy", "virpww", "vircuexx", "vircueyy" }, k => double.Parse(PlayerPrefs.GetString(k))) : choose();
			dachonxongAI = chodanh = true;
			aitime = Time.time;
			alpha = (float)Math.Atan2(aishot[1], aishot[0]);
			if (OfflineVirUserEightBallMoveCueBall.firstmove > 0)
			{
				ClientMoveBall.Ball[0].transform.position = ClientMoveBall.BallShadow[0].transform.position = new Vector3((float)aishot[6] * 10f + 1.25f, (float)aishot[7] * 10f, 0f);
				OfflineVirUserEightBallClientGamePlay.setPosforCueBall();
			}
		}
		else if (chodanh && dachonxongAI && !OfflineVirUserEightBallClientGamePlay.isselecthole && Time.time - aitime > AIM)
		{
			chodanh = false;
			double[] s = aishot;
			ClientMoveBall.current.shoot(s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7]);
		}
	}

	/// <summary>The balls the virtual user may hit first: on the 8 the 8, with groups its own, else any but the 8.</summary>
	private static bool legal(int b)
	{
		if (OfflineVirUserEightBallClientGamePlay.gamerule.getshottype() != OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC)
		{
			return b != 8;
		}
		if (OfflineVirUserEightBallClientGamePlay.endgameplayer2)
		{
			return b == 8;
		}
		return OfflineVirUserEightBallClientGamePlay.selectballforsecondplayer ? b < 8 : b > 8;
	}

	private static double[] choose()
	{
		myProgram.ballinfo[] b = myProgram.balls.ball;
		int inhand = OfflineVirUserEightBallMoveCueBall.firstmove;
		if (OfflineVirUserEightBallClientGamePlay.gamerule.getshottype() == OfflineVirUserEightBallShotType.FIRST_SHOT)
		{
			// The break: from the head spot (or where the cue ball lies) full at the apex ball.
			vmath.vec c = inhand > 0 ? new vmath.vec { y = EightBallMoveCueBall.HEADSTRING } : b[0].r;
			return new[] { -c.x, 0.533 - c.y, 0, 0, 0, Stick.MAXPOWER, c.x, c.y };
		}
		// Where the cue ball may be: where it lies, or in hand behind the head string, or anywhere (then behind each ball, on its line to each pocket).
		List<vmath.vec> cues = new List<vmath.vec>();
		if (inhand == 0)
		{
			cues.Add(b[0].r);
		}
		for (int k = 0; k < 14 && inhand == StatusOfEightBallTimeLine.ALWAYS_TIMELINE; k++)
		{
			cues.Add(new vmath.vec { x = 0.15 * (k % 7 - 3), y = k < 7 ? -0.6 : -0.85 });
		}
		for (int i = 1; i < 16 && inhand == StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT; i++)
		{
			for (int p = 0; p < 6 && b[i].in_game != 0 && legal(i); p++)
			{
				cues.Add(along(b[i].r, pocket(p), -2 * myProgram.R - 0.25));
			}
		}
		cues.RemoveAll(c => Math.Abs(c.x) > myProgram.HW - myProgram.R || Math.Abs(c.y) > myProgram.HL - myProgram.R || !ClientMoveBall.free(c.x, c.y));
		// The shots: from a cue place to the ball's ghost (where the cue ball meets it to send it to the pocket), along clear lines, the plainest first.
		List<KeyValuePair<double, double[]>> shots = new List<KeyValuePair<double, double[]>>();
		foreach (vmath.vec c in cues)
		{
			for (int i = 1; i < 16; i++)
			{
				for (int p = 0; p < 6 && b[i].in_game != 0 && legal(i); p++)
				{
					vmath.vec h = pocket(p), g = along(b[i].r, h, -2 * myProgram.R);
					double d1 = dist(c, g), d2 = dist(b[i].r, h), cos = ((g.x - c.x) * (h.x - b[i].r.x) + (g.y - c.y) * (h.y - b[i].r.y)) / (d1 * d2);
					if (cos > 0.3 && clear(c, g, i) && clear(b[i].r, h, i))
					{
						shots.Add(new KeyValuePair<double, double[]>(cos / (1 + d1 + d2), new[] { g.x - c.x, g.y - c.y, 0, 0, 0, Math.Min(Stick.MAXPOWER, 1 + 1.5 * (d1 + d2 / cos)), c.x, c.y, i, p }));
					}
				}
			}
		}
		shots.Sort((x, y) => y.Key.CompareTo(x.Key));
		foreach (KeyValuePair<double, double[]> s in shots.GetRange(0, Math.Min(6, shots.Count)))
		{
			foreach (double[] v in new[] { new[] { 0, 1.0 }, new[] { -0.3, 1 }, new[] { 0, 1.5 }, new[] { 0.3, 0.7 } })
			{
				double[] t = (double[])s.Value.Clone();
				t[4] = v[0];
				t[5] = Math.Min(Stick.MAXPOWER, t[5] * v[1]);
				if (pots(t))
				{
					return t;
				}
			}
		}
		if (shots.Count > 0)
		{
			aihole = EightBallClientGamePlay.hamchuyendoilo((int)shots[0].Value[9] + 1);
			return shots[0].Value;
		}
		// No clear pot: straight at the nearest legal ball, if the cue ball may go anywhere from behind it.
		vmath.vec q = cues.Count > 0 ? cues[0] : b[0].r;
		int n = -1;
		for (int i = 1; i < 16; i++)
		{
			if (b[i].in_game != 0 && legal(i) && (n < 0 || dist(q, b[i].r) < dist(q, b[n].r)))
			{
				n = i;
			}
		}
		return new[] { b[n].r.x - q.x, b[n].r.y - q.y, 0, 0, 0, 3, q.x, q.y };
	}

	/// <summary>Tries the shot on the table and puts the table back: true if it pots a ball of the shooter's (the 8 in its pocket) and keeps the cue ball on the table.</summary>
	private static bool pots(double[] s)
	{
		myProgram.ballinfo[] b = myProgram.balls.ball;
		myProgram.ballinfo[] saved = Array.ConvertAll(b, x => new myProgram.ballinfo { r = x.r, v = x.v, w = x.w, s = x.s, in_game = x.in_game, in_hole = x.in_hole, bivabang = x.bivabang, lobivuavao = x.lobivuavao, bongbibongcaichamdautien = x.bongbibongcaichamdautien, bongcaidavabang = x.bongcaidavabang });
		int first = myProgram.firsttouch;
		List<int> inhole = new List<int>(myProgram.inhole);
		myProgram.shot(s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7]);
		for (int k = 0; k < 60000 && myProgram.step(); k++)
		{
		}
		int p = (int)s[9] + 1;
		bool ok = b[0].in_game != 0 && myProgram.firsttouch > 0 && legal(myProgram.firsttouch) && myProgram.inhole.Exists(i => i != 8 && legal(i))
			|| OfflineVirUserEightBallClientGamePlay.endgameplayer2 && myProgram.firsttouch == 8 && b[0].in_game != 0 && b[8].lobivuavao == p;
		ok &= b[8].in_game != 0 || OfflineVirUserEightBallClientGamePlay.endgameplayer2;
		if (ok)
		{
			aihole = EightBallClientGamePlay.hamchuyendoilo(b[(int)s[8]].lobivuavao != 0 ? b[(int)s[8]].lobivuavao : p);
		}
		Array.Copy(saved, b, 16);
		myProgram.firsttouch = first;
		myProgram.inhole.Clear();
		myProgram.inhole.AddRange(inhole);
		return ok;
	}

	/// <summary>Pocket p+1 (myProgram's numbering): the point of its mouth.</summary>
	private static vmath.vec pocket(int p)
	{
		double[] x = { 1, -1, 1, -1, -1, 1 }, y = { 0, 0, -1, -1, 1, 1 };
		return new vmath.vec { x = x[p] * myProgram.HW, y = y[p] * myProgram.HL };
	}

	/// <summary>The point d from a on the line from a towards b (d &lt; 0: away from b).</summary>
	private static vmath.vec along(vmath.vec a, vmath.vec b, double d)
	{
		double l = dist(a, b);
		return new vmath.vec { x = a.x + d * (b.x - a.x) / l, y = a.y + d * (b.y - a.y) / l };
	}

	private static double dist(vmath.vec a, vmath.vec b)
	{
		return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	/// <summary>No ball but the cue ball and ball i lies within a ball's width of the line from a to z.</summary>
	private static bool clear(vmath.vec a, vmath.vec z, int i)
	{
		double l = dist(a, z);
		for (int j = 1; j < 16; j++)
		{
			myProgram.ballinfo o = myProgram.balls.ball[j];
			double t = Math.Max(0, Math.Min(1, ((o.r.x - a.x) * (z.x - a.x) + (o.r.y - a.y) * (z.y - a.y)) / (l * l)));
			if (j != i && o.in_game != 0 && dist(o.r, new vmath.vec { x = a.x + t * (z.x - a.x), y = a.y + t * (z.y - a.y) }) < 2 * myProgram.R)
			{
				return false;
			}
		}
		return true;
	}

	public static void resetstaticvar()
	{
		alpha = (float)Math.PI / 2;
		listalphaprocess.Clear();
		batmesbatgl = true;
		firstendshot = false;
		useraovuasangturn = AIwillshoot = chodanh = dachonxongAI = false;
	}
}
