using System;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The cue at the side of the table: it moves up within the shooter's reach and down on the watcher's side. The
/// shooter pulls it back (a touch dragged down, power = the pull over LENGTH) and lets go to shoot along the aim,
/// with the spin set on the hit point.
/// </summary>
public class Stick : MonoBehaviour
{
	/// <summary>Scene units of a full pull; the cue ball's speed (m/s) at a full pull; seconds the cue takes to move up or down.</summary>
	public const float LENGTH = 4f;
	public const double MAXPOWER = 8;
	public const float MOVETIME = 0.3f;
	public static bool isinup;
	public static bool ismoveup;
	public static bool isindown = true;
	public static bool ismovedown;
	/// <summary>The pull, 0..1, while the shooter holds the cue.</summary>
	public static float power;
	private static float movestart;
	private Vector3 touched;
	private bool held;

	/// <summary>A new table: the cue is up if the game was handed over with the local player to break (online).</summary>
	private void OnEnable()
	{
		isinup = playcontrol.isshootable;
		isindown = !isinup;
		ismoveup = ismovedown = false;
		power = 0f;
	}

	public static void moveupstick()
	{
		ismoveup = true;
		isindown = ismovedown = false;
		movestart = Time.time;
	}

	public static void movedownstick()
	{
		ismovedown = true;
		isinup = ismoveup = false;
		power = 0f;
		movestart = Time.time;
	}

	private void Update()
	{
		if (Time.time - movestart >= MOVETIME)
		{
			isinup |= ismoveup;
			isindown |= ismovedown;
			ismoveup = ismovedown = false;
		}
	}

	private void OnMouseDown()
	{
		held = isinup && ClientMoveBall.current.localturn && !ClientMoveBall.current.mustcallhole;
		touched = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		power = 0f;
	}

	private void OnMouseDrag()
	{
		if (held)
		{
			power = Mathf.Clamp01((touched.y - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) / LENGTH);
		}
	}

	private void OnMouseUp()
	{
		OnMouseDrag();
		if (held && power > 0f && isinup && ClientMoveBall.current.localturn)
		{
			myProgram.ballinfo c = myProgram.balls.ball[0];
			ClientMoveBall.current.shoot(Math.Cos(ClientClickManager.alpha), Math.Sin(ClientClickManager.alpha), 0, HitPoint.hitx, HitPoint.hity, power * MAXPOWER, c.r.x, c.r.y);
		}
		held = false;
		power = 0f;
	}
}
