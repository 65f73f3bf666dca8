using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Aiming: a touch on the table turns the cue around the cue ball towards the touched point. The cue (with the
/// shooter's cue skin) and the guideline are drawn on the aim while the local player may shoot.
/// </summary>
public class ClientClickManager : MonoBehaviour
{
	/// <summary>The aiming circle around the cue ball (vmath.pointincircle): its points and radius in scene units.</summary>
	public const int MAX_ANGLE_DIVIDE = 360;
	public const float CUR_MAGNITUDE = 1f;
	/// <summary>The aim: the direction (radians, 0 along +x, π/2 towards the rack) the cue sends the cue ball.</summary>
	public static float alpha = (float)Math.PI / 2;
	/// <summary>The scene's cue at the cue ball and the guideline (on the aim, one circle radius off the ball).</summary>
	public GameObject cue;
	public GameObject guideline;
	public static GameObject cuestick;
	public static GameObject guide;
	/// <summary>The cue and guideline may show again (the shot is ruled on); the aiming circle is laid again round the cue ball.</summary>
	public static bool batmesbatgl = true;
	public static bool firstendshot;
	/// <summary>The aims the player's touches asked for, taken in order.</summary>
	public static List<float> listalphaprocess = new List<float>();

	/// <summary>A new table: the first aim, towards the rack.</summary>
	private void Awake()
	{
		cuestick = cue;
		guide = guideline;
		alpha = (float)Math.PI / 2;
		listalphaprocess.Clear();
		batmesbatgl = true;
	}

	private void OnMouseDown()
	{
		OnMouseDrag();
	}

	private void OnMouseDrag()
	{
		if (ClientMoveBall.current.localturn)
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 c = ClientMoveBall.Ball[0].transform.position;
			listalphaprocess.Add((float)Math.Atan2(p.y - c.y, p.x - c.x));
		}
	}

	protected virtual void Update()
	{
		Vector3 c = ClientMoveBall.Ball[0].transform.position;
		if (listalphaprocess.Count > 0 || firstendshot)
		{
			if (listalphaprocess.Count > 0)
			{
				alpha = listalphaprocess[listalphaprocess.Count - 1];
			}
			listalphaprocess.Clear();
			firstendshot = false;
			vmath.initPointInCircle(MAX_ANGLE_DIVIDE, CUR_MAGNITUDE, c.x, c.y, alpha);
		}
		bool show = batmesbatgl && ClientMoveBall.current.localturn;
		cuestick.SetActive(show);
		guide.SetActive(show);
		if (show)
		{
			cuestick.transform.position = c;
			cuestick.transform.eulerAngles = new Vector3(0f, 0f, alpha * 180f / (float)Math.PI);
			guide.transform.position = new Vector3(c.x + CUR_MAGNITUDE * (float)Math.Cos(alpha), c.y + CUR_MAGNITUDE * (float)Math.Sin(alpha), 0f);
		}
	}

	/// <summary>Back to the first aim (towards the rack), nothing queued, the guideline hidden until the next game's turn.</summary>
	public static void resetposforguideline()
	{
		alpha = (float)Math.PI / 2;
		listalphaprocess.Clear();
		batmesbatgl = true;
		guide.SetActive(false);
	}

	/// <summary>Hides the cue and the guideline until the next ruling shows them.</summary>
	public static void setInVisibleAll()
	{
		batmesbatgl = false;
		cuestick.SetActive(false);
		guide.SetActive(false);
	}
}
