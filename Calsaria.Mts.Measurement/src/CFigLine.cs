/*
 * Models a measurement figure made of one straight line and builds that line in one of several
 * ways: from its own margin and per-axis step settings, by copying a line taken from another
 * figure, or as a connection line between two points or around one step. Every constructor runs
 * InitializeObject first, which sets the figure flags and shows or hides the step properties in
 * the property grid for the current measurement direction. The copy path moves heights and step
 * angles over from the source line, adds assessments and then calls base.CreateFigure. The
 * evaluation overrides pass the work to lines of type Line and then to the base class, and the
 * drawing overrides turn the first line into a narrow polygon, a name and a parallel guide line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;
using Calsaria.Mts.Measurement.Properties;

namespace Calsaria.Mts.Measurement
{
    // Klasse die ein The3D-Linie erzeugt
    [Serializable]
    public class CFigLine : CFigure
    {
        /// <summary>
        /// Overridden so the property grid shows it; the value is still kept by the base class.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override bool IsAbsolute
        {
            get { return base.IsAbsolute; }
            set { base.IsAbsolute = value; }
        }

        /// <summary>
        /// Kept out of the grid because point connection is not offered for this figure.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool ConnectPoints
        {
            get { return base.ConnectPoints; }
            set { base.ConnectPoints = value; }
        }

        #region Step x

        /// <summary>
        /// Shown by default; InitializeObject changes this attribute at runtime, so it can be
        /// hidden when the measurement direction is Y or Z.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedCategory("txt_x", Measurement.enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count_x")]
        [Image("img_step_count_x_40x32")]
        public override short StepCountX
        {
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [LocalizedCategory("txt_x", Measurement.enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance_x")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get { return base.StepDistanceX; }
            set { base.StepDistanceX = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [LocalizedCategory("txt_x", Measurement.enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [LocalizedCategory("txt_x", Measurement.enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get { return base.ReferenceDeviceX; }
            set { base.ReferenceDeviceX = value; }
        }

        #endregion

        #region Step y
        /// <summary>
        /// Hidden by default; InitializeObject turns the Y step properties on only for PosY or
        /// NegY.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_y", Measurement.enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_count_y")]
        [Image("img_step_count_y_40x32")]
        public override short StepCountY
        {
            get { return base.StepCountY; }
            set { base.StepCountY = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_y", Measurement.enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_distance_y")]
        [Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get { return base.StepDistanceY; }
            set { base.StepDistanceY = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_y", Measurement.enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get { return base.MeasurementDeviceY; }
            set { base.MeasurementDeviceY = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_y", Measurement.enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get { return base.ReferenceDeviceY; }
            set { base.ReferenceDeviceY = value; }
        }
        #endregion

        #region Step z
        /// <summary>
        /// Hidden by default; InitializeObject turns the Z step properties on only for PosZ or
        /// NegZ.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_z", Measurement.enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count_z")]
        [Image("img_step_count_z_40x32")]
        public override short StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_z", Measurement.enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance_z")]
        [Image("img_step_distance_z_40x32")]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_y", Measurement.enmPropertyCtgOrder.ZProps)]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get { return base.MeasurementDeviceZ; }
            set { base.MeasurementDeviceZ = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [LocalizedCategory("txt_y", Measurement.enmPropertyCtgOrder.ZProps)]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get { return base.ReferenceDeviceZ; }
            set { base.ReferenceDeviceZ = value; }
        }
        #endregion

        /// <summary>
        /// A line has no yaw device, so this is left out of the grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceYaw
        {
            get { return base.MeasurementDeviceYaw; }
            set { base.MeasurementDeviceYaw = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }

        /// <summary>
        /// Set to false for the standard grid, while BrowsableEx marks it with the project's own
        /// visibility rule.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        public override double RotationAngle
        {
            get { return base.RotationAngle; }
            set { base.RotationAngle = value; }
        }

        #region Constructors

        // Instanziiert ein TheLineFigure-Objekt
        public CFigLine(CMeasurement objMeasurement, enmMeasurementDirection inclinationDirection)
            : base(objMeasurement, inclinationDirection)
        {
            // Runs after the base constructor has loaded its state, so the direction switch in
            // InitializeObject sees the direction the base set up.
            InitializeObject();
        }

        // Instanziiert ein TheLineFigure-Objekt
        public CFigLine(CMeasurement objMeasurement, System.Data.DataRow dr,
                        System.Data.SqlServerCe.SqlCeConnection cn)
            : base(objMeasurement, dr, cn)
        {
            // The base reads the stored figure from the data row; the flags and grid visibility
            // are then set again for that loaded direction.
            InitializeObject();
        }

        // Instanziiert ein TheLineFigure-Objekt
        public CFigLine(CMeasurement objMeasurement, CLine objLine)
            : base(objMeasurement)
        {
            // InitializeObject runs before the copy, so the browsable switch uses the direction
            // known before CreateFigure(CLine) replaces MeasurementDirection with the source
            // line's direction.
            InitializeObject();
            CreateFigure(objLine);
        }

        public CFigLine(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        #endregion

        #region Create Figure

        /// <summary>
        /// Sets the figure kind, the default Y stepping, the capability flags and the grid
        /// visibility of the step properties; the constructors call it before any line is built.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.Line;
            base.BaseFigure = enmBaseFigures.Line;

            // A line has no Y stepping of its own by default, so Y gets one step of length 0.0.
            StepCountY = 1;
            StepDistanceY = 0.0;
            CanDisableSteps = false;

            // The axis capability flags follow the HasDeviceSteps properties, so an axis only gets
            // its property group when a device can step along it.
            blnHasXProps = HasDeviceStepsX;
            blnHasYProps = HasDeviceStepsY;
            blnHasZProps = HasDeviceStepsZ;
            blnHasDiagonalProps = HasDeviceStepsD;
            blnHasCircularProps = false;

            blnHasStepDensityLongitudinal = false;
            blnHasStepDensityTransversal = false;
            blnIsGeometryMeasurement = true;
            blnHasSingleLineAssessment = false;
            blnHasAlignmentHelp = true;

            // Line is the only assessment mode offered for this figure.
            strDescription = Translation.txt_line;

            // Liste der möglichen AssessmentModes festlegen
            lstAssessmentModes = new List<enmAssessmentMode> { enmAssessmentMode.Line };

            // Only the step count and step distance of the measuring axis stay visible. Unknown is
            // grouped with X to match CreateFigure, which later treats Unknown as PosX. Any other
            // direction, such as Circular, keeps the attributes unchanged.
            switch (MeasurementDirection)
            {
                case enmMeasurementDirection.Unknown:
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    CMts.SetAttributValue(this, "StepCountX", "browsable", typeof(System.ComponentModel.BrowsableAttribute),
                                          true);
                    CMts.SetAttributValue(this, "StepDistanceX", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), true);
                    CMts.SetAttributValue(this, "StepCountY", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepDistanceY", "browsable",
                                          typeof (System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepCountZ", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepDistanceZ", "browsable",
                                          typeof (System.ComponentModel.BrowsableAttribute), false);
                    break;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    CMts.SetAttributValue(this, "StepCountX", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepDistanceX", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepCountY", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), true);
                    CMts.SetAttributValue(this, "StepDistanceY", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), true);
                    CMts.SetAttributValue(this, "StepCountZ", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepDistanceZ", "browsable",
                                          typeof (System.ComponentModel.BrowsableAttribute), false);
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    CMts.SetAttributValue(this, "StepCountX", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepDistanceX", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepCountY", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepDistanceY", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), false);
                    CMts.SetAttributValue(this, "StepCountZ", "browsable",
                                          typeof(System.ComponentModel.BrowsableAttribute), true);
                    CMts.SetAttributValue(this, "StepDistanceZ", "browsable",
                                          typeof (System.ComponentModel.BrowsableAttribute), true);
                    break;
            }

            // Size is worked out from the steps, so the user does not edit it.
            FigureSize.MakeBrowsable(false);
        }

        // Erzeugt eine Linie
        public override void CreateFigure()
        {
            // Any exception is traced and shown to the user but not thrown again, so a failure can
            // leave Lines cleared or only partly built.
            try
            {
                CTrace.TraceStartMethod();

                // The line starts at the figure margin in the plane, with Z at 0.
                double dblLeft = Margin.Left;
                double dblFront = Margin.Front;
                double dblZ = 0;

                // Toleranzabstand noch hinzufügen
                if (MeasurementDirection == enmMeasurementDirection.NegZ)
                {
                    // A line measured downward starts at the top and runs back toward 0. For
                    // example, StepCountZ 10 with StepDistanceZ 0.1 gives a start Z of 1.0.
                    dblZ = dblZ + StepCountZ*StepDistanceZ;
                }

                // A value of 0 means no plane was set, so XY is used.
                CoordinatePlain = CoordinatePlain == 0 ? enmCoordinatePlain.XY : CoordinatePlain;
                // Unknown is replaced by PosX after the Z start has been worked out, so the NegZ
                // check above only uses an explicit direction.
                MeasurementDirection = MeasurementDirection == enmMeasurementDirection.Unknown ? enmMeasurementDirection.PosX : MeasurementDirection;

                var intStepNumber = (short) 0;

                // Clearing first leaves exactly one line, so LineNumber below is always 1.
                Lines.Clear();

                // Linie erzeugen
                var objLine = new CLine(this);
                objLine.LineLocation = new CPoint3DEx(dblLeft, dblFront, dblZ);
                objLine.LineType = enmLineType.Line;
                objLine.IsFocused = IsFocused;
                objLine.Direction = enmDirection.Forward;
                objLine.MeasurementDirection = MeasurementDirection;
                objLine.InclinationDirection = InclinationDirection;
                objLine.DeviceDirection = MeasurementDirection;
                // Step count, distance and density come from the axis of the measurement
                // direction. Any direction that is neither X nor Y uses the Z values.
                objLine.StepCount = MeasurementDirection.IsX()
                                        ? StepCountX
                                        : MeasurementDirection.IsY() ? StepCountY : StepCountZ;
                objLine.StepDistance = MeasurementDirection.IsX()
                                           ? StepDistanceX
                                           : MeasurementDirection.IsY() ? StepDistanceY : StepDistanceZ;
                objLine.StepDensity = MeasurementDirection.IsX()
                                          ? StepDensityX
                                          : MeasurementDirection.IsY() ? StepDensityY : StepDensityZ;
                objLine.LineNumber = (short) (Lines.Count + 1);
                // Builds the steps of the line with 0 as the step number argument; the line must
                // already have its location and step values set.
                objLine.CreateLine(intStepNumber);

                Lines.Add(objLine);

                // The base pass runs after the line is in Lines. Height is then forced to 0 after
                // it, so a value computed by the base is overwritten.
                base.CreateFigure();
                FigureSize.Height = 0;
            }
            catch (Exception exc)
            {
                var objError = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objError);
                CException.ShowErrorMessage(objError);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Takes over the given line object itself as the only line, without copying it, so later
        /// changes to the figure's line also change the caller's object.
        /// </summary>
        public void CreateConnectionLine(CLine objLine)
        {
            try
            {
                CTrace.TraceStartMethod();

                CoordinatePlain = CoordinatePlain == 0 ? enmCoordinatePlain.XY : CoordinatePlain;
                MeasurementDirection = objLine.MeasurementDirection;
                InclinationDirection = objLine.InclinationDirection;
                // The step values always go into the X properties, whatever direction the line
                // has.
                StepCountX = objLine.StepCount;
                StepDistanceX = objLine.StepDistance;
                StepDensityX = objLine.StepDensity;

                Lines.Clear();

                Lines.Add(objLine);

                base.CreateFigure();
                FigureSize.Height = 0;
            }
            catch (Exception exc)
            {
                var objError = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objError);
                CException.ShowErrorMessage(objError);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        // Erzeugt eine Linie aus einer anderen Linie
        private void CreateFigure(CLine objLine)
        {
            #region Check data
        
            // Plane, measured state, scale positions and closing-error setting all come from the
            // source line's parent figure, so the copy is drawn and judged like its source.
            CoordinatePlain = objLine.ParentFigure.CoordinatePlain;
            IsMeasured = objLine.ParentFigure.IsMeasured;
            InclinationDirection = objLine.InclinationDirection;
            ObjectLocation = new CPoint3D(0, 0, 0);
            // Step counts and distances are kept only for the axis the line measures along, and
            // the other axis gets 0. For example, a NegY line with 20 steps gives StepCountX 0 and
            // StepCountY 20. The Z step values are not changed here.
            StepCountX = (short) (objLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosX ? objLine.StepCount : 0);
            StepCountY = (short) (objLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? objLine.StepCount : 0);
            StepDistanceX = objLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosX ? objLine.StepDistance : 0;
            StepDistanceY = objLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? objLine.StepDistance : 0;
            ScalaXPosition = objLine.ParentFigure.ScalaXPosition;
            AssessmentScalaXPosition = objLine.ParentFigure.AssessmentScalaXPosition;
            ScalaYPosition = objLine.ParentFigure.ScalaYPosition;
            AssessmentScalaYPosition = objLine.ParentFigure.AssessmentScalaYPosition;
            ScalaZPosition = objLine.ParentFigure.ScalaZPosition;
            AssessmentScalaZPosition = objLine.ParentFigure.AssessmentScalaZPosition;
            MeasurementDirection = objLine.MeasurementDirection;
            IsClosingErrorCorrectionOn = objLine.ParentFigure.IsClosingErrorCorrectionOn;

            // Sets the 3D view direction from the axis and, for Y and Z lines, from the
            // inclination axis. A direction not listed here leaves vctCameraDirection unchanged.
            switch (objLine.MeasurementDirection.Abs())
            {
                case enmMeasurementDirection.PosX:
                    vctCameraDirection = new Vector3D(0, 1, 0);
                    break;
                case enmMeasurementDirection.PosY:
                    // A Y line with Z inclination is viewed along -X; otherwise it is viewed
                    // almost along -Z, with a tiny Y part.
                    vctCameraDirection = objLine.InclinationDirection.Abs() == enmMeasurementDirection.PosZ ? new Vector3D(-1, 0, 0) : new Vector3D(0, 1e-6, -1);
                    break;
                case enmMeasurementDirection.PosZ:
                    vctCameraDirection = objLine.InclinationDirection.Abs() == enmMeasurementDirection.PosX ? new Vector3D(0, 1, 0) : new Vector3D(-1, 0, 0);
                    break;
                case enmMeasurementDirection.Circular:
                    vctCameraDirection = new Vector3D(0, 1, 0);
                    break;
            }

            #endregion

            #region Create lines

            // A line in a negative direction starts at its far end and runs back to the origin.
            // For example, NegX with 10 steps of 0.2 starts at x = 2.0, and a positive direction
            // starts at 0.
            CPoint3D ptLineLocation = new CPoint3D(0, 0, 0);
       
            switch (objLine.MeasurementDirection)
            {
                case enmMeasurementDirection.PosX : ptLineLocation = new CPoint3D(0,0,0); break;
                case enmMeasurementDirection.NegX : ptLineLocation = new CPoint3D(objLine.StepCount*objLine.StepDistance, 0, 0); break;
                case enmMeasurementDirection.PosY : ptLineLocation = new CPoint3D(0, 0, 0); break;
                case enmMeasurementDirection.NegY : ptLineLocation = new CPoint3D(0, objLine.StepCount*objLine.StepDistance, 0); break;
                case enmMeasurementDirection.PosZ : ptLineLocation = new CPoint3D(0, 0, 0); break;
                case enmMeasurementDirection.NegZ : ptLineLocation = new CPoint3D( 0,0, objLine.StepCount*objLine.StepDistance); break;
                case enmMeasurementDirection.Circular: ptLineLocation = new CPoint3D(0,0,0); break;
            }

            // Linie erzeugen
            CLine objNewLine = new CLine(this);
            // Y lines get a step angle of 90 degrees, converted from degrees through
            // AngleUnit.Deg; all others get 0.
            objNewLine.StepAngle = objLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? AngleUnit.Deg.ConvertFrom(90) : 0;
            objNewLine.LineLocation = ptLineLocation;
            objNewLine.LineType = objLine.LineType;
            objNewLine.IsFocused = true;
            objNewLine.Direction = objLine.Direction;
            // A circular source line is laid out as a straight PosX line, so its steps can be
            // shown rolled out.
            objNewLine.MeasurementDirection = objLine.MeasurementDirection == enmMeasurementDirection.Circular ? enmMeasurementDirection.PosX : objLine.MeasurementDirection;
            objNewLine.InclinationDirection = objLine.InclinationDirection;
            objNewLine.DeviceDirection = objLine.DeviceDirection;
            objNewLine.StepCount = objLine.StepCount;
            // The distance is read from the length of the source line's first step, and First
            // throws when the source line has no steps.
            objNewLine.StepDistance = objLine.Steps.First().StepLength;
            objNewLine.StepDensity = objLine.StepDensity;
            objNewLine.LineNumber = 1;
            objNewLine.IsMeasured = objLine.IsMeasured;
            objNewLine.InclinationDirectionYaw = objLine.InclinationDirectionYaw;
            objNewLine.CreateLine((short)0);
   
            // Geometrie Kopieren
            objNewLine.SetParentFigure(objLine.ParentFigure.Clone());

            // How data moves over depends on the source line type: grid lines take heights from
            // the grid evaluation, circle and wobble lines get cloned heights and angles, and
            // others are copied step by step.
            switch (objLine.LineType)
            {
                case enmLineType.GridLine:

                    // An exact type check, so a subclass of CFigGrid takes the else branch and
                    // uses UpdateLineData.
                    if (objLine.ParentFigure.GetType() == typeof(CFigGrid))
                    {
                        // A new step is visible only when the source step at the same index was
                        // measured. The index is found by reference in the new list, so the source
                        // must have at least as many steps.
                        foreach (CStep stp in objNewLine.Steps)
                        {
                            stp.IsVisible = objLine.Steps[objNewLine.Steps.FindIndex(p => p == stp)].IsMeasured;
                        }

                        // A visible step is marked as the last of its segment when the step after
                        // it is hidden, so the drawn line breaks at gaps. This must happen before
                        // hidden steps are removed further down.
                        foreach (var stp in objNewLine.Steps)
                        {
                            if (stp != objNewLine.Steps.Last() && !objNewLine.Steps[objNewLine.Steps.FindIndex(p => p == stp) + 1].IsVisible)
                            {
                                stp.IsLastLineStep = true;
                            }
                        }

                        // When the grid has no objPhillips, it is first made absolute, and only
                        // then is objPhillips read on the next line.
                        CFigGrid objFigGrid = (CFigGrid)objLine.ParentFigure;
                        if (objFigGrid.objPhillips == null) objFigGrid.ToAbsolute();
                        // With closing-error correction on, the corrected heights from
                        // GetPhillipsHeights are used; otherwise GetHeights is used.
                        CInterfaceFigure objInterfacceFigure = objFigGrid.IsClosingErrorCorrectionOn ? objFigGrid.objPhillips.GetPhillipsHeights() : objFigGrid.objPhillips.GetHeights();
                        // Picks the line of the grid evaluation that has the same line number: a
                        // longitudinal line for X, otherwise a transversal line.
                        CInterfaceLine objGate = objNewLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosX
                                                     ? objInterfacceFigure.LongitudinalLines.FirstOrDefault(ln => ln.LineNumber == objLine.LineNumber)
                                                     : objInterfacceFigure.TransversalLines.FirstOrDefault(
                                                         ln => ln.LineNumber == objLine.LineNumber);

                        // Each evaluated point is moved into the copy's local frame by taking away
                        // the source line's origin. For negative directions the origin Y is taken
                        // at the far end: location Y 2.0 with 10 steps of 0.2 gives 2.0 - 2.0 = 0.
                        List<CPoint3DEx> lstPoints = objNewLine.GetAllPoints();
                        foreach (CInterfacePoint ip in objGate.Points)
                        {
                            double dblX = ip.X - objLine.LineLocation.X;
                            double dblY = ip.Y - (objNewLine.MeasurementDirection.IsNegative() ? objLine.LineLocation.Y - objLine.StepCount * objLine.StepDistance : objLine.LineLocation.Y);

                            // Every copied point within 0.001 of the moved evaluation point in
                            // both X and Y gets that point's height. The distance is rounded to
                            // three decimals before it is compared.
                            foreach (CPoint3DEx pt in lstPoints.FindAll(pt => Math.Round(Math.Abs(pt.X - dblX), 3) <= 0.001
                                                                            && Math.Round(Math.Abs(pt.Y - dblY), 3) <= 0.001))
                            {
                                pt.Height.Z = ip.Height;
                            }
                        }

                        // Each visible step gets an angle equal to the height rise over the run.
                        // For example, a rise of 0.002 over a run of 0.2 gives atan2 of about 0.01
                        // rad. NegY reverses the run so that the angle keeps its sign. Other
                        // directions keep whatever angle the CStepAngle constructor sets.
                        foreach (CStep stp in objNewLine.Steps)
                        {
                            CStepAngle objStepAngle = new CStepAngle(stp, objNewLine.MeasurementDirection,
                                                                     objNewLine.InclinationDirection);

                            if (stp.IsVisible)
                            {
                                switch (objNewLine.MeasurementDirection)
                                {
                                    case enmMeasurementDirection.PosX:
                                        objStepAngle.MeasuredAngle = Math.Atan2(stp.Point2.Height.Z - stp.Point1.Height.Z, stp.Point2.X - stp.Point1.X);
                                        break;
                                    case enmMeasurementDirection.PosY:
                                        objStepAngle.MeasuredAngle = Math.Atan2(stp.Point2.Height.Z - stp.Point1.Height.Z, stp.Point2.Y - stp.Point1.Y);
                                        break;
                                    case enmMeasurementDirection.NegY:
                                        objStepAngle.MeasuredAngle = Math.Atan2(stp.Point2.Height.Z - stp.Point1.Height.Z, stp.Point1.Y - stp.Point2.Y);
                                        break;
                                }

                                // For a partial grid, copies of the endpoints of each visible step
                                // are also collected in lstFirstPoints and lstSecondPoints.
                                if (objLine.ParentFigure.IsPartial)
                                {
                                    lstFirstPoints.Add(new CPoint3DEx(stp.Point1.X, stp.Point1.Y, stp.Point1.Z));
                                    lstSecondPoints.Add(new CPoint3DEx(stp.Point2.X, stp.Point2.Y, stp.Point2.Z));
                                }

                                stp.StepAngles.Add(objStepAngle);
                            }
                        }

                        // Hidden steps are removed only after the segment-end marking and angle
                        // pass have used their visibility. StepCount is then set to the number of
                        // steps left.
                        objNewLine.Steps.RemoveAll(p => !p.IsVisible);
                        objNewLine.StepCount = Convert.ToInt16(objNewLine.Steps.Count);
                    }
                    else
                    {
                        UpdateLineData(objNewLine, objLine);
                    }

                    // Adds a straightness assessment whose image matches the axis of the line.
                    Assessments.Add(new CAssessment(Translation.txt_max_deviation, enmAssessmentType.Straightness, objLine.MeasurementDirection.IsX() ? Resources.img_result_straightness_x : objLine.MeasurementDirection.IsY() ? Resources.img_result_straightness_y : Resources.img_result_straightness_z));

                    break;
                case enmLineType.CircleLine:

                    // HasClosingErrorCorrection is set to true and then to false around taking
                    // over the source figure's assessment method. The method is written to the
                    // field directly after AssessmentMethods is cleared.
                    HasClosingErrorCorrection = true;
                   
                    AssessmentMethods.Clear();
                    assessmentMethod = objLine.ParentFigure.AssessmentMethod;

                    HasClosingErrorCorrection = false;
                    // Angles and heights are cloned per index, so the copy does not share height
                    // objects with the source. The new line needs at least as many steps as the
                    // source.
                    for (int intIndex = 0; intIndex < objLine.Steps.Count; intIndex++)
                    {
                        objNewLine.Steps[intIndex].StepAngles =
                            objLine.Steps[intIndex].StepAngles.Select(sa => (CStepAngle)sa.Clone()).ToList();

                        objNewLine.Steps[intIndex].Point1.Height = (CPoint3D) objLine.Steps[intIndex].Point1.Height.Clone();
                        objNewLine.Steps[intIndex].Point2.Height = (CPoint3D) objLine.Steps[intIndex].Point2.Height.Clone();
                        objNewLine.Steps[intIndex].Height = (CPoint3D) objLine.Steps[intIndex].Height.Clone();
                    }

                    break;
                case enmLineType.MultiAxisStepLine:
                case enmLineType.WobbleLine:

                    AssessmentMethods.Clear();
                    assessmentMethod = objLine.ParentFigure.AssessmentMethod;

                    // Wobble and multi-axis lines are shown rolled out in 3D.
                    viewMode3D = enmViewMode3D.WobbleRolledOut;

                    // The copy drops its last step, so it has one step fewer than built, and
                    // StepCount is updated to match.
                    objNewLine.Steps.Remove(objNewLine.LastStep);
                    objNewLine.StepCount = Convert.ToInt16(objNewLine.Steps.Count);

                    objNewLine.Steps[0].StepAngles =
                        objLine.Steps[0].StepAngles.Select(sa => (CStepAngle)sa.Clone()).ToList();

                    objNewLine.Steps[0].Height = (CPoint3D)objLine.Steps[0].Height.Clone();

                    // Step heights are chained so that neighbouring steps share the height object
                    // at their joint. Example with 4 source steps and 3 copied steps: at index 1,
                    // step 0 runs from its own height to step 1's height; at index 2, step 1 runs
                    // from that shared point to step 2's height.
                    CPoint3D ptLastStepHeight = objNewLine.Steps[0].Height;
                    for (int intIndex = 1; intIndex < objLine.Steps.Count - 1; intIndex++)
                    {
                        objNewLine.Steps[intIndex].StepAngles =
                            objLine.Steps[intIndex].StepAngles.Select(sa => (CStepAngle)sa.Clone()).ToList();

                        objNewLine.Steps[intIndex].Height = (CPoint3D) objLine.Steps[intIndex].Height.Clone();

                        objNewLine.Steps[intIndex - 1].Point1.Height = ptLastStepHeight;
                        objNewLine.Steps[intIndex - 1].Point2.Height = objNewLine.Steps[intIndex].Height;

                        ptLastStepHeight = objNewLine.Steps[intIndex - 1].Point2.Height;
                    }

                    // The last step is given the height of the source's last step and is joined to
                    // the previous end height, which finishes the chain.
                    objNewLine.LastStep.Height = (CPoint3D) objLine.LastStep.Height.Clone();
                    objNewLine.LastStep.Point1.Height = ptLastStepHeight;
                    objNewLine.LastStep.Point2.Height = objNewLine.LastStep.Height;
                    break;
                default :
                    // Other line types copy the step data one by one and get a straightness
                    // assessment.
                    UpdateLineData(objNewLine, objLine);
                    Assessments.Add(new CAssessment(Translation.txt_max_deviation, enmAssessmentType.Straightness, objLine.MeasurementDirection.IsX() ? Resources.img_result_straightness_x : objLine.MeasurementDirection.IsY() ? Resources.img_result_straightness_y : Resources.img_result_straightness_z));
                    break;
            }

            lstLines.Add(objNewLine);

            #endregion

            #region Calculate lifting

            // Wobble lines skip this block. Circle lines get flatness and closing-error values;
            // all others are run through ParentMeasurement.ToAssessment with the source figure's
            // method and mode.
            CMeasurement objLiftingResult;

            if (objLine.LineType != enmLineType.WobbleLine)
            {
                if (objLine.LineType != enmLineType.CircleLine)
                {
                    objLiftingResult = ParentMeasurement.ToAssessment(objLine.ParentFigure.AssessmentMethod,
                                                                      objLine.ParentFigure.AssessmentMode);
                }
                else
                {
                    // Flatness is the maximum error of this figure.
                    CAssessment objFlatnessAssessment = new CAssessment(Translation.txt_flatness, enmAssessmentType.Straightness,
                                           Resources.img_result_flatness);
                    objFlatnessAssessment.AssessmentValues.Add(
                        new CAssessmentValue(Translation.txt_flatness,
                                             FigureHelper.GetMaxError()));

                    // The closing error is the Z difference between the last and first point of
                    // the first line. It is added only when blnIsClosingErrorOn is false.
                    CAssessment objClosingErrorAssessment = new CAssessment(Translation.txt_closing_error, enmAssessmentType.ClosingError,
                                           Resources.img_closing_error);
                    objClosingErrorAssessment.AssessmentValues.Add(
                        new CAssessmentValue(Translation.txt_closing_error, lstLines.First().GetLastFirstPointHeightDifference().Z ));

                    Assessments.Add(objFlatnessAssessment);
                    if (!blnIsClosingErrorOn) Assessments.Add(objClosingErrorAssessment);
                }
            }

            #endregion

            // The base pass and the bounds calculation run last, once all lines and assessments
            // are in place.
            base.CreateFigure();
            CalculateFigureBounds();
        }

        /// <summary>
        /// Copies the measured values of each step by index, so objNewLine must have at least as
        /// many steps as objLine. Height and RunningHeight are assigned by reference and so stay
        /// shared with the source.
        /// </summary>
        private void UpdateLineData(CLine objNewLine, CLine objLine)
        {
            for (int intIndex = 0; intIndex < objLine.Steps.Count; intIndex++)
            {
                objNewLine.Steps[intIndex].MeasuredAngle = objLine.Steps[intIndex].MeasuredAngle;
                objNewLine.Steps[intIndex].ReferenceAngle = objLine.Steps[intIndex].ReferenceAngle;
                objNewLine.Steps[intIndex].Height = objLine.Steps[intIndex].Height;
                objNewLine.Steps[intIndex].RunningHeight = objLine.Steps[intIndex].RunningHeight;
                // This list is replaced a few lines below by a list of clones, so the copy's
                // angles end up separate from the source.
                objNewLine.Steps[intIndex].StepAngles = objLine.Steps[intIndex].StepAngles;

                objNewLine.Steps[intIndex].IsDisabled = objLine.Steps[intIndex].IsDisabled;
                objNewLine.Steps[intIndex].StepAngles =
                    objLine.Steps[intIndex].StepAngles.Select(sa => (CStepAngle) sa.Clone()).ToList();
   
            }
        }

        // Erzeugt eine Verbindungslinie
        public void CreateFigure(CPoint3DEx ptPoint1, CPoint3DEx ptPoint2)
        {
            // Linie erzeugen
            CLine objLine = new CLine(this);
            // A connection line holds one step from ptPoint1 to ptPoint2, marked both first and
            // last of the line, and takes its measured and focus state from the figure.
            objLine.IsMeasured = IsMeasured;
            objLine.IsFocused = IsFocused;
            objLine.LineType = enmLineType.ConnectionLine;

            CStep objStep = new CStep(objLine, ptPoint1, ptPoint2, 0);
            objStep.IsFocused = IsFocused;
            objStep.IsMeasured = IsMeasured;
            objStep.IsFirstLineStep = true;
            objStep.IsLastLineStep = true;

            objLine.Steps.Add(objStep);

            // The line is added to any lines already present; nothing is cleared here.
            lstLines.Add(objLine);

            base.CreateFigure();
            // The size is the largest coordinate on each axis, measured from the origin rather
            // than between the points. For example, (1,0,0) and (3,2,0) give a size of (3,2,0),
            // and the bounds start at the origin.
            FigureSize = (ObjectSize = new CSize3D(Math.Max(ptPoint1.X, ptPoint2.X),
                                                   Math.Max(ptPoint1.Y, ptPoint2.Y),
                                                   Math.Max(ptPoint1.Z, ptPoint2.Z)));
            FigureBounds = new CRectangle3D(new CPoint3D(0, 0, 0), FigureSize);
        }

        /// <summary>
        /// Like the point overload, except the given step object is reused and its parent is
        /// changed to the new line. The size uses that step's two endpoints.
        /// </summary>
        public void CreateFigure(CStep stp)
        {
            // Linie erzeugen
            CLine objLine = new CLine(this);
            objLine.IsMeasured = IsMeasured;
            objLine.IsFocused = IsFocused;
            objLine.LineType = enmLineType.ConnectionLine;

            objLine.Steps.Add(stp);
            stp.SetParentLine(objLine);

            lstLines.Add(objLine);

            base.CreateFigure();
            FigureSize = (ObjectSize = new CSize3D(Math.Max(stp.Point1.X, stp.Point2.X),
                                                   Math.Max(stp.Point1.Y, stp.Point2.Y),
                                                   Math.Max(stp.Point1.Z, stp.Point2.Z)));
            FigureBounds = new CRectangle3D(new CPoint3D(0, 0, 0), FigureSize);
        }

        #endregion

        #region Methoden

        public override void ToAbsolute()
        {
            // Each line is made absolute first, then the base figure, and the figure is lifted
            // last, which uses the results of both earlier steps.
            foreach (CLine objLine in this.Lines) objLine.ToAbsolute(null, angleType);
            base.ToAbsolute();
            LiftFigure();
        }

        // Berechnet die Figur mit Endpunkt
        public override void ToEndPoint()
        {
            // Only lines of type Line are recalculated; connection and copied lines of other types
            // keep their data.
            foreach (CLine objLine in lstLines)
            {
                if(objLine.LineType == enmLineType.Line) objLine.ToEndPoint();
            }

            base.ToEndPoint();
        }

        // Berechnet die Figur mit linearer Regression
        public override void ToLinearRegression()
        {
            // Same filtering as ToEndPoint: only Line-type lines get the regression before the
            // base pass.
            foreach (CLine objLine in lstLines)
            {
                if (objLine.LineType == enmLineType.Line) objLine.ToLinearRegression();
            }

            base.ToLinearRegression();
        }

        // Berechnet die Figur nach ISO 1101
        public override void ToIso1101()
        {
            // Same filtering: only Line-type lines are evaluated before the base pass.
            foreach (CLine objLine in lstLines)
            {
                if (objLine.LineType == enmLineType.Line) objLine.ToIso1101();
            }

            base.ToIso1101();
        }

        /// <summary>
        /// Public entry point that passes straight to the protected alignment-help calculation.
        /// </summary>
        public void CalculateAligmentHelp(CAssessment ob)
        {
            CalculateAlignmentHelp(ob);
        }

        // Berechnet Aligmenthelp
        protected override void CalculateAlignmentHelp(CAssessment objAssessment)
        {
            // Exceptions are traced and shown with ShowException; the finally block still ends the
            // trace, even after the early return below.
            try
            {
                CTrace.TraceStartMethod(objAssessment);

                // Make a copy of the line
                CFigLine objFigLine = (CFigLine)Clone();
                // Calculate the Figure with only the steps of the line
                // from which e need the values
                objFigLine.ToAbsolute();

                // Calculate max error of the figure
                double dblMaxError = objFigLine.FigureHelper.GetMaxError();
                // First line of the copy
                CLine objLine = objFigLine.Lines.First();
                // take the line from this figure we use to calculate
                CLine objFigure = lstLines.First();

                // Get steps
                CStep stpFirstStep = objFigure.Steps.FirstOrDefault(stp => stp.StepNumberInLine == AlignmentHelpStep1);
                // The two alignment steps are looked up by their number within this figure's first
                // line, not in the clone made above.
                CStep stpSecondStep = objFigure.Steps.FirstOrDefault(stp => stp.StepNumberInLine == AlignmentHelpStep2);

                // When either step number does not exist, no values are added and the base
                // alignment help is not called.
                if (stpFirstStep == null || stpSecondStep == null) return;

                // Each measured angle is atan2 of the height change over the step length. For
                // example, a rise of 0.001 over 0.1 gives about 0.01 rad.
                double dblAlpha1 = Math.Atan2((stpFirstStep.Point2.Height.Z - stpFirstStep.Point1.Height.Z), stpFirstStep.StepLength);
                double dblAlpha2 =
                    Math.Atan2((stpSecondStep.Point2.Height.Z - stpSecondStep.Point1.Height.Z), stpSecondStep.StepLength);
                // Calculate correction value
                double dblAlpha = dblAlpha1 - stpFirstStep.AngleForInclination(stpFirstStep.InclinationDirection);

                // Five values are added in a fixed order: the inclination angles of step 1 and
                // step 2, their measured angles, and the correction.
                objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_step + " " + AlignmentHelpStep1.ToString(), stpFirstStep.AngleForInclination(stpFirstStep.InclinationDirection),
                                                  Resources.img_alignment_help_limit_32,
                                                  Resources.img_result_absolute_32));
                objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_step + " " + AlignmentHelpStep2.ToString(), stpSecondStep.AngleForInclination(stpSecondStep.InclinationDirection),
                                                  Resources.img_alignment_help_limit_32,
                                                  Resources.img_result_absolute_32));
                objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_step + " " + AlignmentHelpStep1.ToString(), dblAlpha1,
                                                  Resources.img_alignment_help_limit_32,
                                                  GetAssessmentMethodImage()));
                objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_step + " " + AlignmentHelpStep2.ToString(), dblAlpha2,
                                                  Resources.img_alignment_help_limit_32,
                                                  GetAssessmentMethodImage()));
                objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_correction, dblAlpha,
                                                  Resources.img_angle_correction_32));

                // The parent figure is set before the base call, so the base works on this figure
                // rather than on the clone.
                objAssessment.ParentFigure = this;
                base.CalculateAlignmentHelp(objAssessment);
            }
            catch (Exception exc)
            {
                var objError = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objError);
                CException.ShowException(objError);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        #endregion

        #region Drawing Methods
        
        // Liefert einen Graphicspath dieses Objekts
        public override GraphicsPath GetGraphicPath(double dblScaleFactor, Padding margin, enmCoordinatePlain coordinatePlain)
        {
            //parallel einzeichnen
            GraphicsPath objGraphicsPath = new GraphicsPath();
            var fl = LongitudinalLines;
            // The offset is the most negative bounds location, or 0 when none is negative. For a
            // child figure it is taken over all sibling figures, so the siblings share one origin.
            // For example, a minimum X of -5 moves every point by +5.
            double dblXOffset = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(FigureBounds.Location.X, 0);
            double dblYOffset = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(FigureBounds.Location.Y, 0);
            
            CLine objLine = Lines.First();


           
            // Each endpoint is moved by the offset, then scaled, then shifted by the left margin
            // and by minus the top margin. The order matters, because the margin is in pixels and
            // must not be scaled.
            PointF ptFirst = objLine.FirstStep.Point1.ToPointF(CoordinatePlain);
            ptFirst.X -= (float)dblXOffset;
            ptFirst.X *= (float)dblScaleFactor;
            ptFirst.Y -= (float)dblYOffset;
            ptFirst.Y *= (float)dblScaleFactor;

            ptFirst.X = ptFirst.X + margin.Left;
            ptFirst.Y = ptFirst.Y - margin.Top;


            PointF ptEnd = objLine.LastStep.Point2.ToPointF(CoordinatePlain);
            ptEnd.X -= (float)dblXOffset;
            ptEnd.X *= (float)dblScaleFactor;
            ptEnd.Y -= (float)dblYOffset;
            ptEnd.Y *= (float)dblScaleFactor;

            ptEnd.X = ptEnd.X + margin.Left;
            ptEnd.Y = ptEnd.Y - margin.Top;


            // Half the width of the outline in pixels, so the polygon is 4 pixels wide.
            double dblOffset = 2;

            double dblLength = Math.Sqrt((ptFirst.X - ptEnd.X) * (ptFirst.X - ptEnd.X) + (ptFirst.Y - ptEnd.Y) * (ptFirst.Y - ptEnd.Y));

            // The vector (end.Y - first.Y, first.X - end.X) divided by the length is the unit
            // normal. For example, from (0,0) to (10,0) the normal is (0,-1), which gives corners
            // (0,-2), (10,-2), (10,2) and (0,2).
            PointF ptP0 = new PointF((float)(ptFirst.X + dblOffset * (ptEnd.Y - ptFirst.Y) / dblLength), (float)(ptFirst.Y + dblOffset * (ptFirst.X - ptEnd.X) / dblLength));
            PointF ptP1 = new PointF((float)(ptEnd.X + dblOffset * (ptEnd.Y - ptFirst.Y) / dblLength), (float)(ptEnd.Y + dblOffset * (ptFirst.X - ptEnd.X) / dblLength));
            PointF ptP2 = new PointF((float)(ptEnd.X - dblOffset * (ptEnd.Y - ptFirst.Y) / dblLength), (float)(ptEnd.Y - dblOffset * (ptFirst.X - ptEnd.X) / dblLength));
            PointF ptP3 = new PointF((float)(ptFirst.X - dblOffset * (ptEnd.Y - ptFirst.Y) / dblLength), (float)(ptFirst.Y - dblOffset * (ptFirst.X - ptEnd.X) / dblLength));

            objGraphicsPath.AddPolygon(new PointF[] { ptP0, ptP1, ptP2, ptP3 });


            return objGraphicsPath;
        }


        // Zeichnet den Namen der Figur
        public override void DrawFigureName(Graphics g, Color clrFigureName, UFigureLayout2D objFigureLayout)
        {
            // Horizontal alignment Near and vertical alignment Far are passed to the base
            // overload, which draws the name with this format.
            StringFormat sfDrawString = new StringFormat();
            sfDrawString.Alignment = StringAlignment.Near;
            sfDrawString.LineAlignment = StringAlignment.Far;           

            base.DrawFigureName(g, clrFigureName, objFigureLayout, sfDrawString);
        }

        public override double GetEndPointValue()
        {
            // Returns the component of the first line's end-to-start height difference on the
            // inclination axis; any other inclination gives 0.
            CLine objLine = lstLines.First();
            if (objLine != null)
            {
                CPoint3D pt = objLine.GetLastFirstPointHeightDifference();
                switch (InclinationDirection.Abs())
                {
                    case enmMeasurementDirection.PosX:
                        return pt.X;
                    case enmMeasurementDirection.PosY:
                        return pt.Y;
                    case enmMeasurementDirection.PosZ:
                        return pt.Z;
                }
            }
            return 0;
        }

        public override double GetLinearRegressionValue()
        {
            // Passes the work to the first line; the null check covers only a null entry in the
            // list.
            CLine objLine = lstLines.First();
            if (objLine != null) return objLine.GetLinearRegressionValue();
            return 0;
        }

        public override void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor,
            Padding margin)
        {
            // The guide line is drawn at 4 percent of length plus width from the figure line. For
            // example, 2.0 + 0.5 gives 0.1.
            double dblLineDistanceParallel = (FigureSize.Length + FigureSize.Width) * 0.04;

            // Uses the start of the first step and the end of the last step of the first line, so
            // the red guide line covers the whole line.
            CPoint3D pt1 = FirstLine.FirstStep.Point1;
            CPoint3D pt2 = FirstLine.LastStep.Point2;

            DrawParallelLine(g, pt1, pt2, dblScaleFactor, margin, dblLineDistanceParallel, Color.Red);
        }

        #endregion
    }
}
