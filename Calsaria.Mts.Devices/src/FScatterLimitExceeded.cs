using System.Collections.Generic;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// The scatter limit dialog for one device whose scattering exceeded the limit.
    /// </summary>
    public class FScatterLimitExceeded : FScatterLimitExceededEx
    {
        public FScatterLimitExceeded(CMeasurementDevice objMeasurementDevice, double dblScattering)
            : base(new List<CMeasurementDevice> { objMeasurementDevice }, objMeasurementDevice.DeviceManager)
        {
        }
    }
}
