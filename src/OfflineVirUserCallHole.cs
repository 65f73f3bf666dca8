using UnityEngine;

/// <summary>
/// Calling a pocket in the game against the virtual user: the call is the game's at once, marked green on the table,
/// and the cue, kept down while the table waited for the call, comes up.
/// </summary>
public class OfflineVirUserCallHole : CallHole
{
	public GameObject callpoker1;
	public GameObject callpoker2;
	public GameObject callpoker3;
	public GameObject callpoker4;
	public GameObject callpoker5;
	public GameObject callpoker6;

	protected override void called(int n)
	{
		hasselectedhole = OfflineVirUserEightBallClientGamePlay.hasselecthole = n;
		OfflineVirUserEightBallClientGamePlay.isselecthole = false;
		GameObject marker = new[] { callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6 }[n - 1];
		marker.GetComponent<SpriteRenderer>().color = Color.green;
		marker.SetActive(true);
		gameObject.SetActive(false);
		if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown)
		{
			OfflineVirUserStick.ismovedown = false;
			OfflineVirUserStick.moveupstick();
		}
	}
}
