/*
 * Runs the diamond (jewel) purchase screen. OnEnable calls initvip, which lays out the VIP tier,
 * sale prices and bonus amounts, and locks the buttons until store billing is ready. Store
 * purchases and gift codes go to the server as messages 119 and 117, with this object registered
 * as their listener. The listener callbacks only store a message and raise a success or failure
 * flag. Update then reads those flags to show the message, refresh the jewel total and unlock the
 * buttons.
 */
using UnityEngine;
using LitJson;
using System;

public class MuaKimCuong : MonoBehaviour , UnityPluginForWindowsPhone.naptheListener {
	
	public GameObject FrameShop;
	public GameObject Frameloading;
	public GameObject FrameMainGold;
	public GameObject FrameDialogInfoVip;
	
	public GameObject sStar;
	public GameObject sVip;
	public GameObject tvvaluevip;
	public GameObject tvyournamvip;
	public GameObject tvyourvaluevip;
	public GameObject scurrvip;
	public GameObject pivotcurrentvip01;
	public GameObject pivotcurrentvip02;
	public GameObject pivotcurrentvip03;
	public GameObject pivotcurrentvip04;
	public GameObject pivotcurrentvip05;
	
	public GameObject sTotalMoneyPublic;
	
	public GameObject FrameKimCuong;
	
	public GameObject tvMoneyTotal;
	
	public GameObject ButtonBack;
	public GameObject ButtonSendGiftCode;
	public GameObject Button099;
	public GameObject Button999;
	public GameObject Button2999;
	public GameObject Button4999;
	public GameObject ButtonVip;
	
	public GameObject FrameGiftCodeDialog;
	
	public GameObject tvsale;
	public GameObject sSaleimage;
	public GameObject sSale099;
	public GameObject sSale999;
	public GameObject sSale2999;
	public GameObject sSale4999;
	
	public GameObject tvprice099;
	public GameObject tvprice999;
	public GameObject tvprice2999;
	public GameObject tvprice4999;
	
	public GameObject tvsaleprice099;
	public GameObject tvsaleprice999;
	public GameObject tvsaleprice2999;
	public GameObject tvsaleprice4999;
	
	public GameObject tvsale099;
	public GameObject tvsale999;
	public GameObject tvsale2999;
	public GameObject tvsale4999;
	
	/// <summary>
	/// Time of the last gift-code send; initvip sets it to -1 so the first send is never held back
	/// by the 60-second gap.
	/// </summary>
	private float last_timesend = 0;
	/// <summary>
	/// Set by initvip; Update waits 3 seconds after it before sending queued store purchases to the
	/// server.
	/// </summary>
	private float last_timeenable = 0;
	
	/// <summary>
	/// True while the gift-code dialog is open; CallGiftCode and CallBack return early while it is
	/// set.
	/// </summary>
	private bool isshowdialog = false;
	
	/// <summary>
	/// Server text from the last callback, shown by Update through MessagePublic.
	/// </summary>
	private string messnapgold;
	
	/// <summary>
	/// Raised by donenapthe and exceptionnapthe and cleared by Update, so the label and button work
	/// happens in Update rather than in the callback.
	/// </summary>
	private bool isnapthanhcong = false;
	private bool isnapthatbai = false;
	
	/// <summary>
	/// True while initvip is waiting for WinphoneBilling.isreadybuy; Update clears it once billing
	/// is ready.
	/// </summary>
	private bool isititpayment;
	
	/// <summary>
	/// Set true in initvip and false in OnDisable; ShopControl.CallMuaKimCuong will not open this
	/// frame while it is true.
	/// </summary>
	public static bool inmuagold = false;
	
	/// <summary>
	/// Percent bonus from a "gold" promotion in player.vKhuyenMai, 0 when none; it is also written
	/// into each 119 message.
	/// </summary>
	private int valuesale = 0;
	/// <summary>
	/// VIP multiplier times ten, from 10 at tier 0 to 20 at tier 5, so integer maths can apply
	/// multipliers such as 1.2 as 12/10.
	/// </summary>
	private int vip = 0;
	
	/// <summary>
	/// OnEnable runs before Start, so valuesale already comes from initvip when this resend is
	/// built.
	/// </summary>
	void Start () {
		
		UnityPluginForWindowsPhone.ShareNetWork.iscothemoidau = true;
		
		// A stored SKU under "skujewelvali" is sent again as message 119; donenapthe clears the
		// key when the server confirms while sceneshop is 2.
		string vali = PlayerPrefs.GetString("skujewelvali",string.Empty);
		if(!vali.Equals(string.Empty))
		{
			UnityPluginForWindowsPhone.Message server = new UnityPluginForWindowsPhone.Message(119);
			UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, server);
			UnityPluginForWindowsPhone.myIO.writeByte(1, server);
			UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, server);
			UnityPluginForWindowsPhone.myIO.writeString(vali, server);
			UnityPluginForWindowsPhone.myIO.writeInt (this.valuesale, server);			
			UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setNaptheListner(this);
			UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(server, 1);
		}
	}
	
	void OnDisable () {
		inmuagold = false;
	}
	
	void OnEnable () {
		
		this.initvip();
	}
	
	void Update () {
	
		// When billing becomes ready after initvip locked the screen, buttons are re-enabled, past
		// transactions are restored and the loading frame is hidden.
		if(WinphoneBilling.isreadybuy && isititpayment)
		{
			isititpayment = false;
			this.EnaButton();
			Unibiller.restoreTransactions();
			Frameloading.SetActive(false);
		}
		
		// Sends at most one queued purchase per frame and returns straight away, so the success
		// and failure checks below wait until the queue is empty or the connection drops.
		if((Time.time - last_timeenable) > 3)
		{			
			if(WinphoneBilling.vdamua.Count > 0)
			{
				if(!UnityPluginForWindowsPhone.ShareNetWork.disconnect && UnityPluginForWindowsPhone.ShareNetWork.isConnect)
				{
					Debug.Log("call buy item to server");
					UnityPluginForWindowsPhone.Message server = new UnityPluginForWindowsPhone.Message(119);
					UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, server);
					UnityPluginForWindowsPhone.myIO.writeByte(1, server);
					UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, server);
					UnityPluginForWindowsPhone.myIO.writeString(WinphoneBilling.vdamua[0], server);
					UnityPluginForWindowsPhone.myIO.writeInt (this.valuesale, server);
					UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setNaptheListner(this);
					UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(server, 1);
						
					// The entry is removed only after it has been sent; while disconnected,
					// entries stay queued for a later frame.
					WinphoneBilling.vdamua.RemoveAt(0);
					return;
				}
			}
		}
		
		
		if(isnapthatbai)
		{
			isnapthatbai = false;
			MessagePublic.tvmessage = this.messnapgold;
			MessagePublic.iscallmessage = true;
			return;
		}
		
		if(isnapthanhcong)
		{
			isnapthanhcong = false;
			
			this.isshowdialog = false;
			
			// initvip runs again because donenapthe updated player.vip, which can change the tier
			// and bonus labels.
			this.initvip();
			
			MessagePublic.tvmessage = this.messnapgold;
			MessagePublic.iscallmessage = true;
			
			tvMoneyTotal.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.jewel;
			tvmasogiftcodedefalut.GetComponent<UILabel>().text = string.Empty;;
			this.EnaButton();
			return;
		}
		
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			this.CallBack();
		}
	}
	
	
	/// <summary>
	/// Resets the screen each time it is shown. It maps the tier from ShareNetWork.getVip to a star
	/// sprite, a multiplier label, this.vip and a marker position. It then resets the price and
	/// sale widgets, locks purchases if billing is not ready, and finally applies any gold
	/// promotion on top of the VIP bonus.
	/// </summary>
	private void initvip()
	{
		// Tier 0, or any tier without a branch below, keeps 10, which is a multiplier of 1.0.
		this.vip = 10;
		
		sVip.SetActive(true);
		scurrvip.SetActive(true);
		
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip) == 0)
		{
			sVip.SetActive(false);
			scurrvip.SetActive(false);
		}
		else
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip) == 1)
		{
			sStar.GetComponent<UISprite>().spriteName = "vip_1bronze2";
			tvvaluevip.GetComponent<UILabel>().text = "x 1.2";
			this.vip = 12;				
			scurrvip.transform.position = pivotcurrentvip01.transform.position;
					
		}else
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip) == 2)
		{
			
			sStar.GetComponent<UISprite>().spriteName = "vip_2Silver";
			tvvaluevip.GetComponent<UILabel>().text = "x 1.4";
			this.vip = 14;
				
			scurrvip.transform.position = pivotcurrentvip02.transform.position;
				
		}else
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip) == 3)
		{
			sStar.GetComponent<UISprite>().spriteName = "vip_3Gold";
			tvvaluevip.GetComponent<UILabel>().text = "x 1.6";
			this.vip = 16;
			
			scurrvip.transform.position = pivotcurrentvip03.transform.position;
				
		}else
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip) == 4)
		{
			
			sStar.GetComponent<UISprite>().spriteName = "vip_4Diamond";
			tvvaluevip.GetComponent<UILabel>().text = "x 1.8";
			this.vip = 18;
				
			scurrvip.transform.position = pivotcurrentvip04.transform.position;
				
		}else		
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip) == 5)
		{
			sStar.GetComponent<UISprite>().spriteName = "vip_5Platinum";
			tvvaluevip.GetComponent<UILabel>().text = "x 2.0";
			this.vip = 20;
				
			scurrvip.transform.position = pivotcurrentvip05.transform.position;
		}
		
		tvyournamvip.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.ShareNetWork.getNameVip(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip));
		// Integer division: 25000 stored points show as 2.
		tvyourvaluevip.GetComponent<UILabel>().text = "Your VIP Points: " + UnityPluginForWindowsPhone.ShareNetWork.player.vip/10000;			
		
		
		FrameShop.SetActive(false);
		
		this.isititpayment = false;
		this.last_timeenable = Time.time;
		
		// Buttons stay locked and the loading frame stays visible until Update sees
		// WinphoneBilling.isreadybuy.
		if(!WinphoneBilling.isreadybuy)
		{
			this.isititpayment = true;
			this.DisButton();
			Frameloading.SetActive(true);
		}
		
		inmuagold = true;
		isnapthanhcong = false;
		isnapthatbai = false;
		sSale099.SetActive(false);
		sSale999.SetActive(false);
		sSale2999.SetActive(false);
		sSale4999.SetActive(false);
		
		
		tvprice099.SetActive(true);
		tvprice999.SetActive(true);
		tvprice2999.SetActive(true);
		tvprice4999.SetActive(true);
		
		tvsaleprice099.SetActive(false);
		tvsaleprice999.SetActive(false);
		tvsaleprice2999.SetActive(false);
		tvsaleprice4999.SetActive(false);
		
		// Value 2 marks the jewel shop; ShopRecon uses it to reopen this panel after a reconnect,
		// and donenapthe uses it to pick which stored SKU to clear.
		ShopPublic.sceneshop = 2;
		
		UnityPluginForWindowsPhone.ShareNetWork.iCallShop = 0;
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
		
		this.valuesale = 0;
		this.last_timesend = -1;
		
		isshowdialog = false;
		
		ListAudio.numsound.Add("0");
		
		// Because vip is at least 10, this block runs at every tier. At tier 3 (vip 16), for
		// example, the labels read 32, 112, 256 and 400.
		if(this.vip > 1)
		{
			sSale099.SetActive(true);
			sSale999.SetActive(true);
			sSale2999.SetActive(true);
			sSale4999.SetActive(true);
			  
			tvprice099.SetActive(false);
			tvprice999.SetActive(false);
			tvprice2999.SetActive(false);
			tvprice4999.SetActive(false);
			
			tvsaleprice099.SetActive(true);
			tvsaleprice999.SetActive(true);
			tvsaleprice2999.SetActive(true);
			tvsaleprice4999.SetActive(true);
			
			this.tvsale099.GetComponent<UILabel>().text = "" + (20 * this.vip)/10;
			this.tvsale999.GetComponent<UILabel>().text = "" + (70 * this.vip)/10;
			this.tvsale2999.GetComponent<UILabel>().text = "" + (160 * this.vip)/10;
			this.tvsale4999.GetComponent<UILabel>().text = "" + (250 * this.vip)/10;
		}
		
		// If several promotions have the image "gold", the last one wins for valuesale.
		for(int i=0;i<UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Count;i++)
		{
		
			if(UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai[i].image.Equals("gold"))       
			{
				this.valuesale = UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai[i].value;
				tvsale.GetComponent<UILabel>().text = this.valuesale + "%";
				sSaleimage.SetActive(true);	
				
				// A first ';'-separated field of "1" also adds the promotion percent to each
				// bonus. For example, vip 16 and 10% turn 32 into 32 + 320/100 = 35.
				if(UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai[i].details.Split(new char[]{';'})[0].Equals("1"))
				{
					sSale099.SetActive(true);
					sSale999.SetActive(true);
					sSale2999.SetActive(true);
					sSale4999.SetActive(true);
					  
					tvprice099.SetActive(false);
					tvprice999.SetActive(false);
					tvprice2999.SetActive(false);
					tvprice4999.SetActive(false);
					
					tvsaleprice099.SetActive(true);
					tvsaleprice999.SetActive(true);
					tvsaleprice2999.SetActive(true);
					tvsaleprice4999.SetActive(true);
					
					this.tvsale099.GetComponent<UILabel>().text = "" +(((20 * this.vip)/10) + ((20 * this.vip)/10) * this.valuesale/100);
					this.tvsale999.GetComponent<UILabel>().text = "" + (((70 * this.vip)/10) + ((70 * this.vip)/10) * this.valuesale/100);
					this.tvsale2999.GetComponent<UILabel>().text = "" + (((160 * this.vip)/10) + ((160 * this.vip)/10) * this.valuesale/100);
					this.tvsale4999.GetComponent<UILabel>().text = "" + (((250 * this.vip)/10) + ((250 * this.vip)/10) * this.valuesale/100);
				}
			}
		}
		
		sTotalMoneyPublic.SetActive(true);
	}
	
	public void CallInfoVip()
	{
		
		ListAudio.numsound.Add("3");
		
		FrameDialogInfoVip.SetActive(true);
		FrameMainGold.SetActive(false);
	}
	
	public void CallCloseInfoVip()
	{
		ListAudio.numsound.Add("3");
		
		FrameDialogInfoVip.SetActive(false);
		FrameMainGold.SetActive(true);
	}
	
	/// <summary>
	/// The four purchase handlers differ only in the WinphoneBilling.items index: 099 uses 3, 299
	/// uses 2, 699 uses 4 and 999 uses 1. Each one clears old transactions before starting a new
	/// purchase.
	/// </summary>
	public void CallBilling099()
	{				
		ListAudio.numsound.Add("3");
		
		if(!WinphoneBilling.isreadybuy)
		{
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		
		Unibiller.initiatePurchase(WinphoneBilling.items[3],"");
	}
	
	public void CallBilling299()
	{				
		ListAudio.numsound.Add("3");
		
		if(!WinphoneBilling.isreadybuy)
		{
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		
		Unibiller.initiatePurchase(WinphoneBilling.items[2],"");
	}
	
	public void CallBilling699()
	{				
		ListAudio.numsound.Add("3");
		
		if(!WinphoneBilling.isreadybuy)
		{
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		
		Unibiller.initiatePurchase(WinphoneBilling.items[4],"");
	}
	
	public void CallBilling999()
	{				
		ListAudio.numsound.Add("3");
		
		if(!WinphoneBilling.isreadybuy)
		{
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		
		Unibiller.initiatePurchase(WinphoneBilling.items[1],"");
	}
	
	/// <summary>
	/// Locks the screen buttons while the dialog is open; CallCloseDialogGiftCode unlocks them.
	/// </summary>
	public void CallGiftCode()
	{
		ListAudio.numsound.Add("3");
		
		if(isshowdialog)
			return;
		
		this.isshowdialog = true;
		
		DisButton();
		
		FrameGiftCodeDialog.SetActive(true);
	}
	
	public GameObject sMaSoGiftCode;
	public GameObject tvmasogiftcodedefalut;
	
	public void CallSendGiftCode()
	{
		ListAudio.numsound.Add("3");
		
		// Input exactly equal to either of these two strings goes to CheatGame and is never sent
		// to the server.
		if(this.sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals("@@@1") || this.sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals("@@@0"))
		{
			CheatGame.smesscheatcode = this.sMaSoGiftCode.GetComponent<UIInput>().value.ToString();
			CheatGame.ischeatcode = true;
			return;
		}
		
		if(this.sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals(string.Empty))
		{
			MessagePublic.tvmessage = UnityPluginForWindowsPhone.VN.masokhongderong;
			MessagePublic.iscallmessage = true;
			return;
		}
		
		// Allows one send per 60 seconds; the -1 set by initvip skips this check for the first
		// send.
		if(last_timesend >0 && (Time.time - last_timesend) < 60)
		{
			MessagePublic.tvmessage = UnityPluginForWindowsPhone.VN.guimacachnhau1phut;
			MessagePublic.iscallmessage = true;
			return;
		}
		
		this.last_timesend = Time.time;
		
		// Message 117 carries a zero byte, the nick and the code; the reply reaches donenapthe or
		// exceptionnapthe.
		UnityPluginForWindowsPhone.Message servernap = new UnityPluginForWindowsPhone.Message(
                        117);
		UnityPluginForWindowsPhone.myIO.writeByte((byte) 0, servernap);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, servernap);
		UnityPluginForWindowsPhone.myIO.writeString(this.sMaSoGiftCode.GetComponent<UIInput>().value.ToString(), servernap);
		UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setNaptheListner(this);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(servernap, 1);
	}
	
	public void CallCloseDialogGiftCode()
	{
		ListAudio.numsound.Add("3");
		
		this.isshowdialog = false;
		
		this.EnaButton();
				
		tvmasogiftcodedefalut.GetComponent<UILabel>().text = string.Empty;
		FrameGiftCodeDialog.SetActive(false);
	}
	
	/// <summary>
	/// Ignored while the gift-code dialog is open, so the Escape key in Update cannot leave the
	/// screen with the dialog still up.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		
		if(isshowdialog)
			return;
		
		FrameKimCuong.SetActive(false);
		FrameShop.SetActive(true);
	}
	
	
	/// <summary>
	/// Turns the BoxColliders back on for all seven buttons; DisButton turns them off so the
	/// buttons stop taking clicks.
	/// </summary>
	private void EnaButton()
	{
		ButtonBack.GetComponent<BoxCollider>().enabled = true;
		Button099.GetComponent<BoxCollider>().enabled = true;
		Button999.GetComponent<BoxCollider>().enabled = true;
		Button2999.GetComponent<BoxCollider>().enabled = true;
		Button4999.GetComponent<BoxCollider>().enabled = true;
		ButtonVip.GetComponent<BoxCollider>().enabled = true;
		ButtonSendGiftCode.GetComponent<BoxCollider>().enabled = true;
	}
	
	private void DisButton()
	{
		ButtonBack.GetComponent<BoxCollider>().enabled = false;
		Button099.GetComponent<BoxCollider>().enabled = false;
		Button999.GetComponent<BoxCollider>().enabled = false;
		Button2999.GetComponent<BoxCollider>().enabled = false;
		Button4999.GetComponent<BoxCollider>().enabled = false;
		ButtonVip.GetComponent<BoxCollider>().enabled = false;
		ButtonSendGiftCode.GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// Only style 1 is handled: it clears the stored SKU for the current shop, adds money to the
	/// jewel total, replaces the VIP points and raises the flag that Update reads. Any other style
	/// leaves all state unchanged.
	/// </summary>
	public virtual void donenapthe(byte style, long money, long vip, string mess)
	{
		Debug.Log("thong cong done");
		if(style == 1)
		{
			if(ShopPublic.sceneshop == 1)
				PlayerPrefs.SetString("skugoldvali", string.Empty);
			else
			if(ShopPublic.sceneshop == 2)
				PlayerPrefs.SetString("skujewelvali", string.Empty);
			
			messnapgold = mess;
			UnityPluginForWindowsPhone.ShareNetWork.player.jewel += money;
			UnityPluginForWindowsPhone.ShareNetWork.player.vip = vip;
			isnapthanhcong = true;
		}
	}
	
	public virtual void exceptionnapthe(string mess)
	{
		messnapgold = mess;
		isnapthatbai = true;
	}
}
