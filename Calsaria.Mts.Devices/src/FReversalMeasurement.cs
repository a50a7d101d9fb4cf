/*
 * Runs a step-by-step reversal measurement dialog on top of a CReversalMeasurement object: the
 * user measures positions A and B (and C and D for the angle-error types), while the form shows an
 * animated instruction image, live device monitors in a hosted WPF menu and a grid of measured
 * value rows. Buttons, the Return key and terminal-input commits all call MeasureStep, CommitStep,
 * RepeatStep, BackStep or StartMeasuring on that object, which answers through its
 * ReversalMeasurementStateChanged event. OnStateChanged then enables buttons, swaps the image or
 * text, highlights the next action and rebinds the grid. The highlighted button's border thickness
 * is shared state: SetZapperButtonLook writes it and the key handlers read it to decide what
 * Return does. Ticking a row's check box recomputes averages and standard deviations and feeds the
 * summary text back through OnStateChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Reflection;

using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Timers;

using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;


using Calsaria.Support.Units;

using Calsaria.Mts.Database;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices.Properties;
using System.Runtime.ConstrainedExecution;

namespace Calsaria.Mts.Devices
{
    ///<summary>
    ///Implements a form for zero-offset determination and angular error  
    /// </summary>
    public class FReversalMeasurement :
        FZapperClosingForm
    {
        /// <summary>
        /// Zero-offset determination and angular error 
        /// </summary>
        private CReversalMeasurement objReversalMeasurement;
        /// <summary>
        /// Represents the last selected unit 
        /// </summary>
        private AngleUnit angleUnit = Config.GeneralSettings.AngleUnit;
        /// <summary>
        /// Represents the last selected unit format 
        /// </summary>
        private UnitFormatSettings angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;
        /// <summary>
        /// Indicates whether the navigation buttons are visible. 
        /// </summary>
        private bool blnShowNavigationButtons;
        /// <summary>
        /// Function of the highlighted button
        /// </summary>
        private enmButtonFunction buttonFunction;
        /// <summary>
        /// image of drawn figure
        /// </summary>
        private System.Drawing.Image imgReversalMeasurement;
        /// <summary>
        /// Current frame of the animation
        /// </summary>
        private int intCurrentFrame;
        /// <summary>
        /// Number of images per figure
        /// </summary>
        private int intFrameCount;
        /// <summary>
        /// Indicates whether the image is being animated
        /// </summary>
        private bool blnIsAnimating;
        /// <summary>
        /// Stable angle kept for the height difference measurement
        /// </summary>
        private double dblStableAngleHeightDiff;

        #region winform

        /// <summary>
        /// Gets the system menu.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        /// <param name="bRevert">if set to <c>true</c> [b revert].</param>
        /// <returns>IntPtr.</returns>
        [DllImport("user32")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Sets the state of the specified menu item.
        /// </summary>
        /// <param name="hMenu">The h menu.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="uEnable">The u enable.</param>
        /// <returns>The result of the call.</returns>
        [DllImport("user32")]
        public static extern bool EnableMenuItem(IntPtr hMenu, UInt32 itemId, UInt32 uEnable);

        /// <summary>
        /// Container for designer components; Dispose releases it only when disposing is true and
        /// the container is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Side panels that are made visible only for height-difference measurements; each one
        /// paints its figure name rotated, reading the text from the hidden text box it contains.
        /// </summary>
        private System.Windows.Forms.Panel pnlFirstChildFigure;
        private System.Windows.Forms.Panel pnlLastChildFigure;
        /// <summary>
        /// Read-only text boxes that stay hidden and only carry the figure names for the panel
        /// paint handlers; the constructor fills them from the measurement device.
        /// </summary>
        private System.Windows.Forms.TextBox txtFirstChildFigureName;
        private System.Windows.Forms.TextBox txtLastChildFigureName;

        /// <summary>
        /// Shows either the animated step image, drawn by its Paint handler, or a text bitmap that
        /// ShowText assigns as its Image; only one of the two is in use at a time because ShowText
        /// drops the animated image.
        /// </summary>
        private System.Windows.Forms.PictureBox picReversalMeasurement;
        /// <summary>
        /// Bound to ReversalValues through a fresh BindingSource on every rebind, so each row's
        /// DataBoundItem is a CReversalValues that FormatCell and RowEnter cast to.
        /// </summary>
        private System.Windows.Forms.DataGridView grdMeasuredData;
        /// <summary>
        /// WinForms buttons in pnlCommands1 that mirror the WPF menu buttons; OnStateChanged sets
        /// each menu button and its WinForms twin in one chained assignment so both show the same
        /// enabled state.
        /// </summary>
        private System.Windows.Forms.Button cmdContinue1;
        private System.Windows.Forms.Button cmdMeasure1;
        private System.Windows.Forms.Button cmdRepeat1;
        private System.Windows.Forms.Button cmdBack1;
        private System.Windows.Forms.Button cmdMore1;
        private System.Windows.Forms.Button cmdLastOffset1;
        private System.Windows.Forms.Button cmdConfirm1;
        private System.Windows.Forms.Button cmdCancel1;
        /// <summary>
        /// Holds the WinForms buttons; its visibility follows the constructor argument and the
        /// ShowNavigationButtons property.
        /// </summary>
        private System.Windows.Forms.Panel pnlCommands1;
        /// <summary>
        /// Hosts the WPF menu mnuReversalMeasurement and is docked to the top of the form.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        /// <summary>
        /// WPF menu carrying the action buttons, the unit tabs, the progress group and the three
        /// device monitors monDevice, monReferenceX and monReferenceY.
        /// </summary>
        private UMenuReversalMeasurement mnuReversalMeasurement;
        private System.Windows.Forms.PictureBox picBranding;
        /// <summary>
        /// Check-box column bound to Selected; toggling it runs the recalculation in
        /// grdMeasuredData_CellValueChanged.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelected;
        /// <summary>
        /// Bound to ValueA and ValueB by the designer; the C and D columns get no DataPropertyName,
        /// so FormatCell reads ValueC and ValueD from the bound row itself.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colValueA;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValueB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValueC;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValueD;
        /// <summary>
        /// Result column whose header and bound property InitDataGrid changes per measurement type,
        /// while FormatCell decides which value is actually shown.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colOffset;

        /// <summary>
        /// Gets or sets a value indicating whether the navigation buttons are visible. 
        /// </summary>
        public bool ShowNavigationButtons
        {
            get { return blnShowNavigationButtons; }
            set
            {
                // Only the panel's visibility changes here; the extra picture-box width that the
                // constructor adds for a hidden panel is not applied by the setter.
                blnShowNavigationButtons = value;
                pnlCommands1.Visible = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FReversalMeasurement"/> class.
        /// </summary>
        /// <param name="objReversalMeasurement">The reversal measurement.</param>
        /// <param name="blnShowNavigationButtons">if set to <c>true</c> [BLN show navigation buttons].</param>
        public FReversalMeasurement(CReversalMeasurement objReversalMeasurement, bool blnShowNavigationButtons) : 
            base(objReversalMeasurement.MeasurementDevice.DeviceManager)
        {
            // Every handler in the form reads this field, so it is stored before
            // InitializeComponent; the base constructor call already dereferences the argument, so
            // a null measurement fails before this line runs.
            this.objReversalMeasurement = objReversalMeasurement;

            InitializeComponent();
            // Places the form at the top-left corner of the working area of the screen holding the
            // mouse cursor; InitializeComponent sets StartPosition to Manual as its last word, so
            // this location is kept when the form is shown.
            Screen objScreen = Screen.FromPoint(System.Windows.Forms.Cursor.Position);
            this.Location = objScreen.WorkingArea.Location;

            // Customization of form
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                // Height-difference mode uses a smaller menu font and hides the last-offset
                // button, the cancel button and the unit tabs, so the angle unit cannot be
                // switched from the menu in this mode.
                mnuReversalMeasurement.FontSize = 8;
                mnuReversalMeasurement.cmdLastOffset.Visibility = System.Windows.Visibility.Hidden;
                mnuReversalMeasurement.cmdCancel.Visibility = System.Windows.Visibility.Hidden;
                mnuReversalMeasurement.tabUnits.Visibility = System.Windows.Visibility.Hidden;

                // With both reference devices the form becomes 200 px wider; in both branches the
                // height drops to 45 percent, e.g. a 900 px tall form becomes 405 px.
                if(objReversalMeasurement.MeasurementDevice.ReferenceDeviceX != null && objReversalMeasurement.MeasurementDevice.ReferenceDeviceY != null)
                {
                    this.Size = new System.Drawing.Size(this.Size.Width + 200,  Convert.ToInt32(this.Size.Height * 0.45));
                }
                else
                {
                    this.Size = new System.Drawing.Size(this.Size.Width, Convert.ToInt32(this.Size.Height * 0.45));
                }

                // The side panels and the picture box shrink by the same 45 percent factor, e.g. a
                // panel height of 594 px becomes 267 px after Convert.ToInt32 rounds 267.3.
                pnlFirstChildFigure.Size = new System.Drawing.Size(pnlFirstChildFigure.Size.Width, Convert.ToInt32(pnlFirstChildFigure.Size.Height * 0.45));
                pnlLastChildFigure.Size = new System.Drawing.Size(pnlLastChildFigure.Size.Width, Convert.ToInt32(pnlLastChildFigure.Size.Height * 0.45));
                picReversalMeasurement.Size = new System.Drawing.Size(picReversalMeasurement.Size.Width, Convert.ToInt32(picReversalMeasurement.Size.Height * 0.45));

                // Only height-difference mode shows the figure-name panels and hides the branding
                // image.
                pnlFirstChildFigure.Visible = true;
                pnlLastChildFigure.Visible = true;

                txtFirstChildFigureName.Text = objReversalMeasurement.MeasurementDevice.FirstChildFigureName;
                txtLastChildFigureName.Text = objReversalMeasurement.MeasurementDevice.LastChildFigureName;

                picBranding.Visible = false;
            }
            else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs)
            {
                // Angle-error types add 200 px of width; every other type outside height
                // difference and angle error loses 100 px of height instead.
                this.Width += 200;
            }
            else
            {
                this.Height -= 100;
            }

            // When the button panel is hidden the picture box takes over its width, 190 px in the
            // designer, so no blank strip remains on the right.
            this.pnlCommands1.Visible = blnShowNavigationButtons;
            if (!this.pnlCommands1.Visible)
            {
                this.picReversalMeasurement.Width += this.pnlCommands1.Width;
            }

            // Docking the grid to the left and bringing the fill-docked picture box to the front
            // makes WinForms lay the picture box out last, so it fills whatever space the top
            // menu, grid, side panels and button panel leave.
            this.grdMeasuredData.Dock = DockStyle.Left;

            this.picReversalMeasurement.BringToFront();

            // Columns follow the displayed cells except those the designer set to Fill, which is
            // every value and result column.
            this.grdMeasuredData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

            // The WPF menu buttons route to the same click handlers as the WinForms buttons, so
            // both paths call identical methods on the measurement object.
            this.mnuReversalMeasurement.MeasureButtonClicked += cmdMeasure_Click;
            this.mnuReversalMeasurement.NextButtonClicked += cmdContinue_Click;
            this.mnuReversalMeasurement.RepeatButtonClicked += cmdRepeat_Click;
            this.mnuReversalMeasurement.PreviousButtonClicked += cmdBack_Click;
            this.mnuReversalMeasurement.MoreButtonClicked += cmdMore_Click;
            this.mnuReversalMeasurement.LastOffsetButtonClicked += cmdLastOffset_Click;
            this.mnuReversalMeasurement.CommitButtonClicked += cmdConfirm_Click;
            this.mnuReversalMeasurement.CancelButtonClicked += cmdCancel_Click;

            // Menu unit changes reread the global settings and rebuild the grid headers through
            // OnAngleUnitChanged and OnAngleUnitFormatChanged.
            this.mnuReversalMeasurement.AngleUnitChanged += mnuReversalMeasurement_AngleUnitChanged;
            this.mnuReversalMeasurement.AngleUnitFormatChanged += mnuReversalMeasurement_AngleUnitFormatChanged;

            // Every action except Measure starts disabled until the first state change arrives and
            // OnStateChanged sets the real enabled states.
            this.mnuReversalMeasurement.cmdNext.IsEnabled = false;
            this.mnuReversalMeasurement.cmdCommit.IsEnabled = false;
            this.mnuReversalMeasurement.cmdPrevious.IsEnabled = false;
            this.mnuReversalMeasurement.cmdCommit.IsEnabled = false;
            this.mnuReversalMeasurement.cmdMore.IsEnabled = false;
            this.mnuReversalMeasurement.cmdRepeat.IsEnabled = false;
            // Last offset stays usable only for types outside this list, such as the zero-offset
            // measurement.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs ||
                objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError ||
                objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;
            }

            // Cancel is disabled for height difference here, and OnStateChanged keeps it disabled
            // in every state for that type.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                this.mnuReversalMeasurement.cmdCancel.IsEnabled = false;
            }

            // The main monitor shows the measured device in the current unit and format; its
            // ValueCommitted event delivers typed terminal values to OnTerminalInputCommitted.
            this.mnuReversalMeasurement.monDevice.MeasurementDevice = objReversalMeasurement.MeasurementDevice;
            this.mnuReversalMeasurement.monDevice.AngleUnit = angleUnit;
            this.mnuReversalMeasurement.monDevice.AngleUnitFormat = angleUnitFormat;
            this.mnuReversalMeasurement.monDevice.Refresh();
            this.mnuReversalMeasurement.monDevice.ValueCommitted += monDevice_ValueCommitted;

            if(objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                // Reference monitors are shown only for height difference with both reference
                // devices set; the X monitor is always bound in that case.
                if(objReversalMeasurement.MeasurementDevice.ReferenceDeviceX != null && objReversalMeasurement.MeasurementDevice.ReferenceDeviceY != null)
                {
                    this.mnuReversalMeasurement.pnlReferenceX.Visibility = System.Windows.Visibility.Visible;
                    this.mnuReversalMeasurement.monReferenceX.MeasurementDevice = objReversalMeasurement.MeasurementDevice.ReferenceDeviceX;
                    this.mnuReversalMeasurement.monReferenceX.AngleUnit = angleUnit;
                    this.mnuReversalMeasurement.monReferenceX.AngleUnitFormat = angleUnitFormat;                    
                    this.mnuReversalMeasurement.monReferenceX.Refresh();
                    this.mnuReversalMeasurement.monReferenceX.ValueCommitted += monReferenceX_ValueCommitted;

                    // The Y monitor is bound only when the Y device's name differs from X, so with
                    // one shared reference monReferenceY stays unbound, which the null check on
                    // its device in OnTerminalInputCommitted allows for.
                    if (objReversalMeasurement.MeasurementDevice.ReferenceDeviceX.Name != objReversalMeasurement.MeasurementDevice.ReferenceDeviceY.Name)
                    {
                        this.mnuReversalMeasurement.pnlReferenceY.Visibility = System.Windows.Visibility.Visible;
                        this.mnuReversalMeasurement.monReferenceY.MeasurementDevice = objReversalMeasurement.MeasurementDevice.ReferenceDeviceY;
                        this.mnuReversalMeasurement.monReferenceY.AngleUnit = angleUnit;
                        this.mnuReversalMeasurement.monReferenceY.AngleUnitFormat = angleUnitFormat;
                        this.mnuReversalMeasurement.monReferenceY.Refresh();
                        this.mnuReversalMeasurement.monReferenceY.ValueCommitted += monReferenceY_ValueCommitted;
                    }
                }
            }

            // Highlights Measure so the first Return measures, then loads and animates the
            // instruction image for the measurement's current step.
            this.SetZapperButtonLook(enmButtonFunction.Measure);
            this.imgReversalMeasurement = this.CreateReversalImage(objReversalMeasurement.Step);
            this.StartAnimation();
        }

        /// <summary>
        /// Detaches the events.
        /// </summary>
        private void DetachEvents()
        {
            // Runs from FormClosing and hands this form to the detach methods of the device, its
            // device manager and the measurement object; the manager is optional, hence the null
            // check.
            CTrace.TraceStartMethod();

            // Detach events from core objects 
            objReversalMeasurement.MeasurementDevice.DettachEvents(this);

            if (objReversalMeasurement.MeasurementDevice.DeviceManager != null)
            {
                objReversalMeasurement.MeasurementDevice.DeviceManager.DettachEvents(this);
            }

            objReversalMeasurement.DetachEvents(this);

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Attaches the events.
        /// </summary>
        private void AttachEvents()
        {
            // Subscribed in OnLoad, so state and unit changes reach the form only once it is
            // loading; state changes go to OnStateChanged and unit changes to a grid rebuild.
            objReversalMeasurement.ReversalMeasurementStateChanged += new ReversalMeasurementStateChangedHandler(objReversalMeasurement_ReversalMeasurementStateChanged);
            objReversalMeasurement.AngleUnitChanged += new AngleUnitChangedEventHandler(objReversalMeasurement_AngleUnitChanged);
        }

        /// <summary>
        /// Initializes the data grid.
        /// </summary>
        private void InitDataGrid()
        {
            // Rebuilds headers, visible columns and the binding for the current type and unit; it
            // runs on load and after every unit or format change.
            CTrace.TraceStartMethod();

            // Each header gets the unit postfix on a second line, e.g. "H", a line break, then the
            // postfix.
            string postfix = angleUnit.GetPostfix();

            // Parallelism measures vertical values, so columns A and B are labelled V and V';
            // every other type labels them H and H'.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError)
            {
                this.colValueA.HeaderText = "V\n" + postfix;
                this.colValueB.HeaderText = "V'\n" + postfix;
            }
            else
            {
                this.colValueA.HeaderText = "H\n" + postfix;
                this.colValueB.HeaderText = "H'\n" + postfix;
            }

            this.colValueC.HeaderText = "V\n" + postfix;
            this.colValueD.HeaderText = "V'\n" + postfix;

            // Automatic column generation stays off so binding keeps only the designer columns,
            // and a new BindingSource replaces any previous binding.
            this.grdMeasuredData.AutoGenerateColumns = false;
            this.grdMeasuredData.DataSource = new BindingSource(objReversalMeasurement.ReversalValues, null);

            // Zero offset and parallelism show only A, B and the offset; for parallelism
            // FormatCell shows OffsetValueVertical in this column whatever property it is bound
            // to.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ZeroOffset ||
                objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError)
            {
                this.colOffset.HeaderText = "Offset\n" + postfix;
                this.colOffset.DataPropertyName = "OffsetValueHorizontal";

                this.colValueC.Visible = colValueD.Visible = false;
            }
            else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                // Height difference shows half the difference of H and H' as its result and hides
                // the C and D columns.
                this.colOffset.HeaderText = "(H - H') / 2" + "\n" + postfix;
                this.colOffset.DataPropertyName = "HeightDifference";

                this.colValueC.Visible = colValueD.Visible = false;
            }
            else 
            {
                // A confirmed angle-error measurement hides the horizontal pair and shows C, D and
                // the vertical offset; otherwise all four values plus the angular error appear, so
                // the grid widens to 420 px and the picture box starts at x = 420 with the rest of
                // the form width, e.g. 1700 - 420 = 1280 px.
                if (objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed &&
                    (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                     objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs))
                {
                    this.colOffset.HeaderText = "Offset\n" + postfix;
                    this.colOffset.DataPropertyName = "OffsetValueHorizontal";

                    this.colValueA.Visible = colValueB.Visible = false;
                }
                else
                {
                    this.grdMeasuredData.Width = 420;
                    this.picReversalMeasurement.Left = 420;
                    this.picReversalMeasurement.Width = this.Width - grdMeasuredData.Width;
                    this.colOffset.HeaderText = Translation.txt_angular_error + "\n" + postfix;
                    this.colOffset.DataPropertyName = "AngleError";
                }
            }

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Translates this instance.
        /// </summary>
        public override void Translate()
        {
            // The title is cleared here; OnLoad writes the real title with the version.
            Text = "";
            cmdMeasure1.Text = Translation.txt_measure;
            cmdContinue1.Text = Translation.txt_continue;
            cmdBack1.Text = Translation.txt_back;
            cmdRepeat1.Text = Translation.txt_repeat;
            cmdMore1.Text = Translation.txt_more;
            cmdLastOffset1.Text = Translation.txt_last_offset;
            cmdConfirm1.Text = Translation.txt_confirm;
            cmdCancel1.Text = Translation.txt_cancel;

            // Tab header: height difference shows its text with "first -> last" figure names, zero
            // offset shows the reversal text, and every other type shows the angular-error text.
            this.mnuReversalMeasurement.
                tabReversalMeasurement.Header = objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference ?
                Translation.txt_height_difference + " " + objReversalMeasurement.MeasurementDevice.FirstChildFigureName + " -> " + objReversalMeasurement.MeasurementDevice.LastChildFigureName :
                objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ZeroOffset ? Translation.txt_reversal_measurement : Translation.txt_angular_error;

            // The offset header is set here without the unit postfix; InitDataGrid writes it again
            // with the postfix.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                this.colOffset.HeaderText = "(H - H') / 2";
            else
                this.colOffset.HeaderText = Translation.txt_offset;
        }

        /// <summary>
        /// Shows message text in the wizard measurement picture.
        /// </summary>
        /// <param name="strText">The STR text.</param>
        private void ShowText(String strText)
        {
            // May be called off the UI thread, so it re-enters itself through Invoke, which waits
            // until the UI thread has drawn the text.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { ShowText(strText); });
                return;
            }

            // The animation is stopped before the image is disposed so ImageAnimator raises no
            // frame callbacks for it, and the field stays null until a later state loads a new
            // image, so the Paint handler draws nothing over the text.
            System.Drawing.ImageAnimator.StopAnimate(this.imgReversalMeasurement, new EventHandler(this.OnFrameChanged));
            if (this.imgReversalMeasurement != null)
            {
                imgReversalMeasurement.Dispose();
                imgReversalMeasurement = null;
            }
            picReversalMeasurement.Image = null;

            // The current value is centered vertically and the previous value is anchored at the
            // bottom edge; both start at the left.
            var strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Near;
            strFormat.LineAlignment = StringAlignment.Center;

            var strFormatOld = new StringFormat();
            strFormatOld.Alignment = StringAlignment.Near;
            strFormatOld.LineAlignment = StringAlignment.Far;

            // FindFontSize receives the whole text, the box's client size and a 28 pt bold start
            // font, and its result is used for both parts of the text.
            System.Drawing.Font f = CMts.FindFontSize(strText, this.picReversalMeasurement.ClientRectangle.Size, new System.Drawing.Font("Arial", 28, FontStyle.Bold));

            // The text is rendered into a new white bitmap of the box's client size, which then
            // becomes the box's Image.
            System.Drawing.Bitmap bmpBackground = new System.Drawing.Bitmap(picReversalMeasurement.ClientRectangle.Width, picReversalMeasurement.ClientRectangle.Height);
            Graphics g2 = Graphics.FromImage(bmpBackground);
            g2.Clear(Color.White);

            // Text after the translated previous-offset marker is drawn gray at the bottom, e.g.
            // "A", marker, "B" gives "A" in black at mid-height and "B" in gray below; without the
            // marker Split returns one part and only the black text is drawn, and with several
            // markers only the first and last parts are drawn.
            var result = strText.Split(new[] { Translation.txt_previous_offset }, StringSplitOptions.None);
            var strCurrentValue = result.First();
            var strPreviousValue = string.Empty;

            if (result.Count() > 1)
                strPreviousValue = result.Last();

            g2.DrawString(strCurrentValue, f, Brushes.Black, this.picReversalMeasurement.ClientRectangle, strFormat);

            if(strPreviousValue.Length > 0)
                g2.DrawString(strPreviousValue, f, Brushes.Gray, this.picReversalMeasurement.ClientRectangle, strFormatOld);

            // Only the Graphics object is disposed here; the bitmap is kept as the box's Image.
            g2.Dispose();
            g2 = null;

            picReversalMeasurement.Image = bmpBackground;
            this.picReversalMeasurement.Refresh();
        }

        /// <summary>
        /// Formats the cell.
        /// </summary>
        /// <param name="e">The <see cref="DataGridViewCellFormattingEventArgs"/> instance containing the event data.</param>
        private void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            // Runs for every cell painted and reads the bound CReversalValues row; NaN stands for
            // a step not yet measured and renders as an empty cell.
            CReversalValues objReversalValues = (CReversalValues)this.grdMeasuredData.Rows[e.RowIndex].DataBoundItem;

            if (e.ColumnIndex == this.colValueA.Index)
            {
                if (!Double.IsNaN(objReversalValues.ValueA))
                {
                    // Setting FormattingApplied tells the grid to use this string as it is; the
                    // unit, format and remaining Angle.ToString arguments are the same for every
                    // value column.
                    e.Value = Angle.ToString(objReversalValues.ValueA,
                        this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                    e.FormattingApplied = true;
                }
                else
                {
                    e.Value = String.Empty;
                }
            }

            if (e.ColumnIndex == this.colValueB.Index)
            {
                if (!Double.IsNaN(objReversalValues.ValueB))
                {
                    e.Value = Angle.ToString(objReversalValues.ValueB,
                        this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                    e.FormattingApplied = true;
                }
                else
                {
                    e.Value = String.Empty;
                }
            }

            if (e.ColumnIndex == this.colValueC.Index)
            {
                if (!Double.IsNaN(objReversalValues.ValueC))
                {
                    e.Value = Angle.ToString(objReversalValues.ValueC,
                        this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                    e.FormattingApplied = true;
                }
                else
                {
                    e.Value = String.Empty;
                }
            }

            if (e.ColumnIndex == this.colValueD.Index)
            {
                if (!Double.IsNaN(objReversalValues.ValueD))
                {
                    e.Value = Angle.ToString(objReversalValues.ValueD,
                        this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                    e.FormattingApplied = true;
                }
                else
                {
                    e.Value = String.Empty;
                }
            }

            // The result column shows a different quantity per type, and only once the values it
            // depends on are present: A and B for zero offset, height difference and parallelism,
            // C and D for the angle-error types.
            if (e.ColumnIndex == this.colOffset.Index)
            {
               // Zero offset shows the horizontal offset once both horizontal readings exist.
               if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ZeroOffset)
                {
                    if (!Double.IsNaN(objReversalValues.OffsetValueHorizontal) &&
                        !Double.IsNaN(objReversalValues.ValueA) &&
                        !Double.IsNaN(objReversalValues.ValueB))
                    {
                        e.Value = Angle.ToString(objReversalValues.OffsetValueHorizontal,
                            this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        e.Value = String.Empty;
                    }
                }
                else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                {
                    // Height difference shows the row's HeightDifference value.
                    if (!Double.IsNaN(objReversalValues.HeightDifference) &&
                        !Double.IsNaN(objReversalValues.ValueA) &&
                        !Double.IsNaN(objReversalValues.ValueB))
                    {
                        e.Value = Angle.ToString(objReversalValues.HeightDifference,
                            this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        e.Value = String.Empty;
                    }
                }
                else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError)
                {
                    // Parallelism shows the vertical offset, though InitDataGrid binds the column
                    // to OffsetValueHorizontal.
                    if (!Double.IsNaN(objReversalValues.OffsetValueVertical) &&
                        !Double.IsNaN(objReversalValues.ValueA) &&
                        !Double.IsNaN(objReversalValues.ValueB))
                    {
                        e.Value = Angle.ToString(objReversalValues.OffsetValueVertical,
                            this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        e.Value = String.Empty;
                    }
                }
                else
                {
                    // After the device's reversal measurement is confirmed, angle-error types show
                    // the vertical offset from C and D and stop here.
                    if (objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed)
                    {
                        if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                            objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs)
                        {

                            if (!Double.IsNaN(objReversalValues.OffsetValueVertical) &&
                                !Double.IsNaN(objReversalValues.ValueC) &&
                                !Double.IsNaN(objReversalValues.ValueD))
                            {
                                e.Value = Angle.ToString(objReversalValues.OffsetValueVertical,
                                    this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                                e.FormattingApplied = true;
                            }
                            else
                            {
                                e.Value = String.Empty;
                            }

                            return;
                        }
                    }

                    // Otherwise the angular error is shown minus the horizontal offset until
                    // confirmation, e.g. AngleError 0.30 and OffsetValueHorizontal 0.10 display as
                    // 0.20; once confirmed AngleError is shown unchanged.
                    if (!Double.IsNaN(objReversalValues.AngleError) &&
                        !Double.IsNaN(objReversalValues.ValueC) &&
                        !Double.IsNaN(objReversalValues.ValueD))
                    {
                        e.Value = Angle.ToString(objReversalValues.AngleError -
                            (objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed ? 0.0 : objReversalValues.OffsetValueHorizontal),
                            this.angleUnit, this.angleUnitFormat, false, 1, true, false);
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        e.Value = String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Called when [state changed].
        /// </summary>
        /// <param name="reversalMeasurementState">State of the measurement.</param>
        /// <param name="reversalMeasurementStep">Step of the measurement.</param>
        /// <param name="strStateInfo">The STR state info.</param>
        private void OnStateChanged(enmReversalMeasurementState reversalMeasurementState, enmReversalMeasurementStep reversalMeasurementStep,
            String strStateInfo)
        {
            // State changes may arrive off the UI thread, so the method re-enters itself through
            // Invoke before touching any control.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { OnStateChanged(reversalMeasurementState, reversalMeasurementStep, strStateInfo); });
                return;
            }

            // Each state sets the full button set for both the menu and the WinForms buttons, so
            // the enabled state depends only on the latest state and not on the previous one.
            switch (reversalMeasurementState)
            {
                // While devices are prepared only a text is shown; the buttons keep their previous
                // state.
                case enmReversalMeasurementState.PreparingDevices:
                    ShowText(Translation.msg_preparing_devices);
                    break;

                // Starting allows only Measure and enables all three monitors.
                case enmReversalMeasurementState.Starting:
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = true;
                    this.mnuReversalMeasurement.cmdNext.IsEnabled =
                        this.cmdContinue1.Enabled = false;
                    this.mnuReversalMeasurement.cmdPrevious.IsEnabled = 
                        this.cmdBack1.Enabled = false;
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdContinue1.Enabled = false;
                    this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;

                    this.mnuReversalMeasurement.monDevice.IsEnabled = true;
                    this.mnuReversalMeasurement.monReferenceX.IsEnabled = true;
                    this.mnuReversalMeasurement.monReferenceY.IsEnabled = true;
                    break;

                // A new step image replaces the old one; the animation is stopped before disposal
                // so no frame callback touches the disposed image.
                case enmReversalMeasurementState.Started:

                    System.Drawing.ImageAnimator.StopAnimate(this.imgReversalMeasurement, new EventHandler(this.OnFrameChanged));
                    if (this.imgReversalMeasurement != null)
                    {
                        imgReversalMeasurement.Dispose();
                        imgReversalMeasurement = null;
                    }

                    this.imgReversalMeasurement = this.CreateReversalImage(reversalMeasurementStep);
                    this.StartAnimation();
                    break;

                // Ready for measuring: Measure is on and Next off, and Back depends on how far the
                // step has advanced.
                case enmReversalMeasurementState.StepReadyForMeasuring:
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = true;
                    this.mnuReversalMeasurement.cmdNext.IsEnabled =
                        this.cmdContinue1.Enabled = false;

                    // Confirmed angle-error measurements begin at step C, so Back is allowed only
                    // after C; every other case allows it after A, e.g. step B unconfirmed enables
                    // Back and step C confirmed does not.
                    if (objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed)
                        if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs)
                            this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                                this.cmdBack1.Enabled = objReversalMeasurement.Step > enmReversalMeasurementStep.C;
                        else
                            this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                                this.cmdBack1.Enabled = objReversalMeasurement.Step > enmReversalMeasurementStep.A;
                    else
                        this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                            this.cmdBack1.Enabled = objReversalMeasurement.Step > enmReversalMeasurementStep.A;

                    // Repeat and More stay off until a step has been measured or the run is
                    // complete.
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = false;
                    this.mnuReversalMeasurement.cmdMore.IsEnabled =
                         this.cmdMore1.Enabled = false;

                    // Height difference never allows cancelling; the other types may cancel
                    // between measurements.
                    if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        this.mnuReversalMeasurement.cmdCancel.IsEnabled = this.cmdCancel1.Enabled = false;
                    }
                    else
                    {
                        this.mnuReversalMeasurement.cmdCancel.IsEnabled = this.cmdCancel1.Enabled = true;
                    }

                    // Commit waits for the Completed state; Last offset stays available only for
                    // the types outside the list.
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled = this.cmdConfirm1.Enabled = false;
                    if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;
                    }
                    else
                    {
                        this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = true;
                    }
                    // Highlighting Measure makes Return run MeasureStep through the key handlers.
                    this.SetZapperButtonLook(enmButtonFunction.Measure);

                    // The image for the now-ready step replaces the old one, with the animation
                    // stopped before disposal.
                    System.Drawing.ImageAnimator.StopAnimate(this.imgReversalMeasurement, new EventHandler(this.OnFrameChanged));
                    if (this.imgReversalMeasurement != null)
                    {
                        imgReversalMeasurement.Dispose();
                        imgReversalMeasurement = null;
                    }

                    this.imgReversalMeasurement = this.CreateReversalImage(reversalMeasurementStep);
                    this.StartAnimation();

                    // Focus moves to the main monitor so a typed terminal value lands there.
                    this.mnuReversalMeasurement.monDevice.IsEnabled = true;
                    this.mnuReversalMeasurement.monDevice.Focus();

                    // Height difference also reactivates both reference monitors so their values
                    // can be entered.
                    if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        this.mnuReversalMeasurement.monReferenceX.IsEnabled = true;
                        this.mnuReversalMeasurement.monReferenceY.IsEnabled = true;
                    }

                    break;

                case enmReversalMeasurementState.StepMeasuring:

                    // While a step is measured every action is blocked, so no second measure,
                    // commit or cancel can start.
                    ShowText(strStateInfo);
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = false;
                    this.mnuReversalMeasurement.cmdNext.IsEnabled =
                        this.cmdContinue1.Enabled = false;
                    this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                        this.cmdBack1.Enabled = false;
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = false;
                    this.mnuReversalMeasurement.cmdMore.IsEnabled =
                        this.cmdMore1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdConfirm1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCancel.IsEnabled =
                        this.cmdCancel1.Enabled = false;
                    this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;
                    break;

                case enmReversalMeasurementState.StepMeasured:

                    // After a step is measured Next and Repeat become available and the status
                    // text replaces the image.
                    ShowText(strStateInfo);
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = false;
                    this.mnuReversalMeasurement.cmdNext.IsEnabled =
                        this.cmdContinue1.Enabled = true;

                    if (objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed)
                        if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                            objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs)
                            this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                                this.cmdBack1.Enabled = objReversalMeasurement.Step > enmReversalMeasurementStep.C;
                        else
                            this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                                this.cmdBack1.Enabled = objReversalMeasurement.Step > enmReversalMeasurementStep.A;
                    else
                        this.mnuReversalMeasurement.cmdPrevious.IsEnabled = 
                            this.cmdBack1.Enabled = objReversalMeasurement.Step > enmReversalMeasurementStep.A;

                    // Repeat is allowed only here, once a step holds a reading.
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = true;
                    this.mnuReversalMeasurement.cmdMore.IsEnabled =
                        this.cmdMore1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdConfirm1.Enabled = false;
                    this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;

                    if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        this.mnuReversalMeasurement.cmdCancel.IsEnabled = this.cmdCancel1.Enabled = false;
                    }
                    else
                    {
                        this.mnuReversalMeasurement.cmdCancel.IsEnabled = this.cmdCancel1.Enabled = true;
                    }

                    // Highlighting Next makes Return commit the step through the key handlers.
                    this.SetZapperButtonLook(enmButtonFunction.NextStep);
                    break;

                case enmReversalMeasurementState.Completed:
                    // Completed offers Back, More and Commit, blocks Measure, Next and Repeat, and
                    // freezes all monitors.
                    ShowText(strStateInfo);
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = false;
                    this.mnuReversalMeasurement.cmdNext.IsEnabled =
                        this.cmdContinue1.Enabled = false;
                    this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                        this.cmdBack1.Enabled = true;
                    this.mnuReversalMeasurement.cmdMore.IsEnabled =
                        this.cmdMore1.Enabled = true;
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdConfirm1.Enabled = true;

                    if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        this.mnuReversalMeasurement.cmdCancel.IsEnabled = this.cmdCancel1.Enabled = false;
                    }
                    else
                    {
                        this.mnuReversalMeasurement.cmdCancel.IsEnabled = this.cmdCancel1.Enabled = true;
                    }

                    this.mnuReversalMeasurement.monDevice.IsEnabled = false;
                    this.mnuReversalMeasurement.monReferenceX.IsEnabled= false;
                    this.mnuReversalMeasurement.monReferenceY.IsEnabled = false;

                    // Last offset remains available on completion only for the types outside the
                    // list.
                    if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError ||
                        objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;
                    }
                    else
                    {
                        this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = true;
                    }

                    // Highlights the last function stored in buttonFunction; the More handlers set
                    // it to MoreMeasurements, so after More the More button stays highlighted on
                    // completion.
                    this.SetZapperButtonLook(buttonFunction);
                    break;

                case enmReversalMeasurementState.Confirming:
                    // Confirming blocks every action and shows the progress group while the new
                    // offset is written.
                    ShowText(Translation.txt_writing_new_zero_offset);
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdContinue1.Enabled = false;
                    this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                        this.cmdBack1.Enabled = false;
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = false;
                    this.mnuReversalMeasurement.cmdMore.IsEnabled =
                        this.cmdMore1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdConfirm1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCancel.IsEnabled =
                        this.cmdCancel1.Enabled = false;
                    this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;
                    this.mnuReversalMeasurement.grpProgress.Visibility = System.Windows.Visibility.Visible;
                    break;

                case enmReversalMeasurementState.Confirmed:
                    // After confirmation every action stays disabled; the form is closed by the
                    // caller of the confirm path.
                    this.mnuReversalMeasurement.cmdMeasure.IsEnabled =
                        this.cmdMeasure1.Enabled = false;
                    this.mnuReversalMeasurement.cmdNext.IsEnabled =
                        this.cmdContinue1.Enabled = false;
                    this.mnuReversalMeasurement.cmdPrevious.IsEnabled =
                        this.cmdBack1.Enabled = false;
                    this.mnuReversalMeasurement.cmdRepeat.IsEnabled =
                        this.cmdRepeat1.Enabled = false;
                    this.mnuReversalMeasurement.cmdMore.IsEnabled =
                        this.cmdMore1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCommit.IsEnabled =
                        this.cmdConfirm1.Enabled = false;
                    this.mnuReversalMeasurement.cmdCancel.IsEnabled =
                        this.cmdCancel1.Enabled = false;
                    this.mnuReversalMeasurement.cmdLastOffset.IsEnabled = false;
                    break;
            }

            // Runs after every state, so the grid is rebound to the latest values whatever the
            // state was.
            ShowMeasuredData();
        }

        /// <summary>
        /// Shows the measured data.
        /// </summary>
        private void ShowMeasuredData()
        {
            // Re-enters itself on the UI thread because the grid may only be touched there.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { ShowMeasuredData(); });
                return;
            }

            this.grdMeasuredData.AutoGenerateColumns = false;

            // Attach DataGridView to DataSource:
            this.grdMeasuredData.DataSource = new BindingSource(objReversalMeasurement.ReversalValues, null);
            // Selects the newest value row; this needs at least one row, since an empty list gives
            // index -1 and the row indexer throws.
            this.grdMeasuredData.Rows[this.grdMeasuredData.Rows.Count - 1].Selected = true;
        }

        /// <summary>
        /// Creates the zeroffset image.
        /// </summary>
        /// <param name="reversalMeasurementStep">The measurement step.</param>
        private System.Drawing.Image CreateReversalImage(enmReversalMeasurementStep reversalMeasurementStep)
        {
            // Chooses the instruction image from measurement type, step and device type: height
            // difference and parallelism know steps A and B, angle-error types know A to D, and
            // every other type uses the generic A/B switch at the end. Any combination without a
            // match returns null, e.g. height difference at step C falls through to the generic
            // switch and ends with null, and StartAnimation then does nothing.
            CMeasurementDevice objMeasurementDevice = this.objReversalMeasurement.MeasurementDevice;

            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                switch (reversalMeasurementStep)
                {
                    case enmReversalMeasurementStep.A:
                        // Height difference uses one image per step regardless of device type.
                        return global::Calsaria.Mts.Devices.Properties.Resources.img_height_difference_measurement_h;
                    case enmReversalMeasurementStep.B:
                        return global::Calsaria.Mts.Devices.Properties.Resources.img_height_difference_measurement_h_;
                }
            }
            else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError)
            {
                switch (reversalMeasurementStep)
                {
                    case enmReversalMeasurementStep.A:
                        System.Drawing.Image img_a = global::Calsaria.Mts.Devices.Properties.Resources.img_parallelism_measurement_BlueCLINO;

                        // For the two listed device types parallelism uses a different image pair;
                        // every other device keeps the default.
                        if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                            objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                        {
                            img_a = global::Calsaria.Mts.Devices.Properties.Resources.img_parallelism_measurement_calsariaLEVELFrame;
                        }

                        return img_a;
                    case enmReversalMeasurementStep.B:

                        System.Drawing.Image img_b = global::Calsaria.Mts.Devices.Properties.Resources.img_parallelism_measurement_BlueCLINO_;

                        if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                            objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                        {
                            img_b = global::Calsaria.Mts.Devices.Properties.Resources.img_parallelism_measurement_calsariaLEVELFrame_;
                        }

                        return img_b;
                }
            }
            else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                     objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs)
            {
                switch (reversalMeasurementStep)
                {
                    case enmReversalMeasurementStep.A:
                        System.Drawing.Image img_a = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_BlueLEVEL_h;

                        if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueClino ||
                            objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVEL ||
                            objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                                    objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINO ||
                                    objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                        {
                            img_a = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_BlueLEVEL_h;
                        }

                        return img_a;
                    case enmReversalMeasurementStep.B:

                        System.Drawing.Image img_b = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_BlueLEVEL_h_;

                        if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueClino ||
                            objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVEL ||
                            objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                                    objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINO ||
                                    objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                        {
                            img_b = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_BlueLEVEL_h_;
                        }

                        return img_b;
                    case enmReversalMeasurementStep.C:
                        {
                            // Vertical steps C and D start from a default image and replace it for
                            // two groups of device types, each group with its own image.
                            System.Drawing.Image imgC = global::Calsaria.Mts.Devices.Properties.Resources.img_vertical_measurement_BlueLEVEL;

                            if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueClino ||
                                objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVEL ||
                                objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINO)
                            {
                                imgC = global::Calsaria.Mts.Devices.Properties.Resources.img_vertical_measurement_BlueCLINO;
                            }
                            else if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                                    objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                            {
                                imgC = global::Calsaria.Mts.Devices.Properties.Resources.img_vertical_measurement_calsariaLEVELFrame;
                            }

                            return imgC;
                        }
                    case enmReversalMeasurementStep.D:
                        {
                            System.Drawing.Image imgD = global::Calsaria.Mts.Devices.Properties.Resources.img_vertical_measurement_BlueLEVEL_back;

                            if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueClino ||
                                objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVEL ||
                                objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINO)
                            {
                                imgD = global::Calsaria.Mts.Devices.Properties.Resources.img_vertical_measurement_BlueCLINO_back;
                            }
                            else if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                                     objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                            {
                                imgD = global::Calsaria.Mts.Devices.Properties.Resources.img_vertical_measurement_calsariaLEVELFrame_;
                            }

                            return imgD;
                        }
                }
            }

            // Zero offset and every type not handled above land here; steps other than A and B
            // return null.
            switch (reversalMeasurementStep)
            {
                case enmReversalMeasurementStep.A:
                    System.Drawing.Image imgA = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_h;

                    // The listed device types share one image pair; every other device keeps the
                    // default unless the 2D branches below apply.
                    if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueClino ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.ClinotronicS ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.ClinotronicPlus ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVEL ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINO ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                    {
                        imgA = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_BlueCLINO;
                    }
                    else if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueLevel2D &&
                              objMeasurementDevice.Axis == enmDeviceAxis.X)
                    {
                        imgA = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_2d_x;
                    }
                    else if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueLevel2D &&
                              objMeasurementDevice.Axis == enmDeviceAxis.Y)
                    {
                        imgA = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_2d_y;
                    }

                    return imgA;
                case enmReversalMeasurementStep.B:

                    System.Drawing.Image imgB = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_h_;

                    if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueClino ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.ClinotronicS ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.ClinotronicPlus ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVEL ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaLEVELFrame ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINO ||
                        objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.calsariaCLINOFrame)
                    {
                        imgB = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_BlueCLINO_;
                    }
                    else if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueLevel2D &&
                              objMeasurementDevice.Axis == enmDeviceAxis.X)
                    {
                        imgB = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_2d_x_;
                    }
                    else if (objMeasurementDevice.CalsariaDeviceType == enmCalsariaDeviceType.BlueLevel2D &&
                              objMeasurementDevice.Axis == enmDeviceAxis.Y)
                    {
                        imgB = global::Calsaria.Mts.Devices.Properties.Resources.img_reversal_measurement_2d_y_;
                    }

                    return imgB;
            }

            return null;
        }

        /// <summary>
        /// Draws the zeroffset image.
        /// </summary>
        /// <param name="e">The e.</param>
        private void DrawReversalMeasurementImage(PaintEventArgs e)
        {
            // Paint handler body; every exception is traced and swallowed so a failed draw never
            // breaks the paint cycle.
            try
            {
                // Once the frame counter reaches the image's frame count the animation is stopped,
                // so an animated image plays through once and then stops advancing, e.g. a
                // 12-frame image stops after 12 OnFrameChanged calls.
                if (this.intCurrentFrame >= this.intFrameCount)
                {
                    System.Drawing.ImageAnimator.StopAnimate(this.imgReversalMeasurement, new EventHandler(this.OnFrameChanged));
                }

                if (this.imgReversalMeasurement != null && this.picReversalMeasurement != null)
                {
                    try
                    {
                        // UpdateFrames moves each animating image to its current frame before
                        // drawing; an InvalidOperationException from it is ignored so the image is
                        // still drawn.
                        System.Drawing.ImageAnimator.UpdateFrames();
                    }
                    catch (InvalidOperationException)
                    {
                    }

                    var imageWidth = imgReversalMeasurement.Width; // get width of image
                    var imageHeight = imgReversalMeasurement.Height; // get height of image
                    var pictureboxWidth = picReversalMeasurement.Width; // get width of picturebox
                    var pictureboxHeight = picReversalMeasurement.Height; // get height of picturebox

                    // Clearing with the back color also covers any text bitmap ShowText left as
                    // the box's Image.
                    e.Graphics.Clear(this.picReversalMeasurement.BackColor);

                    // The image is scaled by the smaller of the two fit ratios times 0.94, keeping
                    // its aspect ratio with a margin, e.g. a 400 x 300 image in a 558 x 594 box
                    // gives min(1.395, 1.98) x 0.94 = 1.311 and a drawn size of about 524 x 393.
                    var resizingFactorWidth = (double)this.picReversalMeasurement.Width / (double)imgReversalMeasurement.Width;
                    var resizingFactorHeight = (double)this.picReversalMeasurement.Height / (double)imgReversalMeasurement.Height;

                    float factor = (float)(resizingFactorWidth < resizingFactorHeight ? resizingFactorWidth : resizingFactorHeight) * 0.94f;

                    try
                    {
                        // The scaled image is centered: with the sizes above the left edge is (558
                        // - 524.5) / 2 = 16.7 and the top edge is (594 - 393.4) / 2 = 100.3.
                        e.Graphics.DrawImage(this.imgReversalMeasurement , new System.Drawing.RectangleF( (float)Math.Abs(
                                    pictureboxWidth - imageWidth * factor) / 2,
                                (float)Math.Abs(pictureboxHeight - imageHeight * factor) / 2,
                                imageWidth * factor,
                                imageHeight * factor));
                    }
                    catch (Exception ex)
                    {
                        // A failed DrawImage is traced here so the outer handler is not reached
                        // for it.
                        ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                        CTrace.TraceException(this, objErrorEventArguments);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objErrorEventArguments);
            }
        }

        private void DrawFirstFigureName(PaintEventArgs e)
        {
            // Draws only in height-difference mode, the only mode in which the panel is visible.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {                
                var strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Near;

                var f = new System.Drawing.Font("Arial", 18, FontStyle.Bold);

                // Moving the origin down to 90 percent of the panel height and rotating by 270
                // degrees makes the name run from bottom to top, e.g. a 267 px tall panel puts the
                // text's start at y = 240.
                e.Graphics.TranslateTransform(0, pnlFirstChildFigure.ClientRectangle.Height * 0.9f);
                e.Graphics.RotateTransform(270.0f);

                // The layout rectangle swaps width and height because in the rotated space the
                // panel height is the text's width.
                e.Graphics.DrawString(txtFirstChildFigureName.Text, f, Brushes.Black, 
                        new System.Drawing.RectangleF(pnlFirstChildFigure.ClientRectangle.X, (float)pnlFirstChildFigure.ClientRectangle.Y, (float)pnlFirstChildFigure.ClientRectangle.Height, pnlFirstChildFigure.ClientRectangle.Width), strFormat);
            }
        }

        private void DrawLastFigureName(PaintEventArgs e)
        {
            // Same rotated drawing as the first figure name, applied to the last figure's panel.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                var strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Near;

                var f = new System.Drawing.Font("Arial", 18, FontStyle.Bold);

                e.Graphics.TranslateTransform(0, pnlLastChildFigure.ClientRectangle.Height * 0.9f);
                e.Graphics.RotateTransform(270.0f);
                e.Graphics.DrawString(txtLastChildFigureName.Text, f, Brushes.Black, 
                        new System.Drawing.RectangleF(pnlLastChildFigure.ClientRectangle.X, (float)pnlLastChildFigure.ClientRectangle.Y, (float)pnlLastChildFigure.ClientRectangle.Height, (float)pnlLastChildFigure.ClientRectangle.Width), strFormat);
            }
        }

        /// <summary>
        /// Starts the animation. 
        /// </summary>
        private void StartAnimation()
        {
            // With no image, for steps that have none, nothing is animated and the box stays
            // blank.
            if (this.imgReversalMeasurement == null)
                return;

            try
            {
                // Counters are reset first so a failed frame count leaves both at zero.
                this.intFrameCount = 0;
                this.intCurrentFrame = 0;

                // A previous registration is stopped before the new image is registered.
                if (this.blnIsAnimating)
                {
                    System.Drawing.ImageAnimator.StopAnimate(this.imgReversalMeasurement, new EventHandler(this.OnFrameChanged));
                }

                // The box is repainted at once so the new image appears before any frame change
                // arrives.
                this.picReversalMeasurement.Invalidate();
                System.Drawing.Imaging.FrameDimension dimension = new System.Drawing.Imaging.FrameDimension(Guid.NewGuid());
                // The first frame dimension of the image is used to count frames; intFrameCount
                // bounds the animation in the Paint handler.
                dimension = new System.Drawing.Imaging.FrameDimension(this.imgReversalMeasurement.FrameDimensionsList[0]);

                this.intFrameCount = this.imgReversalMeasurement.GetFrameCount(dimension);
                this.intCurrentFrame = 0;

                // ImageAnimator now calls OnFrameChanged for every frame change of this image.
                System.Drawing.ImageAnimator.Animate(this.imgReversalMeasurement, new EventHandler(this.OnFrameChanged));
                this.blnIsAnimating = true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objErrorEventArguments);
            }
        }

        /// <summary>
        /// Handles the frame changed event. 
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            // Called by ImageAnimator, possibly on a thread other than the UI thread; it only
            // requests a repaint and counts frames, and the Paint handler compares the count with
            // intFrameCount.
            this.picReversalMeasurement.Invalidate();
            this.intCurrentFrame++;
        }

        /// <summary>
        /// Cancels the measurement. 
        /// </summary>
        private void CancelMeasurement()
        {
            // Marshals to the UI thread before closing the form.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { CancelMeasurement(); });
                return;
            }

            // The form closes only when the measurement object reports a successful cancel; the
            // monitors are unbound first so they stop showing their devices before the form is
            // closed and disposed.
            if (this.objReversalMeasurement.CancelMeasurement())
            {
                this.mnuReversalMeasurement.monDevice.MeasurementDevice = null;
                this.mnuReversalMeasurement.monReferenceX.MeasurementDevice = null;
                this.mnuReversalMeasurement.monReferenceY.MeasurementDevice = null;
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Confirms the measurement. 
        /// </summary>
        /// <return>returns true if measurement confirmed</return>
        private bool ConfirmMeasurement()
        {
            // A caller on another thread gets false once the marshaled call has run on the UI
            // thread.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { ConfirmMeasurement(); });
                return false;
            }

            // The monitor is unbound right after the measurement is confirmed so it stops showing
            // the device.
            this.objReversalMeasurement.ConfirmMeasurement();
            this.mnuReversalMeasurement.monDevice.MeasurementDevice = null;

            // Only types other than parallelism and height difference mark the device as
            // confirmed; that flag later moves angle-error runs to steps C and D, changes the
            // back-button limit and changes what the grid shows.
            if (objReversalMeasurement.ReversalMeasurementType != enmReversalMeasurementType.ParallelismError &&
                objReversalMeasurement.ReversalMeasurementType != enmReversalMeasurementType.HeightDifference)
            {
                this.objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed = true;
            }

            // Blocks the UI thread for one second before the caller closes the form.
            Thread.Sleep(1000);

            return true;
        }

        /// <summary>
        /// Highlights the button of the given function. 
        /// </summary>
        /// <param name="buttonFunction">The button function to highlight.</param>
        private void SetZapperButtonLook(enmButtonFunction buttonFunction)
        {
            // All eight menu buttons get border 0 and then the chosen one gets 2; the key handlers
            // treat a border of 2 as the action Return runs, so only one button may carry it.
            this.mnuReversalMeasurement.cmdMeasure.BorderThickness =
            this.mnuReversalMeasurement.cmdNext.BorderThickness =
            this.mnuReversalMeasurement.cmdRepeat.BorderThickness =
            this.mnuReversalMeasurement.cmdPrevious.BorderThickness =
            this.mnuReversalMeasurement.cmdMore.BorderThickness =
            this.mnuReversalMeasurement.cmdLastOffset.BorderThickness =
            this.mnuReversalMeasurement.cmdCommit.BorderThickness =
            this.mnuReversalMeasurement.cmdCancel.BorderThickness =
            new System.Windows.Thickness(0);

            switch (buttonFunction)
            {
                case enmButtonFunction.Measure:
                    this.mnuReversalMeasurement.cmdMeasure.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.NextStep:
                    this.mnuReversalMeasurement.cmdNext.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.RepeatStep:
                    this.mnuReversalMeasurement.cmdRepeat.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.PreviousStep:
                    this.mnuReversalMeasurement.cmdPrevious.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.MoreMeasurements:
                    this.mnuReversalMeasurement.cmdMore.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.LastOffset:
                    this.mnuReversalMeasurement.cmdLastOffset.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.Confirm:
                    this.mnuReversalMeasurement.cmdCommit.BorderThickness = new System.Windows.Thickness(2);
                    break;

                case enmButtonFunction.Cancel:
                    this.mnuReversalMeasurement.cmdCancel.BorderThickness = new System.Windows.Thickness(2);
                    break;

                // Unknown highlights Commit, the same button as Confirm, matching CloseForm, which
                // confirms for both.
                case enmButtonFunction.Unknown:
                    this.mnuReversalMeasurement.cmdCommit.BorderThickness = new System.Windows.Thickness(2);
                    break;
            }
        }

        /// <summary>
        /// Handles a value committed from terminal input.
        /// </summary>
        private void OnTerminalInputCommitted(double dblAngleValue)
        {
            // Receives a value committed by any of the three monitors and either moves focus to
            // the next monitor still waiting for input or stores the value as the device's stable
            // angle and measures and commits the step.
            CTrace.TraceStartMethod(dblAngleValue);

            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                if (this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceX != null &&
                    this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceY != null)
                {
                    // In height difference with both references, the step waits while any
                    // terminal-input monitor still has an empty text box; the Y monitor counts
                    // only when it is bound, which it is not when X and Y share a name.
                    if ((mnuReversalMeasurement.monDevice.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput ?
                         mnuReversalMeasurement.monDevice.txtTerminalInput.Text == "" : false) || (mnuReversalMeasurement.monReferenceX.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput ?
                         mnuReversalMeasurement.monReferenceX.txtTerminalInput.Text == "" : false) || (mnuReversalMeasurement.monReferenceY.MeasurementDevice != null && mnuReversalMeasurement.monReferenceY.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput ?
                         mnuReversalMeasurement.monReferenceY.txtTerminalInput.Text == "" : false))
                    {
                        // The main device's stable angle, if it has one, is kept in
                        // dblStableAngleHeightDiff so it survives until every monitor has a value.
                        var objUDeviceMonitorWPFs = new List<UDeviceMonitorWPF>() { this.mnuReversalMeasurement.monDevice,
                        this.mnuReversalMeasurement.monReferenceX, this.mnuReversalMeasurement.monReferenceY};

                        var objSelectedUDeviceMonitorWPF = objUDeviceMonitorWPFs.FirstOrDefault(dm => this.objReversalMeasurement.MeasurementDevice.Equals(dm.MeasurementDevice));
                        if (objSelectedUDeviceMonitorWPF != null)
                        {
                            if (objSelectedUDeviceMonitorWPF.MeasurementDevice.HasStableAngle)
                            {
                                dblStableAngleHeightDiff = objSelectedUDeviceMonitorWPF.MeasurementDevice.StableAngle;
                            }
                        }

                        // The next monitor to focus is the first terminal-input device without a
                        // stable angle, in the order main device, reference X; otherwise reference
                        // Y.
                        CMeasurementDevice objMeasurementDeviceNext = null;
                        if (this.objReversalMeasurement.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput &&
                            !this.objReversalMeasurement.MeasurementDevice.HasStableAngle)
                        {
                            objMeasurementDeviceNext = this.objReversalMeasurement.MeasurementDevice;
                        }
                        else if (this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput &&
                                 !this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceX.HasStableAngle)
                        {
                            objMeasurementDeviceNext = this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceX;
                        }
                        else
                        {
                            objMeasurementDeviceNext = this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceY;
                        }

                        // Focus moves to the monitor showing that device, and the method returns
                        // without measuring.
                        var objUDeviceMonitorWPF = objUDeviceMonitorWPFs.FirstOrDefault(dm => objMeasurementDeviceNext.Equals(dm.MeasurementDevice));
                        if (objUDeviceMonitorWPF != null)
                        {
                            objUDeviceMonitorWPF.Focus();
                        }

                        CTrace.TraceEndMethod();
                        return;
                    }
                }
            }

            // In height difference with both references, an empty main text box means the main
            // value was entered earlier, so the stored angle is used; in every other case the
            // committed value becomes the stable angle.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                if (mnuReversalMeasurement.monDevice.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput
                         && mnuReversalMeasurement.monDevice.txtTerminalInput.Text == "" && this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceX != null &&
                    this.objReversalMeasurement.MeasurementDevice.ReferenceDeviceY != null)
                {
                    this.objReversalMeasurement.MeasurementDevice.SetStableAngle(dblStableAngleHeightDiff);
                }
                else
                    this.objReversalMeasurement.MeasurementDevice.SetStableAngle(dblAngleValue);
            }
            else
                this.objReversalMeasurement.MeasurementDevice.SetStableAngle(dblAngleValue);


            // Measures and commits in one go, then resets the stable angle to 0 and clears all
            // three monitors for the next step.
            this.objReversalMeasurement.MeasureStep();
            this.objReversalMeasurement.CommitStep();
            objReversalMeasurement.MeasurementDevice.SetStableAngle(0);
            mnuReversalMeasurement.monDevice.Reset();
            mnuReversalMeasurement.monReferenceX.Reset();
            mnuReversalMeasurement.monReferenceY.Reset();

            // Height difference returns focus to the main device's monitor so the next step starts
            // there.
            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                var objUDeviceMonitorWPF = new List<UDeviceMonitorWPF>() { this.mnuReversalMeasurement.monDevice,
                        this.mnuReversalMeasurement.monReferenceX, this.mnuReversalMeasurement.monReferenceY}
                    .FirstOrDefault(dm => this.objReversalMeasurement.MeasurementDevice.Equals(dm.MeasurementDevice));

                if (objUDeviceMonitorWPF != null)
                {
                    objUDeviceMonitorWPF.Focus();
                }
            }

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Called when [angle unit changed].
        /// </summary>
        private void OnAngleUnitChanged()
        {
            // The menu has already written the new unit into the global settings; it is copied
            // into the measurement object and the grid headers are rebuilt.
            this.angleUnit = Config.GeneralSettings.AngleUnit;
            this.objReversalMeasurement.AngleUnit = this.angleUnit;
            InitDataGrid();
        }

        /// <summary>
        /// Called when [angle unit format changed].
        /// </summary>
        private void OnAngleUnitFormatChanged()
        {
            // Same as a unit change, but for the number format of angles.
            this.angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;
            this.objReversalMeasurement.AngleUnitFormat = this.angleUnitFormat;
            InitDataGrid();
        }

        /// <summary>
        /// Closes the form. 
        /// </summary>
        /// <return>return true if closing of form was successfull</return>
        protected override bool CloseForm()
        {
            // Called through the base form; false keeps the dialog open and true lets it close,
            // except in the paths that return the base result.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate() { CloseForm(); });
                return false;
            }

            // The state decides what a close request does, so a close request also drives the
            // measurement forward.
            switch (objReversalMeasurement.State)
            {
                // A ready step is measured instead of closing.
                case enmReversalMeasurementState.StepReadyForMeasuring:
                    objReversalMeasurement.MeasureStep();
                    return false;

                // A measured step is committed instead of closing.
                case enmReversalMeasurementState.StepMeasured:
                    objReversalMeasurement.CommitStep();
                    return false;

                // On completion, Unknown or Confirm writes the result and closes through the base
                // form, while MoreMeasurements starts another round and keeps the form open.
                case enmReversalMeasurementState.Completed:
                    switch (this.buttonFunction)
                    {
                        case enmButtonFunction.Unknown:
                        case enmButtonFunction.Confirm:
                            ConfirmMeasurement();
                            return base.CloseForm();

                        case enmButtonFunction.MoreMeasurements:
                            objReversalMeasurement.StartMeasuring();
                            return false;
                    }
                    // Any other button function on completion lets the form close without
                    // confirming.
                    return true;

                // An already confirmed measurement closes through the base form; every other
                // state, including measuring, returns true.
                case enmReversalMeasurementState.Confirmed:
                    return base.CloseForm();
            }

            return true;
        }
        /// <summary>
        /// Called when [load].
        /// </summary>
        private void OnLoad()
        {
            // Events are attached here so state changes reach the form only once it exists on
            // screen.
            AttachEvents();

            // A terminal-input device gets focus on the main monitor so typing starts at once.
            if (objReversalMeasurement.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
            {
                this.mnuReversalMeasurement.monDevice.Focus();
            }

            if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
            {
                this.Text = Translation.txt_height_difference;
            }
            else
            {
                this.Text = Translation.txt_reversal_measurement;
            }

            // The product version is appended to the title, e.g. the height-difference text
            // followed by " V" and the version.
            this.Text += " V" + Application.ProductVersion.ToString();

            // Disables the given item of the window's system menu through user32; the window
            // handle exists here because Load runs after it is created.
            EnableMenuItem(GetSystemMenu(this.Handle, false), 0xF060, 1);

            // The grid is built last, after the title and the event hooks are in place.
            InitDataGrid();
        }

        private void ProcessKeyDown(KeyEventArgs e)
        {
            // Reached through KeyDown with KeyPreview on, which for Return happens only when
            // ProcessCmdKey passed the key on, that is for terminal-input devices; it acts only on
            // the Measure, Next and Last offset highlights.
            if (e.KeyCode == Keys.Return)
            {   
                // The highlighted border set by SetZapperButtonLook decides the action.
                if (this.mnuReversalMeasurement.cmdMeasure.BorderThickness == new System.Windows.Thickness(2))
                {
                    this.objReversalMeasurement.MeasureStep();
                }
                else if (this.mnuReversalMeasurement.cmdNext.BorderThickness == new System.Windows.Thickness(2))
                {
                    this.objReversalMeasurement.CommitStep();
                }               
                else if (this.mnuReversalMeasurement.cmdLastOffset.BorderThickness == new System.Windows.Thickness(2))
                {
                    // Last offset ends the dialog as succeeded without confirming, then closes and
                    // disposes the form.
                    this.objReversalMeasurement.IsSucceeded = true;
                    this.Close();
                    this.Dispose();
                }
            }
        }

        private void ProcessKeyDown(Keys key)
        {
            // Terminal-input devices leave Return to the monitor text box and the KeyDown path.
            if (this.objReversalMeasurement.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                return;

            // Return runs the action of whichever menu button carries the 2 px highlight; with no
            // highlighted button nothing happens.
            if (key == Keys.Return)
            {
                if (this.mnuReversalMeasurement.cmdMeasure.BorderThickness == new System.Windows.Thickness(2))
                {
                    this.objReversalMeasurement.MeasureStep();
                }
                else if (this.mnuReversalMeasurement.cmdNext.BorderThickness == new System.Windows.Thickness(2))
                {
                    this.objReversalMeasurement.CommitStep();
                }
                else if (this.mnuReversalMeasurement.cmdLastOffset.BorderThickness == new System.Windows.Thickness(2))
                {
                    this.objReversalMeasurement.IsSucceeded = true;
                    this.Close();
                    this.Dispose();
                }
                else if (this.mnuReversalMeasurement.cmdCommit.BorderThickness == new System.Windows.Thickness(2))
                {
                    // Confirms and then closes through the base form, skipping this form's
                    // CloseForm state switch.
                    ConfirmMeasurement();
                    base.CloseForm();
                }
                else if (this.mnuReversalMeasurement.cmdRepeat.BorderThickness == new System.Windows.Thickness(2))
                {
                    this.objReversalMeasurement.RepeatStep();
                }
                else if (this.mnuReversalMeasurement.cmdMore.BorderThickness == new System.Windows.Thickness(2))
                {
                    // More restarts measuring and records MoreMeasurements so the Completed state
                    // highlights More again.
                    this.objReversalMeasurement.StartMeasuring();
                    this.buttonFunction = enmButtonFunction.MoreMeasurements;
                }
            }
        }

        /// <summary>
        /// Processes the cmd key.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="keyData">The key data.</param>
        /// <returns><c>true</c> if the key was processed, <c>false</c> otherwise.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This runs for every command key before the base class sees it, so Return triggers
            // the highlighted action once here. For Return on a non-terminal device the key is
            // consumed here so the KeyDown handler does not repeat it; other keys are passed on.
            ProcessKeyDown(keyData);

            if (keyData == Keys.Return &&
                this.objReversalMeasurement.MeasurementDevice.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput)
                return true;

            // Other keys, and Return for terminal-input devices, continue through normal
            // processing, which raises KeyDown.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region winform events

        /// <summary>
        /// Handles the KeyDown event of the FReversalMeasurement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void FReversalMeasurement_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview makes the form receive key presses before the focused control.
            ProcessKeyDown(e);
        }

        /// <summary>
        /// Handles the Load event of the FReversalMeasurement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FReversalMeasurement_Load(object sender, EventArgs e)
        {
            // All load work is in OnLoad.
            OnLoad();
        }

        /// <summary>
        /// Handles the Shown event of the FReversalMeasurement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FReversalMeasurement_Shown(object sender, EventArgs e)
        {
            // Focus goes to the form and its Measure button, and the picture box repaints so the
            // first step image appears once the form is visible.
            this.Focus();
            this.cmdMeasure1.Focus();
            this.Refresh();

            this.picReversalMeasurement.Invalidate();
        }

        /// <summary>
        /// Handles the FormClosing event of the FReversalMeasurement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void FReversalMeasurement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Event handlers are removed before the form goes away.
            DetachEvents();
        }

        private void FReversalMeasurement_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the cmdMeasure control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdMeasure_Click(object sender, EventArgs e)
        {
            // Each action only calls the measurement object; the form reacts when that object
            // raises its state-changed event.
            objReversalMeasurement.MeasureStep();
        }

        /// <summary>
        /// Handles the Click event of the cmdContinue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdContinue_Click(object sender, EventArgs e)
        {
            // Commits the measured step and moves to the next one.
            objReversalMeasurement.CommitStep();
        }

        /// <summary>
        /// Handles the Click event of the cmdRepeat control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdRepeat_Click(object sender, EventArgs e)
        {
            // Discards the current step's reading so it can be measured again.
            objReversalMeasurement.RepeatStep();
        }

        /// <summary>
        /// Handles the Click event of the cmdBack control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdBack_Click(object sender, EventArgs e)
        {
            // Goes back one step; OnStateChanged allows it only past step A, or past step C for
            // confirmed angle-error runs.
            objReversalMeasurement.BackStep();
        }

        /// <summary>
        /// Handles the Click event of the cmdLastOffset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmdLastOffset_Click(object sender, EventArgs e)
        {
            // Marks the run as succeeded without confirming new values, then closes and disposes
            // the form.
            objReversalMeasurement.IsSucceeded = true;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Handles the Click event of the cmdCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancels through CancelMeasurement, which closes only if the measurement agrees.
            CancelMeasurement();
        }

        /// <summary>
        /// Handles the Click event of the cmdMore control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdMore_Click(object sender, EventArgs e)
        {
            // Starts another round and records MoreMeasurements, which decides the highlight and
            // the CloseForm behavior on the next completion.
            this.objReversalMeasurement.StartMeasuring();
            this.buttonFunction = enmButtonFunction.MoreMeasurements;
        }

        /// <summary>
        /// Handles the Click event of the cmdConfirm control.
        /// Writes the offset from memory to the device
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            // Confirms and then closes through the base form, skipping this form's CloseForm state
            // switch.
            ConfirmMeasurement();
            base.CloseForm();
        }

        /// <summary>
        /// Handles the radio button click event when the UnitMenu changed
        /// </summary>
        private void mnuReversalMeasurement_AngleUnitChanged(object sender, EventArgs e)
        {
            // Raised by the menu's unit tabs.
            OnAngleUnitChanged();
        }

        /// <summary>
        /// Handles the change of the angle unit format in the menu
        /// </summary>
        private void mnuReversalMeasurement_AngleUnitFormatChanged(object sender, EventArgs e)
        {
            // Raised by the menu when the angle format changes.
            OnAngleUnitFormatChanged();
        }

        /// <summary>
        /// Handles the state changed event of the reversal measurement object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="reversalMeasurementState">State of the measurement.</param>
        /// <param name="reversalMeasurementStep">Step of the measurement.</param>
        /// <param name="strStateInfo">The STR state info.</param>
        private void objReversalMeasurement_ReversalMeasurementStateChanged(object sender, enmReversalMeasurementState reversalMeasurementState, 
            enmReversalMeasurementStep reversalMeasurementStep, String strStateInfo)
        {
            // Forwards the measurement object's event; OnStateChanged marshals to the UI thread
            // itself.
            OnStateChanged(reversalMeasurementState, reversalMeasurementStep, strStateInfo);
        }

        private void objReversalMeasurement_AngleUnitChanged(object sender, AngleUnit angleUnit)
        {
            // The unit set on the measurement object replaces the form's unit, and the grid is
            // rebuilt and repainted so every cell is formatted again.
            this.angleUnit = angleUnit;
            InitDataGrid();
            this.grdMeasuredData.Invalidate();
        }

        private void grdMeasuredData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // All formatting rules are in FormatCell.
            FormatCell(e);
        }

        private void picReversalMeasurement_SizeChanged(object sender, EventArgs e)
        {
        }

        private void grdMeasuredData_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Tells the measurement which row is current; the cast expects every bound row to be a
            // CReversalValues.
            this.objReversalMeasurement.SelectedReversalMeasurement = 
                (CReversalValues)grdMeasuredData.Rows[e.RowIndex].DataBoundItem;
        }

        private void monDevice_ValueCommitted(object sender, CMeasurementDevice md, double dblValue)
        {
            // All three monitors feed the same handler; the value is used and the sender and
            // device are ignored.
            OnTerminalInputCommitted(dblValue);
        }

        private void monReferenceX_ValueCommitted(object sender, CMeasurementDevice md, double dblValue)
        {
            // Reference X input takes the same path, so OnTerminalInputCommitted decides from the
            // monitor texts which device still waits.
            OnTerminalInputCommitted(dblValue);
        }

        private void monReferenceY_ValueCommitted(object sender, CMeasurementDevice md, double dblValue)
        {
            // Reference Y input takes the same path.
            OnTerminalInputCommitted(dblValue);
        }

        private void grdMeasuredData_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Commits a check-box click at once, so CellValueChanged fires immediately instead of
            // when the cell loses focus.
            if (e.ColumnIndex == colSelected.Index)
            {
                grdMeasuredData.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void grdMeasuredData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Recalculation runs only for the check-box column; the computed mean is stored on the
            // measurement object and a summary text is built for the picture box.
            if (e.ColumnIndex == colSelected.Index)
            {
                Double angularError = 0.0;
                string strStatusString = String.Empty;
                string strSpaces = String.Empty;

                if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                {
                    // The averaged height difference is both stored and shown, with "with respect
                    // to reference" added when both references exist.
                    angularError = objReversalMeasurement.GetHeightDifference();
                    objReversalMeasurement.HeightDifference = angularError;

                    string strHeight = "Ø ((H - H') / 2): ";

                    strStatusString = strHeight;

                    strStatusString += Angle.ToString(angularError, this.angleUnit,
                            this.angleUnitFormat, false, 1, true, true);

                    if (objReversalMeasurement.MeasurementDevice.ReferenceDeviceX != null &&
                        objReversalMeasurement.MeasurementDevice.ReferenceDeviceY != null)
                    {
                        strStatusString += "\n\r   " + Translation.txt_with_respect_to_reference;
                    }

                    Double standardDeviation = objReversalMeasurement.GetStandardDeviationHeightDifference();

                    // A standard deviation of exactly 0 is treated as absent: it is neither stored
                    // nor printed.
                    if (standardDeviation != 0.0)
                    {
                        objReversalMeasurement.StandardDeviationHeightDifference = standardDeviation;

                        // The padding aligns the σ value under the mean: the 18-character height
                        // label plus 4 gives 22 spaces.
                        for (int i = 0; i < strHeight.Count() + 4; i++)
                        {
                            strSpaces += " ";
                        }

                        strStatusString += "\n\r" + "σ:" + strSpaces +
                           Angle.ToString(standardDeviation, this.angleUnit,
                           this.angleUnitFormat, false, 1, false, true);

                        strStatusString += "\n\r";
                        // The height change is the angle times StepDistanceConnectionFig converted
                        // from meters into the selected unit, with a "+" for positive results,
                        // e.g. 0.0002 times 0.5 gives 0.0001 and a leading "+".
                        strStatusString += "\n\r" + "Δ" + Translation.txt_height + " (1 -> 2): " + strSpaces +
                            (angularError * objReversalMeasurement.MeasurementDevice.StepDistanceConnectionFig > 0 ? "+" : "") +
                            (objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnit.FromMeters(
                            angularError * objReversalMeasurement.MeasurementDevice.StepDistanceConnectionFig)).ToString(
                            objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnitFormat.FormatString)
                            + " " + objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnit.GetPostfix();

                        // The padding is rebuilt for the second σ line: 18 - 8 gives 10 spaces.
                        strSpaces = string.Empty;

                        for (int i = 0; i < strHeight.Count() - 8; i++)
                        {
                            strSpaces += " ";
                        }

                        strStatusString += "\n\r" + "σ (1 -> 2):" + strSpaces +
                         (objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnit.FromMeters(
                         standardDeviation * objReversalMeasurement.MeasurementDevice.StepDistanceConnectionFig)).ToString(
                         objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnitFormat.FormatString)
                         + " " + objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnit.GetPostfix();
                    }
                    else
                    {
                        // Without a standard deviation only the height change is printed, without
                        // padding.
                        strStatusString += "\n\r";
                        strStatusString += "\n\r" + "Δ" + Translation.txt_height + " (1 -> 2): " +
                            (angularError * objReversalMeasurement.MeasurementDevice.StepDistanceConnectionFig > 0 ? "+" : "") +
                            (objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnit.FromMeters(
                            angularError * objReversalMeasurement.MeasurementDevice.StepDistanceConnectionFig)).ToString(
                            objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnitFormat.FormatString)
                            + " " + objReversalMeasurement.MeasurementDevice.SelectedAssessmentUnit.GetPostfix();
                    }
                }
                else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.ParallelismError)
                {
                    // Parallelism uses the averaged vertical offset as its error and pads the σ
                    // line by the label length plus 8.
                    angularError = objReversalMeasurement.GetOffsetValueVertical();
                    objReversalMeasurement.AngularError = angularError;

                    string strParallelism = "Ø " + Translation.txt_parallelism_error + ": ";

                    strStatusString = strParallelism;

                    strStatusString += Angle.ToString(angularError, this.angleUnit,
                            this.angleUnitFormat, false, 1, true, true);

                    Double standardDeviation = objReversalMeasurement.GetStandardDeviationParallelism();

                    if (standardDeviation != 0.0)
                    {
                        objReversalMeasurement.StandardDeviationVertical = standardDeviation;

                        for (int i = 0; i < strParallelism.Count() + 8; i++)
                        {
                            strSpaces += " ";
                        }

                        strStatusString += "\n\r" + "σ:" + strSpaces +
                           Angle.ToString(standardDeviation, this.angleUnit,
                           this.angleUnitFormat, false, 1, false, true);
                    }
                }
                else if (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                    objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs)
                {
                    // Before confirmation the angle error is the vertical offset minus the
                    // horizontal offset, e.g. 0.50 - 0.20 = 0.30; after confirmation the vertical
                    // offset is used alone.
                    angularError = objReversalMeasurement.GetOffsetValueVertical() -
                        (!objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed ?
                        objReversalMeasurement.GetOffsetValueHorizontal() : 0.0);
                    objReversalMeasurement.AngularError = angularError;
                    string strAngularError = "Ø " + Translation.txt_angular_error + ": ";

                    strStatusString = strAngularError;
                    strStatusString += Angle.ToString(angularError, this.angleUnit,
                            this.angleUnitFormat, false, 1, true, true);

                    Double standardDeviation = objReversalMeasurement.GetStandardDeviationVertical();

                    if (standardDeviation != 0.0)
                    {
                        objReversalMeasurement.StandardDeviationVertical = standardDeviation;

                        for (int i = 0; i < strAngularError.Count() + 8; i++)
                        {
                            strSpaces += " ";
                        }

                        strStatusString += "\n\r" + "σ:" + strSpaces +
                           Angle.ToString(standardDeviation, this.angleUnit,
                           this.angleUnitFormat, false, 1, false, true);
                    }

                    // Unconfirmed angle-error runs also print the horizontal offset and, when it
                    // was calculated, its σ.
                    if (!objReversalMeasurement.MeasurementDevice.IsReversalMeasurementConfirmed &&
                        (objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleError ||
                                    objReversalMeasurement.ReversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs))
                    {
                        string strOffsetH = Translation.txt_offset_horizontal;
                        string strAngularErrorOffsetH = "Ø-" + strOffsetH + ": ";
                        strStatusString += "\n\r" + strAngularErrorOffsetH + Angle.ToString(objReversalMeasurement.GetOffsetValueHorizontal(), this.angleUnit,
                            this.angleUnitFormat, false, 1, true, true);

                        Double standardDeviationAngularH = objReversalMeasurement.GetStandardDeviationHorizontal();

                        if (objReversalMeasurement.IsStandardDeviationHorizontalCalculated == true)
                        {
                            // strSpaces still holds the padding from the vertical σ line when that
                            // σ was printed, so only 7 spaces are added; otherwise it is empty and
                            // gets the label length plus 15.
                            if (standardDeviation == 0.0)
                            {
                                for (int i = 0; i < strOffsetH.Length + 15; i++)
                                {
                                    strSpaces += " ";
                                }
                            }
                            else
                            {
                                for (int i = 0; i < 7; i++)
                                {
                                    strSpaces += " ";
                                }
                            }

                            strStatusString += "\n\r" + "σ:" + strSpaces +
                                Angle.ToString(standardDeviationAngularH, this.angleUnit,
                                this.angleUnitFormat, false, 1, false, true);
                        }
                    }
                }
                else
                {
                    // Zero offset and any other remaining type print the averaged horizontal
                    // offset and store it as OffsetHorizontal.
                    angularError = objReversalMeasurement.GetOffsetValueHorizontal();
                    objReversalMeasurement.OffsetHorizontal = angularError;
                    string strOffset = "Ø-" + Translation.txt_offset + ": ";
                    strStatusString = strOffset;

                    strStatusString += Angle.ToString(angularError, this.angleUnit,
                            this.angleUnitFormat, false, 1, true, true);

                    Double standardDeviation = objReversalMeasurement.GetStandardDeviationHorizontal();

                    if (standardDeviation != 0.0)
                    {
                        objReversalMeasurement.StandardDeviationHorizontal = standardDeviation;
                        // Pads the σ line by the offset label length plus 2.
                        for (int i = 0; i < strOffset.Count() + 2; i++)
                        {
                            strSpaces += " ";
                        }

                        strStatusString += "\n\r" + "σ:" + strSpaces +
                           Angle.ToString(standardDeviation, this.angleUnit,
                           this.angleUnitFormat, false, 1, false, true);
                    }
                }

                // Reuses OnStateChanged with the current state and step; the summary is drawn only
                // in the StepMeasuring, StepMeasured and Completed states, which show
                // strStateInfo, but every state rebinds the grid.
                OnStateChanged(objReversalMeasurement.State, objReversalMeasurement.Step,
                    strStatusString);
            }
        }

        private void picReversalMeasurement_Paint(object sender, PaintEventArgs e)
        {
            // The animated step image is drawn here each time the box repaints.
            DrawReversalMeasurementImage(e);
        }

        private void pnlFirstChildFigure_Paint(object sender, PaintEventArgs e)
        {
            // The rotated figure names are drawn only for height difference.
            DrawFirstFigureName(e);
        }

        private void pnlLastChildFigure_Paint(object sender, PaintEventArgs e)
        {
            // Draws the last figure's name the same way as the first.
            DrawLastFigureName(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container, then lets the base form dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FReversalMeasurement));
            this.cmdLastOffset1 = new System.Windows.Forms.Button();
            this.cmdMore1 = new System.Windows.Forms.Button();
            this.grdMeasuredData = new System.Windows.Forms.DataGridView();
            this.colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colValueA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValueB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValueC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValueD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlCommands1 = new System.Windows.Forms.Panel();
            this.cmdMeasure1 = new System.Windows.Forms.Button();
            this.cmdContinue1 = new System.Windows.Forms.Button();
            this.cmdBack1 = new System.Windows.Forms.Button();
            this.cmdRepeat1 = new System.Windows.Forms.Button();
            this.cmdConfirm1 = new System.Windows.Forms.Button();
            this.cmdCancel1 = new System.Windows.Forms.Button();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.mnuReversalMeasurement = new Calsaria.Mts.Devices.UMenuReversalMeasurement();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.picReversalMeasurement = new System.Windows.Forms.PictureBox();
            this.txtFirstChildFigureName = new System.Windows.Forms.TextBox();
            this.txtLastChildFigureName = new System.Windows.Forms.TextBox();
            this.pnlFirstChildFigure = new System.Windows.Forms.Panel();
            this.pnlLastChildFigure = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredData)).BeginInit();
            this.pnlFirstChildFigure.SuspendLayout();
            this.pnlLastChildFigure.SuspendLayout();
            this.pnlCommands1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReversalMeasurement)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // cmdLastOffset1
            // 
            this.cmdLastOffset1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdLastOffset1.Location = new System.Drawing.Point(7, 199);
            this.cmdLastOffset1.Name = "cmdLastOffset1";
            this.cmdLastOffset1.Size = new System.Drawing.Size(178, 36);
            this.cmdLastOffset1.TabIndex = 5;
            this.cmdLastOffset1.Text = "Last offset";
            this.cmdLastOffset1.UseVisualStyleBackColor = true;
            this.cmdLastOffset1.Click += new System.EventHandler(this.cmdLastOffset_Click);
            // 
            // cmdMore1
            // 
            this.cmdMore1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdMore1.Location = new System.Drawing.Point(7, 163);
            this.cmdMore1.Name = "cmdMore1";
            this.cmdMore1.Size = new System.Drawing.Size(178, 36);
            this.cmdMore1.TabIndex = 4;
            this.cmdMore1.Text = "More";
            this.cmdMore1.UseVisualStyleBackColor = true;
            this.cmdMore1.Click += new System.EventHandler(this.cmdMore_Click);
            // 
            // grdMeasuredData
            // 
            this.grdMeasuredData.AllowUserToAddRows = false;
            this.grdMeasuredData.AllowUserToDeleteRows = false;
            this.grdMeasuredData.AllowUserToResizeColumns = false;
            this.grdMeasuredData.AllowUserToResizeRows = false;
            this.grdMeasuredData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasuredData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasuredData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelected,
            this.colValueA,
            this.colValueB,
            this.colValueC,
            this.colValueD,
            this.colOffset});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasuredData.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdMeasuredData.Location = new System.Drawing.Point(0, 140);
            this.grdMeasuredData.MultiSelect = false;
            this.grdMeasuredData.Name = "grdMeasuredData";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredData.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdMeasuredData.RowHeadersVisible = false;
            this.grdMeasuredData.RowTemplate.Height = 30;
            this.grdMeasuredData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasuredData.Size = new System.Drawing.Size(200, 600);
            this.grdMeasuredData.TabIndex = 1;
            this.grdMeasuredData.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasuredData_CellContentClick);
            this.grdMeasuredData.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasuredData_CellFormatting);
            this.grdMeasuredData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasuredData_CellValueChanged);
            this.grdMeasuredData.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasuredData_RowEnter);
            // 
            // colSelected
            // 
            this.colSelected.DataPropertyName = "Selected";
            this.colSelected.HeaderText = "";
            this.colSelected.Name = "colSelected";
            this.colSelected.Width = 30;
            // 
            // colValueA
            // 
            this.colValueA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colValueA.DataPropertyName = "ValueA";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colValueA.DefaultCellStyle = dataGridViewCellStyle4;
            this.colValueA.FillWeight = 18F;
            this.colValueA.HeaderText = "H";
            this.colValueA.Name = "colValueA";
            this.colValueA.ReadOnly = true;
            this.colValueA.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colValueB
            // 
            this.colValueB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colValueB.DataPropertyName = "ValueB";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colValueB.DefaultCellStyle = dataGridViewCellStyle5;
            this.colValueB.FillWeight = 18F;
            this.colValueB.HeaderText = "H\'";
            this.colValueB.Name = "colValueB";
            this.colValueB.ReadOnly = true;
            this.colValueB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colValueC
            // 
            this.colValueC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colValueC.DefaultCellStyle = dataGridViewCellStyle6;
            this.colValueC.FillWeight = 18F;
            this.colValueC.HeaderText = "V";
            this.colValueC.Name = "colValueC";
            this.colValueC.ReadOnly = true;
            // 
            // colValueD
            // 
            this.colValueD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colValueD.DefaultCellStyle = dataGridViewCellStyle7;
            this.colValueD.FillWeight = 18F;
            this.colValueD.HeaderText = "V\'";
            this.colValueD.Name = "colValueD";
            this.colValueD.ReadOnly = true;
            // 
            // colOffset
            // 
            this.colOffset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOffset.DataPropertyName = "Offset";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colOffset.DefaultCellStyle = dataGridViewCellStyle8;
            this.colOffset.FillWeight = 25F;
            this.colOffset.HeaderText = "Offset";
            this.colOffset.Name = "colOffset";
            this.colOffset.ReadOnly = true;
            this.colOffset.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // pnlCommands1
            // 
            this.pnlCommands1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCommands1.BackColor = System.Drawing.Color.DarkGray;
            this.pnlCommands1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCommands1.Controls.Add(this.cmdMeasure1);
            this.pnlCommands1.Controls.Add(this.cmdContinue1);
            this.pnlCommands1.Controls.Add(this.cmdBack1);
            this.pnlCommands1.Controls.Add(this.cmdRepeat1);
            this.pnlCommands1.Controls.Add(this.cmdMore1);
            this.pnlCommands1.Controls.Add(this.cmdLastOffset1);
            this.pnlCommands1.Controls.Add(this.cmdConfirm1);
            this.pnlCommands1.Controls.Add(this.cmdCancel1);
            this.pnlCommands1.Location = new System.Drawing.Point(829, 140);
            this.pnlCommands1.Name = "pnlCommands1";
            this.pnlCommands1.Size = new System.Drawing.Size(190, 594);
            this.pnlCommands1.TabIndex = 7;
            // 
            // cmdMeasure1
            // 
            this.cmdMeasure1.Image = global::Calsaria.Mts.Devices.Properties.Resources.img_measure_24;
            this.cmdMeasure1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdMeasure1.Location = new System.Drawing.Point(7, 3);
            this.cmdMeasure1.Name = "cmdMeasure1";
            this.cmdMeasure1.Size = new System.Drawing.Size(177, 36);
            this.cmdMeasure1.TabIndex = 0;
            this.cmdMeasure1.Text = "Measure";
            this.cmdMeasure1.UseVisualStyleBackColor = true;
            this.cmdMeasure1.Click += new System.EventHandler(this.cmdMeasure_Click);
            // 
            // cmdContinue1
            // 
            this.cmdContinue1.Image = global::Calsaria.Mts.Devices.Properties.Resources.img_continue_24;
            this.cmdContinue1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdContinue1.Location = new System.Drawing.Point(7, 39);
            this.cmdContinue1.Name = "cmdContinue1";
            this.cmdContinue1.Size = new System.Drawing.Size(177, 36);
            this.cmdContinue1.TabIndex = 1;
            this.cmdContinue1.Text = "Continue";
            this.cmdContinue1.UseVisualStyleBackColor = true;
            this.cmdContinue1.Click += new System.EventHandler(this.cmdContinue_Click);
            // 
            // cmdBack1
            // 
            this.cmdBack1.Image = global::Calsaria.Mts.Devices.Properties.Resources.img_back_24;
            this.cmdBack1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdBack1.Location = new System.Drawing.Point(7, 75);
            this.cmdBack1.Name = "cmdBack1";
            this.cmdBack1.Size = new System.Drawing.Size(177, 36);
            this.cmdBack1.TabIndex = 2;
            this.cmdBack1.Text = "Back";
            this.cmdBack1.UseVisualStyleBackColor = true;
            this.cmdBack1.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // cmdRepeat1
            // 
            this.cmdRepeat1.Image = global::Calsaria.Mts.Devices.Properties.Resources.img_refresh_24;
            this.cmdRepeat1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdRepeat1.Location = new System.Drawing.Point(7, 112);
            this.cmdRepeat1.Name = "cmdRepeat1";
            this.cmdRepeat1.Size = new System.Drawing.Size(177, 36);
            this.cmdRepeat1.TabIndex = 3;
            this.cmdRepeat1.Text = "Repeat";
            this.cmdRepeat1.UseVisualStyleBackColor = true;
            this.cmdRepeat1.Click += new System.EventHandler(this.cmdRepeat_Click);
            // 
            // cmdConfirm1
            // 
            this.cmdConfirm1.Image = global::Calsaria.Mts.Devices.Properties.Resources.img_ok_24;
            this.cmdConfirm1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdConfirm1.Location = new System.Drawing.Point(7, 250);
            this.cmdConfirm1.Name = "cmdConfirm1";
            this.cmdConfirm1.Size = new System.Drawing.Size(177, 36);
            this.cmdConfirm1.TabIndex = 6;
            this.cmdConfirm1.Text = "Commit";
            this.cmdConfirm1.UseVisualStyleBackColor = true;
            this.cmdConfirm1.Click += new System.EventHandler(this.cmdConfirm_Click);
            // 
            // cmdCancel1
            // 
            this.cmdCancel1.Image = global::Calsaria.Mts.Devices.Properties.Resources.img_cancel_32;
            this.cmdCancel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel1.Location = new System.Drawing.Point(7, 286);
            this.cmdCancel1.Name = "cmdCancel1";
            this.cmdCancel1.Size = new System.Drawing.Size(177, 36);
            this.cmdCancel1.TabIndex = 7;
            this.cmdCancel1.Text = "Cancel";
            this.cmdCancel1.UseVisualStyleBackColor = true;
            this.cmdCancel1.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // elementHost1
            // 
            this.elementHost1.AutoSize = true;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Top;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(2000, 137);
            this.elementHost1.TabIndex = 10;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.mnuReversalMeasurement;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.Color.Transparent;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.Devices.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(823, 0);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 21);
            this.picBranding.TabIndex = 11;
            this.picBranding.TabStop = false;
            // 
            // picReversalMeasurement
            // 
            this.picReversalMeasurement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picReversalMeasurement.BackColor = System.Drawing.Color.White;
            this.picReversalMeasurement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picReversalMeasurement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picReversalMeasurement.Location = new System.Drawing.Point(271, 200);
            this.picReversalMeasurement.Name = "picReversalMeasurement";
            this.picReversalMeasurement.Size = new System.Drawing.Size(558, 594);
            this.picReversalMeasurement.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picReversalMeasurement.TabIndex = 5;
            this.picReversalMeasurement.TabStop = false;
            this.picReversalMeasurement.SizeChanged += new System.EventHandler(this.picReversalMeasurement_SizeChanged);
            this.picReversalMeasurement.Paint += new System.Windows.Forms.PaintEventHandler(this.picReversalMeasurement_Paint);
            // 
            // txtFirstChildFigureName
            // 
            this.txtFirstChildFigureName.BackColor = System.Drawing.Color.White;
            this.txtFirstChildFigureName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstChildFigureName.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold);
            this.txtFirstChildFigureName.Location = new System.Drawing.Point(0, 200);
            this.txtFirstChildFigureName.Name = "txtFirstChildFigureName";
            this.txtFirstChildFigureName.ReadOnly = true;
            this.txtFirstChildFigureName.Size = new System.Drawing.Size(60, 100);
            this.txtFirstChildFigureName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtFirstChildFigureName.Visible = false;
            // 
            // txtLastChildFigureName
            // 
            this.txtLastChildFigureName.BackColor = System.Drawing.Color.White;
            this.txtLastChildFigureName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLastChildFigureName.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold);
            this.txtLastChildFigureName.Location = new System.Drawing.Point(0, 200);
            this.txtLastChildFigureName.Name = "txtLastChildFigureName";
            this.txtLastChildFigureName.ReadOnly = true;
            this.txtLastChildFigureName.Size = new System.Drawing.Size(60, 100);
            this.txtLastChildFigureName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtLastChildFigureName.Visible = false;
            // 
            // pnlFirstChildFigure
            // 
            this.pnlFirstChildFigure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFirstChildFigure.BackColor = System.Drawing.Color.White;
            this.pnlFirstChildFigure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFirstChildFigure.Controls.Add(this.txtFirstChildFigureName);
            this.pnlFirstChildFigure.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlFirstChildFigure.Location = new System.Drawing.Point(271, 200);
            this.pnlFirstChildFigure.Name = "pnlFirstChildFigure";
            this.pnlFirstChildFigure.Size = new System.Drawing.Size(70, 594);
            this.pnlFirstChildFigure.Visible = false;
            this.pnlFirstChildFigure.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlFirstChildFigure_Paint);
            // 
            // pnlLastChildFigure
            // 
            this.pnlLastChildFigure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLastChildFigure.BackColor = System.Drawing.Color.White;
            this.pnlLastChildFigure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLastChildFigure.Controls.Add(this.txtLastChildFigureName);
            this.pnlLastChildFigure.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLastChildFigure.Location = new System.Drawing.Point(271, 200);
            this.pnlLastChildFigure.Name = "pnlFirstChildFigure";
            this.pnlLastChildFigure.Size = new System.Drawing.Size(70, 594);
            this.pnlLastChildFigure.Visible = false;
            this.pnlLastChildFigure.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLastChildFigure_Paint);
            // 
            // FReversalMeasurement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1500, 850);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.pnlCommands1);
            this.Controls.Add(this.pnlFirstChildFigure);
            this.Controls.Add(this.pnlLastChildFigure);
            this.Controls.Add(this.picReversalMeasurement);
            this.Controls.Add(this.grdMeasuredData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FReversalMeasurement_KeyDown);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FReversalMeasurement";
            this.helpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reversal measurement";
            this.TopMost = false;
            this.Activated += new System.EventHandler(this.FReversalMeasurement_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FReversalMeasurement_FormClosing);
            this.Load += new System.EventHandler(this.FReversalMeasurement_Load);
            this.Shown += new System.EventHandler(this.FReversalMeasurement_Shown);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Controls.SetChildIndex(this.grdMeasuredData, 0);
            this.Controls.SetChildIndex(this.pnlFirstChildFigure, 0);
            this.Controls.SetChildIndex(this.pnlLastChildFigure, 0);
            this.Controls.SetChildIndex(this.picReversalMeasurement, 0);
            this.Controls.SetChildIndex(this.pnlCommands1, 0);
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredData)).EndInit();
            this.pnlFirstChildFigure.ResumeLayout(false);
            this.pnlLastChildFigure.ResumeLayout(false);
            this.pnlCommands1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReversalMeasurement)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

    }
}
