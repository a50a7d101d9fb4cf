/*
 * Draws measurement markers and assessment indicators into the 3D figure view held in mvFigure.
 * DrawStepEndCap puts a black sphere at each end of a step, with an optional falling line and a
 * billboard value label built by DrawPointValue. It records each drawn point in a caller-owned
 * list, so a point shared by neighbouring steps is drawn only once. DrawAssessmentObjects rebuilds
 * one arrow per line-bound assessment and stores it on the assessment so the next redraw can
 * remove it. DrawClosingErrorObjects marks the largest height spread between points sharing X and
 * Y with two arrows. All of them read shared fields such as ptMaxPosition, dblAssessmentFactor and
 * fig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Point = System.Drawing.Point;
using System.Windows.Media;
using Calsaria.Mts;
using System.Windows;
using System.Windows.Controls;
using Brushes = System.Windows.Media.Brushes;
using System.Reflection;

namespace Calsaria.Mts.Measurement
{
	public partial class CFigureDrawer3D
	{
		/// <summary>
		/// Draws both end points of one step, judging pt1 at nStepCount and pt2 at nStepCount + 1;
		/// since nStepCount is passed by value, the increment below does not reach the caller.
		/// </summary>
		private void DrawStepEndCap(LinesVisual3D lvStep, CStep stp, Point3D pt1, Point3D pt2, List<Point3D> lstDrawenPoints, enmMeasurementDirection inclinationDirection, int nStepCount)
		{
			if (fig.FigureType == enmFigureType.PitchAndRoll)
				return;

			// Scale comes from half the sum of the maximum coordinates, e.g. (1000, 500, 300)
			// gives 900 and a sphere radius of 1.8.
			double dblMaxDistance = (ptMaxPosition.X + ptMaxPosition.Y + ptMaxPosition.Z) / 2d;

			//radius of measurement points
			double dblRadiusSphere = dblMaxDistance * 0.002;
			//height of point values above the measurement points
			double dblHeight = 0;
			// Upper limit of points that are all marked; above it markers are thinned out.
			int pointCount = Config.MeasurementLayout.MaxPointCountForDrawingPointValues;

			// A point already in lstDrawenPoints is skipped, so an end shared by two steps gets
			// one sphere and one label.
			if (!lstDrawenPoints.Exists(pt => pt.Equals(pt1)))
			{
				// Draws every point when the step total fits the limit; otherwise, e.g. 500 steps
				// with a limit of 100, only every 5th count (integer division) on Angle figures or
				// the first of fewer than three figures; max and min height points are drawn
				// regardless.
				if (intTotalSteps <= pointCount ||
					(nStepCount % (intTotalSteps / pointCount) == 0 &&
					(stp.ParentLine.ParentFigure.AngleType == enmAngleType.Angle ||
					(lstAllFigures.Count < 3 && stp.ParentLine.ParentFigure == lstAllFigures.First()))) || //("Two" figures have the angle type "Line")
					(ptMaxHeight.Equals(pt1) || lstMaxHeightPoints.Where(p => p.Equals(pt1)).Count() > 0 || lstMinHeightPoints.Where(p => p.Equals(pt1)).Count() > 0)) //draw when this step is a min or max height step
				{
					EllipsoidVisual3D ev = new EllipsoidVisual3D();
					ev.RadiusX = ev.RadiusY = ev.RadiusZ = dblRadiusSphere;
					ev.Material = Materials.Black;
					ev.Center = pt1;

					lvStep.Children.Add(ev);
					//draw falling line
					if (!fig.IsFigureMerged && !fig.IsFigureCompared)
					{
						// The falling line is left out for merged or compared figures.
						DrawFallingLine(stp.Point1, pt1, inclinationDirection);
					}

					//draw point value
					if (blnDrawPointValues && fig.DrawPointValues)
						lvStep.Children.Add(DrawPointValue(stp.Point1, pt1, dblHeight, inclinationDirection));

					// Recording the point here is what lets the check above catch it on the next
					// step.
					lstDrawenPoints.Add(pt1);
				}
			}
			nStepCount++;

			// Same test as for pt1, now with the incremented count.
			if (!lstDrawenPoints.Exists(pt => pt.Equals(pt2)))
			{
				if (intTotalSteps <= pointCount ||
					(nStepCount % (intTotalSteps / pointCount) == 0 &&
					(stp.ParentLine.ParentFigure.AngleType == enmAngleType.Angle ||
					(lstAllFigures.Count < 3 && stp.ParentLine.ParentFigure == lstAllFigures.First()))) || //("Two" figures have the angle type "Line")
					(ptMaxHeight.Equals(pt2) || lstMaxHeightPoints.Where(p => p.Equals(pt2)).Count() > 0 || lstMinHeightPoints.Where(p => p.Equals(pt2)).Count() > 0))
				{
					EllipsoidVisual3D ev = new EllipsoidVisual3D();
					ev.RadiusX = ev.RadiusY = ev.RadiusZ = dblRadiusSphere;
					ev.Material = Materials.Black;
					ev.Center = pt2;

					lvStep.Children.Add(ev);
					//draw falling line
					if (!fig.IsFigureMerged && !fig.IsFigureCompared)
					{
						DrawFallingLine(stp.Point2, pt2, inclinationDirection);
					}

					//draw point value
					if (blnDrawPointValues && fig.DrawPointValues)
						lvStep.Children.Add(DrawPointValue(stp.Point2, pt2, dblHeight, inclinationDirection, VerticalAlignment.Center));
					lstDrawenPoints.Add(pt2);
				}
			}
		}

		/// <summary>
		/// Convenience overloads that default the relative height to 0 and the vertical alignment
		/// to Center.
		/// </summary>
		private ContainerUIElement3D DrawPointValue(CPoint3DEx pt, Point3D ptLocation, enmMeasurementDirection inclinationDirection)
		{
			return DrawPointValue(pt, ptLocation, 0, inclinationDirection, VerticalAlignment.Center);
		}

		private ContainerUIElement3D DrawPointValue(CPoint3DEx pt, Point3D ptLocation, enmMeasurementDirection inclinationDirection, VerticalAlignment verticalAlignment)
		{
			return DrawPointValue(pt, ptLocation, 0, inclinationDirection, verticalAlignment);
		}

		private ContainerUIElement3D DrawPointValue(CPoint3DEx pt, Point3D ptLocation, double dblRelativeHeight, enmMeasurementDirection inclinationDirection)
		{
            return DrawPointValue(pt, ptLocation, dblRelativeHeight, inclinationDirection, VerticalAlignment.Center);
		}

		/// <summary>
		/// Builds a clickable billboard label showing the point's value along the inclination
		/// direction, registers it in lstBillboardTextVisuals and links it back to the point.
		/// </summary>
		private ContainerUIElement3D DrawPointValue(CPoint3DEx pt, Point3D ptLocation, double dblRelativeHeight, enmMeasurementDirection inclinationDirection, VerticalAlignment verticalAlignment)
		{
			// Here the scale uses a third of the coordinate sum, unlike the half used in
			// DrawStepEndCap.
			double dblMaxDistance = (ptMaxPosition.X + ptMaxPosition.Y + ptMaxPosition.Z) / 3d;
			//height of point values above the measurement points
			double dblHeight = dblMaxDistance * 0.005;

			Point3D ptLocationTop = new Point3D(ptLocation.X, ptLocation.Y - (dblHeight), ptLocation.Z);

			Brush brush = GetPointValueBrush(inclinationDirection);

			double dblPointValue = GetPointValue(pt, inclinationDirection, dblRelativeHeight);

			// When any line of the figure is compared, the label shows the magnitude only.
			if (fig.Lines.Where(p => p.IsCompared).Count() > 0)
			{
				dblPointValue = Math.Abs(dblPointValue);
			}

			// Geometry measurements use the assessment unit format, all others the angle unit
			// format.
			string strFormat = fig.IsGeometryMeasurement ? CMeasurement.AssessmentUnitFormat.FormatString : CMeasurement.AngleUnitFormat.FormatString;

			string strValue = dblPointValue.ToString(strFormat);

			ContainerUIElement3D cs3d = new ContainerUIElement3D();

			// The click handler is attached to the container, which is also set as the label's
			// ParentContainer.
			cs3d.MouseDown += ce_MouseDown;

			BillboardTextVisual3DEx bt3D = new BillboardTextVisual3DEx();

			bt3D.Text = strValue;
			bt3D.Position = ptLocation;
			bt3D.FontSize = 24;
			bt3D.FontFamily = new FontFamily("Arial");
			bt3D.FontWeight = FontWeights.Normal;
			bt3D.BorderBrush = brush;
			bt3D.BorderThickness = new Thickness(0.75);
			bt3D.Background = Brushes.White;
			bt3D.Foreground = brush;
			bt3D.VerticalAlignment = verticalAlignment;
			bt3D.HorizontalAlignment = HorizontalAlignment.Center;
			bt3D.ParentContainer = cs3d;
			bt3D.DepthOffset = 0.01;
			bt3D.MaterialType = MaterialType.Diffuse;

			cs3d.Children.Add(bt3D);
			lstBillboardTextVisuals.Add(bt3D);


			// The label is stored on the point under the axis of the direction's Abs form, so one
			// point can carry separate X, Y and Z labels.
			switch (inclinationDirection.Abs())
			{
				case enmMeasurementDirection.PosX:
					pt.PointValue3DX = bt3D;
					break;
				case enmMeasurementDirection.PosY:
					pt.PointValue3DY = bt3D;
					break;
				case enmMeasurementDirection.PosZ:
					pt.PointValue3DZ = bt3D;
					break;
			}

			// In Wobble2D mode each call adds fig.SineOffset to the point's height Z, so drawing a
			// label changes the point's data.
			if (fig.ViewMode3D == enmViewMode3D.Wobble2D)
				pt.Height.Z += fig.SineOffset;

			return cs3d;
		}

		/// <summary>
		/// Both the figure and each child are drawn with blnIsMainFigure set to true, so they get
		/// direction colours.
		/// </summary>
		private void DrawAssessmentObjects()
		{
			DrawAssessmentObjects(fig, true);

			foreach (CFigure cFig in fig.ChildFigures)
			{
				DrawAssessmentObjects(cFig, true);
			}
		}

		/// <summary>
		/// Removes the figure's previous assessment arrows, then creates a new arrow for each
		/// assessment that has an associated line.
		/// </summary>
		private void DrawAssessmentObjects(CFigure fig, bool blnIsMainFigure)
		{
			foreach (CAssessment item in fig.Assessments)
			{
				// Without this removal a redraw would leave the old arrows in mvFigure next to the
				// new ones.
				mvFigure.Children.Remove(item.UIelement);
			}

			foreach (CAssessment asm in fig.Assessments)
			{
				if (asm.AssociatedLine != null)
				{
					CLine l = asm.AssociatedLine;
					CStep stp = l.Steps.FirstOrDefault(s => s.IsVisible && !s.IsDisabled);

					// This returns from the whole method, so the remaining assessments of this
					// figure get no arrow.
					if (stp == null)
						return;

					var ev = new ArrowVisual3D();

					// Tail offset for the high and low point arrows: 0.4 of the step distance,
					// doubled to 0.8 below.
					double StepDiamater = l.StepDistance * 0.4;

					// Arrow thickness is 2% of the average object size, e.g. 300, 200, 100 gives
					// 200 and a diameter of 4.
					double dblAverageSize = (fig.ObjectSize.Length + fig.ObjectSize.Width + fig.ObjectSize.Height) / 3d;

					double dblDiameter = dblAverageSize * 0.02;

					if (blnIsMainFigure)
					{
						switch (l.MeasurementDirection.Abs())
						{
							case enmMeasurementDirection.PosX:
								// Alpha 80 makes the arrow translucent; second-figure assessments
								// of a child in a merged parent use opaque DarkOrange instead.
								DiffuseMaterial difMatRed = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(80, System.Windows.Media.Colors.Red.R, System.Windows.Media.Colors.Red.G, System.Windows.Media.Colors.Red.B)));
								if (asm.IsSecondFigureAssessment && fig.IsChildFigure && fig.ParentFigure.IsFigureMerged)
								{
									difMatRed = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Colors.DarkOrange));
								}
								ev.Material = ev.BackMaterial = difMatRed;
								break;
							case enmMeasurementDirection.PosY:
								DiffuseMaterial difMatBlue = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(80, System.Windows.Media.Colors.Blue.R, System.Windows.Media.Colors.Blue.G, System.Windows.Media.Colors.Blue.B)));
								if (asm.IsSecondFigureAssessment && fig.IsChildFigure && fig.ParentFigure.IsFigureMerged)
								{
									difMatBlue = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Colors.DarkOrange));
								}
								ev.Material = ev.BackMaterial = difMatBlue;
								break;
							case enmMeasurementDirection.PosZ:
								DiffuseMaterial difMatGreen = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(80, System.Windows.Media.Colors.Green.R, System.Windows.Media.Colors.Green.G, System.Windows.Media.Colors.Green.B)));
								if (asm.IsSecondFigureAssessment && fig.IsChildFigure && fig.ParentFigure.IsFigureMerged)
								{
									difMatGreen = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Colors.DarkOrange));
								}
								ev.Material = ev.BackMaterial = difMatGreen;
								break;
						}
					}
					else
					{
						DiffuseMaterial difMatYellow = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(80, System.Windows.Media.Colors.Yellow.R, System.Windows.Media.Colors.Yellow.G, System.Windows.Media.Colors.Yellow.B)));
						ev.Material = ev.BackMaterial = difMatYellow;
					}

					// Assessment types not listed keep the arrow's default end points.
					switch (asm.AssessmentType)
					{
						case enmAssessmentType.Straightness:
							// A straightness arrow spans the first visible, enabled step.
							ev.Point1 = stp.Point1.ToPoint3D(dblAssessmentFactor, l.InclinationDirection);
							ev.Point2 = stp.Point2.ToPoint3D(dblAssessmentFactor, l.InclinationDirection);
							ev.HeadLength = l.StepDistance * 35;
							break;
						case enmAssessmentType.HighestPoint:
							StepDiamater *= 2;
							Point3D highest = l.GetMaxHeightPoint().ToPoint3D(dblAssessmentFactor, l.InclinationDirection);
							// The tail sits above the highest point so the arrow points down onto
							// it; the lowest point is approached from below.
							ev.Point1 = new Point3D(highest.X, highest.Y, highest.Z + StepDiamater);
							ev.Point2 = highest;
							ev.HeadLength = l.StepDistance * 15;
							break;
						case enmAssessmentType.LowestPoint:
							StepDiamater *= 2;
							Point3D lowest = l.GetMinHeightPoint().ToPoint3D(dblAssessmentFactor, l.InclinationDirection);
							ev.Point1 = new Point3D(lowest.X, lowest.Y, lowest.Z - StepDiamater);
							ev.Point2 = lowest;
							ev.HeadLength = l.StepDistance * 15;
							break;
					}

					ev.Diameter = dblDiameter;

					mvFigure.Children.Add(ev);
					// Kept so the next call can remove this arrow from mvFigure.
					asm.UIelement = ev;
				}
			}
		}

		/// <summary>
		/// Recurses down to leaf figures; a figure with children draws no closing error arrows of
		/// its own.
		/// </summary>
		private void DrawClosingErrorObjects(CFigure fig)
		{
			if (fig.ChildFigures.Count > 0)
			{
				foreach (CFigure childFig in fig.ChildFigures)
				{
					DrawClosingErrorObjects(childFig);
				}
				return;
			}
			else
			{
				try
				{
					// Nothing is drawn without a closing error assessment whose first value is
					// nonzero.
					if (fig.Assessments.Find(p => p.AssessmentType == enmAssessmentType.ClosingError) == null)
						return;

					if (fig.Assessments.Find(p => p.AssessmentType == enmAssessmentType.ClosingError).AssessmentValues.Count == 0 ||
					   fig.Assessments.Find(p => p.AssessmentType == enmAssessmentType.ClosingError).AssessmentValues.First().AssessmentValue == 0)
						return;

					var ev = new ArrowVisual3D();
					var ev2 = new ArrowVisual3D();
					// Arrow tail offset: 0.35 of the first line's step distance, doubled to 0.7
					// below.
					double dblLineDiamter = fig.FirstLine.StepDistance * 0.35;

					double dblAverageSize = (fig.ObjectSize.Length + fig.ObjectSize.Width + fig.ObjectSize.Height) / 3d;

					double dblDiameter = dblAverageSize * 0.02;

					DiffuseMaterial difMatGreen = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(80, System.Windows.Media.Colors.Green.R, System.Windows.Media.Colors.Green.G, System.Windows.Media.Colors.Green.B)));
					ev.Material = ev.BackMaterial = ev2.Material = ev2.BackMaterial = difMatGreen;
					dblLineDiamter *= 2;

					// Measured points are preferred, and enabled points are the fallback.
					var pointsClosingError = fig.GetAllPoints().Where(p => p.ParentStep.IsMeasured).ToList();
					// no measured points yet: use all enabled points
					if (pointsClosingError.Count == 0)
						pointsClosingError = fig.GetAllPoints().Where(p => !p.ParentStep.IsDisabled).ToList();

					// For each point, all points with the same X and Y are grouped and the Z
					// spread of the largest group is kept, e.g. heights 1.2 and 0.9 at one spot
					// give 0.3; starting at -1 lets even a zero spread be chosen.
					double highestDiffInHeights = -1d;
					// If no X and Y position has more than one point, both arrows point at these
					// origin points.
					CPoint3DEx highestHeight = new CPoint3DEx(0, 0, 0);
					CPoint3DEx lowestHeight = new CPoint3DEx(0, 0, 0);
					foreach (var pt in pointsClosingError)
					{
						var diffHeights = pointsClosingError.FindAll(p => p.X == pt.X && p.Y == pt.Y);
						if (diffHeights.Count > 1)
						{
							if (diffHeights.Max(p => p.Height.Z) - diffHeights.Min(p => p.Height.Z) > highestDiffInHeights)
							{
								lowestHeight = diffHeights.Find(p => p.Height.Z == diffHeights.Min(q => q.Height.Z));
								highestHeight = diffHeights.Find(p => p.Height.Z == diffHeights.Max(q => q.Height.Z));
								highestDiffInHeights = diffHeights.Max(p => p.Height.Z) - diffHeights.Min(p => p.Height.Z);
							}

						} //else no closing error
					}

					// One arrow rises from below onto the lowest height, the other descends from
					// above onto the highest.
					Point3D ptStart = lowestHeight.ToPoint3D(dblAssessmentFactor, enmMeasurementDirection.PosZ);
					ev.Point1 = new Point3D(ptStart.X, ptStart.Y, ptStart.Z - dblLineDiamter);
					ev.Point2 = ptStart;
					ev.HeadLength = fig.FirstLine.StepDistance * 15;

					Point3D ptEnd = highestHeight.ToPoint3D(dblAssessmentFactor, enmMeasurementDirection.PosZ);
					ev2.Point1 = new Point3D(ptEnd.X, ptEnd.Y, ptEnd.Z + dblLineDiamter);
					ev2.Point2 = ptEnd;
					ev2.HeadLength = fig.FirstLine.StepDistance * 15;

					ev.Diameter = ev2.Diameter = dblDiameter;

					mvFigure.Children.Add(ev);
					mvFigure.Children.Add(ev2);
				}
				catch (Exception ex)
				{
					// Exceptions are traced and not rethrown; since the arrows are added last, a
					// failure adds none.
					Mts.ErrorEventArguments errEArgs = new Mts.ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
					Mts.CTrace.TraceException(this, errEArgs);
				}
			}
		}
	}
}
