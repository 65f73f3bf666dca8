using UnityEngine;

/// <summary>
/// The main menu. numinbox picks the tab the Inbox scene opens on (3 = achievements).
/// </summary>
public class MenuControl : MonoBehaviour
{
	public static int numinbox;
}
