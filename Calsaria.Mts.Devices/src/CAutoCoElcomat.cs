/*
 * Finds an Elcomat autocollimator on the WyBus serial ports and presents it as two measurement
 * devices, one per axis, which share a single Elcomat connection. ListDevices runs on a discovery
 * instance. It connects on the first suitable port and builds an X instance and a Y instance
 * through the three-argument constructor. Each axis instance subscribes to the shared Elcomat's
 * eventNewValues and keeps only its own axis value. The discovery instance passes the axis
 * instances' NewAngleAvailable events on to its own subscribers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Mts.Devices.Properties;
using Calsaria.Support.IO;

namespace Calsaria.Mts.Devices
{
    internal class CAutoCoElcomat : CAutoCollimator
    {
        /// <summary>
        /// The three-argument constructor replaces this fresh object with the shared one, so every
        /// axis instance talks to the same connection.
        /// </summary>
        private Elcomat objElcomat = new Elcomat();

        /// <summary>
        /// Only the discovery instance assigns these two, in ListDevices; on axis instances they
        /// stay null.
        /// </summary>
        private CMeasurementDevice mdX;
        private CMeasurementDevice mdY;

        public CAutoCoElcomat(int intID, SqlCeConnection cn)
            : base(intID, cn)
        {
        }

        /// <summary>
        /// Used for discovery: no axis, serial number or device type is set here, only the manager
        /// needed for the WyBus lookup.
        /// </summary>
        public CAutoCoElcomat(CMeasurementDeviceManager objDeviceManager)
            : base(objDeviceManager)
        {
            CTrace.TraceStartMethod();

            this.objDeviceManager = objDeviceManager;

            CTrace.TraceEndMethod();
        }

        public CAutoCoElcomat(CMeasurementDeviceManager objDeviceManager, Elcomat objElcomat, enmDeviceAxis axis)
            : base(objDeviceManager)
        {
            CTrace.TraceStartMethod();
            this.objDeviceManager = objDeviceManager;
            this.objElcomat = objElcomat;
            this.objElcomat.eventNewValues += objElcomat_eventNewValues;
            strDeviceTypeName = objElcomat.DeviceName;
            strSerialNumber = objElcomat.SerialNumber;
            // The axis enum name is appended, so a serial number S1 gives S1X and S1Y, keeping the
            // two instances apart on the bus.
            strSerialNumberWyBus = objElcomat.SerialNumber + axis;
            deviceAxis = axis;
            IsMultiAxisDevice = true;
            calsariaDeviceType = enmCalsariaDeviceType.Elcomat;
            CTrace.TraceEndMethod();
        }

        public override List<CMeasurementDevice> ListDevices()
        {
            CTrace.TraceStartMethod();
            try
            {
                SetDeviceImages();

                strDeviceTypeName = "Elcomat";

                // Only ports whose WyBus interface exists and has the P232_AUTOCOL type are tried.
                foreach (var portName in Config.WyBus.SerialPorts)
                {
                    CTrace.TraceInformation("Searching Elcomat on " + portName);
                    var wyBusInterface = objDeviceManager.WyBus.GetInterface(portName);

                    if (wyBusInterface != null
                        && wyBusInterface.PortType == Calsaria.WyBus.WyBusSerialPortType.P232_AUTOCOL)
                    {
                        // IsConnected is set on the discovery instance itself, which is not
                        // returned to the caller.
                        IsConnected = objElcomat.Connect(wyBusInterface.Name);

                        if (IsConnected)
                        {
                            CTrace.TraceInformation("Elomat found on" + portName);
                            mdX = new CAutoCoElcomat(objDeviceManager, objElcomat, enmDeviceAxis.X);
                            mdX.IsConnected = true;

                            mdY = new CAutoCoElcomat(objDeviceManager, objElcomat, enmDeviceAxis.Y);
                            mdY.IsConnected = true;

                            mdX.NewAngleAvailable += mdX_NewAngleAvailable;
                            mdY.NewAngleAvailable += mdY_NewAngleAvailable;

                            // The search stops at the first port that connects, so any later ports
                            // are never tried.
                            return new List<CMeasurementDevice>{mdX ,mdY};
                        }
                    }
                }

                // Reached only when no port connected, so the shared Elcomat is released before an
                // empty list is returned.
                if (objElcomat != null)
                {
                    objElcomat.Disconnect();
                }

                return new List<CMeasurementDevice>();
            }
            catch (Exception e)
            {
                var objErrorArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);
                CTrace.TraceException(this, objErrorArguments);
                // Errors are shown to the user and an empty list is returned, so callers see no
                // device instead of an exception.
                CException.ShowException(objErrorArguments);

                return new List<CMeasurementDevice>();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Called for every sample pair from the shared Elcomat; each instance takes just the value
        /// matching its Axis.
        /// </summary>
        private void UpdateDeviceValue(double dblX, double dblY)
        {
            switch (Axis)
            {
                case enmDeviceAxis.X:
                    // The X reading is negated, for example 0.5 becomes -0.5; NaN stays NaN and
                    // sets blnHasError.
                    dblCurrentAngle = dblX * -1;
                    blnHasError = double.IsNaN(dblX);
                    OnNewAngleAvalilable(this, dblCurrentAngle, DateTime.Now);
                    break;

                case enmDeviceAxis.Y:
                    dblCurrentAngle = dblY;
                    blnHasError = double.IsNaN(dblY);
                    OnNewAngleAvalilable(this, dblCurrentAngle, DateTime.Now);
                    break;
            }
        }

        /// <summary>
        /// The measuring time, scatter limit and integration time are ignored. The latest angle
        /// counts as stable with zero scatter unless it is NaN.
        /// </summary>
        protected override bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime, out double _dStableValue, out double _dScatter)
        {
            if (double.IsNaN(dblCurrentAngle))
            {
                _dScatter = double.NaN;
                _dStableValue = double.NaN;

                return false;
            }

            _dScatter = 0.0;
            _dStableValue = dblCurrentAngle;

            return true;
        }

        public override void Dispose()
        {
            // Each axis instance's Dispose also unsubscribes from and disconnects the shared
            // Elcomat, so Disconnect can be called more than once on it.
            if (mdX != null) mdX.Dispose();
            if (mdY != null) mdY.Dispose();

            if (objElcomat != null)
            {
                objElcomat.eventNewValues -= objElcomat_eventNewValues;
                objElcomat.Disconnect();
            }

            objElcomat = null;

            base.Dispose();
        }

        public override void StartContinuousReading()
        {
            objElcomat.StartReading();
        }

        public override void StopContinuousReading()
        {
            objElcomat.StopReading();
        }

        public override bool ReadZapperState()
        {
            // Reads the status straight from the shared Elcomat.
            return objElcomat.ZapperStatus;
        }

        public override bool PerformReversalMeasurement()
        {
            // These overloads report success without sending anything to the device.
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

        public override bool PerformReversalMeasurement(Form objForm, enmReversalMeasurementType reversalMeasurementType)
        {
            return true;
        }

        #region EventHandlers

        /// <summary>
        /// Public so that it can be attached to the shared Elcomat's eventNewValues in the axis
        /// constructor and removed in Dispose.
        /// </summary>
        public void objElcomat_eventNewValues(double _x, double _y)
        {
            UpdateDeviceValue(_x, _y);
        }

        /// <summary>
        /// Passes an axis instance's event on unchanged, keeping the axis instance as sender so
        /// listeners can tell X from Y.
        /// </summary>
        private void mdY_NewAngleAvailable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            OnNewAngleAvalilable(sender, dblAngle, dtTimeStamp);
        }

        private void mdX_NewAngleAvailable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            OnNewAngleAvalilable(sender, dblAngle, dtTimeStamp);
        }

        #endregion EventHandlers
    }
}
