/*
 * Runs a screen for buying gold. Each time it is enabled it reads the player's VIP tier, moves a
 * tier marker, and works out the bonus amount shown for four packages, raised further when a
 * "gold" promotion applies. Purchases start through Unibiller. Update later sends each pending
 * entry in WinphoneBilling.vdamua to the server as a type-119 message, one per frame. Gift codes
 * go out as type-117 messages. Server replies come back through the naptheListener methods, which
 * record the message and set flags that Update acts on in a later frame; DisButton and EnaButton
 * block input while loading or while the gift-code dialog is open.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;

public class MuaGoldControl : MonoBehaviour, naptheListener
{
	
	/// <summary>
	/// Set to true at the end of each initvip run and back to false in OnDisable.
	/// </summary>
	public static bool inmuagold = false;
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

	// frame muagold
	public GameObject FrameMuaGold;
	public GameObject tvMoneyTotal;

	public GameObject ButtonBack;

	public GameObject ButtonSendGiftCode;

	public GameObject Button099;
	public GameObject Button999;
	public GameObject Button2999;
	public GameObject Button4999;
	public GameObject ButtonVip;

	// frame gift code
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
	/// Starts at -1 after each initvip run, then holds Time.time of the last gift code sent;
	/// CallSendGiftCode uses it to allow at most one send per 60 seconds.
	/// </summary>
	float last_timesend;
	/// <summary>
	/// Time.time of the last initvip run; Update waits more than 3 seconds after it before sending
	/// pending purchases.
	/// </summary>
	float last_timeenable;
	/// <summary>
	/// True while the gift-code dialog is open; CallGiftCode and CallBack do nothing while it is
	/// set.
	/// </summary>
	bool isshowdialog;
	string messnapgold;
	/// <summary>
	/// Set by donenapthe and exceptionnapthe, then cleared by Update once it has shown messnapgold.
	/// </summary>
	bool isnapthanhcong;
	bool isnapthatbai;
	/// <summary>
	/// True when billing was not ready at enable time; Update clears it and hides the loading frame
	/// once billing becomes ready.
	/// </summary>
	bool isititpayment;
	/// <summary>
	/// Percentage taken from a "gold" promotion, or 0; it is sent with every type-119 message.
	/// </summary>
	int valuesale;
	/// <summary>
	/// VIP multiplier times ten, e.g. 15 means x1.5; it stays 10 when the tier is 0 or outside 1 to
	/// 5.
	/// </summary>
	int vip;

	public GameObject sMaSoGiftCode;
	public GameObject tvmasogiftcodedefalut;

	void Start()
	{
		Debug.Log ("vao day start");
		ShareNetWork.iscothemoidau = true;
		// Unity runs OnEnable before Start, so valuesale has already been set by initvip when a
		// saved SKU is resent here. An empty stored value means nothing is pending.
		string skulevali  = PlayerPrefs.GetString ("skugoldvali", string.Empty);
		if (!skulevali.Equals (string.Empty)) {
			Message msg1  = new Message ((byte)119);
			myIO.writeInt(ShareNetWork.player.userid,msg1);
			myIO.writeByte(0,msg1);
			myIO.writeString(ShareNetWork.player.nick,msg1);
			myIO.writeString(skulevali,msg1);
			myIO.writeInt(valuesale,msg1);
			ShareNetWork.session.itsMessenger.setNaptheListner(this);
			ShareNetWork.session.sendMessageUDP(msg1,1);
		}
	}

	void OnDisable()
	{
		inmuagold = false;
	}

	void OnEnable()
	{
		Debug.Log ("vao day one");
		initvip ();
	}

	/// <summary>
	/// Rebuilds the whole screen state. OnEnable calls it, and Update calls it again after a
	/// successful top-up so that the new VIP value and money are shown.
	/// </summary>
	void initvip()
	{
		vip = 10;
		scurrvip.SetActive (true);
		sVip.SetActive (true);
		if (ShareNetWork.getVip (ShareNetWork.player.vip) == 0) {
			sVip.SetActive (false);
			scurrvip.SetActive(false);
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 1) {
			sStar.GetComponent<UISprite> ().spriteName = "vip_1bronze2";
			tvvaluevip.GetComponent<UILabel>().text = "x 1.5";
			vip = 15;
			scurrvip.transform.position = pivotcurrentvip01.transform.position;
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 2) {
			sStar.GetComponent<UISprite> ().spriteName = "vip_2Silver";
			tvvaluevip.GetComponent<UILabel>().text = "x 1.8";
			vip = 18;
			scurrvip.transform.position = pivotcurrentvip02.transform.position;
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 3) {
			sStar.GetComponent<UISprite> ().spriteName = "vip_3Gold";
			tvvaluevip.GetComponent<UILabel>().text = "x 2.2";
			vip = 22;
			scurrvip.transform.position = pivotcurrentvip03.transform.position;
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 4) {
			sStar.GetComponent<UISprite> ().spriteName = "vip_4Diamond";
			tvvaluevip.GetComponent<UILabel>().text = "x 3.0";
			vip = 30;
			scurrvip.transform.position = pivotcurrentvip04.transform.position;
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 5) {
			sStar.GetComponent<UISprite> ().spriteName = "vip_5Platinum";
			tvvaluevip.GetComponent<UILabel>().text = "x 4.0";
			vip = 40;
			scurrvip.transform.position = pivotcurrentvip05.transform.position;
		}
		tvyournamvip.GetComponent<UILabel> ().text = ShareNetWork.getNameVip (ShareNetWork.getVip (ShareNetWork.player.vip));
		// Integer division of a long, so 25000 VIP points show as 2.
		tvyourvaluevip.GetComponent<UILabel> ().text = "Your VIP Points: "+ShareNetWork.player.vip/10000L;

		FrameShop.SetActive(false);

		isititpayment = false;
		last_timeenable = Time.time;
		// While billing is not ready, the buttons stay disabled behind the loading frame until
		// Update sees WinphoneBilling.isreadybuy.
		if (!WinphoneBilling.isreadybuy) {
			isititpayment = true;
			DisButton ();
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

		ShopPublic.sceneshop = 1;
		ShareNetWork.iCallShop = 0;
		ShareNetWork.isshowdialogpublic = false;

		valuesale = 0;
		// Resetting this here also clears the 60-second gift-code wait whenever the screen is
		// rebuilt.
		last_timesend = -1;
		isshowdialog = false;
		ListAudio.numsound.Add ("0");

		if (vip > 1) {
			sSale099.SetActive (true);
			sSale999.SetActive (true);
			sSale2999.SetActive (true);
			sSale4999.SetActive (true);
			tvprice099.SetActive (false);
			tvprice999.SetActive (false);
			tvprice2999.SetActive (false);
			tvprice4999.SetActive (false);
			tvsaleprice099.SetActive (true);
			tvsaleprice999.SetActive (true);
			tvsaleprice2999.SetActive (true);
			tvsaleprice4999.SetActive (true);
			
			// Base amount times the multiplier: at tier 2, vip is 18, so 25000 * 18 / 10 = 45000.
			tvsale099.GetComponent<UILabel> ().text = "" + ((25000l * vip / 10l));
			tvsale999.GetComponent<UILabel> ().text = "" + ((80000l * vip / 10l));
			tvsale2999.GetComponent<UILabel> ().text = "" + ((200000l * vip / 10l));
			tvsale4999.GetComponent<UILabel> ().text = "" + ((300000l * vip / 10l));
		}

		// Every promotion whose image is "gold" overwrites valuesale, so when there are several,
		// the last one wins.
		for (int i = 0; i < ShareNetWork.player.vKhuyenMai.Count; i++) {
			if(ShareNetWork.player.vKhuyenMai[i].image.Equals("gold"))
			{
				valuesale = ShareNetWork.player.vKhuyenMai[i].value;
				tvsale.GetComponent<UILabel>().text = valuesale+"%";
				sSaleimage.SetActive(true);
				// When the first ';'-separated field of details is "1", the percentage is added on
				// top of the VIP amount.
				if(ShareNetWork.player.vKhuyenMai[i].details.Split(';')[0].Equals("1"))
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

					// Example: vip 15 and valuesale 20 give 25000 * 15 / 10 = 37500, plus 37500 *
					// 20 / 100 = 7500, so the label shows 45000.
					tvsale099.GetComponent<UILabel>().text = ""+((25000l*vip/10l)+((25000l*vip/10l) * valuesale / 100));
					tvsale999.GetComponent<UILabel>().text = ""+((80000l*vip/10l)+((80000l*vip/10l) * valuesale / 100));
					tvsale2999.GetComponent<UILabel>().text = ""+((200000l*vip/10l)+((200000l*vip/10l) * valuesale / 100));
					tvsale4999.GetComponent<UILabel>().text = ""+((300000l*vip/10l)+((300000l*vip/10l) * valuesale / 100));
				}
			}
		}


		sTotalMoneyPublic.SetActive (true);
	}
	
	void Update()
	{
		if (WinphoneBilling.isreadybuy && isititpayment) 
		{
			isititpayment = false;
			EnaButton();
			// Runs once per transition to ready, because isititpayment is cleared first.
			Unibiller.restoreTransactions();
			Frameloading.SetActive(false);
		}
		if (Time.time - last_timeenable > 3) 
		{
			// Sends the oldest purchased SKU only while connected, then removes it. The return
			// skips the rest of this frame, so a queue of n entries takes n frames.
			if(WinphoneBilling.vdamua.Count > 0 && !ShareNetWork.disconnect && ShareNetWork.isConnect)
			{
				Debug.Log("call buy item to server gold");
				Message msg  = new Message ((byte)119);
				myIO.writeInt(ShareNetWork.player.userid,msg);
				myIO.writeByte(0,msg);
				myIO.writeString(ShareNetWork.player.nick,msg);
				myIO.writeString(WinphoneBilling.vdamua[0],msg);
				myIO.writeInt(valuesale,msg);
				ShareNetWork.session.itsMessenger.setNaptheListner(this);
				ShareNetWork.session.sendMessageUDP(msg,1);
				WinphoneBilling.vdamua.RemoveAt(0);
				return;
			}
		}
		// A failure only shows the server message; the buttons are left as they are.
		if (isnapthatbai) 
		{
			isnapthatbai = false;
			MessagePublic.tvmessage = messnapgold;
			MessagePublic.iscallmessage = true;
			return;
		}
		if (isnapthanhcong) 
		{
			isnapthanhcong = false;
			isshowdialog = false;
			// Must run before the money label is set, because it resets the sale labels and timers
			// from the values updated by donenapthe.
			initvip();

			MessagePublic.tvmessage = messnapgold;
			MessagePublic.iscallmessage = true;
			tvMoneyTotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
			tvmasogiftcodedefalut.GetComponent<UILabel> ().text = string.Empty;

			EnaButton();
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			CallBack();
		}
	}
	
	public void CallInfoVip()
	{
		ListAudio.numsound.Add ("3");
		FrameDialogInfoVip.SetActive (true);
		FrameMainGold.SetActive (false);
	}
	public void CallCloseInfoVip()
	{
		ListAudio.numsound.Add ("3");
		FrameDialogInfoVip.SetActive (false);
		FrameMainGold.SetActive (true);
	}

	/// <summary>
	/// Each CallBilling method starts a purchase for one fixed index of WinphoneBilling.items: 099
	/// uses 5, 299 uses 0, 699 uses 6 and 999 uses 7. Transactions are cleared before each purchase
	/// starts.
	/// </summary>
	public void CallBilling099()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[5],string.Empty);
	}
	
	public void CallBilling299()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[0],string.Empty);
	}
	
	public void CallBilling699()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[6],string.Empty);
		
	}
	
	public void CallBilling999()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[7],string.Empty);
		
	}

	/// <summary>
	/// Opens the gift-code dialog and disables the other buttons, including Back, until
	/// CallCloseDialogGiftCode runs.
	/// </summary>
	public void CallGiftCode()
	{
		ListAudio.numsound.Add ("3");
		if (isshowdialog)
			return;
		isshowdialog = true;
		DisButton ();
		FrameGiftCodeDialog.SetActive (true);
	}

	public void CallSendGiftCode()
	{
		ListAudio.numsound.Add ("3");
		// These two exact inputs are passed to CheatGame instead of being sent to the server.
		if (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("@@@1") || sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("@@@0")) {
			CheatGame.smesscheatcode = sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ();
			CheatGame.ischeatcode = true;
		} else if (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals (string.Empty)) {
			MessagePublic.tvmessage = VN.masokhongderong;
			MessagePublic.iscallmessage = true;
		} else {
			// The last_timesend > 0 check lets the first code through, since the field starts at
			// -1. Example: a code sent at 100s and another tried at 130s gives the wait message.
			if (last_timesend > 0 && Time.time - last_timesend < 60) {
				MessagePublic.tvmessage = VN.guimacachnhau1phut;
				MessagePublic.iscallmessage = true;
			} else {
				last_timesend = Time.time;
				// Type-117 message built from user id, a zero byte, nick and the entered code; the
				// reply arrives through the listener set on the next line.
				Message msg1  = new Message ((byte)117);
				myIO.writeInt(ShareNetWork.player.userid,msg1);
				myIO.writeByte(0,msg1);
				myIO.writeString(ShareNetWork.player.nick,msg1);
				myIO.writeString(sMaSoGiftCode.GetComponent<UIInput> ().value.ToString(),msg1);
				ShareNetWork.session.itsMessenger.setNaptheListner(this);
				ShareNetWork.session.sendMessageUDP(msg1,1);
			}
		}
	}
	
	/// <summary>
	/// Clears the shown code text, reopens input and allows CallBack again.
	/// </summary>
	public void CallCloseDialogGiftCode()
	{
		ListAudio.numsound.Add ("3");
		isshowdialog = false;
		EnaButton ();	
		tvmasogiftcodedefalut.GetComponent<UILabel> ().text = string.Empty;
		FrameGiftCodeDialog.SetActive (false);
	}

	/// <summary>
	/// Also triggered by the Escape key in Update. It swaps this frame for the shop frame only when
	/// no dialog is open.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add ("3");
		if (isshowdialog)
			return;
		FrameMuaGold.SetActive (false);
		FrameShop.SetActive (true);
	}

	/// <summary>
	/// Enables the colliders of the seven buttons; DisButton below disables the same seven.
	/// </summary>
	void EnaButton()
	{
		ButtonBack.GetComponent<BoxCollider>().enabled = true;
		Button099.GetComponent<BoxCollider>().enabled = true;
		Button999.GetComponent<BoxCollider>().enabled = true;
		Button2999.GetComponent<BoxCollider>().enabled = true;
		Button4999.GetComponent<BoxCollider>().enabled = true;
		ButtonVip.GetComponent<BoxCollider>().enabled = true;
		ButtonSendGiftCode.GetComponent<BoxCollider> ().enabled = true;
	}

	void DisButton()
	{
		ButtonBack.GetComponent<BoxCollider>().enabled = false;
		Button099.GetComponent<BoxCollider>().enabled = false;
		Button999.GetComponent<BoxCollider>().enabled = false;
		Button2999.GetComponent<BoxCollider>().enabled = false;
		Button4999.GetComponent<BoxCollider>().enabled = false;
		ButtonVip.GetComponent<BoxCollider>().enabled = false;
		ButtonSendGiftCode.GetComponent<BoxCollider> ().enabled = false;
	}

	#region naptheListener implementation
	/// <summary>
	/// Only style 0 is handled; other styles are ignored. It clears the saved SKU key of the
	/// current shop scene, adds money, and replaces the VIP value. It leaves the UI work to Update
	/// through isnapthanhcong.
	/// </summary>
	public virtual void donenapthe (byte style, long money,long vip, string mess)
	{
		if (style==0) 
		{
			if(ShopPublic.sceneshop == 1)
			{
				PlayerPrefs.SetString("skugoldvali",string.Empty);
			}else if(ShopPublic.sceneshop == 2)
			{
				PlayerPrefs.SetString("skujewelvali",string.Empty);
			}
			messnapgold  = mess;
			ShareNetWork.player.moneys += money;
			ShareNetWork.player.vip = vip;
			isnapthanhcong = true;
		}
	}
	
	/// <summary>
	/// Stores the error text for Update to show on its next run.
	/// </summary>
	public virtual void exceptionnapthe (string mess)
	{
		messnapgold = mess;
		isnapthatbai = true;
	}
	#endregion
}
