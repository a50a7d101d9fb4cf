// Stand-in for the maths of the maker's support library (Calsaria.Support.Maths): the reference
// lines and planes the measurement levels its heights with, computed for real.
//
// Convention of the coefficients, as the callers use them:
//   a line through (x, y) points:           y = a + b*x              (c is 0)
//   a plane through (x, y, z) points:       z = a + b*y - c*x
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calsaria.Support.Maths
{
	/// <summary>
	/// Coefficients of a reference line or plane
	/// </summary>
	public abstract class CReferenceGeometry
	{
		protected double dblA;
		protected double dblB;
		protected double dblC;

		protected CReferenceGeometry() { }

		protected CReferenceGeometry(double dblA, double dblB, double dblC)
		{
			this.dblA = dblA;
			this.dblB = dblB;
			this.dblC = dblC;
		}

		public double Get_Coeff_a() { return dblA; }
		public double Get_Coeff_b() { return dblB; }
		public double Get_Coeff_c() { return dblC; }

		/// <summary>
		/// Takes the first n values of each array (all of them when n is larger)
		/// </summary>
		protected static int Count(int intCount, params double[][] arrValues)
		{
			int n = intCount;
			foreach (double[] arr in arrValues)
			{
				if (arr == null) throw new ArgumentNullException("values");
				n = Math.Min(n, arr.Length);
			}
			return Math.Max(n, 0);
		}
	}

	/// <summary>
	/// Least squares line y = a + b*x, or least squares plane z = a + b*y - c*x
	/// </summary>
	public class CLinearRegression : CReferenceGeometry
	{
		/// <summary>
		/// A regression from known coefficients
		/// </summary>
		public CLinearRegression(double dblA, double dblB, double dblC) : base(dblA, dblB, dblC) { }

		public CLinearRegression(double[] x, double[] y, int intCount)
		{
			int n = Count(intCount, x, y);
			if (n == 0) return;

			double mx = 0, my = 0;
			for (int i = 0; i < n; i++) { mx += x[i]; my += y[i]; }
			mx /= n; my /= n;

			double sxx = 0, sxy = 0;
			for (int i = 0; i < n; i++)
			{
				sxx += (x[i] - mx) * (x[i] - mx);
				sxy += (x[i] - mx) * (y[i] - my);
			}
			// all points on one abscissa: no slope can be found, the line stays level
			dblB = sxx == 0 ? 0 : sxy / sxx;
			dblA = my - dblB * mx;
			dblC = 0;
		}

		public CLinearRegression(double[] x, double[] y, double[] z, int intCount)
		{
			int n = Count(intCount, x, y, z);
			if (n == 0) return;

			double mx = 0, my = 0, mz = 0;
			for (int i = 0; i < n; i++) { mx += x[i]; my += y[i]; mz += z[i]; }
			mx /= n; my /= n; mz /= n;

			double sxx = 0, syy = 0, sxy = 0, sxz = 0, syz = 0;
			for (int i = 0; i < n; i++)
			{
				double dx = x[i] - mx, dy = y[i] - my, dz = z[i] - mz;
				sxx += dx * dx; syy += dy * dy; sxy += dx * dy;
				sxz += dx * dz; syz += dy * dz;
			}

			// z - mz = p*(x - mx) + q*(y - my): normal equations of the two slopes
			double p, q;
			double det = sxx * syy - sxy * sxy;
			if (Math.Abs(det) > 1e-30 * Math.Max(1, sxx * syy))
			{
				p = (sxz * syy - syz * sxy) / det;
				q = (syz * sxx - sxz * sxy) / det;
			}
			else
			{
				// points on one line (or one point): fit the slope along the direction that spreads
				p = sxx > 0 && sxx >= syy ? sxz / sxx : 0;
				q = syy > 0 && syy > sxx ? syz / syy : 0;
			}

			dblA = mz - p * mx - q * my;
			dblB = q;
			dblC = -p;
		}
	}

	/// <summary>
	/// Reference line or plane through the end points: the line through the first and the last
	/// point, or the plane through three points
	/// </summary>
	public class CEndPoint : CReferenceGeometry
	{
		public CEndPoint(double dblA, double dblB, double dblC) : base(dblA, dblB, dblC) { }

		public CEndPoint(double[] x, double[] y)
		{
			int n = Count(int.MaxValue, x, y);
			if (n == 0) return;
			double dx = x[n - 1] - x[0];
			dblB = dx == 0 ? 0 : (y[n - 1] - y[0]) / dx;
			dblA = y[0] - dblB * x[0];
		}

		public CEndPoint(double[] x, double[] y, double[] z)
		{
			int n = Count(int.MaxValue, x, y, z);
			if (n < 3)
			{
				if (n > 0) dblA = z[0];
				return;
			}

			// z = a + q*y + p*x through the three points (Cramer's rule)
			double x1 = x[1] - x[0], y1 = y[1] - y[0], z1 = z[1] - z[0];
			double x2 = x[2] - x[0], y2 = y[2] - y[0], z2 = z[2] - z[0];
			double det = x1 * y2 - x2 * y1;
			double p = 0, q = 0;
			if (det != 0)
			{
				p = (z1 * y2 - z2 * y1) / det;
				q = (x1 * z2 - x2 * z1) / det;
			}
			dblA = z[0] - p * x[0] - q * y[0];
			dblB = q;
			dblC = -p;
		}
	}

	/// <summary>
	/// Minimum zone reference after ISO 1101: the line (or plane) for which the band between the
	/// highest and the lowest deviation is smallest, i.e. the straightness (flatness). The fit
	/// starts from the coefficients of the least squares fit. The reference lies in the middle of
	/// the zone, so the deviations run from minus to plus half its width.
	/// </summary>
	public class CISO1101 : CReferenceGeometry
	{
		public CISO1101(double dblA, double dblB, double dblC) : base(dblA, dblB, dblC) { }

		public CISO1101(double[] x, double[] y, int intCount, double dblStartA, double dblStartB)
		{
			int n = Count(intCount, x, y);
			if (n == 0) return;

			double dblSpan = Span(x, n);
			double b = dblStartB;
			if (dblSpan > 0)
			{
				double dblWidth = Width(x, y, n, dblStartB, 0, null);
				double dblRange = 2 * dblWidth / dblSpan + 1e-12;
				b = MinimiseConvex(s => Width(x, y, n, s, 0, null), dblStartB - dblRange, dblStartB + dblRange);
			}

			double dblMin, dblMax;
			Band(x, y, n, b, 0, null, out dblMin, out dblMax);
			dblB = b;
			dblA = (dblMin + dblMax) / 2;
			dblC = 0;
		}

		public CISO1101(double[] x, double[] y, double[] z, int intCount, double dblStartA, double dblStartB, double dblStartC)
		{
			int n = Count(intCount, x, y, z);
			if (n == 0) return;

			// slopes: z = a + q*y + p*x with p = -c
			double p0 = -dblStartC, q0 = dblStartB;
			double dblSpanX = Span(x, n), dblSpanY = Span(y, n);
			double dblWidth = Width(y, z, n, q0, p0, x);
			double dblRangeX = dblSpanX > 0 ? 4 * dblWidth / dblSpanX + 1e-12 : 0;
			double dblRangeY = dblSpanY > 0 ? 4 * dblWidth / dblSpanY + 1e-12 : 0;

			Func<double, double> fnBestQ = p => dblRangeY == 0 ? q0 :
				MinimiseConvex(q => Width(y, z, n, q, p, x), q0 - dblRangeY, q0 + dblRangeY);

			double pBest = dblRangeX == 0 ? p0 :
				MinimiseConvex(p => Width(y, z, n, fnBestQ(p), p, x), p0 - dblRangeX, p0 + dblRangeX);
			double qBest = fnBestQ(pBest);

			double dblMin, dblMax;
			Band(y, z, n, qBest, pBest, x, out dblMin, out dblMax);
			dblA = (dblMin + dblMax) / 2;
			dblB = qBest;
			dblC = -pBest;
		}

		private static double Span(double[] v, int n)
		{
			double dblMin = double.MaxValue, dblMax = double.MinValue;
			for (int i = 0; i < n; i++) { dblMin = Math.Min(dblMin, v[i]); dblMax = Math.Max(dblMax, v[i]); }
			return dblMax - dblMin;
		}

		/// <summary>
		/// Lowest and highest value of h - s*u - t*w over the points (w may be null)
		/// </summary>
		private static void Band(double[] u, double[] h, int n, double s, double t, double[] w, out double dblMin, out double dblMax)
		{
			dblMin = double.MaxValue; dblMax = double.MinValue;
			for (int i = 0; i < n; i++)
			{
				double r = h[i] - s * u[i] - (w == null ? 0 : t * w[i]);
				if (r < dblMin) dblMin = r;
				if (r > dblMax) dblMax = r;
			}
		}

		private static double Width(double[] u, double[] h, int n, double s, double t, double[] w)
		{
			double dblMin, dblMax;
			Band(u, h, n, s, t, w, out dblMin, out dblMax);
			return dblMax - dblMin;
		}

		/// <summary>
		/// Minimum of a convex function on [lo, hi] by golden section; the width of the zone is a
		/// convex function of the slopes
		/// </summary>
		private static double MinimiseConvex(Func<double, double> fn, double lo, double hi)
		{
			const double g = 0.6180339887498949;
			double x1 = hi - g * (hi - lo), x2 = lo + g * (hi - lo);
			double f1 = fn(x1), f2 = fn(x2);
			for (int i = 0; i < 200 && hi - lo > 1e-15 * Math.Max(1, Math.Abs(lo) + Math.Abs(hi)); i++)
			{
				if (f1 <= f2)
				{
					hi = x2; x2 = x1; f2 = f1;
					x1 = hi - g * (hi - lo); f1 = fn(x1);
				}
				else
				{
					lo = x1; x1 = x2; f1 = f2;
					x2 = lo + g * (hi - lo); f2 = fn(x2);
				}
			}
			return (lo + hi) / 2;
		}
	}

	/// <summary>
	/// One point of a grid line: position and height
	/// </summary>
	public class CInterfacePoint
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Height { get; set; }
		public bool IsFirstPartialPoint { get; set; }

		public CInterfacePoint(double dblX, double dblY, double dblHeight, bool blnIsFirstPartialPoint)
		{
			X = dblX;
			Y = dblY;
			Height = dblHeight;
			IsFirstPartialPoint = blnIsFirstPartialPoint;
		}
	}

	/// <summary>
	/// One measured line of a grid
	/// </summary>
	public class CInterfaceLine
	{
		public short LineNumber { get; set; }
		public bool IsFirstLine { get; set; }
		public bool IsLastLine { get; set; }
		public List<CInterfacePoint> Points { get; } = new List<CInterfacePoint>();
	}

	/// <summary>
	/// A grid of longitudinal lines (along X) and transversal lines (along Y) that cross each other,
	/// with the tilt plane z = a + b*y - c*x that was taken off its heights
	/// </summary>
	public class CInterfaceFigure
	{
		public int RowCount { get; private set; }
		public int ColumnCount { get; private set; }
		public double StepDistanceY { get; private set; }
		public double StepDistanceX { get; private set; }
		public byte StepDensityX { get; private set; }
		public byte StepDensityY { get; private set; }

		public List<CInterfaceLine> LongitudinalLines { get; } = new List<CInterfaceLine>();
		public List<CInterfaceLine> TransversalLines { get; } = new List<CInterfaceLine>();

		public double TiltPlainA { get; set; }
		public double TiltPlainB { get; set; }
		public double TiltPlainC { get; set; }

		public CInterfaceFigure(int intRowCount, int intColumnCount, double dblStepDistanceY, double dblStepDistanceX, byte bytStepDensityX, byte bytStepDensityY)
		{
			RowCount = intRowCount;
			ColumnCount = intColumnCount;
			StepDistanceY = dblStepDistanceY;
			StepDistanceX = dblStepDistanceX;
			StepDensityX = bytStepDensityX;
			StepDensityY = bytStepDensityY;
		}

		/// <summary>
		/// Number of separate areas of the grid: points follow each other along a line unless a
		/// point starts a new part of the line (IsFirstPartialPoint), and points at the same place
		/// join their lines. A point that no step is left on is no area.
		/// </summary>
		public int BuildAreas()
		{
			List<CInterfacePoint> lstPoints = new List<CInterfacePoint>();
			List<int> lstParent = new List<int>();
			List<bool> lstOnStep = new List<bool>();
			Func<int, int> find = null;
			find = i => lstParent[i] == i ? i : (lstParent[i] = find(lstParent[i]));
			Action<int, int> union = (i, j) => { int a = find(i), b = find(j); if (a != b) lstParent[a] = b; };

			foreach (CInterfaceLine ln in LongitudinalLines.Concat(TransversalLines))
			{
				for (int k = 0; k < ln.Points.Count; k++)
				{
					int intIndex = lstPoints.Count;
					lstPoints.Add(ln.Points[k]);
					lstParent.Add(intIndex);
					lstOnStep.Add(false);
					if (k > 0 && !ln.Points[k].IsFirstPartialPoint)
					{
						union(intIndex, intIndex - 1);
						lstOnStep[intIndex] = lstOnStep[intIndex - 1] = true;
					}
				}
			}
			for (int i = 0; i < lstPoints.Count; i++)
				for (int j = i + 1; j < lstPoints.Count; j++)
					if (Math.Abs(lstPoints[i].X - lstPoints[j].X) < 1e-6 && Math.Abs(lstPoints[i].Y - lstPoints[j].Y) < 1e-6)
						union(i, j);

			return Enumerable.Range(0, lstPoints.Count).Where(i => lstOnStep[i]).Select(find).Distinct().Count();
		}

		/// <summary>
		/// Copy with the lines, without heights changed
		/// </summary>
		internal CInterfaceFigure Copy()
		{
			CInterfaceFigure fig = new CInterfaceFigure(RowCount, ColumnCount, StepDistanceY, StepDistanceX, StepDensityX, StepDensityY);
			fig.TiltPlainA = TiltPlainA; fig.TiltPlainB = TiltPlainB; fig.TiltPlainC = TiltPlainC;
			foreach (CInterfaceLine ln in LongitudinalLines) fig.LongitudinalLines.Add(CopyLine(ln));
			foreach (CInterfaceLine ln in TransversalLines) fig.TransversalLines.Add(CopyLine(ln));
			return fig;
		}

		private static CInterfaceLine CopyLine(CInterfaceLine ln)
		{
			CInterfaceLine lnCopy = new CInterfaceLine { LineNumber = ln.LineNumber, IsFirstLine = ln.IsFirstLine, IsLastLine = ln.IsLastLine };
			foreach (CInterfacePoint pt in ln.Points)
				lnCopy.Points.Add(new CInterfacePoint(pt.X, pt.Y, pt.Height, pt.IsFirstPartialPoint));
			return lnCopy;
		}
	}

	/// <summary>
	/// Grid method for surface plates: each line is measured on its own and so known up to a
	/// height offset. The offsets are found from the crossing points, where a longitudinal and a
	/// transversal line meet. What the crossings disagree is the closing error.
	///   GetHeights: the lines are hung on one reference line of the other direction (the
	///     adjusting line, else the first one); the closing errors stay in the heights.
	///   GetPhillipsHeights: the offsets are fitted over all crossings by least squares, which
	///     spreads the closing errors over the meshes.
	/// Afterwards the tilt plane of the method (EndPoint, LinearRegression, ISO1101; empty: the
	/// plane already set on the figure) is taken off the heights.
	/// </summary>
	public class Phillips
	{
		private const double C_TOLERANCE = 1e-6;

		private readonly CInterfaceFigure objFigure;
		private readonly int intAdjustingLongitudinalLine;
		private readonly int intAdjustingTransversalLine;
		/// <summary>
		/// crossing: longitudinal line, point in it, transversal line, point in it
		/// </summary>
		private readonly List<int[]> lstCrossings = new List<int[]>();

		public double MaxClosingError { get; private set; }
		public double MeanClosingError { get; private set; }

		public Phillips(CInterfaceFigure objFigure, int intAdjustingLongitudinalLine, int intAdjustingTransversalLine)
		{
			this.objFigure = objFigure;
			this.intAdjustingLongitudinalLine = intAdjustingLongitudinalLine;
			this.intAdjustingTransversalLine = intAdjustingTransversalLine;

			for (int i = 0; i < objFigure.LongitudinalLines.Count; i++)
			{
				List<CInterfacePoint> lstL = objFigure.LongitudinalLines[i].Points;
				for (int j = 0; j < objFigure.TransversalLines.Count; j++)
				{
					List<CInterfacePoint> lstT = objFigure.TransversalLines[j].Points;
					for (int k = 0; k < lstL.Count; k++)
					{
						int m = lstT.FindIndex(p => Math.Abs(p.X - lstL[k].X) < C_TOLERANCE && Math.Abs(p.Y - lstL[k].Y) < C_TOLERANCE);
						if (m >= 0) { lstCrossings.Add(new int[] { i, k, j, m }); break; }
					}
				}
			}

			// closing errors: what is left at the crossings when hanging on the reference lines,
			// and what the least squares fit leaves
			double[] arrRef = ReferenceOffsets();
			MaxClosingError = lstCrossings.Count == 0 ? 0 : lstCrossings.Max(c => Math.Abs(Residual(c, arrRef)));
			double[] arrLsq = LeastSquaresOffsets();
			MeanClosingError = lstCrossings.Count == 0 ? 0 : lstCrossings.Average(c => Math.Abs(Residual(c, arrLsq)));
		}

		public CInterfaceFigure GetHeights(string strCantMethod = "")
		{
			return Apply(ReferenceOffsets(), strCantMethod);
		}

		public CInterfaceFigure GetPhillipsHeights(string strCantMethod = "")
		{
			return Apply(LeastSquaresOffsets(), strCantMethod);
		}

		/// <summary>
		/// Largest straightness of the longitudinal lines after the method; the line is handed back
		/// (null when there is none)
		/// </summary>
		public double GetMaxLongitudinalLineDeviation(string strCantMethod, CInterfaceFigure figInterface, ref CInterfaceLine lnMax)
		{
			return MaxLineDeviation(strCantMethod, figInterface.LongitudinalLines, true, ref lnMax);
		}

		public double GetMaxTransversalLineDeviation(string strCantMethod, CInterfaceFigure figInterface, ref CInterfaceLine lnMax)
		{
			return MaxLineDeviation(strCantMethod, figInterface.TransversalLines, false, ref lnMax);
		}

		private static double MaxLineDeviation(string strCantMethod, List<CInterfaceLine> lstLines, bool blnAlongX, ref CInterfaceLine lnMax)
		{
			double dblMax = 0;
			lnMax = null;
			foreach (CInterfaceLine ln in lstLines)
			{
				if (ln.Points.Count == 0) continue;
				double[] x = ln.Points.Select(p => blnAlongX ? p.X : p.Y).ToArray();
				double[] h = ln.Points.Select(p => p.Height).ToArray();
				double a = 0, b = 0;
				switch (strCantMethod)
				{
					case "EndPoint":
						CEndPoint ep = new CEndPoint(x, h); a = ep.Get_Coeff_a(); b = ep.Get_Coeff_b(); break;
					case "LinearRegression":
						CLinearRegression lr = new CLinearRegression(x, h, x.Length); a = lr.Get_Coeff_a(); b = lr.Get_Coeff_b(); break;
					case "ISO1101":
						CLinearRegression lr0 = new CLinearRegression(x, h, x.Length);
						CISO1101 iso = new CISO1101(x, h, x.Length, lr0.Get_Coeff_a(), lr0.Get_Coeff_b()); a = iso.Get_Coeff_a(); b = iso.Get_Coeff_b(); break;
				}
				double[] r = x.Select((v, i) => h[i] - a - b * v).ToArray();
				double dblDeviation = r.Max() - r.Min();
				if (lnMax == null || dblDeviation > dblMax)
				{
					dblMax = dblDeviation;
					lnMax = ln;
				}
			}
			return dblMax;
		}

		/// <summary>
		/// Offsets of all lines (longitudinal first) hung on the reference lines: the longitudinal
		/// lines on the reference transversal line, the transversal lines on the reference
		/// longitudinal line, which itself keeps its heights
		/// </summary>
		private double[] ReferenceOffsets()
		{
			int nL = objFigure.LongitudinalLines.Count, nT = objFigure.TransversalLines.Count;
			double[] arrOffsets = new double[nL + nT];
			int intRefL = intAdjustingLongitudinalLine >= 0 && intAdjustingLongitudinalLine < nL ? intAdjustingLongitudinalLine : 0;
			int intRefT = intAdjustingTransversalLine >= 0 && intAdjustingTransversalLine < nT ? intAdjustingTransversalLine : 0;

			// transversal lines onto the reference longitudinal line
			foreach (int[] c in lstCrossings.Where(c => c[0] == intRefL))
				arrOffsets[nL + c[2]] = HeightL(c) - HeightT(c);
			// the reference transversal line is now fixed; the other longitudinal lines onto it
			foreach (int[] c in lstCrossings.Where(c => c[2] == intRefT && c[0] != intRefL))
				arrOffsets[c[0]] = HeightT(c) + arrOffsets[nL + c[2]] - HeightL(c);
			return arrOffsets;
		}

		/// <summary>
		/// Offsets that make the crossings agree best (least squares), the first longitudinal line
		/// kept where it is
		/// </summary>
		private double[] LeastSquaresOffsets()
		{
			int nL = objFigure.LongitudinalLines.Count, nT = objFigure.TransversalLines.Count, n = nL + nT;
			if (n == 0) return new double[0];
			double[,] m = new double[n, n + 1];
			foreach (int[] c in lstCrossings)
			{
				// residual = hL + oL - hT - oT
				int i = c[0], j = nL + c[2];
				double d = HeightL(c) - HeightT(c);
				m[i, i] += 1; m[i, j] -= 1; m[i, n] -= d;
				m[j, j] += 1; m[j, i] -= 1; m[j, n] += d;
			}
			// fix the first line, and any line without crossings, to offset 0
			for (int i = 0; i < n; i++)
			{
				if (i == 0 || m[i, i] == 0)
				{
					for (int k = 0; k <= n; k++) m[i, k] = 0;
					m[i, i] = 1;
				}
			}
			return Solve(m, n);
		}

		private static double[] Solve(double[,] m, int n)
		{
			for (int col = 0; col < n; col++)
			{
				int piv = col;
				for (int r = col + 1; r < n; r++) if (Math.Abs(m[r, col]) > Math.Abs(m[piv, col])) piv = r;
				if (Math.Abs(m[piv, col]) < 1e-12) continue;
				if (piv != col) for (int k = 0; k <= n; k++) { double t = m[col, k]; m[col, k] = m[piv, k]; m[piv, k] = t; }
				for (int r = 0; r < n; r++)
				{
					if (r == col || m[r, col] == 0) continue;
					double f = m[r, col] / m[col, col];
					for (int k = col; k <= n; k++) m[r, k] -= f * m[col, k];
				}
			}
			double[] x = new double[n];
			for (int i = 0; i < n; i++) x[i] = Math.Abs(m[i, i]) < 1e-12 ? 0 : m[i, n] / m[i, i];
			return x;
		}

		private double HeightL(int[] c) { return objFigure.LongitudinalLines[c[0]].Points[c[1]].Height; }
		private double HeightT(int[] c) { return objFigure.TransversalLines[c[2]].Points[c[3]].Height; }

		private double Residual(int[] c, double[] arrOffsets)
		{
			int nL = objFigure.LongitudinalLines.Count;
			return HeightL(c) + arrOffsets[c[0]] - HeightT(c) - arrOffsets[nL + c[2]];
		}

		private CInterfaceFigure Apply(double[] arrOffsets, string strCantMethod)
		{
			CInterfaceFigure fig = objFigure.Copy();
			int nL = fig.LongitudinalLines.Count;
			for (int i = 0; i < fig.LongitudinalLines.Count; i++)
				foreach (CInterfacePoint p in fig.LongitudinalLines[i].Points) p.Height += arrOffsets[i];
			for (int j = 0; j < fig.TransversalLines.Count; j++)
				foreach (CInterfacePoint p in fig.TransversalLines[j].Points) p.Height += arrOffsets[nL + j];

			List<CInterfacePoint> lstPoints = fig.LongitudinalLines.Concat(fig.TransversalLines).SelectMany(l => l.Points).ToList();
			double[] x = lstPoints.Select(p => p.X).ToArray();
			double[] y = lstPoints.Select(p => p.Y).ToArray();
			double[] z = lstPoints.Select(p => p.Height).ToArray();
			CReferenceGeometry objPlane = null;
			switch (strCantMethod)
			{
				case "EndPoint":
					// the plane through three corners: start of the first line, its end, end of the last line
					List<CInterfacePoint> lstCorners = new List<CInterfacePoint>();
					if (fig.LongitudinalLines.Count > 0 && fig.LongitudinalLines[0].Points.Count > 0)
					{
						lstCorners.Add(fig.LongitudinalLines[0].Points.First());
						lstCorners.Add(fig.LongitudinalLines[0].Points.Last());
						lstCorners.Add(fig.LongitudinalLines[fig.LongitudinalLines.Count - 1].Points.Last());
					}
					if (lstCorners.Count == 3)
						objPlane = new CEndPoint(lstCorners.Select(p => p.X).ToArray(), lstCorners.Select(p => p.Y).ToArray(), lstCorners.Select(p => p.Height).ToArray());
					break;
				case "LinearRegression":
					objPlane = new CLinearRegression(x, y, z, z.Length);
					break;
				case "ISO1101":
					CLinearRegression lr = new CLinearRegression(x, y, z, z.Length);
					objPlane = new CISO1101(x, y, z, z.Length, lr.Get_Coeff_a(), lr.Get_Coeff_b(), lr.Get_Coeff_c());
					break;
			}
			if (objPlane != null)
			{
				fig.TiltPlainA = objPlane.Get_Coeff_a();
				fig.TiltPlainB = objPlane.Get_Coeff_b();
				fig.TiltPlainC = objPlane.Get_Coeff_c();
			}
			foreach (CInterfacePoint p in lstPoints)
				p.Height -= fig.TiltPlainA + fig.TiltPlainB * p.Y - fig.TiltPlainC * p.X;
			return fig;
		}
	}
	/// <summary>
	/// General linear least squares: fits y = sum A[i] * f_i(x) for the basis functions a model
	/// delegate returns, weighting each point with 1/sigma^2 (all sigmas 1 when none are given).
	/// </summary>
	public class Fitlin
	{
		private readonly double[] dblX;
		private readonly double[] dblY;
		private readonly double[] dblSigma;
		private readonly Func<double, double[]> funBasis;

		/// <summary>The fitted coefficients, one per basis function.</summary>
		public double[] A;

		public Fitlin(double[] dblX, double[] dblY, double[] dblSigma, Func<double, double[]> funBasis)
		{
			this.dblX = dblX;
			this.dblY = dblY;
			this.dblSigma = dblSigma;
			this.funBasis = funBasis;
			this.A = new double[funBasis(dblX.Length > 0 ? dblX[0] : 0).Length];
		}

		/// <summary>Basis of a sine of period 2 pi with any phase and offset: sin x, cos x, 1 (A[2] is the offset).</summary>
		public static double[] SinToApproximate(double x)
		{
			return new double[] { Math.Sin(x), Math.Cos(x), 1.0 };
		}

		/// <summary>Solves the normal equations by Gaussian elimination with partial pivoting.</summary>
		public void Fit()
		{
			int n = A.Length;
			double[,] m = new double[n, n + 1];
			for (int k = 0; k < dblX.Length; k++)
			{
				double[] f = funBasis(dblX[k]);
				double w = dblSigma == null ? 1.0 : 1.0 / (dblSigma[k] * dblSigma[k]);
				for (int i = 0; i < n; i++)
				{
					for (int j = 0; j < n; j++)
						m[i, j] += w * f[i] * f[j];
					m[i, n] += w * f[i] * dblY[k];
				}
			}
			for (int c = 0; c < n; c++)
			{
				int p = c;
				for (int r = c + 1; r < n; r++)
					if (Math.Abs(m[r, c]) > Math.Abs(m[p, c])) p = r;
				for (int j = 0; j <= n; j++) { double t = m[c, j]; m[c, j] = m[p, j]; m[p, j] = t; }
				if (Math.Abs(m[c, c]) < 1e-300)
					throw new InvalidOperationException("Fitlin: the basis functions are not independent on these points.");
				for (int r = 0; r < n; r++)
				{
					if (r == c) continue;
					double q = m[r, c] / m[c, c];
					for (int j = c; j <= n; j++)
						m[r, j] -= q * m[c, j];
				}
			}
			for (int i = 0; i < n; i++)
				A[i] = m[i, n] / m[i, i];
		}

		/// <summary>Value of the fitted function at x.</summary>
		public double CalculatePoint(double x)
		{
			double[] f = funBasis(x);
			double dblSum = 0;
			for (int i = 0; i < A.Length; i++)
				dblSum += A[i] * f[i];
			return dblSum;
		}
	}

	/// <summary>
	/// A point or direction in space that can be turned about the axes
	/// </summary>
	public class CVector
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }

		public CVector(double dblX, double dblY, double dblZ)
		{
			X = dblX;
			Y = dblY;
			Z = dblZ;
		}

		/// <summary>
		/// Turns the vector about the X axis by the angle in radians (Y towards Z)
		/// </summary>
		public void Roll(double dblRadians)
		{
			double c = Math.Cos(dblRadians), s = Math.Sin(dblRadians);
			double y = Y * c - Z * s;
			double z = Y * s + Z * c;
			Y = y;
			Z = z;
		}
	}
}
