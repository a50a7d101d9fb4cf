/*
 * Provides a placeholder device of type Idle that stands for no hardware and always reports a
 * stable angle of zero. The manager constructors set a fixed serial number, an empty WyBus serial
 * number and a cancel image, and one of them also sets an axis. WaitUntilValueIsStable marks the
 * value as stable at once. Reset sets both angles to NaN until the next wait puts them back to
 * zero.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Calsaria.Mts.Devices.Properties;

namespace Calsaria.Mts.Devices
{
    internal class CIdle : CMeasurementDevice
    {
        /// <summary>
        /// This database constructor sets only the type, leaving serial number, name and image to
        /// the base class.
        /// </summary>
        public CIdle(int intID, SqlCeConnection cn)
            : base(intID, cn)
        {
            measurementDeviceType = enmMeasurementDeviceType.Idle;
        }

        public CIdle(CMeasurementDeviceManager objMeasurementDeviceManager)
        {
            measurementDeviceType = enmMeasurementDeviceType.Idle;

            strSerialNumber = "#Idle#";
            strSerialNumberWyBus = "";
            strDeviceTypeName = "Idle";

            DeviceImage = Calsaria.Mts.Devices.Properties.Resources.img_cancel_32; ;

            objDeviceManager = objMeasurementDeviceManager;
        }

        public CIdle(CMeasurementDeviceManager objMeasurementDeviceManager, enmDeviceAxis axis)
        {
            measurementDeviceType = enmMeasurementDeviceType.Idle;

            strSerialNumber = "#Idle#";
            strSerialNumberWyBus = "";
            strDeviceTypeName = "Idle";

            DeviceImage = Calsaria.Mts.Devices.Properties.Resources.img_cancel_32; ;

            deviceAxis = axis;
            objDeviceManager = objMeasurementDeviceManager;
        }

        /// <summary>
        /// The placeholder value is always zero and always accepted, whatever limits are passed.
        /// </summary>
        protected override bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime, out double _dStableValue, out double _dScatter)
        {
            _dScatter = 0.0;
            _dStableValue = 0.0;

            return true;
        }

        /// <summary>
        /// Returns at once with a stable zero and no failure action, so a measurement sequence
        /// never waits on this device.
        /// </summary>
        public override enmMeasurementFailedAction WaitUntilValueIsStable(bool blnShowStatusWindow, bool blnShowFailedMessages)
        {
            blnHasStableAngle = true;
            stableValueState = enmStableValueState.StableValue;
            dblCurrentAngle =  dblStableAngle = 0.0;

            return enmMeasurementFailedAction.None;
        }

        public override bool PerformReversalMeasurement()
        {
            // Reversal measurements succeed without doing anything.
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

        public override void Reset()
        {
            // After Reset both angles read NaN until WaitUntilValueIsStable sets them back to
            // zero.
            dblStableAngle = Double.NaN;
            dblCurrentAngle = Double.NaN;
        }
    }
}
