using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The online game's link to the game dropped (six idle turns, the network watchdog, a pause): as in the game against
/// the virtual user (OfflineVirUserControl), the clocks are saved, the game's statics reset and the loading screen
/// takes the player back to Game. A finished game skips this, so its result screen stays up.
/// </summary>
public class ClientControl : MonoBehaviour
{
	public GameObject loadingObject, totalObject;

	private void Update()
	{
		if (!ShareNetWork.disconnectudp || EightBallClientGamePlay.isfinished)
		{
			return;
		}
		PlayerPrefs.SetString("timeline", "" + EightBallTimeLine.timeRemaining);
		PlayerPrefs.SetString("playtime", "" + System.DateTime.Now);
		PlayerPrefs.SetString("totaltimer1", "" + TotalTimer.totaltime1);
		PlayerPrefs.SetString("totaltimer2", "" + TotalTimer.totaltime2);

		ShareNetWork.iGameOver = 5;
		MainListAudio.numsound = 100;
		playcontrol.resetstaticvar();
		ClientClickManager.resetposforguideline();
		ClientMoveBall.setVisibleAllBallAndShadow(false);
		EightBallMoveCueBall.resetstaticvar();
		EightBallClientGamePlay.resetstaticvar();
		ClientMoveBall.resetstaticvar();
		Messenger.resetstaticvar();
		System.GC.Collect();
		LoadingControl.vaoscene = false;
		loadingObject.SetActive(true);
		totalObject.SetActive(false);
	}
}
