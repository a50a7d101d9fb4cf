/*
 * Draws one row of an assessment display by hand. The row holds a fixed-width assessment image, an
 * optional alignment-method image, the name on its back color, centered extra info and a
 * right-aligned value on its own back color, with a light gray line along the bottom. The
 * properties only store what PaintAssessmentValues reads at paint time. The constructors set up
 * double buffering and the three text alignments before any paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    public class UAssessmentValue : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Alignments are set once in SetStringFormats: name left, value right, extra info
        /// centered, all vertically centered.
        /// </summary>
        StringFormat sfAssessmentName = new StringFormat();
        StringFormat sfAssessmentValue = new StringFormat();
        StringFormat sfAssessmentAddInfo = new StringFormat();
        private System.ComponentModel.IContainer components = null;
        string strAssessmentName = "";
        string strAssessmentAddInfo = "";
        string strAssessmentValue = "";
        private Image imgAssessment;
        private Image imgAlignmentMethod;
        /// <summary>
        /// Width in pixels of each image cell; the second cell, for the alignment-method image,
        /// starts right after the first.
        /// </summary>
        int intAssessmentImageWidth = 20;
        int intAssessmentValueWidth = 50;
        Color clrAssessmentNameBackColor = System.Drawing.Color.White;
        Color clrAssessmentValueBackColor = System.Drawing.Color.White;

        /// <summary>
        /// None of these setters repaints the control, so a new value shows only on the next
        /// repaint.
        /// </summary>
        public Image AssessmentImage
        {
            get { return imgAssessment; }
            set { imgAssessment = value; }
        }

        public Image AlignmentMethodImage
        {
            get { return imgAlignmentMethod; }
            set { imgAlignmentMethod = value; }
        }

        public string AssessmentName
        {
            get { return strAssessmentName; }
            set { strAssessmentName = value; }
        }

        public string AssessmentAddInfo
        {
            get { return strAssessmentAddInfo; }
            set { strAssessmentAddInfo = value; }
        }


        public string AssessmentValue
        {
            get { return strAssessmentValue; }
            set { strAssessmentValue = value; }
        }

        public int AssessmentValueWidth
        {
            get { return intAssessmentValueWidth; }
            set { intAssessmentValueWidth = value; }
        }

        public Color AssessmentNameBackColor
        {
            get { return clrAssessmentNameBackColor; }
            set { clrAssessmentNameBackColor = value; }
        }

        public Color AssessmentValueBackColor
        {
            get { return clrAssessmentValueBackColor; }
            set { clrAssessmentValueBackColor = value; }
        }

        public UAssessmentValue()
            : base()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();

            // Buffered painting with all painting done in WM_PAINT avoids flicker; ResizeRedraw is
            // needed because every rectangle is derived from the client width and height.
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            SetStringFormats();
        }

        public UAssessmentValue(int intAssessmentImageWidth, int intAssessmentValueWidth, Color clrAssessmentNameBackColor, Color clrAssessmentValueBackColor)
            : base()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();

            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            SetStringFormats();

            // These run after SetStringFormats and replace the field defaults of 20, 50 and white.
            this.intAssessmentImageWidth = intAssessmentImageWidth;
            this.AssessmentValueWidth = intAssessmentValueWidth;
            this.clrAssessmentNameBackColor = clrAssessmentNameBackColor;
            this.clrAssessmentValueBackColor = clrAssessmentValueBackColor;
        }

        private void SetStringFormats()
        {
            sfAssessmentName.Alignment = StringAlignment.Near;
            sfAssessmentName.LineAlignment = StringAlignment.Center;
            sfAssessmentValue.Alignment = StringAlignment.Far;
            sfAssessmentValue.LineAlignment = StringAlignment.Center;
            sfAssessmentAddInfo.Alignment = StringAlignment.Center;
            sfAssessmentAddInfo.LineAlignment = StringAlignment.Center;
        }

        private void PaintAssessmentValues(PaintEventArgs e)
        {
            // Both image cells are cleared to white first, so an empty cell shows white rather
            // than stale pixels, since the background is never painted.
            RectangleF rectImage = new Rectangle(0, 0, intAssessmentImageWidth, this.ClientRectangle.Height);
            e.Graphics.FillRectangle(Brushes.White, rectImage);            //clear space for image
            if (imgAssessment != null) e.Graphics.DrawImage(imgAssessment, rectImage);  // draw image            

            RectangleF rectAlignmentImage = new Rectangle(intAssessmentImageWidth, 0, intAssessmentImageWidth, this.ClientRectangle.Height);
            e.Graphics.FillRectangle(Brushes.White, rectAlignmentImage);            //clear space for alignment method image  
            if (imgAlignmentMethod != null) e.Graphics.DrawImage(imgAlignmentMethod, rectAlignmentImage);  // draw image    

            // The name starts after one image cell, or after two when an alignment image is set;
            // its width is the client width minus one cell. Example: client width 200 and cell
            // width 20 with an alignment image give x = 40 and width 180.
            Rectangle rectName = new Rectangle(imgAlignmentMethod == null ? intAssessmentImageWidth : intAssessmentImageWidth * 2, 0, this.ClientRectangle.Width - intAssessmentImageWidth, this.ClientRectangle.Height);
            e.Graphics.FillRectangle(new SolidBrush(clrAssessmentNameBackColor), rectName);
            e.Graphics.DrawString(strAssessmentName, this.Font, new SolidBrush(this.ForeColor), rectName, sfAssessmentName);

            SizeF szAddInfoLength = e.Graphics.MeasureString(strAssessmentAddInfo, this.Font);
            // Extra info is centered on its measured width and then shifted right by one image
            // cell. Example: client width 200, text width 60 and cell width 20 give x = (200 - 60)
            // / 2 + 20 = 90.
            RectangleF rectAddInfo = new RectangleF((this.ClientRectangle.Width - szAddInfoLength.Width) / 2 + intAssessmentImageWidth, 0, szAddInfoLength.Width, this.ClientRectangle.Height);
            e.Graphics.DrawString(strAssessmentAddInfo, this.Font, new SolidBrush(this.ForeColor), rectAddInfo, sfAssessmentAddInfo);

            SizeF szMeasureValue = e.Graphics.MeasureString(strAssessmentValue, this.Font);
            // The value box is exactly as wide as the measured text and ends at the right edge; it
            // is filled after the name, so its back color covers whatever name or extra info lies
            // beneath.
            RectangleF rectValue = new RectangleF(this.ClientRectangle.Width - szMeasureValue.Width, 0, szMeasureValue.Width, this.ClientRectangle.Height);
            e.Graphics.FillRectangle(new SolidBrush(clrAssessmentValueBackColor), rectValue);
            e.Graphics.DrawString(strAssessmentValue, this.Font, Brushes.Black, rectValue, sfAssessmentValue);

            e.Graphics.DrawLine(Pens.LightGray, new PointF(0, this.ClientRectangle.Height - 1), new PointF(this.ClientRectangle.Width, this.ClientRectangle.Height - 1));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called, so handlers attached to the Paint event are not raised.
            PaintAssessmentValues(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // don't paint background otherwise there will be an unnecessary flickering
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(200, 30);
            this.ResumeLayout(false);
        }
    }
}
