/*
 * Finds the optical measuring devices, keeps them in one list and passes their readings on as
 * events. The devices are an Elcomat autocollimator found on a serial port, a Meltazo laser, and a
 * KeySight laser that is tried only when its DLLs are present. ListDevices must run first, because
 * it stores the device manager that the later methods read. Each search detaches the old event
 * handlers before reconnecting, so readings are not raised twice. StartSampling starts only the
 * devices whose kind appears in the manager's selected devices, while StopSampling and Dispose act
 * on every instance that exists.
 */
using System;
using System.Collections.Generic;
using Calsaria.Mts.Controls;
using Calsaria.WyBus;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Calsaria.Mts.Devices
{
    public class COpticalDeviceManager
    {
        /// <summary>
        /// ListDevices clears and refills this same instance. UpdateElcomatValues looks up its
        /// Elcomat entries here, so replacing the list through the setter changes which entries
        /// receive Elcomat readings.
        /// </summary>
        private List<CMeasurementDevice> lstMeasurementDevices = new List<CMeasurementDevice>();
        public List<CMeasurementDevice> MeasurementDevices 
        {
            get { return lstMeasurementDevices; }
            set { lstMeasurementDevices = value;}
        }

        #region Events
        /// <summary>
        /// Raised from two sources: the Elcomat IR zapper callback, which builds new args with this
        /// manager as sender, and the KeySight relay, which passes that device's own sender and
        /// args.
        /// </summary>
        public event ZapperStateChangedHandler ZapperStateChanged;
        public event NewAngleAvailableDelegate NewAngleAvailable;
        #endregion

        #region Callbacks
        #region Elcomat
        /// <summary>
        /// The Elcomat reports both axes in one call, so the pair is handed to UpdateElcomatValues,
        /// which splits it into the X and Y list entries.
        /// </summary>
        private void acElcomat_eventNewValues(double _x, double _y)
        {
            UpdateElcomatValues(_x, _y);
        }

        private void acElcomat_eventIRZapperPressed(bool _bZapper)
        {
            if (ZapperStateChanged != null) 
                ZapperStateChanged(this, new SZapperStateEventArgs(_bZapper, false));
        }
        #endregion
        #region Meltazo
        /// <summary>
        /// Keeps the laser's own sender, so subscribers can tell which device measured the angle.
        /// </summary>
        private void objMeltazo_NewAngleAvailable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            if (NewAngleAvailable != null) NewAngleAvailable(sender, dblAngle, dtTimeStamp);
        }
        #endregion
        #region KeySight
        private void objKeySight_NewAngleAvailable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            if (NewAngleAvailable != null) NewAngleAvailable(sender, dblAngle, dtTimeStamp);
        }

        private void objKeySight_ZapperStateChanged(object sender, SZapperStateEventArgs e)
        {
            if (ZapperStateChanged != null) ZapperStateChanged(sender, e);
        } 
        #endregion
        #endregion
        /// <summary>
        /// Returns the same list object as MeasurementDevices, not a copy. If an exception occurs,
        /// it is traced and the list is returned holding whatever was added before the failure.
        /// </summary>
        public List<CMeasurementDevice> ListDevices(CMeasurementDeviceManager objDeviceManager)
        {
            CTrace.TraceInformation("Searching optical devices");
            lstMeasurementDevices.Clear();

            // ListElcomatDevices, StartSampling and WaitForPreheatingLaser read this field, so
            // they rely on ListDevices having been called first.
            this.objDeviceManager = objDeviceManager;
            try
            {
                lstMeasurementDevices.AddRange(ListElcomatDevices());

                #region Meltazo
                if (lsrMeltazo == null)
                {
                    lsrMeltazo = new CLaserMeltazo(objDeviceManager);
                }
                else
                {
                    // Detaching before Connect and reattaching only on success leaves at most one
                    // handler after repeated searches. The Meltazo instance is kept even when it
                    // does not connect.
                    lsrMeltazo.NewAngleAvailable -= objMeltazo_NewAngleAvailable;
                }
                lsrMeltazo.Connect();
                if (lsrMeltazo.IsConnected)
                {
                    lsrMeltazo.NewAngleAvailable += objMeltazo_NewAngleAvailable;
                    lstMeasurementDevices.Add(lsrMeltazo);
                }
                #endregion 

                #region KeySight
                // KeySight is only created when the listed DLL files sit in the application's
                // startup folder. Otherwise any existing instance is left as it was.
                if (File.Exists(Application.StartupPath + "\\E1735A.dll") && File.Exists(Application.StartupPath + "\\E1735ACore.dll")
                    && File.Exists(Application.StartupPath + "\\E1736A.dll") && File.Exists(Application.StartupPath + "\\E1735ACore.dll"))
                {
                    if (lsrKeySight == null)
                    {
                        lsrKeySight = new CLaserKeySight();
                    }
                    else
                    {
                        // Both KeySight handlers are removed before reconnecting, for the same
                        // reason as the Meltazo handler: each search must leave at most one
                        // subscription.
                        lsrKeySight.NewAngleAvailable -= objKeySight_NewAngleAvailable;
                        lsrKeySight.ZapperStateChanged -= objKeySight_ZapperStateChanged;
                    }
                    if (lsrKeySight.Connect())
                    {
                        lstMeasurementDevices.Add(lsrKeySight);
                        lsrKeySight.NewAngleAvailable += objKeySight_NewAngleAvailable;
                        lsrKeySight.ZapperStateChanged += objKeySight_ZapperStateChanged;
                    }
                    else
                    {
                        // A KeySight that fails to connect is disposed and the field is cleared,
                        // so StartSampling and StopSampling skip it until the next search.
                        lsrKeySight.Dispose();
                        lsrKeySight = null;
                    }
                }
                #endregion 
            }
            catch (Exception ex)
            {
                ErrorEventArguments objEvtArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objEvtArgs);
            }
            return lstMeasurementDevices;
        }

        /// <summary>
        /// Probes the configured serial ports in order and stops at the first one where Connect
        /// succeeds. It returns two entries for that instrument, or an empty list when no port
        /// answers or an exception is thrown.
        /// </summary>
        private List<CMeasurementDevice> ListElcomatDevices()
        {
            if (acElcomat == null)
            {
                acElcomat = new Calsaria.Support.IO.Elcomat();
            }
            else
            {
                acElcomat.eventNewValues -= acElcomat_eventNewValues;
                acElcomat.eventIRZapperPressed -= acElcomat_eventIRZapperPressed;
            }

            try
            {
                // Releases any earlier connection before the ports are probed again.
                acElcomat.Disconnect();
                foreach (string str in Config.WyBus.SerialPorts)
                {
                    CTrace.TraceInformation("Searching Elcomat on " + str);

                    WyBusInterface wyBusInterface = objDeviceManager.WyBus.GetInterface(str);
                    // Interfaces that are missing or have an empty name are skipped without being
                    // probed.
                    if (wyBusInterface != null && wyBusInterface.Name != "")
                    {
                        // Only the last '/'-separated part of the interface name is passed on. For
                        // example, "x/y/COM3" becomes "COM3".
                        if (acElcomat.Connect(wyBusInterface.Name.Split(new char[] { '/' }).Last()))
                        {
                            CTrace.TraceInformation("Elcomat found on" + str);
                            // Handlers are attached only after a successful connect; any earlier
                            // ones were removed at the top of this method.
                            acElcomat.eventNewValues += acElcomat_eventNewValues;
                            acElcomat.eventIRZapperPressed += acElcomat_eventIRZapperPressed;

                            // One physical Elcomat appears as two list entries, one per axis, both
                            // with the same serial number.
                            CMeasurementDevice objAxisX = new COpticalDevice(enmDeviceAxis.X, enmMeasurementDeviceType.Autocollimator, enmCalsariaDeviceType.Elcomat);
                            objAxisX.IsConnected = true;
                            objAxisX.SerialNumber = acElcomat.SerialNumber;

                            CMeasurementDevice objAxisY = new COpticalDevice(enmDeviceAxis.Y, enmMeasurementDeviceType.Autocollimator, enmCalsariaDeviceType.Elcomat);
                            objAxisY.IsConnected = true;
                            objAxisY.SerialNumber = acElcomat.SerialNumber;

                            return new List<CMeasurementDevice>() { objAxisX, objAxisY };
                        }
                    }
                }
                // When no port answers, the instance is disconnected but kept, so StopSampling and
                // Dispose still reach it.
                if (acElcomat != null) acElcomat.Disconnect();
                return new List<CMeasurementDevice>();
            }
            catch (Exception ex)
            {
                ErrorEventArguments objEvtArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objEvtArgs);
                return new List<CMeasurementDevice>();
            }
        }

        /// <summary>
        /// Uses the first Elcomat X entry and the first Y entry in the list. X is negated and Y is
        /// passed as is, so a reading of (0.5, 0.2) is published as -0.5 and 0.2. Both are stamped
        /// with the current time. If the list has no matching entry, that axis is dropped.
        /// </summary>
        private void UpdateElcomatValues(double dblX, double dblY)
        {
            try
            {
                CMeasurementDevice objDeviceX = lstMeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Autocollimator
                    && md.CalsariaDeviceType == enmCalsariaDeviceType.Elcomat && md.Axis == enmDeviceAxis.X);

                if (objDeviceX != null && NewAngleAvailable != null)
                {
                    NewAngleAvailable(objDeviceX, dblX * -1, DateTime.Now);
                }

                CMeasurementDevice objDeviceY = lstMeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Autocollimator
                    && md.CalsariaDeviceType == enmCalsariaDeviceType.Elcomat && md.Axis == enmDeviceAxis.Y);
                if (objDeviceY != null && NewAngleAvailable != null)
                {
                    NewAngleAvailable(objDeviceY, dblY, DateTime.Now);
                }
            }
            catch (Exception e)
            {
                ErrorEventArguments objEvtArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);
                CTrace.TraceException(this, objEvtArgs);
            }
        }

        /// <summary>
        /// Shows a notice and loops with Application.DoEvents until no selected laser reports
        /// IsPreheating, so the method returns only after every one has finished. Each laser entry
        /// is cast to COpticalDevice.
        /// </summary>
        public void WaitForPreheatingLaser()
        {
            // Filtering on SelectedDevices means that lasers found but not selected are not waited
            // for.
            List<CMeasurementDevice> lstLaserDevices = objDeviceManager.SelectedDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Laser);
            if (lstLaserDevices.Count() > 0)
            {
                using (FInfo frmInfo = new FInfo(Translation.msg_laser_is_preheating))
                {
                    frmInfo.Show();

                    while (lstLaserDevices.FindAll(l => ((COpticalDevice)l).IsPreheating).Count() > 0)
                    {
                        Application.DoEvents();
                    }
                    frmInfo.Close();
                }
            }
        }
        /// <summary>
        /// A device is started only if its instance exists and an entry of the same type and maker
        /// is among the selected devices. A failure is traced and stops the remaining starts.
        /// </summary>
        public void StartSampling()
        {
            try
            {
                CTrace.TraceInformation("Start sampling optical devices");

                if (acElcomat != null)
                {
                    if (objDeviceManager.SelectedDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Autocollimator
                        && md.CalsariaDeviceType == enmCalsariaDeviceType.Elcomat).Count() > 0)
                    {
                        acElcomat.StartReading();
                    }
                }
                if (lsrMeltazo != null)
                {
                    // Meltazo is also checked for a live connection because the instance is kept
                    // even when Connect fails.
                    if (objDeviceManager.SelectedDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Laser
                        && md.CalsariaDeviceType == enmCalsariaDeviceType.Meltazo).Count() > 0
                        && lsrMeltazo.IsConnected)
                    {
                        lsrMeltazo.StartContinuousReading();
                    }
                }
                if (lsrKeySight != null)
                {
                    // A KeySight instance exists only after a successful connect, because a failed
                    // one is disposed and nulled during the search.
                    if (objDeviceManager.SelectedDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Laser
                        && md.CalsariaDeviceType == enmCalsariaDeviceType.KeySight).Count() > 0)
                    {
                        lsrKeySight.StartContinuousReading();
                    }
                }
            }
            catch (Exception e)
            {
                ErrorEventArguments objEvtArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);
                CTrace.TraceException(this, objEvtArgs);
            }
        }

        /// <summary>
        /// Stops every existing instance whether selected or not. One try block covers all three,
        /// so an exception from one device skips the ones after it.
        /// </summary>
        public void StopSampling()
        {
            try
            {
                CTrace.TraceInformation("Stop sampling optical devices");

                if (acElcomat != null) acElcomat.StopReading();
                if (lsrMeltazo != null) lsrMeltazo.StopContinuousReading();
                if (lsrKeySight != null) lsrKeySight.StopContinuousReading();
            }
            catch (Exception e)
            {
                ErrorEventArguments objEvtArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);
                CTrace.TraceException(this, objEvtArgs);
            }
        }

        /// <summary>
        /// Elcomat is disconnected and its field cleared, while each laser has its angle handler
        /// detached before Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (acElcomat != null)
                {
                    acElcomat.Disconnect();
                    acElcomat = null;
                }

                if (lsrMeltazo != null)
                {
                    lsrMeltazo.NewAngleAvailable -= objMeltazo_NewAngleAvailable;
                    lsrMeltazo.Dispose();
                }

                if (lsrKeySight != null)
                {
                    lsrKeySight.NewAngleAvailable -= objKeySight_NewAngleAvailable;
                    lsrKeySight.Dispose();
                }
            }
            catch (Exception e)
            {
                ErrorEventArguments objEvtArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);
                CTrace.TraceException(this, objEvtArgs);
            }
            // Runs even when disposing threw, because it sits after the catch.
            GC.Collect();
        }

        /// <summary>
        /// Set by ListDevices and read by the sampling and preheating methods.
        /// </summary>
        CMeasurementDeviceManager objDeviceManager;
        private Calsaria.Support.IO.Elcomat acElcomat;
        private CLaserMeltazo lsrMeltazo;
        private CLaserKeySight lsrKeySight;
    }
}
