using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Calling a pocket: while the table asks the shooter for a call (cantouch), a tap on a pocket calls it. Pockets are
/// numbered 1..6 round the table from the top-left corner (1 (-,+), 2 left side, 3 (-,-), 4 (+,-), 5 right side,
/// 6 (+,+); the markers callpoker1..6 and p1..6); EightBallClientGamePlay.hamchuyendoilo turns myProgram's pocket
/// numbers into these. Online the call goes to the server, whose echo the game shows (Messenger.calledhole).
/// </summary>
public class CallHole : MonoBehaviour
{
	public static bool cantouch;
	public static int hasselectedhole = -1;

	/// <summary>Pocket n's scene point (index 0 unused).</summary>
	public static Vector3 hole(int n)
	{
		double[] x = { 0, -1, -1, -1, 1, 1, 1 }, y = { 0, 1, 0, -1, -1, 0, 1 };
		return new Vector3((float)(x[n] * myProgram.HW * 10 + 1.25), (float)(y[n] * myProgram.HL * 10), 0f);
	}

	private void OnMouseDown()
	{
		if (!cantouch)
		{
			return;
		}
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		int best = 1;
		for (int n = 2; n <= 6; n++)
		{
			if (distance(hole(n), p) < distance(hole(best), p))
			{
				best = n;
			}
		}
		cantouch = false;
		called(best);
	}

	private static float distance(Vector3 a, Vector3 b)
	{
		return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
	}

	/// <summary>The shooter called pocket n.</summary>
	protected virtual void called(int n)
	{
		Message M = new Message(MessageId.HOLECALL);
		myIO.writeInt(ShareNetWork.player.userid, M);
		myIO.writeInt(EightBallClientGamePlay.turnnum, M);
		myIO.writeInt(n, M);
		ShareNetWork.session.sendMessageUDP(M, ConnectionUDP.BIT_udp);
	}
}
