using System;
using UnityEngine;

/// <summary>
/// The spin: where the cue will strike the cue ball, set by a touch on the hit-point ball (a circle of RADIUS scene
/// units round this object): hitx / hity ball radii right of / above the centre, at most LIMIT off it. Each shot puts
/// it back to the centre.
/// </summary>
public class HitPoint : MonoBehaviour
{
	public const float RADIUS = 1f;
	public const double LIMIT = 0.8;
	public static double hitx;
	public static double hity;
	public static bool needreset;

	private void OnMouseDown()
	{
		OnMouseDrag();
	}

	private void OnMouseDrag()
	{
		if (!ClientMoveBall.current.localturn)
		{
			return;
		}
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		double x = (p.x - transform.position.x) / RADIUS, y = (p.y - transform.position.y) / RADIUS, d = Math.Sqrt(x * x + y * y);
		double k = d > LIMIT ? LIMIT / d : 1;
		hitx = x * k;
		hity = y * k;
	}

	private void Update()
	{
		if (needreset)
		{
			needreset = false;
			hitx = hity = 0;
		}
	}
}
