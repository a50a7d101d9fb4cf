using System;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Form that the zapper (the remote button of the devices) closes: a press on the zapper
    /// calls CloseForm on the UI thread. A derived form overrides CloseForm to do its step
    /// instead of closing (and answers false then).
    /// </summary>
    public class FZapperClosingForm : FormMts
    {
        private CMeasurementDeviceManager objDeviceManager;

        /// <summary>
        /// For the designer; without a device manager the zapper does not close the form.
        /// </summary>
        public FZapperClosingForm()
        {
        }

        public FZapperClosingForm(CMeasurementDeviceManager objDeviceManager)
        {
            this.objDeviceManager = objDeviceManager;
            if (this.objDeviceManager != null)
                this.objDeviceManager.ZapperStateChanged += new ZapperStateChangedHandler(objDeviceManager_ZapperStateChanged);
        }

        /// <summary>
        /// Closes the form with DialogResult OK.
        /// </summary>
        /// <returns>true if the form was closed</returns>
        protected virtual bool CloseForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { CloseForm(); });
                return false;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
            return true;
        }

        private void objDeviceManager_ZapperStateChanged(object sender, SZapperStateEventArgs e)
        {
            // Only a press counts, and only while the form is shown.
            if (!e.CurrentState || !this.IsHandleCreated || this.IsDisposed)
                return;

            this.BeginInvoke((MethodInvoker)delegate() { CloseForm(); });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.objDeviceManager != null)
                this.objDeviceManager.ZapperStateChanged -= objDeviceManager_ZapperStateChanged;
            base.OnFormClosed(e);
        }
    }
}
