using System;

using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Calsaria.Mts.Devices.Properties;

namespace Calsaria.Mts.Devices
{
    public class CLaserKeySight : COpticalDevice 
    {
        #region CONST

        /// <summary>
        /// These are bit flags and can be combined, for example TB_TIMER | TB_EXTERNAL = 17.
        /// </summary>
        public const
            int
                TB_TIMER = 1, // Timer Interrupt 
                TB_SOFTWARE = 2, // Software Trigger 
                TB_REMOTE = 4, // Remote 
                TB_AQB = 8, // AQB Tigger 
                TB_EXTERNAL = 16; // External Triggers 

        public const
            int
                SC_DISABLEAQB = 0, // Disable AQB 
                SC_ENABLEAQB = 1, // Enable AQB 
                SC_DISABLEUPDN = 2, // Disable UP/DOWN 
                SC_ENABLEUPDN = 3; // Enable UP/DOW 

        public const
            int
                BC_NONE = 0, // None 
                BC_RECORD = 1, // Record and Return Time 
                BC_RESET = 2, // Reset and + Record + Return Time 
                BC_BOTH = 3; // Record and Reset + Record + Ret Time 

        public const double
            OP_WAVELENGTH_DEFAULT = 632.991354,
            OP_AIRTEMP_DEFAULT = 20,
            OP_AIRPRES_DEFAULT = 101.325,
            OP_RELHUMI_DEFAULT = 50,
            OP_MATTEMP_DEFAULT = 20,
            OP_MATEXPN_DEFAULT = 11.7,
            OP_LASERSENSE_DEFAULT = 1,
            OP_SCALEFACTOR_DEFAULT = 1,
            OP_UNITSCALE_DEFAULT = 0.001,
            OP_ARMLENGTH_DEFAULT = 32.16,
            OP_FOOTSPACE_DEFAULT = 100,
            OP_SPLITANGLE_DEFAULT = 1.5916,
            OP_DEADPATH_DEFAULT = 0;

        /// <summary>
        /// These are the allowed minimums for each parameter index. The matching maximums follow
        /// below.
        /// </summary>
        public const double
            OP_WAVELENGTH_MIN = 632.990,
            OP_AIRTEMP_MIN = 0,
            OP_AIRPRES_MIN = 70,
            OP_RELHUMI_MIN = 0,
            OP_AIRCOMP_MIN = 0.990,
            OP_MATTEMP_MIN = 0,
            OP_MATEXPN_MIN = 0,
            OP_MATCOMP_MIN = 0.990,
            OP_ALLCOMP_MIN = 0.990,
            OP_LASERSENSE_MIN = -1,
            OP_SCALEFACTOR_MIN = 0.01,
            OP_EQUIVALENT_MIN = 1e-020,
            OP_UNITSCALE_MIN = 1e-020,
            OP_ARMLENGTH_MIN = 10,
            OP_FOOTSPACE_MIN = 10,
            OP_SPLITANGLE_MIN = 0.001,
            OP_DEADPATH_MIN = 0;

        public const double
            OP_WAVELENGTH_MAX = 632.992,
            OP_AIRTEMP_MAX = 40,
            OP_AIRPRES_MAX = 110,
            OP_RELHUMI_MAX = 100,
            OP_AIRCOMP_MAX = 1,
            OP_MATTEMP_MAX = 40,
            OP_MATEXPN_MAX = 1000,
            OP_MATCOMP_MAX = 1,
            OP_ALLCOMP_MAX = 1,
            OP_LASERSENSE_MAX = 1,
            OP_SCALEFACTOR_MAX = 397,
            OP_EQUIVALENT_MAX = 1e+020,
            OP_UNITSCALE_MAX = 1e+020,
            OP_ARMLENGTHE_MAX = 10000,
            OP_FOOTSPACEE_MAX = 1000,
            OP_SPLITANGLEE_MAX = 10,
            OP_DEADPATHE_MAX = 10000;

        #endregion CONST

        #region Struct

        /// <summary>
        /// This layout is passed by reference to E1735A_ReadAllSamples, so the field order and
        /// field types must match what the DLL writes.
        /// </summary>
        public struct
            SLaserSample
        {
            private
                double // in Laser Unit 
                    dblLaserPos;

            private
                long // in Lover PC Time 
                    intTimeStamp;

            private
                long // see Trigger Enum 
                    lngLaserTrigger;

            private
                long // see Error Enum 
                    lngLaserError;

            public double LaserPos
            {
                get => dblLaserPos;

                set => dblLaserPos = value;
            }


            public long TimeStamp
            {
                get => intTimeStamp;

                set => intTimeStamp = value;
            }


            public long LaserTrigger
            {
                get => lngLaserTrigger;

                set => lngLaserTrigger = value;
            }


            public long LaserError
            {
                get => lngLaserError;

                set => lngLaserError = value;
            }
        }

        public struct
            SRevision
        {
            private Version
                verHardwareRevision;

            private Version
                verFirmwareRevision;

            private Version
                verDriverRevision;

            private Version
                verCoreRevision;

            private Version
                verDllRevision;

            public Version HardwareRevision => verHardwareRevision;


            public Version FirmwareRevision => verFirmwareRevision;


            public Version DriverRevision => verDriverRevision;


            public Version CoreRevision => verCoreRevision;


            public Version DllRevision => verDllRevision;


            public SRevision(int intHardwareRevision, int intFirmwareRevision, int intDriverRevision,
                int intCoreRevision, int intDllRevision)
            {
                // Each revision int holds four byte fields, highest byte first. BitConverter uses
                // machine byte order, which is little-endian on Windows, so index 3 is the most
                // significant byte. For example, 0x01020304 becomes version 1.2.3.4.
                var bytx = BitConverter.GetBytes(intHardwareRevision);

                verHardwareRevision = new Version(bytx[3], bytx[2], bytx[1], bytx[0]);

                var bytx1 = BitConverter.GetBytes(intFirmwareRevision);

                verFirmwareRevision = new Version(bytx1[3], bytx1[2], bytx1[1], bytx1[0]);

                var bytx2 = BitConverter.GetBytes(intDriverRevision);

                verDriverRevision = new Version(bytx2[3], bytx2[2], bytx2[1], bytx2[0]);

                var bytx3 = BitConverter.GetBytes(intCoreRevision);

                verCoreRevision = new Version(bytx3[3], bytx3[2], bytx3[1], bytx3[0]);

                var bytx4 = BitConverter.GetBytes(intDllRevision);

                verDllRevision = new Version(bytx4[3], bytx4[2], bytx4[1], bytx4[0]);
            }
        }

        #endregion Struct

        #region Enum

        public enum enmOpticType
        {
            Linear,
            PlaneMirror,
            HighResolution,
            Angular,
            Staightness,
            Parallelism,
            Squareness,
            WayStraightness,
            Flatness
        }

        public enum enmParameterIndex
        {
            WaveLength = 0, // wavelength in units of nm 
            AirTemp = 1, // dry-bulb temperature in o C 
            AirPressure = 2, // air pressure in KPa 
            RelHumidity = 3, // relative humidity in range 0 - 100 
            AirCompensation = 4, // enviroment compensation multiplier, usually calculated by instrument 
            MaterialTemp = 5, // temperature of workpiece or of air, in o C 
            MaterialExpCoeff = 6, // thermal expansion cofficent perdegree o C. e.g. steel=11.7, G.Invar=0.6~1.2 
            MaterialCompNum = 7, // material compensation multiplier, usually calculated 
            AllCompNum = 8, // usually calculated 
            LaserDirectSense = 9, // Set to 1 or -1, according to the beam direction along which the target moves away from the laser 
            LinerScalingFakt = 10, // = Material Compensation Number * All Compensation Number * Optical Factor 
            EquivalentNrCalc = 11, // Equivalent Number = Optical Factor * Unit Scale 
            UnitScaleFactor = 12, // E.g. 1.0E-3 for millimeter 
            ArmLength = 13, // unit is the same as Unit Scale 
            FootSpace = 14, // unit is the same as Unit Scale 
            SplitAngle = 15, // in a unit of degree 
            DeadPath = 16
            // unit is the same as Unit Scale. Dead Path = Actual length of light path - "Linear Adjust Dead Path" you type in Display. 
        }

        public enum enmLastTrigger
        {
            Timer = 0,
            AqbNeg = 1,
            Remote = 2,
            External = 3,
            Software = 4,
            AqbPos = 5,
            None = 0xFF
        }

        public enum enmLastError
        {
            NoError,
            UnknownError,
            AccessDenied,
            BadParameter,
            EmptyButter = 11,
            BufferFull,
            SampleLost,
            TimerStillOn,
            TimerIsOff,
            TimeError,
            MemoryFull,
            NoSample,
            LaserOff = 21,
            NoReturn,
            RefSigLost,
            MeaSigLost,
            BadRefSignal,
            BadMeaSignal,
            IgnoredTrig,
            OutOfRange
        }

        #endregion Enum

        #region Variables

        private bool IsContinuousReading;

        private Thread
            trdBeamStrength;

        private object objLock = new object();

        #endregion Variables

        #region DLL's

        // Refer to "MonitorE1735xNT.exe" for usage examples of the Exported Functions in E1735A.dll 
        [DllImport("E1735A.dll")]
        public static extern bool E1735A_GetAllRevisions(ref
        int intHwRevPtr, ref
        int intFwRevPtr, ref
        int intDrvRevPtr, ref
        int intCoreDllRevPtr, ref
        int intDllRevPtr); // Read all revision number(s) 

        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadDeviceCount(); // Read the total number of device(s) 

        [DllImport("E1735A.dll")]
        public static extern bool E1735A_SelectDevice(int intDeviceNumber); // Select device index for subsequent operation(s) 

        [DllImport("E1735A.dll")]
        public static extern bool E1735A_SetSampleTriggers(int intTriggerType); // Set up the sample trigger type(s) 

        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_GetSampleTriggers(); // Read the sample trigger type(s) currently set 

        [DllImport("E1735A.dll")]
        public static extern
            bool E1735A_BlinkLED(); // Blink the laser head LED to verify that the selected laser head is active 

        [DllImport("E1735A.dll")]
        public static extern
            bool E1735A_ResetDevice(); // Reset the device to its factory default state and turn off the laser emitter 

        [DllImport("E1735A.dll")]
        public static extern bool E1735A_SetupAQB(long lngModulo
                                                    , long lngHysteresis, long lngSettings); // Configure and Enable the AQB 

        [DllImport("E1735A.dll")]
        public static extern bool E1735A_SetupTimer(double dblInterval); // Setup the time interval in millisecond 

        [DllImport("E1735A.dll")]
        public static extern
            bool E1735A_StartTimer(); // Start the timer sampling event 

        [DllImport("E1735A.dll")]
        public static extern
            bool E1735A_StopTimer(); // Stop the timer sampling event 

        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadSampleCount(); // Read the number of samples available 

        [DllImport("E1735A.dll")]
        public static extern double E1735A_ReadSample(); // Read the position value in laser unit according to the optics type 

        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadAllSamples(ref SLaserSample laserSample, long lngBufferSize); // Transfers all of the SLaserSample

        //Structure contents in sample buffer to the caller provided by reference SLaserSample structure. 

        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadTimerSamples(long lngCount); // Read multiple timer triggered samples 


        /// Read one position value in laser unit according to the optics and absolute AQB count when 
        ///  sampling by software. 
        [DllImport("E1735A.dll")]
        public static extern double E1735A_ReadSampleAndAQB(long lngAqb);


        ///<summary>
        ///Read the most recent TimeStamp, but only if the most recent operation was successful.
        ///</summary>
        [DllImport("E1735A.dll")]
        public static extern
            long E1735A_ReadLastTimeStamp();


        ///<summary>
        ///Read the most recent Trigger value, but only if the most recent operation was successful.
        ///</summary>
        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadLastTrigger();


        ///<summary>
        ///Read whether the Clear(Reset) Zapper Button on the Laser Head was clicked, 
        ///but only if the most recent operation was successful.
        ///</summary>
        ///<returns>
        ///BC_NONE if the Laser's Zapper Button was not clicked, 
        ///BC_RECORD if the Button was clicked in Record Mode
        ///BC_RESET if the Button was clicked in ClearReset Mode
        ///BC_BOTH if the Button was clicked in Record-Reset Mode
        ///</returns>
        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadButtonClicked();

        ///<summary>
        ///Read laser beam's strength, but only if the most 
        ///recent operation was successful.
        ///</summary>
        ///<returns>Returns a value from 0.0 (no beam) to 1.0 (strongest beam)</returns>
        [DllImport("E1735A.dll")]
        public static extern double E1735A_ReadBeamStrength();


        ///<summary>
        ///Read the most recent AQB, but only if the most recent operation was successful.
        ///</summary>
        ///<returns>Returns the AQB count</returns>
        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadAQB();


        ///<summary>
        ///Read the error code of the most recent operation
        ///</summary>
        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_ReadLastError();


        ///<summary>
        ///Set the optics type
        ///</summary>
        ///<returns>Returns TRUE if the optics type was updated successfully.</returns>
        [DllImport("E1735A.dll")]
        public static extern bool E1735A_SetOptics(int intNewOptics);
        [DllImport("E1735A.dll")]
        public static extern
            int E1735A_GetOptics();


        [DllImport("E1735A.dll")]
        public static extern bool E1735A_SetParameter(int intIndex, double dblValue); // Set optics parameter in double 
        [DllImport("E1735A.dll")]
        public static extern double E1735A_GetParameter(long lngIndex); // Get optics parameter in double 

        [DllImport("E1735A.dll")]
        public static extern
            bool E1735A_StartExternalSampling(); // Start external triggering 

        [DllImport("E1735A.dll")]
        public static extern
            bool E1735A_StopExternalSampling(); // Stop external triggering 


        #endregion DLL's

        public CLaserKeySight() : base(enmDeviceAxis.Unknown, enmMeasurementDeviceType.Laser, enmCalsariaDeviceType.KeySight) { }

        public bool Connect()
        {
            var deviceCount = E1735A_ReadDeviceCount();

            CTrace.TraceInformation("Keysight Device count = " + deviceCount);

            // Only device index 0 is used, even when the device count is greater than one.
            if (E1735A_SelectDevice(0) == false) return false;

            // A separate sensor hub object is used here only to read the serial number, and it is
            // disposed at once.
            var objSensorHub = new CKeySightSensorHub();
            strSerialNumber = objSensorHub.GetSerialNumber();
            objSensorHub.Dispose();

            strDeviceTypeName = "Keysight Laser";
            measurementDeviceType = enmMeasurementDeviceType.Laser;
            calsariaDeviceType = enmCalsariaDeviceType.KeySight;
            deviceAxis = enmDeviceAxis.X;

            // The bus serial is the serial number followed by the axis name, for example "…X".
            strSerialNumberWyBus = strSerialNumber + deviceAxis;
            imgDeviceImage = Resources.img_laser_hp_5519A;

            IsMultiAxisDevice = false;

            IsConnected = true;

            return IsConnected;
        }

        public bool Disconnect()
        {
            // Resetting also turns off the laser emitter, so the next reading needs a new warm-up.
            E1735A_ResetDevice();

            IsConnected = false;

            return true;
        }

        public override void StartContinuousReading()
        {
            // Air temperature, pressure and humidity are sent before the other parameters. If the
            // sensor hub cannot be read, the standard values of 20 °C, 101.325 kPa and 50 % are
            // used instead.
            UpdateEnvironment();

            var dblWaveLength = Config.LaserKeySight.WaveLength;

            var dblArmLength = Config.LaserKeySight.ArmLength;

            var nSign = Config.LaserKeySight.Sign == enmSign.Forward ? 1 : -1;

            // The returned trigger set is not used.
            E1735A_GetSampleTriggers();
            // The device is selected before any parameter is set, because the DLL applies later
            // calls to whichever device index was selected last.
            if (E1735A_SelectDevice(0) == false) return;

            // Each step returns without a message on the first failed call, so the beam-strength
            // thread is not started and IsContinuousReading stays false.
            if (E1735A_SetParameter((int)enmParameterIndex.WaveLength, dblWaveLength) == false) return;

            // A unit scale of 1 makes arm length and positions use the same unit as the configured
            // ArmLength value.
            if (E1735A_SetParameter((int)enmParameterIndex.UnitScaleFactor, 1) == false) return;

            if (E1735A_SetParameter((int)enmParameterIndex.ArmLength, dblArmLength) == false) return;

            // The optics are always set to Angular, so ReadSample returns an angle. For this
            // reason UpdateValues stores each reading as an angle.
            if (E1735A_SetOptics((int)enmOpticType.Angular) == false) return;

            // Software triggering makes each ReadSample take a new sample on demand, with no timer
            // or external trigger.
            if (E1735A_SetSampleTriggers(TB_SOFTWARE) == false) return;

            if (E1735A_SelectDevice(0) == false) return;

            // Direction is +1 for Forward and -1 otherwise, which matches the allowed
            // LaserDirectSense range of -1 to 1.
            if (E1735A_SetParameter((int)enmParameterIndex.LaserDirectSense, nSign) == false) return;

            E1735A_BlinkLED();

            IsContinuousReading = true;

            // Any earlier beam-strength thread that is still running is aborted before a new one
            // starts, so only one thread polls the device at a time.
            if (trdBeamStrength != null)
                if (trdBeamStrength.ThreadState == System.Threading.ThreadState.Running)
                    trdBeamStrength.Abort();
            trdBeamStrength = new Thread(ReadBeamStrength);
            trdBeamStrength.Start();
        }

        public override void StopContinuousReading()
        {
            IsContinuousReading = false;

            if (trdBeamStrength != null)
            {
                trdBeamStrength.Abort();
                trdBeamStrength = null;
            }
            // The flag is cleared so the next error after a restart raises a new event.
            blnHasError = false;
        }

        public override void UpdateValues(bool zapperState)
        {
            var nSampleCount = 0;

            var dblMeasurementValueInMillimeter = double.NaN;

            enmLastError lastError;
            // The sample read and the error read must stay in one lock with no other device call
            // between them, because ReadLastError reports on the most recent operation only. A
            // beam-strength or button read from another thread in between would replace the error
            // code.
            lock (objLock)
            {
                dblMeasurementValueInMillimeter = E1735A_ReadSample();

                dblCurrentAngle = dblMeasurementValueInMillimeter;

                dblStableAngle = dblMeasurementValueInMillimeter;

                lastError = (enmLastError)E1735A_ReadLastError();

                // The event is raised for every read, including failed ones, so listeners may get
                // a value that came with a device error.
                OnNewAngleAvalilable(this, dblMeasurementValueInMillimeter, DateTime.Now);
            }

            if (lastError == enmLastError.NoError)
            {
                blnHasError = false;
                // nSampleCount is never changed from zero in this method, so this branch is not
                // entered. The values were already stored inside the lock.
                if (nSampleCount > 0)
                {
                    dblCurrentAngle = dblMeasurementValueInMillimeter;

                    dblStableAngle = dblMeasurementValueInMillimeter;

                    return;
                }
            }
            else
            {
                // The error event is raised only on the change from no error to error. Repeated
                // failures stay silent until a good read or ClearError resets blnHasError.
                if (blnHasError == false)
                {
                    blnHasError = true;
                    var args = new SLaserErrorEventArgs((int)lastError, GetLastErrorDescription(lastError));
                    OnLaserError(this, args);
                }
            }
        }

        private void ReadBeamStrength()
        {
            while (true)
            {
                var dblBeamStrength = 0.0;
                lock (objLock)
                {
                    dblBeamStrength = E1735A_ReadBeamStrength();
                }

                if (dblBeamStrength >= 0.0 && dblBeamStrength <= 1.0)
                    bytSignalStength = Convert.ToByte(dblBeamStrength * 100);

                // The stop flag is checked after the read, so one more read always happens after
                // StopContinuousReading clears the flag, unless the thread is aborted first.
                if (IsContinuousReading == false)
                    break;

                Thread.Sleep(250);
            }
        }

        public override bool WaitForUntilPreheatingFinished()
        {
            // An instance that is not connected tries to connect once here. If that still fails,
            // the wait ends at once.
            if (IsConnected == false)
            {
                Connect();
                if (IsConnected == false)
                {
                    return false;
                }
            }

            var dtmStart = DateTime.Now;
            var timeSpanTimeout = TimeSpan.FromSeconds(60);

            while (true)
            {
                // The position value is not used. The read only serves to refresh the last error
                // code that is checked next.
                E1735A_ReadSample();
                var lastError = (enmLastError)E1735A_ReadLastError();
                if (lastError == enmLastError.NoError)
                {
                    CTrace.TraceInformation("KeySight Laser preheating ist finished");
                    return true;
                }
                // Only LaserOff means the head is still warming up and is worth waiting for. Any
                // other error resets the device and ends the wait, and false is returned in that
                // case.
                if (lastError != enmLastError.LaserOff)
                {
                    E1735A_ResetDevice();

                    CTrace.TraceInformation("Reading keysight laser failed. Error:" + GetLastErrorDescription(lastError));
                    return false;
                }

                // The wait gives up 60 seconds after the first poll. Between polls it sleeps 5 ms,
                // so the device is polled about 200 times a second while it warms up.
                if (dtmStart.Add(timeSpanTimeout) < DateTime.Now)
                {
                    E1735A_ResetDevice();

                    CTrace.TraceInformation("Waiting for preheat timed out");
                    return false;
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// This turns a device error code into a readable message. NoError and any code not listed
        /// fall through to "Unknown error".
        /// </summary>
        private string GetLastErrorDescription(enmLastError lastError)
        {
            switch (lastError)
            {
                case enmLastError.AccessDenied:
                    return "Cannnot access hardware";
                case enmLastError.BadParameter:
                    return "Bad parameter";
                case enmLastError.BadMeaSignal:
                    return "Glitch error in return signal";
                case enmLastError.BadRefSignal:
                    return "Glitch error in reference signal";
                case enmLastError.BufferFull:
                    return "Hardware or Software buffer is full";
                case enmLastError.EmptyButter:
                    return "No sample to be read";
                case enmLastError.IgnoredTrig:
                    return "A trigger is ignored to do sampling";
                case enmLastError.LaserOff:
                    return "Laser head is off or warming up";
                case enmLastError.MemoryFull:
                    return "Can't allocate enough memory";
                case enmLastError.NoReturn:
                    return "Laser beam is not returned";
                case enmLastError.NoSample:
                    return "Software sample is disabled";
                case enmLastError.OutOfRange:
                    return "Lase position out of range";
                case enmLastError.RefSigLost:
                    return "Reference signal was broken";
                case enmLastError.MeaSigLost:
                    return "Return beam was blocked";
                case enmLastError.SampleLost:
                    return "Buffer pointer is NULL";
                case enmLastError.TimeError:
                    return "Duration doesn't match intervall";
                case enmLastError.TimerIsOff:
                    return "Cannot get sample if timer is off";
                case enmLastError.TimerStillOn:
                    return "Can't do this if timer is on";
                case enmLastError.UnknownError:
                    return "Unknown exception occured";
            }
            return "Unknown error";
        }

        public override void ClearError()
        {
            // The reset also turns off the laser emitter and restores the factory defaults, so
            // StartContinuousReading must run again before readings are valid.
            E1735A_ResetDevice();
            blnHasError = false;
        }

        private void UpdateEnvironment()
        {
            var keySightSensorHub = new CKeySightSensorHub();

            if (keySightSensorHub.ReadEnvironment() == true)
            {
                SetParameterTemperature(keySightSensorHub.SensorData.Temperature);
                SetParameterPressure(keySightSensorHub.SensorData.Pressure);
                SetParameterHumidity(keySightSensorHub.SensorData.Humidity);
            }
            else
            {
                SetParameterTemperature(OP_AIRTEMP_DEFAULT);
                SetParameterPressure(OP_AIRPRES_DEFAULT);
                SetParameterHumidity(OP_RELHUMI_DEFAULT);
            }

            keySightSensorHub.Dispose();
        }

        public SRevision GetAllRevisions()
        {
            int
                //Read all available revision codes 
                rv_hw = 0,
                rv_fw = 0,
                rv_drv = 0,
                rv_dll = 0,
                rv_core_dll = 0;

            // The result flag is not checked. If the call fails, every field stays 0 and the
            // versions read as 0.0.0.0.
            var bResult = E1735A_GetAllRevisions(ref rv_hw, ref rv_fw, ref rv_drv, ref rv_core_dll, ref rv_dll);

            return new SRevision(rv_hw, rv_fw, rv_drv, rv_core_dll, rv_dll);
        }

        public override bool ReadZapperState()
        {
            var nBtnClickStatus = 0;
            // The lock keeps this read from coming between a sample read and its error read in
            // UpdateValues.
            lock (objLock)
            {
                nBtnClickStatus = E1735A_ReadButtonClicked();
            }
            // Only BC_RECORD (1) counts as pressed. BC_RESET and BC_BOTH both read as not pressed.
            return nBtnClickStatus == 1;
        }

        public override void Dispose()
        {
            StopContinuousReading();
            Disconnect();
        }

        private void SetParameterTemperature(double dblTemperature)
        {
            E1735A_SetParameter((int)enmParameterIndex.AirTemp, dblTemperature);
        }

        private void SetParameterPressure(double dblPressure)
        {
            E1735A_SetParameter((int)enmParameterIndex.AirPressure, dblPressure);
        }

        private void SetParameterHumidity(double dblHumidity)
        {
            E1735A_SetParameter((int)enmParameterIndex.RelHumidity, dblHumidity);
        }
    }
}
