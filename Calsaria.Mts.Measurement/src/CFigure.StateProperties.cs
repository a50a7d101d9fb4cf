/*
 * Exposes a figure's state as properties that the Browsable(false) attribute hides from property
 * grids. Line and step queries are recomputed from lstLines on every read, so they reflect the
 * current measuring state but scan the whole figure each time. Most other members are plain
 * accessors over backing fields declared elsewhere in the partial class. A few setters do more:
 * the focus and hover setters call an update method, and ViewMode3D and IsClosingErrorCorrectionOn
 * push their value down to child figures. Collection queries built with FindAll return new lists,
 * while Lines and the point lists hand out the stored list itself.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Windows;
using System.IO.Ports;
using System.Data.SqlTypes;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Media3D;
using Microsoft.Win32;
using System.Data.SqlServerCe;
using System.Windows.Resources;
using System.Windows.Threading;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;
using static Calsaria.Mts.Measurement.CFigure;

namespace Calsaria.Mts.Measurement
{
	#region CFigure

	public abstract partial class CFigure : CDatabase
	{
		#region Properties

		/// <summary>
		/// Abs() folds the negative direction into PosY, so a line measured in either Y direction
		/// counts; LastOrDefault gives the line latest in list order, or null when no line runs
		/// along Y. LastLineZ and LastLineD work the same way.
		/// </summary>
		[Browsable(false)]
		public CLine LastLineY => lstLines.LastOrDefault(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);
		[Browsable(false)]
		public CLine LastLineZ => lstLines.LastOrDefault(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ);
		[Browsable(false)]
		public CLine LastLineD => lstLines.LastOrDefault(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal);
		/// <summary>
		/// Returns null when the first line has no steps, instead of indexing into an empty list.
		/// </summary>
		[Browsable(false)]
		public CStep FirstStep => FirstLine.Steps.Count > 0 ? FirstLine.Steps[0] : null;
		/// <summary>
		/// Unlike FirstStep, there is no empty check. LastLine must hold at least one step, because
		/// Count - 1 would be -1 and the indexer would throw ArgumentOutOfRangeException.
		/// </summary>
		[Browsable(false)]
		public CStep LastStep => LastLine.Steps[LastLine.Steps.Count - 1];
		/// <summary>
		/// Returns the stored list by reference, so adding or removing lines through it changes the
		/// figure. Assigning a new list redirects every derived query in this class to that list.
		/// </summary>
		[Browsable(false)]
		public List<CLine> Lines { get => lstLines; set => lstLines = value; }
		/// <summary>
		/// FindAll builds a new list on each read, so changes to the returned list never reach
		/// lstLines. The lines themselves are shared objects, though, so edits to a line do reach
		/// the figure. TransversalLines and VerticalLines follow the same pattern for Y and Z.
		/// </summary>
		[Browsable(false)]
		public List<CLine> LongitudinalLines { get { return lstLines.FindAll(line => line.MeasurementDirection.IsX()); } }
		[Browsable(false)]
		public List<CLine> TransversalLines { get { return lstLines.FindAll(line => line.MeasurementDirection.IsY()); } }
		[Browsable(false)]
		public List<CLine> VerticalLines { get { return lstLines.FindAll(line => line.MeasurementDirection.IsZ()); } }
		[Browsable(false)]		
		public CLine CurrentMeasuringLine => objCurrentMeasuringLine;
		/// <summary>
		/// Reads through the Lines property and uses FindLast, so it returns the measured line that
		/// comes latest in list order, or null if no line is measured yet.
		/// </summary>
		[Browsable(false)]
		public CLine LastMeasuredLine => Lines.FindLast(line => line.IsMeasured);
		[Browsable(false)]
		public CLine FirstNotMeasuredLine => Lines.FirstOrDefault(line => !line.IsMeasured);
		[Browsable(false)]
		public CLine SelectedLine => Lines.FirstOrDefault(line => line.IsSelected);
		/// <summary>
		/// Filters on Direction rather than MeasurementDirection, unlike TransversalLines. A line
		/// can therefore be in one result and not the other. Returns the first match, or null.
		/// </summary>
		[Browsable(false)]
		public CLine SelectedTransversalLine => Lines.FirstOrDefault(l => (l.Direction == enmDirection.Transversal) && l.IsSelected);
		/// <summary>
		/// Drops make-up lines first, then flattens the rest into one step list and keeps steps
		/// that are neither measured nor disabled. Example: a make-up line with 3 steps is skipped
		/// entirely; a normal line with 4 steps, one measured and one disabled, contributes 2
		/// steps.
		/// </summary>
		[Browsable(false)]
		public List<CStep> NotMeasuredSteps => lstLines.FindAll(ln => !ln.LineType.IsMakeUpLine()).SelectMany(s => s.Steps).ToList().FindAll(s=>!s.IsMeasured && !s.IsDisabled);
		/// <summary>
		/// Counts enabled steps on visible lines, whether measured or not. Example: a visible line
		/// with 5 steps, one of them disabled, plus a hidden line with 3 steps gives 4. Subclasses
		/// may override the count.
		/// </summary>
		[Browsable(false)]
		public virtual int StepCountTotal => Lines.FindAll(l => l.IsVisible).Sum(line => line.Steps.FindAll(stp => !stp.IsDisabled).Count);
		/// <summary>
		/// Read-only here; strLastError is written elsewhere in the class.
		/// </summary>
		[Browsable(false)]
		public string LastError { get { return strLastError; } }
		[Browsable(false)]
		public double InstrumentAngularError { get => dblInstrumentAngularError; set => dblInstrumentAngularError = value; }
		[Browsable(false)]
		public double InstrumentParalelismError { get => dblInstrumentParalelismError; set => dblInstrumentParalelismError = value; }
		[Browsable(false)]
		public double StandardDeviationAngularError { get => dblStandardDeviationAngularError; set => dblStandardDeviationAngularError = value; }
		[Browsable(false)]
		public double StandardDeviationParallelismError { get => dblStandardDeviationParallelismError; set => dblStandardDeviationParallelismError = value; }
		/// <summary>
		/// The 2D arrays in this group are handed out and stored by reference, so writing into a
		/// returned array changes the figure's data directly.
		/// </summary>
		[Browsable(false)]
		public double[,] StandardDeviationHeightDifferenceArray {get => arrStandardDeviationHeightDifference; set => arrStandardDeviationHeightDifference = value;}
		[Browsable(false)]
		public double[,] HeightDifferenceArray { get => arrHeightDifference; set { arrHeightDifference = value; } }
		[Browsable(false)]
		public double[,] HeightDifferenceWithoutRefArray {get => arrHeightDifferenceWithoutRef; set => arrHeightDifferenceWithoutRef = value;}
		[Browsable(false)]
		public double[,] HeightDifferenceOnlyRefArray { get => arrHeightDifferenceOnlyRef; set => arrHeightDifferenceOnlyRef = value; }
		/// <summary>
		/// The list is returned by reference even though there is no setter, so callers can still
		/// add or remove entries.
		/// </summary>
		[Browsable(false)]
		// The connection lines shown in the 3D view
		public List<string> ConnectionLineChains => lstConnectionLineChains;
		[Browsable(false)]
		public bool HasConnectionFigureDevice { get => blnHasConnectionFigureDevice; set => blnHasConnectionFigureDevice = value; }

		/// <summary>
		/// Sweep and the three SweepDirection flags are independent booleans; nothing in this part
		/// combines them or checks them against each other.
		/// </summary>
		[Browsable(false)]
		// Somewhere in a figure, a single line, or a step, we have to know if a sweep has to be used.
		// This is needed in the recount of all step positions.
		public bool Sweep { get => blnSweep; set => blnSweep = value; }
		[Browsable(false)]
		// Somewhere in a figure, a single line, or a step, we have to know if a sweep has to be used.
		// This is needed in the recount of all step positions.
		public bool SweepDirectionX { get => blnSweepDirectionX; set => blnSweepDirectionX = value; }
		[Browsable(false)]
		// Somewhere in a figure, a single line, or a step, we have to know if a sweep has to be used.
		// This is needed in the recount of all step positions.
		public bool SweepDirectionY { get => blnSweepDirectionY; set => blnSweepDirectionY = value; }
		[Browsable(false)]
		// Somewhere in a figure, a single line, or a step, we have to know if a sweep has to be used.
		// This is needed in the recount of all step positions.
		public bool SweepDirectionD { get => blnSweepDirectionD; set => blnSweepDirectionD = value; }
		[Browsable(false)]
		// Cut it off between first and last step, or use it overall (like with straightness)
		public bool OverallSweep { get => blnOverallSweep; set => blnOverallSweep = value; }
		[Browsable(false)]
		public double SweepHeight { get => dblSweepHeight; set => dblSweepHeight = value; }
		[Browsable(false)]
		public double SweepInterval { get => dblSweepInterval; set => dblSweepInterval = value; }
		/// <summary>
		/// Each entry pairs a string with a measurement direction; the list is stored by reference.
		/// </summary>
		[Browsable(false)]
		public List<Tuple<string, enmMeasurementDirection>> SweepLines { get => lstSweepLines; set => lstSweepLines = value; }
		/// <summary>
		/// The point lists in this group are plain reference accessors: a setter swaps the whole
		/// list, and a getter exposes the stored one.
		/// </summary>
		[Browsable(false)]
		public List<CPoint3DEx> FirstPoints { get => lstFirstPoints; set => lstFirstPoints = value; }
		[Browsable(false)]
		public List<CPoint3DEx> SecondPoints { get => lstSecondPoints; set => lstSecondPoints = value; }
		[Browsable(false)]
		public List<CPoint3DEx> SinePoints { get => lstSinePoints; set => lstSinePoints = value; }
		[Browsable(false)]
		public List<CPoint3DEx> DeviationPoints { get => lstDeviationPoints; set => lstDeviationPoints = value; }
		[Browsable(false)]
		public List<CPoint3DEx> WobbleDifferences { get => lstWobbleDifferences; set => lstWobbleDifferences = value; }
		[Browsable(false)]
		public double MaxWobble { get => dblMaxWobble; set => dblMaxWobble = value; }
		[Browsable(false)]
		public double SineOffset { get => dblSineOffset; set => dblSineOffset = value; }
		[Browsable(false)]
		public bool ShowMeasurement { get => blnShowMeasurement; set => blnShowMeasurement = value; }
		[Browsable(false)]
		public bool ShowSineFit { get => blnShowSineFit; set => blnShowSineFit = value; }
		[Browsable(false)]
		public bool ShowWobble { get => blnShowWobble; set => blnShowWobble = value; }
		[Browsable(false)]
		public bool CanDrawSineFit { get => blnCanDrawSineFit; set => blnCanDrawSineFit = value; }
		/// <summary>
		/// Builds a new CFigureHelper around this figure on every read. Any state a helper keeps is
		/// lost on the next read unless the caller holds on to that instance.
		/// </summary>
		[Browsable(false)]
		public CFigureHelper FigureHelper => new CFigureHelper(this);
		[Browsable(false)]
		public bool CanMeasureAbsolut { get; set; }
		[Browsable(false)]
		public bool IsSaved { get; set; }
		[Browsable(false)]
		public bool IsFirstFigure { get; set; }
		[Browsable(false)]
		public bool IsLastFigure { get; set; }
		[Browsable(false)]
		public bool IsGeometryMeasurement => blnIsGeometryMeasurement;
		[Browsable(false)]
		public bool IsFrameDeviceNeeded { get => blnIsFrameDeviceNeeded; set => blnIsFrameDeviceNeeded = value; }
		[Browsable(false)]
		public bool IsReversalMeasurementPerformed { get; set; }
		[Browsable(false)]
		public bool IsInstrumentAngularErrorSet { get; set; }
		[Browsable(false)]
		public bool IsInstrumentParalelismErrorSet { get; set; }
		/// <summary>
		/// The field is stored before SetFocus runs, so SetFocus sees the new value. It also runs
		/// when the assigned value equals the old one. IsSubFocused and IsMouseHoovered follow the
		/// same store-then-update order.
		/// </summary>
		[Browsable(false)]
		public bool IsFocused { get { return blnIsFocused; } set { blnIsFocused = value; SetFocus(); } }
		[Browsable(false)]
		public bool IsSubFocused { get { return blnIsSubFocused; } set { blnIsSubFocused = value; SetSubFocus(); } }
		[Browsable(false)]
		public bool IsMouseHoovered { get { return blnIsMouseHoovered; } set { blnIsMouseHoovered = value; SetMouseHoovered(); } }
		[Browsable(false)]
		public bool IsMeasuring { get; set; }
		[Browsable(false)]
		public bool IsMeasured { get => blnIsMeasured; set => blnIsMeasured = value; }
		[Browsable(false)]
		public bool IsSelected { get; set; }
		[Browsable(false)]
		public bool IsVisible { get => blnIsVisible; set => blnIsVisible = value; }
		[Browsable(false)]
		public bool IsReferenceFigure { get; set; }
		/// <summary>
		/// Short name of the figure, the same as FigureName.
		/// </summary>
		[Browsable(false)]
		public string Name => FigureName;
		/// <summary>
		/// Sub-figures with measure points of their own; connection figures only link them.
		/// </summary>
		[Browsable(false)]
		public bool IsPenetrableFigure => !IsConnectionFigure;
		/// <summary>
		/// The values of every measure point are shown while the figure shows its measurement.
		/// </summary>
		[Browsable(false)]
		public bool IsEveryMeasurePointVisible => ShowMeasurement;
		/// <summary>
		/// Entry of this figure at the start or the end of a connection line chain: the chains list
		/// figure names, comma separated.
		/// </summary>
		[Browsable(false)]
		public string ConnectionLineChainFirst => FigureName;
		/// <summary>
		/// Returns FigureName, the same value as ConnectionLineChainFirst, so a figure is named
		/// identically at either end of a chain.
		/// </summary>
		[Browsable(false)]
		public string ConnectionLineChainLast => FigureName;
		/// <summary>
		/// Both conditions must hold: a figure typed ComplexFigure but with no children yet is
		/// false, and so is a figure with children but another type.
		/// </summary>
		[Browsable(false)]
		public bool IsComplexFigure => ChildFigures.Count > 0 && figureType == enmFigureType.ComplexFigure;
		/// <summary>
		/// Child status depends only on the parent reference being set, not on membership in any
		/// parent's child list.
		/// </summary>
		[Browsable(false)]
		public bool IsChildFigure => objParentFigure != null;
		/// <summary>
		/// The setter writes each child's backing field directly rather than going through the
		/// child's property. The value therefore reaches direct children only and does not cascade
		/// further.
		/// </summary>
		[Browsable(false)]
		public bool IsClosingErrorCorrectionOn { get { return blnIsClosingErrorOn; } set { blnIsClosingErrorOn = value; foreach (CFigure child in lstChildFigures) child.blnIsClosingErrorOn = value; } }
		[Browsable(false)]
		public bool IsAutoArranging { get => blnIsAutoArranging; set => blnIsAutoArranging = value; }
		/// <summary>
		/// Always false when CanDisableSteps is off, even if some steps are marked disabled.
		/// Otherwise true as soon as any step on any line is disabled.
		/// </summary>
		[Browsable(false)]
		public bool IsPartial => CanDisableSteps && lstLines.SelectMany(ln => ln.Steps).ToList().FindAll(stp => stp.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool RedrawOnAssessmentChange {get => blnRedrawOnAssessmentChange; set => blnRedrawOnAssessmentChange = value;}
		[Browsable(false)]
		public bool DrawOnlyMeasuringSubfigure => blnDrawOnlyMeasuringSubfigure;
		[Browsable(false)]
		public bool DrawPointValues { get => blnDrawPointValues; set => blnDrawPointValues = value; }
		[Browsable(false)]
		public bool UseGlobalReference { get => blnUseGlobalReference; set => blnUseGlobalReference = value; }
		[Browsable(false)]
		public enmScalaPosition ScalaXPosition { get => scalaXPosition; set => scalaXPosition = value; }
		[Browsable(false)]
		public enmScalaPosition ScalaYPosition { get => scalaYPosition; set => scalaYPosition = value; }
		[Browsable(false)]
		public enmScalaPosition ScalaZPosition { get => scalaZPosition; set => scalaZPosition = value; }
		[Browsable(false)]
		public enmScalaPosition AssessmentScalaXPosition { get => assessmentScalaXPosition; set => assessmentScalaXPosition = value; }
		[Browsable(false)]
		public enmScalaPosition AssessmentScalaYPosition { get => assessmentScalaYPosition; set => assessmentScalaYPosition = value; }
		[Browsable(false)]
		public enmScalaPosition AssessmentScalaZPosition { get => assessmentScalaZPosition; set => assessmentScalaZPosition = value; }
		[Browsable(false)]
		public bool HasMainScalaPerFigure { get => blnHasMainScalaPerFigure; set => blnHasMainScalaPerFigure = value; }
		[Browsable(false)]
		public bool HasAssessmentScalaPerFigure { get => blnHasAssessmentScalaPerFigure; set => blnHasAssessmentScalaPerFigure = value; }
		[Browsable(false)]
		public bool CanDisableSteps { get; set; }
		[Browsable(false)]
		public bool CanChangeReference { get; set; }
		[Browsable(false)]
		// Can the density be influenced
		public bool HasStepDensityLongitudinal => blnHasStepDensityLongitudinal;
		[Browsable(false)]
		// Can the density be influenced
		public bool HasStepDensityTransversal => blnHasStepDensityTransversal;
		[Browsable(false)]
		public bool HasAlignmentHelp { get => blnHasAlignmentHelp; set => blnHasAlignmentHelp = value; }
		[Browsable(false)]
		public bool HasTwist => blnHasTwist;

		[Browsable(false)]
		public bool HasFigureProposal => blnHasFigureProposal;

		[Browsable(false)]
		public bool HasInstrumentAngularError { get => blnHasInstrumentAngularError; set => blnHasInstrumentAngularError = value; }

		[Browsable(false)]
		public bool HasSingleLineAssessment => blnHasSingleLineAssessment;
		/// <summary>
		/// Tests each step's DeviceDirection, not the line's MeasurementDirection, and skips
		/// disabled steps. It flattens every step on each read. The Y, Z, D, C and R variants
		/// repeat this with their own direction test.
		/// </summary>
		[Browsable(false)]
		public bool HasDeviceStepsX => lstLines.SelectMany(l => l.Steps).ToList().FindAll(s => s.DeviceDirection.IsX() && !s.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool HasDeviceStepsY => lstLines.SelectMany(l => l.Steps).ToList().FindAll(s => s.DeviceDirection.IsY() && !s.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool HasDeviceStepsZ => lstLines.SelectMany(l => l.Steps).ToList().FindAll(s => s.DeviceDirection.IsZ() && !s.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool HasDeviceStepsD => lstLines.SelectMany(l => l.Steps).ToList().FindAll(s => s.DeviceDirection.IsD() && !s.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool HasDeviceStepsC => lstLines.SelectMany(l => l.Steps).ToList().FindAll(s => s.DeviceDirection.IsC() && !s.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool HasDeviceStepsR => lstLines.SelectMany(l => l.Steps).ToList().FindAll(s => s.DeviceDirection.IsR() && !s.IsDisabled).Count > 0;
		[Browsable(false)]
		public bool HasClosingErrorCorrection { get; set; }
		[Browsable(false)]
		// Does the assessment include heights?
		public bool HasColoredHeights => blnHasColoredHeights;

		/// <summary>
		/// A nonzero own angle is enough. When the own angle is exactly zero, the result comes from
		/// direct children: true if any child has a nonzero RotationAngle or a circular figure
		/// type. Example: a rotation angle of 0 with one circular child gives true.
		/// </summary>
		[Browsable(false)]
		public virtual bool HasRotation { get { if (dblRotationAngle == 0) return (lstChildFigures.FindAll(f => f.RotationAngle != 0 || f.FigureType.IsCircular())).Count > 0; else return true; } }
		[Browsable(false)]
		public virtual bool UseGridProposal { get => blnUseGridProposal; set => blnUseGridProposal = value; }
		[Browsable(false)]
		public virtual bool IsFigureMerged { get => blnIsFigureMerged; set => blnIsFigureMerged = value; }
		[Browsable(false)]
		public virtual bool IsFigureCompared { get => blnIsFigureCompared; set => blnIsFigureCompared = value; }
		[Browsable(false)]
		public virtual bool IsSecondFigure { get => blnIsSecondFigure; set => blnIsSecondFigure = value; }

		[Browsable(false)]
		public virtual double MaxDeviationManualAssessment { get => dblMaxDeviationManualAsessment; set => dblMaxDeviationManualAsessment = value; }
		[Browsable(false)]
		// First point for max deviation
		public virtual CPoint3DEx MaxDeviationPointF1 { get => ptMaxDeviationPointF1; set => ptMaxDeviationPointF1 = value; }
		[Browsable(false)]
		// Second point for max deviation
		public virtual CPoint3DEx MaxDeviationPointF2 { get => ptMaxDeviationPointF2; set => ptMaxDeviationPointF2 = value; }
		[Browsable(false)]
		public virtual bool IsYawLineSelected { get => blnIsYawLineSelected; set => blnIsYawLineSelected = value; }
		[Browsable(false)]
		public virtual enmMaxDeviationDirection ManualFitMaxDeviationDirection { get => enmManualFitMaxDeviationDirection; set => enmManualFitMaxDeviationDirection = value; }
		[Browsable(false)]
		public virtual short StepNumberForScan { get =>stepNumberForScan; set => stepNumberForScan = value; }
		[Browsable(false)]
		public virtual List<Tuple<CPoint3DEx, CPoint3DEx>> SegmentPoints {get=> lstSegmentPoints; set=> lstSegmentPoints = value;}
		[Browsable(false)]
		public virtual List<enmMeasurementDirection> InclinationDirectionSegmentPoints {get => lstInclinationDirectionSegmentPoints;set => lstInclinationDirectionSegmentPoints = value;}
		[Browsable(false)]
		public virtual bool IsStandardDeviationAngularErrorCalculated { get => blnIsStandardDeviationAngularErrorCalculated; set => blnIsStandardDeviationAngularErrorCalculated = value; }
		[Browsable(false)]
		public virtual bool IsStandardDeviationParallelismErrorCalculated { get => blnIsStandardDeviationParallelismErrorCalculated; set => blnIsStandardDeviationParallelismErrorCalculated = value; }
		[Browsable(false)]
		public virtual bool[,] IsStandardDeviationHeightDifferenceCalculatedArray { get => arrIsStandardDeviationHeightDifferenceCalculated; set => arrIsStandardDeviationHeightDifferenceCalculated = value; }
		/// <summary>
		/// A connection figure is not penetrable, because IsPenetrableFigure is defined as the
		/// negation of this flag.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsConnectionFigure { get => blnIsConnectionFigure; set => blnIsConnectionFigure = value; }
		[Browsable(false)]
		public virtual bool DeleteFigure { get => blnDeleteFigure; set => blnDeleteFigure = value; }
		[Browsable(false)]
		public virtual enmAngleType AngleType { get => angleType; set => angleType = value; }
		/// <summary>
		/// OnlyRefFigure and WithoutRefFigure hold references to other figure objects, not copies.
		/// </summary>
		[Browsable(false)]
		public virtual CFigure OnlyRefFigure { get => figOnlyRefFigure; set => figOnlyRefFigure = value; }
		[Browsable(false)]
		public virtual CFigure WithoutRefFigure { get => figWithoutRefFigure; set => figWithoutRefFigure = value; }
		[Browsable(false)]
		public virtual bool ShowResultWithReference { get => blnShowResultWithReference; set => blnShowResultWithReference = value; }

		[Browsable(false)]
		public virtual bool IsCalculatingAssessmentsMainFigure { get => blnIsCalculatingAssessmentsMainFigure; set => blnIsCalculatingAssessmentsMainFigure = value; }
		/// <summary>
		/// Read-only here, while the AssessmentMethods list has a setter; changing the list does
		/// not change this value.
		/// </summary>
		[Browsable(false)]
		public enmAssessmentMethod AssessmentMethod => assessmentMethod;
		[Browsable(false)]
		public enmAssessmentMode AssessmentMode { get => assessmentMode; set => assessmentMode = value; }
		/// <summary>
		/// The setter recurses through each child's own ViewMode3D property, so the mode reaches
		/// every descendant, not just direct children.
		/// </summary>
		[Browsable(false)]
		public enmViewMode3D ViewMode3D
		{
			get => viewMode3D;
			set
			{
				// Stored before the loop, so this figure already holds the new mode while its
				// children are being updated.
				viewMode3D = value;
				foreach (CFigure figure in lstChildFigures)
					figure.ViewMode3D = value;
			}
		}
		[Browsable(false)]
		public List<enmAssessmentMethod> AssessmentMethods { get => lstAssessmentMethods; set => lstAssessmentMethods = value; }
		[Browsable(false)]
		public List<enmAssessmentMode> AssessmentModes => lstAssessmentModes;
		[Browsable(false)]
		public List<enmViewMode3D> ViewModes3D => lstViewModes3D;
		[Browsable(false)]
		public List<CAssessment> Assessments => lstAssessments;
		/// <summary>
		/// Calls GetResultDisplayProps on every read, so each access recomputes the result instead
		/// of returning a cached list.
		/// </summary>
		[Browsable(false)]
		public List<CFigureResultDisplayProps> ResultDisplayProps => GetResultDisplayProps();
		[Browsable(false)]
		public CMeasurement ParentMeasurement { get => objParentMeasurement; set => objParentMeasurement = value; }
		/// <summary>
		/// Vector3D is a struct, so reading and writing it copies the value.
		/// </summary>
		[Browsable(false)]
		public Vector3D CameraDirection { get => vctCameraDirection; set => vctCameraDirection = value; }
		[Browsable(false)]
		public CFirstReferenceAngles FirstStepReferenceAngles { get => ptFirstStepReferenceAngles; set => ptFirstStepReferenceAngles = value; }
		/// <summary>
		/// The WPF 3D visual for this figure; nothing in this part creates or assigns it.
		/// </summary>
		[Browsable(false)]
		public System.Windows.Media.Media3D.ModelVisual3D UIElement { get; set; }

		/// <summary>AlignmentPoint1 of figure</summary>
		[Browsable(false)]
		public int AlignmentHelpStep1 { get; set; }
		/// <summary>AlignmentPoint2 of figure</summary>
		[Browsable(false)]
		public int AlignmentHelpStep2 { get; set; }
		#endregion
	}
	#endregion
}
