/*
 * Levels, lifts and assesses a measured figure made of lines of steps, each step holding two
 * points with a height. ToLinearRegressionSurface fits a plane through chosen points, subtracts it
 * from step heights, then calls LiftFigure and recalculates the bounds. The LiftFigure overloads
 * shift lines by a point. For a child of a parent with ConnectPoints set, that shift covers only
 * the lines of the connection chain naming the child, unless every part is joined. LiftTwistLine
 * aligns the middle of a twist line with the longitudinal line where they cross.
 * CalculateAssessments temporarily reassigns lstLines, FigureDevices and rotation state,
 * dispatches each assessment by type, then puts most of that state back.
 */
namespace Calsaria.Mts.Measurement
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using HelixToolkit.Wpf;
	using Support.Maths;
	using Properties;
	using Calsaria.Mts.Database;
	using Calsaria.Mts.Devices;

	public abstract partial class CFigure : CDatabase
	{
		/// <summary>
		/// Calculates the surface by approximation of minimum squares (Least squares method) and moves all lines in z-direction according to the surface.
		/// </summary>
		/// <returns></returns>
		public virtual CLinearRegression ToLinearRegressionSurface(bool blnCalculateOnlyParameters, bool blnForceCalculation)
		{
			// Without forcing, nothing is fitted or moved and the caller receives null, so a
			// caller that wants a plane must pass true.
			if (!blnForceCalculation)
			{
				return null;
			}

			//regression plane
			var objPoint3DExList = new List<CPoint3DEx>();
			// Starts as an empty string rather than null. When ConnectPoints is set but every part
			// is joined, it stays empty, so the later non-null checks pass and the recounts then
			// choose their all-parts branches.
			string strConnectionLineChain = "";
			if (ConnectPoints)
			{
				//get reference part
				int intReferenceFigureCount = ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count();
				int intPartCount = ChildFigures.Where(p => p.IsConnectionFigure == false).Count();
				// Example: three parts with two measured connection figures gives 2 == 3 - 1, so
				// all parts are used. With only one measured connection figure, only the chain
				// holding the reference figure is fitted.
				if (intReferenceFigureCount != intPartCount - 1)
				{
					var objFigReference = ChildFigures.Where(p => p.IsReferenceFigure).FirstOrDefault();
					// Find returns null when no chain holds the reference name, and that null
					// selects the all-parts fallback below.
					strConnectionLineChain = ConnectionLineChains.Find(p => p.Split(',').Contains(objFigReference.FigureName));

					if (strConnectionLineChain != null)
					{
						// Chains are comma-separated figure names. Unlike the fallback, this takes
						// every point of each named figure, measured or not, and calls
						// GetPoints(false) once per name, so a name listed twice adds its points
						// twice.
						string[] strFigures = strConnectionLineChain.Split(',');
						foreach (var strFigureName in strFigures)
						{
							objPoint3DExList.AddRange(GetPoints(false).Where(p => p.ParentStep.ParentLine.ParentFigure.FigureName == strFigureName).ToList());
						}
					}
					else
					{
						objPoint3DExList = GetPoints(false).Where(p => p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure == false && p.ParentStep.IsMeasured).ToList();
					}
				}
				else
				{
					objPoint3DExList = GetPoints(false).Where(p => p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure == false && p.ParentStep.IsMeasured).ToList();
				}
			}
			else
			{
				objPoint3DExList = GetPoints(false).Where(p => p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure == false && p.ParentStep.IsMeasured).ToList();
			}
			// Applies to every branch above: if nothing measured was found, any step that is not
			// disabled on a non-connection figure is used instead.
			if (objPoint3DExList.Count == 0)
			{
				objPoint3DExList = GetPoints(false).Where(p => p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure == false && p.ParentStep.IsDisabled == false).ToList();
			}

			double[] X;
			double[] Y;
			double[] Z;
			CLinearRegression objLinReg;

			// Only the positive direction matching an axis swaps that coordinate for the point's
			// height component. With PosZ, X and Y are positions and Z is Height.Z. With PosX, X
			// becomes Height.X. Negative and other directions keep the raw coordinates.
			X = (from point in objPoint3DExList
				 select (InclinationDirection == enmMeasurementDirection.PosX ? point.Height.X : point.X)).ToArray();
			Y = (from point in objPoint3DExList
				 select (InclinationDirection == enmMeasurementDirection.PosY ? point.Height.Y : point.Y)).ToArray();
			Z = (from point in objPoint3DExList
				 select (InclinationDirection == enmMeasurementDirection.PosZ ? point.Height.Z : point.Z)).ToArray();
			objLinReg = new CLinearRegression(X, Y, Z, objPoint3DExList.Count);

			//exit if we need the regression plane only for drawing or evaluation
			if (blnCalculateOnlyParameters)
			{
				// Returns the fitted plane without touching any height, for callers that only draw
				// or evaluate it.
				return objLinReg;
			}

			// Each corrected height becomes Height.Z - (a + b*Y - c*X), using the point's own X
			// and Y whatever InclinationDirection chose for the fit. Example: a=0.1, b=0.002,
			// c=0.001 at X=10, Y=20 subtracts 0.1+0.04-0.01 = 0.13.
			double a = objLinReg.Get_Coeff_a();
			double b = objLinReg.Get_Coeff_b();
			double c = objLinReg.Get_Coeff_c();

			// The same part count is repeated here. A null chain means no chain held the reference
			// name, so the correction falls to the all-parts branch below.
			if (ConnectPoints == true && strConnectionLineChain != null)
			{
				//get reference part
				int intReferenceFigureCount = ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count();
				int intPartCount = ChildFigures.Where(p => p.IsConnectionFigure == false).Count();
				if (intReferenceFigureCount != intPartCount - 1)
				{
					// Lines are matched by their parent figure's name being in the chain; the
					// chain is split again for every line tested.
					var objFigAssessment = lstLines.Where(p => strConnectionLineChain.Split(',').Contains(p.ParentFigure.FigureName));
					foreach (var line in objFigAssessment)
					{
						foreach (var step in line.Steps)
						{
							step.Point1.Height.Z = step.Point1.Height.Z - (float)(a + (b * step.Point1.Y) - (c * step.Point1.X));
							step.Point2.Height.Z = step.Point2.Height.Z - (float)(a + (b * step.Point2.Y) - (c * step.Point2.X));
						}
					}
				}
				else
				{
					foreach (var line in lstLines.Where(l => l.ParentFigure.IsConnectionFigure == false))
					{
						foreach (var step in line.Steps)
						{
							step.Point1.Height.Z = step.Point1.Height.Z - (float)(a + (b * step.Point1.Y) - (c * step.Point1.X));
							step.Point2.Height.Z = step.Point2.Height.Z - (float)(a + (b * step.Point2.Y) - (c * step.Point2.X));
						}
					}
				}
			}
			else
			{
				foreach (var line in lstLines.Where(l => l.ParentFigure.IsConnectionFigure == false))
				{
					foreach (var step in line.Steps)
					{
						step.Point1.Height.Z = step.Point1.Height.Z - (float)(a + (b * step.Point1.Y) - (c * step.Point1.X));
						step.Point2.Height.Z = step.Point2.Height.Z - (float)(a + (b * step.Point2.Y) - (c * step.Point2.X));
					}
				}
			}

			// With a chain, only the first figure named in it is lifted. As a child of this
			// connected figure, its LiftFigure moves the lines of every figure in its chain
			// together.
			if (ConnectPoints == true && strConnectionLineChain != null)
			{
				//get reference part
				int intReferenceFigureCount = ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count();
				int intPartCount = ChildFigures.Where(p => p.IsConnectionFigure == false).Count();
				if (intReferenceFigureCount != intPartCount - 1)
				{
					// lift the reference figure
					ChildFigures.Where(p => p.FigureName == strConnectionLineChain.Split(',').First()).First().LiftFigure();
				}
				else
				{
					// lift whole figure
					LiftFigure();
				}
			}
			else
			{
				// lift whole figure
				LiftFigure();
			}

			// Bounds are recalculated after the heights have been corrected and lifted, so they
			// follow the new values.
			CalculateFigureBounds();

			return objLinReg;
		}


		/// <summary>
		/// Changes the view mode to pitch and roll geo approximation
		/// </summary>
		/// <returns></returns>
		public virtual void ToPitchAndRollGeoApprox()
		{
			// Only the view mode field changes; no lines or assessments are recalculated.
			this.viewMode3D = enmViewMode3D.PitchAndRollGeoApprox;
		}

		/// <summary>
		/// Changes the view mode to pitch and roll with lollipop
		/// </summary>
		/// <returns></returns>
		public virtual void ToPitchAndRollLollipop()
		{
			this.viewMode3D = enmViewMode3D.PitchAndRollLollipops;
		}

		/// <summary>
		/// Changes the view mode to pitch and roll with line and twist
		/// </summary>
		/// <returns></returns>
		public virtual void ToPitchAndRollLineTwist()
		{
			this.viewMode3D = enmViewMode3D.PitchAndRollLineWithTwist;
		}

		/// <summary>
		/// Like the three setters above, this only sets the view mode field, here to blocks.
		/// </summary>
		public virtual void ToPitchAndRollBlocks()
		{
			this.viewMode3D = enmViewMode3D.PitchAndRollBlocks;
		}

		/// <summary>
		/// All figure lines are lifted to the desired inclination direction
		/// </summary>
		/// <param name="inclinationDirection"></param>
		public void LiftFigure(enmMeasurementDirection inclinationDirection)
		{
			// Positive directions use the lowest height and negative directions the highest,
			// always taking the Z component of that point. That value is placed on the axis of the
			// direction. Example: NegY puts the maximum Z height into the Y component, so only the
			// Y lift is non-zero among the components set here.
			CPoint3D minValue = FigureHelper.GetMinHeight();
			CPoint3D maxValue = FigureHelper.GetMaxHeight();
			CPoint3D liftValue = new CPoint3D();

			switch (inclinationDirection)
			{
				case enmMeasurementDirection.PosX:
					liftValue.X = minValue.Z;
					break;
				case enmMeasurementDirection.NegX:
					liftValue.X = maxValue.Z;
					break;
				case enmMeasurementDirection.PosY:
					liftValue.Y = minValue.Z;
					break;
				case enmMeasurementDirection.NegY:
					liftValue.Y = maxValue.Z;
					break;
				case enmMeasurementDirection.PosZ:
					liftValue.Z = minValue.Z;
					break;
				case enmMeasurementDirection.NegZ:
					liftValue.Z = maxValue.Z;
					break;
			}

			LiftFigure(liftValue);
		}

		/// <summary>
		/// All figure lines are lifted to the desired inclination direction
		/// </summary>
		public void LiftFigure()
		{
			// Lifts by the full minimum-height point, so each of its three components is applied
			// on its own axis.
			LiftFigure(FigureHelper.GetMinHeight());
		}

		/// <summary>
		/// All figure lines are lifted to the desired inclination direction
		/// </summary>
		/// <param name="ptValue"></param>
		public void LiftFigure(CPoint3D ptValue)
		{
			// A child of a connected parent repeats the parent's part count. If parts are not all
			// joined and a chain names this figure, the parent's lines of every figure in that
			// chain are lifted together. Otherwise only this figure's own lines move.
			if (IsChildFigure && ParentFigure.ConnectPoints)
			{
				int intReferenceFigureCount = ParentFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count();
				int intPartCount = ParentFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count();
				if (intReferenceFigureCount != intPartCount - 1)
				{
					string strConnectionLineChain = ParentFigure.ConnectionLineChains.Find(p => p.Split(',').Contains(FigureName));
					if (strConnectionLineChain != null)
					{
						foreach (var line in ParentFigure.Lines.Where(p => strConnectionLineChain.Split(',').Contains(p.ParentFigure.FigureName)).ToList())
						{
							// Each line is lifted three times, once per axis, by the matching
							// component of the point.
							line.LiftLine(ptValue.X, enmMeasurementDirection.PosX);
							line.LiftLine(ptValue.Y, enmMeasurementDirection.PosY);
							line.LiftLine(ptValue.Z, enmMeasurementDirection.PosZ);
						}
					}
					else
					{
						foreach (var line in lstLines)
						{
							line.LiftLine(ptValue.X, enmMeasurementDirection.PosX);
							line.LiftLine(ptValue.Y, enmMeasurementDirection.PosY);
							line.LiftLine(ptValue.Z, enmMeasurementDirection.PosZ);
						}
					}
				}
				else
				{
					foreach (var line in lstLines)
					{
						line.LiftLine(ptValue.X, enmMeasurementDirection.PosX);
						line.LiftLine(ptValue.Y, enmMeasurementDirection.PosY);
						line.LiftLine(ptValue.Z, enmMeasurementDirection.PosZ);
					}
				}
			}
			else
			{
				foreach (var line in lstLines)
				{
					line.LiftLine(ptValue.X, enmMeasurementDirection.PosX);
					line.LiftLine(ptValue.Y, enmMeasurementDirection.PosY);
					line.LiftLine(ptValue.Z, enmMeasurementDirection.PosZ);
				}
			}
		}

		/// <summary>
		/// Moves the twist line in z-direction according to the four point manipulation formula (for stable values). Returns position and height in mm.
		/// </summary>
		/// <returns></returns>
		public virtual STwistLiftValues LiftTwistLine(CLine objLongitudinalLine, CLine objTwistLine)
		{
			// Lifts the twist line; the three-argument overload does the work.
			return LiftTwistLine(objLongitudinalLine, objTwistLine, false);
		}

		/// <summary>
		/// Moves the twist line in z-direction according to the four point manipulation formula (for stable values). Returns position and height in mm.
		/// </summary>
		/// <returns></returns>
		public virtual STwistLiftValues LiftTwistLine(CLine objLongitudinalLine, CLine objTwistLine, bool blnCalculateOnlyHeights)
		{
			//assign twist symmetry from parent figure (if child figure of assembly)
			var objTwistSymmetry = objLongitudinalLine.ParentFigure.IsChildFigure ? objLongitudinalLine.ParentFigure.TwistSymmetry : this.twistSymmetry;

			//Search for 100% correct steps
			CStep objLongLineStep = null;
			// If no matching step is found for the symmetry, this stays 0 and the offset becomes
			// the twist line's middle height alone.
			double dblLongLineStepHeight = 0;
			switch (objTwistSymmetry)
			{
				case enmTwistSymmetry.Left:
					// Matches the last step whose start or end X, rounded to 3 decimals, equals
					// the twist location X or that X plus 0.001, which allows one thousandth of
					// slack.
					objLongLineStep = objLongitudinalLine.Steps.LastOrDefault(s => Math.Round(s.Point1.X, 3, MidpointRounding.AwayFromZero) == Math.Round(objTwistLine.LineLocation.X, 3, MidpointRounding.AwayFromZero) ||
						 Math.Round(s.Point2.X, 3, MidpointRounding.AwayFromZero) == Math.Round(objTwistLine.LineLocation.X, 3, MidpointRounding.AwayFromZero) ||
						 Math.Round(s.Point1.X, 3, MidpointRounding.AwayFromZero) == Math.Round(objTwistLine.LineLocation.X + 0.001, 3, MidpointRounding.AwayFromZero) ||
						 Math.Round(s.Point2.X, 3, MidpointRounding.AwayFromZero) == Math.Round(objTwistLine.LineLocation.X + 0.001, 3, MidpointRounding.AwayFromZero));
					if (objLongLineStep != null)
					{
						// Uses the step's end height when the twist line is the last line in its
						// measurement direction, else its start height.
						dblLongLineStepHeight = objTwistLine.IsLastLineInDirection(objTwistLine.MeasurementDirection) ? objLongLineStep.Point2.Height.Z : objLongLineStep.Point1.Height.Z;
					}

					break;

				case enmTwistSymmetry.Center:
					// Takes the first step whose X range spans the twist location and averages its
					// two heights.
					objLongLineStep = objLongitudinalLine.Steps.FirstOrDefault(s => s.Point1.X <= objTwistLine.LineLocation.X && s.Point2.X >= objTwistLine.LineLocation.X);
					if (objLongLineStep != null)
					{
						dblLongLineStepHeight = (objLongLineStep.Point2.Height.Z + objLongLineStep.Point1.Height.Z) / 2;
					}

					break;

				case enmTwistSymmetry.Right:
					// The end X is compared with the location after rounding to 3 decimals.
					objLongLineStep = objLongitudinalLine.Steps.FirstOrDefault(s => Math.Round(s.Point2.X, 3, MidpointRounding.AwayFromZero) == Math.Round(objTwistLine.LineLocation.X, 3, MidpointRounding.AwayFromZero));
					if (objLongLineStep != null)
					{
						dblLongLineStepHeight = objLongLineStep.Point2.Height.Z;
					}

					break;
			}

			// Picks the step or steps at the middle of the twist line. Six steps: 3.0 has no
			// fraction, so the offset is 0.5 and steps Round(2.5)=3 and Round(3.5)=4 are used,
			// averaging step 3's end with step 4's start. Five steps: 2.5 gives offset 0, so step
			// 3 is used on both sides, averaging its end and start.
			float fltLineCenter = (objTwistLine.Steps.Count / 2f);
			float fltTwistCenterOffset = ((fltLineCenter % 1) == 0.5) ? 0 : 0.5f;
			var objTwistLineStepMinus = objTwistLine.Steps.First(s => s.StepNumberInLine == (short)Math.Round(((objTwistLine.Steps.Count / 2f) - fltTwistCenterOffset), 0, MidpointRounding.AwayFromZero));
			var objTwistLineStepPlus = objTwistLine.Steps.First(s => s.StepNumberInLine == (short)Math.Round(((objTwistLine.Steps.Count / 2f) + fltTwistCenterOffset), 0, MidpointRounding.AwayFromZero));
			double dblTwistLineStepHeight = (objTwistLineStepMinus.Point2.Height.Z + objTwistLineStepPlus.Point1.Height.Z) / 2;

			//Calculate offset and lift line.
			double dblOffset = dblTwistLineStepHeight - dblLongLineStepHeight;

			// With blnCalculateOnlyHeights set, the line is left as it is, but both heights are
			// still returned.
			if (blnCalculateOnlyHeights == false)
			{
				objTwistLine.LiftLine(dblOffset);
			}

			return new STwistLiftValues(dblLongLineStepHeight, dblTwistLineStepHeight);
		}

		#region Calculate Line Geometry Based
		protected virtual void CalculateMaxErrorSelectedLine(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
		{
			// Stays NaN when no line is selected, and the value is added to the assessment either
			// way.
			double dblResult = double.NaN;
			var objSelectedLine = this.Lines.FirstOrDefault(l => l.IsSelected);
			if (objSelectedLine != null)
			{
				// Only the first selected line is used; the result is its height range, maximum
				// minus minimum.
				dblResult = objSelectedLine.GetMaxHeight() - objSelectedLine.GetMinHeight();
			}

			objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation(), dblResult));
		}
		#endregion

		/// <summary>
		/// Moves the whole figure
		/// </summary>
		/// <param name="ptPanValueLongitudinal"></param>
		/// <param name="ptPanValueTransversal"></param>
		public virtual void PanFigure(CPoint3D ptPanValueLongitudinal, CPoint3D ptPanValueTransversal)
		{
			// Longitudinal and transversal lines each get their own pan vector; lines with any
			// other direction are not moved.
			foreach (var line in lstLines)
			{
				switch (line.Direction)
				{
					case enmDirection.Longitudinal:
						line.PanLine(ptPanValueLongitudinal);
						break;

					case enmDirection.Transversal:
						line.PanLine(ptPanValueTransversal);
						break;
				}
			}
		}

		/// <summary>
		/// Moves the whole figure
		/// </summary>
		/// <param name="dblA"></param>
		/// <param name="dblB"></param>
		/// <param name="dblC"></param>
		public virtual void PanFigure(double dblA, double dblB, double dblC)
		{
			// Applies the same plane correction as the regression leveling, Z - (A + B*Y - C*X),
			// to every line including connection figure lines. Example: A=0, B=0, C=0.01 at X=50
			// subtracts -0.5, raising that height by 0.5.
			foreach (var line in lstLines)
			{
				foreach (var step in line.Steps)
				{
					step.Point1.Height.Z = step.Point1.Height.Z - (float)(dblA + (dblB * step.Point1.Y) - (dblC * step.Point1.X));
					step.Point2.Height.Z = step.Point2.Height.Z - (float)(dblA + (dblB * step.Point2.Y) - (dblC * step.Point2.X));
				}
			}
		}

		/// <summary>
		/// Recalculates the figure assessments with the set assessment method
		/// </summary>
		public void CalculateAssessments()
		{
			// Uses the assessment method already stored on this figure.
			CalculateAssessments(assessmentMethod);
		}


		/// <summary>
		/// Recalculates the figure assessments.
		/// </summary>
		/// <param name="assessmentMethod"></param>
		public void CalculateAssessments(enmAssessmentMethod assessmentMethod)
		{
			CTrace.TraceStartMethod(assessmentMethod);
			var objFigureHelper = new CFigureHelper(this);

			//forward assessment method to child figures
			this.assessmentMethod = assessmentMethod;
			foreach (var figure in lstChildFigures)
			{
				figure.assessmentMethod = assessmentMethod;
			}

			if (assessmentMethod == enmAssessmentMethod.None ||
				lstAssessmentMethods.Count == 0)
			{
				return;
			}

			// A copy of the device list is kept because second-figure assessments replace
			// FigureDevices below; it is put back at the end for merged or compared figures.
			var lstFigureDevicesCopy = new CFigureDeviceList();
			lstFigureDevicesCopy.AddRange(lstFigureDevices);
			// First and second figure lines are split so merged figures can be made absolute and
			// assessed per measurement. lstAllLines keeps both, first lines first.
			var lstCurrentLines = lstLines.Where(p => p.IsSecondFigureLine == false).ToList();
			var lstSecondLines = lstLines.Where(p => p.IsSecondFigureLine).ToList();
			var lstAllLines = new List<CLine>();
			lstAllLines.AddRange(lstCurrentLines);
			lstAllLines.AddRange(lstSecondLines);

			if (IsFigureCompared)
			{
				// A compared figure is assessed on its children's lines instead of its own.
				lstLines = this.ChildFigures.SelectMany(p => p.Lines).ToList();
			}

			// Connection figure lines are dropped, so no assessment below sees them.
			lstLines = lstLines.Where(p => p.ParentFigure.IsConnectionFigure == false).ToList();

			// Dealing with rotated child figures
			if (ConnectPoints == false)
			{
				var rotatedChildFigures = lstChildFigures.Where(p => p.IsConnectionFigure == false);
				foreach (var item in rotatedChildFigures)
				{
					if (item.IsMeasured)
					{
						item.CalculateAssessments(assessmentMethod);
					}
				}
			}
			else
			{
				var rotatedChildFigures = lstChildFigures.Where(p => p.IsConnectionFigure == false);
				foreach (var item in rotatedChildFigures)
				{
					if (item.RotationAngle != 0)
					{
						item.TransformFigure(true);
						item.RotateFigure(true);
					}
					item.ToAbsolute();
					if (item.RotationAngle != 0)
					{
						item.RotateFigure();
						item.TransformFigure();
					}
				}
			}
			// Rotation of this figure, unless compared, and of every rotated child is removed
			// here. It is reapplied after the assessments in the reverse order, RotateFigure then
			// TransformFigure.
			if (ConnectPoints == false)
			{
				if (this.RotationAngle != 0 && blnIsFigureCompared == false)
				{
					TransformFigure(true);
					RotateFigure(true);
				}

				foreach (var item in lstChildFigures)
				{
					if (item.RotationAngle != 0)
					{
						item.TransformFigure(true);
						item.RotateFigure(true);
					}
				}
			}

			//Calculate assessment in absolute position
			if (blnIsFigureMerged == true)
			{
				//First lines
				for (int i = 0; i <= 1; i++)
				{
					if (i == 0)
					{
						lstLines = lstCurrentLines;
					}
					else
					{
						lstLines = lstSecondLines;
					}

					if (lstLines.Count != 0)
					{
						ToAbsolute();
					}
				}
				lstLines = lstAllLines;
			}
			else
			{
				ToAbsolute();
				if (IsFigureCompared)
				{
					foreach (var childFigure in this.ChildFigures)
					{
						childFigure.ToAbsolute();
					}
				}
			}

			//Recalculate assessments
			foreach (var objAssessment in lstAssessments)
			{
				// if connect points is true we remove the assessments for coplanarity and vertical deflection
				// to avoid calculation of assessments that are inside one other figure
				if (ConnectPoints == true &&
					(objAssessment.AssessmentType == enmAssessmentType.Coplanarity ||
					objAssessment.AssessmentType == enmAssessmentType.VerticalDeflection))
				{
					continue;
				}

				// Coplanarity grid, circle and line figures without connected points skip flatness
				// and vertical deflection. A line with twist and no longitudinal line computes
				// only parallelism. With a longitudinal line but no comparison, it skips
				// parallelism.
				if (((BaseFigure == enmBaseFigures.CoplanarityTwoCircles ||
					BaseFigure == enmBaseFigures.CoplanarityTwoGrids ||
					BaseFigure == enmBaseFigures.CoplanarityThreeGrids ||
					BaseFigure == enmBaseFigures.CoplanarityFourGrids ||
					BaseFigure == enmBaseFigures.CoplanarityFiveGrids ||
					BaseFigure == enmBaseFigures.CoplanaritySixGrids ||
					BaseFigure == enmBaseFigures.Line) && ConnectPoints == false && (objAssessment.AssessmentType == enmAssessmentType.Flatness || objAssessment.AssessmentType == enmAssessmentType.VerticalDeflection)) ||
					(BaseFigure == enmBaseFigures.LineWithTwist && this.MeasureLongitudinalLine == false && objAssessment.AssessmentType != enmAssessmentType.Parallelism) ||
					(BaseFigure == enmBaseFigures.LineWithTwist && this.MeasureLongitudinalLine == true && this.IsFigureCompared == false && objAssessment.AssessmentType == enmAssessmentType.Parallelism))
				{
					continue;
				}

				// Old results and the associated line are cleared, so an assessment that no case
				// below fills ends up empty.
				objAssessment.AssessmentValues.Clear();
				objAssessment.AssociatedLine = null;
				// For merged figures each assessment sees only its own measurement's lines. An
				// assessment with no lines in its set stays cleared, and lstLines keeps the last
				// set chosen until it is reset after the loop.
				if (blnIsFigureMerged)
				{
					if (objAssessment.IsSecondFigureAssessment == false)
					{
						lstLines = lstCurrentLines;
					}
					else
					{
						lstLines = lstSecondLines;
					}

					if (lstLines.Count == 0)
					{
						continue;
					}
				}

				// When composing a beam out of two states and compare the two
				// we need to set the used figure devices as well, otherwise we would read the asset database
				// on calculating the assessments
				if (objAssessment.IsSecondFigureAssessment)
				{
					// Uses the devices stored on the assessment, so the second measurement is
					// assessed with its own devices.
					this.FigureDevices = objAssessment.FigureDevices;

					// First-measurement line types are mapped to their second variants and written
					// back into the assessment. On a later run the mapped type is not listed here,
					// so it stays as it is.
					enmLineType objLineType = enmLineType.Unknown;
					switch (objAssessment.LineType)
					{
						case enmLineType.Line:
							objLineType = enmLineType.SecondLongitudinalLine;
							break;

						case enmLineType.TwistLine:
							objLineType = enmLineType.SecondTwistLine;
							break;

						case enmLineType.ReferenceLine:
							objLineType = enmLineType.SecondReferenceLine;
							break;

						case enmLineType.SecondLine:
							objLineType = enmLineType.SecondTransversalLine;
							break;

						case enmLineType.GridLine:
							objLineType = enmLineType.SecondGridLine;
							break;

						case enmLineType.CircleLine:
							objLineType = enmLineType.SecondCircleLine;
							break;

						case enmLineType.MultiAxisStepLine:
							objLineType = enmLineType.SecondMultiAxisLine;
							break;

						case enmLineType.YawLine:
							objLineType = enmLineType.SecondYawLine;
							break;

						case enmLineType.RollLine:
							objLineType = enmLineType.SecondRollLine;
							break;

						case enmLineType.PitchLine:
							objLineType = enmLineType.SecondPitchLine;
							break;
					}

					if (objLineType != enmLineType.Unknown)
					{
						objAssessment.LineType = objLineType;
					}
				}

				//Calculate assessments
				switch (objAssessment.AssessmentType)
				{
					// Straightness is split by measurement direction; a direction not listed
					// leaves the assessment empty.
					case enmAssessmentType.Straightness:
						switch (objAssessment.MeasurementDirection)
						{
							case enmMeasurementDirection.Unknown:
								CalculateStraightness(objAssessment);
								break;

							case enmMeasurementDirection.PosX:
							case enmMeasurementDirection.NegX:
								CalculateStraightnessX(objAssessment);
								break;

							case enmMeasurementDirection.PosY:
							case enmMeasurementDirection.NegY:
								CalculateStraightnessY(objAssessment);
								break;

							case enmMeasurementDirection.PosZ:
							case enmMeasurementDirection.NegZ:
								CalculateStraightnessZ(objAssessment);
								break;

							case enmMeasurementDirection.PosDiagonal:
							case enmMeasurementDirection.NegDiagonal:
								CalculateStraightnessDiagonal(objAssessment);
								break;

							case enmMeasurementDirection.Circular:
								CalculateStraightnessCircular(objAssessment);
								break;

							case enmMeasurementDirection.Radial:
								CalculateStraightnessRadial(objAssessment);
								break;
						}

						break;

					case enmAssessmentType.Flatness:
						CalculateFlatness(objAssessment);
						break;

					case enmAssessmentType.ClosingError:
						CalculateClosingError(objAssessment);
						break;

					case enmAssessmentType.CorrectionIndex:
						CalculateCorrectionIndex(objAssessment);
						break;

					case enmAssessmentType.SelectedLineStraightness:
						CalculateMaxErrorSelectedLine(objAssessment, assessmentMethod);
						break;

					case enmAssessmentType.Parallelism:
						CalculateParallelism(objAssessment, assessmentMethod);
						break;

					case enmAssessmentType.Squareness:
						CalculateSquareness(objAssessment);
						break;

					// Pitch and roll share one calculation.
					case enmAssessmentType.Pitch:
						CalculatePitchRoll(objAssessment);
						break;

					case enmAssessmentType.Roll:
						CalculatePitchRoll(objAssessment);
						break;

					case enmAssessmentType.Yaw:
						CalculateYaw(objAssessment);
						break;

					case enmAssessmentType.AlignmentHelp:
						CalculateAlignmentHelp(objAssessment);
						break;

					case enmAssessmentType.VerticalDeflection:
						CalculateVerticalDeflection(objAssessment);
						break;

					case enmAssessmentType.Coplanarity:
						CalculateCoplanarity(objAssessment, assessmentMethod);
						break;

					case enmAssessmentType.FlatnessQuality:
						CalculateFlatnessQuality(objAssessment);
						break;

					case enmAssessmentType.ObjectInclination:
						CalculateObjectInclination(objAssessment);
						break;

					case enmAssessmentType.HighestPoint:
						CalculateHighestPoint(objAssessment);
						break;

					case enmAssessmentType.LowestPoint:
						CalculateLowestPoint(objAssessment);
						break;
				}

				// For merged figures, second-measurement assessments get their own result image,
				// chosen by type or by a name equal to the translated text.
				if (blnIsFigureMerged == true && objAssessment.IsSecondFigureAssessment == true)
				{
					if (objAssessment.AssessmentType == enmAssessmentType.Straightness || objAssessment.AssessmentName == Translation.txt_straightness)
					{
						objAssessment.Image = Resources.img_result_straightness_second_measurement;
					}
					else if (objAssessment.AssessmentType == enmAssessmentType.Parallelism || objAssessment.AssessmentName == Translation.txt_parallelism)
					{
						objAssessment.Image = Resources.img_result_parallelism_second_measurement;
					}
					else if (objAssessment.AssessmentType == enmAssessmentType.Flatness || objAssessment.AssessmentName == Translation.txt_flatness)
					{
						objAssessment.Image = Resources.img_result_flatness_second_measurement;
					}
					else if (objAssessment.AssessmentType == enmAssessmentType.Squareness || objAssessment.AssessmentName == Translation.txt_squareness)
					{
						objAssessment.Image = Resources.img_result_squareness_second_measurement;
					}
					else if (objAssessment.AssessmentType == enmAssessmentType.Pitch || objAssessment.AssessmentType == enmAssessmentType.Roll || objAssessment.AssessmentType == enmAssessmentType.Yaw)
					{
						objAssessment.Image = Resources.img_pitch_second_figure_32;
					}
				}
			}

			//Recalculate relative position
			if (blnIsFigureCompared == false)
			{
				// A compared figure keeps the child lines gathered above, while others return to
				// every line, including connection figure lines, that the figure held on entry.
				lstLines = lstAllLines;
			}

			if (blnIsFigureMerged == true || blnIsFigureCompared == true)
			{
				this.lstFigureDevices = lstFigureDevicesCopy;
			}

			// Restores the rotation removed before assessing, for the same figures and in the
			// reverse order.
			if (ConnectPoints == false)
			{
				if (this.RotationAngle != 0 && blnIsFigureCompared == false)
				{
					RotateFigure();
					TransformFigure();
				}

				foreach (var item in lstChildFigures)
				{
					if (item.RotationAngle != 0)
					{
						item.RotateFigure();
						item.TransformFigure();
					}
				}
			}

			objFigureHelper.Dispose();
			objFigureHelper = null;

			// Size and bounds are recalculated after the lines are back in their relative, rotated
			// position.
			CalculateSizeAndBounds();
			CTrace.TraceEndMethod();
		}
	}
}
