/*
 * Holds one set of four reversal readings, A to D, and derives offsets, a height difference and a
 * parallelism value from them. Every reading starts as NaN until a caller sets it. Each Calculate
 * method turns a missing reading into a result of 0 rather than NaN. Results are stored in fields,
 * so the derived properties reflect the last Calculate call, except AngleError, which recalculates
 * on every read.
 */
using System;
using System.Data.SqlServerCe;

namespace Calsaria.Mts.Devices
{
	public class CReversalValues
	{
		#region FIELDS

		/// <summary>
		/// Starts true, so a new set counts as selected until a caller clears it.
		/// </summary>
		private bool blnSelected = true;
		private double dblValueA = Double.NaN;
		private double dblValueB = Double.NaN;
		private double dblValueC = Double.NaN;
		private double dblValueD = Double.NaN;
		private double dblOffsetValueHorizontal = Double.NaN;
		private double dblOffsetValueVertical = Double.NaN;
		private double dblHeightDifference = Double.NaN;
		private double dblAngleError = Double.NaN;

		private bool blnIsCompleted = false;

		#endregion

		#region PROPERTIES

		public bool Selected
		{
			get { return blnSelected; }
			set { blnSelected = value; }
		}

		public double ValueA
		{
			get { return dblValueA; }
			set { dblValueA = value; }
		}

		public double ValueB
		{
			get { return dblValueB; }
			set { dblValueB = value; }
		}

		public double ValueC
		{
			get { return dblValueC; }
			set { dblValueC = value; }
		}

		public double ValueD
		{
			get { return dblValueD; }
			set { dblValueD = value; }
		}
		public double OffsetValueHorizontal
		{
			get { return dblOffsetValueHorizontal; }
			set { dblOffsetValueHorizontal = value; }
		}

		public double OffsetValueVertical
		{
			get { return dblOffsetValueVertical; }
			set { dblOffsetValueVertical = value; }
		}

		public double AngleError
		{
			get { return CalculateAngleError(); }
		}

		/// <summary>
		/// Stays NaN until CalculateHeightDifference runs, because this property has no setter.
		/// </summary>
		public double HeightDifference
		{
			get { return dblHeightDifference; }
		}

		public bool IsCompleted
		{
			get { return blnIsCompleted; }
			set { blnIsCompleted = value; }
		}

		#endregion

		#region CONSTRUCTORS

		public CReversalValues(double dblAngleError)
		{
			this.dblAngleError = dblAngleError;
		}
		#endregion

		#region METHODS

		public void CalculateOffsetValueHorizontal()
		{
			if (Double.IsNaN(dblValueA) || Double.IsNaN(dblValueB))
			{
				dblOffsetValueHorizontal = 0;
				return;
			}
			// Mean of the pair: A = 4 and B = 2 give 3.
			dblOffsetValueHorizontal = (dblValueA + dblValueB) / 2;
		}

		public void CalculateOffsetValueVertical()
		{
			if (Double.IsNaN(dblValueC) || Double.IsNaN(dblValueD))
			{
				dblOffsetValueVertical = 0;
				return;
			}
			dblOffsetValueVertical = (dblValueC + dblValueD) / 2;
		}

		/// <summary>
		/// Recomputes the vertical offset from C and D on each call, so it replaces a value stored
		/// by the setter or by CalculateParallelismError.
		/// </summary>
		public double CalculateAngleError()
		{
			CalculateOffsetValueVertical();
			return dblOffsetValueVertical;
		}

		public void CalculateParallelismError()
		{
			if (Double.IsNaN(dblValueA) || Double.IsNaN(dblValueB))
			{
				dblOffsetValueVertical = 0;
				return;
			}
			// Writes into the same vertical offset field, so A = 4 and B = 2 store −2. The next
			// CalculateOffsetValueVertical call or AngleError read overwrites that value.
			dblOffsetValueVertical = dblValueB - dblValueA;
		}

		public void CalculateHeightDifference()
		{
			if (Double.IsNaN(dblValueA) || Double.IsNaN(dblValueB))
			{
				dblHeightDifference = 0;
				return;
			}
			// Half the difference: A = 4 and B = 2 give 1.
			dblHeightDifference = (dblValueA - dblValueB) / 2;
		}
		#endregion
	}
}
