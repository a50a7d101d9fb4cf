/*
 * Models an optical measurement device as a CMeasurementDevice whose constructors all run one
 * initialisation step. That step sets the display name, the multi-axis flag and the images from
 * the Calsaria device type, and builds the bus serial string from the serial number and the axis.
 * A stable value is simply the current angle with zero scatter, as long as that angle is not NaN.
 * Reversal measurements and the preheating wait report success without doing anything, and the
 * zapper state reads false; subclasses may override these virtual methods. UpdateValues only runs
 * the sample filter.
 */
namespace Calsaria.Mts.Devices
{
    using System;
    using Calsaria.Mts.Devices.Properties;
    using System.Data.SqlServerCe;
    using System.Windows.Forms;

    public class COpticalDevice : CMeasurementDevice
    {
        #region Constructors

        /// <summary>
        /// The default constructor leaves the axis and the device types at their field defaults, so
        /// the initialisation switches see those values.
        /// </summary>
        public COpticalDevice()
        {
            this.InitMeasurementDevice();
        }

        public COpticalDevice(int intID, SqlCeConnection cn)
            : base(intID, cn)
        {
            this.InitMeasurementDevice();
        }

        /// <summary>
        /// The three fields are assigned before InitMeasurementDevice runs, because its switches
        /// and the serial suffix read them.
        /// </summary>
        public COpticalDevice(enmDeviceAxis axis, enmMeasurementDeviceType measurementDeviceType, enmCalsariaDeviceType calsariaDeviceType)
        {
            this.deviceAxis = axis;
            this.measurementDeviceType = measurementDeviceType;
            this.calsariaDeviceType = calsariaDeviceType;
            InitMeasurementDevice();
        }



        #endregion Constructors

        #region Properties
        /// <summary>
        /// Nothing in this class sets this flag, so it stays false unless a subclass changes it.
        /// </summary>
        protected bool blnIsPreheating = false;
        protected bool blnIsContinuousReading = false;
        public bool IsPreheating
        {
            get { return this.blnIsPreheating; }
        }

        public bool IsContinuousReading
        {
            get { return blnIsContinuousReading; }
            set { blnIsContinuousReading = value; }
        }
        #endregion Properties

        #region Methods
        private void InitMeasurementDevice()
        {
            // Device types other than Meltazo and Elcomat leave the name and the multi-axis flag
            // as they were.
            switch (this.calsariaDeviceType)
            {
                case enmCalsariaDeviceType.Meltazo:
                    this.strDeviceTypeName = "Meltazo";
                    break;

                case enmCalsariaDeviceType.Elcomat: // Autocolli
                    this.strDeviceTypeName = "Elcomat";
                    this.IsMultiAxisDevice = true;
                    break;
            }

            // With AXIS_NONE the bus serial is the plain serial number. For any other axis the
            // enum member name is appended, so serial "1234" with a member named A gives "1234A".
            this.strSerialNumberWyBus = this.deviceAxis == enmDeviceAxis.AXIS_NONE ? this.strSerialNumber : this.strSerialNumber + deviceAxis.ToString();

            this.SetDeviceImages();
        }

        /// <summary>
        /// Define the device images for layout
        /// </summary>
        protected override void SetDeviceImages()
        {

            // WBRichAlignLDS shares the laser image with Meltazo. Elcomat gets its own main image
            // but keeps the laser image for all four side views. Other types leave the images
            // unchanged.
            switch (calsariaDeviceType)
            {
                case enmCalsariaDeviceType.Meltazo:
                case enmCalsariaDeviceType.WBRichAlignLDS:
                    imgDeviceImage = Resources.img_device_laser;
                    imgDeviceImageFront = imgDeviceImageTop = imgDeviceImageLeft = imgDeviceImageRight = Resources.img_device_laser;
                    break;

                case enmCalsariaDeviceType.Elcomat: // Autocolli
                    imgDeviceImage = Resources.img_autocolimator_80x46;
                    imgDeviceImageFront = imgDeviceImageTop = imgDeviceImageLeft = imgDeviceImageRight = Resources.img_device_laser;
                    break;
            }
        }

        /// <summary>
        /// The measuring time, scatter limit and integration time are ignored, and no samples are
        /// gathered. The result is the instantaneous current angle.
        /// </summary>
        protected override bool CheckStableValue(DateTime _dtMeasuring, double _dScatterlimit, int _nIntegrationTime, out double _dStableValue, out double _dScatter)
        {
            // First Check valid first value
            if (double.IsNaN(this.dblCurrentAngle))
            {
                _dScatter = double.NaN;
                _dStableValue = double.NaN;

                return false;
            }

            // For example, a current angle of 12.5 gives a stable value of 12.5, a scatter of 0.0
            // and a return of true.
            _dScatter = 0.0;
            _dStableValue = this.dblCurrentAngle;
            return true;
        }

        /// <summary>
        /// Wait for until preheating
        /// </summary>
        /// <returns></returns>
        public virtual bool WaitForUntilPreheatingFinished()
        {
            // Returns at once; a subclass that really preheats can override this to block.
            return true;
        }

        public override void UpdateValues(bool zapperState)
        {
            // The zapper state argument is not used here.
            FilterSampledValues();
        }

        /// <summary>
        /// All four reversal overloads return true without measuring anything, whatever the form or
        /// the reversal type.
        /// </summary>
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

        public override bool PerformReversalMeasurement(Form objForm, enmReversalMeasurementType reversalMeasurementType)
        {
            return true;
        }

        public virtual bool ReadZapperState()
        {
            // The base optical device reports no zapper; subclasses may override this.
            return false;
        }

        #endregion Methods
    }
}
