/*
 * Shows one image scaled to fit on a white background, with an optional caption above it and a
 * single OK button in a strip below. The device manager goes straight to the base form. The
 * caption text is shown exactly as passed in, while Translate sets only the window title and the
 * button text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Shows the operator a picture of the next step of the measurement (move the support, measure
    /// L1, ...) with an optional text. OK or the zapper of a measurement device closes it.
    /// </summary>
    public class FInfoEx : FZapperClosingForm
    {
        private PictureBox picInfo;
        private Label lblInfo;
        private Button cmdOK;

        public FInfoEx(CMeasurementDeviceManager objDeviceManager, string strInfo, Image imgInfo)
            : base(objDeviceManager)
        {
            picInfo = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = imgInfo, BackColor = Color.White };
            // A null or empty strInfo hides the caption, so the image also takes the caption's 40
            // px.
            lblInfo = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter, Text = strInfo, Visible = !string.IsNullOrEmpty(strInfo) };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            cmdOK = new Button { Size = new Size(120, 28), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.OK };
            pnlButtons.Controls.Add(cmdOK);
            // The image is added first on purpose: docking is laid out from the last-added control
            // backwards, so the Fill picture gets only the space left after the bottom panel and
            // the top caption.
            Controls.Add(picInfo);
            Controls.Add(lblInfo);
            Controls.Add(pnlButtons);
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with DialogResult.OK.
            AcceptButton = cmdOK;
            CancelButton = cmdOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 520);
            // This must run after ClientSize is set: 640 - 120 - 10 = 510, so the button sits 10
            // px from the right edge, and the Right anchor keeps it there.
            cmdOK.Location = new Point(ClientSize.Width - cmdOK.Width - 10, 6);
        }


        public override void Translate()
        {
            Text = Application.ProductName;
            cmdOK.Text = Translation.txt_ok;
        }
    }
}
