/*
 * Fills the measured-value grids for the X, Y, Z, D and laser directions from the current figure's
 * measured steps, and formats their angle and slope cells in the units chosen in the processing
 * menu. ShowMeasurementValues binds lists of CStep as grid data sources, and OnCellFormatting
 * reads each row's bound CStep back; a Tag of true, set only on the laser grid, switches
 * formatting to the line's yaw direction. OnTerminalInputCommitted stores an entered angle on its
 * device, then either advances the measurement or focuses the next device monitor still lacking a
 * stable angle. Unit and format changes write static CMeasurement settings and refresh the grids
 * and the five device monitors.
 */
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementProcess : FormMtsApp
    {
        #region Private Functions
        /// <summary>
        /// shows added measurement values to XYZ datagridviews
        /// </summary>
        private void ShowMeasurementValues()
        {
            // The current figure is shown unless it is a child whose non-connection siblings all
            // share its figure type, in which case the parent is shown instead; for example, a
            // parent with three non-connection children all of type Ring yields the parent, but if
            // one child differs the current figure is used.
            CFigure Childfigure = !objMeasurementProcessor.CurrentFigure.IsChildFigure 
                                    || objMeasurementProcessor.CurrentFigure.ParentFigure.ChildFigures.Where(p => !p.IsConnectionFigure && p.FigureType == objMeasurementProcessor.CurrentFigure.FigureType).Count() != objMeasurementProcessor.CurrentFigure.ParentFigure.ChildFigures.Where(p => !p.IsConnectionFigure).Count()
                                        ? objMeasurementProcessor.CurrentFigure
                                        : objMeasurementProcessor.CurrentFigure.ParentFigure;



            // Cross measuring lines are left out of the X and Y grids only; the Z and D queries
            // below do not filter them.
            List<CLine> XMeasurements = Childfigure.Lines.FindAll(delegate (CLine l) { return l.DeviceDirection.Abs() == enmMeasurementDirection.X && !l.IsCrossMeasuringLine; });
            // Only steps flagged IsMeasured reach any grid.
            List<CStep> XSteps = XMeasurements.SelectMany(step => step.Steps).ToList().FindAll(s => s.IsMeasured);
            List<CLine> YMeasurements = Childfigure.Lines.FindAll(delegate (CLine l) { return l.DeviceDirection.Abs() == enmMeasurementDirection.Y && !l.IsCrossMeasuringLine; });
            List<CStep> YSteps = YMeasurements.SelectMany(step => step.Steps).ToList().FindAll(s => s.IsMeasured);
            
            // For ring figures the steps are ordered by descending line number and the Clone
            // results are renumbered modulo 360, so step 370 shows as 10 and step 360 as 0.
            if (Childfigure.FigureType == enmFigureType.Ring)
            {
                XSteps = XSteps.OrderByDescending(p => p.ParentLine.LineNumber).Select(p => (CStep)p.Clone()).ToList();
                foreach (CStep step in XSteps)
                    step.StepNumber = Convert.ToInt16((step.StepNumber % 360));

                YSteps = YSteps.OrderByDescending(p => p.ParentLine.LineNumber).Select(p => (CStep)p.Clone()).ToList();
                foreach (CStep step in YSteps)
                    step.StepNumber = Convert.ToInt16((step.StepNumber % 360));
            }
            else
            {
                // Other figures list steps by descending figure number, then descending step
                // number.
                XSteps = XSteps.OrderByDescending(step => step.ParentLine.ParentFigure.FigureNumber).ThenByDescending(step => step.StepNumber).ToList();
                YSteps = YSteps.OrderByDescending(step => step.ParentLine.ParentFigure.FigureNumber).ThenByDescending(step => step.StepNumber).ToList();
            }



            List<CLine> ZMeasurements = Childfigure.Lines.FindAll(delegate (CLine l) { return l.DeviceDirection.Abs() == enmMeasurementDirection.Z; });
            // Z and D steps use the same ordering with no ring case.
            List<CStep> ZSteps = ZMeasurements.SelectMany(step => step.Steps).ToList().FindAll(s => s.IsMeasured).OrderByDescending(step => step.ParentLine.ParentFigure.FigureNumber).ThenByDescending(step => step.StepNumber).ToList();

            List<CLine> DMeasurements = Childfigure.Lines.FindAll(delegate (CLine l) { return l.DeviceDirection.Abs() == enmMeasurementDirection.D; });
            List<CStep> DSteps = DMeasurements.SelectMany(step => step.Steps).ToList().FindAll(s => s.IsMeasured).OrderByDescending(step => step.ParentLine.ParentFigure.FigureNumber).ThenByDescending(step => step.StepNumber).ToList();

            // The laser grid takes every line whose yaw direction differs from the enum default,
            // whatever its device direction, so a step can appear both here and in an axis grid.
            List<CLine> LaserMeasurements = Childfigure.Lines.FindAll(delegate (CLine l) { return l.InclinationDirectionYaw != default(enmMeasurementDirection); });
            List<CStep> LaserSteps = LaserMeasurements.SelectMany(step => step.Steps).ToList().FindAll(s => s.IsMeasured).OrderByDescending(step => step.ParentLine.ParentFigure.FigureNumber).ThenByDescending(step => step.StepNumber).ToList();

            grdMeasuredValuesX.DataSource = XSteps;
            grdMeasuredValuesY.DataSource = YSteps;
            grdMeasuredValuesZ.DataSource = ZSteps;
            grdMeasuredValuesD.DataSource = DSteps;
            grdMeasuredValuesLaser.DataSource = LaserSteps;
            // Marks this grid so OnCellFormatting uses the line's yaw direction instead of the
            // step's own inclination direction.
            grdMeasuredValuesLaser.Tag = true;

        }

        /// <summary>
        /// This function converts plain values to value with format.
        /// Needed for converting angle values in grid.
        /// </summary>
        private void OnCellFormatting(System.Windows.Forms.DataGridView sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // Any exception while formatting is traced and shown instead of leaving the grid
            // event.
            try
            {
                DataGridViewMts dgv = (DataGridViewMts)sender;
                // A null Tag counts as false, so grids without the marker use the step's
                // inclination direction.
                bool blnShowYawAngle = dgv.Tag != null && (bool)dgv.Tag;

                if (e.ColumnIndex == colInclinationX.Index || e.ColumnIndex == colInclinationY.Index ||
                    e.ColumnIndex == colInclinationZ.Index || e.ColumnIndex == colInclinationD.Index ||
                    e.ColumnIndex == colInclinationLaser.Index)
                {
                    // The unit comes from the selected combo item's ValueMember; the format falls
                    // back to UnitFormatSettings(1, 2) when nothing is selected.
                    AngleUnit Unit = (AngleUnit)((CComboDisplayValueItem)mnuProcessing.cboAngleUnit.SelectedValue).ValueMember;
                    UnitFormatSettings UnitFormat = mnuProcessing.cboAngleUnitFormat.SelectedValue != null ? (UnitFormatSettings)mnuProcessing.cboAngleUnitFormat.SelectedValue : new UnitFormatSettings(1, 2);

                    var step = ((CStep)dgv.Rows[e.RowIndex].DataBoundItem);
                    // Picks the first step angle whose inclination direction matches the yaw
                    // direction on the laser grid, or the step's own direction on the other grids.
                    var angle = step.StepAngles.FirstOrDefault(s => blnShowYawAngle ? (s.InclinationDirection == step.ParentLine.InclinationDirectionYaw) : (s.InclinationDirection == step.InclinationDirection));
                    double value = angle.Angle;


                    // The stored angle is converted into the selected unit and replaces the bound
                    // cell value as text.
                    e.Value = Unit.ConvertTo(value).ToString(UnitFormat.FormatString);
                    e.FormattingApplied = true;
                }


                // Slope cells hold a CPoint3D; one component is shown, chosen by inclination
                // direction, where an inverse direction selects the same component, e.g. Y_inv
                // shows point.Y, and any other direction shows 0.0.
                if (e.ColumnIndex == colSlopeX.Index || e.ColumnIndex == colSlopeY.Index || e.ColumnIndex == colSlopeZ.Index || e.ColumnIndex == colSlopeD.Index || e.ColumnIndex == colSlopeLaser.Index)
                {
                    LengthUnit Unit = Measurement.Config.GeneralSettings.AssessmentUnit;
                    CStep step = (CStep)sender.Rows[e.RowIndex].DataBoundItem;
                    CPoint3D point = (CPoint3D)e.Value;

                    enmMeasurementDirection inclinationDirection = blnShowYawAngle ? step.ParentLine.InclinationDirectionYaw : step.InclinationDirection;

                    double value = 0.0;

                    switch (inclinationDirection)
                    {
                        case enmMeasurementDirection.X:
                        case enmMeasurementDirection.X_inv:
                            value = point.X;
                            break;
                        case enmMeasurementDirection.Y:
                        case enmMeasurementDirection.Y_inv:
                            value = point.Y;
                            break;
                        case enmMeasurementDirection.Z:
                        case enmMeasurementDirection.Z_inv:
                            value = point.Z;
                            break;
                    }

                    // Slope text reuses the angle format setting and its same fallback rather than
                    // a separate length format.
                    UnitFormatSettings UnitFormat = mnuProcessing.cboAngleUnitFormat.SelectedValue != null ? (UnitFormatSettings)mnuProcessing.cboAngleUnitFormat.SelectedValue : new UnitFormatSettings(1, 2);

                    // The component is taken as meters and converted into the configured
                    // assessment length unit.
                    e.Value = Unit.FromMeters(value).ToString(UnitFormat.FormatString);

                    e.FormattingApplied = true;
                }


            }
            catch (Exception ex)
            {
                // GetCurrentMethod identifies this handler in the traced error.
                ErrorEventArguments e2 = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e2);
                CException.ShowException(e2);
            }
        }

        /// <summary>
        /// event is executed when Enter,Return or Back key is pressed.
        /// </summary>
        /// <param name="dblMeasuredAngle">degree value from device</param>
        private void OnTerminalInputCommitted(CMeasurementDevice md, double dblMeasuredAngle)
        {
            CTrace.TraceStartMethod();
            // Without a current step the input is ignored and the device's stable angle is not
            // stored.
            if (objMeasurementProcessor.CurrentStep == null)
                return;


            // In simultaneous axis mode, when the committing device is the one assigned to the
            // multi-axis step, the angle is also written to the matching step angle, negated when
            // the measurement direction equals DeviceDirection.Inv() and the device direction is
            // not None.
            var mst = objMeasurementProcessor.CurrentFigure.GetMultiAxisStep(objMeasurementProcessor.CurrentStep);
            if (mst != null && objMeasurementProcessor.CurrentFigure.AxisMeasurementMode == enmAxisMeasurementMode.Simultaneous)
            {
                CFigureDevice fig = objMeasurementProcessor.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(mst);
                if (md.Equals(fig?.Device))
                {
                    var sta = CStepAngle.GetStepAngle(mst.StepAngles, fig.DeviceDirection, fig.InclinationDirection);
                    if (sta != null) sta.MeasuredAngle = dblMeasuredAngle * (mst.MeasurementDirection != mst.DeviceDirection.Inv() || mst.DeviceDirection == enmMeasurementDirection.None ? 1 : -1);
                }
            }
            // The device's stable angle is set in every case past the null check, whether or not
            // the multi-axis branch ran.
            md.SetStableAngle(dblMeasuredAngle);
            md.HasStableAngle = true;

            var currentDevices = objMeasurementProcessor.CurrentFigure.FigureDevices.CurrentDevices;
            // Hidden virtual devices get 0 and are marked stable so they never hold up the
            // all-stable checks below.
            foreach (var hiddenDevice in currentDevices.Where(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.Virtual && p.IsHidden))
            {
                hiddenDevice.Device.SetStableAngle(0);
                hiddenDevice.Device.HasStableAngle = true;
            }

            // These five monitors are searched to find which one to focus next.
            var deviceMonitors = new List<UDeviceMonitorWPF>() { mnuProcessing.monDevice001, mnuProcessing.monDevice002, mnuProcessing.monDevice003, mnuProcessing.monDevice004, mnuProcessing.monDevice005 };


            // Active and passive methods only wait for virtual devices; the plane method waits for
            // all current devices.
            if (objMeasurementProcessor.CurrentFigure.WayOfMeasurement != enmWayOfMeasurement.PlaneError) //Active or Passive Method
            {


                switch (objMeasurement.MeasurementState)
                {
                    case enmMeasurementState.MeasureStep:
                        // MeasureStep runs once every virtual device has a stable angle; otherwise
                        // focus moves to the first missing device ordered by device direction
                        // ascending, then inclination direction descending.
                        if (currentDevices.Where(fd => fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.Virtual).ToList().FindAll(fd => fd.Device.HasStableAngle == false).Count == 0)
                        {
                            objMeasurementProcessor.MeasureStep();
                        }
                        else
                        {
                            var fd_order = currentDevices.FindAll(fd => fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.Virtual && fd.Device.HasStableAngle == false).OrderBy(fd => fd.DeviceDirection).ThenByDescending(fd => fd.InclinationDirection).ToList();
                            var fdNext = fd_order.First();
                            var devNext = deviceMonitors.FirstOrDefault(dm => fdNext.Device.Equals(dm.MeasurementDevice));
                            if (devNext != null) devNext.Focus();
                        }
                        // Remembering the state makes CommitStep need two consecutive inputs: the
                        // first input seen in the CommitStep state only records it, and the next
                        // one commits, provided the measurement is not completed.
                        previousMeasurementState = enmMeasurementState.MeasureStep;
                        break;
                    case enmMeasurementState.CommitStep:
                        if (!objMeasurement.IsCompleted && previousMeasurementState == enmMeasurementState.CommitStep)
                            objMeasurementProcessor.CommitStep();
                        previousMeasurementState = enmMeasurementState.CommitStep;
                        break;
                }
            }
            else //Plane method
            {
                // After measuring, all stable flags are cleared and the monitors reset so the next
                // step collects fresh values, with focus on the first monitor that has a device.
                if (currentDevices.FindAll(fd => fd.Device.HasStableAngle == false).Count == 0)
                {
                    objMeasurementProcessor.MeasureStep();
                    foreach (var fd in currentDevices)
                        fd.Device.HasStableAngle = false;
                    foreach (var dm in deviceMonitors)
                        dm.Reset();

                    var devNext = deviceMonitors.FirstOrDefault(dm => dm.MeasurementDevice != null);
                    if (devNext != null) devNext.Focus();
                }
                else
                {
                    //Scan for Device that needs a value and set focus to it 
                    var fd_order = currentDevices.FindAll(fd => fd.Device.HasStableAngle == false).OrderBy(fd => fd.DeviceDirection).ThenByDescending(fd => fd.InclinationDirection).ToList();
                    // The list is not empty here, because this branch runs only when some device
                    // still lacks a stable angle.
                    var fdNext = fd_order.First();
                    var devNext = deviceMonitors.FirstOrDefault(dm => fdNext.Device.Equals(dm.MeasurementDevice));
                    if (devNext != null) devNext.Focus();
                }
            }

            CTrace.TraceEndMethod();
        }

        private void OnAngleUnitChanged()
        {
            // Changes arriving before the form handle exists are ignored.
            if (!IsHandleCreated)
                return;
            if (mnuProcessing.cboAngleUnit.SelectedValue != null)
            {
                AngleUnit Unit = (AngleUnit)((CComboDisplayValueItem)mnuProcessing.cboAngleUnit.SelectedValue).ValueMember;
                // The unit is stored on CMeasurement statically, so it is shared beyond this form.
                CMeasurement.AngleUnit = Unit;
                InitAngleUnitControls();
            }
        }

        private void OnAngleUnitFormatChanged()
        {
            // Unlike the unit handler, this one does not check for a created handle.
            if (mnuProcessing.cboAngleUnitFormat.SelectedValue != null)
            {
                CMeasurement.AngleUnitFormat = (UnitFormatSettings)mnuProcessing.cboAngleUnitFormat.SelectedValue;
                InitAngleUnitControls();
            }
        }

        private void InitAngleUnitControls()
        {
            // The X, Y and Z grids are invalidated so their cells are formatted again with the new
            // unit, and each monitor receives the same unit and format.
            InitDataGrid();
            grdMeasuredValuesX.Invalidate();
            grdMeasuredValuesY.Invalidate();
            grdMeasuredValuesZ.Invalidate();
            mnuProcessing.monDevice001.SetAngleUnit(CMeasurement.AngleUnit, CMeasurement.AngleUnitFormat);
            mnuProcessing.monDevice002.SetAngleUnit(CMeasurement.AngleUnit, CMeasurement.AngleUnitFormat);
            mnuProcessing.monDevice003.SetAngleUnit(CMeasurement.AngleUnit, CMeasurement.AngleUnitFormat);
            mnuProcessing.monDevice004.SetAngleUnit(CMeasurement.AngleUnit, CMeasurement.AngleUnitFormat);
            mnuProcessing.monDevice005.SetAngleUnit(CMeasurement.AngleUnit, CMeasurement.AngleUnitFormat);
        }


        #endregion
    }
}
