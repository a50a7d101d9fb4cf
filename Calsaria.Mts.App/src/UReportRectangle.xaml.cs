/*
 * Draws a report rectangle as an outline in ForeColor whose pen width is Thickness. Each
 * background paint draws the outline and then sets the control's Region to a ring between an outer
 * and an inner rectangle. As a result, only the frame band is drawn and takes mouse input, and the
 * inside shows what lies beneath. Changing Thickness invalidates the control, which repaints it
 * and recomputes the ring.
 */
using Calsaria.Mts.Measurement;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;


namespace Calsaria.Mts.App
{
    internal class UReportRectangle : UReportControl
    {
        #region Properties ######################################################################

        #region Report > Control Properties > Localized Item (controls) > Parameter (base)
        /// <summary>
        /// Apart from Thickness, every property here passes through to base or re and is hidden
        /// from a PropertyGrid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override enmModuleType ModuleType
        {
            get { return re.ModuleType; }
            set { re.ModuleType = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsTextVisible
        {
            get { return base.IsTextVisible; }
            set { base.IsTextVisible = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsImageVisible
        {
            get { return base.IsImageVisible; }
            set { base.IsImageVisible = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsPageNumberAutomatic
        {
            get { return base.IsPageNumberAutomatic; }
            set { base.IsPageNumberAutomatic = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override int CurrentPage
        {
            get { return base.CurrentPage; }
            set { base.CurrentPage = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override int LastPage
        {
            get { return base.LastPage; }
            set { base.LastPage = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override enmReportTextContentType TextContentType
        {
            get { return base.TextContentType; }
            set { base.TextContentType = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override enmReportPredefinedValue TextPredefinedValue
        {
            get { return base.TextPredefinedValue; }
            set { base.TextPredefinedValue = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool CanGrow
        {
            get { return base.CanGrow; }
            set { base.CanGrow = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.ContentAlignment Alignment
        {
            get { return base.Alignment; }
            set { base.Alignment = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public override byte Thickness
        {
            get { return base.Thickness; }
            // Invalidate forces a repaint, so the outline and Region are rebuilt with the new
            // width.
            set { base.Thickness = value; Invalidate(); }
        }
        #endregion
        #endregion

        #region Constructor #####################################################################

        public UReportRectangle()
        {
            ElementType = enmReportElementType.Rectangle;
        }

        #endregion

        #region Events ##########################################################################

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The base paints the background first, and the outline is drawn over it.
            base.OnPaintBackground(pevent);

            Pen p = new Pen(ForeColor, Thickness);
            // The rectangle is inset by Thickness on each side; with Width 174, Height 94 and
            // Thickness 2 it starts at (2, 2) and is 170 by 90.
            pevent.Graphics.DrawRectangle(p, new System.Drawing.Rectangle(new System.Drawing.Point(Thickness, Thickness), new System.Drawing.Size(Width - 2 * Thickness, Height - 2 * Thickness)));

            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // Under a GraphicsPath's default alternate fill, the area inside both rectangles
            // cancels out, so the region is only the band between them; for the sizes above the
            // outer one is (1, 1) 174 by 94 and the inner one is (4, 4) 166 by 86.
            gp.AddRectangle(new System.Drawing.Rectangle(1, 1, Width, Height));
            gp.AddRectangle(new System.Drawing.Rectangle(new System.Drawing.Point(Thickness + 2, Thickness + 2), new System.Drawing.Size(Width - 2 * Thickness - 4, Height - 2 * Thickness - 4)));
            // Setting Region shapes which part of the control is drawn and gets mouse input. It is
            // set only when the shape has changed, because setting it repaints the control.
            Region r = new Region(gp);
            // Region.Equals compares the two shapes in the given Graphics' coordinates; an unused
            // new Region is disposed, while an assigned one is kept by the control.
            if (Region == null || !Region.Equals(r, pevent.Graphics))
                Region = r;
            else
                r.Dispose();
        }

        #endregion

        #region Initialize Component ############################################################

        /// <summary>
        /// Sets a Control back colour and a 174 by 94 size inside a suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "UReportRectangle";
            this.Size = new System.Drawing.Size(174, 94);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
