/*
 * Builds a vertical guide-way figure of two parallel lines in the YZ plane: a reference line and a
 * second line whose inclination direction is the reverse of the reference's. The property
 * overrides pass straight through to the base class and only change how the property grid shows
 * them. InitializeObject sets the figure's flags. CreateFigure places both lines StepDistanceY
 * apart, starting at Z = StepCountZ × StepDistanceZ, and then calls base.CreateFigure. ToAbsolute
 * converts every line in lstLines with the shared angleType.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Design;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement;

/// <summary>
/// Vertical build with opposite reference lines.
/// </summary>
internal class CFigGuideWayVerticalOpposite : CFigGuideWay
{
	#region Properties (alphabetical)

	/// <summary>
	/// Browsable(false) hides this in this build, while the side-by-side build shows it; the base
	/// class holds the value itself.
	/// </summary>
	[BrowsableEx(enmPropertyVisibility.Always)]
	[TypeConverter(typeof(CEnumRotationAngleConverter))]
	[Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor))]
	[LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure)]
	[LocalizedDisplayName("txt_rotation_angle")]
	[Browsable(false)]
	public override enmRotationAngle RotationAngleFixed
	{
		get => base.RotationAngleFixed;
		set => base.RotationAngleFixed = value;
	}

	#region X
	/// <summary>
	/// The X step settings are hidden from the grid, yet CreateFigure still reads StepDistanceX for
	/// the triangle-jig positions of the second line.
	/// </summary>
	[Browsable(false)]
	public override short StepCountX
	{
		get => base.StepCountX;
		set => base.StepCountX = value;
	}

	[Browsable(false)]
	public override double StepDistanceX
	{
		get => base.StepDistanceX;
		set => base.StepDistanceX = value;
	}

	[Browsable(false)]
	public override CMeasurementDevice MeasurementDeviceX
	{
		get => base.MeasurementDeviceX;
		set => base.MeasurementDeviceX = value;
	}

	[Browsable(true)]
	public override CMeasurementDevice ReferenceDeviceX
	{
		get => base.ReferenceDeviceX;
		set => base.ReferenceDeviceX = value;
	}
	#endregion

	#region Y
	[Browsable(false)]
	public override bool MeasureYaw
	{
		get => base.MeasureYaw;
		set => base.MeasureYaw = value;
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
	public override enmReferenceLinePosition ReferenceLinePosition
	{
		get => base.ReferenceLinePosition;
		set => base.ReferenceLinePosition = value;
	}

	[Browsable(false)]
	[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
	[LocalizedDisplayName("txt_step_count_y")]
	public override short StepCountY
	{
		get => base.StepCountY;
		set => base.StepCountY = value;
	}

	/// <summary>
	/// Shown as the distance between guideways; CreateFigure uses it as the Y offset between the
	/// reference line and the second line.
	/// </summary>
	[Browsable(true)]
	[LocalizedCategory("txt_guide_way", enmPropertyCtgOrder.YProps)]
	[LocalizedDisplayName("txt_distance_between_guideways")]
	[PropertyOrder(3)]
	public override double StepDistanceY
	{
		get => base.StepDistanceY;
		set => base.StepDistanceY = value;
	}

	[Browsable(false)]
	[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
	public override CMeasurementDevice MeasurementDeviceY
	{
		get => base.MeasurementDeviceY;
		set => base.MeasurementDeviceY = value;
	}

	[Browsable(false)]
	[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
	public override CMeasurementDevice ReferenceDeviceY
	{
		get => base.ReferenceDeviceY;
		set => base.ReferenceDeviceY = value;
	}
	#endregion

	#region Z
	/// <summary>
	/// StepCountZ and StepDistanceZ give both lines their step count and spacing, and their product
	/// is the Z coordinate where each line starts.
	/// </summary>
	[Browsable(true)]
	[LocalizedCategory("txt_guide_way", enmPropertyCtgOrder.ZProps)]
	[LocalizedDisplayName("txt_step_count_z")]
	public override short StepCountZ
	{
		get => base.StepCountZ;
		set => base.StepCountZ = value;
	}

	[Browsable(true)]
	[LocalizedCategory("txt_guide_way", enmPropertyCtgOrder.ZProps)]
	[LocalizedDisplayName("txt_step_distance_z")]
	public override double StepDistanceZ
	{
		get => base.StepDistanceZ;
		set => base.StepDistanceZ = value;
	}

	[Browsable(true)]
	[LocalizedCategory("txt_guide_way", enmPropertyCtgOrder.ZProps)]
	public override CMeasurementDevice MeasurementDeviceZ
	{
		get => base.MeasurementDeviceZ;
		set => base.MeasurementDeviceZ = value;
	}

	[Browsable(true)]
	[LocalizedCategory("txt_guide_way", enmPropertyCtgOrder.ZProps)]
	public override CMeasurementDevice ReferenceDeviceZ
	{
		get => base.ReferenceDeviceZ;
		set => base.ReferenceDeviceZ = value;
	}
	#endregion

	#endregion

	#region Constructor

	public CFigGuideWayVerticalOpposite(CMeasurement objMeasurement)
		: base(objMeasurement)
	{
	}

	/// <summary>
	/// Load constructor.
	/// </summary>
	public CFigGuideWayVerticalOpposite(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
		: base(objMeasurement, dr, cn)
	{
	}

	#endregion

	#region IFigure Members

	public override void InitializeObject()
	{
		// Base initialisation runs first, so the assignments below override whatever the base sets
		// for these members.
		base.InitializeObject();

		blnHasXProps = HasDeviceStepsX;
		blnHasYProps = HasDeviceStepsY;
		blnHasZProps = HasDeviceStepsZ;
		CanChangeReference = true;
		blnIsFrameDeviceNeeded = true;
		// No X or Y scale position is set; one assessment scale per figure is placed
		// front-left-bottom instead.
		scalaXPosition = enmScalaPosition.None;
		scalaYPosition = enmScalaPosition.None;
		blnHasAssessmentScalaPerFigure = true;
		assessmentScalaYPosition = enmScalaPosition.FrontLeftBottom;
		MeasurementBaseType = enmMeasurementBaseType.calsariaLEVELFrame;
	}

	/// <summary>
	/// Converts every line in lstLines to absolute values, passing the figure's angleType to each.
	/// </summary>
	public override void ToAbsolute()
	{
		foreach (CLine objLine in lstLines)
			objLine.ToAbsolute(angleType: angleType);
	}

	public override void CreateFigure()
	{
		Lines.Clear();
		// CoordinatePlain is set to YZ before any line is placed, and the default jig case below
		// depends on that.
		CoordinatePlain = enmCoordinatePlain.YZ;

		// Any position other than Left counts as right, which puts the reference line at Y =
		// StepDistanceY and the second line at Y = 0.
		bool blnLeftReference = (referenceLinePosition == enmReferenceLinePosition.Left);

		// The flag is only ever raised here; a figure that is not absolute keeps its previous
		// value.
		if (IsAbsolute) blnHasInstrumentAngularError = true;

		//Reference Line
		CLine objLine = new CLine(this);
		objLine.LineType = enmLineType.ReferenceLine;
		objLine.StepCount = StepCountZ;
		objLine.StepDistance = StepDistanceZ;
		// With StepCountZ 10 and StepDistanceZ 50.0 the line starts at Z = 500.0 and is measured
		// in NegZ from there, at Y = 0 for a left reference.
		objLine.LineLocation = new CPoint3DEx(0, blnLeftReference ? 0 : StepDistanceY, StepCountZ * StepDistanceZ);
		objLine.MeasurementDirection = enmMeasurementDirection.NegZ;
		objLine.InclinationDirection = InclinationDirection;
		objLine.DeviceDirection = enmMeasurementDirection.NegZ;
		objLine.Direction = enmDirection.NegX;
		objLine.IsFocused = IsFocused;

		// Only the reference line can be multi-axis; the second line is set to false below.
		objLine.IsMultiaxisMeasurementLine = (AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis);
		objLine.IsReferenceLine = true;
		objLine.CreateLine(0);

		lstLines.Add(objLine);

		//Second Line
		objLine = new CLine(this);
		objLine.LineType = enmLineType.SecondLine;
		objLine.StepCount = StepCountZ;
		objLine.StepDistance = StepDistanceZ;
		objLine.MeasurementDirection = enmMeasurementDirection.NegZ;
		// The second line's inclination is the reverse of the figure's on the X or Y axis, e.g.
		// PosY becomes NegY.
		switch (InclinationDirection)
		{
			case enmMeasurementDirection.PosX:
				objLine.InclinationDirection = enmMeasurementDirection.NegX;
				break;
			case enmMeasurementDirection.NegX:
				objLine.InclinationDirection = enmMeasurementDirection.PosX;
				break;
			case enmMeasurementDirection.PosY:
				objLine.InclinationDirection = enmMeasurementDirection.NegY;
				break;
			case enmMeasurementDirection.NegY:
				objLine.InclinationDirection = enmMeasurementDirection.PosY;
				break;
			// Any other inclination, such as a Z direction, falls back to PosX.
			default:
				objLine.InclinationDirection = enmMeasurementDirection.PosX;
				break;
		}
		objLine.DeviceDirection = enmMeasurementDirection.NegZ;
		objLine.Direction = enmDirection.NegX;
		objLine.IsFocused = IsFocused;

		objLine.IsMultiaxisMeasurementLine = false;
		// The triangle jig types shift the second line in X by 0, StepDistanceX or half of it,
		// e.g. StepDistanceX 200.0 gives X = 100.0 for RefCenter; Y stays opposite the reference
		// line.
		switch (JigType)
		{
			case enmJigType.JigTriangleRefLeft:
				objLine.LineLocation = new CPoint3DEx(0, blnLeftReference ? StepDistanceY : 0, StepCountZ * StepDistanceZ);
				break;
			case enmJigType.JigTriangleRefRight:
				objLine.LineLocation = new CPoint3DEx(StepDistanceX, blnLeftReference ? StepDistanceY : 0, StepCountZ * StepDistanceZ);
				break;
			case enmJigType.JigTriangleRefCenter:
				objLine.LineLocation = new CPoint3DEx(StepDistanceX / 2, blnLeftReference ? StepDistanceY : 0, StepCountZ * StepDistanceZ);
				break;
			default:
				// The ternary applies to the combined test (plane check & blnLeftReference); with
				// the plane set to YZ above, X is 0 and Y is StepDistanceY for a left reference,
				// otherwise 0.
				objLine.LineLocation = new CPoint3DEx(CoordinatePlain == enmCoordinatePlain.XZ & blnLeftReference ? StepDistanceY : 0,
					   CoordinatePlain == enmCoordinatePlain.YZ & blnLeftReference ? StepDistanceY : 0,
					   StepCountZ * StepDistanceZ);
				break;
		}

		// The second line passes Lines.Count as its index, whereas the reference line passed 0.
		objLine.CreateLine((short)Lines.Count);

		lstLines.Add(objLine);

		// Base figure creation runs only after both lines have been added to lstLines.
		base.CreateFigure();
	}
	#endregion
}
