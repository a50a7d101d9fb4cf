/*
 * Aligns a second measured point set to a reference line through two user-selected points, then
 * searches matched point pairs for the largest remaining height deviation. When
 * blnOnlyMaxDeviation is false, it finds a partner line through a point that shares the selected
 * points' height X/Y but differs in Z. It shifts the points of lines other than assessment-only
 * ones by the offset between the first pair. It then rotates their heights about the first
 * selected point by the difference of two slope angles, and for the listed base figures or child
 * figures moves heights so the smallest becomes zero. At every step the height axis is chosen from
 * the line type, the base figure and whether the fixed rotation angle is 0/180 or 90/270. Points
 * are changed in place, so the order shift, rotate, rebase and then compare matters, and the
 * result is left in dblMaxDeviationManualAsessment, ptMaxDeviationPointF1, ptMaxDeviationPointF2
 * and enmManualFitMaxDeviationDirection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using HelixToolkit.Wpf;
using Calsaria.Mts.Database;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Class Figure.
	/// </summary>
	public abstract partial class CFigure : CDatabase
	
	{
		#region Public Methods
		/// <summary>
		/// Calculates the manually set figure two points.
		/// </summary>
		private void CalculateManualFitTwoPoints(bool blnOnlyMaxDeviation, List<CPoint3DEx> lstSelectedPoints, List<CLine> lstLines, List<CLine> lstSelectedLines)
		{
			// When blnOnlyMaxDeviation is true the alignment is skipped and
			// dblMaxDeviationManualAsessment is not reset, so the comparison below keeps the
			// current maximum and only replaces it with a strictly larger deviation.
			if(!blnOnlyMaxDeviation)
			{
				// Both the selected line list and the selected point list must be non-empty;
				// otherwise the return leaves the method, so no deviation is searched either.
				if(lstSelectedLines.Count == 0 || lstSelectedPoints.Count == 0)
				{
					return;
				}
				// Reset before the points move so the search later in this call measures only
				// deviations of the aligned points.
				dblMaxDeviationManualAsessment = 0;
				// The first and last selected points define the fit; with a single selected point
				// both refer to the same point.
				CPoint3DEx ptFirstPointL2 = lstSelectedPoints.First();
				CPoint3DEx ptSecondPointL2 = lstSelectedPoints.Last();
				// Searches every point of lines that have steps for the first one whose rounded
				// Height.X equals either selected point's Height.X and whose rounded Height.Y
				// equals either one's Height.Y, while its rounded Height.Z differs from both; the
				// X and Y matches may come from different selected points.
				CPoint3DEx ptFirstPointL2B = lstLines.Where(x => x.Steps.Count > 0).SelectMany(x => x.GetAllPoints()).Where(x => (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(ptFirstPointL2.Height.X, MathHelper.Accuracy) || Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(ptSecondPointL2.Height.X, MathHelper.Accuracy))
												 && (Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(ptFirstPointL2.Height.Y, MathHelper.Accuracy) || Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(ptSecondPointL2.Height.Y, MathHelper.Accuracy))
												 && Math.Round(x.Height.Z, MathHelper.Accuracy) != Math.Round(ptFirstPointL2.Height.Z, MathHelper.Accuracy) && Math.Round(x.Height.Z, MathHelper.Accuracy) != Math.Round(ptSecondPointL2.Height.Z, MathHelper.Accuracy)).ToList().FirstOrDefault();
				if (ptFirstPointL2B == null)
				{
					return;
				}
				// The line of the point found above becomes the partner line whose figure later
				// decides the orientation of most axis choices.
				CLine lnLineF2 = ptFirstPointL2B.ParentStep.ParentLine;
				CLine lnLineF1 = null;
				
				// A yaw partner is compared with the first second-yaw line that has steps; any
				// other partner is compared with the first second-transversal line, or the first
				// second-longitudinal line of the listed vertical parallel and guideway base
				// figures, so lstLines order decides the winner when several match.
				if (lnLineF2.LineType == enmLineType.SecondYawLine)
				{
					lnLineF1 = lstLines.Where(x => x.Steps.Count > 0 && x.LineType == enmLineType.SecondYawLine).FirstOrDefault();
				}
				else
				{
					lnLineF1 = lstLines.Where(x => x.LineType == enmLineType.SecondTransversalLine || (x.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner && x.LineType == enmLineType.SecondLongitudinalLine)
												 || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner && x.LineType == enmLineType.SecondLongitudinalLine) || (x.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide && x.LineType == enmLineType.SecondLongitudinalLine)
												|| (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX && x.LineType == enmLineType.SecondLongitudinalLine) || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther && x.LineType == enmLineType.SecondLongitudinalLine)).FirstOrDefault();
				}
				if (lnLineF1 == null)
				{
					return;
				}
				// The reference points on lnLineF1 are found by rounded Height.X and Height.Y: the
				// first matches the partner point found above, the second matches the last
				// selected point, and both must exist or the method returns.
				CPoint3DEx ptFirstPointL1 = lnLineF1.GetAllPoints().ToList().Find(x => (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(ptFirstPointL2B.Height.X, MathHelper.Accuracy)
																					&& Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(ptFirstPointL2B.Height.Y, MathHelper.Accuracy)));
				CPoint3DEx ptSecondPointL1 = lnLineF1.GetAllPoints().ToList().Find(x => (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(ptSecondPointL2.Height.X, MathHelper.Accuracy)
																					&& Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(ptSecondPointL2.Height.Y, MathHelper.Accuracy)));
				if (ptFirstPointL1 == null || ptSecondPointL1 == null) { return; }
				// The offset uses one height axis. Transversal lines outside guideways, children
				// of side-by-side parallels and the inclined-X, single and one-above-other
				// guideways use X at fixed rotation 0 or 180 and Y otherwise. Opposed inner
				// figures, a selected yaw line or any reference or plain line in lstLines use the
				// swapped pair, and everything else uses Z. Example: a reference Height.Z of 0.012
				// and a selected Height.Z of 0.005 give a correction of 0.007.
				double dblHeightCorrection = 0;
				if (lnLineF2.LineType == enmLineType.SecondTransversalLine && lnLineF2.ParentFigure.FigureType != enmFigureType.GuideWay
												|| (lnLineF2.ParentFigure.IsChildFigure && lnLineF2.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
												|| (lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX || lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalSingle || lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther))
				{
					if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{ 
					dblHeightCorrection = ptFirstPointL1.Height.X - ptFirstPointL2.Height.X; 
					}
					else
					{
						dblHeightCorrection = ptFirstPointL1.Height.Y - ptFirstPointL2.Height.Y;
					}
				}
				else if ((lnLineF2.ParentFigure.IsChildFigure && lnLineF2.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalOppInner)
										  || (lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner) || IsYawLineSelected || lstLines.Where(x => x.LineType == enmLineType.ReferenceLine || x.LineType==enmLineType.Line).Count() > 0 )
				{

					if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{ 
					dblHeightCorrection = ptFirstPointL1.Height.Y - ptFirstPointL2.Height.Y; 
					}
					else
					{
						dblHeightCorrection = ptFirstPointL1.Height.X - ptFirstPointL2.Height.X;
					}
				}
				else
				{
					dblHeightCorrection = ptFirstPointL1.Height.Z - ptFirstPointL2.Height.Z;
				}
				// The correction is added to each point of lines other than assessment-only ones,
				// choosing the axis by each point's own line with the same tests, but always with
				// the fixed rotation of lnLineF2's figure. The reference or plain line test looks
				// at lstLines as a whole, so when such a line exists each point not caught by the
				// first test is shifted on the X/Y pair instead of Z.
				List<CPoint3DEx> calsariaPoints = lstLines.FindAll(x => x.LineType != enmLineType.AssessmentOnly).SelectMany(x => x.GetAllPoints()).ToList();
				foreach (CPoint3DEx itemB in calsariaPoints)
				{
					if (itemB.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine && itemB.ParentStep.ParentLine.ParentFigure.FigureType != enmFigureType.GuideWay
												|| (itemB.ParentStep.ParentLine.ParentFigure.IsChildFigure && itemB.ParentStep.ParentLine.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
												|| (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX || itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalSingle || itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther))
					{
						if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{ 
						itemB.Height.X += dblHeightCorrection;
						}
						else
						{
							itemB.Height.Y += dblHeightCorrection;
						}
					}
					else if ((itemB.ParentStep.ParentLine.ParentFigure.IsChildFigure && itemB.ParentStep.ParentLine.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalOppInner)
										  || (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner) || IsYawLineSelected || lstLines.Where(x => x.LineType == enmLineType.ReferenceLine || x.LineType == enmLineType.Line).Count() > 0 )
					{
						if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{
						itemB.Height.Y += dblHeightCorrection;
						}
						else
						{
							itemB.Height.X += dblHeightCorrection;
						}
					}
					else // SecondLongitudinalLine
					{
						itemB.Height.Z += dblHeightCorrection;
					}
				}
				// Each angle is Atan2 of the height difference of a point pair over the difference
				// of their own coordinates along the line; dblRotationPointY belongs to the
				// reference pair on lnLineF1 and dblRotationPointX to the selected pair. A uniform
				// offset cancels in a difference, so the shift above leaves the selected pair's
				// slope unchanged when both points were shifted on the same axis.
				double dblRotationPointY = 0;
				double dblRotationPointX = 0;
				
				// Unlike the offset test, one-above-other guideways are kept out of this branch
				// and measured along the Y coordinate in the next one.
				if (lnLineF2.LineType == enmLineType.SecondTransversalLine && lnLineF2.ParentFigure.FigureType != enmFigureType.GuideWay
												|| (lnLineF2.ParentFigure.IsChildFigure && lnLineF2.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
												|| (lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX || lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalSingle))
				{
					if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
						dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.X - ptFirstPointL1.Height.X, ptSecondPointL1.Z - ptFirstPointL1.Z);
						dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.X - ptFirstPointL2.Height.X, ptSecondPointL2.Z - ptFirstPointL2.Z);

					}
					else
					{
						dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.Y - ptFirstPointL1.Height.Y, ptSecondPointL1.Z - ptFirstPointL1.Z);
						dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.Y - ptFirstPointL2.Height.Y, ptSecondPointL2.Z - ptFirstPointL2.Z);

					}

				}
				else if (lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
				{
					dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.X - ptFirstPointL1.Height.X, ptSecondPointL1.Y - ptFirstPointL1.Y);
					dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.X - ptFirstPointL2.Height.X, ptSecondPointL2.Y - ptFirstPointL2.Y);
				}
				else if ((lnLineF2.ParentFigure.IsChildFigure && lnLineF2.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalOppInner)
										  || (lnLineF2.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner))
				{
					if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
					dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.Y - ptFirstPointL1.Height.Y, ptSecondPointL1.Z - ptFirstPointL1.Z);
					dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.Y - ptFirstPointL2.Height.Y, ptSecondPointL2.Z - ptFirstPointL2.Z);
					}
					else
					{
						dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.X - ptFirstPointL1.Height.X, ptSecondPointL1.Z - ptFirstPointL1.Z);
						dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.X - ptFirstPointL2.Height.X, ptSecondPointL2.Z - ptFirstPointL2.Z);
					}
				}
				else if(IsYawLineSelected || lstLines.Where(x => x.LineType == enmLineType.ReferenceLine || x.LineType == enmLineType.Line).Count() > 0 )
				{
					// In this branch the orientation comes from lnLineF1's figure, while the other
					// branches use lnLineF2's.
					if(lnLineF1.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF1.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
						dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.Y - ptFirstPointL1.Height.Y, ptSecondPointL1.X - ptFirstPointL1.X);
						dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.Y - ptFirstPointL2.Height.Y, ptSecondPointL2.X - ptFirstPointL2.X);
					}
					else
					{
						dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.X - ptFirstPointL1.Height.X, ptSecondPointL1.Y - ptFirstPointL1.Y);
						dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.X - ptFirstPointL2.Height.X, ptSecondPointL2.Y - ptFirstPointL2.Y);
					}
				}
				else
				{
					// Remaining lines compare Height.Z along the X coordinate at fixed rotation 0
					// or 180 and along Y otherwise.
					if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
					dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.Z - ptFirstPointL1.Height.Z, ptSecondPointL1.X - ptFirstPointL1.X);
					dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.Z - ptFirstPointL2.Height.Z, ptSecondPointL2.X - ptFirstPointL2.X);
					}
					else
					{
						dblRotationPointY = Math.Atan2(ptSecondPointL1.Height.Z - ptFirstPointL1.Height.Z, ptSecondPointL1.Y - ptFirstPointL1.Y);
						dblRotationPointX = Math.Atan2(ptSecondPointL2.Height.Z - ptFirstPointL2.Height.Z, ptSecondPointL2.Y - ptFirstPointL2.Y);
					}
				}

				// The rotation is the reference pair's slope angle minus the selected pair's.
				// Example: a reference rise of 0.01 over 1000 gives about 1e-5, and a selected
				// rise of 0.004 over 1000 gives about 4e-6, so the rotation is about 6e-6.
				double rotation = dblRotationPointY - dblRotationPointX;
				// When the reference figure's RotationAngle is 90 or -90, or exactly 270, and its
				// fixed rotation is 0 or 180, that angle converted by Angle.FromDegrees is also
				// added to the rotation.
				if(Math.Abs(lnLineF1.ParentFigure.RotationAngle) == 90 || lnLineF1.ParentFigure.RotationAngle == 270)
				{
					if(lnLineF1.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF1.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
						rotation += Angle.FromDegrees(lnLineF1.ParentFigure.RotationAngle).Value;
					}
				}
				// Heights are rotated about the first selected point: the new height is
				// sin(rotation) times the point's distance from that point along the line
				// coordinate, plus cos(rotation) times the old height. Example: a rotation of
				// 6e-6, a distance of 500 and a height of 0.02 give 0.003 + 0.02, about 0.023.
				foreach (CPoint3DEx itemB in calsariaPoints)
				{
					// Any point at the pivot's X, Y and Z coordinates keeps its height exactly; at
					// a distance of zero the formula would still scale it by cos(rotation).
					if (itemB.X == ptFirstPointL2.X && itemB.Y == ptFirstPointL2.Y && itemB.Z == ptFirstPointL2.Z) { continue; }

					// The axis and coordinate are picked with tests that mirror the angle
					// branches, but they are applied to each point's own line and figure.
					if (itemB.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine && itemB.ParentStep.ParentLine.ParentFigure.FigureType != enmFigureType.GuideWay
												|| (itemB.ParentStep.ParentLine.ParentFigure.IsChildFigure && itemB.ParentStep.ParentLine.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
												|| (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX || itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalSingle))
					{
						if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{ 
						itemB.Height.X = Math.Sin(rotation) * (itemB.Z - ptFirstPointL2.Z) + Math.Cos(rotation) * itemB.Height.X;
						}
						else
						{
							itemB.Height.Y = Math.Sin(rotation) * (itemB.Z - ptFirstPointL2.Z) + Math.Cos(rotation) * itemB.Height.Y;
						}
					}
					else if (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
					{
						itemB.Height.X = Math.Sin(rotation) * (itemB.Y - ptFirstPointL2.Y) + Math.Cos(rotation) * itemB.Height.X;
					}
					else if ((itemB.ParentStep.ParentLine.ParentFigure.IsChildFigure && itemB.ParentStep.ParentLine.ParentFigure.ParentFigure.baseFigure == enmBaseFigures.ParallelsVerticalOppInner)
										  || (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner))
					{
						if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{ 
						itemB.Height.Y = Math.Sin(rotation) * (itemB.Z - ptFirstPointL2.Z) + Math.Cos(rotation) * itemB.Height.Y;
						}
						else
						{
							itemB.Height.X = Math.Sin(rotation) * (itemB.Z - ptFirstPointL2.Z) + Math.Cos(rotation) * itemB.Height.X;
						}
					}
					else if (IsYawLineSelected || lstLines.Where(x => x.LineType == enmLineType.ReferenceLine || x.LineType == enmLineType.Line).Count() > 0 )
					{
						if(lnLineF1.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF1.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{
						itemB.Height.Y = Math.Sin(rotation) * (itemB.X - ptFirstPointL2.X) + Math.Cos(rotation) * itemB.Height.Y;
						}
						else
						{
							itemB.Height.X = Math.Sin(rotation) * (itemB.Y - ptFirstPointL2.Y) + Math.Cos(rotation) * itemB.Height.X;
						}
					}
					else // SecondLongitudinalLine
					{
						if(lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{
						itemB.Height.Z = Math.Sin(rotation) * (itemB.X - ptFirstPointL2.X) + Math.Cos(rotation) * itemB.Height.Z;
						}
						else
						{
							itemB.Height.Z = Math.Sin(rotation) * (itemB.Y - ptFirstPointL2.Y) + Math.Cos(rotation) * itemB.Height.Z;
						}
					}
				}
				//Correction of calculated figures on the ground relative to points 
				if (BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngle || BaseFigure == enmBaseFigures.SquarenessInnerAngle || BaseFigure == enmBaseFigures.SquarenessOuterAngle)
				{
					// Squareness figures move the points of the first second-line line so the
					// smallest height becomes zero: on Z when one of their parent lines is a
					// plain, reference or yaw line, otherwise on X. Example: X heights of 0.004
					// and 0.010 become 0 and 0.006. Such a line with at least one point is
					// expected, because Find returns null and Min throws on an empty list.
					List<CPoint3DEx> lstAllLine2Points = lstLines.Find(x => x.LineType == enmLineType.SecondLine).GetAllPoints();

					if (lstAllLine2Points.Select(x => x.ParentStep.ParentLine).ToList().Find(x => x.LineType == enmLineType.Line || x.LineType == enmLineType.ReferenceLine || x.LineType == enmLineType.YawLine) != null)
					{
						double dblMinZOffset = lstAllLine2Points.Min(x => x.Height.Z);
						foreach (CPoint3DEx item in lstAllLine2Points)
						{
							item.Height.Z -= dblMinZOffset;
						}
					}
					else
					{
						double dblMinXOffset = lstAllLine2Points.Min(x => x.Height.X);
						foreach (CPoint3DEx item in lstAllLine2Points)
						{
							item.Height.X -= dblMinXOffset;
						}
					}

				}
				else if (baseFigure == enmBaseFigures.GuidewayVerticalInclX)
				{
					// Inclined-X guideways rebase the same point set on X at fixed rotation 0 or
					// 180 and on Y otherwise.
					List<CPoint3DEx> lstAllLine2Points = lstLines.Find(x => x.LineType == enmLineType.SecondLine).GetAllPoints();
					if (lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
						double dblMinXOffset = lstAllLine2Points.Min(x => x.Height.X);
						foreach (CPoint3DEx item in lstAllLine2Points)
						{
							item.Height.X -= dblMinXOffset;
						}
					}
					else
					{
						double dblMinYOffset = lstAllLine2Points.Min(x => x.Height.Y);
						foreach (CPoint3DEx item in lstAllLine2Points)
						{
							item.Height.Y -= dblMinYOffset;
						}
					}
				}
				else if(baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
				{
					// Opposed inner inclined guideways use the swapped pair: Y at fixed rotation 0
					// or 180, X otherwise.
					List<CPoint3DEx> lstAllLine2Points = lstLines.Find(x => x.LineType == enmLineType.SecondLine).GetAllPoints();
					if (lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || lnLineF2.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
					{
						double dblMinXOffset = lstAllLine2Points.Min(x => x.Height.Y);
						foreach (CPoint3DEx item in lstAllLine2Points)
						{
							item.Height.Y -= dblMinXOffset;
						}
					}
					else
					{
						double dblMinYOffset = lstAllLine2Points.Min(x => x.Height.X);
						foreach (CPoint3DEx item in lstAllLine2Points)
						{
							item.Height.X -= dblMinYOffset;
						}
					}
				}
				//Figures are corrected by childfigures individually
				else if (lstChildFigures.Count > 0)
				{
					// Squareness children of the twist variants are left out; every other child is
					// rebased on its own point set.
					List<CFigure> childFigs = lstChildFigures.Where(x => x.BaseFigure != enmBaseFigures.SquarenessOuterAngleWithTwist
												 && x.BaseFigure != enmBaseFigures.SquarenessCalsariaScsAngleWithTwist
												 && x.BaseFigure != enmBaseFigures.SquarenessInnerAngleWithTwist).ToList();
					foreach (CFigure itemB in childFigs)
					{
						
						List<CPoint3DEx> lstAllLine2Points = itemB.Lines.SelectMany(x => x.GetAllPoints()).ToList();
						// Children of side-by-side parallels are rebased on X and children of
						// opposed inner parallels on Y, and the continue skips the split below.
						if (itemB.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
						{
							double dblSideBySideOffset = lstAllLine2Points.Min(x => x.Height.X);
							foreach (CPoint3DEx item in lstAllLine2Points)
							{
								item.Height.X -= dblSideBySideOffset;
							}
							continue;
						}
						else if (itemB.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner)
						{
							double dblOppInnerOffset = lstAllLine2Points.Min(x => x.Height.Y);
							foreach (CPoint3DEx item in lstAllLine2Points)
							{
								item.Height.Y -= dblOppInnerOffset;
							}
							continue;
						}
						// Other children separate support points on reference, plain or yaw lines
						// from measurement points. Measurement points are rebased on Z and support
						// points on X, each against its own minimum. Min needs at least one
						// measurement point, while the support set is checked for being empty.
						List<CPoint3DEx> lstAllSupportPoints = lstAllLine2Points.Where(x => x.ParentStep.ParentLine.LineType == enmLineType.ReferenceLine
															|| x.ParentStep.ParentLine.LineType == enmLineType.Line || x.ParentStep.ParentLine.LineType == enmLineType.YawLine).ToList();
						List<CPoint3DEx> lstAllMeasurementPoints = lstAllLine2Points.Except(lstAllSupportPoints).ToList();
						double dblOffset = lstAllMeasurementPoints.Min(x => x.Height.Z);
						foreach (CPoint3DEx item in lstAllMeasurementPoints)
						{
							item.Height.Z -= dblOffset;
						}
						if(lstAllSupportPoints.Count> 0 )
						{
							dblOffset = lstAllSupportPoints.Min(x => x.Height.X);
							foreach (CPoint3DEx item in lstAllSupportPoints)
							{
								item.Height.X -= dblOffset;
							}
						}
					}
				}
				
			}
			// The comparison runs after any alignment, and which pairing applies depends on
			// whether this figure has child figures.
			if(lstChildFigures.Count == 0)
			{
				List<CPoint3DEx> lstLine1Points = new List<CPoint3DEx>();
				
				// calsariaPoints here are the points of the second measurement, and lstLine1Points
				// are the points they are compared against.
				List<CPoint3DEx> calsariaPoints = lstLines.Where(x => x.LineType == enmLineType.SecondTransversalLine || (x.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner && x.LineType == enmLineType.SecondLongitudinalLine) || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner && x.LineType == enmLineType.SecondLongitudinalLine)


												 || (x.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide && x.LineType == enmLineType.SecondLongitudinalLine) || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX && x.LineType == enmLineType.SecondLongitudinalLine) || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther && x.LineType == enmLineType.SecondLongitudinalLine)

												  || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther && (x.LineType == enmLineType.ReferenceLine || x.LineType == enmLineType.Line))).SelectMany(x => x.GetAllPoints()).ToList();


				lstLine1Points = lstLines.Where(x => (x.LineType == enmLineType.SecondLongitudinalLine && x.ParentFigure.baseFigure != enmBaseFigures.GuidewayVerticalInclOppInner) || x.LineType == enmLineType.SecondYawLine || (x.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner && (x.LineType == enmLineType.ReferenceLine || x.LineType == enmLineType.Line))).SelectMany(x => x.GetAllPoints()).ToList();
				// Each point seeks a partner in lstLine1Points. A deviation replaces the stored
				// one only if it is strictly larger, so on ties the earliest pair in list order is
				// kept, and each new maximum also records both points and its direction.
				foreach (CPoint3DEx itemB in calsariaPoints)
				{
					enmLineType lnF2SLine = enmLineType.SecondLongitudinalLine;
					if(itemB.ParentStep.ParentLine.LineType == enmLineType.ReferenceLine) { lnF2SLine = enmLineType.SecondReferenceLine; }
					else if (itemB.ParentStep.ParentLine.LineType == enmLineType.SecondLine) { lnF2SLine = enmLineType.SecondTransversalLine; }
					// Transversal-style points select partners by rounded Height.Y at fixed
					// rotation 0 or 180 (Height.X otherwise), or by that height exactly equal to
					// the point's Height.Z. They then take the first candidate with the same
					// rounded Z coordinate.
					if (itemB.ParentStep.ParentLine.LineType == enmLineType.SecondLine && itemB.ParentStep.ParentLine.ParentFigure.FigureType != enmFigureType.GuideWay
						|| (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclX || itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalSingle || itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther))
					{
						CPoint3DEx ptF2 = null;
						if(itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{


							ptF2 = lstLine1Points.Where(x => (Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(itemB.Height.Y, MathHelper.Accuracy))
																				|| x.Height.Y == itemB.Height.Z || ((Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(itemB.Height.Y, MathHelper.Accuracy)) && (Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(itemB.Height.Z, MathHelper.Accuracy)))).ToList().Find(x => Math.Round(x.Z, MathHelper.Accuracy) == Math.Round(itemB.Z, MathHelper.Accuracy));
						}
						else
						{
							ptF2 = lstLine1Points.Where(x => (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(itemB.Height.X, MathHelper.Accuracy))
											 || x.Height.X == itemB.Height.Z || ((Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(itemB.Height.X, MathHelper.Accuracy)) && (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(itemB.Height.Z, MathHelper.Accuracy)))).ToList().Find(x => Math.Round(x.Z, MathHelper.Accuracy) == Math.Round(itemB.Z, MathHelper.Accuracy));
						}
						if (ptF2 != null)
						{
							// The deviation is measured on X at 0 or 180 and on Y at 90 or 270;
							// any other fixed rotation records nothing.
							if(itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
							{ 
							if (Math.Abs(ptF2.Height.X - itemB.Height.X) > dblMaxDeviationManualAsessment)
							{
								dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.X - itemB.Height.X);
								ptMaxDeviationPointF1 = itemB;
								ptMaxDeviationPointF2 = ptF2;
								enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.X;
							}
							}
							else if((itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle90 || itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle270))
							{
								if (Math.Abs(ptF2.Height.Y - itemB.Height.Y) > dblMaxDeviationManualAsessment)
								{
									dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.Y - itemB.Height.Y);
									ptMaxDeviationPointF1 = itemB;
									ptMaxDeviationPointF2 = ptF2;
									enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Y;
								}
							}
						}
					}
					else if (itemB.ParentStep.ParentLine.ParentFigure.baseFigure == enmBaseFigures.GuidewayVerticalInclOppInner
										  || ((itemB.ParentStep.ParentLine.LineType == enmLineType.ReferenceLine || itemB.ParentStep.ParentLine.LineType == enmLineType.Line) && IsYawLineSelected ) || lnF2SLine == enmLineType.SecondYawLine)
					{

						// Opposed inner inclined guideways, and reference or plain lines when a
						// yaw line is selected, swap the axes: the partner is found by Height.X at
						// 0 or 180 and by Height.Y otherwise, and the deviation is taken on the
						// other axis.
						CPoint3DEx ptF2 = null;
						if (itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
						{
							ptF2 = lstLine1Points.Where(x => (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(itemB.Height.X, MathHelper.Accuracy))
																				|| x.Height.X == itemB.Height.Y || ((Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(itemB.Height.X, MathHelper.Accuracy)) && (Math.Round(x.Height.X, MathHelper.Accuracy) == Math.Round(itemB.Height.Y, MathHelper.Accuracy)))).ToList().Find(x => Math.Round(x.Z, MathHelper.Accuracy) == Math.Round(itemB.Z, MathHelper.Accuracy));
						}
						else
						{
							ptF2 = lstLine1Points.Where(x => (Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(itemB.Height.Y, MathHelper.Accuracy))
																				|| x.Height.Y == itemB.Height.X || ((Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(itemB.Height.Y, MathHelper.Accuracy)) && (Math.Round(x.Height.Y, MathHelper.Accuracy) == Math.Round(itemB.Height.X, MathHelper.Accuracy)))).ToList().Find(x => Math.Round(x.Z, MathHelper.Accuracy) == Math.Round(itemB.Z, MathHelper.Accuracy));
						}
						if (ptF2 != null)
						{
							if (itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle0 || itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle180)
							{
							if (Math.Abs(ptF2.Height.Y - itemB.Height.Y) > dblMaxDeviationManualAsessment)
							{
								dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.Y - itemB.Height.Y);
								ptMaxDeviationPointF1 = itemB;
								ptMaxDeviationPointF2 = ptF2;
								enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Y;
							}
							}
							else if ((itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle90 || itemB.ParentStep.ParentLine.ParentFigure.rotationAngleFixed == enmRotationAngle.Angle270))
							{
								if (Math.Abs(ptF2.Height.X - itemB.Height.X) > dblMaxDeviationManualAsessment)
								{
									dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.X - itemB.Height.X);
									ptMaxDeviationPointF1 = itemB;
									ptMaxDeviationPointF2 = ptF2;
									enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.X;
								}
							}
						}
					}
					else // SecondLongitudinalLine
					{
						// Longitudinal points pair with the first partner at the same rounded X
						// and Y coordinates and compare Height.Z.
						CPoint3DEx ptF2 = lstLine1Points.Find(x => Math.Round(x.X, MathHelper.Accuracy) == Math.Round(itemB.X, MathHelper.Accuracy) && Math.Round(x.Y, MathHelper.Accuracy) == Math.Round(itemB.Y, MathHelper.Accuracy));
						if (ptF2 != null && Math.Abs(ptF2.Height.Z - itemB.Height.Z) > dblMaxDeviationManualAsessment)
						{
							dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.Z - itemB.Height.Z);
							ptMaxDeviationPointF1 = itemB;
							ptMaxDeviationPointF2 = ptF2;
							enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Z;
						}
					}
				}
			}
			else
			{
				// The point sets come from the grandparent figure of the first second-line line,
				// and First throws when no such line exists. Both variables use the same
				// expression, so chFigCal and chFigMea are filtered from the same child list and
				// paired by index.
				CFigure clCal1 = lstLines.Where(x => x.LineType == enmLineType.SecondLine).First().ParentFigure.ParentFigure;
				CFigure clMea1 = lstLines.Where(x => x.LineType == enmLineType.SecondLine).First().ParentFigure.ParentFigure;
				
				List<CFigure> chFigCal = clCal1.ChildFigures.Where(x=> x.BaseFigure != enmBaseFigures.SquarenessOuterAngleWithTwist && x.BaseFigure != enmBaseFigures.SquarenessInnerAngleWithTwist && x.BaseFigure != enmBaseFigures.SquarenessCalsariaScsAngleWithTwist).ToList();
				List<CFigure> chFigMea = clMea1.ChildFigures.Where(x => x.BaseFigure != enmBaseFigures.SquarenessOuterAngleWithTwist && x.BaseFigure != enmBaseFigures.SquarenessInnerAngleWithTwist && x.BaseFigure != enmBaseFigures.SquarenessCalsariaScsAngleWithTwist).ToList();
				for (int i = 0; i< chFigCal.Count; i++)
				{

					List<CPoint3DEx> clLin2PointsCal = chFigCal[i].Lines.SelectMany(x => x.GetAllPoints()).ToList();
					List<CPoint3DEx> clLin1PointsMea = chFigMea[i].Lines.SelectMany(x => x.GetAllPoints()).ToList();

					// For measuring beams without twist measurement, only second longitudinal and
					// second transversal lines take part.
					if (FigureType == enmFigureType.MeasuringBeam || FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
					{
						if (!MeasureTwist)
						{
							clLin2PointsCal = chFigCal[i].Lines.Where(x => x.LineType == enmLineType.SecondLongitudinalLine || x.LineType == enmLineType.SecondTransversalLine).SelectMany(x => x.GetAllPoints()).ToList();
							clLin1PointsMea = chFigMea[i].Lines.Where(x => x.LineType == enmLineType.SecondLongitudinalLine || x.LineType == enmLineType.SecondTransversalLine).SelectMany(x => x.GetAllPoints()).ToList();
						}
					}
					
					// Each point seeks its partner in the child with the same index and updates
					// the stored maximum only on a strictly larger deviation.
					foreach (CPoint3DEx ptF1 in clLin2PointsCal)
					{
						// For Scs squareness figures, points on second lines pair with the first
						// point at equal rounded Height.Z and equal rounded X or Y coordinate,
						// compare Height.X, and skip the checks below.
						if (clCal1.BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngleWithTwist || clCal1.BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngle)
						{

							if (ptF1.ParentStep.ParentLine.LineType == enmLineType.SecondLine)
							{
								CPoint3DEx ptF2 = clLin1PointsMea.Find(x => Math.Round(x.Height.Z, MathHelper.Accuracy) == Math.Round(ptF1.Height.Z, MathHelper.Accuracy) && (Math.Round(x.X, MathHelper.Accuracy) == Math.Round(ptF1.X, MathHelper.Accuracy) || (Math.Round(x.Y, MathHelper.Accuracy) == Math.Round(ptF1.Y, MathHelper.Accuracy))));
								if (ptF2 != null && Math.Abs(ptF2.Height.X - ptF1.Height.X) >dblMaxDeviationManualAsessment)
								{
									dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.X - ptF1.Height.X);
									ptMaxDeviationPointF1 = ptF1;
									ptMaxDeviationPointF2 = ptF2;
									enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.X;
								}
								continue;
							}

						}
						// Side-by-side parallels pair by equal rounded Height.Z alone and compare
						// Height.X; opposed inner parallels do the same on Height.Y.
						if (clCal1.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
						{
							CPoint3DEx ptF2 = clLin1PointsMea.Find(x => Math.Round(x.Height.Z, MathHelper.Accuracy) == Math.Round(ptF1.Height.Z, MathHelper.Accuracy) );
							if (ptF2 != null && Math.Abs(ptF2.Height.X - ptF1.Height.X) > dblMaxDeviationManualAsessment)
							{
								dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.X - ptF1.Height.X);
								ptMaxDeviationPointF1 = ptF1;
								ptMaxDeviationPointF2 = ptF2;
								enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.X;
							}
						}
						else if (clCal1.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner)
						{
							CPoint3DEx ptF2 = clLin1PointsMea.Find(x => Math.Round(x.Height.Z, MathHelper.Accuracy) == Math.Round(ptF1.Height.Z, MathHelper.Accuracy));
							if (ptF2 != null && Math.Abs(ptF2.Height.Y - ptF1.Height.Y) > dblMaxDeviationManualAsessment)
							{
								dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.Y - ptF1.Height.Y);
								ptMaxDeviationPointF1 = ptF1;
								ptMaxDeviationPointF2 = ptF2;
								enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Y;
							}
						}
						else // SecondLongitudinalLine
						{
							// All other figures pair by equal rounded X and Y coordinates and
							// compare Height.Z.
							CPoint3DEx ptF2 = clLin1PointsMea.Find(x => Math.Round(x.X, MathHelper.Accuracy) == Math.Round(ptF1.X, MathHelper.Accuracy) && Math.Round(x.Y, MathHelper.Accuracy) == Math.Round(ptF1.Y, MathHelper.Accuracy));
							if (ptF2 != null && Math.Abs(ptF2.Height.Z - ptF1.Height.Z) >dblMaxDeviationManualAsessment)
							{
								dblMaxDeviationManualAsessment = Math.Abs(ptF2.Height.Z - ptF1.Height.Z);
								ptMaxDeviationPointF1 = ptF1;
								ptMaxDeviationPointF2 = ptF2;
								enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Z;
							}
						}
					}
				}

			}
		}
		#endregion Public Methods
	}
}
