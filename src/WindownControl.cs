using UnityEngine;

/// <summary>
/// The open window of the table (winflag, 0 none) and the one the back key closes (winclose): back on the profile
/// window (4) asks its screen to close it (iscloseinfo).
/// </summary>
public class WindownControl : MonoBehaviour
{
	public static int winclose;
	public static int winflag;
	public static bool iscloseinfo;

	public static void setwinclose(int w)
	{
		winclose = w;
	}

	public static void setonwinflag(int w)
	{
		winflag = w;
	}

	public static void setoffwinflag()
	{
		winflag = 0;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && winflag != 0)
		{
			iscloseinfo = winclose == 4;
			setoffwinflag();
		}
	}
}
