using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public class FMoveReferenceDevice2D : FZapperClosingForm
    {
        private CMeasurementProcessor mp;
        private double dblMeasurementAngleOldX;
        private double dblReferenceAngleOldX;
        private double dblMeasurementAngleOldY;
        private double dblReferenceAngleOldY;
        private double dblMeasurementAngleNewX;
        private double dblReferenceAngleNewX;
        private double dblMeasurementAngleNewY;
        private double dblReferenceAngleNewY;
        private enmMoveReferenceDevicesStage stage;

        public FMoveReferenceDevice2D()
        {
            InitializeComponent();
        }

        public FMoveReferenceDevice2D(CMeasurementDeviceManager objDeviceManager, CMeasurementProcessor mp)
            : base(objDeviceManager)
        {
            InitializeComponent();
            this.mp = mp;
            lblTitle.Text = Translation.txt_move_reference;
            SetStage(enmMoveReferenceDevicesStage.ReadyForReadingOldValues);
        }

        public override void Translate()
        {
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        private void ReadOldValues()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ReadOldValues));
                return;
            }

            cmdOK.Enabled = false;
            SetStage(enmMoveReferenceDevicesStage.ReadingOldValues);
            WaitForStableValue();
            if (stage == enmMoveReferenceDevicesStage.RepeatReadingOldValues)
            {
                cmdOK.Enabled = true;
                SetStage(enmMoveReferenceDevicesStage.ReadyForReadingOldValues);
                return;
            }

            bool multiaxis = mp.CurrentFigure.IsMeasurementDeviceMultiaxis();
            bool readX = multiaxis || enmMeasurementDirectionExtensions.Abs(mp.CurrentLine.MeasurementDirection) == enmMeasurementDirection.PosX;
            bool readY = multiaxis || !readX;

            if (readX)
            {
                CFigureDevice measurementDeviceX = mp.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
                CFigureDevice referenceDeviceX = mp.CurrentFigure.FigureDevices.GetFigureReferenceDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
                dblMeasurementAngleOldX = measurementDeviceX == null ? 0d : measurementDeviceX.Device.StableAngle;
                dblReferenceAngleOldX = referenceDeviceX == null ? 0d : referenceDeviceX.Device.StableAngle;
            }
            if (readY)
            {
                CFigureDevice measurementDeviceY = mp.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
                CFigureDevice referenceDeviceY = mp.CurrentFigure.FigureDevices.GetFigureReferenceDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
                dblMeasurementAngleOldY = measurementDeviceY == null ? 0d : measurementDeviceY.Device.StableAngle;
                dblReferenceAngleOldY = referenceDeviceY == null ? 0d : referenceDeviceY.Device.StableAngle;
            }

            SetStage(enmMoveReferenceDevicesStage.ReadingOldValuesCompleted);
            SetStage(enmMoveReferenceDevicesStage.ReadyForReadingNewValues);
            cmdOK.Enabled = true;
        }

        private void ReadNewValues()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ReadNewValues));
                return;
            }

            cmdOK.Enabled = false;
            SetStage(enmMoveReferenceDevicesStage.ReadingNewValues);
            WaitForStableValue();
            if (stage == enmMoveReferenceDevicesStage.RepeatReadingNewValues)
            {
                cmdOK.Enabled = true;
                SetStage(enmMoveReferenceDevicesStage.ReadyForReadingNewValues);
                return;
            }

            bool multiaxis = mp.CurrentFigure.IsMeasurementDeviceMultiaxis();
            bool readX = multiaxis || enmMeasurementDirectionExtensions.Abs(mp.CurrentLine.MeasurementDirection) == enmMeasurementDirection.PosX;
            bool readY = multiaxis || !readX;

            if (readX)
            {
                CFigureDevice measurementDeviceX = mp.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
                CFigureDevice referenceDeviceX = mp.CurrentFigure.FigureDevices.GetFigureReferenceDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
                dblMeasurementAngleNewX = measurementDeviceX == null ? 0d : measurementDeviceX.Device.StableAngle;
                dblReferenceAngleNewX = referenceDeviceX == null ? 0d : referenceDeviceX.Device.StableAngle;
            }
            if (readY)
            {
                CFigureDevice measurementDeviceY = mp.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
                CFigureDevice referenceDeviceY = mp.CurrentFigure.FigureDevices.GetFigureReferenceDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
                dblMeasurementAngleNewY = measurementDeviceY == null ? 0d : measurementDeviceY.Device.StableAngle;
                dblReferenceAngleNewY = referenceDeviceY == null ? 0d : referenceDeviceY.Device.StableAngle;
            }

            SetStage(enmMoveReferenceDevicesStage.ReadingNewValuesCompleted);
            cmdOK.Enabled = true;
        }

        private void WaitForStableValue()
        {
            do
            {
                mp.WaitForStableValue(mp.CurrentFigure.FigureDevices.CurrentDevices);
                List<CFigureDevice> unstableDevices = mp.CurrentFigure.FigureDevices.CurrentDevices.FindAll(d => d.Device.StableValueState != enmStableValueState.Stable);
                if (unstableDevices.Count <= 0)
                    return;

                List<CFigureDevice> invalidDevices = unstableDevices.FindAll(dev => double.IsNaN(dev.Device.CurrentAngle));
                foreach (CFigureDevice invalidDevice in invalidDevices)
                    unstableDevices.Remove(invalidDevice);

                enmMeasurementFailedAction action = enmMeasurementFailedAction.Continue;
                if (invalidDevices.Count > 0)
                {
                    FMeasurementFailed failedForm = new FMeasurementFailed(invalidDevices.Select(nvd => nvd.Device).ToList(), mp.Measurement.DeviceManager)
                    {
                        Information = mp.CurrentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput
                            ? Translation.err_invalid_value
                            : Translation.msg_reading_measuement_value_from_device_failed
                    };
                    failedForm.ShowDialog(mp.Measurement.ParentForm);
                    action = failedForm.Action;
                    failedForm.Close();
                    failedForm.Dispose();
                    if (action == enmMeasurementFailedAction.Retry)
                    {
                        try
                        {
                            mp.Measurement.DeviceManager.StopSampling();
                            mp.Measurement.DeviceManager.StartSampling();
                        }
                        catch (Exception ex)
                        {
                            ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                            CTrace.TraceException(this, args);
                        }
                    }
                }
                else
                {
                    FScatterLimitExceededEx scatterForm = new FScatterLimitExceededEx(unstableDevices.Select(d => d.Device).ToList(), mp.Measurement.DeviceManager);
                    scatterForm.ScatterLimit = mp.Measurement.ScatterLimit;
                    scatterForm.ShowDialog(mp.Measurement.ParentForm);
                    action = scatterForm.Action;
                    if (action == enmMeasurementFailedAction.ChangeScatterLimit)
                        mp.OnScatterLimitChanged(scatterForm.NewScatterLimit);
                    scatterForm.Close();
                    scatterForm.Dispose();
                }

                if (action == enmMeasurementFailedAction.Ignore
                    || action == enmMeasurementFailedAction.ChangeScatterLimit
                    || action == enmMeasurementFailedAction.Continue)
                    return;

                if (stage == enmMoveReferenceDevicesStage.ReadingOldValues)
                {
                    SetStage(enmMoveReferenceDevicesStage.RepeatReadingOldValues);
                    return;
                }
            } while (stage != enmMoveReferenceDevicesStage.ReadingNewValues);

            SetStage(enmMoveReferenceDevicesStage.RepeatReadingNewValues);
        }

        private void CalculateDeltaRef()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CalculateDeltaRef));
                return;
            }

            mp.DeltaRefAngle.X = dblMeasurementAngleNewX - dblReferenceAngleNewX - (dblMeasurementAngleOldX - dblReferenceAngleOldX);
            mp.DeltaRefAngle.Y = dblMeasurementAngleNewY - dblReferenceAngleNewY - (dblMeasurementAngleOldY - dblReferenceAngleOldY);
            mp.DeltaMeasuredAngle.X = dblMeasurementAngleNewX - dblMeasurementAngleOldX;
            mp.DeltaMeasuredAngle.Y = dblMeasurementAngleNewY - dblMeasurementAngleOldY;
            mp.DeltaReferenceAngle.X = dblReferenceAngleNewX - dblReferenceAngleOldX;
            mp.DeltaReferenceAngle.Y = dblReferenceAngleNewY - dblReferenceAngleOldY;
            SetStage(enmMoveReferenceDevicesStage.MovingReferenceCompleted);
        }

        private void SetStage(enmMoveReferenceDevicesStage stage)
        {
            this.stage = stage;
            string info = "";
            switch (stage)
            {
                case enmMoveReferenceDevicesStage.ReadyForReadingOldValues:
                    info = Translation.msg_please_dont_move_devices_press_ok_or_zapper_to_read_current_device_values;
                    break;
                case enmMoveReferenceDevicesStage.ReadingOldValues:
                    info = Translation.msg_waiting_for_stable_value;
                    cmdCancel.Enabled = false;
                    break;
                case enmMoveReferenceDevicesStage.ReadingOldValuesCompleted:
                case enmMoveReferenceDevicesStage.ReadyForReadingNewValues:
                    info = Translation.msg_current_values_were_read + "\n\r\n\r";
                    info += Translation.msg_move_reference_device_to_free_part_of_measured_surface;
                    cmdCancel.Enabled = false;
                    break;
                case enmMoveReferenceDevicesStage.ReadingNewValues:
                    info = Translation.msg_waiting_for_stable_value;
                    cmdCancel.Enabled = false;
                    break;
                case enmMoveReferenceDevicesStage.ReadingNewValuesCompleted:
                    info = Translation.msg_new_values_were_read + "\n\r\n\r";
                    info += Translation.msg_please_press_ok_or_zapper;
                    cmdCancel.Enabled = false;
                    break;
                case enmMoveReferenceDevicesStage.MovingReferenceCompleted:
                    base.CloseForm();
                    cmdCancel.Enabled = false;
                    DialogResult = DialogResult.OK;
                    break;
                case enmMoveReferenceDevicesStage.Unknown:
                    break;
            }
            lblInfo.Text = info;
        }

        protected override bool CloseForm()
        {
            if (!cmdOK.Enabled)
                return false;

            switch (stage)
            {
                case enmMoveReferenceDevicesStage.ReadyForReadingOldValues:
                    ReadOldValues();
                    return false;
                case enmMoveReferenceDevicesStage.ReadingOldValues:
                    return false;
                case enmMoveReferenceDevicesStage.ReadingOldValuesCompleted:
                    return false;
                case enmMoveReferenceDevicesStage.ReadyForReadingNewValues:
                    ReadNewValues();
                    return false;
                case enmMoveReferenceDevicesStage.ReadingNewValues:
                    return false;
                case enmMoveReferenceDevicesStage.ReadingNewValuesCompleted:
                    CalculateDeltaRef();
                    return false;
                case enmMoveReferenceDevicesStage.MovingReferenceCompleted:
                    base.CloseForm();
                    return true;
                default:
                    return true;
            }
        }

        private void OnCancel()
        {
            DialogResult = DialogResult.Cancel;
        }

        private void FMoveReferendeDevice2D_Load(object sender, EventArgs e)
        {
            Show();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMoveReferenceDevice2D));
            this.lblInfo = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            //
            // helpProvider
            //
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            //
            // lblInfo
            //
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(12, 65);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(639, 216);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "Info about the event";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // cmdOK
            //
            this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(12, 284);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(315, 37);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            //
            // lblTitle
            //
            this.lblTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(639, 54);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Info about the event";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // cmdCancel
            //
            this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_dialog_cancel_24x24;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(336, 284);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(315, 37);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            //
            // FMoveReferenceDevice2D
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(663, 327);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FMoveReferenceDevice2D";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move reference device";
            this.Load += new System.EventHandler(this.FMoveReferendeDevice2D_Load);
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.cmdOK, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.cmdCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button cmdCancel;

        private enum enmMoveReferenceDevicesStage
        {
            Unknown = 0,
            ReadyForReadingOldValues = 1,
            ReadingOldValues = 2,
            ReadingOldValuesCompleted = 3,
            ReadyForReadingNewValues = 4,
            ReadingNewValues = 5,
            ReadingNewValuesCompleted = 6,
            MovingReferenceCompleted = 7,
            RepeatReadingOldValues = 8,
            RepeatReadingNewValues = 9,
        }
    }
}
