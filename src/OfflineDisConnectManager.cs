/*
 * Tracks whether this player has left the app and whether the session reports a disconnect or
 * reconnect, keeping most of that state in static fields other scripts can read. The messenger
 * calls the three listener methods, which only store the value and raise a matching isrecv flag.
 * Update then consumes those flags once per frame. Start needs ShareNetWork.session to exist
 * already, since it registers this object on its messenger.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineDisConnectManager : MonoBehaviour , disconnectListener , outhomeListener , reconnectListener {
	
	public bool paused;
	public static bool playeroutofgame;
	
	public bool isrecv1, isrecv2, isrecv3, isrecv4, isrecv5;
	public static bool outhome;
	
	public bool isrecvdiscon, disconnect;
	
	public bool isrecvrecon, reconnect;
	
	public static bool disconnectcase, requestconnectcase4, disconnectstate;
	
	public static int firstmove_preserve;
	
	public static string ml;
	public static string sl, mlevel, slevel, tiencuoc;
	
	public static bool isshootable;
	public static bool isnewshot, penalty, penaltyadv;
	
	public static bool selectballforfirstplayer, selectballforsecondplayer;
	public static bool endgameplayer1, endgameplayer2, isselectball;
	
	public static bool localnewballinhole;
	
	public static bool localball0inhole, localball8inhole;
	
	public static bool localsmallballinwall;
	
	public static bool localbigballinwall;
	
	public static int hostplayer;
	
	public static int firstmove, firstmoveadv, nbih, localballfirsttouch;
	
	public static int localnumberballinwall;
	public static float xtimeline;
	
	public static float[] posx, posy;
	public static int[] ingame;
	public static int[] localbih;
	public static bool[] smallball;
	public static bool[] bigball;
	
	public static bool isrestart;
	
	// Use this for initialization
	void Start () {
		// Clears the flags before the listeners are registered, so no stale state is seen.
		reStart();
		
		ShareNetWork.session.itsMessenger.setOutHomeListener(this);
		ShareNetWork.session.itsMessenger.setDisConnectListener(this);
		ShareNetWork.session.itsMessenger.setReConnectListener(this);
	}
	
	
	
	public static void setrestart(){
		isrestart = true;
	}
	
	void reStart(){
		isrecv1 = false;
		isrecv2 = false;
		isrecv3 = false;
		isrecv4 = false;
		isrecv5 = false;

		disconnect = false;
		reconnect = false;
		
		disconnectstate = false;	
		disconnectcase = false;
		requestconnectcase4 = false;
		
		firstmove_preserve = -1;
		
		isrestart = false;
	}

	// Update is called once per frame
	void Update () {
		// setrestart only raises a flag, so the reset happens on the next frame.
		if(isrestart){
			reStart();
		}
		
		// The received out-home value is overwritten with false once the flag is consumed.
		if(isrecv1){
			isrecv1 = false;
			
			outhome = false;
		}
		
		// Only the static disconnectcase is raised here; the received value stays in the instance
		// field disconnect.
		if(isrecvdiscon){
			isrecvdiscon = false;
			disconnectcase = true;
		}
		
		
		
	}
	
	
	void OnApplicationPause(bool pauseStatus) {
		paused = pauseStatus;
		
		// When pausing, it reports leaving, clears Messenger.isrecv17 and drops UDP. Resuming does
		// nothing here.
		if(paused) {
			synOutHome(true);
			Messenger.isrecv17 = false;
			ShareNetWork.session.setnullUDP();
		}else{
		}
	}
	
	public static void synOutHome(bool og){
		Message message = new Message((byte)10);
		// The bool is sent as text, "True" or "False".
		myIO.writeString(""+og,message);
		
		ShareNetWork.session.sendMessageTCP(message);
	}
	
	
	public virtual void  doneouthome(bool og) {
		outhome = og;
		isrecv1 = true;
	}
	
	public virtual void  donedisconnect(bool dcn)   {
		disconnect = dcn;
		isrecvdiscon = true;
	}
	
	public virtual void  donereconnect(bool drn) {
		reconnect = drn;
		isrecvrecon = true;
	}
	
	
	
}
