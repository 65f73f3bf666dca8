/*
 * Runs the shared in-game overlay for a logged-in player. It loads the achievement table once,
 * counts down and claims a timed free-gold reward stored in PlayerPrefs, and sends message 105 on
 * a timer over UDP and TCP. It also slides incoming play invites in and out and reacts to
 * maintenance and disconnects. Network callbacks at the end only store values and raise flags;
 * Update reads those flags each frame and does the UI work. State is shared through ShareNetWork
 * statics. ShareNetWork.isshowdialogpublic acts as a lock so only one button action runs at a
 * time, and istatusmoi records which invite currently holds the screen.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using LitJson;
using System.Collections.Generic;
using System;

/// <summary>
/// The listener callbacks store data and set fields; Update, FixedUpdate and coroutines turn those
/// fields into visible changes.
/// </summary>
public class PublicControl : MonoBehaviour, moidauListener, moidautattayListener, moidautourListener, nhanfreegoldListener, nhanthuongListener, publicsyninvitefriendListner
{

	/// <summary>
	/// Scene objects wired in the inspector. The frame and scroll pair that gets hidden or restored
	/// depends on ShareNetWork.iApps: 1 is Menu, 2 is Simple, 3 is World, and 10 uses
	/// FrameGameOver.
	/// </summary>
	public GameObject FrameMenu, ScrollMenu, FrameSimple, ScrollSimple, FrameWorld, ScrollWorld, LogoPublic, PublicBottom, TotalMoney, FrameGameOver, FrameLuckyBox, FrameGameOverTatTay, FrameDialogDisconnect, FrameDialogReconnect, FrameDialogSimpleTour, FrameDialogQuitGame, FrameLevelUp, FrameUpdateVersion, FrameRate, FrameBaoTri, FrameRecon30s, FrameTour, FrameNotification, Framequangcao, FrameReconnect, sBgReconnect, PanelInvite, PanelBaotri, tvminbaotri, FrameLoadding;
	public GameObject sFrameMessage, stvMessage;
	public GameObject sPivotOnMessage, sPivotOffMessage;
	public GameObject tvMoney;
	/// <summary>
	/// Widgets of the tour invite panel: a money chip or a jewel chip, plus either a free label or
	/// a fee label, chosen in CallInviteTour.
	/// </summary>
	public GameObject sFrameMoiDauTour, tvtitleinvitetour, tvcointour, schiptourmoney, schiptourjewel, tvfreetour, tvthuphitour, sicontour;
	public GameObject sFrameMoiDau, sFrameMoiDauTatTay, cshowinvitetattay, tvnamemoidau, tvchipmoidau, spivotonmoidau, spivotoffmoidau, spivotonmoidautattay, spivotoffmoidautaytay;
	public GameObject sFrameMoiDauFriend, tvcoinmoidaufriend, tvmoidaufriend, sFrameSynInviteFriend;
	public GameObject tvFreeGold, FrameDialogInvite;

	public GameObject sDefaultButtonAnimation, sButtonInviteBonusAchi, scontentInviteFriend, scontentthuong, scontentthanhtich, tvmoneythuongbuttonanimation, tvcontentthuongbuttionanimation, tvmoneythanhtichbuttonanimation, tvcontentthanhtichbuttionanimation, sbgnenthanhtich, tvnamethanhtichanimetion;

    public UILabel moiban, nhanngay, thanhtich, nhanthuong, gopy;

    TextAsset srcachievement;
    
    /// <summary>
    /// Any code can set tvmessage and then iscallmessage to have the sliding message shown once;
    /// Update clears the flag after using it.
    /// </summary>
    public static bool iscallmessage = false;
	/// <summary>
	/// Set true in Start and cleared after the reconnect screen is shown, so that screen is built
	/// once per Start.
	/// </summary>
	public static bool iscallreconnectmenu;
	/// <summary>
	/// Keeps the maintenance countdown from starting more than once while ShareNetWork.baotri stays
	/// 1.
	/// </summary>
	public static bool isbaotri = false;
	public static string tvmessage;
	/// <summary>
	/// checkinvitetattay comes from PlayerPrefs with a default of 1; 0 makes donemoidautattay
	/// ignore invites. istatusmoi is 0 when no invite is shown, and 1, 2 or 3 while the moidau,
	/// tattay or tour invite holds the screen.
	/// </summary>
	int checkinvitetattay, istatusmoi = 0;

	bool isexceptionacceptinvitefriend = false, iscallsyninvitefriend = false;
	string messexceptionacceptinvitefriend;

	bool isdonefreegold = false;
	string messfreegold;
	/// <summary>
	/// Times in Time.time seconds. The sync times start at −1 so the first Update sends at once.
	/// </summary>
	float last_timecountfreegold, lasttimetcpsyn, lasttimeudpsyn;

	bool isdonenhanthuong = false, isexceptionnhanthuong = false;
	string messexceptionnhanthuong;

	/// <summary>
	/// Static, so the sprites loaded from Resources "Cue" stay cached across scene reloads.
	/// </summary>
	public static Sprite[] StickTable;

	string nickmoidau, namemoidau;
	/// <summary>
	/// touridmoidau indexes ShareNetWork.moneysimple for the stake label. tournamentid indexes
	/// player.isdcchoichungkettour and picks the icon in seticontour.
	/// </summary>
	int touridmoidau, tournamentid;

	/// <summary>
	/// iscompletemoidau is true when a new moidau invite may be taken. It goes false in donemoidau
	/// and back to true 30 s after the invite is shown. iskieumoidau is true for a tour invite
	/// whose style is not 0.
	/// </summary>
	bool isconguoimoidau = false, iscompletemoidau, iskieumoidau = false;
	float last_timemoidau;
	bool isdonedau = false; // bool don moi dau win gold

	float last_timemoidautattay;
	bool isconguoimoidautattay = false, iscompletemoidautattay;

	bool isexceptionmoidau = false;
	string messexceptionmoidau;

	float last_timemoidautour;
	long moneytournament;
	bool isconguoimoidautour = false, iscompletemoidautour;

	/// <summary>
	/// Resets the per-scene flags, restores the tattay opt-out, and fills the achievement table if
	/// it is empty.
	/// </summary>
	void Start(){

        moiban.text = LanguageScene.moiban;
        nhanngay.text = LanguageScene.nhanngay;
        nhanthuong.text = LanguageScene.nhanthuong;
        thanhtich.text = LanguageScene.thanhtich;
        gopy.text = LanguageScene.gopy;

        


    iscallmessage = false;
        isdonefreegold = false; 
		isdonenhanthuong = false; isexceptionnhanthuong = false; isexceptionacceptinvitefriend = false; iscallsyninvitefriend = false; isconguoimoidautour = false; iscompletemoidautour = true; isconguoimoidau = false; isexceptionmoidau = false;
		istatusmoi = 0;
		tournamentid = -1;
		lasttimeudpsyn = lasttimetcpsyn = -1;
		iskieumoidau = false;
		last_timecountfreegold = Time.time;
		// Stored as 0 by CallCheckBoxTatTay; nothing in this component stores 1 again.
		checkinvitetattay = PlayerPrefs.GetInt ("checkinvitetattay", 1);
		iscompletemoidau = true;
		iscompletemoidautattay = true;
		iscallreconnectmenu = true;
		isbaotri = false;
		isdonedau = false;
		// Only when logged in, because refreshfreegold reads player.vip.
		if (ShareNetWork.isLogin) {
			refreshfreegold ();
		}

		// The achievement list is shared, so the JSON is parsed only on the first Start that finds
		// the list null or empty.
		if (ShareNetWork.arrthanhtich == null || ShareNetWork.arrthanhtich.Count == 0) {
			ShareNetWork.arrthanhtich = new List<ThanhTich> (); 
			srcachievement = (TextAsset)Resources.Load ("data_achievement", typeof(TextAsset)); 
			JsonData itemData = JsonMapper.ToObject (srcachievement.text); 
			for (int i = 0; i < itemData["thanhtich"].Count; i++) { 
				string idthanhtich = itemData["thanhtich"][i]["id"].ToString (); 
				// Convert.ToInt16 throws OverflowException for targets outside the 16-bit range.
				// money and jewel go through Convert.ToInt32 before widening to long.
				int so = Convert.ToInt16(itemData ["thanhtich"] [i] ["number"].ToString ()); 
				string icon = itemData["thanhtich"][i]["icon"].ToString (); 
				// The display name is read from the key held in ShareNetWork.paramnamelanguage, so
				// the JSON needs one name field per language key.
				string name = itemData ["thanhtich"][i][ShareNetWork.paramnamelanguage].ToString ();				   
				long money =  Convert.ToInt32 (itemData ["thanhtich"] [i] ["money"].ToString ()); 
				long jewel = Convert.ToInt32 (itemData ["thanhtich"] [i] ["jewel"].ToString ()); 
				ShareNetWork.arrthanhtich.Add (new ThanhTich (idthanhtich, so, icon, name, money, jewel)); 
			}

		}
	}


	/// <summary>
	/// Runs on every enable, before Start on first load. It clears the opponent-sync screen flag so
	/// invite callbacks are accepted again, and parks both invite frames off-screen.
	/// </summary>
	void OnEnable(){

		ShareNetWork.isdangmanhinhdongbodoithu = false;

		getstick ();

		CallCloseInvite ();
		CallCloseInviteTatTay ();
	}

#region button
	/// <summary>
	/// The friend-invite dialog opens only in invite-friend mode on iApps 1. It keeps the lock
	/// until CallFaceRequest or CallCloseDialogInviteFriend releases it. Otherwise the lock is
	/// released and the action follows numbuttonanimetion from drawbuttonanimation: 1 claims the
	/// shown reward, 2 opens the Inbox scene, and 0 does nothing.
	/// </summary>
	public void CallFaceInviteFriend(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;

		if (ShareNetWork.isshowinvitefriend && ShareNetWork.iApps == 1) {
			ScrollMenu.SetActive (false);
			ScrollSimple.SetActive (false);
			ScrollWorld.SetActive (false);

			FrameDialogInvite.SetActive (true);
		} else {
			ShareNetWork.isshowdialogpublic = false;
		if(ShareNetWork.numbuttonanimetion == 1){ // open qua chinh nhan thuong
			Thuong th = ShareNetWork.player.vThuong[ShareNetWork.numthuonganimation];

			// Message 68 carries the reward id, money and jewel, written in that order.
			Message mes = new Message (68);
			myIO.writeInt(th.id, mes);//id thuong
			myIO.writeLong(th.money, mes);//money
			myIO.writeLong(th.jewel, mes);//jewel

			ShareNetWork.session.itsMessenger.setNhanThuongListener(this);
			ShareNetWork.session.sendMessageTCP(mes);

			// The reward is removed locally before any reply. donenhanthuong or
			// exceptionnhanthuong later only update the money label or show a message.
			ShareNetWork.player.vThuong.RemoveAt(ShareNetWork.numthuonganimation);

			// Redraws at once so the button moves on to another reward or falls back to an
			// achievement.
			drawbuttonanimation();
		} else if(ShareNetWork.numbuttonanimetion == 2){
			MenuControl.numinbox = 3;

			AutoFade.LoadLevel ("Inbox", 0.5f, 0.2f, Color.clear);
		}
		}
	}
	/// <summary>
	/// Closes the dialog, releases the lock and restores the scroll that matches iApps. The first
	/// call creates and initialises the Face helper; later calls open its friend selector.
	/// </summary>
	public void CallFaceRequest(){
		ListAudio.numsound.Add ("3");
		ShareNetWork.isshowdialogpublic = false;

		FrameDialogInvite.SetActive (false);
		if (ShareNetWork.iApps == 1) {
			ScrollMenu.SetActive (true);
		} else if (ShareNetWork.iApps == 2) {
			ScrollSimple.SetActive (true);
		} else {
			ScrollWorld.SetActive (true);
		}


		if (ShareNative.face != null) {
			ShareNative.face.CallAppRequestAsFriendSelector ();

		} else {
			ShareNative.face = new Face (this);
			ShareNative.face.CallFBInit ();
		}
	}
	/// <summary>
	/// Same restore as CallFaceRequest, without the request.
	/// </summary>
	public void CallCloseDialogInviteFriend(){
		ListAudio.numsound.Add ("3");
		ShareNetWork.isshowdialogpublic = false;
		FrameDialogInvite.SetActive (false);
		if (ShareNetWork.iApps == 1) {
			ScrollMenu.SetActive (true);
		} else if (ShareNetWork.iApps == 2) {
			ScrollSimple.SetActive (true);
		} else {
			ScrollWorld.SetActive (true);
		}
	}
	/// <summary>
	/// The "freegold" pref holds the time of the last claim as "days:hours:minutes:seconds" since a
	/// fixed base date. A claim becomes ready one hour later. A later day means ready. A stored day
	/// in the future, or a later stored hour in the same day, restarts the stamp with a 59:59
	/// countdown. An empty or unparsable pref does the same. Otherwise the remaining minutes and
	/// seconds go to ShareNetWork, and FixedUpdate counts them down.
	/// </summary>
	void refreshfreegold(){
		DateTime theBaseTime = new DateTime (1990, 10, 20);
		DateTime currentTime = DateTime.Now;
		
		// Ticks since the base date become a TimeSpan. Days is the whole day count; Hours, Minutes
		// and Seconds are the remainder within that day.
		long timediff = (currentTime.Ticks - theBaseTime.Ticks);

		TimeSpan ts = new TimeSpan (timediff);

		string str = PlayerPrefs.GetString ("freegold", string.Empty);

		if (str.Equals (string.Empty)) {
			PlayerPrefs.SetString ("freegold", ts.Days + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds);
			ShareNetWork.minfreegold = 59;
			ShareNetWork.secfreegold = 59;
			ShareNetWork.iscallfreegold = true;
		} else {
			int day = 0, hour = 0, minute = 0, sec = 0;

			try {
				day = int.Parse (str.Split (':') [0]);
				hour = int.Parse (str.Split (':') [1]);
				minute = int.Parse (str.Split (':') [2]);
				sec = int.Parse (str.Split (':') [3]);
				if (day < ts.Days) {
					ShareNetWork.isdonefreegold = true;
					// Reward by VIP level: 0 → 500, then +500 per level up to 5 → 3000. Any other
					// level keeps 500.
					long mon = 500;
					if(ShareNetWork.getVip(ShareNetWork.player.vip) == 0){
						mon = 500;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 1){
						mon = 1000;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 2){
						mon = 1500;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 3){
						mon = 2000;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 4){
						mon = 2500;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 5){
						mon = 3000;
					} 
					tvFreeGold.GetComponent<UILabel> ().text = VN.nhancach + mon + " G";
				} else if (day > ts.Days) {
					PlayerPrefs.SetString ("freegold", ts.Days + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds);
					ShareNetWork.minfreegold = 59;
					ShareNetWork.secfreegold = 59;
					ShareNetWork.iscallfreegold = true;
				} else {
					if (hour < ts.Hours) {
						// Ready if the stamp is at least two hours back, or one hour back with its
						// minute already passed. Stamp 10:05:30 at 11:10 is ready; at 11:02 it is
						// not.
						if (hour < (ts.Hours - 1) || minute <= ts.Minutes) {
							ShareNetWork.isdonefreegold = true;
							long mon = 500;
							if(ShareNetWork.getVip(ShareNetWork.player.vip) == 0){
								mon = 500;
							} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 1){
								mon = 1000;
							} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 2){
								mon = 1500;
							} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 3){
								mon = 2000;
							} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 4){
								mon = 2500;
							} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 5){
								mon = 3000;
							} 
							tvFreeGold.GetComponent<UILabel> ().text = VN.nhancach + mon + " G";
						} else {
							// Stamp 10:05:30, now 11:02:40. Minutes are 5 − 2 = 3. Seconds 30 ≤
							// 40, so minutes drop to 2 and seconds become 60 − 40 + 30 = 50,
							// leaving 2:50.
							ShareNetWork.minfreegold = minute - ts.Minutes;
							if (sec <= ts.Seconds) {
								ShareNetWork.minfreegold--;
								ShareNetWork.secfreegold = 60 - ts.Seconds + sec;
							} else {
								ShareNetWork.secfreegold = sec - ts.Seconds;
							}
							ShareNetWork.iscallfreegold = true;
						}
					} else if (hour > ts.Hours) {
						PlayerPrefs.SetString ("freegold", ts.Days + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds);
						ShareNetWork.minfreegold = 59;
						ShareNetWork.secfreegold = 59;
						ShareNetWork.iscallfreegold = true;
					} else {
						Debug.Log ("21");
						//TH bang gio
						if (minute > ts.Minutes) {
							PlayerPrefs.SetString ("freegold", ts.Days + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds);
							ShareNetWork.minfreegold = 59;
							ShareNetWork.secfreegold = 59;
						} else if (minute < ts.Minutes) {
							// Same hour: minutes left are 59 minus the minutes passed, and seconds
							// are 60 minus the current second.
							ShareNetWork.minfreegold = 59 - (ts.Minutes - minute);
							ShareNetWork.secfreegold = 60 - ts.Seconds;
						} else {
							ShareNetWork.minfreegold = 59;
							ShareNetWork.secfreegold = 60 - ts.Seconds;
						}
						ShareNetWork.iscallfreegold = true;
					}
				}
			} catch (Exception e) {
				PlayerPrefs.SetString ("freegold", ts.Days + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds);
				ShareNetWork.minfreegold = 59;
				ShareNetWork.secfreegold = 59;
				ShareNetWork.iscallfreegold = true;
			}
		}
	}
	public void Callclosevinhdanh(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;
	}
	public void CallPlayNowVinhDanh(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;
	}
	/// <summary>
	/// Loads the cue sprites only while the static table is still null.
	/// </summary>
	public void getstick(){
		if(StickTable == null)
			StickTable = Resources.LoadAll<Sprite> ("Cue");
	}
	/// <summary>
	/// Sends claim message 95 only once the timer has marked the reward ready. The reply arrives in
	/// donefreegold, and Update then restarts the timer.
	/// </summary>
	public void CallDoneFreeGold(){
		if (ShareNetWork.isdonefreegold) {
			Message message = new Message (95);

			myIO.writeByte (1, message);
			ShareNetWork.session.itsMessenger.setDoneFreeGoldListener (this);
			ShareNetWork.session.sendMessageTCP (message);
		}
	}
#endregion

#region invite
	/// <summary>
	/// Slides the message frame in over 1 s, holds it for 5 s, then slides it out. Callers stop and
	/// restart it by name, so a new message restarts the hold; stopping by string works only
	/// because it is started by string.
	/// </summary>
	IEnumerator CallMessage() {
		iTween.MoveTo (sFrameMessage, new Vector3 (sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1.0f);
		yield return new WaitForSeconds (5.0f);
		iTween.MoveTo (sFrameMessage, new Vector3 (sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1.0f);
	}
	/// <summary>
	/// Shows the invite for 15 s, then waits 1 s for the slide-out before freeing istatusmoi for
	/// the next invite.
	/// </summary>
	IEnumerator CallInvite() {
		ListAudio.numsound.Add ("16");

		iTween.MoveTo (sFrameMoiDau, new Vector3 (spivotonmoidau.transform.position.x, spivotonmoidau.transform.position.y, spivotonmoidau.transform.position.z), 1.0f);
		yield return new WaitForSeconds (15.0f);
		iTween.MoveTo (sFrameMoiDau, new Vector3 (spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
		yield return new WaitForSeconds (1.0f);
		istatusmoi = 0;
	}
	/// <summary>
	/// Clears the other three invite frames first. At the end it sets issreadyhowinvitefriend so
	/// Update may show the next queued friend invite.
	/// </summary>
	IEnumerator CallInviteFriend() {
		ListAudio.numsound.Add ("16");

		CallCloseInvite ();
		CallCloseInviteTatTay ();
		CallCloseInviteTour ();
		iTween.MoveTo (sFrameMoiDauFriend, new Vector3 (spivotonmoidau.transform.position.x, spivotonmoidau.transform.position.y, spivotonmoidau.transform.position.z), 1.0f);
		yield return new WaitForSeconds (15.0f);
		iTween.MoveTo (sFrameMoiDauFriend, new Vector3 (spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
		yield return new WaitForSeconds (1.0f);

		ShareNetWork.issreadyhowinvitefriend = true;
		istatusmoi = 0;
	}
	/// <summary>
	/// Style 0 shows the money chip and fee. Otherwise the title switches and the money chip hides;
	/// isdcchoichungkettour[tournamentid] then chooses between the free label and the jewel fee.
	/// Shares the tattay pivots.
	/// </summary>
	IEnumerator CallInviteTour() {
		ListAudio.numsound.Add ("16");

		tvcointour.GetComponent<UILabel> ().text = "" + moneytournament;
		if (iskieumoidau) {//tour chung ket					
			schiptourmoney.SetActive (false);
			tvtitleinvitetour.GetComponent<UILabel>().text = LanguageScene.finalroundinvitation;
			if (ShareNetWork.player.isdcchoichungkettour [tournamentid]) {
				tvthuphitour.SetActive (false);
				tvfreetour.SetActive (true);
				schiptourjewel.SetActive (false);
			} else {
				tvthuphitour.SetActive (true);
				schiptourjewel.SetActive (true);
				tvfreetour.SetActive (false);
			}
		} else {
			tvtitleinvitetour.GetComponent<UILabel>().text = LanguageScene.tournamentinvitation;
			schiptourmoney.SetActive (true);
			tvthuphitour.SetActive (true);
			schiptourjewel.SetActive (false);
			tvfreetour.SetActive (false);
		}
		seticontour (tournamentid);


		iTween.MoveTo (sFrameMoiDauTour, new Vector3 (spivotonmoidautattay.transform.position.x, spivotonmoidautattay.transform.position.y, spivotonmoidautattay.transform.position.z), 1.0f);
		yield return new WaitForSeconds (15.0f);
		iTween.MoveTo (sFrameMoiDauTour, new Vector3 (spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
		yield return new WaitForSeconds (1.0f);
		istatusmoi = 0;
	}
	/// <summary>
	/// Ids 0 to 4 map to sprites; any other id leaves the previous sprite in place.
	/// </summary>
	void seticontour(int i){
		if (i == 0) {
			sicontour.GetComponent<UISprite> ().spriteName = "thanhtich_vietnam";
		} else if (i == 1) {
			sicontour.GetComponent<UISprite> ().spriteName = "thanhtich_china";
		} else if (i == 2) {
			sicontour.GetComponent<UISprite> ().spriteName = "thanhtich_india";
		} else if (i == 3) {
			sicontour.GetComponent<UISprite> ().spriteName = "thanhtich_german";
		} else if (i == 4) {
			sicontour.GetComponent<UISprite> ().spriteName = "thanhtich_america";
		}
	}
	/// <summary>
	/// Same timing as CallInvite: 15 s shown, 1 s to slide out, then istatusmoi is freed.
	/// </summary>
	IEnumerator CallInviteTatTay() {
		ListAudio.numsound.Add ("16");

		iTween.MoveTo (sFrameMoiDauTatTay, new Vector3 (spivotonmoidautattay.transform.position.x, spivotonmoidautattay.transform.position.y, spivotonmoidautattay.transform.position.z), 1.0f);
		yield return new WaitForSeconds (15.0f);
		iTween.MoveTo (sFrameMoiDauTatTay, new Vector3 (spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
		yield return new WaitForSeconds (1.0f);
		istatusmoi = 0;
	}
#endregion

	/// <summary>
	/// Four countdown messages spaced 8 + 8 + 8 + 6 = 30 s, each restarting CallMessage, then the
	/// maintenance panel.
	/// </summary>
	IEnumerator CallBaotri(){//Thoi gian bao tri
		stvMessage.GetComponent<UILabel> ().text = VN.hethongsebaotritrong30s;
		StopCoroutine ("CallMessage");
		StartCoroutine ("CallMessage");
		yield return new WaitForSeconds (8.0f);
		stvMessage.GetComponent<UILabel> ().text = VN.hethongsebaotritrong22s;
		StopCoroutine ("CallMessage");
		StartCoroutine ("CallMessage");
		yield return new WaitForSeconds (8.0f);
		stvMessage.GetComponent<UILabel> ().text = VN.hethongsebaotritrong14s;
		StopCoroutine ("CallMessage");
		StartCoroutine ("CallMessage");
		yield return new WaitForSeconds (8.0f);
		stvMessage.GetComponent<UILabel> ().text = VN.hethongsebaotritrong6s;
		StopCoroutine ("CallMessage");
		StartCoroutine ("CallMessage");
		yield return new WaitForSeconds (6.0f);
		callbaotrithoi ();
	}

	/// <summary>
	/// Loads the TroGiup scene without taking the dialog lock.
	/// </summary>
	public void CallDefaultButtonAnimation(){
		ListAudio.numsound.Add ("3");

		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("TroGiup", 0.5f, 0.2f, Color.clear);
	}

#region baotripublic
	/// <summary>
	/// Hides the frames for the current iApps plus the shared overlays and dialogs, then shows
	/// PanelBaotri with ShareNetWork.timebaotri. The panel's accept button quits the application.
	/// </summary>
	void callbaotrithoi(){//0 bao tri thoi
		if (ShareNetWork.iApps == 1) {
			FrameMenu.SetActive (false);
			ScrollMenu.SetActive (false);
		} else if (ShareNetWork.iApps == 2) {
			FrameSimple.SetActive (false);
			ScrollSimple.SetActive (false);
		} else if (ShareNetWork.iApps == 3) {
			FrameWorld.SetActive (false);
			ScrollWorld.SetActive (false);
		} else if (ShareNetWork.iApps == 10) {
			FrameGameOver.SetActive (false);
		}
		FrameGameOverTatTay.SetActive (false);
		FrameLuckyBox.SetActive (false);
		PublicBottom.SetActive (false);
		TotalMoney.SetActive (false);
		sBgReconnect.SetActive (false);
		callclosealldialog ();

		tvminbaotri.GetComponent<UILabel> ().text = ShareNetWork.timebaotri + " phút nữa";
		PanelBaotri.SetActive (true);
	}
	public void CallAcceptBaoTri(){
		Application.Quit ();
	}
	/// <summary>
	/// Hides every dialog frame. Each frame field must be assigned, or SetActive throws.
	/// </summary>
	public void callclosealldialog(){
		FrameDialogDisconnect.SetActive (false);
		FrameDialogReconnect.SetActive (false);
		FrameDialogSimpleTour.SetActive (false);
		FrameDialogQuitGame.SetActive (false);
		FrameLevelUp.SetActive (false);
		FrameUpdateVersion.SetActive (false);
		FrameRate.SetActive (false);
		FrameBaoTri.SetActive (false);
		FrameRecon30s.SetActive (false);
		FrameTour.SetActive (false);
		FrameNotification.SetActive (false);
		Framequangcao.SetActive (false);
	}
#endregion

#region cac function
	/// <summary>
	/// Pattern shared by the scene buttons: take the lock, unload unused assets, fade to the scene.
	/// The lock stays set while the new scene loads.
	/// </summary>
	public void CallInfo(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;

		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("Info", 0.5f, 0.2f, Color.clear);
	}
	public void CallShop(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;

		// iCallShop tells the Shop scene which entry opened it: 0 here, 1 from CallMuaGold, 2 from
		// CallMuaKimCuong.
		ShareNetWork.iCallShop = 0;
		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}
	public void CallMuaGold(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;

		// Shop opens only when not already in the gold purchase, not on the all-in game-over
		// screen and not in game-over state 5. Otherwise the lock is given back, so later public
		// taps still work.
		if (!MuaGoldControl.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5) {

			ShareNetWork.iCallShop = 1;
			Resources.UnloadUnusedAssets ();
			AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
		} else {
			ShareNetWork.isshowdialogpublic = false;
		}
	}
	public void CallMuaKimCuong(){
		ListAudio.numsound.Add ("3");
        
        if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;

		// Same gate as CallMuaGold, but checks MuaKimCuong.inmuagold.
		if (!MuaKimCuong.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5) {

			ShareNetWork.iCallShop = 2;
			Resources.UnloadUnusedAssets ();
			AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
		} else {
			ShareNetWork.isshowdialogpublic = false;
		}
	}
#endregion

	/// <summary>
	/// Message 120 carries touridmoidau, nickmoidau and namemoidau in that order. The lock stays
	/// set until a donedau or exceptiondau callback is handled in Update.
	/// </summary>
	public void CallYesInvite(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;
		istatusmoi = 0;
		CallCloseInvite ();
		callclosealldialog ();

		Message message = new Message (120);
		myIO.writeInt (touridmoidau, message);
		myIO.writeString (nickmoidau, message);
		myIO.writeString (namemoidau, message);
		ShareNetWork.session.sendMessageTCP (message);
	}
	/// <summary>
	/// simpleplayId 7 is the value this component uses for the tattay invite; FindPlayer is loaded
	/// with it.
	/// </summary>
	public void CallYesInviteTatTay(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;
		callclosealldialog ();

		istatusmoi = 0;

		ShareNetWork.player.simpleplayId = 7;
		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
	}
	/// <summary>
	/// Exactly one of the two flags ends up true, following iskieumoidau, and tourId carries the
	/// invite's tournament into the Tournament scene.
	/// </summary>
	public void CallYesInviteTour(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;
		istatusmoi = 0;
		callclosealldialog ();

		ShareNetWork.isclickdongytimtourvongloai = false;
		ShareNetWork.isclickdongytimtourchungket = false;
		if (!iskieumoidau) {
			ShareNetWork.isclickdongytimtourvongloai = true;
		} else {
			ShareNetWork.isclickdongytimtourchungket = true;
		}
		ShareNetWork.player.tourId = tournamentid;

		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("Tournament", 0.5f, 0.2f, Color.clear);
	}
	/// <summary>
	/// Sends message 91 over UDP with the player's userid and channel argument 1. The outcome
	/// returns through donepublicsyninvitefriend or exceptionsyninvitefriend.
	/// </summary>
	public void CallYesInviteFriend(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;
		callclosealldialog ();

		Message message = new Message (91);
		myIO.writeInt (ShareNetWork.player.userid, message);
		ShareNetWork.session.sendMessageUDP (message, 1);
	}
	public void CallNoInviteFriend(){
		istatusmoi = 0;
		CallCloseInviteFriend ();
	}
	void CallCloseInviteFriend(){
		StopCoroutine (CallInviteFriend ());
		iTween.MoveTo (sFrameMoiDauFriend, new Vector3 (spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
	}
	/// <summary>
	/// The opt-out is saved in PlayerPrefs, so it also holds after restarts.
	/// </summary>
	public void CallCheckBoxTatTay(){
		cshowinvitetattay.GetComponent<UISprite> ().spriteName = "check_but";
		checkinvitetattay = 0;
		PlayerPrefs.SetInt ("checkinvitetattay", 0);
	}
	/// <summary>
	/// Declining frees istatusmoi at once, without waiting for the coroutine's final second.
	/// </summary>
	public void CallNoInvite(){
		istatusmoi = 0;
		CallCloseInvite ();
	}
	public void CallNoInviteTour(){
		istatusmoi = 0;
		CallCloseInviteTour ();
	}
	public void CallNoInviteTatTay(){
		istatusmoi = 0;
		CallCloseInviteTatTay ();
	}


	public void CallRank(){
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic)
			return;
		ShareNetWork.isshowdialogpublic = true;

		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("Rank", 0.5f, 0.2f, Color.clear);
	}


	/// <summary>
	/// Stop by name matches the string-started CallInvite coroutine.
	/// </summary>
	private void CallCloseInvite(){
		/* invite binh thuong */
		StopCoroutine ("CallInvite");
		iTween.MoveTo (sFrameMoiDau, new Vector3 (spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
	}
	private void CallCloseInviteTatTay(){
		/* invite tat tay */
		StopCoroutine ("CallInviteTatTay");
		iTween.MoveTo (sFrameMoiDauTatTay, new Vector3 (spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
	}
	private void CallCloseInviteTour(){
		StopCoroutine ("CallInviteTour");
		iTween.MoveTo (sFrameMoiDauTour, new Vector3 (spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
	}





	/// <summary>
	/// Counts the free-gold timer down about once per second; the check runs each fixed step and
	/// ticks only when over 1 s has passed. At 0:00, the next tick sets seconds to 59, stops the
	/// timer and shows the reward label. Labels are not zero-padded: 4 minutes 5 seconds shows
	/// "4:5".
	/// </summary>
	void FixedUpdate(){
		if (ShareNetWork.iscallfreegold) {
			if (Time.time - last_timecountfreegold > 1.0f) {
				last_timecountfreegold = Time.time;
				if (ShareNetWork.secfreegold > 0)
					ShareNetWork.secfreegold--;
				else {
					ShareNetWork.secfreegold = 59;
					if (ShareNetWork.minfreegold > 0)
						ShareNetWork.minfreegold--;
					else {
						ShareNetWork.iscallfreegold = false;
					}
				}
				if (ShareNetWork.iscallfreegold) {
					tvFreeGold.GetComponent<UILabel> ().text = ShareNetWork.minfreegold + ":" + ShareNetWork.secfreegold;
				} else {
					ShareNetWork.isdonefreegold = true;
					long mon = 500;
					if(ShareNetWork.getVip(ShareNetWork.player.vip) == 0){
						mon = 500;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 1){
						mon = 1000;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 2){
						mon = 1500;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 3){
						mon = 2000;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 4){
						mon = 2500;
					} else if(ShareNetWork.getVip(ShareNetWork.player.vip) == 5){
						mon = 3000;
					} 
					tvFreeGold.GetComponent<UILabel> ().text = VN.nhancach + mon + " G";
				}
			}
		}
	}

	/// <summary>
	/// Returns an int from 0 to num − 1; the integer Range excludes its upper bound.
	/// </summary>
	int callrannum(int num){
		return UnityEngine.Random.Range (0, num);
	}
	/// <summary>
	/// Picks what the bottom button shows, in priority order: the friend-invite prompt (mode 0),
	/// else a random pending reward (mode 1), else a random unreached achievement (mode 2).
	/// numbuttonanimetion records the mode for CallFaceInviteFriend. If no achievement is picked,
	/// the button and mode stay as they were.
	/// </summary>
	void drawbuttonanimation(){
		if (ShareNetWork.isshowinvitefriend && ShareNetWork.iApps == 1) {
			ShareNetWork.numbuttonanimetion = 0;
			sDefaultButtonAnimation.SetActive (false);
			sButtonInviteBonusAchi.SetActive (true);
			tvnamethanhtichanimetion.SetActive (false);
			sButtonInviteBonusAchi.GetComponent<UISprite> ().spriteName = "facebook_moi_o_duoi";
			sButtonInviteBonusAchi.GetComponent<UISprite> ().SetDimensions (42, 61);
			scontentInviteFriend.SetActive (true);
			scontentthuong.SetActive (false);
			scontentthanhtich.SetActive (false);
		} else if (ShareNetWork.player.vThuong != null && ShareNetWork.player.vThuong.Count > 0) {
			int beginindex = 0;
			// With one reward the index stays 0; otherwise any index from 0 to Count − 1.
			if (ShareNetWork.player.vThuong.Count > 1)
				beginindex = UnityEngine.Random.Range (0, ShareNetWork.player.vThuong.Count);

			ShareNetWork.numbuttonanimetion = 1;
			ShareNetWork.numthuonganimation = beginindex;

			sDefaultButtonAnimation.SetActive (false);
			sButtonInviteBonusAchi.SetActive (true);
			tvnamethanhtichanimetion.SetActive (false);
			sButtonInviteBonusAchi.GetComponent<UISprite> ().spriteName = ShareNetWork.player.vThuong [beginindex].idimage;
			tvmoneythuongbuttonanimation.GetComponent<UILabel> ().text = ShareNetWork.player.vThuong [beginindex].money + "G";
			tvcontentthuongbuttionanimation.GetComponent<UILabel> ().text = ShareNetWork.player.vThuong [beginindex].title;
			sButtonInviteBonusAchi.GetComponent<UISprite> ().SetDimensions (78, 71);
			scontentInviteFriend.SetActive (false);
			scontentthuong.SetActive (true);
			scontentthanhtich.SetActive (false);
		} else {
			 	// tao mang thanh tich
				// tao rand chay tu 0 -> 4
				// chay for duyet mang thanh tich lay icon - money

				int y = -1, y1 = -1, y2 = -1, y3 = -1, y4 = -1;

				for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++) {
					if (ShareNetWork.arrthanhtich [i].id.Equals ("thamgiagiaidau")) {
						if (ShareNetWork.player.record.getTotaltour () < ShareNetWork.arrthanhtich [i].number) {
							y = i;
							break;
						}
					}
				}
				for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++) {
					if (ShareNetWork.arrthanhtich [i].id.Equals ("vodichgiaidau")) {
						if (ShareNetWork.player.record.getWintour () < ShareNetWork.arrthanhtich [i].number) {
							y1 = i;
							break;
						}
					}
				}
				for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++) {
					if (ShareNetWork.arrthanhtich [i].id.Equals ("win")) {
						if (ShareNetWork.player.record.getWin () < ShareNetWork.arrthanhtich [i].number) {
							y2 = i;
							break;
						}
					}
				}
				for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++) {
					if (ShareNetWork.arrthanhtich [i].id.Equals ("winconsec")) {
						if (ShareNetWork.player.record.getWinconsec () < ShareNetWork.arrthanhtich [i].number) {
							y3 = i;
							break;
						}
					}
				}
				for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++) {
					if (ShareNetWork.arrthanhtich [i].id.Equals ("danhvaolo")) {
						if (ShareNetWork.player.record.getTotalball () < ShareNetWork.arrthanhtich [i].number) {
							y4 = i;
							break;
						}
					}
				}

				// Up to five random draws over the five categories, stopping at the first category
				// that has a target. Example: if only y2 is set, each draw succeeds with chance
				// 1/5, and all five draws can miss.
				int demnum = 0;
				int beginindex = -1;
				int randnum = 0;
				while (demnum < 5 && beginindex < 0) {
					demnum++;
					randnum = callrannum (5);
					if (randnum == 0)
						beginindex = y;
					else if (randnum == 1)
						beginindex = y1;
					else if (randnum == 2)
						beginindex = y2;
					else if (randnum == 3)
						beginindex = y3;
					else if (randnum == 4)
						beginindex = y4;
				}

				if (beginindex >= 0) {
					ShareNetWork.numbuttonanimetion = 2;
					sDefaultButtonAnimation.SetActive (false);
					sButtonInviteBonusAchi.SetActive (true);
					sButtonInviteBonusAchi.GetComponent<UISprite> ().spriteName = ShareNetWork.arrthanhtich [beginindex].icon;
					tvmoneythanhtichbuttonanimation.GetComponent<UILabel> ().text = ShareNetWork.arrthanhtich [beginindex].money + "G";
					tvcontentthanhtichbuttionanimation.GetComponent<UILabel> ().text = ShareNetWork.arrthanhtich [beginindex].name;
					sButtonInviteBonusAchi.GetComponent<UISprite> ().SetDimensions (78, 71);
					scontentInviteFriend.SetActive (false);
					scontentthuong.SetActive (false);
					scontentthanhtich.SetActive (true);
					sbgnenthanhtich.SetActive (true);
					tvnamethanhtichanimetion.SetActive (true);
					// randnum still names the chosen category, so the label shows that counter
					// against the target, e.g. "12/20".
					if (randnum == 0) {
						tvnamethanhtichanimetion.GetComponent<UILabel> ().text = ShareNetWork.player.record.getTotaltour () + "/" + ShareNetWork.arrthanhtich [beginindex].number;
					} else if (randnum == 1) {
						tvnamethanhtichanimetion.GetComponent<UILabel> ().text = ShareNetWork.player.record.getWintour () + "/" + ShareNetWork.arrthanhtich [beginindex].number;
					} else if (randnum == 2) {
						tvnamethanhtichanimetion.GetComponent<UILabel> ().text = ShareNetWork.player.record.getWin () + "/" + ShareNetWork.arrthanhtich [beginindex].number;
					} else if (randnum == 3) {
						tvnamethanhtichanimetion.GetComponent<UILabel> ().text = ShareNetWork.player.record.getWinconsec () + "/" + ShareNetWork.arrthanhtich [beginindex].number;
					} else if (randnum == 4) {
						tvnamethanhtichanimetion.GetComponent<UILabel> ().text = ShareNetWork.player.record.getTotalball () + "/" + ShareNetWork.arrthanhtich [beginindex].number;
					}
				}

		}
	}
	/// <summary>
	/// Each frame it keeps the sync traffic going, then applies whatever the callbacks flagged. The
	/// flags are handled here in the main loop rather than inside the listener callbacks.
	/// </summary>
	void Update(){
		// gui105 counts UDP syncs sent and nhan105 counts replies. More than 5 unanswered makes
		// the session drop UDP.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 5) {
			ShareNetWork.session.setnullUDP ();
		}
		// UDP sync every 2 s: message 105 with the userid and byte 1. It is sent only when logged
		// in and UDP is not marked disconnected.
		if (lasttimeudpsyn < 0 || (Time.time - lasttimeudpsyn > 2.0f)) {
			if (ShareNetWork.session != null && ShareNetWork.player != null && ShareNetWork.isLogin && !ShareNetWork.disconnectudp) {
				lasttimeudpsyn = Time.time;
				ShareNetWork.gui105++;
				Message message = new Message (105); 
				myIO.writeInt (ShareNetWork.player.userid, message);
				myIO.writeByte (1, message); 
				ShareNetWork.session.sendMessageUDP (message, 0); 
			}
		} 
		// TCP sync every 5 s regardless of login; the timer advances even when there is no
		// session.
		if (lasttimetcpsyn < 0 || (Time.time - lasttimetcpsyn > 5.0f)) { 
			lasttimetcpsyn = Time.time;
			Message message = new Message (105);
			myIO.writeByte (1, message);
			if (ShareNetWork.session != null)
				ShareNetWork.session.sendMessageTCP (message);
		}
		if(isdonenhanthuong){
			isdonenhanthuong = false;
			tvMoney.GetComponent<UILabel> ().text = "" + ShareNetWork.player.moneys;
			stvMessage.GetComponent<UILabel> ().text = VN.nhanthuongthanhcong;
			StopCoroutine ("CallMessage");
			StartCoroutine ("CallMessage");
			drawbuttonanimation ();
		}
		if(isexceptionnhanthuong){
			isexceptionnhanthuong = false;
			MessagePublic.tvmessage = messexceptionnhanthuong;
			MessagePublic.iscallmessage = true;
		}


		if(ShareNetWork.isLogin && ShareNetWork.iscalldrawiconpublicinvite){
			ShareNetWork.iscalldrawiconpublicinvite = false;
			drawbuttonanimation ();
		}


		if (ShareNetWork.baotri == 1 && ShareNetWork.isLogin && !isbaotri) {
			isbaotri = true;
			StartCoroutine ("CallBaotri");
		}

		//gui data invite friend len server
		if (ShareNetWork.isinvitecommit) {
			ShareNetWork.isinvitecommit = false;
			try {
				JsonData itemData = JsonMapper.ToObject (ShareNetWork.datainvitefriend);
				int soluong = itemData ["to"].Count;
				int codeinvitefriend = 0;
				if (soluong > 0 && soluong < 5) { // thuong
					codeinvitefriend = 1;
				} else if (soluong >= 5 && soluong < 10) { // bac
					codeinvitefriend = 5;
				} else if (soluong >= 10 && soluong < 20) { // vang
					codeinvitefriend = 10;
				} else if (soluong >= 20 && soluong < 30) { // bach kim
					codeinvitefriend = 20;
				} else if (soluong >= 30) { // kim cuong
					codeinvitefriend = 30;
				}
				if (codeinvitefriend != 0) {
					Message message = new Message (85);
					myIO.writeByte (codeinvitefriend, message);
					ShareNetWork.session.sendMessageTCP (message);
				}

			} catch (Exception e) {
			}
		}





		// The claim succeeded, so the current time becomes the new stamp and a fresh 59:59
		// countdown starts.
		if (isdonefreegold) {
			isdonefreegold = false;
			ShareNetWork.isdonefreegold = false;
			DateTime theBaseTime = new DateTime (1990, 10, 20);
			DateTime currentTime = DateTime.Now;
			
			long timediff = (currentTime.Ticks - theBaseTime.Ticks);

			TimeSpan ts = new TimeSpan (timediff);
			PlayerPrefs.SetString ("freegold", ts.Days + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds);
			stvMessage.GetComponent<UILabel> ().text = messfreegold;
			ShareNetWork.minfreegold = 59;
			ShareNetWork.secfreegold = 59;
			ShareNetWork.iscallfreegold = true;
			tvMoney.GetComponent<UILabel> ().text = "" + ShareNetWork.player.moneys;
			StopCoroutine ("CallMessage");
			StartCoroutine ("CallMessage");
		}

		// Shows one queued friend invite at a time, gated by issreadyhowinvitefriend. simpleid
		// below 7 indexes moneysimple, and 7 shows "All in"; higher ids leave the old label.
		if (ShareNetWork.player != null && ShareNetWork.player.vRevInvite != null && ShareNetWork.player.vRevInvite.Count > 0 && ShareNetWork.issreadyhowinvitefriend) {
			ShareNetWork.issreadyhowinvitefriend = false;
			tvmoidaufriend.GetComponent<UILabel> ().text = ShareNetWork.player.vRevInvite [0].name;
			if (ShareNetWork.player.vRevInvite [0].simpleid < 7) {
				tvcoinmoidaufriend.GetComponent<UILabel> ().text = "" + ShareNetWork.moneysimple [ShareNetWork.player.vRevInvite [0].simpleid];
			} else if (ShareNetWork.player.vRevInvite [0].simpleid == 7) {
				tvcoinmoidaufriend.GetComponent<UILabel> ().text = "All in";
			}
			ShareNetWork.player.vRevInvite.RemoveAt (0);
			StartCoroutine (CallInviteFriend ());
		}

		if (ShareNetWork.isvuacongtieninvite) {
			ShareNetWork.isvuacongtieninvite = false;
			tvMoney.GetComponent<UILabel> ().text = "" + ShareNetWork.player.moneys;
			drawbuttonanimation ();
		}



		// The server answered the moidau invite. The overlay is cleared and PanelInvite is shown,
		// and the return skips the rest of this frame.
		if (isdonedau) {
			isdonedau = false;

			ShareNetWork.isshowdialogpublic = false;
			if (ShareNetWork.iApps == 1) {
				FrameMenu.SetActive (false);
				ScrollMenu.SetActive (false);
			} else if (ShareNetWork.iApps == 2) {
				FrameSimple.SetActive (false);
				ScrollSimple.SetActive (false);
			} else if (ShareNetWork.iApps == 3) {
				FrameWorld.SetActive (false);
				ScrollWorld.SetActive (false);
			} else if (ShareNetWork.iApps == 10) {
				FrameGameOver.SetActive (false);
			}
			FrameGameOverTatTay.SetActive (false);
			FrameLuckyBox.SetActive (false);
			PublicBottom.SetActive (false);
			TotalMoney.SetActive (false);
			sBgReconnect.SetActive (false);
			FrameDialogDisconnect.SetActive (false);
			FrameDialogReconnect.SetActive (false);
			FrameDialogSimpleTour.SetActive (false);
			FrameDialogQuitGame.SetActive (false);

			sFrameMoiDau.transform.position = spivotoffmoidau.transform.position;
			LogoPublic.SetActive(false);
			PanelInvite.SetActive(true);
			return;
		}
		// Registers this component with the messenger for the four invite kinds, then ends the
		// frame.
		if (ShareNetWork.iscothemoidau) {
			ShareNetWork.iscothemoidau = false;
			ShareNetWork.isshowdialogpublic = false;
			ShareNetWork.session.itsMessenger.setMoiDauTatTayListener (this);
			ShareNetWork.session.itsMessenger.moidauListener (this);
			ShareNetWork.session.itsMessenger.setmoidautourListner (this);//tour
			ShareNetWork.session.itsMessenger.setPublicInviteFriend (this);// public
			return;
		}
		if (isexceptionacceptinvitefriend) {
			isexceptionacceptinvitefriend = false;
			ShareNetWork.isshowdialogpublic = false;
			stvMessage.GetComponent<UILabel> ().text = messexceptionacceptinvitefriend;
			CallNoInviteFriend ();
			StopCoroutine ("CallMessage");
			StartCoroutine ("CallMessage");
		}
		if (iscallsyninvitefriend) {
			iscallsyninvitefriend = false;
			ShareNetWork.isshowdialogpublic = false;
			if (ShareNetWork.iApps == 1) {
				FrameMenu.SetActive (false);
				ScrollMenu.SetActive (false);
			} else if (ShareNetWork.iApps == 2) {
				FrameSimple.SetActive (false);
				ScrollSimple.SetActive (false);
			} else if (ShareNetWork.iApps == 3) {
				FrameWorld.SetActive (false);
				ScrollWorld.SetActive (false);
			} else if (ShareNetWork.iApps == 10) {
				FrameGameOver.SetActive (false);
			}
			FrameGameOverTatTay.SetActive (false);
			FrameLuckyBox.SetActive (false);
			PublicBottom.SetActive (false);
			TotalMoney.SetActive (false);
			sBgReconnect.SetActive (false);
			FrameDialogDisconnect.SetActive (false);
			FrameDialogReconnect.SetActive (false);
			FrameDialogSimpleTour.SetActive (false);
			FrameDialogQuitGame.SetActive (false);

			sFrameMoiDauFriend.transform.position = spivotoffmoidau.transform.position;
			LogoPublic.SetActive(false);
			sFrameSynInviteFriend.SetActive (true);
		}
		// An else-if chain, so at most one branch runs per frame. Messages come first, then new
		// moidau, tattay and tour invites, then the 30 s cooldowns, then the disconnect screen. A
		// pending invite waits while a message is shown.
		if (isexceptionmoidau) {
			ShareNetWork.isshowdialogpublic = false;
			isexceptionmoidau = false;
			stvMessage.GetComponent<UILabel> ().text = messexceptionmoidau;
			StopCoroutine ("CallMessage");
			StartCoroutine ("CallMessage");
		} else if (iscallmessage) {
			iscallmessage = false;
			stvMessage.GetComponent<UILabel> ().text = tvmessage;
			StopCoroutine ("CallMessage");
			StartCoroutine ("CallMessage");
		} else if (isconguoimoidau) {
			isconguoimoidau = false;
			// −1 marks an invite without a stake table entry: it is dropped, and the next invite
			// may come.
			if (touridmoidau == -1) {
				istatusmoi = 0;
				iscompletemoidau = true;
				return;
			}
			// Starts the 30 s window before iscompletemoidau frees. The invite itself is gone
			// after about 16 s.
			last_timemoidau = Time.time;
			tvnamemoidau.GetComponent<UILabel> ().text = namemoidau;
			tvchipmoidau.GetComponent<UILabel> ().text = "" + ShareNetWork.moneysimple [touridmoidau];
			CallCloseInviteTatTay ();
			CallCloseInviteTour ();
			CallCloseInviteFriend ();
			StartCoroutine ("CallInvite");
		} else if (isconguoimoidautattay) {
			isconguoimoidautattay = false;
			last_timemoidautattay = Time.time;
			CallCloseInvite ();
			CallCloseInviteTour ();
			CallCloseInviteFriend ();
			StartCoroutine ("CallInviteTatTay");
		} else if (isconguoimoidautour) {
			isconguoimoidautour = false;
			last_timemoidautour = Time.time;
			CallCloseInvite ();
			CallCloseInviteTatTay ();
			CallCloseInviteFriend ();
			StartCoroutine ("CallInviteTour");
		} else if (!iscompletemoidau && (Time.time - last_timemoidau > 30.0f)) {
			iscompletemoidau = true;
		} else if (!iscompletemoidautattay && (Time.time - last_timemoidautattay > 30.0f)) {
			iscompletemoidautattay = true;
		}
		else if (!iscompletemoidautour && (Time.time - last_timemoidautour > 30.0f)) {
			iscompletemoidautour = true;
		} 
		else if (ShareNetWork.disconnect && ShareNetWork.iApps != 0 && iscallreconnectmenu && !ShareNetWork.matchinvite) {
			if (ShareNetWork.iApps == 1) {
				FrameMenu.SetActive (false);
				ScrollMenu.SetActive (false);
			} else if (ShareNetWork.iApps == 2) {
				FrameSimple.SetActive (false);
				ScrollSimple.SetActive (false);
			} else if (ShareNetWork.iApps == 3) {
				FrameWorld.SetActive (false);
				ScrollWorld.SetActive (false);
			}
			FrameLoadding.SetActive (false);
			FrameGameOver.SetActive (false);
			FrameGameOverTatTay.SetActive (false);
			FrameLuckyBox.SetActive (false);
			PublicBottom.SetActive (false);
			TotalMoney.SetActive (false);
			LogoPublic.SetActive (true);
			FrameReconnect.SetActive (true);
			sBgReconnect.SetActive (false);
			FrameDialogDisconnect.SetActive (false);
			FrameDialogReconnect.SetActive (false);
			FrameDialogSimpleTour.SetActive (false);
			FrameDialogQuitGame.SetActive (false);
			PanelInvite.SetActive (false);
			ShareNetWork.isLogin = false;
			iscallreconnectmenu = false;
		}

	}


#region publicsyninvitefriend
	/// <summary>
	/// Accepted only when no invite is showing, the previous moidau window has ended, and the
	/// opponent-sync screen is not active. Otherwise the invite is dropped.
	/// </summary>
	public virtual void donemoidau(string nick, string name, int tourid){
		if (!iscompletemoidau || istatusmoi != 0 || ShareNetWork.isdangmanhinhdongbodoithu)
			return;
		istatusmoi = 1;
		isconguoimoidau = true;
		iscompletemoidau = false;
		nickmoidau = nick;
		namemoidau = name;
		touridmoidau = tourid;
	}
	/// <summary>
	/// Stores the table id for the next scene; Update shows PanelInvite.
	/// </summary>
	public virtual void donedau(int tourid){
		if (ShareNetWork.isdangmanhinhdongbodoithu)
			return;
		ShareNetWork.player.simpleplayId = tourid;
		isdonedau = true;
	}



	/// <summary>
	/// Also dropped when the player has opted out with checkinvitetattay 0.
	/// </summary>
	public virtual void donemoidautattay(){
		if (!iscompletemoidautattay || istatusmoi != 0 ||  checkinvitetattay == 0 || ShareNetWork.isdangmanhinhdongbodoithu)
			return;
		istatusmoi = 2;
		isconguoimoidautattay = true;
		iscompletemoidautattay = false;
	}
	/// <summary>
	/// Update shows the message and releases the dialog lock taken by CallYesInvite.
	/// </summary>
	public virtual void exceptiondau(string mess){
		isexceptionmoidau = true;
		messexceptionmoidau = mess;
	}



	/// <summary>
	/// Style 0 is the regular tour invite; any other value sets iskieumoidau, which CallInviteTour
	/// uses for the final-round layout.
	/// </summary>
	public virtual void donemoidautour (byte style, long moeny, int tourid){
		if (!iscompletemoidautour || istatusmoi != 0 || ShareNetWork.isdangmanhinhdongbodoithu)
			return;
		istatusmoi = 3;
		moneytournament = moeny;
		tournamentid = tourid;
		if (style == 0) {//gold
			iskieumoidau = false;
            Debug.Log("moi dau gold");
        } else {
			//kim cuong
            Debug.Log("moi dau kim cuong");

            iskieumoidau = true;
		}
		isconguoimoidautour = true;
		iscompletemoidautour = false;
	}

	public virtual void exceptionsyninvitefriend(string mess){
		isexceptionacceptinvitefriend = true;
		messexceptionacceptinvitefriend = mess;
	}
	/// <summary>
	/// idmoi 1 is ignored while iskhongdongbomoichoibanbenua is set. Otherwise the invite details
	/// are stored on the player and Update opens sFrameSynInviteFriend.
	/// </summary>
	public virtual void donepublicsyninvitefriend(byte idmoi, int syninvite, int simpleid, long money, string name, long level, long vip){
		if (idmoi == 1 && ShareNetWork.iskhongdongbomoichoibanbenua) {
			return;
		}
		ShareNetWork.player.syninvite = new SynFriendInvite(syninvite, simpleid, money, name, level, vip);
		iscallsyninvitefriend = true;
	}

	/// <summary>
	/// Only records the reply; Update resets the stamp and timer and shows mess.
	/// </summary>
	public virtual void donefreegold(int id, string mess){
		isdonefreegold = true;
		messfreegold = mess;
	}

	public virtual void donenhanthuong(){
		isdonenhanthuong = true;
	}
	/// <summary>
	/// Update passes mess to MessagePublic for display.
	/// </summary>
	public virtual void exceptionnhanthuong(string mess){
		isexceptionnhanthuong = true;
		messexceptionnhanthuong = mess; 
	}
#endregion
}
