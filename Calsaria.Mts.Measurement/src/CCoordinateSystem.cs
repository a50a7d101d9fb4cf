using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;



namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Zeichnet mit den Maßen (Abmasse) um die Messaufgabe ein Achsenkreuz.
    /// </summary>
    public class CCoordinateSystem
    {
        /// <summary>
        /// Das Achsenkreuz
        /// </summary>
        private ModelVisual3D mvCoordinateSystem = new ModelVisual3D();
        /// <summary>
        /// Das Achsenkreuz der Nachverarbeitung.
        /// </summary>
        private ModelVisual3D mvAssessmentCoordinateSystem = new ModelVisual3D();

        /// <summary>
        /// Das Achsenkreuz
        /// </summary>
        private ModelVisual3D mvCoordinateSystemAxis = new ModelVisual3D();
        /// <summary>
        /// Das Achsenkreuz der Ebenen
        /// </summary>
        private ModelVisual3D mvCoordinateSystemPlains = new ModelVisual3D();
        /// <summary>
        /// Das Achsenkreuz der Ausgleichsgeraden
        /// </summary>
        private ModelVisual3D mvCoordinateSystemAssessmentAxis = new ModelVisual3D();


        //Die Figur
        /// <summary>
        /// Die Figur .
        /// </summary>
        private CFigure fig;
        /// <summary>
        /// Der Zeichenkontext.
        /// </summary>
        private CFigureDrawer3D fd;
        /// <summary>
        /// Zeichnet die Skala
        /// </summary>
        private CScala objScala;

        //Properties

        /// <summary>
        /// Das Achsenkreuz
        /// </summary>
        public ModelVisual3D CoordinateSystemAxis
        {
            // Returns the same container that CreateCoordinateSystemAxis clears and refills, so a
            // reference taken once stays current after every rebuild. Assigning a different visual
            // makes the next rebuild fill that one instead; the replacement does not get the name
            // the constructor gave the original.
            get { return mvCoordinateSystemAxis; }
            set { mvCoordinateSystemAxis = value; }
        }
        /// <summary>
        /// Das Achsenkreuz der Ebenen.
        /// </summary>
        public ModelVisual3D CoordinateSystemPlains
        {
            // Exposes the planes container. In this class it is only named in the constructor and
            // emptied by Clear; none of the create methods add children to it.
            get { return mvCoordinateSystemPlains; }
            set { mvCoordinateSystemPlains = value; }
        }
        /// <summary>
        /// Zeichnets die Nachveraberiungsachsen (Bestglättungsrechnung) ?
        /// </summary>
        public bool DrawAssessmentAxis
        { 
            // Read by the parameterless CreateCoordinateSystem and
            // CreateAssessmentCoordinateSystem overloads. It also gates
            // CreateCoordinateSystem(bool), because that overload calls the parameterless
            // CreateAssessmentCoordinateSystem, so both this value and the argument must be true
            // for assessment axes to be added.
            get { return blnDrawAssessmentAxis; }
            set { blnDrawAssessmentAxis = value; }
        }
        /// <summary>
        /// Exposes the CScala built in the constructor from the same figure and drawer; it supplies
        /// the scale end values that set the length and arrow-head size of every axis here. After
        /// Dispose it returns null.
        /// </summary>
        public CScala Scala
        {
            get { return objScala; }
        }
        /// <summary>
        /// Liefert oder setzt den Durchmesser der Achsen. Die Breite bestimmt die Dicke des Pfeilkopfes.
        /// </summary>
        public double CoordinateSystemAxisThickness
        {
            // Thickness assigned to the axis segments when they are built; the default is 3.
            // Changing it only affects segments built by later create calls, because existing
            // visuals are not touched.
            get { return dblCoordinateSystemAxisThickness; }
            set
            {
                dblCoordinateSystemAxisThickness = value;
            }
        }
        /// <summary>
        /// Liefert oder setzt den Durchmesserfaktor der Koordinatensystemachsen.
        /// </summary>
        public double ArrowDiameterFactor
        {
            get { return dblArrowDiameterFactor; }
            set { dblArrowDiameterFactor = value; }
        }
        /// <summary>
        /// Liefert oder setzt den Längenfaktor der Koordinatensystemachsen.
        /// </summary>
        public double ArrowLengthFactor
        {
            get { return dblArrowLengthFactor; }
            set { dblArrowLengthFactor = value; }
        }

        /// <summary>
        /// Liefert den Durchmesserfaktor der Koordinatensystemachsen.
        /// </summary>
        public double ArrowAssessmentDiameterFactor
        {
            // Scales the diameter of the black ArrowVisual3D on the per-figure negative Z
            // assessment axis. The diameter is this factor times the sum, over X, Y and Z, of
            // fd.MaxPosition minus fd.MaxFigurePosition. The value is stored without any range
            // check.
            get { return dblArrowAssessmentDiameterFactor; }
            set { dblArrowAssessmentDiameterFactor = value; }
        }
        /// <summary>
        /// Liefert oder setzt den Längenfaktor der Koordinatensystemachsen.
        /// </summary>
        public double ArrowAssessmentLengthFactor
        {
            // Scales the length of the same black negative Z arrow, using the same summed distance
            // as the diameter factor. A sum of 100 with the default 0.01 gives an arrow length of
            // 1.
            get { return dblArrowAssessmentLengthFactor; }
            set { dblArrowAssessmentLengthFactor = value; }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den entsprechenden Achsen.
        /// </summary>
        public bool ShowCoordinateSystem
        {
            // Master switch: a main axis is drawn when either this flag or the axis's own flag is
            // true, so setting it overrides per-axis flags that are false. The backing field
            // starts from Config.MeasurementLayout and is only read again at the next
            // CreateCoordinateSystem call.
            get { return blnShowCoordinateSystem; }
            set
            {
                blnShowCoordinateSystem = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für X Achse.
        /// </summary>
        public bool ShowCoordinateSystemAxisX
        {
            // Enables the positive and negative X main axes, combined by OR with
            // ShowCoordinateSystem. Each of them still needs a nonzero object extent on its side
            // of X and an X scale position other than None.
            get { return blnShowCoordinateSystemAxisX; }
            set
            {
                blnShowCoordinateSystemAxisX = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für Y Achse.
        /// </summary>
        public bool ShowCoordinateSystemAxisY
        {
            // Enables the Y main axes, combined by OR with ShowCoordinateSystem. They also need a
            // nonzero object extent in Y and a Y scale position other than None.
            get { return blnShowCoordinateSystemAxisY; }
            set
            {
                blnShowCoordinateSystemAxisY = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für Z Achse.
        /// </summary>
        public bool ShowCoordinateSystemAxisZ
        {
            // Enables the Z main axes, combined by OR with ShowCoordinateSystem. The positive Z
            // axis is suppressed in addition for measuring beams, the Wobble2D view and children
            // of measuring beams.
            get { return blnShowCoordinateSystemAxisZ; }
            set
            {
                blnShowCoordinateSystemAxisZ = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für die Nachverarbeitung der einzelnen Ausgleichsgeraden an den entsprechenden Achsen.
        /// </summary>
        public bool ShowAssessmentCoordinateSystem
        {
            // Master switch for the assessment axes. It is combined by OR with each per-axis
            // assessment flag, both in CreateCoordinateSystemAssessmentAxis and in its per-figure
            // variant.
            get { return blnShowAssessmentCoordinateSystem; }
            set
            {
                blnShowAssessmentCoordinateSystem = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für die Nachverarbeitung der einzelnen Ausgleichsgeraden an X Achse.
        /// </summary>
        public bool ShowAssessmentCoordinateSystemAxisX
        {
            // Enables the positive and negative X assessment axes, each only when the matching
            // height extent in X is nonzero.
            get { return blnShowAssessmentCoordinateSystemAxisX; }
            set
            {
                blnShowAssessmentCoordinateSystemAxisX = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für die Nachverarbeitung der einzelnen Ausgleichsgeraden an Y Achse.
        /// </summary>
        public bool ShowAssessmentCoordinateSystemAxisY
        {
            // Enables the Y assessment axes. The positive one is also skipped when the figure
            // measures yaw; the negative one has no such check.
            get { return blnShowAssessmentCoordinateSystemAxisY; }
            set
            {
                blnShowAssessmentCoordinateSystemAxisY = value;
            }
        }
        /// <summary>
        /// Zeichnet das Koordinatensystem an den für die Nachverarbeitung der einzelnen Ausgleichsgeraden an Z Achse.
        /// </summary>
        public bool ShowAssessmentCoordinateSystemAxisZ
        {
            // Enables the Z assessment axes. In the figure-wide path they also need an assessment
            // Z scale position other than None and a view mode other than Wobble2D.
            get { return blnShowAssessmentCoordinateSystemAxisZ; }
            set
            {
                blnShowAssessmentCoordinateSystemAxisZ = value;
            }
        }

        /// <summary>
        /// Zeichnets die Nachveraberiungsachsen (Bestglättungsrechnung) ?
        /// </summary>
        private bool blnDrawAssessmentAxis = true;

        /// <summary>
        /// Die Dicke der Koordinatensystemachsen.
        /// </summary>
        private double dblCoordinateSystemAxisThickness = 3;
        /// <summary>
        /// Liefert oder setzt den Durchmesserfaktor der Koordinatensystemachsen. Der Faktor wird mulitipliziert mit der maximalen Gesamtlänge aller Figuren.
        /// </summary>
        private double dblArrowDiameterFactor = 0.003;
        /// <summary>
        /// Liefert oder setzt den Längenfaktor der Koordinatensystemachsen. Der Faktor wird mulitipliziert mit der maximalen Gesamtlänge aller Figuren.
        /// </summary>
        private double dblArrowLengthFactor = 0.01;

        /// <summary>
        /// Liefert oder setzt den Durchmesserfaktor der Koordinatensystemachsen. Der Faktor wird mulitipliziert mit der maximalen Gesamtlänge aller Figuren.
        /// </summary>
        private double dblArrowAssessmentDiameterFactor = 0.004;
        /// <summary>
        /// Liefert oder setzt den Längenfaktor der Koordinatensystemachsen. Der Faktor wird mulitipliziert mit der maximalen Gesamtlänge aller Figuren.
        /// </summary>
        private double dblArrowAssessmentLengthFactor = 0.01;

        /// <summary>
        /// Zeichne das Achsenkreuz an den Koordinatenachsen.
        /// </summary>
        private bool blnShowCoordinateSystem = Config.MeasurementLayout.ShowCoordinateSystem;
        /// <summary>
        /// Zeichne das Achsenkreuz an der X Achse.
        /// </summary>
        private bool blnShowCoordinateSystemAxisX = Config.MeasurementLayout.ShowCoordinateSystemAxisX;
        /// <summary>
        /// Zeichne das Achsenkreuz an der Y Achse.
        /// </summary>
        private bool blnShowCoordinateSystemAxisY = Config.MeasurementLayout.ShowCoordinateSystemAxisY;
        /// <summary>
        /// Zeichne das Achsenkreuz an der Z Achse.
        /// </summary>
        private bool blnShowCoordinateSystemAxisZ = Config.MeasurementLayout.ShowCoordinateSystemAxisZ;

        /// <summary>
        /// Zeichne das Achsenkreuz an den Koordinatenachsen.
        /// </summary>
        private bool blnShowAssessmentCoordinateSystem = Config.MeasurementLayout.ShowAssessmentCoordinateSystem;
        /// <summary>
        /// Zeichne das Achsenkreuz an der X Achse.
        /// </summary>
        private bool blnShowAssessmentCoordinateSystemAxisX = Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisX;
        /// <summary>
        /// Zeichne das Achsenkreuz an der Y Achse.
        /// </summary>
        private bool blnShowAssessmentCoordinateSystemAxisY = Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisY;
        /// <summary>
        /// Zeichne das Achsenkreuz an der Z Achse.
        /// </summary>
        private bool blnShowAssessmentCoordinateSystemAxisZ = Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ;

        /// <summary>
        /// Der Konstruktor
        /// </summary>
        /// <param name="fig">das Figur</param>
        /// <param name="fd">der Zeichenkontext.</param>
        public CCoordinateSystem(CFigure fig, CFigureDrawer3D fd)
        {
            // Keeps the figure and drawer and builds the scale from the same pair, so the scale
            // values it returns refer to the extents this class reads from fd.
            this.fig = fig;
            this.fd = fd;
            objScala = new CScala(fig, fd);

            // Names four containers with HelixToolkit's SetName; mvCoordinateSystemAssessmentAxis
            // is left unnamed.
            mvCoordinateSystem.SetName("coordinate_system");
            mvAssessmentCoordinateSystem.SetName("assessment_coordinate_system");
            mvCoordinateSystemAxis.SetName("coordinate_system_axis");
            mvCoordinateSystemPlains.SetName("coordinate_system_plains");
        }

        /// <summary>
        /// Liefert das komplette Reißbrett mit dem Achsenkreuz der Verarbeitung in Verbindung Bestglättungsrechnung.
        /// </summary>
        /// <returns>das Reißbrett</returns>
        public ModelVisual3D CreateCoordinateSystem()
        {
            // Delegates using the DrawAssessmentAxis field, which defaults to true.
            return CreateCoordinateSystem(blnDrawAssessmentAxis);
        }
        /// <summary>
        /// Liefert das komplette Reißbrett mit dem Achsenkreuz der Verarbeitung in Verbindung Bestglättungsrechnung.
        /// </summary>
        /// <param name="blnDrawAssessmentAxis">soll die Ausgleichbgeraden gezeichnet werden.</param>
        /// <returns>das Reißbrett</returns>
        public ModelVisual3D CreateCoordinateSystem(bool blnDrawAssessmentAxis)
        {
            try
            {
                // The start and end trace calls sit in try/finally, so the end is recorded even
                // when building the axes throws.
                CTrace.TraceStartMethod(blnDrawAssessmentAxis);

                //Achsenkreuz erstellen
                mvCoordinateSystem.Children.Clear();
                // The same mvCoordinateSystemAxis instance is added on every call. The preceding
                // Clear detaches it first, which is required because a WPF Visual3D can have only
                // one parent and adding one that is still attached throws.
                mvCoordinateSystem.Children.Add(CreateCoordinateSystemAxis());
                //Skala einzeichnen
                objScala.CreateMainScala();
                //Werden die Ausgleichsgeraden gezeichnet, wird der statische Berechnungsaspekt ermittelt und gezeichnet.
                if (blnDrawAssessmentAxis)
                {
                    // Rebuilds the assessment container through the parameterless overload, which
                    // reads the DrawAssessmentAxis field rather than this argument; with the field
                    // false the container is emptied and left empty. The returned visual is
                    // discarded, so the assessment cross is not placed under mvCoordinateSystem.
                    CreateAssessmentCoordinateSystem();
                    // When the argument is false this block is skipped. Earlier assessment
                    // segments are still gone, because CreateCoordinateSystemAxis has already
                    // emptied mvCoordinateSystemAssessmentAxis.
                    objScala.CreateAssessmentScala();
                }
                // Returns the shared container itself, not a copy; its single child is
                // mvCoordinateSystemAxis.
                return mvCoordinateSystem;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Liefert das komplette Achsenkreuz  in Verbindung Bestglättungsrechnung.
        /// </summary>
        /// <returns>das Reißbrett</returns>
        public ModelVisual3D CreateAssessmentCoordinateSystem()
        {
            // Delegates using the DrawAssessmentAxis field.
            return CreateAssessmentCoordinateSystem(blnDrawAssessmentAxis);
        }
        /// <summary>
        /// Liefert das komplette Achsenkreuz in Verbindung Bestglättungsrechnung.
        /// </summary>
        /// <returns>das Reißbrett</returns>
        public ModelVisual3D CreateAssessmentCoordinateSystem(bool blnDrawAssessmentAxis)
        {
            try
            {
                // Traced in try/finally like CreateCoordinateSystem, so the end trace runs even if
                // building throws.
                CTrace.TraceStartMethod(blnDrawAssessmentAxis);

                //Achsenkreuz erstellen
                mvAssessmentCoordinateSystem.Children.Clear();
                //Prüfen
                if (blnDrawAssessmentAxis)
                {
                    // Adds the shared mvCoordinateSystemAssessmentAxis each time; the Clear above
                    // detaches it first, as WPF's single-parent rule requires. With the argument
                    // false the container is returned with no children.
                    mvAssessmentCoordinateSystem.Children.Add(CreateCoordinateSystemAssessmentAxis());
                }
                // Returns the same instance on every call, so a caller holding it sees later
                // rebuilds.
                return mvAssessmentCoordinateSystem;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }

        }

        /// <summary>
        /// Zeichnet mit den Maßen (Abmasse) um die Messaufgabe ein Achsenkreuz.
        /// </summary>
        /// <returns>Lieferte das Achsenkreuz zurück.</returns>
        private ModelVisual3D CreateCoordinateSystemAxis()
        {
            // Both the main and the assessment segment containers are emptied here, so every main
            // rebuild also drops the assessment segments until
            // CreateCoordinateSystemAssessmentAxis adds them again.
            mvCoordinateSystemAxis.Children.Clear();
            mvCoordinateSystemAssessmentAxis.Children.Clear();

            //X-Koordinaten
            // Prüfen, ob der maximale Wert X ungleich Null, wenn true, dann messe ich im Positiven...
            if ((fd.MaxObjectPosition.X != 0) && (fd.Figure.ScalaXPosition != enmScalaPosition.None))
            {
                // ...und soll die Achse für die Messung in X Richtung gezeichnet werden.
                if ((blnShowCoordinateSystemAxisX || blnShowCoordinateSystem))
                {
                    // The X arrow head is sized from the full scale span in X, minimum to maximum,
                    // while the Y and Z heads use only their maximum.
                    double dblMaxScalaMeasurePositionX = objScala.GetMaxScalaPositionX();
                    double dblMinScalaMeasurePositionX = objScala.GetMinScalaPositionX();
                    //Punkte
                    Point3D ptStart = GetAxisStartPoint(enmMeasurementDirection.PosX);
                    // The end comes from GetAxisEndPoint with the scale maximum: with the scale on
                    // the right it is MaxFigurePosition.X plus the maximum, otherwise the maximum
                    // itself.
                    Point3D ptEnd = GetAxisEndPoint(enmMeasurementDirection.PosX, dblMaxScalaMeasurePositionX);

                    //Achse zeichnen
                    LinesVisual3D caX = new LinesVisual3D();
                    caX.Thickness = dblCoordinateSystemAxisThickness;
                    caX.Points.Add(ptStart);
                    caX.Points.Add(ptEnd);
                    caX.SetName("coordinate_system_axis_x");
                    caX.Color = Colors.Red;
                    caX.Thickness = 3;

                    //Pfeilkopf zeichnen
                    TruncatedConeVisual3D tcrX = new TruncatedConeVisual3D();
                    // The cone sits at the line end with its axis along +X. Height is 3% and base
                    // radius 0.5% of the span; a scale from -200 to 1000 gives a span of 1200, so
                    // height 36 and radius 6.
                    tcrX.Origin = ptEnd;
                    tcrX.Normal = new Vector3D(1, 0, 0);
                    tcrX.Height = (dblMaxScalaMeasurePositionX - dblMinScalaMeasurePositionX) * 0.03;
                    tcrX.BaseRadius = (dblMaxScalaMeasurePositionX - dblMinScalaMeasurePositionX) * 0.005;
                    tcrX.Fill = Brushes.Red;
                    caX.Children.Add(tcrX);

                    // Only segments that were actually built are added; when a condition fails the
                    // container simply lacks that axis.
                    mvCoordinateSystemAxis.Children.Add(caX);
                }
            }

            // Prüfen, ob der minimale Wert X ungleich Null, wenn true, dann messe ich im Negativen...
            if ((fd.MinObjectPosition.X != 0) && (fd.Figure.ScalaXPosition != enmScalaPosition.None))
            {                
                // ...und soll die Achse für die Messung in X Richtung gezeichnet werden.
                if ((blnShowCoordinateSystemAxisX || blnShowCoordinateSystem))
                {
                    // The negative X segment runs from the origin to the scale minimum on the X
                    // axis, with no arrow head, whatever the X scale position is.
                    double dblMinScalaMeasurePositionX = objScala.GetMinScalaPositionX();
                    //Punkte
                    Point3D ptEnd = GetAxisEndPoint(enmMeasurementDirection.PosX, dblMinScalaMeasurePositionX);

                    //Achse zeichnen
                    LinesVisual3D caMinusX = new LinesVisual3D();
                    caMinusX.SetName("coordinate_system_neg_axis_x");
                    caMinusX.Thickness = dblCoordinateSystemAxisThickness;
                    caMinusX.Points.Add(new Point3D(0, 0, 0));
                    caMinusX.Points.Add(new Point3D(dblMinScalaMeasurePositionX, 0, 0));
                    caMinusX.Color = Colors.Red;
                    caMinusX.Thickness = 3;

                    mvCoordinateSystemAxis.Children.Add(caMinusX);
                }
            }





            //Y-Koordinaten
            // Prüfen, ob der maximale Wert Y ungleich Null, wenn true, dann messe ich im Positiven...
            if ((fd.MaxObjectPosition.Y != 0) && (fd.Figure.ScalaYPosition != enmScalaPosition.None))
            {
                // ...und soll die Achse für die Messung in Y Richtung gezeichnet werden.
                if ((blnShowCoordinateSystemAxisY || blnShowCoordinateSystem))
                {
                    // The positive Y axis does not use the scale position flags: it always runs
                    // from the origin along Y to the scale maximum.
                    double dblMaxScalaMeasurePositionY = objScala.GetMaxScalaPositionY();
                    //Punkte
                    Point3D ptStart = new Point3D(0, 0, 0);
                    Point3D ptEnd = new Point3D(0, dblMaxScalaMeasurePositionY, 0);

                    //Achse zeichnen
                    LinesVisual3D caY = new LinesVisual3D();
                    caY.Thickness = dblCoordinateSystemAxisThickness;
                    caY.Points.Add(ptStart);
                    caY.Points.Add(ptEnd);
                    caY.SetName("coordinate_system_axis_y");
                    caY.Color = Colors.Blue;
                    caY.Thickness = 3;

                    //Pfeilkopf zeichnen
                    TruncatedConeVisual3D tcrY = new TruncatedConeVisual3D();
                    tcrY.Origin = new Point3D(0, dblMaxScalaMeasurePositionY, 0);
                    tcrY.Normal = new Vector3D(0, 1, 0);
                    // The head is sized from the Y maximum alone: a maximum of 500 gives height 15
                    // and base radius 2.5.
                    tcrY.Height = dblMaxScalaMeasurePositionY * 0.03;
                    tcrY.BaseRadius = dblMaxScalaMeasurePositionY * 0.005;
                    tcrY.Fill = Brushes.Blue;
                    caY.Children.Add(tcrY);

                    mvCoordinateSystemAxis.Children.Add(caY);
                }
            }

            // Prüfen, ob der minimale Wert Y ungleich Null, wenn true, dann messe ich im Negativen...
            if ((fd.MinObjectPosition.Y != 0) && (fd.Figure.ScalaYPosition != enmScalaPosition.None))
            {
                // ...und soll die Achse für die Messung in Y Richtung gezeichnet werden.
                if ((blnShowCoordinateSystemAxisY || blnShowCoordinateSystem))
                {
                    // The negative Y segment runs from the origin to the Y scale minimum, with no
                    // arrow head.
                    double dblMinScalaMeasurePositionY = objScala.GetMinScalaPositionY();
                    //Punkte
                    Point3D ptEnd = GetAxisEndPoint(enmMeasurementDirection.PosY, dblMinScalaMeasurePositionY);

                    //Achse zeichnen
                    LinesVisual3D caMinusY = new LinesVisual3D();
                    caMinusY.SetName("coordinate_system_neg_axis_y");
                    caMinusY.Thickness = dblCoordinateSystemAxisThickness;
                    caMinusY.Points.Add(new Point3D(0, 0, 0));
                    caMinusY.Points.Add(new Point3D(0, dblMinScalaMeasurePositionY, 0));
                    caMinusY.Color = Colors.Blue;
                    caMinusY.Thickness = 3;

                    mvCoordinateSystemAxis.Children.Add(caMinusY);
                }
            }




            //Z-Koordinaten
            bool blnAssessmentZAxis = true;

            // Decides whether the positive Z main axis may be drawn. Measuring-beam figure types,
            // the Wobble2D view and child figures whose parent is a measuring beam suppress it;
            // only the positive Z block below reads this flag.
            if (fig.FigureType == enmFigureType.MeasuringBeam || fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints || fig.ViewMode3D == enmViewMode3D.Wobble2D)
            {
                blnAssessmentZAxis = false;
            }
            else if (fig.IsChildFigure)
            {
                // ParentFigure is only read once IsChildFigure is true.
                if (fig.ParentFigure.FigureType == enmFigureType.MeasuringBeam || fig.ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    blnAssessmentZAxis = false;
                }
            }

            // Prüfen, ob der maximale Wert Z ungleich Null, wenn true, dann messe ich im Positiven...
            if (fd.MaxObjectPosition.Z != 0 && fd.Figure.ScalaZPosition != enmScalaPosition.None
                && (blnShowCoordinateSystemAxisZ || blnShowCoordinateSystem) && blnAssessmentZAxis)
            {
                // Reached only when the Z extent is nonzero, the Z scale position is not None, a Z
                // show flag is set and the suppression flag above allows it.
                double dblMaxScalaMeasurePositionZ = objScala.GetMaxScalaPositionZ();
                //Punkte
                Point3D ptStart = GetAxisStartPoint(enmMeasurementDirection.PosZ);
                Point3D ptEnd = GetAxisEndPoint(enmMeasurementDirection.PosZ, dblMaxScalaMeasurePositionZ);

                //Achse zeichnen
                LinesVisual3D caZ = new LinesVisual3D();
                caZ.Thickness = dblCoordinateSystemAxisThickness;
                caZ.Points.Add(ptStart);
                caZ.Points.Add(ptEnd);
                caZ.SetName("coordinate_system_axis_z");
                caZ.Color = Colors.Green;
                caZ.Thickness = 3;

                //Pfeilkopf zeichnen
                TruncatedConeVisual3D tcrZ = new TruncatedConeVisual3D();
                tcrZ.Origin = ptEnd;
                tcrZ.Normal = new Vector3D(0, 0, 1);
                // Head sized from the Z maximum: 200 gives height 6 and base radius 1.
                tcrZ.Height = dblMaxScalaMeasurePositionZ * 0.03;
                tcrZ.BaseRadius = dblMaxScalaMeasurePositionZ * 0.005;
                tcrZ.Fill = Brushes.Green;
                caZ.Children.Add(tcrZ);

                mvCoordinateSystemAxis.Children.Add(caZ);
            }


            // Prüfen, ob der minimale Wert Z ungleich Null, wenn true, dann messe ich im Negativen...
            if (fd.MinPosition.Z != 0 && fd.Figure.ScalaZPosition != enmScalaPosition.None)
            {
                // ...und soll die Achse für die Messung in Z Richtung gezeichnet werden.
                if ((blnShowCoordinateSystemAxisZ || blnShowCoordinateSystem))
                {
                    // This branch tests fd.MinPosition.Z and is not gated by blnAssessmentZAxis,
                    // so a negative Z segment can appear for figures whose positive Z axis is
                    // hidden.
                    double dblMinScalaMeasurePositionZ = objScala.GetMinScalaPositionZ();
                    //Punkte
                    Point3D ptStart = GetAxisStartPoint(enmMeasurementDirection.NegZ);
                    // Start and end share the X and Y placement that the Z scale position sets.
                    // The end Z is the scale minimum, or MaxFigurePosition.Z plus the minimum when
                    // the scale is on top; no arrow head is added.
                    Point3D ptEnd = GetAxisEndPoint(enmMeasurementDirection.NegZ, dblMinScalaMeasurePositionZ);

                    //Achse zeichnen
                    LinesVisual3D caMinusZ = new LinesVisual3D();
                    caMinusZ.SetName("coordinate_system_axis_neg_z");
                    caMinusZ.Thickness = dblCoordinateSystemAxisThickness;
                    caMinusZ.Points.Add(ptStart);
                    caMinusZ.Points.Add(ptEnd);
                    caMinusZ.Color = Colors.Green;
                    caMinusZ.Thickness = 3;

                    mvCoordinateSystemAxis.Children.Add(caMinusZ);
                }
            }
            // Returns the shared container that CreateCoordinateSystem places under
            // mvCoordinateSystem.
            return mvCoordinateSystemAxis;
        }
        /// <summary>
        /// Zeichnet mit den Maßen (Abmasse) um die statische Berechnung ein bzw. mehr ein Achsenkreuz.
        /// </summary>
        /// <returns>Lieferte das Achsenkreuz der Ausgleichsgeraden zurück.</returns>
        private ModelVisual3D CreateCoordinateSystemAssessmentAxis()
        {

            // Cleared before the per-figure branch, because
            // CreateCoordinateSystemAssessmentAxisFigure only adds to this container and never
            // empties it.
            mvCoordinateSystemAssessmentAxis.Children.Clear();

            if (fd.Figure.HasAssessmentScalaPerFigure)
            {
                if (fd.Figure.BaseFigure != enmBaseFigures.None)
                {
                    // The per-figure axes replace the figure-wide ones entirely when the figure
                    // asks for an assessment scale per figure and has a base figure other than
                    // None.
                    return CreateCoordinateSystemAssessmentAxisFigure();
                }
            }

            #region Achsenkreuze
            
            //1 Achse + in X-Richtung
            LinesVisual3D caAssessUpX = new LinesVisual3D();
            // All six segments are created up front and added at the end whether or not they
            // received points, so on this path the container always ends with exactly six
            // children.
            caAssessUpX.SetName("coordinate_system_assessment_axis_x");
            //2 Achse - in X-Richtung
            LinesVisual3D caAssessNegX = new LinesVisual3D();
            caAssessNegX.SetName("coordinate_system_assessment_neg_axis_x");
            //3 Achse - in Y-Richtung
            LinesVisual3D caAssessUpY = new LinesVisual3D();
            caAssessUpY.SetName("coordinate_system_assessment_axis_y");
            //4 Achse + in Y-Richtung
            LinesVisual3D caAssessNegY = new LinesVisual3D();
            caAssessNegY.SetName("coordinate_system_assessment_nex_axis_y");
            //5 Achse + in Z-Richtung
            LinesVisual3D caAssessUpZ = new LinesVisual3D();
            caAssessUpZ.SetName("coordinate_system_assessment_axis_z");
            //6 Achse - in Z-Richtung
            LinesVisual3D caAssessNegZ = new LinesVisual3D();
            caAssessNegZ.SetName("coordinate_system_assessment_neg_axis_z");
            
            #endregion

            #region X-Koordinaten
            //Prüfen, ob der maximale Wert X ungleich Null, wenn True 
            if (fd.MaxHeight.X != 0)
            {        
                if (blnShowAssessmentCoordinateSystemAxisX || blnShowAssessmentCoordinateSystem)
                {
                    // The 0.5 is passed through to the scale. The value returned is a scale
                    // position that is multiplied by fd.AssessmentFactor further on to get a
                    // drawing length.
                    double dblMaxScalaMeasurePositionX = objScala.GetMaxAssessmentScalaPositionX(0.5);
                    //Punkte
                    Point3D ptStart = GetAssessmentAxisStartPoint(enmMeasurementDirection.PosX);
                    Point3D ptEnd = GetAssessmentAxisEndPoint(enmMeasurementDirection.PosX, dblMaxScalaMeasurePositionX);
                    // When any line of the constructor's figure is compared, both ends move along
                    // X by fd.MaxFigurePosition.X, so the axis starts at the figure's far X end.
                    if (fig.Lines.Where(p => p.IsCompared).Count() > 0)
                    {
                        ptStart = new Point3D(ptStart.X + fd.MaxFigurePosition.X, ptStart.Y, ptStart.Z);
                        ptEnd = new Point3D(ptEnd.X + fd.MaxFigurePosition.X, ptEnd.Y, ptEnd.Z);
                    }

                    //Achse zeichnen

                    caAssessUpX.Color = Colors.Red;
                    caAssessUpX.Thickness = dblCoordinateSystemAxisThickness;
                    caAssessUpX.Points.Add(ptStart);
                    caAssessUpX.Points.Add(ptEnd);
     

                    //Pfeilkopf zeichnen
                    TruncatedConeVisual3D tcrAssessX = new TruncatedConeVisual3D();
                    tcrAssessX.Origin = ptEnd;
                    tcrAssessX.Normal = new Vector3D(1, 0, 0);
                    // Head height is 5% and base radius 1% of the scaled length: a scale value of
                    // 2 with AssessmentFactor 100 gives 200, so height 10 and radius 2.
                    tcrAssessX.Height = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.05;
                    tcrAssessX.BaseRadius = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.01;
                    tcrAssessX.Fill = Brushes.Red;
                    caAssessUpX.Children.Add(tcrAssessX);
                }
            }

            //Prüfen, ob der minimale Wert X ungleich Null, wenn true, dann messe ich im Negativen...
            if ((fd.MinHeight.X != 0))
            {
                //... und soll die Achse für die statische Berechnung in X Richtung gezeichnet werden.
                if (blnShowAssessmentCoordinateSystemAxisX || blnShowAssessmentCoordinateSystem)
                {
                    // Negative X reuses the positive X scale maximum. GetAssessmentAxisEndPoint
                    // subtracts it from MaxFigurePosition.X when the scale is on the right.
                    double dblMaxScalaMeasurePositionX = objScala.GetMaxAssessmentScalaPositionX(0.5);
                    //Punkte
                    Point3D ptStart = GetAssessmentAxisStartPoint(enmMeasurementDirection.NegX);
                    Point3D ptEnd = GetAssessmentAxisEndPoint(enmMeasurementDirection.NegX, dblMaxScalaMeasurePositionX);

                    //Achse zeichnen

                    caAssessNegX.Color = Colors.Red;
                    caAssessNegX.Thickness = dblCoordinateSystemAxisThickness;
                    caAssessNegX.Points.Add(ptStart);
                    caAssessNegX.Points.Add(ptEnd);

                    //Pfeilkopf zeichnen
                    TruncatedConeVisual3D tcrAssessMinusX = new TruncatedConeVisual3D();
                    // Points.Last() is the end point just added, so the head sits at the far end
                    // and points along -X.
                    tcrAssessMinusX.Origin = caAssessNegX.Points.Last();
                    tcrAssessMinusX.Normal = new Vector3D(-1, 0, 0);
                    tcrAssessMinusX.Height = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.05;
                    tcrAssessMinusX.BaseRadius = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.01;
                    tcrAssessMinusX.Fill = Brushes.Red;
                    caAssessNegX.Children.Add(tcrAssessMinusX);
                }
            }

            #endregion

            #region Y-Koordinaten

            //Prüfen, ob der maximale Wert Y ungleich Null, wenn true, dann messe ich im Positiven...
            if (fd.MaxHeight.Y != 0)
            {        
                //... und soll die Achse für die statische Berechnung in Y Richtung gezeichnet werden.
                if (blnShowAssessmentCoordinateSystemAxisY || blnShowAssessmentCoordinateSystem)
                {
                    // The positive Y assessment axis is left out entirely when the figure measures
                    // yaw.
                    if (!fd.Figure.MeasureYaw)
                    {
                        double dblMaxScalaMeasurePositionY = objScala.GetMaxAssessmentScalaPositionY(0.5);
                        //Punkte
                        Point3D ptStart = GetAssessmentAxisStartPoint(enmMeasurementDirection.PosY);
                        Point3D ptEnd = GetAssessmentAxisEndPoint(enmMeasurementDirection.PosY, dblMaxScalaMeasurePositionY);

                        //Achse zeichnen

                        caAssessUpY.Color = Colors.Blue;
                        caAssessUpY.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessUpY.Points.Add(ptStart);
                        caAssessUpY.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessY = new TruncatedConeVisual3D();
                        tcrAssessY.Origin = ptEnd;
                        tcrAssessY.Normal = new Vector3D(0, 1, 0);
                        tcrAssessY.Height = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.05;
                        tcrAssessY.BaseRadius = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.01;
                        tcrAssessY.Fill = Brushes.Blue;
                        caAssessUpY.Children.Add(tcrAssessY);
                    }
                }
            }

            //Prüfen, ob der minimale Wert Y ungleich Null, wenn true, dann messe ich im Negativen...
            if (fd.MinHeight.Y != 0)
            {
                //... und soll die Achse für die statische Berechnung in Y Richtung gezeichnet werden.
                if (blnShowAssessmentCoordinateSystemAxisY || blnShowAssessmentCoordinateSystem)
                {
                    // For NegY the end point does not use this scale value when the constructor's
                    // figure has a line with yaw direction Y; the length then comes from that
                    // line's height span. The head size still uses it.
                    double dblMaxScalaMeasurePositionY = objScala.GetMaxAssessmentScalaPositionY(0.5);
                    //Punkte
                    Point3D ptStart = GetAssessmentAxisStartPoint(enmMeasurementDirection.NegY);
                    Point3D ptEnd = GetAssessmentAxisEndPoint(enmMeasurementDirection.NegY, dblMaxScalaMeasurePositionY);

                    //Achse zeichnen
                    caAssessNegY.Color = Colors.Blue;
                    caAssessNegY.Thickness = dblCoordinateSystemAxisThickness;
                    caAssessNegY.Points.Add(ptStart);
                    caAssessNegY.Points.Add(ptEnd);

                    //Pfeilkopf zeichnen
                    TruncatedConeVisual3D tcrAssessMinusY = new TruncatedConeVisual3D();
                    tcrAssessMinusY.Origin = ptEnd;
                    tcrAssessMinusY.Normal = new Vector3D(0, -1, 0);
                    tcrAssessMinusY.Height = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.05;
                    tcrAssessMinusY.BaseRadius = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.01;
                    tcrAssessMinusY.Fill = Brushes.Blue;
                    caAssessNegY.Children.Add(tcrAssessMinusY);
                }
            }

            #endregion

            #region Z-Koordinaten
            //Prüfen, ob der maximale Wert Z ungleich Null, wenn true, dann messe ich im Positiven...
            if ((fd.MaxHeight.Z != 0) && (fd.Figure.AssessmentScalaZPosition != enmScalaPosition.None))
            {
                //... und soll die Achse für die statische Berechnung in Z Richtung gezeichnet werden.
                if (blnShowAssessmentCoordinateSystemAxisZ || blnShowAssessmentCoordinateSystem)
                {
                    //Nicht im 2D Modus
                    if (fd.Figure.ViewMode3D != enmViewMode3D.Wobble2D)
                    {
                        // Z assessment axes are not drawn in the Wobble2D view.
                        double dblMaxScalaMeasurePositionZ = objScala.GetMaxAssessmentScalaPositionZ(0.5);
                        //Punkte
                        Point3D ptStart = GetAssessmentAxisStartPoint(enmMeasurementDirection.PosZ);
                        Point3D ptEnd = GetAssessmentAxisEndPoint(enmMeasurementDirection.PosZ, dblMaxScalaMeasurePositionZ);
                        //Bei X liegt der maximale Wert in X. Die Y und Z Werten  werden ausgeschlossen
                        if ((fd.Figure.FigureType != enmFigureType.Squareness) && (fd.Figure.FigureType != enmFigureType.AngleCalsariaSCS) && (fd.Figure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist))
                        {
                            // For every figure type except squareness and the two SCS angle types,
                            // both ends move onto the X = 0 plane, keeping the Y and Z placement
                            // from the helpers.
                            ptStart = new Point3D(0, ptStart.Y, ptStart.Z);
                            ptEnd = new Point3D(0, ptEnd.Y, ptEnd.Z);
                        }

                        //Achse zeichnen

                        caAssessUpZ.Color = Colors.DarkGreen;
                        caAssessUpZ.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessUpZ.Points.Add(ptStart);
                        caAssessUpZ.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessZ = new TruncatedConeVisual3D();
                        tcrAssessZ.Origin = ptEnd;
                        tcrAssessZ.Normal = new Vector3D(0, 0, 1);
                        // Z heads are larger than X and Y heads: 10% height and 1.5% radius of the
                        // scaled length, so 200 gives 20 and 3.
                        tcrAssessZ.Height = dblMaxScalaMeasurePositionZ * fd.AssessmentFactor * 0.1;
                        tcrAssessZ.BaseRadius = dblMaxScalaMeasurePositionZ * fd.AssessmentFactor * 0.015;
                        tcrAssessZ.Fill = Brushes.Green;

                        caAssessUpZ.Children.Add(tcrAssessZ);
                    }
                }
            }
            //Prüfen, ob der minimale Wert Z ungleich Null, wenn true, dann messe ich im Negativen...
            if (fd.MinHeight.Z != 0 && fd.Figure.AssessmentScalaZPosition != enmScalaPosition.None)
            {
                //... und soll die Achse für die statische Berechnung in Z Richtung gezeichnet werden.
                if (blnShowAssessmentCoordinateSystemAxisZ || blnShowAssessmentCoordinateSystem)
                {
                    //Nicht im 2D Modus
                    if (fd.Figure.ViewMode3D != enmViewMode3D.Wobble2D)
                    {
                        // Uses the positive Z scale maximum. When the scale is not on top,
                        // GetAssessmentAxisEndPoint ends the segment at MinHeight.Z times
                        // AssessmentFactor, independent of this value, but the head size still
                        // depends on it.
                        double dblMaxScalaMeasurePositionZ = objScala.GetMaxAssessmentScalaPositionZ(0.5);
                        //Punkte
                        Point3D ptStart = GetAssessmentAxisStartPoint(enmMeasurementDirection.NegZ);
                        Point3D ptEnd = GetAssessmentAxisEndPoint(enmMeasurementDirection.NegZ, dblMaxScalaMeasurePositionZ);
                        //Bei X liegt der maximale Wert in X. Die Y und Z Werten  werden ausgeschlossen
                        if ((fd.Figure.FigureType != enmFigureType.Squareness) && (fd.Figure.FigureType != enmFigureType.AngleCalsariaSCS) && (fd.Figure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist))
                        {
                            ptStart = new Point3D(0, ptStart.Y, ptStart.Z);
                            ptEnd = new Point3D(0, ptEnd.Y, ptEnd.Z);
                        }
                        //Achse zeichnen

                        caAssessNegZ.Color = Colors.DarkGreen;
                        caAssessNegZ.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessNegZ.Points.Add(ptStart);
                        caAssessNegZ.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessMinusZ = new TruncatedConeVisual3D();
                        tcrAssessMinusZ.Origin = ptEnd;
                        tcrAssessMinusZ.Normal = new Vector3D(0, 0, -1);
                        tcrAssessMinusZ.Height = dblMaxScalaMeasurePositionZ * fd.AssessmentFactor * 0.1;
                        tcrAssessMinusZ.BaseRadius = dblMaxScalaMeasurePositionZ * fd.AssessmentFactor * 0.015;
                        tcrAssessMinusZ.Fill = Brushes.Green;
                        caAssessNegZ.Children.Add(tcrAssessMinusZ);
                    }
                }
            }

            #endregion

            // Added in the fixed order +X, -X, +Y, -Y, +Z, -Z.
            mvCoordinateSystemAssessmentAxis.Children.Add(caAssessUpX);
            mvCoordinateSystemAssessmentAxis.Children.Add(caAssessNegX);

            mvCoordinateSystemAssessmentAxis.Children.Add(caAssessUpY);
            mvCoordinateSystemAssessmentAxis.Children.Add(caAssessNegY);

            mvCoordinateSystemAssessmentAxis.Children.Add(caAssessUpZ);
            mvCoordinateSystemAssessmentAxis.Children.Add(caAssessNegZ);

            return mvCoordinateSystemAssessmentAxis;
        }
        /// <summary>
        /// Zeichnet mit den Maßen (Abmasse) um die statische Berechnung ein bzw. mehr ein Achsenkreuz.
        /// </summary>
        /// <returns>Lieferte das Achsenkreuz der Ausgleichsgeraden zurück.</returns>
        private ModelVisual3D CreateCoordinateSystemAssessmentAxisFigure()
        {
            #region Variablen vorbestücken

            // Length of the black negative Z arrow: the sum over X, Y and Z of fd.MaxPosition
            // minus fd.MaxFigurePosition, times the length factor. Differences of 50, 20 and 30
            // give 100, so 1.0 with factor 0.01; the diameter below uses the same sum, giving 0.4
            // with 0.004.
            double dblArrowAssessmentLength = ((fd.MaxPosition.X - fd.MaxFigurePosition.X) + (fd.MaxPosition.Y - fd.MaxFigurePosition.Y) + (fd.MaxPosition.Z - fd.MaxFigurePosition.Z)) * dblArrowAssessmentLengthFactor;
            double dblArrowAssessmentDiameter = ((fd.MaxPosition.X - fd.MaxFigurePosition.X) + (fd.MaxPosition.Y - fd.MaxFigurePosition.Y) + (fd.MaxPosition.Z - fd.MaxFigurePosition.Z)) * dblArrowAssessmentDiameterFactor;

            #endregion

            List<CFigure> axisFigures = new List<CFigure>();


            // A figure without children is split into one single-line CFigLine per line, so each
            // line gets its own bounds and its own axis set. Inside this loop the local fig hides
            // the field of the same name; the helpers called later still read the field.
            if (fd.Figure.ChildFigures.Count == 0)
            {
                foreach (CLine line in fd.Figure.Lines)
                {
                    CFigure fig = new CFigLine(null);
                    fig.Lines.Add(line);
                    // The location is set before CalculateSizeAndBounds is called, so the size and
                    // bounds are computed from this line and location.
                    fig.ObjectLocation = (CPoint3D)line.LineLocation.Clone();
                    fig.CalculateSizeAndBounds();
                    axisFigures.Add(fig);
                }

            }
            else
            {
                // With children, the child list itself is used; the loop below only reads it.
                axisFigures = fd.Figure.ChildFigures;
            }

            #region Pro Geradensegment
            // Connection figures are skipped. Every other figure builds its own six segments and
            // adds them at the end of its iteration.
            foreach (CFigure figure in axisFigures.Where(p => p.IsConnectionFigure == false))
            {
                #region Variablen vorbestücken

                CPoint3D ptMinSize = figure.FigureHelper.GetMinHeight();
                CPoint3D ptMaxSize = figure.FigureHelper.GetMaxHeight();
                // Bounding box of the figure: its location is the minimum, and location plus
                // Length, Width and Height is the maximum. Location (100, 0, 0) with size 500 by
                // 20 by 10 gives a maximum of (600, 20, 10).
                CPoint3D ptMinFigurePosition = new CPoint3D(figure.ObjectLocation.X, figure.ObjectLocation.Y, figure.ObjectLocation.Z);
                CPoint3D ptMaxFigurePosition = new CPoint3D(figure.ObjectLocation.X + figure.ObjectSize.Length, figure.ObjectLocation.Y + figure.ObjectSize.Width, figure.ObjectLocation.Z + figure.ObjectSize.Height);


                #endregion

                #region Achsenkreuze
                //1 Achse + in X-Richtung
                LinesVisual3D caAssessUpX = new LinesVisual3D();
                // New segments for each figure, so several figures add several children with the
                // same names.
                caAssessUpX.SetName("coordinate_system_assessment_axis_x");
                //2 Achse - in X-Richtung
                LinesVisual3D caAssessNegX = new LinesVisual3D();
                caAssessNegX.SetName("coordinate_system_assessment_neg_axis_x");
                //3 Achse - in Y-Richtung
                LinesVisual3D caAssessUpY = new LinesVisual3D();
                caAssessUpY.SetName("coordinate_system_assessment_axis_y");
                //4 Achse + in Y-Richtung
                LinesVisual3D caAssessNegY = new LinesVisual3D();
                caAssessNegY.SetName("coordinate_system_assessment_neg_axis_y");
                //5 Achse + in Z-Richtung
                LinesVisual3D caAssessUpZ = new LinesVisual3D();
                caAssessUpZ.SetName("coordinate_system_assessment_axis_z");
                //6 Achse - in Z-Richtung
                LinesVisual3D caAssessNegZ = new LinesVisual3D();
                caAssessNegZ.SetName("coordinate_system_assessment_neg_axis_z");
                #endregion

                #region X-Koordinaten
                //Prüfen, ob der maximale Wert X ungleich Null, wenn True 
                if (ptMaxSize.X != 0)
                {
                    //Prüfen, ob die Beurteilungswerten gezeichnet dürfen
                    if (blnShowAssessmentCoordinateSystemAxisX || blnShowAssessmentCoordinateSystem)
                    {
                        // Picks the figure's first line whose yaw direction, passed through Abs,
                        // is X. If the figure has compared lines, the choice becomes the first
                        // line of the whole drawn figure that has any yaw direction.
                        CLine line = figure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX);
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {
                            line = fd.Figure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw != enmMeasurementDirection.None);
                        }

                        if (fd.Figure.AssessmentMethod == enmAssessmentMethod.Absolute)
                        {
                            if (line != null)
                            {
                                if (line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX)
                                {
                                    // continue ends the whole iteration. Under the absolute method
                                    // such a figure therefore adds no segments at all, not just no
                                    // X axis, because the Add calls at the end of the loop are
                                    // skipped as well.
                                    continue;
                                }
                            }
                        }

                        // Per-figure scale maximum, computed from this figure's own minimum and
                        // maximum heights.
                        double dblMaxScalaMeasurePositionX = objScala.GetMaxAssessmentScalaPositionXFigure(ptMaxSize, ptMinSize, 0.5);
                        //Punkte
                        Point3D ptStart = GetAssessmentAxisStartPointFigure(enmMeasurementDirection.PosX, ptMinFigurePosition, ptMaxFigurePosition);
                        Point3D ptEnd = GetAssessmentAxisEndPointFigure(enmMeasurementDirection.PosX, ptMinFigurePosition, ptMaxFigurePosition, dblMaxScalaMeasurePositionX);
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {
                            // For compared lines: when the chosen line's yaw is X, both ends move
                            // along X by the figure's maximum X and lie at Y = 0 and Z = 0.
                            // Otherwise X is kept and the ends sit at the figure's maximum Y and
                            // the overall maximum figure Z.
                            ptStart = new Point3D(ptStart.X + (line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? ptMaxFigurePosition.X : 0), line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : ptMaxFigurePosition.Y, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : fd.MaxFigurePosition.Z);
                            ptEnd = new Point3D(ptEnd.X + (line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? ptMaxFigurePosition.X : 0), line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : ptMaxFigurePosition.Y, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? 0 : fd.MaxFigurePosition.Z);
                        }

                        //Achse zeichnen

                        caAssessUpX.Color = Colors.Red;
                        caAssessUpX.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessUpX.Points.Add(ptStart);
                        caAssessUpX.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessX = new TruncatedConeVisual3D();
                        tcrAssessX.Origin = ptEnd;
                        tcrAssessX.Normal = new Vector3D(1, 0, 0);
                        // Same head proportions as the figure-wide path: 5% height and 1% radius
                        // of the scaled length.
                        tcrAssessX.Height = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.05;
                        tcrAssessX.BaseRadius = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.01;
                        tcrAssessX.Fill = Brushes.Red;
                        caAssessUpX.Children.Add(tcrAssessX);
                    }
                }

                //Prüfen, ob der minimale Wert X ungleich Null, wenn true, dann messe ich im Negativen...
                if ((ptMinSize.X != 0))
                {
                    //... und soll die Achse für die statische Berechnung in X Richtung gezeichnet werden.
                    if (blnShowAssessmentCoordinateSystemAxisX || blnShowAssessmentCoordinateSystem)
                    {
                        // Negative X in per-figure mode uses the figure-wide scale maximum and the
                        // figure-wide fd positions, not this figure's bounds, unless compared
                        // lines shift it.
                        double dblMaxScalaMeasurePositionX = objScala.GetMaxAssessmentScalaPositionX(0.5);
                        //Punkte
                        Point3D ptStart = new Point3D(fd.MinFigurePosition.X, fd.MinPosition.Y, fd.MinPosition.Z);
                        // Without compared lines the segment runs from MinFigurePosition.X to
                        // MinPosition.X at the overall minimum Y and Z.
                        Point3D ptEnd = new Point3D(fd.MinPosition.X, fd.MinPosition.Y, fd.MinPosition.Z);
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {
                            ptStart = new Point3D(ptMaxFigurePosition.X + ptStart.X, ptMaxFigurePosition.Y, fd.MaxFigurePosition.Z);
                            // With compared lines both ends move to the figure's maximum X: the
                            // start at ptMaxFigurePosition.X plus the start X, the end at
                            // ptMaxFigurePosition.X plus 1.2 times MinPosition.X. A maximum of 600
                            // with MinPosition.X -50 puts the end at 540.
                            ptEnd = new Point3D(ptMaxFigurePosition.X + fd.MinPosition.X * 1.2, ptMaxFigurePosition.Y, fd.MaxFigurePosition.Z);
                        }

                        //Achse zeichnen

                        caAssessNegX.Color = Colors.Red;
                        caAssessNegX.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessNegX.Points.Add(ptStart);
                        caAssessNegX.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessMinusX = new TruncatedConeVisual3D();
                        // The head sits at the last point added, the end, and points along -X.
                        tcrAssessMinusX.Origin = caAssessNegX.Points.Last();
                        tcrAssessMinusX.Normal = new Vector3D(-1, 0, 0);
                        tcrAssessMinusX.Height = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.05;
                        tcrAssessMinusX.BaseRadius = dblMaxScalaMeasurePositionX * fd.AssessmentFactor * 0.01;
                        tcrAssessMinusX.Fill = Brushes.Red;
                        caAssessNegX.Children.Add(tcrAssessMinusX);
                    }
                }
                #endregion

                #region Y-Koordinaten

                //Prüfen, ob der maximale Wert Y ungleich Null, wenn true, dann messe ich im Positiven...
                if (ptMaxSize.Y != 0)
                {
                    //... und soll die Achse für die statische Berechnung in Y Richtung gezeichnet werden.
                    if (blnShowAssessmentCoordinateSystemAxisY || blnShowAssessmentCoordinateSystem)
                    {
                        // Like the figure-wide path, the positive Y axis is skipped when this
                        // figure measures yaw.
                        if (!figure.MeasureYaw)
                        {
                            double dblMaxScalaMeasurePositionY = objScala.GetMaxAssessmentScalaPositionYFigure(ptMaxSize, ptMinSize, 0.5);
                            //Punkte
                            Point3D ptStart = GetAssessmentAxisStartPointFigure(enmMeasurementDirection.PosY, ptMinFigurePosition, ptMaxFigurePosition);
                            Point3D ptEnd = GetAssessmentAxisEndPointFigure(enmMeasurementDirection.PosY, ptMinFigurePosition, ptMaxFigurePosition, dblMaxScalaMeasurePositionY);
                            if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                            {
                                // Compared lines put the Y segment at the figure's maximum X and
                                // the overall maximum figure Z, keeping the Y values from the
                                // helpers.
                                ptStart = new Point3D(ptMaxFigurePosition.X, ptStart.Y, fd.MaxFigurePosition.Z);
                                ptEnd = new Point3D(ptMaxFigurePosition.X, ptEnd.Y, fd.MaxFigurePosition.Z);
                            }

                            //Achse zeichnen

                            caAssessUpY.Color = Colors.Blue;
                            caAssessUpY.Thickness = dblCoordinateSystemAxisThickness;
                            caAssessUpY.Points.Add(ptStart);
                            caAssessUpY.Points.Add(ptEnd);

                            //Pfeilkopf zeichnen
                            TruncatedConeVisual3D tcrAssessY = new TruncatedConeVisual3D();
                            tcrAssessY.Origin = ptEnd;
                            tcrAssessY.Normal = new Vector3D(0, 1, 0);
                            tcrAssessY.Height = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.05;
                            tcrAssessY.BaseRadius = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.01;
                            tcrAssessY.Fill = Brushes.Blue;
                            caAssessUpY.Children.Add(tcrAssessY);
                        }
                    }
                }

                //Prüfen, ob der minimale Wert Y ungleich Null, wenn true, dann messe ich im Negativen...
                if (ptMinSize.Y != 0)
                {
                    //... und soll die Achse für die statische Berechnung in Y Richtung gezeichnet werden.
                    if (blnShowAssessmentCoordinateSystemAxisY || blnShowAssessmentCoordinateSystem)
                    {
                        // Same line choice as for X, now looking for yaw direction Y. Under the
                        // absolute method such a line ends the whole iteration through continue,
                        // so the figure adds nothing.
                        CLine line = figure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY);
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {
                            line = fd.Figure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw != enmMeasurementDirection.None);
                        }

                        if (fd.Figure.AssessmentMethod == enmAssessmentMethod.Absolute)
                        {
                            if (line != null)
                            {
                                if (line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY)
                                {
                                    continue;
                                }
                            }
                        }

                        // The head size uses the figure-wide Y scale maximum, while the segment
                        // length below comes from fd.MinHeight.Y.
                        double dblMaxScalaMeasurePositionY = objScala.GetMaxAssessmentScalaPositionY(0.5);
                        //Punkte
                        Point3D ptStart = new Point3D(fd.MinPosition.X, fd.MinFigurePosition.Y, fd.MinPosition.Z);
                        // End Y is MinFigurePosition.Y plus 1.2 times the scaled minimum height:
                        // MinFigurePosition.Y 0, MinHeight.Y -0.5 and AssessmentFactor 100 give
                        // -60.
                        Point3D ptEnd = new Point3D(fd.MinPosition.X, fd.MinFigurePosition.Y + fd.MinHeight.Y * fd.AssessmentFactor * 1.2, fd.MinPosition.Z);
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {
                            // With compared lines: a Y-yaw line keeps Y and puts the segment at X
                            // = 0 and Z = 0. Otherwise the segment sits at the figure's maximum X
                            // and the overall maximum figure Z, with Y offset by the figure's
                            // maximum Y.
                            ptStart = new Point3D(line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : ptMaxFigurePosition.X, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? ptStart.Y : ptMaxFigurePosition.Y + ptStart.Y, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : fd.MaxFigurePosition.Z);
                            ptEnd = new Point3D(line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : ptMaxFigurePosition.X, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? ptEnd.Y : ptMaxFigurePosition.Y + ptEnd.Y, line != null && line.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? 0 : fd.MaxFigurePosition.Z);
                        }

                        //Achse zeichnen

                        caAssessNegY.Color = Colors.Blue;
                        caAssessNegY.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessNegY.Points.Add(ptStart);
                        caAssessNegY.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessMinusY = new TruncatedConeVisual3D();
                        tcrAssessMinusY.Origin = ptEnd;
                        tcrAssessMinusY.Normal = new Vector3D(0, -1, 0);
                        tcrAssessMinusY.Height = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.05;
                        tcrAssessMinusY.BaseRadius = dblMaxScalaMeasurePositionY * fd.AssessmentFactor * 0.01;
                        tcrAssessMinusY.Fill = Brushes.Blue;
                        caAssessNegY.Children.Add(tcrAssessMinusY);
                    }
                }

                #endregion

                #region Z-Koordinaten
                //Prüfen, ob der maximale Wert Z ungleich Null, wenn true, dann messe ich im Positiven...
                if ((ptMaxSize.Z != 0))
                {
                    //... und soll die Achse für die statische Berechnung in Z Richtung gezeichnet werden.
                    if (blnShowAssessmentCoordinateSystemAxisZ || blnShowAssessmentCoordinateSystem)
                    {

                        // Per-figure Z scale maximum from this figure's own heights.
                        double dblMaxScalaMeasurePositionZ = objScala.GetMaxAssessmentScalaPositionZFigure(ptMaxSize, ptMinSize, 0.5);
                        //Punkte
                        Point3D ptStart = GetAssessmentAxisStartPointFigure(enmMeasurementDirection.PosZ, ptMinFigurePosition, ptMaxFigurePosition);
                        Point3D ptEnd = GetAssessmentAxisEndPointFigure(enmMeasurementDirection.PosZ, ptMinFigurePosition, ptMaxFigurePosition, dblMaxScalaMeasurePositionZ);
                        // Both Z values are shifted by the figure's own location Z. Point3D is a
                        // struct, so this changes only these local copies.
                        ptStart.Z += figure.ObjectLocation.Z;
                        ptEnd.Z += figure.ObjectLocation.Z;
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {

                            // Compared lines move the Z segment to X = 0 at the figure's maximum
                            // Y, keeping the shifted Z values.
                            ptStart = new Point3D(0, ptMaxFigurePosition.Y, ptStart.Z);
                            ptEnd = new Point3D(0, ptMaxFigurePosition.Y, ptEnd.Z);

                        }

                        //Achse zeichnen

                        caAssessUpZ.Color = Colors.DarkGreen;
                        caAssessUpZ.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessUpZ.Points.Add(ptStart);
                        caAssessUpZ.Points.Add(ptEnd);

                        //Pfeilkopf zeichnen
                        TruncatedConeVisual3D tcrAssessZ = new TruncatedConeVisual3D();
                        tcrAssessZ.Origin = ptEnd;
                        tcrAssessZ.Normal = new Vector3D(0, 0, 1);
                        tcrAssessZ.Height = dblMaxScalaMeasurePositionZ * fd.AssessmentFactor * 0.1;
                        tcrAssessZ.BaseRadius = dblMaxScalaMeasurePositionZ * fd.AssessmentFactor * 0.015;
                        tcrAssessZ.Fill = Brushes.Green;

                        caAssessUpZ.Children.Add(tcrAssessZ);
                    }
                }
                //Prüfen, ob der minimale Wert Z ungleich Null, wenn true, dann messe ich im Negativen...
                if (ptMinSize.Z != 0)
                {
                    //... und soll die Achse für die statische Berechnung in Z Richtung gezeichnet werden.
                    if (blnShowAssessmentCoordinateSystemAxisZ || blnShowAssessmentCoordinateSystem)
                    {
                        //Punkte
                        Point3D ptStart = new Point3D(fd.MinPosition.X, fd.MinPosition.Y, fd.MinFigurePosition.Z);
                        // End Z is MinFigurePosition.Z plus the scaled minimum Z height, with no
                        // 1.2 factor, unlike the negative Y axis.
                        Point3D ptEnd = new Point3D(fd.MinPosition.X, fd.MinPosition.Y, fd.MinFigurePosition.Z + fd.MinHeight.Z * fd.AssessmentFactor);
                        if (figure.Lines.Where(p => p.IsCompared).Count() > 0)
                        {
                            ptStart = new Point3D(0, ptMaxFigurePosition.Y, ptStart.Z);
                            ptEnd = new Point3D(0, ptMaxFigurePosition.Y, ptEnd.Z);
                        }
                        //Achse zeichnen

                        caAssessNegZ.Color = Colors.DarkGreen;
                        caAssessNegZ.Thickness = dblCoordinateSystemAxisThickness;
                        caAssessNegZ.Points.Add(ptStart);
                        caAssessNegZ.Points.Add(ptEnd);

                        //Pfeil zeichnen
                        ArrowVisual3D arrowAssessMinusZ = new ArrowVisual3D();
                        // Instead of a cone, the negative Z segment gets a black ArrowVisual3D
                        // that starts at fd.MinPosition and points down by the precomputed length.
                        // Its position does not follow the compared-line shift applied to the
                        // segment.
                        arrowAssessMinusZ.Diameter = dblArrowAssessmentDiameter;
                        arrowAssessMinusZ.Fill = Brushes.Black;
                        arrowAssessMinusZ.HeadLength = 3;
                        arrowAssessMinusZ.Point1 = new Point3D(fd.MinPosition.X, fd.MinPosition.Y, fd.MinPosition.Z);
                        arrowAssessMinusZ.Point2 = new Point3D(fd.MinPosition.X, fd.MinPosition.Y, fd.MinPosition.Z - dblArrowAssessmentLength);
                        caAssessNegZ.Children.Add(arrowAssessMinusZ);
                    }
                }

                #endregion

                // Added once per iteration, after all six segments of this figure are built.
                mvCoordinateSystemAssessmentAxis.Children.Add(caAssessUpX);
                mvCoordinateSystemAssessmentAxis.Children.Add(caAssessNegX);

                mvCoordinateSystemAssessmentAxis.Children.Add(caAssessUpY);
                mvCoordinateSystemAssessmentAxis.Children.Add(caAssessNegY);

                mvCoordinateSystemAssessmentAxis.Children.Add(caAssessUpZ);
                mvCoordinateSystemAssessmentAxis.Children.Add(caAssessNegZ);
            }
            #endregion

            // Returns the container shared with the figure-wide path. It holds six children for
            // each non-connection figure that reached the end of its iteration.
            return mvCoordinateSystemAssessmentAxis;
        }

        /// <summary>
        /// Liefert den Achsenstart.
        /// </summary>
        /// <param name="axisDirection">die gewünschte Achse.</param>
        /// <returns>den entsprechenden Achsenanfang</returns>
        private Point3D GetAssessmentAxisStartPoint(enmMeasurementDirection axisDirection)
        {
            // Starts at the origin; each flag check below sets one coordinate, and axes whose
            // flags do not match stay at 0.
            Point3D StartPoint = new Point3D(0, 0, 0);

            switch (axisDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    // The checks are independent and later ones win for the same coordinate: if a
                    // position reports both right and front, the front check, which comes later,
                    // decides X.
                    if (fd.Figure.AssessmentScalaXPosition.IsRight())
                    {
                        StartPoint.X = fd.MaxFigurePosition.X;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsBehind())
                    {
                        StartPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsTop())
                    {
                        StartPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsFront())
                    {
                        // Front starts at X = 0, or at MaxFigurePosition.X for the squareness
                        // outer angle.
                        StartPoint.X = fd.Figure.BaseFigure == enmBaseFigures.SquarenessOuterAngle ? fd.MaxFigurePosition.X : 0;
                    }
                    break;
                case enmMeasurementDirection.PosY:
                    // PosY starts at the origin.
                    break;
                case enmMeasurementDirection.NegY:
                    // StartPoint.Y is already 0 here, so NegY also starts at the origin whether or
                    // not a Y-yaw line exists.
                    if (fig.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY) != null)
                    {
                        StartPoint.Y = 0;
                    }
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    double dblX = 0;
                    double dblY = 0;
                    switch (fd.Figure.FigureType)
                    {
                        case enmFigureType.RoundPoleDiameter:
                        case enmFigureType.SquarePoleDiameter:
                            // For pole diameters, dblX and dblY are the distance from the figure
                            // minimum to its location, and they pull the axis inward from the
                            // bounding box edge. Location X 50 with minimum 0 gives 50, so left
                            // yields X 50 and right with maximum 100 also yields 50.
                            dblX = fd.Figure.ObjectLocation.X - fd.MinFigurePosition.X;
                            dblY = fd.Figure.ObjectLocation.Y - fd.MinFigurePosition.Y;
                            break;
                        case enmFigureType.ComplexFigure:
                            // Complex figures get the same offset only when every non-connection
                            // child is a circle. With no such children both counts are 0, so the
                            // offset is applied as well.
                            if (fd.Figure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().FindAll(new Predicate<CFigure>(delegate(CFigure f) { return f.FigureType == enmFigureType.Circle; })).Count == fd.Figure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().Count)
                            {
                                dblX = fd.Figure.ObjectLocation.X - fd.MinFigurePosition.X;
                                dblY = fd.Figure.ObjectLocation.Y - fd.MinFigurePosition.Y;
                            }
                            break;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsLeft())
                    {
                        StartPoint.X = fd.MinFigurePosition.X + dblX;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsRight())
                    {
                        StartPoint.X = fd.MaxFigurePosition.X - dblX;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsFront())
                    {
                        // Front: for LineWithTwist, the Y centre of the figure (a minimum of 0 and
                        // a maximum of 40 give 20); otherwise the minimum Y plus the offset.
                        StartPoint.Y = fd.Figure.BaseFigure == enmBaseFigures.LineWithTwist ? fd.MaxFigurePosition.Y - ((fd.MaxFigurePosition.Y - fd.MinFigurePosition.Y) / 2) : fd.MinFigurePosition.Y + dblY;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsBehind())
                    {
                        StartPoint.Y = fd.MaxFigurePosition.Y - dblY;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsTop())
                    {
                        // Top or bottom puts the start at the maximum or minimum figure Z; other
                        // positions leave Z at 0.
                        StartPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsBottom())
                    {
                        StartPoint.Z = fd.MinFigurePosition.Z;
                    }
                    break;
            }

            return StartPoint;
        }
        /// <summary>
        /// Liefert den Achsenende.
        /// </summary>
        /// <param name="axisDirection">die gewünschte Achse.</param>
        /// <param name="dblMaxPosition">der maximale Wert</param>
        /// <returns>das 3 dimensionele Koordinaten</returns>
        private Point3D GetAssessmentAxisEndPoint(enmMeasurementDirection axisDirection, double dblMaxPosition)
        {
            Point3D endPoint = new Point3D(0, 0, 0);
            double dblX = 0;
            double dblY = 0;
            // The same pole and all-circle offsets as in the start point. They are computed for
            // every direction but only used by the Z cases.
            switch (fd.Figure.FigureType)
            {
                case enmFigureType.RoundPoleDiameter:
                case enmFigureType.SquarePoleDiameter:
                    dblX = fd.Figure.ObjectLocation.X - fd.MinFigurePosition.X;
                    dblY = fd.Figure.ObjectLocation.Y - fd.MinFigurePosition.Y;
                    break;
                case enmFigureType.ComplexFigure:
                    if (fd.Figure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().FindAll(new Predicate<CFigure>(delegate(CFigure f) { return f.FigureType == enmFigureType.Circle; })).Count == fd.Figure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().Count)
                    {
                        dblX = fd.Figure.ObjectLocation.X - fd.MinFigurePosition.X;
                        dblY = fd.Figure.ObjectLocation.Y - fd.MinFigurePosition.Y;
                    }
                    break;
            }
            switch (axisDirection)
            {
                case enmMeasurementDirection.PosX:
                    // PosX end: with the scale on the right, the scaled length is added to
                    // MaxFigurePosition.X; otherwise it is measured from X = 0. Scale 2, factor
                    // 100 and a maximum X of 1000 give 1200 or 200.
                    endPoint.X = fd.Figure.AssessmentScalaXPosition.IsRight() ? fd.MaxFigurePosition.X + dblMaxPosition * this.fd.AssessmentFactor : dblMaxPosition * this.fd.AssessmentFactor;
                    if (fd.Figure.AssessmentScalaXPosition.IsBehind())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsTop())
                    {
                        endPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsFront())
                    {
                        // Front overrides X: the scaled length from 0, or from MaxFigurePosition.X
                        // for the squareness outer angle.
                        endPoint.X = (fd.Figure.BaseFigure == enmBaseFigures.SquarenessOuterAngle ? fd.MaxFigurePosition.X : 0) + dblMaxPosition * fd.AssessmentFactor;
                    }
                    break;
                case enmMeasurementDirection.NegX:
                    // NegX end: with the scale on the right, MaxFigurePosition.X minus the scaled
                    // length; otherwise the positive scaled length itself.
                    endPoint.X = fd.Figure.AssessmentScalaXPosition.IsRight() ? fd.MaxFigurePosition.X - dblMaxPosition * this.fd.AssessmentFactor : dblMaxPosition * this.fd.AssessmentFactor;
                    if (fd.Figure.AssessmentScalaXPosition.IsBehind())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsTop())
                    {
                        endPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsFront())
                    {
                        // Front: compared figures end at the scaled length from 0, others at
                        // MaxFigurePosition.X minus it.
                        endPoint.X = fd.Figure.IsFigureCompared ? dblMaxPosition * fd.AssessmentFactor : fd.MaxFigurePosition.X - dblMaxPosition * this.fd.AssessmentFactor;
                    }
                    break;
                case enmMeasurementDirection.PosY:
                    // Left and right both end at MaxFigurePosition.Y plus the scaled length. Any
                    // other Y scale position leaves the end at the origin, the same point as the
                    // PosY start, so the segment has zero length.
                    if (fd.Figure.AssessmentScalaYPosition.IsLeft())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y + dblMaxPosition * this.fd.AssessmentFactor;
                    }
                    if (fd.Figure.AssessmentScalaYPosition.IsRight())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y + dblMaxPosition * this.fd.AssessmentFactor;
                    }
                    break;
                case enmMeasurementDirection.NegY:
                    // Looks in the constructor's figure, not fd.Figure, for a line whose yaw
                    // direction is Y.
                    CLine line = fig.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY);
                    if (line == null)
                    {
                        if (fd.Figure.AssessmentScalaYPosition.IsLeft())
                        {
                            // Without such a line: left ends at MaxPosition.Y minus the scaled
                            // length, right at 0, front at MinFigurePosition.Y minus it. A later
                            // match overwrites an earlier one.
                            endPoint.Y = fd.MaxPosition.Y - dblMaxPosition * this.fd.AssessmentFactor;
                        }
                        if (fd.Figure.AssessmentScalaYPosition.IsRight())
                        {
                            endPoint.Y = 0;
                        }
                        if (fd.Figure.AssessmentScalaYPosition.IsFront())
                        {
                            endPoint.Y = fd.MinFigurePosition.Y - dblMaxPosition * this.fd.AssessmentFactor;
                        }
                    }
                    else
                    {
                        // With such a line, the length is that line's height span in Y times 1.3
                        // and AssessmentFactor, pointing negative; dblMaxPosition is not used.
                        // Heights of 0.4 and -0.2 with factor 100 give -78.
                        endPoint.Y = line.GetMaxHeight(enmMeasurementDirection.PosY) - line.GetMinHeight(enmMeasurementDirection.PosY);
                        endPoint.Y *= 1.3 * fd.AssessmentFactor * -1;
                    }
                    break;
                case enmMeasurementDirection.PosZ:
                    // The X and Y placement matches the start point for the same flags, so the Z
                    // segment runs parallel to the Z axis.
                    if (fd.Figure.AssessmentScalaZPosition.IsLeft())
                    {
                        endPoint.X = fd.MinFigurePosition.X + dblX;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsRight())
                    {
                        endPoint.X = fd.MaxFigurePosition.X - dblX;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsFront())
                    {
                        endPoint.Y = fd.Figure.BaseFigure == enmBaseFigures.LineWithTwist ? fd.MaxFigurePosition.Y - ((fd.MaxFigurePosition.Y - fd.MinFigurePosition.Y) / 2) : fd.MinFigurePosition.Y + dblY;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsBehind())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y - dblY;
                    }
                    // Z end: the scaled length above MaxFigurePosition.Z when the scale is on top,
                    // otherwise above MinFigurePosition.Z.
                    endPoint.Z = fd.Figure.AssessmentScalaZPosition.IsTop() ? fd.MaxFigurePosition.Z + dblMaxPosition * this.fd.AssessmentFactor : fd.MinFigurePosition.Z + dblMaxPosition * this.fd.AssessmentFactor;
                    break;
                case enmMeasurementDirection.NegZ:
                    if (fd.Figure.AssessmentScalaZPosition.IsLeft())
                    {
                        endPoint.X = fd.MinFigurePosition.X + dblX;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsRight())
                    {
                        endPoint.X = fd.MaxFigurePosition.X - dblX;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsFront())
                    {
                        endPoint.Y = fd.MinFigurePosition.Y + dblY;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsBehind())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y - dblY;
                    }
                    // NegZ: on top, the scaled length below MaxFigurePosition.Z; otherwise
                    // MinHeight.Z times AssessmentFactor measured from 0, independent of
                    // dblMaxPosition.
                    endPoint.Z = fd.Figure.AssessmentScalaZPosition.IsTop() ? fd.MaxFigurePosition.Z - dblMaxPosition * fd.AssessmentFactor : fd.MinHeight.Z * fd.AssessmentFactor;
                    break;
            }

            return endPoint;
        }

        /// <summary>
        /// Liefert den Achsenstart.
        /// </summary>
        /// <param name="axisDirection">die gewünschte Achse.</param>
        /// <param name="ptMinFigurePosition">der minimale Position der Figur.</param>
        /// <param name="ptMaxFigurePosition">der maximale Position der Figur.</param>
        /// <returns>den entsprechenden Achsenanfang</returns>
        private Point3D GetAssessmentAxisStartPointFigure(enmMeasurementDirection axisDirection, CPoint3D ptMinFigurePosition, CPoint3D ptMaxFigurePosition)
        {
            // Same scheme as GetAssessmentAxisStartPoint but measured from the bounds passed in
            // for one figure. NegX and NegZ have no case and return the origin.
            Point3D StartPoint = new Point3D(0, 0, 0);

            switch (axisDirection)
            {
                case enmMeasurementDirection.PosX:
                    // Left or right picks the figure's minimum or maximum X, behind or front its
                    // maximum or minimum Y, and top its maximum Z.
                    if (fd.Figure.AssessmentScalaXPosition.IsLeft())
                    {
                        StartPoint.X = ptMinFigurePosition.X;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsRight())
                    {
                        StartPoint.X = ptMaxFigurePosition.X;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsBehind())
                    {
                        StartPoint.Y = ptMaxFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsFront())
                    {
                        StartPoint.Y = ptMinFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsTop())
                    {
                        StartPoint.Z = ptMaxFigurePosition.Z;
                    }
                    break;
                case enmMeasurementDirection.PosY:
                    if (fd.Figure.AssessmentScalaYPosition.IsLeft())
                    {
                        // PosY starts at the figure's minimum Y when the Y scale is on the left,
                        // otherwise at the origin.
                        StartPoint.Y = ptMinFigurePosition.Y;
                    }
                    break;
                case enmMeasurementDirection.NegY:
                    // StartPoint.Y is already 0, so NegY starts at the origin in either case.
                    if (fig.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY) != null)
                    {
                        StartPoint.Y = 0;
                    }
                    break;
                case enmMeasurementDirection.PosZ:
                    if (fd.Figure.AssessmentScalaZPosition.IsRight())
                    {
                        StartPoint.X = ptMaxFigurePosition.X;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsBehind())
                    {
                        // Behind places the Z axis at the figure's Y centre: bounds from 0 to 20
                        // give 10.
                        StartPoint.Y = ptMaxFigurePosition.Y - (ptMaxFigurePosition.Y - ptMinFigurePosition.Y) / 2;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsFront())
                    {
                        // Front: BaseFigure None uses the figure's minimum Y, any other base
                        // figure the Y centre.
                        switch (fd.Figure.BaseFigure)
                        {
                            case enmBaseFigures.None:
                                StartPoint.Y = ptMinFigurePosition.Y;
                                break;
                            default:
                                StartPoint.Y = ptMaxFigurePosition.Y - (ptMaxFigurePosition.Y - ptMinFigurePosition.Y) / 2;
                                break;
                        }
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsTop())
                    {
                        StartPoint.Z = ptMaxFigurePosition.Z;
                    }
                    break;
                    
                
            }

            return StartPoint;
        }
        /// <summary>
        /// Liefert den Achsenende.
        /// </summary>
        /// <param name="axisDirection">die gewünschte Achse.</param>
        /// <param name="ptMinFigurePosition">der minimale Position der Figur.</param>
        /// <param name="ptMaxFigurePosition">der maximale Position der Figur.</param>
        /// <param name="dblMaxPosition">der maximale Wert</param>
        /// <returns>das 3 dimensionele Koordinaten</returns>
        private Point3D GetAssessmentAxisEndPointFigure(enmMeasurementDirection axisDirection, CPoint3D ptMinFigurePosition, CPoint3D ptMaxFigurePosition, double dblMaxPosition)
        {
            Point3D endPoint = new Point3D(0, 0, 0);

            switch (axisDirection)
            {
                case enmMeasurementDirection.PosX:
                    // The PosX end is the matching start X plus the scaled length, with the same Y
                    // and Z placement as the start.
                    if (fd.Figure.AssessmentScalaXPosition.IsLeft())
                    {
                        endPoint.X = ptMinFigurePosition.X + dblMaxPosition * fd.AssessmentFactor;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsRight())
                    {
                        endPoint.X = ptMaxFigurePosition.X + dblMaxPosition * fd.AssessmentFactor;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsBehind())
                    {
                        endPoint.Y = ptMaxFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsFront())
                    {
                        endPoint.Y = ptMinFigurePosition.Y;
                    }
                    if (fd.Figure.AssessmentScalaXPosition.IsTop())
                    {
                        endPoint.Z = ptMaxFigurePosition.Z;
                    }
                    break;
                case enmMeasurementDirection.PosY:
                    if (fd.Figure.AssessmentScalaYPosition.IsLeft())
                    {
                        // Left and right both end at the figure's maximum Y plus the scaled
                        // length; other positions leave the end at the origin.
                        endPoint.Y = ptMaxFigurePosition.Y + dblMaxPosition * fd.AssessmentFactor;
                    }
                    if (fd.Figure.AssessmentScalaYPosition.IsRight())
                    {
                        endPoint.Y = ptMaxFigurePosition.Y + dblMaxPosition * fd.AssessmentFactor;
                    }
                    break;
                case enmMeasurementDirection.NegY:
                    // NegY repeats the figure-wide computation of GetAssessmentAxisEndPoint and
                    // does not use the bounds passed in.
                    CLine line = fig.Lines.FirstOrDefault(l => l.InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY);
                    if (line == null)
                    {
                        if (fd.Figure.AssessmentScalaYPosition.IsLeft())
                        {
                            endPoint.Y = fd.MaxPosition.Y - dblMaxPosition * this.fd.AssessmentFactor;
                        }
                        if (fd.Figure.AssessmentScalaYPosition.IsRight())
                        {
                            endPoint.Y = 0;
                        }
                        if (fd.Figure.AssessmentScalaYPosition.IsFront())
                        {
                            endPoint.Y = fd.MinFigurePosition.Y - dblMaxPosition * this.fd.AssessmentFactor;
                        }
                    }
                    else
                    {
                        endPoint.Y = line.GetMaxHeight(enmMeasurementDirection.PosY) - line.GetMinHeight(enmMeasurementDirection.PosY);
                        endPoint.Y *= 1.3 * fd.AssessmentFactor * -1;
                    }                           
                    break;
                case enmMeasurementDirection.PosZ:
                    if (fd.Figure.AssessmentScalaZPosition.IsRight())
                    {
                        endPoint.X = ptMaxFigurePosition.X;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsBehind())
                    {
                        endPoint.Y = ptMaxFigurePosition.Y - (ptMaxFigurePosition.Y - ptMinFigurePosition.Y) / 2;
                    }
                    if (fd.Figure.AssessmentScalaZPosition.IsFront())
                    {
                        switch (fd.Figure.BaseFigure)
                        {
                            case enmBaseFigures.None:
                                endPoint.Y = ptMinFigurePosition.Y;
                                break;
                            default:
                                endPoint.Y = ptMaxFigurePosition.Y - (ptMaxFigurePosition.Y - ptMinFigurePosition.Y) / 2;
                                break;
                        }
                    }
                    // Z end: on top, the scaled length above the figure's maximum Z; otherwise the
                    // scaled length from 0. The caller then adds the figure's location Z to both
                    // ends.
                    endPoint.Z = fd.Figure.AssessmentScalaZPosition.IsTop() ? ptMaxFigurePosition.Z + dblMaxPosition * fd.AssessmentFactor : dblMaxPosition * fd.AssessmentFactor;
                    break;
            }

            return endPoint;
        }

        /// <summary>
        /// Returns where a main axis starts; only PosX, PosZ and NegZ are handled, every other direction
        /// returns the origin.
        /// </summary>
        private Point3D GetAxisStartPoint(enmMeasurementDirection axisDirection)
        {
            // Left puts the start at MinObjectPosition.X and right at MaxFigurePosition.X. The
            // checks are independent, so a later match overwrites an earlier one for the same
            // coordinate.
            Point3D StartPoint = new Point3D(0, 0, 0);

            switch (axisDirection)
            {
                case enmMeasurementDirection.PosX:
                    if (fd.Figure.ScalaXPosition.IsLeft())
                    {
                        StartPoint.X = fd.MinObjectPosition.X;
                    }
                    if (fd.Figure.ScalaXPosition.IsRight())
                    {
                        StartPoint.X = fd.MaxFigurePosition.X;
                    }
                    if (fd.Figure.ScalaXPosition.IsBehind())
                    {
                        StartPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    if (fd.Figure.ScalaXPosition.IsTop())
                    {
                        StartPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    // Right and behind move the Z axis to the figure's maximum X and Y corner; top
                    // lifts its start to MaxFigurePosition.Z.
                    if (fd.Figure.ScalaZPosition.IsRight())
                    {
                        StartPoint.X = fd.MaxFigurePosition.X;
                    }
                    if (fd.Figure.ScalaZPosition.IsBehind())
                    {
                        StartPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    if (fd.Figure.ScalaZPosition.IsTop())
                    {
                        StartPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    break;
            }

            return StartPoint;
        }

        /// <summary>
        /// Returns the end of a main axis for a scale value; directions other than PosX, PosY, PosZ
        /// and NegZ return the origin. The value is an absolute coordinate unless the scale is on
        /// the right (X) or on top (Z), where it is added to the figure maximum.
        /// </summary>
        private Point3D GetAxisEndPoint(enmMeasurementDirection axisDirection, double dblMaxPosition)
        {
            Point3D endPoint = new Point3D(0, 0, 0);
            switch (axisDirection)
            {
                case enmMeasurementDirection.PosX:
                    // A scale value of 1000 with a maximum figure X of 800 gives 1800 on the right
                    // and 1000 otherwise.
                    endPoint.X = fd.Figure.ScalaXPosition.IsRight() ? fd.MaxFigurePosition.X + dblMaxPosition : dblMaxPosition;
                    if (fd.Figure.ScalaXPosition.IsBehind())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    if (fd.Figure.ScalaXPosition.IsTop())
                    {
                        endPoint.Z = fd.MaxFigurePosition.Z;
                    }
                    break;
                case enmMeasurementDirection.PosY:
                    // PosY ignores the scale position flags and puts the value straight on Y.
                    endPoint.Y = dblMaxPosition;
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    if (fd.Figure.ScalaZPosition.IsRight())
                    {
                        endPoint.X = fd.MaxFigurePosition.X;
                    }
                    if (fd.Figure.ScalaZPosition.IsBehind())
                    {
                        endPoint.Y = fd.MaxFigurePosition.Y;
                    }
                    // For NegZ the callers pass the scale minimum: -30 gives Z -30, or
                    // MaxFigurePosition.Z minus 30 when the scale is on top.
                    endPoint.Z = fd.Figure.ScalaZPosition.IsTop() ? fd.MaxFigurePosition.Z + dblMaxPosition : dblMaxPosition;
                    break;
            }

            return endPoint;
        }

        /// <summary>
        /// Empties all five containers but keeps the instances, so they can still be refilled.
        /// </summary>
        private void Clear()
        {
            mvCoordinateSystem.Children.Clear();
            mvAssessmentCoordinateSystem.Children.Clear();
            mvCoordinateSystemAxis.Children.Clear();
            mvCoordinateSystemPlains.Children.Clear();
            mvCoordinateSystemAssessmentAxis.Children.Clear();
        }
        /// <summary>
        /// Disposes the scale first, then empties and drops all containers. After this the
        /// containers are null, so any create call would throw, and a second Dispose would throw in
        /// Clear; call it once and do not draw with the instance again.
        /// </summary>
        public void Dispose()
        {
            if(objScala != null)
            {
                objScala.Dispose();
                objScala = null;
            }
            this.Clear();
            this.mvCoordinateSystem = null;
            this.mvAssessmentCoordinateSystem = null;
            this.mvCoordinateSystemAxis = null;
            this.mvCoordinateSystemPlains = null;
            this.mvCoordinateSystemAssessmentAxis = null;
        }
    }
}
