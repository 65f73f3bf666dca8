using UnityEngine;

/// <summary>
/// The table's sound: the game sets the sound to play (numsound: 5 the player's turn, 7 an award, 100 none) and its
/// volume.
/// </summary>
public class MainListAudio : MonoBehaviour
{
	public static int numsound = 100;
	public static float volume = 1f;
}
