/*
 * Builds a 3D view of pitch, roll and yaw measurements as rows of tilted domino stones, one box
 * per measurement step, each turned by an angle scaled from that step's height.
 * CreatePitchAndRollBlocks walks the result and reference figures, places the stones through
 * DrawPitchAndRollDominoStone, tracks height extremes in shared position fields and finally sets
 * up the coordinate system and camera. Each stone also records, in lstFigurePoints, a
 * comma-separated key holding its figure settings, size and rotation, paired with its center.
 * DrawImportedBoxes reads such keys back and redraws matching boxes in pink, so the key layout
 * written in one method must match the field indices read in the other.
 */
namespace Calsaria.Mts.Measurement {
	#region

	using HelixToolkit.Wpf;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Media;
	using System.Windows.Media.Media3D;
	using Calsaria.Support.Units;

	#endregion

	/// <summary>
	/// Helper class containing methods for drawing a Figure in 3D.
	/// </summary>
	public partial class CFigureDrawer3D {
		/// <summary>
		/// Create a pitch or roll/yaw block (built by domino stones)
		/// </summary>
		/// <param name="blnDrawPitch">Draw a pitch line</param>
		/// <param name="blnDrawRoll">Draw a roll line</param>
		/// <param name="blnDrawYaw">Draw a yaw line</param>
		/// <returns>The pitch or roll block</returns>
		public ModelVisual3D CreatePitchAndRollBlocks(
				bool blnDrawPitch,
				bool blnDrawRoll,
				bool blnDrawYaw) {
			CTrace.TraceStartMethod(blnDrawPitch, blnDrawRoll, blnDrawYaw);
			// Stone size is scaled from a step length: length 0.95 of it, width 0.7 and thickness
			// 0.08 of that length; a step length of 100 gives 95 × 66.5 × 7.6.
			double dblBlockWidthFactor = 0.7;
			double dblBlockLenghtFactor = 0.95;
			double dblBlockHeigthFactor = 0.08;

			// Front colors use alpha 200 and back colors alpha 125, so both stay translucent; only
			// the dark orange one is left opaque.
			int intColorIntensityAlpha1 = 200;
			System.Windows.Media.Color cl1 = Color.FromArgb((byte)intColorIntensityAlpha1, Colors.Red.R, Colors.Red.G, Colors.Red.B);

			int intColorIntensityAlpha2 = 125;
			System.Windows.Media.Color cl2 = Color.FromArgb((byte)intColorIntensityAlpha2, Colors.OrangeRed.R, Colors.OrangeRed.G, Colors.OrangeRed.B);

			int intColorIntensityAlpha3 = 200;
			System.Windows.Media.Color cl3 = Color.FromArgb((byte)intColorIntensityAlpha3, Colors.Blue.R, Colors.Blue.G, Colors.Blue.B);

			int intColorIntensityAlpha4 = 125;
			System.Windows.Media.Color cl4 = Color.FromArgb((byte)intColorIntensityAlpha4, Colors.LightBlue.R, Colors.LightBlue.G, Colors.LightBlue.B);

			//Green
			int intColorIntensityAlpha5 = 200;
			System.Windows.Media.Color cl5 = Color.FromArgb((byte)intColorIntensityAlpha5, Colors.Green.R, Colors.Green.G, Colors.Green.B);

			int intColorIntensityAlpha6 = 125;
			System.Windows.Media.Color cl6 = Color.FromArgb((byte)intColorIntensityAlpha6, Colors.LightGreen.R, Colors.LightGreen.G, Colors.LightGreen.B);

			//Orange
			Color cl7 = Colors.DarkOrange;

			int intColorIntensityAlpha8 = 200;
			System.Windows.Media.Color cl8 = Color.FromArgb((byte)intColorIntensityAlpha8, Colors.Yellow.R, Colors.Yellow.G, Colors.Yellow.B);

			int intColorIntensityAlpha9 = 125;
			System.Windows.Media.Color cl9 = Color.FromArgb((byte)intColorIntensityAlpha9, Colors.LightYellow.R, Colors.LightYellow.G, Colors.LightYellow.B);

			int intColorIntensityAlpha10 = 200;
			System.Windows.Media.Color cl10 = Color.FromArgb((byte)intColorIntensityAlpha10, Colors.Black.R, Colors.Black.G, Colors.Black.B);

			int intColorIntensityAlpha11 = 125;
			System.Windows.Media.Color cl11 = Color.FromArgb((byte)intColorIntensityAlpha11, Colors.DarkGray.R, Colors.DarkGray.G, Colors.DarkGray.B);

			Material matFrontRed = new DiffuseMaterial(new SolidColorBrush(cl1));
			Material matBackRed = new DiffuseMaterial(new SolidColorBrush(cl2));
			Material matFrontBlue = new DiffuseMaterial(new SolidColorBrush(cl3));
			Material matBackBlue = new DiffuseMaterial(new SolidColorBrush(cl4));
			Material matFrontGreen = new DiffuseMaterial(new SolidColorBrush(cl5));
			Material matBackGreen = new DiffuseMaterial(new SolidColorBrush(cl6));
			Material matFrontOrange = new DiffuseMaterial(new SolidColorBrush(cl7));
			Material matFrontYellow = new DiffuseMaterial(new SolidColorBrush(cl8));
			Material matBackYellow = new DiffuseMaterial(new SolidColorBrush(cl9));
			Material matFrontBlack = new DiffuseMaterial(new SolidColorBrush(cl10));
			Material matBackBlack = new DiffuseMaterial(new SolidColorBrush(cl11));
			// Old stones are removed first; every stone drawn below is added to mvFigure again.
			mvFigure.Children.Clear();
			var blocks = new List<CFigure>();
			// The sub-figures are read from fig before it is replaced by its clone, so they belong
			// to the figure as it was before this call.
			if (fig.WithoutRefFigure != null) {
				blocks.Add(fig.WithoutRefFigure);
			}

			if (fig.OnlyRefFigure != null) {
				blocks.Add(fig.OnlyRefFigure);
			}

			// From here on the field fig holds the clone; the keys written by
			// DrawPitchAndRollDominoStone, the filters in DrawImportedBoxes and the final setup
			// below all read that clone.
			fig = fig.Clone();
			if (fig.ShowResultWithReference) {
				blocks.Insert(0, fig); // Ndiw result in front of the ref figure
			}

			// Pass 0 draws the regular lines and pass 1 the second-figure lines; pass 1 is skipped
			// entirely when the clone has no line marked as a second-figure line.
			for (int intRefFigure = 0; intRefFigure < 1 + 1; intRefFigure++) {
				if (intRefFigure == 1) {
					if (fig.Lines.Find(l => { return l.IsSecondFigureLine; }) == null) {
						break;
					}
				}

				for (int i = 0; i < blocks.Count; i++) {
					// Stones are built from the figure returned by CreateYawLine for this pass,
					// not from blocks[i] itself.
					CFigure fg = CreateYawLine(blocks[i], intRefFigure);
					fg.Tag = "Copy";
					// Collects the line types whose heights set the scale; yaw types are left out
					// for the Absolute assessment method, and second-figure types are added only
					// when this figure has such lines.
					var AllLinesFromFigure = new List<enmLineType>();
					if (blnDrawPitch) {
						AllLinesFromFigure.Add(enmLineType.PitchLine);
					}

					if (blnDrawRoll) {
						AllLinesFromFigure.Add(enmLineType.RollLine);
					}

					if (blnDrawYaw && fg.AssessmentMethod != enmAssessmentMethod.Absolute) {
						AllLinesFromFigure.Add(enmLineType.YawLine);
					}

					if (fg.Lines.Find(l => { return l.IsSecondFigureLine; }) != null) {
						if (blnDrawPitch) {
							AllLinesFromFigure.Add(enmLineType.SecondPitchLine);
						}

						if (blnDrawRoll) {
							AllLinesFromFigure.Add(enmLineType.SecondRollLine);
						}

						if (blnDrawYaw && fg.AssessmentMethod != enmAssessmentMethod.Absolute) {
							AllLinesFromFigure.Add(enmLineType.SecondYawLine);
						}
					}

					double dblMaxAbsoluteHeight = fg.FigureHelper.GetMaxAbsoluteHeight(AllLinesFromFigure);
					// Divides the converted 45 by the largest absolute height, so every tilt is
					// scaled relative to the figure's tallest height; the factor is kept in a
					// field and recomputed for every figure.
					this.dblAssessmentFactor = AngleUnit.Turn.ConvertFrom(45d) / dblMaxAbsoluteHeight;
					// Extremes restart at zero for each figure, so the minimum only drops for
					// negative heights and the maximum only rises for positive ones.
					ptMinHeight = new CPoint3D(0, 0, 0);
					ptMaxHeight = new CPoint3D(0, 0, 0);

					// Create the pitch blocks
					CLine blockLinePitch = null;
					// Pass 0 reads the regular pitch line and pass 1 the second pitch line; the
					// roll and yaw sections below choose their lines the same way.
					if (intRefFigure == 0) {
						blockLinePitch = fg.Lines.FirstOrDefault(l => l.LineType == enmLineType.PitchLine);
					} else {
						blockLinePitch = fg.Lines.FirstOrDefault(l => l.LineType == enmLineType.SecondPitchLine);
					}

					if (blockLinePitch != null & blnDrawPitch) {
						// The line is moved before any position is read, so the stones use the
						// moved coordinates.
						MovePitchLineToCenter(blockLinePitch);
						// Every pitch stone takes the first step's length, even where later steps
						// differ; a line without steps makes First throw.
						double dbl1mmInmm = blockLinePitch.Steps.First().StepLength * dblBlockLenghtFactor;
						double dbl1mmInmmMinWidth = dbl1mmInmm * dblBlockWidthFactor;
						double dbl1mmInmmMinHeigth = dbl1mmInmm * dblBlockHeigthFactor;
						foreach (CStep blockPitch in blockLinePitch.Steps) {
							// Pitch stones sit on the Z = 2 × length layer; the outline starts at
							// Point1.X and the box center, which is also the pivot, is half a
							// length further.
							Point3D ptMove = new Point3D(blockPitch.Point1.X, dbl1mmInmmMinWidth, 0);
							Point3D ptCenter = new Point3D(blockPitch.Point1.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, 0);
							Point3D ptCenterLower = new Point3D(blockPitch.Point1.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, 2 * dbl1mmInmm);
							//Rotate
							double dblAngle = AngleUnit.Turn.ConvertTo(blockPitch.Point2.Height.Z) * dblAssessmentFactor;
							if (dblAngle > 45) {
								dblAngle = 45;
							} else if (dblAngle < -45) {
								dblAngle = -45;
							}

							// Pitch turns about the Y axis through the stone's center, and only on
							// this axis is the angle negated.
							RotateTransform3D rotateWheel = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), -dblAngle), ptCenterLower);
							// Must be set before the draw call, which copies it into the stone's
							// key as axis X, Y, Z, angle and pivot X, Y, Z; InvariantCulture keeps
							// decimal points from clashing with the comma separators.
							this.strRotateTransform = "0,1,0," + (-dblAngle).ToString(CultureInfo.InvariantCulture) + "," + ptCenterLower.X.ToString(CultureInfo.InvariantCulture) + "," + ptCenterLower.Y.ToString(CultureInfo.InvariantCulture) + "," + ptCenterLower.Z.ToString(CultureInfo.InvariantCulture);
							BoxVisual3D Block = null;
							// Angle figures use blue on pass 0 and orange on pass 1, measured
							// angles use yellow with the lighter brush passed as front, and any
							// other angle type is black.
							if (fg.AngleType == enmAngleType.Angle) {
								Block = DrawPitchAndRollDominoStone(ptMove, ptCenterLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, intRefFigure == 0 ? matFrontBlue : matFrontOrange, intRefFigure == 0 ? matFrontBlue : matFrontOrange, blnDrawPitch);
							} else if (fg.AngleType == enmAngleType.MeasuredAngle) {
								Block = DrawPitchAndRollDominoStone(ptMove, ptCenterLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackYellow, matFrontYellow, blnDrawPitch);
							} else {
								Block = DrawPitchAndRollDominoStone(ptMove, ptCenterLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackBlack, matFrontBlack, blnDrawPitch);
							}

							blockPitch.UIElement = Block;
							// Half the block length times the sine of the clamped angle, divided
							// back by the factor, is the height tracked for the Z extremes; each
							// new extreme is written to three shared fields at once.
							double actualHeigth = (dbl1mmInmm * Math.Sin(dblAngle) / 2) / dblAssessmentFactor;
							if (actualHeigth < ptMinHeight.Z) {
								ptMinHeight.Z = ptMinFigurePosition.Z = ptMinPosition.Z = actualHeigth;
							}

							if (actualHeigth > ptMaxHeight.Z) {
								ptMaxHeight.Z = ptMaxFigurePosition.Z = ptMaxPosition.Z = actualHeigth;
							}
						}
					}

					// Create the roll blocks
					CLine blockLineRoll = null;
					List<CLine> multiAxisStepLines = new List<CLine>();
					if (intRefFigure == 0) {
						blockLineRoll = fg.Lines.FirstOrDefault(l => l.LineType == enmLineType.RollLine);
						multiAxisStepLines = fg.Lines.FindAll(l => l.LineType == enmLineType.MultiAxisStepLine);
					} else {
						blockLineRoll = fg.Lines.FirstOrDefault(l => l.LineType == enmLineType.SecondRollLine);
						multiAxisStepLines = fg.Lines.FindAll(l => l.LineType == enmLineType.SecondMultiAxisLine);
					}

					if (blockLineRoll != null & blnDrawRoll) {
						// Roll stones take their size from the roll line's own first step.
						double dbl1mmInmm = blockLineRoll.Steps.First().StepLength * dblBlockLenghtFactor;
						double dbl1mmInmmMinWidth = dbl1mmInmm * dblBlockWidthFactor;
						double dbl1mmInmmMinHeigth = dbl1mmInmm * dblBlockHeigthFactor;
						// Roll first step
						CStep blockRoll = blockLineRoll.Steps.Last();
						// Roll stones sit on the Z = length layer, between the pitch stones above
						// and the yaw stones at Z = 0.
						Point3D ptMove = new Point3D(blockRoll.Point2.X, dbl1mmInmmMinWidth, dbl1mmInmm);
						Point3D ptRoll = new Point3D(blockRoll.Point2.X + dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmm);
						Point3D ptRollLower = new Point3D(blockRoll.Point2.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, dbl1mmInmm);
						//Rotate
						double dblAngle = AngleUnit.Turn.ConvertTo(blockRoll.Point2.Height.Z * dblAssessmentFactor);
						if (dblAngle > 45) {
							dblAngle = 45;
						} else if (dblAngle < -45) {
							dblAngle = -45;
						}

						// Roll turns about the X axis around the stone's center, with the angle
						// not negated.
						RotateTransform3D rotateWheel = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), dblAngle), ptRollLower);
						this.strRotateTransform = "1,0,0," + dblAngle.ToString(CultureInfo.InvariantCulture) + "," + ptRollLower.X.ToString(CultureInfo.InvariantCulture) + "," + ptRollLower.Y.ToString(CultureInfo.InvariantCulture) + "," + ptRollLower.Z.ToString(CultureInfo.InvariantCulture);
						BoxVisual3D Block = null;
						// Roll uses red where pitch uses blue; the rest of the material choice
						// matches pitch.
						if (fg.AngleType == enmAngleType.Angle) {
							Block = DrawPitchAndRollDominoStone(ptMove, ptRollLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, intRefFigure == 0 ? matFrontRed : matFrontOrange, intRefFigure == 0 ? matFrontRed : matFrontOrange, true);
						} else if (fg.AngleType == enmAngleType.MeasuredAngle) {
							Block = DrawPitchAndRollDominoStone(ptMove, ptRollLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackYellow, matFrontYellow, true);
						} else {
							Block = DrawPitchAndRollDominoStone(ptMove, ptRollLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackBlack, matFrontBlack, true);
						}

						blockRoll.UIElement2 = Block;

						// Roll steps
						foreach (CStep blockStep in blockLineRoll.Steps) {
							ptMove = new Point3D(blockStep.Point1.X, dbl1mmInmmMinWidth, dbl1mmInmm);
							ptRoll = new Point3D(blockStep.Point1.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, dbl1mmInmm);
							ptRollLower = new Point3D(blockStep.Point1.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, dbl1mmInmm);
							//Rotate
							dblAngle = AngleUnit.Turn.ConvertTo(blockStep.Point1.Height.Z * dblAssessmentFactor);
							if (dblAngle > 45) {
								dblAngle = 45;
							} else if (dblAngle < -45) {
								dblAngle = -45;
							}

							rotateWheel = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), dblAngle), ptRollLower);
							this.strRotateTransform = "1,0,0," + dblAngle.ToString(CultureInfo.InvariantCulture) + "," + ptRollLower.X.ToString(CultureInfo.InvariantCulture) + "," + ptRollLower.Y.ToString(CultureInfo.InvariantCulture) + "," + ptRollLower.Z.ToString(CultureInfo.InvariantCulture);
							if (fg.AngleType == enmAngleType.Angle) {
								Block = DrawPitchAndRollDominoStone(ptMove, ptRollLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, intRefFigure == 0 ? matFrontRed : matFrontOrange, intRefFigure == 0 ? matFrontRed : matFrontOrange, blnDrawRoll);
							} else if (fg.AngleType == enmAngleType.MeasuredAngle) {
								Block = DrawPitchAndRollDominoStone(ptMove, ptRollLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackYellow, matFrontYellow, blnDrawRoll);
							} else {
								Block = DrawPitchAndRollDominoStone(ptMove, ptRollLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackBlack, matFrontBlack, blnDrawRoll);
							}

							blockStep.UIElement = Block;
							double actualHeigth = (dbl1mmInmm * Math.Sin(dblAngle) / 2) / dblAssessmentFactor;
							if (actualHeigth < ptMinHeight.Z) {
								ptMinHeight.Z = ptMinFigurePosition.Z = ptMinPosition.Z = actualHeigth;
							}

							if (actualHeigth > ptMaxHeight.Z) {
								ptMaxHeight.Z = ptMaxFigurePosition.Z = ptMaxPosition.Z = actualHeigth;
							}
						}
					}

					// Create the yaw blocks
					CLine blockLineYaw = null;
					if (intRefFigure == 0) {
						blockLineYaw = fg.Lines.FirstOrDefault(l => l.LineType == enmLineType.YawLine);
					} else {
						blockLineYaw = fg.Lines.FirstOrDefault(l => l.LineType == enmLineType.SecondYawLine);
					}

					if (blockLineYaw != null & blnDrawYaw) {
						// Yaw stones are sized from the pitch line's first step, not from the yaw
						// line's.
						double dbl1mmInmm = blockLinePitch.Steps.First().StepLength * dblBlockLenghtFactor;
						double dbl1mmInmmMinWidth = dbl1mmInmm * dblBlockWidthFactor;
						double dbl1mmInmmMinHeigth = dbl1mmInmm * dblBlockHeigthFactor;
						foreach (CStep blockYaw in blockLineYaw.Steps) {
							// Yaw stones sit on the Z = 0 layer, with their pivot half a length
							// past Point1.X.
							Point3D ptMove = new Point3D(blockYaw.Point1.X, dbl1mmInmmMinWidth, dbl1mmInmm * 2);
							Point3D ptCenter = new Point3D(blockYaw.Point1.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, dbl1mmInmm * 2);
							Point3D ptCenterLower = new Point3D(blockYaw.Point1.X + (dbl1mmInmm / 2), dbl1mmInmmMinWidth, 0);
							// Yaw reads the Y component of Point2's height rather than Z, and
							// turns about the Z axis.
							double dblAngle = AngleUnit.Turn.ConvertTo(blockYaw.Point2.Height.Y * dblAssessmentFactor);
							if (dblAngle > 45) {
								dblAngle = 45;
							} else if (dblAngle < -45) {
								dblAngle = -45;
							}

							RotateTransform3D rotateWheel = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), dblAngle), ptCenterLower);
							this.strRotateTransform = "0,0,1," + dblAngle.ToString(CultureInfo.InvariantCulture) + "," + ptCenterLower.X.ToString(CultureInfo.InvariantCulture) + "," + ptCenterLower.Y.ToString(CultureInfo.InvariantCulture) + "," + ptCenterLower.Z.ToString(CultureInfo.InvariantCulture);
							BoxVisual3D Block = null;
							// Only Angle figures get green or orange; every other angle type is
							// yellow here, with no black case as in pitch and roll.
							if (fg.AngleType == enmAngleType.Angle) {
								Block = DrawPitchAndRollDominoStone(ptMove, ptCenterLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, intRefFigure == 0 ? matFrontGreen : matFrontOrange, intRefFigure == 0 ? matFrontGreen : matFrontOrange, blnDrawYaw);
							} else {
								Block = DrawPitchAndRollDominoStone(ptMove, ptCenterLower, dbl1mmInmm, dbl1mmInmmMinWidth, dbl1mmInmmMinHeigth, rotateWheel, matBackYellow, matFrontYellow, blnDrawYaw);
							}

							blockYaw.UIElement = Block;
							double actualHeigth = (dbl1mmInmm * Math.Sin(dblAngle) / 2) / dblAssessmentFactor;
							if (actualHeigth < ptMinHeight.Z) {
								ptMinHeight.Z = ptMinFigurePosition.Z = ptMinPosition.Z = actualHeigth;
							}

							if (actualHeigth > ptMaxHeight.Z) {
								ptMaxHeight.Z = ptMaxFigurePosition.Z = ptMaxPosition.Z = actualHeigth;
							}
						}
					}
				}
			}

			// After all stones are placed, the range fields get fixed bounds: the minimum goes
			// back to the origin and the maximum becomes the figure length plus multiples of the
			// step distance; the Z extremes tracked above remain only in ptMinFigurePosition and
			// ptMaxFigurePosition.
			ptMinPosition = ptMinObjectPosition = ptMinHeight = new CPoint3D(0, 0, 0);
			ptMaxPosition = new CPoint3D(fig.FigureSize.Length, fig.StepDistanceX, fig.StepDistanceX * 2);
			ptMinObjectPosition = new CPoint3D(ptMinFigurePosition.X, 0, 0);
			// ptMaxObjectPosition keeps its previous X and takes three step distances in Z.
			ptMaxObjectPosition = new CPoint3D(ptMaxObjectPosition.X, fig.StepDistanceX, fig.StepDistanceX * 3);
			ptMaxHeight = new CPoint3D(0, 0, 0);
			// Zeroes Y on every line and step of the figures in blocks, not on the figures
			// returned by CreateYawLine; the stones already hold copied Point3D coordinates, so
			// they do not move.
			List<CLine> AllLines = blocks.SelectMany(p => p.Lines).ToList();
			foreach (CLine line in AllLines) {
				line.LineLocation.Y = 0;
				foreach (CStep step in line.Steps) {
					step.Point1.Y = step.Point2.Y = 0;
				}
			}

			// Falling lines, the assessment axis and the Y scale are turned off, and the scale and
			// UIElement are pointed at the clone before mvFigure is returned.
			blnDrawFallingLines = false;
			this.objCoordinateSystem.DrawAssessmentAxis = false;
			this.objCoordinateSystem.Scala.Figure = fig;
			fig.ScalaYPosition = enmScalaPosition.None;
			fig.UIElement = mvFigure;
			vctCameraDirection = fig.CameraDirection;
			CTrace.TraceEndMethod();
			return mvFigure;
		}

		/// <summary>
		/// Use this method if the block should be build by offset lines, therfor the center is not at the top of the block.
		/// </summary>
		/// <param name="pt1">Position of the impulse</param>
		/// <param name="pt2">Position of the element and rotation center</param>
		/// <param name="dblBlockLength">Block Length</param>
		/// <param name="dblBlockWidth">Block width</param>
		/// <param name="dblBlockThickness">Block thickness</param>
		/// <param name="rt">Rotate transfrom</param>
		/// <param name="matFront">Material on the front side</param>
		/// <param name="matBack">Material on the back side</param>
		private BoxVisual3D DrawPitchAndRollDominoStone(
													Point3D pt1,
													Point3D pt2,
													double dblBlockLength,
													double dblBlockWidth,
													double dblBlockThickness,
													RotateTransform3D rt,
													Material matFront,
													Material matBack) {
			// Forwards with true, so stones drawn through this overload are always added to the
			// figure.
			return DrawPitchAndRollDominoStone(pt1, pt2, dblBlockLength, dblBlockWidth, dblBlockThickness, rt, matFront, matBack, true);
		}

		/// <summary>
		/// Use this method if the block should be build by offset lines, therfor the center is not at the top of the block.
		/// </summary>
		/// <param name="pt1">Position of the impulse (front bottom left)</param>
		/// <param name="pt2">Position of the element (center left)</param>
		/// <param name="dblBlockLength">Block Length</param>
		/// <param name="dblBlockWidth">Block width</param>
		/// <param name="dblBlockThickness">Block thickness</param>
		/// <param name="rt">Rotate transfrom</param>
		/// <param name="matFront">Material on the front side</param>
		/// <param name="matBack">Material on the back side</param>
		/// <param name="blnAddToVisualFigure">Set to true to add the drawn block to the 3d figure</param>
		/// <returns>The drawn block</returns>
		private BoxVisual3D DrawPitchAndRollDominoStone(
													Point3D pt1,
													Point3D pt2,
													double dblBlockLength,
													double dblBlockWidth,
													double dblBlockThickness,
													RotateTransform3D rt,
													Material matFront,
													Material matBack,
													bool blnAddToVisualFigure) {
			// The box is centered on pt2, with Length along X, Width along Y and Height (the
			// thickness) along Z, all before rt turns it about its pivot.
			BoxVisual3D Block = new BoxVisual3D() {
				Center = new Point3D(pt2.X, pt2.Y, pt2.Z),
				Length = dblBlockLength,
				Width = dblBlockWidth,
				Height = dblBlockThickness,
				Material = matFront,
				BackMaterial = matBack,
				Transform = rt
			};
			// The key is recorded even when the stone is not added; its thirteen comma fields are
			// what DrawImportedBoxes splits by index, and the paired point is the stone's center.
			lstFigurePoints.Add(new KeyValuePair<string, Point3D>(fig.AssessmentMethod.ToString() + "," +
				fig.ViewMode3D.ToString() + "," + fig.FigureType.ToString() + "," +
				dblBlockLength.ToString(CultureInfo.InvariantCulture) + "," + dblBlockWidth.ToString(CultureInfo.InvariantCulture) + "," +
				dblBlockThickness.ToString(CultureInfo.InvariantCulture) + "," + strRotateTransform, pt2));
			// The outline has the box's extent: X starts at pt1.X and runs one length, while Y and
			// Z are centered on pt2; with length 95, pt1.X 0 and pt2.X 47.5, it spans 0 to 95,
			// matching the box.
			BoundingBoxVisual3D box = new BoundingBoxVisual3D();
			Rect3D rct3D = new Rect3D(new Point3D(pt1.X, pt2.Y - (dblBlockWidth / 2), pt2.Z - (dblBlockThickness / 2)), new Size3D(dblBlockLength, dblBlockWidth, dblBlockThickness));
			box.BoundingBox = rct3D;
			box.Fill = Brushes.Black;
			// The edge diameter is 1.5% of the block length, 1.425 for a length of 95.
			box.Diameter = dblBlockLength * 0.015;
			// As a child of the block, the outline is turned with it by rt.
			Block.Children.Add(box);
			if (blnAddToVisualFigure) {
				mvFigure.Children.Add(Block);
			}

			return Block;
		}

		/// <summary>
		/// Draw the imported boxes.
		/// </summary>
		public void DrawImportedBoxes(List<KeyValuePair<string, Point3D>> lstImportedBoxes, enmFigureType ImportedFigureType) {
			try {
				// Each key splits into the fields written by DrawPitchAndRollDominoStone: 0 to 2
				// are figure settings, 3 to 5 the size, 6 to 9 the rotation axis and angle, and 10
				// to 12 the pivot.
				for (int i = 0; i < lstImportedBoxes.Count; i++) {
					string[] FigureProperties = lstImportedBoxes[i].Key.Split(',');
					string strAssessmentMethod = FigureProperties.First();
					enmAssessmentMethod intAssessmentMethod = enmAssessmentMethod.Absolute;
					// An unparsable value leaves the enum's zero value, which is then compared
					// like any other.
					Enum.TryParse<enmAssessmentMethod>(strAssessmentMethod, out intAssessmentMethod);
					if (intAssessmentMethod == fig.AssessmentMethod) {
						enmViewMode3D intViewMode3D = enmViewMode3D.Unknown;
						Enum.TryParse<enmViewMode3D>(FigureProperties[1], out intViewMode3D);
						// Only boxes made for the current assessment method, view mode and
						// ImportedFigureType are redrawn; the two view modes and the rotary plate
						// and spindle types named here are never redrawn.
						if (fig.ViewMode3D == intViewMode3D && intViewMode3D != enmViewMode3D.PitchAndRollLineWithTwist && intViewMode3D != enmViewMode3D.PitchAndRollLollipops) {
							string strFigureType = FigureProperties[2];
							enmFigureType intFigureType = enmFigureType.Line;
							Enum.TryParse<enmFigureType>(strFigureType, out intFigureType);
							if (intFigureType == ImportedFigureType && intFigureType != enmFigureType.RotaryPlate && intFigureType != enmFigureType.Spindle) {
								double dblBlockLength = Convert.ToDouble(FigureProperties[3], CultureInfo.InvariantCulture);
								double dblBlockWidth = Convert.ToDouble(FigureProperties[4], CultureInfo.InvariantCulture);
								double dblBlockThickness = Convert.ToDouble(FigureProperties[5], CultureInfo.InvariantCulture);
								double dblTransformAngle = Convert.ToDouble(FigureProperties[6], CultureInfo.InvariantCulture);
								double dblTransformAngle1 = Convert.ToDouble(FigureProperties[7], CultureInfo.InvariantCulture);
								double dblTransformAngle2 = Convert.ToDouble(FigureProperties[8], CultureInfo.InvariantCulture);
								double dblTransformAngle3 = Convert.ToDouble(FigureProperties[9], CultureInfo.InvariantCulture);
								Point3D pt3 = new Point3D(Convert.ToDouble(FigureProperties[10], CultureInfo.InvariantCulture), Convert.ToDouble(FigureProperties[11], CultureInfo.InvariantCulture), Convert.ToDouble(FigureProperties[12], CultureInfo.InvariantCulture));
								// dblTransformAngle, dblTransformAngle1 and dblTransformAngle2
								// form the axis vector and dblTransformAngle3 the angle, in the
								// order that strRotateTransform writes them.
								RotateTransform3D rt = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(dblTransformAngle, dblTransformAngle1, dblTransformAngle2), dblTransformAngle3), pt3);
								Point3D centerBlock = lstImportedBoxes[i].Value;
								// Imported boxes are pink on both sides, get no outline and are
								// not added to lstFigurePoints.
								BoxVisual3D Block = new BoxVisual3D() {
									Center = new Point3D(centerBlock.X, centerBlock.Y, centerBlock.Z),
									Length = dblBlockLength,
									Width = dblBlockWidth,
									Height = dblBlockThickness,
									Material = new DiffuseMaterial(new SolidColorBrush(Colors.Pink)),
									BackMaterial = new DiffuseMaterial(new SolidColorBrush(Colors.Pink)),
									Transform = rt
								};
								mvFigure.Children.Add(Block);
							}
						}
					}
				}
			} catch (Exception e) {
				// A key with too few fields or a malformed number ends the loop here; boxes
				// already added stay in mvFigure, and the error is traced and shown rather than
				// thrown.
				var ee = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), e);
				CTrace.TraceException(this, ee);
				CException.ShowException(ee);
			}
		}
	}
}
