/*
 * Wraps a WyBus inclinometer as a measurement device. One constructor loads it from the database
 * through the base class. The other copies identity, serial data, axis and parent from a live
 * WyBus device, then picks display images and a gate time by device type. UpdateValues pulls the
 * sampled angles and temperatures from the device, or from its display parent, and stores them in
 * fields. It then raises one measured-data event with the newest value, the mean, the spread and
 * the slope of the squared deviations. CheckStableValue later reads the stored angle list, and the
 * zero-offset methods turn a WyBusException into false or NaN.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Support.Maths;
using Calsaria.WyBus;
using Calsaria.Mts.Database;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Devices
{
	/// <summary>
	/// Inclinometer
	/// </summary>
	public class CInclinometer : CMeasurementDevice
	{

		#region Constructors

		/// <summary>
		/// Parameterless constructor that sets no type, images or gate time of its own, so the
		/// object holds only what the base constructor provides.
		/// </summary>
		public CInclinometer() : base()
		{ 
		}

		/// <summary>
		/// The base constructor runs first and loads the device. This one then marks it as an
		/// inclinometer and picks images from the device type the base left. No gate time is set on
		/// this path.
		/// </summary>
		public CInclinometer(int intID, SqlCeConnection cn)
			: base(intID, cn)
		{
			measurementDeviceType = enmMeasurementDeviceType.Inclinometer;
			SetDeviceImages();
		}


		/// <summary>
		/// Builds the wrapper from a live WyBus device. All steps run in one try block, so any
		/// exception is traced and swallowed, and the caller still gets an object that may have
		/// only the fields assigned before the failure. The finally block closes the trace on every
		/// path, including the early return below.
		/// </summary>
		public CInclinometer(WyBusDevice device, CMeasurementDeviceManager objDeviceManager)
		{
			try
			{
				CTrace.TraceStartMethod(this.strSerialNumberWyBus, objDeviceManager);
				// A null device or a null bus stops construction after a warning. When both are
				// null the message names the device, since that test comes first.
				if (objDeviceManager.WyBus == null || device == null)
				{
					CTrace.TraceWarning(device == null ? "WyBus Device is NULL" : objDeviceManager.WyBus == null ? "WyBus instance is NULL" : "" );
					return;
				}

				// This stored WyBus device is what UpdateValues and the zero-offset methods later
				// cast and call.
				WyBusDeviceObj = device;
				this.objDeviceManager = objDeviceManager;


				// Three identity fields come from the device: the WyBus serial, plus its name used
				// both as the display serial and as Name.
				strSerialNumberWyBus = device.SerialNumber;
				strSerialNumberDisplayData = device.Name;
				this.Name = device.Name;
				// The short serial is the first five characters of the WyBus serial. A shorter
				// serial throws ArgumentOutOfRangeException, which the catch below traces, leaving
				// the device type, axis, parent, images and gate time unassigned.
				strSerialNumber = strSerialNumberWyBus.Substring(0, 5);

				// The device type comes from casting the raw channel type. A channel value with no
				// matching enum member reaches the default branch of each switch that reads it,
				// and GetIsMultiaxisDevice returns false for it.
				calsariaDeviceType = (enmCalsariaDeviceType)device.ChannelType;
				strDeviceTypeName = device.DeviceTypeName;
				SerialPortName = device.Interface.Name;
				measurementDeviceType = enmMeasurementDeviceType.Inclinometer;

				// The multi-axis test must follow the type assignment above, because it switches
				// on calsariaDeviceType.
				this.IsMultiAxisDevice = GetIsMultiaxisDevice();
				this.IsDisplayDevice = device.IsDisplayDevice;
				// X is the starting axis; only a multi-axis device can move off it below.
				this.deviceAxis = enmDeviceAxis.X;
				this.DeviceStates = string.Empty;

				// Export and text fields start empty. CsvFilePath joins the shared Documents
				// folder, a Calsaria subfolder and the running application's product name.
				CsvFilename = String.Empty;
				DeleteText = String.Empty;
				SelectText = String.Empty;
				CsvFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\Calsaria\" + Application.ProductName;
				Alias = String.Empty;
				InterfaceURL = String.Empty;

				// On multi-axis devices the sub-address picks the axis: 2 gives Y, 3 gives Z, and
				// any other value, such as 1, leaves X. Single-axis devices stay on X whatever
				// their sub-address.
				if (this.IsMultiAxisDevice)
				{
					if (device.SubAddress == 2)
					{
						this.deviceAxis = enmDeviceAxis.Y;
					}
					if (device.SubAddress == 3)
					{
						this.deviceAxis = enmDeviceAxis.Z;
					}
				}

				// A parent is wrapped only when its runtime type is exactly WyBusMeasuringDevice;
				// a subclass fails the GetType comparison. The parent is built by this same
				// constructor with the same manager, so a chain of parents is wrapped recursively.
				if (device.ParentDevice != null && device.ParentDevice.GetType() == typeof(WyBusMeasuringDevice))
				{
					this.ParentDevice = new CInclinometer((WyBusMeasuringDevice)device.ParentDevice, objDeviceManager);
				}

				// Both calls switch on the device type, so they must come after calsariaDeviceType
				// is assigned above.
				SetDeviceImages();
				SetDeviceGateTime();
			}
			catch (Exception ex)
			{
				// The exception is traced together with the current method and is not rethrown.
				ErrorEventArguments err;
				err = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, err);
			}
			finally
			{
				CTrace.TraceEndMethod();
			}
		}


		/// <summary>
		/// Returns true for the five types listed (BlueLevel2D, Zeromatic21, Zeromatic22,
		/// Cubetronic and CalsariaClino3D). Every other type, including an unmatched raw value,
		/// gives false.
		/// </summary>
		private bool GetIsMultiaxisDevice()
		{
			bool boRetVal = false;
			switch (this.calsariaDeviceType)
			{
				case enmCalsariaDeviceType.BlueLevel2D:
					boRetVal = true;
					break;
				case enmCalsariaDeviceType.Zeromatic21:
					boRetVal = true;
					break;
				case enmCalsariaDeviceType.Zeromatic22:
					boRetVal = true;
					break;
				case enmCalsariaDeviceType.Cubetronic:
					boRetVal = true;
					break;
				case enmCalsariaDeviceType.CalsariaClino3D:
					boRetVal = true;
					break;
			}

			return boRetVal;
		}



		#endregion

		#region  SetDeviceImages()

		/// <summary>
		/// Erkennen  der Sensor-Images
		/// </summary>
		protected override void SetDeviceImages()
		{
			// Each case assigns only some of the image fields, and a field a case leaves out keeps
			// its previous value. Chained assignments evaluate right to left, so every field in
			// one chain gets the same resource. A later line in the same case overwrites an
			// earlier chain.
			switch (CalsariaDeviceType)
			{
				case enmCalsariaDeviceType.Zerotronic3:
				case enmCalsariaDeviceType.ZerotronicC:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zerotronic;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zerotronic;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zerotronic;
					break;

				case enmCalsariaDeviceType.MinilevelNt:
					this.imgMeasuringDeviceFrame = this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_minilevel_nt;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_top;
					this.imgDeviceImageFront = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_front;
					this.imgDeviceImageRight = this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_right;
					this.imgDeviceImageAngTop = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_ang_top;
					this.imgDeviceImageAngFront = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_ang_front;
					this.imgDeviceImageAngRight = this.imgDeviceImageAngLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_ang_right;
					break;

				case enmCalsariaDeviceType.Levemeter2000:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_levelmeter_2000;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_levelmeter_2000;
					break;

				case enmCalsariaDeviceType.ClinotronicPlus:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_clinotronic;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageAngFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_clinotronic;
					break;

				case enmCalsariaDeviceType.MultiTc:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_multi_tc;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_multi_tc;
					break;

				case enmCalsariaDeviceType.Zeromatic21:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_21;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_21;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_21;
					break;

				case enmCalsariaDeviceType.Zeromatic22:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_22;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_22;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_22;
					break;

				case enmCalsariaDeviceType.BlueClino:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_BlueCLINO_right;
					// Left and the frame were also set by the chain above; these later lines
					// decide their final images.
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_clino_left;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_BlueCLINO_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_BlueCLINO;
					this.imgDeviceImageAngBack = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_clino_back;
					break;

				case enmCalsariaDeviceType.BlueLevel:
				case enmCalsariaDeviceType.BlueLevel_II:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_top;
					this.imgDeviceImageFront = this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_front;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_right;
					// This overwrites the front image given to Left two lines up, so Left ends
					// with its own left-side image.
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_left;
					this.imgDeviceImageAngTop = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_top;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_front;
					this.imgDeviceImageAngBack = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_back;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level;
					break;

				// This case and the BlueMeter, BlueMeterSigma, NivelSwissD and CalsariaClino3D
				// cases each keep their own main image. They use img_sensor_blueclino for the
				// frame and the four plain views and set none of the angled views.
				case enmCalsariaDeviceType.BlueTc:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_BlueTC;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.BlueMeter:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_bluemeter;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.BlueMeterSigma:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_bluemeter_sigma;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.NivelSwissD:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_nivelswiss_d;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.Cubetronic:
					// Only the main image is changed, to null, so a reader of imgDeviceImage gets
					// null for this type while every other image field stays as it was.
					this.imgDeviceImage = null;
					break;

				case enmCalsariaDeviceType.CalsariaClino3D:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_calsaria_level_3D;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.BlueLevel2D:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_bluelevel_2D;
					// One top-view image serves as the frame and as every plain and angled view
					// this case sets.
					this.imgMeasuringDeviceFrame = this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageTop = this.imgDeviceImageFront
						= this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_2d_with_vario_base_top;
					break;

				case enmCalsariaDeviceType.ClinotronicS:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_Clinotronic_S_Front;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_Clinotronic_S_Top;
					this.imgDeviceImageFront = global::Calsaria.Mts.Devices.Properties.Resources.img_Clinotronic_S_Front;
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_Clinotronic_S_Battery_Cover;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_Clinotronic_S_USB;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_Clinotronic_S_Front;
					break;

				case enmCalsariaDeviceType.Clino2000:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_BlueCLINO_right;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_BlueCLINO_Top;
					this.imgDeviceImageAngRight = this.imgMeasuringDeviceFrame = this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.calsariaLEVEL:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft 
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Front;
					this.imgDeviceImageAngBack = global::Calsaria.Mts.Devices.Properties.Resources.img_calsaria_level_back;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Right;
					// Left and the frame, set by the Front chain above, are overwritten here. This
					// case ends with img_blue_clino_left as the left view and
					// img_sensor_calsaria_BlueCLINO as the frame.
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_clino_left;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_BlueCLINO;
					break;

				case enmCalsariaDeviceType.calsariaLEVELFrame:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_FRAME;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame_Front;
					this.imgDeviceImageAngBack = global::Calsaria.Mts.Devices.Properties.Resources.img_calsaria_level_frame_back;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame__Right;
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_clino_left;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_frame;
					break;

				case enmCalsariaDeviceType.calsariaCLINO:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO_Front;
					this.imgDeviceImageAngBack = global::Calsaria.Mts.Devices.Properties.Resources.img_calsaria_level_back;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Right;
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_clino_left;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_BlueCLINO;
					break;

				case enmCalsariaDeviceType.calsariaCLINOFrame:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO_FRAME_1;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO_Frame_Front;
					this.imgDeviceImageAngBack = global::Calsaria.Mts.Devices.Properties.Resources.img_calsaria_level_frame_back;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame__Right;
					this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_clino_left;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_frame;
					break;

				// Unmatched types show the unknown-sensor image. The frame is set twice and ends
				// as the blue_clino_hp image.
				default:
					this.imgDeviceImage = Calsaria.Mts.Devices.Properties.Resources.img_sensor_unknown;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					this.imgDeviceImageAngTop = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;
			}
		}


		/// <summary>
		/// Maps a type passed in rather than the device's own type, so a caller can show another
		/// type's images without changing CalsariaDeviceType. Most cases repeat the override above,
		/// with these differences: BlueClino gets the hp image for every view it sets. BlueLevel
		/// uses the hp frame and sets neither AngRight nor AngBack. The calsaria types set no
		/// AngBack and keep the Front image as the left view. Fields a case skips keep their old
		/// images.
		/// </summary>
		public void SetDeviceImages(enmCalsariaDeviceType enmDeviceType)
		{
			switch (enmDeviceType)
			{
				case enmCalsariaDeviceType.Zerotronic3:
				case enmCalsariaDeviceType.ZerotronicC:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zerotronic;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zerotronic;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zerotronic;
					break;

				case enmCalsariaDeviceType.MinilevelNt:
					this.imgMeasuringDeviceFrame = this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_minilevel_nt;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_top;
					this.imgDeviceImageFront = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_front;
					this.imgDeviceImageRight = this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_right;
					this.imgDeviceImageAngTop = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_ang_top;
					this.imgDeviceImageAngFront = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_ang_front;
					this.imgDeviceImageAngRight = this.imgDeviceImageAngLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_mini_level_ang_right;
					break;

				case enmCalsariaDeviceType.Levemeter2000:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_levelmeter_2000;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_levelmeter_2000;
					break;

				case enmCalsariaDeviceType.ClinotronicPlus:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_clinotronic;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageAngFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_clinotronic;
					break;

				case enmCalsariaDeviceType.MultiTc:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_multi_tc;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_multi_tc;
					break;

				case enmCalsariaDeviceType.Zeromatic21:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_21;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_21;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_21;
					break;

				case enmCalsariaDeviceType.Zeromatic22:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_22;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_22;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_zeromatic_22;
					break;

				case enmCalsariaDeviceType.BlueClino:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					// AngFront is the field this line adds; AngLeft and AngRight are not set in
					// this case.
					this.imgDeviceImageTop = this.imgDeviceImageAngFront = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					break;

				case enmCalsariaDeviceType.BlueLevel:
				case enmCalsariaDeviceType.BlueLevel_II:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_top;
					this.imgDeviceImageFront = this.imgDeviceImageLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_front;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_right;
					this.imgDeviceImageAngTop = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_top;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_front;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					break;

				case enmCalsariaDeviceType.BlueTc:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_BlueTC;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.BlueMeter:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_bluemeter;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.BlueMeterSigma:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_bluemeter_sigma;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.NivelSwissD:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_nivelswiss_d;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.Cubetronic:
					this.imgDeviceImage = null;
					break;

				case enmCalsariaDeviceType.CalsariaClino3D:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_calsaria_level_3D;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;

				case enmCalsariaDeviceType.BlueLevel2D:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_bluelevel_2D;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageTop 
						= this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.img_blue_level_2d_with_vario_base_top;
					break;

				case enmCalsariaDeviceType.calsariaLEVEL:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Front;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Right;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_BlueCLINO;
					break;

				case enmCalsariaDeviceType.calsariaLEVELFrame:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_FRAME;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame_Front;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame__Right;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_frame;
					break;

				case enmCalsariaDeviceType.calsariaCLINO:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO_Front;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Right;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_BlueCLINO;
					break;

				case enmCalsariaDeviceType.calsariaCLINOFrame:
					this.imgDeviceImage = global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO_FRAME_1;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = this.imgDeviceImageFront = this.imgMeasuringDeviceFrame = this.imgDeviceImageLeft
						= global::Calsaria.Mts.Devices.Properties.Resources.calsariaCLINO_Frame_Front;
					this.imgDeviceImageRight = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame__Right;
					this.imgDeviceImageTop = global::Calsaria.Mts.Devices.Properties.Resources.calsariaLEVEL_Frame_Top;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_calsaria_frame;
					break;

				default:
					this.imgDeviceImage = Calsaria.Mts.Devices.Properties.Resources.img_sensor_unknown;
					this.imgMeasuringDeviceFrame = this.imgDeviceImageTop = this.imgDeviceImageFront = this.imgDeviceImageLeft = this.imgDeviceImageRight = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					this.imgMeasuringDeviceFrame = global::Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;
					this.imgDeviceImageAngTop = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					this.imgDeviceImageAngFront = this.imgDeviceImageAngLeft = this.imgDeviceImageAngRight = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blueclino;
					break;
			}
		}
		#endregion

		#region  SetDeviceGateTime()

		/// <summary>
		/// Erkennen der notwendigen Gate-Time
		/// </summary>
		private void SetDeviceGateTime()
		{
			// Gate time per type: MinilevelNt 700, ClinotronicPlus 1100, and 333 for BlueClino,
			// both BlueLevel types, CalsariaClino3D and BlueLevel2D. The Zerotronic and Zeromatic
			// types and every unlisted type get 0. Being private, it is called in this class only
			// from the WyBus constructor.
			switch (CalsariaDeviceType)
			{
				case enmCalsariaDeviceType.Zerotronic3:
					this.intDeviceGateTime = 0;
					break;

				case enmCalsariaDeviceType.ZerotronicC:
					this.intDeviceGateTime = 0;
					break;

				case enmCalsariaDeviceType.MinilevelNt:
					intDeviceGateTime = 700;
					break;

				case enmCalsariaDeviceType.ClinotronicPlus:
					intDeviceGateTime = 1100;
					break;

				case enmCalsariaDeviceType.Zeromatic21:
					intDeviceGateTime = 0;
					break;

				case enmCalsariaDeviceType.Zeromatic22:
					intDeviceGateTime = 0;
					break;

				case enmCalsariaDeviceType.BlueClino:
					intDeviceGateTime = 333;
					break;

				// BlueLevel falls through and shares BlueLevel_II's value of 333.
				case enmCalsariaDeviceType.BlueLevel:
				case enmCalsariaDeviceType.BlueLevel_II:
					intDeviceGateTime = 333;
					break;

				case enmCalsariaDeviceType.CalsariaClino3D:
					intDeviceGateTime = 333;
					break;

				case enmCalsariaDeviceType.BlueLevel2D:
					intDeviceGateTime = 333;
					break;

				default:
					intDeviceGateTime = 0;
					break;

			}
		}

		#endregion


		/// <summary>
		/// Aktualisiert die angezeigten Werte aus übergebenen Zapper-Zustand
		/// und den letzten vorhandenen Werten des WyBus-Object.
		/// </summary>
		/// <param name="zapperState"></param>
		public override void UpdateValues(bool zapperState)
		{
			// The temperature-sampling flag is read once, so the whole update uses a single
			// setting.
			bool boTempSampling = Config.Measuring.IsTemperatureSamplingOn;

			try
			{
				// Starts from this device's own samples. If WyBusDeviceObj is not a measuring
				// device, the cast throws InvalidCastException, the catch traces it and no event
				// is raised.
				WyBusMeasuringDevice objMeasuringDevice = (WyBusMeasuringDevice)WyBusDeviceObj;
				// Readings switch to the parent only when four things hold: the WyBus device has a
				// parent, the configuration asks for display-device values, this wrapper's
				// ParentDevice exists, and that parent is a display device. The WyBus constructor
				// sets ParentDevice only for a parent of exact type WyBusMeasuringDevice.
				if (WyBusDeviceObj.ParentDevice != null)
				{
					if (Config.Measuring.ReadValuesFromDisplayDevice && ParentDevice != null && ParentDevice.IsDisplayDevice)
					{
						objMeasuringDevice = (WyBusMeasuringDevice)WyBusDeviceObj.ParentDevice;
					}
				}

				// The sampled angles go into objWyBusAngles, the field CheckStableValue reads
				// later. Last() supplies the newest value and its timestamp for the event. On an
				// empty list First() throws InvalidOperationException, which the catch traces, and
				// that update raises no event.
				objWyBusAngles = objMeasuringDevice.GetSampledAngles();
				var tmp0 = objWyBusAngles.First(); //Holt das erste Item
				var tmp1 = objWyBusAngles.Last(); //Holt das letzte Item aus der Collection

				// Temperatures start as an empty list, so the count test below works when sampling
				// is off.
				objWyBusTemperatures = new List<WyBusValue>();
				if (boTempSampling)
				{
					objWyBusTemperatures = objMeasuringDevice.GetSampledTemperatures();
				}

				// Runs on the stored lists after the newest value and timestamp were read. The
				// temperature mean, the angle mean, the deviation, the regression and the slope
				// are all computed after it, so they see whatever it leaves.
				FilterSampledValues();
				// NaN marks "no temperature" when sampling is off or returned nothing. Otherwise
				// the value is the plain mean, e.g. 20.1 and 20.3 give 20.2.
				CurrentTemperature = double.NaN;

				if (objWyBusTemperatures.Count > 0)
				{
					CurrentTemperature = objWyBusTemperatures.Average(wbt => wbt.Value);
				}

				// The monitors get the readings of the gate: mean, scatter and slope of the
				// squared deviations.
				objLinearRegression = GetLinearRegression(objWyBusAngles);
				// The event arguments are, in order: the newest angle, the mean of all angles, the
				// population standard deviation, the slope of the squared deviations, the
				// temperature, and the newest timestamp converted to local time. The stored
				// regression is not part of the event.
				OnNewMeasurementData(this, new SMeasuredDataEventArgs(tmp1.Value, objWyBusAngles.Average(a => a.Value),
					GetStandardDeviation(objWyBusAngles), GetSquareSlope(objWyBusAngles), CurrentTemperature, tmp1.TimeStamp.ToLocalTime()));

				// Processes pending window messages, so handlers of the event that update controls
				// can repaint before the method returns. Other queued UI events also run at this
				// point.
				Application.DoEvents();
			}
			catch (Exception ex)
			{
				ErrorEventArguments err;
				err = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, err);
			}

			return;
		}

		/// <summary>
		/// Population standard deviation: it divides by the count, not by the count minus one, and
		/// sums in float. Values 1, 2, 3 give mean 2, squared deviations 1, 0, 1, a sum of 2, and
		/// sqrt(2 / 3) ≈ 0.816. An empty list returns 0 rather than NaN. This differs from the n -
		/// 1 scatter in CheckStableValue.
		/// </summary>
		public float GetStandardDeviation(List<WyBusValue> objWyBusValues)
		{
			if (objWyBusValues.Count == 0)
			{
				return 0f;
			}
			double avg = objWyBusValues.Average(wv => wv.Value);
			float sum = 0f;

			foreach (WyBusValue wbv in objWyBusValues)
			{
				sum += (float)Math.Pow((wbv.Value - avg), 2);
			}
			sum = (float)Math.Sqrt(sum / objWyBusValues.Count);

			return sum;
		}

		/// <summary>
		/// Passes NaN as the "no deviation given" marker, so the overload below computes the
		/// deviation itself.
		/// </summary>
		public double GetStandardError(List<WyBusValue> objWyBusValues)
		{
			return GetStandardError(objWyBusValues, double.NaN);
		}

		/// <summary>
		/// Standard error is the deviation divided by the square root of the count, e.g. 0.8 over
		/// 16 values gives 0.2. A NaN deviation is replaced by GetStandardDeviation, and any other
		/// value is used as given. An empty list gives 0. The result passes through float, so it
		/// carries single precision.
		/// </summary>
		public double GetStandardError(List<WyBusValue> objWyBusValues, double dblStandardDeviation)
		{
			if (objWyBusValues.Count == 0)
			{
				return 0;
			}

			if (Double.IsNaN(dblStandardDeviation))
			{
				dblStandardDeviation = GetStandardDeviation(objWyBusValues);
			}

			return (float)(dblStandardDeviation / Math.Sqrt(objWyBusValues.Count));
		}

		/// <summary>
		/// Regression input: X is seconds since the first sample and Y is the angle, so a slope
		/// from it is per second. Samples taken 0, 0.5 and 1.0 s after the first give X = 0, 0.5,
		/// 1.0. The zero first timestamp for an empty list only avoids indexing; Fitab then gets
		/// empty arrays.
		/// </summary>
		private Fitab GetLinearRegression(List<WyBusValue> objWyBusAngles)
		{
			long lngFirstTimeStamp = (objWyBusAngles.Count == 0 ? 0 : objWyBusAngles[0].TimeStamp.Ticks);
			double[] dblX = objWyBusAngles.Select(a => TimeSpan.FromTicks(a.TimeStamp.Ticks - lngFirstTimeStamp).TotalSeconds).ToArray();
			double[] dblY = objWyBusAngles.Select(a => a.Value).ToArray();

			return new Fitab(dblX, dblY);
		}

		/// <summary>
		/// Fits each value's squared deviation from the mean against seconds since the first sample
		/// and returns the fit's B, the slope. Values 1, 2, 3 at 0, 1, 2 s have mean 2 and squared
		/// deviations 1, 0, 1, so the slope is 0. Values 2, 2, 3, 1 at 0, 1, 2, 3 s give squared
		/// deviations 0, 0, 1, 1, and the slope is above zero.
		/// </summary>
		private double GetSquareSlope(List<WyBusValue> objWyBusAngles)
		{
			long lngFirstTimeStamp = (objWyBusAngles.Count == 0 ? 0 : objWyBusAngles[0].TimeStamp.Ticks);
			double dblAverage = (objWyBusAngles.Count == 0 ? 0 : objWyBusAngles.Average(a => a.Value));
			double[] dblX = objWyBusAngles.Select(a => TimeSpan.FromTicks(a.TimeStamp.Ticks - lngFirstTimeStamp).TotalSeconds).ToArray();
			double[] dblY = new double[objWyBusAngles.Count];

			for (int i = 0; i < objWyBusAngles.Count; i++)
			{
				dblY[i] = Math.Pow((objWyBusAngles[i].Value - dblAverage), 2);
			}

			return new Fitab(dblX, dblY).B;
		}


		/// <summary>
		/// Writes the absolute zero offset to the WyBus device. Only WyBusException becomes false;
		/// a failed cast or a null device object throws to the caller.
		/// </summary>
		public override bool WriteAbsoluteZero(double dblAbsoluteZero)
		{
			try
			{
				((WyBusMeasuringDevice) WyBusDeviceObj).WriteAbsoluteZeroOffset(dblAbsoluteZero);
				return true;
			}
			catch (WyBusException)
			{
				return false;
			}
		}


		/// <summary>
		/// Same pattern for the relative zero offset: true once the write call returns, false on
		/// WyBusException, and any other exception passes through.
		/// </summary>
		public override bool WriteRelativeZero(double dblRelativeZero)
		{
			try
			{
				((WyBusMeasuringDevice) WyBusDeviceObj).WriteRelativeZeroOffset(dblRelativeZero);
				return true;
			}
			catch (WyBusException)
			{
				return false;
			}
		}


		/// <summary>
		/// Reads the absolute zero offset from the device. NaN means a WyBusException occurred, so
		/// callers must test with double.IsNaN, since NaN never compares equal with ==.
		/// </summary>
		public override double ReadAbsoluteZero()
		{
			try
			{
				return ((WyBusMeasuringDevice)WyBusDeviceObj).ReadAbsoluteZeroOffset();
			}
			catch (WyBusException)
			{
				return Double.NaN;
			}
		}


		/// <summary>
		/// Relative-offset counterpart of ReadAbsoluteZero, again returning NaN on a
		/// WyBusException.
		/// </summary>
		public override double ReadRelativeZero()
		{
			try
			{
				return ((WyBusMeasuringDevice) WyBusDeviceObj).ReadRelativeZeroOffset();
			}
			catch (WyBusException)
			{
				return Double.NaN;
			}
		}


		/// <summary>
		/// Decides whether the latest angles are steady, using objWyBusAngles as UpdateValues
		/// stored it. It walks from newest to oldest over a window of 1.25 times the integration
		/// time and weights each value by how recent it is. It returns true only when enough values
		/// were taken and their scatter is below the limit. Both outputs stay NaN when the list is
		/// empty or too few values fall in the window.
		/// </summary>
		protected override bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime,
		                                         out double _dStableValue, out double _dScatter)
		{
			bool boRetVal = false;
			_dStableValue = Double.NaN;
			_dScatter = Double.NaN;

			if (objWyBusAngles.Count > 0)
			{
				// Integration time is read as milliseconds, times 10,000 ticks per millisecond and
				// times 1.25. For example, 1000 gives 12,500,000 ticks, a 1.25 s window.
				long lngTicksIntegration = (long)Math.Round(_nIntegrationTime * 10000 * 1.25);
				// The minimum count is the integration time over 750 with integer division: 1000
				// gives 1, 3000 gives 4, and anything below 750 gives 0.
				long intNrOfValues = _nIntegrationTime / 750;
				double angleSum = 0;
				double angleSumSqr = 0;
				double gewichtSum = 0;
				double anglesGew = 0;

				// Sample a time-increment larger than the integration time
				int n = 0;

				// Die ältesten Daten wegschmeissen
				long lngCutoffTime = _dtMeasuring.Ticks - 50000000;
				// The cutoff above lies 50,000,000 ticks (5 s) before _dtMeasuring. The window, by
				// contrast, is measured back from the newest sample's timestamp, so the two limits
				// act independently.
				long lngLastTimeStamp = objWyBusAngles[objWyBusAngles.Count - 1].TimeStamp.Ticks;
				long lngElapsedTime = 0;
				// The loop tests the elapsed time of the value taken in the previous step. The
				// value that first reaches or passes the window is therefore still counted before
				// the loop stops.
				for (int i = objWyBusAngles.Count - 1; i >= 0 && lngElapsedTime < lngTicksIntegration; i--)
				{
					// Nur Werte, die innerhalb der letzten 5 s empfangen worden
					if (objWyBusAngles[i].TimeStamp.Ticks <= lngCutoffTime)
					{
						// The first value at or before the cutoff ends the walk, and no older
						// entry is looked at.
						break;
					}
					n++;
					lngElapsedTime = lngLastTimeStamp - objWyBusAngles[i].TimeStamp.Ticks;
					double dblCurrentValue = objWyBusAngles[i].Value;
					double dblWeighting;
					// Weight is (1 - age / window) squared. The newest value gets 1 and one half a
					// window old gets 0.25; with a 1.25 s window, one 1.0 s old gets 0.04.
					dblWeighting = 1 - ((double)(lngLastTimeStamp - objWyBusAngles[i].TimeStamp.Ticks) / lngTicksIntegration);
					dblWeighting = Math.Pow(dblWeighting, 2);
					gewichtSum += dblWeighting;
					angleSum += dblCurrentValue;
					angleSumSqr += Math.Pow(dblCurrentValue, 2);
					anglesGew += dblCurrentValue * dblWeighting;
				}



				// The stable value is the weighted mean, e.g. values 10 and 12 with weights 1 and
				// 0.25 give (10 + 3) / 1.25 = 10.4. The limit test that follows is strict, so a
				// scatter equal to the limit does not count as stable.
				if (n >= intNrOfValues)
				{
					_dStableValue = anglesGew / gewichtSum;
					// Scatter is the unweighted sample standard deviation with n - 1 in the
					// denominator, computed from running sums; e.g. values 1, 2, 3 give sqrt((3*14
					// - 36) / 6) = 1. Rounding can leave the radicand of identical values just
					// below 0; it is taken as 0, their scatter.
					_dScatter = Math.Sqrt(Math.Max(0, (n * angleSumSqr - angleSum * angleSum) / (n * (n - 1))));

					// Abweichung kleiner als der eingestellte Grenzwert
					boRetVal = (_dScatter < _dScatterlimit);
				}
			}

			return boRetVal;
		}

		/// <summary>
		/// Relays a reversal-measurement state change to this device's own listeners through
		/// OnReversalMeasurementStateChanged. Sender, state, step and info are passed on unchanged.
		/// </summary>
		void objReversalMeasurement_ReversalMeasurementStateChanged(object sender, enmReversalMeasurementState reversalMeasurementState, enmReversalMeasurementStep step, string strStateInfo)
		{
			OnReversalMeasurementStateChanged(sender, reversalMeasurementState, step, strStateInfo);
		}

	}
}
