using System;
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>Vector helpers of the table and the aiming circle around the cue ball.</summary>
    public class vmath
    {
        /// <summary>A point or velocity on the table, in metres (z stays 0 on the 2D table).</summary>
        public struct vec
        {
            public double x, y, z;
        }

        /// <summary>The aiming points that initPointInCircle lays around the cue ball, in scene units.</summary>
        public static Vector3[] pointincircle = new Vector3[0];

        /// <summary>
        /// Rounds to the seven decimals a position is sent with, a hair (1e-12) away from zero so that the caller's cut
        /// to 1e-7 ((int)(1e7 * a), toward zero) keeps the rounded last digit.
        /// </summary>
        public static double autoround(double a)
        {
            return Math.Round(a, 7) + Math.Sign(a) * 1e-12;
        }

        /// <summary>
        /// Lays n aiming points on the circle of radius m around the cue ball at scene (x, y): point k at the angle
        /// alpha + 2πk/n (radians), so point 0 lies on the current aim.
        /// </summary>
        public static void initPointInCircle(int n, double m, double x, double y, double alpha)
        {
            pointincircle = new Vector3[n];
            for (int k = 0; k < n; k++)
            {
                double a = alpha + 2 * Math.PI * k / n;
                pointincircle[k] = new Vector3((float)(x + m * Math.Cos(a)), (float)(y + m * Math.Sin(a)), 0);
            }
        }

        public static double vec_abs(vec a)
        {
            return Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
        }

        public static vec vec_diff(vec a, vec b)
        {
            return new vec { x = a.x - b.x, y = a.y - b.y, z = a.z - b.z };
        }
    }
}
