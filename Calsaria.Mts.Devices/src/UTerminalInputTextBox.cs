/*
 * A WinForms control that frames one borderless text box and can restrict typing to a signed
 * decimal number, raising ValueCommitted on Enter. Each keystroke goes from the inner box's
 * KeyPress handler to OnTerminalInputKeyPress, which returns early for allowed keys and marks the
 * rest handled. IsNumeric and AllowSpace, set by the host, steer that filter. BackColor and Font
 * are forwarded to the inner box so it matches the frame, and OnLoad and OnResize keep the box
 * full width and vertically centred.
 */
namespace Calsaria.Mts.Devices
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Globalization;

    public class UTerminalInputTextBox : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// When false, the filter returns at once, so every character passes and Enter never raises
        /// ValueCommitted.
        /// </summary>
        private bool blnIsNumeric = false;
        /// <summary>
        /// Only consulted in numeric mode, where it lets spaces through the filter.
        /// </summary>
        private bool blnAllowSpace = false;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox txtTerminalInput;

        #endregion Fields

        #region Constructors

        public UTerminalInputTextBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public bool IsNumeric
        {
            get
            {
                return blnIsNumeric;
            }
            set
            {
                this.blnIsNumeric = value;
            }
        }

        public int IntValue
        {
            get
            {
                // Throws on empty text or text holding a separator or space; "-5" parses to -5.
                return int.Parse(this.txtTerminalInput.Text);
            }
        }

        public decimal DecimalValue
        {
            get
            {
                // This box uses the current culture, unlike the en-US parsing in the WPF control.
                // A lone "-" or separator makes this throw.
                return Convert.ToDecimal(txtTerminalInput.Text.Trim() == "" ? "0" : txtTerminalInput.Text.Trim());
            }
        }

        public bool AllowSpace
        {
            get
            {
                return blnAllowSpace;
            }
            set
            {
                blnAllowSpace = value;
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                this.txtTerminalInput.BackColor = value;
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.txtTerminalInput.Font = value;
            }
        }

        #endregion Properties

        private void txtTerminalInput_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.OnTerminalInputKeyPress(e);
        }

        #region Events

        public event EventHandler ValueCommitted = null;

        #endregion Events

        public void Clear()
        {
            this.txtTerminalInput.Clear();
        }

        private void OnTerminalInputKeyPress(KeyPressEventArgs e)
        {
            // Test for numeric characters

            if (!this.blnIsNumeric)
            {
                return;
            }

            // The separator follows the current culture, so where it is "," a typed "." is
            // swallowed and "," is allowed.
            NumberFormatInfo nfiDefault = CultureInfo.CurrentCulture.NumberFormat;
            string strDecimalSeparator = nfiDefault.NumberDecimalSeparator;

            string strKeyChar = e.KeyChar.ToString();

            // Test numeric characters
            if (char.IsDigit(e.KeyChar))
            {
                return;
            }

            // Test decimal point
            if (strKeyChar == strDecimalSeparator && this.txtTerminalInput.Text.IndexOf(strDecimalSeparator) < 0)
            {
                return;
            }

            // Test backspace
            if (e.KeyChar == (char)Keys.Back)
            {
                return;
            }

            // Test space
            if (e.KeyChar == (char)Keys.Space && this.blnAllowSpace)
            {
                return;
            }

            // Test negative sign at first char only
            if (e.KeyChar == '-' && this.txtTerminalInput.Text.Trim() == "")
            {
                return;
            }

            // Test return key
            if (e.KeyChar == (char)Keys.Enter && this.txtTerminalInput.Text.Trim() != "" && this.txtTerminalInput.Text.Trim() != "-")
            {
                if (this.ValueCommitted != null)
                {
                    this.ValueCommitted(this, EventArgs.Empty);
                }
                return;
            }

            // Any other character is swallowed while the box is numeric.
            e.Handled = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            // With a client height of 23 and a box height of 13, this places the box at y = 5.
            this.txtTerminalInput.Width = this.Width;
            // Keeps the borderless text box vertically centred in the bordered control; the same
            // layout is redone on resize.
            this.txtTerminalInput.Location = new Point(1, (this.ClientRectangle.Height - this.txtTerminalInput.ClientRectangle.Height) / 2);

            base.OnLoad(e);
        }

        protected override void OnResize(EventArgs e)
        {
            this.txtTerminalInput.Width = this.Width;
            this.txtTerminalInput.Location = new Point(1, (this.ClientRectangle.Height - this.txtTerminalInput.ClientRectangle.Height) / 2);

            base.OnResize(e);
        }

        private void UTerminalInputTextBox_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent, so only the base disposal runs
            // here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The location set here is replaced by OnLoad's centring once the control loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtTerminalInput = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtTerminalInput
            // 
            this.txtTerminalInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTerminalInput.Location = new System.Drawing.Point(0, 3);
            this.txtTerminalInput.Name = "txtTerminalInput";
            this.txtTerminalInput.Size = new System.Drawing.Size(148, 13);
            this.txtTerminalInput.TabIndex = 0;
            this.txtTerminalInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTerminalInput_KeyPress);
            // 
            // UTerminalInputTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.txtTerminalInput);
            this.Name = "UTerminalInputTextBox";
            this.Size = new System.Drawing.Size(178, 27);
            this.Load += new System.EventHandler(this.UTerminalInputTextBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
