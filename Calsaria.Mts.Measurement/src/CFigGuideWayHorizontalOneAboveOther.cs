/*
 * Models a guide-way figure made of two horizontal lines, one above the other, in the Y-Z plane,
 * and fits a plane to their heights to get flatness. Every property override passes straight
 * through to the base class, and its attributes only decide what the property grid shows: X
 * settings are hidden, Y and Z settings are shown. InitializeObject fixes the assessment modes and
 * the display flags. CreateFigure then rebuilds the reference line, the hidden vertical connecting
 * lines and the parallel line from StepCountY, StepDistanceY and StepDistanceZ. CalculateFlatness
 * picks one of three surface fits, each of which subtracts the fitted plane from every height
 * before flatness is read as the spread of the heights.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	[Serializable]
	internal class CFigGuideWayHorizontalOneAboveOther : CFigGuideWay
	{
		#region properties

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
		/// Every X setting is hidden because the figure has no X extent; InitializeObject also sets
		/// blnHasXProps to false.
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

		[Browsable(false)]
		public override CMeasurementDevice ReferenceDeviceX
		{
			get => base.ReferenceDeviceX;
			set => base.ReferenceDeviceX = value;
		}

		[Browsable(false)]
		public override enmReferenceLinePosition ReferenceLinePosition {
			get => base.ReferenceLinePosition;
			set => base.ReferenceLinePosition = value;
		}

		#endregion

		#region Y

		/// <summary>
		/// StepCountY and StepDistanceY set the point count and spacing of both horizontal lines
		/// and the Y positions of the connecting lines in CreateFigure.
		/// </summary>
		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_y_alignment, enmPropertyCtgOrder.YProps)]
		public override short StepCountY
		{
			get => base.StepCountY;
			set => base.StepCountY = value;
		}

		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_y_alignment, enmPropertyCtgOrder.YProps)]
		[LocalizedDisplayName(Tokens.txt_step_distance)]
		[Image(Tokens.img_step_distance_y_40x32)]
		public override double StepDistanceY
		{
			get => base.StepDistanceY;
			set => base.StepDistanceY = value;
		}

		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_y_alignment, enmPropertyCtgOrder.YProps)]
		[LocalizedDisplayName(Tokens.txt_optical_measurement_device)]
		public override CMeasurementDevice MeasurementDeviceY
		{
			get => base.MeasurementDeviceY;
			set => base.MeasurementDeviceY = value;
		}

		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_y_alignment, enmPropertyCtgOrder.YProps)]
		public override CMeasurementDevice ReferenceDeviceY
		{
			get => base.ReferenceDeviceY;
			set => base.ReferenceDeviceY = value;
		}

		#endregion

		#region Z

		/// <summary>
		/// StepCountZ stays hidden because CreateFigure never reads it; only StepDistanceZ matters
		/// in Z.
		/// </summary>
		[Browsable(false)]
		[LocalizedCategory(Tokens.txt_z, enmPropertyCtgOrder.ZProps)]
		[LocalizedDisplayName(Tokens.txt_step_count_z)]
		[Image(Tokens.img_step_count_z_20x16)]
		public override short StepCountZ
		{
			get => base.StepCountZ;
			set => base.StepCountZ = value;
		}

		/// <summary>
		/// StepDistanceZ is the vertical gap between the two lines and the single step length of
		/// every connecting line.
		/// </summary>
		[Browsable(true)]
		[LocalizedCategory(Tokens.txt_z, enmPropertyCtgOrder.ZProps)]
		[LocalizedDisplayName(Tokens.txt_step_distance_z)]
		[Image(Tokens.img_step_distance_z_20x16)]
		public override double StepDistanceZ
		{
			get => base.StepDistanceZ;
			set => base.StepDistanceZ = value;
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

		#endregion

		#region constructor

		public CFigGuideWayHorizontalOneAboveOther(CMeasurement objMeasurement)
			: base(objMeasurement)
		{}

		/// <summary>
		/// Builds the figure from a stored row and connection; all loading is left to the base
		/// constructor.
		/// </summary>
		public CFigGuideWayHorizontalOneAboveOther(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(
			objMeasurement, dr, cn)
		{}

		#endregion

		#region public methods

		/// <summary>
		/// Runs the base setup first, so the lists and flags it fills can then be overridden here.
		/// </summary>
		public override void InitializeObject()
		{
			base.InitializeObject();

			// Both modes are offered, but CalculateFlatness only produces a value in Surface mode.
			lstAssessmentModes = new List<enmAssessmentMode>
			                     {
				                     enmAssessmentMode.Surface,
				                     enmAssessmentMode.Line
			                     };

			//set flatness at the end
			CAssessment flatness = lstAssessments.Find(p => p.AssessmentType == enmAssessmentType.Flatness);
			// Find takes the first flatness entry, RemoveAll drops every flatness entry, and the
			// kept one is appended, so [Flatness, A, B] becomes [A, B, Flatness] and duplicates
			// collapse to one.
			if (flatness != null)
			{
				lstAssessments.RemoveAll(p => p.AssessmentType == enmAssessmentType.Flatness);
				lstAssessments.Add(flatness);
			}

			blnHasXProps = false;
			// Y and Z settings are shown and X settings hidden, matching the property attributes
			// above.
			blnHasYProps = blnHasZProps = true;
			CanChangeReference = true;
			vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);
		}

		public override void CreateFigure()
		{
			// With Top the reference line sits at Z = StepDistanceZ and the parallel line at Z =
			// 0; otherwise the two heights swap, e.g. StepDistanceZ 200 gives reference 0 and
			// parallel 200.
			bool topSide = referenceLinePosition == enmReferenceLinePosition.Top;

			//measured profile coordinate plane is Y-Z plane
			CoordinatePlain = enmCoordinatePlain.YZ;

			//inclination of all lines in X direction
			InclinationDirection = enmMeasurementDirection.PosX;

			//clear existing list
			Lines.Clear();

			//reference line
			CLine referenceLine = new CLine(this)
			                      {
				                      LineType = enmLineType.ReferenceLine,
				                      StepCount = StepCountY,
				                      StepDistance = StepDistanceY,
				                      LineLocation = new CPoint3DEx(0.0, 0.0, topSide ? StepDistanceZ : 0.0),
				                      MeasurementDirection = enmMeasurementDirection.PosY,
				                      InclinationDirection = enmMeasurementDirection.PosX,
				                      DeviceDirection = enmMeasurementDirection.PosY,
				                      Direction = enmDirection.Forwards,
				                      IsFocused = IsFocused,
				                      IsMultiaxisMeasurementLine = (AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis),
				                      StepAngle = AngleUnitExtensionMethods.ConvertFrom(AngleUnit.Gon, 90.0)
			                      };

			// The reference line is always created first with index 0; later lines pass the
			// current count of Lines as their index.
			referenceLine.CreateLine(0);
			lstLines.Add(referenceLine);

			//connecting line along reference line
			for (decimal i = 0; i <= StepCountY; i += 1m)
			{
				// Each connecting line is invisible and takes one NegZ step of StepDistanceZ,
				// starting at Z = StepDistanceZ and ending at Z = 0, which links the two
				// horizontal lines at that Y.
				CLine connectingLine = new CLine(this)
				                       {
					                       IsVisible = false,
					                       LineType = enmLineType.MultiAxisStepLine,
					                       StepCount = 1,
					                       StepDistance = StepDistanceZ,
					                       MeasurementDirection = enmMeasurementDirection.NegZ,
					                       DeviceDirection = enmMeasurementDirection.NegZ,
					                       InclinationDirection = enmMeasurementDirection.PosX,
					                       Direction = enmDirection.atTarget,
					                       LineLocation = new CPoint3DEx(0.0, (Double) i * StepDistanceY, StepDistanceZ)
				                       };
				connectingLine.CreateLine((short) Lines.Count);
				lstLines.Add(connectingLine);
			}

			//add parallel line
			CLine parallelLine = new CLine(this)
			                     {
				                     LineLocation = new CPoint3D(0.0, 0.0, topSide ? 0.0 : StepDistanceZ),
				                     LineType = enmLineType.SecondLine,
				                     StepCount = (short) (StepCountY - 0),
				                     StepDistance = StepDistanceY,
				                     MeasurementDirection = enmMeasurementDirection.PosY,
				                     InclinationDirection = enmMeasurementDirection.PosX,
				                     DeviceDirection = enmMeasurementDirection.PosY,
				                     Direction = enmDirection.Backwards,
				                     IsFocused = IsFocused,
				                     IsMultiaxisMeasurementLine = false,
				                     //Reference To 'FirstLine'
				                     IsCrossMeasuringLine = true,
				                     StepAngle = AngleUnitExtensionMethods.ConvertFrom(AngleUnit.Gon, 90.0)
			                     };

			parallelLine.CreateLine((short) Lines.Count);
			lstLines.Add(parallelLine);

			// The base step runs only after all lines have been added, so it sees the finished
			// list.
			base.CreateFigure();
		}

		#region assessment

		/// <summary>
		/// Returns without adding a value in Line or Unknown mode. A method without a case leaves
		/// the heights as they are but still records a value.
		/// </summary>
		protected override void CalculateFlatness(CAssessment objAssessment)
		{
			if (AssessmentMode == enmAssessmentMode.Line || AssessmentMode == enmAssessmentMode.Unknown) return;

			switch (assessmentMethod)
			{
				case enmAssessmentMethod.Endpoint:
					ToEndPointSurface();
					break;
				case enmAssessmentMethod.LinearRegression:
					ToLinearRegressionSurface(false, true);
					break;
				case enmAssessmentMethod.ISO1101:
					ToIso1101Surface();
					break;
			}

			// Flatness is the spread of the heights left after the fit: a highest height of 3.2
			// and a lowest of -1.1 give 4.3.
			objAssessment.AssessmentValues.Add(new CAssessmentValue(enmAssessmentType.Flatness.ScriptedTranslation(),
			                                                        FigureHelper.GetMaxHeight().X -
			                                                        FigureHelper.GetMinHeight().X));
		}

		/// <summary>
		/// Fits the plane through three corner points: the first and last point of the first
		/// transversal line and the first point of the last one. First() and Last() throw
		/// InvalidOperationException if TransversalLines is empty.
		/// </summary>
		public override CEndPoint ToEndPointSurface()
		{
			//take first and last points for calculation
			CLine fLine = TransversalLines.First();
			CLine lLine = TransversalLines.Last();
			CPoint3DEx p1 = fLine.FirstStep.Point1;
			CPoint3DEx p2 = fLine.LastStep.Point2;
			CPoint3DEx p3 = lLine.FirstStep.Point1;

			double[] y = {p1.Y, p2.Y, p3.Y};
			double[] z = {p1.Z, p2.Z, p3.Z};
			double[] h = {p1.Height.X, p2.Height.X, p3.Height.X};

			CEndPoint endpoint = new CEndPoint(y, z, h);
			double a = endpoint.Get_Coeff_a();
			double b = endpoint.Get_Coeff_b();
			double c = endpoint.Get_Coeff_c();

			// Lines whose parent figure is a connection figure are left untouched. For every other
			// line both points of each step are corrected.
			foreach (CLine l in lstLines.Where(l => !l.ParentFigure.IsConnectionFigure))
			{
				foreach (CStep s in l.Steps)
				{
					// Subtracts a + b*Z - c*Y, cast to float. With a = 1, b = 0.01, c = 0.02 and a
					// point at Z = 200, Y = 100, the height drops by 1 + 2 - 2 = 1.
					s.Point1.Height.X -= (float) (a + b * s.Point1.Z - c * s.Point1.Y);
					s.Point2.Height.X -= (float) (a + b * s.Point2.Z - c * s.Point2.Y);
				}
			}

			// After the plane is removed, LiftFigure runs and then the bounds are recomputed from
			// the corrected heights.
			LiftFigure();
			CalculateFigureBounds();

			return endpoint;
		}

		/// <summary>
		/// Returns null unless blnForceCalculation is true; CalculateFlatness passes true. With
		/// blnCalculateOnlyParameters it returns the fit without changing any heights.
		/// </summary>
		public override CLinearRegression ToLinearRegressionSurface(bool blnCalculateOnlyParameters = false, bool blnForceCalculation = false)
		{
			// Forces the calculation of the surface by the linear regression method
			if (!blnForceCalculation) return null;

			// Only points whose line does not belong to a connection figure enter the fit, and the
			// same filter applies when the heights are corrected.
			IList<CPoint3DEx> lstPoints = GetPoints(false).Where(p => !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure).ToList();
			double[] y = lstPoints.Select(p => p.Y).ToArray();
			double[] z = lstPoints.Select(p => p.Z).ToArray();
			double[] h = lstPoints.Select(p => p.Height.X).ToArray();
			// The regression takes Y and Z as the two coordinates and Height.X as the value, so
			// the plane is fitted over the Y-Z plane.
			CLinearRegression lr = new CLinearRegression(y, z, h, lstPoints.Count);
			if (blnCalculateOnlyParameters) return lr;

			double a = lr.Get_Coeff_a();
			double b = lr.Get_Coeff_b();
			double c = lr.Get_Coeff_c();

			foreach (CLine l in lstLines.Where(l => !l.ParentFigure.IsConnectionFigure))
			{
				foreach (CStep s in l.Steps)
				{
					s.Point1.Height.X -= (float) (a + b * s.Point1.Z - c * s.Point1.Y);
					s.Point2.Height.X -= (float) (a + b * s.Point2.Z - c * s.Point2.Y);
				}
			}

			LiftFigure();
			CalculateFigureBounds();
			return lr;
		}

		/// <summary>
		/// The least-squares coefficients seed the ISO1101 fit, and the ISO1101 coefficients are
		/// the ones subtracted from the heights. With blnCalculateOnlyParameter the result is
		/// returned before any height changes.
		/// </summary>
		public override CISO1101 ToIso1101Surface(bool blnCalculateOnlyParameter = false)
		{
			IList<CPoint3DEx> lstPoints = GetPoints().Where(p => !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure).ToList();
			double[] y = lstPoints.Select(p => p.Y).ToArray();
			double[] z = lstPoints.Select(p => p.Z).ToArray();
			double[] h = lstPoints.Select(p => p.Height.X).ToArray();
			CLinearRegression lr = new CLinearRegression(y, z, h, lstPoints.Count);
			CISO1101 iso = new CISO1101(y, z, h, lstPoints.Count, lr.Get_Coeff_a(), lr.Get_Coeff_b(), lr.Get_Coeff_c());
			if (blnCalculateOnlyParameter) return iso;

			double a = iso.Get_Coeff_a();
			double b = iso.Get_Coeff_b();
			double c = iso.Get_Coeff_c();

			foreach (CLine l in lstLines.Where(l => !l.ParentFigure.IsConnectionFigure))
			{
				foreach (CStep s in l.Steps)
				{
					s.Point1.Height.X -= (float) (a + b * s.Point1.Z - c * s.Point1.Y);
					s.Point2.Height.X -= (float) (a + b * s.Point2.Z - c * s.Point2.Y);
				}
			}

			LiftFigure();
			CalculateFigureBounds();
			return iso;
		}

		#endregion

		#endregion
	}
}
