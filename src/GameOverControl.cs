using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The game-over frame of the Game scene, shown on the way back from a game that ended (ShareNetWork.iGameOver 1, or
/// how an online game ended): won or lost (the table's iwin, which the game sets to 0 with its win banner and 1 with its
/// losing text), the stake won or lost, and the money and record as the server gave them at the end. Its button goes on
/// to the menu. When the game's experience (ShareNetWork.addxp) took the player up a level, the level-up dialog comes
/// first, and closing it opens this frame. Each finished game counts towards the rate prompt (prefs rateapp).
/// </summary>
public class GameOverControl : MonoBehaviour
{
	public GameObject tvgameoverresult, tvgameovermoney, tvgameovertotal, tvgameoverrecord, FrameMenu, ScrollMenu, FrameLevelUp;

	private void OnEnable()
	{
		ShareNetWork.iApps = 10;
		Player p = ShareNetWork.player;
		long xp = p.record.getXp();
		p.record.setXp(xp - ShareNetWork.addxp);
		int before = p.getLevel();
		p.record.setXp(xp);
		if (p.getLevel() > before)
		{
			ShareNetWork.addxp = 0;
			FrameLevelUp.SetActive(true);
			gameObject.SetActive(false);
			return;
		}
		PlayerPrefs.SetInt("rateapp", PlayerPrefs.GetInt("rateapp", 0) + 1);
		bool won = p.table.iwin == 0;
		tvgameoverresult.GetComponent<UILabel>().text = won ? VN.banthangcuoc : VN.banthuacuoc;
		tvgameovermoney.GetComponent<UILabel>().text = (won ? "+" : "-") + p.table.money;
		tvgameovertotal.GetComponent<UILabel>().text = string.Empty + p.moneys;
		tvgameoverrecord.GetComponent<UILabel>().text = LanguageScene.gamewon + " " + p.record.getWin() + "/" + p.record.getTotal();
	}

	public void CallCloseGameOver()
	{
		ShareNetWork.iGameOver = -1;
		gameObject.SetActive(false);
		FrameMenu.SetActive(true);
		ScrollMenu.SetActive(true);
	}
}
