using System;
using System.Linq;
using AssemblyCSharp;
using Xunit;

namespace Tests
{
    /// <summary>The table (myProgram) against hand-worked shots, driven as the game drives it: shot, then steps until rest.</summary>
    public class PhysicsTests
    {
        static myProgram.ballinfo B(int i) { return myProgram.balls.ball[i]; }

        // A new game with only the given object balls on the table, at (x, y) each.
        static void Table(params (int i, double x, double y)[] on)
        {
            myProgram.rack();
            for (int i = 1; i < 16; i++)
                B(i).in_game = 0;
            foreach (var (i, x, y) in on)
            {
                B(i).in_game = 1;
                B(i).r = new vmath.vec { x = x, y = y };
            }
        }

        static void Shoot(double dx, double dy, double hity, double power, double cuex, double cuey)
        {
            myProgram.shot(dx, dy, 0, 0, hity, power, cuex, cuey);
            while (myProgram.step())
            {
            }
        }

        [Fact]
        public void AStraightShotPotsTheBallInTheFacingPocket()
        {
            // Cue ball and 3 on y = 0, the side pocket 1 straight ahead at x = 0.533; a little draw keeps the cue ball out.
            Table((3, 0.2, 0));
            Shoot(1, 0, -0.2, 1.5, 0, 0);
            Assert.Equal(new[] { 3 }, myProgram.inhole);
            Assert.Equal(0, B(3).in_game);
            Assert.Equal(1, B(3).in_hole);
            Assert.Equal(1, B(3).lobivuavao);
            Assert.Equal(1, B(0).in_game);
            Assert.True(B(0).r.x < 0.2 - 2 * myProgram.R);
        }

        [Fact]
        public void ABallOffACushionComesBackAtTheMirroredAngle()
        {
            // Rolling from (0, 0.3) along (4, 3): it meets cushion 1 (x = 0.533 - R) at yc = 0.3 + 0.75 xc and comes
            // back along (-4, 3), so it rests on y = yc + 0.75 (xc - x).
            Table();
            Shoot(4, 3, 0.4, 0.6, 0, 0.3);
            double xc = myProgram.HW - myProgram.R, yc = 0.3 + 0.75 * xc;
            Assert.Equal(1, B(0).bivabang);
            Assert.True(B(0).r.x < xc - 0.1);
            Assert.Equal(yc + 0.75 * (xc - B(0).r.x), B(0).r.y, 9);
        }

        [Fact]
        public void TheBreakLeavesNoBallOverlappingAnotherAndTheSameShotEndsTheSame()
        {
            myProgram.rack();
            Shoot(0, 1, 0, 8, 0, -0.533);
            var first = myProgram.balls.ball.Select(b => (b.r.x, b.r.y, b.in_game)).ToArray();
            var firstholes = myProgram.inhole.ToArray();
            Assert.Equal(1, myProgram.firsttouch);
            for (int i = 0; i < 16; i++)
            {
                if (B(i).in_game == 0)
                    continue;
                Assert.True(Math.Abs(B(i).r.x) <= myProgram.HW - myProgram.R + 1e-9 && Math.Abs(B(i).r.y) <= myProgram.HL - myProgram.R + 1e-9);
                for (int j = i + 1; j < 16; j++)
                    // the game's own overlap test (OfflineVirUserEightBallClientGamePlay.kiemtrabonglongnhau)
                    Assert.False(B(j).in_game != 0 && vmath.vec_abs(vmath.vec_diff(B(i).r, B(j).r)) < 0.06857000291347504);
            }

            myProgram.rack();
            Shoot(0, 1, 0, 8, 0, -0.533);
            Assert.Equal(first, myProgram.balls.ball.Select(b => (b.r.x, b.r.y, b.in_game)).ToArray());
            Assert.Equal(firstholes, myProgram.inhole);
        }

        [Fact]
        public void AShotRecordsTheFirstBallTouchedTheRailsAndThePocketedBallsInOrder()
        {
            // A combination along y = 0 with follow: the cue ball touches 2 first, 7 drops in the side pocket 1, then
            // 2, then the cue ball; nothing touches a rail.
            Table((2, 0.1, 0), (7, 0.3, 0));
            Shoot(1, 0, 0.4, 3, -0.3, 0);
            Assert.Equal(2, myProgram.firsttouch);
            Assert.Equal(new[] { 7, 2, 0 }, myProgram.inhole);
            Assert.True(B(2).bongbibongcaichamdautien);
            Assert.False(B(7).bongbibongcaichamdautien);
            Assert.All(new[] { 0, 2, 7 }, i => Assert.Equal((1, -1, 0), (B(i).lobivuavao, B(i).bivabang, B(i).in_game)));

            // A bank: 4 struck straight at the mirror image of side pocket 2 across cushion 1 leaves cushion 1 into
            // pocket 2.
            double ox = -0.1, oy = 0.5, dx = 3 * (myProgram.HW - myProgram.R) - ox, dy = -oy, l = Math.Sqrt(dx * dx + dy * dy);
            Table((4, ox, oy));
            Shoot(dx, dy, 0, 2, ox - 0.3 * dx / l, oy - 0.3 * dy / l);
            Assert.Equal(new[] { 4 }, myProgram.inhole);
            Assert.Equal((1, 2, false), (B(4).bivabang, B(4).lobivuavao, B(4).bongcaidavabang));

            // A kick: the cue ball goes straight down into cushion 4 and comes back up into 9, which lay behind it.
            Table((9, 0, -0.5));
            Shoot(0, -1, 0, 1.5, 0, -0.7);
            Assert.Equal(9, myProgram.firsttouch);
            Assert.Equal(4, B(0).bivabang);
            Assert.True(B(9).bongcaidavabang);
        }
    }
}
