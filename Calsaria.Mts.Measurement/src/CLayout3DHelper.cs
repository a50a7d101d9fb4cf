/*
 * Works out height extremes and scaled layout bounds for a 3D view of a figure or measurement,
 * picks rounded axis step sizes, and collects visuals from a Helix viewport tree. A constructor
 * fills the per-axis and overall min/max heights once. GetAssessmentRange reads the overall
 * values, and SetMinMaxPoint reads the per-axis values to write the min/max and scale points, so
 * those points are only meaningful after SetMinMaxPoint has run. The step-size and
 * visual-collection methods use no instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

using HelixToolkit.Wpf;

using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	class CLayout3DHelper
	{
		/// <summary>
		/// Per-axis height extremes taken from the figure or measurement; dblMinHeight and
		/// dblMaxHeight reduce them to one overall value across X, Y and Z.
		/// </summary>
		private Point3D ptMinHeight = new Point3D(0, 0, 0);
		private Point3D ptMaxHeight = new Point3D(0, 0, 0);
		private double dblMinHeight;
		private double dblMaxHeight;
		public double MaxHeight
		{
			get { return dblMaxHeight; }
		}
		public double MinHeight
		{
			get { return dblMinHeight; }
		}
		public Point3D MaxHeights
		{
			get { return ptMaxHeight; }
		}
		public Point3D MinHeights
		{
			get { return ptMinHeight; }
		}
		/// <summary>
		/// Written only by SetMinMaxPoint, like the scale points below; until then it reads as the
		/// origin.
		/// </summary>
		private Point3D ptMinPoint = new Point3D(0, 0, 0);
		public Point3D MinScalaPoint
		{
			get
			{
				return ptMinScalaPoint;
			}
		}
		private Point3D ptMaxPoint = new Point3D(0, 0, 0);
		public Point3D MaxScalaPoint
		{
			get
			{
				return ptMaxScalaPoint;
			}
		}

		private Point3D ptMinScalaPoint = new Point3D(0, 0, 0);
		private Point3D ptMaxScalaPoint = new Point3D(0, 0, 0);
		public Point3D MinPoint
		{
			get
			{
				return ptMinPoint;
			}
		}
		public Point3D MaxPoint
		{
			get
			{
				return ptMaxPoint;
			}
		}

		public CLayout3DHelper(CFigure objFigure)
		{
			SetMinMaxHeights(objFigure);
		}
		public CLayout3DHelper(CMeasurement objMeasurement)
		{
			SetMinMaxHeights(objMeasurement);
		}

		/// <summary>
		/// Returns the overall height span, raised to at least the default value when automatic
		/// scaling is off. For example, max 0.3 and min -0.1 give a span of 0.4, and with a default
		/// of 0.5 the result is 0.5 unless scaling is automatic.
		/// </summary>
		public double GetAssessmentRange(bool blnIsAutomaticAssessmentScaling, double dblMaxDefaultAssessmentValue)
		{
			if (!blnIsAutomaticAssessmentScaling)
			{
				if (dblMaxHeight - dblMinHeight <= dblMaxDefaultAssessmentValue)
				{
					return dblMaxDefaultAssessmentValue;
				}
				else
				{
					return dblMaxHeight - dblMinHeight;
				}
			}
			else
			{
				return dblMaxHeight - dblMinHeight;
			}
		}

		private void SetMinMaxHeights(CFigure objFigure)
		{
			CFigureHelper objFigureHelper = new CFigureHelper(objFigure);
			ptMaxHeight = objFigureHelper.GetMaxHeight().ToPoint3D();
			// The overall extremes are the largest and smallest of the three per-axis components.
			dblMaxHeight = Math.Max(Math.Max(ptMaxHeight.X, ptMaxHeight.Y), ptMaxHeight.Z);
			ptMinHeight = objFigureHelper.GetMinHeight().ToPoint3D();
			dblMinHeight = Math.Min(Math.Min(ptMinHeight.X, ptMinHeight.Y), ptMinHeight.Z);
			objFigureHelper.Dispose();
		}
		/// <summary>
		/// On each axis the lower bound is the minimum height snapped to a whole number of steps,
		/// and the upper bound adds the assessment range snapped the same way. With a linear
		/// conversion and a 0.01 m step, a minimum of -0.023 m becomes -2 steps (-0.02 m), and a
		/// range of 0.057 m becomes 6 steps, giving 0.04 m. Both bounds are then scaled by the
		/// assessment factor and shifted by the figure size.
		/// </summary>
		public void SetMinMaxPoint(CFigure objFigure, LengthUnit assessmentUnit, double dblStepLengthInMeters, double dblAssessmentRange, double dblAssessmentFactor)
		{
			double dblStepLengthInAssessmentUnit = assessmentUnit.FromMeters(dblStepLengthInMeters);
			//X
			double dblProceedMinSteps = Math.Round(assessmentUnit.FromMeters(MinHeights.X) / dblStepLengthInAssessmentUnit, 0, MidpointRounding.AwayFromZero) * dblStepLengthInMeters;
			double dblProceedMaxSteps = (Math.Round(assessmentUnit.FromMeters(dblAssessmentRange) / dblStepLengthInAssessmentUnit, 0, MidpointRounding.AwayFromZero) * dblStepLengthInMeters) + dblProceedMinSteps;

			ptMinScalaPoint.X = dblProceedMinSteps * dblAssessmentFactor + objFigure.FigureSize.Length;
			ptMaxScalaPoint.X = dblProceedMaxSteps * dblAssessmentFactor + objFigure.FigureSize.Length;
			// The minimum point stays at zero unless the shifted lower bound drops below zero, so
			// it only ever takes negative values.
			ptMinPoint.X = (objFigure.FigureSize.Length + (dblProceedMinSteps * dblAssessmentFactor) < 0) ? (dblProceedMinSteps * dblAssessmentFactor) + objFigure.FigureSize.Length : 0;

			// With both height extremes on this axis at zero, the maximum point is just the figure
			// length with no scale extension.
			ptMaxPoint.X = objFigure.FigureSize.Length + ((MaxHeights.X == 0 && MinHeights.X == 0) ? 0 : (dblProceedMaxSteps * dblAssessmentFactor));

			//Y
			double dblProceedMinStepsY = (double)Math.Round(assessmentUnit.FromMeters(MinHeights.Y) / dblStepLengthInAssessmentUnit, 0, MidpointRounding.AwayFromZero) * dblStepLengthInMeters;
			double dblProceedMaxStepsY = (double)(Math.Round(assessmentUnit.FromMeters(dblAssessmentRange) / dblStepLengthInAssessmentUnit, 0, MidpointRounding.AwayFromZero) * dblStepLengthInMeters) + dblProceedMinStepsY;

			ptMinScalaPoint.Y = dblProceedMinStepsY * dblAssessmentFactor + objFigure.Margin.Front;
			// Unlike X and Z, the Y scale maximum gets no size offset, and the Y scale minimum is
			// shifted by the front margin rather than the width.
			ptMaxScalaPoint.Y = dblProceedMaxStepsY * dblAssessmentFactor;
			ptMinPoint.Y = (objFigure.FigureSize.Width + (dblProceedMinStepsY * dblAssessmentFactor) < 0) ? (dblProceedMinStepsY * dblAssessmentFactor) + objFigure.FigureSize.Width : 0;

			ptMaxPoint.Y = objFigure.FigureSize.Width + ((MaxHeights.Y == 0 && MinHeights.Y == 0) ? 0 : (dblProceedMaxStepsY * dblAssessmentFactor));

			//Z
			double dblProceedMinStepsZ = (double)Math.Round(assessmentUnit.FromMeters(MinHeights.Z) / dblStepLengthInAssessmentUnit, 0, MidpointRounding.AwayFromZero) * dblStepLengthInMeters;
			double dblProceedMaxStepsZ = (double)(Math.Round(assessmentUnit.FromMeters(dblAssessmentRange) / dblStepLengthInAssessmentUnit, 0, MidpointRounding.AwayFromZero) * dblStepLengthInMeters) + dblProceedMinStepsZ;

			ptMinScalaPoint.Z = dblProceedMinStepsZ * dblAssessmentFactor + objFigure.FigureSize.Height;
			ptMaxScalaPoint.Z = dblProceedMaxStepsZ * dblAssessmentFactor + objFigure.FigureSize.Height;
			ptMaxPoint.Z = dblProceedMaxStepsZ * dblAssessmentFactor + objFigure.FigureSize.Height;
			ptMinPoint.Z = (objFigure.FigureSize.Height + (dblProceedMinStepsZ * dblAssessmentFactor) < 0) ? (dblProceedMinStepsZ * dblAssessmentFactor) + objFigure.FigureSize.Height : 0;
		}
		/// <summary>
		/// Fills only the maximum values, one per positive measurement direction; the minimum
		/// fields keep their initial zeros.
		/// </summary>
		private void SetMinMaxHeights(CMeasurement objMeasurement)
		{
			ptMaxHeight.X = objMeasurement.GetMaxHeight(enmMeasurementDirection.PosX);
			ptMaxHeight.Y = objMeasurement.GetMaxHeight(enmMeasurementDirection.PosY);
			ptMaxHeight.Z = objMeasurement.GetMaxHeight(enmMeasurementDirection.PosZ);
			dblMaxHeight = Math.Max(Math.Max(ptMaxHeight.X, ptMaxHeight.Y), ptMaxHeight.Z);
		}

		/// <summary>
		/// Divides the range by the target count and rounds the result to 1, 2, 5 or 10 times a
		/// power of ten. For example, range 37 with 5 steps gives 7.4, magnitude 0, unit 1 and
		/// normalized 7, which becomes 10. Range and step count must be positive for the logarithm
		/// to be finite.
		/// </summary>
		public double CalculateStepSize(double dblRange, double dblTargetSteps)
		{
			double dblRawStep = dblRange / dblTargetSteps;

			// Round to a "nice" number
			double dblMagnitude = (float)Math.Floor(Math.Log10(dblRawStep));
			double dblUnit = (float)Math.Pow(10, dblMagnitude);

			// Adding 0.5 before truncating rounds the leading digit to nearest; a result of 1 is
			// kept as it is.
			double dblNormalized = (int)(dblRawStep / dblUnit + 0.5);

			// Choose a nice round number
			if (dblNormalized > 5)
				dblNormalized = 10;
			else if (dblNormalized > 2)
				dblNormalized = 5;
			else if (dblNormalized > 1)
				dblNormalized = 2;

			return dblNormalized * dblUnit;
		}

		/// <summary>
		/// Collects depth first, adding each child before its own descendants, starting from the
		/// viewport's top-level children.
		/// </summary>
		public List<ModelVisual3D> GetAllVisualElements(HelixViewport3D objHelixViewPort)
		{
			List<ModelVisual3D> visuals = new List<ModelVisual3D>();

			foreach (ModelVisual3D child in objHelixViewPort.Children)
			{
				visuals.Add(child);
				visuals.AddRange(GetAllVisualElements(child));
			}

			return visuals;
		}
		public List<ModelVisual3D> GetAllVisualElements(ModelVisual3D objVisual)
		{
			List<ModelVisual3D> visuals = new List<ModelVisual3D>();

			foreach (ModelVisual3D child in objVisual.Children)
			{
				visuals.Add(child);
				if (child.Children.Count > 0)
				{
					visuals.AddRange(GetAllVisualElements(child));
				}
			}

			return visuals;
		}

		public List<TextVisual3DEx> GetAllTextVisual3DExElements(HelixViewport3D objHelixViewPort)
		{
			// Matches the exact runtime type, so instances of types derived from TextVisual3DEx
			// are left out.
			return GetAllVisualElements(objHelixViewPort)
				.FindAll(e => e.GetType() == typeof(TextVisual3DEx))
				.Cast<TextVisual3DEx>()
				.ToList();
		}
		public List<TextVisual3DEx> GetAllTextVisual3DExElements(ModelVisual3D objVisualModel)
		{
			return GetAllVisualElements(objVisualModel)
				.FindAll(e => e.GetType() == typeof(TextVisual3DEx))
				.Cast<TextVisual3DEx>()
				.ToList();
		}
	}
}
