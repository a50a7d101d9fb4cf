/*
 * A dialog that edits the laser settings on a private copy shown in a property grid and writes
 * them back only on OK. The constructor copies the shared Devices.Config.LaserKeySight into
 * objSettings. cmdOK_Click copies the edited values back, saves the whole configuration and closes
 * with OK. Cancel just closes, so the shared settings stay as they were.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Device configuration of the laser (wave length, scale factor, arm length, sign). The values
    /// are edited on a copy; OK writes them into the devices configuration and saves it.
    /// </summary>
    public class FConfigLaser : FormMts
    {
        private PropertyGrid pgSettings;
        private Button cmdOK;
        private Button cmdCancel;
        private Devices.CfgLaserKeySight objSettings;

        public FConfigLaser()
        {
            // The grid edits this separate object, so nothing reaches the shared configuration
            // until OK copies it back.
            objSettings = new Devices.CfgLaserKeySight();
            CopySettings(Devices.Config.LaserKeySight, objSettings);

            pgSettings = new PropertyGrid { Location = new Point(10, 10), Size = new Size(420, 260), ToolbarVisible = false };
            cmdOK = new Button { Location = new Point(190, 280), Size = new Size(120, 26) };
            // DialogResult.Cancel closes the dialog without any handler, leaving the shared
            // settings unchanged.
            cmdCancel = new Button { Location = new Point(316, 280), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { pgSettings, cmdOK, cmdCancel });
            cmdOK.Click += cmdOK_Click;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(440, 316);
            pgSettings.SelectedObject = objSettings;
        }

        public override void Translate()
        {
            Text = Translation.txt_device_configuration;
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        /// <summary>Copies the laser settings from source to target.</summary>
        public static void CopySettings(Devices.CfgLaserKeySight source, Devices.CfgLaserKeySight target)
        {
            // With either side null, nothing is copied; if the shared settings are null, the grid
            // shows the new object's defaults.
            if (source == null || target == null)
                return;
            target.WaveLength = source.WaveLength;
            target.ScaleFactor = source.ScaleFactor;
            target.ArmLength = source.ArmLength;
            target.Sign = source.Sign;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The copy must come before Save, otherwise the saved configuration would not contain
            // the edits.
            CopySettings(objSettings, Devices.Config.LaserKeySight);
            Devices.Config.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
