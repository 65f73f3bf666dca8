/*
 * Holds avatar textures and a face for the screens, saves and loads the rejoin record through
 * Unity's PlayerPrefs, and opens a share page in the browser.
 */
using System;
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    /// <summary>The device side: Facebook avatars and sign-in, the saved unfinished game, sharing.</summary>
    public class ShareNative
    {
        public static Texture2D textFb2;

        public static Texture2D textFbOther;

        public static Face face;

        public static int LoadTouridFromPref()
        {
            // Each loader returns -1 when nothing was saved. The kind is stored as 1 or 0, so
            // LoadSimpleFromPref gives -1, 0 or 1.
            return PlayerPrefs.GetInt("touridpref", -1);
        }

        public static int LoadTableidFromPref()
        {
            return PlayerPrefs.GetInt("tableidpref", -1);
        }

        public static int LoadSimpleFromPref()
        {
            return PlayerPrefs.GetInt("simplepref", -1);
        }

        public static int LoadIdTournamentFromPref()
        {
            return PlayerPrefs.GetInt("idtournamentpref", -1);
        }

        /// <summary>Saves the game to rejoin: its tour (or stake table) id, table id, tournament id and kind.</summary>
        public static void SaveInformationToPref(int tourid, int tableid, int idtournament, bool simple)
        {
            PlayerPrefs.SetInt("touridpref", tourid);
            PlayerPrefs.SetInt("tableidpref", tableid);
            PlayerPrefs.SetInt("idtournamentpref", idtournament);
            PlayerPrefs.SetInt("simplepref", simple ? 1 : 0);
            // Save writes the prefs to disk now, rather than at quit.
            PlayerPrefs.Save();
        }

        public static void ShareTwitter(string title, string url, string text, string lang)
        {
            // Each part is escaped so spaces and '&' in it cannot break the query; the title and
            // text are joined by " - ".
            Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(title + " - " + text) + "&url=" + Uri.EscapeDataString(url) + "&lang=" + Uri.EscapeDataString(lang));
        }
    }
}
