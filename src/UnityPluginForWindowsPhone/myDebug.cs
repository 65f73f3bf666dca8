/*
 * Writes every message to Unity's log and ignores the level.
 */
namespace UnityPluginForWindowsPhone
{
    public class myDebug
    {
        public static void mDebug(int level, string text)
        {
            UnityEngine.Debug.Log(text);
        }
    }
}
