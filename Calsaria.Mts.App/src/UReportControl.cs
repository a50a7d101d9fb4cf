/*
 * Hosts one report element as a WinForms control for a visual report designer, acting as a live
 * editing view over the CReportElement held in re, which nearly every property grid property reads
 * and writes. Pixel size and position set on the control are divided by ScaleFactor before being
 * stored in the element. The X, Y, ControlWidth and ControlHeight grid properties multiply the
 * stored values back up. Assigning ReportElement or ScaleFactor calls InitializeControl, which
 * copies font, image, text and colour from the element onto the control; subclasses override it to
 * refresh their child controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Measurement;
using System.Resources;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.App
{
    [Serializable]
    [TypeConverterAttribute(typeof(CPropertySortConverter))]
    public partial class UReportControl : UserControl, IReportElement
    {
        #region Declarations
        /// <summary>
        /// Raised by mnuCopy_Click with this control as sender; the field: target keeps subscriber
        /// delegates out of serialization of this [Serializable] control.
        /// </summary>
        [field: NonSerialized()]
        public event System.EventHandler CopyControl;
        #endregion

        #region Constructoren
        /// <summary>
        /// The private InitializeComponent runs after the field initializers, so re already exists
        /// when its Size assignment writes through to the element. Double buffering reduces flicker
        /// when the border from OnPaintBackground is redrawn, and the transparent style lets
        /// BackColor carry an alpha value.
        /// </summary>
        public UReportControl()
        {
            InitializeComponent();
            DoubleBuffered = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion

        #region Variablen
        #region Hinterlegte Elemente
        /// <summary>
        /// Assigning null installs a fresh PictureLabel element instead, so re is not null after
        /// this setter. Every assignment then runs InitializeControl, which pushes the element's
        /// values onto the control and, in subclasses, onto their child controls.
        /// </summary>
        [Browsable(false)]
        public virtual CReportElement ReportElement
        {
            get { return this.re; }
            set
            {
                re = value;

                if (re == null)
                {
                    re = new CReportElement(enmReportElementType.PictureLabel);
                }

                InitializeControl();
            }
        }
        /// <summary>
        /// The element behind every pass-through property; it stays an Unknown element until
        /// ReportElement is assigned.
        /// </summary>
        protected CReportElement re = new CReportElement(enmReportElementType.Unknown);
        /// <summary>
        /// Sections this element may be placed in; subclasses replace the list in their
        /// constructors. AllowedReportSections hands out this same list, not a copy.
        /// </summary>
        protected List<enmReportSection> lstAllowedReportSections = new List<enmReportSection>() { enmReportSection.PageHeader, enmReportSection.PageBody, enmReportSection.PageFooter };
        private IContainer components = null;
        /// <summary>
        /// These redeclarations add Browsable(false) so the inherited members drop out of the
        /// property grid; their getters and setters forward to base.
        /// </summary>
        [Browsable(false)]
        public string AccessibleDescription { get; set; }
        [Browsable(false)]
        public string AccessibleName { get; set; }
        [Browsable(false)]
        public string AccessibleRole { get; set; }
        [Browsable(false)]
        public override Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }
        [Browsable(false)]
        public override Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }
        [Browsable(false)]
        public override RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }
        #endregion
        #region Ausgeschaltet wegen Fehler Serialisierung
        [Browsable(false)]
        public override AnchorStyles Anchor { get { return base.Anchor; } set { base.Anchor = value; } }
        [Browsable(false)]
        public BorderStyle BorderStyle { get { return base.BorderStyle; } set { base.BorderStyle = value; } }
        [Browsable(false)]
        public bool UseWaitCursor { get { return base.UseWaitCursor; } set { base.UseWaitCursor = value; } }
        [Browsable(false)]
        public ControlBindingsCollection DataBindings { get { return base.DataBindings; } }
        [Browsable(false)]
        public object Tag { get { return base.Tag; } set { base.Tag = value; } }
        [Browsable(false)]
        public bool CausesValidation { get { return base.CausesValidation; } set { base.CausesValidation = value; } }
        [Browsable(false)]
        public override bool AutoScroll { get { return base.AutoScroll; } set { base.AutoScroll = value; } }
        [Browsable(false)]
        public Size AutoScrollMargin { get { return base.AutoScrollMargin; } set { base.AutoScrollMargin = value; } }
        [Browsable(false)]
        public Size AutoScrollMinSize { get { return base.AutoScrollMinSize; } set { base.AutoScrollMinSize = value; } }
        [Browsable(false)]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
        [Browsable(false)]
        public AutoSizeMode AutoSizeMode { get { return base.AutoSizeMode; } set { base.AutoSizeMode = value; } }
        [Browsable(false)]
        public override DockStyle Dock { get { return base.Dock; } set { base.Dock = value; } }
        [Browsable(false)]
        public Padding Margin { get { return base.Margin; } set { base.Margin = value; } }
        [Browsable(false)]
        public override Size MaximumSize { get { return new Size(0, 0); } set { base.MaximumSize = value; } }
        [Browsable(false)]
        public override Size MinimumSize { get { return base.MinimumSize; } set { base.MinimumSize = value; } }
        [Browsable(false)]
        public Padding Padding { get { return base.Padding; } set { base.Padding = value; } }
        [Browsable(false)]
        public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; } }
        [Browsable(false)]
        public override AutoValidate AutoValidate { get { return base.AutoValidate; } set { base.AutoValidate = value; } }
        [Browsable(false)]
        public override ContextMenuStrip ContextMenuStrip { get { return base.ContextMenuStrip; } set { base.ContextMenuStrip = value; } }
        [Browsable(false)]
        public bool Enabled { get { return base.Enabled; } set { base.Enabled = value; } }
        [Browsable(false)]
        public ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }
        [Browsable(false)]
        public int TabIndex { get { return base.TabIndex; } set { base.TabIndex = value; } }
        [Browsable(false)]
        public bool TabStop { get { return base.TabStop; } set { base.TabStop = value; } }
        [Browsable(false)]
        public bool Visible { get { return base.Visible; } set { base.Visible = value; } }
        /// <summary>
        /// Hides Control.Size so that resizing also records the unscaled size in the element.
        /// Example: with ScaleFactor 2, a pixel size of 174×50 stores ControlWidth 87 and
        /// ControlHeight 25. ScaleFactor must be nonzero, since decimal division by zero throws.
        /// </summary>
        [Browsable(false)]
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                base.Size = value;

                re.ControlWidth = (decimal)value.Width / ScaleFactor;
                re.ControlHeight = (decimal)value.Height / ScaleFactor;
            }
        }
        /// <summary>
        /// Works like Size for position: with ScaleFactor 4, pixel location (40, 20) stores X 10
        /// and Y 5 in the element.
        /// </summary>
        [Browsable(false)]
        public new Point Location
        {
            get { return base.Location; }
            set
            {
                base.Location = value;

                re.X = (decimal)value.X / ScaleFactor;
                re.Y = (decimal)value.Y / ScaleFactor;
            }
        }
        [Browsable(false)]
        public List<enmReportSection> AllowedReportSections
        {
            get { return lstAllowedReportSections; }
        }
        /// <summary>
        /// Stored on the element, so it travels with it; changing it re-runs InitializeControl so
        /// scaled fonts are rebuilt. The current pixel Size and Location are not recomputed here.
        /// </summary>
        [Browsable(false)]
        public decimal ScaleFactor
        {
            get { return re.ScaleFactor; }
            set
            {
                re.ScaleFactor = value;
                InitializeControl();
            }
        }
        [Browsable(false)]
        public enmReportElementType ElementType
        {
            get { return re.ElementType; }
            set { re.ElementType = value; }
        }
        #endregion
        #region Content
        /// <summary>
        /// The Content properties below forward to the element; PropertyOrder and the localized
        /// category and display names decide how the property grid lists them.
        /// </summary>
        [Browsable(true), PropertyOrder(1), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_show_text")]
        public virtual bool IsTextVisible
        {
            get { return re.IsTextVisible; }
            set
            {
                re.IsTextVisible = value;
            }
        }
        [Browsable(true), PropertyOrder(2), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_content_type")]
        [TypeConverterAttribute(typeof(CEnumDescriptionTypeConverter))]
        public virtual enmReportTextContentType TextContentType
        {
            get { return re.TextContentType; }
            set { re.TextContentType = value; }
        }
        [Browsable(true), PropertyOrder(3), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_module")]
        [TypeConverterAttribute(typeof(CEnumDescriptionTypeConverter))]
        public virtual enmModuleType ModuleType
        {
            get { return re.ModuleType; }
            set { re.ModuleType = value; }
        }
        [Browsable(true), PropertyOrder(4), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_predefined_value")]
        [TypeConverterAttribute(typeof(CEnumDescriptionTypeConverter))]
        [Editor(typeof(CEnumDescriptionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual enmReportPredefinedValue TextPredefinedValue
        {
            get { return re.TextPredefinedValue; }
            set { re.TextPredefinedValue = value; }
        }
        [Browsable(false), PropertyOrder(5), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent)]
        [TypeConverterAttribute(typeof(CEnumDescriptionTypeConverter))]
        public virtual enmAssessmentType AssessmentType
        {
            get { return re.AssessmentType; }
            set { re.AssessmentType = value; }
        }
        /// <summary>
        /// Overriding Text routes the control's text into re.Text, so InitializeControl's
        /// assignment of the display text also writes it back to the element.
        /// </summary>
        [Browsable(true), PropertyOrder(6), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_text")]
        public override string Text
        {
            get { return re.Text; }
            set { re.Text = value; }
        }
        [Browsable(true), PropertyOrder(7), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_show_image")]
        public virtual bool IsImageVisible
        {
            get { return re.IsImageVisible; }
            set { re.IsImageVisible = value; }
        }
        [Browsable(true), PropertyOrder(8), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_image")]
        public virtual Image Image
        {
            get { return re.Image; }
            set { re.Image = value; }
        }
        [Browsable(true), PropertyOrder(9), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_automatic_page_numbers")]
        public virtual bool IsPageNumberAutomatic
        {
            get { return re.IsPageNumberAutoamtic; }
            set { re.IsPageNumberAutoamtic = value; }
        }
        /// <summary>
        /// Values outside 1 to 50 are ignored without error: setting 0 or 51 leaves the stored page
        /// unchanged.
        /// </summary>
        [Browsable(true), PropertyOrder(10), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_current_page")]
        public virtual int CurrentPage { get { return re.CurrentPage; } set { if (value > 0 && value <= 50) re.CurrentPage = value; } }
        /// <summary>
        /// Same 1 to 50 bound as CurrentPage.
        /// </summary>
        [Browsable(true), PropertyOrder(11), LocalizedCategory("txt_content", enmPropertyCtgOrder.ctgContent), LocalizedDisplayName("txt_last_page")]
        public virtual int LastPage { get { return re.LastPage; } set { if (value > 0 && value <= 50) re.LastPage = value; } }
        #endregion
        #region Appearance
        [Browsable(true), PropertyOrder(1), Category("Appearance"), LocalizedDisplayName("txt_name")]
        public string ElementName { get { return re.ElementName; } set { re.ElementName = value; } }
        /// <summary>
        /// The chained assignment stores the same Font in the element and on the control, keeping
        /// both in step; ForeColor does the same, while BackColor sets only the control.
        /// </summary>
        [Browsable(true), PropertyOrder(2)]
        public override Font Font { get { return base.Font; } set { base.Font = re.Font = value; } }
        [Browsable(false), PropertyOrder(3), Category("Appearance"), LocalizedDisplayName("txt_border_style")]
        public virtual enmBorderStyle Border { get { return re.Border; } set { re.Border = value; } }
        /// <summary>
        /// Besides storing the width, the setter pads the control by the thickness on every side so
        /// child content sits inside the border drawn by DrawControlBorder.
        /// </summary>
        [Browsable(false), PropertyOrder(4), Category("Appearance"), LocalizedDisplayName("txt_thickness")]
        public virtual byte Thickness { get { return re.Thickness; } set { re.Thickness = value; Padding = new Padding((int)value); } }
        [Browsable(true), PropertyOrder(5)]
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = re.ForeColor = value; } }
        [Browsable(true), PropertyOrder(6)]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        [Browsable(true), PropertyOrder(7), Category("Appearance"), LocalizedDisplayName("txt_text_alignment")]
        public virtual ContentAlignment Alignment { get { return re.Alignment; } set { re.Alignment = value; } }
        [Browsable(false), PropertyOrder(8), Category("Appearance"), LocalizedDisplayName("txt_format")]
        public virtual string Format { get { return re.Format; } set { re.Format = value; } }
        [Browsable(true), PropertyOrder(9), Category("Appearance"), LocalizedDisplayName("txt_can_grow")]
        public virtual bool CanGrow { get { return re.CanGrow; } set { re.CanGrow = value; } }
        [Browsable(false), PropertyOrder(10), Category("Appearance"), LocalizedDisplayName("txt_orientation")]
        public virtual Orientation Orientation { get { return re.Orientation; } set { re.Orientation = value; } }
        [Browsable(false), PropertyOrder(11), Category("Appearance"), LocalizedDisplayName("txt_camera_view")]
        [TypeConverterAttribute(typeof(CEnumDescriptionTypeConverter))]
        public virtual enmCameraView CameraView { get { return re.CameraView; } set { re.CameraView = value; } }
        [Browsable(false), Category("Appearance")]
        public virtual bool IsVisible { get { return re.IsVisible; } set { re.IsVisible = value; } }
        #endregion
        #region Layout
        [Browsable(false)]
        public virtual bool IsMoved { get { return re.IsMoved; } set { re.IsMoved = value; } }
        [Browsable(false)]
        public virtual Point OriginLocation { get { return re.OriginLocation; } set { re.OriginLocation = value; } }
        /// <summary>
        /// The grid shows scaled values: with ScaleFactor 4 and element X 10 the grid reads 40, and
        /// entering 40 stores 10 again. Unlike the Location setter, these setters change only the
        /// element, not the control's pixel position or size.
        /// </summary>
        [Browsable(true), PropertyOrder(1), Category("Layout")]
        [TypeConverterAttribute(typeof(CReportPositionSizeTypeConverter))]
        public decimal X { get { return re.X * ScaleFactor; } set { re.X = value / ScaleFactor; } }
        [Browsable(true), PropertyOrder(2), Category("Layout")]
        [TypeConverterAttribute(typeof(CReportPositionSizeTypeConverter))]
        public decimal Y { get { return re.Y * ScaleFactor; } set { re.Y = value / ScaleFactor; } }
        [Browsable(true), PropertyOrder(3), Category("Layout"), LocalizedDisplayName("txt_width")]
        [TypeConverterAttribute(typeof(CReportPositionSizeTypeConverter))]
        public decimal ControlWidth { get { return re.ControlWidth * ScaleFactor; } set { re.ControlWidth = value / ScaleFactor; } }
        [Browsable(true), PropertyOrder(4), Category("Layout"), LocalizedDisplayName("txt_height")]
        [TypeConverterAttribute(typeof(CReportPositionSizeTypeConverter))]
        public decimal ControlHeight { get { return re.ControlHeight * ScaleFactor; } set { re.ControlHeight = value / ScaleFactor; } }
        #endregion
        #endregion

        #region Protected Methoden
        /// <summary>
        /// Draws the border after the base background so it lies on top of the fill and is redrawn
        /// whenever the background is.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            DrawControlBorder(e);
        }
        /// <summary>
        /// With Border at its enum's zero value the pen is light grey and 0.5 wide, a faint outline
        /// in the designer; otherwise it is black at Thickness width. Double and Solid both draw
        /// solid lines, and None and unknown values draw dots.
        /// </summary>
        private void DrawControlBorder(PaintEventArgs e)
        {
            Pen pen = new Pen(this.Border == 0 ? Color.LightGray : Color.Black, (this.Border == 0 ? 0.5f : this.Thickness));

            switch (this.Border)
            {
                case enmBorderStyle.Dashed:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case enmBorderStyle.Dotted:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                case enmBorderStyle.Double:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case enmBorderStyle.Solid:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case enmBorderStyle.None:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                default:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
            }

            // The rectangle is offset by Thickness - 1 and shrunk by Thickness: with Thickness 2
            // on a 174×50 control it is (1, 1, 172, 48).
            e.Graphics.DrawRectangle(pen, new Rectangle(Thickness - 1, Thickness - 1, this.Width - Thickness, this.Height - Thickness));
        }
        /// <summary>
        /// Copies the element's values onto the control through the control's own property setters;
        /// subclasses call this first and then update their child controls. Text receives
        /// GetDisplayText rather than the raw text, and since the Text setter writes to re.Text,
        /// the display text replaces the stored text.
        /// </summary>
        protected virtual void InitializeControl()
        {
            this.Font = re.Font;
            this.Image = re.Image;
            this.Text = re.GetDisplayText();
            this.TextContentType = re.TextContentType;
            this.ForeColor = re.ForeColor;
        }
        #region Locale Functions
        /// <summary>
        /// Returns a font sized for the current ScaleFactor without forcing bold.
        /// </summary>
        public Font GetScaledFont()
        {
            return GetScaledFont(false);
        }
        /// <summary>
        /// Computes the size as points divided by the horizontal DPI, times ScaleFactor, times 25.4
        /// (millimetres per inch), times 0.9. Example: 10 pt at 96 DPI with ScaleFactor 4 gives 10
        /// / 96 × 4 × 25.4 × 0.9 ≈ 9.53. Bold is kept or forced by blnBold, and italic and
        /// underline are kept. Reading Handle creates the window handle if needed; any exception
        /// returns the unscaled Font.
        /// </summary>
        public Font GetScaledFont(bool blnBold)
        {
            try
            {
                Graphics graphics = Graphics.FromHwnd(this.Handle);
                double GrpahicsDpiX = graphics.DpiX;
                var fontStyle = FontStyle.Regular;
                if (this.Font.Bold | blnBold)
                    fontStyle |= FontStyle.Bold;
                if (this.Font.Italic)
                    fontStyle |= FontStyle.Italic;
                if (this.Font.Underline)
                    fontStyle |= FontStyle.Underline;

                Font font = new Font(Font.FontFamily, this.Font.SizeInPoints / (float)GrpahicsDpiX * (float)re.ScaleFactor * 25.4f * 0.9f, fontStyle);
                return font;
            }
            catch
            {
                return Font;
            }
        }
        #endregion
        /// <summary>
        /// Marks the arrow keys, alone or with Shift, as input keys so they reach the control's key
        /// events instead of moving focus; other combinations such as Ctrl+arrow fall back to the
        /// base rule.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            bool blnReturn = false;
            switch (keyData)
            {
                case Keys.Left:
                    blnReturn = true;
                    break;

                case Keys.Right:
                    blnReturn = true;
                    break;

                case Keys.Up:
                    blnReturn = true;
                    break;

                case Keys.Down:
                    blnReturn = true;
                    break;

                case Keys.Shift | Keys.Left:
                    blnReturn = true;
                    break;

                case Keys.Shift | Keys.Right:
                    blnReturn = true;
                    break;

                case Keys.Shift | Keys.Up:
                    blnReturn = true;
                    break;

                case Keys.Shift | Keys.Down:
                    blnReturn = true;
                    break;

                default:
                    blnReturn = base.IsInputKey(keyData);
                    break;
            }
            return blnReturn;
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }
        private void lbl_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        private void pb_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Raises CopyControl only when a handler is attached, passing empty EventArgs.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            if (this.CopyControl != null)
                this.CopyControl(this, new System.EventArgs());
        }
        #endregion

        #region IDisposable implementieren
        /// <summary>
        /// Disposes the component container only on an explicit Dispose call, not on the finalizer
        /// path, then lets the base release the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets up the bare control. Inside this class Size and Padding resolve to the redeclared
        /// properties, so the 174×50 size is also written into re divided by its ScaleFactor, and
        /// Padding(1) is the starting inset until Thickness changes it.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // UReportControl
            // 
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Margin = new Padding(0);
            Name = nameof(UReportControl);
            Padding = new Padding(1);
            Size = new Size(174, 50);
            ResumeLayout(false);
        }
        #endregion
    }
}
