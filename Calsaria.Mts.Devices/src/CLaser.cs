using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.IO;
using Calsaria.Mts.Devices.Properties;

namespace Calsaria.Mts.Devices
{
    public class CLaser : CMeasurementDevice
    {



        #region Attributes
        protected bool blnIsPreheating = false;

        CLaserMeltazo objMeltazo = null;
        CLaserKeySight objKeySight = null;
        #endregion

        #region Constructor
        public CLaser()
        {

        }

        /// <summary>
        /// Database-backed construction. The base class loads the device by ID, and this
        /// constructor then fixes the type and images.
        /// </summary>
        public CLaser(int intID, SqlCeConnection cn)
            : base(intID, cn)
        {
            measurementDeviceType = enmMeasurementDeviceType.Laser;

            SetDeviceImages();
        }



        /// <summary>
        /// Constructed by the device manager for discovery. ListDevices hands this manager on to
        /// the Meltazo laser it creates.
        /// </summary>
        public CLaser(CMeasurementDeviceManager objDeviceManager)
        {
            this.objDeviceManager = objDeviceManager;
            measurementDeviceType = enmMeasurementDeviceType.Laser;
            SetDeviceImages();
        }

        #endregion

        #region Properties


        public bool IsPreheating
        {
            get
            {
                return blnIsPreheating;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The same image is used for the main image and for all four views.
        /// </summary>
        protected override void SetDeviceImages()
        {
            imgDeviceImage = Resources.img_device_laser;
            imgDeviceImageFront = 
            imgDeviceImageTop = 
            imgDeviceImageLeft = 
            imgDeviceImageRight = Resources.img_device_laser;
        }


        /// <summary>
        /// Searches for connected lasers.
        /// </summary>
        public virtual List<CMeasurementDevice> ListDevices()
        {
            CTrace.TraceInformation("Searching for Laser");

            List<CMeasurementDevice> measurementDevices = new List<CMeasurementDevice>();

            // The Meltazo and KeySight objects are created once and reused on later searches.
            if (objMeltazo == null)
            {
                objMeltazo = new CLaserMeltazo(objDeviceManager);
            }

            // Try to connect
            objMeltazo.Connect();

            // Check if it is connected
            if (objMeltazo.IsConnected == true)
            {
                measurementDevices.Add(objMeltazo);
            }


            // All KeySight DLLs must sit beside the executable before a KeySight laser is created,
            // because loading it without them fails when the native calls bind.
            if (
                File.Exists(Application.StartupPath + "\\E1735A.dll") == true &&
                File.Exists(Application.StartupPath + "\\E1735ACore.dll") == true &&
                File.Exists(Application.StartupPath + "\\E1736A.dll") == true &&
                File.Exists(Application.StartupPath + "\\E1735ACore.dll") == true
            )
            {
                if (objKeySight == null)
                {
                    objKeySight = new CLaserKeySight();
                }

                if (objKeySight.Connect() == true)
                {
                    measurementDevices.Add(objKeySight);
                }
                else
                {
                    // A KeySight laser that did not connect is released and dropped straight away,
                    // so objKeySight is non-null only for a connected device.
                    objKeySight.Dispose();
                    objKeySight = null;
                }
            }
            return measurementDevices;
        }


        public override void StartContinuousReading()
        {


            // Only lasers the user has selected start reading, whereas StopContinuousReading stops
            // every laser that exists.
            if (objMeltazo != null && objDeviceManager.SelectedDevices.Contains(objMeltazo))
            {
                objMeltazo.StartContinuousReading();
            }

            if (objKeySight != null && objDeviceManager.SelectedDevices.Contains(objKeySight))
            {
                objKeySight.StartContinuousReading();
            }
        }

        public override void StopContinuousReading()
        {
            if (objMeltazo != null)
            {
                objMeltazo.StopContinuousReading();
            }

            if (objKeySight != null)
            {
                objKeySight.StopContinuousReading();
            }
        }


        /// <summary>
        /// Base laser has no preheating and reports it finished at once.
        /// </summary>
        public virtual bool WaitForUntilPreheatingFinished()
        {
            return true;
        }

        /// <summary>
        /// This method should be overwritten by sub-classes.
        /// </summary>
        /// <returns>True on successful start of the measurement. False otherwise.</returns>
        public override bool PerformReversalMeasurement()
        {
            return true;
        }

        /// <summary>
        /// This method should be overwritten by sub-classes.
        /// </summary>
        /// <returns>True on successful start of the measurement. False otherwise.</returns>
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

        public virtual bool ReadZapperState()
        {
            return false;
        }

        /// <summary>
        /// Only the Meltazo laser is released here. The reference is cleared so a later
        /// ListDevices builds a new one.
        /// </summary>
        public override void Dispose()
        {
            CTrace.TraceInformation("Disposing Laser ...");

            if (objMeltazo != null)
            {
                objMeltazo.Dispose();
                objMeltazo = null;
            }
            base.Dispose();
        }

        #endregion

    }
}
