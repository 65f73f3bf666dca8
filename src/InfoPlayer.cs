/*
 * Builds the local player's profile screen from the static ShareNetWork.player state. Start sets
 * the five tour badges and the VIP star once. OnEnable runs on every activation and refreshes the
 * rest: avatar, level and XP bar, money records with a chip icon after each number, win
 * statistics, equipped cue, rank label, and the last five friends and achievements. The friend
 * list is fetched by a POST request only when nothing is cached, then drawn by calldrawfriends.
 * Avatars come from Facebook Graph picture requests. Escape or CallBack loads the "Game" scene,
 * and the other two buttons load "Inbox" or "BanBe".
 */
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityPluginForWindowsPhone;
public class InfoPlayer : MonoBehaviour {
	public GameObject wintour;
	public GameObject tvMoney;
	public GameObject Chip;
	public GameObject tvName;
	public GameObject tvLevel;
	public GameObject sBlue;
	public GameObject sXp;
	public GameObject tienthanglonnhat;
	public GameObject chipthanglonnhat;
	public GameObject tongtienlonnhat;
	public GameObject chiptongtienlonnhat;
	public GameObject sotienkiemdc;
	public GameObject chipsotienkiemdc;
	public GameObject chienthang;
	public GameObject tile;
	public GameObject thanglientiep;
	public GameObject bongvaolo;
	public GameObject sStar;
	public GameObject sAvatar;
	public Sprite spritedefault;
	public GameObject sCue;
    public GameObject tvtrinhdo;
	public GameObject[] arrObjectFriend;
	public GameObject[] arrObjectAchi;
	public GameObject[] arrtvNumAchi;
	public GameObject shuyhieuvietnam;
	public GameObject shuyhieuchina;
 	public GameObject shuyhieuindia;
	public GameObject shuyhieugerman;
	public GameObject shuyhieuamerica;
	public GameObject tvnumhuyhieuvietnam;
	public GameObject tvnumhuyhieuchina;
	public GameObject tvnumhuyhieuindia;
	public GameObject tvnumhuyhieugerman;
	public GameObject tvnumhuyhieuamerica;
	public GoogleAnalyticsV3 sgoogleanalytics;
	/// <summary>
	/// Index of the next free achievement slot. OnEnable resets it to 0 and advances it once for
	/// each matching achievement.
	/// </summary>
	int iachi;
	void Start () {
		ShareNetWork.iscalldrawiconpublicinvite = true;
		ShareNetWork.ischuyentumenuvaofriend = false;
		// Badge counts must be recomputed before sohuyhieutour is read. Indices 0 to 4 match the
		// five badge sprites below. A tour with zero badges keeps the sprite and label the scene
		// already has.
		for (int i = 0; i < 5; i++) {
			ShareNetWork.getsohuyhieu(ShareNetWork.player, i);
		}
		if(ShareNetWork.player.sohuyhieutour[0]>0){
			shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam";
			tvnumhuyhieuvietnam.GetComponent<UILabel>().text=""+ShareNetWork.player.sohuyhieutour[0];
		}
		if(ShareNetWork.player.sohuyhieutour[1]>0){
			shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china";
			tvnumhuyhieuchina.GetComponent<UILabel>().text=""+ShareNetWork.player.sohuyhieutour[1];
		}	
		if(ShareNetWork.player.sohuyhieutour[2]>0){
			shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india";
			tvnumhuyhieuindia.GetComponent<UILabel>().text=""+ShareNetWork.player.sohuyhieutour[2];
		}
		if(ShareNetWork.player.sohuyhieutour[3]>0){
			shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german";
			tvnumhuyhieugerman.GetComponent<UILabel>().text=""+ShareNetWork.player.sohuyhieutour[3];
		}
		if(ShareNetWork.player.sohuyhieutour[4]>0){
			shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america";
			tvnumhuyhieuamerica.GetComponent<UILabel>().text=""+ShareNetWork.player.sohuyhieutour[4];
		}
		// getVip turns the raw vip value into a tier from 0 to 5, and it is called again for each
		// branch. Any other result leaves the star sprite unchanged.
		if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
		{
			sStar.GetComponent<UISprite>().spriteName = "star";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
        {
            sStar.GetComponent<UISprite>().spriteName = "star_1bronze";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
        {
            sStar.GetComponent<UISprite>().spriteName = "star_2silver";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
        {
            sStar.GetComponent<UISprite>().spriteName = "star_3Gold";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
        {
            sStar.GetComponent<UISprite>().spriteName = "star_4Diamond";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
        {
            sStar.GetComponent<UISprite>().spriteName = "star_5Platinum";
        }
	}
	void OnEnable(){
		// Resetting the index and hiding every slot means a re-enable fills achievements from the
		// first slot and leaves none from a previous visit. arrtvNumAchi must be at least as long
		// as arrObjectAchi.
		iachi=0;
		ListAudio.numsound.Add("100");
		ShareNetWork.isshowdialogpublic = false;
		ShareNetWork.iApps = 14;
		for (int i=0; i<arrObjectAchi.Length; i++) {
			arrObjectAchi[i].SetActive(false);
			arrtvNumAchi[i].SetActive(false);
		}
		// avatar
		if (ShareNative.textFb2!=null&&ShareNetWork.player.ilogin==0) {
			GetTexture();
		} else {
			if (ShareNetWork.player.ilogin==0) {
				StartCoroutine(LoadAvatar(ShareNetWork.player.nick));
			} else {
				sAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefault;
			}
		}
		// xp
		tvLevel.GetComponent<UILabel>().text=""+ShareNetWork.player.getLevel();
		// The fill is progress within the current level, and the float cast applies before the
		// division. For example, xp 150, MaxOldXp 100 and MaxXp 300 give 50/200 = 0.25, which
		// becomes the bar's x scale.
		float sScaleXp = (float)(ShareNetWork.player.record.getXp() - ShareNetWork.player.MaxOldXp)/(ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
		sBlue.transform.localScale = new Vector3(sScaleXp,sBlue.transform.localScale.y,sBlue.transform.localScale.z);
		sXp.GetComponent<TextMesh>().text = ShareNetWork.player.record.getXp()+"/"+ShareNetWork.player.MaxXp ; 
		tienthanglonnhat.GetComponent<TextMesh>().text=""+ShareNetWork.player.record.getBestmoney();
		// The chip is placed 0.2 units past the rendered width of the number, so it follows the
		// text however many digits it has. The other money fields below use the same pattern.
		chipthanglonnhat.transform.position = new Vector3(tienthanglonnhat.transform.position.x+tienthanglonnhat.GetComponent<Renderer>().bounds.size.x+0.2f,chipthanglonnhat.transform.position.y,chipthanglonnhat.transform.position.z);
		tongtienlonnhat.GetComponent<TextMesh>().text=""+ShareNetWork.player.moneymax;
		chiptongtienlonnhat.transform.position = new Vector3(tongtienlonnhat.transform.position.x+tongtienlonnhat.GetComponent<Renderer>().bounds.size.x+0.2f,chiptongtienlonnhat.transform.position.y,chiptongtienlonnhat.transform.position.z);
		sotienkiemdc.GetComponent<TextMesh>().text=""+ShareNetWork.player.moneyearn;
		chipsotienkiemdc.transform.position = new Vector3(sotienkiemdc.transform.position.x+sotienkiemdc.GetComponent<Renderer>().bounds.size.x+0.2f,chipsotienkiemdc.transform.position.y,chipsotienkiemdc.transform.position.z);
		chienthang.GetComponent<UILabel>().text=""+ShareNetWork.player.record.getWin()+"/"+ShareNetWork.player.record.getTotal();
		wintour.GetComponent<UILabel>().text=""+ShareNetWork.player.record.getWintour()+"/"+ShareNetWork.player.record.getTotaltour();
		// Integer division truncates the percentage: 7 wins of 9 gives 700/9 = 77%. A total of
		// zero shows 0% instead of dividing.
		tile.GetComponent<UILabel>().text=""+(ShareNetWork.player.record.getTotal()==0?0:(ShareNetWork.player.record.getWin()*100/ShareNetWork.player.record.getTotal()))+"%";
		thanglientiep.GetComponent<UILabel>().text=""+ShareNetWork.player.record.getWinconsec();
		bongvaolo.GetComponent<UILabel>().text=""+ShareNetWork.player.record.getTotalball();
		tvMoney.GetComponent<TextMesh>().text=""+ShareNetWork.player.moneys;
		Chip.transform.position = new Vector3(tvMoney.transform.position.x+tvMoney.GetComponent<Renderer>().bounds.size.x+0.2f,Chip.transform.position.y,Chip.transform.position.z);
		tvName.GetComponent<UILabel>().text=""+ShareNetWork.player.name;
		// stick
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			try{
				for (int j = 0; j < ShareNetWork.player.shopstick.Split(':').Length; j++) {
					if (Convert.ToInt16 (ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0]) == ShareNetWork.arrStick[i].id && Convert.ToInt16 (ShareNetWork.player.shopstick.Split(':')[j].Split('&')[1]) == 1) {
						sCue.GetComponent<UISprite>().spriteName = ShareNetWork.arrStick[i].image;
					}
				}
			}catch(Exception){
			}
		}
		tvtrinhdo.GetComponent<UILabel>().text = ShareNetWork.getAchievement(ShareNetWork.player.record.getAchievement());
		//friend
		if (ShareNetWork.player.vFriends==null||!ShareNetWork.isloadfriend) {
			StartCoroutine(readfrienddatahtml("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));
		} else {
			calldrawfriends();
		}
		// achi
		int count = 0;
		if (ShareNetWork.player.thanhtich.Split(':').Length > 5) {
			count = ShareNetWork.player.thanhtich.Split(':').Length - 5;
		}
		for (int k = count; k < ShareNetWork.player.thanhtich.Split(':').Length; k++) {
			for (int j=0; j<ShareNetWork.arrthanhtich.Count; j++) {
				if (("" + ShareNetWork.arrthanhtich[j].id + ""+ ShareNetWork.arrthanhtich[j].number).Equals (ShareNetWork.player.thanhtich.Split(':')[k])) {
					arrObjectAchi[iachi].SetActive(true);
					arrObjectAchi[iachi].GetComponent<UISprite>().spriteName = ShareNetWork.arrthanhtich[j].icon;
					if (ShareNetWork.arrthanhtich[j].number > 0) {
						arrtvNumAchi[iachi].SetActive(true);
						arrtvNumAchi[iachi].GetComponent<UILabel>().text = ""+ ShareNetWork.arrthanhtich[j].number;
					}
					iachi++;
				}
			}
		}
	}
	IEnumerator readfrienddatahtml(string url){
		// The list is replaced before the request is sent. On an error it stays empty and
		// isloadfriend is unchanged, so the next OnEnable fetches again.
		ShareNetWork.player.vFriends = new List<friends>();
		WWWForm post = new WWWForm();
		post.AddField ("nick",ShareNetWork.player.nick);
		WWW www = new WWW(url,post);
		yield return www;
		if (www.error == null){
			Debug.Log(www.text);
			// The response is a JSON array of friend objects, and a missing name falls back to
			// VN.khach plus the user id. A value that cannot be converted throws and ends the
			// coroutine.
			JsonData jsonMaps = LitJson.JsonMapper.ToObject(www.text);
			for(int i=0;i<jsonMaps.Count;i++){
				int userid = Convert.ToInt32(jsonMaps[i]["userId"].ToString());
				ShareNetWork.player.vFriends.Add(new friends(
					userid,
					jsonMaps[i]["nick"].ToString(),
					jsonMaps[i]["name"]!=null?jsonMaps[i]["name"].ToString():VN.khach+userid,
					Convert.ToInt64(jsonMaps[i]["xp"].ToString()),
					Convert.ToInt64(jsonMaps[i]["achievement"].ToString()),
					Convert.ToInt32(jsonMaps[i]["iLogin"].ToString()),
					Convert.ToInt64(jsonMaps[i]["vip"].ToString())
				));
			}
			ShareNetWork.isloadfriend = true;
			if (ShareNetWork.player.vFriends.Count>0) {
				calldrawfriends();
			}
		} else {
			Debug.Log("ERROR: " + www.error);
		}
    }
	void calldrawfriends(){
		// Shows the last five friends in slots 0 to 4: with 8 friends, indices 3 to 7 fill slots 0
		// to 4. Slots past the count are not hidden here. An avatar is fetched only for friends
		// whose ilogin is 1.
		int count = 0;
		if (ShareNetWork.player.vFriends.Count > 5) {
			count = ShareNetWork.player.vFriends.Count - 5;
		}
		int i1=0;
		for (int i = count; i < ShareNetWork.player.vFriends.Count; i++) {
			arrObjectFriend[i1].SetActive(true);
			i1++;
			if(ShareNetWork.player.vFriends[i].ilogin==1){
				StartCoroutine(LoadAvatarFriend(ShareNetWork.player.vFriends[i].nick,arrObjectFriend[i1-1]));
			}
		}
	}
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			CallBack ();
			return;
		}
    }
	void GetTexture(){
		// The new sprite reuses the current sprite's rect, so sAvatar must already have a
		// sprite2D.
		UI2DSprite spriteRenderer = sAvatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFb2, spriteRenderer.sprite2D.rect,new Vector2(0.5f,0.5f));
	}
    IEnumerator LoadAvatar (string uid)  {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return url;
		if (url.error != null)
			yield break;
		// The texture is attached to the sprite before LoadImageIntoTexture fills it. It is kept
		// in ShareNative.textFb2 so later activations reuse it through GetTexture. On a request
		// error the current sprite stays.
		ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		GetTexture();
        url.LoadImageIntoTexture(ShareNative.textFb2);
    }
	IEnumerator LoadAvatarFriend (string uid,GameObject savatar)  {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return url;
		// Each friend gets a new texture that is not cached, so every draw downloads it again.
		Texture2D textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		UI2DSprite spriteRenderer = savatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(textFb2, spriteRenderer.sprite2D.rect,new Vector2(0.5f,0.5f));
        url.LoadImageIntoTexture(textFb2);
    }
	public void CallBack(){
		ListAudio.numsound.Add("3");
		// iGameOver is set to 2 before the Game scene loads.
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel("Game",0.5F, 0.2F, Color.clear);
	}
	public void CallFullAchievement(){
		ListAudio.numsound.Add("3");
		MenuControl.numinbox = 3;
		AutoFade.LoadLevel("Inbox",0.5F, 0.2F, Color.clear);
	}
	public void CallFullFriends(){
		ListAudio.numsound.Add("3");
		AutoFade.LoadLevel("BanBe",0.5F, 0.2F, Color.clear);
	}
}
