using UnityEngine;

/// <summary>
/// The loading screen before the online table. vaoscene and vaosceneluon are set before the scene
/// is loaded to rejoin a running match, so the loading screen goes straight into the game.
/// </summary>
public class LoadingControl : MonoBehaviour
{
	public static bool vaoscene;
	public static bool vaosceneluon;
}
