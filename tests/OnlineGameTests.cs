extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using GameServer = server::GameServer;

namespace Tests
{
    /// <summary>
    /// The online game between two players at a table of the stand-in server: alice plays in this process (the host,
    /// who breaks), bob in a player process of his own, fed commands and read back through its show. Both clients run
    /// at the clock's pace.
    /// </summary>
    public class OnlineGameTests
    {
        private const long Stake = 2500;

        /// <summary>Seats alice and bob at a table of stake 2500 and brings both into the game, as logging in to a seat does.</summary>
        private static Opponent Seat(Harness h)
        {
            foreach (string nick in new[] { "alice", "bob" })
            {
                h.server.Accounts.Create(1, nick, nick == "bob" ? "Bob" : "Alice").password = "pw";
            }
            Assert.True(h.server.Operator("game alice bob 2 " + Stake));
            Opponent bob = new Opponent(h);
            h.Start();
            h.Login("alice", "pw");
            Assert.True(bob.Until(h, s => s.Contains("ButtonLogin") && !s.Contains("PanelLoading")));
            bob.Login("bob");
            Assert.True(bob.Until(h, s => s.Contains("tvtimeline")));
            Assert.True(Live(h, () => EightBallTimeLine.initsafetime && EightBallClientGamePlay.isshootable));
            return bob;
        }

        /// <summary>Runs this process's frames at the clock's pace until the condition holds.</summary>
        private static bool Live(Harness h, Func<bool> condition, double seconds = 30)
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

        /// <summary>The table of a screen: each ball's place.</summary>
        private static string Balls(string screen)
        {
            return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("ball ")));
        }

        private static void Shoot(Action<string> player, int aim, double power)
        {
            player("aim " + aim);
            player("power " + power.ToString(System.Globalization.CultureInfo.InvariantCulture));
            player("shoot");
        }

        [Fact]
        public void TheShotIsRelayedReplayedAndRuledOnBothTables()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                // A soft break: nothing down, the turn passes.
                Shoot(h.Do, 90, 0.3);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 1 && EightBallClientGamePlay.isnewshot));
                Assert.Equal(StatusOfCodeAction.END_TURN, EightBallClientGamePlay.actioncode);
                Assert.False(EightBallClientGamePlay.isshootable);
                Assert.Contains(VN.banbimatluotdanh, EightBallClientGamePlay.arraymes);
                string table = Balls(h.Screen);
                Assert.True(bob.Until(h, s => s.Contains("guideline") && Balls(s) == table));

                // Bob's shot comes to alice's table and is ruled on both.
                Shoot(bob.Do, -80, 0.4);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 2 && EightBallClientGamePlay.isnewshot));
                Assert.NotEqual(table, Balls(h.Screen));
                table = Balls(h.Screen);
                Assert.True(bob.Until(h, s => Balls(s) == table && s.Contains("tvtotaltime1")));
            }
        }

        [Fact]
        public void ATurnRunsOutToTheOtherPlayerWithTheCueBallInHandAndSixEndTheGame()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                h.server.Settings.TurnSeconds = 1;
                Shoot(h.Do, 90, 0.3);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 2 && EightBallClientGamePlay.isshootable));
                // Bob's turn ran out: alice's, with the cue ball in hand behind the head string.
                Assert.Equal(StatusOfCodeAction.END_TURN_INTIMELINE, EightBallClientGamePlay.actioncode);
                Assert.True(EightBallClientGamePlay.isshootable);
                Assert.Equal(StatusOfEightBallTimeLine.ALWAYS_TIMELINE, EightBallMoveCueBall.firstmove);
                Assert.True(Live(h, () => EightBallClientGamePlay.arraymes.Contains(VN.ketthucbando6luotkodanh), 15));
                Assert.Equal(6, EightBallClientGamePlay.turnnum);
                Assert.True(bob.Until(h, s => s.Contains(VN.ketthucbando6luotkodanh)));
                Assert.Equal(GameServer.Accounts.StartMoney, h.server.Accounts.ByNick("alice").moneys);
            }
        }

        [Fact]
        public void AnOpponentWhoLeavesAndDoesNotComeBackLosesTheStake()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                h.server.Settings.Grace = 1;
                bob.Dispose();
                Assert.True(Live(h, () => h.Active("bgwinmes")));
                Assert.Contains("Bob" + VN.cachdabocuoc, EightBallClientGamePlay.arraymes);
                // Three seconds later, back in Game with the money and record the server sent.
                Assert.True(Live(h, () => PlayerLoop.loadedScene == "Game" && h.Active("FrameMenu")));
                Assert.Equal(StatusOfStartGame.GAMEOVER_ERROR, ShareNetWork.iGameOver);
                Assert.Equal(StatusOfWinLose.LOSE, ShareNetWork.player.table.iwin);
                Assert.Equal(GameServer.Accounts.StartMoney + Stake, ShareNetWork.player.moneys);
                Assert.Equal((1, 1, 0, Stake / 2), (ShareNetWork.player.record.getWin(), ShareNetWork.player.record.getTotal(), ShareNetWork.player.record.getGiveup(), ShareNetWork.player.record.getXp()));
                GameServer.Account b = h.server.Accounts.ByNick("bob");
                Assert.Equal((GameServer.Accounts.StartMoney - Stake, 0, 1, 1), (b.moneys, b.win, b.total, b.giveup));
            }
        }

        [Fact]
        public void APlayerWhoDropsAndLogsInAgainFindsTheGameAsItWas()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                // The break pots four: alice plays on, then drops.
                Shoot(h.Do, 90, 0.9);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 1 && EightBallClientGamePlay.isnewshot));
                string table = Balls(h.Screen);
                int[] tray = EightBallClientGamePlay.localbih.Take(EightBallClientGamePlay.nbih).ToArray();
                h.Start();
                h.Login("alice", "pw");
                Assert.True(Live(h, () => PlayerLoop.loadedScene == "GamePlayScene" && EightBallClientGamePlay.initflag && EightBallTimeLine.initsafetime));
                Assert.Equal(table, Balls(h.Screen));
                Assert.Equal((1, 1, true, true), (EightBallClientGamePlay.turnnum, EightBallClientGamePlay.hitnum, EightBallClientGamePlay.isshootable, EightBallClientGamePlay.isnewshot));
                Assert.Equal(tray, EightBallClientGamePlay.localbih.Take(EightBallClientGamePlay.nbih));
                Assert.Equal(tray.Length, Enumerable.Range(1, 6).Count(i => h.Active("ballmenu" + (i - 1))));
                Assert.Equal(Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6, 7 }, b => !tray.Contains(b)), EightBallClientGamePlay.smallball);

                // The game goes on: alice's next shot reaches bob.
                Shoot(h.Do, 60, 0.6);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 2 && EightBallClientGamePlay.isnewshot));
                table = Balls(h.Screen);
                Assert.True(bob.Until(h, s => Balls(s) == table));
            }
        }

        [Fact]
        public void AWatcherWhoseTableDiffersGetsTheShootersBalls()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                Shoot(h.Do, 90, 0.3);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 1 && EightBallClientGamePlay.isnewshot));
                Assert.True(bob.Until(h, s => s.Contains("guideline")));
                // Alice's 15 has drifted to the side cushion: her replay of bob's shot ends elsewhere.
                myProgram.balls.ball[15].r = new vmath.vec { x = 0.49, y = 0 };
                Shoot(bob.Do, 90, 0.5);
                Assert.True(Live(h, () => EightBallClientGamePlay.turnnum == 2 && EightBallClientGamePlay.isnewshot));
                string table = Balls(bob.Screen);
                Live(h, () => Balls(h.Screen) == table, 5);
                Assert.Equal(table, Balls(h.Screen));
            }
        }

        [Fact]
        public void TheRulingCarriesTheStageTheGroupsTheTurnAndTheEnd()
        {
            GameServer.Match g = new GameServer.Match(new GameServer.Account { userid = 1 }, new GameServer.Account { userid = 2 }, 1, 2, Stake, 0);
            // The break pots a stripe: the host plays on, the table is open.
            Assert.Equal(new[] { 5, 5, 1, EightBallShotType.FIRST_SHOT, -1 }, g.Rule(R(1, 9)));
            Assert.Equal((0, false), (g.turn, g.grouped));
            // Nothing down from the open table: the guest's turn, who pots a solid and so takes the solids.
            Assert.Equal(StatusOfCodeAction.END_TURN, g.Rule(R(3))[0]);
            Assert.Equal(new[] { 12, 12, 1, EightBallShotType.SHOT_BALL_NOT_SPEC, -1 }, g.Rule(R(2, 2)));
            Assert.Equal((1, true, false, true), (g.turn, g.grouped, g.Solids(0), g.Solids(1)));
            // The guest scratches: the host's turn, the cue ball in hand anywhere.
            Assert.Equal(StatusOfCodeAction.FOLD_INTIMELINE_CUECOLLECTION, g.Rule(R(4, 0))[0]);
            Assert.Equal((0, StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT), (g.turn, g.firstmove));
            // The host clears the stripes and is on the 8; the 8 last wins: the host's code FOLD_TIMELINE, the guest's FOLD_FOR_YOU.
            Assert.Equal(1, g.Rule(R(10, 10, 11, 12, 13, 14, 15))[0]);
            Assert.Equal((true, false), (g.eg[0], g.eg[1]));
            Assert.Equal(new[] { StatusOfCodeAction.FOLD_TIMELINE, StatusOfCodeAction.FOLD_FOR_YOU, 6, EightBallShotType.SHOT_BALL_HAS_SPEC, 0 }, g.Rule(R(8, 8)));
            Assert.Equal((6, 6), (g.turnnum, g.vn));

            // The 8 down on the break loses it for the breaker.
            g = new GameServer.Match(new GameServer.Account { userid = 1 }, new GameServer.Account { userid = 2 }, 1, 2, Stake, 1);
            Assert.Equal(new[] { StatusOfCodeAction.FOLD_TIMELINE, StatusOfCodeAction.FOLD_FOR_YOU, 7, EightBallShotType.FIRST_SHOT, 0 }, g.Rule(R(1, 8)));
        }

        /// <summary>A report: the ball met first and the balls down (0 the cue ball), four balls at a cushion.</summary>
        private static GameServer.Match.Report R(int first, params int[] bih)
        {
            return new GameServer.Match.Report
            {
                first = first, n = bih.Length, bih = bih, nwall = 4, newbih = bih.Any(b => b != 0), ball0 = bih.Contains(0), b8 = bih.Contains(8),
            };
        }

        /// <summary>The other player: the player program in a process of its own, fed commands, its screen read back with show.</summary>
        private sealed class Opponent : IDisposable
        {
            private readonly Process process;

            private readonly StringBuilder output = new StringBuilder();

            private readonly string prefs = Path.GetTempFileName();

            private int marks;

            public Opponent(Harness h)
            {
                ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
                {
                    RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
                };
                start.Environment["WWW_URL_MAP"] = "http://203.0.113.10:8080=http://127.0.0.1:" + h.server.HttpPort;
                start.Environment["PLAYERPREFS_FILE"] = this.prefs;
                start.Environment["DEVICE_ID"] = "device-2";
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
            }

            public void Do(string command)
            {
                this.process.StandardInput.WriteLine(command);
            }

            public void Login(string nick)
            {
                foreach (string c in new[] { "click CallDialogLoginUser", "type sUserName " + nick, "type sPass pw", "click CallLogin" })
                {
                    this.Do(c);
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
                return Live(h, () =>
                {
                    if (since.Elapsed.TotalSeconds < 0.5)
                    {
                        return false;
                    }
                    since.Restart();
                    return condition(this.Screen);
                }, seconds);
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
}
