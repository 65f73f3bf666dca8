// Stand-in for the Facebook sign-in and sharing (the SDK is not here). It signs in only as the identity in
// the setting FACE_IDENTITY ("uid:name"); with none set the sign-in is cancelled. As the SDK's callbacks
// would, the result reaches the calling script by method name a frame later: CallLoginFaceToServer(uid, name)
// after a plain sign-in, CallCancelLoginFace() on a cancel. A post only prints. The friend selector picks the friends
// named in FACE_FRIENDS, and is cancelled when nobody is signed in.
using System;
using System.Collections;
using UnityEngine;

public class Face
{
    private readonly MonoBehaviour caller;

    private readonly bool feed;

    private readonly string caption;

    private readonly string description;

    private readonly string picture;

    public Face(MonoBehaviour caller)
    {
        this.caller = caller;
    }

    /// <summary>Signs in, then posts the feed.</summary>
    public Face(MonoBehaviour caller, bool feed, string caption, string description, string picture)
    {
        this.caller = caller;
        this.feed = feed;
        this.caption = caption;
        this.description = description;
        this.picture = picture;
    }

    public Face(MonoBehaviour caller, string caption, string description) : this(caller, true, caption, description, null)
    {
    }

    public void CallFBInit()
    {
        caller.StartCoroutine(SignIn());
    }

    public void CallFBFeed(string caption, string description, string picture = null)
    {
        if (Identity() == null)
        {
            Console.WriteLine("[facebook] not signed in: nothing posted");
            return;
        }
        Console.WriteLine("[facebook] post: " + caption + " | " + description + (picture == null ? string.Empty : " | " + picture));
    }

    /// <summary>The friends chosen are those in FACE_FRIENDS (comma-separated); the request's result goes where the game
    /// reads it (ShareNetWork.datainvitefriend {"to":[...]}, isinvitecommit). With none chosen nothing is sent.</summary>
    public void CallAppRequestAsFriendSelector()
    {
        if (Identity() == null)
        {
            Console.WriteLine("[facebook] friend selector cancelled: not signed in");
            return;
        }
        string[] to = (Environment.GetEnvironmentVariable("FACE_FRIENDS") ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        Console.WriteLine("[facebook] friend selector: " + (to.Length == 0 ? "no friends chosen" : string.Join(", ", to)));
        if (to.Length > 0)
        {
            Type share = caller.GetType().Assembly.GetType("UnityPluginForWindowsPhone.ShareNetWork");
            share.GetField("datainvitefriend").SetValue(null, "{\"to\":[\"" + string.Join("\",\"", to) + "\"]}");
            share.GetField("isinvitecommit").SetValue(null, true);
        }
    }

    private IEnumerator SignIn()
    {
        yield return null;
        string[] id = Identity();
        if (id == null)
        {
            Console.WriteLine("[facebook] sign-in cancelled");
            PlayerLoop.Invoke(caller, "CallCancelLoginFace", null);
        }
        else if (feed)
        {
            CallFBFeed(caption, description, picture);
        }
        else
        {
            PlayerLoop.Invoke(caller, "CallLoginFaceToServer", id[0], id[1]);
        }
    }

    private static string[] Identity()
    {
        string s = Environment.GetEnvironmentVariable("FACE_IDENTITY");
        int colon = string.IsNullOrEmpty(s) ? -1 : s.IndexOf(':');
        return colon <= 0 ? null : new[] { s.Substring(0, colon), s.Substring(colon + 1) };
    }
}
