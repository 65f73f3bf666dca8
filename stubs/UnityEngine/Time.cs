// Stand-in for the Unity engine: game time, advanced by the player loop's frames (kept in a double, so that
// long runs do not drift).
namespace UnityEngine
{
    public static class Time
    {
        private static double now;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime { get; private set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds;
            now += seconds;
        }
    }
}
