// Stand-in for the Unity engine: Application asks the player loop for scenes; Quit and OpenURL only print.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name)
        {
            PlayerLoop.LoadLevel(name);
        }

        public static void Quit()
        {
            Console.WriteLine("[application quits]");
            PlayerLoop.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
        }
    }
}
