/*
 * Shows the live angle of one measurement device in a WPF control, or, for a terminal-input
 * device, lets the user type the angle in. SetMeasurementDevice stores the device, configures the
 * labels for its type and starts a background thread. Every 300 ms that thread subtracts the
 * instrument error and pushes the angle and the signal strength to the UI through the Dispatcher.
 * Typed text is filtered as it is entered and written into the device's current and stable angle
 * on every change. Pressing Return raises ValueCommitted with the value converted out of the
 * display unit. The unit and its format come from Config general settings on load and refresh, and
 * the thread is stopped when the device is set to null or the control unloads.
 */
namespace Calsaria.Mts.Devices
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Calsaria.Support.Units;

    /// <summary>
    /// Interaction logic for UDeviceMonitorWPF.xaml
    /// </summary>
    public partial class UDeviceMonitorWPF : UserControl
    {
        #region Fields

        /// <summary>
        /// Read by both the UI thread and the polling thread; when it is null the polling loop does
        /// nothing but sleep.
        /// </summary>
        private CMeasurementDevice md;

        private Brush backColor;

        // Used for angle reading
        private System.Threading.Thread trdReadAngle = null;
        /// <summary>
        /// This is the initial format; OnLoad, Refresh and SetAngleUnit replace it.
        /// </summary>
        private UnitFormatSettings angleUnitFormat = new UnitFormatSettings(1,3,true);

        // Cancellation token
        private readonly System.Threading.CancellationTokenSource ct = new System.Threading.CancellationTokenSource();

        #endregion Fields

        #region Constructors

        public UDeviceMonitorWPF()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The unit used both ways: ConvertTo formats device angles for display, and ConvertFrom
        /// turns typed values into device angles.
        /// </summary>
        public AngleUnit AngleUnit { get; set; } = AngleUnit.Arcseconds;

        public bool AllowSpace { get; set; }

        public bool IsNumeric { get; set; } = true;

        public UnitFormatSettings AngleUnitFormat
        {
            get { return angleUnitFormat; }
            set { angleUnitFormat = value; }
        }

        public Brush BackColor
        {
            // Brush be defined with media lib

            get { return this.backColor; }
            // The brush is also applied to the input box, so the two keep the same background.
            set
            {
                this.backColor = value;
                this.txtTerminalInput.Background = value;
            }
        }

        public decimal DecimalValue
        {
            get
            {

                // Empty, "." and "-" map to 0. The en-US culture makes "." the decimal separator
                // whatever the system culture is, so "1.5" reads as 1.5.
                return Convert.ToDecimal(this.txtTerminalInput.Text.Trim() == "" || this.txtTerminalInput.Text.Trim() == "." || this.txtTerminalInput.Text.Trim() == "-" ? "0" : this.txtTerminalInput.Text.Trim(), new System.Globalization.CultureInfo("en-US"));

            }
        }

        public int IntValue
        {
            // The untrimmed text is parsed with the current culture, unlike DecimalValue.
            get { return int.Parse(this.txtTerminalInput.Text); }
        }

        public bool IsTextEmpty
        {
            get
            {
                return this.txtTerminalInput.Text.Trim() == "";
            }
        }

        public CMeasurementDevice MeasurementDevice
        {
            get
            {
                return this.md;
            }
            set
            {
                // Assigning through the property always uses an instrument error of 0.
                this.SetMeasurementDevice(value, 0);
            }
        }

        #endregion Properties

        #region Methods

        public void Clear()
        {
            this.txtTerminalInput.Text = "";
        }

        /// <summary>
        /// Gives the input box both keyboard focus and logical focus within this control's focus
        /// scope.
        /// </summary>
        public void Focus()
        {
            this.txtTerminalInput.Focus();
            System.Windows.Input.FocusManager.SetFocusedElement(this, this.txtTerminalInput);
        }

        public void Refresh()
        {
            AngleUnit = Config.GeneralSettings.AngleUnit;
            angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;
            this.lblAngleUnit.Content = AngleUnit.GetPostfix();
        }

        public void Reset()
        {
            this.txtTerminalInput.Clear();

            if (this.md != null)
            {
                // The attached device is reset as well as the typed text.
                md.Reset();
            }

            this.txtTerminalInput.Focus();

        }

        public void SetAngle(double dblAngle)
        {            
            try
            {
                // Invoke is synchronous, so the polling thread waits until the UI has updated. Any
                // exception from the dispatch is swallowed.
                this.Dispatcher.Invoke(() =>
                {
                    if(md == null) { return; }
                    // Note: cannot use IS operator alone with NaN! NaN is left in
                    // case something unexpected happens, so we select something
                    // predictable to show
                    if (double.IsNaN(dblAngle))
                    {
                        this.txtAngle.Content = "-.---";
                    }
                    else if (md.IsInOverrange)
                    {
                        this.txtAngle.Content = "+OVER";
                    }
                    else if (md.IsInUnderrange)
                    {
                        this.txtAngle.Content = "-OVER";
                    }
                    else
                    {
                        this.txtAngle.Content = AngleUnit.ConvertTo(dblAngle).ToString(angleUnitFormat.FormatString);
                    }
                    // The zapper indicator is visible only when a device and its DeviceManager
                    // both exist and ZapperState is true.
                    this.eliZapper.Visibility = !(this.md == null) ?  this.md.DeviceManager == null ? Visibility.Hidden : this.md.DeviceManager.ZapperState ? Visibility.Visible : Visibility.Hidden : Visibility.Hidden;
                });
            }
            catch (Exception) { }

        }

        public void SetAngleUnit(AngleUnit au, UnitFormatSettings ufs)
        {
            this.AngleUnit = au;
            angleUnitFormat = ufs;
            this.lblAngleUnit.Content = AngleUnit.GetPostfix();
        }

        public void SetInstrumentAngularError(double dblInstrumentAngularError)
        {
            // Called from another thread, the method re-invokes itself on the UI thread, so the
            // widgets are only touched there.
            if (this.Dispatcher.CheckAccess())
            {
                this.lblDeviceType.Content = Translation.txt_angular_error;
                this.vbxSerialNumber.Visibility = System.Windows.Visibility.Collapsed;
                this.vbxAngularError.Visibility = System.Windows.Visibility.Visible;
                this.imgAngularError.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/Calsaria.Mts.Devices;component/Resources/img_angular_error.png", UriKind.RelativeOrAbsolute));
                // The input grid is hidden and the angle label shown, so the error value replaces
                // both the serial number and the typed-input view.
                this.grdTerminalInput.Visibility = System.Windows.Visibility.Hidden;
                this.txtAngle.Visibility = System.Windows.Visibility.Visible;
                this.txtAngle.Content = AngleUnit.ConvertTo(dblInstrumentAngularError).ToString(angleUnitFormat.FormatString);
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.SetInstrumentAngularError(dblInstrumentAngularError);
                });
            }
        }

        /// <summary>
        /// Works like SetInstrumentAngularError, but uses the parallelism caption and the
        /// frame-error image.
        /// </summary>
        public void SetInstrumentParallelismError(double dblInstrumentParallelismError)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.lblDeviceType.Content = Translation.txt_parallelism_error;
                this.vbxSerialNumber.Visibility = System.Windows.Visibility.Collapsed;
                this.vbxAngularError.Visibility = System.Windows.Visibility.Visible;
                this.imgAngularError.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/Calsaria.Mts.Devices;component/Resources/img_frame_error.png", UriKind.RelativeOrAbsolute));
                this.grdTerminalInput.Visibility = System.Windows.Visibility.Hidden;
                this.txtAngle.Visibility = System.Windows.Visibility.Visible;
                this.txtAngle.Content = AngleUnit.ConvertTo(dblInstrumentParallelismError).ToString(angleUnitFormat.FormatString);
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.SetInstrumentParallelismError(dblInstrumentParallelismError);
                });
            }
        }

        /// <summary>
        /// The device is stored before anything else, because the polling thread started at the end
        /// reads this.md.
        /// </summary>
        public void SetMeasurementDevice(CMeasurementDevice objMeasurementDevice, double dblInstrumentError)
        {
            this.md = objMeasurementDevice;

            if (objMeasurementDevice != null)
            {
                this.lblSerialNumber.Content = objMeasurementDevice.SerialNumberWithAxis;

                if (objMeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                {
                    this.lblDeviceType.Content = Translation.txt_terminal;
                    this.lblSerialNumber.FontWeight = System.Windows.FontWeights.ExtraBlack;
                    this.txtAngle.Visibility = System.Windows.Visibility.Hidden;
                    this.grdTerminalInput.Visibility = System.Windows.Visibility.Visible;
                    // A terminal device starts with a NaN angle and no stable angle until valid
                    // text is typed.
                    objMeasurementDevice.CurrentAngle = double.NaN;
                    objMeasurementDevice.SetStableAngle(double.NaN);
                    objMeasurementDevice.HasStableAngle = false;
                }
                else
                {
                    // Only the "MinilevelNt" name is reformatted for display.
                    this.lblDeviceType.Content = objMeasurementDevice.DeviceTypeName.Replace("MinilevelNt", "Minilevel NT");
                    this.lblSerialNumber.FontWeight = System.Windows.FontWeights.Medium;
                    this.txtAngle.Visibility = System.Windows.Visibility.Visible;
                    this.grdTerminalInput.Visibility = System.Windows.Visibility.Hidden;
                }

                // The signal bar is shown only for Laser devices, which matches the early return
                // in SetSignalStrength.
                if (objMeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.Laser)
                {
                    this.pgsSignal.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.pgsSignal.Visibility = System.Windows.Visibility.Collapsed;
                }


                //Clear the current event
                objMeasurementDevice.DettachEvents(this);
                                

                // Start the timer now

                this.StartReadingAngle(dblInstrumentError);
            }
            else
            {
                // A null device stops polling and leaves the labels as they were.
                this.StopReadingAngle();
            }
        }

        public void SetSignalStrength(double dblSignalStrength)
        {

            // NaN readings and non-laser devices leave the bar unchanged.
            if (double.IsNaN(dblSignalStrength) || this.md.MeasurementDeviceType != enmMeasurementDeviceType.Laser) { return; }
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.pgsSignal.Value = dblSignalStrength;
                });
            }
            catch{}
        }

        public void ShowSerialNumber()
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.vbxSerialNumber.Visibility = System.Windows.Visibility.Visible;
                this.vbxAngularError.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.ShowSerialNumber();
                });
            }
        }

        /// <summary>
        /// Builds a vertical gradient from the bottom point (0.5, 1) to the top point (0.5, 0)
        /// using four opaque gray stops.
        /// </summary>
        private LinearGradientBrush GetDefaultBackgroundBrush()
        {
            GradientStopCollection gscDefault = new GradientStopCollection();

            gscDefault.Add(new GradientStop(Color.FromArgb(255, 110, 112, 112), 0.906));
            gscDefault.Add(new GradientStop(Color.FromArgb(255, 206, 209, 209), 0.037));
            gscDefault.Add(new GradientStop(Color.FromArgb(255, 250, 250, 250), 0.159));
            gscDefault.Add(new GradientStop(Color.FromArgb(255, 214, 215, 215), 0.425));

            LinearGradientBrush lgbDefaultBrush = new LinearGradientBrush(gscDefault, new Point(0.5, 1), new Point(0.5, 0));

            return lgbDefaultBrush;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // A lone "-" and text that is not a number are not committed, while "." commits as
            // 0 through DecimalValue.
            decimal decParsed;
            if (e.Key == Key.Return && this.txtTerminalInput.Text.Trim() != "" && this.txtTerminalInput.Text.Trim() != "-" && (this.txtTerminalInput.Text.Trim() == "." || decimal.TryParse(this.txtTerminalInput.Text.Trim(), System.Globalization.NumberStyles.Number, new System.Globalization.CultureInfo("en-US"), out decParsed)))
            {
                if (this.ValueCommitted != null)
                {
                    // The value is converted from the display unit to the device unit, and the
                    // current device is passed with it.
                    double dblAngle = this.AngleUnit.ConvertFrom((double)DecimalValue);
                    this.ValueCommitted(this, this.md, dblAngle);
                }
            }
        }

        private void OnLoad()
        {
            AngleUnit = Config.GeneralSettings.AngleUnit;
            angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;
            this.lblAngleUnit.Content = AngleUnit.GetPostfix();
        }

        private void OnPreviewTextInput(System.Windows.Controls.TextBox txtBox, TextCompositionEventArgs e)
        {
            // Blocks typing "." right after a lone "-", which the regex below would otherwise
            // accept.
            if (txtBox.Text.Trim() + e.Text == "-.")
            {
                e.Handled = true;
                return;
            }

            // Allows an optional leading minus, digits, at most one point and more digits. It is
            // tested on the text with the new characters inserted at the caret, so "12" plus "."
            // gives "12." and is accepted, while "1.2" plus "." is rejected.
            System.Text.RegularExpressions.Regex objRegex = new System.Text.RegularExpressions.Regex("^[-]{0,1}[0-9]*[.]{0,1}[0-9]*$");
            e.Handled = !objRegex.IsMatch(txtBox.Text.Insert(txtBox.SelectionStart, e.Text));
        }

        /// <summary>
        /// The instrument error arrives boxed as an object through Thread.Start. The cancellation
        /// token is checked at the top of each pass.
        /// </summary>
        private void ReadAngleThread(object dblInstrumentError)
        {            
            while (true)
            {

                if (this.ct.IsCancellationRequested)
                {
                    break;
                }

                try
                {
                    if (this.md != null)
                    {
                        if (this.md.HasError)
                        {
                            // While the device reports an error, its error text is shown in place
                            // of the angle.
                            this.Dispatcher.Invoke(() =>
                            {
                                // md is checked again here because it can become null between the
                                // outer check and the UI thread running this.
                                if (this.md != null)
                                    this.txtAngle.Content = this.md.Error;
                            });

                        }
                        else
                        {
                            // For example, a current angle of 10.0 with an instrument error of 0.5
                            // displays 9.5 before unit conversion.
                            double dblReadingAngle = this.md.CurrentAngle - ((double)dblInstrumentError);

                            // Show angle to the user
                            this.SetAngle(dblReadingAngle);

                            // Show signal strength to the user
                            this.SetSignalStrength(this.md.SignalStrength);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and the loop carries on to the next pass.
                    CTrace.TraceWarning("Read Angle thread exception!", ex);
                }

                // Gives roughly three display updates per second.
                System.Threading.Thread.Sleep(300);
            }
        }

        /// <summary>
        /// StartReadingAngle stops any earlier thread before starting a new one. The new thread is
        /// a background thread, so it does not keep the process alive.
        /// </summary>
        private void StartReadingAngle(double dblInstrumentError)
        {
            try
            {
                CTrace.TraceInformation("Starting angle reading task:" + this.md.SerialNumber);

                // Cancel the current task
                this.StopReadingAngle();

                // Start reading thread
                this.trdReadAngle = new System.Threading.Thread(this.ReadAngleThread);
                this.trdReadAngle.IsBackground = true;
                this.trdReadAngle.Start(dblInstrumentError);

            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("Angle reading task failed to start", ex);
            }
        }

        private void StopReadingAngle()
        {
            try
            {
                // Cancel angle reading task
                if (this.trdReadAngle != null)
                {
                    CTrace.TraceInformation("Aborting thread. Thread ID=" + this.trdReadAngle.ManagedThreadId);

                    // The thread is aborted and the field cleared, so a later StartReadingAngle
                    // creates a new thread.
                    this.trdReadAngle.Abort();
                    this.trdReadAngle = null;
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("Angle reading task failed to stop", ex);
            }
        }

        private void txtTerminalInput_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtTerminalInput_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.OnPreviewTextInput((TextBox)sender, e);
        }

        private void txtTerminalInput_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.md != null)
            {
                decimal decParsed;
                // Uses the same acceptance test as OnKeyDown. Valid text becomes both the current
                // and the stable angle in device units; anything else sets NaN and clears the
                // stable flag.
                if (this.txtTerminalInput.Text.Trim() != "" && this.txtTerminalInput.Text.Trim() != "-" && (this.txtTerminalInput.Text.Trim() == "." || decimal.TryParse(this.txtTerminalInput.Text.Trim(), System.Globalization.NumberStyles.Number, new System.Globalization.CultureInfo("en-US"), out decParsed)))
                {
                  

                    this.md.CurrentAngle = AngleUnit.ConvertFrom((double)DecimalValue);
                    this.md.SetStableAngle(AngleUnit.ConvertFrom((double)DecimalValue));
                    this.md.HasStableAngle = true;
                }
                else
                {
                    this.md.CurrentAngle = AngleUnit.ConvertFrom(double.NaN);
                    this.md.SetStableAngle(AngleUnit.ConvertFrom(double.NaN));
                    this.md.HasStableAngle = false;
                }
            }
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every visibility change, whether the control is shown or hidden, and moves
            // keyboard focus to the control.
            this.Focusable = true;
            Keyboard.Focus(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exceptions while reading the settings are swallowed, so the defaults stay in
                // place.
                this.OnLoad();



            }
            catch
            {
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading ends polling, so the background thread does not keep updating a control
            // that has left the tree.
            this.StopReadingAngle();
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Raised from OnKeyDown with this control, the current device and the converted angle.
        /// </summary>
        public event MeasurementDeviceValueCommittedHandler ValueCommitted;

        #endregion Events

    }
}
