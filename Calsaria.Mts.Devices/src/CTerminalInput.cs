/*
 * Represents a measurement device whose angle is supplied directly instead of read from a sensor.
 * A caller places the value in dblStableAngle, and WaitUntilValueIsStable then publishes it as the
 * current stable angle. The reversal measurement overloads do no work and report success. Reset
 * clears both angles to NaN, so the next wait asks for a repeat until a new value arrives. The
 * manager-based constructors give every instance the same fixed serial number and an empty WyBus
 * serial. The connection-based constructor passes the ID and connection to the base class and sets
 * only the device type.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace Calsaria.Mts.Devices
{
	public class CTerminalInput : CMeasurementDevice
	{
		#region CONSTRUCTORS

		public CTerminalInput(int intID, SqlCeConnection cn)
			: base(intID, cn)
		{
			measurementDeviceType = enmMeasurementDeviceType.TerminalInput;
		}

		public CTerminalInput(CMeasurementDeviceManager objMeasurementDeviceManager)
		{
            measurementDeviceType = enmMeasurementDeviceType.TerminalInput;

            this.strSerialNumber = "#Terminal#";
            this.strSerialNumberWyBus = "";
			this.strDeviceTypeName = "Terminal Input";

			SetDeviceImages();

			objDeviceManager = objMeasurementDeviceManager;
		}

        public CTerminalInput(CMeasurementDeviceManager objMeasurementDeviceManager, enmDeviceAxis axis)
        {
            measurementDeviceType = enmMeasurementDeviceType.TerminalInput;

            this.strSerialNumber = "#Terminal#";
            this.strSerialNumberWyBus = "";
            this.strDeviceTypeName = "Terminal Input";

            SetDeviceImages();

            deviceAxis = axis;
            objDeviceManager = objMeasurementDeviceManager;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Reports a stable value whenever the entered angle is finite. No scatter or integration
        /// time applies here, so both outputs are 0 and the timing and limit parameters are
        /// ignored.
        /// </summary>
        protected override bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime, out double _dStableValue, out double _dScatter)
        {
            _dScatter = 0;
            _dStableValue = 0;
            return (!Double.IsNaN(dblStableAngle) && !Double.IsInfinity(dblStableAngle));
        }

        /// <summary>
        /// Checks only for NaN, so an infinite entry is accepted here even though CheckStableValue
        /// rejects it. On success it sets both stable flags and copies the entered angle into the
        /// current angle.
        /// </summary>
        public override enmMeasurementFailedAction WaitUntilValueIsStable(bool blnShowStatusWindow, bool blnShowFailedMessages)
		{
			if (!Double.IsNaN(dblStableAngle))
			{
				blnHasStableAngle = true;
				stableValueState = enmStableValueState.StableValue;
				dblCurrentAngle = dblStableAngle;
				return enmMeasurementFailedAction.None;
			}
			else
			{
				return enmMeasurementFailedAction.RepeatMeasurement;
			}
		}

		public override bool PerformReversalMeasurement()
		{
            return true;
		}

        public override bool PerformReversalMeasurement(enmReversalMeasurementType reversalMeasurementType)
        {
            return true;
        }

        public override bool PerformReversalMeasurement(Form objForm)
        {
            return true;
        }

        protected override void SetDeviceImages()
        {
            imgDeviceImage = Calsaria.Mts.Devices.Properties.Resources.img_keyboard;
            imgDeviceImageTop = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_top;
            imgDeviceImageFront = imgDeviceImageLeft = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_front;
            imgDeviceImageRight = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_right;
            imgDeviceImageLeft = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_left;
            imgDeviceImageAngTop = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_top;
            imgDeviceImageAngFront = imgDeviceImageAngLeft = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_front;
            imgDeviceImageAngRight = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_ang_right;
            imgDeviceImageAngBack = Calsaria.Mts.Devices.Properties.Resources.img_blue_level_back;

            imgMeasuringDeviceFrame = Calsaria.Mts.Devices.Properties.Resources.img_sensor_blue_clino_hp;  
        }

		/// <summary>
		/// Clearing dblStableAngle makes the following WaitUntilValueIsStable return
		/// RepeatMeasurement until a new angle is entered.
		/// </summary>
		public override void Reset()
		{
			dblStableAngle = System.Double.NaN;
            dblCurrentAngle = System.Double.NaN;
		}

		#endregion
	}
}
