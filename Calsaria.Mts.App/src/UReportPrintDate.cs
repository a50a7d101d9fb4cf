/*
 * Shows the current date as a report element, with the label lblDate filling the control and
 * InitializeControl refreshing its font, text, alignment and colours from the element. Content
 * properties that don't apply to a date are hidden from the property grid but still forward to the
 * base. Format stays visible in the grid, and the Font, ForeColor and Alignment setters also
 * update the label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Calsaria.Mts.Measurement;
using System.ComponentModel.DataAnnotations;

namespace Calsaria.Mts.App
{
    internal partial class UReportPrintDate : UReportControl
    {
        #region Variablen
        #region Appearance

        [Browsable(false)]
        public override enmModuleType ModuleType { get { return re.ModuleType; } set { re.ModuleType = value; } }
        [Browsable(false)]
        public override bool IsTextVisible { get { return base.IsTextVisible; } set { base.IsTextVisible = value; } }
        [Browsable(false)]
        public override bool IsImageVisible { get { return base.IsImageVisible; } set { base.IsImageVisible = value; } }
        [Browsable(false)]
        public override bool IsPageNumberAutomatic { get { return base.IsPageNumberAutomatic; } set { base.IsPageNumberAutomatic = value; } }
        [Browsable(false)]
        public override int CurrentPage { get { return base.CurrentPage; } set { base.CurrentPage = value; } }
        [Browsable(false)]
        public override int LastPage { get { return base.LastPage; } set { base.LastPage = value; } }
        [Browsable(false)]
        public override enmReportTextContentType TextContentType { get { return base.TextContentType; } set { base.TextContentType = value; } }
        [Browsable(false)]
        public override enmReportPredefinedValue TextPredefinedValue { get { return base.TextPredefinedValue; } set { base.TextPredefinedValue = value; } }
        [Browsable(false)]
        public override Image Image { get { return base.Image; } set { base.Image = value; } }
        [Browsable(false)]
        public override string Text { get { return base.Text; } set { base.Text = value; } }
        [Browsable(false)]
        public override bool CanGrow { get { return base.CanGrow; } set { base.CanGrow = value; } }
        /// <summary>
        /// Invalidate forces a repaint so the border drawn by the base shows the new thickness at
        /// once.
        /// </summary>
        [Browsable(false)]
        public override byte Thickness { get { return base.Thickness; } set { base.Thickness = value; Invalidate(); } }

        /// <summary>
        /// StringLength(20) is metadata for code that reads it; the setter itself stores a string
        /// of any length.
        /// </summary>
        [Browsable(true), System.ComponentModel.DataAnnotations.StringLength(20)]
        public override string Format { get { return base.Format; } set { base.Format = value; } }
        /// <summary>
        /// Rescales the label font after the base has stored the font in the element.
        /// </summary>
        public override Font Font { get { return base.Font; } set { base.Font = value; lblDate.Font = GetScaledFont(); } }
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = lblDate.ForeColor = value; } }
        public override ContentAlignment Alignment { get { return base.Alignment; } set { base.Alignment = lblDate.TextAlign = value; } }
        #endregion
        #endregion

        #region Constructoren
        /// <summary>
        /// Marks the element as a print date; it may be placed in the header, footer or body.
        /// </summary>
        public UReportPrintDate()
        {
            InitializeComponent();

            ElementType = enmReportElementType.PrintDate;

            // Allowed areas
            lstAllowedReportSections = new List<enmReportSection>() { enmReportSection.PageHeader, enmReportSection.PageFooter, enmReportSection.PageBody };
        }
        #endregion

        #region Private Methoden
        /// <summary>
        /// Runs the base first, whose Font assignment already rescales the label. The label text
        /// comes from DateTime.Now.ToShortDateString, so it follows the current culture and the
        /// moment of initialization, not Format. An Alignment at the enum's zero value leaves the
        /// label's alignment as it is.
        /// </summary>
        protected override void InitializeControl()
        {
            base.InitializeControl();
            lblDate.Font = GetScaledFont();
            lblDate.Text = DateTime.Now.ToShortDateString();
            if (re.Alignment != 0) lblDate.TextAlign = re.Alignment;
            this.BackColor = lblDate.BackColor = re.BackColor;
            this.ForeColor = lblDate.ForeColor = re.ForeColor;
            // An empty Format is replaced by dd.MM.yyyy and stored in the element through the
            // Format setter; a null Format is not equal to "" and is kept.
            this.Format = re.Format == "" ? "dd.MM.yyyy" : re.Format;
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Forwards mouse-downs on the label to the control's own MouseDown, so clicks that land on
        /// the label also reach the control's MouseDown handlers.
        /// </summary>
        private void lblDate_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        #endregion
    }
}
