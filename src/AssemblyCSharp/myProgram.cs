using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// The table: a plain 2D simulation in metres, stepped at the fixed DT with plain double arithmetic in a fixed order
    /// (no frame time, no clock), so the same shot from the same positions ends the same on every machine.
    /// x runs across the cloth (0 on the long axis), y along it: the rack spots are (0, 0.533 / 0.654 / 0.774), the cue
    /// ball starts on the head spot (0, -0.533); the scene draws r at (10x + 1.25, 10y).
    /// Pockets (lobivuavao): 1 side x &gt; 0, 2 side x &lt; 0, 3 corner (+,-), 4 (-,-), 5 (-,+), 6 (+,+). Cushions (bivabang):
    /// 0 and 1 the right rail below and above its side pocket, 2 and 3 the left rail, 4 the bottom, 5 the top, so that
    /// row p-1 of the game's bangloaitru holds the two cushions beside pocket p.
    /// </summary>
    public class myProgram
    {
        /// <summary>Ball radius; half width and half length of the cloth (cushion noses); the step in seconds.</summary>
        public const double R = 0.03429, HW = 0.533, HL = 1.066, DT = 0.001;
        // Cushions end CM from a corner and SM from the middle of a long rail (the pocket mouths); sliding and rolling
        // friction, side spin decay (m/s^2), cushion and ball restitution, share of side spin a cushion turns into speed.
        const double CM = 0.09, SM = 0.075, G = 9.81, MUS = 0.2, MUR = 0.015, SPIN = 5, EC = 0.75, EB = 0.95, EN = 0.5;

        static readonly double[,] cushion = {
            { HW, -(HL - CM), HW, -SM }, { HW, SM, HW, HL - CM }, { -HW, -(HL - CM), -HW, -SM },
            { -HW, SM, -HW, HL - CM }, { -(HW - CM), -HL, HW - CM, -HL }, { -(HW - CM), HL, HW - CM, HL } };
        static readonly int[] rackorder = { 1, 9, 2, 10, 8, 3, 11, 4, 12, 5, 6, 13, 7, 14, 15 };
        static readonly double[] racky = { 0.533, 0.5935, 0.654, 0.714, 0.774 };

        public class ballinfo
        {
            /// <summary>Position, velocity, and the speed the spin would roll at (equal to v when rolling).</summary>
            public vmath.vec r, v, w;
            /// <summary>Side spin as the speed of the ball's rim (ωz·R; &gt; 0 counter-clockwise seen from above).</summary>
            public double s;
            /// <summary>1 on the table, 0 pocketed; in_hole 1 while the ball lies in a pocket.</summary>
            public int in_game, in_hole;
            /// <summary>This shot: the cue ball touched this ball first; the cue ball had hit a cushion before touching it.</summary>
            public bool bongbibongcaichamdautien, bongcaidavabang;
            /// <summary>This shot: the last cushion the ball hit (-1 none); the pocket it fell in (1..6, 0 none).</summary>
            public int bivabang, lobivuavao;
        }

        public class ballset
        {
            public ballinfo[] ball = new ballinfo[16];
        }

        public static ballset balls = new ballset();
        /// <summary>This shot: the ball the cue ball touched first (-1 none), and the pocketed balls in order.</summary>
        public static int firsttouch = -1;
        public static List<int> inhole = new List<int>();

        static myProgram()
        {
            rack();
        }

        /// <summary>A new game: the fifteen balls racked behind the foot spot, the cue ball on the head spot.</summary>
        public static void rack()
        {
            for (int row = 0, k = 0; row < 5; row++)
                for (int j = 0; j <= row; j++)
                    put(rackorder[k++], (j - row / 2.0) * 0.0693, racky[row]);
            put(0, 0, -0.533);
        }

        static void put(int i, double x, double y)
        {
            balls.ball[i] = new ballinfo { r = new vmath.vec { x = x, y = y }, in_game = 1, bivabang = -1 };
        }

        /// <summary>
        /// Starts a shot: the cue ball at (cuex, cuey) is struck along the cue (dx, dy, dz) (the part into the cloth is
        /// lost) at power m/s, hitx / hity ball radii right of / above its centre (0.4 above rolls it at once).
        /// </summary>
        public static void shot(double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey)
        {
            firsttouch = -1;
            inhole.Clear();
            foreach (ballinfo b in balls.ball)
            {
                b.bongbibongcaichamdautien = b.bongcaidavabang = false;
                b.bivabang = -1;
                b.lobivuavao = 0;
                b.s = 0;
            }
            ballinfo c = balls.ball[0];
            double l = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            c.r = new vmath.vec { x = cuex, y = cuey };
            c.in_game = 1;
            c.in_hole = 0;
            c.v = new vmath.vec { x = power * dx / l, y = power * dy / l };
            c.w = new vmath.vec { x = 2.5 * hity * c.v.x, y = 2.5 * hity * c.v.y };
            c.s = 2.5 * hitx * power * Math.Sqrt(dx * dx + dy * dy) / l;
        }

        /// <summary>One step of DT; false once every ball on the table is at rest.</summary>
        public static bool step()
        {
            ballinfo[] b = balls.ball;
            for (int i = 0; i < 16; i++)
                if (b[i].in_game != 0)
                {
                    friction(b[i]);
                    b[i].r.x += b[i].v.x * DT;
                    b[i].r.y += b[i].v.y * DT;
                }
            for (int i = 0; i < 16; i++)
                for (int k = 0; k < 6 && b[i].in_game != 0; k++)
                    rail(b[i], k);
            for (int i = 0; i < 16; i++)
                if (b[i].in_game != 0)
                    pocket(b[i], i);
            for (int i = 0; i < 16; i++)
                for (int j = i + 1; j < 16 && b[i].in_game != 0; j++)
                    if (b[j].in_game != 0)
                        collide(b[i], b[j], i, j);
            foreach (ballinfo a in b)
                if (a.in_game != 0 && (a.v.x != 0 || a.v.y != 0 || a.w.x != 0 || a.w.y != 0))
                    return true;
            return false;
        }

        // The cloth: a sliding ball (contact point moving at u = v - w) is slowed along u until it rolls; a rolling
        // ball loses MUR*G per second until it stops. Side spin dies away on its own.
        static void friction(ballinfo b)
        {
            double ux = b.v.x - b.w.x, uy = b.v.y - b.w.y, u = Math.Sqrt(ux * ux + uy * uy);
            if (u > 3.5 * MUS * G * DT)
            {
                double a = MUS * G * DT / u;
                b.v.x -= a * ux; b.v.y -= a * uy;
                b.w.x += 2.5 * a * ux; b.w.y += 2.5 * a * uy;
            }
            else if (u > 0)
            {
                b.v.x -= ux / 3.5; b.v.y -= uy / 3.5;
                b.w = b.v;
            }
            else
            {
                double sp = Math.Sqrt(b.v.x * b.v.x + b.v.y * b.v.y);
                if (sp <= MUR * G * DT)
                    b.v = b.w = new vmath.vec();
                else
                {
                    b.v.x -= MUR * G * DT * b.v.x / sp; b.v.y -= MUR * G * DT * b.v.y / sp;
                    b.w = b.v;
                }
            }
            b.s = Math.Abs(b.s) <= SPIN * DT ? 0 : b.s - Math.Sign(b.s) * SPIN * DT;
        }

        // Cushion k (a segment on the cushion line, its ends being the jaws): a ball coming in leaves at the mirrored
        // angle (its roll mirrored too), EC of its speed kept, side spin turned partly into speed along the cushion.
        static void rail(ballinfo b, int k)
        {
            double cx = Math.Min(Math.Max(b.r.x, Math.Min(cushion[k, 0], cushion[k, 2])), Math.Max(cushion[k, 0], cushion[k, 2]));
            double cy = Math.Min(Math.Max(b.r.y, Math.Min(cushion[k, 1], cushion[k, 3])), Math.Max(cushion[k, 1], cushion[k, 3]));
            double nx = b.r.x - cx, ny = b.r.y - cy, d = Math.Sqrt(nx * nx + ny * ny);
            if (d >= R)
                return;
            nx /= d; ny /= d;
            double vn = b.v.x * nx + b.v.y * ny, wn = b.w.x * nx + b.w.y * ny, pen = R - d;
            if (vn < 0)
            {
                b.v.x = EC * (b.v.x - 2 * vn * nx) - EN * b.s * ny; b.v.y = EC * (b.v.y - 2 * vn * ny) + EN * b.s * nx;
                b.w.x = EC * (b.w.x - 2 * wn * nx); b.w.y = EC * (b.w.y - 2 * wn * ny);
                b.s -= EN * b.s;
                b.bivabang = k;
                pen *= 2;
            }
            b.r.x += pen * nx; b.r.y += pen * ny;
        }

        // A ball whose centre passes the cushion line in a pocket mouth falls in that pocket.
        static void pocket(ballinfo b, int i)
        {
            double ax = Math.Abs(b.r.x), ay = Math.Abs(b.r.y);
            if (!(ax > HW - R && (ay < SM || ay > HL - CM)) && !(ay > HL - R && ax > HW - CM))
                return;
            int p = ay < SM ? (b.r.x > 0 ? 1 : 2) : b.r.x > 0 ? (b.r.y < 0 ? 3 : 6) : (b.r.y < 0 ? 4 : 5);
            b.in_game = 0;
            b.in_hole = 1;
            b.lobivuavao = p;
            b.r = new vmath.vec { x = Math.Sign(b.r.x) * HW, y = ay < SM ? 0 : Math.Sign(b.r.y) * HL };
            b.v = b.w = new vmath.vec();
            b.s = 0;
            inhole.Add(i);
        }

        // Two balls meeting: equal masses exchange the speed along the line of centres (EB of it kept), then are set
        // apart to touch. The cue ball's contacts are the shot's events.
        static void collide(ballinfo a, ballinfo b, int i, int j)
        {
            double nx = b.r.x - a.r.x, ny = b.r.y - a.r.y, d = Math.Sqrt(nx * nx + ny * ny);
            if (d >= 2 * R)
                return;
            nx /= d; ny /= d;
            double vn = (a.v.x - b.v.x) * nx + (a.v.y - b.v.y) * ny, o = (2 * R - d) / 2;
            if (vn > 0)
            {
                double p = (1 + EB) / 2 * vn;
                a.v.x -= p * nx; a.v.y -= p * ny;
                b.v.x += p * nx; b.v.y += p * ny;
                if (i == 0)
                {
                    if (firsttouch == -1)
                    {
                        firsttouch = j;
                        b.bongbibongcaichamdautien = true;
                    }
                    if (a.bivabang != -1)
                        b.bongcaidavabang = true;
                }
            }
            a.r.x -= o * nx; a.r.y -= o * ny;
            b.r.x += o * nx; b.r.y += o * ny;
        }
    }
}
