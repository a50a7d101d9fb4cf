using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
    /// <summary>
    /// Small window without frame that shows a message while the program works (searching
    /// devices, waiting for a stable value). The caller shows and closes it.
    /// </summary>
    public class FInfo : FormMts
    {
        private Label lblInfo;
        private bool blnIsCanceled;

        /// <summary>
        /// Set when the operator pressed the cancel button of a cancelable window
        /// </summary>
        public bool IsCanceled
        {
            get { return blnIsCanceled; }
        }

        /// <summary>Without a message yet; the caller sets it with SetInfo.</summary>
        public FInfo() : this("")
        {
        }

        public FInfo(string strInfo)
        {
            this.lblInfo = new Label();
            this.lblInfo.Dock = DockStyle.Fill;
            this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            this.lblInfo.Padding = new Padding(10);
            this.Controls.Add(this.lblInfo);

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ClientSize = new Size(360, 120);

            SetInfo(strInfo);
        }

        /// <summary>
        /// Window with a cancel button when blnCancelable is set; the caller polls IsCanceled.
        /// </summary>
        public FInfo(string strInfo, bool blnCancelable) : this(strInfo)
        {
            if (!blnCancelable)
                return;

            Button cmdCancel = new Button();
            cmdCancel.Text = Translation.txt_cancel;
            cmdCancel.Dock = DockStyle.Bottom;
            cmdCancel.Click += delegate { blnIsCanceled = true; };
            this.Controls.Add(cmdCancel);
            this.ClientSize = new Size(360, 150);
        }

        /// <summary>
        /// Replaces the message and redraws it at once, so that it shows while the caller
        /// keeps the thread busy.
        /// </summary>
        public void SetInfo(string strInfo)
        {
            this.lblInfo.Text = strInfo;
            this.lblInfo.Refresh();
        }
    }
}
