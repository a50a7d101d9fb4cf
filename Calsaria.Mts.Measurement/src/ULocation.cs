/*
 * Edits a figure's X, Y and Z location in three numeric fields shown in the configured length
 * unit. The constructor converts fig's metre values into that unit, loads them into the fields
 * while widening each range as needed, and sets the decimal places from the unit format. It then
 * resets ptLocation to fig's exact metres. After that, each ValueChanged handler converts its
 * field back to metres into ptLocation, which ObjectLocation returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Shows the location in the configured unit and keeps ObjectLocation in metres. fig itself is
    /// not changed here.
    /// </summary>
    public class ULocation : UserControl
    {
        private IWindowsFormsEditorService editorService;
        private CFigure fig;

        /// <summary>
        /// Read once in the constructor, and every conversion in both directions uses this same lu.
        /// </summary>
        private LengthUnit lu;
        private UnitFormatSettings luf;

        private IContainer components;
        private Label lblX;
        private Label lblY;
        private Label lblZ;
        private NumericUpDown nudX;
        private NumericUpDown nudY;
        private NumericUpDown nudZ;
        private Label lblUnitX;
        private Label lblUnitY;
        private Label lblUnitZ;

        public ULocation(CFigure fig, IWindowsFormsEditorService editorService)
        {
            InitializeComponent();

            this.fig = fig;
            this.editorService = editorService;

            this.lu = Config.GeneralSettings.LengthUnit;
            this.luf = Config.GeneralSettings.LengthUnitFormat;
            // Replaces the designer's "mm" text with the configured unit's postfix on all three
            // rows.
            this.lblUnitX.Text = this.lblUnitY.Text = this.lblUnitZ.Text = this.lu.GetPostfix();

            // An assignment may fire ValueChanged and write ptLocation. The range widens to take
            // in values outside 0..10000 in the display unit.
            SetValueWithinRange(this.nudX, (decimal)this.lu.FromMeters(fig.ObjectLocation.X));
            SetValueWithinRange(this.nudY, (decimal)this.lu.FromMeters(fig.ObjectLocation.Y));
            SetValueWithinRange(this.nudZ, (decimal)this.lu.FromMeters(fig.ObjectLocation.Z));

            this.nudX.DecimalPlaces = this.luf.TrailingDigits;
            this.nudY.DecimalPlaces = this.luf.TrailingDigits;
            this.nudZ.DecimalPlaces = this.luf.TrailingDigits;

            // Overwrites the round-tripped values with fig's exact metres, so an axis the user
            // leaves alone comes back unchanged.
            this.ptLocation.X = fig.ObjectLocation.X;
            this.ptLocation.Y = fig.ObjectLocation.Y;
            this.ptLocation.Z = fig.ObjectLocation.Z;
        }

        /// <summary>
        /// The range only grows. With the designer range 0..10000, a value of -250 lowers Minimum
        /// to -250 and keeps Maximum at 10000, so the Value assignment that follows stays in range
        /// instead of throwing.
        /// </summary>
        private static void SetValueWithinRange(NumericUpDown nud, decimal value)
        {
            nud.Minimum = Math.Min(nud.Minimum, value);
            nud.Maximum = Math.Max(nud.Maximum, value);
            nud.Value = value;
        }
        /// <summary>
        /// Returns the same CPoint3D instance the handlers write to, so a caller holding it sees
        /// later edits.
        /// </summary>
        public CPoint3D ObjectLocation
        {
            get
            {
                return this.ptLocation;
            }
        }
        /// <summary>
        /// Initialised before the constructor body runs, because the Value assignments there
        /// already write to it.
        /// </summary>
        private CPoint3D ptLocation = new CPoint3D();

        private void nudX_ValueChanged(object sender, EventArgs e)
        {
            // With millimetres as the unit, 1500 becomes 1.5 m.
            this.ptLocation.X = this.lu.ToMeters((double)this.nudX.Value);
        }

        /// <summary>
        /// Same conversion as for X, on the Y field.
        /// </summary>
        private void nudY_ValueChanged(object sender, EventArgs e)
        {
            this.ptLocation.Y = this.lu.ToMeters((double)this.nudY.Value);
        }

        /// <summary>
        /// Same conversion as for X, on the Z field.
        /// </summary>
        private void nudZ_ValueChanged(object sender, EventArgs e)
        {
            this.ptLocation.Z = this.lu.ToMeters((double)this.nudZ.Value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Leaves each field at Minimum 0 and Maximum 10000 in the display unit, with the rows
        /// about 21 pixels apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblX = new Label();
            this.lblY = new Label();
            this.lblZ = new Label();
            this.nudX = new NumericUpDown();
            this.nudY = new NumericUpDown();
            this.nudZ = new NumericUpDown();
            this.lblUnitX = new Label();
            this.lblUnitY = new Label();
            this.lblUnitZ = new Label();
            ((ISupportInitialize)(this.nudX)).BeginInit();
            ((ISupportInitialize)(this.nudY)).BeginInit();
            ((ISupportInitialize)(this.nudZ)).BeginInit();
            this.SuspendLayout();
            // 
            // lblX
            // 
            this.lblX.Location = new Point(3, 3);
            this.lblX.Name = "lblX";
            this.lblX.Size = new Size(23, 20);
            this.lblX.TabIndex = 0;
            this.lblX.Text = "X";
            this.lblX.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblY
            // 
            this.lblY.Location = new Point(3, 24);
            this.lblY.Name = "lblY";
            this.lblY.Size = new Size(23, 20);
            this.lblY.TabIndex = 1;
            this.lblY.Text = "Y";
            this.lblY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblZ
            // 
            this.lblZ.Location = new Point(3, 45);
            this.lblZ.Name = "lblZ";
            this.lblZ.Size = new Size(23, 20);
            this.lblZ.TabIndex = 2;
            this.lblZ.Text = "Z";
            this.lblZ.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nudX
            // 
            this.nudX.Location = new Point(27, 3);
            this.nudX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudX.Name = "nudX";
            this.nudX.Size = new Size(60, 20);
            this.nudX.TabIndex = 3;
            this.nudX.ValueChanged += new EventHandler(this.nudX_ValueChanged);
            // 
            // nudY
            // 
            this.nudY.Location = new Point(27, 24);
            this.nudY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudY.Name = "nudY";
            this.nudY.Size = new Size(60, 20);
            this.nudY.TabIndex = 4;
            this.nudY.ValueChanged += new EventHandler(this.nudY_ValueChanged);
            // 
            // nudZ
            // 
            this.nudZ.Location = new Point(27, 45);
            this.nudZ.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudZ.Name = "nudZ";
            this.nudZ.Size = new Size(60, 20);
            this.nudZ.TabIndex = 5;
            this.nudZ.ValueChanged += new EventHandler(this.nudZ_ValueChanged);
            // 
            // lblUnitX
            // 
            this.lblUnitX.Location = new Point(93, 3);
            this.lblUnitX.Name = "lblUnitX";
            this.lblUnitX.Size = new Size(43, 20);
            this.lblUnitX.TabIndex = 6;
            this.lblUnitX.Text = "mm";
            this.lblUnitX.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUnitY
            // 
            this.lblUnitY.Location = new Point(93, 24);
            this.lblUnitY.Name = "lblUnitY";
            this.lblUnitY.Size = new Size(43, 20);
            this.lblUnitY.TabIndex = 7;
            this.lblUnitY.Text = "mm";
            this.lblUnitY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUnitZ
            // 
            this.lblUnitZ.Location = new Point(93, 43);
            this.lblUnitZ.Name = "lblUnitZ";
            this.lblUnitZ.Size = new Size(43, 20);
            this.lblUnitZ.TabIndex = 8;
            this.lblUnitZ.Text = "mm";
            this.lblUnitZ.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ULocation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblUnitZ);
            this.Controls.Add(this.lblUnitY);
            this.Controls.Add(this.lblUnitX);
            this.Controls.Add(this.nudZ);
            this.Controls.Add(this.nudY);
            this.Controls.Add(this.nudX);
            this.Controls.Add(this.lblZ);
            this.Controls.Add(this.lblY);
            this.Controls.Add(this.lblX);
            this.Name = "ULocation";
            this.Size = new Size(139, 69);
            ((ISupportInitialize)(this.nudX)).EndInit();
            ((ISupportInitialize)(this.nudY)).EndInit();
            ((ISupportInitialize)(this.nudZ)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
