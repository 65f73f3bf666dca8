// Stand-in for iTween: MoveTo / RotateTo move or turn the transform over "time" seconds of game time (linear),
// then send "oncomplete" by name to "oncompletetarget" (default: the moved object). As in iTween, the tween
// is a component on the object, and a new tween of the same kind replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private bool rotate;

    private Vector3 from;

    private Vector3 to;

    private float start;

    private float time;

    private string oncomplete;

    private GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, false, args);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, true, args);
    }

    private static void Launch(GameObject target, bool rotate, Hashtable args)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.rotate == rotate)
            {
                Destroy(old);
            }
        }
        Vector3 cur = rotate ? target.transform.eulerAngles : target.transform.position;
        iTween t = target.AddComponent<iTween>();
        t.rotate = rotate;
        t.from = cur;
        // Only x, y, z, time, oncomplete and oncompletetarget are read here; iTween also honours
        // keys such as delay and easetype, and it eases with easeOutExpo by default rather than
        // linearly.
        t.to = new Vector3(Get(a, "x", cur.x), Get(a, "y", cur.y), Get(a, "z", cur.z));
        t.time = Get(a, "time", 1f);
        t.start = Time.time;
        t.oncomplete = a["oncomplete"] as string;
        t.oncompletetarget = a["oncompletetarget"] as GameObject ?? target;
    }

    private static float Get(Hashtable a, string key, float otherwise)
    {
        return a.ContainsKey(key) ? Convert.ToSingle(a[key]) : otherwise;
    }

    private void Update()
    {
        if (destroyed)
        {
            return;
        }
        float t = time > 0f ? (Time.time - start) / time : 1f;
        Vector3 v = Vector3.Lerp(from, to, t);
        if (rotate)
        {
            transform.eulerAngles = v;
        }
        else
        {
            transform.position = v;
        }
        if (t >= 1f)
        {
            Destroy(this);
            if (oncomplete != null)
            {
                oncompletetarget.SendMessage(oncomplete);
            }
        }
    }
}
