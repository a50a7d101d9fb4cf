/*
 * Models a flatness measurement figure built from one longitudinal line along X and a row of
 * single-step transversal twist lines, one per X step, all in the XY plane. The constructors run
 * InitializeObject to fix the figure's flags. CreateFigure then builds the lines with step numbers
 * that continue from line to line, calls the base geometry build, and sets the multi-axis flags.
 * ToAbsolute and the assessment routines first align the longitudinal line, then pan the twist
 * lines using one selected transversal line, and lift each twist line onto the longitudinal height
 * at its X position. GetReferenceStep and GetMultiAxisStep map steps between the longitudinal line
 * and the twist lines according to JigType and the measurement direction.
 */
namespace Calsaria.Mts.Measurement
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.Drawing;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Media.Media3D;
	using Calsaria.Mts.Devices;
	using Calsaria.Support;
	using Calsaria.Support.Maths;
	using Calsaria.Support.Units;
	
	/// <summary>
	/// Relies on shared CFigure state such as lstLines, JigType, assessmentMethod, assessmentMode
	/// and blnMeasureYaw, which the methods below read and change in place.
	/// </summary>
	public class CFigLineWithTwist2d : CFigure
	{
		#region Properties
		
		#region Property taken over from CFigure
		
		/// <summary>
		/// The overrides in this region only pass values through to CFigure; they exist so this
		/// figure can set its own property-grid visibility, category, display name and image
		/// attributes.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public override Boolean IsAbsolute
		{
			get { return base.IsAbsolute; }
			set { base.IsAbsolute = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override bool ConnectPoints
		{
			get { return base.ConnectPoints; }
			set { base.ConnectPoints = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		[LocalizedDisplayName("txt_step_count_x")]
		[LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
		[Image("img_step_count_x_20x16")]
		public override Int16 StepCountX
		{
			get { return base.StepCountX; }
			set { base.StepCountX = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		[LocalizedDisplayName("txt_step_distance_x")]
		[LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
		[Image("img_step_distance_x_40x32")]
		public override double StepDistanceX
		{
			get { return base.StepDistanceX; }
			set { base.StepDistanceX = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override byte StepDensityX
		{
			get { return base.StepDensityX; }
			set { base.StepDensityX = value; }
		}
		
		[LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
		public override CMeasurementDevice MeasurementDeviceX
		{
			get { return base.MeasurementDeviceX; }
			set { base.MeasurementDeviceX = value; }
		}
		
		[LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
		public override CMeasurementDevice ReferenceDeviceX
		{
			get { return base.ReferenceDeviceX; }
			set { base.ReferenceDeviceX = value; }
		}
		
		/// <summary>
		/// Hidden because CreateFigure gives every twist line exactly one step and never reads
		/// StepCountY; only StepDistanceY, the twist line length, stays editable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[LocalizedDisplayName("txt_step_count_y")]
		[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
		[Image("img_step_count_y_20x16")]
		public override Int16 StepCountY
		{
			get { return base.StepCountY; }
			set { base.StepCountY = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		[LocalizedDisplayName("txt_step_distance_y")]
		[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
		[Image("img_step_distance_y_40x32")]
		public override double StepDistanceY
		{
			get { return base.StepDistanceY; }
			set { base.StepDistanceY = value; }
		}
		
		[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
		public override CMeasurementDevice MeasurementDeviceY
		{
			get { return base.MeasurementDeviceY; }
			set { base.MeasurementDeviceY = value; }
		}
		
		[LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
		public override CMeasurementDevice ReferenceDeviceY
		{
			get { return base.ReferenceDeviceY; }
			set { base.ReferenceDeviceY = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		public override enmMeasurementBaseType MeasurementBaseType
		{
			get { return base.MeasurementBaseType; }
			set { base.MeasurementBaseType = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		public override enmAxisMeasurementMode AxisMeasurementMode
		{
			get { return base.AxisMeasurementMode; }
			set { base.AxisMeasurementMode = value; }
		}
		
		[System.ComponentModel.Browsable(true)]
		public override Boolean MeasureYaw
		{
			get { return base.MeasureYaw; }
			set { base.MeasureYaw = value; }
		}
		
		/// <summary>
		/// The Z values are hidden because CreateFigure sets CoordinatePlain to XY and places every
		/// line at z = 0.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override Int16 StepCountZ
		{
			get { return base.StepCountZ; }
			set { base.StepCountZ = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override double StepDistanceZ
		{
			get { return base.StepDistanceZ; }
			set { base.StepDistanceZ = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override CMeasurementDevice MeasurementDeviceZ
		{
			get { return base.MeasurementDeviceZ; }
			set { base.MeasurementDeviceZ = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override CMeasurementDevice ReferenceDeviceZ
		{
			get { return base.ReferenceDeviceZ; }
			set { base.ReferenceDeviceZ = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override CMeasurementDevice MeasurementDeviceYaw
		{
			get { return base.MeasurementDeviceYaw; }
			set { base.MeasurementDeviceYaw = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public override enmTwistSymmetry TwistSymmetry
		{
			get { return base.TwistSymmetry; }
			set { base.TwistSymmetry = value; }
		}
		
		[System.ComponentModel.Browsable(false)]
		[BrowsableEx(enmPropertyVisibility.Always)]
		public override double RotationAngle
		{
			get { return base.RotationAngle; }
			set { base.RotationAngle = value; }
		}
		
		#endregion

		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Constructor for a new figure; InitializeObject runs after the base constructor, so the
		/// values it assigns replace any the base assigned to the same members.
		/// </summary>
		public CFigLineWithTwist2d(CMeasurement objMeasurement, enmMeasurementDirection inclinationDirection): base(objMeasurement, inclinationDirection)
		{
			InitializeObject();
		}
		
		/// <summary>
		/// Constructor for a figure read from a data row over the given SQL CE connection; it ends
		/// with the same InitializeObject call as the other constructor.
		/// </summary>
		public CFigLineWithTwist2d(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn): base(objMeasurement, dr, cn)
		{
			InitializeObject();
		}
		
		#endregion
		
		#region Methods

		/// <summary>
		/// Sets the fixed traits of this figure type: it has Y properties and a twist, no circular
		/// properties and no transversal step density, and it is a geometry measurement.
		/// </summary>
		public override void InitializeObject()
		{
			figureType = enmFigureType.LineWithTwist2d;
			blnHasYProps = true;
			blnHasCircularProps = false;
			blnHasStepDensityTransversal = false;
			blnHasTwist = true;
			blnIsGeometryMeasurement = true;
			dblScaleFactorMultiplicator = 1;
			strDescription = Translation.txt_line_with_twist;
			vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);
			// Only surface and line assessment modes are offered for this figure.
			lstAssessmentModes = new List<enmAssessmentMode>
			{
				enmAssessmentMode.Surface, enmAssessmentMode.Line
			};
			CanChangeReference = true;
			// The MultiAxis mode with a left-reference triangle jig matches the pairing that
			// SetMultiaxisFlags applies for MultiAxis.
			AxisMeasurementMode = enmAxisMeasurementMode.MultiAxis;
			JigType = enmJigType.JigTriangleRefLeft;
			FigureSize.MakeBrowsable(false);
		}
		
		/// <summary>
		/// Rebuilds all lines from the current properties, replacing the old ones, then lets the
		/// base class finish the figure and sets the multi-axis flags, which need the rebuilt Line
		/// to exist.
		/// </summary>
		public override void CreateFigure()
		{
			try
			{
				CTrace.TraceStartMethod();
		
				// Both line types start at the margin corner; the twist lines keep Margin.Left as
				// X but use 0 as Y.
				double x = Margin.Left;
				double y = Margin.Front;
				double z = 0;
				// Running step number shared by all lines: with StepCountX = 4 the longitudinal
				// line is created from 0 and the counter moves to 4, so the four twist lines start
				// at 4, 5, 6 and 7.
				Int16 intStartStepNumber = 0;
				
				CoordinatePlain = enmCoordinatePlain.XY;
				this.Lines.Clear();
				
				// Longitudinal Line
				CLine objLine = new CLine(this);
				objLine.LineType = enmLineType.Line;
				objLine.Direction = enmDirection.Longitudinal;
				objLine.IsFocused = this.IsFocused;
				objLine.LineLocation = new CPoint3DEx(x, y, z, 3);
				objLine.MeasurementDirection = enmMeasurementDirection.PosX;
				objLine.InclinationDirection = this.InclinationDirection;
				objLine.DeviceDirection = enmMeasurementDirection.PosX;
				objLine.StepCount = this.StepCountX;
				objLine.StepDistance = this.StepDistanceX;
				objLine.StepDensity = this.StepDensityX;
				// Gives the longitudinal line number 1; the twist lines that follow get 2 through
				// StepCountX + 1.
				objLine.LineNumber = (Int16)(this.Lines.Count + 1);
				// The yaw inclination direction is NegY only when yaw is measured; otherwise it is
				// Unknown, which LiftYawLine uses to find the yaw line.
				objLine.InclinationDirectionYaw = blnMeasureYaw ? enmMeasurementDirection.NegY : enmMeasurementDirection.Unknown;
				objLine.CreateLine(intStartStepNumber);
				intStartStepNumber += objLine.StepCount;
				this.Lines.Add(objLine);

				// Twist Lines
				x = Margin.Left;

				// Adds one twist line per longitudinal step, spaced StepDistanceX * StepDensityX
				// apart: with Margin.Left = 0, distance 100, density 1 and three steps, the lines
				// sit at x = 0, 100 and 200.
				for (int j = 0; j < StepCountX; j++)
				{
					CLine objTwistLine = new CLine(this);
					objTwistLine.LineType = enmLineType.TwistLine;
					objTwistLine.Direction = enmDirection.Transversal;
					// A fixed 90 degree step angle, converted from degrees through AngleUnit.
					objTwistLine.StepAngle = AngleUnit.Degree.ConvertFrom(90d);
					objTwistLine.IsFocused = this.IsFocused;
					objTwistLine.LineLocation = new CPoint3DEx(x, 0, z, 3);
					objTwistLine.MeasurementDirection = enmMeasurementDirection.PosY;
					objTwistLine.InclinationDirection = this.InclinationDirection;
					objTwistLine.DeviceDirection = enmMeasurementDirection.PosY;
					// Each twist line is a single step whose length is StepDistanceY.
					objTwistLine.StepCount = 1;
					objTwistLine.StepDistance = this.StepDistanceY;
					objTwistLine.LineNumber = (Int16)(this.Lines.Count + 1);
					objTwistLine.CreateLine(intStartStepNumber);
					intStartStepNumber += objTwistLine.StepCount;
					this.Lines.Add(objTwistLine);

					x += StepDistanceX * StepDensityX;
				}

				// Marks the first step of the first transversal line so the device direction is
				// changed there.
				var transversalLine = TransversalLines.Count == 0 ? null:TransversalLines.First();
				transversalLine.FirstStep.RotateDevice = enmRotateDevice.ChangeDeviceDirection;

				// The base build runs only after every line is in the list, and SetMultiaxisFlags
				// runs after it so that it can find the rebuilt longitudinal line.
				base.CreateFigure();
				SetMultiaxisFlags();
			}
			catch(Exception ex)
			{
				// Exceptions are traced and shown to the user but not rethrown, so a failure
				// partway through can leave the figure with only some of its lines.
				var objErrorEventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, objErrorEventArgs);
				CException.ShowErrorMessage(objErrorEventArgs);
			}
			finally
			{
				// Pairs with TraceStartMethod on every path, including the error path.
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Ties the longitudinal line's multi-axis flag to AxisMeasurementMode and sets JigType to
		/// match. If there is no Line, or the mode is not one of the three listed, nothing changes,
		/// including JigType.
		/// </summary>
		public override void SetMultiaxisFlags()
		{
			CLine objLine = lstLines.FirstOrDefault(l => l.LineType == enmLineType.Line);
			if (objLine != null)
			{
				switch (AxisMeasurementMode)
				{
					case enmAxisMeasurementMode.MultiAxis:
						objLine.IsMultiaxisMeasurementLine = true;
						JigType = enmJigType.JigTriangleRefLeft;
						break;
					case enmAxisMeasurementMode.Unknown:
					case enmAxisMeasurementMode.SingleAxis:
						objLine.IsMultiaxisMeasurementLine = false;
						JigType = enmJigType.Unknown;
						break;
				}
			}
		}
		
		/// <summary>
		/// Maps a multi-axis step to the step on the longitudinal line at the same position, by
		/// exact comparison of coordinates. Example with steps [0-100], [100-200], [200-300] and a
		/// step location of X = 200: RefLeft gives the step starting at 200, RefRight gives the
		/// step ending at 200, and RefCenter needs a step that strictly contains the location, such
		/// as X = 150. Other jig types and directions give null.
		/// </summary>
		public override CStep GetReferenceStep(CStep stpMultiAxisStep)
		{
			CLine objLine;
			CStep objStep;
			try
			{
				objLine = lstLines.FirstOrDefault(l => l.LineType == enmLineType.Line);
				if (objLine == null) return null;
				objStep = null;

				switch (objLine.MeasurementDirection)
				{
					case enmMeasurementDirection.PosX:
					case enmMeasurementDirection.NegX:
						switch(JigType)
						{
							case enmJigType.JigTriangleRefLeft:
								objStep = objLine.Steps.FirstOrDefault(s => s.Point1.X == stpMultiAxisStep.StepLocation.X);
								break;
							case enmJigType.JigTriangleRefCenter:
								objStep = objLine.Steps.FirstOrDefault(s => s.Point1.X < stpMultiAxisStep.StepLocation.X && s.Point2.X > stpMultiAxisStep.StepLocation.X);								
								break;
							case enmJigType.JigTriangleRefRight:
								objStep = objLine.Steps.FirstOrDefault(s => s.Point2.X == stpMultiAxisStep.StepLocation.X);								
								break;
							case enmJigType.MeasuringBeam:
							case enmJigType.JigAngularDevice:
								// Beam and angular jigs take the last step that starts at the
								// location, and fall back to the last step that ends there, which
								// covers the end point of the line.
								objStep = objLine.Steps.LastOrDefault(s => s.Point1.X == stpMultiAxisStep.StepLocation.X);
								if (objStep == null) objStep = objLine.Steps.LastOrDefault(s => s.Point2.X == stpMultiAxisStep.StepLocation.X);																
								break;
						}								
						break;
					case enmMeasurementDirection.PosY:
					case enmMeasurementDirection.NegY:
						switch(JigType)
						{
							case enmJigType.JigTriangleRefLeft:
								objStep = objLine.Steps.FirstOrDefault(s => s.Point1.Y == stpMultiAxisStep.StepLocation.Y);
								break;
							case enmJigType.JigTriangleRefCenter:
								objStep = objLine.Steps.FirstOrDefault(s => s.Point1.Y < stpMultiAxisStep.StepLocation.Y && s.Point2.Y > stpMultiAxisStep.StepLocation.Y);								
								break;
							case enmJigType.JigTriangleRefRight:
								objStep = objLine.Steps.FirstOrDefault(s => s.Point2.Y == stpMultiAxisStep.StepLocation.Y);								
								break;
							case enmJigType.MeasuringBeam:
							case enmJigType.JigAngularDevice:
								objStep = objLine.Steps.LastOrDefault(s => s.Point1.Y == stpMultiAxisStep.StepLocation.Y);
								if (objStep == null) objStep = objLine.Steps.LastOrDefault(s => s.Point2.Y == stpMultiAxisStep.StepLocation.Y);
								break;
						}								
						break;
				}
				
				return objStep;
			}
			catch (Exception ex)
			{
				var objErrorEventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, objErrorEventArgs);
				CException.ShowException(objErrorEventArgs);
				return null;
			}
		}
		
		/// <summary>
		/// Inverse of GetReferenceStep: it finds the twist line at the reference step's position
		/// and returns that line's first step, or null. Positions are compared with CMts.Equals and
		/// a tolerance argument of 0.001 instead of exact equality.
		/// </summary>
		public override CStep GetMultiAxisStep(CStep stpReference)
		{
			CLine objLine;
			CStep objStep;
			try
			{
				if (stpReference == null) return null;
				objLine = null;				

				// The direction comes from the reference step itself, not from the longitudinal
				// line, and a null reference returns null before this point.
				switch (stpReference.MeasurementDirection)
				{
					case enmMeasurementDirection.PosX:
					case enmMeasurementDirection.NegX:
						switch(JigType)
						{
							case enmJigType.JigTriangleRefLeft:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point1.X, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
							case enmJigType.JigTriangleRefCenter:
								// Half-open range: for a reference step from 100 to 200, a twist
								// line at 100 is excluded and one at 200 is matched.
								objLine = lstLines.FirstOrDefault(l => l.LineLocation.X > stpReference.Point1.X && l.LineLocation.X <= stpReference.Point2.X && l.LineType == enmLineType.TwistLine);
								break;
							case enmJigType.JigTriangleRefRight:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point2.X, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
							case enmJigType.MeasuringBeam:
							case enmJigType.JigAngularDevice:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point1.X, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
							// The Table jig is handled only for X directions; in the Y and Z
							// branches it matches nothing and the result is null.
							case enmJigType.Table:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point1.X, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
						}								
						break;
					case enmMeasurementDirection.PosY:
					case enmMeasurementDirection.NegY:
						switch(JigType)
						{
							case enmJigType.JigTriangleRefLeft:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Y, stpReference.Point1.Y, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
							case enmJigType.JigTriangleRefCenter:
								objLine = lstLines.FirstOrDefault(l => l.LineLocation.Y > stpReference.Point1.Y && l.LineLocation.Y <= stpReference.Point2.Y && l.LineType == enmLineType.TwistLine);
								break;
							case enmJigType.JigTriangleRefRight:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Y, stpReference.Point2.Y, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
							case enmJigType.MeasuringBeam:
							case enmJigType.JigAngularDevice:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Y, stpReference.Point1.Y, 0.001) && l.LineType == enmLineType.TwistLine);
								break;
						}								
						break;
					// Z directions search for MultiAxisStepLine lines instead of twist lines.
					case enmMeasurementDirection.PosZ:
					case enmMeasurementDirection.NegZ:
						switch(JigType)
						{
							case enmJigType.JigTriangleRefLeft:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Z, stpReference.Point1.Z, 0.001) && l.LineType == enmLineType.MultiAxisStepLine);
								break;
							case enmJigType.JigTriangleRefCenter:
								objLine = lstLines.FirstOrDefault(l => l.LineLocation.Z > stpReference.Point1.Z && l.LineLocation.Z <= stpReference.Point2.Z && l.LineType == enmLineType.MultiAxisStepLine);
								break;
							case enmJigType.JigTriangleRefRight:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Z, stpReference.Point2.Z, 0.001) && l.LineType == enmLineType.MultiAxisStepLine);
								break;
							case enmJigType.MeasuringBeam:
							case enmJigType.JigAngularDevice:
								objLine = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Z, stpReference.Point1.Z, 0.001) && l.LineType == enmLineType.MultiAxisStepLine);
								break;
						}								
						break;
				}
								
				objStep = objLine != null ? objLine.FirstStep : null;
				return objStep;
			}
			catch (Exception ex)
			{
				var objErrorEventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, objErrorEventArgs);
				CException.ShowException(objErrorEventArgs);
				return null;
			}
		}
		
		/// <summary>
		/// Converts every line with the figure's angleType first, because the twist-line lift
		/// compares absolute heights; the lift then runs before LiftFigure and the base conversion.
		/// </summary>
		public override void ToAbsolute()
		{
			foreach (CLine stpLine in Lines)
				stpLine.ToAbsolute(null, angleType);

			LiftTwistLines();
			LiftFigure();
			base.ToAbsolute();
		}

		/// <summary>
		/// Normalises the lines for the chosen method and mode, then aligns the yaw line after each
		/// branch, and finally appends the assessment values.
		/// </summary>
		protected override void CalculateFlatness(CAssessment objAssessment)
		{
			CLine objLine;
			switch (assessmentMethod)
			{
				case enmAssessmentMethod.Endpoint:
					switch (assessmentMode)
					{
						case enmAssessmentMode.Line: 
							ToEndPointLine(); 
							LiftYawLine();
							break;
						case enmAssessmentMode.Surface: 
							ToEndPointSurface(); 
							LiftYawLine();
							break;
					}
					break;
				case enmAssessmentMethod.LinearRegression:
					switch (assessmentMode)
					{
						case enmAssessmentMode.Line: 
							ToLinearRegressionLine(); 
							LiftYawLine();
							break;
						case enmAssessmentMode.Surface: 
							ToLinearRegressionSurface(false, true); 
							LiftYawLine();
							break;
					}					
					break;
				case enmAssessmentMethod.ISO1101: 
					switch (assessmentMode)
					{
						case enmAssessmentMode.Line: 
							ToIso1101Line(); 
							LiftYawLine();
							break;
						case enmAssessmentMode.Surface: 
							ToIso1101Surface(); 
							LiftYawLine();
							break;
					}
					break;
			}

			// First throws if no longitudinal line exists; the L1 value is added only when that
			// line has two inclination directions.
			objLine = lstLines.Where(p => p.Direction == enmDirection.Longitudinal).First();
			if (objLine.InclinationDirections.Count == 2)
			{
				// Reports the largest absolute Y height over both points of every step, so heights
				// of 0.002 and -0.005 give 0.005. The label ends in Y when the absolute yaw
				// direction is PosY, and in Z otherwise.
				objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " L1 (" + ((objLine.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY)? "Y" : "Z") + ")", objLine.Steps.Max(p => Math.Max(Math.Abs(p.Point1.Height.Y), Math.Abs(p.Point2.Height.Y))), Properties.Resources.img_result_straightness_x));
			}
			
			// Flatness is reported only in Surface mode or for a child figure.
			if (assessmentMode == enmAssessmentMode.Surface || IsChildFigure)
				objAssessment.AssessmentValues.Add(new CAssessmentValue(enmAssessmentType.Flatness.ScriptedTranslation(), FigureHelper.GetMaxError()));
		}

		/// <summary>
		/// Endpoint alignment in Line mode: the longitudinal line is aligned on its own, and the
		/// height change across the selected transversal line, or across the first twist line when
		/// none is selected, sets the pan for every twist line.
		/// </summary>
		private void ToEndPointLine()
		{
			var objLine = lstLines.First(l => l.Direction == enmDirection.Longitudinal);
			objLine.ToEndPoint();

			List<CLine> objTwistLineList = lstLines.FindAll(line => line.Direction == enmDirection.Transversal && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

			var transversalLine = SelectedTransversalLine == null ? objTwistLineList[0]:SelectedTransversalLine;
			// Only the Z part is set: a selected line rising from 0.000 to 0.010 gives the vector
			// (0, 0, 0.010), which is passed to PanLine for each twist line.
			var objDistanceOneMeter = new CPoint3D(0, 0, transversalLine.LastStep.Point2.Height.Z - transversalLine.FirstStep.Point1.Height.Z);
			
			foreach (CLine objTwistLine in objTwistLineList)
			{
				// Each twist line is panned first and then lifted onto the longitudinal height at
				// its X, so the lift works on the panned heights.
				objTwistLine.PanLine(objDistanceOneMeter);
				LiftTwistLine(objLine, objTwistLine);
			}

			base.ToEndPoint();
		}

		/// <summary>
		/// Regression alignment in Line mode: the longitudinal line is regressed along its own
		/// inclination direction, and the coefficients a and b from the selected transversal line's
		/// regression are applied to every twist line.
		/// </summary>
		private void ToLinearRegressionLine()
		{
			var objLongitudinalLine = lstLines.First(l => l.Direction == enmDirection.Longitudinal);
			objLongitudinalLine.ToLinearRegression(objLongitudinalLine.InclinationDirection);
			
			// Unlike the endpoint and ISO variants, this selects transversal lines by the
			// direction derived from MeasurementDirection, not by the line's Direction property.
			List<CLine> objTwistLineList = lstLines.FindAll(line => line.MeasurementDirection.ToDirection() == enmDirection.Transversal && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));
			
			var selectedTransversalLine = SelectedTransversalLine == null ? objTwistLineList[0]:SelectedTransversalLine;
			var objLinearRegression = selectedTransversalLine.ToLinearRegression(selectedTransversalLine.InclinationDirection, true);
			double a = objLinearRegression.Get_Coeff_a();
			double b = objLinearRegression.Get_Coeff_b();
			
			foreach (CLine objTwistLine in objTwistLineList)
			{
				objTwistLine.PanLine(a, b);
			}

			// All twist lines are lifted after panning and before the base regression step.
			LiftTwistLines();
			base.ToLinearRegression();
		}

		/// <summary>
		/// Same order as the regression variant, but the longitudinal line and the selected
		/// transversal line are fitted by ISO 1101 instead.
		/// </summary>
		private void ToIso1101Line()
		{			
			var longitudinalLine = lstLines.First(l => l.Direction == enmDirection.Longitudinal);
			longitudinalLine.ToIso1101();
			
			List<CLine> objTwistLineList = lstLines.FindAll(line => line.Direction == enmDirection.Transversal && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

			var selectedTransversalLine = SelectedTransversalLine == null ? objTwistLineList[0]:SelectedTransversalLine;
			var objIso1101 = selectedTransversalLine.ToIso1101(selectedTransversalLine.InclinationDirection, true);

			double a = objIso1101.Get_Coeff_a();
			double b = objIso1101.Get_Coeff_b();
			
			foreach (CLine objTwistLine in objTwistLineList)
			{
				objTwistLine.PanLine(a, b);
			}
			
			LiftTwistLines();
			base.ToIso1101();
		}

		/// <summary>
		/// Chooses the three points that define the endpoint plane from the figure's proportions.
		/// With 5 steps of 100 against a width of 200, 500 &gt;= 200, so the points are the
		/// longitudinal start and the ends of the first and last twist lines; otherwise they are
		/// the first twist line's end and both ends of the longitudinal line.
		/// </summary>
		public override CEndPoint ToEndPointSurface()
		{
            CLine longitudinal = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.Line || ln.LineType == enmLineType.SecondLongitudinalLine);
            CLine firstTwist = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.TwistLine || ln.LineType == enmLineType.SecondTwistLine);
            CLine lastTwist = lstLines.LastOrDefault(ln => ln.LineType == enmLineType.TwistLine || ln.LineType == enmLineType.SecondTwistLine);
			if (this.StepCountX * this.StepDistanceX >= this.StepDistanceY)
			{
				return base.ToEndPointSurface(longitudinal.FirstStep.Point1, firstTwist.FirstStep.Point2, lastTwist.LastStep.Point2);
			}
			else
			{
				return base.ToEndPointSurface(firstTwist.FirstStep.Point2, longitudinal.FirstStep.Point1, longitudinal.LastStep.Point2);
			}
		}

		/// <summary>
		/// Applies only in Line mode. It works on a clone of the longitudinal line, so the figure's
		/// own lines stay unchanged, and it reports the absolute largest error with the suffix X.
		/// </summary>
		protected override void CalculateStraightnessX(CAssessment objAssessment)
		{
			if (assessmentMode != enmAssessmentMode.Line) return;
	
			CLine longitudinal = lstLines.First(ln => ln.Direction == enmDirection.Longitudinal);
			longitudinal = (CLine)longitudinal.Clone();			
			longitudinal.ToAbsolute(null, angleType);
			switch (AssessmentMethod)
			{
				case enmAssessmentMethod.Endpoint:
					// Endpoint alignment is applied in every branch; regression and ISO 1101 run
					// on top of it.
					longitudinal.ToEndPoint();
					break;
				case enmAssessmentMethod.LinearRegression:
					longitudinal.ToEndPoint();
					longitudinal.ToLinearRegression();
					break;
				case enmAssessmentMethod.ISO1101:
					longitudinal.ToEndPoint();
					longitudinal.ToIso1101();
					break;
			}

			var dblStraightnessX = Math.Abs(longitudinal.GetMaxError());
			objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " X", dblStraightnessX));
		}
	
		/// <summary>
		/// Lifts every twist line, including second twist lines, onto the first longitudinal line;
		/// it does nothing when there is no longitudinal line.
		/// </summary>
		private void LiftTwistLines()
		{
            CLine longitudinal = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.Line || ln.LineType == enmLineType.SecondLongitudinalLine);
            List<CLine> twistLines = lstLines.FindAll(ln => ln.LineType == enmLineType.TwistLine || ln.LineType == enmLineType.SecondTwistLine);
            if (longitudinal == null) return;
            foreach (CLine twistLine in twistLines)
				LiftTwistLine(longitudinal, twistLine);
		}

		/// <summary>
		/// Moves a twist line so that its first point has the same Z height as the longitudinal
		/// line at the twist line's X. At an inner X, both the step ending there and the step
		/// starting there match, and Last takes the one later in Steps. Last throws if no step
		/// matches. Example: a twist start of 0.004 over a step Point1 of 0.001 lifts by 0.003.
		/// </summary>
		public override STwistLiftValues LiftTwistLine(CLine objLongitudinalLine, CLine objTwistLine)
		{
            CStep firstStepInLine = objLongitudinalLine.Steps.Last(s => CMts.Equals(s.Point1.X, objTwistLine.LineLocation.X, 0.001) || CMts.Equals(s.Point2.X, objTwistLine.LineLocation.X, 0.001));
            double dblHeigth;

			dblHeigth = objTwistLine.FirstStep.Point1.Height.Z - firstStepInLine.Point1.Height.Z;
			objTwistLine.LiftLine(dblHeigth);

			// The returned lift values are left at their defaults; callers here ignore the result.
			return new STwistLiftValues();
		}

		/// <summary>
		/// Aligns the line that has a yaw inclination direction, that is, the first line whose
		/// value is not the enum's zero value, using the current assessment method. It then lifts
		/// that line in the yaw direction. Nothing happens unless yaw is measured.
		/// </summary>
		private void LiftYawLine()
		{
			// Der Neigungssingwinkel ist auch im Sinne Measurement und muss daher nicht invertiert werden
			var objYawLine = lstLines.FirstOrDefault(ln => ln.InclinationDirectionYaw != 0);
			if(this.blnMeasureYaw && objYawLine != null)
			{
				Double dblHeight;

				// Letzten Punkt als Endpunkt setzen
				if (assessmentMethod == enmAssessmentMethod.Endpoint)
				{
					dblHeight = objYawLine.GetLastFirstPointHeightDifference(objYawLine.InclinationDirectionYaw);
					objYawLine.PanLine(dblHeight, objYawLine.InclinationDirectionYaw);
				}
				else if (assessmentMethod == enmAssessmentMethod.ISO1101)
				{
					objYawLine.ToIso1101(objYawLine.InclinationDirectionYaw);
				}
				else if (assessmentMethod == enmAssessmentMethod.LinearRegression)
				{
					objYawLine.ToLinearRegression(objYawLine.InclinationDirectionYaw);
				}

				objYawLine.LiftLine(objYawLine.InclinationDirectionYaw);
			}
		}
		
		/// <summary>
		/// Anchors the figure name with near horizontal and far vertical alignment, then passes
		/// that format to the base drawing routine.
		/// </summary>
		public override void DrawFigureName(Graphics g, Color clrFigureName, UFigureLayout2D objFigureLayout)
		{
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.LineAlignment = StringAlignment.Far;

			base.DrawFigureName(g, clrFigureName, objFigureLayout, stringFormat);
		}
		
		/// <summary>
		/// Draws a red line parallel to the first line and a blue one parallel to FirstLineY,
		/// offset to opposite sides. The offset is 3 % of the mean of length and width: 1000 and
		/// 600 give 800 * 0.03 = 24.
		/// </summary>
		public override void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor, System.Windows.Forms.Padding margin)
		{
			var p11 = FirstLine.FirstStep.Point1;
			var p12 = FirstLine.LastStep.Point2;
			
			var p21 = FirstLineY.FirstStep.Point1;
			var p22= FirstLineY.LastStep.Point2;
			
			double dblLength = (this.FigureSize.Length + this.FigureSize.Width) / 2 * 0.03;

			DrawParallelLine(g, p11, p12, dblScaleFactor, margin, dblLength, Color.Red);
			DrawParallelLine(g, p21, p22, dblScaleFactor, margin, -dblLength, Color.Blue);		
		}
		
		public override Boolean IsMeasurementDeviceMultiaxis()
		{
			// The device lookups pair the NegX and NegY measurement directions each with NegZ.
			CFigureDevice objFidX = FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.NegX, enmMeasurementDirection.NegZ);
			CFigureDevice objFidY = FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.NegY, enmMeasurementDirection.NegZ);
			// Returns true only when both devices exist, share one serial number, and each reports
			// itself as a multi-axis device.
			if (objFidX == null || objFidY == null) return false;
			return (objFidX.Device.SerialNumber == objFidY.Device.SerialNumber && objFidX.Device.IsMultiAxisDevice && objFidY.Device.IsMultiAxisDevice);
		}

		#endregion
	}
}
