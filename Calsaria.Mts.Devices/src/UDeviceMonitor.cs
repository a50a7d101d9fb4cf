/*
 * Shows one measurement device as a small panel: device type and serial number on top, the current
 * angle below, and optionally a rolling chart of angle and raw angle over time. On Load a
 * background thread starts polling the device every 300 ms, and each reading is marshalled to the
 * UI thread through SetAngle, which converts it into the display unit. SetChartData appends
 * samples and trims those older than the configured time span, then rescales the axes. For
 * terminal-input devices OnResize switches to a layout with a text box whose committed value is
 * raised through MeasurementDeviceValueCommitted. Refresh re-runs the layout and reloads the angle
 * unit and format from Config.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    public partial class UDeviceMonitor : UserControl
    {
        /// <summary>
        /// These names must match the chart area and series names set in InitializeComponent, since
        /// every chart lookup below goes through them.
        /// </summary>
        private const string C_ARE_MEASUREMENT = "areMeasurement";
        private const string C_SER_ANGLE = "serAngle";
        private const string C_SER_RAW_ANGLE = "serRawAngle";

        /// <summary>
        /// Read by OnResize and SetChartData; changing it takes effect on the next resize or
        /// Refresh, and while false no samples are added to the chart.
        /// </summary>
        private bool blnShowChart;

        /// <summary>
        /// Poll loop started in InitializeForm and aborted in OnHandleDestroyed.
        /// </summary>
        private Thread trdReadAngle;

        private AngleUnit angleUnit = AngleUnit.MicroMeterPerMeter;
        private UnitFormatSettings angleUnitFormat = new UnitFormatSettings(1, 3, true);

        private CMeasurementDevice objMeasurementDevice;

        /// <summary>
        /// Width of the chart's time window; points older than now minus this span are dropped.
        /// Replaced from Config in InitializeForm outside design mode.
        /// </summary>
        private TimeSpan tsChartTimeSpan = System.TimeSpan.FromSeconds(1.0);

        /// <summary>
        /// Raised after a terminal-input entry is committed, with this device and the entered value
        /// converted out of the display unit.
        /// </summary>
        public event MeasurementDeviceValueCommittedHandler MeasurementDeviceValueCommitted;

        #region Properties

        public CMeasurementDevice MeasurementDevice
        {
            get { return this.objMeasurementDevice; }
            set { this.SetMeasurementDevice(value); }
        }

        public AngleUnit AngleUnit
        {
            get { return this.angleUnit; }
            // Also updates the unit caption beside the terminal input box, which otherwise keeps
            // its designer text until the terminal-input layout runs.
            set
            {
                this.angleUnit = value;
                this.lblTerminalInputUnit.Text = this.AngleUnit.GetPostfix();
            }
        }

        public UnitFormatSettings AngleUnitFormat
        {
            get { return this.angleUnitFormat; }
            set { this.angleUnitFormat = value; }
        }

        public bool ShowChart
        {
            get { return this.blnShowChart; }
            set { this.blnShowChart = value; }
        }

        #endregion Properties

        #region Constructors

        public UDeviceMonitor()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.DoubleBuffered = true;


            this.InitializeComponent();
            // Being added automatically
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// The unit is stored before InitializeComponent, but no label text is refreshed here; the
        /// angle label gets its formatted zero in InitializeForm.
        /// </summary>
        public UDeviceMonitor(AngleUnit angleUnit)
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.DoubleBuffered = true;

            this.angleUnit = angleUnit;

            this.InitializeComponent();
        }

        /// <summary>
        /// SetMeasurementDevice must run after InitializeComponent because it writes to the labels
        /// and text box created there.
        /// </summary>
        public UDeviceMonitor(CMeasurementDevice objMeasurementDevice, AngleUnit angleUnit)
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.DoubleBuffered = true;

            this.angleUnit = angleUnit;

            this.InitializeComponent();
            this.SetMeasurementDevice(objMeasurementDevice);
        }

        #endregion Constructors

        #region Methods

        private void InitializeForm()
        {
            try
            {
                // Stops the designer from reading Config and from starting the poll thread.
                if (this.DesignMode == true)
                    return;

                this.tsChartTimeSpan = Config.MeasurementDeviceMonitor.ChartTimeSpan;

                this.lblDeviceType.BackColor = Config.MeasurementDeviceMonitor.DeviceTypeBackColor; this.lblDeviceType.ForeColor = Config.MeasurementDeviceMonitor.DeviceTypeForeColor;
                this.lblSerialNumber.BackColor = Config.MeasurementDeviceMonitor.SerialNumberBackColor; this.lblSerialNumber.ForeColor = Config.MeasurementDeviceMonitor.SerialNumberForeColor;
                this.lblAngle.BackColor = Config.MeasurementDeviceMonitor.AngleBackColor; this.lblAngle.ForeColor = Config.MeasurementDeviceMonitor.AngleForeColor;
                // Shows a formatted zero until the first reading arrives.
                this.lblAngle.Text = Angle.ToString(0d, this.angleUnit, this.angleUnitFormat);

                // Started from Load, by which time the window handle exists, so the
                // IsHandleCreated checks in SetAngle and SetText pass.
                this.trdReadAngle = new Thread(new ThreadStart(ReadAngleThread));
                this.trdReadAngle.Start();
            }
            catch (Exception ex)
            {
                CException.ShowErrorMessage(new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex));
            }
        }

        private void SetMeasurementDevice(CMeasurementDevice objMeasurementDevice)
        {
            // Detaches from the previous device before the field is overwritten, so this control
            // stops listening to a device it no longer shows.
            this.DettachEventHandlers();

            this.objMeasurementDevice = objMeasurementDevice;

            if (objMeasurementDevice != null)
            {
                this.lblDeviceType.Text = objMeasurementDevice.DeviceTypeName;
                this.lblSerialNumber.Text = objMeasurementDevice.SerialNumberWithAxis;

                //Ask measurement device to release events
                objMeasurementDevice.DettachEvents(this);

                // Exactly one of the two is visible: the text box for terminal-input devices, the
                // angle label for all others.
                this.txtTerminalInput.Visible = objMeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput;
                this.lblAngle.Visible = (objMeasurementDevice.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput);

                // The overridden Refresh re-runs OnResize, so the layout switches to match the new
                // device type.
                this.Refresh();
            }
        }

        /// <summary>
        /// Runs on the background thread until aborted. With no device it just sleeps; when the
        /// device reports an error the error text replaces the angle and the thread ends for good,
        /// so later readings are not shown.
        /// </summary>
        private void ReadAngleThread()
        {
            DateTime dtLastSampleTime;

            dtLastSampleTime = DateTime.Now;

            while (true)
            {
                if (this.objMeasurementDevice != null)
                {
                    if (objMeasurementDevice.HasError)
                    {
                        this.SetText(objMeasurementDevice.Error);
                        return;
                    }

                    double dblAngle = objMeasurementDevice.CurrentAngle;
                    // SetAngle marshals itself onto the UI thread through Invoke, so this thread
                    // never writes to the label directly.
                    this.SetAngle(dblAngle);
                }

                dtLastSampleTime = DateTime.Now;
                Application.DoEvents();
                Thread.Sleep(300);
            }
        }

        private void DettachEventHandlers()
        {
            if (this.objMeasurementDevice != null)
            {
                CTrace.TraceInformation("Dettaching measurement device events");
                this.objMeasurementDevice.DettachEvents(this);
                CTrace.TraceInformation("Measurement device events dettached");
            }
        }

        protected override void OnResize(EventArgs e)
        {
            try
            {
                // Terminal-input layout: the device type label fills everything above the
                // bottom-docked panel, and the panel is split into the text box on the left half
                // and the unit caption on the right. This branch returns before base.OnResize, so
                // Resize subscribers are not notified in it.
                if (this.objMeasurementDevice != null && this.objMeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                {
                    this.lblSerialNumber.Visible = false;
                    this.pnlTerminalInput.Visible = true;

                    this.lblDeviceType.Location = new Point(0, 0);
                    this.lblDeviceType.Size = new Size(this.Width, this.ClientRectangle.Height - this.pnlTerminalInput.Height);

                    // At the designer width of 300 this gives 150. Convert.ToInt16 throws for
                    // widths above about 65535, which the catch below reports.
                    int intTerminalInputTextBoxWidth = Convert.ToInt16(this.Width * 0.5);
                    this.txtTerminalInput.Location = new Point(0, 0);
                    this.txtTerminalInput.Width = intTerminalInputTextBoxWidth;
                    this.txtTerminalInput.Height = this.pnlTerminalInput.ClientRectangle.Height;

                    this.lblTerminalInputUnit.Location = new Point(intTerminalInputTextBoxWidth, this.pnlTerminalInput.ClientRectangle.Top);
                    this.lblTerminalInputUnit.Size = new Size(this.pnlTerminalInput.ClientRectangle.Width - intTerminalInputTextBoxWidth, this.pnlTerminalInput.ClientRectangle.Height);
                    this.lblTerminalInputUnit.Text = AngleUnit.GetPostfix();

                    this.txtTerminalInput.Focus();
                    return;
                }
                else
                {
                    // Three rows as percentages of the client height: 25/25/50 with the chart,
                    // 50/50/0 without. At height 93 with the chart, the rows round to 23 and 23,
                    // and the chart takes the remaining 47.
                    float fltHeightCell1Pct = this.blnShowChart == true ? 25f : 50f;
                    float fltHeightCell2Pct = this.blnShowChart == true ? 25f : 50f;
                    float fltHeightCell3Pct = this.blnShowChart == true ? 50f : 0f;

                    // Convert.ToInt32 rounds halves to even, so 46.5 becomes 46; the chart row
                    // below takes the remainder instead of this value, so no pixels are lost.
                    int intHeightCell1 = Convert.ToInt32((this.ClientRectangle.Height * fltHeightCell1Pct) / 100d);
                    int intHeightCell2 = Convert.ToInt32((this.ClientRectangle.Height * fltHeightCell2Pct) / 100d);
                    int intHeightCell3 = Convert.ToInt32((this.ClientRectangle.Height * fltHeightCell3Pct) / 100d);

                    int intWidthCell1 = Convert.ToInt32((this.ClientRectangle.Width * 50d) / 100d);
                    int intWidthCell2 = Convert.ToInt32((this.ClientRectangle.Width * 50d) / 100d);

                    this.lblDeviceType.Location = new Point(0, 0);
                    this.lblDeviceType.Size = new Size(intWidthCell1, intHeightCell1);

                    this.lblSerialNumber.Location = new Point(intWidthCell1, 0);
                    this.lblSerialNumber.Size = new Size(intWidthCell2, intHeightCell1);

                    this.lblAngle.Location = new Point(0, intHeightCell1);
                    this.lblAngle.Size = new Size(this.ClientRectangle.Width, intHeightCell2);

                    // The text box shares the angle row so it lines up with the angle label; which
                    // of the two shows is set in SetMeasurementDevice.
                    this.txtTerminalInput.Location = new Point(0, intHeightCell1);
                    this.txtTerminalInput.Size = new Size(this.ClientRectangle.Width, intHeightCell2);

                    if (this.blnShowChart == true)
                    {
                        this.chtRealTimeData.Location = new Point(0, intHeightCell1 + intHeightCell2);
                        this.chtRealTimeData.Size = new Size(this.ClientRectangle.Width, this.Height - intHeightCell1 - intHeightCell2);
                    }

                    // Lets pending layout finish before ResizeFont measures each label's new size.
                    Application.DoEvents();
                    this.ResizeFont(this.lblDeviceType);
                    this.ResizeFont(this.lblSerialNumber);
                    this.ResizeFont(this.lblAngle);

                    this.pnlTerminalInput.Visible = false;
                }

                base.OnResize(e);
            }
            catch (Exception ex) { CException.ShowErrorMessage(new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex)); }
        }

        public void SetChartData(Double dblRawAngle, Double dblAngle, DateTime dtDateTime)
        {
            // NaN samples and a hidden chart are ignored before any thread switch happens.
            if (this.blnShowChart == false || double.IsNaN(dblAngle) == true)
                return;

            // Invoke needs a live handle, so a disposed chart or one without a handle drops the
            // sample.
            if (this.chtRealTimeData.IsDisposed == true || this.chtRealTimeData.IsHandleCreated == false)
                return;

            try
            {
                // Re-enters this method on the UI thread; if Invoke fails, for instance because
                // the control is closing, the sample is dropped silently.
                if (this.chtRealTimeData.InvokeRequired == true)
                {
                    this.chtRealTimeData.Invoke(new MethodInvoker(delegate ()
                    {
                        this.SetChartData(dblRawAngle, dblAngle, dtDateTime);
                    }));
                    return;
                }
            }
            catch
            {
                return;
            }

            this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.SuspendUpdates();

            // Both values are converted into the display unit before plotting, so the Y axis is in
            // the same unit as the label.
            dblAngle = this.angleUnit.ConvertTo(dblAngle);
            dblRawAngle = this.angleUnit.ConvertTo(dblRawAngle);

            this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.AddXY(dtDateTime, dblAngle);
            this.chtRealTimeData.Series[UDeviceMonitor.C_SER_RAW_ANGLE].Points.AddXY(dtDateTime, dblRawAngle);

            try
            {
                if (this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.Count > 0)
                {
                    Double dblTimeMinValue;

                    // The cutoff is in OLE Automation days, the same scale as a DateTime X value.
                    // With a 1 s span, a point is removed once its time is more than 1 s before
                    // now.
                    dblTimeMinValue = DateTime.Now.AddMilliseconds(-1.0 * tsChartTimeSpan.TotalMilliseconds).ToOADate();

                    // Trimming can empty a series, after which Points[0] throws; the empty catch
                    // below ends trimming quietly in that case.
                    while (this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points[0].XValue < dblTimeMinValue)
                        this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.RemoveAt(0);

                    while (this.chtRealTimeData.Series[UDeviceMonitor.C_SER_RAW_ANGLE].Points[0].XValue < dblTimeMinValue)
                        this.chtRealTimeData.Series[UDeviceMonitor.C_SER_RAW_ANGLE].Points.RemoveAt(0);
                }
            }
            catch { }


            // Axes are rescaled after trimming so the visible window starts at the oldest kept
            // point.
            this.SetChartMinMaxValue();

            this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.ResumeUpdates();
            Application.DoEvents();
        }

        /// <summary>
        /// Safe to call from any thread: off the UI thread it re-invokes itself through Invoke, and
        /// every exception is swallowed so a closing control cannot break the caller.
        /// </summary>
        public void SetAngle(Double dblAngle)
        {
            if (double.IsNaN(dblAngle) || this.IsDisposed || this.Disposing || !this.IsHandleCreated)
                return;

            //Make sure to not let any exception going through
            try
            {
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.SetAngle(dblAngle);
                        }));
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                // The value is converted into the current display unit and then formatted with the
                // configured format string.
                this.lblAngle.Text = this.angleUnit.ConvertTo(dblAngle).ToString(this.angleUnitFormat.FormatString);
                Application.DoEvents();
            }
            catch (Exception)
            { }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Same threading and exception rules as SetAngle, but writes raw text into the angle
        /// label; a null text is ignored.
        /// </summary>
        private void SetText(String strText)
        {
            if (strText == null || this.IsDisposed || this.Disposing || !this.IsHandleCreated)
                return;

            //Make sure to not let any exception going through
            try
            {
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.SetText(strText);
                        }));
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                this.lblAngle.Text = strText;
                Application.DoEvents();
            }
            catch (Exception)
            { }
            finally
            {
                Application.DoEvents();
            }
        }

        private void SetChartMinMaxValue()
        {
            // In auto mode the Y range follows the raw-angle series' minimum and maximum. When all
            // values are equal, min is not less than max, so the previous range stays instead of
            // collapsing to zero height.
            if (Config.MeasurementDeviceMonitor.IsChartMinMaxYAutoValue == true)
            {
                if (this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.Count > 0)
                {
                    Double dblMinAngle = chtRealTimeData.Series[C_SER_RAW_ANGLE].Points.Min(delegate (System.Windows.Forms.DataVisualization.Charting.DataPoint p) { return p.YValues[0]; });
                    Double dblMaxAngle = chtRealTimeData.Series[C_SER_RAW_ANGLE].Points.Max(delegate (System.Windows.Forms.DataVisualization.Charting.DataPoint p) { return p.YValues[0]; });

                    if (dblMinAngle < dblMaxAngle)
                    {
                        this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisY.Minimum = dblMinAngle;
                        this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisY.Maximum = dblMaxAngle;
                    }
                }
            }
            else
            {
                this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisY.Minimum = Config.MeasurementDeviceMonitor.ChartMinValueYAxis;
                this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisY.Maximum = Config.MeasurementDeviceMonitor.ChartMaxValueYAxis;
            }

            // X spans exactly one time window from the oldest kept point; TotalDays matches the
            // OLE Automation day scale, so 1 s adds about 0.0000116.
            if (this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points.Count > 0)
            {
                this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisX.Minimum = this.chtRealTimeData.Series[UDeviceMonitor.C_SER_ANGLE].Points[0].XValue;
                this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisX.Maximum = this.chtRealTimeData.ChartAreas[UDeviceMonitor.C_ARE_MEASUREMENT].AxisX.Minimum + this.tsChartTimeSpan.TotalDays;
            }
        }

        private void ResizeFont(Control control)
        {
            try
            {
                // CMts.FindFontSize picks a font for the text at the control's current size, so
                // this must run after the control has been sized.
                control.Font = CMts.FindFontSize(control.Text, control.Size, control.Font);
                control.Refresh();
            }
            catch (Exception ex) { CException.ShowErrorMessage(new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex)); }
        }

        /// <summary>
        /// Order matters: base.Refresh repaints, OnResize redoes the layout and label fonts, then
        /// the unit and format are reloaded from Config and the angle font is fitted again for the
        /// next text.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            this.OnResize(EventArgs.Empty);

            this.angleUnit = Config.GeneralSettings.AngleUnit;
            this.angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;

            this.ResizeFont(this.lblAngle);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Aborts the poll thread once the window is gone, so readings stop before the control
            // is fully disposed.
            if (this.trdReadAngle != null)
            {
                this.trdReadAngle.Abort();
                this.trdReadAngle = null;
            }

            base.OnHandleDestroyed(e);
        }

        private void OnTerminalInputValueCommitted()
        {
            // The box stays disabled while subscribers handle the value, which blocks a second
            // entry during that handling.
            this.txtTerminalInput.Enabled = false;

            // The typed value is in the display unit; ConvertFrom turns it back before it is
            // passed to subscribers.
            Double dblAngle = this.AngleUnit.ConvertFrom((Double)this.txtTerminalInput.DecimalValue);

            if (MeasurementDeviceValueCommitted != null) this.MeasurementDeviceValueCommitted(this, this.objMeasurementDevice, dblAngle);

            this.txtTerminalInput.Enabled = true;
            this.txtTerminalInput.ResetText();
            this.txtTerminalInput.Focus();
        }

        /// <summary>
        /// Clears the entry, resets the device if one is set, and returns focus to the inner input
        /// box.
        /// </summary>
        public void Reset()
        {
            this.txtTerminalInput.Clear();

            if (this.objMeasurementDevice != null)
                this.objMeasurementDevice.Reset();

            this.txtTerminalInput.txtTerminalInput.Focus();
        }

        /// <summary>
        /// Focus goes to the inner txtTerminalInput of the terminal input box rather than to this
        /// control.
        /// </summary>
        public void Focus() { this.txtTerminalInput.txtTerminalInput.Focus(); }

        #endregion Methods

        #region UI Events

        private void UDeviceMonitor_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
        }

        /// <summary>
        /// One sample updates both the label and the chart; each call marshals itself onto the UI
        /// thread.
        /// </summary>
        private void objMeasurementDevice_NewMeasuredData(object sender, SMeasuredDataEventArgs e)
        {
            this.SetAngle(e.Angle);
            this.SetChartData(e.RawAngle, e.Angle, e.DateTime);

            Application.DoEvents();
        }

        private void lblDeviceType_Click(object sender, EventArgs e)
        {
        }

        private void txtTerminalInput_ValueCommitted(object sender, EventArgs e)
        {
            this.OnTerminalInputValueCommitted();
        }

        private void lblSerialNumber_Click(object sender, EventArgs e)
        {
        }

        #endregion UI Events
    }
}
