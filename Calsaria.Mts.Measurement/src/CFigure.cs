using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Media = System.Windows.Media;

namespace Calsaria.Mts.Measurement
{
    /// <summary>Klasse für eine Messfigur. Diese Klasse ist abstrakt und wird an die entsprechenden Messfiguren vererbt.</summary>
    [Serializable]
    [TypeConverter(typeof(CPropertySortConverter))]
    public abstract partial class CFigure : CDatabase
    {
        #region Public members

        /// <summary>
        /// Event wird aufgelöst, wenn der aktuelle Wert verändert wurde.
        /// </summary>
        public event EventHandler RepaintLayoutControls;

        #endregion

        #region Protected variables

        /// <summary>Basisfigur dieser Messfigur</summary>
        enmBaseFigures baseFigure;

        /// <summary>Messfigurennummer</summary>
        short shtFigureNumber;

        /// <summary>Figurtyp</summary>
        protected enmFigureType figureType;

        /// <summary>Angabe der Führungsart.</summary>
        protected enmGuideWayType guideWayType;

        /// <summary>Verweis auf die übergeordnete Typdefinition</summary>
        protected CMeasurement objParentMeasurement;

        /// <summary>Bild des Layouts</summary>
        protected Image imgLayoutImage;

        /// <summary>Verweis auf die übergeordnete Messfigur</summary>
        protected CFigure objParentFigure;

        /// <summary>Basisart der Messfigur</summary>
        enmMeasurementBaseType measurementBaseType;

        /// <summary>Böhnchenschlüsselversion</summary>
        byte bytVersionKey;

        /// <summary>Angabe, ob die Calsaria-SCS verändert worden ist.</summary>
        protected enmAngleCalsariaSCSChangeOfLocation changeOfLocation;

        /// <summary>Referenz auf das aktuelle Miwssline.</summary>
        CLine objCurrentMeasuringLine;

        /// <summary>Radius der Messfigur</summary>
        protected double dblRadius;

        /// <summary>Angabe, ob die Drehung der Messfigur fix ist.</summary>
        enmRotationAngle rotationAngleFixed;

        /// <summary>Drehung der Messfigur</summary>
        protected double dblRotationAngle;

        /// <summary>Gesamter Fehler, der durch die Messvorrichtung zustande kommt zwischen z- und xy- Ebene.</summary>
        double dblInstrumentAngularError;

        /// <summary>Paralelismus-/Orthogonalitätsfehler des xy-Gesamtfehlers.</summary>
        double dblInstrumentParalelismError;

        /// <summary>Standartabweichung des instrumentenwinkelfehlers.</summary>
        double dblStandardDeviationAngularError;

        /// <summary>Standartabweichung des orthogonalitätsfehlers.</summary>
        double dblStandardDeviationParallelismError;

        /// <summary>Angabe, ob ein Verbindungsmittel mit einem Messgerät gebunden werden kann,</summary>
        protected bool blnHasConnectionFigureDevice;

        /// <summary>Angabe, ob die Grafik bei der Berechnung aktualisiert werden soll. Wird der Wert auf True gesetzt, wird die Messfigur bei der nächsten Berechnung aktualisiert.</summary>
        protected bool blnUpdateFigure;

        /// <summary>Angabe, welcher Wert für die Messrichtung angezeigt werden soll.</summary>
        protected enmReferenceLinePosition referenceLinePosition;

        /// <summary>Angabe, ob diese Messfigur eine Y-Richtung besitzt.</summary>
        protected bool blnHasYProps;

        /// <summary>Angabe, ob diese Messfigur eine Z-Richtung besitzt.</summary>
        protected bool blnHasZProps;

        /// <summary>Angabe, ob diese Messfigur ein Schrägprofil besitzt.</summary>
        protected bool blnHasDiagonalProps;

        /// <summary>Angabe, ob diese Messfigur den Verdreheffekt besitzt.</summary>
        protected bool blnHasTwist;

        /// <summary>Angabe, ob diese Messfigur Vorschläge für die gesetzten Messpunkte ausgeben kann.</summary>
        protected bool blnHasFigureProposal;

        /// <summary>Angabe, ob diese Messfigur den Instrumentenwinkelfehler besitzt.</summary>
        protected bool blnHasInstrumentAngularError;

        /// <summary>Angabe, ob diese Messfigur ein Messhilfe besitzt.</summary>
        protected bool blnHasAlignmentHelp;

        /// <summary>Angabe, ob es sich bei dieser Messfigur um eine Geometriemessfigur handelt.</summary>
        protected bool blnIsGeometryMeasurement;

        /// <summary>Angabe, ob diese Messfigur ein Messgerät besitzen muss.</summary>
        protected bool blnIsFrameDeviceNeeded;

        /// <summary>Angabe, ob in der Berechnung der Messpunkte der Schliessfehler mit berücksichtiget werden soll.</summary>
        protected bool blnIsClosingErrorOn;

        /// <summary>Angabe, ob die Messfigur sich in der Designer-Umgebung selbst ordnen muss.</summary>
        protected bool blnIsAutoArranging;

        /// <summary>Angabe, ob eine Figur bei einer Massänderung neu gezeichnet werden muss.</summary>
        protected bool blnRedrawOnAssessmentChange;

        /// <summary>Angabe, ob in der Vorschau nur die ausgewählte Unterfigur gezeichnet werden soll.</summary>
        protected bool blnDrawOnlyMeasuringSubfigure;

        /// <summary>Angabe, ob die Messfigur fokusiert ist.</summary>
        bool blnIsFocused;

        /// <summary>Angabe, ob die Messfigur unterfokusiert ist.</summary>
        bool blnIsSubFocused;

        /// <summary>Angabe, ob die Messfigur mit dem Mauszeiger im Kreisperimeter liegt.</summary>
        bool blnIsMouseHoovered;

        /// <summary>Angabe, ob die Figur gemessen worden ist.</summary>
        bool blnIsMeasured;

        /// <summary>Angabe, ob die Gier-Linie in der Berechnung berücksichtigt werden soll.</summary>
        protected bool blnMeasureYaw;

        /// <summary>Angabe, ob die Drehwinkelabweichung in der Berechnung berücksichtigt werden soll.</summary>
        protected bool blnMeasureTwist;

        /// <summary>Angabe, ob die globale Referenzellipse verwendet werden soll.</summary>
        bool blnUseGlobalReference;

        /// <summary>Angabe, ob die Messfigurenlinien an- oder ausgeschalten werden können.</summary>
        protected bool blnHasLineOnOff;

        /// <summary>Angabe, ob Bessel-Unterstützungspunkt verwendet werden.</summary>
        protected bool blnUseBesselPoints;

        /// <summary>Angabe, dass Unterstützungspunkte frei definierbar sind.</summary>
        protected bool blnFreelyDefinableSupportPoints;

        /// <summary>Angabe, dass Raster Vorschläge besitzt.</summary>
        protected bool blnUseGridProposal;

        /// <summary>Angabe, dass die Messfigur mit anderen Messfiguren zusammen gemessen worden ist.</summary>
        protected bool blnIsFigureMerged;

        /// <summary>Angabe, dass die Messfigur versteckt wird.</summary>
        protected bool blnIsFigureCompared;

        /// <summary>Angabe, dass die Messfigur die zweite Messfigur (Querschnittgrafik-Überlagerung) ist.</summary>
        protected bool blnIsSecondFigure;

        /// <summary>Angabe, dass die Gierlinie bereits selektiert wurde.</summary>
        protected bool blnIsYawLineSelected;

        /// <summary>Angabe, dass Standardabweichung des Orthogonalitätsfehlers berechnet wurde.</summary>
        protected bool blnIsStandardDeviationAngularErrorCalculated;

        /// <summary>Angabe, dass Standardabweichung des Paralelismus-/Orthogonalitätsfehler</summary>
        protected bool blnIsStandardDeviationParallelismErrorCalculated;

        /// <summary>Angabe, dass die Figurenverbindungsmittel der Messfigur definiert sind.</summary>
        protected bool blnIsConnectionFigure;

        /// <summary>Angabe, dass die Messpunkte der verbundenen Figuren verbunden werden sollen.</summary>
        protected bool blnConnectPoints;

        /// <summary>Angabe, dass die Verbindungsmessfigur gelöscht werden soll.</summary>
        protected bool blnDeleteFigure;

        /// <summary>Angabe, dass die Unterfiguren zuerst gemessen werden sollen.</summary>
        protected bool blnMeasureSubfiguresFirst;

        /// <summary>Angabe, dass die Figur ohne Referenzfigur berechnet werden soll.</summary>
        protected CFigure figOnlyRefFigure;

        /// <summary>Angabe, dass die Figur ohne Referenzfigur berechnet werden soll.</summary>
        protected CFigure figWithoutRefFigure;

        /// <summary>Angabe, dass die Berechnung der Messwerte des Hauptfigur aktiviert ist.</summary>
        protected bool blnIsCalculatingAssessmentsMainFigure;

        /// <summary>Angabe, ob die Oberfläche abgefahren werden soll.</summary>
        protected bool blnSweep;

        /// <summary>Angabe, dass der Schlagschatten in X-Richtung angezeigt werden soll.</summary>
        protected bool blnSweepDirectionX;

        /// <summary>Angabe, dass der Schlagschatten in Y-Richtung angezeigt werden soll.</summary>
        protected bool blnSweepDirectionY;

        /// <summary>Angabe, dass der Schlagschatten in W-Richtung (Schrägprofil) angezeigt werden soll.</summary>
        protected bool blnSweepDirectionD;

        /// <summary>Angabe, dass der mittlere Schlagschatten angezeigt werden soll.</summary>
        protected bool blnOverallSweep;

        /// <summary>Angabe, wie definiert wird, mit welcher Messhöhe das Profil abgefahren wird.</summary>
        protected double dblSweepHeight;

        /// <summary>Sweep-Höhe</summary>
        protected double dblSweepInterval;

        /// <summary>Angabe wie viel Wobble auf der Oberfläche der Sweep-Linie konstruiert wird.</summary>
        protected double dblMaxWobble;

        /// <summary>Angabe wie viel die Sinus-Funktion 'verschoben sein soll.</summary>
        protected double dblSineOffset;

        /// <summary>Drehrichtung des Drehtellers.</summary>
        protected enmRotationDirection rotationDirection;

        /// <summary>Startposition des Messobjektes</summary>
        protected short shtStartPosition;

        /// <summary>Dimension der Ebenergrafik.</summary>
        protected enmAssessmentMode assessmentMode;

        /// <summary>Dimension der 3D Grafik.</summary>
        protected enmViewMode3D viewMode3D;

        /// <summary>Angabe, dass es für eine Messfigur eine individuelle Hauptskala geben kann.</summary>
        protected bool blnHasMainScalaPerFigure;

        /// <summary>Angabe, dass es für eine Messfigur eine individuelle Hauptskala geben kann.</summary>
        protected bool blnHasAssessmentScalaPerFigure;

        /// <summary>Wert des maximal gemessenen Abstandes zwischen zwei ausgewählten Messlinien (Querschnitt) für die Zustellung.</summary>
        protected double dblMaxDeviationManualAsessment;

        /// <summary>Erster Messpunkt mit dem maximal gemessenen Abstand zwischen zwei ausgewählten Messlinien (Querschnitt) für die Zustellung im manuellen Modus.</summary>
        protected CPoint3DEx ptMaxDeviationPointF1;

        /// <summary>Zweiter Messpunkt mit dem maximal gemessenen Abstand zwischen zwei ausgewählten Messlinien (Querschnitt) für die Zustellung im manuellen Modus.</summary>
        protected CPoint3DEx ptMaxDeviationPointF2;

        /// <summary>Richtung der maximalen Abweichung im manuellen Modus zweier ausgewählter Messfiguren.</summary>
        protected enmMaxDeviationDirection enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.SpecifiedDistance;

        #endregion

        /// <summary>Instanz der Messfigur in der Datenbank.</summary>
        [Browsable(false)]
        public Nullable<int> ID { get; set; }

        /// <summary>Basisfigur dieser Messfigur</summary>
        [Browsable(false)]
        public enmBaseFigures BaseFigure
        {
            get { return baseFigure; }
            set { baseFigure = value; }
        }

        /// <summary>Angabe, zu was für einer Typdefinition diese Figur gehört.</summary>
        [Browsable(false)]
        public Nullable<int> MeasurementID { get; set; }

        /// <summary>Messfigurennummer</summary>
        /// <example>Ermittelt die Nummer der Messfigur</example>
        [Browsable(false),
         ReadOnly(true),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         LocalizedDisplayName("txt_figure_number"),
         Image("")]
        public short FigureNumber
        {
            // A short, so figure numbers range from -32768 to 32767.
            get { return shtFigureNumber; }
            set { shtFigureNumber = value; }
        }

        /// <summary>Beschreibung der Messfigur.</summary>
        [Browsable(false)]
        public string Description
        {
            get { return strDescription; }
            set { strDescription = value; }
        }

        /// <summary>Figurtyp</summary>
        [Browsable(false)]
        public enmFigureType FigureType
        {
            // Read-only here. Derived figures set the type through the protected field figureType.
            get { return figureType; }
        }

        /// <summary>Angabe wie oft die Messfiguren mehrmals gemessen werden sollen.</summary>
        [Browsable(false)]
        public byte RepeatingFiguresCount
        {
            // A byte, so the repeat count is limited to 0 to 255.
            get { return bytRepeatingFiguresCount; }
            set { bytRepeatingFiguresCount = value; }
        }

        /// <summary>Bild des Layouts</summary>
        [Browsable(false)]
        public virtual Image LayoutImage
        {
            get { return imgLayoutImage; }
            set { imgLayoutImage = value; }
        }

        /// <summary>setzt die Zeit, die ab welcher Zeit diese Figur in der Datenbank vorhanden ist.</summary>
        [Browsable(false)]
        public DateTime DateTimeBegin
        {
            get { return dtDateTimeBegin; }
            set { dtDateTimeBegin = value; }
        }

        /// <summary>setzt die Zeit, die ab welcher Zeit diese Figur bis zu diesem Zeitpunkt gemessen wurde.</summary>
        [Browsable(false)]
        public DateTime DateTimeEnd
        {
            get { return dtDateTimeEnd; }
            set { dtDateTimeEnd = value; }
        }

        /// <summary>Böhnchenschlüsselversion</summary>
        [Browsable(false)]
        public byte VersionKey
        {
            get { return bytVersionKey; }
            set { bytVersionKey = value; }
        }

        /// <summary>Nummer der aktuellen Messfiguren-Template-Gruppe. Hat kein Einfluss auf die Messfigurennummer.</summary>
        [Browsable(false)]
        public Nullable<short> FigureTemplateGroupID
        {
            // Null is allowed and means no template group is assigned. The value does not affect
            // FigureNumber.
            get { return shtFigureTemplateGroupID; }
            set { shtFigureTemplateGroupID = value; }
        }

        /// <summary>Messfigurenname</summary>
        /// <example>Ermittelt den Namen der Messfigur</example>
        [PropertyOrder(1),
         Browsable(true), BrowsableEx(enmPropertyVisibility.Always),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_name"),
         System.Configuration.StringValidator(MaxLength = 30)]
        public string FigureName
        {
            get { return strFigureName; }
            set
            {
                // Blank or whitespace-only input is ignored, so the stored name is never cleared
                // through this setter and the previous name stays in place.
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }
                // Only reached for non-blank input. The 30-character limit is declared on the
                // attribute, and this setter does not shorten or reject longer text.
                strFigureName = value;
            }
        }

        /// <summary>Basisart der Messfigur</summary>
        /// <example>Ermittelt die Art der Messfigur (Z.B. Linien-, Punkt- oder Geometriemessfigur)</example>
        [PropertyOrder(2),
         Browsable(false), ReadOnly(false),
         Editor(typeof(CBaseTypeTypeEditor), typeof(UITypeEditor)),
         System.ComponentModel.TypeConverter(typeof(CEnumDescriptionTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_base_type"),
         Image("img_letters")]
        public virtual enmMeasurementBaseType MeasurementBaseType
        {
            get { return measurementBaseType; }
            set { measurementBaseType = value; }
        }

        /// <summary>Angabe über die Lagefehler.</summary>
        [Browsable(false)]
        public CMeasurementBases MeasurementBases
        {
            get { return objMeasurementBases; }
            set { objMeasurementBases = value; }
        }

        /// <summary>Länge des Messgegenstandes in X-Richtung</summary>
        /// <example>Ermittelt die Länge des Messgegenstandes in X-Richtung</example>
        [PropertyOrder(3),
         Browsable(false),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CLengthUnitTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_length"),
         Image("img_step_x"),
         System.Configuration.IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public virtual double ObjectLength
        {
            // The 0 to 10000 range sits on an IntegerValidator attribute, while the value is a
            // double. This setter does not check the range or round the value.
            get { return dblObjectLength; }
            set { dblObjectLength = value; }
        }

        /// <summary>Breite des Messgegenstandes in Y-Richtung</summary>
        /// <example>Ermittelt die Breite des Messgegenstandes in Y-Richtung</example>
        [PropertyOrder(4),
         Browsable(false),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CLengthUnitTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_width"),
         Image("img_step_y"),
         System.Configuration.IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public virtual double ObjectWidth
        {
            // Same declared 0 to 10000 range as ObjectLength, and the setter does not check it.
            get { return dblObjectWidth; }
            set { dblObjectWidth = value; }
        }

        /// <summary>Höhe des Messgegenstandes z. B. Alternative Koordinate Z-Richtung</summary>
        /// <example>Ermittelt die Höhe des Messgegenstandes z. B. Alternative Koordinate Z-Richtung</example>
        [PropertyOrder(5),
         Browsable(false),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CLengthUnitTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_height"),
         Image("img_step_z"),
         System.Configuration.IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public virtual double ObjectHeight
        {
            // Same declared 0 to 10000 range as ObjectLength, and the setter does not check it.
            get { return dblObjectHeight; }
            set { dblObjectHeight = value; }
        }

        /// <summary>Angabe, ob und wie die Calsaria-SCS verändert worden ist.</summary>
        [PropertyOrder(6),
        Browsable(false), ReadOnly(false),
        Editor(typeof(CChangeOfLocationEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(CEnumDescriptionTypeConverter)),
        LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
        LocalizedDisplayName("txt_change_of_location"),
        Image("img_letters")]
        public virtual enmAngleCalsariaSCSChangeOfLocation ChangeOfLocation
        {
            get { return changeOfLocation; }
            set { changeOfLocation = value; }
        }

        /// <summary>Angabe, ob die Bessel-Punkte verwendet werden sollen.</summary>
        /// <example>Bezugsebene</example>
        [PropertyOrder(7),
         Browsable(false), BrowsableEx(enmPropertyVisibility.Unknown),
         System.ComponentModel.TypeConverter(typeof(CYesNoConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_bessel_points"),
         Image("img_letters")]
        public virtual bool UseBesselPoints
        {
            get { return blnUseBesselPoints; }
            set { blnUseBesselPoints = value; }
        }

        /// <summary>Holt/Setzt den Abstand zwischen den Unterstützungspunkten</summary>
        [PropertyOrder(8),
         Browsable(false),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         System.ComponentModel.TypeConverter(typeof(CLengthUnitTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_centered_distance_support"),
         Image("img_distance_between_support_points"),
         System.Configuration.IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public virtual double DistanceCenteredBetweenSupportPoints
        {
            // Stored without validation. The declared range is 0 to 10000.
            get { return dblDistanceCenteredBetweenSupportPoints; }
            set { dblDistanceCenteredBetweenSupportPoints = value; }
        }

        /// <summary>Messfigurentypname</summary>
        /// <example>Ermittelt den Namen des Typs des Designterm-Querschnitts nach DIN 32880-1</example>
        [PropertyOrder(9),
         Browsable(false),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_figure_name"),
         Image("img_letters"),
         System.Configuration.StringValidator(MaxLength = 30)]
        public string FigureTemplateName
        {
            get { return strFigureTemplateName; }
            set { strFigureTemplateName = value; }
        }

        /// <summary>Gibt an, ob eine Gier-Linie in der Messung berücksichtigt werden soll.</summary>
        /// <example>Ermittelt und setzt eine Angabe, ob ein die Messfigur vertikal und horizontal ausgerichtet wird.</example>
        [PropertyOrder(10),
         Browsable(false),
         System.ComponentModel.TypeConverter(typeof(CYesNoConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_measure_yaw")]
        public virtual bool MeasureYaw
        {
            get { return blnMeasureYaw; }
            set { blnMeasureYaw = value; }
        }

        /// <summary>Angabe, dass eine Längsprofil bewertet werden soll.</summary>
        [PropertyOrder(11),
         Browsable(false),
         System.ComponentModel.TypeConverter(typeof(CYesNoConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_measure_longitudinal_line")]
        public virtual bool MeasureLongitudinalLine
        {
            get { return blnMeasureLongitudinalLine; }
            set { blnMeasureLongitudinalLine = value; }
        }

        /// <summary>Angabe, ob in der Bewertung der Drehwinkelabweichung berücksichtigt werden soll.</summary>
        [PropertyOrder(12),
         Browsable(false),
         System.ComponentModel.TypeConverter(typeof(CYesNoConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_measure_twist")]
        public virtual bool MeasureTwist
        {
            get { return blnMeasureTwist; }
            set { blnMeasureTwist = value; }
        }

        /// <summary>Gibt an, ob Raster-Vorschläge gezeigt werden sollen</summary>
        [PropertyOrder(13),
         Browsable(false),
         Editor(typeof(CGridProposalTypeEditor), typeof(UITypeEditor)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_grid_proposal"),
         Image("img_figure_proposal_24")]
        public virtual string ShowGridProposal
        {
            // Despite the name, this is a string and not a yes/no flag. Its content is set through
            // CGridProposalTypeEditor.
            get { return strShowGridProposal; }
            set { strShowGridProposal = value; }
        }

        /// <summary>Gibt an, ob absolut gemessen werden soll oder nicht</summary>
        [PropertyOrder(14),
         Browsable(true),
         Editor(typeof(CAbsoluteRelativeTypeEditor), typeof(UITypeEditor)),
         System.ComponentModel.TypeConverter(typeof(CAbsoluteRelativeTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_state_measurement_device")]
        public virtual bool IsAbsolute
        {
            // The grid edits this flag through CAbsoluteRelativeTypeConverter, so it appears as an
            // absolute or relative choice rather than as yes or no.
            get { return blnIsAbsolute; }
            set { blnIsAbsolute = value; }
        }

        /// <summary>Angabe, ob und an welcher Position die X-Richtung des Instruments angezeigt werden soll.</summary>
        [PropertyOrder(15),
         Browsable(false),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CEnumAxisMeasurementModeDescriptionTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         Image("txt_reference")]
        public virtual enmReferenceLinePosition ReferenceLinePosition
        {
            get { return referenceLinePosition; }
            set { referenceLinePosition = value; }
        }

        /// <summary>Angabe, ob Ref. Werte zur Normalisierung verwendet werden sollen.</summary>
        [PropertyOrder(16),
        Browsable(true),
        Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(CEnumWayOfMeasurementTypeConverter)),
        LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
        LocalizedDisplayName("txt_way_of_measurement"),
        Image("img_measurement_with_reference")]
        public virtual enmWayOfMeasurement WayOfMeasurement
        {
            get { return wayOfMeasurement; }
            set { wayOfMeasurement = value; }
        }

        /// <summary>Angabe in welcher Vorrichtung das Messobjekt positioniert ist.</summary>
        [PropertyOrder(17),
         Browsable(false),
         Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CEnumJigDescriptionTypeConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_jig")]
        public virtual enmJigType JigType { get; set; }

        /// <summary>Angabe der Führungsart.</summary>
        [PropertyOrder(18),
         Browsable(false),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("")]
        public virtual enmGuideWayType GuideWayType
        {
            get { return guideWayType; }
            set { guideWayType = value; }
        }

        /// <summary>Angabe, ob Messungen nur als einzelne Achsen verwendet werden (JigType -> AxisMeasurement) sollen.</summary>
        [PropertyOrder(19),
        Browsable(false),
        Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(CEnumAxisMeasurementModeDescriptionTypeConverter)),
        LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
        LocalizedDisplayName("txt_single_multi_axis_measurement")]
        public virtual enmAxisMeasurementMode AxisMeasurementMode { get; set; }

        /// <summary>Gibt an, ob das Werkzeug oder das Werkstück bewegt werden soll.</summary>
        /// <example>Werkstück oder Rotationswerkzeug (Drehmaschine)</example>
        [PropertyOrder(20),
         Browsable(false),
         Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_tool_workpiece")]
        public virtual enmMovingToolOrPiece MovingToolOrPiece
        {
            get { return movingToolOrPiece; }
            set { movingToolOrPiece = value; }
        }

        /// <summary>Gibt an, ob die einzelnen Messwerte verbunden werden sollen.</summary>
        [PropertyOrder(21),
        Browsable(false),
        System.ComponentModel.TypeConverter(typeof(CYesNoConverter)),
        LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
        LocalizedDisplayName("txt_connect_points")
        ]
        public virtual bool ConnectPoints
        {
            get { return blnConnectPoints; }
            set { blnConnectPoints = value; }
        }

        /// <summary>
        /// Gibt an, ob die Unterfiguren vor der Figur gemessen werden sollen.
        /// </summary>
        [PropertyOrder(22),
         Browsable(false), BrowsableEx(enmPropertyVisibility.Never),
         System.ComponentModel.TypeConverter(typeof(CYesNoConverter)),
         LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure),
         LocalizedDisplayName("txt_measure_subfigures_first")]
        public virtual bool MeasureSubfiguresFirst
        {
            get { return blnMeasureSubfiguresFirst; }
            set { blnMeasureSubfiguresFirst = value; }
        }

        /// <summary>Radius in mm</summary>
        /// <example>Ermittelt und setzt den Radius</example>
        [PropertyOrder(0),
         Browsable(false), BrowsableEx(enmPropertyVisibility.Always),
         TypeConverter(typeof(CDiameterRadiusTypeConverter)), LocalizedDisplayName("txt_diameter"), LocalizedCategory("txt_circle_properties", enmPropertyCtgOrder.XProps),
         Image("img_diameter_32"),
         System.Configuration.IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public virtual double Radius
        {
            // The field holds a radius, while the grid shows it as a diameter through
            // CDiameterRadiusTypeConverter. A radius of 25 is shown as a diameter of 50.
            get { return dblRadius; }
            // Stored as given. The 0 to 10000 range is only declared on the attribute.
            set { dblRadius = value; }
        }

        /// <summary>Schrittanzahl in X-Richtung</summary>
        /// <example>Ermittelt und setzt die Schrittanzahl in X-Richtung</example>
        [PropertyOrder(1),
         Browsable(true), BrowsableEx(enmPropertyVisibility.Always),
         System.Configuration.IntegerValidator(MinValue = 1, MaxValue = 99),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_step_count_x"),
         Image("img_step_count_x_20x16")]
        public virtual short StepCountX
        {
            get { return shtStepCountX; }
            set
            {
                // Store the new count before recalculating, because CalculateStepDistanceDiagonal
                // must see the new X count. Swapping these two lines would leave the diagonal step
                // distance one edit behind.
                shtStepCountX = value;
                // Any change to the X step count also updates the diagonal step distance, so both
                // stay consistent without a separate call. The 1 to 99 range is only declared on
                // the attribute, and this setter stores whatever it is given.
                CalculateStepDistanceDiagonal();
            }
        }

        /// <summary>Schrittdistanz in X-Richtung in mm</summary>
        /// <example>Ermittelt und setzt die Schrittdistanz in X-Richtung</example>
        [PropertyOrder(2),
         Browsable(true), BrowsableEx(enmPropertyVisibility.Always),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CLengthUnitTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_step_distance_x"),
         Image("img_step_distance_x_40x32")]
        public virtual double StepDistanceX
        {
            get { return dblStepDistanceX; }
            set
            {
                // Store the new distance first so the following recalculation uses it, as in
                // StepCountX.
                dblStepDistanceX = value;
                // Any change to the X step distance also updates the diagonal step distance.
                // Overriding this setter without this call would leave the diagonal value out of
                // step with X.
                CalculateStepDistanceDiagonal();
            }
        }

        /// <summary>Holt und setzt den Messschritt in X-Richtung.</summary>
        [PropertyOrder(3),
         Browsable(false), BrowsableEx(enmPropertyVisibility.Always),
         Editor(typeof(CStepDensityTypeEditor), typeof(UITypeEditor)),
         System.Configuration.IntegerValidator(MinValue = 1, MaxValue = 50),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_step_density"),
         Image("img_measurement_density_x_20x16")]
        public virtual byte StepDensityX
        {
            // The 1 to 50 density range is declared on the attribute only, and the setter stores
            // any byte value.
            get { return bytStepDensityX; }
            set { bytStepDensityX = value; }
        }

        /// <summary>Messgerät in X-Richtung</summary>
        /// <example>Holt und setzt das Messgerät in X-Richtung</example>
        [PropertyOrder(4),
         Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown),
         ReadOnly(false),
         Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CMeasurementDeviceTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_measurement_device"),
         Image("")]
        public virtual CMeasurementDevice MeasurementDeviceX
        {
            get
            {
                // The device is not held in a field of its own. It is looked up in
                // lstFigureDevices on every read, so the result reflects whatever that list holds
                // at the moment.
                return lstFigureDevices.MeasurementDeviceX();
            }
            set
            {
                // true marks the entry as the measuring device, not the reference device. It is
                // registered for both the X and the Hypothenuse direction, so it also serves the
                // diagonal path. Storage, replacement and null handling are left to
                // lstFigureDevices.Add.
                lstFigureDevices.Add(value, true, enmMeasurementDirection.X, enmMeasurementDirection.Hypothenuse);
            }
        }

        /// <summary>Referenzmessgerät in X-Richtung</summary>
        /// <example>Holt und setzt das Referenzmessgerät in X-Richtung</example>
        [PropertyOrder(5),
         Browsable(true),
         ReadOnly(false),
         Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CMeasurementDeviceTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_reference_device"),
         Image("")]
        public virtual CMeasurementDevice ReferenceDeviceX
        {
            get
            {
                // Read from the same device list as MeasurementDeviceX, but through the lookup for
                // the reference role.
                return lstFigureDevices.ReferenceDeviceX();
            }
            set
            {
                // false marks the entry as the reference device. It uses the same directions as
                // MeasurementDeviceX, so the two are told apart only by this flag.
                lstFigureDevices.Add(value, false, enmMeasurementDirection.X, enmMeasurementDirection.Hypothenuse);
            }
        }

        /// <summary>Schrittanzahl in X-Richtung für die Referenzoberfläche</summary>
        /// <example>Ermittelt und setzt die Schrittanzahl in X-Richtung für die Referenzoberfläche</example>
        [PropertyOrder(6),
         Browsable(false), BrowsableEx(enmPropertyVisibility.Always),
         System.Configuration.IntegerValidator(MinValue = 1, MaxValue = 99),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_step_count_x_ref"),
         Image("img_step_count_x_20x16")]
        public virtual short StepCountXREF
        {
            get { return shtStepCountXREF; }
            set
            {
                // Unlike StepCountX, the reference-surface count does not trigger
                // CalculateStepDistanceDiagonal, so the diagonal step distance does not depend on
                // it.
                shtStepCountXREF = value;
            }
        }

        /// <summary>Schrittdistanz in X-Richtung für die Referenzoberfläche</summary>
        /// <example>Ermittelt und setzt die Schrittdistanz in X-Richtung für die Referenzoberfläche</example>
        [PropertyOrder(7),
         Browsable(false), BrowsableEx(enmPropertyVisibility.Always),
         Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CLengthUnitTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_step_distance_x_ref"),
         Image("img_step_distance_x_40x32")]
        public virtual double StepDistanceXREF
        {
            get { return dblStepDistanceXREF; }
            set
            {
                // Unlike StepDistanceX, changing the reference-surface distance does not
                // recalculate the diagonal step distance.
                dblStepDistanceXREF = value;
            }
        }

        /// <summary>Messgerät in X-Richtung</summary>
        /// <example>Holt und setzt das Messgerät in X-Richtung</example>
        [PropertyOrder(8),
         Browsable(false),
         ReadOnly(false),
         Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CMeasurementDeviceTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_measurement_device"),
         Image("")]
        public virtual CMeasurementDevice MeasurementDeviceX_F2
        {
            get
            {
                // The F2 lookup is separate from the plain X lookup, so the device set here does
                // not show up in MeasurementDeviceX.
                return lstFigureDevices.MeasurementDeviceX_F2();
            }
            set
            {
                // The three trailing flags are false, false, true. The last one distinguishes this
                // F2 entry from the plain X entry (all left at their defaults) and from the F1
                // entry (false, true, false). Keep these flags in step with the matching getter.
                lstFigureDevices.Add(value, true, enmMeasurementDirection.X, enmMeasurementDirection.Hypothenuse, false, false, true);
            }
        }

        /// <summary>Referenzmessgerät in X-Richtung</summary>
        /// <example>Holt und setzt das Referenzmessgerät in X-Richtung</example>
        [PropertyOrder(9),
         Browsable(false),
         ReadOnly(false),
         Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CMeasurementDeviceTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_reference_device"),
         Image("")]
        public virtual CMeasurementDevice ReferenceDeviceX_F2
        {
            get
            {
                // Reference-device lookup for the F2 entry in the device list.
                return lstFigureDevices.ReferenceDeviceX_F2();
            }
            set
            {
                // Same trailing flags as MeasurementDeviceX_F2, but with false in the role
                // position, so it registers the F2 reference device.
                lstFigureDevices.Add(value, false, enmMeasurementDirection.X, enmMeasurementDirection.Hypothenuse, false, false, true);
            }
        }

        /// <summary>Messgerät in X-Richtung</summary>
        /// <example>Holt und setzt das Messgerät in X-Richtung</example>
        [PropertyOrder(10),
         Browsable(false),
         ReadOnly(false),
         Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CMeasurementDeviceTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_measurement_device"),
         Image("")]
        public virtual CMeasurementDevice MeasurementDeviceX_F1
        {
            get
            {
                // Lookup for the F1 measuring device. It is kept apart from both the plain X entry
                // and the F2 entry.
                return lstFigureDevices.MeasurementDeviceX_F1();
            }
            set
            {
                // The trailing flags false, true, false select the F1 entry. Swapping them with
                // the F2 pattern would register the device under the other figure.
                lstFigureDevices.Add(value, true, enmMeasurementDirection.X, enmMeasurementDirection.Hypothenuse, false, true, false);
            }
        }

        /// <summary>Referenzmessgerät in X-Richtung</summary>
        /// <example>Holt und setzt das Referenzmessgerät in X-Richtung</example>
        [PropertyOrder(11),
         Browsable(false),
         ReadOnly(false),
         Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(CMeasurementDeviceTypeConverter)),
         LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps),
         LocalizedDisplayName("txt_reference_device"),
         Image("")]
        public virtual CMeasurementDevice ReferenceDeviceX_F1
        {
            get
            {
                // Reference-device lookup for the F1 entry in the device list.
                return lstFigureDevices.ReferenceDeviceX_F1();
            }
            set
            {
                // Same trailing flags as MeasurementDeviceX_F1, with false in the role position
                // for the reference device.
                lstFigureDevices.Add(value, false, enmMeasurementDirection.X, enmMeasurementDirection.Hypothenuse, false, true, false);
            }
        }
    }
}
