using UnityEngine;

/// <summary>
/// The virtual user's pocket call: the game stamps the time it has to call (AISelectHoleTime); its choice belongs to
/// the virtual user's play.
/// </summary>
public class OfflineVirUserCallHoleAI : MonoBehaviour
{
	public static float AISelectHoleTime;
}
