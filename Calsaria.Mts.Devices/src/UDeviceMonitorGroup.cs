/*
 * Shows one row per measurement device, stacked at the top of a bordered panel, with a zapper
 * status label above them. SetMeasuementDevices stores the list and rebuilds the rows through
 * RedrawMeasurementDevicesMonitor. Each row is a UDeviceMonitor that is named from the device's
 * serial number and created with the group's current angle unit. Changing MeasurementUnit pushes
 * the new unit to the rows already shown, while the row height is read only when rows are rebuilt.
 * SetZapperState forwards to the label, which InitializeComponent creates and the redraw adds back
 * after clearing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    public partial class UDeviceMonitorGroup : UserControl
    {
        private List<CMeasurementDevice> objMeasurementDevices = new List<CMeasurementDevice>();
        /// <summary>
        /// Starts from the configured general setting; later changes come through MeasurementUnit.
        /// </summary>
        private AngleUnit angleUnit = Config.GeneralSettings.AngleUnit;
        /// <summary>
        /// Height given to each device row when rows are rebuilt; changing it does not resize rows
        /// already shown.
        /// </summary>
        private int intDeviceMonitroHeight = 30;
        private int intDeviceMonitorWithChartHeight = 60;
        private UZapperState objZapperState = null;

        #region Constructors       

        public UDeviceMonitorGroup()
        {
            InitializeComponent();
            // Double buffering, painting only in WM_PAINT and redrawing on resize reduce flicker
            // when rows are rebuilt or the control is resized.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            this.DoubleBuffered = true;
        }
        #endregion

        #region Internal Properties

        public AngleUnit MeasurementUnit
        {
            get
            {
                return angleUnit;
            }
            set
            {
                angleUnit = value;
                // Pushes the unit to rows already on screen; rows created later pick it up from
                // angleUnit.
                SetMeasurementUnit();                               
            }
        }

        public int DeviceMonitorHeighgt
        {
            get
            {
                return intDeviceMonitroHeight;
            }
            set
            {
                intDeviceMonitroHeight = value;
            }
        }

        public int DeviceMonitorWithChartHeight
        {
            get
            {
                return intDeviceMonitorWithChartHeight;
            }
            set
            {
                intDeviceMonitorWithChartHeight = value;
            }
        }
        #endregion

        #region Public Methods


        public void SetZapperState(bool blnZapperState)
        {
            // The label created in InitializeComponent stays referenced by the field even while it
            // is out of Controls, so this call also works with an empty device list.
            objZapperState.SetZapperState(blnZapperState);
        }

        #endregion

        #region Private Methods

        private void SetMeasurementUnit()
        {
            // With no devices there are no rows to update.
            if (objMeasurementDevices.Count == 0)
            {
                return;
            }
            foreach (Control ctrl in this.Controls)
            {
                // Exact type comparison, so the zapper label and any control derived from
                // UDeviceMonitor are skipped.
                if (ctrl.GetType() == typeof(UDeviceMonitor))
                {
                    (ctrl as UDeviceMonitor).AngleUnit = angleUnit;
                }
            }
        }


        #endregion

        #region Public Methods

        public void SetMeasuementDevices(List<CMeasurementDevice> objMeasurementDevices)
        {
            CTrace.TraceStartMethod(objMeasurementDevices);
            // The list is kept by reference, and passing true discards the old rows and builds new
            // ones.
            this.objMeasurementDevices = objMeasurementDevices;
            RedrawMeasurementDevicesMonitor(true);
            CTrace.TraceEndMethod();
        }

        private void RedrawMeasurementDevicesMonitor(bool blnClearControls)
        {
            try
            {
                if (!this.DesignMode)
                {
                    CTrace.TraceStartMethod();
                }
                // An empty list also removes the zapper label, leaving the panel blank; the
                // finally block still ends the trace.
                if (objMeasurementDevices.Count == 0)
                {
                    Controls.Clear();
                    return;
                }
                else
                {
                    if (blnClearControls)
                    {
                        // Clear removes the zapper label too, which is why it is added back at the
                        // end.
                        Controls.Clear();
                    }
                }
                SuspendLayout();
                // New rows take the group's current measurement unit.
                AngleUnit anUnit = angleUnit;
                int dockPos = objZapperState.Height + 1;
                foreach (CMeasurementDevice objMD in objMeasurementDevices)
                {
                    // On a redraw without clearing, rows are found again by name, e.g. serial "A7"
                    // gives "cht" + "A7" = "chtA7".
                    UDeviceMonitor objDeviceMonitor = blnClearControls ? new UDeviceMonitor(anUnit) 
                            : Controls["cht" + objMD.SerialNumber] as UDeviceMonitor;
                    if (blnClearControls)
                    {
                        objDeviceMonitor.MeasurementDevice = objMD;
                        objDeviceMonitor.Name = "cht" + objMD.SerialNumber;
                        objDeviceMonitor.BorderStyle = BorderStyle.FixedSingle;
                        objDeviceMonitor.Dock = DockStyle.Top;
                        objDeviceMonitor.Height = intDeviceMonitroHeight;
                  
                        Controls.Add(objDeviceMonitor);
                    }
                    dockPos += intDeviceMonitroHeight + 1;                   
                }
                if (objMeasurementDevices.Count > 0)
                {
                    // Added after the rows: WinForms docks later-added controls first, so this
                    // Dock.Top label sits above the device rows.
                    Controls.Add(objZapperState);
                    objZapperState.Height = 30;
                }
                ResumeLayout();
            }
            catch (Exception ex)
            {
                // Errors are traced and shown to the user instead of propagating to the caller.
                ErrorEventArguments e = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowErrorMessage(e);
            }
            finally
            {
                // Matches the start trace, which is also skipped in the designer.
                if (!this.DesignMode)
                {
                    CTrace.TraceEndMethod();
                }
            }
        }

        #endregion Redraw Probes

        private void UDeviceMonitor_Load(object sender, EventArgs e)
        {
        }

        private void UDeviceMonitorGroup_SizeChanged(object sender, EventArgs e)
        {
            
        }
    }
}
