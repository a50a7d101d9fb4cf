/*
 * A report element control that shows an image docked on the left and a text label filling the
 * rest, with a hidden multiline text box used to edit the text in place. Property setters store a
 * value on the base class and push it into the child controls and, for some properties, into re;
 * InitializeControl copies values the other way, from re into the children. Double-clicking the
 * label swaps it for the text box when the content is fixed report text. Leaving the box, or
 * pressing Enter without Shift or pressing Escape, writes the text back to re and the label,
 * restores the label and raises TextChanged. Right-clicking the box opens a menu that inserts a
 * script expression chosen in a dialog at the caret.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    [Serializable]
    [TypeConverter(typeof(CPropertySortConverter))]

    public partial class UReportPictureLabel : UReportControl
    {
        #region "Constructor"
        public UReportPictureLabel()
        {
            InitializeComponent();

            ElementType = enmReportElementType.PictureLabel;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The caption set in the designer is replaced here by the translated text.
            mnuInsertScriptValue.Text = Translation.txt_insert_script_expression;
        }
        #endregion

        #region "Properties"
        [Browsable(false)]
        public override bool IsPageNumberAutomatic
        {
            get { return base.IsPageNumberAutomatic; }
            set { base.IsPageNumberAutomatic = value; }
        }

        [Browsable(false)]
        public override int CurrentPage
        {
            get { return base.CurrentPage; }
            set { base.CurrentPage = value; }
        }

        [Browsable(false)]
        public override int LastPage
        {
            get { return base.LastPage; }
            set { base.LastPage = value; }
        }

        public override CReportElement ReportElement
        {
            get { return base.ReportElement; }
            set { base.ReportElement = value; }
        }

        public override Image Image
        {
            get { return base.Image; }
            set
            { 
                // OnSizeChanged raises SizeChanged, which runs the width rule in
                // UReportPictureLabel_SizeChanged, so the picture is resized for the new image.
                base.Image = pb.BackgroundImage = value;
                OnSizeChanged(new EventArgs());
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set 
            {
                base.Font = value;
                // The label and the editor get the same font from GetScaledFont, so the text keeps
                // the same size when editing starts.
                lbl.Font = txt.Font = GetScaledFont();
            }
        }

        public override ContentAlignment Alignment
        {
            get { return base.Alignment; }
            set { base.Alignment = lbl.TextAlign = value; }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = lbl.ForeColor = re.ForeColor = value; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = lbl.BackColor = re.BackColor = value; }
        }

        [Browsable(true)]
        [PropertyOrder(1)]
        [LocalizedCategory("txt_content", enmPropertyCtgOrder.content)]
        [LocalizedDisplayName("txt_show_text")]
        public override bool IsTextVisible
        {
            get { return base.IsTextVisible; }
            set { base.IsTextVisible = lbl.Visible = value; }
        }

        [Browsable(true)]
        public override enmBorderStyle Border
        {
            get { return base.Border; }
            set { base.Border = value; }
        }

        [Browsable(true)]
        public override byte Thickness
        {
            get { return base.Thickness; }
            set { base.Thickness = value; }
        }

        [Browsable(true)]
        [PropertyOrder(4)]
        [LocalizedCategory("txt_content", enmPropertyCtgOrder.content)]
        [LocalizedDisplayName("txt_text")]
        public override string Text
        {
            get { return base.Text; }
            set
            { 
                // The raw text goes to re and the editor, but the label shows re.GetDisplayText(),
                // so what is displayed can differ from what is edited.
                re.Text = txt.Text = value;
                lbl.Text = re.GetDisplayText();
            }
        }

        [Browsable(true)]
        [PropertyOrder(5)]
        [LocalizedCategory("txt_content", enmPropertyCtgOrder.content)]
        [LocalizedDisplayName("txt_show_image")]
        public override bool IsImageVisible
        {
            get { return base.IsImageVisible; }
            set
            {
                // Showing or hiding the picture changes the layout, so the width rule is run
                // again.
                base.IsImageVisible = pb.Visible = value;
                OnSizeChanged(new EventArgs());
            }
        }
        #endregion

        #region "Methods"
        protected override void InitializeControl()
        {
            base.InitializeControl();

            pb.BackgroundImage = re.Image;
            pb.Visible = re.IsImageVisible;

            lbl.Text = txt.Text = re.Text;

            lbl.Font = txt.Font = GetScaledFont();

            lbl.Visible = re.IsTextVisible;
            // ContentAlignment has no member with value 0, so an unset alignment falls back to
            // MiddleLeft.
            lbl.TextAlign = re.Alignment == 0 ? ContentAlignment.MiddleLeft : re.Alignment;
            
            lbl.BackColor = BackColor = re.BackColor;
            lbl.ForeColor = ForeColor = re.ForeColor;

            // An empty ContextMenu replaces the text box's default edit menu; txt_MouseDown shows
            // ctxMenu on right-click instead.
            txt.ContextMenu = new ContextMenu();
        }

        private void InsertScriptValue()
        {
            // The caret position is read before the modal dialog opens and is used as the
            // insertion point afterwards.
            int pos = txt.SelectionStart;
            FInsertScriptExpression f = new FInsertScriptExpression();
            f.ShowDialog(this);
            DialogResult dr = f.DialogResult;
            enmReportPredefinedValue pv = f.PredefinedValue;
            f.Close();
            f.Dispose();

            if (dr == DialogResult.OK)
            {
                // Only an OK result inserts text; for example, text "Page " with the caret at 5
                // gets the expression appended after the space.
                txt.Text = txt.Text.Insert(pos, pv.ScriptExpression());
            };
        }
        #endregion

        #region "Events"
        private void UReportPictureLabel_Load(object sender, EventArgs e)
        {
            
        }

        private void UReportPictureLabel_SizeChanged(object sender, EventArgs e)
        {
            // With text shown, the picture is kept square, e.g. height 27 gives width 27; with
            // text hidden, the picture takes the whole control width.
            if (IsTextVisible)
                pb.Width = pb.Height;
            else
                pb.Width = Width;
        }

        private void lbl_MouseDown(object sender, MouseEventArgs e)
        {
            // Forwarding the event lets MouseDown subscribers of this control see clicks on the
            // label, and Focus moves focus to the control.
            OnMouseDown(e);
            Focus();
        }

        private void lbl_DoubleClick(object sender, EventArgs e)
        {
            // In-place editing is offered only for fixed report texts; for other content types a
            // double-click does nothing.
            if (TextContentType == enmReportTextContentType.FixReportTexts)
            {
                lbl.Visible = false;
                txt.Visible = true;
                txt.Focus();
            }
        }

        private void pb_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void txt_Leave(object sender, EventArgs e)
        {
            // Losing focus commits the edit: the label gets the raw text, not the result of
            // GetDisplayText used by the Text setter.
            re.Text = lbl.Text = txt.Text;
            lbl.Visible = true;
            txt.Visible = false;
            OnTextChanged(new EventArgs());
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Enter is not handled here, so the multiline box can take a line break; Escape
            // commits just like Enter rather than restoring the earlier text.
            if ((e.KeyCode == Keys.Return && !e.Shift) || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                re.Text = lbl.Text = txt.Text;
                lbl.Visible = true;
                txt.Visible = false;
                OnTextChanged(new EventArgs());
            }
        }

        private void txt_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu, at the click position inside the text box.
            if (e.Button == MouseButtons.Right)
                ctxMenu.Show(txt, e.Location);
        }

        private void mnuInsertScriptValue_Click(object sender, EventArgs e)
        {
            InsertScriptValue();
        }
        #endregion
    }
}
