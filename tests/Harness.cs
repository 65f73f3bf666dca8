extern alias server;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Host;
using UnityEngine;
using UnityPluginForWindowsPhone;
using GameServer = server::GameServer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One client as the start runs it (the player's scene table and loop), against a stand-in server started
    /// in this process on free loopback ports. Start() is a fresh start of the game on the same device.
    /// </summary>
    public class Harness : IDisposable
    {
        private static Dictionary<FieldInfo, object> initial;

        public GameServer.Server server;

        public readonly string prefs = Path.GetTempFileName();

        public Harness(int minVersion = 0, int maintenance = -1)
        {
            File.Delete(prefs);
            server = StartServer(minVersion, maintenance);
        }

        public static GameServer.Server StartServer(int minVersion = 0, int maintenance = -1)
        {
            GameServer.Server s = GameServer.Server.Start(new GameServer.Settings { Port = 0, HttpPort = 0, MinVersion = minVersion, Maintenance = maintenance });
            s.Log = line => { };
            return s;
        }

        /// <summary>Starts the game as a new process would: statics as at load, this device's prefs, the Game scene.</summary>
        public void Start(string device = "device-1", string faceIdentity = null)
        {
            ShareNetWork.session?.setnullTCP();
            Reset();
            MapAddress();
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
            Environment.SetEnvironmentVariable("DEVICE_ID", device);
            Environment.SetEnvironmentVariable("FACE_IDENTITY", faceIdentity);
            PlayerPrefs.Reload();
            PlayerLoop.quitRequested = false;
            PlayerLoop.sceneTable = Scenes.Build;
            PlayerLoop.LoadScene("Game");
            RunUntil(() => ShareNetWork.isdoccongxong);
        }

        /// <summary>Runs this process's frames at the clock's pace until the condition holds.</summary>
        public bool Live(Func<bool> condition, double seconds = 30)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                PlayerLoop.Frame();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep((int)(PlayerLoop.frameSeconds * 1000));
            }
            return false;
        }

        /// <summary>Points the code's fixed address of the server at this harness's server.</summary>
        public void MapAddress()
        {
            Environment.SetEnvironmentVariable("WWW_URL_MAP", "http://203.0.113.10:8080=http://127.0.0.1:" + server.HttpPort);
        }

        /// <summary>Runs frames (game time faster than the clock) until the condition holds.</summary>
        public bool RunUntil(Func<bool> condition, float seconds = 30)
        {
            for (float t = 0; t < seconds; t += PlayerLoop.frameSeconds)
            {
                PlayerLoop.Frame();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(2);
            }
            return false;
        }

        public void Run(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        public void Do(string command)
        {
            new Commands().Run(command);
        }

        public string Screen
        {
            get { return Commands.Show(); }
        }

        public bool Active(string name)
        {
            return GameObject.Find(name) != null;
        }

        public string Label(string name)
        {
            return GameObject.Find(name).GetComponent<UILabel>().text;
        }

        public string Message
        {
            get { return Label("stvMessage"); }
        }

        /// <summary>Opens the dialog, types the fields and presses the button of a login by account.</summary>
        public void Login(string name, string pass)
        {
            Do("click CallDialogLoginUser");
            Do("type sUserName " + name);
            Do("type sPass " + pass);
            Do("click CallLogin");
        }

        public void Register(string name, string pass, string repass)
        {
            Do("click CallDialogLoginUser");
            Do("click CallDialogSignUp");
            Do("type sRUserName " + name);
            Do("type sRPass " + pass);
            Do("type sRRePass " + repass);
            Do("click CallRegister");
        }

        public bool InMenu()
        {
            return RunUntil(() => Active("FrameMenu"));
        }

        public void Dispose()
        {
            ShareNetWork.session?.setnullTCP();
            server.Stop();
            File.Delete(prefs);
        }

        /// <summary>The game's statics as they were when the game was loaded, as in a new process.</summary>
        private static void Reset()
        {
            Type[] types = { typeof(ShareNetWork), typeof(Messenger), typeof(PublicControl), typeof(LoginControl) };
            if (initial == null)
            {
                initial = new Dictionary<FieldInfo, object>();
                foreach (Type t in types)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!f.IsLiteral && !f.IsInitOnly)
                        {
                            initial[f] = f.GetValue(null);
                        }
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> kv in initial)
            {
                kv.Key.SetValue(null, kv.Value);
            }
        }
    }
}
