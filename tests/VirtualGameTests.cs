extern alias server;
using System;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using Account = server::GameServer.Account;
using GP = OfflineVirUserEightBallClientGamePlay;

namespace Tests
{
    /// <summary>The game against the virtual user: its rules, the virtual user's play, the server's side, the end and a resume.</summary>
    public class VirtualGameTests
    {
        /// <summary>
        /// Registers "tina", who goes from the menu to the table Toronto (stake 500; or, with that much gold, the all-in
        /// table), where the server seats her against the virtual user after its wait.
        /// </summary>
        private static Account Seat(Harness h, long gold = 0)
        {
            h.server.Settings.VirtualWait = 0.2;
            h.Start();
            h.Register("tina", "pw", "pw");
            Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
            h.Do("scene Game");
            Assert.True(h.InMenu());
            if (gold > 0)
            {
                h.server.Accounts.ById(ShareNetWork.player.userid).moneys = ShareNetWork.player.moneys = gold;
            }
            return Join(h, gold > 0 ? "CallHoChiMinh" : "CallToronto");
        }

        /// <summary>From the menu to the table, seated against the virtual user; tina breaks (the server draws lots for it: the lot is set aside).</summary>
        private static Account Join(Harness h, string table)
        {
            h.Do("click CallPlayWin");
            h.Run(0.1f);
            h.Do("click " + table);
            Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayVirUserComputerScene" && OfflineVirUserEightBallTimeLine.initflag, 300));
            if (GP.player2)
            {
                GP.player1 = !(GP.player2 = false);
                OfflineVirUserStick.moveupstick();
            }
            Assert.True(h.RunUntil(() => Stick.isinup));
            return h.server.Accounts.ById(ShareNetWork.player.userid);
        }

        private static myProgram.ballinfo B(int i)
        {
            return myProgram.balls.ball[i];
        }

        private static string Deg(double dy, double dx)
        {
            return (Math.Atan2(dy, dx) * 180 / Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        [Theory]
        // The break: a pot plays on; else 4 balls at a cushion pass the turn; fewer, or no ball hit, give the cue ball behind the head string.
        [InlineData(0, false, 1, new[] { 2 }, 0, false, 1, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE)]
        [InlineData(0, false, 1, new int[0], 4, false, 4, StatusOfCodeAction.END_TURN)]
        [InlineData(0, false, 1, new int[0], 3, false, 3, StatusOfCodeAction.END_TURN_INTIMELINE)]
        [InlineData(0, false, -1, new int[0], 0, false, 0, StatusOfCodeAction.END_TURN_INTIMELINE)]
        // The open table: a pot plays on (and may settle the groups), a miss passes the turn, the 8 first or no ball hit is a foul.
        [InlineData(1, false, 9, new[] { 9 }, 1, false, 1, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_CUECOLLECTION)]
        [InlineData(1, false, 9, new int[0], 2, false, 4, StatusOfCodeAction.END_TURN)]
        [InlineData(1, false, 8, new int[0], 2, false, 3, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)]
        [InlineData(1, false, -1, new int[0], 0, false, 0, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)]
        // Groups set (the shooter on the solids): his ball potted plays on, else the turn passes; another ball first, or no ball at a cushion, is a foul.
        [InlineData(2, false, 3, new[] { 3 }, 0, false, 1, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_CUECOLLECTION)]
        [InlineData(2, false, 3, new[] { 12 }, 0, false, 5, StatusOfCodeAction.END_TURN)]
        [InlineData(2, false, 12, new[] { 3 }, 1, false, 3, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)]
        [InlineData(2, false, 3, new int[0], 0, false, 4, StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND)]
        // The cue ball potted (at any stage), a foul with the cue ball.
        [InlineData(0, false, 1, new[] { 0 }, 6, false, 2, 2)]
        [InlineData(2, false, 3, new[] { 3, 0 }, 1, false, 2, 2)]
        // The 8: early (on the break or before the group is cleared), with the cue ball, or in a pocket not called (it comes as the cue ball potted), loses; last, wins.
        [InlineData(0, false, 1, new[] { 4, 8 }, 6, false, 7, StatusOfCodeAction.FOLD_FOR_YOU)]
        [InlineData(2, false, 3, new[] { 3, 8 }, 1, false, 7, StatusOfCodeAction.FOLD_FOR_YOU)]
        [InlineData(2, true, 8, new[] { 8, 0 }, 1, false, 7, StatusOfCodeAction.FOLD_FOR_YOU)]
        [InlineData(2, true, 8, new[] { 8 }, 0, true, 7, StatusOfCodeAction.FOLD_FOR_YOU)]
        [InlineData(2, true, 8, new[] { 8 }, 0, false, 6, StatusOfCodeAction.FOLD_TIMELINE)]
        public void TheRulesRuleEachShotForTheShooter(int shottype, bool endgame, int first, int[] bih, int rails, bool wrongpocket, int decision, int action)
        {
            OfflineVirUserEightBallGameRule rule = new OfflineVirUserEightBallGameRule(shottype);
            rule.setAllParas(first, false, bih.Any(b => b != 0), wrongpocket || bih.Contains(0), bih.Length, bih.Contains(8), bih, rails, false, false);
            int d = rule.getDecision(endgame, true);
            Assert.Equal((decision, action), (d, rule.getActionAfterDecision(d, endgame)));
        }

        [Fact]
        public void AWholeGameEndsOnTheGameOverFrameWithTheMoneyAndRecordTheServerMoved()
        {
            using (Harness h = new Harness())
            {
                Account a = Seat(h);
                Account v = h.server.Accounts.ById(a.virtualgame.virtualid);
                // Tina aims at her nearest ball (the break at full power, her second shot too soft to reach it: a foul), calls pocket 1 on the 8.
                int shots = 0, computer = 0;
                bool groups = false, inhand = false, rolling = false;
                Assert.True(h.RunUntil(() =>
                {
                    computer += ClientMoveBall.shoted && !rolling && GP.player2 ? 1 : 0;
                    inhand |= GP.player2 && GP.penalty && OfflineVirUserEightBallMoveCueBall.firstmove == StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT;
                    rolling = ClientMoveBall.shoted;
                    groups |= GP.isselectball;
                    if (GP.isselecthole && GP.player1)
                    {
                        h.Do("pocket 1");
                    }
                    if (PlayerLoop.loadedScene == "GamePlayVirUserComputerScene" && ClientMoveBall.current.localturn && Stick.isinup && !GP.isselecthole)
                    {
                        myProgram.ballinfo c = B(0);
                        int n = Enumerable.Range(1, 15).Where(i => B(i).in_game != 0 && (GP.gamerule.getshottype() != 2 ? i != 8 : GP.endgameplayer1 ? i == 8 : GP.selectballforfirstplayer == i < 8))
                            .OrderBy(i => Math.Abs(B(i).r.x - c.r.x) + Math.Abs(B(i).r.y - c.r.y)).First();
                        h.Do("aim " + Deg(B(n).r.y - c.r.y, B(n).r.x - c.r.x));
                        h.Do(shots == 0 ? "power 1" : shots == 1 ? "power 0.01" : "power 0.4");
                        h.Do("shoot");
                        shots++;
                    }
                    return PlayerLoop.loadedScene == "Game";
                }, 1200));
                Assert.True(groups && inhand);
                Assert.True(computer > 1);
                Assert.True(h.RunUntil(() => h.Active("tvgameoverresult")));
                bool won = a.win == 1;
                Assert.Equal((1, 1, won ? 0 : 1), (a.total, v.total, v.win));
                Assert.Equal(server::GameServer.Accounts.StartMoney + (won ? 500 : -500), a.moneys);
                Assert.Contains("tvgameoverresult: " + (won ? VN.banthangcuoc : VN.banthuacuoc), h.Screen);
                Assert.Contains("tvgameovermoney: " + (won ? "+500" : "-500"), h.Screen);
                Assert.Contains("tvgameovertotal: " + a.moneys, h.Screen);
                Assert.Contains("tvgameoverrecord: " + LanguageScene.gamewon + " " + a.win + "/1", h.Screen);
                Assert.True(a.totalball + v.totalball > 0);
                h.Do("click CallCloseGameOver");
                Assert.True(h.InMenu());
            }
        }

        [Fact]
        public void TheComputerPlacesTheBallInHandPotsItsBallThenCallsThePocketOfThe8AndWinsTheRoundOfTheAllInMatch()
        {
            using (Harness h = new Harness())
            {
                // At the all-in table, their match 0 : 0 on tina's score line; a table with calls (tourid 2), groups set: tina on
                // the solids 1 and 2, the virtual user on the stripe 9, and the 8.
                Account a = Seat(h, 20000);
                Account v = h.server.Accounts.ById(a.virtualgame.virtualid);
                Assert.Equal("0 : 0", h.Label("tvRatio"));
                GP.tourid = 2;
                GP.isselectball = GP.selectballforfirstplayer = true;
                GP.selectballforsecondplayer = false;
                GP.gamerule.shottype = OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC;
                for (int k = 0; k < 7; k++)
                {
                    GP.smallball[k] = k < 2;
                    GP.bigball[k] = k < 1;
                }
                GP.gamerule.setsmallball(GP.smallball);
                GP.gamerule.setbigball(GP.bigball);
                double[,] at = { { 1, 0.3, -0.3 }, { 2, -0.3, -0.6 }, { 9, 0.3, 0.5 }, { 8, -0.2, 0.2 } };
                for (int i = 1; i < 16; i++)
                    B(i).in_game = 0;
                for (int k = 0; k < 4; k++)
                    B((int)at[k, 0]).in_game = 1;
                for (int k = 0; k < 4; k++)
                    B((int)at[k, 0]).r = new vmath.vec { x = at[k, 1], y = at[k, 2] };
                ClientMoveBall.setVisibleAllBallAndShadow(true);
                // Too soft to reach a ball: a foul, the virtual user has the cue ball in hand anywhere.
                h.Do("power 0.01");
                h.Do("shoot");
                Assert.True(h.RunUntil(() => GP.player2 && ClientMoveBall.current.turnopen, 60));
                Assert.Equal(StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT, OfflineVirUserEightBallMoveCueBall.firstmove);
                vmath.vec left = B(0).r;
                Assert.True(h.RunUntil(() => ClientMoveBall.shoted, 10));
                Assert.NotEqual((left.x, left.y), (B(0).r.x, B(0).r.y));
                Assert.True(h.RunUntil(() => GP.isselecthole, 30));
                Assert.Equal(9, GP.localballfirsttouch);
                Assert.Equal(new[] { 9 }, GP.localbih.Take(GP.nbih));
                Assert.True(GP.player2 && GP.endgameplayer2);
                Assert.Contains(VN.doithudcgoilo, GP.arraymes);
                Assert.True(h.RunUntil(() => !GP.isselecthole, 10));
                int call = OfflineVirUserCallHole.hasselectedhole;
                Assert.True(h.Active("callpoker" + call));
                Assert.Equal(Color.red, GameObject.Find("callpoker" + call).GetComponent<SpriteRenderer>().color);
                Assert.True(h.RunUntil(() => ClientMoveBall.shotdeal, 30));
                Assert.Equal(call, EightBallClientGamePlay.hamchuyendoilo(B(8).lobivuavao));
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Game" && h.Active("tvgameoverresult")));
                Assert.Equal((0, 1, 0L), (a.win, v.win, a.moneys));
                // With gold again, the next game there is against the same virtual user, one round up.
                a.moneys = ShareNetWork.player.moneys = 20000;
                h.Do("click CallCloseGameOver");
                Join(h, "CallHoChiMinh");
                Assert.Equal((v.userid, "0 : 1"), (a.virtualgame.virtualid, h.Label("tvRatio")));
            }
        }

        [Fact]
        public void AtTheTableBothProfilesShowAndTheOpponentBecomesAFriend()
        {
            using (Harness h = new Harness())
            {
                Account a = Seat(h);
                Account v = h.server.Accounts.ById(a.virtualgame.virtualid);
                v.win = 2;
                v.total = 5;
                v.totalball = 40;
                h.Do("click CallInfoOther");
                Assert.True(h.RunUntil(() => h.Label("win") == "2"));
                string screen = h.Screen;
                // The total counts the game being played: the rate is over the 4 games played out.
                foreach (string line in new[] { "tvname: " + v.name, "tvlevel: " + new Player(0, "", "", v.xp, 1, 1, 0).getLevelOther(), "totalball: 40", "tilethang: 50%", "saddfriend" })
                    Assert.Contains(line, screen);
                h.Do("click CallCloseDialogInfo");
                h.Run(3.5f);
                h.Do("click CallInfoYou");
                Assert.True(h.RunUntil(() => h.Label("tvname") == "tina" && h.Label("win") == "0"));
                Assert.Contains("tilethang: 0%", h.Screen);
                Assert.False(h.Active("saddfriend"));
                h.Do("click CallCloseDialogInfo");
                h.Run(3.5f);
                h.Do("click CallInfoOther");
                h.Do("click Calladdfriend");
                Assert.True(h.RunUntil(() => !h.Active("saddfriend")));
                Assert.Equal(new[] { v.userid }, a.friends);
                Assert.Contains(v.name + " is now your friend.", GP.arraymes.Concat(new[] { h.Message }));
                h.Do("click Calladdfriend");
                Assert.True(h.RunUntil(() => GP.arraymes.Concat(new[] { h.Message }).Contains(v.name + " is already your friend.")));
                Assert.Equal(new[] { v.userid }, a.friends);
            }
        }

        [Fact]
        public void APlayerWhoClosedTheGameMidwayIsPutBackIntoItAtTheNextLogin()
        {
            using (Harness h = new Harness())
            {
                Account a = Seat(h);
                h.Do("power 1");
                h.Do("shoot");
                Assert.True(h.RunUntil(() => !ClientMoveBall.shoted && GP.isnewshot, 60));
                string table = h.Screen.Substring(h.Screen.IndexOf("ball 0:"));
                bool turn = GP.player1;
                // The app is closed, started again and the player logs in.
                h.Start();
                h.Login("tina", "pw");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayVirUserComputerScene" && OfflineVirUserEightBallTimeLine.initflag));
                Assert.Equal(table.Substring(0, table.IndexOf("cue:")), h.Screen.Substring(h.Screen.IndexOf("ball 0:"), table.IndexOf("cue:")));
                Assert.Equal((turn, OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC), (GP.player1, GP.gamerule.getshottype()));
                Assert.Equal(0, a.virtualgame.outcome);
                // The break's award (four balls in one shot, msg 49) was kept on her account.
                Assert.Equal(1, ShareNetWork.player.record.getNumballinhit4());
            }
        }
    }
}
