/*
 * Main shop menu that sends the player to the gold, jewel or cue sub-shop. On enable it marks the
 * menu as sceneshop 0 and shows the money and jewel totals. It then opens a sub-shop at once if
 * ShareNetWork.iCallShop asks for one (1 gold, 2 jewel, 3 cue). The static isshowdialogpublic flag
 * lets only one open request through until something clears it again, such as this OnEnable or
 * MuaKimCuong.initvip.
 */
using UnityEngine;

public class ShopControl : MonoBehaviour {
	
	public GameObject tvTotalMoney;
	public GameObject totalJewel;
	
	public GameObject FrameMuaGold;
	public GameObject FrameJewel;	
	public GameObject FrameBuyStick;
	public GameObject FrameShop;
	
	// Use this for initialization
	void Start () {
		UnityPluginForWindowsPhone.ShareNetWork.iscalldrawiconpublicinvite = true;
	}
	
	void OnEnable () {
		
		ShopPublic.sceneshop = 0;
		
		tvTotalMoney.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.moneys;
		totalJewel.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.jewel;
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
		
		ListAudio.numsound.Add("100");
		
		if(UnityPluginForWindowsPhone.ShareNetWork.iCallShop == 1)
		{
			this.CallMuaGold();
		}else
		if(UnityPluginForWindowsPhone.ShareNetWork.iCallShop == 2)
		{
			this.CallMuaKimCuong();
		}else
		if(UnityPluginForWindowsPhone.ShareNetWork.iCallShop == 3)
		{
			this.CallShopStick();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			this.CallBack();
		}
	}
	
	public void CallMuaGold()
	{
		ListAudio.numsound.Add("3");
		
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic)
			return;
		
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
		
		// The flag stays set even when this check refuses to open the frame, so later taps return
		// early until the flag is cleared elsewhere.
		if(!MuaGoldControl.inmuagold && !UnityPluginForWindowsPhone.ShareNetWork.isdangogameovertattay)
		{
			FrameShop.SetActive(false);		
			FrameMuaGold.SetActive(true);
		}
	}
	
	public void CallMuaKimCuong()
	{
		ListAudio.numsound.Add("3");
		
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic)
			return;
		
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
		
		if(!MuaKimCuong.inmuagold && !UnityPluginForWindowsPhone.ShareNetWork.isdangogameovertattay)
		{
			FrameShop.SetActive(false);		
			FrameJewel.SetActive(true);
		}
	}
	
	public void CallShopStick()
	{
		ListAudio.numsound.Add("3");
		
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic)
			return;
		
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
		
		FrameShop.SetActive(false);		
		FrameBuyStick.SetActive(true);
	}
	
	/// <summary>
	/// Sets iGameOver to 2 before fading back to the "Game" scene.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		
		UnityPluginForWindowsPhone.ShareNetWork.iGameOver = 2;
        AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
	}
}
