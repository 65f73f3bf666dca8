using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's glue to the store (Unibill). items are the product ids the shop panels buy (gold at 5, 0,
/// 6, 7; diamonds at 3, 2, 4, 1). isreadybuy is set when the store is ready; a bought product's id goes
/// into vdamua, which the open shop panel reports to the game server. It starts the store on first use.
/// </summary>
public class WinphoneBilling
{
	public static string[] items = { "gold299", "jewel999", "jewel299", "jewel099", "jewel699", "gold099", "gold699", "gold999" };
	public static bool isreadybuy;
	public static List<string> vdamua = new List<string>();

	static WinphoneBilling()
	{
		Unibiller.onBillerReady += state => isreadybuy = state != UnibillState.CRITICAL_ERROR;
		Unibiller.onPurchaseComplete += id => vdamua.Add(id);
		Unibiller.onPurchaseCancelled += id => Debug.Log("purchase cancelled: " + id);
		Unibiller.Initialise();
	}
}
