using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The main menu. numinbox picks the tab the Inbox scene opens on (3 = achievements). While the menu is
/// shown, the overlay works for screen 1 (iApps), its rotating button is drawn for it and invitations are let
/// in; Play &amp; Win opens the table picker, whose back button returns here. The top bar shows the player's
/// gold and diamonds; iGameOver 3 has the table picker refresh its header (name, level, XP) as it opens.
/// </summary>
public class MenuControl : MonoBehaviour
{
	public static int numinbox;
	public GameObject PanelMenu, ScrollMenuView, PanelTour, ScrollTour, tvMoney, tvJewel;

	void OnEnable()
	{
		ShareNetWork.iApps = 1;
		ShareNetWork.iscothemoidau = true;
		ShareNetWork.iscalldrawiconpublicinvite = true;
		tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		tvJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
	}

	public void CallPlayWin()
	{
		ListAudio.numsound.Add("3");
		PanelMenu.SetActive(false);
		ScrollMenuView.SetActive(false);
		ShareNetWork.iGameOver = 3;
		ScrollTour.SetActive(true);
		PanelTour.SetActive(true);
	}
}
