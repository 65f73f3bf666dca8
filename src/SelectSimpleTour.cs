/*
 * Runs a tour-picking screen in which eight tour cards sit side by side along x and a camera is
 * moved from card to card. On each enable it refreshes shared player state, shows level locks, may
 * open a rate dialog, and places the camera on a card chosen from the player's money and level.
 * Each card can flip to an info side through two chained iTween rotations whose oncomplete
 * callbacks swap the content and info objects. A per-card bool records which side is up, and
 * xulydongcuainfotour flips every info card back before navigation or disable. Tapping a card's
 * front either loads the "FindPlayer" scene with simpleplayId set or opens a requirement frame,
 * and isshowdialog makes Back and Escape close that frame instead of leaving.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System.Collections.Generic;

/// <summary>
/// Two index schemes are in use: currView numbers the cards by camera order (0 HoChiMinh, 1
/// Toronto, 2 Jakarta, 3 Moscow, 4 LasVegas, 5 Tokyo, 6 London, 7 Monaco), while simpleplayId and
/// checkmoney/checkstar use 0 Toronto through 6 Monaco and 7 HoChiMinh.
/// </summary>
public class SelectSimpleTour : MonoBehaviour {
	/// <summary>
	/// Card roots; their world x positions are what the camera snaps to and what initcurrentView
	/// measures against, so their order along x must match the currView numbering.
	/// </summary>
	public GameObject sHochiMinh,sToRonTo,sJakarta,sMoscow,sLasVeGas,sToKyO,sLonDon,sMonaco;
	/// <summary>
	/// Each Content/Info pair is the front and back face of one card; exactly one is meant to be
	/// active once a flip finishes.
	/// </summary>
	public GameObject sHoChiMinhContent, sHoChiMinhInfo;
	public GameObject sWorldContent,sWorldInfo;
	public GameObject sJakataContent, sJakataInfo;
	public GameObject sMoscowContent, sMoscowInfo;
	public GameObject sLasvegasContent,sLasvegasInfo;
	public GameObject sTokyoContent,sTokyoInfo;
	public GameObject sLodonInfo,sLondonContent;
	public GameObject sMonacoContent,sMonacoInfo;
	/// <summary>
	/// Lock markers for the six level-gated cards; checklocklevel decides their visibility and the
	/// flip-to-info callbacks hide the one on the card being turned.
	/// </summary>
	public GameObject sStarJakata,sStarMoscow,sStarLasVeGas,sStarTokyo,sStarLondon,sStarMonaco;
	public GameObject FrameTour;
	public GameObject ScrollTour;
	public GameObject BottomPublic;
	public GameObject TopLogo;
	/// <summary>
	/// checkmoney shows sYes/sNo (money shortfall, Yes leads to the shop) and checkstar shows
	/// sAccept (level shortfall), so which buttons appear tells which check failed.
	/// </summary>
	public GameObject sYes,sNo,sAccept;
	/// <summary>
	/// Indexed in step with player._simplenumberplayer in OnEnable, so it needs at least as many
	/// entries as that array.
	/// </summary>
	public GameObject []NumPlayer;
	public GameObject ViewCamera;
	public GameObject tvMoney,tvJewel,tvName,tvLevel,sBlue,sAvatar;
	public GameObject scrollsimple,ScrollMenuView,PanelMenu,PanelTour;
	public GameObject tvReqContent, tvReqMoney,tvReqStar, sFrameReq,sFrofile;
	
	// label Info HCM
	public UILabel prizehcm, playeronlinehcm, entryfeehcm, tylegamehcm, luatchoitomtathcm, luatchoilonghcm;
	
	// label Info Hanoi
	public UILabel prizehanoi, playeronlinehanoi, entryfeehanoi, tylegamehanoi, luatchoitomtathanoi, luatchoilonghanoi;
	
	// label Info Jakarta
	public UILabel prizejakatar, playeronlinejakatar, entryfeejakatar, tylegamejakatar, luatchoitomtatjakatar, luatchoilongjakatar;
	
	// label Info Moscow
	public UILabel prizemoscow, playeronlinemoscow, entryfeemoscow, tylegamemoscow, luatchoitomtatmoscow, luatchoilongmoscow;
	
	// label Info Lasvegas
	public UILabel prizelasvegas, playeronlinelasvegas, entryfeelasvegas, tylegamelasvegas, luatchoitomtatlasvegas, luatchoilonglasvegas;
	
	// label Info Tokyo
	public UILabel prizetokyo, playeronlinetokyo, entryfeetokyo, tylegametokyo, luatchoitomtattokyo, luatchoilongtokyo;
	
	// label Info london
	public UILabel prizelondon, playeronlinelondon, entryfeelondon, tylegamelondon, luatchoitomtatlondon, luatchoilonglondon;
	
	// label Info monaco
	public UILabel prizemonaco, playeronlinemonaco, entryfeemonaco, tylegamemonaco, luatchoitomtatmonaco, luatchoilongmonaco;
	
	/// <summary>
	/// True while the card shows its front; set false as soon as a flip to info starts and back to
	/// true only when the flip-back callback fires, so a card mid-flip counts as showing info.
	/// </summary>
	bool ishochiminh;
	bool isworld;
	bool isjakata;
	bool ismoscow;
	bool islasvegas;
	bool istokyo;
	bool islondon;
	bool ismonaco;
	/// <summary>
	/// True while the requirement frame or the rate dialog is open; CallBack closes the dialog
	/// instead of leaving, and OnDisable restores the hidden views.
	/// </summary>
	bool isshowdialog;
	/// <summary>
	/// Allows the jump to the HoChiMinh card for players with 10000 or more only once per component
	/// lifetime; later enables use the tiered placement.
	/// </summary>
	bool isinsimple = true;
	
	/// <summary>
	/// Index of the card the camera is on, 0..7 in camera order; CallNext and CallPrev resync it
	/// from the camera's x first, so a stale value here does not affect navigation.
	/// </summary>
	int currView = 1;
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	public GameObject sDialogRate;
	/// <summary>
	/// Unity runs Start after the first OnEnable, so on the first activation the currView set there
	/// is overwritten with 1 here; the camera position is kept and initcurrentView recomputes
	/// currView from it later.
	/// </summary>
	void Start () {
		isworld = true;
		ishochiminh = true;
		isjakata = true;
		ismoscow = true;
		islasvegas = true;
		istokyo = true;
		islondon = true;
		ismonaco = true;
		currView = 1;

		// Language
		prizehcm.text = LanguageScene.prize;
		// Every card gets the same prize, players-online, entry-fee and game-type captions; only
		// the two rule labels differ, and some cards share the same rule strings.
		playeronlinehcm.text = LanguageScene.playersonline;
		entryfeehcm.text = LanguageScene.entryfee;
		tylegamehcm.text = LanguageScene.typegame8ball;
		luatchoitomtathcm.text = LanguageScene.callpocketon8ball;
		luatchoilonghcm.text = LanguageScene.hcm;

		prizehanoi.text = LanguageScene.prize;
		playeronlinehanoi.text = LanguageScene.playersonline;
		entryfeehanoi.text = LanguageScene.entryfee;
		tylegamehanoi.text = LanguageScene.typegame8ball;
		luatchoitomtathanoi.text = LanguageScene.standard;
		luatchoilonghanoi.text = LanguageScene.hanoi;

		prizejakatar.text = LanguageScene.prize;
		playeronlinejakatar.text = LanguageScene.playersonline;
		entryfeejakatar.text = LanguageScene.entryfee;
		tylegamejakatar.text = LanguageScene.typegame8ball;
		luatchoitomtatjakatar.text = LanguageScene.standard;
		luatchoilongjakatar.text = LanguageScene.hanoi;
		
		prizemoscow.text = LanguageScene.prize;
		playeronlinemoscow.text = LanguageScene.playersonline;
		entryfeemoscow.text = LanguageScene.entryfee;
		tylegamemoscow.text = LanguageScene.typegame8ball;
		luatchoitomtatmoscow.text = LanguageScene.callpocketon8ballnoguiline;
		luatchoilongmoscow.text = LanguageScene.moscow;

		prizelasvegas.text = LanguageScene.prize;
		playeronlinelasvegas.text = LanguageScene.playersonline;
		entryfeelasvegas.text = LanguageScene.entryfee;
		tylegamelasvegas.text = LanguageScene.typegame8ball;
		luatchoitomtatlasvegas.text = LanguageScene.callpocketon8ballnoguiline;
		luatchoilonglasvegas.text = LanguageScene.moscow;
		
		prizetokyo.text = LanguageScene.prize;
		playeronlinetokyo.text = LanguageScene.playersonline;
		entryfeetokyo.text = LanguageScene.entryfee;
		tylegametokyo.text = LanguageScene.typegame8ball;
		luatchoitomtattokyo.text = LanguageScene.callpocketnoguideline;
		luatchoilongtokyo.text = LanguageScene.tokyo;
		
		prizelondon.text = LanguageScene.prize;
		playeronlinelondon.text = LanguageScene.playersonline;
		entryfeelondon.text = LanguageScene.entryfee;
		tylegamelondon.text = LanguageScene.typegame8ball;
		luatchoitomtatlondon.text = LanguageScene.callpocketnoguideline;
		luatchoilonglondon.text = LanguageScene.tokyo;

		prizemonaco.text = LanguageScene.prize;
		playeronlinemonaco.text = LanguageScene.playersonline;
		entryfeemonaco.text = LanguageScene.entryfee;
		tylegamemonaco.text = LanguageScene.typegame8ball;
		luatchoitomtatmonaco.text = LanguageScene.callpocketnoguideline;
		luatchoilongmonaco.text = LanguageScene.tokyo;
		// Sets a shared static flag once per component lifetime; its readers are elsewhere.
		UnityPluginForWindowsPhone.ShareNetWork.iscothemoidau = true;
	}
	/// <summary>
	/// Runs every time the screen object is enabled, resetting shared match flags before the player
	/// sees the cards.
	/// </summary>
	void OnEnable(){
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
		UnityPluginForWindowsPhone.ShareNetWork.iscalldrawiconpublicinvite = true;
		UnityPluginForWindowsPhone.ShareNetWork.iskhongdongbomoichoibanbenua = true;
		// Refreshes the lock stars for the current level, because a level gained elsewhere must
		// unlock cards when the screen comes back.
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		// Queues a sound id on the shared ListAudio list for another component to play.
		ListAudio.numsound.Add ("10");
		isshowdialog = false;
		UnityPluginForWindowsPhone.ShareNetWork.matchinvite = false;
		UnityPluginForWindowsPhone.ShareNetWork.isplaywithvirtual = false;
		// The rate prompt depends on a counter persisted under "rateapp" (default 0): it opens
		// only when the count is exactly 1, 5 or 10, hiding scrollsimple until CallRate or
		// CallNoRate reopens it.
		UnityPluginForWindowsPhone.ShareNetWork.numrate = PlayerPrefs.GetInt ("rateapp", 0);
		if(UnityPluginForWindowsPhone.ShareNetWork.numrate == 1 || UnityPluginForWindowsPhone.ShareNetWork.numrate == 5 || UnityPluginForWindowsPhone.ShareNetWork.numrate == 10){
			isshowdialog = true;
			scrollsimple.SetActive (false);
			sDialogRate.SetActive (true);
		}
		ListAudio.volumebackground = 1f;
		// Profile labels are refreshed only when iGameOver is 3, and it is reset to -1 right away
		// so the refresh happens once per such value.
		if(UnityPluginForWindowsPhone.ShareNetWork.iGameOver == 3){
			UnityPluginForWindowsPhone.ShareNetWork.iGameOver = -1;
			
			tvMoney.GetComponent<UILabel> ().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.moneys;
			tvJewel.GetComponent<UILabel> ().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.jewel;
			
			// Names of 13 characters or fewer show whole; otherwise the first space-separated word
			// is shown if it has 13 characters or fewer, else its first 12 characters (a
			// 20-character name whose first word has 15 characters shows 12).
			tvName.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.ShareNetWork.player.name.Length <= 13 ? UnityPluginForWindowsPhone.ShareNetWork.player.name : 
				UnityPluginForWindowsPhone.ShareNetWork.player.name.Split (' ') [0].Length <=13 ? UnityPluginForWindowsPhone.ShareNetWork.player.name.Split (' ') [0] : UnityPluginForWindowsPhone.ShareNetWork.player.name.Split (' ') [0].Substring(0,12);
			tvLevel.GetComponent<UILabel>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.getLevel();
			
			// Fraction of the current level's XP band, used as the progress bar's x scale: xp 150
			// with MaxOldXp 100 and MaxXp 200 gives (150-100)/(200-100) = 0.5; the float casts
			// keep it from truncating to 0.
			float temp = (float)(UnityPluginForWindowsPhone.ShareNetWork.player.record.getXp()-UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp)/(float)(UnityPluginForWindowsPhone.ShareNetWork.player.MaxXp-UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp);
			sBlue.transform.localScale = new Vector3(temp,sBlue.transform.localScale.y,sBlue.transform.localScale.z);
			
			// Replaces the avatar sprite only when a texture has been stored on ShareNative.
			if(UnityPluginForWindowsPhone.ShareNative.textFb2 != null) GetTexture();
			
			// Slides the scroll panel back to the origin over 0.75 seconds.
			iTween.MoveTo(scrollsimple,new Vector3(0,0,0),0.75f);
		}
		UnityPluginForWindowsPhone.ShareNetWork.iApps = 2;
		// The loop bound comes from the player's array, not from NumPlayer, so the label array
		// must be at least as long.
		for(int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player._simplenumberplayer.Length;i++){
			NumPlayer[i].GetComponent<UILabel>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player._simplenumberplayer[i];
		}
		// Camera placement: the first time money is at least 10000 the camera goes to HoChiMinh;
		// otherwise the first tier whose level and money range both fit wins, and anything else
		// falls to Toronto.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 10000 && isinsimple){
			currView = 0;
			isinsimple = false;
			// Only x is taken from the card; the camera keeps its own y and z, unlike
			// CallNext/CallPrev which move to the card's full position.
			ViewCamera.transform.position = new Vector3( sHochiMinh.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z );
		}else{
			int level = UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ();
			if (level >= 2 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 5000 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys <10000) {
				currView = 2;
				ViewCamera.transform.position = new Vector3 (sJakarta.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z);
			} else if (level >= 4 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 10000 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys < 20000) {
				currView = 3;
				ViewCamera.transform.position = new Vector3 (sMoscow.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z);
			} else if (level >= 8 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 20000 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys < 50000) {
				currView = 4;
				ViewCamera.transform.position = new Vector3 (sLasVeGas.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z);
			} else if (level >= 12 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 50000 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys < 250000) {
				currView = 5;
				ViewCamera.transform.position = new Vector3 (sToKyO.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z);
			} else if (level >= 16 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 250000 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys < 1000000) {
				currView = 6;
				ViewCamera.transform.position = new Vector3 (sLonDon.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z);
			}  else if (level >= 20 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 1000000) {
				currView = 7;
				ViewCamera.transform.position = new Vector3 (sMonaco.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z);
			}  
			else{
				currView = 1;
				ViewCamera.transform.position = new Vector3( sToRonTo.transform.position.x, ViewCamera.transform.position.y, ViewCamera.transform.position.z );
			}
		}
		
	}
	/// <summary>
	/// Puts any open dialog away and restores the scroll and profile views so the screen does not
	/// reopen with them hidden, then flips info cards back.
	/// </summary>
	void OnDisable(){
		if (isshowdialog) {
			isshowdialog = false;
			sFrameReq.SetActive (false);
			ScrollTour.SetActive (true);
			sFrofile.SetActive (true);
			sDialogRate.SetActive (false);
		}
		xulydongcuainfotour ();
	}
	/// <summary>
	/// For every card whose bool is false, hides its info face and turns it to y -90, z -10 over 1
	/// second; the named oncomplete callback then shows the content, rotates to zero and marks the
	/// card as front-up again.
	/// </summary>
	void xulydongcuainfotour(){
		if (!isworld) {
			sWorldInfo.SetActive (false);
			iTween.RotateTo (sToRonTo, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld0", "onCompleteTarget", this.gameObject));
		} 
		if (!isjakata) {
			sJakataInfo.SetActive (false);
			iTween.RotateTo (sJakarta, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld1", "onCompleteTarget", this.gameObject));
		}
		if (!ismoscow) {
			sMoscowInfo.SetActive (false);
			iTween.RotateTo (sMoscow, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld2", "onCompleteTarget", this.gameObject));
		}
		if (!islasvegas) {
			sLasvegasInfo.SetActive (false);
			iTween.RotateTo (sLasVeGas, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld3", "onCompleteTarget", this.gameObject));
		}
		if (!istokyo) {
			sTokyoInfo.SetActive (false);
			iTween.RotateTo (sToKyO, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld4", "onCompleteTarget", this.gameObject));
		}
		if (!islondon) {
			sLodonInfo.SetActive (false);
			// London and Monaco use the completeWorld6 and completeWorld7 callbacks; there is no
			// completeWorld5.
			iTween.RotateTo (sLonDon, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld6", "onCompleteTarget", this.gameObject));
		}
		if (!ismonaco) {
			sMonacoInfo.SetActive (false);
			iTween.RotateTo (sMonaco, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld7", "onCompleteTarget", this.gameObject));
		}
		if (!ishochiminh) {
			sHoChiMinhInfo.SetActive (false);
			iTween.RotateTo (sHochiMinh, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeHoChiMinh", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Escape (the back key on phones) goes through the same path as the on-screen Back button.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CallBack ();
			return;
		}
	}
	/// <summary>
	/// Shows all six lock stars, then hides each one whose level is reached: thresholds 2, 4, 8,
	/// 12, 16 and 20; level 9 hides Jakarta, Moscow and LasVegas and keeps Tokyo, London and Monaco
	/// locked. HoChiMinh and Toronto have no star.
	/// </summary>
	void checklocklevel(int level){
		sStarJakata.SetActive (true);
		sStarMoscow.SetActive (true);
		sStarLasVeGas.SetActive (true);
		sStarTokyo.SetActive (true);
		sStarLondon.SetActive (true);
		sStarMonaco.SetActive (true);
		
		if (level >= 2) {
			sStarJakata.SetActive (false);
		}
		if (level >= 4) {
			sStarMoscow.SetActive (false);
		}
		if (level >= 8) {
			sStarLasVeGas.SetActive (false);
		}
		if (level >= 12) {
			sStarTokyo.SetActive (false);
		}
		if (level >= 16) {
			sStarLondon.SetActive (false);
		}
		if (level >= 20) {
			sStarMonaco.SetActive (false);
		}
	}
	
	/// <summary>
	/// Builds a new sprite from the stored texture, reusing the current sprite's rect and a centred
	/// pivot, so the avatar must already have a sprite assigned.
	/// </summary>
	void GetTexture () {
		UI2DSprite ui2s = sAvatar.GetComponent<UI2DSprite> ();
		ui2s.sprite2D = Sprite.Create(UnityPluginForWindowsPhone.ShareNative.textFb2,ui2s.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}
	/// <summary>
	/// Finds which card the camera is nearest to along x; each branch needs a strictly smaller
	/// distance than all seven others, so a tie (camera exactly midway between two cards) matches
	/// no branch and falls to 0.
	/// </summary>
	void initcurrentView(){
		float temp = ViewCamera.transform.position.x;
		float temphochiminh = sHochiMinh.transform.position.x;
		float toronto = sToRonTo.transform.position.x;
		float jakata = sJakarta.transform.position.x;
		float moscow = sMoscow.transform.position.x;
		float lasvegas = sLasVeGas.transform.position.x;
		float tokyo = sToKyO.transform.position.x;
		float london = sLonDon.transform.position.x;
		float monaco = sMonaco.transform.position.x;
		
		if (Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - toronto) && Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - jakata) && 
		    Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - moscow) && Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - lasvegas) && 
		    Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - london) && 
		    Mathf.Abs (temp - temphochiminh) < Mathf.Abs (temp - monaco)) {
			currView = 0;
		} else if (Mathf.Abs (temp - toronto) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - toronto) < Mathf.Abs (temp - jakata) && 
		           Mathf.Abs (temp - toronto) < Mathf.Abs (temp - moscow) && Mathf.Abs (temp - toronto) < Mathf.Abs (temp - lasvegas) && 
		           Mathf.Abs (temp - toronto) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - toronto) < Mathf.Abs (temp - london) && 
		           Mathf.Abs (temp - toronto) < Mathf.Abs (temp - monaco)) {
			currView = 1;
		} else if (Mathf.Abs (temp - jakata) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - jakata) < Mathf.Abs (temp - toronto) && 
		           Mathf.Abs (temp - jakata) < Mathf.Abs (temp - moscow) && Mathf.Abs (temp - jakata) < Mathf.Abs (temp - lasvegas) && 
		           Mathf.Abs (temp - jakata) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - jakata) < Mathf.Abs (temp - london) && 
		           Mathf.Abs (temp - jakata) < Mathf.Abs (temp - monaco)) {
			currView = 2;
		} else if (Mathf.Abs (temp - moscow) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - moscow) < Mathf.Abs (temp - toronto) && 
		           Mathf.Abs (temp - moscow) < Mathf.Abs (temp - jakata) && Mathf.Abs (temp - moscow) < Mathf.Abs (temp - lasvegas) && 
		           Mathf.Abs (temp - moscow) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - moscow) < Mathf.Abs (temp - london) && 
		           Mathf.Abs (temp - moscow) < Mathf.Abs (temp - monaco)) {
			currView = 3;
		} else if (Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - toronto) && 
		           Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - jakata) && Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - moscow) && 
		           Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - london) && 
		           Mathf.Abs (temp - lasvegas) < Mathf.Abs (temp - monaco)) {
			currView = 4;
		} else if (Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - toronto) && 
		           Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - jakata) && Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - moscow) && 
		           Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - lasvegas) && Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - london) && 
		           Mathf.Abs (temp - tokyo) < Mathf.Abs (temp - monaco)) {
			currView = 5;
		} else if (Mathf.Abs (temp - london) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - london) < Mathf.Abs (temp - toronto) && 
		           Mathf.Abs (temp - london) < Mathf.Abs (temp - jakata) && Mathf.Abs (temp - london) < Mathf.Abs (temp - moscow) && 
		           Mathf.Abs (temp - london) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - london) < Mathf.Abs (temp - lasvegas) && 
		           Mathf.Abs (temp - london) < Mathf.Abs (temp - monaco)) {
			currView = 6;
		} else if (Mathf.Abs (temp - monaco) < Mathf.Abs (temp - temphochiminh) && Mathf.Abs (temp - monaco) < Mathf.Abs (temp - toronto) && 
		           Mathf.Abs (temp - monaco) < Mathf.Abs (temp - jakata) && Mathf.Abs (temp - monaco) < Mathf.Abs (temp - moscow) && 
		           Mathf.Abs (temp - monaco) < Mathf.Abs (temp - tokyo) && Mathf.Abs (temp - monaco) < Mathf.Abs (temp - london) && 
		           Mathf.Abs (temp - monaco) < Mathf.Abs (temp - lasvegas)) {
			currView = 7;
		} else {
			currView = 0;
		}
	}
	/// <summary>
	/// Resyncs currView from the camera, flips info cards back, then steps one card right; from 7
	/// it becomes 8, which matches no branch, so the camera stays on Monaco.
	/// </summary>
	public void CallNext(){
		ListAudio.numsound.Add ("3");
		initcurrentView ();
		xulydongcuainfotour ();
		// Moves to the card's full world position over 0.5 seconds, so camera y and z take the
		// card's values.
		if (currView < 8) {
			currView++;
			if(currView == 0){
				iTween.MoveTo (ViewCamera, sHochiMinh.transform.position, 0.5f);
			}else if(currView == 1){
				iTween.MoveTo (ViewCamera, sToRonTo.transform.position, 0.5f);
			}else if(currView == 2){
				iTween.MoveTo (ViewCamera, sJakarta.transform.position, 0.5f);
			}else if(currView == 3){
				iTween.MoveTo (ViewCamera, sMoscow.transform.position, 0.5f);
			}else if(currView == 4){
				iTween.MoveTo (ViewCamera, sLasVeGas.transform.position, 0.5f);
			}else if(currView == 5){
				iTween.MoveTo (ViewCamera, sToKyO.transform.position, 0.5f);
			}else if(currView == 6){
				iTween.MoveTo (ViewCamera, sLonDon.transform.position, 0.5f);
			}else if(currView == 7){
				iTween.MoveTo (ViewCamera, sMonaco.transform.position, 0.5f);
			}
		} 
	}
	
	/// <summary>
	/// Same as CallNext but steps left; at 0 (HoChiMinh) the guard stops and the camera does not
	/// move.
	/// </summary>
	public void CallPrev(){
		ListAudio.numsound.Add ("3");
		initcurrentView ();
		xulydongcuainfotour ();
		if (currView > 0) {
			currView--;
			if(currView == 0){
				iTween.MoveTo (ViewCamera, sHochiMinh.transform.position, 0.5f);
			}else if(currView == 1){
				iTween.MoveTo (ViewCamera, sToRonTo.transform.position, 0.5f);
			}else if(currView == 2){
				iTween.MoveTo (ViewCamera, sJakarta.transform.position, 0.5f);
			}else if(currView == 3){
				iTween.MoveTo (ViewCamera, sMoscow.transform.position, 0.5f);
			}else if(currView == 4){
				iTween.MoveTo (ViewCamera, sLasVeGas.transform.position, 0.5f);
			}else if(currView == 5){
				iTween.MoveTo (ViewCamera, sToKyO.transform.position, 0.5f);
			}else if(currView == 6){
				iTween.MoveTo (ViewCamera, sLonDon.transform.position, 0.5f);
			}else if(currView == 7){
				iTween.MoveTo (ViewCamera, sMonaco.transform.position, 0.5f);
			}
		} 
	}
	
	/// <summary>
	/// With a dialog open, Back (also the Escape key) only closes the requirement frame or the rate
	/// dialog instead of leaving the screen.
	/// </summary>
	public void CallBack(){
		// Without a dialog, swaps the tour scroll and panel for the menu ones; the shared sound id
		// "3" is queued either way.
		ListAudio.numsound.Add ("3");
		if (!isshowdialog) {
			ScrollTour.SetActive (false);
			PanelTour.SetActive(false);
			ScrollMenuView.SetActive (true);
			PanelMenu.SetActive(true);
		} else {
			CallNo();
		}
	}
	
	/// <summary>
	/// First half of a flip to info: the bool is cleared at once, then the card turns to y 90, z 10
	/// over 1 second, edge-on to the camera, where completeWorld90 takes over.
	/// </summary>
	public void CallInfoToronto(){
		isworld = false;
		iTween.RotateTo (sToRonTo, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeWorld90", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// While the card is edge-on the front is hidden, then it keeps turning to 180 over 1.3
	/// seconds; the coroutine reveals the info face 0.4 seconds into that turn.
	/// </summary>
	void completeWorld90(){
		sWorldContent.SetActive (false);
		StartCoroutine (completeWorld180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sToRonTo, t, 1.3f);
	}
	/// <summary>
	/// The delay lets the card pass edge-on before the back face appears.
	/// </summary>
	IEnumerator completeWorld180(){
		yield return new WaitForSeconds (0.4f);
		sWorldInfo.SetActive (true);
	}
	public void CallInfoJakata(){
		isjakata = false;
		iTween.RotateTo (sJakarta, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeJakata90", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Also hides the lock star, which sits on the front; completeWorld1 restores it via
	/// checklocklevel when the card flips back.
	/// </summary>
	void completeJakata90(){
		sJakataContent.SetActive (false);
		sStarJakata.SetActive (false);
		StartCoroutine (completeJakata180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sJakarta, t, 1.3f);
	}
	IEnumerator completeJakata180(){
		yield return new WaitForSeconds (0.4f);
		sJakataInfo.SetActive (true);
	}
	public void CallInfoMoscow(){
		ismoscow = false;
		iTween.RotateTo (sMoscow, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeMoscow90", "onCompleteTarget", this.gameObject));
	}
	void completeMoscow90(){
		sMoscowContent.SetActive (false);
		sStarMoscow.SetActive (false);
		StartCoroutine (completeMoscow180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sMoscow, t, 1.3f);
	}
	IEnumerator completeMoscow180(){
		yield return new WaitForSeconds (0.4f);
		sMoscowInfo.SetActive (true);
	}
	/// <summary>
	/// HoChiMinh has no lock star, so its flip callback only swaps content and info.
	/// </summary>
	public void CallInfoHoChiMinh(){
		ishochiminh = false;
		iTween.RotateTo (sHochiMinh, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeHoChiMinh90", "onCompleteTarget", this.gameObject));
	}
	void completeHoChiMinh90(){
		sHoChiMinhContent.SetActive (false);
		StartCoroutine (completeHoChiMinh180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sHochiMinh, t, 1.3f);
	}
	IEnumerator completeHoChiMinh180(){
		yield return new WaitForSeconds (0.4f);
		sHoChiMinhInfo.SetActive (true);
	}
	public void CallInfoLasvegas(){
		islasvegas = false;
		iTween.RotateTo (sLasVeGas, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeLasvegas90", "onCompleteTarget", this.gameObject));
	}
	void completeLasvegas90(){
		sLasvegasContent.SetActive (false);
		sStarLasVeGas.SetActive (false);
		StartCoroutine (completeLasvegas180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sLasVeGas, t, 1.3f);
	}
	IEnumerator completeLasvegas180(){
		yield return new WaitForSeconds (0.4f);
		sLasvegasInfo.SetActive (true);
	}
	public void CallInfoTokyo(){
		istokyo = false;
		iTween.RotateTo (sToKyO, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeTokyo90", "onCompleteTarget", this.gameObject));
	}
	void completeTokyo90(){
		sTokyoContent.SetActive (false);
		sStarTokyo.SetActive (false);
		StartCoroutine (completeTokyo180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sToKyO, t, 1.3f);
	}
	IEnumerator completeTokyo180(){
		yield return new WaitForSeconds (0.4f);
		sTokyoInfo.SetActive (true);
	}
	public void CallInfoLondon(){
		islondon = false;
		iTween.RotateTo (sLonDon, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeLondon90", "onCompleteTarget", this.gameObject));
	}
	void completeLondon90(){
		sLondonContent.SetActive (false);
		sStarLondon.SetActive (false);
		StartCoroutine (completeLondon180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sLonDon, t, 1.3f);
	}
	IEnumerator completeLondon180(){
		yield return new WaitForSeconds (0.4f);
		sLodonInfo.SetActive (true);
	}
	public void CallInfoMonaco(){
		ismonaco = false;
		iTween.RotateTo (sMonaco, iTween.Hash ("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeMonaco90", "onCompleteTarget", this.gameObject));
	}
	void completeMonaco90(){
		sMonacoContent.SetActive (false);
		sStarMonaco.SetActive (false);
		StartCoroutine (completeMonaco180 ());
		Vector3 t = new Vector3(0,180,0);
		iTween.RotateTo (sMonaco, t, 1.3f);
	}
	IEnumerator completeMonaco180(){
		yield return new WaitForSeconds (0.4f);
		sMonacoInfo.SetActive (true);
	}
	// if return false is not enough : money or star
	bool checkmoney(int simpleid){
		// Ids 0..6 are compared with the shared moneysimple table; id 7 (HoChiMinh) uses a fixed
		// 10000, and any id above 7 passes. Example: 400 money with moneysimple[0] = 500 fails at
		// id 0.
		if (simpleid < 7 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys < UnityPluginForWindowsPhone.ShareNetWork.moneysimple [simpleid]) {
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.bankhongdutienthamgia;
			sYes.SetActive(true);
			sNo.SetActive(true);
			sAccept.SetActive(false);
			return false;
		}
		if (simpleid == 7 && UnityPluginForWindowsPhone.ShareNetWork.player.moneys < 10000) {
			sYes.SetActive(true);
			sNo.SetActive(true);
			sAccept.SetActive(false);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.bankhongdutienthamgia;
			return false;
		}
		// On success the Yes/No buttons and text are still set; callers run checkstar next via &&,
		// which overwrites them, so a money failure leaves Yes/No and a level failure leaves
		// Accept.
		sYes.SetActive(true);
		sNo.SetActive(true);
		sAccept.SetActive(false);
		tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.bankhongdutienthamgia;
		return true;
	}
	/// <summary>
	/// Level gate per id: 1 needs 2, 2 needs 4, 3 needs 8, 4 needs 12, 5 needs 16, 6 needs 20; id 0
	/// and any other id pass. It runs only when checkmoney passed, because callers use &amp;&amp;.
	/// </summary>
	bool checkstar(int simpleid){
		int levelstar = UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ();
		if (simpleid == 1 && levelstar < 2) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
			return false;
		}
		if (simpleid == 2 && levelstar < 4) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
			return false;
		}
		if (simpleid == 3 && levelstar < 8) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
			return false;
		}
		if (simpleid == 4 && levelstar < 12) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
			return false;
		}
		if (simpleid == 5 && levelstar < 16) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
			return false;
		}
		if (simpleid == 6 && levelstar < 20) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
			return false;
		}
		sYes.SetActive(false);
		sNo.SetActive(false);
		sAccept.SetActive(true);
		tvReqContent.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banchuaducapdothamgiacua;
		return true;
	}
	/// <summary>
	/// Reads the stored port (default 1919), fetches a text body, and if it is non-empty takes the
	/// part before ':' as defIP and the part after as the port, saving the port to PlayerPrefs. A
	/// body without ':' or with a non-numeric port throws, ending the coroutine before the lines
	/// after it.
	/// </summary>
	IEnumerator doWWW(){
		UnityPluginForWindowsPhone.ShareNetWork.port = PlayerPrefs.GetInt ("_port", 1919);
		
		string url = "http://203.0.113.10:8080/CollectionServices/readFile.jsp";
		WWW www = new WWW (url);
		yield return www;
		if (www != null) {
			if (www.text != null && !www.text.Equals (""))
			{
				UnityPluginForWindowsPhone.ShareNetWork.defIP = www.text.Split (':') [0].Trim ();
				UnityPluginForWindowsPhone.ShareNetWork.port = int.Parse (www.text.Split (':') [1]);
				PlayerPrefs.SetInt ("_port", UnityPluginForWindowsPhone.ShareNetWork.port);
			}
		}
		// After the fetch, baotri is cleared and the TCP session reset, so the next card tap goes
		// down the normal path.
		UnityPluginForWindowsPhone.ShareNetWork.baotri = 0;
		UnityPluginForWindowsPhone.ShareNetWork.session.setnullTCP ();
	}
	/// <summary>
	/// While baotri is non-zero a tap only starts doWWW and returns; the player has to tap again
	/// after it finishes.
	/// </summary>
	public void CallToronto(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(isworld){
			// Both checks pass: the shared isshowdialogpublic flag blocks a second scene load from
			// repeated taps, simpleplayId tells the next scene which tour was picked, then the
			// scene fades to FindPlayer.
			if (checkmoney (0) && checkstar (0)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 0;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				// Requirement text for Toronto is fixed here rather than read from moneysimple as
				// the other cards do.
				tvReqMoney.GetComponent<UILabel>().text = "500";
				tvReqStar.GetComponent<UILabel>().text = "1";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			// A tap on a card showing info flips it back instead of joining.
			sWorldInfo.SetActive (false);
			iTween.RotateTo (sToRonTo, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld0", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallHoChiMinh(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(ishochiminh){
			// HoChiMinh is gated by money only (id 7, 10000 fixed), with no level check, and uses
			// simpleplayId 7.
			if (checkmoney (7)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 7;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = ">=" + "10000";
				tvReqStar.GetComponent<UILabel>().text = "1";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sHoChiMinhInfo.SetActive (false);
			iTween.RotateTo (sHochiMinh, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeHoChiMinh", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallJakata(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(isjakata){
			if (checkmoney (1) && checkstar (1)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 1;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				// The shown requirements mirror the checks: money from moneysimple[1] and level 2,
				// matching checkstar's threshold for id 1.
				tvReqMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.moneysimple [1];
				tvReqStar.GetComponent<UILabel> ().text = "2";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sJakataInfo.SetActive (false);
			iTween.RotateTo (sJakarta, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld1", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallMoscow(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(ismoscow){
			if (checkmoney (2) && checkstar (2)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 2;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.moneysimple [2];
				tvReqStar.GetComponent<UILabel> ().text = "4";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sMoscowInfo.SetActive (false);
			iTween.RotateTo (sMoscow, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld2", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallLasVeGas(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(islasvegas){
			if (checkmoney (3) && checkstar (3)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 3;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.moneysimple [3];
				tvReqStar.GetComponent<UILabel>().text = "8";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sLasvegasInfo.SetActive (false);
			iTween.RotateTo (sLasVeGas, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld3", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallTokyo(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(istokyo){
			if (checkmoney (4) && checkstar (4)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 4;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.moneysimple [4];
				tvReqStar.GetComponent<UILabel>().text = "12";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sTokyoInfo.SetActive (false);
			iTween.RotateTo (sToKyO, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld4", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallLonDon(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(islondon){
			if (checkmoney (5) && checkstar (5)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 5;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.moneysimple [5];
				tvReqStar.GetComponent<UILabel>().text = "16";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sLodonInfo.SetActive (false);
			iTween.RotateTo (sLonDon, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld6", "onCompleteTarget", this.gameObject));
		}
	}
	public void CallMonaco(){
		if(ShareNetWork.baotri != 0){
			StartCoroutine (doWWW());
			return;
		}
		if(ismonaco){
			if (checkmoney (6) && checkstar (6)) {
				if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
					return;
				}
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
				UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId = 6;
				Resources.UnloadUnusedAssets ();
				AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.moneysimple [6];
				tvReqStar.GetComponent<UILabel>().text = "20";
				ScrollTour.SetActive (false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sMonacoInfo.SetActive (false);
			iTween.RotateTo (sMonaco, iTween.Hash ("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld7", "onCompleteTarget", this.gameObject));
		}
	}
	
	/// <summary>
	/// Second half of the flip back: front shown, card turned to zero rotation over 1.5 seconds,
	/// and the bool set so the card counts as front-up again.
	/// </summary>
	void completeWorld0(){
		sWorldContent.SetActive (true);
		
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sToRonTo, t, 1.5f);
		isworld = true;
	}
	void completeHoChiMinh(){
		sHoChiMinhContent.SetActive (true);
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sHochiMinh, t, 1.5f);
		ishochiminh = true;
	}
	
	/// <summary>
	/// Also re-runs checklocklevel to restore the star hidden when the card was flipped to info;
	/// the same holds for completeWorld2 through completeWorld7.
	/// </summary>
	void completeWorld1(){
		sJakataContent.SetActive (true);
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sJakarta, t, 1.5f);
		isjakata = true;
	}
	void completeWorld2(){
		sMoscowContent.SetActive (true);
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sMoscow, t, 1.5f);
		ismoscow = true;
	}
	
	void completeWorld3(){
		sLasvegasContent.SetActive (true);
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sLasVeGas, t, 1.5f);
		islasvegas = true;
	}
	void completeWorld4(){
		sTokyoContent.SetActive (true);
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sToKyO, t, 1.5f);
		istokyo = true;
	}
	void completeWorld6(){
		sLondonContent.SetActive (true);
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sLonDon, t, 1.5f);
		islondon = true;
	}
	void completeWorld7(){
		sMonacoContent.SetActive (true);
		checklocklevel (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel ());
		Vector3 t = new Vector3(0,0,0);
		iTween.RotateTo (sMonaco, t, 1.5f);
		ismonaco = true;
	}
	
	/// <summary>
	/// Stores 99 under "rateapp", a value OnEnable never matches, so the rate prompt does not come
	/// back after this.
	/// </summary>
	public void CallRate(){
		PlayerPrefs.SetInt ("rateapp", 99);
		Application.OpenURL (UnityPluginForWindowsPhone.VN.linkgame);
		sDialogRate.SetActive (false);
		isshowdialog = false;
		scrollsimple.SetActive (true);
	}
	/// <summary>
	/// Stores the incremented count so the value that opened the prompt no longer matches (1
	/// becomes 2).
	/// </summary>
	public void CallNoRate(){
		isshowdialog = false;
		UnityPluginForWindowsPhone.ShareNetWork.numrate++;
		PlayerPrefs.SetInt ("rateapp", UnityPluginForWindowsPhone.ShareNetWork.numrate);
		sDialogRate.SetActive (false);
		scrollsimple.SetActive (true);
	}
	/// <summary>
	/// Money shortfall path: closes the requirement frame, sets iCallShop to 1 for the shop scene,
	/// and fades to "Shop".
	/// </summary>
	public void CallYes(){
		isshowdialog = false;
		sFrameReq.SetActive (false);
		ScrollTour.SetActive (true);
		sFrofile.SetActive(true);
		UnityPluginForWindowsPhone.ShareNetWork.iCallShop = 1;
		Resources.UnloadUnusedAssets ();
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}
	/// <summary>
	/// Closes either dialog type and restores every view hidden by CallToronto-style requirement
	/// paths or the rate prompt.
	/// </summary>
	public void CallNo(){
		isshowdialog = false;
		sFrameReq.SetActive (false);
		sDialogRate.SetActive (false);
		scrollsimple.SetActive (true);
		ScrollTour.SetActive (true);
		sFrofile.SetActive(true);
	}
}
