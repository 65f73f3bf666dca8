using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The chat at the table: the opponent's phrase shows in its bubble (chatother) for SHOW seconds. The virtual user
/// "says" the isrndchat-th quick chat phrase; choithathayao is 1 at the virtual user's table.
/// </summary>
public class ChatInGameControl : MonoBehaviour
{
	public const float SHOW = 3f;
	public static int isrndchat;
	public static int choithathayao;
	public GameObject chatother;
	private float shown = -100f;

	private void Update()
	{
		if (isrndchat > 0)
		{
			string[] phrases = { VN.playallin, VN.goodluck, VN.thanks, VN.seemyturn, VN.youaremaster, VN.goodjob, VN.niceshot, VN.wellplayer };
			chatother.GetComponent<UILabel>().text = phrases[isrndchat - 1];
			chatother.SetActive(true);
			isrndchat = 0;
			shown = Time.time;
		}
		else if (Time.time - shown > SHOW)
		{
			chatother.SetActive(false);
		}
	}
}
