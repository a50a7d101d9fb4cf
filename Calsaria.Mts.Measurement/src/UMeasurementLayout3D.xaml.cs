using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Control <c>UMeasurementLayout3D</c> allows the (3D) visualization of measurement data records.
    /// The class uses characteristics associated with the classes <c>CMeasurement</c>, <c>CFigure</c>,
    /// <c>CLine</c>, <c>CStep</c> and <c>CPoint3D</c>.
    /// The visualization is done using the 3D functionalities of the Microsoft .NET Framework.
    /// </summary>
    public partial class UMeasurementLayout3D : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Property visibility of grid lines.
        /// </summary>
        public bool ShowGridLines
        {
            // The grid is added to or removed from the current viewport immediately, without a
            // redraw.
            get { return blnShowGridLines; }
            set
            {
                blnShowGridLines = value;
                SetGridLineVisibility(value);
            }
        }

        /// <summary>
        /// Sets when the grid labels should be visible.
        /// </summary>
        public bool ShowGridLineLabels
        {
            get { return blnShowGridLineLabels; }
            set
            {
                blnShowGridLineLabels = value;
                SetGridLineLabelsVisibility(value);
            }
        }

        /// <summary>
        /// Indicates the y-axis ("I") should be on the "normal" x-axis height or <c>false</c> if the y-axis
        /// ("I") should be displayed on floor level (visual adjustment of the diagram results in a shift of the
        /// measurement profile corresponding to the height difference between the x-axis and its parallel
        /// displacement along the y-axis (diagram mode of the measuring and assessment computer of SW 07.00)).
        /// </summary>
        public bool DrawAxisXOnBottom
        {
            get { return blnDrawAxisXOnBottom; }
            set
            {
                blnDrawAxisXOnBottom = value;
                // The position of the axes changes every drawn coordinate, so the whole diagram is
                // redrawn while the camera is kept.
                Refresh();
            }
        }

        /// <summary>
        /// Sets whether the diagram coordinate system labels are visible.
        /// </summary>
        public bool ShowAxisLabels
        {
            get { return blnShowAxisLabels; }
            set
            {
                blnShowAxisLabels = value;
                SetAxisLabelVisibility(value);
            }
        }

        /// <summary>
        /// Sets or returns whether an orthographic (parallel) camera is to be used in the diagram.
        /// </summary>
        public bool IsOrtographicCamera
        {
            get { return HelixViewPort.Orthographic; }
            set { HelixViewPort.Orthographic = value; }
        }

        /// <summary>
        /// Property to set whether the assessment extents should be calculated and set from the current measurement,
        /// or from <c>MaxDefaultAssessmentScaling</c>.
        /// </summary>
        public bool IsAutomaticAssessmentScaling
        {
            get { return blnIsAutomaticAssessmentScaling; }
            set
            {
                blnIsAutomaticAssessmentScaling = value;
                // Switching scaling changes dblAssessmentFactor, so everything is redrawn with the
                // camera kept.
                Refresh(false);
            }
        }

        /// <summary>
        /// Sets the default dimension of the assessment axis, if no automatic scaling is activated (property
        /// <c>IsAutomaticAssessmentScaling</c> is false) in [m].
        /// </summary>
        public double MaxDefaultAssessmentScaling
        {
            get { return dblMaxDefaultAssessmentValue; }
            set
            {
                dblMaxDefaultAssessmentValue = value;
                // This takes effect only while automatic scaling is off, because the default is
                // then the minimum vertical range.
                Refresh(false);
            }
        }

        /// <summary>
        /// This setter is write-only. The value is stored and triggers a redraw.
        /// </summary>
        public double ScaleFactorMultiplicator
        {
            set
            {
                dblScaleFactorMultiplicator = value;
                Refresh(false);
            }
        }

        /// <summary>
        /// Returns or sets which measured values are to be displayed in the diagramm.
        /// </summary>
        public enmMeasurementValueVisibility MeasurementValuesVisibility
        {
            get { return measurementValuesVisibility; }
            set
            {
                measurementValuesVisibility = value;
                SetMeasurementValuesVisibility(value);
            }
        }

        /// <summary>
        /// Sets or returns the camera position.
        /// </summary>
        public Point3D CameraPosition
        {
            get { return HelixViewPort.Camera.Position; }
            set { HelixViewPort.Camera.Position = value; }
        }

        /// <summary>
        /// If set, all length units (e.g. coordinate system, figure coordinates) are displayed
        /// in that user unit in this control. Internally, all values are handled in meters (m).
        /// </summary>
        public Support.Units.LengthUnit LengthUnit
        {
            get { return lengthUnit; }
            // The unit is read only while drawing, so a change is shown after the next Refresh.
            set { lengthUnit = value; }
        }

        /// <summary>
        /// Gets and sets the format of unit values for the length unit.
        /// </summary>
        public Support.Units.UnitFormatSettings LengthUnitFormat
        {
            get { return lengthUnitFormat; }
            set { lengthUnitFormat = value; }
        }

        /// <summary>
        /// If set, all measured values roughness measures (Ra, Rz, Rt, Rq, etc.) as well as
        /// waviness and profile are displayed in that unit.
        /// Internally, all values are handled in meters (m).
        /// </summary>
        public Support.Units.LengthUnit AssessmentUnit
        {
            get { return assessmentUnit; }
            // Height labels are formatted when they are drawn, so a change is shown after the next
            // Refresh.
            set { assessmentUnit = value; }
        }

        /// <summary>
        /// Gets and sets the format of unit values for the assessment unit in the quality report.
        /// </summary>
        public Support.Units.UnitFormatSettings AssessmentUnitFormat
        {
            get { return assessmentUnitFormat; }
            set { assessmentUnitFormat = value; }
        }

        /// <summary>
        /// Gets or sets the helix port 3d title.
        /// </summary>
        public string Title
        {
            get { return HelixViewPort.Title; }
            set { HelixViewPort.Title = value; }
        }

        private CRectangle3D rcMeasurementBounds = new CRectangle3D();

        /// <summary>
        /// The height range takes up 0.4 diagram units once scaled.
        /// </summary>
        private double dblAssessmentPortion = 0.4;

        private double dblAssessmentFactor = 10000;
        private Point3D ptMin = new Point3D(0, 0, 0);
        private Point3D ptMax = new Point3D(0, 0, 0);
        private Point3D ptMaxHeight = new Point3D(0, 0, 0);
        private ModelVisual3D objAxisLabels = new ModelVisual3D();
        private ModelVisual3D objGridLines = new ModelVisual3D();
        private ModelVisual3D objGridLineLabels = new ModelVisual3D();
        private bool blnShowGridLines = true;
        private bool blnShowGridLineLabels = true;
        private bool blnShowAxisLabels = true;

        /// <summary>
        /// 10 µm, stored in metres like all internal lengths.
        /// </summary>
        private double dblMaxDefaultAssessmentValue = Support.Units.LengthUnit.Micrometer.ToMeters(10);

        private double dblScaleFactorMultiplicator = 1;
        private CLayout3DHelper objLayoutHelper;

        private double dblCoordinateSystemFontSize = 0.015;
        private double dblFontHeightValues = 0.010;
        private Support.Units.LengthUnit lengthUnit = Support.Units.LengthUnit.Metre;
        private Support.Units.UnitFormatSettings lengthUnitFormat = new Support.Units.UnitFormatSettings(1, 0);
        private Support.Units.LengthUnit assessmentUnit = Support.Units.LengthUnit.Micrometer;
        private Support.Units.UnitFormatSettings assessmentUnitFormat = new Support.Units.UnitFormatSettings(1, 2);
        private bool blnIsLayoutSuspended = false;

        private bool blnDrawAxisXOnBottom;
        private bool blnIsAutomaticAssessmentScaling = false;
        private CMeasurement objMeasurement;
        private double dblMaxAssessmentValue = 0;
        private enmMeasurementValueVisibility measurementValuesVisibility;

        /// <summary>
        /// Initialisierung des <c>UMeasurementLayout3D</c>-Controls.
        /// </summary>
        public UMeasurementLayout3D()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Translates text into selected language.
        /// </summary>
        public void Translate()
        {
            HelixViewPort.ViewCubeFrontText = Translation.txt_diagram_cube_front_text;
            HelixViewPort.ViewCubeRightText = Translation.txt_diagram_cube_right_text;
            HelixViewPort.ViewCubeBackText = Translation.txt_diagram_cube_back_text;
            HelixViewPort.ViewCubeLeftText = Translation.txt_diagram_cube_left_text;
            HelixViewPort.ViewCubeTopText = Translation.txt_diagram_cube_top_text;
            HelixViewPort.ViewCubeBottomText = Translation.txt_diagram_cube_bottom_text;
        }

        /// <summary>
        /// Sets the record to be displayed and displays it in the UI.
        /// </summary>
        /// <param name="objMeasurement">This parameter contains the <c>CMeasurement</c> object to be set.</param>
        public void SetMeasurement(CMeasurement objMeasurement)
        {
            SetMeasurement(objMeasurement, true);
        }

        /// <summary>
        /// Sets the record to be displayed and displays it in the UI.
        /// </summary>
        /// <param name="objMeasurement">This parameter contains the <c>CMeasurement</c> object to be set.</param>
        /// <param name="blnSetCameraPosition">When set (<c>true</c>), the camera position is set to defaults.</param>
        public void SetMeasurement(CMeasurement objMeasurement, bool blnSetCameraPosition)
        {
            this.objMeasurement = objMeasurement;
            // The measurement is stored before the thread starts, so the worker always reads the
            // most recently assigned record, even if SetMeasurement is called again before it
            // runs.
            System.Threading.Thread setMeasurementThread = new System.Threading.Thread(SetMeasurementThread);
            // The bool is boxed into the thread's start argument. All drawing work is sent back to
            // the UI thread in SetMeasurementThread, so this thread only waits on
            // Dispatcher.Invoke.
            setMeasurementThread.Start(blnSetCameraPosition);
        }

        /// <summary>
        /// Handles the measurement thread.
        /// </summary>
        /// <param name="objSetCameraPosition">if non-null the set camera position.</param>
        private void SetMeasurementThread(object objSetCameraPosition)
        {
            // On the worker thread CheckAccess is false, so the method re-enters itself through
            // the dispatcher. Every viewport change below therefore runs on the UI thread. Invoke
            // blocks the worker until the redraw has finished.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => SetMeasurementThread(objSetCameraPosition));
                return;
            }
            // This cast requires the start argument to be a bool. SetMeasurement always passes
            // one.
            var blnSetCameraPosition = (bool)objSetCameraPosition;
            // clear the viewport
            while (HelixViewPort.Children.Count > 0)
            {
                HelixViewPort.Children.RemoveAt(0);
            }
            // clear old coordinate system diagram
            objAxisLabels.Children.Clear();
            objGridLines.Children.Clear();
            objGridLineLabels.Children.Clear();
            // The viewport and the shared label and grid containers are emptied before this check.
            // A null measurement or a suspended layout therefore leaves an empty diagram rather
            // than the previous one.
            if (objMeasurement == null || blnIsLayoutSuspended)
            {
                return;
            }

            // The helper is kept in a field because DrawScalaX, DrawScalaY and DrawScalaZ use it
            // later to compute tick step sizes.
            objLayoutHelper = new CLayout3DHelper(objMeasurement);

            // With automatic scaling the largest measured height sets the vertical range.
            // Otherwise the range is the larger of that height and the default. Example: the
            // default is 10 µm = 1e-5 m and the measured maximum is 4 µm, so 1e-5 m is used.
            dblMaxAssessmentValue = blnIsAutomaticAssessmentScaling ? objLayoutHelper.MaxHeight :
                objLayoutHelper.MaxHeight > dblMaxDefaultAssessmentValue ? objLayoutHelper.MaxHeight : dblMaxDefaultAssessmentValue;
            // Heights are multiplied by this factor so that the height range fills
            // dblAssessmentPortion of the diagram. Example: 0.4 / 1e-5 = 40000, so a 10 µm height
            // is drawn 0.4 units tall. The factor must be set before DrawFigures, because every
            // ToPoint3D call reads it.
            dblAssessmentFactor = (dblAssessmentPortion / dblMaxAssessmentValue);
            ptMin = new Point3D(0, 0, 0);
            ptMax = new Point3D(0, 0, 0);
            // DrawFigures also grows ptMin and ptMax. Everything after this line that sizes or
            // places the coordinate system depends on those bounds, so it must stay after this
            // call.
            DrawFigures(objMeasurement);
            // continue with the coordinate system
            if (blnShowAxisLabels)
                HelixViewPort.Children.Add(objAxisLabels);
            if (blnShowGridLines)
                HelixViewPort.Children.Add(objGridLines);
            if (blnShowGridLineLabels)
                HelixViewPort.Children.Add(objGridLineLabels);
            // The font height is 0.8 % of the summed extents of the three axes. Example: extents
            // 1, 0.5 and 0.4 give 1.9 × 0.008 = 0.0152.
            dblCoordinateSystemFontSize = ((ptMax.X - ptMin.X) + (ptMax.Y - ptMin.Y) + (ptMax.Z - ptMin.Z)) * 0.008;
            dblFontHeightValues = ((ptMax.X - ptMin.X) + (ptMax.Y - ptMin.Y) + (ptMax.Z - ptMin.Z)) * 0.008;
            // Planes and axes are built from the final ptMin and ptMax, including the substitutes
            // set at the end of DrawFigures.
            DrawCoordinateSystemPlains();
            DrawCoordinateSystemAxis();
            SetMeasurementValuesVisibility(measurementValuesVisibility);
            // The only light is a white ambient light, so materials show their own colour without
            // shading.
            var mdgroup = new Model3DGroup();
            AddLights(mdgroup);
            var objLight = new ModelVisual3D { Content = mdgroup };
            HelixViewPort.Children.Add(objLight);
            // Z is the height axis, so the model's up direction points along Z.
            HelixViewPort.ModelUpDirection = new Vector3D(0, 0, 1);
            if (blnSetCameraPosition)
            {
                // The camera is reset and fitted only on request. Refresh() passes false, so a
                // redraw keeps the user's view.
                HelixViewPort.ResetCamera();
                HelixViewPort.ZoomExtents(new Rect3D(new Point3D(ptMin.X, ptMin.Y, ptMin.Z), new Size3D(ptMax.X - ptMin.X, ptMax.Y - ptMin.Y, ptMax.Z - ptMin.Z)), 0);
                // After fitting, the camera looks along +Y, which shows the X/Z profile face on.
                // The duration of 0 applies the change without animation.
                HelixViewPort.ChangeCameraDirection(new Vector3D(0, 1, 0), 0);
            }
        }

        /// <summary>
        /// Draws the _measurement-specific figures.
        /// </summary>
        private void DrawFigures(CMeasurement objMeasurement)
        {
            for (int i = 0; i < objMeasurement.Figures.Count; i++)
            {
                var objVisualFigure = new ModelVisual3D();
                DrawFigure(objMeasurement.Figures[i], objVisualFigure);
                HelixViewPort.Children.Add(objVisualFigure);
            }
            // A zero extent on one axis would give flat planes and empty scales. It is replaced by
            // a tenth of the mean of the three maxima. Example: X = 2, Y = 0, Z = 1 gives Y = (2 +
            // 0 + 1) / 3 × 0.1 = 0.1. Each later check sees the values already replaced above it.
            // If all three maxima are zero, they stay zero.
            if (ptMax.X == 0)
                ptMax.X = (ptMax.X + ptMax.Y + ptMax.Z) / 3 * 0.1;
            if (ptMax.Y == 0)
                ptMax.Y = (ptMax.X + ptMax.Y + ptMax.Z) / 3 * 0.1;
            if (ptMax.Z == 0)
                ptMax.Z = (ptMax.X + ptMax.Y + ptMax.Z) / 3 * 0.1;
        }

        /// <summary>
        /// Draws the specified measurement-specific figure in diagram.
        /// </summary>
        /// <param name="objFigure">This parameter is measurement-specific <c>CFigure</c>.</param>
        private void DrawFigure(CFigure objFigure, ModelVisual3D objVisualFigure)
        {
            // The minimum and maximum heights are taken per figure. The min/max value filter
            // therefore compares each point against its own figure, not against the whole
            // measurement.
            var figureHelper = new CFigureHelper(objFigure);
            double dblMinHeight = figureHelper.GetMinHeight().Z;
            double dblMaxHeight = figureHelper.GetMaxHeight().Z;

            for (int i = 0; i < objFigure.Lines.Count; i++)
            {
                var objVisualLine = new LinesVisual3D();
                for (int j = 0; j < objFigure.Lines[i].Steps.Count; j++)
                {
                    objVisualLine.Children.Add(DrawStep(objFigure.Lines[i].Steps[j],
                            dblMinHeight, dblMaxHeight));
                }
                objVisualFigure.Children.Add(objVisualLine);
            }
            // The helper is disposed only after every line has been drawn, because DrawStep runs
            // while the heights it supplied are still in use.
            figureHelper.Dispose();
        }

        /// <summary>
        /// Draws the specified step.
        /// </summary>
        /// <param name="objStep">This parameter is <c>CStep</c> to be drawn.</param>
        /// <param name="dblMinHeight">Minimum height of the figure.</param>
        /// <param name="dblMaxHeight">Maximum height of the figure.</param>
        private LinesVisual3D DrawStep(CStep objStep, double dblMinHeight, double dblMaxHeight)
        {
            var objVisualStep = new LinesVisual3D();
            // ToPoint3D applies dblAssessmentFactor to the height and takes the line's inclination
            // direction into account, so steps and labels share one scaled position.
            Point3D p1 = objStep.Point1.ToPoint3D(dblAssessmentFactor, objStep.ParentLine.InclinationDirection);
            Point3D p2 = objStep.Point2.ToPoint3D(dblAssessmentFactor, objStep.ParentLine.InclinationDirection);
            // Motorik lines are drawn red and all other directions blue.
            objVisualStep.Color = objStep.ParentLine.Direction == enmDirection.Motorik ? Colors.Red : Colors.Blue;
            objVisualStep.Thickness = 3d;

            objVisualStep.Points.Add(p1);
            objVisualStep.Points.Add(p2);

            // End caps are sized from ptMax as it stands at this moment. Bounds are updated only
            // after the caps and values are drawn, so early steps get caps sized from the bounds
            // gathered so far.
            DrawStepEndCap(objVisualStep, objStep);
            DrawStepValues(objVisualStep, objStep, dblMinHeight, dblMaxHeight);
            // Both ends are recorded so the bounds include every drawn point.
            CalculateMinMaxCoordinate(p1);
            CalculateMinMaxCoordinate(p2);

            return objVisualStep;
        }

        /// <summary>
        /// Calculates the minimum/maximum coordinate values for the measurement.
        /// </summary>
        /// <param name="pt">This parameter is a <c>Point3D</c> object that is checked
        /// with the current minimum and maximum coordinates recorded and adjusted if necessary.</param>
        private void CalculateMinMaxCoordinate(Point3D pt)
        {
            // ptMin and ptMax start at the origin and can only widen. The bounds therefore always
            // contain (0, 0, 0), and the zero planes and axes lie inside the diagram.
            if (pt.X < ptMin.X) ptMin.X = pt.X;
            if (pt.Y < ptMin.Y) ptMin.Y = pt.Y;
            if (pt.Z < ptMin.Z) ptMin.Z = pt.Z;

            if (pt.X > ptMax.X) ptMax.X = pt.X;
            if (pt.Y > ptMax.Y) ptMax.Y = pt.Y;
            if (pt.Z > ptMax.Z) ptMax.Z = pt.Z;
        }

        /// <summary>
        /// Draws the step end cap.
        /// </summary>
        /// <param name="objVisualStep">This parameter contains the <c>ModelVisual3D</c> to be drawn for step.</param>
        /// <param name="objStep">This parameter is <c>CStep</c> for which the end cap is to be drawn.</param>
        private void DrawStepEndCap(LinesVisual3D objVisualStep, CStep objStep)
        {
            // The radius is 0.1 % of the summed maximum coordinates. Example: maxima of 1, 0.5 and
            // 0.5 give a radius of 0.002.
            double dblEndCapSize = (ptMax.Z + ptMax.X + ptMax.Y) * 0.001;
            Point3D pt = objStep.Point1.ToPoint3D(dblAssessmentFactor, objStep.ParentLine.InclinationDirection);
            SphereVisual3D objSphere = new SphereVisual3D();
            objSphere.Center = pt;
            objSphere.Radius = dblEndCapSize;
            objSphere.Material = new DiffuseMaterial(System.Windows.Media.Brushes.Black);
            objVisualStep.Children.Add(objSphere);
            // Each step caps only its start point, and the last step also caps its end. A point
            // shared by two consecutive steps therefore gets exactly one sphere.
            if (objStep.IsLastLineStep)
            {
                pt = objStep.Point2.ToPoint3D(dblAssessmentFactor, objStep.ParentLine.InclinationDirection);
                objSphere = new SphereVisual3D();
                objSphere.Center = pt;
                objSphere.Radius = dblEndCapSize;
                objSphere.Material = new DiffuseMaterial(System.Windows.Media.Brushes.Black);
                objVisualStep.Children.Add(objSphere);
            }
        }

        /// <summary>
        /// Draws the measurement values for the given step.
        /// </summary>
        /// <param name="objVisualStep">This parameter contains the <c>ModelVisual3D</c> to be drawn.</param>
        /// <param name="objStep">This parameter contains the <c>CStep</c> to be assigned the measured values.</param>
        /// <param name="dblMinHeight">Minimum height of the figure.</param>
        /// <param name="dblMaxHeight">Maximum height of the figure.</param>
        private void DrawStepValues(LinesVisual3D objVisualStep, CStep objStep,
            double dblMinHeight, double dblMaxHeight)
        {
            // Values follow the same rule as the end caps: the start point of every step, plus the
            // end point of the last step only, so shared points are labelled once.
            Point3D ptLoc = objStep.Point1.ToPoint3D(dblAssessmentFactor, objStep.ParentLine.InclinationDirection);
            var blnIsVisisble = GetPointMeasurementValueVisibility(objStep.Point1, dblMinHeight, dblMaxHeight);
            objVisualStep.Children.Add(DrawPointValue(objStep.Point1, ptLoc, dblMinHeight, dblMaxHeight, blnIsVisisble));
            if (objStep.IsLastLineStep)
            {
                ptLoc = objStep.Point2.ToPoint3D(dblAssessmentFactor, objStep.ParentLine.InclinationDirection);
                blnIsVisisble = GetPointMeasurementValueVisibility(objStep.Point2, dblMinHeight, dblMaxHeight);
                objVisualStep.Children.Add(DrawPointValue(objStep.Point2, ptLoc, dblMinHeight, dblMaxHeight, blnIsVisisble));
            }
        }

        /// <summary>
        /// Draws the height value for the given point.
        /// </summary>
        /// <param name="pt">The measured point.</param>
        /// <param name="ptLocation">The location of the point in the diagram.</param>
        /// <param name="dblMinHeight">Minimum height of the figure.</param>
        /// <param name="dblMaxHeight">Maximum height of the figure.</param>
        /// <param name="blnIsValueVisible">Whether the value is to be visible.</param>
        private ModelUIElement3D DrawPointValue(CPoint3DEx pt, Point3D ptLocation, double dblMinHeight,
            double dblMaxHeight, bool blnIsValueVisible)
        {
            return DrawPointValue(pt, ptLocation, dblMinHeight, dblMaxHeight, 0, blnIsValueVisible);
        }

        /// <summary>
        /// Draws the height value for the given point.
        /// </summary>
        /// <param name="pt">This parameter contains the point to which the measurement value is added.</param>
        /// <param name="ptLocation">This parameter contains the point to which the measurement value is added.</param>
        /// <param name="dblMinHeight">This parameter contains the minimum height of the measurement curve
        /// in the coordinate system [m].</param>
        /// <param name="dblMaxHeight">This parameter contains the maximum height of the measurement curve
        /// in the coordinate system [m].</param>
        /// <param name="dblRelativeHight">Relative height of the value.</param>
        /// <param name="blnIsValueVisible">Whether the value is to be visible.</param>
        private ModelUIElement3D DrawPointValue(CPoint3DEx pt, Point3D ptLocation, double dblMinHeight,
            double dblMaxHeight, double dblRelativeHight, bool blnIsValueVisible)
        {
            // This size matches the end cap radius, so the label is shifted away from the sphere
            // in -Y and does not overlap it.
            double dblEndCapSize = (ptMax.Z + ptMax.X + ptMax.Y) * 0.001;
            var ptNew = new Point3D(ptLocation.X, ptLocation.Y - dblEndCapSize, ptLocation.Z);
            // Heights are stored in metres and shown in the assessment unit. Example: 2.5e-6 m
            // with micrometres shows as 2.50 under the default format of two decimals.
            double dblUnitValue = Support.Units.LengthUnitExtensionMethods.FromMeters(assessmentUnit, pt.Height.Z);

            string strText = dblUnitValue.ToString(assessmentUnitFormat.FormatString);
            // The text lies in the X/Z plane, running along +X with +Z as up, so it faces the
            // default camera that looks along +Y.
            GeometryModel3D objGeometrieModel = TextCreator.CreateTextLabelModel3D(strText,
                       System.Windows.Media.Brushes.Black, true, dblFontHeightValues, ptNew, new Vector3D(1, 0, 0),
                       new Vector3D(0, 0, 1));
            // The back material makes the label readable from behind as well.
            objGeometrieModel.BackMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.WhiteSmoke);
            objGeometrieModel.SetName(strText);
            var txt = new BillboardTextVisual3D();
            txt.Text = strText;
            txt.FontSize = 10;
            // Values are wrapped in ModelUIElement3D because OnMouseDown1 toggles exactly that
            // type when a label is clicked.
            return new ModelUIElement3D { Model = objGeometrieModel, Visibility = blnIsValueVisible ? Visibility.Visible : Visibility.Hidden };
        }

        /// <summary>
        /// Draws the figures coordinate system.
        /// </summary>
        private void DrawCoordinateSystemPlains()
        {
            // Plane edge thickness is 0.2 % of the summed maximum coordinates.
            double dblPlaneSize = (ptMax.X + ptMax.Y + ptMax.Z) * 0.002;
            var objVisualAxisPlanes = new ModelVisual3D();
            var objPlaneXY = new BoundingBoxVisual3D();
            // The floor plane is drawn at Z = 0, not at ptMin.Z.
            objPlaneXY.BoundingBox = new Rect3D(new Point3D(ptMin.X, ptMin.Y, 0), new Size3D((ptMax.X - ptMin.X), (ptMax.Y - ptMin.Y), 0));
            objPlaneXY.Diameter = dblPlaneSize;
            objPlaneXY.Fill = System.Windows.Media.Brushes.DarkGray;
            objVisualAxisPlanes.Children.Add(objPlaneXY);
            objVisualAxisPlanes.SetName("CoordinateSystemPlainXY");
            // A second floor plane at the lowest Z is added only when heights go below zero.
            if (ptMin.Z < 0)
            {
                var objPlaneXYNeg = new BoundingBoxVisual3D();
                objPlaneXYNeg.BoundingBox = new Rect3D(new Point3D(ptMin.X, ptMin.Y, ptMin.Z), new Size3D((ptMax.X - ptMin.X), (ptMax.Y - ptMin.Y), 0));
                objPlaneXYNeg.Diameter = dblPlaneSize;
                objPlaneXYNeg.Fill = System.Windows.Media.Brushes.DarkGray;
                objVisualAxisPlanes.Children.Add(objPlaneXYNeg);
                objVisualAxisPlanes.SetName("CoordinapeSystemPlainXYNeg");
            }
            var objPlaneXZ = new BoundingBoxVisual3D();
            // The back wall is placed at ptMax.Y and spans the full X and Z ranges.
            objPlaneXZ.BoundingBox = new Rect3D(new Point3D(ptMin.X, ptMax.Y, ptMin.Z), new Size3D((ptMax.X - ptMin.X), 0, (ptMax.Z - ptMin.Z)));
            objPlaneXZ.Diameter = dblPlaneSize;
            objPlaneXZ.Fill = System.Windows.Media.Brushes.DarkGray;
            objVisualAxisPlanes.Children.Add(objPlaneXZ);
            objVisualAxisPlanes.SetName("CoordinateSystemPlainXZ");
            var objPlaneYZ = new BoundingBoxVisual3D();
            // The side wall is placed at X = 0. A second one at ptMin.X is added only when X goes
            // negative.
            objPlaneYZ.BoundingBox = new Rect3D(new Point3D(0, ptMin.Y, ptMin.Z), new Size3D(0, (ptMax.Y - ptMin.Y), (ptMax.Z - ptMin.Z)));
            objPlaneYZ.Diameter = dblPlaneSize;
            objPlaneYZ.Fill = System.Windows.Media.Brushes.DarkGray;
            objVisualAxisPlanes.Children.Add(objPlaneYZ);
            objVisualAxisPlanes.SetName("CoordinateSystemPlainYZ");
            if (ptMin.X < 0)
            {
                var objPlaneYZNeg = new BoundingBoxVisual3D();
                objPlaneYZNeg.BoundingBox = new Rect3D(new Point3D(ptMin.X, ptMin.Y, ptMin.Z), new Size3D(0, (ptMax.Y - ptMin.Y), (ptMax.Z - ptMin.Z)));
                objPlaneYZNeg.Diameter = dblPlaneSize;
                objPlaneYZNeg.Fill = System.Windows.Media.Brushes.DarkGray;
                objVisualAxisPlanes.Children.Add(objPlaneYZNeg);
                objVisualAxisPlanes.SetName("CoordinateSystemPlainYZNeg");
            }
            HelixViewPort.Children.Add(objVisualAxisPlanes);
        }

        /// <summary>
        /// Draws the coordinate axis for the measurement coordinate system.
        /// </summary>
        private void DrawCoordinateSystemAxis()
        {
            // Axis thickness is 0.2 % of the summed maxima, and the tick length is 0.25 %.
            var dblAxisSize = (ptMax.Z + ptMax.X + ptMax.Y) * 0.002;
            var dblScaleSize = (ptMax.Z + ptMax.X + ptMax.Y) * 0.0025;

            #region X-Axis

            var objAxisArrowX = new ArrowVisual3D();

            // With DrawAxisXOnBottom set, the X and Y axes and their scales are lowered to the
            // minimum height instead of Z = 0.
            objAxisArrowX.Point1 = new Point3D(0, ptMin.Y, blnDrawAxisXOnBottom ? ptMin.Z : 0);
            // Each axis arrow extends 5 % beyond the data range so its tip clears the last point.
            objAxisArrowX.Point2 = new Point3D(ptMax.X * (1.05), ptMin.Y, blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisArrowX.Diameter = dblAxisSize;
            objAxisArrowX.HeadLength = 5;
            objAxisArrowX.Fill = System.Windows.Media.Brushes.Black;
            objAxisArrowX.SetName("objArrowAxisX");
            HelixViewPort.Children.Add(objAxisArrowX);

            var objAxisXNeg = new ArrowVisual3D();

            objAxisXNeg.Point1 = new Point3D(0, ptMin.Y, blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisXNeg.Point2 = new Point3D(ptMin.X * (1.05), ptMin.Y, blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisXNeg.Diameter = dblAxisSize;
            objAxisXNeg.HeadLength = 5;
            objAxisXNeg.Fill = System.Windows.Media.Brushes.Black;
            objAxisXNeg.SetName("objArrowAxisXNeg");
            HelixViewPort.Children.Add(objAxisXNeg);
            DrawScalaX(dblScaleSize);
            #endregion X-Axis
            #region Y-Axis

            var objAxisArrowY = new ArrowVisual3D();
            objAxisArrowY.Point1 = new Point3D(ptMin.X, 0, blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisArrowY.Point2 = new Point3D(ptMin.X, ptMax.Y * (1.05), blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisArrowY.Diameter = dblAxisSize;
            objAxisArrowY.HeadLength = 5;
            objAxisArrowY.Fill = System.Windows.Media.Brushes.Black;
            objAxisArrowY.SetName("objArrowAxisY");
            HelixViewPort.Children.Add(objAxisArrowY);
            DrawScalaY(dblScaleSize);

            var objAxisYNeg = new ArrowVisual3D();
            objAxisYNeg.Point1 = new Point3D(ptMin.X, 0, blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisYNeg.Point2 = new Point3D(ptMin.X, ptMin.Y * (1.05), blnDrawAxisXOnBottom ? ptMin.Z : 0);
            objAxisYNeg.Diameter = dblAxisSize;
            objAxisYNeg.HeadLength = 5;
            objAxisYNeg.Fill = System.Windows.Media.Brushes.Black;
            objAxisYNeg.SetName("objArrowAxisYNeg");
            HelixViewPort.Children.Add(objAxisYNeg);
            DrawScalaY(dblScaleSize);
            #endregion Y-Axis
            #region Z-Axis

            var objAxisArrowPosZ = new ArrowVisual3D();
            // The Z arrows always start at height 0, whatever DrawAxisXOnBottom is set to.
            objAxisArrowPosZ.Point1 = new Point3D(ptMin.X, ptMin.Y, 0);
            objAxisArrowPosZ.Point2 = new Point3D(ptMin.X, ptMin.Y, (ptMax.Z) * (1.05));
            objAxisArrowPosZ.Diameter = dblAxisSize;
            objAxisArrowPosZ.HeadLength = 5;
            objAxisArrowPosZ.Fill = System.Windows.Media.Brushes.Black;
            objAxisArrowPosZ.SetName("objArrowPosAxisZ");
            HelixViewPort.Children.Add(objAxisArrowPosZ);

            var objAxisArrowNegZ = new ArrowVisual3D();
            objAxisArrowNegZ.Point1 = new Point3D(ptMin.X, ptMin.Y, 0);
            objAxisArrowNegZ.Point2 = new Point3D(ptMin.X, ptMin.Y, ptMin.Z * (1.05));
            objAxisArrowNegZ.Diameter = dblAxisSize;
            objAxisArrowNegZ.HeadLength = 5;
            objAxisArrowNegZ.Fill = System.Windows.Media.Brushes.Black;
            objAxisArrowNegZ.SetName("objArrowNegAxisZ");
            HelixViewPort.Children.Add(objAxisArrowNegZ);
            DrawScalaZ(dblScaleSize);
            #endregion Z-Axis
        }

        /// <summary>
        /// Draws the x scala.
        /// </summary>
        /// <param name="dblScalaOffset">This parameter contains the offset for the scale labels.</param>
        private ModelVisual3D DrawScalaX(double dblScalaOffset)
        {
            // Without an X extent the step size is 0 and the loop below would never end, so no
            // X scale is drawn.
            if (ptMax.X == ptMin.X)
                return null;

            // Tick spacing is chosen in the display unit, so labels land on round values in that
            // unit. Roughly 10 steps are requested over the range.
            double dblAxisRange = lengthUnit.FromMeters(ptMax.X - ptMin.X);
            double dblStepSize = objLayoutHelper.CalculateStepSize(dblAxisRange, 10);
            // The cast to int truncates toward zero, so the first tick snaps to a step multiple.
            // Example: a minimum of -0.37 with a step of 0.1 gives -3 × 0.1 = -0.3, which lies
            // inside the range.
            double dblAxisStart = (int)(lengthUnit.FromMeters(ptMin.X) / dblStepSize) * dblStepSize;
            // The label value stays in the display unit, while dblAxisStart moves in metres.
            // Keeping them separate means labels show exact step multiples.
            double dblAxisValue = dblAxisStart;
            dblAxisStart = lengthUnit.ToMeters(dblAxisStart);
            #region X-Axis

            do
            {
                Point3D pt1 = new Point3D(dblAxisStart, ptMin.Y - dblScalaOffset, blnDrawAxisXOnBottom ? ptMin.Z : 0);
                Point3D pt2 = new Point3D(dblAxisStart, ptMin.Y, blnDrawAxisXOnBottom ? ptMin.Z : 0);
                var objScaleStepX = new LinesVisual3D();
                objScaleStepX.Points.Add(pt1);
                objScaleStepX.Points.Add(pt2);
                objScaleStepX.Thickness = 1;
                objAxisLabels.Children.Add(objScaleStepX);
                // The tick is drawn at the axis height, while the grid lines beneath start on the
                // floor at the lowest Z.
                pt2.Z = ptMin.Z;
                Point3D pt3 = new Point3D(pt2.X, ptMax.Y, ptMin.Z);
                var objGridLineX = new LinesVisual3D();
                objGridLineX.Points.Add(pt2);
                objGridLineX.Points.Add(pt3);
                objGridLineX.Color = Colors.LightGray;
                objGridLineX.Thickness = 0.5;
                objGridLines.Children.Add(objGridLineX);
                Point3D pt4 = new Point3D(pt2.X, ptMax.Y, ptMax.Z);
                var objGridLineXZ = new LinesVisual3D();
                objGridLineXZ.Points.Add(pt3);
                objGridLineXZ.Points.Add(pt4);
                objGridLineXZ.Color = Colors.LightGray;
                objGridLineXZ.Thickness = 0.5;
                objGridLines.Children.Add(objGridLineXZ);
                // No grid labels are drawn at position 0, where the grid line coincides with an
                // axis.
                if (dblAxisStart != 0)
                {
                    var objTxtPlusY = new TextVisual3D();
                    objTxtPlusY.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtPlusY.UpDirection = new Vector3D(-1, 0, 0);
                    objTxtPlusY.TextDirection = new Vector3D(0, 1, 0);
                    objTxtPlusY.Height = dblCoordinateSystemFontSize;
                    objTxtPlusY.Foreground = System.Windows.Media.Brushes.Gray;
                    objTxtPlusY.Position = new Point3D(dblAxisStart, (ptMax.Y - ptMin.Y) / 2, ptMin.Z);
                    objGridLineLabels.Children.Add(objTxtPlusY);
                    // The back-wall label is added only when the diagram has height.
                    if (ptMax.Z != 0)
                    {
                        var objTxtPlusZ = new TextVisual3D();
                        objTxtPlusZ.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                        objTxtPlusZ.UpDirection = new Vector3D(-1, 0, 0);
                        objTxtPlusZ.TextDirection = new Vector3D(0, 0, 1);
                        objTxtPlusZ.Height = dblCoordinateSystemFontSize;
                        objTxtPlusZ.Foreground = System.Windows.Media.Brushes.Gray;
                        objTxtPlusZ.Position = new Point3D(dblAxisStart, ptMax.Y, (ptMax.Z + ptMin.Z) / 2);
                        objGridLineLabels.Children.Add(objTxtPlusZ);
                    }
                }
                // A zero value on the axis is labelled only when the range extends below zero.
                // Otherwise the origin is left unlabelled.
                if (dblAxisValue != 0 || (dblAxisValue == 0 && ptMin.X < 0))
                {
                    var objTxtX = new TextVisual3D();
                    objTxtX.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtX.TextDirection = new Vector3D(-1, 0, 0);
                    objTxtX.UpDirection = new Vector3D(0, 0, 1);
                    objTxtX.Height = dblCoordinateSystemFontSize;
                    objTxtX.Position = new Point3D(dblAxisStart, ptMin.Y - dblScalaOffset, (blnDrawAxisXOnBottom ? ptMin.Z : 0));
                    objTxtX.VerticalAlignment = blnDrawAxisXOnBottom ? System.Windows.VerticalAlignment.Top : System.Windows.VerticalAlignment.Bottom;
                    objTxtX.IsDoubleSided = true;
                    objAxisLabels.Children.Add(objTxtX);
                }
                // The step in metres is rounded through float before being added. The loop ends
                // once the position passes the maximum, so the last tick is at or below ptMax.X.
                dblAxisStart += (float)lengthUnit.ToMeters(dblStepSize);
                dblAxisValue += dblStepSize;
            } while (dblAxisStart <= ptMax.X);
            var objmax = new TextVisual3D();
            // The axis title carries the unit postfix, so tick labels can show bare numbers.
            objmax.Text = "X " + lengthUnit.GetPostfix();
            objmax.Height = dblCoordinateSystemFontSize;
            objmax.Position = new Point3D(ptMax.X * (1.05), ptMin.Y - dblScalaOffset, (blnDrawAxisXOnBottom ? ptMin.Z : 0));
            objmax.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            objmax.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            HelixViewPort.Children.Add(objmax);
            #endregion X-Axis
            return objAxisLabels;
        }

        /// <summary>
        /// Draws the y scala.
        /// </summary>
        /// <param name="dblScalaOffset">This parameter contains the offset for the scale labels.</param>
        private ModelVisual3D DrawScalaY(double dblScalaOffset)
        {
            // This is reached only when every maximum was zero, because DrawFigures replaces a
            // single zero extent. In that case no Y scale is drawn.
            if (ptMax.Y == 0)
                return null;

            double dblValueRange = lengthUnit.FromMeters(ptMax.Y - ptMin.Y);
            double dblStepSize = objLayoutHelper.CalculateStepSize(dblValueRange, 10);
            // The minimum is rounded to the nearest step, and one step is added so the first tick
            // lies inside the range. Example: a minimum of 0.23 with a step of 0.1 gives (2 + 1) ×
            // 0.1 = 0.3.
            double dblAxisStart = (Math.Round(lengthUnit.FromMeters(ptMin.Y) / dblStepSize, 0,
                    MidpointRounding.AwayFromZero) + 1) * dblStepSize;  // +1 to be in the value range
            double dblAxisValue = dblAxisStart;
            dblAxisStart = lengthUnit.ToMeters(dblAxisStart);
            #region Y-Axis

            do
            {
                Point3D pt1 = new Point3D(ptMin.X - dblScalaOffset, dblAxisStart, blnDrawAxisXOnBottom ? ptMin.Z : 0);
                Point3D pt2 = new Point3D(ptMin.X, dblAxisStart, blnDrawAxisXOnBottom ? ptMin.Z : 0);
                var objScaleStepY = new LinesVisual3D();
                objScaleStepY.Points.Add(pt1);
                objScaleStepY.Points.Add(pt2);
                objScaleStepY.Thickness = 1;
                objAxisLabels.Children.Add(objScaleStepY);
                // Y grid lines run on the floor across X and up the side wall at ptMin.X.
                pt2.Z = ptMin.Z;
                Point3D pt3 = new Point3D(ptMax.X, pt2.Y, ptMin.Z);
                var objGridLineY = new LinesVisual3D();
                objGridLineY.Points.Add(pt2);
                objGridLineY.Points.Add(pt3);
                objGridLineY.Color = Colors.LightGray;
                objGridLineY.Thickness = 0.5;
                objGridLines.Children.Add(objGridLineY);
                Point3D pt4 = new Point3D(ptMin.X, pt2.Y, ptMax.Z);
                var objGridLineYZ = new LinesVisual3D();
                objGridLineYZ.Points.Add(pt2);
                objGridLineYZ.Points.Add(pt4);
                objGridLineYZ.Color = Colors.LightGray;
                objGridLineYZ.Thickness = 0.5;
                objGridLines.Children.Add(objGridLineYZ);
                if (dblAxisStart != 0)
                {
                    var objTxtY = new TextVisual3D();
                    objTxtY.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtY.UpDirection = new Vector3D(0, 1, 0);
                    objTxtY.TextDirection = new Vector3D(1, 0, 0);
                    objTxtY.Height = dblCoordinateSystemFontSize;
                    objTxtY.Foreground = System.Windows.Media.Brushes.Gray;
                    objTxtY.Position = new Point3D((ptMax.X + ptMin.X) / 2, dblAxisStart, (blnDrawAxisXOnBottom ? ptMin.Z : 0));
                    objGridLineLabels.Children.Add(objTxtY);

                    if (ptMax.Z != 0)
                    {
                        var objTxtZ = new TextVisual3D();
                        objTxtZ.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                        objTxtZ.UpDirection = new Vector3D(0, 1, 0);
                        objTxtZ.TextDirection = new Vector3D(0, 0, -1);
                        objTxtZ.Height = dblCoordinateSystemFontSize;
                        objTxtZ.Foreground = System.Windows.Media.Brushes.Gray;
                        objTxtZ.Position = new Point3D(ptMin.X, dblAxisStart, (ptMax.Z + ptMin.Z) / 2);
                        objGridLineLabels.Children.Add(objTxtZ);
                    }
                }
                if (dblAxisValue != 0 || (dblAxisValue == 0 && ptMin.Y < 0))
                {
                    TextVisual3D objTxtY = new TextVisual3D();
                    objTxtY.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtY.TextDirection = new Vector3D(-1, 0, 0);
                    objTxtY.Height = dblCoordinateSystemFontSize;
                    objTxtY.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtY.VerticalAlignment = (blnDrawAxisXOnBottom ? System.Windows.VerticalAlignment.Top : System.Windows.VerticalAlignment.Bottom);
                    objTxtY.Position = new Point3D(ptMin.X - dblScalaOffset, dblAxisStart, (blnDrawAxisXOnBottom ? ptMin.Z : 0));
                    objTxtY.IsDoubleSided = true;
                    objAxisLabels.Children.Add(objTxtY);
                }
                dblAxisStart += (float)lengthUnit.ToMeters(dblStepSize);
                dblAxisValue += dblStepSize;
            } while (dblAxisStart <= ptMax.Y);
            TextVisual3D objTxtMaxY = new TextVisual3D();
            objTxtMaxY.Text = "Y " + lengthUnit.GetPostfix();
            objTxtMaxY.Height = dblCoordinateSystemFontSize;
            objTxtMaxY.Position = new Point3D(ptMin.X - dblScalaOffset, ptMax.Y * (1.05), (blnDrawAxisXOnBottom ? ptMin.Z : 0));
            objTxtMaxY.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            objTxtMaxY.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            HelixViewPort.Children.Add(objTxtMaxY);

            #endregion Y-Axis
            return objAxisLabels;
        }

        /// <summary>
        /// Draws the z scala.
        /// </summary>
        /// <param name="dblScalaOffset">This parameter contains the offset for the scale labels.</param>
        private ModelVisual3D DrawScalaZ(double dblScalaOffset)
        {
            // With no positive height there is no Z scale, not even for negative values.
            if (ptMax.Z == 0)
                return null;

            double dblValueRange = lengthUnit.FromMeters(ptMax.Z - ptMin.Z);
            double dblStepSize = objLayoutHelper.CalculateStepSize(dblValueRange, 10);
            double calcMax = objMeasurement.GetMaxHeight(enmMeasurementDirection.PosZ);
            // The first Z tick is the minimum rounded to the nearest step, away from zero on a
            // tie. Example: -0.26 with a step of 0.1 gives -3 × 0.1 = -0.3. That tick can lie
            // slightly below the data.
            double calcMin = Math.Round(lengthUnit.FromMeters(ptMin.Z) / dblStepSize, 0,
                MidpointRounding.AwayFromZero) * dblStepSize;

            #region Z-Axis

            double dblAxisStart = calcMin;
            double dblAxisValue = dblAxisStart;
            dblAxisStart = lengthUnit.ToMeters(dblAxisStart);
            do
            {
                Point3D pt1 = new Point3D(ptMin.X - dblScalaOffset, ptMin.Y, dblAxisStart);
                Point3D pt2 = new Point3D(ptMin.X, ptMin.Y, dblAxisStart);
                var objScaleStepZ = new LinesVisual3D();
                objScaleStepZ.Points.Add(pt1);
                objScaleStepZ.Points.Add(pt2);
                objScaleStepZ.Thickness = 1;
                objAxisLabels.Children.Add(objScaleStepZ);

                // Z grid lines run along the side wall at ptMin.X and then across the back wall at
                // ptMax.Y.
                Point3D pt3 = new Point3D(ptMin.X, ptMax.Y, dblAxisStart);
                var objGridLineZ = new LinesVisual3D();
                objGridLineZ.Points.Add(pt2);
                objGridLineZ.Points.Add(pt3);
                objGridLineZ.Color = Colors.LightGray;
                objGridLineZ.Thickness = 0.5;
                objGridLines.Children.Add(objGridLineZ);

                Point3D pt4 = new Point3D(ptMax.X, ptMax.Y, dblAxisStart);
                var objGridLineZX = new LinesVisual3D();
                objGridLineZX.Points.Add(pt3);
                objGridLineZX.Points.Add(pt4);
                objGridLineZX.Color = Colors.LightGray;
                objGridLineZX.Thickness = 0.5;
                objGridLines.Children.Add(objGridLineZX);

                if (dblAxisStart != 0)
                {
                    var objTxtPlusY = new TextVisual3D();
                    objTxtPlusY.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtPlusY.UpDirection = new Vector3D(0, 0, 1);
                    objTxtPlusY.TextDirection = new Vector3D(0, 1, 0);
                    objTxtPlusY.Height = dblCoordinateSystemFontSize;
                    objTxtPlusY.Foreground = System.Windows.Media.Brushes.Gray;
                    objTxtPlusY.Position = new Point3D(ptMin.X, (ptMax.Y + ptMin.Y) / 2, dblAxisStart);
                    objGridLineLabels.Children.Add(objTxtPlusY);

                    var objTxtPlusX = new TextVisual3D();
                    objTxtPlusX.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtPlusX.UpDirection = new Vector3D(0, 0, 1);
                    objTxtPlusX.TextDirection = new Vector3D(1, 0, 0);
                    objTxtPlusX.Height = dblCoordinateSystemFontSize;
                    objTxtPlusX.Foreground = System.Windows.Media.Brushes.Gray;
                    objTxtPlusX.Position = new Point3D((ptMax.X + ptMin.X) / 2, ptMax.Y, dblAxisStart);
                    objGridLineLabels.Children.Add(objTxtPlusX);
                }
                if (dblAxisValue != 0 || (dblAxisValue == 0 && ptMin.Z < 0))
                {
                    var objTxtZ = new TextVisual3D();
                    objTxtZ.Text = dblAxisValue.ToString(lengthUnitFormat.FormatString);
                    objTxtZ.TextDirection = new Vector3D(-1, 0, 0);
                    objTxtZ.Height = dblCoordinateSystemFontSize;
                    objTxtZ.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtZ.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    objTxtZ.Position = new Point3D(ptMin.X - dblScalaOffset, ptMin.Y, dblAxisStart);
                    objTxtZ.IsDoubleSided = true;
                    objAxisLabels.Children.Add(objTxtZ);
                }
                dblAxisStart += (float)lengthUnit.ToMeters(dblStepSize);
                dblAxisValue += dblStepSize;
            } while (dblAxisStart <= ptMax.Z);
            TextVisual3D objMinMaxZ = new TextVisual3D();
            objMinMaxZ.Text = "Z " + lengthUnit.GetPostfix();
            objMinMaxZ.Height = dblCoordinateSystemFontSize;
            objMinMaxZ.Position = new Point3D(ptMin.X - dblScalaOffset, ptMin.Y, ptMax.Z * (1.05));
            objMinMaxZ.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            objMinMaxZ.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            HelixViewPort.Children.Add(objMinMaxZ);
            #endregion Z-Axis
            return objAxisLabels;
        }

        /// <summary>
        /// Setting the displayed axis labels.
        /// </summary>
        /// <param name="blnShow">When set (true), the axis labels of the coordinate systems are displayed,
        /// otherwise they are hidden.</param>
        private void SetAxisLabelVisibility(bool blnShow)
        {
            // This changes only the current viewport. The next redraw decides again from
            // blnShowAxisLabels.
            if (blnShow && !HelixViewPort.Children.Contains(objAxisLabels))
                HelixViewPort.Children.Add(objAxisLabels);
            else if (!blnShow)
                HelixViewPort.Children.Remove(objAxisLabels);
        }

        /// <summary>
        /// Sets the grid line visibility.
        /// </summary>
        /// <param name="blnShow">When set (true), the grid lines are displayed, otherwise they are hidden.</param>
        private void SetGridLineVisibility(bool blnShow)
        {
            // This changes only the current viewport. The next redraw adds the grid again only if
            // blnShowGridLines is set.
            if (blnShow && !HelixViewPort.Children.Contains(objGridLines))
                HelixViewPort.Children.Add(objGridLines);
            else if (!blnShow)
                HelixViewPort.Children.Remove(objGridLines);
        }

        /// <summary>
        /// Setting the displayed grid line labels.
        /// </summary>
        /// <param name="blnShow">When set (true), the grid line labels of the coordinate systems are displayed,
        /// otherwise they are hidden.</param>
        private void SetGridLineLabelsVisibility(bool blnShow)
        {
            if (blnShow && !HelixViewPort.Children.Contains(objGridLineLabels))
                HelixViewPort.Children.Add(objGridLineLabels);
            else if (!blnShow)
                HelixViewPort.Children.Remove(objGridLineLabels);
        }

        /// <summary>
        /// Adds lights to the model Group.
        /// </summary>
        /// <param name="objModelGroup">This parameter contains the help for the layered insertion of 3D objects.</param>
        private void AddLights(Model3DGroup objModelGroup)
        {
            AmbientLight l1 = new AmbientLight(System.Windows.Media.Colors.White);
            objModelGroup.Children.Add(l1);
        }

        private void SetMeasurementValuesVisibility(enmMeasurementValueVisibility measurementValueVilibility)
        {
        }

        private bool GetPointMeasurementValueVisibility(CPoint3DEx pt, double dblMinHeight, double dblMaxHeight)
        {
            bool blnIsValueVisible = true;
            switch (measurementValuesVisibility)
            {
                case enmMeasurementValueVisibility.All:
                    blnIsValueVisible = true;
                    break;

                case enmMeasurementValueVisibility.Maximums:
                    // The comparison is exact, so only points whose stored height equals the
                    // figure's extreme count as extremes. Several points can match at once.
                    blnIsValueVisible = pt.Height.Z == dblMaxHeight;
                    break;

                case enmMeasurementValueVisibility.Minimums:
                    blnIsValueVisible = pt.Height.Z == dblMinHeight;
                    break;

                case enmMeasurementValueVisibility.MinimumsAndMaximums:
                    blnIsValueVisible = pt.Height.Z == dblMinHeight || pt.Height.Z == dblMaxHeight;
                    break;

                case enmMeasurementValueVisibility.None:
                    blnIsValueVisible = false;
                    break;
            }
            return blnIsValueVisible;
        }

        /// <summary>
        /// Freezes the control from any measurement layout calculation and display update.
        /// </summary>
        public void SuspendLayout()
        {
            // While suspended, every redraw request clears the viewport and draws nothing.
            blnIsLayoutSuspended = true;
        }

        /// <summary>
        /// Frees the control from measurement layout calculation suspension.
        /// </summary>
        public void ResumeLayout()
        {
            // Resuming does not redraw by itself. Call Refresh afterwards to show the measurement
            // again.
            blnIsLayoutSuspended = false;
        }

        /// <summary>
        /// Refreshes the current measurement. The measurement layout is calculated, measurement elements are
        /// re-positioned in the coordinate system and the new figures coordinate system is drawn. (Camera position
        /// will also be maintained.)
        /// </summary>
        public void Refresh()
        {
            Refresh(false);
        }

        /// <summary>
        /// Refreshes the current measurement.
        /// </summary>
        /// <param name="blnSetCameraPosition">When set (<c>true</c>), the camera position is set to defaults.</param>
        public void Refresh(bool blnSetCameraPosition)
        {
            // The stored measurement is redrawn on a new thread, just as it is in SetMeasurement.
            SetMeasurement(objMeasurement, blnSetCameraPosition);
        }

        /// <summary>
        /// On mouse down.
        /// </summary>
        /// <param name="e">The mouse button-event information.</param>
        protected void OnMouseDown1(MouseButtonEventArgs e)
        {
            var mouseClickPos = e.GetPosition(HelixViewPort);
            var htResult = VisualTreeHelper.HitTest(HelixViewPort, mouseClickPos);
            // The exact type check matches only the value labels built in DrawPointValue. Clicking
            // one toggles its visibility. The next redraw shows the labels again as
            // MeasurementValuesVisibility selects them.
            if (htResult != null && htResult.VisualHit.GetType() == typeof(ModelUIElement3D))
            {
                ModelUIElement3D mdlVisual3D = (ModelUIElement3D)htResult.VisualHit;
                mdlVisual3D.Visibility = mdlVisual3D.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;

            }
        }

        /// <summary>
        /// Zoom extents.
        /// </summary>
        public void ZoomExtents()
        {
            // The fit is animated over 500 ms.
            HelixViewPort.ZoomExtents(500);
        }

        /// <summary>
        /// Handles the mouse down event of the helix port.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Mouse button event information.</param>
        private void HelixViewPort_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OnMouseDown1(e);
        }
    }
}
