using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The main menu. numinbox picks the tab the Inbox scene opens on (3 = achievements). While the menu is
/// shown, the overlay works for screen 1 (iApps) and invitations are let in; Play &amp; Win opens the table
/// picker, whose back button returns here.
/// </summary>
public class MenuControl : MonoBehaviour
{
	public static int numinbox;
	public GameObject PanelMenu, ScrollMenuView, PanelTour, ScrollTour;

	void OnEnable()
	{
		ShareNetWork.iApps = 1;
		ShareNetWork.iscothemoidau = true;
	}

	public void CallPlayWin()
	{
		ListAudio.numsound.Add("3");
		PanelMenu.SetActive(false);
		ScrollMenuView.SetActive(false);
		ScrollTour.SetActive(true);
		PanelTour.SetActive(true);
	}
}
