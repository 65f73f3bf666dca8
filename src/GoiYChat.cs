using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Chat suggestions for the player watching the opponent's turn: GoiChat picks four quick chat phrases for the moment
/// (olp: the player has just lost the turn, else the opponent played on), and each label settextN asks for shows its
/// phrase (goiy0..3).
/// </summary>
public class GoiYChat : MonoBehaviour
{
	public static bool settext1;
	public static bool settext2;
	public static bool settext3;
	public static bool settext4;
	public static bool olp;
	public GameObject[] goiy;
	private static string[] phrases = new string[4];

	public static void GoiChat()
	{
		phrases = olp ? new[] { VN.goodluck, VN.seemyturn, VN.hurryup, VN.hehe } : new[] { VN.niceshot, VN.goodjob, VN.solucky, VN.wellplayer };
	}

	private void Update()
	{
		bool[] asked = { settext1, settext2, settext3, settext4 };
		for (int i = 0; i < 4; i++)
		{
			if (asked[i])
			{
				goiy[i].GetComponent<UILabel>().text = phrases[i];
			}
		}
		settext1 = settext2 = settext3 = settext4 = false;
	}
}
