extern alias server;
using System;
using System.Linq;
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
        /// <summary>The stake of Toronto, the table both players join.</summary>
        private const long Stake = 500;

        /// <summary>
        /// alice (this process, device-1, with that much experience) and bob (device-2), each in the menu with that much
        /// gold, join Toronto (or the table asked for) and are seated together, as the finding of a game does.
        /// </summary>
        private static Opponent Seat(Harness h, long xp = 0, string table = "CallToronto", long gold = GameServer.Accounts.StartMoney)
        {
            foreach ((string device, string name) in new[] { ("device-1", "Alice"), ("device-2", "Bob") })
            {
                GameServer.Account a = h.server.Accounts.Create(2, null, name);
                a.deviceId = device;
                a.xp = device == "device-1" ? xp : 0;
                a.moneys = gold;
            }
            Opponent bob = new Opponent(h);
            h.Start();
            PlayerPrefs.SetInt("chaygamelandau", 1);
            h.Do("click CallLoginQuest");
            Assert.True(bob.Until(h, s => s.Contains("FrameMenu")) && h.Active("FrameMenu"));
            Join(h, bob, table);
            return bob;
        }

        /// <summary>Both players, in the menu, join Toronto (or the table asked for; bob first) and are at the table.</summary>
        private static void Join(Harness h, Opponent bob, string table = "CallToronto")
        {
            bob.Do("click CallPlayWin", "wait 1", "click " + table);
            Assert.True(bob.Until(h, s => s.Contains("== FindPlayer")));
            h.Do("click CallPlayWin");
            h.Live(() => false, 0.5);
            h.Do("click " + table);
            Assert.True(bob.Until(h, s => s.Contains("tvtimeline")));
            Assert.True(h.Live(() => EightBallTimeLine.initsafetime));
        }

        /// <summary>The table of a screen: each ball's place.</summary>
        private static string Balls(string screen)
        {
            return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("ball ")));
        }

        /// <summary>A shot by alice (this process) or bob.</summary>
        private static void Shoot(Harness h, Opponent bob, bool alice, int aim, double power)
        {
            foreach (string c in new[] { "aim " + aim, "power " + power.ToString(System.Globalization.CultureInfo.InvariantCulture), "shoot" })
            {
                if (alice)
                {
                    h.Do(c);
                }
                else
                {
                    bob.Do(c);
                }
            }
        }

        /// <summary>The text is on alice's message banner or waits for its turn there.</summary>
        private static bool Said(Harness h, string text)
        {
            return EightBallClientGamePlay.arraymes.Contains(text) || h.Message == text;
        }

        /// <summary>The turn is ruled on alice's table.</summary>
        private static bool Ruled(Harness h, int turnnum)
        {
            return h.Live(() => EightBallClientGamePlay.turnnum == turnnum && EightBallClientGamePlay.isnewshot && !EightBallClientGamePlay.isrecv);
        }

        [Fact]
        public void TheShotIsRelayedReplayedAndRuledOnBothTables()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                // A soft break, by whoever the lot chose: nothing down, the turn passes.
                bool alice = EightBallClientGamePlay.isshootable;
                Shoot(h, bob, alice, 90, 0.3);
                Assert.True(Ruled(h, 1));
                Assert.Equal(StatusOfCodeAction.END_TURN, EightBallClientGamePlay.actioncode);
                Assert.Equal(!alice, EightBallClientGamePlay.isshootable);
                Assert.True(Said(h, alice ? VN.banbimatluotdanh : VN.denluotban));
                string table = Balls(h.Screen);
                Assert.True(bob.Until(h, s => Balls(s) == table && s.Contains("guideline") == alice));

                // The other's shot comes to the first's table and is ruled on both.
                Shoot(h, bob, !alice, -80, 0.4);
                Assert.True(Ruled(h, 2));
                Assert.NotEqual(table, Balls(h.Screen));
                table = Balls(h.Screen);
                Assert.True(bob.Until(h, s => Balls(s) == table));
            }
        }

        [Fact]
        public void APocketCallIsShownOnBothTables()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                if (!EightBallClientGamePlay.isshootable)
                {
                    Shoot(h, bob, false, 90, 0.3);
                    Assert.True(Ruled(h, 1));
                }
                // The table asks alice for a call, as it does on the 8 where it should (the pockets shown, her touch open): she
                // taps pocket 4, the server echoes it.
                PlayerLoop.sceneObjects.First(o => o.name == "poker").SetActive(true);
                CallHole.cantouch = true;
                h.Do("pocket 4");
                Assert.True(h.Live(() => h.Active("callpoker4")));
                Assert.Equal(4, CallHole.hasselectedhole);
                Assert.True(bob.Until(h, s => s.Contains("callpoker4")));
            }
        }

        [Fact]
        public void ATurnRunsOutToTheOtherPlayerWithTheCueBallInHandAndSixTakeBothBackToTheMenu()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                h.server.Settings.TurnSeconds = 1;
                bool alice = EightBallClientGamePlay.isshootable;
                Shoot(h, bob, alice, 90, 0.3);
                Assert.True(h.Live(() => EightBallClientGamePlay.turnnum == 2 && EightBallClientGamePlay.isshootable == alice));
                // The second player's turn ran out: the breaker's, with the cue ball in hand behind the head string.
                Assert.Equal(StatusOfCodeAction.END_TURN_INTIMELINE, EightBallClientGamePlay.actioncode);
                Assert.Equal(StatusOfEightBallTimeLine.ALWAYS_TIMELINE, alice ? EightBallMoveCueBall.firstmove : EightBallClientGamePlay.firstmoveadv);
                Assert.True(h.Live(() => Said(h, VN.ketthucbando6luotkodanh), 15));
                Assert.Equal(6, EightBallClientGamePlay.turnnum);
                Assert.Equal(GameServer.Accounts.StartMoney, h.server.Accounts.ByDevice("device-1").moneys);
                // No stake moved, but the records were saved and sent: the game counts in alice's.
                Assert.Equal(1, ShareNetWork.player.record.getTotal());
                // Eight seconds on the link to the game drops: both are back in Game's menu and play again.
                Assert.True(h.Live(() => PlayerLoop.loadedScene == "Game" && h.Active("FrameMenu"), 15));
                Assert.True(bob.Until(h, s => s.Contains("== Game") && s.Contains("FrameMenu")));
                Join(h, bob);
                Assert.False(h.Live(() => PlayerLoop.loadedScene != "GamePlayScene", 3));
            }
        }

        [Fact]
        public void AnOpponentWhoLeavesAndDoesNotComeBackLosesTheStake()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h, 950))
            {
                h.server.Settings.Grace = 1;
                bob.Dispose();
                Assert.True(h.Live(() => h.Active("bgwinmes")));
                Assert.True(Said(h, "Bob" + VN.cachdabocuoc));
                // Three seconds later, back in Game: the win took alice up a level, then the game-over frame.
                Assert.True(h.Live(() => PlayerLoop.loadedScene == "Game" && h.Active("FrameLevelUp")));
                h.Do("click CallCloseDialogLevelUp");
                Assert.Equal(StatusOfStartGame.GAMEOVER_ERROR, ShareNetWork.iGameOver);
                Assert.Equal(VN.banthangcuoc, h.Label("tvgameoverresult"));
                Assert.Equal("+" + Stake, h.Label("tvgameovermoney"));
                Assert.Equal((GameServer.Accounts.StartMoney + Stake).ToString(), h.Label("tvgameovertotal"));
                Assert.Equal((1, 1, 1050L), (ShareNetWork.player.record.getWin(), ShareNetWork.player.record.getTotal(), ShareNetWork.player.record.getXp()));
                Assert.Equal((1L, 1L), (ShareNetWork.player.jewel, h.server.Accounts.ByDevice("device-1").jewel));
                GameServer.Account b = h.server.Accounts.ByDevice("device-2");
                Assert.Equal((GameServer.Accounts.StartMoney - Stake, 0, 1, 1), (b.moneys, b.win, b.total, b.giveup));
            }
        }

        [Fact]
        public void AtTheAllInTableTheGameEndsOnBothGameOverFramesWithTheRoundCountedOnTheMatchSoFar()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h, 0, "CallHoChiMinh", 20000))
            {
                // Bob leaves the app and is not back in time: the round and his 20000 go to alice, who had none of the match.
                h.server.Settings.Grace = 1;
                bob.Do("pause");
                Assert.True(h.Live(() => PlayerLoop.loadedScene == "Game" && h.Active("FrameGameOver")));
                Assert.Equal(StatusOfStartGame.GAMEOVER_INROUND, ShareNetWork.iGameOver);
                Assert.Equal((1, 0), (ShareNetWork.player.table.iwintattay1, ShareNetWork.player.table.iwintattay2));
                Assert.Equal(("+20000", "40000"), (h.Label("tvgameovermoney"), h.Label("tvgameovertotal")));
                // Bob, whose pause took him back to the menu, lost his stake.
                Assert.True(bob.Until(h, s => s.Contains("== Game") && s.Contains("FrameMenu")));
                Assert.Equal(0, h.server.Accounts.ByDevice("device-2").moneys);
                // There the gold button opens no shop, and the shop button still does.
                bob.Do("click CallMuaGold", "click CallShop");
                Assert.True(bob.Until(h, s => s.Contains("== Shop")));
            }
        }

        [Fact]
        public void APlayerWhoDropsAndLogsInAgainFindsTheGameAsItWas()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                // The break pots four: the breaker plays on; alice drops.
                bool alice = EightBallClientGamePlay.isshootable;
                Shoot(h, bob, alice, 90, 0.9);
                Assert.True(Ruled(h, 1));
                string table = Balls(h.Screen);
                int[] tray = EightBallClientGamePlay.localbih.Take(EightBallClientGamePlay.nbih).ToArray();
                h.Start();
                h.Do("click CallLoginQuest");
                Assert.True(h.Live(() => PlayerLoop.loadedScene == "GamePlayScene" && EightBallClientGamePlay.initflag && EightBallTimeLine.initsafetime));
                Assert.Equal(table, Balls(h.Screen));
                Assert.Equal((1, 1, alice, true), (EightBallClientGamePlay.turnnum, EightBallClientGamePlay.hitnum, EightBallClientGamePlay.isshootable, EightBallClientGamePlay.isnewshot));
                Assert.Equal(tray, EightBallClientGamePlay.localbih.Take(EightBallClientGamePlay.nbih));
                Assert.Equal(tray.Length, Enumerable.Range(0, 6).Count(i => h.Active("ballmenu" + i)));
                Assert.Equal(Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6, 7 }, b => !tray.Contains(b)), EightBallClientGamePlay.smallball);
                // The login's table counts: both playing at Toronto.
                Assert.Equal(2, ShareNetWork.player._simplenumberplayer[0]);

                // The game goes on: the breaker's next shot is ruled on both tables.
                Shoot(h, bob, alice, 60, 0.6);
                Assert.True(Ruled(h, 2));
                table = Balls(h.Screen);
                Assert.True(bob.Until(h, s => Balls(s) == table));
            }
        }

        [Fact]
        public void APlayerWhoseAppClosesDuringHisShotReplaysItWhenHeComesBack()
        {
            using (Harness h = new Harness())
            {
                Opponent bob = Seat(h);
                try
                {
                    if (EightBallClientGamePlay.isshootable)
                    {
                        Shoot(h, bob, true, 90, 0.3);
                        Assert.True(Ruled(h, 1));
                    }
                    int turnnum = EightBallClientGamePlay.turnnum;
                    Assert.True(bob.Until(h, s => s.Contains("guideline")));
                    // Bob shoots and his app is closed at once; alice's table stands still, so the shot stays under way.
                    Shoot(h, bob, false, 90, 0.5);
                    Assert.True(SpinWait.SpinUntil(() => Messenger.isrecvforshootball, 10000));
                    bob.Dispose();
                    bob = new Opponent(h);
                    Assert.True(SpinWait.SpinUntil(() => bob.Screen.Contains("tvtimeline"), 30000));
                    // Back at the table he replays his shot, alice hers, and both are ruled alike.
                    Assert.True(Ruled(h, turnnum + 1));
                    string table = Balls(h.Screen);
                    Assert.True(bob.Until(h, s => Balls(s) == table));
                }
                finally
                {
                    bob.Dispose();
                }
            }
        }

        [Fact]
        public void AWatcherWhoseTableDiffersGetsTheShootersBalls()
        {
            using (Harness h = new Harness())
            using (Opponent bob = Seat(h))
            {
                if (EightBallClientGamePlay.isshootable)
                {
                    Shoot(h, bob, true, 90, 0.3);
                    Assert.True(Ruled(h, 1));
                }
                int turnnum = EightBallClientGamePlay.turnnum;
                Assert.True(bob.Until(h, s => s.Contains("guideline")));
                // Alice's 15 has drifted to the side cushion: her replay of bob's shot ends elsewhere.
                myProgram.balls.ball[15].r = new vmath.vec { x = 0.49, y = 0 };
                Shoot(h, bob, false, 90, 0.5);
                Assert.True(Ruled(h, turnnum + 1));
                string table = Balls(bob.Screen);
                h.Live(() => Balls(h.Screen) == table, 5);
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
    }
}
