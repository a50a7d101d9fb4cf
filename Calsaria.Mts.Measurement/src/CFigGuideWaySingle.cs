/*
 * Models a guide-way figure made of one measuring line, running either along +X or downward along
 * -Z. The property overrides pass through to the base class and set which settings the property
 * grid shows by default. InitializeObject then rewrites the Browsable attributes at runtime
 * according to the measurement direction. CreateFigure rebuilds the single line from the margins
 * and the step settings of the chosen axis, and ToAbsolute converts that line with the figure's
 * angle type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Design;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	[Serializable]
	internal class CFigGuideWaySingle : CFigGuideWay
	{
		#region properties

		/// <summary>
		/// Reference line position, jig type and axis measurement mode are hidden, since the figure
		/// has only one line.
		/// </summary>
		[Browsable(false)]
		public override enmReferenceLinePosition ReferenceLinePosition
		{
			get => base.ReferenceLinePosition;
			set => base.ReferenceLinePosition = value;
		}

		[Browsable(false)]
		public override enmJigType JigType
		{
			get => base.JigType;
			set => base.JigType = value;
		}

		[Browsable(false)]
		public override enmAxisMeasurementMode AxisMeasurementMode
		{
			get => base.AxisMeasurementMode;
			set => base.AxisMeasurementMode = value;
		}

		[Browsable(false)]
		[BrowsableEx(enmPropertyVisibility.Always)]
		[Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(CEnumRotationAngleConverter))]
		[LocalizedCategory(Tokens.txt_definition_measurement_task, enmPropertyCtgOrder.DefMeasurementFigure)]
		[LocalizedDisplayName(Tokens.txt_rotation_angle)]
		public override enmRotationAngle RotationAngleFixed
		{
			get => base.RotationAngleFixed;
			set => base.RotationAngleFixed = value;
		}

		#region X

		/// <summary>
		/// X settings are visible by default; InitializeObject hides them again unless the
		/// direction resolves to PosX.
		/// </summary>
		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_x, enmPropertyCtgOrder.XProps)]
		[LocalizedDisplayName(Tokens.txt_step_count_x)]
		[Image(Tokens.img_step_count_x_20x16)]
		public override short StepCountX
		{
			get => base.StepCountX;
			set => base.StepCountX = value;
		}

		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_x, enmPropertyCtgOrder.XProps)]
		[LocalizedDisplayName(Tokens.txt_step_distance_x)]
		[Image(Tokens.img_step_distance_x_40x32)]
		public override double StepDistanceX
		{
			get => base.StepDistanceX;
			set => base.StepDistanceX = value;
		}

		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_x, enmPropertyCtgOrder.XProps)]
		public override CMeasurementDevice MeasurementDeviceX
		{
			get => base.MeasurementDeviceX;
			set => base.MeasurementDeviceX = value;
		}

		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_x, enmPropertyCtgOrder.XProps)]
		public override CMeasurementDevice ReferenceDeviceX
		{
			get => base.ReferenceDeviceX;
			set => base.ReferenceDeviceX = value;
		}

		/// <summary>
		/// CreateFigure reads the value behind this property through blnMeasureYaw to decide
		/// whether the X line also records yaw inclination.
		/// </summary>
		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_x, enmPropertyCtgOrder.XProps)]
		[LocalizedDisplayName(Tokens.txt_measure_alignment)]
		public override bool MeasureYaw
		{
			get => base.MeasureYaw;
			set => base.MeasureYaw = value;
		}

		#endregion

		#region Y

		/// <summary>
		/// Y settings are hidden here and made browsable only in the PosY case of InitializeObject.
		/// </summary>
		[Browsable(false)]
		public override short StepCountY
		{
			get => base.StepCountY;
			set => base.StepCountY = value;
		}

		[Browsable(false)]
		public override double StepDistanceY
		{
			get => base.StepDistanceY;
			set => base.StepDistanceY = value;
		}

		[Browsable(false)]
		public override CMeasurementDevice MeasurementDeviceY
		{
			get => base.MeasurementDeviceY;
			set => base.MeasurementDeviceY = value;
		}

		[Browsable(false)]
		public override CMeasurementDevice ReferenceDeviceY
		{
			get => base.ReferenceDeviceY;
			set => base.ReferenceDeviceY = value;
		}

		#endregion

		#region Z

		/// <summary>
		/// Z settings are hidden here and made browsable only in the PosZ case; the NegZ line in
		/// CreateFigure uses StepCountZ and StepDistanceZ.
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory(Tokens.txt_z, enmPropertyCtgOrder.ZProps)]
		[LocalizedDisplayName(Tokens.txt_step_count_z)]
		[Image(Tokens.img_step_distance_z_40x32)]
		public override short StepCountZ
		{
			get => base.StepCountZ;
			set => base.StepCountZ = value;
		}

		[Browsable(false)]
		[LocalizedCategory(Tokens.txt_z, enmPropertyCtgOrder.ZProps)]
		[LocalizedDisplayName(Tokens.txt_step_distance_z)]
		[Image(Tokens.img_step_distance_z_40x32)]
		public override double StepDistanceZ
		{
			get => base.StepDistanceZ;
			set => base.StepDistanceZ = value;
		}

		/// <summary>
		/// InclinationDirectionZ is hidden here and is set non-browsable again in every case of
		/// InitializeObject.
		/// </summary>
		[Browsable(false)]
		[TypeConverter(typeof(CEnumInclinationDirectionTypeConverter))]
		public override enmMeasurementDirection InclinationDirectionZ
		{
			get => base.InclinationDirectionZ;
			set => base.InclinationDirectionZ = value;
		}

		[Browsable(false)]
		public override CMeasurementDevice MeasurementDeviceZ
		{
			get => base.MeasurementDeviceZ;
			set => base.MeasurementDeviceZ = value;
		}

		[Browsable(false)]
		public override CMeasurementDevice ReferenceDeviceZ
		{
			get => base.ReferenceDeviceZ;
			set => base.ReferenceDeviceZ = value;
		}

		#endregion

		#region Yaw

		/// <summary>
		/// This property has no Browsable attribute of its own; InitializeObject shows it in the
		/// PosX and PosY cases and hides it in the PosZ case.
		/// </summary>
		[LocalizedCategory(Tokens.txt_alignment, enmPropertyCtgOrder.YawProps)]
		[LocalizedDisplayName(Tokens.txt_optical_measurement_device)]
		public override CMeasurementDevice MeasurementDeviceYaw
		{
			get => base.MeasurementDeviceYaw;
			set => base.MeasurementDeviceYaw = value;
		}

		#endregion

		#endregion

		#region constructor

		public CFigGuideWaySingle(CMeasurement objMeasurement)
			: base(objMeasurement)
		{}

		public CFigGuideWaySingle(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
		{}

		#endregion

		#region public methods

		/// <summary>
		/// Runs the base setup first, then overrides its flags and assessment modes.
		/// </summary>
		public override void InitializeObject()
		{
			base.InitializeObject();

			CanChangeReference = false;
			// Each axis flag follows whether that axis has device steps, so it is not fixed per
			// axis as in the two-line figure.
			blnHasXProps = HasDeviceStepsX;
			blnHasYProps = HasDeviceStepsY;
			blnHasZProps = HasDeviceStepsZ;
			// Only Line assessment is offered, because a single line has no surface to fit.
			lstAssessmentModes = new List<enmAssessmentMode> {enmAssessmentMode.Line};

			// The switch uses Abs() of the direction, so it can select the axis while CreateFigure
			// matches the signed PosX and NegZ. Each case rewrites BrowsableAttribute values on
			// this object through CMts.SetAttributValue, and a value without a case leaves the
			// declared attributes unchanged.
			switch (MeasurementDirection.Abs())
			{
				// Along X the X steps, yaw settings and rotation angle become editable, while the
				// Y and Z steps are hidden.
				case enmMeasurementDirection.PosX:
					//in plane X
					//StepCountX und StepDistanceX bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountX), "browsable", typeof(BrowsableAttribute), true);
					CMts.SetAttributValue(this, nameof(StepDistanceX), "browsable", typeof(BrowsableAttribute), true);

					//StepCountY und StepDistanceY nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountY), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(StepDistanceY), "browsable", typeof(BrowsableAttribute), false);

					//StepCountZ und StepDistanceZ nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountZ), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(StepDistanceZ), "browsable", typeof(BrowsableAttribute), false);

					//yaw property bearbeitbar machen
					CMts.SetAttributValue(this, nameof(MeasureYaw), "browsable", typeof(BrowsableAttribute), true);
					CMts.SetAttributValue(this, nameof(MeasurementDeviceYaw), "browsable", typeof(BrowsableAttribute), true);

					//Inclination direction Z disablen
					CMts.SetAttributValue(this, nameof(InclinationDirectionZ), "browsable", typeof(BrowsableAttribute), false);

					//rotation angle
					CMts.SetAttributValue(this, nameof(RotationAngleFixed), "browsable", typeof(BrowsableAttribute), true);

					break;
				// Along Y the Y steps and yaw settings are shown, and the rotation angle is
				// hidden.
				case enmMeasurementDirection.PosY:
					//in plane Y
					//StepCountX und StepDistanceX nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountX), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(StepDistanceX), "browsable", typeof(BrowsableAttribute), false);

					//StepCountY und StepDistanceY  bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountY), "browsable", typeof(BrowsableAttribute), true);
					CMts.SetAttributValue(this, nameof(StepDistanceY), "browsable", typeof(BrowsableAttribute), true);

					//StepCountZ und StepDistanceZ nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountZ), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(StepDistanceZ), "browsable", typeof(BrowsableAttribute), false);

					//yaw property bearbeitbar machen
					CMts.SetAttributValue(this, nameof(MeasureYaw), "browsable", typeof(BrowsableAttribute), true);
					CMts.SetAttributValue(this, nameof(MeasurementDeviceYaw), "browsable", typeof(BrowsableAttribute), true);

					//Inclination direction Z disablen
					CMts.SetAttributValue(this, nameof(InclinationDirectionZ), "browsable", typeof(BrowsableAttribute), false);

					//rotation angle
					CMts.SetAttributValue(this, nameof(RotationAngleFixed), "browsable", typeof(BrowsableAttribute), false);

					break;
				// Along Z only the Z steps and the rotation angle are shown, yaw is hidden, and
				// the base type is switched.
				case enmMeasurementDirection.PosZ:
					//in plane Z
					//StepCountX und StepDistanceX nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountX), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(StepDistanceX), "browsable", typeof(BrowsableAttribute), false);

					//StepCountY und StepDistanceY nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountY), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(StepDistanceY), "browsable", typeof(BrowsableAttribute), false);

					//StepCountZ und StepDistanceZ  bearbeitbar machen
					CMts.SetAttributValue(this, nameof(StepCountZ), "browsable", typeof(BrowsableAttribute), true);
					CMts.SetAttributValue(this, nameof(StepDistanceZ), "browsable", typeof(BrowsableAttribute), true);

					//yaw property nicht bearbeitbar machen
					CMts.SetAttributValue(this, nameof(MeasureYaw), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(MeasureYaw), "browsable", typeof(BrowsableAttribute), false);
					CMts.SetAttributValue(this, nameof(MeasurementDeviceYaw), "browsable", typeof(BrowsableAttribute), false); //nicht Bearbeitbar

					//Inclination direction Z diable
					CMts.SetAttributValue(this, nameof(InclinationDirectionZ), "browsable", typeof(BrowsableAttribute), false);

					//rotation angle
					CMts.SetAttributValue(this, nameof(RotationAngleFixed), "browsable", typeof(BrowsableAttribute), true);
					// This is the only place in this class where MeasurementBaseType is assigned.
					MeasurementBaseType = enmMeasurementBaseType.calsariaLEVELFrame;
					break;
			}
		}

		/// <summary>
		/// Clears the list and builds exactly one line of type Line. Only PosX and NegZ set its
		/// location and steps; for any other direction the line gets only the settings made after
		/// the switch.
		/// </summary>
		public override void CreateFigure()
		{
			lstLines.Clear();
			CLine line1 = new CLine(this)
			              {
				              LineType = enmLineType.Line
			              };

			//      vertical X
			//      ^
			//      |
			//      |df
			//      -------> Y
			//     /
			//    /db
			//   /
			//  v
			//  Z

			double pointX = 0, pointY = 0, pointZ = 0;

			switch (MeasurementDirection)
			{
				// The X line starts at the margin corner (Left, Front, Bottom) and takes
				// StepCountX steps of StepDistanceX along +X, with inclination read in +Z.
				case enmMeasurementDirection.PosX:
					pointX = Margin.Left;
					pointY = Margin.Front;
					pointZ = Margin.Bottom;
					line1.LineLocation = new CPoint3DEx(pointX, pointY, pointZ);
					line1.StepCount = StepCountX;
					line1.StepDistance = StepDistanceX;
					line1.MeasurementDirection = enmMeasurementDirection.PosX;
					line1.InclinationDirection = enmMeasurementDirection.PosZ;
					line1.DeviceDirection = enmMeasurementDirection.PosX;
					//Yaw
					line1.InclinationDirectionYaw = blnMeasureYaw ? enmMeasurementDirection.NegY : enmMeasurementDirection.Unknown;
					break;
				case enmMeasurementDirection.NegZ:
					// The coordinate plane follows the inclination axis: XZ when it is ±X,
					// otherwise YZ.
					CoordinatePlain = InclinationDirection.Abs() == enmMeasurementDirection.PosX
						                  ? enmCoordinatePlain.XZ
						                  : enmCoordinatePlain.YZ;

					pointX = Margin.Left;
					pointY = Margin.Front;
					pointZ = Margin.Bottom;
					// The line starts at the top and measures down to Margin.Bottom. Bottom 50,
					// StepCountZ 10 and StepDistanceZ 100 give a start at Z = 1050 and an end at
					// 50.
					line1.LineLocation = new CPoint3D(pointX, pointY, pointZ + StepCountZ * StepDistanceZ);
					line1.StepCount = StepCountZ;
					line1.StepDistance = StepDistanceZ;
					line1.MeasurementDirection = enmMeasurementDirection.NegZ;
					line1.InclinationDirection = InclinationDirection;
					line1.DeviceDirection = enmMeasurementDirection.NegZ;
					break;
			}

			// Focus and the single-axis flag are set on both branches before the line is created.
			line1.IsFocused = IsFocused;
			line1.IsMultiaxisMeasurementLine = false;
			line1.CreateLine(0);
			lstLines.Add(line1);
			// The base step runs after the line is in the list.
			base.CreateFigure();
		}

		/// <summary>
		/// Converts each line to absolute values with the figure's angleType; the base
		/// implementation is not called.
		/// </summary>
		public override void ToAbsolute()
		{
			foreach (CLine l in lstLines)
			{
				l.ToAbsolute(angleType: angleType);
			}
		}

		#endregion
	}
}
