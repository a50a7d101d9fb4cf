/*
 * Builds a squareness figure from two lines in the XZ plane: a reference line along +X and a
 * second line measured along -Z. The straightness values of both lines are added to an assessment.
 * CFigSquareness holds the shared setup, decides which axis settings show in the property grid,
 * and does the straightness calculations. Its Create factories choose the outer-angle or
 * inner-angle subclass from the reference line position. Each subclass sets its scale positions in
 * InitializeObject and lays out its two lines in CreateFigure. The straightness searches find
 * lines by type and direction, so those values in CreateFigure must match the searches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Shared base of both squareness layouts; the property overrides below only change Browsable,
    /// so they decide what the property grid shows and keep the base behaviour unchanged.
    /// </summary>
    public class CFigSquareness : CFigure
    {
        /// <summary>
        /// IsAbsolute stays visible so the user can switch between absolute and relative display
        /// for this figure.
        /// </summary>
        [Browsable(true)]
        public override bool IsAbsolute
        {
            get { return base.IsAbsolute; }
            set { base.IsAbsolute = value; }
        }

        [Browsable(false)]
        public override bool ConnectPoints
        {
            get { return base.ConnectPoints; }
            set { base.ConnectPoints = value; }
        }

        /// <summary>
        /// The Y step settings and Y devices are hidden because the figure has no Y properties
        /// (blnHasYProps is false); the second line is measured along Z instead.
        /// </summary>
        [Browsable(false)]
        public override Int16 StepCountY
        {
            get { return base.StepCountY; }
            set { base.StepCountY = value; }
        }

        [Browsable(false)]
        public override double StepDistanceY
        {
            get { return base.StepDistanceY; }
            set { base.StepDistanceY = value; }
        }

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get { return base.MeasurementDeviceY; }
            set { base.MeasurementDeviceY = value; }
        }

        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get { return base.ReferenceDeviceY; }
            set { base.ReferenceDeviceY = value; }
        }

        /// <summary>
        /// The Z step count and distance stay visible because they set the length of the second
        /// line and the height at which both lines are placed.
        /// </summary>
        [Browsable(true)]
        public override Int16 StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }

        [Browsable(true)]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }

        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }


        /// <summary>
        /// InitializeObject is virtual, so in a subclass this call already runs the subclass
        /// override, and the subclass constructor calls it again; every InitializeObject must
        /// therefore give the same result when it runs twice.
        /// </summary>
        public CFigSquareness(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// Same as the plain constructor, but the base class first fills the figure from the stored
        /// row and connection; InitializeObject then sets the fixed figure settings again on top of
        /// them.
        /// </summary>
        public CFigSquareness(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        /// <summary>
        /// Bei Objekterstellung aufzurufende Initialsierungsfunktion
        /// </summary>
        public override void InitializeObject()
        {

            #region allgemeine Eigenschaften
                       
            figureType = enmFigureType.Squareness;
            CanDisableSteps = false;
            CanChangeReference = true;
            // Only X and Z properties are on, which matches the Browsable overrides: X drives the
            // reference line and Z drives the second line.
            blnHasXProps = true;
            blnHasYProps = false;
            blnHasZProps = true;
            blnHasCircularProps = false;
            blnHasStepDensityLongitudinal = false;
            blnHasStepDensityTransversal = false;
            blnIsGeometryMeasurement = true;
            // Instrument angular error is switched on here, together with the geometry flag, for
            // every squareness layout.
            blnHasInstrumentAngularError = true;
            MeasurementBaseType = enmMeasurementBaseType.BlueLEVEL;      //bei den Rechtwinkligkeiten orientieren wir uns am 3D-Würfel (deswegen positive Y-Achse vom Vordergrund zum Hintergrund)
            // Line is the only assessment mode offered, so the user cannot choose any other mode
            // for this figure.
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };          // nur die Assessment-Methoden, die für die Figur zur Verfügung stehen
            
            // Figure Size ist für alle Rechtwinkligkeiten nicht einstellbar weil recheckige Diagon. Messung
            FigureSize.MakeBrowsable(false);

            #endregion
            
        }

        public static CFigSquareness Create(CMeasurement objMeasurement, enmReferenceLinePosition referenceLinePosition)
        {
            switch (referenceLinePosition)
            {
                case enmReferenceLinePosition.XToYPlainTop:
                case enmReferenceLinePosition.XToYPlainBottom:
                    return new CFigSquarenessOuterAngle(objMeasurement);

                case enmReferenceLinePosition.XToYPlainLeft:
                case enmReferenceLinePosition.XToYPlainRight:
                    return new CFigSquarenessInnerAngle(objMeasurement);
             }
                    
            // Any other reference line position gives null, so callers must check the result
            // before using it.
            return null;
        }

        /// <summary>
        /// Same mapping as the other Create, but the chosen subclass is filled from the stored row
        /// through its loading constructor.
        /// </summary>
        public static CFigSquareness Create(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn, enmReferenceLinePosition referenceLinePosition)
        {
            switch (referenceLinePosition)
            {
                case enmReferenceLinePosition.XToYPlainTop:
                case enmReferenceLinePosition.XToYPlainBottom:
                    return new CFigSquarenessOuterAngle(objMeasurement, dr, cn);

                case enmReferenceLinePosition.XToYPlainLeft:
                case enmReferenceLinePosition.XToYPlainRight:
                    return new CFigSquarenessInnerAngle(objMeasurement, dr, cn);
            }
            return null;
        }

        #region Hilfsfunktionen

        /// <summary>
        /// First converts each line to absolute values with the figure's angle type, then lets the
        /// base class finish; the lines must be converted before base.ToAbsolute runs.
        /// </summary>
        public override void ToAbsolute()
        {
            foreach (CLine objLine in lstLines)
            {
                // The first argument is an empty Nullable<bool> (HasValue is false), so only the
                // angle type is passed on with a value.
                objLine.ToAbsolute(new Nullable<bool>(), this.angleType);
            }

            base.ToAbsolute();
        }

        #endregion Hilfsfunktionen

        /// <summary>
        /// Berechnet den die Geradheitswerte der Pos X Achse für rechtwinklige Linien
        /// und setzt ihn nach der gewählten Methode auf "absolut", "endpoint", "linear" oder "circular"
        /// </summary>
        /// <param name="objAssessment">Die auszuwertende Vorgabe</param>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            CLine objLine = lstLines.FirstOrDefault(l => l.MeasurementDirection.ToDirection() == enmDirection.X && (l.LineType == enmLineType.ReferenceLine || l.LineType == enmLineType.SecondReferenceLine));

            // If no line matches, no assessment value is added, so the assessment gets no X entry
            // instead of a zero.
            if (objLine == null)
                return;

            if (!objAssessment.ApplyToFigure)
            {            // Wenn die Vorgabe nicht zur Auswertung auf dem Graph hinzugefügt wird, dann müssen wir eine Kopie der Linie auswerten
                // Working on a clone keeps the figure's own line, and so the displayed graph,
                // unchanged when the assessment is not to be shown on the figure.
                objLine = (CLine)objLine.Clone();
            }

            // The method comes from the figure's assessmentMethod field, not from objAssessment.
            // Any value without a case here leaves the line as measured before the maximum error
            // is read.
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Absolute:
                    objLine.ToAbsolute(angleType: angleType);
                    break;

                case enmAssessmentMethod.Endpoint:
                    objLine.ToEndPoint();
                    break;

                case enmAssessmentMethod.LinearRegression:
                    objLine.ToLinearRegression();
                    break;

                case enmAssessmentMethod.ISO1101:
                    objLine.ToIso1101();
                    break;
            }


            // The value is labelled with the assessment's display name and holds the line's
            // maximum error after the chosen conversion, cast to double.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.GetAssessmentDisplayName(), (double)objLine.GetMaxError()));

        }

        /// <summary>
        /// Berechnet den die Geradheitswerte der Y Achse für rechtwinklige Linien
        /// und setzt ihn nach der gewählten Methode auf "absolut", "endpoint", "linear" oder "circular"
        /// </summary>
        /// <param name="objAssessment">Die auszuwertende Vorgabe</param>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            // Only the first line whose Direction is Y and that is typed
            // SecondLine or SecondTransversalLine is assessed. CreateFigure sets Direction = Y on
            // the NegZ measurement line for this reason.
            CLine objLine = lstLines.FirstOrDefault(l => l.Direction == enmDirection.Y && (l.LineType == enmLineType.SecondLine || l.LineType == enmLineType.SecondTransversalLine));

            // As on the X side, when no line matches the method returns without adding a value.
            if (objLine == null)
                return;

            if (!objAssessment.ApplyToFigure)   // Wenn die Vorgabe nicht zur Auswertung auf dem Graph hinzugefügt wird, dann müssen wir eine Kopie der Linie auswerten
                objLine = (CLine)objLine.Clone();

            // This uses the same method switch as the X side, so both lines are always evaluated
            // with the same method.
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Absolute:
                    objLine.ToAbsolute(angleType: angleType);
                    break;

                case enmAssessmentMethod.Endpoint:
                    objLine.ToEndPoint();
                    break;

                case enmAssessmentMethod.LinearRegression:
                    objLine.ToLinearRegression();
                    break;

                case enmAssessmentMethod.ISO1101:
                    objLine.ToIso1101();
                    break;
            }

            // The label is the plain assessment name with " Y" appended, unlike the X value, which
            // uses the display name. This keeps the two values apart in the same AssessmentValues
            // list.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName + " Y", (double)objLine.GetMaxError()));
        }

        /// <summary>
        /// Only passes the call to the base class; it adds nothing for squareness figures.
        /// </summary>
        public override void DeselectLine(CLine objLine)
        {
            base.DeselectLine(objLine);
        }

        public override void DeselectLine(enmMeasurementDirection measurementDirection)
        {
            // This local list hides the lstLines field, so the field is never changed here.
            List<CLine> lstLines = new List<CLine>();

            // When child figures exist, their lines are reset and the figure's own Lines are
            // skipped; otherwise only this figure's lines are reset.
            if (ChildFigures.Count > 0)
                lstLines.AddRange(ChildFigures.SelectMany(p => p.Lines));
            else
                lstLines.AddRange(this.Lines);

            foreach (CLine objLine in lstLines)
            {
                objLine.IsSelected = false;
                objLine.IsReferenceLine = false;
                // Each line is given a fixed thickness of 3.0, so lines reset here all look the
                // same.
                objLine.UIElement.Thickness = 3.0;
            }
        }

    }

    /// <summary>
    /// CFigure-Objekt für die Rechtwinkligkeitsmessung zwischen X und Y (Außenwinkel)
    ///  /// 
    /// |---|-|
    /// |m1 |m2
    ///         |
    ///         |
    /// 
    /// m1 = Referenz; m2 = Messlinie
    /// </summary>
    class CFigSquarenessOuterAngle : CFigSquareness
    {

        #region Properties


        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count_x")]
        [Image("img_step_count_x_20x16")]
        public override Int16 StepCountX
        {
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }


        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance_x")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get { return base.StepDistanceX; }
            set { base.StepDistanceX = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get { return base.ReferenceDeviceX; }
            set { base.ReferenceDeviceX = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count_z")]
        [Image("img_step_count_z_20x16")]
        public override Int16 StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }


        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance_z")]
        [Image("img_step_distance_z_20x16")]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get { return base.MeasurementDeviceZ; }
            set { base.MeasurementDeviceZ = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get { return base.ReferenceDeviceZ; }
            set { base.ReferenceDeviceZ = value; }
        }
                
        #endregion Properties

        #region Ctor

        /// <summary>
        /// The base constructor has already run this InitializeObject override, so the scale
        /// positions are set twice with the same values.
        /// </summary>
        public CFigSquarenessOuterAngle(CMeasurement objMeasurement) : base (objMeasurement)
        {
            InitializeObject();
        }

        public CFigSquarenessOuterAngle(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }
        #endregion Ctor

        #region Funktionen

        public override void InitializeObject()
        {
            // The assessment scales are placed opposite the axis scales: X axis top left with its
            // assessment bottom right, and Z the other way round.
            scalaXPosition = enmScalaPosition.FrontLeftTop;
            scalaZPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaXPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaZPosition = enmScalaPosition.FrontLeftTop;

            // The scale positions are set before the base sets the shared figure flags; the base
            // does not touch these fields.
            base.InitializeObject();
        }

        /// <summary>
        /// Erstellt das Objekt der Figur
        /// </summary>
        public override void CreateFigure()
        {
            // Sets the XZ plane for the two lines below.
            this.CoordinatePlain = enmCoordinatePlain.XZ;

            // Figur löschen
            this.Lines.Clear();
            Int16 iIndex = 0;

            // 1. Linie
            double iMargin = this.Margin.Left;                    // X
            double iFront = this.Margin.Front;                    // Y
            double iVertical = 0.00;    // Z

            // 1. Messlinie
            CLine objLine1 = new CLine(this);

            objLine1.LineNumber = 1;
            objLine1.LineLocation = new CPoint3DEx(iMargin, iFront, iVertical + (StepCountZ * StepDistanceZ));
            objLine1.IsFocused = this.IsFocused;
            objLine1.LineType = enmLineType.ReferenceLine;
            objLine1.MeasurementDirection = enmMeasurementDirection.PosX;
            objLine1.InclinationDirection = enmMeasurementDirection.PosZ;
            objLine1.DeviceDirection = enmMeasurementDirection.PosX;
            objLine1.Direction = enmDirection.X;
            objLine1.StepCount = this.StepCountX;
            objLine1.StepDistance = this.StepDistanceX;
            // The first line's points start at index 0; IsReferenceLine is set only after
            // CreateLine has built the points.
            objLine1.CreateLine(iIndex);
            objLine1.IsReferenceLine = true;
            this.Lines.Add(objLine1);
            iIndex += objLine1.StepCount;

            // 2. Messlinie
            CLine objLine2 = new CLine(this);
            objLine2.LineNumber = 2;
            objLine2.LineLocation = new CPoint3DEx(iMargin + (StepCountX * StepDistanceX), iFront, iVertical + (StepCountZ * StepDistanceZ));
            objLine2.IsFocused = this.IsFocused;
            objLine2.LineType = enmLineType.SecondLine;
            objLine2.MeasurementDirection = enmMeasurementDirection.NegZ;
            objLine2.InclinationDirection = enmMeasurementDirection.PosX;
            objLine2.DeviceDirection = enmMeasurementDirection.NegZ;
            // Direction is Y here even though the line is measured along NegZ; the Y straightness
            // search relies on this value.
            objLine2.Direction = enmDirection.Y;
            objLine2.StepCount = StepCountZ;
            objLine2.StepDistance = StepDistanceZ;
            objLine2.CreateLine(iIndex);
            objLine2.IsReferenceLine = false;
            this.Lines.Add(objLine2);
            // The index is moved on after the last line but is not read again.
            iIndex += objLine1.StepCount;

            // The base class finishes the figure only after both lines are in Lines.
            base.CreateFigure();
        }

        #endregion Funktionen

    }

    /// <summary>
    /// CFigure-Objekt für die Rechtwinkligkeitsmessung zwischen X und Y (Innenwinkel)
    ///  /// 
    /// |           |
    /// |m1         |
    ///         |-|
    ///         |m2
    /// m1 = Referenz; m2 = Messlinie
    /// </summary>
    class CFigSquarenessInnerAngle : CFigSquareness
    {
        #region Properties

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count_x")]
        [Image("img_step_count_x_20x16")]
        public override Int16 StepCountX
        {
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }


        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance_x")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get { return base.StepDistanceX; }
            set { base.StepDistanceX = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get { return base.ReferenceDeviceX; }
            set { base.ReferenceDeviceX = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count_z")]
        [Image("img_step_count_z_20x16")]
        public override Int16 StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }


        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance_z")]
        [Image("img_step_distance_z_20x16")]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get { return base.MeasurementDeviceZ; }
            set { base.MeasurementDeviceZ = value; }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get { return base.ReferenceDeviceZ; }
            set { base.ReferenceDeviceZ = value; }
        }
        #endregion Properties

        #region Ctor

        /// <summary>
        /// As in the outer angle, InitializeObject runs twice, once through the base constructor
        /// and once here.
        /// </summary>
        public CFigSquarenessInnerAngle(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigSquarenessInnerAngle(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }
        #endregion Ctor

        #region Funktionen

        public override void InitializeObject()
        {
            // Only the assessment scale positions are set here; the axis scale positions stay at
            // whatever the base classes give them.
            assessmentScalaXPosition = enmScalaPosition.FrontLeftTop;                       // Anzeige der Auswertung links
            assessmentScalaZPosition = enmScalaPosition.FrontRightBottom;                   // Anzeige der Auswertung rechts

            // This assigns the same measurement base type that the base InitializeObject assigns
            // right after, so the value stays the same.
            MeasurementBaseType = enmMeasurementBaseType.BlueLEVEL;      //bei den Rechtwinkligkeiten orientieren wir uns am 3D-Würfel (deswegen positive Y-Achse vom Vordergrund zum Hintergrund)

            base.InitializeObject();
        }

        /// <summary>
        /// Erstellt das Objekt der Figur
        /// </summary>
        public override void CreateFigure()
        {
            // The line layout differs from the outer angle: both lines start at the same X, so
            // they meet on the inner side of the angle.
            this.CoordinatePlain = enmCoordinatePlain.XZ;

            // Figur löschen
            this.Lines.Clear();
            Int16 iIndex = 0;

            // 1. Linie
            double iMargin = this.Margin.Left;                  // X
            double iHorizontal = 0.00;    // Z
            double iFront = this.Margin.Front;                    // Y

            // 1. Messlinie
            CLine objLine1 = new CLine(this);
            objLine1.LineNumber = 1;
            // Here the second coordinate of the location is 0 and the front margin goes into the
            // third coordinate, which is the reverse of the outer-angle layout.
            objLine1.LineLocation = new CPoint3DEx(iMargin, iHorizontal, iFront);
            objLine1.IsFocused = this.IsFocused;
            objLine1.LineType = enmLineType.ReferenceLine;
            objLine1.DeviceDirection = enmMeasurementDirection.PosX;
            objLine1.MeasurementDirection = enmMeasurementDirection.PosX;
            objLine1.InclinationDirection = enmMeasurementDirection.PosZ;
            objLine1.Direction = enmDirection.X;
            objLine1.StepCount = StepCountX;
            objLine1.StepDistance = StepDistanceX;
            objLine1.CreateLine(iIndex);
            objLine1.IsReferenceLine = true;
            this.Lines.Add(objLine1);
            iIndex += objLine1.StepCount;

            // 2. Messlinie
            CLine objLine2 = new CLine(this);
            objLine2.LineNumber = 2;
            objLine2.LineLocation = new CPoint3DEx(iMargin, iHorizontal, iFront + (StepCountZ * StepDistanceZ));
            objLine2.IsFocused = this.IsFocused;
            objLine2.LineType = enmLineType.SecondLine;
            objLine2.DeviceDirection = enmMeasurementDirection.NegZ;
            objLine2.MeasurementDirection = enmMeasurementDirection.NegZ;
            objLine2.InclinationDirection = enmMeasurementDirection.PosX;
            objLine2.Direction = enmDirection.Y;
            objLine2.StepCount = StepCountZ;
            objLine2.StepDistance = StepDistanceZ;
            // Point numbers continue from StepCountX, as in the outer angle.
            objLine2.CreateLine(iIndex);
            objLine2.IsReferenceLine = false;
            this.Lines.Add(objLine2);
            iIndex += objLine1.StepCount;


            // The shared base figure logic runs once both lines have been created and added.
            base.CreateFigure();
        }

        #endregion Funktionen
    }
}
