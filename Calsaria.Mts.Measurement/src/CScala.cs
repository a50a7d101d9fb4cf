/*
 * Builds HelixToolkit WPF 3D scale decorations for a measured figure: billboard tick labels, axis
 * titles, small markers and light blue grid lines. These are kept in several ModelVisual3D
 * containers that callers fetch through the getters. CreateMainScala labels object positions along
 * X, Y and Z. CreateAssessmentScala labels deviation heights scaled by the drawer's
 * AssessmentFactor, or hands over to CreateAssessmentScalaPerFigure to label each child figure or
 * line on its own. All placement reads bounds from the CFigureDrawer3D given to the constructor,
 * every billboard label is also appended to one shared list, and tick spacing comes from
 * CalculateScalaStepSize.
 */
using Calsaria.Support;
using Calsaria.Support.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// CreateMainScala empties every container except mvAssessmentScala and also empties the
	/// billboard list. CreateAssessmentScala empties only mvAssessmentScala, mvGridLines and
	/// mvGridLabels, so mvAssessmentScalaGridLines is emptied only by CreateMainScala and Clear,
	/// and the list only by CreateMainScala. Calling CreateMainScala before an assessment builder
	/// therefore starts both from empty. Repeating an assessment builder alone appends another set
	/// of grid lines and list entries, and CreateAssessmentScala drops the main grid container that
	/// CreateMainScala placed in mvGridLines.
	/// </summary>
	public class CScala
	{
		/// <summary>
		/// Root returned by CreateMainScala; it receives the shared zero label, the X, Y and Z tick
		/// labels, their markers and the axis titles.
		/// </summary>
		private ModelVisual3D mvMainScala = new ModelVisual3D();
		private ModelVisual3D mvMainScalaLabels = new ModelVisual3D();
		/// <summary>
		/// Root returned by both assessment builders; it holds their tick labels and titles, while
		/// their grid lines go to mvAssessmentScalaGridLines.
		/// </summary>
		private ModelVisual3D mvAssessmentScala = new ModelVisual3D();
		/// <summary>
		/// Attached as a child of mvGridLines at the end of CreateMainScala, which empties it
		/// first.
		/// </summary>
		private ModelVisual3D mvMainScalaGridLines = new ModelVisual3D();
		/// <summary>
		/// Receives the lines drawn by CreateGridLineX, Y and Z during assessment building and is
		/// attached to mvGridLines at the end of each assessment builder. A WPF Visual3D can have
		/// only one parent, so mvGridLines must not still hold this container when it is added
		/// again.
		/// </summary>
		private ModelVisual3D mvAssessmentScalaGridLines = new ModelVisual3D();
		private ModelVisual3D mvMainScalaGridLabels = new ModelVisual3D();
		private ModelVisual3D mvAssessmentScalaGridLabels = new ModelVisual3D();
		/// <summary>
		/// Aggregate grid container exposed through GridLines; it holds the per-scale grid
		/// containers themselves as children, not copies of their lines.
		/// </summary>
		private ModelVisual3D mvGridLines = new ModelVisual3D();
		private ModelVisual3D mvGridLabels = new ModelVisual3D();
		/// <summary>
		/// Every BillboardTextVisual3D made by any builder, in creation order; only CreateMainScala
		/// empties it, not Clear and not the assessment builders.
		/// </summary>
		private List<BillboardTextVisual3D> lstBillboardTextVisuals = new List<BillboardTextVisual3D>();

		/// <summary>
		/// Source of every bound the placement uses (MaxPosition, MaxFigurePosition,
		/// MinFigurePosition, MaxHeight, MinHeight, AssessmentFactor) and of fd.Figure, whose scale
		/// position settings drive most placement checks.
		/// </summary>
		private CFigureDrawer3D fd;

		/// <summary>
		/// Passed as the step count to CalculateScalaStepSize in CreateMainScala; as a byte it
		/// ranges from 0 to 255, and 0 makes the step division go by zero.
		/// </summary>
		private byte bytMainScalaStepCount = 10;
		/// <summary>
		/// Upper bound on ticks per side in every assessment loop, which run i from 1 to this
		/// value, and the divisor for their step size, so with 5 at most five steps beyond zero are
		/// labelled on each half of an axis.
		/// </summary>
		private byte bytAssessmentScalaStepCount = 5;
		/// <summary>
		/// Marker size relative to the drawer's MaxPosition: X markers are spheres with half of
		/// this as radius, Y and Z markers are boxes with the full value as edge; MaxPosition.X of
		/// 2 gives X spheres of radius 0.005.
		/// </summary>
		private double dblMainScalaSphereRadiusFactor = 0.005;

		/// <summary>
		/// The label flags are copied from Config.MeasurementLayout once, when the instance is
		/// created; later config changes take effect only through the Show* setters. The general
		/// flag enables all three main axes, each per-axis flag only its own.
		/// </summary>
		private bool blnShowScalaLabel = Config.MeasurementLayout.ShowAxisLabels;
		private bool blnShowScalaXLabel = Config.MeasurementLayout.ShowAxisXLabels;
		private bool blnShowScalaYLabel = Config.MeasurementLayout.ShowAxisYLabels;
		private bool blnShowScalaZLabel = Config.MeasurementLayout.ShowAxisZLabels;

		/// <summary>
		/// Same scheme for the assessment scale: an assessment axis is labelled when the general
		/// flag or that axis's own flag is set.
		/// </summary>
		private bool blnShowAssessmentScalaLabel = Config.MeasurementLayout.ShowAssessmentAxisLabels;
		private bool blnShowAssessmentScalaXLabel = Config.MeasurementLayout.ShowAssessmentAxisXLabels;
		private bool blnShowAssessmentScalaYLabel = Config.MeasurementLayout.ShowAssessmentAxisYLabels;
		private bool blnShowAssessmentScalaZLabel = Config.MeasurementLayout.ShowAssessmentAxisZLabels;

		private CFigure fig;
		/// <summary>
		/// Most placement checks read fd.Figure, while the zero label text, the angle labels, the
		/// line lists and the parent checks read this field, so both should refer to the same
		/// figure.
		/// </summary>
		public CFigure Figure
		{
			get { return fig; }
			set { fig = value; }
		}
		
		public byte MainScalaStepCount
		{
			get { return bytMainScalaStepCount; }
			set { bytMainScalaStepCount = value; }
		}

		public ModelVisual3D MainScala
		{
			get { return mvMainScala; }
		}

		public ModelVisual3D MainScalaGridLines
		{
			get { return mvMainScalaGridLines; }
		}

		public ModelVisual3D MainScalaGridLabels
		{
			get { return mvMainScalaGridLabels; }
		}

		public ModelVisual3D AssessmentScala
		{
			get { return mvAssessmentScala; }
		}

		public ModelVisual3D AssessmentScalaGridLines
		{
			get { return mvAssessmentScalaGridLines; }
		}

		public ModelVisual3D AssessmentScalaGridLabels
		{
			get { return mvAssessmentScalaGridLabels; }
		}

		public ModelVisual3D GridLines
		{
			get { return mvGridLines; }
		}

		public ModelVisual3D GridLabels
		{
			get { return mvGridLabels; }
		}

		/// <summary>
		/// Exposes the live list, not a copy, so callers see it emptied and refilled by the next
		/// CreateMainScala call.
		/// </summary>
		public List<BillboardTextVisual3D> BillBoardTextVisuals
		{
			get { return lstBillboardTextVisuals; }
		}

		public bool ShowScalaLabel
		{
			get { return blnShowScalaLabel; }
			set { blnShowScalaLabel = value; }
		}

		public bool ShowScalaXLabel
		{
			get { return blnShowScalaXLabel; }
			set { blnShowScalaXLabel = value; }
		}

		public bool ShowScalaYLabel
		{
			get { return blnShowScalaYLabel; }
			set { blnShowScalaYLabel = value; }
		}

		public bool ShowScalaZLabel
		{
			get { return blnShowScalaZLabel; }
			set { blnShowScalaZLabel = value; }
		}
		
		public bool ShowAssessmentScalaLabel
		{
			get { return blnShowAssessmentScalaLabel; }
			set { blnShowAssessmentScalaLabel = value; }
		}

		public bool ShowAssessmentScalaXLabel
		{
			get { return blnShowAssessmentScalaXLabel; }
			set { blnShowAssessmentScalaXLabel = value; }
		}

		public bool ShowAssessmentScalaYLabel
		{
			get { return blnShowAssessmentScalaYLabel; }
			set { blnShowAssessmentScalaYLabel = value; }
		}

		public bool ShowAssessmentScalaZLabel
		{
			get { return blnShowAssessmentScalaZLabel; }
			set { blnShowAssessmentScalaZLabel = value; }
		}

		/// <summary>
		/// Stores both references without checks; every builder dereferences fd and fig, so neither
		/// may be null.
		/// </summary>
		public CScala(CFigure fig, CFigureDrawer3D fd)
		{
			this.fig = fig;
			this.fd = fd;
		}

		/// <summary>
		/// Rebuilds the main scale from scratch and returns mvMainScala. A shared 0 label is placed
		/// first when all three axes meet at the origin. X, Y and Z are then handled in turn, each
		/// drawn only when the helper yields at least one nonzero distinct position, the axis is
		/// enabled in the figure and the label flags allow it. Finally mvMainScalaGridLines is
		/// attached to mvGridLines, which was emptied at the start.
		/// </summary>
		public ModelVisual3D CreateMainScala()
		{
			// Clear visuals	
			mvMainScala.Children.Clear();
			mvMainScalaLabels.Children.Clear();
			mvMainScalaGridLines.Children.Clear();
			mvAssessmentScalaGridLines.Children.Clear();
			mvMainScalaGridLabels.Children.Clear();
			mvAssessmentScalaGridLabels.Children.Clear();
			mvGridLines.Children.Clear();
			mvGridLabels.Children.Clear();
			lstBillboardTextVisuals.Clear();

			// Zero Label
			Point3D ptXLabel = GetScalaLabelPosition(enmMeasurementDirection.PosX, 0);
			Point3D ptYLabel = GetScalaLabelPosition(enmMeasurementDirection.PosY, 0);
			Point3D ptZLabel = GetScalaLabelPosition(enmMeasurementDirection.PosZ, 0);
			// Handed to all three GetDistinctPos* calls below, so the position lists know whether
			// the shared zero label was drawn.
			bool showZero = false;
			if (ptXLabel.Equals(ptYLabel) && ptXLabel.Equals(ptZLabel))
			{
				if (blnShowScalaLabel || blnShowScalaXLabel || blnShowScalaYLabel || blnShowScalaZLabel)
				{
					// Stichmaß
					BillboardTextVisual3D txtLabel2 = new BillboardTextVisual3D();
					txtLabel2.Position = new Point3D(0, 0, 0);
					txtLabel2.Text = "0";
					// In the rolled-out wobble view the origin stands for an angle, so the zero
					// label shows the start position with a degree sign instead of 0.
					if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
					{
						txtLabel2.Text = fig.StartPosition.ToString() + "°";
					}
					txtLabel2.FontSize = 16;
					txtLabel2.DepthOffset = 0.001;
					txtLabel2.VerticalAlignment = VerticalAlignment.Top;
					mvMainScala.Children.Add(txtLabel2);
					showZero = true;

					lstBillboardTextVisuals.Add(txtLabel2);
				}
			}

			#region X-Scala

			// X-Scala
			double dblStepLengthX = CalculateScalaStepSize(CMeasurement.LengthUnit.FromMeters(fd.MaxObjectPosition.X), bytMainScalaStepCount);
			// The X axis needs a nonempty position list with a nonzero entry, an X scale position
			// other than None, a figure type other than Wobble and an enabled label flag; failing
			// any of these skips the whole axis, title included.
			List<double> lstPositionsX = fig.FigureHelper.GetDistinctPosX(showZero, true);
			if (lstPositionsX.Count > 0)
			{
				if (lstPositionsX.Where(p => p != 0).ToList().Count > 0)
				{
					if (fd.Figure.ScalaXPosition != enmScalaPosition.None && fig.FigureType != enmFigureType.Wobble)
					{
						if (blnShowScalaLabel || blnShowScalaXLabel)
						{
							// Counts labels from 1, so the first angle label already lies one
							// angular step past the start position.
							int cnt = 1;
							double dblMax = GetMaxScalaPositionX();
							double dblMin = GetMinScalaPositionX();
							foreach (double dblPos in lstPositionsX)
							{
								// Angle of the cnt-th step: 360 times NumberOfRotations split into
								// StepCountX-1 intervals, plus StartPosition. With one rotation,
								// StepCountX 5 and StartPosition 30 each step is 90, and cnt 1 to
								// 4 gives 120, 210, 300 and 390, shown as 30 after the modulo
								// below. StepCountX must exceed 1 for a finite step.
								double dbl = (Convert.ToDouble(360 * fig.NumberOfRotations) / Convert.ToDouble(fig.StepCountX-1) * cnt) + fig.StartPosition;

								// Circular measurements and the rolled-out wobble view label the
								// angle computed above; all other cases label the position
								// converted to the current length unit and format string.
								string strPos = (fig.MeasurementDirection == enmMeasurementDirection.Circular || fig.ViewMode3D == enmViewMode3D.WobbleRolledOut
									? (dbl % 360) + "°"
									: CMeasurement.LengthUnit.FromMeters(dblPos).ToString(CMeasurement.LengthUnitFormat.FormatString)
									);

								Point3D ptLabelPos = GetScalaLabelPosition(enmMeasurementDirection.PosX, dblPos);
								BillboardTextVisual3D txtLabel = new BillboardTextVisual3D();
								txtLabel.Position = ptLabelPos;
								txtLabel.Text = strPos;
								txtLabel.BorderThickness = new Thickness(0);
								txtLabel.FontSize = 16;
								txtLabel.DepthOffset = 0.0001;
								txtLabel.VerticalAlignment = VerticalAlignment.Top;
								txtLabel.Foreground = Brushes.Red;
								mvMainScala.Children.Add(txtLabel);

								lstBillboardTextVisuals.Add(txtLabel);

								EllipsoidVisual3D sphere = new EllipsoidVisual3D();
								sphere.Center = ptLabelPos;
								// Sphere radius here is half of the Y and Z box edge, keeping the
								// X markers about the same size on screen when the extents are
								// similar.
								sphere.RadiusX = sphere.RadiusY = sphere.RadiusZ = fd.MaxPosition.X * dblMainScalaSphereRadiusFactor * 0.5;
								sphere.Material = Materials.Black;
								mvMainScala.Children.Add(sphere);

								cnt++;
							}

							// The X / unit title names the length unit, so it is drawn only when
							// the labels above are lengths, not angles.
							if (fig.MeasurementDirection != enmMeasurementDirection.Circular && fig.ViewMode3D != enmViewMode3D.WobbleRolledOut && fig.FigureType != enmFigureType.Wobble)
							{
								BillboardTextVisual3D txtLabel = new BillboardTextVisual3D();
								// The title sits 7 percent of the scale span beyond the last scale
								// position; both bounds already carry the 1.1 margin, so
								// MaxObjectPosition.X 2 and MinObjectPosition.X 0 give 2.2 + 0.154
								// = 2.354.
								txtLabel.Position = GetScalaLabelPosition(enmMeasurementDirection.PosX, dblMax + ((dblMax - dblMin) * 0.07));
								// The AngleCalsariaSCS family puts the title at a fixed spot just
								// past dblMax, 0.01 above the XY plane, without regard to the X
								// scale position setting.
								if (fig.FigureType == enmFigureType.AngleCalsariaSCS ||
									fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist ||
									fig.FigureType == enmFigureType.AngleCalsariaSCSLines)
								{
									txtLabel.Position = GetScalaLabelPositionAngleSCS(dblMax + 0.01);
								}
								txtLabel.Text = "X / " + CMeasurement.LengthUnit.GetPostfix();
								txtLabel.BorderThickness = new Thickness(0);
								txtLabel.FontSize = 16;
								txtLabel.FontWeight = FontWeights.Bold;
								txtLabel.Foreground = Brushes.Red;
								txtLabel.DepthOffset = 0.0001;
								txtLabel.VerticalAlignment = VerticalAlignment.Center;
								txtLabel.HorizontalAlignment = HorizontalAlignment.Center;
								mvMainScala.Children.Add(txtLabel);

								lstBillboardTextVisuals.Add(txtLabel);
							}
						}
					}
				}
			}

			#endregion

			#region Y-Scala

			// Y-Scala
			double dblStepLengthY = CalculateScalaStepSize(CMeasurement.LengthUnit.FromMeters(fd.MaxObjectPosition.Y), bytMainScalaStepCount);
			List<double> lstPositionsY = fig.FigureHelper.GetDistinctPosY(showZero, true);
			bool showYAxis = true;
			// AngleCalsariaSCS figures, and children of one, get no Y labels or title; the check
			// looks only one level up through ParentFigure.
			if (fig.FigureType == enmFigureType.AngleCalsariaSCS ||
				fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
			{
				showYAxis = false;
			}
			else if (fig.IsChildFigure)
			{
				if (fig.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCS || 
					fig.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
				{
					showYAxis = false;
				}
			}

			if (lstPositionsY.Count > 0)
			{
				if (lstPositionsY.Where(p => p != 0).ToList().Count > 0)
				{
					if (fd.Figure.ScalaYPosition != enmScalaPosition.None && fig.FigureType != enmFigureType.Wobble)
					{
						if (blnShowScalaLabel || blnShowScalaYLabel)
						{
							if (showYAxis)
							{
								double dblMax = GetMaxScalaPositionY();
								// Y labels are placed straight on the Y axis at X 0 and Z 0 rather
								// than through GetScalaLabelPosition, so the Y scale position
								// setting only decides whether the axis is drawn, not where.
								foreach (double dblPos in lstPositionsY)
								{
									// Stichmaß
									string strPos = CMeasurement.LengthUnit.FromMeters(dblPos).ToString(CMeasurement.LengthUnitFormat.FormatString);

									BillboardTextVisual3D txtLabel = new BillboardTextVisual3D();
									txtLabel.Position = new Point3D(0, dblPos, 0);
									txtLabel.Text = strPos;
									txtLabel.FontSize = 16;
									txtLabel.DepthOffset = 0.001;
									txtLabel.Foreground = Brushes.DarkBlue;
									txtLabel.VerticalAlignment = VerticalAlignment.Top;
									txtLabel.HorizontalAlignment = HorizontalAlignment.Right;
									mvMainScala.Children.Add(txtLabel);

									lstBillboardTextVisuals.Add(txtLabel);

									//Sphere für Stichmaß erstellen
									BoxVisual3D sphere = new BoxVisual3D();
									sphere.Center = new Point3D(0, dblPos, 0);
									sphere.Width = sphere.Height = sphere.Length = fd.MaxPosition.Y * dblMainScalaSphereRadiusFactor;
									sphere.Fill = Brushes.Black;
									mvMainScala.Children.Add(sphere);
								}
								BillboardTextVisual3D txtLabel3 = new BillboardTextVisual3D();
								// The Y title sits at 1.07 times dblMax, itself 1.1 times
								// MaxObjectPosition.Y, so MaxObjectPosition.Y 1.0 puts it at
								// 1.177.
								txtLabel3.Position = new Point3D(0, dblMax * 1.07, 0);
								txtLabel3.Text = "Y / " + CMeasurement.LengthUnit.GetPostfix();
								txtLabel3.FontSize = 16;
								txtLabel3.FontWeight = FontWeights.Bold;
								txtLabel3.Foreground = Brushes.DarkBlue;
								txtLabel3.DepthOffset = 0.002;
								txtLabel3.VerticalAlignment = VerticalAlignment.Center;
								txtLabel3.HorizontalAlignment = HorizontalAlignment.Center;
								mvMainScala.Children.Add(txtLabel3);

								lstBillboardTextVisuals.Add(txtLabel3);
							}
						}
					}
				}
			}

			#endregion

			#region Z-Scala

			// Z-Scala
			double dblStepLengthZ = CalculateScalaStepSize(CMeasurement.LengthUnit.FromMeters(fd.MaxObjectPosition.Z), bytMainScalaStepCount);
			List<double> lstPositionsZ = fig.FigureHelper.GetDistinctPosZ(showZero, true);
			bool showZAxis = true;
			// Measuring beams, children of a measuring beam and the Wobble2D view show no Z
			// labels; unlike X and Y, a Wobble figure type alone does not hide the Z axis.
			if (fig.FigureType == enmFigureType.MeasuringBeam || 
				fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints ||
				fig.ViewMode3D == enmViewMode3D.Wobble2D)
			{
				showZAxis = false;
			}
			else if (fig.IsChildFigure)
			{
				if (fig.ParentFigure.FigureType == enmFigureType.MeasuringBeam ||
					fig.ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
				{
					showZAxis = false;
				}
			}
			if (lstPositionsZ.Count > 0)
			{
				if (lstPositionsZ.Where(p => p != 0).ToList().Count > 0)
				{
					if (fd.Figure.ScalaZPosition != enmScalaPosition.None)
					{
						if (blnShowScalaLabel || blnShowScalaZLabel)
						{
							if (showZAxis)
							{
								double dblMax = GetMaxScalaPositionZ();
								foreach (double dblPos in lstPositionsZ)
								{
									// Stichmaß
									string strPos = CMeasurement.LengthUnit.FromMeters(dblPos).ToString(CMeasurement.LengthUnitFormat.FormatString);
									Point3D ptLabelPos = GetScalaLabelPosition(enmMeasurementDirection.PosZ, dblPos);

									// The loop stops at the first position beyond dblMax, so every
									// later entry is dropped too, whatever its own value; the
									// label point computed just above is then not used.
									if (dblPos > dblMax)
									{
										break;
									}

									BillboardTextVisual3D txtLabel = new BillboardTextVisual3D();
									txtLabel.Position = ptLabelPos;
									txtLabel.Text = strPos;
									txtLabel.FontSize = 16;
									txtLabel.DepthOffset = 0.001;
									txtLabel.Foreground = Brushes.DarkGreen;
									txtLabel.VerticalAlignment = VerticalAlignment.Center;
									txtLabel.HorizontalAlignment = HorizontalAlignment.Right;
									txtLabel.Padding = new Thickness(5, 0, 5, 0);
									mvMainScala.Children.Add(txtLabel);

									lstBillboardTextVisuals.Add(txtLabel);

									//Sphere für Stichmaß erstellen
									BoxVisual3D sphere = new BoxVisual3D();
									sphere.Center = ptLabelPos;
									sphere.Width = sphere.Height = sphere.Length = fd.MaxPosition.Z * dblMainScalaSphereRadiusFactor;
									sphere.Fill = Brushes.Black;
									mvMainScala.Children.Add(sphere);
								}
								// The title is skipped when dblMax is zero or negative. Otherwise
								// it sits at 1.05 times dblMax on the Z axis, so
								// MaxObjectPosition.Z 0.5 puts it at 0.5775.
								if (dblMax > 0)
								{
									BillboardTextVisual3D txtLabel3 = new BillboardTextVisual3D();
									txtLabel3.Position = GetScalaLabelPosition(enmMeasurementDirection.PosZ, dblMax * 1.05);
									txtLabel3.Text = "Z / " + CMeasurement.LengthUnit.GetPostfix();
									txtLabel3.FontSize = 16;
									txtLabel3.FontWeight = FontWeights.Bold;
									txtLabel3.Foreground = Brushes.Green; 
									// Added to the shared list before its remaining properties are
									// set; the list holds the reference, so the later settings
									// still apply to the listed object.
									lstBillboardTextVisuals.Add(txtLabel3);
									txtLabel3.DepthOffset = 0.002;
									txtLabel3.VerticalAlignment = VerticalAlignment.Bottom;
									txtLabel3.HorizontalAlignment = HorizontalAlignment.Center;
									mvMainScala.Children.Add(txtLabel3);
								}
							}
						}
					}
				}
			}
			#endregion

			#region Grid

			// Merging all the grid lines!
			mvGridLines.Children.Add(mvMainScalaGridLines);

			#endregion

			return mvMainScala;
		}


		/// <summary>
		/// Draws the assessment scale for the whole figure and returns mvAssessmentScala. Each axis
		/// has a positive half, drawn when MaxHeight on that axis is above 0, and a negative half,
		/// drawn when MinHeight is nonzero. Positions are step multiples converted to metres and
		/// multiplied by fd.AssessmentFactor, while label text stays in the assessment unit, or the
		/// angle unit for Z in wobble views. Figures with per-figure scales and a defined base
		/// figure go to CreateAssessmentScalaPerFigure before anything here is cleared.
		/// </summary>
		public ModelVisual3D CreateAssessmentScala()
		{
			if (fd.Figure.HasAssessmentScalaPerFigure && fd.Figure.BaseFigure != enmBaseFigures.Undef)
			{
				return CreateAssessmentScalaPerFigure();
			}

			// Clear visuals			
			mvAssessmentScala.Children.Clear();
			mvGridLines.Children.Clear();
			mvGridLabels.Children.Clear();			

			#region X-Scala

			double dblMaxPos = 0;

			// Assessment X Scala
			double dblStepLength = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(fd.MaxHeight.X - fd.MinHeight.X), bytAssessmentScalaStepCount);
			// The step is in the assessment unit, from the full X height range. With micrometres,
			// MaxHeight.X 37 and MinHeight.X 0 give 37 / 5 = 7.4, rounded up to a step of 10.
			if (fd.MaxHeight.X > 0)
			{
				if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaXLabel)
				{
					// Berechnen der max. Position X auf der Skala Wert auf 10er aufrunden
					dblMaxPos = GetMaxAssessmentScalaPositionX();

					// dblMaxPos is the range rounded up to a whole step in metres, 40 micrometres
					// in that case, and the loop breaks once a tick would pass it. With
					// AssessmentFactor 1000 the ticks land at 0.01 to 0.04, labelled 10 to 40, and
					// the fifth at 0.05 stops the loop.
					for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
					{
						double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor);
						// dblPos is zero only for a zero step or a zero AssessmentFactor; such
						// ticks are left out instead of being stacked at the origin.
						if (dblPos != 0)
						{
							string strVal = (i * dblStepLength).ToString(CMeasurement.AssessmentUnitFormat.FormatString);
							if (dblPos > dblMaxPos * fd.AssessmentFactor)
							{
								break;
							}

							Point3D ptPos = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosX, dblPos);
							// With compared lines the tick is shifted further along X by
							// MaxFigurePosition.X, on top of what the label position already
							// contains.
							if (fig.Lines.Where(p => p.IsCompared).Count() > 0)
							{
								ptPos = new Point3D(fd.MaxFigurePosition.X + ptPos.X, ptPos.Y, ptPos.Z);
							}

							BillboardTextVisual3D txtLabelXAxisTop = new BillboardTextVisual3D();
							txtLabelXAxisTop.Position = ptPos;
							txtLabelXAxisTop.Foreground = Brushes.Red;
							txtLabelXAxisTop.Text = strVal;
							txtLabelXAxisTop.FontSize = 14;
							txtLabelXAxisTop.DepthOffset = 0.001;
							txtLabelXAxisTop.HorizontalAlignment = HorizontalAlignment.Center;
							// A scale on top gets text anchored at its bottom edge so it stands
							// above the tick point; any other scale gets text hanging below it.
							txtLabelXAxisTop.VerticalAlignment = enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaXPosition)
								? VerticalAlignment.Bottom
								: VerticalAlignment.Top;
							mvAssessmentScala.Children.Add(txtLabelXAxisTop);

							lstBillboardTextVisuals.Add(txtLabelXAxisTop);
						}
					}

					// X/mm

					// Now creating the little post in/below the graph, so the user will know what he is seeing.
					BillboardTextVisual3D txtLabelXAxisXTop = new BillboardTextVisual3D();
					txtLabelXAxisXTop.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosX, GetMaxAssessmentScalaPositionX(0.5) * fd.AssessmentFactor * 1.1);
					// The title sits past the last tick: GetMaxAssessmentScalaPositionX(0.5) adds
					// half a step to the rounded maximum, so 40 plus 5 micrometres is 0.045 at
					// factor 1000, and times 1.1 gives 0.0495; compared lines shift it like the
					// ticks.
					Point3D ptXAxis = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosX, GetMaxAssessmentScalaPositionX(0.5) * fd.AssessmentFactor * 1.1);
					if (fig.Lines.Where(p => p.IsCompared).Count() > 0)
					{
						ptXAxis = new Point3D(fd.MaxFigurePosition.X + ptXAxis.X, ptXAxis.Y, ptXAxis.Z);
					}

					txtLabelXAxisXTop.Position = ptXAxis;
					txtLabelXAxisXTop.Foreground = Brushes.Red;
					txtLabelXAxisXTop.FontSize = 14;
					txtLabelXAxisXTop.FontWeight = FontWeights.Bold;
					txtLabelXAxisXTop.Text = "X / " + CMeasurement.AssessmentUnit.GetPostfix();
					txtLabelXAxisXTop.DepthOffset = 0.001;
					txtLabelXAxisXTop.HorizontalAlignment = HorizontalAlignment.Left;
					txtLabelXAxisXTop.VerticalAlignment = VerticalAlignment.Center;
					mvAssessmentScala.Children.Add(txtLabelXAxisXTop);

					lstBillboardTextVisuals.Add(txtLabelXAxisXTop);
				}
			}

			// Main X Scala
			if (fd.MinHeight.X != 0)
			{
				if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaXLabel)
				{
					// The negative half always draws all steps, with no break. Tick i lies i steps
					// left of MaxFigurePosition.X and is labelled minus i steps, or plus i steps
					// when compared lines exist. Grid lines are added only when there are no
					// compared lines.
					for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
					{
						double dblPos = (-i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor)) + fd.MaxFigurePosition.X;
						double dblVal = (-i * dblStepLength) * (fig.Lines.Where(p => p.IsCompared).Count() > 0 ? -1 : 1);
						string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

						// Grob-Skalierung
						BillboardTextVisual3D txtLabelXAxisBottom = new BillboardTextVisual3D();
						txtLabelXAxisBottom.Position = new Point3D(dblPos, fd.MinPosition.Y, fd.MinPosition.Z);
						txtLabelXAxisBottom.Foreground = Brushes.Red;
						txtLabelXAxisBottom.Text = strVal;
						txtLabelXAxisBottom.FontSize = 14;
						txtLabelXAxisBottom.DepthOffset = 0.001;
						txtLabelXAxisBottom.VerticalAlignment = VerticalAlignment.Center;
						txtLabelXAxisBottom.HorizontalAlignment = HorizontalAlignment.Right;
						mvAssessmentScala.Children.Add(txtLabelXAxisBottom);

						lstBillboardTextVisuals.Add(txtLabelXAxisBottom);

						if (fig.Lines.Where(p => p.IsCompared).Count() == 0)
						{
							// Creating the grid lines.
							CreateGridLineX(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
						}
					}

					// X/mm Indicator
					BillboardTextVisual3D txtLabelXAxisX = new BillboardTextVisual3D();
					// The X / unit indicator sits at the outermost tick, five steps left of
					// MaxFigurePosition.X, the same X as the last label of the loop.
					txtLabelXAxisX.Position = new Point3D((-bytAssessmentScalaStepCount * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor)) + fd.MaxFigurePosition.X, fd.MinPosition.Y, fd.MinPosition.Z);
					txtLabelXAxisX.Foreground = Brushes.Red;
					txtLabelXAxisX.FontSize = 14;
					txtLabelXAxisX.FontWeight = FontWeights.Bold;
					txtLabelXAxisX.Text = "X / " + CMeasurement.AssessmentUnit.GetPostfix();
					txtLabelXAxisX.DepthOffset = 0.001;
					txtLabelXAxisX.HorizontalAlignment = HorizontalAlignment.Left;
					txtLabelXAxisX.VerticalAlignment = VerticalAlignment.Center;
					mvAssessmentScala.Children.Add(txtLabelXAxisX);

					lstBillboardTextVisuals.Add(txtLabelXAxisX);
				}
			}

			#endregion

			#region Y-Scala

			// Y-Scala
			if (fd.MaxHeight.Y > 0)
			{
				if (fd.Figure.AssessmentScalaYPosition != enmScalaPosition.None)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaYLabel)
					{
						// Figures measured for yaw get no positive Y ticks or title; the negative
						// half further down has no such check.
						if (!fd.Figure.MeasureYaw)
						{
							// Berechnen der max. Position Y auf der Skala Wert auf 10er aufrunden
							double dblStepLengtTtY = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(fd.MaxHeight.Y - fd.MinHeight.Y), bytAssessmentScalaStepCount);
							double dblMaxPosY = GetMaxAssessmentScalaPositionY();
							for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
							{
								// Unless the Y scale is at the front, positions and the break
								// limit are both offset by MaxFigurePosition.Y, so the tick count
								// does not depend on the offset. GetAssessmentScalaLabelPosition
								// takes the value into Y only at the front, while CreateGridLineY
								// always places its lines at dblPos.
								double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLengtTtY) * fd.AssessmentFactor) + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaYPosition) ? 0 : fd.MaxFigurePosition.Y);
								double dblVal = i * dblStepLengtTtY;
								string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

								if (dblPos > dblMaxPosY * fd.AssessmentFactor + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaYPosition) ? 0 : fd.MaxFigurePosition.Y))
								{
									break;
								}

								// Grob-Skalierung
								BillboardTextVisual3D txtLabelYAxis = new BillboardTextVisual3D();
								txtLabelYAxis.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosY, dblPos);
								txtLabelYAxis.Foreground = Brushes.Blue;
								txtLabelYAxis.Text = strVal;
								txtLabelYAxis.FontSize = 14;
								txtLabelYAxis.DepthOffset = 0.001;
								txtLabelYAxis.VerticalAlignment = enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaYPosition) 
									? VerticalAlignment.Bottom
									: VerticalAlignment.Top;
								txtLabelYAxis.HorizontalAlignment = HorizontalAlignment.Right;
								mvAssessmentScala.Children.Add(txtLabelYAxis);

								lstBillboardTextVisuals.Add(txtLabelYAxis);

								// Creating the grid lines.
								CreateGridLineY(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
							}

							// Y/mm

							// Now creating the little post in/below the graph, so the user will know what he is seeing.
							BillboardTextVisual3D txtLabelYAxisY = new BillboardTextVisual3D();
							txtLabelYAxisY.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosY, GetMaxAssessmentScalaPositionY(0.5) * fd.AssessmentFactor * 1.1);
							txtLabelYAxisY.Foreground = Brushes.Blue;
							txtLabelYAxisY.FontSize = 16;
							txtLabelYAxisY.FontWeight = FontWeights.Bold;
							// This title shows only the unit postfix, without the Y / prefix used
							// by the other titles.
							txtLabelYAxisY.Text = CMeasurement.AssessmentUnit.GetPostfix();
							txtLabelYAxisY.DepthOffset = 0.001;
							txtLabelYAxisY.HorizontalAlignment = HorizontalAlignment.Left;
							txtLabelYAxisY.VerticalAlignment = VerticalAlignment.Center;
							mvAssessmentScala.Children.Add(txtLabelYAxisY);

							lstBillboardTextVisuals.Add(txtLabelYAxisY);
						}
					}
				}
			}

			if (fd.MinHeight.Y != 0)
			{
				if (fd.Figure.AssessmentScalaYPosition != enmScalaPosition.None)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaYLabel)
					{
						double dblMaxYNeg = 0;
						// Lines
						CLine firstOrDefault = fig.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY);

						// Ermitteln der Höhe in positiver Y-Richtung. diese wird genutzt um die skala passend zu machen
						double dblStepLengtTtYNeg = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(fd.MaxHeight.Y - fd.MinHeight.Y), bytAssessmentScalaStepCount);

						// A line inclined in yaw along Y, of either sign through Abs, bounds the
						// negative ticks with its own height range; without one, the rounded
						// overall Y range is used.
						if (firstOrDefault != null)
						{
							dblMaxYNeg = firstOrDefault.GetMaxHeight(enmMeasurementDirection.PosY) - firstOrDefault.GetMinHeight(enmMeasurementDirection.PosY);
						}
						else
						{
							dblMaxYNeg = GetMaxAssessmentScalaPositionY();
						}

						// Grid-Skalierung
						for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
						{
							// Positions are positive step multiples that the NegY case of
							// GetAssessmentScalaLabelPosition mirrors below the front edge. The
							// break allows 20 percent beyond dblMaxYNeg, so a range of 40
							// micrometres at factor 1000 gives a limit of 0.048 and admits ticks
							// 0.01 to 0.04 at a 10 micrometre step.
							double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLengtTtYNeg) * fd.AssessmentFactor) + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaYPosition) ? 0 : fd.MaxFigurePosition.Y);
							// Labels read minus i steps, turned positive when compared lines
							// exist, as on the negative X half.
							double dblVal = (-i * dblStepLengtTtYNeg) * (fig.Lines.Where(p => p.IsCompared).Count() > 0 ? -1 : 1);
							string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

							if (dblPos > dblMaxYNeg * fd.AssessmentFactor * 1.2 + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaYPosition) ? 0 : fd.MaxFigurePosition.Y))
							{
								break;
							}


							// Grob-Skalierung
							BillboardTextVisual3D txtLabelYAxisNeg = new BillboardTextVisual3D();
							txtLabelYAxisNeg.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.NegY, dblPos);
							txtLabelYAxisNeg.Foreground = Brushes.Blue;
							txtLabelYAxisNeg.Text = strVal;
							txtLabelYAxisNeg.FontSize = 14;
							txtLabelYAxisNeg.DepthOffset = 0.001;
							txtLabelYAxisNeg.VerticalAlignment = enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaYPosition) 
								? VerticalAlignment.Bottom
								: VerticalAlignment.Top;
							txtLabelYAxisNeg.HorizontalAlignment = HorizontalAlignment.Right;
							mvAssessmentScala.Children.Add(txtLabelYAxisNeg);

							lstBillboardTextVisuals.Add(txtLabelYAxisNeg);

							// Creating the grid lines.
							CreateGridLineY(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
						}



						// Y/mm
						// Now creating the little post in/below the graph, so the user will know what he is seeing.


						BillboardTextVisual3D txtLabelYAxisYNeg = new BillboardTextVisual3D();
						// With a Y-inclined line the title sits on the Y axis 1.3 times that
						// line's scaled range below zero, beyond the 1.2 tick limit; otherwise it
						// goes half a step past the rounded Y range, mirrored by NegY.
						if (firstOrDefault != null)
						{
							txtLabelYAxisYNeg.Position = new Point3D(0, -dblMaxYNeg * fd.AssessmentFactor * 1.3, 0);
						}
						else
						{
							txtLabelYAxisYNeg.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.NegY, GetMaxAssessmentScalaPositionY(0.5) * fd.AssessmentFactor * 1.1);
						}
						txtLabelYAxisYNeg.Foreground = Brushes.Blue;
						txtLabelYAxisYNeg.FontSize = 16;
						txtLabelYAxisYNeg.FontWeight = FontWeights.Bold;
						txtLabelYAxisYNeg.Text = "Y / " + CMeasurement.AssessmentUnit.GetPostfix();
						txtLabelYAxisYNeg.DepthOffset = 0.001;
						txtLabelYAxisYNeg.HorizontalAlignment = HorizontalAlignment.Right;
						txtLabelYAxisYNeg.VerticalAlignment = VerticalAlignment.Center;
						mvAssessmentScala.Children.Add(txtLabelYAxisYNeg);

						lstBillboardTextVisuals.Add(txtLabelYAxisYNeg);
					}
				}
			}

			#endregion

			#region Z-Scala

			// Wobble views treat Z heights as angles, so the step comes from the Z height range
			// converted to the angle unit and positions below convert back with
			// AngleUnit.ConvertFrom; all other views use the assessment unit. This overwrites the
			// X step held in dblStepLength.
			if (fd.Figure.ViewMode3D == enmViewMode3D.WobbleRolledOut || fd.Figure.ViewMode3D == enmViewMode3D.Wobble3D)
			{
				dblStepLength = CalculateScalaStepSize(CMeasurement.AngleUnit.ConvertTo(fd.MaxHeight.Z - fd.MinHeight.Z), bytAssessmentScalaStepCount);
			}
			else
			{
				dblStepLength = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(fd.MaxHeight.Z - fd.MinHeight.Z), bytAssessmentScalaStepCount);
			}



			// Assessment Z Scala
			if (fd.MaxHeight.Z > 0)
			{

				if (fd.Figure.AssessmentScalaZPosition != enmScalaPosition.None)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaZLabel)
					{
						// Wobble2D gets no positive Z ticks or title, while the negative Z half
						// below is still drawn.
						if (fd.Figure.ViewMode3D != enmViewMode3D.Wobble2D)
						{

							// Berechnen der max. Position Z auf der Skala Wert auf 10er aufrunden
							double dblMaxPosZ = GetMaxAssessmentScalaPositionZ();
							// The break limit comes from GetMaxAssessmentScalaPositionZ, which
							// measures from 0 when MinHeight.Z is negative: MaxHeight.Z 30 and
							// MinHeight.Z -10 micrometres give a range of 30, rounded to 30, not
							// 40.
							for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
							{
								double dblPos = 0;
								if (fd.Figure.ViewMode3D == enmViewMode3D.WobbleRolledOut || fd.Figure.ViewMode3D == enmViewMode3D.Wobble3D)
								{
									dblPos = i * (CMeasurement.AngleUnit.ConvertFrom(dblStepLength) * fd.AssessmentFactor);
								}
								else
								{
									dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor);
								}

								if (dblPos != 0)
								{

									string strVal = "";
									if (fd.Figure.ViewMode3D == enmViewMode3D.WobbleRolledOut || fd.Figure.ViewMode3D == enmViewMode3D.Wobble3D)
									{
										strVal = (i * dblStepLength).ToString(CMeasurement.AngleUnitFormat.FormatString);
									}
									else
									{
										strVal = (i * dblStepLength).ToString(CMeasurement.AssessmentUnitFormat.FormatString);
									}
									// Grob-Skalierung
									if (dblPos > dblMaxPosZ * fd.AssessmentFactor)
									{
										break;
									}

									BillboardTextVisual3D txtLabelZAxis = new BillboardTextVisual3D();
									txtLabelZAxis.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosZ, dblPos);
									// Except for Squareness and the AngleCalsariaSCS types, Z
									// labels are pulled to X 0, replacing the left or right offset
									// computed by the placement method.
									if (fd.Figure.FigureType != enmFigureType.Squareness &&
										fd.Figure.FigureType != enmFigureType.AngleCalsariaSCS &&
										fd.Figure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist)
									{
										txtLabelZAxis.Position = new Point3D(0, txtLabelZAxis.Position.Y, txtLabelZAxis.Position.Z);
									}
									txtLabelZAxis.Foreground = Brushes.DarkGreen;
									txtLabelZAxis.Text = strVal;
									txtLabelZAxis.FontSize = 16;
									txtLabelZAxis.DepthOffset = 0.001;
									txtLabelZAxis.Padding = new Thickness(5, 0, 0, 5);
									// A scale on the right anchors text at its left edge so it
									// extends to the right of the tick; any other side anchors it
									// at its right edge.
									txtLabelZAxis.HorizontalAlignment = enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaZPosition) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
									txtLabelZAxis.VerticalAlignment = VerticalAlignment.Center;
									mvAssessmentScala.Children.Add(txtLabelZAxis);

									lstBillboardTextVisuals.Add(txtLabelZAxis);
								}
							}

							// Z/mm
							// Now creating the little post in/below the graph, so the user will know what he is seeing.
							BillboardTextVisual3D txtLabelZAxisZ = new BillboardTextVisual3D();
							txtLabelZAxisZ.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.PosZ, GetMaxAssessmentScalaPositionZ(0.5) * 1.1 * fd.AssessmentFactor);
							if (fd.Figure.FigureType != enmFigureType.Squareness &&
								fd.Figure.FigureType != enmFigureType.AngleCalsariaSCS &&
								fd.Figure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist)
							{
								txtLabelZAxisZ.Position = new Point3D(0, txtLabelZAxisZ.Position.Y, txtLabelZAxisZ.Position.Z);
							}
							txtLabelZAxisZ.Foreground = Brushes.DarkGreen;
							txtLabelZAxisZ.FontSize = 16;
							txtLabelZAxisZ.FontWeight = FontWeights.Bold;
							// The title shows only the angle unit for the rolled-out view and
							// Wobble figure types, and Z / assessment unit in all other cases.
							if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut || fig.FigureType == enmFigureType.Wobble)
							{
								txtLabelZAxisZ.Text = CMeasurement.AngleUnit.GetPostfix();
							}
							else
							{
								txtLabelZAxisZ.Text = "Z / " + CMeasurement.AssessmentUnit.GetPostfix();
							}
							txtLabelZAxisZ.DepthOffset = 0.001;
							txtLabelZAxisZ.HorizontalAlignment = HorizontalAlignment.Center;
							txtLabelZAxisZ.VerticalAlignment = VerticalAlignment.Bottom;
							mvAssessmentScala.Children.Add(txtLabelZAxisZ);

							lstBillboardTextVisuals.Add(txtLabelZAxisZ);
						}
					}
				}
			}

			// Negative Z ticks run downward from 0, or from MaxFigurePosition.Z when the Z scale
			// is not at the front, and stop once below MinHeight.Z times the factor with the same
			// offset. With MinHeight.Z -20 micrometres, a 10 micrometre step, factor 1000 and a
			// front scale, -0.01 and -0.02 are drawn and -0.03 breaks.
			if (fd.MinHeight.Z != 0)
			{
				if (fd.Figure.AssessmentScalaZPosition != enmScalaPosition.None)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaZLabel)
					{
						for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
						{
							double dblPos = 0;
							string strVal = "";

							if (fd.Figure.ViewMode3D == enmViewMode3D.WobbleRolledOut || fd.Figure.ViewMode3D == enmViewMode3D.Wobble3D)
							{
								dblPos = (-i * (CMeasurement.AngleUnit.ConvertFrom(dblStepLength) * fd.AssessmentFactor)) + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaZPosition) ? 0 : fd.MaxFigurePosition.Z);
							}
							else
							{
								dblPos = (-i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor)) + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaZPosition) ? 0 : fd.MaxFigurePosition.Z);
							}

							if (fd.Figure.ViewMode3D == enmViewMode3D.WobbleRolledOut || fd.Figure.ViewMode3D == enmViewMode3D.Wobble3D)
							{
								strVal = (-i * dblStepLength).ToString(CMeasurement.AngleUnitFormat.FormatString);
							}
							else
							{
								// Only non-wobble labels flip sign for compared lines; angle
								// labels always read minus i steps.
								strVal = ((-i * dblStepLength) * (fig.Lines.Where(p => p.IsCompared).Count() > 0 ? -1 : 1)).ToString(CMeasurement.AssessmentUnitFormat.FormatString);
							}


							if (dblPos < (fd.MinHeight.Z) * fd.AssessmentFactor + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaZPosition) ? 0 : fd.MaxFigurePosition.Z))
							{
								break;
							}


							// Grob-Skalierung	
							BillboardTextVisual3D txtLabelZAxisBottom = new BillboardTextVisual3D();
							// NegZ shares the PosZ placement, so the negative dblPos is added to
							// the top or bottom Z of the figure.
							txtLabelZAxisBottom.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.NegZ, dblPos);
							if (fd.Figure.FigureType != enmFigureType.Squareness &&
								fd.Figure.FigureType != enmFigureType.AngleCalsariaSCS &&
								fd.Figure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist)
							{
								txtLabelZAxisBottom.Position = new Point3D(0, txtLabelZAxisBottom.Position.Y, txtLabelZAxisBottom.Position.Z);
							}
							txtLabelZAxisBottom.Foreground = Brushes.DarkGreen;
							txtLabelZAxisBottom.Text = strVal;
							txtLabelZAxisBottom.FontSize = 16;
							txtLabelZAxisBottom.DepthOffset = 0.001;
							txtLabelZAxisBottom.HorizontalAlignment = enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaZPosition) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
							mvAssessmentScala.Children.Add(txtLabelZAxisBottom);

							lstBillboardTextVisuals.Add(txtLabelZAxisBottom);

							// Creating the grid lines.
							CreateGridLineZ(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
						}
					}
				}
			}
			#endregion

			#region Grid

			// Merging all the grid lines!
			mvGridLines.Children.Add(mvAssessmentScalaGridLines);
			mvGridLabels.Children.Add(mvAssessmentScalaGridLabels);

			#endregion

			return mvAssessmentScala;
		}

		/// <summary>
		/// Builds one assessment scale per figure part and returns mvAssessmentScala. Only
		/// mvAssessmentScala is cleared here, so mvAssessmentScalaGridLines keeps earlier lines and
		/// mvGridLines must not still hold that container, both of which CreateMainScala or Clear
		/// take care of. Ticks use each part's height range and bounds, while the negative break
		/// limits and several offsets use the drawer's overall values.
		/// </summary>
		public ModelVisual3D CreateAssessmentScalaPerFigure()
		{
			mvAssessmentScala.Children.Clear();

			List<CFigure> results = new List<CFigure>();
			// instertten linien kennen noch nicht vorhanden da beim Erstellen des ersten Dreecks.
			if (fd.Figure.ChildFigures.Count == 0)
			{
				// Without child figures each line is wrapped in a temporary CFigLine placed at a
				// clone of the line's location, and CalculateSizeAndBounds runs on it before the
				// loop reads its size and heights.
				foreach (var fPart in fd.Figure.Lines)
				{
					CFigure insertLine = new CFigLine(null);
					insertLine.Lines.Add(fPart);
					insertLine.ObjectLocation = (CPoint3D)fPart.LineLocation.Clone();
					insertLine.CalculateSizeAndBounds();
					results.Add(insertLine);
				}
			}
			else
			{
				// With child figures the list itself is used, not a copy; the loop below only
				// reads it.
				results = fd.Figure.ChildFigures;
			}

			// Connection figures get no scale. A continue in the X section or the negative Y
			// section skips the rest of that part, its later axes included.
			foreach (CFigure f in results.Where(p => p.IsConnectionFigure == false))
			{
				int cnt = 1;
				CPoint3D maxHeightFigure = f.FigureHelper.GetMaxHeight();
				CPoint3D minHeightFigure = f.FigureHelper.GetMinHeight();
				// begin and end bound the part as its location and its location plus size, with
				// Length on X, Width on Y and Height on Z; they are passed as the min and max
				// positions to GetAssessmentScalaLabelPositionFigure.
				CPoint3D beginFigure = new CPoint3D(f.ObjectLocation.X, f.ObjectLocation.Y, f.ObjectLocation.Z);
				CPoint3D endFigure = new CPoint3D(f.ObjectLocation.X + f.ObjectSize.Length, f.ObjectLocation.Y + f.ObjectSize.Width, f.ObjectLocation.Z + f.ObjectSize.Height);

				#region X-Scala

				double dblMaxPos = 0;

				// Assessment X Scala
				double dblStepLength = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(maxHeightFigure.X - minHeightFigure.X), bytAssessmentScalaStepCount);
				if (maxHeightFigure.X > 0)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaXLabel)
					{
						// line is the part's first line inclined in yaw along X; for parts with
						// compared lines it becomes the first line of the whole figure with any
						// yaw inclination. In Absolute assessment an X-inclined line makes
						// continue skip this part's X, Y and Z scales.
						CLine line = f.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX);
						if (f.Lines.Where(p => p.IsCompared).Count() > 0)
						{
							line = fd.Figure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw != 0);
						}

						if (fd.Figure.AssessmentMethod == enmAssessmentMethod.Absolute)
						{
							if (line != null)
							{
								if (line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX)
								{
									continue;
								}
							}
						}
						// Berechnen der max. Position X auf der Skala Wert auf 10er aufrunden
						dblMaxPos = GetMaxAssessmentScalaPositionXFigure(maxHeightFigure, minHeightFigure);
						// The break allows 20 percent beyond the part's rounded X range, and ticks
						// are placed relative to the part's begin or end through
						// GetAssessmentScalaLabelPositionFigure.
						for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
						{
							double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor);
							if (dblPos != 0)
							{
								string strVal = (i * dblStepLength).ToString(CMeasurement.AssessmentUnitFormat.FormatString);

								// Grob-Skalierung
								if (dblPos > dblMaxPos * fd.AssessmentFactor * 1.2)
								{
									break;
								}

								BillboardTextVisual3D txtLabelXAxisTop = new BillboardTextVisual3D();
								txtLabelXAxisTop.Position = GetAssessmentScalaLabelPositionFigure(endFigure, beginFigure, enmMeasurementDirection.PosX, dblPos);
								if (f.Lines.Where(p => p.IsCompared).Count() > 0)
								{
									// With compared lines an X-inclined line moves the tick to
									// end.X plus its offset on Y 0 and Z 0; otherwise the tick
									// goes to end.Y and just above the figure top at 1.02 times
									// MaxFigurePosition.Z.
									txtLabelXAxisTop.Position = new Point3D(txtLabelXAxisTop.Position.X + (line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? endFigure.X : 0), line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : endFigure.Y, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : fd.MaxFigurePosition.Z * 1.02);
								}
								txtLabelXAxisTop.Foreground = Brushes.Red;
								txtLabelXAxisTop.Text = strVal;
								txtLabelXAxisTop.FontSize = 14;
								txtLabelXAxisTop.DepthOffset = 0.001;
								txtLabelXAxisTop.HorizontalAlignment = HorizontalAlignment.Center;
								txtLabelXAxisTop.VerticalAlignment = enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaXPosition) 
									? VerticalAlignment.Bottom
									: VerticalAlignment.Top;
								mvAssessmentScala.Children.Add(txtLabelXAxisTop);

								lstBillboardTextVisuals.Add(txtLabelXAxisTop);
							}
						}

						// X/mm

						// Now creating the little post in/below the graph, so the user will know what he is seeing.
						BillboardTextVisual3D txtLabelXAxisXTop = new BillboardTextVisual3D();
						txtLabelXAxisXTop.Position = GetAssessmentScalaLabelPositionFigure(endFigure, beginFigure, enmMeasurementDirection.PosX, GetMaxAssessmentScalaPositionXFigure(maxHeightFigure, minHeightFigure, 0.5) * fd.AssessmentFactor * 1.1);
						if (f.Lines.Where(p => p.IsCompared).Count() > 0)
						{
							txtLabelXAxisXTop.Position = new Point3D(txtLabelXAxisXTop.Position.X + (line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? endFigure.X : 0), line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : endFigure.Y, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : fd.MaxFigurePosition.Z * 1.02);
						}
						txtLabelXAxisXTop.Foreground = Brushes.Red;
						txtLabelXAxisXTop.FontSize = 14;
						txtLabelXAxisXTop.FontWeight = FontWeights.Bold;
						txtLabelXAxisXTop.Text = "X / " + CMeasurement.AssessmentUnit.GetPostfix();
						txtLabelXAxisXTop.DepthOffset = 0.001;
						txtLabelXAxisXTop.HorizontalAlignment = HorizontalAlignment.Left;
						txtLabelXAxisXTop.VerticalAlignment = VerticalAlignment.Center;
						mvAssessmentScala.Children.Add(txtLabelXAxisXTop);

						lstBillboardTextVisuals.Add(txtLabelXAxisXTop);
					}
				}

				// Main X Scala
				if (minHeightFigure.X != 0)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaXLabel)
					{
						for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
						{
							// cnt is set before the break check, so after the loop it holds the
							// first undrawn step, or 5 when all were drawn; the indicator below is
							// placed cnt steps left of endFigure.X.
							cnt = i;
							// Ticks run left from the drawer's MinFigurePosition.X and stop once
							// below the overall MinHeight.X times the factor and 1.2, offset by
							// the same base. With MinHeight.X -20 micrometres, a 10 micrometre
							// step and factor 1000 the limit is -0.024 from the base, so -0.01 and
							// -0.02 are drawn and -0.03 stops.
							double dblPos = (-i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor)) + fd.MinFigurePosition.X;
							double dblVal = (-i * dblStepLength) * (f.Lines.Where(p => p.IsCompared).Count() > 0 ? -1 : 1);
							string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

							// Grob-Skalierung
							if (dblPos < (fd.MinHeight.X) * fd.AssessmentFactor * 1.2 + fd.MinFigurePosition.X)
							{
								break;
							}

							BillboardTextVisual3D txtLabelXAxisBottom = new BillboardTextVisual3D();
							txtLabelXAxisBottom.Position = new Point3D(dblPos, fd.MinPosition.Y, fd.MinPosition.Z);
							if (f.Lines.Where(p => p.IsCompared).Count() > 0)
							{
								txtLabelXAxisBottom.Position = new Point3D(txtLabelXAxisBottom.Position.X + endFigure.X, endFigure.Y, fd.MaxFigurePosition.Z * 1.02);
							}
							txtLabelXAxisBottom.Foreground = Brushes.Red;
							txtLabelXAxisBottom.Text = strVal;
							txtLabelXAxisBottom.FontSize = 14;
							txtLabelXAxisBottom.DepthOffset = 0.001;
							txtLabelXAxisBottom.VerticalAlignment = VerticalAlignment.Center;
							txtLabelXAxisBottom.HorizontalAlignment = HorizontalAlignment.Right;
							mvAssessmentScala.Children.Add(txtLabelXAxisBottom);

							lstBillboardTextVisuals.Add(txtLabelXAxisBottom);

							if (f.Lines.Where(p => p.IsCompared).Count() == 0)
							{
								// Creating the grid lines.
								CreateGridLineX(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
							}
						}

						// X/mm Indicator
						BillboardTextVisual3D txtLabelXAxisX = new BillboardTextVisual3D();
						txtLabelXAxisX.Position = new Point3D((-cnt * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor)) + endFigure.X, fd.MinPosition.Y, fd.MinPosition.Z);
						if (f.Lines.Where(p => p.IsCompared).Count() > 0)
						{
							// With compared lines the indicator offset is stretched by 1.2 and the
							// label moves to end.Y just above the figure top, next to the compared
							// ticks.
							txtLabelXAxisX.Position = new Point3D((-cnt * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor * 1.2)) + endFigure.X, endFigure.Y, fd.MaxFigurePosition.Z * 1.02);
						}
						txtLabelXAxisX.Foreground = Brushes.Red;
						txtLabelXAxisX.FontSize = 14;
						txtLabelXAxisX.FontWeight = FontWeights.Bold;
						txtLabelXAxisX.Text = "X / " + CMeasurement.AssessmentUnit.GetPostfix();
						txtLabelXAxisX.DepthOffset = 0.001;
						txtLabelXAxisX.HorizontalAlignment = HorizontalAlignment.Left;
						txtLabelXAxisX.VerticalAlignment = VerticalAlignment.Center;
						mvAssessmentScala.Children.Add(txtLabelXAxisX);

						lstBillboardTextVisuals.Add(txtLabelXAxisX);
					}
				}

				#endregion

				#region Y-Scala

				// Y-Scala
				double dblStepLengthY = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(maxHeightFigure.Y - minHeightFigure.Y), bytAssessmentScalaStepCount);
				if (maxHeightFigure.Y > 0)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaYLabel)
					{
						// Parts measured for yaw skip the positive Y half; this half is not gated
						// on the Y scale position being None.
						if (!f.MeasureYaw)
						{

							double dblMaxPosY = GetMaxAssessmentScalaPositionYFigure(maxHeightFigure, minHeightFigure);
							for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
							{
								double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLengthY) * fd.AssessmentFactor);
								double dblVal = i * dblStepLengthY;
								string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

								if (dblPos > dblMaxPosY * fd.AssessmentFactor)
								{
									break;
								}

								BillboardTextVisual3D txtLabelYAxis = new BillboardTextVisual3D();
								txtLabelYAxis.Position = GetAssessmentScalaLabelPositionFigure(endFigure, beginFigure, enmMeasurementDirection.PosY, dblPos);
								if (f.Lines.Where(p => p.IsCompared).Count() > 0)
								{
									txtLabelYAxis.Position = new Point3D(endFigure.X, txtLabelYAxis.Position.Y, fd.MaxFigurePosition.Z * 1.02);
								}
								txtLabelYAxis.Foreground = Brushes.Blue;
								txtLabelYAxis.Text = strVal;
								txtLabelYAxis.FontSize = 14;
								txtLabelYAxis.DepthOffset = 0.001;
								txtLabelYAxis.VerticalAlignment = enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaYPosition)
									? VerticalAlignment.Bottom
									: VerticalAlignment.Top;
								txtLabelYAxis.HorizontalAlignment = HorizontalAlignment.Right;
								mvAssessmentScala.Children.Add(txtLabelYAxis);

								lstBillboardTextVisuals.Add(txtLabelYAxis);

								// Creating the grid lines.
								CreateGridLineY(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
							}

							// Y/mm 

							// Now creating the little post in/below the graph, so the user will know what he is seeing.
							BillboardTextVisual3D txtLabelYAxisY = new BillboardTextVisual3D();
							txtLabelYAxisY.Position = GetAssessmentScalaLabelPositionFigure(endFigure, beginFigure, enmMeasurementDirection.PosY, GetMaxAssessmentScalaPositionYFigure(maxHeightFigure, minHeightFigure, 0.5) * fd.AssessmentFactor * 1.1);
							if (f.Lines.Where(p => p.IsCompared).Count() > 0)
							{
								txtLabelYAxisY.Position = new Point3D(endFigure.X, txtLabelYAxisY.Position.Y, fd.MaxFigurePosition.Z * 1.02);
							}
							txtLabelYAxisY.Foreground = Brushes.DarkBlue;
							txtLabelYAxisY.FontSize = 16;
							txtLabelYAxisY.FontWeight = FontWeights.Bold;
							txtLabelYAxisY.Text = CMeasurement.AssessmentUnit.GetPostfix();
							txtLabelYAxisY.DepthOffset = 0.001;
							txtLabelYAxisY.HorizontalAlignment = HorizontalAlignment.Left;
							txtLabelYAxisY.VerticalAlignment = VerticalAlignment.Center;
							mvAssessmentScala.Children.Add(txtLabelYAxisY);

							lstBillboardTextVisuals.Add(txtLabelYAxisY);
						}
					}
				}

				if (minHeightFigure.Y != 0)
				{
					if (fd.Figure.AssessmentScalaYPosition != enmScalaPosition.None)
					{
						if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaYLabel)
						{
							double dblMaxYNeg = 0;

							// Lines
							CLine firstOrDefault = f.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY);
							// As on X, the Y-inclined line is replaced by the figure's first
							// yaw-inclined line when the part has compared lines, and in Absolute
							// mode a Y-inclined line skips the negative Y half and the part's
							// whole Z section through continue.
							if (f.Lines.Where(p => p.IsCompared).Count() > 0)
							{
								firstOrDefault = fd.Figure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw != 0);
							}

							if (fd.Figure.AssessmentMethod == enmAssessmentMethod.Absolute)
							{
								if (firstOrDefault != null)
								{
									if (firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY)
									{
										continue;
									}
								}
							}
							// Ermitteln der Höhe in positiver Y-Richtung. diese wird genutzt um die skala passend zu machen
							if (firstOrDefault != null && !fd.Figure.IsFigureCompared)
							{
								// The line's own height range bounds the ticks unless the whole
								// figure is compared, in which case the overall rounded Y range is
								// used.
								dblMaxYNeg = firstOrDefault.GetMaxHeight(enmMeasurementDirection.PosY) - firstOrDefault.GetMinHeight(enmMeasurementDirection.PosY);
							}
							else
							{
								dblMaxYNeg = GetMaxAssessmentScalaPositionY();
							}
							// Grob-Skalierung
							for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
							{
								cnt = i;
								// The offset by end.Y depends on the part's
								// AssessmentScalaYPosition, while text alignment below reads
								// fd.Figure's setting.
								double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLengthY) * fd.AssessmentFactor) + (enmAssessmentScalaPositionExtension.IsFront(f.AssessmentScalaYPosition) ? 0 : endFigure.Y);

								double dblVal = (-i * dblStepLengthY) * (f.Lines.Where(p => p.IsCompared).Count() > 0 ? -1 : 1);
								string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

								if (dblPos > dblMaxYNeg * fd.AssessmentFactor + (enmAssessmentScalaPositionExtension.IsFront(f.AssessmentScalaYPosition) ? 0 : endFigure.Y))
								{
									break;
								}

								BillboardTextVisual3D txtLabelYAxisNeg = new BillboardTextVisual3D();
								// Placement uses the figure-wide GetAssessmentScalaLabelPosition.
								// With compared lines the tick then moves to end.X, end.Y plus its
								// offset and just above the figure top, unless the reference line
								// is Y-inclined, which keeps it at X 0 and Z 0.
								txtLabelYAxisNeg.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.NegY, dblPos);
								if (f.Lines.Where(p => p.IsCompared).Count() > 0)
								{
									txtLabelYAxisNeg.Position = new Point3D(firstOrDefault != null && firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : endFigure.X, firstOrDefault != null && firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? txtLabelYAxisNeg.Position.Y : endFigure.Y + txtLabelYAxisNeg.Position.Y, firstOrDefault != null && firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : fd.MaxFigurePosition.Z * 1.02);
								}
								txtLabelYAxisNeg.Foreground = Brushes.Blue;
								txtLabelYAxisNeg.Text = strVal;
								txtLabelYAxisNeg.FontSize = 14;
								txtLabelYAxisNeg.DepthOffset = 0.001;
								txtLabelYAxisNeg.VerticalAlignment = enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaYPosition) 
									? VerticalAlignment.Bottom
									: VerticalAlignment.Top;
								txtLabelYAxisNeg.HorizontalAlignment = HorizontalAlignment.Right;
								mvAssessmentScala.Children.Add(txtLabelYAxisNeg);

								lstBillboardTextVisuals.Add(txtLabelYAxisNeg);

								// Creating the grid lines.
								CreateGridLineY(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
							}

							// Y/mm
							// Now creating the little post in/below the graph, so the user will know what he is seeing.
							BillboardTextVisual3D txtLabelYAxisYNeg = new BillboardTextVisual3D();

							if (f.Lines.Where(p => p.IsCompared).Count() > 0)
							{
								// The compared-line title sits cnt steps times 1.1 below zero,
								// offset by end.Y unless the reference line is Y-inclined; cnt is
								// the first undrawn step, as on X.
								txtLabelYAxisYNeg.Position = new Point3D(firstOrDefault != null && firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : endFigure.X, -cnt * (CMeasurement.AssessmentUnit.ToMeters(dblStepLengthY) * fd.AssessmentFactor * 1.1) + (firstOrDefault != null && firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : endFigure.Y), firstOrDefault != null && firstOrDefault.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : fd.MaxFigurePosition.Z * 1.02);
							}
							else if (firstOrDefault != null)
							{
								txtLabelYAxisYNeg.Position = new Point3D(0, -dblMaxYNeg * fd.AssessmentFactor * 1.3, 0);
							}
							else
							{
								txtLabelYAxisYNeg.Position = GetAssessmentScalaLabelPosition(enmMeasurementDirection.NegY, GetMaxAssessmentScalaPositionY(0.5) * fd.AssessmentFactor * 1.1);
							}
							txtLabelYAxisYNeg.Foreground = Brushes.Blue;
							txtLabelYAxisYNeg.FontSize = 16;
							txtLabelYAxisYNeg.FontWeight = FontWeights.Bold;
							txtLabelYAxisYNeg.Text = CMeasurement.AssessmentUnit.GetPostfix();
							txtLabelYAxisYNeg.DepthOffset = 0.001;
							txtLabelYAxisYNeg.HorizontalAlignment = HorizontalAlignment.Right;
							txtLabelYAxisYNeg.VerticalAlignment = VerticalAlignment.Center;
							mvAssessmentScala.Children.Add(txtLabelYAxisYNeg);

							lstBillboardTextVisuals.Add(txtLabelYAxisYNeg);
						}
					}
				}

				#endregion

				#region Z-Scala

				// Z-Scala
				dblStepLength = CalculateScalaStepSize(CMeasurement.AssessmentUnit.FromMeters(maxHeightFigure.Z - minHeightFigure.Z), bytAssessmentScalaStepCount);
				// The part's Z step always uses the assessment unit, without the angle handling of
				// wobble views, and the positive half is not gated on the Z scale position being
				// None.
				if (maxHeightFigure.Z > 0)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaZLabel)
					{
						// Berechnen der max. Position Z auf der Skala Wert auf 10er aufrunden
						double dblMaxPosZ = GetMaxAssessmentScalaPositionZFigure(maxHeightFigure, minHeightFigure);
						// The limit from GetMaxAssessmentScalaPositionZFigure is computed from
						// fd.MaxHeight.Z and fd.MinHeight.Z, so every part gets the same limit.
						for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
						{
							double dblPos = i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor);
							if (dblPos != 0)
							{
								string strVal = (i * dblStepLength).ToString(CMeasurement.AssessmentUnitFormat.FormatString);

								// Grob-Skalierung
								if (dblPos > dblMaxPosZ * fd.AssessmentFactor)
								{
									break;
								}

								BillboardTextVisual3D txtLabelZAxis = new BillboardTextVisual3D();
								txtLabelZAxis.Position = GetAssessmentScalaLabelPositionFigure(endFigure, beginFigure, enmMeasurementDirection.PosZ, dblPos);
								if (f.Lines.Where(p => p.IsCompared).Count() > 0)
								{
									txtLabelZAxis.Position = new Point3D(0, endFigure.Y, txtLabelZAxis.Position.Z);
								}
								txtLabelZAxis.Foreground = Brushes.DarkGreen;
								txtLabelZAxis.Text = strVal;
								txtLabelZAxis.FontSize = 16;
								txtLabelZAxis.DepthOffset = 0.001;
								txtLabelZAxis.Padding = new Thickness(5, 0, 0, 5);
								txtLabelZAxis.HorizontalAlignment = enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaZPosition) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
								txtLabelZAxis.VerticalAlignment = VerticalAlignment.Center;
								mvAssessmentScala.Children.Add(txtLabelZAxis);

								lstBillboardTextVisuals.Add(txtLabelZAxis);
							}
						}

						// Z/mm

						// Now creating the little post in/below the graph, so the user will know what he is seeing.
						BillboardTextVisual3D txtLabelZAxisZ = new BillboardTextVisual3D();
						txtLabelZAxisZ.Position = GetAssessmentScalaLabelPositionFigure(endFigure, beginFigure, enmMeasurementDirection.PosZ, GetMaxAssessmentScalaPositionZFigure(maxHeightFigure, minHeightFigure, 0.5) * fd.AssessmentFactor * 1.1);
						if (f.Lines.Where(p => p.IsCompared).Count() > 0)
						{
							txtLabelZAxisZ.Position = new Point3D(0, endFigure.Y, txtLabelZAxisZ.Position.Z);
						}
						txtLabelZAxisZ.Foreground = Brushes.DarkGreen;
						txtLabelZAxisZ.FontSize = 16;
						txtLabelZAxisZ.FontWeight = FontWeights.Bold;
						txtLabelZAxisZ.Text = "Z / " + CMeasurement.AssessmentUnit.GetPostfix();
						txtLabelZAxisZ.DepthOffset = 0.001;
						txtLabelZAxisZ.HorizontalAlignment = HorizontalAlignment.Center;
						txtLabelZAxisZ.VerticalAlignment = VerticalAlignment.Bottom;
						mvAssessmentScala.Children.Add(txtLabelZAxisZ);

						lstBillboardTextVisuals.Add(txtLabelZAxisZ);
					}
				}

				if (minHeightFigure.Z != 0)
				{
					if (blnShowAssessmentScalaLabel || blnShowAssessmentScalaZLabel)
					{
						for (int i = 1; i <= bytAssessmentScalaStepCount; i++)
						{
							// Negative Z ticks start at the drawer's MinFigurePosition.Z, stop
							// below the overall MinHeight.Z times the factor from that base, and
							// are drawn at the drawer's minimum X and Y corner.
							double dblPos = (-i * (CMeasurement.AssessmentUnit.ToMeters(dblStepLength) * fd.AssessmentFactor)) + fd.MinFigurePosition.Z;
							double dblVal = (-i * dblStepLength);
							string strVal = dblVal.ToString(CMeasurement.AssessmentUnitFormat.FormatString);

							// Grob-Skalierung
							if (dblPos < (fd.MinHeight.Z) * fd.AssessmentFactor + fd.MinFigurePosition.Z)
							{
								break;
							}

							BillboardTextVisual3D txtLabelZAxisBottom = new BillboardTextVisual3D();
							txtLabelZAxisBottom.Position = new Point3D(fd.MinPosition.X, fd.MinPosition.Y, dblPos);
							txtLabelZAxisBottom.Foreground = Brushes.DarkGreen;
							txtLabelZAxisBottom.Text = strVal;
							txtLabelZAxisBottom.FontSize = 14;
							txtLabelZAxisBottom.DepthOffset = 0.001;
							txtLabelZAxisBottom.HorizontalAlignment = HorizontalAlignment.Left;
							txtLabelZAxisBottom.VerticalAlignment = VerticalAlignment.Center;
							mvAssessmentScala.Children.Add(txtLabelZAxisBottom);

							lstBillboardTextVisuals.Add(txtLabelZAxisBottom);

							// Creating the grid lines.
							CreateGridLineZ(dblPos, mvAssessmentScalaGridLines, Colors.LightBlue);
						}
					}
				}
			}
				#endregion

			#region Grid

			// Merging all the grid lines!
			mvGridLines.Children.Add(mvAssessmentScalaGridLines);
			mvGridLabels.Children.Add(mvAssessmentScalaGridLabels);

			#endregion

			return mvAssessmentScala;
		}

		/// <summary>
		/// Creates the X-Grid with two lines.
		/// </summary>
		/// <param name="dblPositionX"></param>
		private void CreateGridLineX(double dblPositionX, ModelVisual3D mvGridLines, Color color)
		{
			// Draws two lines at the given X: one across the floor from Y 0 to MaxPosition.Y at Z
			// 0, one on the back plane Y = MaxPosition.Y from MinPosition.Z to MaxPosition.Z.
			// Names embed the position, so two calls with the same X give equal names.
			LinesVisual3D v1 = new LinesVisual3D();
			v1.Color = color;
			AttachedProperties.SetName(v1, "grid_line_xy_" + dblPositionX);
			v1.Points.Add(new Point3D(dblPositionX, 0, 0));
			v1.Points.Add(new Point3D(dblPositionX, fd.MaxPosition.Y, 0));
			mvGridLines.Children.Add(v1);

			LinesVisual3D v2 = new LinesVisual3D();
			v2.Color = color;
			AttachedProperties.SetName(v2, "grid_line_xz_" + dblPositionX);
			v2.Points.Add(new Point3D(dblPositionX, fd.MaxPosition.Y, fd.MinPosition.Z));
			v2.Points.Add(new Point3D(dblPositionX, fd.MaxPosition.Y, fd.MaxPosition.Z));
			mvGridLines.Children.Add(v2);
		}
		/// <summary>
		/// Creates the Y-Grid with two lines.
		/// </summary>
		/// <param name="dblPositionY"></param>
		private void CreateGridLineY(double dblPositionY, ModelVisual3D mvGridLines, Color color)
		{
			// Two lines at the given Y: along X from 0 to MaxPosition.X at Z 0, and along Z on the
			// X 0 plane. The value is used as given, so callers pass scene coordinates already
			// scaled by AssessmentFactor.
			LinesVisual3D v1 = new LinesVisual3D();
			v1.Color = color;
			AttachedProperties.SetName(v1, "grid_line_yx_" + dblPositionY);
			v1.Points.Add(new Point3D(0, dblPositionY, 0));
			v1.Points.Add(new Point3D(fd.MaxPosition.X, dblPositionY, 0));
			mvGridLines.Children.Add(v1);

			LinesVisual3D v2 = new LinesVisual3D();
			v2.Color = color;
			AttachedProperties.SetName(v2, "grid_line_yz_" + dblPositionY);
			v2.Points.Add(new Point3D(0, dblPositionY, fd.MinPosition.Z));
			v2.Points.Add(new Point3D(0, dblPositionY, fd.MaxPosition.Z));
			mvGridLines.Children.Add(v2);
		}
		/// <summary>
		/// Creates the Z-Grid with two lines.
		/// </summary>
		/// <param name="dblPositionZ"></param>
		private void CreateGridLineZ(double dblPositionZ, ModelVisual3D mvGridLines, Color color)
		{
			// Two lines at the given Z: along X on the back plane Y = MaxPosition.Y, and along Y
			// on the X 0 plane from 0 to MaxPosition.Y; the negative values from the negative Z
			// ticks put them below Z 0.
			LinesVisual3D v1 = new LinesVisual3D();
			v1.Color = color;
			AttachedProperties.SetName(v1, "grid_line_zx_" + dblPositionZ);
			v1.Points.Add(new Point3D(0, fd.MaxPosition.Y, dblPositionZ));
			v1.Points.Add(new Point3D(fd.MaxPosition.X, fd.MaxPosition.Y, dblPositionZ));
			mvGridLines.Children.Add(v1);

			LinesVisual3D v2 = new LinesVisual3D();
			v2.Color = color;
			AttachedProperties.SetName(v2, "grid_line_zy_" + dblPositionZ);
			v2.Points.Add(new Point3D(0, 0, dblPositionZ));
			v2.Points.Add(new Point3D(0, fd.MaxPosition.Y, dblPositionZ));
			mvGridLines.Children.Add(v2);
		}

		/// <summary>
		/// Creates the X-Grid label right at the middle of the grid.
		/// </summary>
		/// <param name="dblPositionX"></param>
		private void CreateGridLabelX(double dblPositionX, string strPosition, ModelVisual3D mvGridLabels, Brush brush)
		{
			// Outer cube range
			TextVisual3D v1 = new TextVisual3D();
			// Places the text twice: on the floor midway along Y, lifted by 0.0001 times
			// MaxPosition.Z, and on the back plane midway along Z, moved 0.0001 in front of Y =
			// MaxPosition.Y, so neither lies exactly in its plane. Text height is 1.5 percent of
			// MaxPosition.X, 0.03 for an X extent of 2.
			v1.Foreground = brush;
			v1.Position = new Point3D(dblPositionX, fd.MaxPosition.Y / 2, fd.MaxPosition.Z * 0.0001);
			v1.UpDirection = new Vector3D(-1, 0, 0);
			v1.TextDirection = new Vector3D(0, 1, 0);
			v1.HorizontalAlignment = HorizontalAlignment.Center;
			v1.Text = strPosition;
			v1.Height = fd.MaxPosition.X * 0.015;
			mvGridLabels.Children.Add(v1);

			TextVisual3D v2 = new TextVisual3D();
			v2.Foreground = brush;
			v2.Position = new Point3D(dblPositionX, fd.MaxPosition.Y - 0.0001, fd.MaxPosition.Z / 2);
			v2.UpDirection = new Vector3D(-1, 0, 0);
			v2.TextDirection = new Vector3D(0, 0, 1);
			v2.HorizontalAlignment = HorizontalAlignment.Center;
			v2.Text = strPosition;
			v2.Height = fd.MaxPosition.X * 0.015;
			mvGridLabels.Children.Add(v2);
		}

		/// <summary>
		/// Creates the Y-Grid label right at the middle of the grid.
		/// </summary>
		/// <param name="dblPositionY"></param>
		private void CreateGridLabelY(double dblPositionY, string strPosition, ModelVisual3D mvGridLabels, Brush brush)
		{
			// Outer cube range
			TextVisual3D v1 = new TextVisual3D();
			// Floor copy at mid X reading along X, lifted off Z 0 like the X labels; the second
			// copy stands on the X 0 plane at mid Z.
			v1.Foreground = brush;
			v1.Position = new Point3D(fd.MaxPosition.X / 2, dblPositionY, fd.MaxPosition.Z * 0.0001);
			v1.UpDirection = new Vector3D(0, 1, 0);
			v1.TextDirection = new Vector3D(1, 0, 0);
			v1.HorizontalAlignment = HorizontalAlignment.Center;
			v1.Text = strPosition;
			v1.Height = fd.MaxPosition.X * 0.015;
			mvGridLabels.Children.Add(v1);

			TextVisual3D v2 = new TextVisual3D();
			v2.Foreground = brush;
			v2.Position = new Point3D(0, dblPositionY, fd.MaxPosition.Z / 2);
			v2.UpDirection = new Vector3D(0, 1, 0);
			v2.TextDirection = new Vector3D(0, 1, 0);
			v2.HorizontalAlignment = HorizontalAlignment.Center;
			v2.Text = strPosition;
			v2.Height = fd.MaxPosition.X * 0.015;
			mvGridLabels.Children.Add(v2);
		}

		/// <summary>
		/// Creates the Z-Grid label right at the middle of the grid.
		/// </summary>
		/// <param name="dblPositionZ"></param>
		private void CreateGridLabelZ(double dblPositionZ, string strPosition, ModelVisual3D mvGridLabels, Brush brush)
		{
			// Outer cube range
			TextVisual3D v1 = new TextVisual3D();
			// Back-plane copy at mid X just in front of Y = MaxPosition.Y, side copy 0.0001 off
			// the X 0 plane at mid Y; both stand upright with UpDirection along Z.
			v1.Foreground = brush;
			v1.Position = new Point3D(fd.MaxPosition.X / 2, fd.MaxPosition.Y - 0.0001, dblPositionZ);
			v1.UpDirection = new Vector3D(0, 0, 1);
			v1.TextDirection = new Vector3D(1, 0, 0);
			v1.HorizontalAlignment = HorizontalAlignment.Center;
			v1.Text = strPosition;
			v1.Height = fd.MaxPosition.X * 0.015;
			mvGridLabels.Children.Add(v1);

			TextVisual3D v2 = new TextVisual3D();
			v2.Foreground = brush;
			v2.Position = new Point3D(0.0001, fd.MaxPosition.Y / 2, dblPositionZ);
			v2.UpDirection = new Vector3D(0, 0, 1);
			v2.TextDirection = new Vector3D(0, 1, 0);
			v2.HorizontalAlignment = HorizontalAlignment.Center;
			v2.Text = strPosition;
			v2.Height = fd.MaxPosition.X * 0.015;
			mvGridLabels.Children.Add(v2);
		}

		/// <summary>
		/// Rounds range divided by step count up to the next 1, 2 or 5 times a power of ten. Range
		/// 0.037 over 5 gives 0.0074, magnitude 0.001 and fraction 7.4, so 0.01; range 0.8 over 10
		/// gives 0.08, fraction 8, so 0.1; range 3 over 10 gives 0.3, fraction 3, so 0.5; a
		/// fraction of exactly 2 keeps the step.
		/// </summary>
		public double CalculateScalaStepSize(double dblRange, int intMaxteps)
		{
			double dblStep = dblRange / intMaxteps;
			// The floor of log10 picks the power of ten at or below the step, so fraction lies
			// between 1 and 10 for positive input. A zero range gives magnitude 0 and a NaN
			// fraction, which fails every comparison and returns 0; a negative range makes the log
			// NaN and the result NaN.
			double dblMagnitude = (double)Math.Pow(10, (double)Math.Floor(Math.Log(dblStep) / Math.Log(10)));
			var fraction = dblStep / dblMagnitude;
			var fScale = 0.00;

			if (fraction > 5)
			{
				fScale = 10 * dblMagnitude;
			}
			else if (fraction > 2)
			{
				fScale = 5 * dblMagnitude;
			}
			else if (fraction > 1)
			{
				fScale = 2 * dblMagnitude;
			}
			else
			{
				fScale = dblMagnitude;
			}

			return fScale;
		}

		/// <summary>
		/// Largest multiple of the step not above the value: 0.037 with step 0.01 gives 0.03, and
		/// negative values round toward minus infinity, so -0.037 gives -0.04.
		/// </summary>
		public double GetClosestScalaStepBelow(double dblLength, double dblStepLength)
		{
			return dblStepLength * Math.Floor((dblLength / dblStepLength));
		}

		/// <summary>
		/// Smallest multiple of the step not below the value: 0.037 with step 0.01 gives 0.04. A
		/// zero step makes 0 / 0 and so NaN, which the GetMaxAssessmentScalaPosition methods turn
		/// into 0.
		/// </summary>
		public double GetClosestScalaStepAbove(double dblValue, double dblStepLength)
		{
			return dblStepLength * Math.Ceiling((dblValue / dblStepLength));
		}

		/// <summary>
		/// Main-scale extents are the object extremes with a 10 percent margin: MaxObjectPosition.X
		/// 2 gives 2.2, and a negative minimum moves further below zero, -1 giving -1.1.
		/// </summary>
		public double GetMaxScalaPositionX()
		{
			return fd.MaxObjectPosition.X * 1.1;
		}

		public double GetMinScalaPositionX()
		{
			return fd.MinObjectPosition.X * 1.1;
		}

		public double GetMaxScalaPositionY()
		{
			return fd.MaxObjectPosition.Y * 1.1;
		}

		public double GetMinScalaPositionY()
		{
			return fd.MinObjectPosition.Y * 1.1;
		}

		public double GetMaxScalaPositionZ()
		{
			return fd.MaxObjectPosition.Z * 1.1;
		}

		public double GetMinScalaPositionZ()
		{
			return fd.MinObjectPosition.Z * 1.1;
		}

		/// <summary>
		/// Without extra steps this is the rounded range itself, used as the tick break limit.
		/// </summary>
		public double GetMaxAssessmentScalaPositionX()
		{
			return GetMaxAssessmentScalaPositionX(0);
		}

		/// <summary>
		/// Rounded X height range in metres plus optional extra steps, with no unit conversion; the
		/// builders multiply it by AssessmentFactor. A 37 micrometre range gives a 10 micrometre
		/// step and 40, or 45 with 0.5 extra steps. A zero range yields NaN from
		/// GetClosestScalaStepAbove, returned as 0.
		/// </summary>
		public double GetMaxAssessmentScalaPositionX(double dblAdditionalSteps)
		{
			double dblStepLength = CalculateScalaStepSize(fd.MaxHeight.X - fd.MinHeight.X, bytAssessmentScalaStepCount);
			double temp = GetClosestScalaStepAbove(fd.MaxHeight.X - fd.MinHeight.X, dblStepLength) + (dblAdditionalSteps * dblStepLength);

			if (!double.IsNaN(temp)) return temp;

			return 0;
		}
		
		public double GetMaxAssessmentScalaPositionXFigure(CPoint3D ptMaxHeight, CPoint3D ptMinHeight)
		{
			return GetMaxAssessmentScalaPositionXFigure(ptMaxHeight, ptMinHeight, 0);
		}

		/// <summary>
		/// Same rounding as the X overload, but over the part's own max and min X heights.
		/// </summary>
		public double GetMaxAssessmentScalaPositionXFigure(CPoint3D ptMaxHeight, CPoint3D ptMinHeight, double dblAdditionalSteps)
		{
			double dblStepLength = CalculateScalaStepSize(ptMaxHeight.X - ptMinHeight.X, bytAssessmentScalaStepCount);
			double temp = GetClosestScalaStepAbove(ptMaxHeight.X - ptMinHeight.X, dblStepLength) + (dblAdditionalSteps * dblStepLength);

			if (!double.IsNaN(temp)) return temp;

			return 0;
		}

		public double GetMaxAssessmentScalaPositionY()
		{
			return GetMaxAssessmentScalaPositionY(0);
		}

		/// <summary>
		/// Y counterpart, measured over the drawer's full Y height range, which
		/// CreateAssessmentScala also uses for its negative Y limit when no Y-inclined line exists.
		/// </summary>
		public double GetMaxAssessmentScalaPositionY(double dblAdditionalSteps)
		{
			double dblStepLength = CalculateScalaStepSize(fd.MaxHeight.Y - fd.MinHeight.Y, bytAssessmentScalaStepCount);
			double temp = GetClosestScalaStepAbove(fd.MaxHeight.Y - fd.MinHeight.Y, dblStepLength) + (dblAdditionalSteps * dblStepLength);

			if (!double.IsNaN(temp)) return temp;

			return 0;
		}

		public double GetMaxAssessmentScalaPositionYFigure(CPoint3D ptMaxHeight, CPoint3D ptMinHeight)
		{
			return GetMaxAssessmentScalaPositionYFigure(ptMaxHeight, ptMinHeight, 0);
		}

		public double GetMaxAssessmentScalaPositionYFigure(CPoint3D ptMaxHeight, CPoint3D ptMinHeight, double dblAdditionalSteps)
		{
			double dblStepLength = CalculateScalaStepSize(ptMaxHeight.Y - ptMinHeight.Y, bytAssessmentScalaStepCount);
			double temp = GetClosestScalaStepAbove(ptMaxHeight.Y - ptMinHeight.Y, dblStepLength) + (dblAdditionalSteps * dblStepLength);

			if (!double.IsNaN(temp)) return temp;

			return 0;
		}

		public double GetMaxAssessmentScalaPositionZ()
		{
			return GetMaxAssessmentScalaPositionZ(0);
		}

		/// <summary>
		/// The Z range starts at MinHeight.Z only when that is positive, otherwise at 0, so
		/// negative heights never widen the positive Z limit: MaxHeight.Z 30 and MinHeight.Z -10
		/// micrometres give 30, and MinHeight.Z 10 gives a range of 20.
		/// </summary>
		public double GetMaxAssessmentScalaPositionZ(double dblAdditionalSteps)
		{
			double dblStepLength = CalculateScalaStepSize(fd.MaxHeight.Z - (fd.MinHeight.Z > 0 ? fd.MinHeight.Z : 0), bytAssessmentScalaStepCount);
			double temp = GetClosestScalaStepAbove(fd.MaxHeight.Z - (fd.MinHeight.Z > 0 ? fd.MinHeight.Z : 0), dblStepLength) + (dblAdditionalSteps * dblStepLength);

			if (!double.IsNaN(temp)) return temp;

			return 0;
		}

		public double GetMaxAssessmentScalaPositionZFigure(CPoint3D ptMaxHeight, CPoint3D ptMinHeight)
		{
			return GetMaxAssessmentScalaPositionZFigure(ptMaxHeight, ptMinHeight, 0);
		}

		public double GetMaxAssessmentScalaPositionZFigure(CPoint3D ptMaxHeight, CPoint3D ptMinHeight, double dblAdditionalSteps)
		{
			double dblStepLength = CalculateScalaStepSize(fd.MaxHeight.Z - (fd.MinHeight.Z > 0 ? fd.MinHeight.Z : 0), bytAssessmentScalaStepCount);
			double temp = GetClosestScalaStepAbove(fd.MaxHeight.Z - (fd.MinHeight.Z > 0 ? fd.MinHeight.Z : 0), dblStepLength) + (dblAdditionalSteps * dblStepLength);

			if (!double.IsNaN(temp)) return temp;

			return 0;
		}

		/// <summary>
		/// Maps a value to a scene point for a figure-wide assessment label, starting from the
		/// origin and setting only the coordinates the scale position calls for. diffX and diffY
		/// are nonzero only for Squareness, MeasuringBeam and complex figures made purely of
		/// circles, and shift the Z labels inward by the gap between the object location and the
		/// figure's minimum.
		/// </summary>
		public Point3D GetAssessmentScalaLabelPosition(enmMeasurementDirection axisDirection, double dblLabelPos)
		{
			Point3D ptLabelPosition = new Point3D(0, 0, 0);
			double diffX = 0;
			double diffY = 0;


			switch (fd.Figure.FigureType)
			{
				case enmFigureType.Squareness:
				case enmFigureType.MeasuringBeam:
					diffX = fd.Figure.ObjectLocation.X - fd.MinFigurePosition.X;
					diffY = fd.Figure.ObjectLocation.Y - fd.MinFigurePosition.Y;					
					break;
				case enmFigureType.ComplexFigure:
					// Counts circle children among the non-connection children; the shift applies
					// only when every one is a circle, which also holds with no such children, as
					// 0 equals 0.
					if (fd.Figure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().FindAll(f => f.FigureType == enmFigureType.Circle).Count == fd.Figure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().Count)
					{
						diffX = fd.Figure.ObjectLocation.X - fd.MinFigurePosition.X;
						diffY = fd.Figure.ObjectLocation.Y - fd.MinFigurePosition.Y;
					}
					break;
			}

			switch (axisDirection)
			{
				case enmMeasurementDirection.PosX:
					// X starts at the value, or past the figure's right end on the right side; a
					// front scale then overrides X to start from 0, or from the right end for the
					// outer squareness angle. Behind and top move the label to the far Y and the
					// top Z.
					ptLabelPosition.X = enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaXPosition)
						? fd.MaxFigurePosition.X + dblLabelPos
						: dblLabelPos;
					if (enmAssessmentScalaPositionExtension.IsBehind(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.Y = fd.MaxFigurePosition.Y;
					}
					if (enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.Z = fd.MaxFigurePosition.Z;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.X = (fd.Figure.BaseFigure == enmBaseFigures.SquarenessOuterAngle
							? fd.MaxFigurePosition.X
							: 0)
						+ dblLabelPos;
					}
					break;
				// Y takes the value only when the scale is at the front, added to
				// MinFigurePosition.Y or, with compared lines, used alone; otherwise Y stays 0. A
				// left scale sits at the figure's minimum X, or 0 with compared lines.
				case enmMeasurementDirection.PosY:
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.AssessmentScalaYPosition))
					{
						ptLabelPosition.X = fig.Lines.Where(p => p.IsCompared).Count() == 0 ? fd.MinFigurePosition.X : 0;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaYPosition))
					{
						ptLabelPosition.Y = fig.Lines.Where(p => p.IsCompared).Count() == 0 ? fd.MinFigurePosition.Y + dblLabelPos : dblLabelPos;
					}
					break;
				case enmMeasurementDirection.NegY:
					// NegY mirrors PosY below the front edge; any line inclined toward NegY
					// switches the base from MinFigurePosition to 0.
					CLine inclinedLine = fig.Lines.FirstOrDefault(l => l.InclinationDirectionYaw == enmMeasurementDirection.NegY);
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.AssessmentScalaYPosition))
					{
						ptLabelPosition.X = inclinedLine == null ? fd.MinFigurePosition.X : 0;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaYPosition))
					{
						ptLabelPosition.Y = inclinedLine == null ? fd.MinFigurePosition.Y - dblLabelPos : -dblLabelPos;
					}

					break;
				case enmMeasurementDirection.PosZ:
				case enmMeasurementDirection.NegZ:
					// Left and right put Z labels just outside the figure, 0.3 percent of
					// MaxFigurePosition.X beyond its ends and shifted inward by diffX; with X from
					// 0 to 2 and diffX 0 that is -0.006 and 2.006. Front and behind do the same on
					// Y, except LineWithTwist, which centres on Y, and the value is added to the
					// top or bottom Z.
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.X = fd.MinFigurePosition.X + diffX - fd.MaxFigurePosition.X * 0.003;
					}
					if (enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.X = fd.MaxFigurePosition.X - diffX + fd.MaxFigurePosition.X * 0.003;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaZPosition))
					{
						if (fd.Figure.BaseFigure == enmBaseFigures.LineWithTwist)
						{
							ptLabelPosition.Y = fd.MaxFigurePosition.Y - (fd.MaxFigurePosition.Y - fd.MinFigurePosition.Y) / 2;
						}
                        else
                        {
							ptLabelPosition.Y = fd.MinFigurePosition.Y + diffY - fd.MaxFigurePosition.Y * 0.003;
						}
					}
					if (enmAssessmentScalaPositionExtension.IsBehind(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.Y = fd.MaxFigurePosition.Y - diffY + fd.MaxFigurePosition.Y * 0.003;
					}
					ptLabelPosition.Z = (enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaZPosition)
						? fd.MaxFigurePosition.Z + dblLabelPos
						: fd.MinFigurePosition.Z + dblLabelPos);
					break;
			}

			return ptLabelPosition;
		}

		/// <summary>
		/// Per-part variant with the part's bounds passed in, reading the scale positions from
		/// fd.Figure. Any coordinate no flag sets stays 0; on Z the value enters only with a top or
		/// bottom scale, and on Y only with a front scale.
		/// </summary>
		public Point3D GetAssessmentScalaLabelPositionFigure(CPoint3D ptMaxFigurePosition, CPoint3D ptMinFigurePosition, enmMeasurementDirection axisDirection, double dblLabelPos)
		{
			Point3D ptLabelPosition = new Point3D(0, 0, 0);

			switch (axisDirection)
			{
				case enmMeasurementDirection.PosX:
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.X = ptMinFigurePosition.X + dblLabelPos;
					}
					if (enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.X = ptMaxFigurePosition.X + dblLabelPos;
					}
					if (enmAssessmentScalaPositionExtension.IsBehind(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.Y = ptMaxFigurePosition.Y;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.Y = ptMinFigurePosition.Y;
					}
					if (enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaXPosition))
					{
						ptLabelPosition.Z = ptMaxFigurePosition.Z;
					}
					break;
				case enmMeasurementDirection.PosY:
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.AssessmentScalaYPosition))
					{
						ptLabelPosition.X = ptMinFigurePosition.X;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaYPosition))
					{
						ptLabelPosition.Y = ptMinFigurePosition.Y + dblLabelPos;
					}
					break;
				case enmMeasurementDirection.PosZ:
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.X = (ptMaxFigurePosition.X - ptMaxFigurePosition.X) * 0.003;
					}
					if (enmAssessmentScalaPositionExtension.IsRight(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.X = ptMaxFigurePosition.X + ptMaxFigurePosition.X * 0.003;
					}
					if (enmAssessmentScalaPositionExtension.IsBehind(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.Y = ptMaxFigurePosition.Y - (ptMaxFigurePosition.Y - ptMinFigurePosition.Y) / 2;
					}
					if (enmAssessmentScalaPositionExtension.IsFront(fd.Figure.AssessmentScalaZPosition))
					{
						// Front Z labels sit at the part's front edge only for figures without a
						// base figure; all others centre on Y, as for a scale behind.
						if (fd.Figure.BaseFigure == enmBaseFigures.Undef)
						{
							ptLabelPosition.Y = ptMinFigurePosition.Y;
						}
						else
						{
							ptLabelPosition.Y = ptMaxFigurePosition.Y - (ptMaxFigurePosition.Y - ptMinFigurePosition.Y) / 2;
						}
					}
					if (enmAssessmentScalaPositionExtension.IsBottom(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.Z = ptMinFigurePosition.Z + dblLabelPos;
					}
					if (enmAssessmentScalaPositionExtension.IsTop(fd.Figure.AssessmentScalaZPosition))
					{
						ptLabelPosition.Z = ptMaxFigurePosition.Z + dblLabelPos;
					}
					break;
			}

			return ptLabelPosition;
		}

		/// <summary>
		/// Main-scale placement covers X and Z only; every other direction, PosY included, returns
		/// the origin, which is why ptYLabel in CreateMainScala is always the origin. Z labels
		/// default to the figure's right end, or X 0 on the left, with the value on Z, raised above
		/// the top when on top.
		/// </summary>
		public Point3D GetScalaLabelPosition(enmMeasurementDirection axisDirection, double dblLabelPos)
		{
			Point3D ptLabelPosition = new Point3D(0, 0, 0);

			switch (axisDirection)
			{
				case enmMeasurementDirection.PosX:
					ptLabelPosition.X = enmAssessmentScalaPositionExtension.IsRight(fd.Figure.ScalaXPosition)
						? fd.MaxFigurePosition.X + dblLabelPos 
						: dblLabelPos;
					if (enmAssessmentScalaPositionExtension.IsBehind(fd.Figure.ScalaXPosition))
					{
						ptLabelPosition.Y = fd.MaxFigurePosition.Y;
					}
					if (enmAssessmentScalaPositionExtension.IsTop(fd.Figure.ScalaXPosition))
					{
						ptLabelPosition.Z = fd.MaxFigurePosition.Z;
					}
					break;
				case enmMeasurementDirection.PosZ:
					ptLabelPosition.X = fd.MaxFigurePosition.X;
					if (enmAssessmentScalaPositionExtension.IsLeft(fd.Figure.ScalaZPosition))
					{
						ptLabelPosition.X = 0;
					}
					if (enmAssessmentScalaPositionExtension.IsBehind(fd.Figure.ScalaZPosition))
					{
						ptLabelPosition.Y = fd.MaxFigurePosition.Y;
					}
					ptLabelPosition.Z = (enmAssessmentScalaPositionExtension.IsTop(fd.Figure.ScalaZPosition)
						? fd.MaxFigurePosition.Z + dblLabelPos
						: dblLabelPos);
					break;
			}

			return ptLabelPosition;
		}

		/// <summary>
		/// Fixed placement for the SCS angle figures: the value on X, Y 0, and Z 0.01 just above
		/// the XY plane.
		/// </summary>
		public Point3D GetScalaLabelPositionAngleSCS(double dblLabelPos)
		{
			Point3D ptLabelPosition = new Point3D(0, 0, 0);

			ptLabelPosition.X = dblLabelPos;
			ptLabelPosition.Z = 0.01;

			return ptLabelPosition;
		}

		/// <summary>
		/// Empties every container, both roots included, but leaves the billboard list and the
		/// figure and drawer references as they are; it may be called repeatedly until Dispose.
		/// </summary>
		public void Clear()
		{
			mvMainScalaLabels.Children.Clear();
			mvAssessmentScala.Children.Clear();
			mvMainScalaGridLines.Children.Clear();
			mvAssessmentScalaGridLines.Children.Clear();
			mvMainScalaGridLabels.Children.Clear();
			mvAssessmentScalaGridLabels.Children.Clear();
			mvGridLines.Children.Clear();
			mvGridLabels.Children.Clear();
			mvMainScala.Children.Clear();
		}

		/// <summary>
		/// Kill all Visuals (for Garbage Collection)!
		/// </summary>
		public void Dispose()
		{
			// Clear runs first so the containers lose their children before the fields are
			// dropped. Afterwards every container field is null, so the getters return null and
			// any later Create or Clear call throws NullReferenceException; the billboard list and
			// the figure and drawer references are kept.
			Clear();

			mvMainScalaLabels = null;
			mvAssessmentScala = null;
			mvMainScalaGridLines = null;
			mvAssessmentScalaGridLines = null;
			mvMainScalaGridLabels = null;
			mvAssessmentScalaGridLabels = null;
			mvGridLines = null;
			mvGridLabels = null;
			mvMainScala = null;
		}
	}
}
