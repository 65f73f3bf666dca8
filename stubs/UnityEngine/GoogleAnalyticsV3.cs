// Stand-in for the Google Analytics plug-in: the game only holds a reference to it.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
}
