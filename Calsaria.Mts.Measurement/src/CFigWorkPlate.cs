using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using Calsaria.Support;
using Calsaria.Support.Units;
using Calsaria.Mts.Database;

using System.ComponentModel;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Klasse für ein Basisteil welches nur aus 2 Linien besteht
    /// </summary>
    public class CFigWorkPlate : CFigure
    {
        #region Eigenschaften

        /// <summary>
        /// soll noch berechnete mit angezeigt werden
        /// </summary>
        [Browsable(true)]
        public override bool IsAbsolute
        {
            get { return base.IsAbsolute; }
            set { base.IsAbsolute = value; }
        }
        /// <summary>
        /// Zeigt an ob eine Figur geschlossen oder offen ist
        /// </summary>
        [Browsable(false)]
        public override bool ConnectPoints
        {
            get { return base.ConnectPoints; }
            set { base.ConnectPoints = value; }
        }
        /// <summary>
        /// Anzahl der Messstellen der Figur in Z Richtung, wird nur angezeigt wenn bei Step-Achse true ist
        /// </summary>
        [Browsable(false)]
        public override short StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }
        /// <summary>
        /// Anzahl Schritte einer Figur in Z Richtung, wird nur angezeigt wenn bei Step-Achse true ist
        /// </summary>
        [Browsable(false)]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }
        /// <summary>
        /// Setzt die Controls Property der Messachse Z
        /// </summary>
        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get { return base.MeasurementDeviceZ; }
            set { base.MeasurementDeviceZ = value; }
        }
        /// <summary>
        /// Setzt das Referenzgerät der Messachse Z
        /// </summary>
        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get { return base.ReferenceDeviceZ; }
            set { base.ReferenceDeviceZ = value; }
        }
        /// <summary>
        /// Art der Bestimmung der Winkel wer schließt mit wem
        /// </summary>
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }
        
        #endregion
        #region Konstruktoren

        /// <summary>
        /// Erzeugt ein neues CFigWorkPlate Objekt
        /// </summary>
        /// <param name="objMeasurement">Messung</param>
        public CFigWorkPlate(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            InitializeObject();
        }
        /// <summary>
        /// Erzeugt ein neues CFigWorkPlate Objekt
        /// </summary>
        /// <param name="objMeasurement">Messung</param>
        /// <param name="dr">Datarow mit den DB Infos</param>
        /// <param name="cn">Datenbankverbindung</param>
        public CFigWorkPlate(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
            : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        #endregion
        #region Initialisieren, Neuerzeichnen von Werten und Infos

        /// <summary>
        /// Initialisiert alle Eigenschaften des Objektes
        /// </summary>
        public override void  InitializeObject()
        {
            //Basisstruktur für ein CF Objekt aufbauen
            figureType = enmFigureType.WorkPlate;
            // A work plate has a fixed reference layout, so steps and the reference cannot be
            // changed.
            CanDisableSteps = false;
            CanChangeReference = false;
            blnHasXProps = HasDeviceStepsX;
            blnHasYProps = HasDeviceStepsY;
            blnHasZProps = HasDeviceStepsZ;
            blnHasCircularProps = true;
            blnIsGeometryMeasurement = true;
            blnHasAlignmentHelp = false;
            HasClosingErrorCorrection = false;
            // The tilt comes from the plate's own lines. A reference plate is handled through
            // IsReferenceFigure, not through a reference device.
            wayOfMeasurement = enmWayOfMeasurement.WithoutReference;
            IsAbsolute = true;
            lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Absolute };
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };
            // A larger scale factor multiplicator for this flat figure in the view.
            dblScaleFactorMultiplicator = 4;
            vctCameraDirection = new Vector3D(0, 1, 0);

            //Property Grid Einstellungen:
            //Grundeigenschaften
            FigureSize.MakeBrowsable(false);

        } //public override void InitializeObject()

        /// <summary>
        /// Erstellt die Linien der Figur
        /// </summary>
        public override void CreateFigure()
        {
            // Both lines are created with index 0.
            short shtIndex = 0;
            //Koordinatenebene Standardmäßig auf XY stellen
            CoordinatePlain = enmCoordinatePlain.XY;
            //clean up first
            Lines.Clear();
            //Defintion Linie 1 in X Richtung
            CLine ln = new CLine(this);
            // The X line crosses the middle of the Y extent. Example: 10 steps of 50 puts it at Y
            // = 250. The Y line is centred on X the same way, so the two lines cross at the plate
            // centre.
            ln.LineLocation = new CPoint3D(0, StepCountY * StepDistanceY / 2, 0);
            ln.LineType = enmLineType.Line;
            ln.StepCount = StepCountX;
            ln.StepDistance = StepDistanceX;
            ln.LineNumber = 1;
            ln.MeasurementDirection = enmMeasurementDirection.PosX;
            ln.DeviceDirection = enmMeasurementDirection.PosX;
            ln.InclinationDirection = enmMeasurementDirection.PosZ;
            ln.CreateLine(shtIndex);
            lstLines.Add(ln);
            //Defintion Linie 2 in Y Richtung
            CLine ln2 = new CLine(this);
            ln2.LineLocation = new CPoint3D(StepCountX * StepDistanceX / 2, 0, 0);
            ln2.LineType = enmLineType.Line;
            ln2.StepCount = StepCountY;
            ln2.StepDistance = StepDistanceY;
            ln2.LineNumber = 2;
            ln2.MeasurementDirection = enmMeasurementDirection.PosY;
            ln2.DeviceDirection = enmMeasurementDirection.PosY;
            ln2.InclinationDirection = enmMeasurementDirection.PosZ;
            // The 90 degree step angle turns the second line so that it runs along Y.
            ln2.StepAngle = AngleUnit.Degree.ConvertFrom(90.0);
            ln2.CreateLine(shtIndex);
            lstLines.Add(ln2);

            // The base class is called last so that it works on the two lines already built here.
            base.CreateFigure();
        } //public override void CreateFigure()

        /// <summary>
        /// Erstellt die Darstellung der Figur im 3D Modell
        /// </summary>
        /// <param name="lstFigurePoints">Listen für die Punkte der Figur</param>
        /// <returns>Der 3d Darstellung der Figur</returns>
        public override List<ModelVisual3D> CreateFigureObject3D(ref List<KeyValuePair<string, Point3D>> lstFigurePoints)
        {
            //Initialisierung
            List<ModelVisual3D> lstMVFigure3D = new List<ModelVisual3D>();

            #region Erstellung Basisplatte

            //Initialisierung der Transparenz im 3D Modell
            int shtTransparency = 40;

            //Material
            DiffuseMaterial material = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)shtTransparency, Colors.LightGray.R, Colors.LightGray.G, Colors.LightGray.B)));
            //Dicke Der Arbeitsplatte
            double dblPlateHeight = Math.Round((this.szObjectSize.Length + this.szObjectSize.Width) * 0.01, 10);
            //Erstellen eines 3d Objektes
            BoxVisual3DEx mvix = new BoxVisual3DEx();
            // The plate hangs below the object location by its thickness, and the centre Z is
            // halved accordingly. The bounding box below spans from Z minus the height up to Z.
            mvix.Center = new Point3D(this.ptObjectLocation.X + this.szObjectSize.Length / 2, this.ptObjectLocation.Y + this.szObjectSize.Width / 2, (ptObjectLocation.Z - dblPlateHeight) / 2);
            mvix.Length = this.szObjectSize.Length;
            mvix.Width = this.szObjectSize.Width;
            mvix.Height = dblPlateHeight;
            mvix.Material = material;
            mvix.BackMaterial = material;
            mvix.Figure = this;
            //Grenzkasten des 3D Modells
            HelixToolkit.Wpf.BoundingBoxVisual3D bbix = new HelixToolkit.Wpf.BoundingBoxVisual3D();
            bbix.Fill = System.Windows.Media.Brushes.Black;
            // The edge line width scales with the figure size, for example 0.0005 × (1000 + 500) =
            // 0.75.
            bbix.Diameter = (this.szFigureSize.Length + this.szFigureSize.Width) * 0.0005;
            bbix.BoundingBox = new Rect3D(new Point3D(ptObjectLocation.X
                    , ptObjectLocation.Y
                    , ptObjectLocation.Z - mvix.Height),
                        new System.Windows.Media.Media3D.Size3D(mvix.Length
                    , mvix.Width
                    , mvix.Height));

            //Hinzufügen der Bounding Box zum 3D Modell
            mvix.Children.Add(bbix);

            #endregion

            #region Erstellung Grundschiene

            BoxVisual3DEx mvixBase = new BoxVisual3DEx();
            mvixBase.Center = new Point3D(this.ptObjectLocation.X + this.szObjectSize.Length / 2, this.ptObjectLocation.Y + this.szObjectSize.Width / 2, (ptObjectLocation.Z - dblPlateHeight) / 2);
            mvixBase.Length = this.szObjectSize.Length;
            mvixBase.Width = this.szObjectSize.Width;
            mvixBase.Height = dblPlateHeight;
            mvixBase.Material = HelixToolkit.Wpf.Materials.LightGray;

            HelixToolkit.Wpf.BoundingBoxVisual3D bbixBase = new HelixToolkit.Wpf.BoundingBoxVisual3D();
            bbixBase.Fill = System.Windows.Media.Brushes.Black;
            bbixBase.Diameter = (this.szFigureSize.Length + this.szFigureSize.Width) * 0.001;
            bbixBase.BoundingBox = new Rect3D(new Point3D(ptObjectLocation.X
                    , ptObjectLocation.Y
                    , ptObjectLocation.Z - mvixBase.Height),
                    new Size3D(mvixBase.Length
                    , mvixBase.Width
                    , mvixBase.Height));

            //Hinzufügen der Bounding Box zum 3D Modell
            mvixBase.Children.Add(bbixBase);

            #region Einfügen Licht

            Model3DGroup group = new Model3DGroup();
            ModelVisual3D device3d = new ModelVisual3D();

            //Hinzfügung von PointLight
            group.Children.Add(new PointLight(System.Windows.Media.Colors.White,
                    new Point3D(ptObjectLocation.X + szObjectSize.Length / 2, ptObjectLocation.Y - szObjectSize.Width / 2, ptObjectLocation.Z + szObjectSize.Length + szObjectSize.Width)));
            
            device3d.Content = group;
            mvixBase.Children.Add(device3d);

            #endregion

            // Referenz figur neigung Identifizieren
            double? refFigleftToRightInclination = 0, refFigtopToBottomInclination = 0;
            // Tilts are reported relative to the reference plate among the parent's children.
            // Without a child relationship or a reference figure, the offsets stay 0 and the
            // absolute tilt is used.
            if (this.IsChildFigure)
            {
                // Only the first child marked as the reference counts. The reference figure can
                // also be this plate, which gives it a relative tilt of 0.
                CFigure referenceFigure = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure == true);
                if (referenceFigure != null)
                {
                    refFigleftToRightInclination = referenceFigure.GetInclinationX();
                    if (!refFigleftToRightInclination.HasValue)
                        refFigleftToRightInclination = 0;

                    refFigtopToBottomInclination = referenceFigure.GetInclinationY();
                    if (!refFigtopToBottomInclination.HasValue)
                        refFigtopToBottomInclination = 0;
                }
            }

            //Festelung Winkelausrichteung - von 30 Grad auf einzelne Figuren verteilen
            double angleMultiplier = 1;
            // Nullable arithmetic: if this plate has no X or Y line, the difference is null rather
            // than zero.
            double? leftToRightInclination = GetInclinationX() - refFigleftToRightInclination;
            double? topToBottomInclination = GetInclinationY() - refFigtopToBottomInclination;
            double? compoundInclination = this.GetCompoundInclination(leftToRightInclination, topToBottomInclination);
            //Angle Multiplier is the ratio for the rotation (3Dto2D ratio) thus 30 / 360 --> is for 30 degree mapping
            if (compoundInclination.HasValue)
            {
                // When this plate is a child, the scale is shared across all sibling plates: each
                // sibling's compound inclination is summed, so together the plates spread over the
                // 30 degree range instead of each filling it alone. Example: siblings with 0.002
                // and 0.004 give a denominator of 0.006. A sibling whose compound inclination is
                // null makes the cast throw, and a total of zero leaves the multiplier at 1.
                double denominator = IsChildFigure ? objParentFigure.ChildFigures.Sum(f => (double)f.GetCompoundInclination()) : (double)compoundInclination.Value;
                if (denominator != 0)
                    angleMultiplier = AngleUnit.Degree.ConvertFrom(30.0) / denominator;
            }

            // The inclination is scaled onto the 30 degree display range and negated so that the
            // drawn tilt follows the rotation convention of the 3D view. With no compound
            // inclination the rotation angle is 0 and the plate is drawn flat.
            compoundInclination = AngleUnit.Degree.ConvertTo((!compoundInclination.HasValue) ? 0 : (double)compoundInclination.Value * angleMultiplier * -1);
            // Rotation axis in the XY plane: the Y-axis tilt goes into X with its sign flipped and
            // the X-axis tilt goes into Y, so the plate rotates about a line perpendicular to its
            // steepest slope. If either component is null, the cast throws.
            Vector3D axis = new Vector3D((double)-topToBottomInclination, (double)leftToRightInclination, 0);
            RotateTransform3D transform = new RotateTransform3D(new AxisAngleRotation3D(axis, (double)compoundInclination)
                    , new Point3D(ptObjectLocation.X + szFigureSize.Length / 2, ptObjectLocation.Y + szFigureSize.Width / 2, ptObjectLocation.Z));

            // The same transform goes on the base rail and on both measuring lines, so the lines
            // stay on the tilted plate surface. The transparent plate (mvix) is not rotated and
            // shows the untilted position.
            mvixBase.Transform = transform;

            HelixToolkit.Wpf.AttachedProperties.SetName(mvixBase, enmBaseFigures.WorkPlate.ToString());
            mvixBase.Figure = this;

            // Both lines are assumed to exist, because the casts below dereference them directly.
            // CreateFigure must have run first, otherwise these calls throw.
            CLine lnFigWrkPlateFigLeftToRight = lstLines.FirstOrDefault(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            CLine lnFigWrkPlateFigTopToBottom = lstLines.FirstOrDefault(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);

            (lnFigWrkPlateFigLeftToRight.UIElement as ModelVisual3D).Transform = transform;
            (lnFigWrkPlateFigTopToBottom.UIElement as ModelVisual3D).Transform = transform;

            #endregion

            // The order of the two visuals, base first and plate second, matches the order of the
            // entries added to lstFigurePoints.
            lstMVFigure3D.Add(mvixBase);
            lstMVFigure3D.Add(mvix);

            // Record order: axis X,Y,Z, angle, then the rotation centre X,Y,Z. The consumer of
            // lstFigurePoints parses this comma-separated layout, so the order must not change.
            string strFigureText = axis.X.ToString(CultureInfo.InvariantCulture) + "," + axis.Y.ToString(CultureInfo.InvariantCulture) + "," + axis.Z.ToString(CultureInfo.InvariantCulture) + "," + ((double)compoundInclination).ToString(CultureInfo.InvariantCulture)
                + "," + (ptObjectLocation.X + szFigureSize.Length / 2).ToString(CultureInfo.InvariantCulture) + "," + (ptObjectLocation.Y + szFigureSize.Width / 2).ToString(CultureInfo.InvariantCulture) + "," + ptObjectLocation.Z.ToString(CultureInfo.InvariantCulture);
            lstFigurePoints.Add(new KeyValuePair<string, Point3D>(AssessmentMethod.ToString() + "," + this.ViewMode3D.ToString() + "," + FigureType.ToString() + "," + mvixBase.Length.ToString(CultureInfo.InvariantCulture) + "," + mvixBase.Width.ToString(CultureInfo.InvariantCulture) + "," + mvixBase.Height.ToString(CultureInfo.InvariantCulture)
                    + "," + strFigureText, mvixBase.Center));

            // The untilted plate gets a zero rotation record with the same seven-field layout.
            strFigureText = "0,0,0,0,0,0,0";
            lstFigurePoints.Add(new KeyValuePair<string, Point3D>(AssessmentMethod.ToString() + "," + this.ViewMode3D.ToString() + "," + FigureType.ToString() + ","
                    + mvix.Length.ToString(CultureInfo.InvariantCulture) + "," + mvix.Width.ToString(CultureInfo.InvariantCulture) + "," + mvix.Height.ToString(CultureInfo.InvariantCulture)
                    + "," + strFigureText, mvix.Center));


            return lstMVFigure3D;
        }

        /// <summary>
        /// Konvertiert alle Werte ins Absolte, wichtig für Unterbetrachtungen wie Ausgleichsrechnung, geschlossene Schlaufe oder Korrekturrechnung nach ISO
        /// </summary>
        public override void ToAbsolute()
        {
            base.ToAbsolute();
        }
        /// <summary>
        /// Berechnet die Anstiege der Figur
        /// </summary>
        /// <param name="objAssessment">Vergleichsobjekt</param>
        public override void CalculateObjectInclination(CAssessment objAssessment)
        {
            try
            {
                CTrace.TraceStartMethod(objAssessment);
                // Referenz figur neigung Identifizieren
                double? refFigleftToRightInclination = 0, refFigtopToBottomInclination = 0;
                if (this.IsChildFigure)
                {
                    CFigure referenceFigure = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure == true);
                    if (referenceFigure != null)
                    {
                        refFigleftToRightInclination = referenceFigure.GetInclinationX();
                        if (!refFigleftToRightInclination.HasValue)
                            refFigleftToRightInclination = 0;

                        refFigtopToBottomInclination = referenceFigure.GetInclinationY();
                        if (!refFigtopToBottomInclination.HasValue)
                            refFigtopToBottomInclination = 0;
                    }
                }

                //Geneigheit berechnen
                enmMeasurementDirection measurementDirection = objAssessment.MeasurementDirection.Abs();
                // Each assessment adds at most one value, chosen by its direction's absolute
                // value. A null tilt adds nothing, and any other direction adds no value.
                switch (measurementDirection)
                {
                    case enmMeasurementDirection.PosX:
                        double? leftToRightInclination = GetInclinationX() - refFigleftToRightInclination;
                        if (leftToRightInclination != null)
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, (double)leftToRightInclination));
                        break;
                    case enmMeasurementDirection.PosY:
                        double? topToBottomInclination = GetInclinationY() - refFigtopToBottomInclination;
                        if (topToBottomInclination != null)
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, (double)topToBottomInclination));
                        break;
                    // GetCompoundInclination subtracts the reference plate's tilts itself, as the
                    // X and Y cases above do.
                    case enmMeasurementDirection.MultiDirection:
                        double? inclination = GetCompoundInclination();
                        if (inclination != null)
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, (double)inclination));
                        break;
                }

                //Linienverfahren bestimmen
                switch (assessmentMethod)
                {
                    case enmAssessmentMethod.LinearRegression:
                        foreach (CLine objLine in lstLines)
                        {
                            objLine.ToLinearRegression();
                        }
                        break;
                    case enmAssessmentMethod.ISO1101:
                        foreach (CLine objLine in lstLines)
                        {
                            objLine.ToIso1101();
                        }
                        break;
                    case enmAssessmentMethod.Endpoint:
                        foreach (CLine objLine in lstLines)
                        {
                            objLine.ToEndPoint();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments er = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, er);
                CException.ShowErrorMessage(er);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Baut eine Linie horizontal
        /// </summary>
        /// <returns>Neigung in Grad</returns>
        public override double? GetInclinationX()
        {
            CLine ln = this.lstLines.FirstOrDefault(ln1 => ln1.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            if (ln != null)
            {
                // A clone is used so that converting to absolute and fitting do not change the
                // stored line.
                ln = (CLine)ln.Clone();
                ln.ToAbsolute();
                // The slope coefficient of the linear regression along the inclination direction
                // is the tilt of this axis.
                double? dblInclination = ln.ToLinearRegression(ln.InclinationDirection, true).Get_Coeff_b();
                return dblInclination;
            }
            return null;
        }
        /// <summary>
        /// Baut eine Linie vertikal
        /// </summary>
        /// <returns>Neigung in Grad</returns>
        public override double? GetInclinationY()
        {
            CLine ln = this.lstLines.FirstOrDefault(ln1 => ln1.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);
            if (ln != null)
            {
                ln = (CLine)ln.Clone();
                ln.ToAbsolute();
                double? dblInclination = ln.ToLinearRegression(ln.InclinationDirection, true).Get_Coeff_b();
                return dblInclination;
            }
            return null;
        }

        /// <summary>
        /// Zeichnet den Namen der Figur im 3D Modell, für die Arbeitsplatte ohne Darstellung
        /// </summary>
        /// <param name="mvFigure">Canvas der Figur</param>
        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
        }

        /// <summary>
        /// Zeichnet die Figur an sich neu
        /// </summary>
        /// <param name="e">Vorgabe für das zeichnen</param>
        /// <param name="dblScaleFactor">Skalierungsfaktor</param>
        /// <param name="controlMargin">Margin zu den Seiten</param>
        public override void DrawObject(PaintEventArgs e, double dblScaleFactor, System.Windows.Forms.Padding controlMargin)
        {
            // A plain rectangle in 2D, placed from the object location and the figure bounds, both
            // scaled and offset by the control margin.
            e.Graphics.DrawRectangle(Pens.Black, controlMargin.Left + (float)(ObjectLocation.X * dblScaleFactor), controlMargin.Top + (float)(ObjectLocation.Y * dblScaleFactor)
                    , (float)(FigureBounds.Size.Length * dblScaleFactor), (float)(FigureBounds.Size.Width * dblScaleFactor));
        }

        #endregion

    } //public class CFigWorkPlate 
} //namespace Calsaria.Mts.Measurement
