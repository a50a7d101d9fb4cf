/*
 * Drives a single-axis laser through a DX10 adaptor object and turns its callbacks into angle
 * readings and error reports for the COpticalDevice base. Connect opens the link and sets the
 * identity fields. ML10 update callbacks store each reading with its time, mark failed readings as
 * NaN and raise OnNewAngleAvalilable. ML10 status callbacks set the preheat flag and raise
 * OnLaserError. CheckStableValue then hands out the stored reading only while it is fresh. The
 * shared flag blnHasError links the two callback paths: a good reading clears it, and a status
 * change is reported only while it is clear.
 */
using System;
using System.Data.SqlServerCe;
using System.Reflection;
using DX10SDKADAPTORLib;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Summary description for CLaserMeltazo.
    /// </summary>
    public partial class CLaserMeltazo : Calsaria.Mts.Devices.COpticalDevice
    {
        #region Constants

        /// <summary>
        /// Bit 0 of the count status that comes with a reading; when it is set, the reading counts
        /// as failed. Example: a status of 5 has bit 0 set and gives NaN, while 4 does not.
        /// </summary>
        private const int C_COUNT_MEASUREMENT_ERROR = 1;

        #endregion Constants

        #region Attributes

        /// <summary>
        /// Adaptor to the laser hardware. Connect hands over to InitDx10 while this is null, and
        /// ClearError checks for null. StartContinuousReading does not check, so the adaptor has to
        /// exist before it is called.
        /// </summary>
        private DX10SDKADAPTORLib.DX10AdaptorClass dx10;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Creates the device from its stored ID and database connection through the base
        /// constructor, then fixes the laser and Meltazo type values.
        /// </summary>
        public CLaserMeltazo(int intID, SqlCeConnection cn)
            : base(intID, cn)
        {
            measurementDeviceType = enmMeasurementDeviceType.Laser;
            calsariaDeviceType = enmCalsariaDeviceType.Meltazo;
        }

        /// <summary>
        /// Creates the device for a device manager. The base is built with its parameterless
        /// constructor, so no ID or connection is passed on.
        /// </summary>
        public CLaserMeltazo(CMeasurementDeviceManager objDeviceManager)
        {
            CTrace.TraceInformation("Loading Meltazo object");

            measurementDeviceType = enmMeasurementDeviceType.Laser;
            calsariaDeviceType = enmCalsariaDeviceType.Meltazo;
            this.objDeviceManager = objDeviceManager;

            CTrace.TraceEndMethod();
        }

        #endregion Constructor

        #region Public methods

        public void Connect()
        {
            // With no adaptor yet, InitDx10 runs instead, and this call ends without opening a
            // connection.
            if (dx10 == null)
            {
                InitDx10();
                return;
            }
            try
            {
                //Only connect methodes
                dx10.Disconnect();
                // The serial number field is passed by reference and, on success, is overwritten
                // with the adaptor's DX10SerialNumber.
                if (dx10.Connect(ref strSerialNumber) == true)
                {
                    IsConnected = true;
                    strDeviceTypeName = "Meltazo";
                    strSerialNumber = dx10.DX10SerialNumber;
                    // Serial number plus the axis name, e.g. serial 1234 gives "1234X".
                    strSerialNumberWyBus = strSerialNumber + enmDeviceAxis.X.ToString();
                    deviceAxis = enmDeviceAxis.X;
                    IsMultiAxisDevice = false;
                    calsariaDeviceType = enmCalsariaDeviceType.Meltazo;

                    // Readings are taken continuously from connect onward, which is the same mode
                    // StartContinuousReading sets.
                    dx10.MeasurementMode = MEASUREMENT_MODES.MODE_CONTINUOUS;
                    dx10.ResetCompensation();

                    // Runs the EC10 update and status handlers once directly with the current
                    // adaptor state, without waiting for an event.
                    dx10_EC10Updated(dx10);
                    EC10_STATUS_CODES countStatusCodes = dx10.EC10Status;
                    dx10_EC10StatusChanged(dx10, dx10.EC10Status);
                }
                else
                {
                    // A refused connection clears only the connected flag; the serial number stays
                    // as the adaptor handed it back.
                    IsConnected = false;
                }
            }
            catch (System.Exception ex)
            {
                // Failures are traced and not rethrown, so IsConnected keeps whatever value it had
                // when the exception occurred.
                CTrace.TraceException(this, new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex));
            }
        }

        #endregion Public methods

        #region Protected methods

        protected override string GetDeviceTypeName()
        {
            // Returns the name set by a successful Connect, or the field's earlier value before
            // that.
            return strDeviceTypeName;
        }

        private void OnDx10StatusChanged(object obj, DX10_STATUS_CODES newVal)
        {
            IMeltazoDX10 dx10Tmp = obj as IMeltazoDX10;
            // Any status other than no-error clears the serial number and marks the device
            // disconnected. No-error takes the serial number from the sender.
            if (newVal == DX10_STATUS_CODES.DX10_NO_ERROR)
            {
                strSerialNumber = dx10Tmp.DX10SerialNumber;
                IsConnected = true;
            }
            else
            {
                strSerialNumber = "";
                IsConnected = false;
            }
        }

        private void OnML10Updated(object obj)
        {
            COUNT_STATUS_CODES nCountStatusCodes;
            IMeltazoDX10 dx10Tmp = obj as IMeltazoDX10;

            short nSignalLevel = dx10Tmp.SignalStrength;
            // Divides by 31 and multiplies by 100, and the cast truncates: level 31 gives 100, and
            // 15 gives 48.39, which becomes 48.
            bytSignalStength = (byte)((((double)nSignalLevel) / 31.0) * 100.0);
            double dblVal = dx10Tmp.GetLaserMeasurement(out nCountStatusCodes);

            // A failed reading still raises OnNewAngleAvalilable, with NaN and the current time,
            // so listeners see the failure. dtCurrentAngleDateTime is left unchanged, so
            // CheckStableValue's 2-second limit keeps counting from the last good reading.
            if (((int)nCountStatusCodes & C_COUNT_MEASUREMENT_ERROR) != 0)
            {
                CTrace.TraceWarning("Laser: Error reading laser:" + nCountStatusCodes.ToString());
                dblVal = Double.NaN;
                dblCurrentAngle = Double.NaN;
                dblStableAngle = Double.NaN;
                OnNewAngleAvalilable(this, dblVal, DateTime.Now);
                return;
            }

            dblCurrentAngle = dblVal;
            dblStableAngle = dblVal;
            // Clearing the flag on a good reading lets OnML10StatusChanged report an error again.
            blnHasError = false;
            dtCurrentAngleDateTime = DateTime.Now;
            OnNewAngleAvalilable(this, dblVal, dtCurrentAngleDateTime);
        }

        private void OnML10StatusChanged(object obj, ML10_STATUS_CODES newVal)
        {
            // The preheat flag follows this bit on every status change, before the duplicate check
            // below can return.
            if ((newVal & ML10_STATUS_CODES.ML10_LASER_WARMERR_PREHEAT) == ML10_STATUS_CODES.ML10_LASER_WARMERR_PREHEAT)
            {
                blnIsPreheating = true;
            }
            else
            {
                blnIsPreheating = false;
            }

            // Just because we have an error condition doesn't mean that it's new
            if (blnHasError) return;
            // Set before the event is raised, so later status changes stay silent until a good
            // reading in OnML10Updated clears the flag. Any status change reaches this point, so
            // one without known error bits is reported with the "Unknown error" text.
            blnHasError = true;

            SLaserErrorEventArgs err = default(SLaserErrorEventArgs);
            err.ErrorCode = (int)newVal;
            err.ErrorDescription = GetML10StatusDescription(newVal);
            OnLaserError(this, err);
        }

        private void OnEC10Updated(object obj)
        {
        }
        private void OnEC10StatusChanged(object obj, EC10_STATUS_CODES newVal)
        {
        }
        #endregion Protected methods

        #region Protected methods

        /// <summary>
        ///
        /// </summary>
        /// <param name="_dtMeasuring">The system time at the start of the
        /// measurement process</param>
        /// <param name="_dScatterlimit">Scatter of laser we need to suffice</param>
        /// <param name="_nIntegrationTime">Minimal integration time needed</param>
        /// <param name="_dStableValue">The measured stable value</param>
        /// <param name="_dScatter">The measured stable scatter</param>
        protected override bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime,
            out Double _dStableValue, out Double _dScatter)
        {
            // We wait no more than 2 seconds on a new value!
            if ((DateTime.Now - dtCurrentAngleDateTime).TotalMilliseconds > 2000)
            {
                // A reading older than 2000 ms is discarded. Because the fields are overwritten
                // with NaN, later calls also return false until OnML10Updated stores a new
                // reading. Example: a reading at 10.0 s and a call at 12.5 s give false.
                dblCurrentAngle = Double.NaN;
                dblStableAngle = Double.NaN;
            }

            if (Double.IsNaN(dblCurrentAngle))
            {
                _dScatter = Double.NaN;
                _dStableValue = Double.NaN;
                return false;
            }

            // A fresh reading is returned as the stable value with a scatter of 0.
            _dScatter = 0;
            _dStableValue = dblCurrentAngle;
            return true;
        }

        #endregion Protected methods

        #region Public methods

        /// <summary>
        /// Clears the errors of the laser
        /// </summary>
        public override void ClearError()
        {
            // Without an adaptor nothing is cleared, including the base's error state.
            if (dx10 != null)
            {
                dx10.ClearErrors();
                base.ClearError();

                CTrace.TraceInformation("DX10 laser error cleared");
            }
        }

        private String GetML10StatusDescription(DX10SDKADAPTORLib.ML10_STATUS_CODES code)
        {
            // Each checked bit that is set appends its text, so several can combine. Example: beam
            // error plus laser fail gives "Beam Loss" and "Laser fail", each followed by a
            // newline.
            String errDesc = "";
            if ((code & ML10_STATUS_CODES.ML10_LASER_BEAM_ERROR) == ML10_STATUS_CODES.ML10_LASER_BEAM_ERROR)
                errDesc += "Beam Loss\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_BEAM_WARNING) == ML10_STATUS_CODES.ML10_LASER_BEAM_WARNING)
                errDesc += "Beam Low\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_HSERR) == ML10_STATUS_CODES.ML10_LASER_HSERR)
                errDesc += "High speed error\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_FAIL) == ML10_STATUS_CODES.ML10_LASER_FAIL)
                errDesc += "Laser fail\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_WARMERR_TEMPLOW) == ML10_STATUS_CODES.ML10_LASER_WARMERR_TEMPLOW)
                errDesc += "Laser too cold\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_WARMERR_TEMPHIGH) == ML10_STATUS_CODES.ML10_LASER_WARMERR_TEMPHIGH)
                errDesc += "Laser too hot\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_WARMERR_UNSTABLE) == ML10_STATUS_CODES.ML10_LASER_WARMERR_UNSTABLE)
                errDesc += "Lase unstable\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_NORESPONSE) == ML10_STATUS_CODES.ML10_LASER_NORESPONSE)
                errDesc += "Laser is not responding\n";

            if ((code & ML10_STATUS_CODES.ML10_LASER_WARMERR_PREHEAT) == ML10_STATUS_CODES.ML10_LASER_WARMERR_PREHEAT)
                errDesc += "Preheat";

            if ((code & ML10_STATUS_CODES.ML10_LASER_BEAM_INSTABILITY) == ML10_STATUS_CODES.ML10_LASER_BEAM_INSTABILITY)
                errDesc += "Stability loss";

            // Only when none of the checked bits is set does the text fall back to the code's
            // ToString value in parentheses.
            if (errDesc == "")
                errDesc = "Unknown error (" + code.ToString()+")";

            return errDesc;
        }

        #endregion Public methods

        #region Reversal measurements

        /// <summary>
        /// PerformReversalMeasurement: Needed to be implemented due to derivation from CLaser class.
        /// </summary>
        public override bool PerformReversalMeasurement()
        {
            // Reports success at once; none of the four overloads takes a reversal measurement for
            // this device.
            return true;
        }
        /// <summary>
        /// PerformReversalMeasurement: Needed to be implemented due to derivation from CLaser class.
        /// </summary>
        public override bool PerformReversalMeasurement(enmReversalMeasurementType reversalMeasurementType)
        {
            return true;
        }
        /// <summary>
        /// PerformReversalMeasurement: Needed to be implemented due to derivation from CLaser class.
        /// </summary>
        public override bool PerformReversalMeasurement(System.Windows.Forms.Form objForm)
        {
            return true;
        }
        /// <summary>
        /// PerformReversalMeasurement: Needed to be implemented due to derivation from CLaser class.
        /// </summary>
        public override bool PerformReversalMeasurement(System.Windows.Forms.Form objForm, enmReversalMeasurementType reversalMeasurementType)
        {
            return true;
        }
        #endregion Reversal measurements

        #region Continuous reading methodes
        public override void StartContinuousReading()
        {
            dx10.MeasurementMode = MEASUREMENT_MODES.MODE_CONTINUOUS;
            IsContinuousReading = true;
        }

        public override void StopContinuousReading()
        {
            // Only the flag changes; the adaptor stays in continuous mode.
            IsContinuousReading = false;
        }
        #endregion Continuous reading methodes

        #region Event handlers

        private void dx10_DX10StatusChanged(object obj, DX10_STATUS_CODES newVal)
        {
            // Each dx10_ handler only forwards its arguments to the matching On... method.
            OnDx10StatusChanged(obj, newVal);
        }

        private void dx10_ML10Updated(object obj)
        {
            OnML10Updated(obj);
        }

        private void dx10_ML10StatusChanged(object obj, ML10_STATUS_CODES newVal)
        {
            OnML10StatusChanged(obj, newVal);
        }

        private void dx10_EC10Updated(object obj)
        {
            OnEC10Updated(obj);
        }
        private void dx10_EC10StatusChanged(object obj, DX10SDKADAPTORLib.EC10_STATUS_CODES newVal)
        {
            OnEC10StatusChanged(obj, newVal);
        }
        #endregion Event handlers
    }
}
