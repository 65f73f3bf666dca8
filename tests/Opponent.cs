using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>The other player: the start (player.dll) in a process of its own on the harness's server, logged in as the guest of its device, fed commands, its screen read back with show.</summary>
    public sealed class Opponent : IDisposable
    {
        private readonly Process process;

        private readonly StringBuilder output = new StringBuilder();

        private readonly string prefs = Path.GetTempFileName();

        private int marks;

        public Opponent(Harness h, string device = "device-2")
        {
            File.WriteAllText(this.prefs, "chaygamelandau\t1\n");
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            };
            start.Environment["WWW_URL_MAP"] = "http://203.0.113.10:8080=http://127.0.0.1:" + h.server.HttpPort;
            start.Environment["PLAYERPREFS_FILE"] = this.prefs;
            start.Environment["DEVICE_ID"] = device;
            this.process = Process.Start(start);
            this.process.OutputDataReceived += (s, e) =>
            {
                lock (this.output)
                {
                    this.output.Append(e.Data).Append('\n');
                }
            };
            this.process.ErrorDataReceived += (s, e) => { };
            this.process.BeginOutputReadLine();
            this.process.BeginErrorReadLine();
            this.Do("wait 2", "click CallLoginQuest");
        }

        public void Do(params string[] commands)
        {
            foreach (string c in commands)
            {
                this.process.StandardInput.WriteLine(c);
            }
        }

        /// <summary>The screen now (its show, up to the mark after it).</summary>
        public string Screen
        {
            get
            {
                string mark = "? mark" + ++this.marks + "\n";
                this.Do("show");
                this.Do(mark.Substring(2).Trim());
                Stopwatch clock = Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 10)
                {
                    lock (this.output)
                    {
                        string o = this.output.ToString();
                        int end = o.IndexOf(mark, StringComparison.Ordinal);
                        if (end >= 0)
                        {
                            this.output.Clear();
                            return o.Substring(0, end);
                        }
                    }
                    Thread.Sleep(10);
                }
                return string.Empty;
            }
        }

        /// <summary>Runs this process's frames at the clock's pace until the other's screen shows what is asked.</summary>
        public bool Until(Harness h, Func<string, bool> condition, double seconds = 30)
        {
            Stopwatch since = Stopwatch.StartNew();
            return h.Live(() =>
            {
                if (since.Elapsed.TotalSeconds < 0.5)
                {
                    return false;
                }
                since.Restart();
                return condition(this.Screen);
            }, seconds);
        }

        /// <summary>Waits (up to 30 s) until its screen holds the text.</summary>
        public bool Until(string text)
        {
            return SpinWait.SpinUntil(() => this.Screen.Contains(text), 30000);
        }

        /// <summary>From the menu to the table Toronto, on to that scene.</summary>
        public void ToToronto(string scene = "FindPlayer")
        {
            Assert.True(this.Until("FrameMenu"));
            this.Do("click CallPlayWin", "wait 1", "click CallToronto");
            Assert.True(this.Until("== " + scene + "\n"));
        }

        public void Dispose()
        {
            if (!this.process.HasExited)
            {
                this.process.Kill();
                this.process.WaitForExit();
            }
            File.Delete(this.prefs);
        }
    }
}
