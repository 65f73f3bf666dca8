/*
 * Keeps the shop scene's connection alive and holds the shared sceneshop index (0 menu, 1 gold, 2
 * jewel). Every 2 seconds Update sends a UDP message 105 and counts it in gui105. If the number of
 * sends exceeds the count in nhan105 by more than 5, the UDP session is set to null. On a
 * disconnect it swaps in the reconnect panel once.
 */
using UnityEngine;

public class ShopPublic : MonoBehaviour {
	
	public static int sceneshop = 0;
	
	public GameObject PanelShop;
	public GameObject PanelMuaGold;
	public GameObject PanelMuaJewel;
	public GameObject PanelRecon;
	
	private float lasttimeudpsyn;
	/// <summary>
	/// Cleared when the reconnect panel is shown and set again by ShopRecon.OnDisable, so each
	/// disconnect opens the panel only once.
	/// </summary>
	public static bool isrecon = false;
	
	// Use this for initialization
	void Start () {
		ShopPublic.isrecon = true;
		this.lasttimeudpsyn = -1;
		// Both counters start at zero, so the gap check measures only messages sent in this scene.
		UnityPluginForWindowsPhone.ShareNetWork.gui105 = UnityPluginForWindowsPhone.ShareNetWork.nhan105 = 0;
	}
	
	public void CallMuaGold()
	{
		ListAudio.numsound.Add("3");
		
		PanelShop.SetActive(false);		
		PanelMuaJewel.SetActive(false);
		PanelMuaGold.SetActive(true);
	}
	
	public void CallMuaKimCuong()
	{
		ListAudio.numsound.Add("3");
		
		PanelShop.SetActive(false);		
		PanelMuaGold.SetActive(false);
		PanelMuaJewel.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(UnityPluginForWindowsPhone.ShareNetWork.disconnect && UnityPluginForWindowsPhone.ShareNetWork.player != null && ShopPublic.isrecon)
		{
			ShopPublic.isrecon = false;
			PanelShop.SetActive(false);
			PanelRecon.SetActive(true);
		}
		
		// For example, six sends with no change to nhan105 give a gap of 6, which exceeds 5.
		if(UnityPluginForWindowsPhone.ShareNetWork.gui105 - UnityPluginForWindowsPhone.ShareNetWork.nhan105 > 5)
		{
			UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
		}
		
		// A lasttimeudpsyn of -1 from Start makes the first 105 message go out on the first frame.
		if((lasttimeudpsyn < 0 || Time.time - lasttimeudpsyn > 2))
		{
			lasttimeudpsyn = Time.time;
			UnityPluginForWindowsPhone.ShareNetWork.gui105++;
		
			UnityPluginForWindowsPhone.Message mess = new UnityPluginForWindowsPhone.Message(105);
			UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, mess);
			UnityPluginForWindowsPhone.myIO.writeByte((byte)1, mess);
			UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(mess,0);
			return;
		}
	}
}
