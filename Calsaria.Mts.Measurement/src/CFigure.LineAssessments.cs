/*
 * Computes the straightness, pitch/roll and yaw results of a figure's measured lines and appends
 * them as labelled values to a CAssessment. CalculateStraightness may first overwrite the first
 * line's step points with evenly spaced positions and restores them from
 * lstFirstPoints/lstSecondPoints at its end. It normalizes the selected lines, applies the
 * figure's assessment method, lifts them and reports their largest height span. When blnSweep is
 * set it hands off to CalculateSegmentStraightness, which slides a window of stepNumberForScan
 * steps along each line. That method refills the shared lstSegmentPoints and
 * lstInclinationDirectionSegmentPoints lists and sets dblSweepInterval and dblSweepHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Database;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	public abstract partial class CFigure
		: CDatabase
	{

		#region Methods

		/// <summary>
		/// Adds the largest height span of the selected lines and, with yaw measured, a second span
		/// for the yaw axis; segment results follow when sweeping is enabled.
		/// </summary>
		protected virtual void CalculateStraightness( CAssessment objAssessment )
		{
			// A line type of Unknown on the assessment matches every line; with no match nothing
			// is added and the step points are left untouched.
			if( !lstLines.Exists( l => l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown ) )
			{
				return;
			}
			if( lstFirstPoints.Count > 0 &&
				 lstSecondPoints.Count > 0 )
			{
				// Adapt step distances according frst-/secondpoints list
				double dblPoint1 = 0, dblPoint2 = FirstLine.MeasurementDirection == enmMeasurementDirection.PosX ? StepDistanceX : StepDistanceY;

				// Positions are spaced from zero, e.g. StepDistanceX 0.1 gives step 0 = 0..0.1 and
				// step 1 = 0.1..0.2; only as many steps as both lists allow are rewritten.
				for( int i = 0; i < Math.Min( lstFirstPoints.Count, FirstLine.Steps.Count() ); i++ )
				{
					if( FirstLine.MeasurementDirection == enmMeasurementDirection.PosX )
					{
						FirstLine.Steps.ElementAt( i ).Point1.X = dblPoint1;
						FirstLine.Steps.ElementAt( i ).Point2.X = dblPoint2;
						dblPoint1 += StepDistanceX;
						dblPoint2 += StepDistanceX;
					}
					else
					{
						FirstLine.Steps.ElementAt( i ).Point1.Y = dblPoint1;
						FirstLine.Steps.ElementAt( i ).Point2.Y = dblPoint2;
						dblPoint1 += StepDistanceY;
						dblPoint2 += StepDistanceY;

					}
				}
			}

			var lstLinesSweep = lstLines.FindAll( l => l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown );
			if( !objAssessment.OnlyDeviationCalculation )
			{
				if( !objAssessment.ApplyToFigure )
				{
					// Without ApplyToFigure the transformations work on clones, so the figure's
					// own lines keep their values.
					lstLinesSweep = lstLinesSweep.Select( l => ( CLine )l.Clone() ).ToList();
				}

				// Adapt down from device system to world system
				foreach( CLine objLine in lstLinesSweep )
				{
					objLine.ToAbsolute( angleType: this.angleType );
				}

				// Assessment Bearbeitung
				switch( assessmentMethod )
				{
					// Each line's deviations are rebased to the chosen reference: the endpoint
					// line, a regression line or the ISO 1101 minimum zone.
					case enmAssessmentMethod.Endpoint:
						foreach( CLine objLine in lstLinesSweep )
						{

							objLine.ToEndPoint();
						}
						break;
					case enmAssessmentMethod.LinearRegression:
						foreach( CLine objLine in lstLinesSweep )
						{
							objLine.ToLinearRegression();
							// With yaw measured, the same reference is also applied in the yaw
							// inclination direction.
							if(objLine.ParentFigure.MeasureYaw)
							{

								objLine.ToLinearRegression(objLine.InclinationDirectionYaw);
							}
						}
						break;
					case enmAssessmentMethod.ISO1101:
						foreach( CLine objLine in lstLinesSweep )
						{
							objLine.ToIso1101();
							if(objLine.ParentFigure.MeasureYaw)
							{
								objLine.ToIso1101(objLine.InclinationDirectionYaw);
							}
						}
						break;
					// Absolute keeps the absolute values, running the conversion once more instead
					// of fitting a reference.
					case enmAssessmentMethod.Absolute:
						foreach( CLine objLine in lstLinesSweep )
						{
							objLine.ToAbsolute( angleType: this.angleType );
						}
						break;
				}

				// Line verschieben
				foreach( CLine objLine in lstLinesSweep )
				{
					// Lifting runs after the reference step so the heights read below are measured
					// against it.
					objLine.LiftLine();
					if(objLine.ParentFigure.MeasureYaw && objLine.InclinationDirectionYaw != enmMeasurementDirection.Unkown)	
					{
						objLine.LiftLine(objLine.InclinationDirectionYaw);
					}
				}
			}

			// This is the largest height span over all selected lines. The method returns at its
			// start when no line matches the line type.
			double dblMaxHeight = lstLinesSweep.Max( l => l.GetMaxHeight( l.InclinationDirection ) - l.GetMinHeight( l.InclinationDirection ) );
			// Only the two single guideway figures get a result image; other base figures keep
			// whatever image was set before.
			switch( BaseFigure )
			{
				case enmBaseFigures.GuidewayHorizontalSingle:
					objAssessment.Image = Measurement.Properties.Resources.img_result_straightness_x;
					break;
				case enmBaseFigures.GuidewayVerticalSingle:
					objAssessment.Image = Measurement.Properties.Resources.img_result_straightness_z;
					break;
			}

			objAssessment.AssessmentValues.Add( new CAssessmentValue( enmAssessmentTypeExtensions.ScriptedTranslation( objAssessment.AssessmentType ), dblMaxHeight ) );

			if(this.MeasureYaw && this.AssessmentMethod != enmAssessmentMethod.Absolute)
			{
				double dblMaxHeightYaw = lstLinesSweep.Max( l => l.GetMaxHeight( l.InclinationDirectionYaw ) - l.GetMinHeight( l.InclinationDirectionYaw ) );
				// The label suffix names the yaw axis of the first selected line: Y, X, or Z for
				// any other direction.
				objAssessment.AssessmentValues.Add( new CAssessmentValue( enmAssessmentTypeExtensions.ScriptedTranslation( objAssessment.AssessmentType ) + " L1 (" + (lstLinesSweep.First().InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? "Y" : (lstLinesSweep.First().InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? "X" : "Z")) + ")", dblMaxHeightYaw ) );
			}

			if( blnSweep )
			{
				CalculateSegmentStraightness( objAssessment );
			}

			if( lstFirstPoints.Count > 0 &&
				 lstSecondPoints.Count > 0 )
			{
				// Reset the First step ot the original value, because the chekbox of the flexible step distances was unchecked
				for( int i = 0; i < Math.Min( lstFirstPoints.Count, FirstLine.Steps.Count() ); i++ )
				{
					FirstLine.Steps.ElementAt( i ).Point1.X = lstFirstPoints[ i ].X;
					FirstLine.Steps.ElementAt( i ).Point1.Y = lstFirstPoints[ i ].Y;
					FirstLine.Steps.ElementAt( i ).Point2.X = lstSecondPoints[ i ].X;
					FirstLine.Steps.ElementAt( i ).Point2.Y = lstSecondPoints[ i ].Y;
				}
			}
		}

		/// <summary>
		/// Slides a window of stepNumberForScan steps along each line, one step at a time,
		/// assessing every window as its own one-line measurement. With 10 steps and a window of 4,
		/// windows start at steps 0 to 6, giving 7 results. Per line it reports the worst window
		/// for each requested inclination axis, and with blnOverallSweep the worst window over all
		/// lines.
		/// </summary>
		protected virtual void CalculateSegmentStraightness( CAssessment objAssessment )
		{
			// Absolute assessments get no segment results, and the shared segment lists keep their
			// earlier contents.
			if( assessmentMethod == enmAssessmentMethod.Absolute )
			{
				return;
			}


			// Both lists are refilled in matching order: a window key and the axis it was chosen
			// for.
			lstSegmentPoints.Clear();
			lstInclinationDirectionSegmentPoints.Clear();

			// One measurement is reused; its figure list is cleared after each window so each
			// assessment sees exactly one line.
			CMeasurement objMeasurement = new CMeasurement();
			Dictionary<Tuple<CPoint3DEx, CPoint3DEx>, CPoint3D> dicPointTolerance = new Dictionary<Tuple<CPoint3DEx, CPoint3DEx>, CPoint3D>();
			Dictionary<Tuple<CPoint3DEx, CPoint3DEx>, CPoint3D> dicPointToleranceCurrentLine = new Dictionary<Tuple<CPoint3DEx, CPoint3DEx>, CPoint3D>();

			// Remove multi axis step lines
			List<CLine> lstLinesSweep = lstLines.Where( p => !( p.LineType == enmLineType.MultiAxisStepLine ) ).ToList();
			// In grids only lines along one sweep direction are kept, checked in the order X, Y,
			// diagonal.
			if(FigureType == enmFigureType.Grid || FigureType == enmFigureType.GridUnionJack)
			{
				if (this.SweepDirectionX)
				{
					lstLinesSweep.RemoveAll(p => p.MeasurementDirection.Abs() != enmMeasurementDirection.PosX);
				}
				else if(this.SweepDirectionY)
				{
					lstLinesSweep.RemoveAll(p => p.MeasurementDirection.Abs() != enmMeasurementDirection.PosY);
				}
				else if(this.SweepDirectionD)
				{
					lstLinesSweep.RemoveAll(p => p.MeasurementDirection.Abs() != enmMeasurementDirection.PosDiagonal);
				}
				
			}


			foreach( CLine objLine in lstLinesSweep )
			{
				// Overwritten per line, so after the loop it holds the last line's interval.
				dblSweepInterval = objLine.StepDistance * stepNumberForScan;

				dicPointToleranceCurrentLine.Clear();

				List<CStep> steps = objLine.Steps.Select( p => ( CStep )p.Clone() ).ToList();

				// Lines shorter than the window produce no windows.
				if( stepNumberForScan > steps.Count )
				{
					continue;
				}

				while( stepNumberForScan <= steps.Count )
				{

					// Since the first step is removed at the end of each pass, this takes the
					// window starting one step further each time.
					List<CStep> lstStep = steps.Take( ( int )stepNumberForScan ).ToList();

					CLine lineTemp = new CLine( objLine.ParentFigure );
					lineTemp.LineType = enmLineType.Line;
					lineTemp.IsFocused = false;
					lineTemp.LineLocation = objLine.LineLocation;
					lineTemp.Direction = objLine.Direction;
					lineTemp.DeviceDirection = objLine.DeviceDirection;
					lineTemp.MeasurementDirection = objLine.MeasurementDirection;
					lineTemp.InclinationDirection = objLine.InclinationDirection;
					lineTemp.InclinationDirectionYaw = objLine.InclinationDirectionYaw;
					lineTemp.StepCount = stepNumberForScan;
					lineTemp.StepDistance = objLine.StepDistance;
					lineTemp.StepDensity = objLine.StepDensity;
					lineTemp.StepAngle = objLine.StepAngle;
					// Steps are replaced by the window's clones so the line matches the window's
					// actual positions.
					lineTemp = lineTemp.CreateLine( stepNumberForScan );
					lineTemp.Steps = lstStep;

					// Assessment Bearbeitung
					CFigLine objFigLine = new CFigLine( objMeasurement, lineTemp );
					objFigLine.AssessmentMode = objLine.ParentFigure.AssessmentMode;

					objMeasurement.Figures.Add( objFigLine );
					objMeasurement.CalculateMeasurementBounds();
					objMeasurement.CalculateMeasurementSize();

					// Any method other than ISO 1101 or linear regression is assessed by
					// endpoints.
					if( assessmentMethod == enmAssessmentMethod.ISO1101 )
					{
						objMeasurement.ToIso1101Assessment();
					}
					else if( assessmentMethod == enmAssessmentMethod.LinearRegression )
					{
						objMeasurement.ToLinearRegressionAssessment();
					}
					else
					{
						objMeasurement.ToEndPointAssessment();
					}

					// A per-axis span: X, Y and Z each hold the window's height range on that
					// axis.
					CPoint3D dblMaxHeight = objFigLine.FigureHelper.GetMaxHeight() - objFigLine.FigureHelper.GetMinHeight();

					// Keyed by the window's start and end points; the first dictionary collects
					// all lines, the second only the current one.
					dicPointTolerance.Add( new Tuple<CPoint3DEx, CPoint3DEx>( lineTemp.FirstStep.Point1, lineTemp.LastStep.Point2 ), dblMaxHeight );
					dicPointToleranceCurrentLine.Add( new Tuple<CPoint3DEx, CPoint3DEx>( lineTemp.FirstStep.Point1, lineTemp.LastStep.Point2 ), dblMaxHeight );

					steps.RemoveAt( 0 );
					objMeasurement.Figures.Clear();
				}

				// One-based index used for the "L" labels matched against lstSweepLines.
				int idx = lstLinesSweep.FindIndex( p => p == objLine ) + 1;

				foreach(enmMeasurementDirection inclinationDirection in objLine.InclinationDirections)
				{
					// Only axes requested for this line in lstSweepLines are reported.
					if (lstSweepLines.Find(p=> p.Item1 == "L" + idx.ToString() && p.Item2 == inclinationDirection) != null)
					{
						double dblMaxHeightPerLine = 0;
						if( inclinationDirection.Abs() == enmMeasurementDirection.PosZ )
						{
							
							lstInclinationDirectionSegmentPoints.Add(inclinationDirection.Abs());
							dblMaxHeightPerLine = dicPointToleranceCurrentLine.Max( p => p.Value.Z );
							// If several windows tie for the maximum, the first one in insertion
							// order, i.e. the earliest along the line, is stored.
							lstSegmentPoints.Add( dicPointToleranceCurrentLine.Where( p => p.Value.Z == dblMaxHeightPerLine ).First().Key );

							objAssessment.AssessmentValues.Add( new CAssessmentValue( " L" + ( lstLinesSweep.FindIndex( p => p == objLine ) + 1 ) + " / "
									 + LengthUnitExtensionMethods.FromMeters( CMeasurement.LengthUnit, dblSweepInterval ) +
									 " " + LengthUnitExtensionMethods.GetPostfix( CMeasurement.LengthUnit ), dblMaxHeightPerLine ) );
						}
						else if( inclinationDirection.Abs() == enmMeasurementDirection.PosY )
						{
							
							lstInclinationDirectionSegmentPoints.Add(inclinationDirection.Abs());
							dblMaxHeightPerLine = dicPointToleranceCurrentLine.Max( p => p.Value.Y );
							lstSegmentPoints.Add( dicPointToleranceCurrentLine.Where( p => p.Value.Y == dblMaxHeightPerLine ).First().Key );

							objAssessment.AssessmentValues.Add( new CAssessmentValue( " L" + ( lstLinesSweep.FindIndex( p => p == objLine ) + 1 ) + " (Y) / "
                                         + LengthUnitExtensionMethods.FromMeters( CMeasurement.LengthUnit, dblSweepInterval ) +
									 " " + LengthUnitExtensionMethods.GetPostfix( CMeasurement.LengthUnit ), dblMaxHeightPerLine ) );
						}
						else
						{
							
							lstInclinationDirectionSegmentPoints.Add(inclinationDirection.Abs());
							dblMaxHeightPerLine = dicPointToleranceCurrentLine.Max( p => p.Value.X );
							lstSegmentPoints.Add( dicPointToleranceCurrentLine.Where( p => p.Value.X == dblMaxHeightPerLine ).First().Key );

							objAssessment.AssessmentValues.Add( new CAssessmentValue( " L" + ( lstLinesSweep.FindIndex( p => p == objLine ) + 1 ) + " / "
									 + LengthUnitExtensionMethods.FromMeters( CMeasurement.LengthUnit, dblSweepInterval ) +
									 " " + LengthUnitExtensionMethods.GetPostfix( CMeasurement.LengthUnit ), dblMaxHeightPerLine ) );
						}
					}




				}




			}

			// Summieren unabhängig von der Abweichung in eine Richtung
			if( dicPointTolerance.Count == 0 )
			{
				return;
			}

			// Picks the axis with the largest window span over all lines, preferring Z on ties,
			// then Y; e.g. maxima X 2, Y 3, Z 1 choose Y.
			if( blnOverallSweep )
			{
				// Bestimmen in welcher Richtung der Maximale Wert vorliegt.
				if( dicPointTolerance.Max( p => p.Value.Z ) >= dicPointTolerance.Max( p => p.Value.X ) )
				{
					if( dicPointTolerance.Max( p => p.Value.Z ) >= dicPointTolerance.Max( p => p.Value.Y ) )
					{
						lstInclinationDirectionSegmentPoints.Add(enmMeasurementDirection.PosZ);
					}
					else
					{
						lstInclinationDirectionSegmentPoints.Add(enmMeasurementDirection.PosY);
					}
				}
				else if( dicPointTolerance.Max( p => p.Value.Y ) >= dicPointTolerance.Max( p => p.Value.X ) )
				{
					if( dicPointTolerance.Max( p => p.Value.Y ) >= dicPointTolerance.Max( p => p.Value.Z ) )
					{
						lstInclinationDirectionSegmentPoints.Add(enmMeasurementDirection.PosY);
					}
					else
					{
						lstInclinationDirectionSegmentPoints.Add(enmMeasurementDirection.PosX);
					}
				}
				else
				{
					lstInclinationDirectionSegmentPoints.Add(enmMeasurementDirection.PosX);
				}

				double dblMaxHeight = Math.Max( dicPointTolerance.Max( p => p.Value.X ), Math.Max( dicPointTolerance.Max( p => p.Value.Y ), dicPointTolerance.Max( p => p.Value.Z ) ) );
				// The stored window is the first whose X, Y or Z equals the overall maximum.
				lstSegmentPoints.Add( dicPointTolerance.First( p => p.Value.X == dblMaxHeight || p.Value.Y == dblMaxHeight || p.Value.Z == dblMaxHeight ).Key );
				// Grids omit the figure name; the interval uses stepNumberForScan times
				// dblStepDistanceX regardless of line direction.
				objAssessment.AssessmentValues.Add( new CAssessmentValue( ( FigureType != enmFigureType.Grid && FigureType != enmFigureType.GridUnionJack ? " " + strFigureName : "" ) + " / " 
					+ LengthUnitExtensionMethods.FromMeters( CMeasurement.LengthUnit, Convert.ToInt16( stepNumberForScan ) * dblStepDistanceX ) +
					 " " + LengthUnitExtensionMethods.GetPostfix( CMeasurement.LengthUnit ), dblMaxHeight ) );
				// Kept on the figure as the overall sweep result.
				dblSweepHeight = dblMaxHeight;
			}
		



		}

		/// <summary>
		/// Reports the largest Z height span over lines of exactly the assessment's type; Unknown
		/// matches nothing here.
		/// </summary>
		protected virtual void CalculatePitchRoll( CAssessment objAssessment )
		{
			if( assessmentMethod == enmAssessmentMethod.Averaged )
			{
				// Averaging changes the figure's own data before the lines are cloned.
				ToAveraged();
			}

			List<CLine> lstLinesPRSweep = lstLines.FindAll( l => l.LineType == objAssessment.LineType ).Select( ln => ( CLine )ln.Clone() ).ToList();

			if( lstLinesPRSweep.Count == 0 )
			{
				return;
			}

			double dblMaxHeight = lstLinesPRSweep.Max( l => l.GetMaxHeight( enmMeasurementDirection.PosZ, false ) - l.GetMinHeight( enmMeasurementDirection.PosZ, false ) );

			objAssessment.AssessmentValues.Add( new CAssessmentValue( enmAssessmentTypeExtensions.ScriptedTranslation( objAssessment.AssessmentType ), dblMaxHeight ) );

		}

		/// <summary>
		/// Reports the largest span in the yaw direction over matching lines and all pitch lines,
		/// counting only lines whose figure measures yaw.
		/// </summary>
		protected virtual void CalculateYaw( CAssessment objAssessment )
		{
			var lstLinesPRSweep = lstLines.FindAll( l => (l.LineType == objAssessment.LineType || l.LineType == enmLineType.PitchLine || l.LineType == enmLineType.SecondPitchLine) && l.ParentFigure.MeasureYaw);

			List<CLine> SweepLines = lstLinesPRSweep.Select( ln => ( CLine )ln.Clone() ).ToList();

			if( lstLinesPRSweep.Count == 0 )
			{
				return;
			}

			// The first line's yaw direction is applied to every line, assuming all share one yaw
			// axis.
			enmMeasurementDirection inclinationDirection = lstLinesPRSweep.First().InclinationDirectionYaw;

			double dblMaxHeight = SweepLines.Max( l => l.GetMaxHeight( inclinationDirection, false ) - l.GetMinHeight( inclinationDirection, false ) );
			objAssessment.AssessmentValues.Add( new CAssessmentValue( enmAssessmentTypeExtensions.ScriptedTranslation( objAssessment.AssessmentType ), dblMaxHeight ) );

		}

		/// <summary>
		/// Does nothing here; derived figures can override it.
		/// </summary>
		protected virtual void CalculateAlignmentHelp( CAssessment objAssessment )
		{
		}

		#endregion



	}
}
