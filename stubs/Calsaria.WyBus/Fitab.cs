// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): Fitab, the
// slope B of the straight line fitted to points by least squares.
using System;

namespace Calsaria.WyBus
{
	public class Fitab
	{
		/// <summary>Slope; NaN when fewer than two distinct x values are given.</summary>
		public double B { get; private set; }

		public Fitab(double[] dblX, double[] dblY)
		{
			int n = Math.Min(dblX.Length, dblY.Length);
			double sx = 0;
			for (int i = 0; i < n; i++)
			{
				sx += dblX[i];
			}
			double mx = sx / n;
			double st2 = 0, b = 0;
			for (int i = 0; i < n; i++)
			{
				double t = dblX[i] - mx;
				st2 += t * t;
				b += t * dblY[i];
			}
			B = st2 > 0 ? b / st2 : double.NaN;
		}
	}
}
