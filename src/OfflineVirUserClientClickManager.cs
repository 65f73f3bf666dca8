using System;
using UnityEngine;

/// <summary>
/// Aiming in the game against the virtual user: the player's aim as online, and the virtual user's turn, whose play
/// (its choice of shot and taking it through the same table) fills the flags below.
/// </summary>
public class OfflineVirUserClientClickManager : ClientClickManager
{
	/// <summary>The cue ball's scene point when the turn began (the game sets it).</summary>
	public static Vector3 corcueball3d;
	/// <summary>The virtual user has just got the turn, will shoot, waits to shoot, has chosen its shot.</summary>
	public static bool useraovuasangturn;
	public static bool AIwillshoot;
	public static bool chodanh;
	public static bool dachonxongAI;

	public static void resetstaticvar()
	{
		alpha = (float)Math.PI / 2;
		listalphaprocess.Clear();
		batmesbatgl = true;
		firstendshot = false;
		useraovuasangturn = AIwillshoot = chodanh = dachonxongAI = false;
	}
}
