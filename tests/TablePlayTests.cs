using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

namespace Tests
{
    /// <summary>The table's pieces in the game against the virtual user, the shot taken by the player's touches.</summary>
    public class TablePlayTests
    {
        /// <summary>Logs a new player in and seats him, to break, at a table against the virtual user, as the finding of a game would.</summary>
        private static void Seat(Harness h, int tourid = 0)
        {
            h.Start();
            h.Register("tina", "pw", "pw");
            Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
            Table t = new Table { tourid = tourid, tableId = 1, money = 500 };
            t.Listlayer.Add(t.you = ShareNetWork.player);
            t.Listlayer.Add(t.sale = new Player(-5, "vu", "Virtual", 0, 1, 1, 0));
            ShareNetWork.player.table = t;
            ShareNetWork.virfirstturn = true;
            h.Do("scene GamePlayVirUserComputerScene");
            Assert.True(h.RunUntil(() => OfflineVirUserEightBallTimeLine.initflag && Stick.isinup));
        }

        static myProgram.ballinfo B(int i) { return myProgram.balls.ball[i]; }

        /// <summary>The 3 alone on the line from the cue ball (head spot) to the corner pocket (+x, -y), potted with draw.</summary>
        private static void PotThe3(Harness h)
        {
            for (int i = 1; i < 16; i++)
                if (i != 8)
                    B(i).in_game = 0;
            B(3).in_game = 1;
            B(3).r = new vmath.vec { x = 0.25, y = -0.783 };
            ClientMoveBall.setVisibleAllBallAndShadow(true);
            h.Do("aim -45");
            h.Do("spin 0 -0.3");
            h.Do("power 0.25");
            h.Do("shoot");
            Assert.True(ClientMoveBall.shoted);
        }

        [Fact]
        public void TheShotsFactsReachTheGameOnceTheBallsRest()
        {
            using (Harness h = new Harness())
            {
                Seat(h);
                B(8).in_game = 0;
                PotThe3(h);
                Assert.True(h.RunUntil(() => OfflineVirUserEightBallClientGamePlay.isnewshot, 60));

                // The 3 met first and went down alone, no cushion touched, the cue ball drawn back on the table.
                Assert.Equal(3, OfflineVirUserEightBallClientGamePlay.localballfirsttouch);
                Assert.False(OfflineVirUserEightBallClientGamePlay.localballfirstcontactinwall);
                Assert.True(OfflineVirUserEightBallClientGamePlay.localnewballinhole);
                Assert.False(OfflineVirUserEightBallClientGamePlay.localball0inhole);
                Assert.False(OfflineVirUserEightBallClientGamePlay.localball8inhole);
                Assert.Equal(new[] { 3 }, OfflineVirUserEightBallClientGamePlay.localbih.Take(OfflineVirUserEightBallClientGamePlay.nbih));
                Assert.Equal(0, OfflineVirUserEightBallClientGamePlay.localnumberballinwall);
                Assert.True(B(0).in_game == 1 && B(0).r.y > -0.783);
                // Ruled once: a legal break keeps the turn and opens the table (a second ruling would have given the 3's group).
                Assert.True(OfflineVirUserEightBallClientGamePlay.player1);
                Assert.Equal(OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC, OfflineVirUserEightBallClientGamePlay.gamerule.getshottype());
                Assert.False(OfflineVirUserEightBallClientGamePlay.isselectball);
                Assert.Contains("ballmenu0\n      ballicon3\n", h.Screen);
                Assert.Contains("ball 3: pocketed", h.Screen);
            }
        }

        [Fact]
        public void OnTheEightTheShooterCallsAPocketAndWinsOnlyInThatOne()
        {
            foreach ((int call, int action) in new[] { (4, 4), (1, 0) })
            {
                using (Harness h = new Harness())
                {
                    // A table with calls (tourid 2): the player has the solids, the 3 and the 8 are left.
                    Seat(h, 2);
                    OfflineVirUserEightBallClientGamePlay.isselectball = OfflineVirUserEightBallClientGamePlay.selectballforfirstplayer = true;
                    OfflineVirUserEightBallClientGamePlay.gamerule.shottype = OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC;
                    for (int k = 0; k < 7; k++)
                        OfflineVirUserEightBallClientGamePlay.smallball[k] = k == 2;
                    OfflineVirUserEightBallClientGamePlay.gamerule.setsmallball(OfflineVirUserEightBallClientGamePlay.smallball);
                    PotThe3(h);
                    Assert.True(h.RunUntil(() => CallHole.cantouch, 60));
                    Assert.Equal(VN.banduocgoilo, OfflineVirUserEightBallClientGamePlay.arraymes.Last());
                    h.Do("power 0.5");
                    h.Do("shoot");
                    Assert.False(ClientMoveBall.shoted);

                    // The 8 a little way down the line from the cue ball to the corner pocket (+x, -y), pocket 4.
                    myProgram.ballinfo c = B(0);
                    double dx = myProgram.HW - c.r.x, dy = -myProgram.HL - c.r.y, d = System.Math.Sqrt(dx * dx + dy * dy);
                    B(8).in_game = 1;
                    B(8).r = new vmath.vec { x = c.r.x + 0.12 * dx / d, y = c.r.y + 0.12 * dy / d };
                    ClientMoveBall.setVisibleAllBallAndShadow(true);
                    h.Do("pocket " + call);
                    Assert.Equal(call, CallHole.hasselectedhole);
                    Assert.False(h.Active("poker"));
                    Assert.True(h.Active("callpoker" + call));
                    h.Do("aim " + (System.Math.Atan2(dy, dx) * 180 / System.Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    h.Do("spin 0 -0.3");
                    h.Do("power 0.3");
                    h.Do("shoot");
                    Assert.True(h.RunUntil(() => ClientMoveBall.shotdeal, 60));
                    Assert.Equal(3, B(8).lobivuavao);
                    Assert.Equal(1, B(0).in_game);
                    Assert.Equal(action, OfflineVirUserEightBallClientGamePlay.actioncode);
                }
            }
        }

        [Fact]
        public void TheCueBallInHandGoesOnlyToAFreePlaceBehindTheHeadStringAndAnIdleTurnPassesWithIt()
        {
            using (Harness h = new Harness())
            {
                Seat(h);
                B(5).r = new vmath.vec { x = 0.2, y = -0.8 };
                h.Do("place 0 0");
                h.Do("place 0.21 -0.8");
                Assert.Equal((0.0, -0.533), (B(0).r.x, B(0).r.y));
                h.Do("place -0.2 -0.8");
                Assert.Equal(-0.2, B(0).r.x, 6);
                Assert.Equal(-0.8, B(0).r.y, 6);

                Assert.True(h.RunUntil(() => !OfflineVirUserEightBallClientGamePlay.player1, 32));
                Assert.InRange(TotalTimer.totaltime1, 149, 151);
                Assert.Equal(180, TotalTimer.totaltime2);
                Assert.Equal(StatusOfEightBallTimeLine.ALWAYS_TIMELINE, EightBallMoveCueBall.firstmove);
                Assert.True(OfflineVirUserEightBallClientGamePlay.penalty);
                // The virtual user's turn: the player's touches move nothing.
                h.Do("aim 0");
                h.Do("power 1");
                h.Do("shoot");
                Assert.Equal(90, ClientClickManager.alpha * 180 / System.Math.PI, 3);
                Assert.False(ClientMoveBall.shoted);
            }
        }
    }
}
