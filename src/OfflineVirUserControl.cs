/*
 * Drives the table screen for a match against a virtual user. On enable it fetches the friend list
 * over HTTP, picks the table artwork, and fills both players' names, levels, stars, avatars and
 * stake label, then loads or saves the match ratio in PlayerPrefs. Update keeps the session alive
 * by sending message 105 over TCP every 5 seconds and over UDP every 2 seconds. It also picks up
 * flags that the network callbacks doneprofile and doneaddfriend set, so their data reaches the UI
 * inside Update. The profile dialog fills in two steps: CallInfoYou or CallInfoOther clears it and
 * sends message 80, then doneprofile stores the reply and the next Update draws it. Pausing the
 * app or losing UDP saves the timers to PlayerPrefs and resets the shared static state of the
 * gameplay classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;
using LitJson;

public class OfflineVirUserControl : MonoBehaviour, addfriendListener,profilegameplayListener {
	/// <summary>
	/// Static caption labels of the profile dialog; Awake gives them their localized text and
	/// nothing else writes them here.
	/// </summary>
	public UILabel rank, totalwinnings, earnwinnings, winthebiggest, tournamentwon, gamewon, winpercentage, winstreak, ballsintothehole;
	/// <summary>
	/// Runs before OnEnable, so the captions are localized before the dialog can first be opened.
	/// </summary>
	private void Awake(){
		doyouwanttoquit.text = LanguageScene.doyouwanttoquit;
		rank.text = LanguageScene.rank;
		totalwinnings.text = LanguageScene.totalwinnings;
		earnwinnings.text = LanguageScene.earnwinnings;
		winthebiggest.text = LanguageScene.winthebiggest;
		tournamentwon.text = LanguageScene.tournamentwon;
		gamewon.text = LanguageScene.gamewon;
		winpercentage.text = LanguageScene.winpercentage;
		winstreak.text = LanguageScene.winstreak;
		ballsintothehole.text = LanguageScene.ballsintothehole;
	}


	public static string str = string.Empty;

    // Khung da tao
	public GameObject sstaryou, sstarother, tvNameMaster, tvNameOther, tvLevelMaster,tvLevelOther,tvTiencuoc,tvRatio,loadingObject, totalObject;

	// Khung info
	public GameObject FrameInfo, sstarinfo, sProAvatar, tvname, tvlevel, tvachi, sproStick, moneymax, chipmoneymax, moneyearn,chipmoneyearn, moneywin, chipmoneywin, totalball, win,wintour, tilethang, winconsec;

	/// <summary>
	/// Country badge sprites and their count labels in the profile dialog; CallInfoYou and
	/// CallInfoOther set each to its "_no" sprite with an empty count, and Update swaps a badge
	/// only when its count is above zero.
	/// </summary>
	public GameObject shuyhieuvietnam, shuyhieuchina, shuyhieuindia, shuyhieugerman, shuyhieuamerica, tvnumhuyhieuvietnam, tvnumhuyhieuchina, tvnumhuyhieuindia, tvnumhuyhieugerman, tvnumhuyhieuamerica;
    // Khung gan gia tri
	public static bool initcontrol;
	/// <summary>
	/// Filled by creategameplaymenu (own nick and level, opponent nick and level, formatted stake,
	/// own nick) and cleared to empty by resetstaticvar.
	/// </summary>
	public static string msl, sll, mlevel, slevel, tiencuoc, hostname;

	/// <summary>
	/// OnEnable order matters: resetstaticvar clears initcontrol, so initcontrol is set to true
	/// only after that call.
	/// </summary>
	void OnEnable () {
		ShareNetWork.iscalldrawiconpublicinvite = true;
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;

		// The list is fetched again while isloadfriend is false, even when an earlier failed call
		// has left vFriends as a non-null empty list.
		if (ShareNetWork.player.vFriends == null || !ShareNetWork.isloadfriend) {
			StartCoroutine (readfrienddatahtml ("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));
		}

		// Starts the UDP keep-alive clock now, so the first UDP message 105 goes out about 2
		// seconds after enable.
		lasttimeudpsyn = Time.time;

		resetstaticvar ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		 
		initcontrol = true;
		isaddfriend = false;
		delayrahome = false;
		isviewprofile = false;
		iscloseinfodialog = false;
		danhlandau = false;
		txt.GetComponent<UILabel> ().text = "\n";
		ShareNetWork.isplaywithvirtual = true;
		// A negative value passes the 3-second guard in CallInfoYou and CallInfoOther at once; a
		// negative lasttimetcpsyn makes the first Update send the TCP message 105 at once.
		callinfolasttime = -1F;
		lasttimetcpsyn = -1F;
		timelayudp = Time.time - 0.5f;

		OfflineVirUserEightBallClientGamePlay.isdoistick = false;

		ChatInGameControl.choithathayao = 1;

		veban ();


		creategameplaymenu ();
	}


	/// <summary>
	/// Coroutine that posts the player's nick to the given URL and rebuilds
	/// ShareNetWork.player.vFriends from the JSON array it gets back.
	/// </summary>
	IEnumerator readfrienddatahtml(string url) {
		// The list is replaced before the request is sent, so during the download and after a
		// failure vFriends is empty but not null, and the null checks in CallInfoOther and
		// Calladdfriend pass.
		ShareNetWork.player.vFriends = new List<friends> ();
		WWWForm post = new WWWForm ();
		post.AddField ("nick", ShareNetWork.player.nick);
		WWW www = new WWW (url, post);
		yield return www;
		if (www.error == null) {
			JsonData jsonMaps = 	JsonMapper.ToObject(www.text);

			// Each array entry needs userId, nick, xp, achievement, iLogin and vip fields; a
			// missing or non-numeric one makes ToString or Convert throw and ends the coroutine
			// before isloadfriend is set. A null name becomes VN.khach followed by the user id, so
			// id 42 gets VN.khach + "42".
			for(int index=0; index< jsonMaps.Count; index ++){
				int userid = Convert.ToInt32(jsonMaps[index]["userId"].ToString());
				ShareNetWork.player.vFriends.Add(new friends(userid, jsonMaps[index]["nick"].ToString(), 
					jsonMaps[index]["name"]!=null? jsonMaps[index]["name"].ToString():VN.khach+ userid ,
					Convert.ToInt64(jsonMaps[index]["xp"].ToString()),Convert.ToInt64(jsonMaps[index]["achievement"].ToString()), 
					Convert.ToInt32(jsonMaps[index]["iLogin"].ToString()),
					Convert.ToInt64(jsonMaps[index]["vip"].ToString())));
			}
			// Set only on success, so after an HTTP error the next OnEnable tries again.
			ShareNetWork.isloadfriend = true;
		} else {
			Debug.Log ("ERROR: " + www.error);
		}
	}

    // Khung reset tat ca cai bounding
	public static void resetstaticvar(){
		initcontrol = iscloseinfodialog = false;
		msl = sll = mlevel = slevel = tiencuoc =hostname= string.Empty;
	}
	/// <summary>
	/// Picks the table atlas, table sprite and stick background. While player.tourId is negative
	/// the choice follows table.tourid 0 to 6. Otherwise it follows player.tourId itself, for
	/// example tourId 1 gives table3. Branches are tested in order and the first match wins. If
	/// none matches, the sprites keep whatever they already had.
	/// </summary>
	private void veban(){
		if ((ShareNetWork.player.table.tourid == 0 && ShareNetWork.player.tourId<0) || ShareNetWork.player.tourId==0) {
			table.GetComponent<UISprite>().atlas=a1;
			table.GetComponent<UISprite> ().spriteName = "table1";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg0;
		} else if ((ShareNetWork.player.table.tourid == 1 && ShareNetWork.player.tourId<0) || ShareNetWork.player.tourId==10) {
			table.GetComponent<UISprite>().atlas=a1;
			table.GetComponent<UISprite> ().spriteName = "table2";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg1;
		} else if ((ShareNetWork.player.table.tourid == 2 && ShareNetWork.player.tourId<0) || ShareNetWork.player.tourId==1) {
			table.GetComponent<UISprite>().atlas=a2;
			table.GetComponent<UISprite> ().spriteName = "table3";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg2;
		} else if ((ShareNetWork.player.table.tourid == 3 && ShareNetWork.player.tourId<0) || ShareNetWork.player.tourId==2) {
			table.GetComponent<UISprite>().atlas=a2;
			table.GetComponent<UISprite> ().spriteName = "table4";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg3;
		} else if ((ShareNetWork.player.table.tourid == 4 && ShareNetWork.player.tourId<0) || ShareNetWork.player.tourId==3) {
			table.GetComponent<UISprite>().atlas=a3;
			table.GetComponent<UISprite>().spriteName = "table5";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg4;
		} else if ((ShareNetWork.player.table.tourid == 5 && ShareNetWork.player.tourId<0 ) || ShareNetWork.player.tourId==10) {
			table.GetComponent<UISprite>().atlas=a4;
			table.GetComponent<UISprite>().spriteName = "table7";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg5;
		} else if ((ShareNetWork.player.table.tourid == 6 && ShareNetWork.player.tourId<0 )|| ShareNetWork.player.tourId==4) {
			table.GetComponent<UISprite>().atlas=a4;
			table.GetComponent<UISprite>().spriteName = "table8";
			stick_bg.GetComponent<SpriteRenderer>().sprite=st_bg6;
		}
	}
	/// <summary>
	/// Maps the VIP level from ShareNetWork.getVip (0 to 5) to a star sprite; any other level
	/// leaves the sprite unchanged.
	/// </summary>
	private void drawstar(GameObject star ,  long vip){
		if(ShareNetWork.getVip(vip)==0){
			star.GetComponent<UISprite>().spriteName = "star";
		}else if(ShareNetWork.getVip(vip)==1){
			star.GetComponent<UISprite>().spriteName = "star_1bronze";
		}else if(ShareNetWork.getVip(vip)==2){
			star.GetComponent<UISprite>().spriteName = "star_2silver";
		}else if(ShareNetWork.getVip(vip)==3){
			star.GetComponent<UISprite>().spriteName = "star_3Gold";
		}else if(ShareNetWork.getVip(vip)==4){
			star.GetComponent<UISprite>().spriteName = "star_4Diamond";
		}else if(ShareNetWork.getVip(vip)==5){
			star.GetComponent<UISprite>().spriteName = "star_5Platinum";
		}
	}
	/// <summary>
	/// Fills the two player panels, starts the avatar loads, formats the stake, switches between
	/// coin and tournament widgets, and syncs the virtual-user ratio. Table.Listlayer must hold at
	/// least two entries, because indexes 0 and 1 are read below.
	/// </summary>
	public void creategameplaymenu()
	{
		hostname= ShareNetWork.player.nick;
		// The entry whose nick equals the player's own fills the master panel, and every other
		// entry overwrites the other panel, so with more than two entries the last non-matching
		// one is shown.
		for(int i = 0 ; i< ShareNetWork.player.table.Listlayer.Count ; i++){
			if(hostname.Equals(ShareNetWork.player.table.Listlayer[i].nick)){
				msl = ShareNetWork.player.table.Listlayer[i].nick;
				mlevel = ""+ShareNetWork.player.getLevel();
				tvNameMaster.GetComponent<UILabel>().text= ShareNetWork.thugonten( ShareNetWork.player.table.Listlayer[i].name);
				drawstar(sstaryou, ShareNetWork.player.table.Listlayer[i].vip);
				tvLevelMaster.GetComponent<UILabel>().text= mlevel;
			}
			else{
				sll = ShareNetWork.player.table.Listlayer[i].nick;
				slevel = ""+ShareNetWork.player.table.Listlayer[i].getLevelOther();
				tvNameOther.GetComponent<UILabel>().text= ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer[i].name);	
				drawstar(sstarother, ShareNetWork.player.table.Listlayer[i].vip);
				tvLevelOther.GetComponent<UILabel>().text= slevel;			
			}
		
		}
	// The names are compared after trimming, and if either panel shows the literal "NC1" or "NC2"
	// the session's UDP is dropped at once.
	if(tvNameMaster.GetComponent<UILabel>().text.Trim().Equals("NC1") || tvNameOther.GetComponent<UILabel>().text.Trim().Equals("NC2")){
			ShareNetWork.session.setnullUDP();
		}
		string p1, p2;
		int p1r, p2r;
		// p1r becomes the Listlayer index of the local player and p2r the opponent's; if neither
		// entry matches hostname, entry 1 is taken as the local player.
		if(ShareNetWork.player.table.Listlayer[0].nick.Equals(hostname)){
			p2 = ShareNetWork.player.table.Listlayer[1].nick;
			p1 = ShareNetWork.player.table.Listlayer[0].nick;
			p2r=1;
			p1r=0;
		} else {
			p2 =ShareNetWork.player.table.Listlayer[0].nick;
			p1 = ShareNetWork.player.table.Listlayer[1].nick;
			p2r=0;
			p1r=1;
		}
        {
            // Avatars are loaded only for entries whose login is 0. A texture already cached in
            // ShareNative.textFb2 or textFbOther is reused; otherwise it is downloaded by nick,
            // and the download refills that cache.
            if (ShareNetWork.player.table.Listlayer[p1r].login == 0)
            {
                if (ShareNative.textFb2 != null)
                {
                    GetTexture(savataryou,ShareNative.textFb2);
                }
                else
                {
                    StartCoroutine(GetTextureYou(ShareNetWork.player.table.Listlayer[p1r].nick,savataryou));
                }
            }
        }
        {
            if (ShareNetWork.player.table.Listlayer[p2r].login == 0)
            {
                if (ShareNative.textFbOther != null)
                {
                    GetTexture(savatarother,ShareNative.textFbOther);
                }
                else
                {
                    StartCoroutine(GetTextureOther(ShareNetWork.player.table.Listlayer[p2r].nick,savatarother));
                }
            }
        }

		// Below 10,000 the stake is shown as the plain number.
		tiencuoc = ""+ShareNetWork.player.table.money;
		// Stake formatting: from 10,000 up to under 1,000,000 the value is shown in thousands, and
		// from 1,000,000 up in millions. If the decimal text is longer than 4 characters it is cut
		// to 3, without a trailing point. Example: 12500 becomes "12.5K", 12345 becomes "12K", and
		// 123456 becomes "123.456", then "123K".
		if (ShareNetWork.player.table.money >= 10000 && ShareNetWork.player.table.money < 1000000){
			tiencuoc = ""+(ShareNetWork.player.table.money / 1000.0);
			if(tiencuoc.Length >4){
				tiencuoc=tiencuoc.Substring(0,3).TrimEnd('.')+"K";
			}else{
				tiencuoc+="K";
			}

		}else if (ShareNetWork.player.table.money >= 1000000){
			tiencuoc = ""+(ShareNetWork.player.table.money / 1000000.0);
			if(tiencuoc.Length >4){
				tiencuoc=tiencuoc.Substring(0,3).TrimEnd('.')+"M";
			}else{
				tiencuoc+="M";
			}
		}

		tvTiencuoc.GetComponent<UILabel> ().text = tiencuoc;

		// A tourId of zero or more means a tournament match: the coin, coin label and ratio label
		// are hidden and the cup and tournament-stage label shown, and the reverse happens
		// otherwise.
		if(ShareNetWork.player.tourId>=0){
			coin.SetActive(false);
			coinlb.SetActive(false);
			ratiolb.SetActive(false);
			tourlb.SetActive(true);
			cup.SetActive(true);
		}else{
			coin.SetActive(true);
			coinlb.SetActive(true);
			ratiolb.SetActive(true);
			tourlb.SetActive(false);
			cup.SetActive(false);
		}

		if (ShareNetWork.player.tourId >= 0) {
			// Stages 0, 1 and 2 get their own VN label; any other stage keeps the label's current
			// text.
			if(ShareNetWork.stagetournament==0){
				tourlb.GetComponent<UILabel>().text=VN.tuket;
			}else if(ShareNetWork.stagetournament==1){
				tourlb.GetComponent<UILabel>().text=VN.banket;
			}else if(ShareNetWork.stagetournament==2){
				tourlb.GetComponent<UILabel>().text=VN.chungket;
			}
		}

		// When ShareNetWork.virtualuser is set, the ratio, first-turn flag and tourmaster are read
		// back from PlayerPrefs (defaults 0, 0, "1", 0). Otherwise the current ShareNetWork values
		// are shown and written there, so a later virtual-user run reads what this run saved.
		if (ShareNetWork.virtualuser) {
			tvRatio.GetComponent<UILabel> ().text = PlayerPrefs.GetInt("virratio1", 0)+" : "+PlayerPrefs.GetInt("virratio2", 0);
			ShareNetWork.virfirstturn=PlayerPrefs.GetString("virfirstturn", "1").Equals("1")?true:false;
			ShareNetWork.tourmaster= PlayerPrefs.GetInt ("tourmaster", 0);
		} else {
			tvRatio.GetComponent<UILabel> ().text = ShareNetWork.virratio1+" : "+ShareNetWork.virratio2;
			PlayerPrefs.SetInt("virratio1",ShareNetWork.virratio1);
			PlayerPrefs.SetInt("virratio2",ShareNetWork.virratio2);
			PlayerPrefs.SetString("virfirstturn",ShareNetWork.virfirstturn?"1":"0");
			PlayerPrefs.SetInt ("tourmaster", ShareNetWork.tourmaster);
		}
    }
	/// <summary>
	/// Builds a centered sprite from the texture using the rect of the sprite already on the
	/// UI2DSprite, so that component must have a sprite2D and the rect must fit inside the texture.
	/// </summary>
	private void GetTexture(GameObject a , Texture2D t) {
		UI2DSprite spriteRenderer =a.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(t, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
	}

	// Update is called once per frame
	void Update () {
		// TCP keep-alive: message 105 with a single byte 1, at most once every 5 seconds, sent
		// only while a session exists.
		if (lasttimetcpsyn < 0 || (Time.time - lasttimetcpsyn) > 5f) {
			lasttimetcpsyn = Time.time;
			Message m103 = new Message (105);
			myIO.writeByte ((byte)1, m103);
			if (ShareNetWork.session != null) {
				ShareNetWork.session.sendMessageTCP (m103);
			}
		}

		// Shows how many UDP 105 messages have been sent but not counted as answered in nhan105;
		// once more than 10 are outstanding, the UDP link is dropped.
		debugtext.GetComponent<GUIText> ().text = "" + (ShareNetWork.gui105-ShareNetWork.nhan105);
		if ((ShareNetWork.gui105-ShareNetWork.nhan105) > 10) {
			ShareNetWork.session.setnullUDP();
		}

		// UDP keep-alive every 2 seconds carrying the user id and byte 1, counted in gui105. This
		// frame then returns, so the flag checks below wait for a later frame.
		if (Time.time - lasttimeudpsyn > 2f ) {
			lasttimeudpsyn = Time.time;
			ShareNetWork.gui105++;
			Message m105 = new Message (105);
			myIO.writeInt (ShareNetWork.player.userid, m105);
			myIO.writeByte ((byte)1, m105);
			ShareNetWork.session.sendMessageUDP (m105, 0);
			return;
		}


		// Set by doneaddfriend; the add-friend button is hidden and the reply text is queued in
		// OfflineVirUserEightBallClientGamePlay.arraymes.
		if (isaddfriend) {
			isaddfriend = false;
			saddfriend.SetActive(false);
			OfflineVirUserEightBallClientGamePlay.arraymes.Add(messaddfriend);
		}
		// Finishes a pause that OnApplicationPause deferred: it waits until no save is in progress
		// and the timeline is initialized, stores any remaining timeline time and the current
		// clock, then drops UDP.
		if (delayrahome && !OfflineVirUserEightBallClientGamePlay.isinsaveinfo && OfflineVirUserEightBallTimeLine.initflag) {
			delayrahome=false;
			if(OfflineVirUserEightBallTimeLine.timeRemaining>0){
				PlayerPrefs.SetString("timeline",""+OfflineVirUserEightBallTimeLine.timeRemaining);
				PlayerPrefs.SetString("playtime",""+System.DateTime.Now);
			}
			ShareNetWork.session.setnullUDP();
			return;
		}
		// Set by doneprofile; fills the profile dialog from the stored reply. The user id chooses
		// the local player's or the opponent's avatar, name, level and cue, while the statistics
		// fields are shared by both cases.
		if (isviewprofile) {
			isviewprofile=false;
			if(useridview==ShareNetWork.player.userid){
				if(ShareNetWork.player.table.you.login == 0){
					if(ShareNative.textFb2!=null){
						GetTexture(sProAvatar, ShareNative.textFb2);
					}else{
						StartCoroutine(GetTextureYou(ShareNetWork.player.table.you.nick, sProAvatar));
					}
				}
				tvname.GetComponent<UILabel>().text = ShareNetWork.player.name;
				tvlevel.GetComponent<UILabel>().text = ""+ShareNetWork.player.getLevel();
				tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.you.idstick);
			}else{
				if(ShareNetWork.player.table.sale.login == 0){
					if(ShareNative.textFbOther!=null){
						GetTexture(sProAvatar, ShareNative.textFbOther);
					}else{
						StartCoroutine(GetTextureOther(ShareNetWork.player.table.sale.nick, sProAvatar));
					}
				}
				tvname.GetComponent<UILabel>().text = ShareNetWork.player.table.sale.name;
				tvlevel.GetComponent<UILabel>().text = ""+ShareNetWork.player.table.sale.getLevelOther();
				tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.sale.idstick);
			}
			// Same VIP-to-star mapping as drawstar, applied to the dialog star with the vip value
			// from the profile reply.
			if(ShareNetWork.getVip(vip)==0){
				sstarinfo.GetComponent<UISprite>().spriteName = "star";
			}else if(ShareNetWork.getVip(vip)==1){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
			}else if(ShareNetWork.getVip(vip)==2){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
			}else if(ShareNetWork.getVip(vip)==3){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
			}else if(ShareNetWork.getVip(vip)==4){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
			}else if(ShareNetWork.getVip(vip)==5){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
			}
			totalball.GetComponent<UILabel>().text = ""+numtotalball;
			// Win rate as a whole percentage using integer division, with numtotal already reduced
			// by one in doneprofile; for example 5 wins and numtotal 10 give "50%", and numtotal 0
			// gives "0%".
			tilethang.GetComponent<UILabel>().text = (numtotal==0?0:numwin*100/numtotal)+"%";
			win.GetComponent<UILabel>().text = ""+numwin;
			wintour.GetComponent<UILabel>().text = ""+numwintour+"/"+numtotaltour;
			winconsec.GetComponent<UILabel>().text = ""+numwinconsec;
			// From one billion up only ">" and the leading digit are shown, so 2,500,000,000
			// becomes ">2".
			if(nummoneyearn>=1000000000){
				string str = ""+nummoneyearn;
				moneyearn.GetComponent<TextMesh>().text = ">"+str.Substring(0,1);
			}else{
				moneyearn.GetComponent<TextMesh>().text = ""+nummoneyearn;
			}
			// The chip icon is placed 0.2 units to the right of the rendered text width, so it
			// must be moved after the text is set.
			chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x +moneyearn.GetComponent<Renderer>().bounds.size.x +0.2f, chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
			if(nummoneymax>=1000000000){
				string str = ""+nummoneymax;
				moneymax.GetComponent<TextMesh>().text = ">"+str.Substring(0,1);
			}else{
				moneymax.GetComponent<TextMesh>().text = ""+nummoneymax;
			}

			// Badges with a count of zero or less keep the "_no" sprite and the empty count that
			// the CallInfo methods set.
			if(numdanhhieuvietnam>0){
				shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam";
				tvnumhuyhieuvietnam.GetComponent<UILabel>().text=""+numdanhhieuvietnam;
			}
			if(numdanhhieuchina>0){
				shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china";
				tvnumhuyhieuchina.GetComponent<UILabel>().text=""+numdanhhieuchina;
			}
			if(numdanhhieuindia>0){
				shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india";
				tvnumhuyhieuindia.GetComponent<UILabel>().text=""+numdanhhieuindia;
			}
			if(numdanhhieugerman>0){
				shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german";
				tvnumhuyhieugerman.GetComponent<UILabel>().text=""+numdanhhieugerman;
			}
			if(numdanhhieuamerica>0){
				shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america";
				tvnumhuyhieuamerica.GetComponent<UILabel>().text=""+numdanhhieuamerica;
			}
			chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x +moneymax.GetComponent<Renderer>().bounds.size.x +0.2f, chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
			moneywin.GetComponent<TextMesh>().text = ""+numbestmoney;
			chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x +moneywin.GetComponent<Renderer>().bounds.size.x +0.2f, chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
			return;
		}
		// The window controller asks for the dialog to close; false skips
		// WindownControl.setoffwinflag, unlike the close button.
		if (WindownControl.iscloseinfo) {
			WindownControl.iscloseinfo = false;
			callclosedialogdnfo(false);
			return;
		}
		// Lost UDP: unless the game has already finished, the timeline, clock and both total
		// timers are saved, iGameOver is set to 5, the static state of the gameplay classes is
		// reset, and the loading object replaces the table view.
		if(ShareNetWork.disconnectudp){
			if (OfflineVirUserEightBallClientGamePlay.isfinished)
				return;

			OfflineVirUserTotalTimer.canceltime = true;
			PlayerPrefs.SetString("timeline",""+OfflineVirUserEightBallTimeLine.timeRemaining);
			PlayerPrefs.SetString("playtime",""+System.DateTime.Now);
			PlayerPrefs.SetString("totaltimer1",""+OfflineVirUserTotalTimer.totaltime1);
			PlayerPrefs.SetString("totaltimer2",""+OfflineVirUserTotalTimer.totaltime2);

			ShareNetWork.iGameOver = 5;
			OfflineVirUserListAudio.numsound = 100;
			resetstaticvar();
			OfflineVirUserClientClickManager.resetposforguideline();
			OfflineVirUserClientMoveBall.setVisibleAllBallAndShadow(false);
			OfflineVirUserClientClickManager.resetstaticvar();
			OfflineVirUserEightBallMoveCueBall.resetstaticvar();
			OfflineVirUserEightBallTimeLine.resetstaticvar();
			OfflineVirUserEightBallClientGamePlay.resetstaticvar();
			OfflineVirUserClientMoveBall.resetstaticvar();
			Messenger.resetstaticvar();
			System.GC.Collect();
			OfflineVirUserLoadingControl.vaoscene = false;
			loadingObject.SetActive(true);
			totalObject.SetActive(false);

			return;
		}

	}

	/// <summary>
	/// Downloads the opponent's 145 by 145 Graph API picture, stores it in ShareNative.textFbOther,
	/// and puts it on the given UI2DSprite using that sprite's current rect.
	/// </summary>
	IEnumerator GetTextureOther (string uid, GameObject avatar)
	{
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return url;
		ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFbOther);
		UI2DSprite spriteRenderer =avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFbOther, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
	}
		
	/// <summary>
	/// Same as GetTextureOther for the local player, caching in ShareNative.textFb2, except that a
	/// download error leaves both the cache and the sprite untouched.
	/// </summary>
	IEnumerator GetTextureYou (string uid , GameObject avatar)
	{
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return url;
		if (url.error != null)
			yield break;
		ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFb2);
		UI2DSprite spriteRenderer =avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
	}




	/// <summary>
	/// Linear search of ShareNetWork.arrStick for a matching id, returning its image name; an id
	/// not in the list gives "1".
	/// </summary>
	private string getStickId (int idstick)
	{
		string id = "1";
		for (int i=0; i<ShareNetWork.arrStick.Count; i++)
		{
			if (idstick == ShareNetWork.arrStick[i].id)
			{
				id = ShareNetWork.arrStick[i].image;
				break;
			}
		}
		return id;
	}

	/// <summary>
	/// Only a pause is handled, and resuming does nothing here. While a save is in progress or the
	/// timeline is not initialized, the save and UDP drop are left to Update through delayrahome.
	/// Otherwise the timers are written to PlayerPrefs and UDP is dropped at once.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			OfflineVirUserTotalTimer.canceltime=true;
			if(OfflineVirUserEightBallClientGamePlay.isinsaveinfo || !OfflineVirUserEightBallTimeLine.initflag){
				delayrahome=true;
			}else{

				PlayerPrefs.SetString("timeline",""+OfflineVirUserEightBallTimeLine.timeRemaining);
				PlayerPrefs.SetString("playtime",""+System.DateTime.Now);
				PlayerPrefs.SetString("totaltimer1",""+OfflineVirUserTotalTimer.totaltime1);
				PlayerPrefs.SetString("totaltimer2",""+OfflineVirUserTotalTimer.totaltime2);

				ShareNetWork.session.setnullUDP ();
			}
		}
	}

	/// <summary>
	/// Cleared by resetstaticvar and OnEnable; nothing else in this class reads or writes it.
	/// </summary>
	public static bool iscloseinfodialog;
	/// <summary>
	/// Ignores calls within 3 seconds of the previous CallInfo call. It resets every dialog field
	/// to its default, then asks for the local player's own profile with message 80 (the user id
	/// written twice). The reply comes back through doneprofile because this object is registered
	/// as the listener before the send.
	/// </summary>
	public void CallInfoYou() {
		if (callinfolasttime>0 && (Time.time -callinfolasttime < 3f))
			return;
		callinfolasttime = Time.time;
		WindownControl.setwinclose (4);
		WindownControl.setonwinflag (4);
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
		tvname.GetComponent<UILabel>().text =string.Empty;
		tvlevel.GetComponent<UILabel>().text = "1";
		tvachi.GetComponent<UILabel>().text = string.Empty;
		sproStick.GetComponent<UISprite>().spriteName="1_tieu_chuan";
		totalball.GetComponent<UILabel>().text = string.Empty;
		tilethang.GetComponent<UILabel>().text = string.Empty;
		win.GetComponent<UILabel>().text = string.Empty;
		wintour.GetComponent<UILabel>().text = string.Empty;
		winconsec.GetComponent<UILabel>().text = string.Empty;
		moneyearn.GetComponent<TextMesh>().text = 0+"";
		// The reset places each chip 0.4 units past the "0" text, while the filled dialog uses
		// 0.2.
		chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x +moneyearn.GetComponent<Renderer>().bounds.size.x +0.4f, chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh>().text = 0+"";
		chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x +moneymax.GetComponent<Renderer>().bounds.size.x +0.4f, chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh>().text =0+"";
		chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x +moneywin.GetComponent<Renderer>().bounds.size.x +0.4f, chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
		saddfriend.SetActive (false);
		sstarinfo.GetComponent<UISprite>().spriteName = "star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel>().text=string.Empty;
		shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel>().text=string.Empty;
		shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel>().text=string.Empty;
		shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel>().text=string.Empty;
		shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel>().text=string.Empty;
		Message m80 = new Message (80);
		myIO.writeInt (ShareNetWork.player.userid, m80);
		myIO.writeInt (ShareNetWork.player.userid, m80);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP (m80, 1);
		saddfriend.SetActive (false);
		FrameInfo.SetActive(true);
	}
	/// <summary>
	/// Like CallInfoYou but asks for the opponent's profile (the player's id, then the opponent's
	/// id). If vFriends is null it stops after the reset, so the dialog stays hidden and no request
	/// goes out.
	/// </summary>
	public void CallInfoOther() {
		if (callinfolasttime>0 && (Time.time -callinfolasttime < 3f))
			return;
		callinfolasttime = Time.time;
		WindownControl.setwinclose (4);
		WindownControl.setonwinflag (4);
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
		tvname.GetComponent<UILabel>().text =string.Empty;
		tvlevel.GetComponent<UILabel>().text = "1";
		tvachi.GetComponent<UILabel>().text = string.Empty;
		sproStick.GetComponent<UISprite>().spriteName="1_tieu_chuan";
		totalball.GetComponent<UILabel>().text = string.Empty;
		tilethang.GetComponent<UILabel>().text = string.Empty;
		win.GetComponent<UILabel>().text = string.Empty;
		wintour.GetComponent<UILabel>().text = string.Empty;
		winconsec.GetComponent<UILabel>().text = string.Empty;
		moneyearn.GetComponent<TextMesh>().text = 0+"";
		chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x +moneyearn.GetComponent<Renderer>().bounds.size.x +0.4f, chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh>().text = 0+"";
		chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x +moneymax.GetComponent<Renderer>().bounds.size.x +0.4f, chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh>().text =0+"";
		chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x +moneywin.GetComponent<Renderer>().bounds.size.x +0.4f, chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
		sstarinfo.GetComponent<UISprite>().spriteName = "star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel>().text=string.Empty;
		shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel>().text=string.Empty;
		shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel>().text=string.Empty;
		shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel>().text=string.Empty;
		shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel>().text=string.Empty;
		if (ShareNetWork.player.vFriends == null)
			return;
		
		Message m80 = new Message (80);
		myIO.writeInt (ShareNetWork.player.userid, m80);
		myIO.writeInt (ShareNetWork.player.table.sale.userid, m80);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP (m80, 1);
		FrameInfo.SetActive(true);
		saddfriend.SetActive (false);
		// The add-friend button is shown only when the opponent's nick is not already in vFriends.
		for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++) {
			if(ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick)){
				return;
			}
		}
		saddfriend.SetActive (true);

	}
	public void CallCloseDialogInfo(){
		callclosedialogdnfo(true);
	}

	/// <summary>
	/// Sends message 90 about the opponent: byte 0 when the opponent's nick is already in vFriends,
	/// byte 1 when it is not, followed by the nick and user id. vFriends must be non-null here. The
	/// reply reaches doneaddfriend through the registered listener.
	/// </summary>
	public void Calladdfriend(){
		bool add = false;
		for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++) {
			if (ShareNetWork.player.vFriends [i].nick.Equals (ShareNetWork.player.table.sale.nick)) {
				add = true;
				break;
			}
		}
		if (add) {
			Message m90 = new Message (90);
			myIO.writeInt(ShareNetWork.player.userid, m90);
			myIO.writeByte((byte)0, m90);
			myIO.writeString(ShareNetWork.player.table.sale.nick, m90);
			myIO.writeInt(ShareNetWork.player.table.sale.userid, m90);
			ShareNetWork.session.itsMessenger.setAddFriendListener(this);
			ShareNetWork.session.sendMessageUDP (m90, 1); /// send udp
		} else {
			Message m90 = new Message (90);
			myIO.writeInt(ShareNetWork.player.userid, m90);
			myIO.writeByte((byte)1, m90);
			myIO.writeString(ShareNetWork.player.table.sale.nick, m90);
			myIO.writeInt(ShareNetWork.player.table.sale.userid, m90);
			ShareNetWork.session.itsMessenger.setAddFriendListener(this);
			ShareNetWork.session.sendMessageUDP (m90, 1); /// send udp
		}
	}
	/// <summary>
	/// Hides the profile frame; true also calls WindownControl.setoffwinflag, as the close button
	/// does through CallCloseDialogInfo.
	/// </summary>
	public void callclosedialogdnfo(bool b){
		FrameInfo.SetActive(false);
		if(b){
			WindownControl.setoffwinflag();
		}
	}
	public GameObject savataryou, savatarother, saddfriend ;
	public UILabel doyouwanttoquit;
	private string iwin1, iwin2;
	private bool isaddfriend;
	private bool delayrahome;
	public GameObject coin, coinlb, ratiolb, cup, tourlb, table,stick_bg;
	public UIAtlas a1, a2, a3,a4;
	public Sprite st_bg0, st_bg1, st_bg2, st_bg3, st_bg4, st_bg5, st_bg6, st_bg7, spritedefalut;
	public static bool display, danhlandau;
	/// <summary>
	/// Timestamps in Time.time seconds for the CallInfo 3-second guard and the TCP keep-alive; both
	/// start at -1 to mean "never".
	/// </summary>
	private float callinfolasttime, timelayudp, lasttimetcpsyn;

	public GameObject txt, debugtext;
	private	float lasttimeudpsyn;
	private string messaddfriend;
	private int  useridview;
	/// <summary>
	/// Profile reply values kept by doneprofile until Update draws them.
	/// </summary>
	private long nummoneymax,nummoneyearn, numbestmoney, numtotalball, numachievement, vip;
	private int  numwin, numtotal,numwinconsec,numwintour,numtotaltour;
	private  int numdanhhieuvietnam,numdanhhieuchina,numdanhhieuindia,numdanhhieugerman,numdanhhieuamerica;
	private bool isviewprofile;
	/// <summary>
	/// Profile callback: it only stores the values and sets isviewprofile, so the dialog is drawn
	/// in the next Update and not here. Total is reduced by one before it is kept. The per-country
	/// win counts are turned into badge counts by ShareNetWork.getsohuyhieumodeplayer, with country
	/// indexes 0 to 4.
	/// </summary>
	public void doneprofile(int userid,long moneymax, long moneyearn, long bestmoney, long totalball ,long achi, int win,int total,int winconsec,int wtour,int ttour, long vip,int numwinvietnam,int numwinchina,int numwinindia,int numwingerman,int numwinamerica) {
		useridview =userid;
		nummoneymax =moneymax;
		nummoneyearn = moneyearn;
		numbestmoney = bestmoney;
		numtotalball = totalball;
		numachievement = achi;
		numwin = win;
		numtotal = total-1;
		numwinconsec = winconsec;
		numwintour = wtour;
		numtotaltour =ttour;
		this.vip= vip;
		numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0,numwinvietnam);
		numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1,numwinchina);
		numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2,numwinindia);
		numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3,numwingerman);
		numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4,numwinamerica);
		isviewprofile = true;
	}
	/// <summary>
	/// Add-friend callback: it stores the reply text and sets a flag, and Update hides the button
	/// and queues the text.
	/// </summary>
	public void doneaddfriend(string mess) {
		isaddfriend = true;
		messaddfriend = mess;
	}
}
