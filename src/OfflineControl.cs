using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineControl : MonoBehaviour {
	
	public static bool initcontrol;
	private float lasttimetcpsyn;
	
		// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		ShareNetWork.iscalldrawiconpublicinvite = true;
		initcontrol = true;
		// Starting below zero makes the first frame with a live session send a status message at
		// once.
		lasttimetcpsyn = -1;
	}
	
	// Update is called once per frame
	void Update () {
		// Only with a live session: at once, then every five seconds.
		if(ShareNetWork.session != null && !ShareNetWork.disconnect && (lasttimetcpsyn < 0 || Time.time - lasttimetcpsyn > 5)){
			lasttimetcpsyn = Time.time;
			Message message = new Message((byte)105);

			myIO.writeByte(1,message);
		
			if(ShareNetWork.session != null){
				ShareNetWork.session.sendMessageTCP(message);
			}
		}
		
	}
	
}
