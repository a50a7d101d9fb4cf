/*
 * Shows the devices whose measurement failed in a grid bound to the given list, plays an error
 * sound on load and records the user's choice in Action. Repeat can come from the Repeat button,
 * from the Enter key or from a zapper state change raised by the device manager, which is
 * marshalled onto the form's thread and clicks Repeat. Both Repeat paths close and then dispose
 * the form, while Abort only closes it. The CreateParams override makes the window top-most from
 * creation.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;

using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Devices
{
	/// <summary>
	/// Warning dialog listing the devices whose measurement failed. Action tells the caller whether
	/// to repeat or cancel, and keeps its enum default if neither button nor Enter closed the
	/// dialog.
	/// </summary>
	public class FMeasurementFailed : FormMts
	{
        private CMeasurementDeviceManager objDeviceManager;
		private enmMeasurementFailedAction action;

        private System.Windows.Forms.Button cmdRepeat;
        private System.Windows.Forms.Button cmdAbortMeasurement;
        private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.PictureBox picWarning;
		private Calsaria.Mts.Controls.DataGridViewMts grdDevices;
		private System.Windows.Forms.DataGridViewImageColumn colDeviceImage;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDeviceType;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Built from an embedded sound resource when the form is constructed, then played each
        /// time the form loads.
        /// </summary>
        private SoundPlayer objSoundplayer = new SoundPlayer(Calsaria.Mts.Devices.Properties.Resources.snd_error);

        #region PROPERTIES

        public enmMeasurementFailedAction Action
        {
            get { return action; }
        }

        public string Information
		{
			// Write-only: it replaces the label text that InitializeComponent sets, so set it
			// after construction and before showing.
			set { this.lblInfo.Text = value; }
		}

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Dialog form for informing the user when a measurement failed
        /// </summary>
        public FMeasurementFailed(List<CMeasurementDevice> objMeasurementDevices, CMeasurementDeviceManager objDeviceManager)
		{
			// Must run first, because grdDevices and the other controls configured below are
			// created here.
			InitializeComponent();

			// Set before DataSource so the grid shows only the three designer columns rather than
			// one column for every public property of the device type.
			grdDevices.AutoGenerateColumns = false;
			// Rows bind by property name to DeviceImage, SerialNumberWithAxis and DeviceTypeName
			// of each device.
			grdDevices.DataSource = objMeasurementDevices;

            this.objDeviceManager = objDeviceManager;
            // While the dialog is shown, any zapper state change triggers a repeat.
            this.objDeviceManager.ZapperStateChanged += new ZapperStateChangedHandler(objDeviceManager_ZapperStateChanged);
        }
		#endregion

        public override void Translate()
        {
            cmdRepeat.Text = Translation.txt_repeat_measurement;
            cmdAbortMeasurement.Text = Translation.txt_cancel_measurement;

            base.Translate();
        }

        #region Overrides

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Setting WS_EX_TOPMOST at window creation keeps the dialog above other top-most
                // windows, such as the monitor, from its first paint.
                cp.ExStyle |= 0x00000008;   //WS_EX_TOPMOST
                return cp;
            }
        }

        #endregion

        #region Events

        private void FInvalidAngle_Load(object sender, EventArgs e)
        {
            // SoundPlayer.Play is asynchronous, so loading is not held up by the sound.
            objSoundplayer.Play();
        }

        private void cmdRepeat_Click(object sender, EventArgs e)
        {
            // Disabling first stops a second click or key from acting while the form closes.
            this.Enabled = false;
            action = enmMeasurementFailedAction.RepeatMeasurement;
            this.Close();
            // After Repeat the form is disposed, so callers may read only Action, not controls.
            this.Dispose();
        }

        private void cmdAbortMeasurement_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            // Unlike the Repeat paths, this does not dispose the form.
            action = enmMeasurementFailedAction.CancelMeasurement;
            this.Close();
        }

        private void objDeviceManager_ZapperStateChanged(object sender, SZapperStateEventArgs e)
        {
            // If the form is diplayed and a cleared zapper state changed occours, a repeat is performed
            if (!this.IsHandleCreated)
            {
                return;
            }

            // Invoke blocks the raising thread until the click has run on the form's thread.
            // PerformClick does nothing once the form is disabled, so a second state change after
            // a Repeat has started is ignored.
            this.Invoke(new Action(() =>
            {
                cmdRepeat.PerformClick();
            }));

        }

        private void FMeasurementFailed_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like Repeat. KeyPreview lets the form see it before the focused button
            // does.
            if (e.KeyCode == Keys.Return)
            {
                // Unlike cmdRepeat_Click, this path does not disable the form before closing it.
                action = enmMeasurementFailedAction.RepeatMeasurement;
                this.Close();
                this.Dispose();
            }
        }
        #endregion

        private void FMeasurementFailed_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void FMeasurementFailed_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the
			// finalizer; base.Dispose runs in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FMeasurementFailed));
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.cmdRepeat = new System.Windows.Forms.Button();
			this.cmdAbortMeasurement = new System.Windows.Forms.Button();
			this.picWarning = new System.Windows.Forms.PictureBox();
			this.grdDevices = new Calsaria.Mts.Controls.DataGridViewMts();
			this.colDeviceImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
			this.pnlButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDevices)).BeginInit();
			this.SuspendLayout();
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
			// 
			// lblInfo
			// 
			this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInfo.Location = new System.Drawing.Point(0, 0);
			this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(584, 174);
			this.lblInfo.TabIndex = 4;
			this.lblInfo.Text = "A0001";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlButtons
			// 
			this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlButtons.Controls.Add(this.cmdRepeat);
			this.pnlButtons.Controls.Add(this.cmdAbortMeasurement);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 323);
			this.pnlButtons.Margin = new System.Windows.Forms.Padding(4);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(584, 54);
			this.pnlButtons.TabIndex = 5;
			// 
			// cmdRepeat
			// 
			this.cmdRepeat.Image = Calsaria.Mts.Devices.Properties.Resources.img_refresh_32;
			this.cmdRepeat.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdRepeat.Location = new System.Drawing.Point(4, 2);
			this.cmdRepeat.Margin = new System.Windows.Forms.Padding(4);
			this.cmdRepeat.Name = "cmdRepeat";
			this.cmdRepeat.Size = new System.Drawing.Size(285, 47);
			this.cmdRepeat.TabIndex = 1;
			this.cmdRepeat.Text = "Repeat";
			this.cmdRepeat.UseVisualStyleBackColor = true;
			this.cmdRepeat.Click += new System.EventHandler(this.cmdRepeat_Click);
			// 
			// cmdAbortMeasurement
			// 
			this.cmdAbortMeasurement.Image = Calsaria.Mts.Devices.Properties.Resources.img_cancel_32;
			this.cmdAbortMeasurement.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdAbortMeasurement.Location = new System.Drawing.Point(293, 2);
			this.cmdAbortMeasurement.Margin = new System.Windows.Forms.Padding(4);
			this.cmdAbortMeasurement.Name = "cmdAbortMeasurement";
			this.cmdAbortMeasurement.Size = new System.Drawing.Size(285, 47);
			this.cmdAbortMeasurement.TabIndex = 3;
			this.cmdAbortMeasurement.Text = "Abort measurement";
			this.cmdAbortMeasurement.UseVisualStyleBackColor = true;
			this.cmdAbortMeasurement.Click += new System.EventHandler(this.cmdAbortMeasurement_Click);
			// 
			// picWarning
			// 
			this.picWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picWarning.BackgroundImage = Calsaria.Mts.Devices.Properties.Resources.img_dlg_warning;
			this.picWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.picWarning.Location = new System.Drawing.Point(538, 2);
			this.picWarning.Margin = new System.Windows.Forms.Padding(4);
			this.picWarning.Name = "picWarning";
			this.picWarning.Size = new System.Drawing.Size(47, 43);
			this.picWarning.TabIndex = 6;
			this.picWarning.TabStop = false;
			// 
			// grdDevices
			// 
			this.grdDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdDevices.ColumnHeadersVisible = false;
			this.grdDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDeviceImage,
            this.colSerialNumber,
            this.colDeviceType});
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdDevices.DefaultCellStyle = dataGridViewCellStyle4;
			this.grdDevices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDevices.Location = new System.Drawing.Point(0, 174);
			this.grdDevices.Name = "grdDevices";
			this.grdDevices.RowHeadersVisible = false;
			this.grdDevices.Size = new System.Drawing.Size(584, 149);
			this.grdDevices.TabIndex = 7;
			// 
			// colDeviceImage
			// 
			this.colDeviceImage.DataPropertyName = "DeviceImage";
			this.colDeviceImage.HeaderText = "Image";
			this.colDeviceImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
			this.colDeviceImage.Name = "colDeviceImage";
			this.colDeviceImage.ReadOnly = true;
			this.colDeviceImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colDeviceImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// colSerialNumber
			// 
			this.colSerialNumber.DataPropertyName = "SerialNumberWithAxis";
			this.colSerialNumber.HeaderText = "SerialNumber";
			this.colSerialNumber.Name = "colSerialNumber";
			this.colSerialNumber.ReadOnly = true;
			this.colSerialNumber.Width = 150;
			// 
			// colDeviceType
			// 
			this.colDeviceType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colDeviceType.DataPropertyName = "DeviceTypeName";
			this.colDeviceType.HeaderText = "Device Type";
			this.colDeviceType.Name = "colDeviceType";
			this.colDeviceType.ReadOnly = true;
			// 
			// FMeasurementFailed
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(584, 377);
			this.ControlBox = false;
			this.Controls.Add(this.grdDevices);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.picWarning);
			this.Controls.Add(this.lblInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FMeasurementFailed_KeyDown);
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "FMeasurementFailed";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "  ";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMeasurementFailed_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMeasurementFailed_FormClosed);
			this.Load += new System.EventHandler(this.FInvalidAngle_Load);
			this.Controls.SetChildIndex(this.lblInfo, 0);
			this.Controls.SetChildIndex(this.picWarning, 0);
			this.Controls.SetChildIndex(this.pnlButtons, 0);
			this.Controls.SetChildIndex(this.grdDevices, 0);
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picWarning)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDevices)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
