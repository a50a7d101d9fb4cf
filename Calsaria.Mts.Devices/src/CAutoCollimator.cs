/*
 * Provides the general autocollimator device, which hands discovery to an Elcomat discovery
 * instance and forwards that instance's angle events, zapper state and start/stop of continuous
 * reading. objElcomat is assigned only in ListDevices. Until ListDevices has run, ReadZapperState
 * returns false, and StartContinuousReading and StopContinuousReading work on a null field.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Calsaria.Mts.Devices.Properties;

namespace Calsaria.Mts.Devices
{
    public class CAutoCollimator : CMeasurementDevice
    {
        /// <summary>
        /// Elcomat autocollimator
        /// </summary>
        private CAutoCoElcomat objElcomat;

        /// <summary>
        /// Constructor for CAutoCollimator.
        /// </summary>
        public CAutoCollimator(int intID, SqlCeConnection cn)
            : base(intID, cn)
        {
            // This constructor sets the type to Autocollimator, as the manager constructor does.
            measurementDeviceType = enmMeasurementDeviceType.Autocollimator;

            // Both constructors load the same images through the overridable SetDeviceImages.
            SetDeviceImages();
        }

        /// <summary>
        /// Constructor for CAutoCollimator.
        /// </summary>
        public CAutoCollimator(CMeasurementDeviceManager objDeviceManager)
        {
            this.objDeviceManager = objDeviceManager;
            measurementDeviceType = enmMeasurementDeviceType.Autocollimator;

            SetDeviceImages();
        }

        protected override void SetDeviceImages()
        {
            imgDeviceImage = Calsaria.Mts.Devices.Properties.Resources.img_autocolimator_30x17;
            // All four view images use the same laser image; only the list image is specific to
            // autocollimators.
            imgDeviceImageTop = imgDeviceImageFront = imgDeviceImageRight = imgDeviceImageLeft = Calsaria.Mts.Devices.Properties.Resources.img_device_laser;
        }

        /// <summary>
        /// Lists all available Elcomat autocollimators.
        /// </summary>
        public virtual List<CMeasurementDevice> ListDevices()
        {
            CTrace.TraceInformation("Searching Autocolimators");

            var mdDevices = new List<CMeasurementDevice>();

            //check if elcomat is available
            objElcomat = new CAutoCoElcomat(objDeviceManager);

            // This subscription completes the relay chain: axis instance to discovery instance to
            // this device to its own listeners.
            objElcomat.NewAngleAvailable += objElcomat_NewAngleAvailable;
            // Either the X and Y pair or an empty list; nothing else is added.
            mdDevices.AddRange(objElcomat.ListDevices());

            return mdDevices;
        }

        public override void UpdateValues(bool zapperState)
        {
            // zapperState is not used; only the sampled values are filtered.
            FilterSampledValues();
        }

        #region EventHandlers

        private void objElcomat_NewAngleAvailable(object sender, double dblAngle, System.DateTime dtTimeStamp)
        {
            OnNewAngleAvalilable(sender, dblAngle, dtTimeStamp);
        }

        #endregion EventHandlers

        public virtual bool ReadZapperState()
        {
            var bRet = false;

            if (objElcomat != null)
            {
                // Delegates to the discovery instance, which reads the shared Elcomat.
                bRet = objElcomat.ReadZapperState();
            }

            return bRet;
        }

        public override void StartContinuousReading()
        {
            // Throws if ListDevices has not assigned objElcomat.
            objElcomat.StartContinuousReading();
        }

        public override void StopContinuousReading()
        {
            objElcomat.StopContinuousReading();
        }

        public override bool PerformReversalMeasurement()
        {
            // These overloads report success without any device action.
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

        public override void Dispose()
        {
            if (objElcomat != null)
            {
                // Unsubscribes before disposing, so the disposed discovery instance keeps no
                // reference to this device through the event.
                objElcomat.NewAngleAvailable -= objElcomat_NewAngleAvailable;
                objElcomat.Dispose();
            }

            base.Dispose();
        }
    }
}
