// Stand-in for the Unity engine's Android bridge: there is no Java side, so a call only prints
// (showinter is the interstitial ad).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string name;

        public AndroidJavaObject(string name)
        {
            this.name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[ad] " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }
    }
}
