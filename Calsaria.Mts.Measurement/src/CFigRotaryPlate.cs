/*
 * Models a rotary plate as a measurement figure. The property overrides hide the step, reference
 * and Z settings and tie the Y device to the X device, and InitializeObject fixes the figure's
 * configuration. CreateFigure builds four hidden one-step measurement lines at quarter turns
 * around the plate centre, plus four drawing lines on the rim. GetInclinationX and GetInclinationY
 * take half the difference of the Z angles read on each opposite pair of lines. Those tilts drive
 * the tilted spindle disc and the figure-point keys in the 3D view, the assessment values, and the
 * next-step arrow in the 2D circle. For a child figure, tilts are taken relative to the sibling
 * marked as the reference figure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using HelixToolkit.Wpf;

using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement.Properties;
using Calsaria.Support.Units;

using Point = System.Windows.Point;

using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;
using SizeF = System.Drawing.SizeF;
using Brush = System.Drawing.Brush;
using Brushes = System.Drawing.Brushes;
using Pen = System.Drawing.Pen;
using Color = System.Windows.Media.Color;

using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Class representing a rotary plate figure.
	/// </summary>
	public class CFigRotaryPlate : CFigure
	{
		#region CFigure Properties	

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override bool IsAbsolute
		{
			get
			{
				// Only hides the property from the grid and keeps the base storage;
				// InitializeObject forces the value to true.
				return base.IsAbsolute;
			}
			set
			{
				base.IsAbsolute = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override bool ConnectPoints
		{
			get
			{
				return base.ConnectPoints;
			}
			set
			{
				base.ConnectPoints = value;
			}
		}

		/// <summary>
		/// Sets the relevant Property Radius and sets the Browsable Property to true.
		/// </summary>
		[Browsable(true)]
		public override double Radius
		{
			get
			{
				// Adds nothing to the base getter and setter beyond making Radius browsable.
				// Radius feeds the step distances, the rim drawing lines, the 3D discs, the 2D
				// circle and the reported diameter.
				return base.Radius;
			}
			set
			{
				base.Radius = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
		[LocalizedDisplayName("txt_step_count_longitudinal")]
		[Image("img_step_count_x_20x16")]
		public override short StepCountX
		{
			get
			{
				return base.StepCountX;
			}
			set
			{
				base.StepCountX = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
		[LocalizedDisplayName("txt_step_distance_longitudinal")]
		[Image("img_step_distance_x_40x32")]
		public override double StepDistanceX
		{
			get
			{
				return base.StepDistanceX;
			}
			set
			{
				base.StepDistanceX = value;
			}
		}

		/// <summary>
		/// Gets or sets the measurement device of the rotary plate, which is also used as device Y.
		/// </summary>
		[Browsable(true)]
		[LocalizedCategory("txt_measurement_device_rotary_plate", enmPropertyCtgOrder.XProps)]
		public override CMeasurementDevice MeasurementDeviceX
		{
			get
			{
				return base.MeasurementDeviceX;
			}
			set
			{
				// Writing the X device writes the Y device too, so after this setter both axes
				// refer to the same instrument; the Y property is hidden from the grid so users
				// cannot split them.
				base.MeasurementDeviceX = base.MeasurementDeviceY = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override CMeasurementDevice ReferenceDeviceX
		{
			get
			{
				return base.ReferenceDeviceX;
			}
			set
			{
				base.ReferenceDeviceX = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
		[LocalizedDisplayName("txt_step_count_transversal")]
		[Image("img_step_count_y_20x16")]
		public override short StepCountY
		{
			get
			{
				return base.StepCountY;
			}
			set
			{
				base.StepCountY = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
		[LocalizedDisplayName("txt_step_distance_transversal")]
		[Image("img_step_distance_y_40x32")]
		public override double StepDistanceY
		{
			get
			{
				return base.StepDistanceY;
			}
			set
			{
				base.StepDistanceY = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		[BrowsableEx(enmPropertyVisibility.Never)]
		public override CMeasurementDevice MeasurementDeviceY
		{
			get
			{
				return base.MeasurementDeviceY;
			}
			set
			{
				base.MeasurementDeviceY = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		[BrowsableEx(enmPropertyVisibility.Never)]
		public override CMeasurementDevice ReferenceDeviceY
		{
			get
			{
				return base.ReferenceDeviceY;
			}
			set
			{
				base.ReferenceDeviceY = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override short StepCountZ
		{
			get
			{
				return base.StepCountZ;
			}
			set
			{
				base.StepCountZ = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override double StepDistanceZ
		{
			get
			{
				return base.StepDistanceZ;
			}
			set
			{
				base.StepDistanceZ = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override CMeasurementDevice MeasurementDeviceZ
		{
			get
			{
				return base.MeasurementDeviceZ;
			}
			set
			{
				base.MeasurementDeviceZ = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override CMeasurementDevice ReferenceDeviceZ
		{
			get
			{
				return base.ReferenceDeviceZ;
			}
			set
			{
				base.ReferenceDeviceZ = value;
			}
		}

		/// <summary>
		/// Sets the not relevant for this figure Property.
		/// </summary>
		[Browsable(false)]
		public override enmAxisMeasurementMode AxisMeasurementMode
		{
			get
			{
				return base.AxisMeasurementMode;
			}
			set
			{
				base.AxisMeasurementMode = value;
			}
		}

		#endregion CFigure Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="objMeasurement">parent measurement.</param>
		public CFigRotaryPlate(CMeasurement objMeasurement) : base(objMeasurement)
		{
			InitializeObject();
		}

		/// <summary>
		/// Initializes a new instance of this class from a data row.
		/// </summary>
		/// <param name="objMeasurement">parent measurement.</param>
		/// <param name="dr">data row containing the object values.</param>
		/// <param name="cn">data base connection.</param>
		public CFigRotaryPlate(CMeasurement objMeasurement, System.Data.DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn)
			: base(objMeasurement, dr, cn)
		{
			// Runs after the base constructor has read the data row, so the fixed settings in
			// InitializeObject replace any loaded values for the fields it sets, such as
			// IsAbsolute and AxisMeasurementMode.
			InitializeObject();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Initializes this object.
		/// </summary>
		public override void InitializeObject()
		{
			figureType = enmFigureType.RotaryPlate;

			CanDisableSteps = false;
			CanChangeReference = false;
			// These two flags are copied from HasDeviceStepsX and HasDeviceStepsY at
			// initialisation; this class does not recompute them when MeasurementDeviceX changes.
			blnHasXProps = HasDeviceStepsX;
			blnHasYProps = HasDeviceStepsY;
			blnHasZProps = false;
			blnHasCircularProps = true;
			blnIsGeometryMeasurement = false;
			blnHasAlignmentHelp = false;
			HasClosingErrorCorrection = false;

			wayOfMeasurement = enmWayOfMeasurement.WithoutReference;
			AxisMeasurementMode = enmAxisMeasurementMode.SingleAxis;
			IsAbsolute = true;

			// Only absolute assessment along lines is offered, which matches the single tilt value
			// per direction that CalculateObjectInclination produces.
			lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Absolute };
			lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };
			dblScaleFactorMultiplicator = 4;

            // The 3D camera for this figure looks along the positive Y axis.
            vctCameraDirection = new Vector3D(0, 1, 0);

			// The figure size is not user-editable because CalculateFigureSize derives X and Y
			// from the radius alone.
			FigureSize.MakeBrowsable(false);
		}

		/// <summary>
		/// Creates this figure.
		/// </summary>
		public override void CreateFigure()
		{
			// Running counter passed to CreateLine for the four measurement lines (0 to 3); it is
			// then pre-incremented, so the drawing-line steps get step numbers 5 to 8.
			short sht_line_number = 0;

			//Horizontal Line
			dblStepDistanceX = dblStepDistanceY = dblRadius / 2.0; //Must be defined before the lines are measured / created

			CoordinatePlain = enmCoordinatePlain.XY;
			// Emptying Lines first makes a repeated call rebuild the figure rather than add a
			// second set.
			Lines.Clear();

			CLine objLine1;
			CPoint3D ptLineMes1;

			objLine1 = new CLine(this);
			ptLineMes1 = new CPoint3D(margin.Left - dblStepDistanceX / 2.0, margin.Front, 0);
			objLine1.LineNumber = 1;
			objLine1.LineLocation = ptLineMes1;
			objLine1.StepCount = 1;
			objLine1.StepDistance = dblStepDistanceX;
			objLine1.MeasurementDirection = enmMeasurementDirection.PosX;
			objLine1.DeviceDirection = enmMeasurementDirection.PosX;
			objLine1.InclinationDirection = enmMeasurementDirection.PosZ;

			objLine1.LineType = enmLineType.RotaryPlateLine;
			// Hidden lines are dropped by the IsVisible filters in CalculateFigureSize, so they do
			// not add to the Z extent.
			objLine1.IsVisible = false;

			objLine1.CreateLine(sht_line_number);
			lstLines.Add(objLine1);
			sht_line_number++;

			CLine objLine2;
			CPoint3D ptLineMes2;

			objLine2 = new CLine(this);
			ptLineMes2 = new CPoint3D(margin.Left, margin.Front - dblStepDistanceY / 2.0, 0);
			objLine2.LineNumber = 2;
			objLine2.LineLocation = ptLineMes2;
			objLine2.StepCount = 1;
			objLine2.StepDistance = dblStepDistanceY;
			objLine2.MeasurementDirection = enmMeasurementDirection.PosY;
			objLine2.DeviceDirection = enmMeasurementDirection.PosY;
			objLine2.InclinationDirection = enmMeasurementDirection.PosZ;
			objLine2.StepAngle = AngleUnit.Degree.ConvertFrom(90d); // Forces the device to turn directly toward the correct first measurement position.

			objLine2.LineType = enmLineType.RotaryPlateLine;
			objLine2.IsVisible = false;

			objLine2.CreateLine(sht_line_number);
			lstLines.Add(objLine2);
			sht_line_number++;

			CLine objLine3;
			CPoint3D ptLineMes3;

			objLine3 = new CLine(this);
			ptLineMes3 = new CPoint3D(margin.Left + dblStepDistanceX / 2.0, margin.Front, 0);
			objLine3.LineNumber = 3;
			objLine3.LineLocation = ptLineMes3;
			objLine3.StepCount = 1;
			objLine3.StepDistance = dblStepDistanceX;
			objLine3.MeasurementDirection = enmMeasurementDirection.NegX;
			objLine3.DeviceDirection = enmMeasurementDirection.NegX;
			objLine3.InclinationDirection = enmMeasurementDirection.PosZ;

			objLine3.LineType = enmLineType.RotaryPlateLine;
			objLine3.IsVisible = false;

			objLine3.CreateLine(sht_line_number);
			lstLines.Add(objLine3);
			sht_line_number++;

			CLine objLine4;
			CPoint3D ptLineMes4;

			objLine4 = new CLine(this);
			ptLineMes4 = new CPoint3D(margin.Left, margin.Front + dblStepDistanceY / 2.0, 0);
			objLine4.LineNumber = 4;
			objLine4.LineLocation = ptLineMes4;
			objLine4.StepCount = 1;
			objLine4.StepDistance = dblStepDistanceY;
			objLine4.MeasurementDirection = enmMeasurementDirection.NegY;
			objLine4.DeviceDirection = enmMeasurementDirection.NegY;
			objLine4.InclinationDirection = enmMeasurementDirection.PosZ;
			objLine4.StepAngle = AngleUnit.Degree.ConvertFrom(90d); // Forces the device to turn directly toward the correct first measurement position.

			objLine4.LineType = enmLineType.RotaryPlateLine;
			objLine4.IsVisible = false;

			objLine4.CreateLine(sht_line_number);
			lstLines.Add(objLine4);
			sht_line_number++;

			// Scales the rim markers; with 1 they sit exactly on the plate edge at distance
			// dblRadius from the centre.
			double dbl_draw_factor = 1;

			//Drawing Lines
			CLine objLineDraw1;
			objLineDraw1 = new CLine(this);
			objLineDraw1.LineNumber = 5;
			objLineDraw1.LineType = enmLineType.DrawingLine;
			objLineDraw1.Steps.Add(new CStep(objLineDraw1, new CPoint3DEx(dblRadius * dbl_draw_factor, 0, 0), new CPoint3DEx(dblRadius * dbl_draw_factor, 0, 0), 0));
			// After the four measurement lines the counter is 4, so these pre-increments yield
			// step numbers 5, 6, 7 and 8 in turn.
			objLineDraw1.Steps.First().StepNumber = ++sht_line_number;
			lstLines.Add(objLineDraw1);

			CLine objLineDraw2;
			objLineDraw2 = new CLine(this);
			objLineDraw2.LineNumber = 6;
			objLineDraw2.LineType = enmLineType.DrawingLine;
			objLineDraw2.Steps.Add(new CStep(objLineDraw2, new CPoint3DEx(0, dblRadius * dbl_draw_factor, 0), new CPoint3DEx(0, dblRadius * dbl_draw_factor, 0), 0));
			objLineDraw2.Steps.First().StepNumber = ++sht_line_number;
			lstLines.Add(objLineDraw2);

			CLine objLineDraw3;
			objLineDraw3 = new CLine(this);
			objLineDraw3.LineNumber = 7;
			objLineDraw3.LineType = enmLineType.DrawingLine;
			objLineDraw3.Steps.Add(new CStep(objLineDraw3, new CPoint3DEx(-dblRadius * dbl_draw_factor, 0, 0), new CPoint3DEx(-dblRadius * dbl_draw_factor, 0, 0), 0));
			objLineDraw3.Steps.First().StepNumber = ++sht_line_number;
			lstLines.Add(objLineDraw3);

			CLine objLineDraw4;
			objLineDraw4 = new CLine(this);
			objLineDraw4.LineNumber = 8;
			objLineDraw4.LineType = enmLineType.DrawingLine;
			objLineDraw4.Steps.Add(new CStep(objLineDraw4, new CPoint3DEx(0, -dblRadius * dbl_draw_factor, 0), new CPoint3DEx(0, -dblRadius * dbl_draw_factor, 0), 0));
			objLineDraw4.Steps.First().StepNumber = ++sht_line_number;
			lstLines.Add(objLineDraw4);

			// Called last so the base class works on the complete set of eight lines.
			base.CreateFigure();
		}

		/// <summary>
		/// Creates a list of ModelVisuals for this figure.
		/// </summary>
		/// <returns>The list</returns>
		public override List<ModelVisual3D> CreateFigureObject3D(ref List<KeyValuePair<string, Point3D>> lstFigurePoints)
		{
			// Returns two visuals: the flat translucent plate and a spindle disc that is rotated
			// by the measured tilt. It also appends one descriptive key for each of them to
			// lstFigurePoints.
			List<ModelVisual3D> lstModelVisuals = new List<ModelVisual3D>();

			// An alpha of 40 out of 255 makes the plate mostly transparent light gray.
			int iAlpha = 40;
			Material material = new DiffuseMaterial(new SolidColorBrush(Color.FromArgb((byte)(iAlpha), Colors.LightGray.R, Colors.LightGray.G, Colors.LightGray.B)));
			// The plate is a disc 0.02 thick, hanging down from ptObjectLocation.Z +
			// margin.Bottom, centred on the plate centre with diameter 2 * dblRadius.
			PipeVisual3DEx pipe = new PipeVisual3DEx();
			pipe.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom);
			pipe.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z - 0.02 + margin.Bottom);
			pipe.Diameter = 2 * dblRadius;
			pipe.ThetaDiv = 200;
			pipe.Material = material;
			pipe.BackMaterial = material;

			// A black ring 0.0001 tall, 0.1 % wider and narrower than the disc, outlines the plate
			// rim so the translucent edge stays visible.
			PipeVisual3D pipeInner = new PipeVisual3D();
			pipeInner.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z - 0.02);
			pipeInner.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z - 0.0199);
			pipeInner.Diameter = 2 * dblRadius * 1.001;
			pipeInner.InnerDiameter = 2 * dblRadius * 0.999;
			pipeInner.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Black));
			pipeInner.ThetaDiv = 200;
			pipe.Children.Add(pipeInner);

			PipeVisual3D pipeInner2 = new PipeVisual3D();
			pipeInner2.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z);
			pipeInner2.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom - 0.0001);
			pipeInner2.Diameter = 2 * Radius * 1.001;
			pipeInner2.InnerDiameter = 2 * Radius * 0.999;
			pipeInner2.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Black));
			pipeInner2.ThetaDiv = 200;
			pipe.Children.Add(pipeInner2);

			// Links the visual back to this figure.
			pipe.Figure = this;

			// The spindle is an opaque light-gray disc of the same diameter; it alone receives the
			// tilt rotation built below.
			PipeVisual3DEx pipeSpindle = new PipeVisual3DEx();
			pipeSpindle.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, margin.Bottom);
			pipeSpindle.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, margin.Bottom + ptObjectLocation.Z - 0.02);
			pipeSpindle.Diameter = 2 * Radius;
			pipeSpindle.ThetaDiv = 200;
			pipeSpindle.Material = Materials.LightGray;
			pipeSpindle.BackMaterial = Materials.LightGray;

			PipeVisual3D pipeSpindleInner1 = new PipeVisual3D();
			pipeSpindleInner1.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom - 0.02);
			pipeSpindleInner1.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom - 0.0199);
			pipeSpindleInner1.Diameter = 2 * Radius * 1.001;
			pipeSpindleInner1.InnerDiameter = 2 * Radius * 0.999;
			pipeSpindleInner1.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Black));
			pipeSpindleInner1.ThetaDiv = 200;
			pipeSpindle.Children.Add(pipeSpindleInner1);

			PipeVisual3D pipeSpindleInner2 = new PipeVisual3D();
			pipeSpindleInner2.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom);
			pipeSpindleInner2.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom - 0.0001);
			pipeSpindleInner2.Diameter = 2 * Radius * 1.001;
			pipeSpindleInner2.InnerDiameter = 2 * Radius * 0.999;
			pipeSpindleInner2.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Black));
			pipeSpindleInner2.ThetaDiv = 200;
			pipeSpindle.Children.Add(pipeSpindleInner2);

			pipeSpindle.Figure = this;

			// Create a model group and a light.
			Model3DGroup light_model_group = new Model3DGroup();
			ModelVisual3D light_model_visual = new ModelVisual3D();
			light_model_group.Children.Add(new PointLight(Colors.White, new Point3D(ptObjectLocation.X + (szObjectSize.Length / 2d), ptObjectLocation.Y - (szObjectSize.Width * 2), ptObjectLocation.Z + (szObjectSize.Length + szObjectSize.Width))));
			light_model_visual.Content = light_model_group;
			pipeSpindle.Children.Add(light_model_visual);

			// Baseline tilts are zero unless this is a child figure with a reference sibling. A
			// null sibling reading also counts as zero, so the subtraction below does not turn
			// null from a missing reference.
			double? dblInXInit = 0;
			double? dblInYInit = 0;
			if (IsChildFigure)
			{
				CFigure child = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure);
				if (child != null)
				{
					dblInXInit = child.GetInclinationX();
					if (!dblInXInit.HasValue)
					{
						dblInXInit = 0;
					}

					dblInYInit = child.GetInclinationY();
					if (!dblInYInit.HasValue)
					{
						dblInYInit = 0;
					}
				}
			}
			double dblFactor = 1; // Cone scale factor to not overlap
			double? dblInX = GetInclinationX();
			double? dblInY = GetInclinationY();
			double? dblIncX;
			double? dblIncY;
			double? dblInCmp;
			// Nullable arithmetic: if this figure's own inclination is null, the relative tilt is
			// null too.
			dblIncX = dblInX - dblInXInit;
			dblIncY = dblInY - dblInYInit;

			dblInCmp = GetCompoundInclination(dblIncX, dblIncY);
			if (dblInCmp.HasValue) // Cone scale factor
			{
				// Scales the displayed cone so that the total tilt maps to 30 degrees. For a child
				// figure the total is the sum of all siblings' compound inclinations, so siblings
				// keep their proportions. Example: a total of 0.01 in the internal angle unit,
				// against 30 degrees converted to that unit, gives the factor 30 degrees / 0.01,
				// so a lone figure shows 30 degrees.
				double dblTotalCompoundInclination = IsChildFigure ? objParentFigure.ChildFigures.Sum(f => (double)f.GetCompoundInclination()) : (double)dblInCmp;
				dblFactor = AngleUnit.Degree.ConvertFrom(30d) / dblTotalCompoundInclination;
				// A zero total makes the division infinite; the factor then falls back to 1 so the
				// angle is not inflated.
				if (double.IsInfinity(dblFactor))
				{
					dblFactor = 1;
				}
			}
			// Converts to degrees for AxisAngleRotation3D; a null compound tilt gives no rotation.
			dblInCmp = AngleUnit.Degree.ConvertTo(!dblInCmp.HasValue ? 0 : dblInCmp.Value * dblFactor);

			// The axis (incY, -incX, 0) is perpendicular to the tilt vector (incX, incY) in the XY
			// plane, so the disc tips toward the direction of the tilt.
			Vector3D vctModelVisualPosition = new Vector3D((double)dblIncY, (double)-dblIncX, 0);
			RotateTransform3D rotateTransform = new RotateTransform3D();
			rotateTransform.Rotation = new AxisAngleRotation3D(vctModelVisualPosition, (double)dblInCmp);
			rotateTransform.CenterX = ptObjectLocation.X + margin.Left;
			rotateTransform.CenterY = ptObjectLocation.Y + margin.Front;
			// The pivot is the plate centre at half the object height.
			rotateTransform.CenterZ = ptObjectLocation.Z + margin.Bottom + (szObjectSize.Height / 2);
			pipeSpindle.Transform = rotateTransform;
			AttachedProperties.SetName(pipeSpindle, enmFigureType.Spindle.ToString());

			// The key joins the spindle's assessment method, view mode, type, Z, diameter,
			// ThetaDiv, rotation axis, angle and rotation centre with commas. Invariant culture
			// keeps decimal points from clashing with the comma separators.
			KeyValuePair<string, Point3D> kvp1 = new KeyValuePair<string, Point3D>(AssessmentMethod.ToString() + "," + ViewMode3D.ToString() + "," + FigureType.ToString() + "," + (ObjectLocation.Z - 0.02).ToString(CultureInfo.InvariantCulture) + "," + pipeSpindle.Diameter.ToString(CultureInfo.InvariantCulture) + "," + pipeSpindle.ThetaDiv + "," + vctModelVisualPosition.X.ToString(CultureInfo.InvariantCulture) + "," + vctModelVisualPosition.Y.ToString(CultureInfo.InvariantCulture) + "," + vctModelVisualPosition.Z.ToString(CultureInfo.InvariantCulture) + "," + ((double)dblInCmp).ToString(CultureInfo.InvariantCulture) + "," + (ptObjectLocation.X + margin.Left).ToString(CultureInfo.InvariantCulture) + "," + (ptObjectLocation.Y + margin.Front).ToString(CultureInfo.InvariantCulture) + "," + (ptObjectLocation.Z + margin.Bottom + (szObjectSize.Height / 2)).ToString(CultureInfo.InvariantCulture), pipeSpindle.Point1);

			// Plain Rotating (Black Arrow)
			string s = "0,0,0,0,0,0,0";  // 0 rotation
			// The seven zeros fill the same axis (3), angle (1) and centre (3) fields as the
			// spindle key, describing the plate with no rotation.
			KeyValuePair<string, Point3D> kvp2 = new KeyValuePair<string, Point3D>(AssessmentMethod.ToString() + "," + ViewMode3D.ToString() + "," + FigureType.ToString() + "," + ((double)-0.02).ToString(CultureInfo.InvariantCulture) + "," + pipe.Diameter.ToString(CultureInfo.InvariantCulture) + "," + pipe.ThetaDiv + "," + s, pipe.Point1);

			lstFigurePoints.Add(kvp1);
			lstFigurePoints.Add(kvp2);

			// The gray hinge line is added only when the displayed angle is positive. Atan2 of the
			// axis gives its angle from +X, so the line drawn along X through the object location
			// is turned about Z onto the rotation axis; as a spindle child it then also tilts.
			if (dblInCmp.Value > 0)
			{
				// Showing line
				double dblAngleBetweenVectorAndX = Math.Atan2(vctModelVisualPosition.Y, vctModelVisualPosition.X) - Math.Atan2(0, 1);
				double dblAngleBetweenVectorAndX_Degree = AngleUnit.Degree.ConvertTo(dblAngleBetweenVectorAndX);
				LinesVisual3D line = new LinesVisual3D();
				line.Points.Add(new Point3D(ptObjectLocation.X - dblRadius, ptObjectLocation.Y, 0));
				line.Points.Add(new Point3D(ptObjectLocation.X + dblRadius, ptObjectLocation.Y, 0));
				line.Color = Colors.Gray;
				line.Thickness = 8;
				line.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), dblAngleBetweenVectorAndX_Degree), new Point3D(ptObjectLocation.X, ptObjectLocation.Y, ptObjectLocation.Z));
				pipeSpindle.Children.Add(line);
			}

			// Rotation of the drawing lines
			List<CLine> lstRotaryPlateLines = lstLines.FindAll(ln => ln.LineType == enmLineType.RotaryPlateLine);
			foreach (CLine ln in lstRotaryPlateLines)
			{
				if (ln.UIElement != null)
				{
					ln.UIElement.Transform = rotateTransform;
				}
			}

			// Adding the figures pipeSpindle -> Spindle first for plane correct overlapping
			lstModelVisuals.Add(pipeSpindle);
			lstModelVisuals.Add(pipe);

			return lstModelVisuals;
		}

		/// <summary>
		/// Calculates the size of this figure.
		/// </summary>
		/// <returns>The figure size.</returns>
		public override CSize3D CalculateFigureSize()
		{
			try
			{
				List<CStep> lstCountableSteps;

				// With child figures, the steps come from the children's visible lines other than
				// DirtyLine; otherwise from this figure's visible lines. Only visible steps are
				// kept in both cases.
				if (lstChildFigures.Count > 0)
				{
					lstCountableSteps = lstChildFigures
							.SelectMany(figures => figures.Lines.FindAll(ln => ln.LineType != enmLineType.DirtyLine && ln.IsVisible))
							.SelectMany(lines => lines.Steps)
							.ToList()
							.FindAll(stp => stp.IsVisible);
				}
				else
				{
					lstCountableSteps = Lines.FindAll(ln => ln.IsVisible)
						.SelectMany(lines => lines.Steps)
						.ToList()
						.FindAll(stp => stp.IsVisible);
				}

				// This local list holds steps and hides the lstLines field inside this method.
				List<CStep> lstLines = lstCountableSteps.ToList().FindAll(stp => stp.IsVisible);

				double dblMaxX;
				double dblMaxY;
				double dblMaxZ;
				// X and Y extents are always the diameter whatever the steps are. Z is the spread
				// of visible step Z values: steps at Z 0.1 and -0.05 give 0.15, and no steps gives
				// 0.
				dblMaxX = 2 * dblRadius;
				dblMaxY = 2 * dblRadius;
				dblMaxZ = (lstLines.Count > 0 ? Math.Abs(lstLines.Max(step => Math.Max(step.Point1.Z, step.Point2.Z)) - (lstLines.Min(step => Math.Min(step.Point1.Z, step.Point2.Z))))  : 0);

				szFigureSize = new CSize3D(dblMaxX, dblMaxY, dblMaxZ);

				return szFigureSize;
			}
			catch (Exception e)
			{
				// On failure the error is traced and shown, an empty size is returned, and
				// szFigureSize keeps its previous value.
				ErrorEventArguments ex = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);
				CTrace.TraceException(this, ex);
				CException.ShowErrorMessage(ex);

				return new CSize3D();
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Draws the object with the given graphics.
		/// </summary>
		/// <param name="g">Graphics to draw in.</param>
		/// <param name="dblScaleFactor">Proportion for expanding or reducing size.</param>
		public override void DrawFigureObject(Graphics g, double dblScaleFactor, Padding margin)
		{
			CPoint3D objObject1;
			Brush objBrush;
			float fltX;
			float fltY;
			float fltObjectSizeX;
			float fltObjectSizeY;
			Pen objPen;

			objObject1 = ptObjectLocation;
			objBrush = Brushes.Black;

			objPen = new Pen(objBrush, Config.MeasurementLayout.NotMeasuredStep.LineThickness);
			// Negative bound minima shift the drawing right or down by their magnitude, and
			// positive minima clamp to 0. A child figure uses the smallest minimum of all
			// siblings, so siblings share one shift. Example: a minimum X bound of -0.3 adds 0.3
			// before scaling.
			double dblAbsBoundPoint1 = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(FigureBounds.Location.X, 0);
			double dblAbsBoundPoint2 = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(FigureBounds.Location.Y, 0);

			// Top-left corner of the circle's bounding box: the centre minus the radius, shifted,
			// scaled to pixels, then offset by the control margin.
			fltX = (float)((objObject1.X - Radius + System.Math.Abs(dblAbsBoundPoint1)) * dblScaleFactor) + margin.Left;
			fltY = (float)((objObject1.Y - Radius + System.Math.Abs(dblAbsBoundPoint2)) * dblScaleFactor) + margin.Top;

			fltObjectSizeX = (float)(dblRadius * 2 * dblScaleFactor);
			fltObjectSizeY = (float)(dblRadius * 2 * dblScaleFactor);

			Image objImage;
			PointF pt_pos;
			// The arrow marks the first unmeasured step in line order, so it moves round the plate
			// as the steps are measured.
			CStep stp_id = lstLines.SelectMany(ln => ln.Steps).FirstOrDefault(stp => !stp.IsMeasured);

			// Circle
			g.DrawEllipse(objPen, new RectangleF(fltX, fltY, fltObjectSizeX, fltObjectSizeY));

			// Arrow
			if (stp_id != null)
			{
				// The arrow is dblRadius / 5 wide in pixels and keeps the bitmap's aspect ratio.
				// Example: radius 0.5, scale 400 and a 20x10 bitmap give 40x20 pixels.
				Image objImageTemp = new Bitmap(Resources.img_arrow_gray_right, Convert.ToInt32((dblRadius / 5.0) * dblScaleFactor), Convert.ToInt32((dblRadius / 5.0) / Resources.img_arrow_gray_right.Width * Resources.img_arrow_gray_right.Height * dblScaleFactor));
				// Step numbers 1 to 4 place the arrow against the inside of the circle at the
				// right, bottom, left or top. Cases 1 to 3 rotate the bitmap in place by 90, 180
				// and 270 degrees. Any other number, such as the drawing steps 5 to 8, returns
				// with only the circle drawn.
				switch (stp_id.StepNumber)
				{
					case 1: // Right
						objImage = objImageTemp; objImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
						pt_pos = new PointF(fltX + (float)(dblRadius * 2 * dblScaleFactor) - objImage.Width, fltY + (float)(dblRadius * dblScaleFactor) - objImage.Height / 2); break;
					case 2: // Down
						objImage = objImageTemp; objImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
						pt_pos = new PointF(fltX + (float)(dblRadius * dblScaleFactor) - objImage.Width / 2, fltY + (float)(dblRadius * 2 * dblScaleFactor) - objImage.Height); break;
					case 3: // Left
						objImage = objImageTemp; objImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
						pt_pos = new PointF(fltX, fltY + (float)(dblRadius * dblScaleFactor) - objImage.Height / 2); break;
					case 4: // Up
						objImage = objImageTemp; 
						pt_pos = new PointF(fltX + (float)(dblRadius * dblScaleFactor) - objImage.Width / 2, fltY); break;
					default:
						return;
				}
				g.DrawImage(objImage, pt_pos);
			}
		}

		/// <summary>
		/// Sets the AssessmentSummaryValue for an object inclination.
		/// </summary>
		/// <param name="objAssessment">The assessment.</param>
		public override void CalculateObjectInclination(CAssessment objAssessment)
		{
			try
			{
				CTrace.TraceStartMethod(new object[] { objAssessment });

				double? dblInXInit = 0;
				double? dblInYInit = 0;
				if (IsChildFigure)
				{
					CFigure child = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure);
					if (child != null)
					{
						dblInXInit = child.GetInclinationX();
						if (!dblInXInit.HasValue)
						{
							dblInXInit = 0;
						}

						dblInYInit = child.GetInclinationY();
						if (!dblInYInit.HasValue)
						{
							dblInYInit = 0;
						}
					}
				}

				double? dblInx;
				double? dblIny;
				double? dblIncZ;

				// Abs folds the negative directions onto PosX and PosY, so either X line selects
				// the X tilt. Other directions add no value, and a null tilt adds nothing.
				switch (objAssessment.MeasurementDirection.Abs())
				{
					case enmMeasurementDirection.PosX:

						dblInx = GetInclinationX();
						dblInx = dblInx - dblInXInit;
						if (dblInx != null)
						{
							objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, (double)dblInx));
						}
						break;
					case enmMeasurementDirection.PosY:

						dblIny = GetInclinationY();
						dblIny = dblIny - dblInYInit;
						if (dblIny != null)
						{
							objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, (double)dblIny));
						}
						break;
					case enmMeasurementDirection.MultiDirection:

						// GetCompoundInclination subtracts the reference tilts itself, as the X and
						// Y cases above do.
						dblIncZ = this.GetCompoundInclination();

						if (dblIncZ != null)
						{
							objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, (double)dblIncZ));
						}
						break;
				}
			}
			catch (Exception e)
			{
				ErrorEventArguments ex = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

				CTrace.TraceException(this, ex);
				// The exception is shown and not rethrown, so the assessment simply has no value
				// added for this call.
				CException.ShowException(ex);
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Gets inclination X for this figure.
		/// </summary>
		/// <returns>The inclination.</returns>
		public override double? GetInclinationX()
		{
			List<CLine> lstCurrentLines = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
			if (lstLines.Count > 0)
			{
				CLine lineY1 = lstCurrentLines.First();
				CLine lineY2 = lstCurrentLines.Last();

				double dblAngleInX1 = lineY1.Steps.Count > 0 ? lineY1.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ).Angle : 0;
				double dblAngleInX2 = lineY2.Steps.Count > 0 ? lineY2.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ).Angle : 0;

				return ((dblAngleInX1 - dblAngleInX2) / 2.0);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets inclination Y for this figure.
		/// </summary>
		/// <returns>The inclination.</returns>
		public override double? GetInclinationY()
		{
			List<CLine> lstCurrentLines = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);
			if (lstLines.Count > 0)
			{
				CLine lineY1 = lstCurrentLines.First();
				CLine lineY2 = lstCurrentLines.Last();

				double dblAngleInY1 = lineY1.Steps.Count > 0 ? lineY1.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ).Angle : 0;
				double dblAngleInY2 = lineY2.Steps.Count > 0 ? lineY2.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ).Angle : 0;

				return ((dblAngleInY1 - dblAngleInY2) / 2.0);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Draws the objects name 3D. The name is not drawn for this figure.
		/// </summary>
		/// <param name="mvFigure">The mv figure.</param>
		public override void DrawFigureName3D(ModelVisual3D mvFigure) 
		{
		}

		/// <summary>
		/// Draws the object.
		/// </summary>
		/// <param name="e">Paint event.</param>
		/// <param name="dblScaleFactor">The scale factor.</param>
		public override void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin)
		{
			// The paint path only forwards the event's Graphics and the control margin to
			// DrawFigureObject.
			DrawFigureObject(e.Graphics, dblScaleFactor, controlMargin);
		}

		/// <summary>
		/// Gets the result display properties.
		/// </summary>
		/// <returns>The properties list.</returns>
		public override List<CFigureResultDisplayProps> GetResultDisplayProps()
		{
			// Reports a single result, the diameter 2 * dblRadius converted from metres to the
			// measurement's length unit and formatted with its postfix. Example: radius 0.15 m
			// shown in millimetres gives 300.
			LengthUnit objLengthUnit = CMeasurement.LengthUnit;
			UnitFormatSettings objLengthFormat = CMeasurement.LengthUnitFormat;

			return new List<CFigureResultDisplayProps>
			{
				new CFigureResultDisplayProps(Resources.img_diameter_32, Translation.txt_diameter, objLengthUnit.FromMeters(dblRadius * 2.0).ToString(objLengthFormat.FormatString) + " " + objLengthUnit.GetPostfix(), false)
			};
		}

		#endregion Methods
	}
}
