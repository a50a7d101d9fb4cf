/*
 * A dialog that edits Devices.Config.WyBus directly in a property grid rather than on a copy. OK
 * saves the configuration and restarts the bus through the device manager. Cancel reloads the
 * saved configuration to throw away any in-grid edits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// The bus settings (address ranges, gate time, trace, protocol). OK saves them and starts
    /// the bus again with them; Cancel reads the saved settings back.
    /// </summary>
    public class FConfigWyBus : FormMts
    {
        private CMeasurementDeviceManager objDeviceManager;
        private PropertyGrid pgSettings;
        private Button cmdOK;
        private Button cmdCancel;

        public FConfigWyBus(CMeasurementDeviceManager objDeviceManager)
        {
            this.objDeviceManager = objDeviceManager;
            pgSettings = new PropertyGrid { Location = new Point(10, 10), Size = new Size(420, 320), ToolbarVisible = false };
            cmdOK = new Button { Location = new Point(190, 340), Size = new Size(120, 26) };
            cmdCancel = new Button { Location = new Point(316, 340), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { pgSettings, cmdOK, cmdCancel });
            cmdOK.Click += cmdOK_Click;
            // Because the grid changes the shared object itself, reloading is the only way edits
            // are undone; Escape goes through here too, since CancelButton clicks this button.
            cmdCancel.Click += (s, e) => Devices.Config.Load();
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(440, 376);
            // Binding the live settings object means every grid change takes effect in memory at
            // once.
            pgSettings.SelectedObject = Devices.Config.WyBus;
        }

        public override void Translate()
        {
            Text = Translation.txt_configuration;
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Devices.Config.Save();
            // Without a device manager, the settings are still saved but the bus is not restarted.
            if (objDeviceManager != null)
                objDeviceManager.initWyBus();
            DialogResult = DialogResult.OK;
        }
    }
}
