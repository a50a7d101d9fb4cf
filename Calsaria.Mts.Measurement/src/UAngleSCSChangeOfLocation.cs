/*
 * Shows a drop-down of two image buttons that choose between one and two measuring positions for
 * an angle. The two-argument constructor copies fig's current mode into the backing field and
 * checks the matching button, with blnIsLoading blocking the store-and-close path during that
 * setup. After setup, a mouse click on either button goes through SetChangeOfLocation, which
 * stores that button's mode and closes the drop-down through the editor service. fig is only read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down editor for the angle measuring mode. The caller reads AngleSCSChangeOfLocation
    /// after the drop-down closes.
    /// </summary>
    public class UAngleSCSChangeOfLocation : UserControl
    {
        /// <summary>
        /// This is set from fig by the constructor and changed by a button click. The constructor
        /// also shows fig's value on the buttons.
        /// </summary>
        private enmAngleCalsariaSCSChangeOfLocation angleSCSChangeOfLocation;
        /// <summary>
        /// The setter changes only the field, so the buttons' checked state does not follow a value
        /// set here.
        /// </summary>
        public enmAngleCalsariaSCSChangeOfLocation AngleSCSChangeOfLocation
        {
            get
            {
                return angleSCSChangeOfLocation;
            }
            set
            {
                angleSCSChangeOfLocation = value;
            }
        }

        /// <summary>
        /// Stays true until the buttons reflect fig, so nothing is stored or closed during setup.
        /// </summary>
        private bool blnIsLoading = true;
        /// <summary>
        /// Only SetChangeOfLocation uses it, to close the drop-down.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        private IContainer components;
        private RadioButton cmdAngleSCSNoChangeOfLocation;
        private RadioButton cmdAngleSCSWithChangeOfLocation;

        /// <summary>
        /// This constructor leaves blnIsLoading true and editorService null, so clicks are ignored.
        /// </summary>
        public UAngleSCSChangeOfLocation()
        {
            InitializeComponent();
        }

        public UAngleSCSChangeOfLocation(System.Windows.Forms.Design.IWindowsFormsEditorService editorService, CFigure fig)
        {
            InitializeComponent();

            this.editorService = editorService;
            this.angleSCSChangeOfLocation = fig.ChangeOfLocation;

            // Any value other than one measuring position shows the two-position button.
            if (fig.ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_1_MeasuringPosition){
                this.cmdAngleSCSNoChangeOfLocation.Checked = true;
                this.cmdAngleSCSWithChangeOfLocation.Checked = false;
            }
            else{
                this.cmdAngleSCSWithChangeOfLocation.Checked = true;
                this.cmdAngleSCSNoChangeOfLocation.Checked = false;
            }

            this.blnIsLoading = false;
        }

        /// <summary>
        /// Both click handlers share this path. Clicking the button that is already checked still
        /// stores its mode and closes, so it acts as a confirmation.
        /// </summary>
        private void SetChangeOfLocation(enmAngleCalsariaSCSChangeOfLocation changeOfLocation)
        {
            if (this.blnIsLoading == true)
            {
                return;
            }

            this.angleSCSChangeOfLocation = changeOfLocation;
            // Store the value before closing, because closing ends the wait of the editor that
            // reads the property.
            this.editorService.CloseDropDown();
        }

        /// <summary>
        /// A MouseClick handler does not run for the Checked assignments in the constructor or for
        /// selection by keyboard, so only a mouse click reaches SetChangeOfLocation.
        /// </summary>
        private void cmdAngleSCSWithChangeOfLocation_MouseClick(object sender, MouseEventArgs e)
        {
            this.SetChangeOfLocation(enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions);
        }

        private void cmdAngleSCSNoChangeOfLocation_MouseClick(object sender, MouseEventArgs e)
        {
            this.SetChangeOfLocation(enmAngleCalsariaSCSChangeOfLocation.AngleSCS_1_MeasuringPosition);
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, but has no body.
        /// </summary>
        private void UAngleSCSChangeOfLocation_Load(object sender, EventArgs e)
        {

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
        /// Places two 100x70 button-style radio buttons side by side, at x=0 and x=101, in a 201x70
        /// control. Being siblings, checking one unchecks the other.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAngleSCSNoChangeOfLocation = new RadioButton();
            this.cmdAngleSCSWithChangeOfLocation = new RadioButton();
            this.SuspendLayout();
            // 
            // cmdAngleSCSNoChangeOfLocation
            // 
            this.cmdAngleSCSNoChangeOfLocation.Appearance = Appearance.Button;
            this.cmdAngleSCSNoChangeOfLocation.BackgroundImage = Properties.Resources.img_angle_scs_1_measuring_position;
            this.cmdAngleSCSNoChangeOfLocation.BackgroundImageLayout = ImageLayout.Zoom;
            this.cmdAngleSCSNoChangeOfLocation.FlatAppearance.BorderColor = Color.Black;
            this.cmdAngleSCSNoChangeOfLocation.FlatAppearance.BorderSize = 2;
            this.cmdAngleSCSNoChangeOfLocation.FlatAppearance.CheckedBackColor = Color.Silver;
            this.cmdAngleSCSNoChangeOfLocation.Location = new Point(0, 0);
            this.cmdAngleSCSNoChangeOfLocation.Name = "cmdAngleSCSNoChangeOfLocation";
            this.cmdAngleSCSNoChangeOfLocation.Size = new Size(100, 70);
            this.cmdAngleSCSNoChangeOfLocation.TabIndex = 50;
            this.cmdAngleSCSNoChangeOfLocation.UseVisualStyleBackColor = true;
            this.cmdAngleSCSNoChangeOfLocation.MouseClick += new MouseEventHandler(this.cmdAngleSCSNoChangeOfLocation_MouseClick);
            // 
            // cmdAngleSCSWithChangeOfLocation
            // 
            this.cmdAngleSCSWithChangeOfLocation.Appearance = Appearance.Button;
            this.cmdAngleSCSWithChangeOfLocation.BackgroundImage = Properties.Resources.img_angle_scs_2_measuring_positions;
            this.cmdAngleSCSWithChangeOfLocation.BackgroundImageLayout = ImageLayout.Zoom;
            this.cmdAngleSCSWithChangeOfLocation.Checked = true;
            this.cmdAngleSCSWithChangeOfLocation.FlatAppearance.BorderColor = Color.Black;
            this.cmdAngleSCSWithChangeOfLocation.FlatAppearance.BorderSize = 2;
            this.cmdAngleSCSWithChangeOfLocation.FlatAppearance.CheckedBackColor = Color.Gray;
            this.cmdAngleSCSWithChangeOfLocation.Location = new Point(101, 0);
            this.cmdAngleSCSWithChangeOfLocation.Name = "cmdAngleSCSWithChangeOfLocation";
            this.cmdAngleSCSWithChangeOfLocation.Size = new Size(100, 70);
            this.cmdAngleSCSWithChangeOfLocation.TabIndex = 49;
            this.cmdAngleSCSWithChangeOfLocation.TabStop = true;
            this.cmdAngleSCSWithChangeOfLocation.UseVisualStyleBackColor = true;
            this.cmdAngleSCSWithChangeOfLocation.MouseClick += new MouseEventHandler(this.cmdAngleSCSWithChangeOfLocation_MouseClick);
            // 
            // UAngleSCSChangeOfLocation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cmdAngleSCSNoChangeOfLocation);
            this.Controls.Add(this.cmdAngleSCSWithChangeOfLocation);
            this.Name = "UAngleSCSChangeOfLocation";
            this.Size = new Size(201, 70);
            this.Load += new EventHandler(this.UAngleSCSChangeOfLocation_Load);
            this.ResumeLayout(false);
        }
    }
}
