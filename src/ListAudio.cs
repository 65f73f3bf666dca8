using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu screens' sound queue: a screen adds a sound id ("0" panel, "3" click, "10" login music, "100"
/// scene entry, ...) and the audio plays it. The background music volume is set per screen.
/// </summary>
public class ListAudio : MonoBehaviour
{
	public static List<string> numsound = new List<string>();
	public static float volumebackground = 1f;
}
