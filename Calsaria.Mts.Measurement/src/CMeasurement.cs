/*
 * Holds one measurement: descriptive and environmental text fields, a list of top-level figures
 * that own child figures, and unit settings kept in static fields shared by all instances. Loading
 * fills the fields from a database row, loads the top-level figures and recomputes bounds. Every
 * constructor hooks the figure list, so each figure added later is focused, wired for repaint and
 * marks the measurement unsaved. Save confirms with the user, checks the description, then writes
 * the row, the template link and the figures in one transaction. The To...Assessment methods
 * recalculate figures, recompute bounds and raise repaint and AssessmentChanged events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;
using SUnit = Calsaria.Support.Units;
using System.Media;
using Calsaria.Support;
using System.Drawing;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Derives from CDatabase, so the connection, transaction and query helpers called unqualified
	/// here (OpenConnection, BeginTransaction, GetDatabaseData, ExecuteNonQuery and the like) act
	/// on this instance's own Connection. Save hands that same Connection to each figure, so all
	/// writes share one transaction.
	/// </summary>
	[Serializable]
	public class CMeasurement : CDatabase
	{
		#region private attributes

		/// <summary>
		/// These unit fields are static, so every CMeasurement reads and writes the same values.
		/// They start from Config.GeneralSettings when the type is first used. InitObjectData then
		/// overwrites the angle, length and assessment units with the loaded row's values, which
		/// changes them for every other open measurement as well.
		/// </summary>
		private static SUnit.AngleUnit angleUnit = Config.GeneralSettings.AngleUnit;
		private static SUnit.LengthUnit assessmentUnit = Config.GeneralSettings.AssessmentUnit;
		private static SUnit.LengthUnit lengthUnit = Config.GeneralSettings.LengthUnit;
		/// <summary>
		/// Starts as NotValid and changes only through the static FlatnessStandard property;
		/// nothing else in this class reads or writes it.
		/// </summary>
		private static enmFlatnessStandard flatnessStandard = enmFlatnessStandard.NotValid;
		/// <summary>
		/// The three format settings are also static and come from Config.GeneralSettings when the
		/// type is initialised; unlike the units, loading a row leaves them untouched.
		/// </summary>
		private static SUnit.UnitFormatSettings angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;
		private static SUnit.UnitFormatSettings assessmentUnitFormat = Config.GeneralSettings.AssessmenthUnitFormat;
		private static SUnit.UnitFormatSettings lengthUnitFormat = Config.GeneralSettings.LengthUnitFormat;

		/// <summary>
		/// Set only by the constructors that take a manager; the GUID and parameterless
		/// constructors leave it null. Clone passes whatever value is here on to the copy, and
		/// AttachMeasurement dereferences it.
		/// </summary>
		private CMeasurementDeviceManager objDeviceManager;
		private FormMts objParentForm;
		/// <summary>
		/// May be null after loading a row whose id_user is DBNull. The User getter then creates an
		/// empty CUser on first access, while MeasurementAddDB, WriteXml and Clone read this field
		/// directly and treat null as no user.
		/// </summary>
		private CUser objUser;

		/// <summary>
		/// Becomes false whenever a figure is added to the list after construction, and true only
		/// after Save commits. While it is true, Save returns at once without touching the
		/// database.
		/// </summary>
		private bool blnIsSaved;
		/// <summary>
		/// Toggled only by SuspendMeasurement and ResumeMeasurement and exposed read-only through
		/// IsSuspended.
		/// </summary>
		private bool blnIsSuspended;
		/// <summary>
		/// Holds DateTime ticks. Loading replaces a stored value of zero or below with the current
		/// local ticks, and inserting a new row overwrites it with the current UTC ticks. Updating
		/// an existing row writes back whatever is held here.
		/// </summary>
		private long lngModificationTimeStamp;
		/// <summary>
		/// When this is Importing, MeasurementAddDB stores the existing LayoutImage instead of
		/// rendering a fresh thumbnail from the figures.
		/// </summary>
		private enmMeasurementState measurementState;
		/// <summary>
		/// The assessment method last chosen by a To...Assessment method or ToAssessment;
		/// RefreshAssessment recalculates with whatever is stored here.
		/// </summary>
		private enmAssessmentMethod assessmentMethod;
		private enmAssessmentMode assessmentMode;
		private string strName = "";
		private string strOrderNumber = "";
		private string strCompany = "";
		private string strCustomer = "";
		private string strMachineType = "";
		private string strSerialNumber = "";
		private string strDimension = "";
		private string strMaterial = "";
		private string strCondition = "";
		private string strCostCentre = "";
		private string strInstallationSite = "";
		private string strCertificateNumber = "";
		/// <summary>
		/// The single humidity value serves as a fallback: when a loaded row has an empty begin or
		/// end humidity, InitObjectData copies this value into it.
		/// </summary>
		private string strHumidity = "";
		private string strHumidityBegin = "";
		private string strHumidityEnd = "";
		/// <summary>
		/// Begin and end temperatures are the fallbacks for the top and bottom readings: an empty
		/// top or bottom value on load is filled from the matching begin or end value.
		/// </summary>
		private string strTemperatureBegin = "";
		private string strTemperatureEnd = "";
		private string strTemperatureTopBegin = "";
		private string strTemperatureTopEnd = "";
		private string strTemperatureBottomBegin = "";
		private string strTemperatureBottomEnd = "";
		private string strDescription = "";
		/// <summary>
		/// Contains only top-level figures; their children are reached through each figure's
		/// ChildFigures. The constructors subscribe to ListItemAdded on the instance created here,
		/// and InitObjectData clears the list before refilling it.
		/// </summary>
		private ListEx<CFigure> lstFigures = new ListEx<CFigure>();
		private DateTime dtDateTimeBegin = new DateTime(1753, 1, 1);
		private DateTime dtDateTimeEnd = new DateTime(1753, 1, 1);
		private Image imgLayoutImage;
		/// <summary>
		/// Assigning through ScatterLimit also pushes the value to every device of the top-level
		/// figures. InitObjectData writes this field directly, so a loaded limit reaches the
		/// devices only when the property is set again.
		/// </summary>
		private double dblScatterLimit;
		/// <summary>
		/// True only for the duration of ToManualFitAssessment, so AssessmentChanged handlers
		/// raised there can tell a manual fit from the other assessments.
		/// </summary>
		private bool blnIsManualFitAssessment = false;

		/// <summary>
		/// Nine free label/value pairs. Labels default to A1 through A9 and values to empty until a
		/// loaded row replaces both with its stored text.
		/// </summary>
		private string strA1Label = "A1";
		private string strA1 = "";
		private string strA2Label = "A2";
		private string strA2 = "";
		private string strA3Label = "A3";
		private string strA3 = "";
		private string strA4Label = "A4";
		private string strA4 = "";
		private string strA5Label = "A5";
		private string strA5 = "";
		private string strA6Label = "A6";
		private string strA6 = "";
		private string strA7Label = "A7";
		private string strA7 = "";
		private string strA8Label = "A8";
		private string strA8 = "";
		private string strA9Label = "A9";
		private string strA9 = "";
		private string strSoftwareVersionCurrentMeasurement = "";
		/// <summary>
		/// Cached results of CalculateMeasurementLocation, CalculateMeasurementSize and
		/// CalculateMeasurementBounds. Those methods replace the cache only when there is at least
		/// one figure and no error occurs.
		/// </summary>
		private CPoint3D ptMeasurementLocation = new CPoint3D(0.0, 0.0, 0.0);
		private CSize3D szMeasurementSize = new CSize3D(0.0, 0.0, 0.0);
		private CRectangle3D rcMeasurementBounds = new CRectangle3D();
		/// <summary>
		/// The selected points and lines are passed unchanged to FirstFigure.CalculateManualFit by
		/// ToManualFitAssessment; nothing else here reads them.
		/// </summary>
		private List<CPoint3DEx> lstSelectedPoints = new List<CPoint3DEx>();
		private List<CLine> lstSelectedLines = new List<CLine>();
		private CFigure objShownFigure;
		private bool blnIsRemeasuring;
		/// <summary>
		/// The column index (starting at -1) and the sort order (starting at SortOrder.None, the
		/// enum's default) are only stored here for callers; this class never reads them.
		/// </summary>
		private int savedMeasurementsColumnIndex = -1;
		private SortOrder savedMeasurementsSortOrder;

		#endregion

		#region public events

		/// <summary>
		/// Raised by OnRepaintLayoutControls. Each assessment switch goes through that method, and
		/// so does every figure's own repaint event, which is forwarded with this measurement as
		/// sender.
		/// </summary>
		public event EventHandler RepaintLayoutControls;
		/// <summary>
		/// Events relayed from figures or devices pass this measurement as sender. DetachEvents can
		/// remove handlers from every event listed here except ReversalMeasurementStateChanged.
		/// </summary>
		public event MeasurementStepCompletedHandler MeasurementStepCompleted;
		public event ReversalMeasurementStateChangedHandler ReversalMeasurementStateChanged;
		public event FigureAssessmentChangedHandler AssessmentChanged;
		/// <summary>
		/// MeasurementLoaded fires at the end of a successful Load. MeasurementClosed fires from
		/// CloseMeasurement whether or not the save inside it succeeded.
		/// </summary>
		public event MeasurementEventHandler MeasurementLoaded;
		public event MeasurementEventHandler MeasurementStarted;
		public event MeasurementEventHandler MeasurementClosed;
		public event MeasurementEventHandler MeasurementCompleted;
		public event MeasurementEventHandler AngleUnitChanged;
		public event MeasurementEventHandler LengthUnitChanged;
		public event MeasurementEventHandler AssessmentUnitChanged;
		/// <summary>
		/// Raised by each assignment to IsSaved, even when the value does not change.
		/// </summary>
		public event MeasurementEventHandler MeasurementDataChanged;
		/// <summary>
		/// FigureAdded fires from the list's add handler and from OnFigureAdded; FigureRemoved
		/// fires only from OnFigureRemoved.
		/// </summary>
		public event FigureEventHandler FigureAdded;
		public event FigureEventHandler FigureRemoved;

		#endregion

		#region public attributes

		/// <summary>
		/// Created with each instance, and disposed and set to null in Dispose; this class does not
		/// otherwise use it.
		/// </summary>
		private SoundPlayer objSoundPlayer = new SoundPlayer();

		/// <summary>
		/// Null until the measurement is saved or loaded. ResetIds and Clone set it back to null,
		/// and Save overwrites it with whatever MeasurementAddDB returns.
		/// </summary>
		public int? ID { get; set; }

		/// <summary>
		/// Never returns null: a null user is replaced by a new CUser that is kept, so later direct
		/// reads of the field see that object.
		/// </summary>
		public CUser User
		{
			get
			{
				if (objUser == null)
				{
					objUser = new CUser();
				}
				return objUser;
			}
			set { objUser = value; }
		}

		public string Name
		{
			get { return strName; }
			set { strName = value; }
		}

		public string OrderNumber
		{
			get { return strOrderNumber; }
			set { strOrderNumber = value; }
		}

		public string Company
		{
			get { return strCompany; }
			set { strCompany = value; }
		}

		public string Customer
		{
			get { return strCustomer; }
			set { strCustomer = value; }
		}

		public string MachineType
		{
			get { return strMachineType; }
			set { strMachineType = value; }
		}

		public string SerialNumber
		{
			get { return strSerialNumber; }
			set { strSerialNumber = value; }
		}

		public string Dimension
		{
			get { return strDimension; }
			set { strDimension = value; }
		}

		public string Material
		{
			get { return strMaterial; }
			set { strMaterial = value; }
		}

		public string Condition
		{
			get { return strCondition; }
			set { strCondition = value; }
		}

		public string CostCentre
		{
			get { return strCostCentre; }
			set { strCostCentre = value; }
		}

		public string InstallationSite
		{
			get { return strInstallationSite; }
			set { strInstallationSite = value; }
		}

		public string CertificateNumber
		{
			get { return strCertificateNumber; }
			set { strCertificateNumber = value; }
		}

		public string Description
		{
			get { return strDescription; }
			set { strDescription = value; }
		}

		public string TemperatureBegin
		{
			get { return strTemperatureBegin; }
			set { strTemperatureBegin = value; }
		}

		public string TemperatureEnd
		{
			get { return strTemperatureEnd; }
			set { strTemperatureEnd = value; }
		}

		public string TemperatureTopBegin
		{
			get { return strTemperatureTopBegin; }
			set { strTemperatureTopBegin = value; }
		}

		public string TemperatureTopEnd
		{
			get { return strTemperatureTopEnd; }
			set { strTemperatureTopEnd = value; }
		}

		public string TemperatureBottomBegin
		{
			get { return strTemperatureBottomBegin; }
			set { strTemperatureBottomBegin = value; }
		}

		public string TemperatureBottomEnd
		{
			get { return strTemperatureBottomEnd; }
			set { strTemperatureBottomEnd = value; }
		}

		public string Humidity
		{
			get { return strHumidity; }
			set { strHumidity = value; }
		}

		public string HumidityBegin
		{
			get { return strHumidityBegin; }
			set { strHumidityBegin = value; }
		}

		public string HumidityEnd
		{
			get { return strHumidityEnd; }
			set { strHumidityEnd = value; }
		}

		/// <summary>
		/// Every assignment raises MeasurementDataChanged with this measurement as both sender and
		/// argument, so listeners hear about each save and each figure addition.
		/// </summary>
		public bool IsSaved
		{
			get
			{
				return blnIsSaved;
			}
			set
			{
				blnIsSaved = value;

				if (MeasurementDataChanged != null)
				{
					MeasurementDataChanged(this, this);
				}
			}
		}

		/// <summary>
		/// Cleared together with IsCompleted by ResetMeasurement.
		/// </summary>
		public bool IsMeasuring { get; set; }
		public bool IsSuspended { get { return blnIsSuspended; } }

		/// <summary>
		/// Reversal measurement at GuidewayVertical measurement is running, two parts of guideway are measured separately
		/// autamatically and evaluated together 
		/// </summary>
		public bool IsReversalMeasuring { get; set; }
		/// <summary>
		/// Persisted in the is_completed column and written to XML; Clone does not copy it.
		/// </summary>
		public bool IsCompleted { get; set; }
		/// <summary>
		/// On load this is true when the left-joined measurement_templates row exists. Templates
		/// skip the save confirmation and the description check, and Save writes a link row for
		/// them in measurement_templates.
		/// </summary>
		public bool IsTemplate { get; set; }

		/// <summary>
		/// Returns whether the {c CMeasurement} contains a valid database id.
		/// </summary>
		/// <remarks>
		/// This id is loaded from the database and can only change in
		/// {m CMeasurement.MeasurementAddDB()}.
		/// </remarks>
		public bool Exists
		{
			get { return ID.HasValue; }
		}

		public ListEx<CFigure> Figures
		{
			get { return lstFigures; }
			set { lstFigures = value; }
		}

		/// <summary>
		/// Builds a new list on every read, so adding to the result does not change the
		/// measurement; GetAllFigures decides the order.
		/// </summary>
		public List<CFigure> AllFigures
		{
			get { return GetAllFigures(); }
		}

		/// <summary>
		/// Flattens the connection measurements of top-level and child figures into a new list on
		/// each read.
		/// </summary>
		public List<CConnectionMeasurement> AllConnectionMeasurements
		{
			get { return AllFigures.SelectMany(f => f.ConnectionMeasurements).ToList(); }
		}

		public DateTime DateTimeBegin
		{
			get { return dtDateTimeBegin; }
			set { dtDateTimeBegin = value; }
		}

		public DateTime DateTimeEnd
		{
			get { return dtDateTimeEnd; }
			set { dtDateTimeEnd = value; }
		}

		public long ModificationTimeStamp
		{
			get { return lngModificationTimeStamp; }
			set { lngModificationTimeStamp = value; }
		}

		/// <summary>
		/// Measurement state, which is set at the beginning of import
		/// </summary>
		public enmMeasurementState MeasurementState
		{
			get { return measurementState; }
			set { measurementState = value; }
		}

		/// <summary>
		/// Static, so setting any unit or format here changes it for every CMeasurement at once;
		/// unlike SetLengthUnit, this setter does not forward the value to any figure.
		/// </summary>
		public static SUnit.AngleUnit AngleUnit
		{
			get { return CMeasurement.angleUnit; }
			set { CMeasurement.angleUnit = value; }
		}

		public static SUnit.LengthUnit AssessmentUnit
		{
			get { return CMeasurement.assessmentUnit; }
			set { CMeasurement.assessmentUnit = value; }
		}

		public static SUnit.LengthUnit LengthUnit
		{
			get { return CMeasurement.lengthUnit; }
			set { CMeasurement.lengthUnit = value; }
		}

		public static SUnit.UnitFormatSettings AngleUnitFormat
		{
			get { return CMeasurement.angleUnitFormat; }
			set { CMeasurement.angleUnitFormat = value; }
		}

		public static SUnit.UnitFormatSettings AssessmentUnitFormat
		{
			get { return CMeasurement.assessmentUnitFormat; }
			set { CMeasurement.assessmentUnitFormat = value; }
		}

		public static SUnit.UnitFormatSettings LengthUnitFormat
		{
			get { return CMeasurement.lengthUnitFormat; }
			set { CMeasurement.lengthUnitFormat = value; }
		}

		public static enmFlatnessStandard FlatnessStandard
		{
			get { return CMeasurement.flatnessStandard; }
			set { CMeasurement.flatnessStandard = value; }
		}

		public CPoint3D MeasurementLocation
		{
			get { return ptMeasurementLocation; }
			set { ptMeasurementLocation = value; }
		}

		public CSize3D MeasurementSize
		{
			get { return szMeasurementSize; }
			set { szMeasurementSize = value; }
		}

		public CRectangle3D MeasurementBounds
		{
			get { return rcMeasurementBounds; }
			set { rcMeasurementBounds = value; }
		}

		public enmAssessmentMethod AssessmentMethod
		{
			get { return assessmentMethod; }
			set { assessmentMethod = value; }
		}

		/// <summary>
		/// The setter writes the mode to every top-level figure and its direct children, then calls
		/// RefreshAssessment with the stored method. One assignment therefore triggers a full
		/// recalculation, a bounds update and the repaint and AssessmentChanged events.
		/// </summary>
		public enmAssessmentMode AssessmentMode
		{
			get { return assessmentMode; }
			set
			{
				assessmentMode = value;

				foreach (CFigure figure in Figures)
				{
					figure.AssessmentMode = value;

					foreach (CFigure subFigure in figure.ChildFigures)
					{
						subFigure.AssessmentMode = value;
					}
				}

				RefreshAssessment();
			}
		}

		/// <summary>
		/// Layout image shown when loading the measurement
		/// </summary>
		public Image LayoutImage
		{
			get { return imgLayoutImage; }
			set { imgLayoutImage = value; }
		}

		/// <summary>
		/// Besides storing the value, the setter pushes it to the device of every figure device on
		/// the top-level figures.
		/// </summary>
		public double ScatterLimit
		{
			get { return dblScatterLimit; }
			set
			{
				dblScatterLimit = value;
				SetMeasurementDevicesScatterLimit(value);
			}
		}

		/// <summary>
		/// Returns null when there are no figures; several assessment and parameter checks call
		/// members on it and so need at least one figure.
		/// </summary>
		public CFigure FirstFigure
		{
			get { return lstFigures.Count > 0 ? lstFigures[0] : null; }
		}

		/// <summary>
		/// FocusFigure clears the previously focused top-level figures, so this normally returns
		/// the most recently focused one; it is null when none is focused.
		/// </summary>
		public CFigure FocusedFigure
		{
			get { return lstFigures.FirstOrDefault(f => f.IsFocused); }
		}

		/// <summary>
		/// Reads ChildFigures of FocusedFigure directly, so callers need a focused top-level figure
		/// first. It returns the first child flagged IsSubFocused.
		/// </summary>
		public CFigure SubFocusedFigure
		{
			get { return FocusedFigure.ChildFigures.FirstOrDefault(f => f.IsSubFocused); }
		}

		/// <summary>
		/// Recomputed on each read; when only a connection measurement is selected, each read
		/// builds a new figure from it.
		/// </summary>
		public CFigure SelectedFigure
		{
			get { return GetSelectedFigure(); }
		}

		/// <summary>
		/// Set only through the constructors; null for measurements built from a GUID or by the
		/// parameterless constructor.
		/// </summary>
		public CMeasurementDeviceManager DeviceManager
		{
			get { return objDeviceManager; }
		}

		public FormMts ParentForm
		{
			get { return objParentForm; }
			set { objParentForm = value; }
		}

		/// <summary>
		/// Stored as text and written on save only when non-null; Clone does not copy it.
		/// </summary>
		public string Guid { get; set; }

		public string A1Label
		{
			get { return strA1Label; }
			set { strA1Label = value; }
		}

		public string A2Label
		{
			get { return strA2Label; }
			set { strA2Label = value; }
		}

		public string A3Label
		{
			get { return strA3Label; }
			set { strA3Label = value; }
		}

		public string A4Label
		{
			get { return strA4Label; }
			set { strA4Label = value; }
		}

		public string A5Label
		{
			get { return strA5Label; }
			set { strA5Label = value; }
		}

		public string A6Label
		{
			get { return strA6Label; }
			set { strA6Label = value; }
		}

		public string A7Label
		{
			get { return strA7Label; }
			set { strA7Label = value; }
		}

		public string A8Label
		{
			get { return strA8Label; }
			set { strA8Label = value; }
		}

		public string A9Label
		{
			get { return strA9Label; }
			set { strA9Label = value; }
		}

		public string A1
		{
			get { return strA1; }
			set { strA1 = value; }
		}

		public string A2
		{
			get { return strA2; }
			set { strA2 = value; }
		}

		public string A3
		{
			get { return strA3; }
			set { strA3 = value; }
		}

		public string A4
		{
			get { return strA4; }
			set { strA4 = value; }
		}

		public string A5
		{
			get { return strA5; }
			set { strA5 = value; }
		}

		public string A6
		{
			get { return strA6; }
			set { strA6 = value; }
		}

		public string A7
		{
			get { return strA7; }
			set { strA7 = value; }
		}

		public string A8
		{
			get { return strA8; }
			set { strA8 = value; }
		}

		public string A9
		{
			get { return strA9; }
			set { strA9 = value; }
		}

		/// <summary>
		/// Maps to the software_version_current_measurement column and XML element.
		/// </summary>
		public string SofwareVersionCurrentMeasurement
		{
			get { return strSoftwareVersionCurrentMeasurement; }
			set { strSoftwareVersionCurrentMeasurement = value; }
		}

		public List<CPoint3DEx> SelectedPoints
		{
			get { return lstSelectedPoints; }
			set { lstSelectedPoints = value; }
		}

		public List<CLine> SelectedLines
		{
			get { return lstSelectedLines; }
			set { lstSelectedLines = value; }
		}

		public bool IsManualFitAssessment
		{
			get { return blnIsManualFitAssessment; }
			set { blnIsManualFitAssessment = value; }
		}

		public CFigure ShownFigure
		{
			get { return objShownFigure; }
			set { objShownFigure = value; }
		}

		public bool IsRemeasuring
		{
			get { return blnIsRemeasuring; }
			set { blnIsRemeasuring = value; }
		}

		public int SavedMeasurementsColumnIndex
		{
			get { return savedMeasurementsColumnIndex; }
			set { savedMeasurementsColumnIndex = value; }
		}

		public SortOrder SavedMeasurementsSortOrder
		{
			get { return savedMeasurementsSortOrder; }
			set { savedMeasurementsSortOrder = value; }
		}
		#endregion

		#region constructors

		/// <summary>
		/// Each constructor subscribes to the figure list's add event. As a result, every later
		/// Figures.Add focuses the figure, forwards its repaints, marks the measurement unsaved and
		/// raises FigureAdded.
		/// </summary>
		public CMeasurement()
		{
			lstFigures.ListItemAdded += objFigures_ListItemAdded;
		}

		/// <summary>
		/// Connection is assigned before InitObjectData because the user and figure loading inside
		/// it use this connection. The add event is subscribed only afterwards, so figures loaded
		/// from the row skip AttachFigureEvents, raise no FigureAdded and leave IsSaved untouched.
		/// </summary>
		public CMeasurement(DataRow dr, SqlCeConnection cn, CMeasurementDeviceManager objDeviceManager)
		{
			this.objDeviceManager = objDeviceManager;
			Connection = cn;
			InitObjectData(dr);

			lstFigures.ListItemAdded += objFigures_ListItemAdded;
		}

		/// <summary>
		/// Load opens and closes its own connection; when no row matches, the object stays empty
		/// with a null ID. As with the row constructor, subscribing after loading keeps the loaded
		/// figures from firing the add handler.
		/// </summary>
		public CMeasurement(int intMeasurementID, CMeasurementDeviceManager objDeviceManager)
		{
			this.objDeviceManager = objDeviceManager;
			Load(intMeasurementID);

			lstFigures.ListItemAdded += objFigures_ListItemAdded;
		}

		public CMeasurement(CMeasurementDeviceManager objDeviceManager)
		{
			this.objDeviceManager = objDeviceManager;

			lstFigures.ListItemAdded += objFigures_ListItemAdded;
		}

		/// <summary>
		/// No device manager is set here, so DeviceManager stays null for measurements opened by
		/// GUID.
		/// </summary>
		public CMeasurement(string strGUID)
		{
			Load(strGUID);

			lstFigures.ListItemAdded += objFigures_ListItemAdded;
		}
		#endregion

		#region public methods

		/// <summary>
		/// Get all the figures in this measurement. Including child figures
		/// </summary>
		public List<CFigure> GetAllFigures()
		{
			List<CFigure> lstAllFigures = new List<CFigure>(lstFigures);
			lstAllFigures.AddRange(lstFigures.SelectMany(f => f.ChildFigures));

			return lstAllFigures;
		}

		/// <summary>
		/// Only sets the flag; nothing in this class stops or restarts devices.
		/// </summary>
		public void SuspendMeasurement()
		{
			blnIsSuspended = true;
		}

		public void ResumeMeasurement()
		{
			blnIsSuspended = false;
		}

		/// <summary>
		/// Walks only top-level figures and skips null figures, null figure devices and figure
		/// devices without a device.
		/// </summary>
		private void SetMeasurementDevicesScatterLimit(double dblScatterLimit)
		{
			foreach (CFigure figure in lstFigures)
			{
				if (figure != null)
				{
					foreach (CFigureDevice figureDevice in figure.FigureDevices)
					{
						if (figureDevice != null)
						{
							if (figureDevice.Device != null)
							{
								figureDevice.Device.ScatterLimit = dblScatterLimit;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This function is called only when we press the 'Measue Full Circle' button
		/// </summary>
		public void AttachMeasurement()
		{
			// Does nothing unless IsReversalMeasuring is set. It then starts the reversal
			// measurement of the first selected device flagged IsReversalMeasuring, so the device
			// manager needs such a device in its selection.
			if (IsReversalMeasuring == true)
			{
				objDeviceManager.SelectedDevices.Find(x => x.IsReversalMeasuring).ReversalMeasurement.StartMeasuring();
			}
		}

		/// <summary>
		/// Same as Save(true, false): asks for confirmation unless this is a template, and shows no
		/// remeasure prompt.
		/// </summary>
		public bool Save()
		{
			return Save(true, false);
		}

		/// <summary>
		/// Save the measurement
		/// </summary>
		/// <param name="blnSaveBeforeRemeasure">Inform user that the save is necessary before the next remeasurement</param>
		public bool Save(bool blnCommitSavingData, bool blnSaveBeforeRemeasure)
		{
			try
			{
				CTrace.TraceStartMethod();

				if (IsSaved == true)
				{
					return true;
				}
				// Templates, and calls with blnCommitSavingData false, skip this question; any
				// answer but Yes cancels.
				if (IsTemplate == false && blnCommitSavingData == true)
				{
					if (MessageBox.Show(Translation.msg_save_current_measurement_question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
					{
						return false;
					}
				}

				// Yes falls through to saving; any other answer cancels before anything is
				// written.
				if (blnSaveBeforeRemeasure == true)
				{
					if (MessageBox.Show(Translation.txt_attention_measurement_is_not_yet_saved + "\n\r" +
							  Translation.txt_do_you_want_to_save_current_measurement_first_before_remeasuring, Application.ProductName, MessageBoxButtons.YesNo,
								  MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
					}
					else
					{
						return false;
					}
				}

				// An incomplete description opens the description dialog on this measurement; any
				// result but OK cancels.
				if (IsMeasurementDescriptionOK() == false)
				{
					FMeasurementDescription objMeasurementDescription = new FMeasurementDescription(this, false);
					DialogResult dlgResult = objMeasurementDescription.ShowDialog();
					objMeasurementDescription.Close();
					objMeasurementDescription.Dispose();

					if (dlgResult != DialogResult.OK)
					{
						return false;
					}
				}

				// The transaction must be open before MeasurementAddDB so that the measurement
				// row, the template link and the figure rows commit or roll back together.
				OpenConnection();
				BeginTransaction();

				ID = MeasurementAddDB();

				if (ID == null)
				{
					RollBackTransaction();
					CloseConnection();
					return false;
				}

				// Returns true at once for non-templates, so only templates can fail here.
				if (!InsertIntoMeasurementTemplates(ID.Value))
				{
					RollBackTransaction();
					CloseConnection();
					return false;
				}

				foreach (CFigure figure in lstFigures)
				{
					// Each figure gets this connection and the new ID before saving, so its rows
					// reference the measurement and join the open transaction.
					figure.Connection = Connection;
					figure.MeasurementID = ID;

					if (!figure.Save())
					{
						RollBackTransaction();
						CloseConnection();
						return false;
					}
				}

				CommitTransaction();
				CloseConnection();

				// Setting IsSaved also raises MeasurementDataChanged.
				IsSaved = true;
				return true;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// The dialog does the saving; a true result means only that the dialog closed with OK.
		/// </summary>
		public bool SaveMeasurementAsTemplate()
		{
			try
			{
				CTrace.TraceStartMethod();

				FSaveMeasurementAsTemplate frmSaveMeasurementAsTemplateDB = new FSaveMeasurementAsTemplate(this);
				DialogResult dlgResult = frmSaveMeasurementAsTemplateDB.ShowDialog(objParentForm);
				frmSaveMeasurementAsTemplateDB.Dispose();

				return dlgResult == DialogResult.OK;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Renders a 200×120 thumbnail: the whole layout when there is more than one figure,
		/// otherwise the selected figure, or its parent when a child is selected. Any exception,
		/// including one from having no selected figure, is traced and null is returned;
		/// MeasurementAddDB then writes that result in place of an image.
		/// </summary>
		private byte[] GetMeasurementImage()
		{
			Size szImage = new Size(200, 120);

			try
			{
				if (Figures.Count > 1)
				{
					UMeasurementLayout2D objMeasurementLayout2D = new UMeasurementLayout2D();
					objMeasurementLayout2D.Size = szImage;
					objMeasurementLayout2D.ShowClientRectangle = false;
					objMeasurementLayout2D.ShowAxis = false;
					objMeasurementLayout2D.SetMeasurement(this);
					objMeasurementLayout2D.Title = "";

					Image imgMeasurement = objMeasurementLayout2D.GetImage();

					byte[] bytImage = ImageToByteArray(imgMeasurement);
					objMeasurementLayout2D.Dispose();

					return bytImage;
				}
				else
				{
					UFigureLayout2D objFigureLayout2D = new UFigureLayout2D();
					objFigureLayout2D.Size = szImage;
					objFigureLayout2D.ShowClientRectangle = false;
					objFigureLayout2D.Margin = new Padding(5, 5, 5, 5);
					objFigureLayout2D.ShowAxis = false;
					objFigureLayout2D.SetFigure(SelectedFigure.IsChildFigure ? SelectedFigure.ParentFigure : SelectedFigure);
					objFigureLayout2D.Title = "";

					Image imgMeasurement = objFigureLayout2D.GetImage();

					byte[] bytImage = ImageToByteArray(imgMeasurement);
					objFigureLayout2D.Dispose();

					return bytImage;
				}
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
				return null;
			}
		}

		/// <summary>
		/// Top-level figures are searched before children, so a selected parent wins over a
		/// selected child. A selected connection measurement counts only when no figure is
		/// selected, and ToFigure builds a fresh figure from it on every call.
		/// </summary>
		private CFigure GetSelectedFigure()
		{
			List<CFigure> figures = new List<CFigure>(lstFigures);
			figures.AddRange(lstFigures.SelectMany(f => f.ChildFigures));

			CFigure figure = figures.FirstOrDefault(f => f.IsSelected);

			if (figure == null)
			{
				CConnectionMeasurement connection = AllConnectionMeasurements.FirstOrDefault(cm => cm.IsSelected);

				if (connection != null)
				{
					figure = connection.ToFigure(this);
				}
			}

			return figure;
		}

		#region load methods

		public bool Load(int intID)
		{
			return Load(intID, null);
		}

		public bool Load(string strGuid)
		{
			return Load(null, strGuid);
		}

		/// <summary>
		/// A non-null ID selects by ID; otherwise the GUID is used. It returns false without
		/// changing any field when the connection cannot be opened or no row matches. On success
		/// the row is applied, the connection closed and MeasurementLoaded raised.
		/// </summary>
		public bool Load(int? intID, string strGuid)
		{
			try
			{
				CTrace.TraceStartMethod(intID, strGuid);

				bool success = OpenConnection();

				if (!success)
				{
					return false;
				}

				DataRow dr = GetFirstTableRow(MeasurementGetDB(intID, strGuid));

				if (dr == null)
				{
					CloseConnection();
					return false;
				}

				InitObjectData(dr);
				CloseConnection();

				if (MeasurementLoaded != null)
				{
					MeasurementLoaded(this, this);
				}

				return true;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Delegates to CreateFigure on each top-level figure in list order.
		/// </summary>
		public void CreateMeasurement()
		{
			foreach (CFigure figure in lstFigures)
			{
				figure.CreateFigure();
			}
		}

		/// <summary>
		/// Delete measurement
		/// </summary>
		public static bool Delete(int intMeasurementID)
		{
			#region delete measurement

			CDatabase db = new CDatabase();
			if (!db.OpenConnection())
			{
				return false;
			}
			db.BeginTransaction();

			if (!DeleteFigures(intMeasurementID, db))
			{
				db.Dispose();
				return false;
			}

			string sqlcmd = "DELETE FROM measurement_templates WHERE id_measurement = " + intMeasurementID;
			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE FROM measurements WHERE id = " + intMeasurementID;
			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			db.CommitTransaction();
			db.Dispose();

			return true;
			#endregion
		}

		/// <summary>
		/// Delet all the figures
		/// </summary>
		public static bool DeleteFigures(int intMeasurementID, CDatabase db)
		{
			#region delete measurement

			// For top-level figures, the subquery walks step_angles → line_steps → figure_lines →
			// measurement_figures → measurements to collect the ids that belong to this
			// measurement.
			string sqlcmd = "DELETE step_angles ";
			sqlcmd += "WHERE id IN(";
			sqlcmd += "SELECT step_angles.id ";
			sqlcmd += "FROM step_angles ";
			sqlcmd += "INNER JOIN line_steps ON line_steps.id = step_angles.id_line_step ";
			sqlcmd += "INNER JOIN figure_lines ON figure_lines.id = line_steps.id_line ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = figure_lines.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			// Line steps can go only after their step angles, because the step-angle subquery
			// joins through line_steps.
			sqlcmd = "DELETE line_steps ";
			sqlcmd += "WHERE id IN ( ";
			sqlcmd += "SELECT line_steps.id FROM line_steps ";
			sqlcmd += "INNER JOIN figure_lines ON figure_lines.id = line_steps.id_line ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = figure_lines.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			//delete all the steps for sub figures
			sqlcmd = "DELETE step_angles ";
			sqlcmd += "WHERE id IN (";
			sqlcmd += "SELECT step_angles.id ";
			sqlcmd += "FROM step_angles ";
			sqlcmd += "INNER JOIN line_steps ON line_steps.id = step_angles.id_line_step ";
			sqlcmd += "INNER JOIN figure_lines ON figure_lines.id = line_steps.id_line ";
			// Here the alias c is the child figure row and p is its parent; only p carries
			// id_measurement, so child rows are found only while their parent rows still exist.
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = figure_lines.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE line_steps ";
			sqlcmd += "WHERE id IN ( ";
			sqlcmd += "SELECT line_steps.id ";
			sqlcmd += "FROM line_steps ";
			sqlcmd += "INNER JOIN figure_lines ON figure_lines.id = line_steps.id_line ";
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = figure_lines.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			// Figure lines follow their steps, because both step subqueries join through
			// figure_lines.
			sqlcmd = "DELETE figure_lines ";
			sqlcmd += "WHERE id IN ( ";
			sqlcmd += "SELECT figure_lines.id FROM figure_lines ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = figure_lines.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id=" + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE figure_lines ";
			sqlcmd += "WHERE id IN ( ";
			sqlcmd += "SELECT figure_lines.id ";
			sqlcmd += "FROM figure_lines ";
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = figure_lines.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id=" + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction(); db.Dispose();
				return false;
			}

			//delete figure assessment for figures
			sqlcmd = "DELETE FROM figure_assessment_figures ";
			sqlcmd += "WHERE id_figure_assessment IN ( ";
			// The subquery reaches figure_assessments ids through their link rows, so these link
			// rows must be deleted before figure_assessments itself.
			sqlcmd += "SELECT figure_assessments.id FROM figure_assessment_figures ";
			sqlcmd += "INNER JOIN figure_assessments ON figure_assessments.id = figure_assessment_figures.id_figure_assessment ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = figure_assessments.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			//delete figure assessment for subfigures
			sqlcmd = "DELETE FROM figure_assessment_figures ";
			sqlcmd += "WHERE id_figure_assessment IN ( ";
			sqlcmd += "SELECT figure_assessments.id ";
			sqlcmd += "FROM figure_assessment_figures ";
			sqlcmd += "INNER JOIN figure_assessments ON figure_assessments.id = figure_assessment_figures.id_figure_assessment ";
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = figure_assessments.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			// Assessment values are removed before their assessments for the same reason.
			sqlcmd = "DELETE FROM figure_assessment_values ";
			sqlcmd += "WHERE id_figure_assessment IN ( ";
			sqlcmd += "SELECT figure_assessments.id FROM figure_assessment_values ";
			sqlcmd += "INNER JOIN figure_assessments ON figure_assessments.id = figure_assessment_values.id_figure_assessment ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = figure_assessments.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE FROM figure_assessment_values ";
			sqlcmd += "WHERE id_figure_assessment IN ( ";
			sqlcmd += "SELECT figure_assessments.id ";
			sqlcmd += "FROM figure_assessment_values ";
			sqlcmd += "INNER JOIN figure_assessments ON figure_assessments.id = figure_assessment_values.id_figure_assessment ";
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = figure_assessments.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE figure_assessments WHERE id IN ( ";
			sqlcmd += "SELECT figure_assessments.id FROM figure_assessments ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = figure_assessments.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE figure_assessments WHERE id IN ( ";
			sqlcmd += "SELECT figure_assessments.id ";
			sqlcmd += "FROM figure_assessments ";
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = figure_assessments.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			// Device rows are tied to figures by id_figure, so they are removed while the figure
			// rows still exist.
			sqlcmd = "DELETE FROM measurement_devices ";
			sqlcmd += "WHERE measurement_devices.id IN ( ";
			sqlcmd += "SELECT measurement_devices.id FROM measurement_devices ";
			sqlcmd += "INNER JOIN measurement_figures ON measurement_figures.id = measurement_devices.id_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE FROM measurement_devices ";
			sqlcmd += "WHERE measurement_devices.id IN ( ";
			sqlcmd += "SELECT measurement_devices.id ";
			sqlcmd += "FROM measurement_devices ";
			sqlcmd += "INNER JOIN measurement_figures c ON c.id = measurement_devices.id_figure ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			// Child figures are deleted before top-level ones: once the parents are gone, the join
			// through p would no longer find the children.
			sqlcmd = "DELETE measurement_figures ";
			sqlcmd += "WHERE id IN ( ";
			sqlcmd += "SELECT c.id ";
			sqlcmd += "FROM measurement_figures c ";
			sqlcmd += "INNER JOIN measurement_figures p ON p.id = c.id_parent_figure ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = p.id_measurement ";
			sqlcmd += "WHERE measurements.id = " + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			sqlcmd = "DELETE measurement_figures ";
			sqlcmd += "WHERE id IN ( ";
			sqlcmd += "SELECT measurement_figures.id FROM measurement_figures ";
			sqlcmd += "INNER JOIN measurements ON measurements.id = measurement_figures.id_measurement ";
			sqlcmd += "WHERE measurements.id =" + intMeasurementID + ")";

			if (!db.ExecuteNonQuery(sqlcmd))
			{
				db.RollBackTransaction();
				db.Dispose();
				return false;
			}

			// The transaction is left open here; the caller commits it.
			return true;
			#endregion
		}

		/// <summary>
		/// Delete all the figures
		/// </summary>
		public bool DeleteFigures()
		{
			if (!ID.HasValue)
			{
				return false;
			}
			#region delete measurement

			CDatabase db = new CDatabase();

			if (!db.OpenConnection())
			{
				return false;
			}

			db.BeginTransaction();

			if (!DeleteFigures(ID.Value, db))
			{
				db.RollBackTransaction();
				db.Dispose();

				return false;
			}

			db.CommitTransaction();
			db.Dispose();

			return true;
			#endregion
		}

		/// <summary>
		/// Clears the figure list and copies every column of the row into the fields, then loads
		/// the figures, recomputes bounds and pushes the length unit to them. The unit columns are
		/// parsed by enum name, ignoring case; a name that matches no member makes Enum.Parse
		/// throw.
		/// </summary>
		private void InitObjectData(DataRow dr)
		{
			Figures.Clear();

			ID = Convert.ToInt32(dr["id"]);

			strName = Convert.ToString(dr["name"]);

			// The row comes from a left join, so a non-null id_measurement means a template link
			// row exists.
			IsTemplate = !(dr["id_measurement"] == DBNull.Value);

			// The CUser is built with the current Connection, which must be open at this point, as
			// it is when called from Load.
			objUser = (dr["id_user"] == DBNull.Value) ? null : new CUser(Convert.ToInt32(dr["id_user"]), Connection);

			strCompany = Convert.ToString(dr["company"]);
			strCustomer = Convert.ToString(dr["customer"]);
			strOrderNumber = Convert.ToString(dr["order_number"]);
			strMachineType = Convert.ToString(dr["machine_type"]);
			strSerialNumber = Convert.ToString(dr["serial_number"]);
			strDimension = Convert.ToString(dr["dimension"]);
			strMaterial = Convert.ToString(dr["material"]);
			strCondition = Convert.ToString(dr["condition"]);
			strCostCentre = Convert.ToString(dr["cost_centre"]);
			strInstallationSite = Convert.ToString(dr["installation_site"]);
			strCertificateNumber = Convert.ToString(dr["certificate_number"]);
			strDescription = Convert.ToString(dr["description"]);

			// These assignments write the static unit fields, so loading one measurement changes
			// the units seen by all others.
			angleUnit = (SUnit.AngleUnit)Enum.Parse(typeof(SUnit.AngleUnit), Convert.ToString(dr["angle_unit"]), true);
			lengthUnit = (SUnit.LengthUnit)Enum.Parse(typeof(SUnit.LengthUnit), Convert.ToString(dr["length_unit"]), true);
			assessmentUnit = (SUnit.LengthUnit)Enum.Parse(typeof(SUnit.LengthUnit), Convert.ToString(dr["assessment_unit"]), true);

			dtDateTimeBegin = Convert.ToDateTime(dr["date_time_begin"]);
			dtDateTimeEnd = Convert.ToDateTime(dr["date_time_end"]);
			lngModificationTimeStamp = Convert.ToInt64(dr["modification_time_stamp"]);

			// A stored value of zero or less is replaced by the current local time in ticks.
			if (lngModificationTimeStamp <= 0)
			{
				lngModificationTimeStamp = DateTime.Now.Ticks;
			}

			strTemperatureBegin = Convert.ToString(dr["temperature_begin"]);
			strTemperatureEnd = Convert.ToString(dr["temperature_end"]);
			strTemperatureTopBegin = Convert.ToString(dr["temperature_top_begin"]);
			strTemperatureTopEnd = Convert.ToString(dr["temperature_top_end"]);
			strTemperatureBottomBegin = Convert.ToString(dr["temperature_bottom_begin"]);
			strTemperatureBottomEnd = Convert.ToString(dr["temperature_bottom_end"]);
			strHumidity = Convert.ToString(dr["humidity"]);
			strHumidityBegin = Convert.ToString(dr["humidity_begin"]);
			strHumidityEnd = Convert.ToString(dr["humidity_end"]);

			IsCompleted = Convert.ToBoolean(dr["is_completed"]);

			imgLayoutImage = (dr["layout_image"] == DBNull.Value) ? null : ByteArrayToImage((byte[])dr["layout_image"]);
			dblScatterLimit = Convert.ToDouble(dr["scatter_limit"]);

			Guid = Convert.ToString(dr["guid"]);

			strA1Label = Convert.ToString(dr["a1_label"]);
			strA2Label = Convert.ToString(dr["a2_label"]);
			strA3Label = Convert.ToString(dr["a3_label"]);
			strA4Label = Convert.ToString(dr["a4_label"]);
			strA5Label = Convert.ToString(dr["a5_label"]);
			strA6Label = Convert.ToString(dr["a6_label"]);
			strA7Label = Convert.ToString(dr["a7_label"]);
			strA8Label = Convert.ToString(dr["a8_label"]);
			strA9Label = Convert.ToString(dr["a9_label"]);

			strA1 = Convert.ToString(dr["a1"]);
			strA2 = Convert.ToString(dr["a2"]);
			strA3 = Convert.ToString(dr["a3"]);
			strA4 = Convert.ToString(dr["a4"]);
			strA5 = Convert.ToString(dr["a5"]);
			strA6 = Convert.ToString(dr["a6"]);
			strA7 = Convert.ToString(dr["a7"]);
			strA8 = Convert.ToString(dr["a8"]);
			strA9 = Convert.ToString(dr["a9"]);

			strSoftwareVersionCurrentMeasurement = Convert.ToString(dr["software_version_current_measurement"]);

			// Empty top and bottom temperatures take the begin and end values. For example, a row
			// with temperature_begin "20.1" and an empty temperature_top_begin loads both as
			// "20.1".
			if (strTemperatureTopBegin == "")
			{
				strTemperatureTopBegin = strTemperatureBegin;
			}
			if (strTemperatureBottomBegin == "")
			{
				strTemperatureBottomBegin = strTemperatureBegin;
			}
			if (strTemperatureTopEnd == "")
			{
				strTemperatureTopEnd = strTemperatureEnd;
			}
			if (strTemperatureBottomEnd == "")
			{
				strTemperatureBottomEnd = strTemperatureEnd;
			}

			// Humidity works the same way: with humidity "45" and empty humidity_begin and
			// humidity_end, both become "45".
			if (strHumidityBegin == "")
			{
				strHumidityBegin = strHumidity;
			}
			if (strHumidityEnd == "")
			{
				strHumidityEnd = strHumidity;
			}

			dr = null;

			// The order matters: LoadFigures queries by the ID read above, the bounds need the
			// loaded figures, and SetLengthUnit must run after loading so the new figures receive
			// the unit.
			LoadFigures();
			CalculateMeasurementBounds();
			SetLengthUnit(lengthUnit);
		}

		/// <summary>
		/// Selects only rows without a parent figure, ordered by figure_number, and builds each
		/// through CFigure.Create from its type and reference-line-position bytes. A null result is
		/// skipped, so the list can hold fewer figures than rows. Errors are traced and give false.
		/// </summary>
		private bool LoadFigures()
		{
			try
			{
				CTrace.TraceStartMethod();

				string sqlcmd = "SELECT * FROM measurement_figures ";
				sqlcmd += "WHERE measurement_figures.id_measurement = " + ID.ToString() + " ";
				sqlcmd += "AND measurement_figures.id_parent_figure IS NULL ORDER BY measurement_figures.figure_number";

				DataTable dtFigures = GetDatabaseData(sqlcmd, "figures");

				if (dtFigures == null)
				{
					return false;
				}

				foreach (DataRow dr in dtFigures.Rows)
				{
					byte bytFigureType = Convert.ToByte(dr["figure_type"]);
					enmReferenceLinePosition enmReferenceLinePosition = (enmReferenceLinePosition)Convert.ToByte(dr["reference_line_position"]);

					CFigure objFigure = CFigure.Create((enmFigureType)bytFigureType, this, dr, Connection, enmReferenceLinePosition);

					if (objFigure != null)
					{
						Figures.Add(objFigure);
					}
				}
				dtFigures.Dispose();
				dtFigures = null;

				return true;
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
				return false;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Writes the static unit, then forwards it to each top-level figure; errors are traced and
		/// swallowed.
		/// </summary>
		private void SetLengthUnit(SUnit.LengthUnit lengthUnit)
		{
			try
			{
				CMeasurement.lengthUnit = lengthUnit;

				foreach (CFigure figure in Figures)
				{
					figure.SetLengthUnit(lengthUnit);
				}
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
			}
		}

		/// <summary>
		/// With an ID, it opens a result set on that row and updates it in place; without one, it
		/// opens the table directly and inserts. Either way it finishes by reading the id of the
		/// current row. Any exception is traced and null returned, which Save treats as failure.
		/// </summary>
		private int? MeasurementAddDB()
		{
			SqlCeResultSet rs = null;
			byte[] arrFigure;
			try
			{
				CTrace.TraceStartMethod();

				//get the record
				if (ID != null)
				{
					// If the ID is set but no row matches, rs.HasRows is false and the insert
					// branch below runs instead.
					rs = GetSqlCeResultSet("SELECT * FROM measurements WHERE id = " + ID, CommandType.Text);
				}
				else
				{
					rs = GetSqlCeResultSet("measurements", CommandType.TableDirect);
				}

				// An import keeps the image it brought with it; every other save renders a fresh
				// thumbnail.
				arrFigure = MeasurementState == enmMeasurementState.Importing ? ImageToByteArray(LayoutImage) : GetMeasurementImage();

				if (rs.HasRows && ID != null)
				{
					rs.ReadFirst();

					rs.SetString(rs.GetOrdinal("name"), strName);

					// id_user is written only for a user with an ID; otherwise the stored value
					// stays as it was.
					if (objUser != null && objUser.Exists)
					{
						rs.SetInt32(rs.GetOrdinal("id_user"), objUser.ID.Value);
					}

					rs.SetString(rs.GetOrdinal("company"), strCompany);
					rs.SetString(rs.GetOrdinal("customer"), strCustomer);
					rs.SetString(rs.GetOrdinal("order_number"), strOrderNumber);
					rs.SetString(rs.GetOrdinal("machine_type"), strMachineType);
					rs.SetString(rs.GetOrdinal("serial_number"), strSerialNumber);
					rs.SetString(rs.GetOrdinal("dimension"), strDimension);
					rs.SetString(rs.GetOrdinal("material"), strMaterial);
					rs.SetString(rs.GetOrdinal("condition"), strCondition);
					rs.SetString(rs.GetOrdinal("cost_centre"), strCostCentre);
					rs.SetString(rs.GetOrdinal("installation_site"), strInstallationSite);
					rs.SetString(rs.GetOrdinal("certificate_number"), strCertificateNumber);
					rs.SetString(rs.GetOrdinal("description"), strDescription);

					rs.SetString(rs.GetOrdinal("angle_unit"), angleUnit.ToString());
					rs.SetString(rs.GetOrdinal("length_unit"), lengthUnit.ToString());
					rs.SetString(rs.GetOrdinal("assessment_unit"), assessmentUnit.ToString());

					rs.SetDateTime(rs.GetOrdinal("date_time_begin"), DateTimeBegin);
					rs.SetDateTime(rs.GetOrdinal("date_time_end"), DateTimeEnd);
					rs.SetInt64(rs.GetOrdinal("modification_time_stamp"), lngModificationTimeStamp);

					rs.SetString(rs.GetOrdinal("temperature_begin"), strTemperatureBegin);
					rs.SetString(rs.GetOrdinal("temperature_end"), strTemperatureEnd);
					rs.SetString(rs.GetOrdinal("temperature_top_begin"), strTemperatureTopBegin);
					rs.SetString(rs.GetOrdinal("temperature_top_end"), strTemperatureTopEnd);
					rs.SetString(rs.GetOrdinal("temperature_bottom_begin"), strTemperatureBottomBegin);
					rs.SetString(rs.GetOrdinal("temperature_bottom_end"), strTemperatureBottomEnd);
					rs.SetString(rs.GetOrdinal("humidity"), strHumidity);
					rs.SetString(rs.GetOrdinal("humidity_begin"), strHumidityBegin);
					rs.SetString(rs.GetOrdinal("humidity_end"), strHumidityEnd);
					rs.SetBoolean(rs.GetOrdinal("is_completed"), IsCompleted);

					// A null image is written with length zero.
					rs.SetBytes(rs.GetOrdinal("layout_image"), 0, arrFigure, 0, (arrFigure == null) ? 0 : arrFigure.Length);
					rs.SetDouble(rs.GetOrdinal("scatter_limit"), dblScatterLimit);
					// Any error while writing the guid is swallowed, so the remaining columns are
					// still written.
					try
					{
						if (Guid != null)
						{
							rs.SetString(rs.GetOrdinal("guid"), Guid);
						}
					}
					catch
					{
						//do nothing
					}
					rs.SetString(rs.GetOrdinal("a1_label"), strA1Label);
					rs.SetString(rs.GetOrdinal("a2_label"), strA2Label);
					rs.SetString(rs.GetOrdinal("a3_label"), strA3Label);
					rs.SetString(rs.GetOrdinal("a4_label"), strA4Label);
					rs.SetString(rs.GetOrdinal("a5_label"), strA5Label);
					rs.SetString(rs.GetOrdinal("a6_label"), strA6Label);
					rs.SetString(rs.GetOrdinal("a7_label"), strA7Label);
					rs.SetString(rs.GetOrdinal("a8_label"), strA8Label);
					rs.SetString(rs.GetOrdinal("a9_label"), strA9Label);

					rs.SetString(rs.GetOrdinal("a1"), strA1);
					rs.SetString(rs.GetOrdinal("a2"), strA2);
					rs.SetString(rs.GetOrdinal("a3"), strA3);
					rs.SetString(rs.GetOrdinal("a4"), strA4);
					rs.SetString(rs.GetOrdinal("a5"), strA5);
					rs.SetString(rs.GetOrdinal("a6"), strA6);
					rs.SetString(rs.GetOrdinal("a7"), strA7);
					rs.SetString(rs.GetOrdinal("a8"), strA8);
					rs.SetString(rs.GetOrdinal("a9"), strA9);

					rs.SetString(rs.GetOrdinal("software_version_current_measurement"), strSoftwareVersionCurrentMeasurement);
				}
				else
				{
					// In the insert branch the timestamp is refreshed to UTC ticks and kept in the
					// field as well as in the record.
					SqlCeUpdatableRecord record = rs.CreateRecord();

					record["name"] = strName;
					// With no user object, id_user is null.
					record["id_user"] = (objUser == null) ? (int?)null : objUser.ID;
					record["company"] = strCompany;
					record["customer"] = strCustomer;
					record["order_number"] = strOrderNumber;
					record["machine_type"] = strMachineType;
					record["serial_number"] = strSerialNumber;
					record["dimension"] = strDimension;
					record["material"] = strMaterial;
					record["condition"] = strCondition;
					record["cost_centre"] = strCostCentre;
					record["installation_site"] = strInstallationSite;
					record["certificate_number"] = strCertificateNumber;
					record["description"] = strDescription;

					record["angle_unit"] = angleUnit.ToString();
					record["length_unit"] = lengthUnit.ToString();
					record["assessment_unit"] = assessmentUnit.ToString();

					record["date_time_begin"] = DateTimeBegin;
					record["date_time_end"] = DateTimeEnd;
					record["modification_time_stamp"] = lngModificationTimeStamp = DateTime.UtcNow.Ticks;

					record["temperature_begin"] = strTemperatureBegin;
					record["temperature_end"] = strTemperatureEnd;
					record["temperature_top_begin"] = strTemperatureTopBegin;
					record["temperature_top_end"] = strTemperatureTopEnd;
					record["temperature_bottom_begin"] = strTemperatureBottomBegin;
					record["temperature_bottom_end"] = strTemperatureBottomEnd;
					record["humidity"] = strHumidity;
					record["humidity_begin"] = strHumidityBegin;
					record["humidity_end"] = strHumidityEnd;
					record["is_completed"] = IsCompleted;

					record["layout_image"] = arrFigure;
					record["scatter_limit"] = dblScatterLimit;

					if (Guid != null)
					{
						record["guid"] = Guid;
					}
					record["a1_label"] = strA1Label;
					record["a2_label"] = strA2Label;
					record["a3_label"] = strA3Label;
					record["a4_label"] = strA4Label;
					record["a5_label"] = strA5Label;
					record["a6_label"] = strA6Label;
					record["a7_label"] = strA7Label;
					record["a8_label"] = strA8Label;
					record["a9_label"] = strA9Label;

					record["a1"] = strA1;
					record["a2"] = strA2;
					record["a3"] = strA3;
					record["a4"] = strA4;
					record["a5"] = strA5;
					record["a6"] = strA6;
					record["a7"] = strA7;
					record["a8"] = strA8;
					record["a9"] = strA9;

					record["software_version_current_measurement"] = strSoftwareVersionCurrentMeasurement;

					// PositionOnInsertedRow leaves the cursor on the inserted row, so rs["id"] below
					// reads its generated id.
					rs.Insert(record, DbInsertOptions.PositionOnInsertedRow);
				}

				// Update commits the pending changes to the row before its id is read.
				rs.Update();
				ID = Convert.ToInt32(rs["id"]);

				rs.Close();
				rs.Dispose();
				rs = null;

				return ID;
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
				return null;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Non-templates return true without touching the table. For templates, both branches
		/// delete any existing link row for this measurement and insert one new row, so exactly one
		/// link remains. Only the insert's result decides the return value.
		/// </summary>
		private bool InsertIntoMeasurementTemplates(int intMeasurementID)
		{
			try
			{
				if (IsTemplate == false)
				{
					return true;
				}

				CTrace.TraceStartMethod(intMeasurementID);

				int? intIDDB = GetScalarInt("SELECT id_measurement FROM measurement_templates WHERE id_measurement = " + intMeasurementID);

				if (intIDDB == null)
				{
					//insert the template information
					string strSql = "DELETE FROM measurement_templates WHERE id_measurement = " + intMeasurementID;

					// The delete's result is ignored; when no link exists it simply removes
					// nothing.
					ExecuteNonQuery(strSql);
					strSql = "INSERT measurement_templates (id_measurement) VALUES (" + intMeasurementID + ")";

					return ExecuteNonQuery(strSql);
				}
				else
				{
					//delete the old information first
					string strSql = "DELETE FROM measurement_templates WHERE id_measurement = " + intMeasurementID;

					ExecuteNonQuery(strSql);

					//insert new information
					strSql = "INSERT measurement_templates (id_measurement) VALUES (" + intMeasurementID + ")";

					return ExecuteNonQuery(strSql);
				}
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
				return false;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// The left join keeps measurements without a template link and gives them a null
		/// id_measurement, which InitObjectData uses for IsTemplate. A null GUID is replaced by a
		/// new random one so the parameter always has a value; the GUID is referenced only when no
		/// ID is given.
		/// </summary>
		private DataTable MeasurementGetDB(int? intID, string strGuid)
		{
			try
			{
				CTrace.TraceStartMethod(intID, strGuid);

				strGuid = (strGuid == null) ? System.Guid.NewGuid().ToString() : strGuid;

				// Create the Command and Parameter objects.
				SqlCeParameter paramId = new SqlCeParameter("@id", SqlDbType.Int);
				// Both parameters are always passed; the ID branch writes the number into the
				// command text, and the GUID branch uses @giud.
				paramId.Value = intID;

				SqlCeParameter paramGuid = new SqlCeParameter("@giud", SqlDbType.NVarChar);
				paramGuid.Value = strGuid;

				List<SqlCeParameter> lstParams = new List<SqlCeParameter>() { paramId, paramGuid };

				string sqlcmd = "SELECT * FROM measurements ";
				sqlcmd += "LEFT JOIN measurement_templates ON measurements.id = measurement_templates.id_measurement ";

				if (intID != null)
				{
					sqlcmd += "WHERE id =" + intID;
				}
				else
				{
					sqlcmd += "WHERE guid=@giud";
				}

				return GetDatabaseData(sqlcmd, lstParams, "measurements");
			}
			catch (System.Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
				return null;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		#endregion

		/// <summary>
		/// This method is not in use yet
		/// </summary>
		private bool HasIntersectingFigures()
		{
			foreach (CFigure figure in lstFigures)
			{
				foreach (CFigure subFigure in lstFigures)
				{
					RectangleF rc1 = new RectangleF((float)figure.ObjectLocation.X, (float)figure.ObjectLocation.Y, (float)figure.FigureSize.Length, (float)figure.FigureSize.Width);
					RectangleF rc2 = new RectangleF((float)subFigure.ObjectLocation.X, (float)subFigure.ObjectLocation.Y, (float)subFigure.FigureSize.Length, (float)subFigure.FigureSize.Width);

					if (rc1.IntersectsWith(rc2) && subFigure != figure)
					{
						MessageBox.Show("Figure is intersecting with another figure");
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Templates always pass. Every other measurement needs a user with an ID and a non-blank
		/// name. Company, customer, order number, machine type and serial number are required only
		/// when the matching Config.MeasurementDescription flag makes them compulsory. Each value
		/// is trimmed first, so whitespace-only text counts as empty.
		/// </summary>
		private bool IsMeasurementDescriptionOK()
		{
			try
			{
				if (IsTemplate == true)
				{
					// für templates wird KEINE komplette beschreibung gefordert
					return true;
				}

				CTrace.TraceStartMethod();

				// alle wichtigen eigenschaften überprüfen

				if (!User.ID.HasValue)
				{
					// The User getter replaces a null user with an empty CUser, so a measurement
					// without a loaded user fails here, and Save then opens the description
					// dialog.
					return false;
				}

				if (Name.Trim() == "")
				{
					return false;
				}

				// With &, both sides are evaluated, but the outcome is the same as with &&: the
				// check fails only when the field is blank and the flag demands it.
				if (Company.Trim() == "" & Config.MeasurementDescription.IsCompanyInputCompulsory == true)
				{
					return false;
				}

				if (Customer.Trim() == "" & Config.MeasurementDescription.IsCustomerInputCompulsory == true)
				{
					return false;
				}

				if (OrderNumber.Trim() == "" & Config.MeasurementDescription.IsOrderNumberInputCompulsory == true)
				{
					return false;
				}

				if (MachineType.Trim() == "" & Config.MeasurementDescription.IsMachineTypeInputCompulsory == true)
				{
					return false;
				}

				if (SerialNumber.Trim() == "" & Config.MeasurementDescription.IsSerialNumberInputCompulsory == true)
				{
					return false;
				}

				return true;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// Only figures that are currently focused get their focus, selection and reference flags
		/// cleared, while all connection measurements lose focus. A top-level figure becomes
		/// focused and selected. A child becomes sub-focused and selected while its parent is
		/// focused but not selected, so SelectedFigure can return the child. In both cases the
		/// reference flag follows CanChangeReference of the top-level figure.
		/// </summary>
		public void FocusFigure(CFigure objFigure)
		{
			CTrace.TraceStartMethod(objFigure);

			//focus this figure and unfocus all the other
			foreach (CFigure figure in Figures.FindAll(f => f.IsFocused))
			{
				figure.IsFocused = figure.IsSubFocused = figure.IsSelected = figure.IsReferenceFigure = false;
			}

			foreach (CConnectionMeasurement connection in AllFigures.SelectMany(f => f.ConnectionMeasurements).ToList())
			{
				connection.IsFocused = false;
			}

			if (objFigure.ParentFigure == null)
			{
				objFigure.IsFocused = true;
				objFigure.IsSelected = true;

				if (objFigure.CanChangeReference)
				{
					objFigure.IsReferenceFigure = true;
				}
			}
			else
			{
				// Siblings are cleared first so that only one child of this parent stays
				// sub-focused, selected and reference.
				foreach (CFigure subFigure in objFigure.ParentFigure.ChildFigures)
				{
					subFigure.IsSubFocused = subFigure.IsSelected = subFigure.IsReferenceFigure = false;
				}

				objFigure.ParentFigure.IsFocused = true;
				objFigure.ParentFigure.IsSelected = false;

				objFigure.IsSubFocused = true;
				objFigure.IsSelected = true;

				if (objFigure.ParentFigure.CanChangeReference)
				{
					objFigure.IsReferenceFigure = true;
				}
			}

			CTrace.TraceEndMethod();
		}

		/// <summary>
		/// Clears focus and selection on every figure, including children, so GetSelectedFigure
		/// falls through to the selected connection measurement. The other connection measurements
		/// lose focus but keep their IsSelected flag.
		/// </summary>
		public void FocusConnectionMeasurement(CConnectionMeasurement objConnectionMeasurement)
		{
			foreach (CFigure figure in AllFigures)
			{
				figure.IsFocused = false;
				figure.IsSelected = false;
			}

			foreach (CConnectionMeasurement connection in AllConnectionMeasurements)
			{
				connection.IsFocused = false;
			}

			objConnectionMeasurement.IsFocused = true;
			objConnectionMeasurement.IsSelected = true;
		}

		/// <summary>
		/// The scope is all top-level figures when MeasureAllFigures is set, otherwise just
		/// SelectedFigure. For each figure in scope, children first inherit the devices they lack
		/// from the parent, then the figure and its children are validated and any errors are shown
		/// in one warning. Further checks ask the user to confirm risky settings, and answering No
		/// returns false. Exceptions are traced and also give false.
		/// </summary>
		public bool CheckMeasurementParameters()
		{
			try
			{
				CTrace.TraceStartMethod();

				List<CFigure> figureLisInScope = Config.GeneralSettings.MeasureAllFigures ? lstFigures : (SelectedFigure == null ? new List<CFigure>() : new List<CFigure>() { SelectedFigure });

				List<double> nonAbsoluteLineSteps = new List<double>();
				List<double> nonAbsoluteTwistLineSteps = new List<double>();

				foreach (CFigure figure in figureLisInScope)
				{
					// Without MeasureAllFigures, the single figure in scope is checked only if it
					// is focused; a selected but unfocused figure is skipped.
					if (figure.IsFocused || Config.GeneralSettings.MeasureAllFigures)
					{
						// Errors are collected per top-level figure, so the warning lists only
						// that figure and its children.
						string strError = "";

						CParameterValidator objParameterValidator = new CParameterValidator(figure);

						if (!objParameterValidator.Validate())
						{
							strError = strError + figure.FigureName + ":\n" + objParameterValidator.Error + "\n\n";
						}

						foreach (CFigure subFigure in figure.ChildFigures)
						{
							// Each device slot left null on a child is filled from its parent
							// before validation, so this check also changes the child figures.
							// Connection figures do not inherit the Y measurement device.
							if (subFigure.MeasurementDeviceX == null)
							{
								subFigure.MeasurementDeviceX = subFigure.ParentFigure.MeasurementDeviceX;
							}
							if (subFigure.MeasurementDeviceY == null && subFigure.IsConnectionFigure == false)
							{
								subFigure.MeasurementDeviceY = subFigure.ParentFigure.MeasurementDeviceY;
							}
							if (subFigure.MeasurementDeviceZ == null)
							{
								subFigure.MeasurementDeviceZ = subFigure.ParentFigure.MeasurementDeviceZ;
							}
							if (subFigure.MeasurementDeviceDiagonal == null)
							{
								subFigure.MeasurementDeviceDiagonal = subFigure.ParentFigure.MeasurementDeviceDiagonal;
							}
							if (subFigure.MeasurementDeviceYaw == null)
							{
								subFigure.MeasurementDeviceYaw = subFigure.ParentFigure.MeasurementDeviceYaw;
							}
							if (subFigure.ReferenceDeviceX == null)
							{
								subFigure.ReferenceDeviceX = subFigure.ParentFigure.ReferenceDeviceX;
							}
							if (subFigure.ReferenceDeviceY == null)
							{
								subFigure.ReferenceDeviceY = subFigure.ParentFigure.ReferenceDeviceY;
							}
							if (subFigure.ReferenceDeviceZ == null)
							{
								subFigure.ReferenceDeviceZ = subFigure.ParentFigure.ReferenceDeviceZ;
							}
							if (subFigure.ReferenceDeviceDiagonal == null)
							{
								subFigure.ReferenceDeviceDiagonal = subFigure.ParentFigure.ReferenceDeviceDiagonal;
							}
							if (subFigure.MeasurementDeviceX_F1 == null)
							{
								subFigure.MeasurementDeviceX_F1 = subFigure.ParentFigure.MeasurementDeviceX_F1;
							}
							if (subFigure.MeasurementDeviceX_F2 == null)
							{
								subFigure.MeasurementDeviceX_F2 = subFigure.ParentFigure.MeasurementDeviceX_F2;
							}
							if (subFigure.ReferenceDeviceX_F1 == null)
							{
								subFigure.ReferenceDeviceX_F1 = subFigure.ParentFigure.ReferenceDeviceX_F1;
							}
							if (subFigure.ReferenceDeviceX_F2 == null)
							{
								subFigure.ReferenceDeviceX_F2 = subFigure.ParentFigure.ReferenceDeviceX_F2;
							}

							objParameterValidator = new CParameterValidator(subFigure);

							if (!objParameterValidator.Validate())
							{
								strError = strError + subFigure.FigureName + ":\n" + objParameterValidator.Error + "\n\n";
							}
						}

						// Returns on the first top-level figure with errors, so later figures are
						// neither validated nor asked about.
						if (strError != "")
						{
							strError = Translation.msg_measurement_can_not_be_started_for_the_following_reasons + "\n\n" + strError;
							MessageBox.Show(objParentForm, strError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

							return false;
						}

						// Degree-minute-second angles are refused together with terminal input.
						// Yes sets the global Config angle unit to Degree and calls
						// Devices.Config.Save; the static AngleUnit of CMeasurement is not changed
						// here.
						if (AngleUnit == SUnit.AngleUnit.DegreeMinuteSecond)
						{
							if (figure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput || figure.FigureDevices.Find(p => p.Device.MeasurementDeviceType == Devices.enmMeasurementDeviceType.TerminalInput) != null)
							{
								string strMessage = Translation.msg_measurement_with_angle_unit_dms_cannot_be_performed_with_terminal_input + "\n\r";

								if ((MessageBox.Show(objParentForm, strMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No))
								{
									return false;
								}
								else
								{
									//user confirmed to change angle unit
									Config.GeneralSettings.AngleUnit = SUnit.AngleUnit.Degree;
									//save the setting to database
									Devices.Config.Save();
								}
							}
						}

						//The cases below are not allowed, but the first case takes precedence
						if (figure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput && figure.IsAbsolute)
						{
							// The first branch handles terminal input on an absolute figure. The
							// else branch is skipped only for a GuidewayVerticalOneAboveOther
							// figure whose Y measurement device is terminal input, and
							// MeasurementDeviceY is read only for that base figure. Otherwise, an
							// absolute figure with terminal-input measurement devices other than
							// one named "Laser" prompts the user.
							if (MessageBox.Show(Form.ActiveForm, Translation.msg_set_measurement_devices_to_absolute_measurement_only_possible_without_reference, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
							{
								return false;
							}
						}
						else if (figure.BaseFigure != enmBaseFigures.GuidewayVerticalOneAboveOther || figure.MeasurementDeviceY.MeasurementDeviceType != Devices.enmMeasurementDeviceType.TerminalInput)
						{
							//case 1: no connection figure
							//case 2: connection figure with 2 main figures, the first figure is measured with device
							if (figure.FigureDevices.Where(p => p.Device.MeasurementDeviceType == Devices.enmMeasurementDeviceType.TerminalInput && p.IsMeasurementDevice == true && p.Device.Name != "Laser").Count() > 0 && figure.IsAbsolute)
							{
								if (MessageBox.Show(Form.ActiveForm, Translation.msg_set_terminal_input_devices_to_absolute, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
								{
									return false;
								}
							}
						}
						// For each non-absolute figure and its children, the step distance of the
						// first Line and of the first TwistLine is recorded. FirstOrDefault gives
						// 0 when a figure has no such line, and that 0 counts as a value of its
						// own.
						if (!figure.IsAbsolute)
						{
							nonAbsoluteLineSteps.Add(figure.Lines.Where(p => p.LineType == enmLineType.Line).Select(p => p.StepDistance).FirstOrDefault());
							nonAbsoluteTwistLineSteps.Add(figure.Lines.Where(p => p.LineType == enmLineType.TwistLine).Select(p => p.StepDistance).FirstOrDefault());

							foreach (CFigure subFigure in figure.ChildFigures)
							{
								nonAbsoluteLineSteps.Add(subFigure.Lines.Where(p => p.LineType == enmLineType.Line).Select(p => p.StepDistance).FirstOrDefault());
								nonAbsoluteTwistLineSteps.Add(subFigure.Lines.Where(p => p.LineType == enmLineType.TwistLine).Select(p => p.StepDistance).FirstOrDefault());
							}
						}
					}
				}

				// Example: one figure with line step 100 and twist step 100, and a second with
				// line step 50 and no twist line, give distinct line steps {100, 50} and twist
				// steps {100, 0}, so both counts exceed one.
				List<double> nonAbsoluteLineStepsUnique = nonAbsoluteLineSteps.Distinct().ToList();
				List<double> nonAbsoluteTwistLineStepsUnique = nonAbsoluteTwistLineSteps.Distinct().ToList();

				// The question about differing step distances is asked only for these first-figure
				// base types and only when at least one figure in scope measures twist.
				// FirstFigure must exist here.
				if (FirstFigure.BaseFigure == enmBaseFigures.MeasuringBeamBessel || FirstFigure.BaseFigure == enmBaseFigures.MeasuringBeamFixedSupportPoints
					|| FirstFigure.BaseFigure == enmBaseFigures.ParallelsWithTwistTwoLines || FirstFigure.BaseFigure == enmBaseFigures.ParallelsWithTwistThreeLines
					|| FirstFigure.BaseFigure == enmBaseFigures.ParallelsWithTwistFourLines || FirstFigure.BaseFigure == enmBaseFigures.ParallelsWithTwist2dTwoLines
					|| FirstFigure.BaseFigure == enmBaseFigures.ParallelsWithTwist2dThreeLines || FirstFigure.BaseFigure == enmBaseFigures.ParallelsWithTwist2dFourLines)
				{
					if ((nonAbsoluteLineStepsUnique.Count > 1 || nonAbsoluteTwistLineStepsUnique.Count > 1)
						&& figureLisInScope.Where(p => p.MeasureTwist == true).Count() > 0
						&& MessageBox.Show(Form.ActiveForm, Translation.msg_measurement_in_relative_mode_only_possible_if_no_change_of_basis, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
				return false;
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}

		/// <summary>
		/// This resets only the selected figure, if one is selected.
		/// </summary>
		private void ResetMeasurement()
		{
			CFigure objSelectedFigure = SelectedFigure;
			if (objSelectedFigure != null)
			{
				objSelectedFigure.ResetMeasurement();
			}
			IsCompleted = false;
			IsMeasuring = false;
		}

		/// <summary>
		/// Calls the prompting Save and raises MeasurementClosed even when the user declined or the
		/// save failed.
		/// </summary>
		public void CloseMeasurement()
		{
			Save();

			if (MeasurementClosed != null)
			{
				MeasurementClosed(this, this);
			}
		}

		/// <summary>
		/// Runs for every figure added after construction: the new figure becomes the focused one,
		/// its repaint events are forwarded, and the first/last flags are recomputed across the
		/// list. For example, after adding a third figure, only index 0 is first and only index 2
		/// is last.
		/// </summary>
		private void AttachFigureEvents(CFigure objFigure)
		{
			CTrace.TraceStartMethod(objFigure);

			FocusFigure(objFigure);
			objFigure.RepaintLayoutControls += new EventHandler(objFigure_RepaintLayoutControls);

			//Update FirstFigure and LastFigure
			foreach (CFigure figure in Figures)
			{
				figure.IsFirstFigure = Figures.IndexOf(figure) == 0;
				figure.IsLastFigure = Figures.IndexOf(figure) == Figures.Count - 1;
			}

			CTrace.TraceEndMethod();
		}

		/// <summary>
		/// Takes the smallest X, Y and Z of the top-level figures' ObjectLocation separately, so
		/// the point need not belong to any single figure. With no figures it returns the origin
		/// and leaves the cached location unchanged.
		/// </summary>
		public CPoint3D CalculateMeasurementLocation()
		{
			if (lstFigures.Count == 0)
			{
				return new CPoint3D(0, 0, 0);
			}
			else
			{
				double locx, locy, locz;

				locx = Figures.Min((f => (f.ObjectLocation.X)));
				locy = Figures.Min((f => (f.ObjectLocation.Y)));
				locz = Figures.Min((f => (f.ObjectLocation.Z)));

				ptMeasurementLocation = new CPoint3D(locx, locy, locz);

				return ptMeasurementLocation;
			}
		}

		/// <summary>
		/// Length maps to X, Width to Y and Height to Z. For example, figures at X 0 with length
		/// 1000 and at X 200 with length 1500 give a width of 1700 − 0 = 1700. With no figures it
		/// returns a zero size without touching the cache.
		/// </summary>
		public CSize3D CalculateMeasurementSize()
		{
			if (lstFigures.Count == 0)
			{
				return new CSize3D(0, 0, 0);
			}
			else
			{
				double width, height, depth, maxLocX, minLocX, maxLocY, minLocY, maxLocZ, minLocZ;

				maxLocX = Figures.Max(f => f.FigureSize.Length + f.ObjectLocation.X);
				minLocX = Figures.Min(f => f.ObjectLocation.X);
				width = Math.Abs(maxLocX - minLocX);

				maxLocY = Figures.Max(f => f.FigureSize.Width + f.ObjectLocation.Y);
				minLocY = Figures.Min(f => f.ObjectLocation.Y);
				height = Math.Abs(maxLocY - minLocY);

				maxLocZ = Figures.Max(f => f.FigureSize.Height + f.ObjectLocation.Z);
				minLocZ = Figures.Min(f => f.ObjectLocation.Z);
				depth = Math.Abs(maxLocZ - minLocZ);

				szMeasurementSize = new CSize3D(width, height, depth);

				return szMeasurementSize;
			}
		}

		/// <summary>
		/// Uses each figure's FigureBounds and clamps each minimum to at most zero, so the origin
		/// always lies inside. For example, bounds spanning X 100 to 600 give location X 0 and
		/// width 600. An empty list or an exception returns a zero rectangle and keeps the previous
		/// cache.
		/// </summary>
		public CRectangle3D CalculateMeasurementBounds()
		{
			if (lstFigures.Count == 0)
			{
				return new CRectangle3D(new CPoint3D(0, 0, 0), new CSize3D(0, 0, 0));
			}
			else
			{
				try
				{
					double minLocX, minLocY, minLocZ;

					minLocX = Figures.Min(figure => figure.FigureBounds.Location.X);
					minLocY = Figures.Min(figure => figure.FigureBounds.Location.Y);
					minLocZ = Figures.Min(figure => figure.FigureBounds.Location.Z);

					minLocX = minLocX > 0 ? 0 : minLocX;
					minLocY = minLocY > 0 ? 0 : minLocY;
					minLocZ = minLocZ > 0 ? 0 : minLocZ;

					CPoint3D ptLocation = new CPoint3D(minLocX, minLocY, minLocZ);

					double width, height, depth, maxX;

					maxX = Figures.Max(figure => figure.FigureBounds.Size.Length + figure.FigureBounds.Location.X);

					width = Math.Abs(maxX - minLocX);

					double maxY;

					maxY = Figures.Max(figure => figure.FigureBounds.Size.Width + figure.FigureBounds.Location.Y);

					height = Math.Abs(maxY - minLocY);

					double maxZ;

					maxZ = Figures.Max(figure => figure.FigureBounds.Size.Height + figure.FigureBounds.Location.Z);

					depth = Math.Abs(maxZ - minLocZ);
					CSize3D szSize = new CSize3D(width, height, depth);

					rcMeasurementBounds = new CRectangle3D(ptLocation, szSize);

					return rcMeasurementBounds;
				}
				catch (Exception ex)
				{
					ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
					CTrace.TraceException(this, ee);

					return new CRectangle3D(new CPoint3D(0, 0, 0), new CSize3D(0, 0, 0));
				}
			}
		}

		/// <summary>
		/// Asks each figure for distinct points.
		/// </summary>
		public List<CPoint3DEx> GetPoints()
		{
			return GetPoints(true);
		}

		/// <summary>
		/// The distinct flag goes to each figure; the per-figure lists are concatenated without any
		/// filtering across figures.
		/// </summary>
		public List<CPoint3DEx> GetPoints(bool blnDistinct)
		{
			List<CPoint3DEx> result = new List<CPoint3DEx>();

			foreach (CFigure objFigure in lstFigures)
			{
				result.AddRange(objFigure.GetPoints(blnDistinct));
			}

			return result;
		}

		/// <summary>
		/// Positive and negative directions of one axis both take the largest coordinate, and the
		/// first point with that value wins a tie. Directions outside the six axis cases give null,
		/// and with no points Enumerable.Max throws.
		/// </summary>
		public CPoint3DEx GetMaxPoint(enmMeasurementDirection inclinationDirection)
		{
			List<CPoint3DEx> lstPoints = GetPoints();
			CPoint3DEx objResult = null;
			double max;

			switch (inclinationDirection)
			{
				case enmMeasurementDirection.PosX:
				case enmMeasurementDirection.NegX:

					max = lstPoints.Max(pt => pt.X);
					objResult = lstPoints.FirstOrDefault(pt => pt.X == max);

					break;
				case enmMeasurementDirection.PosY:
				case enmMeasurementDirection.NegY:
					max = lstPoints.Max(pt => pt.Y);
					objResult = lstPoints.FirstOrDefault(pt => pt.Y == max);

					break;
				case enmMeasurementDirection.PosZ:
				case enmMeasurementDirection.NegZ:
					max = lstPoints.Max(pt => pt.Z);
					objResult = lstPoints.FirstOrDefault(pt => pt.Z == max);

					break;
			}

			return objResult;
		}

		/// <summary>
		/// All the figures are rotaed first. Height of the max inclien line is calculated
		/// on the rotated coordinates. Sometimes the point on which the figure was rotated 
		/// will not be on the edge.
		/// </summary>
		public double GetMaxHeight(enmMeasurementDirection inclinationDirection)
		{
			List<CLine> lstLines = lstFigures.SelectMany(f => f.Lines).ToList().FindAll(line => line.InclinationDirection == inclinationDirection);
			if (lstLines.Count == 0)
			{
				return 0;
			}
			else
			{
				double max = 0;

				switch (inclinationDirection)
				{
					case enmMeasurementDirection.PosX:
					case enmMeasurementDirection.NegX:
						max = lstLines.SelectMany(line => line.Steps).Max(step => Math.Max(step.Point1.Height.X, step.Point2.Height.X));
						break;
					case enmMeasurementDirection.PosY:
					case enmMeasurementDirection.NegY:
						max = lstLines.SelectMany(line => line.Steps).Max(step => Math.Max(step.Point1.Height.Y, step.Point2.Height.Y));
						break;
					case enmMeasurementDirection.PosZ:
					case enmMeasurementDirection.NegZ:
						max = lstLines.SelectMany(line => line.Steps).Max(step => Math.Max(step.Point1.Height.Z, step.Point2.Height.Z));
						break;
					// Reached only for a direction outside the six axis cases; it takes the
					// largest of the three axis maxima.
					default:
						double maxX = lstLines.SelectMany(line => line.Steps).Max(step => Math.Max(step.Point1.Height.X, step.Point2.Height.X));
						double maxY = lstLines.SelectMany(line => line.Steps).Max(step => Math.Max(step.Point1.Height.Y, step.Point2.Height.Y));
						double maxZ = lstLines.SelectMany(line => line.Steps).Max(step => Math.Max(step.Point1.Height.Z, step.Point2.Height.Z));
						max = (new List<double>() { maxX, maxY, maxZ }).Max();
						break;
				}
				return max;
			}
		}

		/// <summary>
		/// Recalculates under the method already set.
		/// </summary>
		public void RefreshAssessment()
		{
			switch (assessmentMethod)
			{
				case enmAssessmentMethod.Absolute:
					ToAbsolutAssessment(true);
					break;
				case enmAssessmentMethod.Endpoint:
					ToEndPointAssessment();
					break;
				case enmAssessmentMethod.ISO1101:
					ToIso1101Assessment();
					break;
				case enmAssessmentMethod.LinearRegression:
					ToLinearRegressionAssessment();
					break;
				case enmAssessmentMethod.Averaged:
					ToAveragedAssessment();
					break;
			}
		}

		/// <summary>
		/// Both values are stored in the fields directly, so the mode is not pushed to the figures
		/// as the AssessmentMode setter would do, and no extra refresh runs before the chosen
		/// calculation.
		/// </summary>
		public CMeasurement ToAssessment(enmAssessmentMethod assessmentMethod, enmAssessmentMode assessmentMode)
		{
			this.assessmentMethod = assessmentMethod;
			this.assessmentMode = assessmentMode;

			switch (assessmentMethod)
			{
				case enmAssessmentMethod.Absolute:
					ToAbsolutAssessment();
					break;

				case enmAssessmentMethod.Endpoint:
					ToEndPointAssessment();
					break;

				case enmAssessmentMethod.LinearRegression:
					ToLinearRegressionAssessment();
					break;

				case enmAssessmentMethod.ISO1101:
					ToIso1101Assessment();
					break;

				case enmAssessmentMethod.Averaged:
					ToAveragedAssessment();
					break;
			}

			return this;
		}

		public CMeasurement ToAbsolutAssessment()
		{
			return ToAbsolutAssessment(true);
		}
		/// <summary>
		/// The repaint event always fires, but AssessmentChanged fires only when blnUpdateControls
		/// is true and a handler is attached.
		/// </summary>
		public CMeasurement ToAbsolutAssessment(bool blnUpdateControls)
		{
			assessmentMethod = enmAssessmentMethod.Absolute;

			CalculateAssessments(assessmentMethod);
			CalculateMeasurementBounds();
			OnRepaintLayoutControls(this, new EventArgs());

			if (AssessmentChanged != null & blnUpdateControls == true)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		/// <summary>
		/// Endpoint, linear regression, averaged and ISO 1101 follow the same sequence as the
		/// absolute assessment and always raise AssessmentChanged when a handler is attached.
		/// </summary>
		public CMeasurement ToEndPointAssessment()
		{
			assessmentMethod = enmAssessmentMethod.Endpoint;

			CalculateAssessments(assessmentMethod);
			CalculateMeasurementBounds();
			OnRepaintLayoutControls(this, new EventArgs());

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		public CMeasurement ToLinearRegressionAssessment()
		{
			assessmentMethod = enmAssessmentMethod.LinearRegression;

			CalculateAssessments(assessmentMethod);
			CalculateMeasurementBounds();
			OnRepaintLayoutControls(this, new EventArgs());

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		public CMeasurement ToAveragedAssessment()
		{
			assessmentMethod = enmAssessmentMethod.Averaged;

			CalculateAssessments(assessmentMethod);
			CalculateMeasurementBounds();
			OnRepaintLayoutControls(this, new EventArgs());

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		public CMeasurement ToIso1101Assessment()
		{
			assessmentMethod = enmAssessmentMethod.ISO1101;

			CalculateAssessments(assessmentMethod);
			CalculateMeasurementBounds();
			OnRepaintLayoutControls(this, new EventArgs());

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		/// <summary>
		/// For each top-level figure, the variants without the reference and with only the
		/// reference take the parent's mode and are recalculated first. The figure itself is
		/// recalculated here only when ShowResultWithReference is set, with
		/// IsCalculatingAssessmentsMainFigure true on it and its children just for that call.
		/// Finally, a merged first figure gets a manual fit over all its lines with empty
		/// selections.
		/// </summary>
		private void CalculateAssessments(enmAssessmentMethod assessmentMethod)
		{
			foreach (CFigure figure in lstFigures)
			{
				if (figure.WithoutRefFigure != null)
				{
					figure.WithoutRefFigure.AssessmentMode = figure.AssessmentMode;
					figure.WithoutRefFigure.CalculateAssessments(assessmentMethod);
				}
				if (figure.OnlyRefFigure != null)
				{
					figure.OnlyRefFigure.AssessmentMode = figure.AssessmentMode;
					figure.OnlyRefFigure.CalculateAssessments(assessmentMethod);
				}

				if (figure.ShowResultWithReference)
				{
					figure.IsCalculatingAssessmentsMainFigure = true;

					foreach (CFigure objSubFigure in figure.ChildFigures)
					{
						objSubFigure.IsCalculatingAssessmentsMainFigure = true;
					}

					figure.CalculateAssessments(assessmentMethod);
					figure.IsCalculatingAssessmentsMainFigure = false;

					foreach (CFigure objSubFigure in figure.ChildFigures)
					{
						objSubFigure.IsCalculatingAssessmentsMainFigure = false;
					}
				}

				//special handling that needs to happen in every mode
				if (figure.BaseFigure == enmBaseFigures.GuidewayHorizontal)
				{
					// Runs after the calculation, so it overrides its result: every step of the
					// GuidewayHorizontal figure's SecondLine gets Y heights of zero. Such a figure
					// needs a SecondLine for Find to return one.
					foreach (CStep step in figure.Lines.Find(p => p.LineType == enmLineType.SecondLine).Steps)
					{
						step.Point1.Height.Y = step.Point2.Height.Y = 0;
					}
				}
			}
			if (FirstFigure != null && FirstFigure.IsFigureMerged == true)
			{
				FirstFigure.CalculateManualFit(true, new List<CPoint3DEx>(), FirstFigure.Lines, new List<CLine>());
			}
		}

		/// <summary>
		/// Needs a first figure. The flag is true only while the fit runs and AssessmentChanged
		/// fires, and the stored method and mode stay as they were.
		/// </summary>
		public CMeasurement ToManualFitAssessment(List<CLine> lstLines)
		{
			blnIsManualFitAssessment = true;
			FirstFigure.CalculateManualFit(false, lstSelectedPoints, lstLines, lstSelectedLines);

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			blnIsManualFitAssessment = false;
			return this;
		}

		/// <summary>
		/// Each top-level figure is recalculated with the current method before its view is
		/// switched, so the pitch-and-roll representation starts from a fresh assessment; bounds
		/// are then recomputed once for all figures.
		/// </summary>
		public CMeasurement ToPitchAndRollGeoApprox()
		{
			foreach (CFigure figure in lstFigures)
			{
				figure.CalculateAssessments(assessmentMethod);
				figure.ToPitchAndRollGeoApprox();
				figure.ViewMode3D = enmViewMode3D.PitchAndRollGeoApprox;
			}

			CalculateMeasurementBounds();

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		public CMeasurement ToPitchAndRollLollipop()
		{
			foreach (CFigure figure in lstFigures)
			{
				figure.CalculateAssessments(assessmentMethod);
				figure.ToPitchAndRollLollipop();
				figure.ViewMode3D = enmViewMode3D.PitchAndRollLollipops;
			}

			CalculateMeasurementBounds();

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}

		public CMeasurement ToPitchAndRollLineTwist()
		{
			foreach (CFigure figure in lstFigures)
			{
				figure.CalculateAssessments(assessmentMethod);
				figure.ToPitchAndRollLineTwist();
				figure.ViewMode3D = enmViewMode3D.PitchAndRollLineWithTwist;
			}

			CalculateMeasurementBounds();

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this));
			}

			return this;
		}
		/// <summary>
		/// Same steps as the other pitch-and-roll views, but the event arguments carry two extra
		/// true flags.
		/// </summary>
		public CMeasurement ToPitchAndRollBlocks()
		{
			foreach (CFigure figure in lstFigures)
			{
				figure.CalculateAssessments(assessmentMethod);
				figure.ToPitchAndRollBlocks();
				figure.ViewMode3D = enmViewMode3D.PitchAndRollBlocks;
			}

			CalculateMeasurementBounds();

			if (AssessmentChanged != null)
			{
				AssessmentChanged(this, new SFigureAssessmentChangedArgs(this, true, true));
			}

			return this;
		}

		/// <summary>
		/// Acts only on figures based on a spindle-to-work-plate or spindle-to-rotary-plate layout.
		/// Each is selected as its own subfigure and recalculated, and AssessmentChanged fires once
		/// per figure with the figure, not the measurement, as sender.
		/// </summary>
		public void AlignNone()
		{
			foreach (CFigure figure in lstFigures.FindAll(f => f.BaseFigure == enmBaseFigures.SpindleToWorkPlate || f.BaseFigure == enmBaseFigures.SpindleToRotaryPlate))
			{
				//do not change the SubFocused status
				figure.ViewMode3D = enmViewMode3D.RotatingAxisAbsolute;
				//Update focused device
				figure.SelectSubFigure(figure, true);
				figure.CalculateAssessments();

				if (AssessmentChanged != null)
				{
					AssessmentChanged(figure, new SFigureAssessmentChangedArgs(figure));
				}
			}
		}

		/// <summary>
		/// Figures without a Spindle child are skipped; otherwise the first Spindle child is
		/// selected and the view switched to spindle alignment.
		/// </summary>
		public void AlignSpindle()
		{
			foreach (CFigure figure in lstFigures.FindAll(f => f.BaseFigure == enmBaseFigures.SpindleToWorkPlate || f.BaseFigure == enmBaseFigures.SpindleToRotaryPlate))
			{
				CFigure subFigure = figure.ChildFigures.FirstOrDefault(f => f.FigureType == enmFigureType.Spindle);

				if (subFigure != null)
				{
					figure.ViewMode3D = enmViewMode3D.RotatingAxisAlignSpindle;
					//Update focused device
					figure.SelectSubFigure(subFigure, true);
					figure.CalculateAssessments();

					if (AssessmentChanged != null)
					{
						AssessmentChanged(figure, new SFigureAssessmentChangedArgs(figure));
					}
				}
			}
		}

		/// <summary>
		/// Same as AlignSpindle, but it picks the first work-plate or rotary-plate child.
		/// </summary>
		public void AlignTable()
		{
			foreach (CFigure figure in lstFigures.FindAll(f => f.BaseFigure == enmBaseFigures.SpindleToWorkPlate || f.BaseFigure == enmBaseFigures.SpindleToRotaryPlate))
			{
				CFigure subFigure = figure.ChildFigures.FirstOrDefault(f => f.FigureType == enmFigureType.WorkPlate || f.FigureType == enmFigureType.RotaryPlate);

				if (subFigure != null)
				{
					figure.ViewMode3D = enmViewMode3D.RotatingAxisAlignTable;
					figure.SelectSubFigure(subFigure, true);
					figure.CalculateAssessments();

					if (AssessmentChanged != null)
					{
						AssessmentChanged(figure, new SFigureAssessmentChangedArgs(figure));
					}
				}
			}
		}

		/// <summary>
		/// Get all the measurement devices with their serial number
		/// </summary>
		public string GetMeasurementDevicesList()
		{
			List<string> lstSerialNo = new List<string>();

			foreach (CFigure figure in lstFigures)
			{
				if (figure.MeasurementDeviceX != null && !lstSerialNo.Contains(figure.MeasurementDeviceX.SerialNumber))
				{
					lstSerialNo.Add(figure.MeasurementDeviceX.SerialNumber);
				}
				if (figure.MeasurementDeviceY != null && !lstSerialNo.Contains(figure.MeasurementDeviceY.SerialNumber))
				{
					lstSerialNo.Add(figure.MeasurementDeviceY.SerialNumber);
				}
				if (figure.MeasurementDeviceZ != null && !lstSerialNo.Contains(figure.MeasurementDeviceZ.SerialNumber))
				{
					lstSerialNo.Add(figure.MeasurementDeviceZ.SerialNumber);
				}
				if (figure.ReferenceDeviceX != null && !lstSerialNo.Contains(figure.ReferenceDeviceX.SerialNumber))
				{
					lstSerialNo.Add(figure.ReferenceDeviceX.SerialNumber);
				}
				if (figure.ReferenceDeviceY != null && !lstSerialNo.Contains(figure.ReferenceDeviceY.SerialNumber))
				{
					lstSerialNo.Add(figure.ReferenceDeviceY.SerialNumber);
				}
				if (figure.ReferenceDeviceZ != null && !lstSerialNo.Contains(figure.ReferenceDeviceZ.SerialNumber))
				{
					lstSerialNo.Add(figure.ReferenceDeviceZ.SerialNumber);
				}
			}

			lstSerialNo = lstSerialNo.OrderBy(s => s).ToList();

			return string.Join(";", lstSerialNo);
		}

		/// <summary>
		/// Removes every handler whose target object is objTarget. GetInvocationList returns a
		/// copy, so removing handlers inside the loop is allowed. Handlers on static methods have a
		/// null target and are removed only when null is passed.
		/// </summary>
		public void DetachEvents(object objTarget)
		{
			if (MeasurementStepCompleted != null)
			{
				foreach (Delegate del in MeasurementStepCompleted.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						MeasurementStepCompleted -= (MeasurementStepCompletedHandler)del;
					}
				}
			}
			if (MeasurementLoaded != null)
			{
				foreach (Delegate del in MeasurementLoaded.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						MeasurementLoaded -= (MeasurementEventHandler)del;
					}
				}
			}
			if (MeasurementStarted != null)
			{
				foreach (Delegate del in MeasurementStarted.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						MeasurementStarted -= (MeasurementEventHandler)del;
					}
				}
			}
			if (MeasurementClosed != null)
			{
				foreach (Delegate del in MeasurementClosed.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						MeasurementClosed -= (MeasurementEventHandler)del;
					}
				}
			}
			if (MeasurementCompleted != null)
			{
				foreach (Delegate del in MeasurementCompleted.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						MeasurementCompleted -= (MeasurementEventHandler)del;
					}
				}
			}
			if (AngleUnitChanged != null)
			{
				foreach (Delegate del in AngleUnitChanged.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						AngleUnitChanged -= (MeasurementEventHandler)del;
					}
				}
			}
			if (LengthUnitChanged != null)
			{
				foreach (Delegate del in LengthUnitChanged.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						LengthUnitChanged -= (MeasurementEventHandler)del;
					}
				}
			}
			if (AssessmentUnitChanged != null)
			{
				foreach (Delegate del in AssessmentUnitChanged.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						AssessmentUnitChanged -= (MeasurementEventHandler)del;
					}
				}
			}
			if (MeasurementDataChanged != null)
			{
				foreach (Delegate del in MeasurementDataChanged.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						MeasurementDataChanged -= (MeasurementEventHandler)del;
					}
				}
			}
			if (AssessmentChanged != null)
			{
				foreach (Delegate del in AssessmentChanged.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						AssessmentChanged -= (FigureAssessmentChangedHandler)del;
					}
				}
			}
			if (FigureAdded != null)
			{
				foreach (Delegate del in FigureAdded.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						FigureAdded -= (FigureEventHandler)del;
					}
				}
			}
			if (FigureRemoved != null)
			{
				foreach (Delegate del in FigureRemoved.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						FigureRemoved -= (FigureEventHandler)del;
					}
				}
			}
			if (RepaintLayoutControls != null)
			{
				foreach (Delegate del in RepaintLayoutControls.GetInvocationList())
				{
					if (del.Target == objTarget)
					{
						RepaintLayoutControls -= (EventHandler)del;
					}
				}
			}
		}

		/// <summary>
		/// Resets the measurement state of the copy.
		/// </summary>
		public CMeasurement Clone()
		{
			return Clone(true);
		}

		/// <summary>
		/// The copy shares the device manager, gets a null ID and receives the fields; the user and
		/// geometry are cloned, while the layout image object is shared. Figures are cloned with
		/// the copy as owner and added through its list, so each passes through AttachFigureEvents
		/// and the last one ends up focused. Guid, IsCompleted, MeasurementState and the timestamp
		/// are not copied. If a figure fails to clone, the error is traced and the partial copy is
		/// returned.
		/// </summary>
		public CMeasurement Clone(bool blnResetMeasurement)
		{
			CMeasurement objMeasurement = new CMeasurement(objDeviceManager);

			objMeasurement.ID = null;
			objMeasurement.IsTemplate = IsTemplate;
			objMeasurement.ptMeasurementLocation = (CPoint3D)MeasurementLocation.Clone();
			objMeasurement.MeasurementSize = (CSize3D)MeasurementSize.Clone();
			objMeasurement.User = (objUser == null) ? null : (CUser)objUser.Clone();

			objMeasurement.Name = strName;
			objMeasurement.strCustomer = strCustomer;
			objMeasurement.strMachineType = strMachineType;
			objMeasurement.strOrderNumber = strOrderNumber;
			objMeasurement.SerialNumber = strSerialNumber;

			objMeasurement.Company = strCompany;
			objMeasurement.Dimension = strDimension;
			objMeasurement.Condition = strCondition;
			objMeasurement.CostCentre = strCostCentre;
			objMeasurement.InstallationSite = strInstallationSite;
			objMeasurement.CertificateNumber = strCertificateNumber;

			objMeasurement.Humidity = strHumidity;
			objMeasurement.HumidityBegin = strHumidityBegin;
			objMeasurement.HumidityEnd = strHumidityEnd;

			objMeasurement.Material = strMaterial;
			objMeasurement.Description = strDescription;

			objMeasurement.DateTimeBegin = dtDateTimeBegin;
			objMeasurement.DateTimeEnd = dtDateTimeEnd;

			objMeasurement.TemperatureBegin = strTemperatureBegin;
			objMeasurement.TemperatureEnd = strTemperatureEnd;
			objMeasurement.TemperatureTopBegin = strTemperatureTopBegin;
			objMeasurement.TemperatureTopEnd = strTemperatureTopEnd;
			objMeasurement.TemperatureBottomBegin = strTemperatureBottomBegin;
			objMeasurement.TemperatureBottomEnd = strTemperatureBottomEnd;
			objMeasurement.AssessmentMethod = AssessmentMethod;
			// The mode is copied into the field, so no recalculation runs on the still empty copy.
			objMeasurement.assessmentMode = assessmentMode;

			objMeasurement.LayoutImage = imgLayoutImage;
			// ScatterLimit is set before any figure is added, so its push to devices reaches no
			// figure of the copy.
			objMeasurement.ScatterLimit = dblScatterLimit;

			objMeasurement.A1Label = strA1Label;
			objMeasurement.A2Label = strA2Label;
			objMeasurement.A3Label = strA3Label;
			objMeasurement.A4Label = strA4Label;
			objMeasurement.A5Label = strA5Label;
			objMeasurement.A6Label = strA6Label;
			objMeasurement.A7Label = strA7Label;
			objMeasurement.A8Label = strA8Label;
			objMeasurement.A9Label = strA9Label;

			objMeasurement.A1 = strA1;
			objMeasurement.A2 = strA2;
			objMeasurement.A3 = strA3;
			objMeasurement.A4 = strA4;
			objMeasurement.A5 = strA5;
			objMeasurement.A6 = strA6;
			objMeasurement.A7 = strA7;
			objMeasurement.A8 = strA8;
			objMeasurement.A9 = strA9;

			objMeasurement.strSoftwareVersionCurrentMeasurement = strSoftwareVersionCurrentMeasurement;

			try
			{
				foreach (CFigure figure in lstFigures)
				{
					objMeasurement.Figures.Add(figure.Clone(objMeasurement));
				}
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
			}

			// When requested, the figure that the copy's SelectedFigure returns is reset, and the
			// copy's completed and measuring flags are cleared.
			if (blnResetMeasurement)
				objMeasurement.ResetMeasurement();

			// Clears the IDs of the copy and of its figures, so saving the copy inserts a new
			// measurement row.
			objMeasurement.ResetIds();

			return objMeasurement;
		}

		public override void WriteXml(XmlWriter xw, string strStartElementName)
		{
			// do not write an empty figures list
			if (lstFigures.Count == 0)
			{
				// With no figures, nothing at all is written, not even an empty measurement
				// element.
				return;
			}

			// A null image becomes an empty byte array, which is written as an empty base64
			// string.
			byte[] arrLayoutImage = (imgLayoutImage == null) ? new byte[0] : ImageToByteArray(imgLayoutImage);

			xw.WriteStartElement("measurement");
			// A null ID is written as an empty string, because Nullable.ToString returns "" when
			// there is no value.
			xw.WriteAttributeString("id", ID.ToString());
			xw.WriteAttributeString("is_measurement_template", XmlConvert.ToString(IsTemplate));

			// In the descriptive text each U+001F control character is replaced by a space; the
			// A1–A9 labels and values, the GUID and the software version are written as they are.
			xw.WriteElementString("name", Name.Replace('\u001F', ' '));
			xw.WriteElementString("company", Company.Replace('\u001F', ' '));
			xw.WriteElementString("customer", Customer.Replace('\u001F', ' '));
			xw.WriteElementString("order_number", OrderNumber.Replace('\u001F', ' '));
			xw.WriteElementString("machine_type", MachineType.Replace('\u001F', ' '));
			xw.WriteElementString("serial_number", SerialNumber.Replace('\u001F', ' '));
			xw.WriteElementString("dimension", strDimension.Replace('\u001F', ' '));
			xw.WriteElementString("material", strMaterial.Replace('\u001F', ' '));
			xw.WriteElementString("condition", strCondition.Replace('\u001F', ' '));
			xw.WriteElementString("cost_centre", strCostCentre.Replace('\u001F', ' '));
			xw.WriteElementString("installation_site", strInstallationSite.Replace('\u001F', ' '));
			xw.WriteElementString("certificate_number", strCertificateNumber.Replace('\u001F', ' '));
			xw.WriteElementString("description", Description.Replace('\u001F', ' '));
			// Way of measurement is always written as Measure.
			xw.WriteElementString("way_of_measurement", XmlConvert.ToString((short)enmWayOfMeasurement.Measure));
			// Units are written as their numeric enum values, while the database stores enum
			// names.
			xw.WriteElementString("angle_unit", XmlConvert.ToString((short)angleUnit));
			xw.WriteElementString("length_unit", XmlConvert.ToString((short)lengthUnit));
			xw.WriteElementString("assessment_unit", XmlConvert.ToString((short)assessmentUnit));

			// Dates are serialized in local time mode.
			xw.WriteElementString("date_time_begin", XmlConvert.ToString(dtDateTimeBegin, XmlDateTimeSerializationMode.Local));
			xw.WriteElementString("date_time_end", XmlConvert.ToString(dtDateTimeEnd, XmlDateTimeSerializationMode.Local));
			xw.WriteElementString("scatter_limit", XmlConvert.ToString(dblScatterLimit));
			xw.WriteElementString("humidity", strHumidity.Replace('\u001F', ' '));
			xw.WriteElementString("humidity_begin", strHumidityBegin.Replace('\u001F', ' '));
			xw.WriteElementString("humidity_end", strHumidityEnd.Replace('\u001F', ' '));
			xw.WriteElementString("modification_time_stamp", XmlConvert.ToString(lngModificationTimeStamp));

			xw.WriteElementString("temperature_begin", strTemperatureBegin.Replace('\u001F', ' '));
			xw.WriteElementString("temperature_end", strTemperatureEnd.Replace('\u001F', ' '));
			xw.WriteElementString("temperature_top_begin", strTemperatureTopBegin.Replace('\u001F', ' '));
			xw.WriteElementString("temperature_top_end", strTemperatureTopEnd.Replace('\u001F', ' '));
			xw.WriteElementString("temperature_bottom_begin", strTemperatureBottomBegin.Replace('\u001F', ' '));
			xw.WriteElementString("temperature_bottom_end", strTemperatureBottomEnd.Replace('\u001F', ' '));
			xw.WriteElementString("is_completed", XmlConvert.ToString(IsCompleted));
			xw.WriteElementString("guid", Guid);

			xw.WriteElementString("layout_image", Convert.ToBase64String(arrLayoutImage));

			xw.WriteElementString("a1_label", strA1Label);
			xw.WriteElementString("a2_label", strA2Label);
			xw.WriteElementString("a3_label", strA3Label);
			xw.WriteElementString("a4_label", strA4Label);
			xw.WriteElementString("a5_label", strA5Label);
			xw.WriteElementString("a6_label", strA6Label);
			xw.WriteElementString("a7_label", strA7Label);
			xw.WriteElementString("a8_label", strA8Label);
			xw.WriteElementString("a9_label", strA9Label);

			xw.WriteElementString("a1", strA1);
			xw.WriteElementString("a2", strA2);
			xw.WriteElementString("a3", strA3);
			xw.WriteElementString("a4", strA4);
			xw.WriteElementString("a5", strA5);
			xw.WriteElementString("a6", strA6);
			xw.WriteElementString("a7", strA7);
			xw.WriteElementString("a8", strA8);
			xw.WriteElementString("a9", strA9);

			xw.WriteElementString("software_version_current_measurement", strSoftwareVersionCurrentMeasurement);

			// The user element comes before the figures, and each figure writes its own XML inside
			// measurement_figures.
			if (objUser != null)
			{
				objUser.WriteXml(xw);
			}

			xw.WriteStartElement("measurement_figures");
			foreach (CFigure figure in Figures)
			{
				figure.WriteXml(xw);
			}
			xw.WriteEndElement();

			xw.WriteEndElement();
			xw.Flush();
		}

		/// <summary>
		/// Clears this ID and asks each top-level figure to clear its own.
		/// </summary>
		public void ResetIds()
		{
			ID = null;

			foreach (CFigure figure in lstFigures)
			{
				figure.ResetIds();
			}
		}

		/// <summary>
		/// Raises the event with this measurement as sender.
		/// </summary>
		public void OnFigureAdded(CFigure objFigure)
		{
			if (FigureAdded != null)
			{
				FigureAdded(this, objFigure);
			}
		}

		public void OnFigureRemoved(CFigure objFigure)
		{
			if (FigureRemoved != null)
			{
				FigureRemoved(this, objFigure);
			}
		}

		/// <summary>
		/// Releases the parent form reference, disposes the sound player once, then disposes each
		/// top-level figure. An exception from a figure is traced and stops the remaining
		/// disposals.
		/// </summary>
		public override void Dispose()
		{
			objParentForm = null;

			if (objSoundPlayer != null)
			{
				objSoundPlayer.Dispose();
				objSoundPlayer = null;
			}

			try
			{
				foreach (CFigure figure in lstFigures)
				{
					figure.Dispose();
				}
			}
			catch (Exception ex)
			{
				ErrorEventArguments ee = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
				CTrace.TraceException(this, ee);
			}
		}
		#endregion

		#region private eventhandlers

		/// <summary>
		/// The figure is focused and wired first; then IsSaved turns false, which raises
		/// MeasurementDataChanged; only then does FigureAdded fire, so its listeners see the new
		/// figure already focused.
		/// </summary>
		private void objFigures_ListItemAdded(object sender, object objItem, Type type)
		{
			AttachFigureEvents((CFigure)objItem);

			IsSaved = false;
			if (FigureAdded != null)
			{
				FigureAdded(this, (CFigure)objItem);
			}
		}

		/// <summary>
		/// Relays a figure's step event with this measurement as sender.
		/// </summary>
		private void objFigure_MeasurementStepCompleted(object sender, SMeasurementStepCompletedArgs e)
		{
			if (MeasurementStepCompleted != null)
			{
				MeasurementStepCompleted(this, e);
			}
		}

		/// <summary>
		/// Replaces the figure as sender with this measurement before raising
		/// RepaintLayoutControls.
		/// </summary>
		private void objFigure_RepaintLayoutControls(object sender, EventArgs e)
		{
			OnRepaintLayoutControls(this, new EventArgs());
		}

		/// <summary>
		/// Passes the device on as sender, but OnReversalMeasurementStateChanged raises the event
		/// with this measurement as sender.
		/// </summary>
		private void objDevice_ReversalMeasurementStateChanged(object sender, enmReversalMeasurementState reversalMeasurementState, enmReversalMeasurementStep step, string strStateInfo)
		{
			OnReversalMeasurementStateChanged(sender, reversalMeasurementState, step, strStateInfo);
		}

		/// <summary>
		/// Passes the sender through unchanged.
		/// </summary>
		public void OnRepaintLayoutControls(object sender, EventArgs args)
		{
			if (RepaintLayoutControls != null)
			{
				RepaintLayoutControls(sender, args);
			}
		}

		public void OnReversalMeasurementStateChanged(object sender, enmReversalMeasurementState rms, enmReversalMeasurementStep stp, string strInfo)
		{
			if (ReversalMeasurementStateChanged != null)
			{
				ReversalMeasurementStateChanged(this, rms, stp, strInfo);
			}
		}
		#endregion
	}
}
