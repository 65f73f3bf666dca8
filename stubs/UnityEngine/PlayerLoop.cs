// Stand-in for the Unity engine: the player loop. It holds the loaded scene's objects, loads scenes through
// the host's scene table, sends the lifecycle messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable,
// OnApplicationPause) by reflection and runs coroutines, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines are stacks of enumerators that PlayerLoop.Frame steps once the thing they wait
    /// for is ready. Each frame loads any requested scene, advances Time by a fixed step, sends
    /// Start, then FixedUpdate and Update, and then runs the coroutines. Unlike Unity, FixedUpdate
    /// runs exactly once per frame, just before Update, and game time does not follow the real
    /// clock.
    /// </summary>
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;

        internal string methodName;

        internal IEnumerator routine;

        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        internal object waitingFor;

        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        internal float until = -1f;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class PlayerLoop
    {
        /// <summary>The host's scene table: builds the named scene's objects and the game's components on them.</summary>
        public static Action<string> sceneTable;

        /// <summary>Game time one frame adds.</summary>
        public static float frameSeconds = 1f / 30f;

        public static string loadedScene { get; private set; }

        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool quitRequested;

        /// <summary>The main thread's lock: a frame runs under it, and so must anything a host or test does to the scene.</summary>
        public static readonly object sync = new object();

        private static readonly List<GameObject> objects = new List<GameObject>();

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        private static string pendingScene;

        private static bool building;

        private static readonly List<Component> built = new List<Component>();

        public static IReadOnlyList<GameObject> sceneObjects
        {
            get { return objects; }
        }

        /// <summary>Asks for a scene; it loads at the start of the next frame.</summary>
        public static void LoadLevel(string name)
        {
            pendingScene = name;
        }

        /// <summary>Loads a scene now: drops the old scene's objects (but those kept on load) and builds the new one.</summary>
        public static void LoadScene(string name)
        {
            lock (sync)
            {
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.keepOnLoad)
                    {
                        Destroy(go);
                    }
                }
                loadedScene = name;
                building = true;
                try
                {
                    sceneTable?.Invoke(name);
                }
                finally
                {
                    building = false;
                }
                Component[] all = built.ToArray();
                built.Clear();
                foreach (Component c in all)
                {
                    // One woken already (an earlier script's Awake turned its object on) had its Awake and OnEnable then.
                    if (!(c is MonoBehaviour m) || !m.awoken)
                    {
                        Wake(c);
                    }
                }
            }
        }

        /// <summary>Runs one frame: a pending scene load, Start, FixedUpdate and Update, then the coroutines.</summary>
        public static void Frame()
        {
            lock (sync)
            {
                if (pendingScene != null)
                {
                    LoadScene(pendingScene);
                }
                Time.Advance(frameSeconds);
                foreach (MonoBehaviour m in Running())
                {
                    if (!m.started)
                    {
                        m.started = true;
                        Invoke(m, "Start", null);
                    }
                }
                foreach (MonoBehaviour m in Running())
                {
                    if (m.started)
                    {
                        Invoke(m, "FixedUpdate", null);
                        Invoke(m, "Update", null);
                    }
                }
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (!c.done)
                    {
                        if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                        {
                            c.done = true;
                        }
                        else if (Ready(c))
                        {
                            Step(c);
                        }
                    }
                }
                coroutines.RemoveAll(c => c.done);
                Input.EndFrame();
            }
        }

        /// <summary>Runs frames for that many seconds of game time; with realTime, at the pace of the clock.</summary>
        public static void Run(float seconds, bool realTime)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameSeconds));
            for (int i = 0; i < frames; i++)
            {
                Frame();
                if (realTime)
                {
                    Thread.Sleep((int)(frameSeconds * 1000));
                }
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to every active script, as the device does.</summary>
        public static void Pause(bool paused)
        {
            lock (sync)
            {
                foreach (MonoBehaviour m in Running())
                {
                    Invoke(m, "OnApplicationPause", paused);
                }
            }
        }

        public static GameObject Find(string name)
        {
            lock (sync)
            {
                return objects.Find(go => go.name == name && go.activeInHierarchy);
            }
        }

        /// <summary>Calls a script's method of that name (with one argument, or none), as Unity's messages do.</summary>
        public static void Invoke(MonoBehaviour m, string methodName, object arg)
        {
            for (Type t = m.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = method.GetParameters();
                    if (ps.Length > 1)
                    {
                        continue;
                    }
                    object result;
                    try
                    {
                        result = method.Invoke(m, ps.Length == 0 ? null : new[] { arg });
                    }
                    catch (TargetInvocationException e)
                    {
                        // As in Unity, a script's exception is logged and the frame goes on.
                        Debug.LogError(m.GetType().Name + "." + methodName + ": " + e.InnerException);
                        return;
                    }
                    if (result is IEnumerator routine)
                    {
                        StartCoroutine(m, routine, methodName);
                    }
                    return;
                }
            }
        }

        /// <summary>Calls a script's method of that name that takes two arguments.</summary>
        public static void Invoke(MonoBehaviour m, string methodName, object arg1, object arg2)
        {
            for (Type t = m.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    x => x.Name == methodName && x.GetParameters().Length == 2);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(m, new[] { arg1, arg2 });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(m.GetType().Name + "." + methodName + ": " + e.InnerException);
                    }
                    return;
                }
            }
        }

        internal static void Register(GameObject go)
        {
            lock (sync)
            {
                objects.Add(go);
            }
        }

        internal static void Added(Component c)
        {
            if (building)
            {
                built.Add(c);
            }
            else
            {
                Wake(c);
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m)
                {
                    if (active)
                    {
                        Wake(m);
                    }
                    else if (m.awoken)
                    {
                        // OnDisable is sent here whatever the script's enabled flag is. Unity
                        // sends it only to enabled components.
                        Invoke(m, "OnDisable", null);
                    }
                }
            }
            // The children that are active themselves go on or off with their parent.
            foreach (GameObject child in objects.ToArray())
            {
                if (child.transform.parent == go.transform && child.activeSelf)
                {
                    ActiveChanged(child, active);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            // Unlike Unity, no OnDestroy is sent. A destroyed GameObject's children stay in the
            // scene, and a component destroyed alone gets no OnDisable.
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    ActiveChanged(go, false);
                }
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                lock (sync)
                {
                    objects.Remove(go);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && which(c))
                {
                    c.done = true;
                }
            }
        }

        private static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!m.awoken)
            {
                m.awoken = true;
                Invoke(m, "Awake", null);
            }
            // OnEnable also reaches a script whose enabled flag is false. Unity sends it only to
            // enabled components.
            if (c.gameObject.activeInHierarchy)
            {
                Invoke(m, "OnEnable", null);
            }
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour m && m.enabled && m.awoken)
                        {
                            list.Add(m);
                        }
                    }
                }
            }
            return list;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.waitingFor)
            {
                case WaitForSeconds w:
                    return Time.time >= w.until;
                case Coroutine inner:
                    return inner.done;
                case IWaitable waitable:
                    return waitable.isDone;
                default:
                    return true;
            }
        }

        private static void Step(Coroutine c)
        {
            c.waitingFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(c.owner.GetType().Name + " coroutine: " + e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w)
                {
                    w.until = Time.time + w.seconds;
                }
                c.waitingFor = y;
                return;
            }
            c.done = true;
        }
    }

    /// <summary>Something a coroutine can wait for until it is done (a web request).</summary>
    internal interface IWaitable
    {
        bool isDone { get; }
    }
}
