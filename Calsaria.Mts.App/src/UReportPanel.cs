/*
 * A double-buffered panel with a decimal ScaleFactor that defaults to 1 and repaints when set. It
 * raises KeyDownEx for each key that reaches its command-key processing.
 */
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    public class UReportPanel : Panel
    {
        public event KeyEventHandler KeyDownEx;

        private decimal decScaleFactor = 1;

        [System.ComponentModel.Browsable(false)]
        public decimal ScaleFactor
        {
            get
            {
                return decScaleFactor;
            }
            set
            {
                decScaleFactor = value;
                this.Invalidate();
            }
        }

        public UReportPanel()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// ProcessCmdKey runs before normal key handling, also for keys sent to focused children,
        /// and keyData includes modifiers. Returning the base result leaves the usual handling
        /// unchanged.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (KeyDownEx != null)
                KeyDownEx(this, new KeyEventArgs(keyData));

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
