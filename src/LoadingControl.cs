using UnityEngine;

/// <summary>
/// The loading screen of the online table. vaoscene and vaosceneluon are set before the scene
/// is loaded to rejoin a running match, so the loading screen goes straight into the game. A game
/// that is left turns the loading screen on with vaoscene false, and it takes the player back to Game.
/// </summary>
public class LoadingControl : MonoBehaviour
{
	public static bool vaoscene;
	public static bool vaosceneluon;

	private void OnEnable()
	{
		if (!vaoscene)
		{
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
		}
	}
}
