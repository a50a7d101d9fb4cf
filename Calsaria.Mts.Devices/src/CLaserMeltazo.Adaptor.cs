using System;
using System.Reflection;
using DX10SDKADAPTORLib;

namespace Calsaria.Mts.Devices
{
    public partial class CLaserMeltazo
    {
        #region Private methods

        /// <summary>
        /// Creates the DX10 adaptor and attaches the handlers of its events. Where the adaptor
        /// is not installed (no COM class registered) the creation fails: the error is traced
        /// and dx10 stays null, so there is no laser.
        /// </summary>
        private void InitDx10()
        {
            try
            {
                DX10AdaptorClass objAdaptor = new DX10AdaptorClass();
                objAdaptor.DX10StatusChanged += new _IMeltazoDX10Events_DX10StatusChangedEventHandler(dx10_DX10StatusChanged);
                objAdaptor.ML10Updated += new _IMeltazoDX10Events_ML10UpdatedEventHandler(dx10_ML10Updated);
                objAdaptor.ML10StatusChanged += new _IMeltazoDX10Events_ML10StatusChangedEventHandler(dx10_ML10StatusChanged);
                objAdaptor.EC10Updated += new _IMeltazoDX10Events_EC10UpdatedEventHandler(dx10_EC10Updated);
                objAdaptor.EC10StatusChanged += new _IMeltazoDX10Events_EC10StatusChangedEventHandler(dx10_EC10StatusChanged);
                dx10 = objAdaptor;
            }
            catch (Exception ex)
            {
                dx10 = null;
                IsConnected = false;
                CTrace.TraceException(this, new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex));
            }
        }

        #endregion Private methods
    }
}
