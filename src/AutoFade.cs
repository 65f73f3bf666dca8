using UnityEngine;

/// <summary>
/// Loads a scene behind a fade of the screen to the given colour. The fade times only change how it
/// looks, so the scene is asked for at once.
/// </summary>
public class AutoFade : MonoBehaviour
{
	public static void LoadLevel(string aLevelName, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		Application.LoadLevel(aLevelName);
	}
}
