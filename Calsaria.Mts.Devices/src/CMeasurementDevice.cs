/*
 * Base class for measuring devices. It holds a device's identity, images, latest and stable
 * readings and reversal-measurement results, and gives subclasses virtual hooks for reading
 * hardware and testing stability. A device is built either from a database row (the connection
 * constructor, then Load, then InitObjectData) or from an XML node by ReadXml, which picks the
 * subclass from the stored type code. Readings come in through CurrentAngle, which time-stamps
 * them. WaitUntilValueIsStable then opens a stability window and polls on the UI thread, while
 * FilterSampledValues, whenever it runs during that window, asks CheckStableValue whether the
 * samples stay within the scatter limit. The scatter limit and the stable-value signal are static,
 * so every device shares them, and each constructor reloads the limit from configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Calsaria.Mts.Database;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;
using Calsaria.WyBus;
using Units = Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// CMeasurementDevice
    /// 
    /// Enthält das Grundgerüst für spezifische Messgeräte die an die Software
    /// angeschlossen werden können. Jede angeschlossene Geräteklasse muss
    /// von dieser Basisklasse die Basisfunktionalität erben. Von hier aus
    /// werden dann die jeweiligen Einzelmessgeräte verwaltet.
    /// 
    /// </summary>
    public class CMeasurementDevice : CDatabase, ICloneable
    {
        #region Declarations

        // Eindeutige Identifikation
        private int? intID = null;
        private int? intFigureID = null;

        private string strName = "";

        private bool blnIsSelectable = true;

        /// <summary>
        /// CommitMeasurementDeviceValue sets this to end a WaitForZepper loop early without any
        /// zapper change. WaitForZepper clears it once its wait is over, so each commit releases
        /// only one wait.
        /// </summary>
        private bool blnMeasurementDeviceValueCommited = false;

        // Sound zur Signalisierung
        private System.Media.SoundPlayer objSoundPlayer = new System.Media.SoundPlayer();

        // Ereignishandler für Eventaufruf
        public event NewMeasuredDataHandler NewMeasuredData;
        public event NewAngleAvailableDelegate NewAngleAvailable;
        public event ZapperStateChangedHandler ZapperStateChanged;
        public event ReversalMeasurementStateChangedHandler ReversalMeasurementStateChanged;
        // Event LaserError, nur für Laser
        public event LaserErrorHandler LaserError;

        // Messgeräte-Manager
        protected CMeasurementDeviceManager objDeviceManager;

        // Reversal-Manager
        protected CReversalMeasurement objReversalMeasurement;

        // Messgerätetyp
        protected enmMeasurementDeviceType measurementDeviceType;

        /// <summary>
        /// Copied from the general settings when the object is created. Later changes should go
        /// through the AngleUnit property, which also passes the unit on to the current reversal
        /// measurement.
        /// </summary>
        private AngleUnit angleUnit = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit;

        // CalsariaDevice-Typ (früher bei Standardprogramm ConfigQueue.TransDkmAfbType)
        protected enmCalsariaDeviceType calsariaDeviceType;

        // WyBus
        protected WyBusDevice wyBusDeviceObj;
        /// <summary>
        /// ReadXml fills this from the index_wybus element and falls back to 0 when that element is
        /// absent.
        /// </summary>
        protected int wyBusAddress;

        // Konkrete Geräteeigenschaften
        protected string strSerialPortName = "";
        protected string strSerialNumber = "";
        protected string strSerialNumberWyBus = "";
        protected string strSerialNumberDisplayData = "";

        // Signalstärke
        protected byte bytSignalStength;

        // Bekannter Gerätetyp (Geräteklasse, Sensorreihe, Baureihe)
        protected string strDeviceTypeName = "Unknown";

        /// <summary>
        /// Every view starts with a default picture. InitObjectData calls the virtual
        /// SetDeviceImages after loading, and that is where subclasses replace these images.
        /// </summary>
        protected System.Drawing.Image imgDeviceImage = Properties.Resources.img_sensor_default;
        protected System.Drawing.Image imgDeviceImageTop = Properties.Resources.img_sensor_default;
        protected System.Drawing.Image imgDeviceImageFront = Properties.Resources.img_sensor_default;
        protected System.Drawing.Image imgDeviceImageLeft = Properties.Resources.img_sensor_default;
        protected System.Drawing.Image imgDeviceImageRight = Properties.Resources.img_sensor_default;
        protected System.Drawing.Image imgDeviceImageAngTop = Properties.Resources.img_blue_level_v_model_50;
        protected System.Drawing.Image imgDeviceImageAngFront = Properties.Resources.img_blue_level_v_model_50;
        protected System.Drawing.Image imgDeviceImageAngBack = Properties.Resources.img_blue_level_v_model_50;
        protected System.Drawing.Image imgDeviceImageAngLeft = Properties.Resources.img_blue_level_v_model_50;
        protected System.Drawing.Image imgDeviceImageAngRight = Properties.Resources.img_blue_level_v_model_50;
        protected System.Drawing.Image imgMeasuringDeviceFrame = Properties.Resources.img_blue_level_v_model_50;

        // Gerätespezifische Daten
        protected enmDeviceAxis deviceAxis = enmDeviceAxis.X;
        /// <summary>
        /// Starts from the configured bus gate time. FilterSampledValues falls back to that same
        /// configured value when this field is 0.
        /// </summary>
        protected int intDeviceGateTime = Calsaria.Mts.Devices.Config.WyBus.GateTime;

        // Fehlerhandling
        protected string strError = "";

        /// <summary>
        /// Controls the stability wait. Only WaitingForStableValue lets FilterSampledValues
        /// evaluate samples. WaitUntilValueIsStable ends the wait as StableValue or
        /// ScatterLimitExceeded, and setting HasStableAngle to false turns the state to Unknown.
        /// </summary>
        protected enmStableValueState stableValueState = enmStableValueState.NoValue;

        // Messdaten
        protected double dblCurrentAngle = 0;
        protected double dblStableAngle = 0;
        protected double dblRawAngle = 0;
        /// <summary>
        /// Start of the current stability window, stored in UTC by WaitUntilValueIsStable. It
        /// measures the timeout there and is passed to CheckStableValue as the point from which
        /// samples count.
        /// </summary>
        private DateTime dtZapperDateTime = DateTime.Now;
        private string strFirstChildFigureName = string.Empty;
        private string strLastChildFigureName = string.Empty;
        /// <summary>
        /// Offset, height and deviation fields are filled from the CReversalMeasurement results in
        /// PerformReversalMeasurement. The horizontal deviation can also come from the database row
        /// or the XML node.
        /// </summary>
        protected double dblZeroOffset = 0;
        protected double dblHeightDifference = 0;
        protected double dblHeightDifferenceWithoutRef = 0;
        protected double dblHeightDifferenceOnlyRef = 0;
        private double dblLastStepLength = 0;
        protected double dblStandardDeviationHorizontal = 0;
        protected double dblStandardDeviationVertical = 0;
        protected double dblStandardDeviationParallelism = 0;
        protected double dblStandardDeviationHeightDifference = 0;

        // ZA, nicht für Reversalmeasurement
        protected double dblReversalValue = 0;

        // Spezial: Nivel210
        protected System.Collections.Generic.List<WyBusValue> objWyBusAngles = new System.Collections.Generic.List<WyBusValue>();
        /// <summary>
        /// StartContinuousReading replaces the angle list with a new empty one. Nothing in this
        /// class clears the temperature list.
        /// </summary>
        protected System.Collections.Generic.List<WyBusValue> objWyBusTemperatures = new System.Collections.Generic.List<WyBusValue>();
        /// <summary>
        /// The CurrentAngle setter stamps this time. The CurrentAngle getter uses it to treat
        /// readings older than 2000 ms as missing.
        /// </summary>
        protected DateTime dtCurrentAngleDateTime = DateTime.Now;
        protected double dblScattering = 0;
        protected double dblCurrentTemperature = 0;
        protected double dblAngleError = 0;
        private bool blnIsInOverrange = false;
        private bool blnIsInUnderrange = false;
        // Linear Regression
        protected Fitab objLinearRegression;

        // Interner Status
        protected enmDirection currentDirection = enmDirection.None;
        protected bool blnHasError = false;
        protected bool blnIsReversalMeasuring = false;
        protected bool blnHasStableAngle = false;

        // Reversal Messung
        protected bool blnIsReversalMeasurementPerformed = false;
        protected bool blnIsReversalMeasurementConfirmed = false;

        // Standardabweichung
        protected bool blnIsStandardDeviationHorizontalCalculated = false;
        protected bool blnIsStandardDeviationVerticalCalculated = false;
        protected bool blnIsStandardDeviationParallelismCalculated = false;
        protected bool blnIsStandardDeviationHeightDifferenceCalculated = false;

        Units.LengthUnit assessmentUnit;
        Units.UnitFormatSettings assessmentUnitFormat;

        private double dblFigureFirstReferenceAngle = 0;
        private double dblStepAngle = 0;
        private double dblStepDistanceConnectionFig = 0;
        private enmFigureVectorDirection figureVectorDirection;

        private CMeasurementDevice rdX;
        private CMeasurementDevice rdY;

        // Signalisiert einen stabilen Messwert
        private static AutoResetEvent stableValueEvent = new AutoResetEvent(false);
        #endregion

        #region Euclide extras
        /// <summary>
        /// Holds the last scatter dialog opened by ShowStableValueFailedMessage.
        /// FilterSampledValues calls UpdateForm on it whenever the field is set, so the dialog sees
        /// new scatter results while it is open.
        /// </summary>
        private FScatterLimitExceededEx objScatteringLimitExceeded = null;
        /// <summary>
        /// Static, so one limit is shared by every device. Each constructor resets it from
        /// configuration. The ScatterLimit setter and an IncreaseScatterLimit answer in
        /// ShowStableValueFailedMessage both change it for all devices at once.
        /// </summary>
        protected static double dblScatterLimit = 0;
        #endregion

        #region Properties

        public int? ID
        {
            get { return intID; }
            set { intID = value; }
        }

        public int? FigureID
        {
            get { return intFigureID; }
            set { intFigureID = value; }
        }

        public string Name
        {
            get { return strName; }
            set { strName = value; }
        }

        public string SerialNumber
        {
            get { return strSerialNumber; }
            set { strSerialNumber = value; }
        }

        public string SerialNumberWyBus
        {
            get { return strSerialNumberWyBus; }
        }

        public string SerialNumberDisplayData
        {
            get { return strSerialNumberDisplayData; }
            set { strSerialNumberDisplayData = value; }
        }

        /// <summary>
        /// Multi-axis devices append the axis in lower case, so serial "12345" on axis X gives
        /// "12345x". Single-axis devices return the bare serial number.
        /// GetSecondAxisMeasurementDevice relies on this difference.
        /// </summary>
        public string SerialNumberWithAxis
        {
            get
            {
                if (!IsMultiAxisDevice)
                    return strSerialNumber;
                else
                    return strSerialNumber + Axis.ToString().ToLower();
            }
        }

        public string SerialPortName
        {
            get { return strSerialPortName; }
            set { strSerialPortName = value; }
        }

        public int WyBusAddress
        {
            get { return wyBusAddress; }
            set { wyBusAddress = value; }
        }

        /// <summary>
        /// Used to open the failure dialogs, to restart sampling after a repeat request, and as the
        /// second place GetSecondAxisMeasurementDevice searches. It may be null.
        /// </summary>
        public CMeasurementDeviceManager DeviceManager
        {
            get { return objDeviceManager; }
            set
            {
                objDeviceManager = value;
            }
        }

        /// <summary>
        /// Null until the first PerformReversalMeasurement. Each later run replaces it with a new
        /// instance.
        /// </summary>
        public CReversalMeasurement ReversalMeasurement
        {
            get { return objReversalMeasurement; }
        }

        public enmMeasurementDeviceType MeasurementDeviceType
        {
            get { return measurementDeviceType; }
            set { measurementDeviceType = value; }
        }

        public enmCalsariaDeviceType CalsariaDeviceType
        {
            get { return calsariaDeviceType; }
            set { calsariaDeviceType = value; }
        }

        public CMeasurementDevice ParentDevice { get; set; }

        public string DeviceTypeName
        {
            get { return strDeviceTypeName; }
            set { strDeviceTypeName = value; }
        }

        public System.Drawing.Image DeviceImage
        {
            get { return imgDeviceImage; }
            set { imgDeviceImage = value; }
        }

        public System.Drawing.Image DeviceImageTop
        {
            get { return imgDeviceImageTop; }
            set { imgDeviceImageTop = value; }
        }

        public System.Drawing.Image DeviceImageFront
        {
            get { return this.imgDeviceImageFront; }
        }

        public System.Drawing.Image DeviceImageLeft
        {
            get { return this.imgDeviceImageLeft; }
        }

        public System.Drawing.Image DeviceImageRight
        {
            get { return this.imgDeviceImageRight; }
        }

        public System.Drawing.Image DeviceImageAngTop
        {
            get { return this.imgDeviceImageAngTop; }
        }

        public System.Drawing.Image DeviceImageAngFront
        {
            get { return this.imgDeviceImageAngFront; }
        }

        public System.Drawing.Image DeviceImageAngBack
        {
            get { return this.imgDeviceImageAngBack; }
        }

        public System.Drawing.Image DeviceImageAngLeft
        {
            get { return this.imgDeviceImageAngLeft; }
        }

        public System.Drawing.Image DeviceImageAngRight
        {
            get { return this.imgDeviceImageAngRight; }
        }

        public System.Drawing.Image MeasuringDeviceImageFrame
        {
            get { return this.imgMeasuringDeviceFrame; }
        }

        public enmDeviceAxis Axis
        {
            get { return deviceAxis; }
            set { deviceAxis = value; }
        }

        public enmDirection CurrentDirection
        {
            get { return currentDirection; }
            set { currentDirection = value; }
        }

        /// <summary>
        /// Setting the unit also updates the current reversal measurement, if there is one, so both
        /// report in the same unit.
        /// </summary>
        public AngleUnit AngleUnit
        {
            get { return angleUnit; }
            set
            {
                angleUnit = value;

                if (objReversalMeasurement != null)
                    objReversalMeasurement.AngleUnit = value;
            }
        }

        public enmStableValueState StableValueState
        {
            get { return stableValueState; }
        }

        public byte SignalStrength
        {
            get { return bytSignalStength; }
        }

        // Ermittelt, ob das Gerät ein Anzeigegerät ist:
        // Speichert optionale Anweisungen die bei einer Messung dargestellt oder ausgeführt werden müssen.
        public bool IsDisplayDevice { get; set; }

        public enmDirection Direction { get; set; }

        public bool IsMultiAxisDevice { get; set; }

        public bool IsReferenceDevice { get; set; }

        public bool IsYawDevice { get; set; }

        public bool IsReversalMeasuring
        {
            get { return blnIsReversalMeasuring; }
        }

        public bool IsInOverrange
        {
            get { return blnIsInOverrange; }
            set { blnIsInOverrange = value; }
        }

        public bool IsInUnderrange
        {
            get { return blnIsInUnderrange; }
            set { blnIsInUnderrange = value; }
        }

        public double LastStepLength
        {
            get { return dblLastStepLength; }
            set { dblLastStepLength = value; }
        }

        public double RawAngle
        {
            get { return dblRawAngle; }
        }

        public DateTime CurrentAngleDateTime
        {
            get { return dtCurrentAngleDateTime; }
        }

        /// <summary>
        /// Freshness-checked reading. For example, a value set at time 0 is returned when read at
        /// 1500 ms but gives NaN when read at 2500 ms. Callers therefore see NaN both for a failed
        /// reading and for one that is no longer current.
        /// </summary>
        public double CurrentAngle
        {
            get
            {
                if ((DateTime.Now - dtCurrentAngleDateTime).TotalMilliseconds < 2000)
                    return dblCurrentAngle;
                else
                    return double.NaN;
            }
            // Every assignment refreshes the time stamp, NaN included. A NaN marks the device as
            // in error with the placeholder text, and any real number clears the error again.
            set
            {
                dtCurrentAngleDateTime = DateTime.Now;
                dblCurrentAngle = value;

                if (double.IsNaN(value))
                {
                    blnHasError = true;
                    strError = "---.--";
                }
                else
                {
                    blnHasError = false;
                    strError = "";
                }
            }
        }


        public double CurrentTemperature
        {
            get { return dblCurrentTemperature; }
            set { dblCurrentTemperature = value; }
        }

        public double StableAngle
        {
            get { return dblStableAngle; }
        }



        /// <summary>
        /// Instance access to the static limit. Setting it through any device changes the limit for
        /// every device.
        /// </summary>
        public double ScatterLimit
        {
            get { return dblScatterLimit; }
            set { dblScatterLimit = value; }
        }

        public double Scattering
        {
            get { return dblScattering; }
        }

        public double AngleError
        {
            get { return dblAngleError; }
        }

        public double ZeroOffset
        {
            get { return dblZeroOffset; }
        }

        public double HeightDifference
        {
            get { return dblHeightDifference; }
        }

        public double HeightDifferenceWithoutRef
        {
            get { return dblHeightDifferenceWithoutRef; }
        }

        public double HeightDifferenceOnlyRef
        {
            get { return dblHeightDifferenceOnlyRef; }
        }

        public double StandardDeviationHorizontal
        {
            get { return dblStandardDeviationHorizontal; }
            set { dblStandardDeviationHorizontal = value; }
        }

        public double StandardDeviationVertical
        {
            get { return dblStandardDeviationVertical; }
            set { dblStandardDeviationVertical = value; }
        }

        public double StandardDeviationParallelism
        {
            get { return dblStandardDeviationParallelism; }
            set { dblStandardDeviationParallelism = value; }
        }

        public double StandardDeviationHeightDifference
        {
            get { return dblStandardDeviationHeightDifference; }
            set { dblStandardDeviationHeightDifference = value; }
        }

        public double ReversalValue
        {
            get { return dblReversalValue; }
            set { dblReversalValue = value; }
        }

        public Fitab LinearRegression
        {
            get { return objLinearRegression; }
        }

        public string Error
        {
            get { return strError; }
        }

        public bool HasError
        {
            get { return blnHasError; }
        }

        /// <summary>
        /// Clearing the flag also sets the state to Unknown. Setting it to true leaves the state as
        /// it was.
        /// </summary>
        public bool HasStableAngle
        {
            get { return blnHasStableAngle; }
            set
            {
                blnHasStableAngle = value;
                if (!value)
                    stableValueState = enmStableValueState.Unknown;
            }
        }

        public bool IsSelectable
        {
            get { return blnIsSelectable; }
            set { blnIsSelectable = value; }
        }

        public bool IsSelected { get; set; }

        public bool IsConnected { get; set; }

        /// <summary>
        /// Read-only from outside. Only the initial value or a subclass decides the gate time.
        /// </summary>
        public int DeviceGateTime
        {
            get { return intDeviceGateTime; }
        }

        /// <summary>
        /// USPP 
        /// </summary>
        public WyBusDevice WyBusDeviceObj
        {
            get { return wyBusDeviceObj; }
            set { wyBusDeviceObj = value; }
        }

        public bool IsReversalMeasurementPerformed
        {
            get { return blnIsReversalMeasurementPerformed; }
            set { blnIsReversalMeasurementPerformed = value; }
        }

        public bool IsReversalMeasurementConfirmed
        {
            get { return blnIsReversalMeasurementConfirmed; }
            set { blnIsReversalMeasurementConfirmed = value; }
        }

        public bool IsStandardDeviationHorizontalCalculated
        {
            get { return blnIsStandardDeviationHorizontalCalculated; }
            set { blnIsStandardDeviationHorizontalCalculated = value; }
        }

        public bool IsStandardDeviationVerticalCalculated
        {
            get { return blnIsStandardDeviationVerticalCalculated; }
            set { blnIsStandardDeviationVerticalCalculated = value; }
        }

        public bool IsStandardDeviationParallelismCalculated
        {
            get { return blnIsStandardDeviationParallelismCalculated; }
            set { blnIsStandardDeviationParallelismCalculated = value; }
        }

        public bool IsStandardDeviationHeightDifferenceCalculated
        {
            get { return blnIsStandardDeviationHeightDifferenceCalculated; }
            set { blnIsStandardDeviationHeightDifferenceCalculated = value; }
        }
        public double StepDistanceConnectionFig
        {
            get { return dblStepDistanceConnectionFig; }
            set { dblStepDistanceConnectionFig = value; }
        }

        #endregion

        #region SelectedAssessmentUnit
        public Units.LengthUnit SelectedAssessmentUnit { get { return assessmentUnit; } set { assessmentUnit = value; } }
        #endregion

        #region SelectedAssessmentUnitFormat
        public Units.UnitFormatSettings SelectedAssessmentUnitFormat { get { return assessmentUnitFormat; } set { assessmentUnitFormat = value; } }
        #endregion

        #region FigureFirstReferenceAngle
        public double FigureFirstReferenceAngle { get { return dblFigureFirstReferenceAngle; } set { dblFigureFirstReferenceAngle = value; } }

        #region Absoluteprofil
         // Die Stepangle Information wird wird für die Absolutmessung als Parameter gespeichert
        public double StepAngle { get { return this.dblStepAngle; } set { this.dblStepAngle = value; } }

        #endregion
        #endregion
        #region FigureVectorDirection
        // Die FigureVectorDirection wurde eingerichtet um später bei der Berechnung der freien Figur weitere Fehlerträchtische Daten nicht per Hand zu übergeben
        public enmFigureVectorDirection FigureVectorDirection { get { return figureVectorDirection; } set { figureVectorDirection = value; } }
        #endregion
        #region FirstChildFigureName
        // Die FirstChildFigureName wird für die Exportfunktion der Monitorwerte verwendet
        public string FirstChildFigureName { get { return strFirstChildFigureName; } set { strFirstChildFigureName = value; } }
        #endregion
        #region LastChildFigureName
        // Die LastChildFigureName wird für die Exportfunktion der Monitorwerte verwendet
        public string LastChildFigureName { get { return strLastChildFigureName; } set { strLastChildFigureName = value; } }
        #endregion
        #region ReferenceDevice
        // Unterscheidung der Referenzgeräte. Notwendig um bei der Advanced front im Free Singel Monitor zu entscheiden welcher Referenznamen (ReferenceDevideX bzw. ReferenceDeviceY) ausgegeben wird.
        // Hinweis RD=Reference Device
        public CMeasurementDevice ReferenceDeviceX { get { return this.rdX; } set { this.rdX = value; } }
        public CMeasurementDevice ReferenceDeviceY { get { return this.rdY; } set { this.rdY = value; } }
        #endregion

        public string DeviceStates { get; set; }
        public string URL { get; set; }
        public string ParentURL { get; set; }
        public List<string> DeviceTags { get; set; }
        public string CsvFilename { get; set; }
        public string SelectText { get; set; }
        public string DeleteText { get; set; }
        public string CsvFilePath { get; set; }
        public string Alias { get; set; }
        public string InterfaceURL { get; set; }
        #region Constructor

        /// <summary>
        /// Even this bare constructor overwrites the shared scatter limit with the configured
        /// value. Creating any device, including the temporary ones in ReadXml and
        /// GetSecondAxisMeasurementDevice, resets a limit that was raised earlier.
        /// </summary>
        public CMeasurementDevice()
        {
            #region Euclide extra
            CMeasurementDevice.dblScatterLimit = Config.Measuring.ScatterLimit;
            #endregion
        }

        // Messgerät wird geladen
        public CMeasurementDevice(int intID, SqlCeConnection cn)
        {
            // The inherited connection must be set before Load, because the database query in
            // MeasurementDeviceGetDB runs over it.
            Connection = cn;
            // The result of Load is not used here. When no row is found, the fields keep their
            // initial values and ID stays null.
            this.Load(intID);

            #region Euclide extra
            CMeasurementDevice.dblScatterLimit = Config.Measuring.ScatterLimit;
            #endregion
        }

        /// <summary>
        /// Wraps the row lookup in trace start and end calls. It returns false when no row matches,
        /// and otherwise returns whatever InitObjectData reports.
        /// </summary>
        bool Load(int intID)
        {
            try
            {
                CTrace.TraceStartMethod(intID);

                DataRow dr = MeasurementDeviceGetDB(intID);

                if (dr == null)
                    return false;
                else
                    return InitObjectData(dr);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Fills the identity, type, axis and deviation fields from one measurement_devices row. A
        /// null row clears ID and returns false. Any conversion error is traced and shown to the
        /// user and also returns false.
        /// </summary>
        public bool InitObjectData(DataRow dr)
        {
            if (dr == null)
            {
                intID = null;
                return false;
            }

            try
            {
                CTrace.TraceStartMethod(dr);

                // Convert throws on DBNull in the numeric and boolean columns, which leads to the
                // catch block and a false result. DBNull in a string column becomes an empty
                // string instead.
                intID = Convert.ToInt32(dr["id"]);
                strName = Convert.ToString(dr["name"]);
                strSerialNumber = Convert.ToString(dr["serial_number"]);
                strSerialNumberWyBus = Convert.ToString(dr["serial_number_wybus"]);
                strSerialPortName = Convert.ToString(dr["serial_port_name"]);
                // The enum codes are converted through Convert.ToByte, so a stored value above 255
                // throws. A value that is no defined enum member is still accepted.
                measurementDeviceType = (enmMeasurementDeviceType)Convert.ToByte(dr["measurement_device_type"]);

                strDeviceTypeName = Convert.ToString(dr["device_type_name"]);

                calsariaDeviceType = (enmCalsariaDeviceType)Convert.ToByte(dr["calsaria_device_type"]);
                deviceAxis = (enmDeviceAxis)Convert.ToByte(dr["axis"]);
                IsMultiAxisDevice = Convert.ToBoolean(dr["is_multiaxis_device"]);
                // is_yaw_device is read only on this database path. ReadXml leaves IsYawDevice
                // false.
                IsYawDevice = Convert.ToBoolean(dr["is_yaw_device"]);

                StandardDeviationHorizontal = Convert.ToDouble(dr["standard_deviation"]);
                IsStandardDeviationHorizontalCalculated = Convert.ToBoolean(dr["is_standard_deviation_calculated"]);

                // Runs after every field is set, so a subclass's SetDeviceImages can choose
                // pictures by the loaded type and axis.
                SetDeviceImages();

                return true;
            }
            catch (Exception ex)
            {
                // The error is traced and shown in a dialog, and the method then returns false.
                // Fields assigned before the failing column keep their new values.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }

            return false;
        }

        #endregion Constructor

        #region Member Methods

        // Prüft, ob ein bekanntes Gerät angeschlossen ist, und holt bei Bedarf
        // die aktuellen Messwerte ab.
        // Dieser Vorgang sollte mindestens 1x pro Sekunde ausgeführt werden.
        public virtual void UpdateValues(Boolean zapperState) { }


        // Startet die kontinuierliche Datenabfrage vom Messgerät
        public virtual void StartContinuousReading()
        {
            // Each start gives a new empty angle list, so samples from an earlier run do not reach
            // the stability check.
            objWyBusAngles = new List<WyBusValue>();
        }


        // Stoppt die kontinuierliche Datenabfrage vom Messgerät
        public virtual void StopContinuousReading() { }

        // Methode wartet auf Tastenwechsel auf Zapper (mit Start/Ende Ton)
        public void WaitForZepper(bool blnZapperState)
        {
            WaitForZepper(blnZapperState, null);
        }

        /// <summary>
        /// Blocks the caller while pumping the message loop until the shared zapper state equals
        /// the wanted state or a commit arrives. Because of Application.DoEvents, it is meant for
        /// the UI thread, and other UI events can run re-entrantly during the wait.
        /// </summary>
        public void WaitForZepper(bool blnZapperState, System.IO.Stream stmSound)
        {
            // The condition reads the static zapper state of CMeasurementDeviceManager. The loop
            // spins without any sleep until that state changes or a commit sets the flag.
            while ((CMeasurementDeviceManager.blnZapperState != blnZapperState) && (!blnMeasurementDeviceValueCommited))
            {
                Application.DoEvents();
            };

            // The sound plays only after the wait ends, whether the zapper or a commit ended it. A
            // null stream means no sound.
            if (stmSound != null)
            {
                objSoundPlayer.Stream = stmSound;
                objSoundPlayer.Play();
            }

            // Cleared so that a commit made for this wait does not also end the next one.
            blnMeasurementDeviceValueCommited = false;
        }

        public void CommitMeasurementDeviceValue() { blnMeasurementDeviceValueCommited = true; }

        public virtual bool PerformReversalMeasurement()
        {
            // The overloads without a type default to ZeroOffset, and those without a form pass
            // null.
            return PerformReversalMeasurement(null, enmReversalMeasurementType.ZeroOffset);
        }

        public virtual bool PerformReversalMeasurement(Form objForm)
        {
            return PerformReversalMeasurement(objForm, enmReversalMeasurementType.ZeroOffset);
        }

        public virtual bool PerformReversalMeasurement(enmReversalMeasurementType reversalMeasurementType)
        {
            return PerformReversalMeasurement(null, reversalMeasurementType);
        }

        /// <summary>
        /// Creates a new CReversalMeasurement and reads its results right after construction. It
        /// copies into this device only the values that belong to the chosen type, plus any
        /// standard deviations the measurement marks as calculated. It returns the measurement's
        /// success flag, or false if anything throws.
        /// </summary>
        public virtual bool PerformReversalMeasurement(Form objForm, enmReversalMeasurementType reversalMeasurementType)
        {
            try
            {
                CTrace.TraceStartMethod();

                // Exposed through IsReversalMeasuring while the reversal object is being built,
                // and shown in ToString.
                blnIsReversalMeasuring = true;

                objReversalMeasurement = new CReversalMeasurement(this, reversalMeasurementType, false);

                // Zero Offset eintragen
                if ((objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ZeroOffset) &&
                    (objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed))
                {
                    // Only a confirmed zero-offset run replaces the offset. An unconfirmed run
                    // leaves the previous dblZeroOffset unchanged.
                    dblZeroOffset = objReversalMeasurement.OffsetHorizontal;
                }

                // ANgular Error eintragen
                if ((objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError) ||
                    (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs) ||
                    (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorHorizontal))
                {
                    // All three angle-error types share the same field, so the last such run
                    // overwrites the value from earlier ones.
                    dblAngleError = objReversalMeasurement.AngularError;
                }

                // Height Differende eintragen
                if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                {
                    // All three height values come from the same run, which keeps them consistent
                    // with one another.
                    dblHeightDifference = objReversalMeasurement.HeightDifference;
                    dblHeightDifferenceWithoutRef = objReversalMeasurement.HeightDifferenceWithoutRef;
                    dblHeightDifferenceOnlyRef = objReversalMeasurement.HeightDifferenceOnlyRef;
                }

                // Standardabweichung horizontal eintragen
                if (objReversalMeasurement.IsStandardDeviationHorizontalCalculated)
                {
                    // Each deviation is copied together with its calculated flag. Deviations not
                    // calculated in this run keep their earlier values and flags.
                    blnIsStandardDeviationHorizontalCalculated = true;
                    dblStandardDeviationHorizontal = objReversalMeasurement.StandardDeviationHorizontal;
                }

                // Standardabweichung vertikal eintragen
                if (objReversalMeasurement.IsStandardDeviationVerticalCalculated)
                {
                    blnIsStandardDeviationVerticalCalculated = true;
                    dblStandardDeviationVertical = objReversalMeasurement.StandardDeviationVertical;
                }

                // Standardabweichung Parallelität eintragen
                if (objReversalMeasurement.IsStandardDeviationParallelismCalculated)
                {
                    blnIsStandardDeviationParallelismCalculated = true;
                    dblStandardDeviationParallelism = objReversalMeasurement.StandardDeviationParallelism;
                }

                // Standardabweichung Höhenunterschied eintragen
                if (objReversalMeasurement.IsStandardDeviationHeightDifferenceCalculated)
                {
                    blnIsStandardDeviationHeightDifferenceCalculated = true;
                    dblStandardDeviationHeightDifference = objReversalMeasurement.StandardDeviationHeightDifference;
                }

                // Marked as performed even when IsSucceeded below is false. Callers need the
                // return value to tell success from a mere attempt.
                blnIsReversalMeasuring = false;

                // Reversalmessung durchgeführt
                blnIsReversalMeasurementPerformed = true;

                return objReversalMeasurement.IsSucceeded;
            }
            catch (Exception ex)
            {
                // Unlike InitObjectData, this path only traces the exception and shows no dialog.
                // The caller sees only false.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Base default. Subclasses override it to report their own type name.
        /// </summary>
        protected virtual string GetDeviceTypeName()
        {
            return "Unknown";
        }

        // Setzt die entsprechenden Bilder für ein Messgerät
        protected virtual void SetDeviceImages()
        {
        }

        /// <summary>
        /// Lädt man die entsprechende Messgerät-Information und gibt diese als DataRow an die aufrufende Methode zurück.
        /// </summary>
        /// <returns>DataRow</returns>
        private DataRow MeasurementDeviceGetDB(int intID)
        {
            // The id is an int, so the text built here contains only digits.
            string strSql = "SELECT * FROM measurement_devices WHERE id = " + intID.ToString();
            DataTable objTable = GetDatabaseData(strSql, "measurement_device");

            // Returns null both when the query yields no table and when the table has no rows.
            // Load treats both cases as not found.
            if (objTable == null) return null;

            DataRow dr = null;

            if (objTable.Rows.Count > 0)
                dr = GetFirstTableRow(objTable, true);

            return dr;
        }

        //TRACE 8
        // LED + 7 Segmente für Anzeige Modell X
        public virtual bool WriteAbsoluteZero(double dblAbsoluteZero)
        {
            // The base zero writers do nothing and report success. Only subclasses with display
            // hardware change anything.
            return true;
        }

        //TRACE 9
        // Anzeige von 6 LEDs auf der Vorderseite des Sensors
        public virtual bool WriteRelativeZero(double dblRelativeZero)
        {
            return true;
        }

        //TRACE 10
        // LED + 7 Segmente für Anzeige Modell X
        public virtual double ReadAbsoluteZero()
        {
            // The base zero readers always return 0.0.
            return 0.0;
        }

        //TRACE 11
        // Anzeige von 6 LEDs auf der Vorderseite des Sensors
        public virtual double ReadRelativeZero()
        {
            return 0.0;
        }

        public virtual void ClearError()
        {

        }

        // Klon erzeugen
        public object Clone()
        {
            // A shallow copy. Lists, images, the sound player, the reversal object, the reference
            // devices and the event subscriber lists are shared with the original, not duplicated.
            return MemberwiseClone();
        }

        /// <summary>
        /// Uses the configured scatter limit, not the shared static field. A dialog is shown only
        /// when stable-value auto-detection is off; otherwise the result is None.
        /// </summary>
        public enmMeasurementFailedAction CheckScatterLimit(double dblScattering)
        {
            // The comparison includes equality. With a limit of 5 and a scattering of exactly 5,
            // the dialog is shown.
            if ((dblScattering >= Calsaria.Mts.Devices.Config.Measuring.ScatterLimit) && (!Calsaria.Mts.Devices.Config.Measuring.AutoDetectStableValue))
            {
                FScatterLimitExceeded objScatterLimitExceeded = new FScatterLimitExceeded(this, dblScattering);
                objScatterLimitExceeded.TopMost = true;
                objScatterLimitExceeded.ShowDialog();

                // The user's choice is read before the form is closed and disposed.
                enmMeasurementFailedAction action = objScatterLimitExceeded.Action;

                objScatterLimitExceeded.Close();
                objScatterLimitExceeded.Dispose();

                return action;
            }
            else
                return enmMeasurementFailedAction.None;
        }

        /// <summary>
        /// Takes an object so it can serve as a callback with an object parameter. The argument
        /// must be a boxed bool, or the cast throws. Failure messages are always suppressed on this
        /// path.
        /// </summary>
        public virtual void WaitUntilValueIsStable(object blnShowStatusWindow)
        {
            WaitUntilValueIsStable((bool)blnShowStatusWindow, false);
        }

        public virtual enmMeasurementFailedAction WaitUntilValueIsStable()
        {
            // The parameterless form shows both the status window and the failure messages.
            return WaitUntilValueIsStable(true, true);
        }

        /// <summary>
        /// Clears the previous stable result, opens a stability window and polls until
        /// FilterSampledValues reports a stable angle or the configured timeout passes. On timeout
        /// it may ask the user what to do. It returns the user's choice, or None when the value
        /// became stable or no messages were shown.
        /// </summary>
        public virtual enmMeasurementFailedAction WaitUntilValueIsStable(bool blnShowStatusWindow, bool blnShowFailedMessages)
        {
            enmMeasurementFailedAction action = enmMeasurementFailedAction.None;

            // Fields are set to NaN before the state changes, so a reader never sees the old
            // stable angle as the answer to this wait.
            blnHasStableAngle = false;
            dblStableAngle = Double.NaN;
            dblScattering = Double.NaN;

            // The shared event is reset so that a signal from an earlier wait, on any device, is
            // not taken as belonging to this one.
            stableValueEvent.Reset();

            // Stored in UTC, so the timeout and the sample window are not affected by local clock
            // changes.
            dtZapperDateTime = DateTime.UtcNow;

            // FilterSampledValues does nothing until this state is set, so the window start must
            // be stored before this line.
            stableValueState = enmStableValueState.WaitingForStableValue;

            FMonitor monitor;

            // A monitor window is opened only when the command line contains /monitor or -monitor,
            // matched without regard to case.
            if (Environment.CommandLine.ToLower().IndexOf("/monitor") >= 0 || (Environment.CommandLine.ToLower().IndexOf("-monitor") >= 0))
            {
                monitor = new FMonitor(this, Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit);
                monitor.Location = new System.Drawing.Point(0, 0);
                monitor.Show();
            }
            else
            {
                monitor = null;
            }

            // The info window is created even when it is not shown, and it is closed and disposed
            // in either case below.
            Calsaria.Mts.Controls.FInfo objInfoMeasuringValue = new Mts.Controls.FInfo(Translation.msg_waiting_for_stable_value + "\n" + "(" + this.SerialNumberWithAxis + ")");

            if (blnShowStatusWindow)
            {
                objInfoMeasuringValue.Show();
                objInfoMeasuringValue.Refresh();
            }

            // Polls every 50 ms while keeping the UI responsive. For example, with a 10-second
            // timeout the loop checks about 200 times before giving up.
            while ((!blnHasStableAngle) && ((DateTime.UtcNow - dtZapperDateTime) < Calsaria.Mts.Devices.Config.Measuring.AutodetectStableValueTimeOut))
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }

            // Reached only on timeout. The user is asked only when the caller wants failure
            // messages.
            if (!blnHasStableAngle)
            {
                if (blnShowFailedMessages)
                {
                    // Skips the dialog if the state became StableValue after the loop's last
                    // check, even though the flag was still false at that moment.
                    if (stableValueState != enmStableValueState.StableValue)
                    {
                        // In calsariaSPEC a missing current reading (NaN, including a reading
                        // older than 2000 ms) is shown as a read failure instead of a scatter
                        // failure.
                        if (Application.ProductName == "calsariaSPEC" && Double.IsNaN(CurrentAngle))
                        {
                            // A read failure is offered instead of a scatter failure only when the
                            // product name matches and the current reading is NaN. Any other
                            // product, or a fresh reading that just never settled, goes to the
                            // scatter dialog.
                            action = ShowMeasurementFailedMessage();
                        }
                        else
                        {
                            action = ShowStableValueFailedMessage();
                        }

                        // Benutzer will trotzdem die Werte verwenden
                        // zeigt der der letzte gemessene Wert als stabil an
                        // und im Messprofil erscheint anstelle des "nan" der Messwert
                        if (action == enmMeasurementFailedAction.AcceptValue)
                        {
                            // Only in calsariaSPEC does accepting copy the last current angle into
                            // the stable angle; in other products StableAngle stays NaN after an
                            // accepted timeout.
                            if (Application.ProductName == "calsariaSPEC")
                            {
                                dblStableAngle = dblCurrentAngle;
                            }
                        }
                    }
                }

                // Any timeout ends as ScatterLimitExceeded, whatever the cause and even after the
                // user accepted the value.
                stableValueState = enmStableValueState.ScatterLimitExceeded;
            }
            else
            {
                // A stable result confirms the state here as well, matching what
                // FilterSampledValues set.
                stableValueState = enmStableValueState.StableValue;
            }


            objInfoMeasuringValue.Close();
            objInfoMeasuringValue.Dispose();
            objInfoMeasuringValue = null;

            if (monitor != null)
            {
                monitor.Close();
                monitor.Dispose();
                monitor = null;
            }

            // The action is None when the value became stable, when messages were suppressed, or
            // when the late-stability guard above skipped the dialog.
            return action;
        }

        // Wird regelmässig aufgerufen um die letzten StableValueSampleValues zu prüfen ob sich
        public virtual void FilterSampledValues()
        {
            // Ignored outside a stability wait, so samples taken between waits never set a stable
            // angle.
            if (stableValueState != enmStableValueState.WaitingForStableValue)
                return;

            // Das Gate Time des WyBus-Adapters verwenden, falls dieser vorhanden ist
            // sonst falls vorhanden das eigene Gate Time
            int nGateTime = 0;
            // The integration span is passed to CheckStableValue in whole milliseconds. For
            // example, 1.5 seconds becomes 1500.
            TimeSpan ts = Calsaria.Mts.Devices.Config.Measuring.AngleIntegrationTimeSpan;

            if (intDeviceGateTime != 0)
                nGateTime = intDeviceGateTime;
            else
                nGateTime = Calsaria.Mts.Devices.Config.WyBus.GateTime;

            // The out parameters write straight into the stable angle and scattering fields, so
            // the most recent result is visible even when it is not yet stable.
            blnHasStableAngle = CheckStableValue(dtZapperDateTime, dblScatterLimit, (int)ts.TotalMilliseconds, out dblStableAngle, out dblScattering);
            if (blnHasStableAngle)
            {
                stableValueState = enmStableValueState.StableValue;
                // Signals the static AutoResetEvent, which lets one waiting thread through and
                // then resets itself. Being static, it is shared by all devices.
                stableValueEvent.Set();

                // Both branches refresh an open scatter dialog, so it shows the latest scattering
                // whether or not the value settled.
                if (objScatteringLimitExceeded != null)
                    objScatteringLimitExceeded.UpdateForm();

            }
            else
            {
                if (objScatteringLimitExceeded != null)
                    objScatteringLimitExceeded.UpdateForm();
            }
        }

        /// <summary>
        /// Base version reports stable at once with zero scatter and a zero value. A plain device
        /// therefore turns stable on the first FilterSampledValues call. Subclasses override it
        /// with a real sample check.
        /// </summary>
        protected virtual bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime, out double _dStableValue, out double _dScatter)
        {
            _dScatter = 0;
            _dStableValue = 0;
            return true;
        }

        /// <summary>
        /// Opens the modal scatter dialog for this device alone and returns the user's choice. If
        /// the user asks for a larger limit, the new value replaces the shared static limit before
        /// the dialog is closed.
        /// </summary>
        private enmMeasurementFailedAction ShowStableValueFailedMessage()
        {
            List<CMeasurementDevice> fbKomponenten = new List<CMeasurementDevice>();
            fbKomponenten.Add(this);

            // The dialog keeps this reference after it is disposed, so FilterSampledValues may
            // later call UpdateForm on it.
            objScatteringLimitExceeded = new FScatterLimitExceededEx(fbKomponenten, this.objDeviceManager);
            objScatteringLimitExceeded.ShowDialog();

            enmMeasurementFailedAction action = objScatteringLimitExceeded.Action;

            if (action == enmMeasurementFailedAction.IncreaseScatterLimit)
            {
                // Stored in the static field, so the raised limit applies to every device until a
                // constructor resets it.
                dblScatterLimit = objScatteringLimitExceeded.NewScatterLimit;
            }

            objScatteringLimitExceeded.Close();
            objScatteringLimitExceeded.Dispose();

            return action;
        }

        /// <summary>
        /// Shows the read-failure dialog for this device. On a repeat request it restarts the
        /// manager's sampling, and it returns the user's choice.
        /// </summary>
        private enmMeasurementFailedAction ShowMeasurementFailedMessage()
        {
            enmMeasurementFailedAction action = enmMeasurementFailedAction.None;
            FMeasurementFailed objMeasurementFailed;

            List<CMeasurementDevice> fbKomponenten = new List<CMeasurementDevice>();
            fbKomponenten.Add(this);

            objMeasurementFailed = new FMeasurementFailed(fbKomponenten, this.DeviceManager);
            objMeasurementFailed.Information = Translation.msg_reading_measuement_value_from_device_failed;
            objMeasurementFailed.ShowDialog();
            action = objMeasurementFailed.Action;

            objMeasurementFailed.Close();
            objMeasurementFailed.Dispose();

            // Sampling is stopped and then started again, so the repeated measurement gets a fresh
            // run. Errors during the restart are only traced, and the action is still returned.
            if (action == enmMeasurementFailedAction.RepeatMeasurement)
            {
                try
                {
                    this.DeviceManager.StopSampling();
                    this.DeviceManager.StartSampling();
                }
                catch (Exception ex)
                {
                    ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    CTrace.TraceException(this, args);
                }
            }

            return action;
        }

        /// <summary>
        /// Each raiser checks for subscribers first, because invoking an event with no handlers
        /// would throw.
        /// </summary>
        protected internal void OnReversalMeasurementStateChanged(object sender, enmReversalMeasurementState state, enmReversalMeasurementStep step, string strStateInfo)
        {
            if (ReversalMeasurementStateChanged != null)
                ReversalMeasurementStateChanged(sender, state, step, strStateInfo);
        }

        public void OnNewMeasurementData(object sender, SMeasuredDataEventArgs args)
        {
            if (NewMeasuredData != null)
                NewMeasuredData(sender, args);
        }

        protected void OnNewAngleAvalilable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            if (NewAngleAvailable != null)
            {
                NewAngleAvailable(sender, dblAngle, dtTimeStamp);
            }
        }

        // Implements LaserErrorEventArgs
        public void OnLaserError(object sender, SLaserErrorEventArgs args)
        {
            if (LaserError != null)
                LaserError(sender, args);
        }

        /// <summary>
        /// Removes every handler on NewMeasuredData and ReversalMeasurementStateChanged whose
        /// target is the given object. NewAngleAvailable, ZapperStateChanged and LaserError are
        /// left unchanged.
        /// </summary>
        public void DettachEvents(object objTarget)
        {
            // Alle Ereignishandler des Parameters "objTarget" entfernen.
            if (NewMeasuredData != null)
            {
                // Works on a copy of the invocation list, so removing handlers does not disturb
                // the loop.
                Delegate[] invocationList = NewMeasuredData.GetInvocationList();
                foreach (Delegate del in invocationList)
                {
                    // Compares by reference. Passing null removes the static-method handlers,
                    // since those have no target.
                    if (del.Target == objTarget)
                    {
                        NewMeasuredData -= (NewMeasuredDataHandler)del;
                    }
                }
            }

            // Alle Ereignishandler des Parameters "objTarget" entfernen.
            if (ReversalMeasurementStateChanged != null)
            {
                Delegate[] invocationList = ReversalMeasurementStateChanged.GetInvocationList();
                foreach (Delegate del in invocationList)
                {
                    if (del.Target == objTarget)
                    {
                        ReversalMeasurementStateChanged -= (ReversalMeasurementStateChangedHandler)del;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the other axis of the same physical device: same serial number but a different
        /// axis-suffixed serial. It searches the static known-device list first and then the
        /// manager's devices, and returns null if neither has one.
        /// </summary>
        public CMeasurementDevice GetSecondAxisMeasurementDevice()
        {
            // This temporary instance is replaced on the next line, but its constructor still
            // resets the shared scatter limit.
            CMeasurementDevice md = new CMeasurementDevice();

            // For device "123x" this matches "123y". A single-axis device can match only a device
            // whose suffixed serial differs from the bare number.
            md = CMeasurementDeviceManager.KnownMeasurementDevices.FirstOrDefault(device => device.SerialNumber == this.SerialNumber && device.SerialNumberWithAxis != this.SerialNumberWithAxis);

            if (md == null)
            {
                // Without a manager the second search is skipped and null is returned.
                if (objDeviceManager == null)
                    return null;

                md = objDeviceManager.MeasurementDevices.FirstOrDefault(device => device.SerialNumber == this.SerialNumber && device.SerialNumberWithAxis != this.SerialNumberWithAxis);
            }

            return md;
        }

        /// <summary>
        /// Builds a device from an XML node. It reads the type code first to pick the subclass,
        /// then copies the stored fields. A missing required element throws on FirstChild.Value,
        /// and that error is traced and shown before null is returned.
        /// </summary>
        public static CMeasurementDevice ReadXml(XmlNode xn, CMeasurementDeviceManager objDeviceManager)
        {
            try
            {
                // Read before the switch because it alone decides which class is created.
                enmMeasurementDeviceType deviceType = (enmMeasurementDeviceType)XmlConvert.ToByte(xn["measurement_device_type"].FirstChild.Value);

                string strSerialNumberWyBus = "";

                // An empty element has no first child, so the value stays an empty string.
                if (xn["serial_number_wybus"].FirstChild != null)
                    strSerialNumberWyBus = xn["serial_number_wybus"].FirstChild.Value;

                // Device types not listed in the switch keep this plain base instance. Only the
                // autocollimator and terminal-input classes receive the manager.
                CMeasurementDevice measurementDevice = new CMeasurementDevice();

                switch (deviceType)
                {
                    case enmMeasurementDeviceType.Inclinometer:
                        measurementDevice = new CInclinometer();
                        break;
                    case enmMeasurementDeviceType.Laser:
                        measurementDevice = new CLaser();
                        break;
                    case enmMeasurementDeviceType.Autocollimator:
                        measurementDevice = new CAutoCollimator(objDeviceManager);
                        break;
                    case enmMeasurementDeviceType.TerminalInput:
                        measurementDevice = new CTerminalInput(objDeviceManager);
                        break;
                }

                // Daten
                measurementDevice.Name = xn["name"].FirstChild != null ? measurementDevice.Name = xn["name"].FirstChild.Value : "";
                // Required elements: if any is missing, reading it throws, and the whole device is
                // rejected.
                measurementDevice.SerialNumber = xn["serial_number"].FirstChild.Value;
                // Optional element, defaulting to 0. XmlConvert.ToByte limits the stored index to
                // 0 through 255.
                measurementDevice.WyBusAddress = xn["index_wybus"] != null ? XmlConvert.ToByte(xn["index_wybus"].FirstChild.Value) : 0;
                measurementDevice.SerialPortName = xn["serial_port_name"].FirstChild.Value;
                // Reassigns the type already used to choose the class, so the property matches the
                // XML.
                measurementDevice.MeasurementDeviceType = (enmMeasurementDeviceType)XmlConvert.ToByte(xn["measurement_device_type"].FirstChild.Value);
                measurementDevice.strDeviceTypeName = xn["device_type_name"].FirstChild.Value;
                // Goes through MapCalsariaDeviceType, so older program versions translate their
                // codes instead of casting them directly.
                measurementDevice.calsariaDeviceType = MapCalsariaDeviceType(XmlConvert.ToInt32(xn["calsaria_device_type"].FirstChild.Value));
                measurementDevice.deviceAxis = (enmDeviceAxis)XmlConvert.ToByte(xn["axis"].FirstChild.Value);
                measurementDevice.IsMultiAxisDevice = XmlConvert.ToBoolean(xn["is_multiaxis_device"].FirstChild.Value);
                // Both deviation elements are optional. Without them the deviation is 0 and marked
                // as not calculated.
                measurementDevice.StandardDeviationHorizontal = xn["standard_deviation"] == null ? 0 : XmlConvert.ToDouble(xn["standard_deviation"].FirstChild.Value);
                measurementDevice.IsStandardDeviationHorizontalCalculated = (xn["is_standard_deviation_calculated"] != null) ? XmlConvert.ToBoolean(xn["is_standard_deviation_calculated"].FirstChild.Value) : false;

                return measurementDevice;
            }
            catch (Exception ex)
            {
                // Traced with a null sender, because no device object exists yet when the failure
                // happens.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, args);
                CException.ShowException(args);
            }

            return null;
        }

        /// <summary>
        /// Converts a stored type code to the enum. Only program versions with Major at most 1 and
        /// Minor below 2 use the table; newer ones cast the number unchanged.
        /// </summary>
        private static enmCalsariaDeviceType MapCalsariaDeviceType(int intCalsariaDeviceType)
        {
            // For example, version 1.1 uses the table, while 1.2 or 2.0 casts directly. Both parts
            // are tested separately, so 0.5 also casts directly.
            if (Calsaria.Mts.Database.CDatabase.ProgramVersion.Major <= 1 && (Calsaria.Mts.Database.CDatabase.ProgramVersion.Minor < 2))
            {
                switch (intCalsariaDeviceType)
                {
                    case 0: { return enmCalsariaDeviceType.Unknown; }
                    case 3: { return enmCalsariaDeviceType.Zerotronic3; }
                    case 4: { return enmCalsariaDeviceType.MinilevelNt; }
                    case 5: { return enmCalsariaDeviceType.Levemeter2000; }
                    case 6: { return enmCalsariaDeviceType.ClinotronicPlus; }
                    case 18: { return enmCalsariaDeviceType.MultiTc; }
                    case 21: { return enmCalsariaDeviceType.Zeromatic21; }
                    case 22: { return enmCalsariaDeviceType.Zeromatic22; }
                    case 29: { return enmCalsariaDeviceType.BlueClino; }
                    case 30: { return enmCalsariaDeviceType.BlueLevel; }
                    case 31: { return enmCalsariaDeviceType.BlueTc; }
                    case 32: { return enmCalsariaDeviceType.BlueMeter; }
                    case 33: { return enmCalsariaDeviceType.BlueMeterSigma; }
                    // Besides the default branch, the codes 0 and 34 also map to Unknown.
                    case 34: { return enmCalsariaDeviceType.Unknown; }
                    case 35: { return enmCalsariaDeviceType.NivelSwissD; }
                    case 36: { return enmCalsariaDeviceType.Cubetronic; }
                    case 37: { return enmCalsariaDeviceType.BlueLevel2D; }
                    case 20000: { return enmCalsariaDeviceType.DirectAdapter; }
                    case 21000: { return enmCalsariaDeviceType.Meltazo; }
                    case 21001: { return enmCalsariaDeviceType.KeySight; }
                    case 22000: { return enmCalsariaDeviceType.Elcomat; }
                    default: { return enmCalsariaDeviceType.Unknown; }
                }
            }
            else
                return (enmCalsariaDeviceType)intCalsariaDeviceType;
        }

        /// <summary>
        /// Sets only the value. The stable flag and StableValueState stay as they were.
        /// </summary>
        public virtual void SetStableAngle(double dblStableAngle)
        {
            this.dblStableAngle = dblStableAngle;
        }

        public virtual void Reset()
        {

        }

        /// <summary>
        /// Produces, for example, "{SerialNumber=123 IsSelected=True IsConnected=False
        /// IsReversalMeasuring=False }", with a space before the closing brace.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            s += "{";
            s += "SerialNumber=" + this.strSerialNumber + " ";
            s += "IsSelected=" + this.IsSelected.ToString() + " ";
            s += "IsConnected=" + this.IsConnected.ToString() + " ";
            s += "IsReversalMeasuring=" + this.IsReversalMeasuring.ToString() + " ";
            s += "}";

            return s;
        }

        /// <summary>
        /// Disposes the sound player and sets the field to null, so a second call does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (objSoundPlayer != null)
                objSoundPlayer.Dispose();

            objSoundPlayer = null;
        }

        #endregion Member Methods
    }
}
