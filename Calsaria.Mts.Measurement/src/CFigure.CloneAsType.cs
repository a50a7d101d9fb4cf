using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Controls;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Microsoft.VisualBasic;
using Calsaria.Mts.Measurement.Properties;

namespace Calsaria.Mts.Measurement {
	/// <summary>
	/// Die Klasse CFigure stellt eine generische Figur dar.
	/// </summary>
	public abstract partial class CFigure : CDatabase {
		//Metodos
		public CFigure Clone(CMeasurement objParentMeasurement, CFigure objParentFigure, enmFigureType figureType) {
			// Clone creates a new figure of figureType through Create, passing the source's
			// inclination direction, reference line position and guide way type. It then copies
			// the state property by property. The copy is attached to objParentMeasurement and
			// objParentFigure, not to the source's parents, so the same figure can be copied into
			// another measurement or used as a subfigure.
			CFigure c = Create(figureType, InclinationDirection, referenceLinePosition, guideWayType, objParentMeasurement);
			c.ParentFigure = objParentFigure;
			// The ID is cleared so the copy does not carry the source's database identity and
			// counts as a new record.
			c.ID = null;
			c.BaseFigure = this.baseFigure;
			// Location and sizes are passed through Clone instead of being assigned directly, so
			// the copy gets the objects Clone returns rather than the source's own references.
			c.ObjectLocation = (CPoint3D)this.ptObjectLocation.Clone();
			c.FigureSize = (CSize3D)this.szFigureSize.Clone();
			c.ObjectSize = (CSize3D)this.szObjectSize.Clone();
			c.FigureNumber = this.shtFigureNumber;
			c.FigureName = strFigureName;
			c.FigureTemplateName = strFigureTemplateName;
			c.IsAbsolute = this.IsAbsolute;
			c.Description = this.strDescription;
			c.GuideWayType = this.guideWayType;
			c.WayOfMeasurement = this.wayOfMeasurement;
			c.MeasureYaw = this.blnMeasureYaw;
			c.JigType = this.JigType;
			c.AxisMeasurementMode = this.AxisMeasurementMode;
			c.CoordinatePlain = this.CoordinatePlain;
			c.MeasurementDirection = this.MeasurementDirection;
			c.InclinationDirection = this.InclinationDirection;
			c.IsClosingErrorCorrectionOn = this.IsClosingErrorCorrectionOn;
			c.MeasurementBaseType = this.measurementBaseType;
			// Each measurement base is cloned only when it is set. A null base on the source stays
			// null on the copy instead of failing on the Clone call.
			c.MeasurementBases.MeasurementBaseX = MeasurementBases.MeasurementBaseX == null ? null : (CMeasurementBase)MeasurementBases.MeasurementBaseX.Clone();
			c.MeasurementBases.MeasurementBaseY = MeasurementBases.MeasurementBaseY == null ? null : (CMeasurementBase)MeasurementBases.MeasurementBaseY.Clone();
			c.MeasurementBases.MeasurementBaseD = MeasurementBases.MeasurementBaseD == null ? null : (CMeasurementBase)MeasurementBases.MeasurementBaseD.Clone();
			c.bytVersionKey = this.bytVersionKey;
			c.RotationAngle = this.dblRotationAngle;
			c.Radius = this.dblRadius;
			c.StepCountX = this.shtStepCountX;
			c.StepCountXREF = this.shtStepCountXREF;
			c.StepDistanceX = this.dblStepDistanceX;
			c.StepDistanceXREF = this.dblStepDistanceXREF;
			c.StepDensityX = this.bytStepDensityX;
			c.StepCountY = this.shtStepCountY;
			c.StepCountYREF = this.shtStepCountYREF;
			c.StepDistanceY = this.dblStepDistanceY;
			c.StepDistanceYREF = this.dblStepDistanceYREF;
			c.bytStepDensityY = this.bytStepDensityY;
			c.StepCountZ = this.shtStepCountZ;
			c.StepCountZREF = this.shtStepCountZREF;
			c.StepDistanceZ = this.dblStepDistanceZ;
			c.StepDistanceZREF = this.dblStepDistanceZREF;
			c.StepDensityZ = this.bytStepDensityZ;
			c.InclinationDirectionZ = this.inclinationDirectionZ;
			c.rotationAngleFixed = this.rotationAngleFixed;
			c.StepCountDiagonal = this.shtStepCountDiagonal;
			c.StepDistanceDiagonal = this.dblStepDistanceDiagonal;
			c.NumberOfRotations = this.shtNumberOfRotations;
			c.rotationDirection = rotationDirection;
			c.StartPosition = this.shtStartPosition;
			c.Tolerance = this.dblTolerance;
			c.CanDrawSineFit = this.blnCanDrawSineFit;
			c.Margin = (CMargin)margin.Clone();
			c.MeasureLongitudinalLine = blnMeasureLongitudinalLine;
			c.MeasureTwist = blnMeasureTwist;
			c.ShowGridProposal = strShowGridProposal;
			c.UseBesselPoints = blnUseBesselPoints;
			c.ConnectPoints = this.blnConnectPoints;
			c.MeasureSubfiguresFirst = this.blnMeasureSubfiguresFirst;
			c.IsConnectionFigure = this.blnIsConnectionFigure;
			c.ShowGridProposal = this.strShowGridProposal;
			c.UseBesselPoints = this.blnUseBesselPoints;
			c.DistanceCenteredBetweenSupportPoints = this.dblDistanceCenteredBetweenSupportPoints;
			c.ObjectLength = this.dblObjectLength;
			c.ObjectWidth = this.dblObjectWidth;
			c.ObjectHeight = this.dblObjectHeight;
			c.ChangeOfLocation = this.ChangeOfLocation;
			c.TwistSymmetry = this.twistSymmetry;
			c.TwistSymmetryRadial = this.twistSymmetryRadial;
			c.ReferenceLinePosition = this.referenceLinePosition;
			c.ViewMode3D = this.viewMode3D;
			c.FirstStepReferenceAngles = (CFirstReferenceAngles)FirstStepReferenceAngles.Clone();
			c.IsFirstFigure = IsFirstFigure;
			c.IsLastFigure = IsLastFigure;
			c.IsFocused = this.blnIsFocused;
			// IsMeasuring is forced to false so the copy never starts out as if a measurement were
			// running. IsMeasured keeps the source's value.
			c.IsMeasuring = false;
			c.IsMeasured = this.blnIsMeasured;
			c.CanDisableSteps = CanDisableSteps;
			c.IsFrameDeviceNeeded = this.blnIsFrameDeviceNeeded;
			c.IsAutoArranging = this.blnIsAutoArranging;
			// Image.Clone gives the copy its own image, and a missing image stays null. Dispose
			// below disposes imgLayoutImage, so disposing one figure leaves the other's image
			// usable.
			c.LayoutImage = (System.Drawing.Image)(this.imgLayoutImage == null ? null : this.imgLayoutImage.Clone());
			// Both timestamps take the moment of cloning rather than the source's times. They come
			// from two separate DateTime.Now calls.
			c.DateTimeBegin = DateTime.Now;
			c.DateTimeEnd = DateTime.Now;
			c.ScalaXPosition = scalaXPosition;
			c.ScalaYPosition = scalaYPosition;
			c.ScalaZPosition = scalaZPosition;
			c.AssessmentScalaXPosition = assessmentScalaXPosition;
			c.AssessmentScalaYPosition = assessmentScalaYPosition;
			c.AssessmentScalaZPosition = assessmentScalaZPosition;
			c.HasMainScalaPerFigure = this.blnHasMainScalaPerFigure;
			c.HasAssessmentScalaPerFigure = this.blnHasAssessmentScalaPerFigure;
			c.DrawPointValues = this.blnDrawPointValues;
			c.InstrumentAngularError = this.dblInstrumentAngularError;
			c.InstrumentParalelismError = this.dblInstrumentParalelismError;
			c.StandardDeviationAngularError = this.dblStandardDeviationAngularError;
			c.IsStandardDeviationAngularErrorCalculated = this.blnIsStandardDeviationAngularErrorCalculated;
			c.StandardDeviationParallelismError = this.dblStandardDeviationParallelismError;
			c.IsStandardDeviationParallelismErrorCalculated = this.blnIsStandardDeviationParallelismErrorCalculated;
			c.StandardDeviationHeightDifferenceArray = this.arrStandardDeviationHeightDifference;
			c.IsStandardDeviationHeightDifferenceCalculatedArray = this.arrIsStandardDeviationHeightDifferenceCalculated;
			c.HeightDifferenceArray = this.arrHeightDifference;
			c.HeightDifferenceWithoutRefArray = this.arrHeightDifferenceWithoutRef;
			c.HeightDifferenceOnlyRefArray = this.arrHeightDifferenceOnlyRef;
			c.AngleType = this.angleType;
			c.ShowResultWithReference = this.blnShowResultWithReference;
			c.WithoutRefFigure = this.WithoutRefFigure;
			c.OnlyRefFigure = this.OnlyRefFigure;
			// Each line is cloned and pointed at the copy through SetParentFigure before it is
			// added, so the cloned lines refer back to c and not to the source.
			foreach (CLine line in this.lstLines) {
				CLine l2 = (CLine)line.Clone();
				l2.SetParentFigure(c);
				c.Lines.Add(l2);
			}
			// Child figures are cloned recursively with c as their parent, in the source's order.
			// The assessment loop below relies on that order when it maps chained figures by
			// index.
			foreach (CFigure childFigure in this.lstChildFigures) {
				c.ChildFigures.Add(childFigure.Clone(objParentMeasurement, c, false));
			}
			// The assessment list is emptied first so only the rebuilt assessments remain on the
			// copy.
			c.Assessments.Clear();
			foreach (CAssessment a in this.lstAssessments) {
				CAssessment a2 = new CAssessment(a.AssessmentName, a.AssessmentType, a.MeasurementDirection, a.Image);
				a2.LineType = a.LineType;
				a2.ApplyToFigure = a.ApplyToFigure;
				a2.OnlyDeviationCalculation = a.OnlyDeviationCalculation;
				a2.ParentFigure = c;
				foreach (var chainedFigure in a.ChainedFigures) {
					// Chained figures are remapped by position. A chained figure at index 2 of the
					// source's children maps to c.ChildFigures[2]. A chained figure that is not
					// among the source's children gives -1 and is dropped. An index beyond the
					// copy's child count is skipped by the bound check.
					int idx = this.lstChildFigures.IndexOf(chainedFigure);
					if (idx >= 0 && idx < c.ChildFigures.Count) {
						a2.ChainedFigures.Add(c.ChildFigures[idx]);
					}
				}
				c.Assessments.Add(a2);
			}
			// Connection measurements are rebuilt with c as owner and with cloned endpoints, after
			// any existing entries on the copy are cleared.
			c.ConnectionMeasurements.Clear();
			foreach (var connectionMeasurement in lstConnectionMeasurements) {
				CConnectionMeasurement l2 = new CConnectionMeasurement(c, (CPoint3DEx)connectionMeasurement.Point1.Clone(), (CPoint3DEx)connectionMeasurement.Point2.Clone());
				c.ConnectionMeasurements.Add(l2);
			}
			c.FigureDevices = new CFigureDeviceList();
			c.FigureDevices = this.lstFigureDevices.Clone();
			// The cloned device list is pointed at the copy, so its devices refer to the new
			// figure rather than the source.
			c.FigureDevices.Figure = c;
			// Complex figures regenerate their structure with CreateFigure. The size, bounds and
			// object calculations and InitializeObject run only after all copied state, lines and
			// children are in place.
			if (c.IsComplexFigure) {
				c.CreateFigure();
			}
			c.CalculateFigureSize();
			c.CalculateFigureBounds();
			c.CalculateObjectSize();
			c.InitializeObject();
			// These two fields are written after InitializeObject, so the copy ends with the
			// source's assessment method and mode whatever the initialisation set before.
			c.assessmentMethod = this.assessmentMethod;
			c.assessmentMode = this.assessmentMode;
			var steps = c.Lines.SelectMany(ln => ln.Steps).ToList();
			var angles = steps.SelectMany(stp => stp.StepAngles).ToList();
			return c;
		}

        protected System.Drawing.Image GetAssessmentMethodImage()
        {
            // The current assessment method is mapped to its result icon from the project
            // resources. Any method without a case returns null, so callers must cope with a
            // missing image.
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Absolute:
                    return Calsaria.Mts.Measurement.Properties.Resources.img_result_absolute_32;
                case enmAssessmentMethod.Endpoint:
                    return Calsaria.Mts.Measurement.Properties.Resources.img_result_end_point_32;
                case enmAssessmentMethod.ISO1101:
                    return Calsaria.Mts.Measurement.Properties.Resources.img_result_iso1101_32;
                case enmAssessmentMethod.LinearRegression:
                    return Calsaria.Mts.Measurement.Properties.Resources.img_result_linear_regression_32;
                default:
                    return null;
            }
        }

		/// <summary>
		/// Liefert ein String, der das Objekt beschreibt.
		/// </summary>
		/// <returns>Beschrieb</returns>
		public override String ToString() {
			// The figure name describes the object in lists and debug output; if the name is null,
			// so is the result.
			return strFigureName;
		}

		/// <summary>
		/// Gibt die von Calsaria.Mts.Measurement.CFigure belegten Ressourcen frei.
		/// </summary>
		public override void Dispose() {
			// The device list is cleared and each line disposed before the sound player and layout
			// image are released.
			lstFigureDevices.Clear();
			foreach (CLine ln in this.Lines) {
				ln.Dispose();
			}
			this.objSoundPlayer.Dispose();
			if (this.imgLayoutImage != null) {
				this.imgLayoutImage.Dispose();
				// The field is set to null after disposal, so a second Dispose skips the image
				// instead of disposing it again.
				this.imgLayoutImage = null;
			}
			GC.Collect();
			// The base class is disposed last, after the figure's own resources are released.
			base.Dispose();
		}
	}
}
