/*
 * Reconnect panel for the shop. When enabled, it runs CallRe, which checks the connection straight
 * away and again 9 seconds later. Once disconnected, network available and connectServer
 * succeeding all hold, it sends login message 58 over TCP after a 2-second delay. When
 * exceptionvaolai is called, Update reopens the panel that matches ShopPublic.sceneshop. Whatever
 * happens, 15 seconds after enabling it loads the "Game" scene if a player exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityPluginForWindowsPhone;
using LitJson;

public class ShopRecon : MonoBehaviour , UnityPluginForWindowsPhone.disvaolaiListner {

	public GameObject PanelRecon;
	public GameObject PanelShop;
	
	public GameObject PanelKimCuong;
	public GameObject PanelGold;

	/// <summary>
	/// isreconxong is cleared first so a flag left over from an earlier reconnect cannot close the
	/// panel at once.
	/// </summary>
	void OnEnable () {
		this.isreconxong = false;
		StartCoroutine("CallRe");
	}
	
	void OnDisable () {
		ShopPublic.isrecon = true;
	}
	
	void Update () {
		
		// Hides the menu first, then shows the panel for sceneshop; any value other than 1 or 2
		// falls back to the main menu.
		if(this.isreconxong)
		{
			this.isreconxong = false;
			
			PanelShop.SetActive(false);
			if(ShopPublic.sceneshop == 0)
			{
				PanelShop.SetActive(true);
			}else
			if(ShopPublic.sceneshop == 1)
			{
				PanelGold.SetActive(true);
			}else
			if(ShopPublic.sceneshop == 2)
			{
				PanelKimCuong.SetActive(true);	
			}else
			{
				PanelShop.SetActive(true);
			}
			
			PanelRecon.SetActive(false);
		}
	}
	
	private IEnumerator CallRe()
    {
       this.checkconnect();
		
        // Two attempts 9 seconds apart; after 6 more seconds the scene is reloaded with iGameOver
        // set to 0.
        yield return new WaitForSeconds(9);
       this.checkconnect();
		
        yield return new WaitForSeconds(6);
        if (UnityPluginForWindowsPhone.ShareNetWork.player != null)
        {
            UnityPluginForWindowsPhone.ShareNetWork.iGameOver = 0;
            AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
        }
    }
	
	void checkconnect()
    {
		Debug.Log("check connect");
        // Short-circuit order: connectServer is tried only while disconnected and while
        // IsConnected returns true.
        if (UnityPluginForWindowsPhone.ShareNetWork.disconnect && UnityPluginForWindowsPhone.ShareNetWork.IsConnected() && UnityPluginForWindowsPhone.ShareNetWork.connectServer())
        {
            LoginReconnect();
        }
    }
	
	
	/// <summary>
	/// Message 58 carries the nick, userid, language, login id and name, then a zero byte and the
	/// ints -1, -1, 1 and -1. This object is registered as the listener before the message is sent.
	/// </summary>
	private void LoginReconnect()
    {
		Debug.Log("call login reconnect");
        Message mess = new Message(58);
        myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, mess);
        myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, mess);
        myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.paramlanguage, mess);
        myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.ilogin, mess);
        myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.name, mess);

        myIO.writeByte((byte)(0), mess);
        myIO.writeInt(-1, mess);
        myIO.writeInt(-1, mess);
        myIO.writeInt(1, mess);
       
        myIO.writeInt(-1, mess);

        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
        StartCoroutine(CallSendMessenger(mess));

    }
	
	/// <summary>
	/// Sent 2 seconds after it is built, by a separate coroutine, so checkconnect returns at once.
	/// </summary>
	private IEnumerator CallSendMessenger(Message message)
    {
		yield return new WaitForSeconds(2);
		Debug.Log("send login reconnect");
        UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageTCP(message);
		
    }
	
	/// <summary>
	/// Set by exceptionvaolai and read and cleared by Update, which does the panel switch.
	/// </summary>
	private bool isreconxong = false;
	#region < DISCONNECT > ----------------------------------------------------------------
    
    public virtual void exceptionvaolai()
    {
		Debug.Log("exceptionvaolai shop");
		this.isreconxong = true;	
    }
	
	#endregion < END > --------------------------------------------------------------------
    #region < VAO LAI > -------------------------------------------------------------------   

    public virtual void playwithuservirtual(int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, long vip1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, long vip2)
    {
    }

    public virtual void donevaolai()
    {
    }

    #endregion < END >-------------------------------------------------------------------
}
