/*
 * Handles the level-up dialog's buttons: sharing the new level to Facebook or Twitter, and closing
 * the dialog. Each handler queues a sound code in ListAudio.numsound. Closing hides the dialog and
 * shows one of two game-over frames, chosen by ShareNetWork.isdangogameovertattay.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using PlayerPrefs = UnityEngine.PlayerPrefs;
public class LevelUp : MonoBehaviour {
	public GameObject sDialogLevelup;
	public GameObject FrameGameover;
	public GameObject FrameGameoverTatTay;

	void Start () {
		
	}
	public void CallShareFaceBookLevelUp() {
		ListAudio.numsound.Add("3");
		// The first share creates the shared Face with the message and calls CallFBInit. Later
		// shares post a feed through the existing instance.
		if (ShareNative.face != null)
		{
			ShareNative.face.CallFBFeed (VN.capdo +ShareNetWork.player.getLevel(),ShareNetWork.player.name + VN.vualencapnhan1kimcuong);
		} else
		{
			ShareNative.face = new Face (this, VN.capdo + ShareNetWork.player.getLevel(), ShareNetWork.player.name + VN.vualencapnhan1kimcuong);
			ShareNative.face.CallFBInit ();
		}
	}
	public void CallShareTwiterLevelUp () {
		ListAudio.numsound.Add("3");
		ShareNative.ShareTwitter(VN.capdo +ShareNetWork.player.getLevel (), "http://studio.example", ShareNetWork.player.name + VN.vualencapnhan1kimcuong, "en");
	}
	public void CallCloseDialogLevelUp(){
		// A table.iwin of 0 queues sound "1", and any other value queues "5".
		if (ShareNetWork.player.table.iwin == 0) {
			ListAudio.numsound.Add("1");
		} else {
			ListAudio.numsound.Add("5");
		}
		if (ShareNetWork.isdangogameovertattay) {
			sDialogLevelup.SetActive (false);
			FrameGameoverTatTay.SetActive (true);
		} else {
			sDialogLevelup.SetActive (false);
			FrameGameover.SetActive (true);
		}
	}
}
