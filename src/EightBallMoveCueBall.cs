using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The cue ball in hand: while firstmove is set the shooter drags the cue ball (the hand shown over it) before the
/// shot, behind the head string (ALWAYS_TIMELINE: the break, a turn that ran out) or anywhere on the table. It goes
/// only where it lies on the cloth touching no ball; let go, it is the cue ball's place for the shot.
/// </summary>
public class EightBallMoveCueBall : MonoBehaviour
{
	/// <summary>The head string's y (m): the cue ball in hand behind it may lie on it (within the scene's float rounding).</summary>
	public const double HEADSTRING = -0.533;
	public static int firstmove;
	/// <summary>The scene's hand over the cue ball.</summary>
	public GameObject hand;
	private static GameObject handmark;
	/// <summary>The points the drag passed, taken in order.</summary>
	public static List<Vector3> listmoveball = new List<Vector3>();
	private bool held;
	private static bool moved;

	private void Awake()
	{
		handmark = hand;
	}

	private void OnMouseDown()
	{
		held = firstmove > 0 && ClientMoveBall.current.localturn;
		moved = false;
	}

	private void OnMouseDrag()
	{
		if (held)
		{
			listmoveball.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	private void OnMouseUp()
	{
		move();
		if (held && moved)
		{
			placed();
		}
		held = false;
	}

	private void Update()
	{
		move();
		bool show = firstmove > 0 && ClientMoveBall.current.localturn;
		handmark.SetActive(show);
		if (show)
		{
			handmark.transform.position = ClientMoveBall.Ball[0].transform.position;
		}
	}

	/// <summary>The cue ball's object follows the drag's points that are legal places.</summary>
	private static void move()
	{
		foreach (Vector3 p in listmoveball)
		{
			double x = (p.x - 1.25) / 10, y = p.y / 10.0, m = myProgram.R;
			if (System.Math.Abs(x) <= myProgram.HW - m && System.Math.Abs(y) <= myProgram.HL - m && (firstmove != StatusOfEightBallTimeLine.ALWAYS_TIMELINE || y <= HEADSTRING + 1e-6) && ClientMoveBall.free(x, y))
			{
				ClientMoveBall.Ball[0].transform.position = new Vector3(p.x, p.y, 0f);
				ClientMoveBall.BallShadow[0].transform.position = new Vector3(p.x, p.y, -1f);
				moved = true;
			}
		}
		listmoveball.Clear();
	}

	/// <summary>The cue ball is put down: the table takes its place.</summary>
	protected virtual void placed()
	{
		EightBallClientGamePlay.setPosforCueBall();
	}

	public static void setInvisibleAll()
	{
		handmark.SetActive(false);
	}

	public static void resetstaticvar()
	{
		firstmove = 0;
		listmoveball.Clear();
	}
}
