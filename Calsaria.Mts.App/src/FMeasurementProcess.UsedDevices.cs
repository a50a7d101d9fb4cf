/*
 * Rebuilds the five device monitors in the processing ribbon whenever the measurement processor
 * reports a new set of devices for the current figure. The handler moves itself onto the UI
 * thread, sorts the devices and resets every panel. It then fills each slot either with a device
 * or, for certain prism, cylinder, cone, ellipse, yoke and surface table figures, with an
 * instrument error or an error-corrected reading. Afterwards it trims the shared FigureDevices
 * list to the devices that changed since the last measured step, and moves keyboard focus. The
 * focus step reads the monitors' MeasurementDevice values, so it must run after the slot loop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using static Calsaria.Mts.Measurement.Config;
using Button = System.Windows.Controls.Button;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using System.Linq;
using Calsaria.Mts.Database;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Controls = System.Windows.Controls;
using System.Windows;



namespace Calsaria.Mts.App
{
    partial class FMeasurementProcess
    {
        
        /// <summary>
        /// Receives the previous and the new device lists. The new list is reordered and then
        /// reused as FigureDevices. The previous list is read only in the last block, to find which
        /// devices differ, so the panel layout this method produces does not depend on it.
        /// </summary>
        void OnCurrentUsedMeasurementDevicesChanged(List<CFigureDevice> lstLastFigureDevices, List<CFigureDevice> lstFigureDevices)
        {
            // Device events can arrive off the UI thread. Invoke re-enters this method
            // synchronously on the UI thread, so the early return keeps the body from running
            // twice.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                OnCurrentUsedMeasurementDevicesChanged(lstLastFigureDevices, lstFigureDevices)));
                return;
            }
            // Sorting by direction, then measurement devices before reference devices within the
            // same direction, fixes which device lands in which slot. The result is stored both in
            // FigureDevices and in the local list, so the Clear further down also empties
            // FigureDevices.
            FigureDevices = lstFigureDevices = lstFigureDevices.OrderBy(fd => fd.DeviceDirection).ThenByDescending(fd => fd.IsMeasurementDevice).ToList();

            // Every panel and monitor is reset before the loop, so no panel keeps a device or
            // header from the previous figure. Each slot below sets only what it needs.
            mnuProcessing.pnlDevice001.Visibility = mnuProcessing.pnlDevice002.Visibility = mnuProcessing.pnlDevice003.Visibility =  mnuProcessing.pnlDevice004.Visibility = mnuProcessing.pnlDevice005.Visibility = System.Windows.Visibility.Hidden;
            // The focus search at the end of this method reads these MeasurementDevice values.
            // Clearing them here keeps a device left over from the previous figure from attracting
            // focus.
            mnuProcessing.monDevice001.MeasurementDevice = mnuProcessing.monDevice002.MeasurementDevice = mnuProcessing.monDevice003.MeasurementDevice = mnuProcessing.monDevice004.MeasurementDevice = mnuProcessing.monDevice005.MeasurementDevice = null;

            // The error panels are suppressed only when the error is entered manually and is still
            // 0. An automatically supplied error is shown even when it is 0.
            bool bShowInstrumentAngularError = true;
            bool bShowInstrumentParallelismError = true;
            // Example: with ManualInstrumentalAngularError on and an angular error of 0, only the
            // angular flag turns false. Slot 2 can then still show the parallelism error, but the
            // slot 3 and slot 4 branches that need both flags are skipped.
            if (GeneralSettings.ManualInstrumentalAngularError && objMeasurementProcessor.CurrentFigure.InstrumentAngularError == 0)
            {
                bShowInstrumentAngularError = false;
            }

            if (GeneralSettings.ManualInstrumentalParallelismError && objMeasurementProcessor.CurrentFigure.InstrumentParalelismError == 0)
            {
                bShowInstrumentParallelismError = false;
            }
			
			// Slot i normally shows lstFigureDevices[i]. Slots 2 to 5 can instead show an
			// instrument error, a corrected value, or the reference device. Within each slot the
			// branches are checked in order, so the first matching one wins.
			for (int i = 0; i < 5; i++)
            {
                // No slot reads what another slot chose. One device can therefore appear in two
                // slots, for example once as a raw reading in slot 1 and once with a correction in
                // slot 3 or 4.
                switch (i)
                {
                    case 0:
                        // Slot 1 has no error branches. A device marked IsHidden makes this panel
                        // Hidden, which in WPF keeps its layout space. Slots 2 to 5 instead
                        // collapse hidden devices and give that space up.
                        if (lstFigureDevices.Count > i)
                        {
                            //Montítora 1

                            mnuProcessing.pnlDevice001.Visibility = mnuProcessing.monDevice001.Visibility = (lstFigureDevices[i].IsHidden ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible);
                            // Slot 1 always shows the first sorted device. "ABS" marks a
                            // measurement device on an absolute figure.
                            mnuProcessing.monDevice001.SetMeasurementDevice(lstFigureDevices[i].Device, 0);
                            // Example: a reference device in direction Y on an absolute figure
                            // gets txt_reference_device, a space and the direction text, but no
                            // ABS suffix. The suffix needs both a measurement device and an
                            // absolute figure.
                            mnuProcessing.pnlDevice001.Header = (lstFigureDevices[i].IsMeasurementDevice ? Translation.txt_measurement_device : Translation.txt_reference_device) + " " + lstFigureDevices[i].DeviceDirection.ToString(0) + ((lstFigureDevices[i].IsMeasurementDevice && objMeasurementProcessor.CurrentFigure.IsAbsolute) ? "  ABS" : "");
                        }
                        else
                        {
                            // With no devices at all, both the panel and its monitor are
                            // collapsed, so they take no space in the ribbon.
                            mnuProcessing.pnlDevice001.Visibility = mnuProcessing.monDevice001.Visibility = System.Windows.Visibility.Collapsed;
                            mnuProcessing.monDevice001.SetMeasurementDevice(null, 0);
                        }
                        break;
                    // Slot 2 tries the parallelism error first, then the angular error, then the
                    // second sorted device. The parallelism branch needs the figure to be line L2
                    // of an absolute full prism, or an absolute double-L prism whose first
                    // unmeasured line is its last line. It also needs the first sorted device's
                    // direction, taken through Abs(), to equal Y.
                    case 1:
                        //Montitora 2
                        if (((objMeasurementProcessor.CurrentFigure.ParentFigure is { BaseFigure: enmBaseFigures.PRISM_FULL } && objMeasurementProcessor.CurrentFigure.FigureName == "L2" && objMeasurementProcessor.CurrentFigure.ParentFigure.IsAbsolute || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.PRISM_DOUBLE_L && objMeasurementProcessor.CurrentFigure.Lines.FirstOrDefault(p => !p.IsMeasured) == objMeasurementProcessor.CurrentFigure.LastLine && objMeasurementProcessor.CurrentFigure.IsAbsolute) && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y) && bShowInstrumentParallelismError)
                        {
                            mnuProcessing.pnlDevice002.Visibility = mnuProcessing.monDevice002.Visibility = System.Windows.Visibility.Visible;
                            // The monitor is given the error value itself. No device is passed to
                            // it in this branch.
                            mnuProcessing.monDevice002.SetInstrumentParallelismError(objMeasurementProcessor.CurrentFigure.InstrumentParalelismError);
                            mnuProcessing.pnlDevice002.Header = Translation.txt_parallelism_error;
                        }
                        else if (((objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CYLINDER || objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CONE || objMeasurement.SelectedFigure.FigureType == enmFigureType.ELLIPSE || ((objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.YOKE || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.SURFACE_TABLE) && objMeasurementProcessor.CurrentFigure.IsAbsolute || (objMeasurementProcessor.CurrentFigure.ParentFigure is {IsAbsolute: true} && (objMeasurementProcessor.CurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.PRISM_FULL || objMeasurementProcessor.CurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.PRISM_FULL_ESCALATED)))) && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y) && bShowInstrumentAngularError)
                        {
                            // The angular branch covers cylinders, cones and ellipses, absolute
                            // yokes and surface tables, and figures whose parent is an absolute
                            // full or escalated full prism. The ellipse test reads
                            // objMeasurement.SelectedFigure rather than the processor's current
                            // figure. For an empty list FirstOrDefault()? yields null, and null
                            // never equals Y, so neither error branch is taken without at least
                            // one device.
                            mnuProcessing.pnlDevice002.Visibility = mnuProcessing.monDevice002.Visibility = System.Windows.Visibility.Visible;
                            mnuProcessing.monDevice002.SetInstrumentAngularError(objMeasurementProcessor.CurrentFigure.InstrumentAngularError);
                            mnuProcessing.pnlDevice002.Header = Translation.txt_angular_error;
                        }
                        else if (lstFigureDevices.Count > i)
                        {
                            // With no error to show, slot 2 falls back to the second sorted
                            // device, collapsed if that device is marked hidden.
                            mnuProcessing.pnlDevice002.Visibility = mnuProcessing.monDevice002.Visibility = (lstFigureDevices[i].IsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
                            // Only this slot calls ShowSerialNumber before assigning its device.
                            mnuProcessing.monDevice002.ShowSerialNumber();
                            mnuProcessing.monDevice002.SetMeasurementDevice(lstFigureDevices[i].Device, 0);
                            mnuProcessing.pnlDevice002.Header = (lstFigureDevices[i].IsMeasurementDevice ? Translation.txt_measurement_device : Translation.txt_reference_device) + " " + lstFigureDevices[i].DeviceDirection.ToString(0) + ((lstFigureDevices[i].IsMeasurementDevice && objMeasurementProcessor.CurrentFigure.IsAbsolute) ? "  ABS" : "");
                        }
                        else
                        {
                            // Reached with fewer than two devices and no error branch.
                            mnuProcessing.pnlDevice002.Visibility = mnuProcessing.monDevice002.Visibility = System.Windows.Visibility.Collapsed;
                            mnuProcessing.monDevice002.SetMeasurementDevice(null, 0);
                        }
                        break;
                    // Slot 3 tries five branches in order: the angular error, the first device
                    // with parallelism correction, the first device with angular correction, the
                    // last device as a reference, and then the third sorted device.
                    case 2:
                        //Montitora 3
                        if ((objMeasurementProcessor.CurrentFigure.ParentFigure is { BaseFigure: enmBaseFigures.PRISM_FULL } && objMeasurementProcessor.CurrentFigure.FigureName == "L2" && objMeasurementProcessor.CurrentFigure.ParentFigure.IsAbsolute || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.PRISM_DOUBLE_L && objMeasurementProcessor.CurrentFigure.Lines.FirstOrDefault(p => !p.IsMeasured) == objMeasurementProcessor.CurrentFigure.LastLine && objMeasurementProcessor.CurrentFigure.IsAbsolute) && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y && bShowInstrumentParallelismError && bShowInstrumentAngularError)
                        {
                            // In this case slot 2 already holds the parallelism error, because its
                            // first branch uses the same prism condition. The angular error
                            // therefore goes here.
                            mnuProcessing.pnlDevice003.Visibility = mnuProcessing.monDevice003.Visibility = System.Windows.Visibility.Visible;
                            mnuProcessing.monDevice003.SetInstrumentAngularError(objMeasurementProcessor.CurrentFigure.InstrumentAngularError);
                            mnuProcessing.pnlDevice003.Header = Translation.txt_angular_error;
                        }
                        else if ((objMeasurementProcessor.CurrentFigure.ParentFigure is { BaseFigure: enmBaseFigures.PRISM_FULL } && objMeasurementProcessor.CurrentFigure.FigureName == "L2" && objMeasurementProcessor.CurrentFigure.ParentFigure.IsAbsolute || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.PRISM_DOUBLE_L && objMeasurementProcessor.CurrentFigure.Lines.FirstOrDefault(p => !p.IsMeasured) == objMeasurementProcessor.CurrentFigure.LastLine && objMeasurementProcessor.CurrentFigure.IsAbsolute) && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y && lstFigureDevices.First().Device.MeasurementDeviceType != enmMeasurementDeviceType.REFERENCE && bShowInstrumentParallelismError)
                        {
                            // First() cannot throw here. The Y test on FirstOrDefault() fails for
                            // an empty list, and && stops before First() is reached. The
                            // parallelism error is passed as the second argument, where the plain
                            // device branches pass 0.
                            mnuProcessing.pnlDevice003.Visibility = mnuProcessing.monDevice003.Visibility = System.Windows.Visibility.Visible;
                            mnuProcessing.monDevice003.SetMeasurementDevice(lstFigureDevices.First().Device, objMeasurementProcessor.CurrentFigure.InstrumentParalelismError);
                            mnuProcessing.pnlDevice003.Header = Translation.txt_value_with_parallelism_correction;
                        }
                        else if (((objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CYLINDER || objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CONE || objMeasurement.SelectedFigure.FigureType == enmFigureType.ELLIPSE || ((objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.YOKE || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.SURFACE_TABLE) && objMeasurementProcessor.CurrentFigure.IsAbsolute || (objMeasurementProcessor.CurrentFigure.ParentFigure?.IsAbsolute == true && (objMeasurementProcessor.CurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.PRISM_FULL || objMeasurementProcessor.CurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.PRISM_FULL_ESCALATED))))) && lstFigureDevices.FirstOrDefault()?.Device.MeasurementDeviceType != enmMeasurementDeviceType.REFERENCE && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y && bShowInstrumentAngularError)
                        {
                            // Example: a cylinder with devices sorted as a Y measurement device,
                            // then a Y reference device, the angular flag on, and the first
                            // device's type not REFERENCE. Slot 1 shows the measurement device and
                            // slot 2 the angular error. Slot 3 shows that device with the angular
                            // correction. Slot 4 shows the reference device through its
                            // first-reference branch. Slot 5 is collapsed because only two devices
                            // exist.
                            mnuProcessing.pnlDevice003.Visibility = mnuProcessing.monDevice003.Visibility = System.Windows.Visibility.Visible;
                            mnuProcessing.monDevice003.SetMeasurementDevice(lstFigureDevices.First().Device, objMeasurementProcessor.CurrentFigure.InstrumentAngularError);
                            mnuProcessing.pnlDevice003.Header = Translation.txt_value_with_angular_correction;
                        }
                        else if ((objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CYLINDER || objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CONE || objMeasurement.SelectedFigure.FigureType == enmFigureType.ELLIPSE || (objMeasurementProcessor.CurrentFigure.ParentFigure?.IsAbsolute == true && (objMeasurementProcessor.CurrentFigure.ParentFigure?.BaseFigure == enmBaseFigures.PRISM_FULL || objMeasurementProcessor.CurrentFigure.ParentFigure?.BaseFigure == enmBaseFigures.PRISM_FULL_ESCALATED))) && (lstFigureDevices.Count > 0 && !lstFigureDevices.Last().IsMeasurementDevice && lstFigureDevices.Last().DeviceDirection.Abs() == enmMeasurementDirection.Y) && (bShowInstrumentAngularError || bShowInstrumentParallelismError))
                        {
                            // Reached when no corrected value applies, for example on a cylinder
                            // whose angular flag is false while the parallelism flag is true. The
                            // last sorted device is shown if it is a non-measurement device in Y.
                            // The Count > 0 check keeps Last() from running on an empty list.
                            // Yokes and surface tables are not part of this branch's figure list.
                            mnuProcessing.pnlDevice003.Visibility = mnuProcessing.monDevice003.Visibility = lstFigureDevices.Last().IsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                            mnuProcessing.monDevice003.SetMeasurementDevice(lstFigureDevices.Last().Device, 0);
                            mnuProcessing.pnlDevice003.Header = Translation.txt_reference_device + " " + lstFigureDevices.Last().DeviceDirection.ToString(0);
                        }
                        else if (lstFigureDevices.Count > i)
                        {
                            // Plain fallback to the third sorted device.
                            mnuProcessing.pnlDevice003.Visibility = mnuProcessing.monDevice003.Visibility = (lstFigureDevices[i].IsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
                            mnuProcessing.monDevice003.SetMeasurementDevice(lstFigureDevices[i].Device, 0);
                            mnuProcessing.pnlDevice003.Header = (lstFigureDevices[i].IsMeasurementDevice ? Translation.txt_measurement_device : Translation.txt_reference_device) + " " + lstFigureDevices[i].DeviceDirection.ToString(0) + ((lstFigureDevices[i].IsMeasurementDevice && objMeasurementProcessor.CurrentFigure.IsAbsolute) ? "  ABS" : "");
                        }
                        else
                        {
                            mnuProcessing.pnlDevice003.Visibility = mnuProcessing.monDevice003.Visibility = System.Windows.Visibility.Collapsed;
                            mnuProcessing.monDevice003.SetMeasurementDevice(null, 0);
                        }
                        break;
                    // Slot 4 tries the fully corrected value, then the first reference device,
                    // then the last device as a reference, then the fourth sorted device.
                    case 3:
                        //Montitora 4
                        if ((objMeasurementProcessor.CurrentFigure.ParentFigure is { BaseFigure: enmBaseFigures.PRISM_FULL } && objMeasurementProcessor.CurrentFigure.ParentFigure.IsAbsolute && objMeasurementProcessor.CurrentFigure.FigureName == "L2" || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.PRISM_DOUBLE_L && objMeasurementProcessor.CurrentFigure.Lines.FirstOrDefault(p => !p.IsMeasured) == objMeasurementProcessor.CurrentFigure.LastLine && objMeasurementProcessor.CurrentFigure.IsAbsolute) && lstFigureDevices.FirstOrDefault()?.Device.MeasurementDeviceType != enmMeasurementDeviceType.REFERENCE && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y && bShowInstrumentParallelismError && bShowInstrumentAngularError)
                        {
                            // The correction passed is the sum of both errors. For example, an
                            // angular error of 2 and a parallelism error of 3 give 5. The ABS
                            // suffix here depends only on the figure being absolute, not on the
                            // device kind.
                            mnuProcessing.pnlDevice004.Visibility = mnuProcessing.monDevice004.Visibility = System.Windows.Visibility.Visible;
                            mnuProcessing.monDevice004.SetMeasurementDevice(lstFigureDevices.First().Device, objMeasurementProcessor.CurrentFigure.InstrumentAngularError + objMeasurementProcessor.CurrentFigure.InstrumentParalelismError);
                            mnuProcessing.pnlDevice004.Header = Translation.txt_with_error_correction + (objMeasurementProcessor.CurrentFigure.IsAbsolute ? " ABS" : "");
                        }
                        else if ((objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CYLINDER || objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.CONE || objMeasurement.SelectedFigure.FigureType == enmFigureType.ELLIPSE || ((objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.YOKE || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.SURFACE_TABLE) && objMeasurementProcessor.CurrentFigure.IsAbsolute || (objMeasurementProcessor.CurrentFigure.ParentFigure?.BaseFigure == enmBaseFigures.PRISM_FULL && objMeasurementProcessor.CurrentFigure.FigureName == "L2" || objMeasurementProcessor.CurrentFigure.ParentFigure?.BaseFigure == enmBaseFigures.PRISM_FULL_ESCALATED && objMeasurementProcessor.CurrentFigure.ParentFigure.IsAbsolute))) && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y && (bShowInstrumentAngularError || bShowInstrumentParallelismError))
                        {
                            // This branch shows the first reference device in sorted order, which
                            // is the one with the lowest DeviceDirection value. Here a line L2 of
                            // a full prism parent qualifies whether or not that parent is
                            // absolute.
                            var firstOrDefault = lstFigureDevices.Where(p => !p.IsMeasurementDevice).FirstOrDefault();
                            // If the list has no reference device, the slot is collapsed rather
                            // than left showing stale data.
                            if (firstOrDefault != null)
                            {
                                mnuProcessing.pnlDevice004.Visibility = mnuProcessing.monDevice004.Visibility = System.Windows.Visibility.Visible;
                                mnuProcessing.monDevice004.SetMeasurementDevice(firstOrDefault.Device, 0);
                                mnuProcessing.pnlDevice004.Header = Translation.txt_reference_device + " " + firstOrDefault.DeviceDirection.ToString(0);
                            }
                            else
                            {
                                mnuProcessing.pnlDevice004.Visibility = mnuProcessing.monDevice004.Visibility = System.Windows.Visibility.Collapsed;
                                mnuProcessing.monDevice004.SetMeasurementDevice(null, 0);
                            }
                        }
                        else if ((objMeasurementProcessor.CurrentFigure.ParentFigure?.BaseFigure == enmBaseFigures.PRISM_FULL && objMeasurementProcessor.CurrentFigure.ParentFigure.IsAbsolute || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.PRISM_DOUBLE_L && objMeasurementProcessor.CurrentFigure.IsAbsolute) && (lstFigureDevices.Count > 0 && !lstFigureDevices.Last().IsMeasurementDevice && lstFigureDevices.Last().Device.MeasurementDeviceType != enmMeasurementDeviceType.REFERENCE && lstFigureDevices.Last().DeviceDirection.Abs() == enmMeasurementDirection.Y && bShowInstrumentAngularError))
                        {
                            // Reached for example on an absolute double-L prism that is not yet on
                            // its last line, or whose parallelism flag is false. An absolute
                            // double-L prism fails both earlier branches in those cases. The last
                            // sorted device is shown if it is a non-measurement device in Y whose
                            // type is not REFERENCE. The Count > 0 check keeps Last() safe on an
                            // empty list.
                            mnuProcessing.pnlDevice004.Visibility = mnuProcessing.monDevice004.Visibility = (lstFigureDevices.Last().IsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
                            mnuProcessing.monDevice004.SetMeasurementDevice(lstFigureDevices.Last().Device, 0);
                            mnuProcessing.pnlDevice004.Header = Translation.txt_reference_device + " " + lstFigureDevices.Last().DeviceDirection.ToString(0);
                        }
                        else if (lstFigureDevices.Count > i)
                        {
                            // Plain fallback to the fourth sorted device.
                            mnuProcessing.pnlDevice004.Visibility = mnuProcessing.monDevice004.Visibility = (lstFigureDevices[i].IsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
                            mnuProcessing.monDevice004.SetMeasurementDevice(lstFigureDevices[i].Device, 0);
                            mnuProcessing.pnlDevice004.Header = (lstFigureDevices[i].IsMeasurementDevice ? Translation.txt_measurement_device : Translation.txt_reference_device) + " " + lstFigureDevices[i].DeviceDirection.ToString(0) + ((lstFigureDevices[i].IsMeasurementDevice && objMeasurementProcessor.CurrentFigure.IsAbsolute) ? "  ABS" : "");
                        }
                        else
                        {
                            mnuProcessing.pnlDevice004.Visibility = mnuProcessing.monDevice004.Visibility = System.Windows.Visibility.Collapsed;
                            mnuProcessing.monDevice004.SetMeasurementDevice(null, 0);
                        }
                        break;
                    // Slot 5 has one special branch. Its condition matches slot 4's fully
                    // corrected branch, and in that case slot 5 shows the first reference device.
                    // Otherwise it shows the fifth sorted device, or collapses.
                    case 4:
                        //Montitora 5
                        if ((objMeasurementProcessor.CurrentFigure.ParentFigure is { BaseFigure: enmBaseFigures.PRISM_FULL, IsAbsolute: true } && objMeasurementProcessor.CurrentFigure.FigureName == "L2" || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.PRISM_DOUBLE_L && objMeasurementProcessor.CurrentFigure.Lines.FirstOrDefault(p => !p.IsMeasured) == objMeasurementProcessor.CurrentFigure.LastLine && objMeasurementProcessor.CurrentFigure.IsAbsolute) && lstFigureDevices.FirstOrDefault()?.Device.MeasurementDeviceType != enmMeasurementDeviceType.REFERENCE && lstFigureDevices.FirstOrDefault()?.DeviceDirection.Abs() == enmMeasurementDirection.Y && bShowInstrumentParallelismError && bShowInstrumentAngularError)
                        {
                            var firstOrDefault = lstFigureDevices.Where(p => !p.IsMeasurementDevice).FirstOrDefault();
                            if (firstOrDefault != null)
                            {
                                mnuProcessing.pnlDevice005.Visibility = mnuProcessing.monDevice005.Visibility = System.Windows.Visibility.Visible;
                                mnuProcessing.monDevice005.SetMeasurementDevice(firstOrDefault.Device, 0);
                                mnuProcessing.pnlDevice005.Header = Translation.txt_reference_device + " " + firstOrDefault.DeviceDirection.ToString(0);
                            }
                            else
                            {
                                mnuProcessing.pnlDevice005.Visibility = mnuProcessing.monDevice005.Visibility = System.Windows.Visibility.Collapsed;
                                mnuProcessing.monDevice005.SetMeasurementDevice(null, 0);
                            }
                        }
                        else if (lstFigureDevices.Count > i)
                        {
                            mnuProcessing.pnlDevice005.Visibility = mnuProcessing.monDevice005.Visibility = (lstFigureDevices[i].IsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
                            mnuProcessing.monDevice005.SetMeasurementDevice(lstFigureDevices[i].Device, 0);
                            mnuProcessing.pnlDevice005.Header = (lstFigureDevices[i].IsMeasurementDevice ? Translation.txt_measurement_device : Translation.txt_reference_device) + " " + lstFigureDevices[i].DeviceDirection.ToString(0) + ((lstFigureDevices[i].IsMeasurementDevice && objMeasurementProcessor.CurrentFigure.IsAbsolute) ? "  ABS" : "");
                        }
                        else
                        {
                            mnuProcessing.pnlDevice005.Visibility = mnuProcessing.monDevice005.Visibility = System.Windows.Visibility.Collapsed;
                            mnuProcessing.monDevice005.SetMeasurementDevice(null, 0);
                        }
                        break;
                }
            }

            // Runs after all slots are filled, so it works on the final monitor assignments.
            if (objMeasurementProcessor.CurrentFigure != null)
            {
                var lastStep = objMeasurementProcessor.CurrentFigure.GetLastMeasuredStep();

                if (lastStep != null)
                {
                    // Each lookup takes the first device of its kind in that list's own order;
                    // only the new list was sorted above. The panels already show the full list,
                    // so the trimming below changes FigureDevices but not the monitors.
                    var lastSelectedMeasureDevice = lstLastFigureDevices.FirstOrDefault(fd => fd.IsMeasurementDevice);
                    var lastSelectedReferenceDevice = lstLastFigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice);
                    var selectedMeasureDevice = lstFigureDevices.FirstOrDefault(fd => fd.IsMeasurementDevice);
                    var selectedReferenceDevice = lstFigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice);
                    // This clears the same list instance held by FigureDevices. Afterwards
                    // FigureDevices holds only the devices that differ from the previous
                    // selection: the measurement device first, then the reference device, each
                    // only if it changed.
                    lstFigureDevices.Clear();

                    // A device counts as changed when there was no previous device of that kind,
                    // or when Device.Equals reports a different device. If no step has been
                    // measured yet, this block is skipped and the full sorted list stays in place.
                    if (selectedMeasureDevice != null && (lastSelectedMeasureDevice is null || !selectedMeasureDevice.Device.Equals(lastSelectedMeasureDevice.Device)))
                        lstFigureDevices.Add(selectedMeasureDevice);

                    // Example: a previous list of M1 and R1 and a new list of M1 and R2 leave
                    // FigureDevices holding only R2. If neither device changed, FigureDevices ends
                    // empty.
                    if (selectedReferenceDevice != null && (lastSelectedReferenceDevice is null || !selectedReferenceDevice.Device.Equals(lastSelectedReferenceDevice.Device)))
                        lstFigureDevices.Add(selectedReferenceDevice);
                }
                // Measuring with a square skips moving focus entirely.
                if (objMeasurementProcessor.CurrentFigure.WayOfMeasurement != enmWayOfMeasurement.MEASURE_WITH_SQUARE)
                {
                    // Without a TCP/IP device, keyboard focus goes to the figure layout. Otherwise
                    // it goes to the first monitor, in slot order, that holds a TCP/IP device.
                    // That monitor is found from the devices assigned in the loop above.
                    if (objMeasurementProcessor.CurrentFigure.FigureDevices.Find(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.TCP_IP) == null)
                        objFigureLayout2D.Focus();
                    else
                    {
                        // The presence test above reads CurrentFigure.FigureDevices, not the list
                        // passed in. If no monitor holds the TCP/IP device found there, none of
                        // these checks matches and focus stays where it was. SetTerminalInputFocus
                        // runs the same slot search for cross lasers.
                        if(mnuProcessing.monDevice001.MeasurementDevice is not null && mnuProcessing.monDevice001.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TCP_IP) mnuProcessing.monDevice001.Focus();
                        else if(mnuProcessing.monDevice002.MeasurementDevice is not null && mnuProcessing.monDevice002.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TCP_IP) mnuProcessing.monDevice002.Focus();
                        else if(mnuProcessing.monDevice003.MeasurementDevice is not null && mnuProcessing.monDevice003.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TCP_IP) mnuProcessing.monDevice003.Focus();
                        else if(mnuProcessing.monDevice004.MeasurementDevice is not null && mnuProcessing.monDevice004.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TCP_IP) mnuProcessing.monDevice004.Focus();
                        else if(mnuProcessing.monDevice005.MeasurementDevice is not null && mnuProcessing.monDevice005.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TCP_IP) mnuProcessing.monDevice005.Focus();
                    }
                }

            }
        }
    }
}
