/*
 * Holds a pair of double coordinates that the constructor sets and that any code can change
 * afterwards through the public fields.
 */
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
	public class Point2D
	{
		public double x, y;
		
		public Point2D (double x, double y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
