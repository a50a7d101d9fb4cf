/*
 * Shows a report page number as a single label that fills the control, allowed in page headers and
 * footers. The constructor builds the label. InitializeControl then fills it from the stored
 * element settings, building a placeholder text from Format and from whether text is visible. The
 * Font, ForeColor and Alignment setters also copy each new value to the label, so it keeps
 * matching the control. Mouse presses on the label are passed on as the control's own.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Measurement;


namespace Calsaria.Mts.App
{
    internal class UReportPageNumber : UReportControl
    {
        #region Members #########################################################################

        private System.Windows.Forms.Label lblPageNumber;

        #endregion

        #region Properties ######################################################################

        #region Report > Control Properties > Localized Item (controls) > Parameter (base)
        /// <summary>
        /// These overrides only pass through to base or re and hide the property from a
        /// PropertyGrid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsImageVisible
        {
            get { return base.IsImageVisible; }
            set { base.IsImageVisible = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override enmModuleType ModuleType
        {
            get { return re.ModuleType; }
            set { re.ModuleType = value; }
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
        public override byte Thickness
        {
            get { return base.Thickness; }
            set { base.Thickness = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool CanGrow
        {
            get { return base.CanGrow; }
            set { base.CanGrow = value; }
        }

        //Examples:  x/y , x/y Pages, Page 1 /y 
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DataAnnotations.StringLength(5)]
        [LocalizedDisplayName("txt_separator")]
        public override string Format
        {
            get
            {
                return base.Format;
            }
            set
            {
                base.Format = value;
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            // The label gets GetScaledFont() only after base.Font has taken the new value.
            set { base.Font = value; lblPageNumber.Font = base.GetScaledFont(); }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            // The chained assignment sets the label first, and base then gets the same value.
            set { base.ForeColor = lblPageNumber.ForeColor = value; }
        }

        public override System.Drawing.ContentAlignment Alignment
        {
            get { return base.Alignment; }
            set { base.Alignment = lblPageNumber.TextAlign = value; }
        }
        #endregion
        #endregion

        #region Constructor #####################################################################

        public UReportPageNumber()
            :base()
        {
            InitializeComponent();
            ElementType = enmReportElementType.PageNumber;
            // Only the page header and page footer sections are listed for this element.
            lstAllowedReportSections = new List<enmReportSection>() {
                enmReportSection.PageHeader,
                enmReportSection.PageFooter, 
            };
        }

        protected override void InitializeControl()
        {
            // base.InitializeControl runs before re and Format are read below.
            base.InitializeControl();

            lblPageNumber.Font = base.GetScaledFont();
            // With Format "/" and IsTextVisible false this yields "x / y"; with it true, the
            // translated page word and a space come before it, and a space and the translated
            // pages word come after it.
            lblPageNumber.Text = (re.IsTextVisible ? Translation.txt_page + " " : "") + "x " + this.Format + " y" + (re.IsTextVisible ? " " + Translation.txt_pages : "");
            // ContentAlignment has no member with value 0, so 0 means no alignment was stored and
            // the designer's MiddleLeft stays.
            if (re.Alignment != 0) lblPageNumber.TextAlign = re.Alignment;

            // Background and text colours come from re for both the control and the label.
            BackColor = lblPageNumber.BackColor = re.BackColor;
            ForeColor = lblPageNumber.ForeColor = re.ForeColor;
        }

        #endregion

        #region Initialize Component ############################################################

        /// <summary>
        /// The label is docked to fill the control, so the label rather than the control takes most
        /// mouse input, which lblPageNumber_MouseDown passes on.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPageNumber = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPageNumber
            // 
            this.lblPageNumber.BackColor = System.Drawing.Color.White;
            this.lblPageNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPageNumber.Location = new System.Drawing.Point(1, 1);
            this.lblPageNumber.Name = "lblPageNumber";
            this.lblPageNumber.Size = new System.Drawing.Size(172, 22);
            this.lblPageNumber.TabIndex = 0;
            this.lblPageNumber.Text = "x/y";
            this.lblPageNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPageNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPageNumber_MouseDown);
            // 
            // UReportPageNumber
            // 
            this.Controls.Add(this.lblPageNumber);
            this.Name = "UReportPageNumber";
            this.ResumeLayout(false);

        }

        #endregion

        private void lblPageNumber_MouseDown(object sender, MouseEventArgs e)
        {
            // Raises this control's MouseDown for a press on the label.
            OnMouseDown(e);
        }

    }
}
