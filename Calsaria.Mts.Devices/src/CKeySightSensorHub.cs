/*
 * Wraps the native E1736A sensor-hub library: it declares the P/Invoke entry points along with the
 * enums and structs they exchange, and keeps the device revisions and the latest environment
 * reading in instance fields. The constructor calls ReadAllRevisions at once, so the revision
 * properties are filled as soon as an instance exists. ReadEnvironment fills the SensorData
 * snapshot, which stays all zeros until it is first called. GetSerialNumber asks the library for
 * port 1's sensor info and decodes its serial bytes, falling back to a fixed string when the call
 * does not return Success.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Calsaria.Mts.Devices
{
    public class CKeySightSensorHub
    {
        /// <summary>
        /// Members take the implicit values 0 to 6, so Success is 0. The native calls that return
        /// this type are compared against these values directly.
        /// </summary>
        public enum enmReturnCodes
        {
            Success,
            NullPointer,
            BadIndex,
            NoSensor,
            SensorFault,
            NoHardware,
            NoSyFile
        }

        /// <summary>
        /// The values are 0, 1 and 3; a native value of 2 has no named member here but still fits
        /// in the enum.
        /// </summary>
        public enum enmSensorType
        {
            None,
            MaterialSensorConnected,
            AirSensorConnected = 3
        }

        /// <summary>
        /// Holds a single temperature that can only be set through the constructor.
        /// </summary>
        public struct SMaterialTempSensor
        {
            double dblTemperature;
            public SMaterialTempSensor(double dblTemperature)
            {
                this.dblTemperature = dblTemperature;
            }
            public double Temperature
            {
                get { return dblTemperature; }
            }

        }

        public struct SAirSensor
        {
            double dblTemperature;
            double dblPressure;
            double dblHumidity;
            public SAirSensor(double dblTemperature, double dblPressure, double dblHumidity)
            {
                this.dblTemperature = dblTemperature;
                this.dblPressure = dblPressure;
                this.dblHumidity = dblHumidity;
            }
            public double Temperature
            {
                get { return dblTemperature; }
            }
            public double Pressure
            {
                get { return dblPressure; }
            }
            public double Humidity
            {
                get { return dblHumidity; }
            }
        }

        /// <summary>
        /// Holds one transducer value, set only through the constructor.
        /// </summary>
        public struct SDataAll
        {
            double dblTransducer;
            public SDataAll(double dblTransducer)
            {
                this.dblTransducer = dblTransducer;
            }

            public double Transducer
            {
                get { return dblTransducer; }
            }
        }

        /// <summary>
        /// Each entry point is looked up in E1736A.dll on its first call, so a missing DLL shows up
        /// as a DllNotFoundException at that call rather than at load time.
        /// </summary>
        [DllImport("E1736A.dll")]
        public static extern long E1736A_ReadDeviceCount();

        [DllImport("E1736A.dll")]
        public static extern bool E1736A_BlinkLED();

        /// <summary>
        /// Takes a zero- or one-based device index as the library defines it; the bool reports
        /// whether the selection succeeded.
        /// </summary>
        [DllImport("E1736A.dll")]
        public static extern bool E1736A_SelectDevice(int intIndex);

        /// <summary>
        /// Each ref int is overwritten by the library with a packed revision that ReadAllRevisions
        /// later splits into four bytes.
        /// </summary>
        [DllImport("E1736A.dll")]
        public static extern bool E1736A_GetAllRevisions(
            ref int intHwRevision,
            ref int intFwRevision,
            ref int intDriverVersion,
            ref int intCoreVersion,
            ref int intDllVersion
        );

        /// <summary>
        /// Air pressure comes first and air temperature second, so callers must match this order
        /// rather than the order used in SSensorData.
        /// </summary>
        [DllImport("E1736A.dll")]
        public static extern bool E1736A_ReadEnvironment(
            ref double dblAirPressure,
            ref double dblAirTemperature,
            ref double dblHumidity,
            ref double dblMatTemp1,
            ref double dblMatTemp2,
            ref double dblMatTemp3
        );

        /// <summary>
        /// Each reading is passed by reference, so its field order and sizes must match the native
        /// structure exactly.
        /// </summary>
        [DllImport("E1736A.dll")]
        public static extern enmReturnCodes E1736A_ReadAllSensors(
            ref SSensorReading sr1,
            ref SSensorReading sr2,
            ref SSensorReading sr3,
            ref SSensorReading sr4
            );

        [DllImport("E1736A.dll")]
        public static extern enmReturnCodes E1736A_ReadSensor(
            int intPortNumber,
            ref SSensorReading sr
            );

        /// <summary>
        /// Fills the info for all four ports in one call, with the same layout requirement as
        /// ReadAllSensors.
        /// </summary>
        [DllImport("E1736A.dll")]
        public static extern enmReturnCodes E1736A_GetAllSensorInfo(
            ref SSensorInfo si1,
            ref SSensorInfo si2,
            ref SSensorInfo si3,
            ref SSensorInfo si4
            );
        [DllImport("E1736A.dll")]
        public static extern enmReturnCodes E1736A_GetSensorInfo(
            int intPortNumber,
            ref SSensorInfo siSensorInfo
            );

        /// <summary>
        /// Five doubles in declared order; as a struct it is marshalled sequentially, so reordering
        /// fields would misplace values coming from native code.
        /// </summary>
        public struct SSensorData
        {

            double dblTemperature;
            double dblPressure;
            double dblHumidity;
            double dblReserved1;
            double dblReserved2;

            public SSensorData(
                double dblTemperature,
                double dblPressure,
                double dblHumidity,
                double dblReserved1,
                double dblReserved2
            )
            {
                this.dblTemperature = dblTemperature;
                this.dblPressure = dblPressure;
                this.dblHumidity = dblHumidity;
                this.dblReserved1 = dblReserved1;
                this.dblReserved2 = dblReserved2;
            }
            public double Temperature { get { return dblTemperature; } }
            public double Pressure { get { return dblPressure; } }
            public double Humidity { get { return dblHumidity; } }
            public double Reserved1 { get { return dblReserved1; } }
            public double Reserved2 { get { return dblReserved2; } }

        }

        /// <summary>
        /// Sensor type, a padding int and the data block, in that order. The int keeps the native
        /// field offsets aligned and must stay in place.
        /// </summary>
        public struct SSensorReading
        {
            enmSensorType stSensorType;
            int intNotUsed;
            SSensorData sdSensorData;

            public SSensorReading(
                enmSensorType stSensorType,
                int intNotUsed,
                SSensorData sdSensorData
            )
            {
                this.stSensorType = stSensorType;
                this.intNotUsed = intNotUsed;
                this.sdSensorData = sdSensorData;
            }

            public enmSensorType SensorType { get { return stSensorType; } }
            public int NotUsed { get { return intNotUsed; } }
            public SSensorData SensorData { get { return sdSensorData; } }
        }

        public struct SCalibrationDateMaterial
        {
            int intTemp;
            public SCalibrationDateMaterial(int intTemp)
            {
                this.intTemp = intTemp;
            }

            public int Temp
            {
                get { return intTemp; }
            }
        }

        public struct SCalibrationDateAirSensor
        {
            int intTemp;
            int intPressure;
            int intHumidity;

            public SCalibrationDateAirSensor(
                int intTemp,
                int intPressure,
                int intHumidity
            )
            {
                this.intTemp = intTemp;
                this.intPressure = intPressure;
                this.intHumidity = intHumidity;
            }

            public int Temp
            {
                get { return intTemp; }
            }

            public int Pressure
            {
                get { return intPressure; }
            }

            public int Humidity
            {
                get { return intHumidity; }
            }
        }

        /// <summary>
        /// Same five-slot shape as SSensorData, but with int fields. It is embedded inside
        /// SSensorInfo, so its size affects that struct's layout.
        /// </summary>
        public struct SSensorCalibrationDate
        {
            int intTemp;
            int intPressure;
            int intHumidity;
            int intReserved1;
            int intReserved2;

            public SSensorCalibrationDate(
                int intTemp,
                int intPressure,
                int intHumidity,
                int intReserved1,
                int intReserved2
            )
            {
                this.intTemp = intTemp;
                this.intPressure = intPressure;
                this.intHumidity = intHumidity;
                this.intReserved1 = intReserved1;
                this.intReserved2 = intReserved2;
            }

            public int Temp { get { return intTemp; } }
            public int Pressure { get { return intPressure; } }
            public int Humidity { get { return intHumidity; } }
            public int Reserved1 { get { return intReserved1; } }
            public int Reserved2 { get { return intReserved2; } }
        }

        /// <summary>
        /// Native layout is the sensor type, then 16 inline serial bytes, then two revisions and
        /// the calibration block.
        /// </summary>
        public struct SSensorInfo
        {
            enmSensorType stSensorType;

            /// <summary>
            /// Marshalled as 16 bytes held inline in the structure. On return, the marshaller
            /// creates a 16-element managed array for this field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            byte[] bytArrSerialNumber;
            int intHwRevision;
            int intSwRevision;
            SSensorCalibrationDate scdSensorCalibrationDate;

            public SSensorInfo(
                enmSensorType stSensorType,
                byte[] bytArrSerialNumber,
                int intHwRevision,
                int intSwRevision,
                SSensorCalibrationDate scdSensorCalibrationData
                )
            {
                this.stSensorType = stSensorType;
                this.bytArrSerialNumber = bytArrSerialNumber;
                this.intHwRevision = intHwRevision;
                this.intSwRevision = intSwRevision;
                this.scdSensorCalibrationDate = scdSensorCalibrationData;
            }

            public enmSensorType SensorType { get { return stSensorType; } }
            public byte[] SerialNumber { get { return bytArrSerialNumber; } }
            public int HwRevision { get { return intHwRevision; } }
            public int SwRevision { get { return intSwRevision; } }
            public SSensorCalibrationDate SensorCalibrationDate { get { return scdSensorCalibrationDate; } }
        }

        /// <summary>
        /// Receive the packed revisions by reference from E1736A_GetAllRevisions; they stay zero
        /// until that call writes them.
        /// </summary>
        int intHardwareRevision;
        int intSoftwareRevision;
        int intDriverRevision;
        int intCoreRevision;
        int intDllRevision;

        /// <summary>
        /// Snapshot of the last ReadEnvironment call; it is replaced as a whole on each read.
        /// </summary>
        SSensorData sdSensorData;

        public SSensorData SensorData
        {
            get { return sdSensorData; }
        }

        public int HardwareRevision
        {
            get { return intHardwareRevision; }
        }

        public int SoftwareRevision
        {
            get { return intSoftwareRevision; }
        }

        public int DriverRevision
        {
            get { return intDriverRevision; }
        }

        public int CoreRevision
        {
            get { return intCoreRevision; }
        }

        public int DllRevision
        {
            get { return intDllRevision; }
        }


        /// <summary>
        /// Reads the revisions at construction so the revision properties are usable immediately;
        /// the success flag from that call is discarded here.
        /// </summary>
        public CKeySightSensorHub()
        {
            CTrace.TraceStartMethod();

            ReadAllRevisions();

        }

        /// <summary>
        /// Fetches the five packed revisions into the instance fields, logs them as dotted versions
        /// and returns the native call's success flag.
        /// </summary>
        public bool ReadAllRevisions()
        {
            bool bln;

            bln = E1736A_GetAllRevisions(
                ref intHardwareRevision,
                ref intSoftwareRevision,
                ref intDriverRevision,
                ref intCoreRevision,
                ref intDllRevision
            );

            // BitConverter uses machine byte order, and index 3 is the most significant byte on
            // little-endian hosts. For example, 0x01020304 gives the bytes [04,03,02,01] and so
            // Version 1.2.3.4.
            byte[] bytHw = BitConverter.GetBytes(this.intHardwareRevision);
            Version versHw = new Version(bytHw[3], bytHw[2], bytHw[1], bytHw[0]);

            byte[] bytSw = BitConverter.GetBytes(this.intSoftwareRevision);
            Version versSw = new Version(bytSw[3], bytSw[2], bytSw[1], bytSw[0]);

            byte[] bytDriver = BitConverter.GetBytes(this.intDriverRevision);
            Version versDriver = new Version(bytDriver[3], bytDriver[2], bytDriver[1], bytDriver[0]);

            byte[] bytCore = BitConverter.GetBytes(this.intCoreRevision);
            Version versCore = new Version(bytCore[3], bytCore[2], bytCore[1], bytCore[0]);

            byte[] bytDll = BitConverter.GetBytes(this.intDllRevision);
            Version versDll = new Version(bytDll[3], bytDll[2], bytDll[1], bytDll[0]);


            // The versions are built only for this trace line; the properties still return the raw
            // packed ints.
            CTrace.TraceInformation("KeySight revisions:" + "Hardware:" + versHw + "; " + "Software:" + versSw + "; " +
                "Driver:" + versDriver + ";" + "Core:" + versCore + ";" + "Dll:" + versDll + ";");


            return bln;
        }

        /// <summary>
        /// Reads air and material values in one native call, stores them in sdSensorData and
        /// returns the call's success flag.
        /// </summary>
        public bool ReadEnvironment()
        {
            bool bln;
            // The locals start at zero, so any value the native call does not write stays zero in
            // the stored snapshot.
            double matTemp1 = 0;
            double matTemp2 = 0;
            double matTemp3 = 0;
            double airTemperature = 0;
            double airPressure = 0;
            double airHumidity = 0;
           
            bln = E1736A_ReadEnvironment(ref airPressure, ref airTemperature, ref airHumidity, ref matTemp1, ref matTemp2, ref matTemp3);

            // Air temperature, pressure and humidity go into their named slots, and the first two
            // material temperatures go into Reserved1 and Reserved2. The snapshot is replaced even
            // when the call reports failure.
            this.sdSensorData = new SSensorData(airTemperature, airPressure, airHumidity, matTemp1, matTemp2);

            return bln;

       }

        /// <summary>
        /// Returns the serial of the sensor on port 1 as text, or a fixed placeholder when the
        /// library does not report Success.
        /// </summary>
        public string GetSerialNumber()
        {
            // A default-constructed struct has a null serial array; the native call supplies the
            // 16 bytes through marshalling.
            SSensorInfo ssensorInfo = new SSensorInfo();
            enmReturnCodes emnRc;
            CTrace.TraceInformation("Reading Serial Number");

            emnRc = E1736A_GetSensorInfo(1, ref ssensorInfo);

            if (emnRc == enmReturnCodes.Success)
            {
                // ASCII decoding turns all 16 bytes into characters, so zero padding after the
                // serial appears as '\0' characters in the string.
                return (ASCIIEncoding.ASCII.GetString(ssensorInfo.SerialNumber));
            }
            else
            {
                // Any return code other than Success, such as NoSensor or NoHardware, lands here.
                return ("KS0001");
            }
        }

        public void Dispose()
        {
        }
    }
}
