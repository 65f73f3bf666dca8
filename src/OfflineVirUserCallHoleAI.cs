using UnityEngine;

/// <summary>
/// The virtual user's pocket call: the game stamps the time it has to call (AISelectHoleTime); a moment after that,
/// once its shot is chosen, it calls the pocket that shot sends the 8 to, marked red on the table.
/// </summary>
public class OfflineVirUserCallHoleAI : MonoBehaviour
{
	public const float DELAY = 1f;
	public static float AISelectHoleTime;
	public GameObject poker;
	public GameObject callpoker1;
	public GameObject callpoker2;
	public GameObject callpoker3;
	public GameObject callpoker4;
	public GameObject callpoker5;
	public GameObject callpoker6;

	private void Update()
	{
		if (OfflineVirUserEightBallClientGamePlay.isselecthole && OfflineVirUserEightBallClientGamePlay.player2 && OfflineVirUserClientClickManager.dachonxongAI && Time.time - AISelectHoleTime > DELAY)
		{
			int n = OfflineVirUserClientClickManager.aihole;
			OfflineVirUserCallHole.hasselectedhole = OfflineVirUserEightBallClientGamePlay.hasselecthole = n;
			OfflineVirUserEightBallClientGamePlay.isselecthole = false;
			GameObject marker = new[] { callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6 }[n - 1];
			marker.GetComponent<SpriteRenderer>().color = Color.red;
			marker.SetActive(true);
			poker.SetActive(false);
		}
	}
}
