using UnityEngine;

/// <summary>
/// A code typed in the gift-code box that is kept on the device instead of being sent to the server.
/// </summary>
public class CheatGame : MonoBehaviour
{
	public static string smesscheatcode;
	public static bool ischeatcode;
}
