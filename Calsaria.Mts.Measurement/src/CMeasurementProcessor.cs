/*
 * Runs an interactive measurement over the figures, lines and steps of a CMeasurement, keeping the
 * current figure, line and step as a cursor that the public methods move. StartMeasurement clears
 * earlier error results, connects the devices on a BackgroundWorker while the UI thread polls a
 * flag, then calls MoveToNextStep to select the first unmeasured step. MeasureStep waits for
 * stable device values and reads them; CommitStep marks the step and its partner steps measured
 * and advances; MoveToPreviousStep reopens earlier steps. CancelMeasurement and ConfirmMeasurement
 * stop sampling the same way and disconnect the devices, and the stages are reported to the UI
 * through events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement.Properties;
using Calsaria.WyBus;

namespace Calsaria.Mts.Measurement
{
    public partial class CMeasurementProcessor
    {
        #region Constructor

        /// <summary>
        /// Only stores the measurement. No devices are touched and no events are hooked until
        /// StartMeasurement runs, so the cursor fields stay null until then.
        /// </summary>
        public CMeasurementProcessor(CMeasurement objMeasurement)
        {
            this.objMeasurement = objMeasurement;
        }

        #endregion

        #region Variablendeklaration

        private readonly object objLock = new();
        /// <summary>
        /// One player is reused for the angle-read and angle-committed sounds by swapping its
        /// Stream. Dispose releases it and sets the field to null.
        /// </summary>
        private SoundPlayer objSoundPlayer = new();

        private CMeasurement objMeasurement;

        /// <summary>
        /// Set by SwapReference from the result of the 2D reference dialog: true only when that
        /// dialog closed with OK, false after any other result.
        /// </summary>
        private bool blnReferenceDevicesSwapped;
        /// <summary>
        /// Handshake flags between the UI thread and the worker threads. bw_StartSampling stores
        /// the StartSampling result in bStartSampling and sets bStartSamplingComplete in its
        /// finally block. StartMeasurement sets bStartSamplingCancelled when the user cancels the
        /// info window, and its polling loop ends as soon as either the complete flag or the
        /// cancelled flag is true.
        /// </summary>
        private bool bStartSamplingComplete;
        private bool bStartSampling;
        private bool bStartSamplingCancelled;
        /// <summary>
        /// Reset to false before a stop worker starts and set to true in bw_StopSampling's finally
        /// block. CancelMeasurement and ConfirmMeasurement spin on it until it turns true or the
        /// user cancels.
        /// </summary>
        private bool bStopSampling;
        /// <summary>
        /// Set to true by SetInstrumentAngularError when its dialog returns Cancel; the public
        /// property lets callers read and reset it.
        /// </summary>
        private bool blnIsMeasurementCancelled;

        /// <summary>
        /// Measurement cursor. MoveToNextStep and MoveToPreviousStep move these fields together.
        /// They are null before the first MoveToNextStep, after the run completes and after
        /// CancelMeasurement, and MeasureStep and MoveToPreviousStep test figCurrentFigure for null
        /// to find out whether a figure is in progress.
        /// </summary>
        private CFigure figCurrentFigure;
        private CLine lnCurrentLine;
        private CStep stpCurrentStep;
        /// <summary>
        /// Used for the beam-type and parallel figure types listed in MoveToNextStep and
        /// MoveToPreviousStep. It holds the step selected last, so the next move can tell whether
        /// the measurement direction changed and the device display must be refreshed.
        /// </summary>
        private CStep stpLastMeasuredStep;
        private CStep stpPreviousStep;

        private List<CFigureDevice> lstLastUsedDevices = new();

        private CPoint3D ptDeltaRefAngle = new(0.0, 0.0, 0.0);
        private CPoint3D ptDeltaMeasuredAngle = new(0.0, 0.0, 0.0);
        private CPoint3D ptDeltaReferenceAngle = new(0.0, 0.0, 0.0);

        #endregion

        #region Properties

        public CMeasurement Measurement
        {
            get { return objMeasurement; }
        }

        public CFigure CurrentFigure
        {
            get { return figCurrentFigure; }
        }

        public CLine CurrentLine
        {
            get { return lnCurrentLine; }
        }

        public CStep CurrentStep
        {
            get { return stpCurrentStep; }
        }

        public CStep LastMeasuredStep
        {
            get { return stpLastMeasuredStep; }
        }

        public CPoint3D DeltaRefAngle
        {
            get { return ptDeltaRefAngle; }
        }

        public CPoint3D DeltaMeasuredAngle
        {
            get { return ptDeltaMeasuredAngle; }
        }

        public CPoint3D DeltaReferenceAngle
        {
            get { return ptDeltaReferenceAngle; }
        }

        public bool ReferenceDevicesSwapped
        {
            get { return blnReferenceDevicesSwapped; }
        }

        /// <summary>
        /// Resolved on every read from the current figure's devices for the current step, so it
        /// follows device swaps. It needs an active figure: reading it while figCurrentFigure is
        /// null throws a NullReferenceException.
        /// </summary>
        public CMeasurementDevice MeasurementDevice
        {
            get { return figCurrentFigure.FigureDevices.GetMeasurementDevice(stpCurrentStep); }
        }

        public CMeasurementDevice ReferenceDevice
        {
            get { return figCurrentFigure.FigureDevices.GetReferenceDevice(stpCurrentStep); }
        }

        public bool IsMeasurementCancelled
        {
            get { return blnIsMeasurementCancelled; }
            set { blnIsMeasurementCancelled = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// These events are raised through the On… methods at the end of the class, which skip the
        /// call when nobody is subscribed.
        /// </summary>
        public event MeasurementEventHandler MeasurementStarting;
        public event MeasurementStepStateChangedHandler MeasurementStepStateChanged;
        public event MeasurementEventHandler MeasurementCanceled;
        public event MeasurementDeviceChangedHandler MeasurementDeviceChanged;
        public event FigureDevicesRotatedHandler MeasurementDeviceDirectionChanged;
        public event ReversalMeasurementStateChangedHandler ReversalMeasurementStateChanged;
        public event EventHandler RepaintLayoutControls;
        public event FigureEventHandler CurrentMeasuringFigureChanged;
        public event LineEventHandler CurrentMeasuringLineChanged;
        public event InstrumentAngularErrorHandler InstrumentAngularErrorChanged;
        public event FigureDevicesChangedHandler CurrentUsedMeasurementDevicesChanged;
        public event PerformUserActionHandler PerformUserAction;
        public event ZapperStateChangedHandler ZapperStateChanged;
        public event LaserErrorHandler LaserError;
        public event ScatterLimitChangedHandler ScatterLimitChanged;

        #endregion

        /// <summary>
        /// Waits until each device of the step has a stable value or its wait has timed out. The
        /// devices show no failure messages here; the caller reads their StableValueState.
        /// </summary>
        public void WaitForStableValue(List<CFigureDevice> lstFigureDevices)
        {
            // Distinct makes a device shared by several figure devices wait only once, and figure
            // devices without a device are skipped. The devices wait one after another, so the
            // total wait is the sum of their waits.
            foreach (CMeasurementDevice device in lstFigureDevices.Select(fd => fd.Device).Where(d => d != null).Distinct())
                device.WaitUntilValueIsStable(true, false);
        }

        #region Messung starten

        /// <summary>
        /// Prepares and starts a run and returns whether the first step could be selected. It
        /// resets the results, connects the devices, and only then hooks the zapper event and calls
        /// MoveToNextStep. It returns false when connecting fails, when the user cancels the info
        /// window, or when an exception occurs; in those cases the info window is closed before
        /// returning.
        /// </summary>
        public bool StartMeasurement()
        {
            // The info window is shown modelessly, so the connection loop below can keep pumping
            // messages and read its IsCanceled flag.
            FInfo frmInfo = new(Translation.txt_starting_measurement, true);
            frmInfo.Show();
            frmInfo.Refresh();
            try
            {
                // Clears the results of any previous run on every top-level figure: the angular
                // and parallelism error flags, their standard deviations, and fresh 6×6
                // height-difference arrays. Nothing from an earlier run is reused.
                foreach (CFigure f in objMeasurement.Figures)
                {
                    f.SetDeviceRotationFlags();
                    f.IsInstrumentAngularErrorSet = false;
                    f.IsInstrumentParalelismErrorSet = false;
                    f.StandardDeviationParallelismError = f.StandardDeviationAngularError = 0.0;
                    f.StandardDeviationHeightDifferenceArray = new double[6,6];
                    f.IsStandardDeviationParallelismErrorCalculated = f.IsStandardDeviationAngularErrorCalculated = false;
                    f.IsStandardDeviationHeightDifferenceCalculatedArray = new bool[6,6];
                    // Each device loses its reference device links and its reversal measurement
                    // flags, so reversal measurements have to be performed and confirmed again
                    // during this run.
                    foreach (CFigureDevice fd in f.FigureDevices)
                    {
                        fd.Device.ReferenceDeviceX = fd.Device.ReferenceDeviceY = null;
                        fd.Device.IsReversalMeasurementPerformed = fd.Device.IsReversalMeasurementConfirmed       = false;
                        fd.Device.IsStandardDeviationParallelismCalculated = fd.Device.IsStandardDeviationVerticalCalculated = fd.Device.IsStandardDeviationHorizontalCalculated = false;
                        fd.Device.StandardDeviationHorizontal = fd.Device.StandardDeviationParallelism = fd.Device.StandardDeviationVertical = 0.0;
                    }
                }
                // IsMeasuring has to be true here, because MeasureStep, CommitStep, BackStep,
                // RepeatStep and CancelMeasurement return immediately while it is false. The
                // scatter limit is taken from the device configuration and narrowed to float
                // precision before it is stored.
                objMeasurement.DateTimeBegin = DateTime.Now;
                objMeasurement.ScatterLimit = (float)Calsaria.Mts.Devices.Config.Measuring.ScatterLimit;
                objMeasurement.IsMeasuring = true;
                objMeasurement.MeasurementState = enmMeasurementState.Started;
                // Announces the Started state. The cursor passed here is the one the processor
                // still holds, which is null on a new processor because no step has been selected
                // yet.
                OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));

                foreach (CFigure fig in objMeasurement.Figures)
                {
                    // Clears the record of previously used devices on each top-level figure before
                    // the first step selects its device set.
                    fig.FigureDevices.LastUsedDevices.Clear();
                }

                //  register for laser error event
                foreach (CMeasurementDevice d in objMeasurement.DeviceManager.MeasurementDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Ls))
                    d.LaserError += objDevice_LaserError;

                //  register for reversal measurement state event; Dispose detaches it again
                foreach (CMeasurementDevice d in objMeasurement.DeviceManager.MeasurementDevices)
                    d.ReversalMeasurementStateChanged += objDevice_ReversalMeasurementStateChanged;

                // Zero is the starting value for every device. CheckReversalMeasurement compares
                // each step length with LastStepLength, and a bubble level whose LastStepLength is
                // still 0.0 gets the device-change reversal prompt instead of the step-length
                // prompt. Example: a bubble level first used on a later line with a 200 step finds
                // 0.0, so the lengths differ and the 0.0 branch is taken.
                foreach (CMeasurementDevice d in objMeasurement.DeviceManager.MeasurementDevices)
                    d.LastStepLength = 0.0;

                //  Connect all devices
                bStartSamplingComplete = false;
                // Both flags are cleared before the worker starts; otherwise values left from an
                // earlier call would end the wait loop at once.
                bStartSamplingCancelled = false;

                // DeviceManager.StartSampling runs on a BackgroundWorker so the UI thread stays
                // free. The loop below sleeps 10 ms per pass and calls Application.DoEvents, so
                // the info window repaints and its cancel button can be clicked while the devices
                // connect.
                BackgroundWorker bw = new();
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += bw_StartSampling;
                bw.RunWorkerAsync();
                while (!bStartSamplingComplete && !bStartSamplingCancelled)
                {
                    // On cancel the device manager is told to abort and the worker is asked to
                    // stop. The flag ends the loop at once, without waiting for StartSampling to
                    // return.
                    if (frmInfo.IsCanceled)
                    {
                        objMeasurement.DeviceManager.Cancel();
                        bw.CancelAsync();
                        bStartSamplingCancelled = true;
                    }
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                // Failure covers three cases: StartSampling returned false, it threw a
                // WyBusException (the worker then stores false), or the user cancelled.
                if (!bStartSampling || bStartSamplingCancelled)
                {
                    frmInfo.Close();
                    frmInfo.Dispose();
                    MessageBox.Show(Form.ActiveForm, Translation.msg_connecting_devices_failed);
                    return false;
                }

                // The zapper handler is attached only after the devices have connected; Dispose
                // detaches it.
                objMeasurement.DeviceManager.ZapperStateChanged += DeviceManager_ZapperStateChanged;
            }
            catch (Exception ex)
            {
                // Any exception during setup is traced and ends the start with false. The info
                // window is closed in this path as well, since the normal close below is not
                // reached.
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                frmInfo.Close();
                frmInfo.Dispose();
                return false;
            }
            frmInfo.Close();
            frmInfo.Dispose();
            // The start succeeds only if MoveToNextStep can select a step. With every figure
            // already measured, it returns false after announcing the Completed state.
            return MoveToNextStep();
        }

        /// <summary>
        /// Worker body for StartMeasurement. Only WyBusException is caught and turned into a false
        /// result. The finally block sets the completion flag in every case, so the polling loop in
        /// StartMeasurement ends even when StartSampling throws something else.
        /// </summary>
        private void bw_StartSampling(object sender, DoWorkEventArgs e)
        {
            try
            {
                CTrace.TraceStartMethod();
                bStartSampling = objMeasurement.DeviceManager.StartSampling();
            }
            catch (WyBusException ex)
            {
                bStartSampling = false;
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }
            finally
            {
                CTrace.TraceEndMethod();
                bStartSamplingComplete = true;
            }
        }

        #endregion

        #region Schritt messen

        public void MeasureStep()
        {
            // Overload that measures with a terminal input angle of 0.0.
            MeasureStep(0.0);
        }

        /// <summary>
        /// Measures the current step. It is marshalled to the UI thread with a blocking Invoke,
        /// because it shows modal dialogs and raises UI events. It returns without doing anything
        /// when no run is active, the measurement is suspended, or no figure is selected;
        /// exceptions are traced and not rethrown.
        /// </summary>
        public void MeasureStep(double dblTerminalInputAngle)
        {
            if (objMeasurement.ParentForm.InvokeRequired)
            {
                objMeasurement.ParentForm.Invoke(new MethodInvoker(delegate { MeasureStep(dblTerminalInputAngle); }));
            }
            else
            {
                CTrace.TraceStartMethod();
                if (!objMeasurement.IsMeasuring || objMeasurement.IsSuspended) return;
                try
                {
                    if (figCurrentFigure == null) return;

                    objMeasurement.MeasurementState = enmMeasurementState.StepMeasuring;
                    // The waiting message is announced only for figures that are not measured by
                    // terminal input.
                    if (figCurrentFigure.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)
                    {
                        OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(
                                                         figCurrentFigure,
                                                         lnCurrentLine,
                                                         stpCurrentStep,
                                                         figCurrentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput ? "" : Translation.msg_waiting_for_stable_value));
                    }

                    //  Alle dafür benötigten Geräte holen
                    List<CFigureDevice> currentFigureDevices = this.figCurrentFigure.FigureDevices.CurrentDevices;

                    //  Warten bis alle Geräte ein zuverlässiges Messergebnis haben
                    List<CFigureDevice> deviceErrorState;
                    enmMeasurementFailedAction enmMeasurementFailedAction;
                    // Wait-and-check loop. After each wait, the devices whose StableValueState is
                    // not ValueOK are examined, and if there are none the loop breaks.
                    // ContinueMeasurement waits for stable values again. ChangeScatterLimit,
                    // RepeatStep and CancelMeasurement leave the method. Any other action ends the
                    // loop through the while condition, so the step is read with the values it
                    // has.
                    do
                    {
                        //  Warten auf eine stabilen Messwert aller für die Messung benötigten Geräte
                        WaitForStableValue(currentFigureDevices);

                        //  Prüfen, ob ein Gerät zwar ein Ergebnis, die Standardabweichung aber grösser als die Scatter-Grenze ist
                        deviceErrorState = currentFigureDevices.FindAll(d => d.Device.StableValueState != enmStableValueState.ValueOK);
                        // The error devices are split in two. Those whose CurrentAngle is NaN
                        // delivered no value at all; the rest delivered a value whose stability
                        // check failed, which is handled as exceeding the scatter limit. Example:
                        // device A (NaN) and device B (value, state not OK) give
                        // lstErrMeasurementDevice = [A] and deviceErrorState = [B].
                        if (deviceErrorState.Count > 0)
                        {
                            //  Prüfen, ob eines der Geräte nichts gemessen hat
                            List<CFigureDevice> lstErrMeasurementDevice = deviceErrorState.FindAll(dev => double.IsNaN(dev.Device.CurrentAngle));
                            foreach (CFigureDevice fd in lstErrMeasurementDevice)
                                deviceErrorState.Remove(fd);

                            FMeasurementFailed blgAction;
                            double dblNewScatterLimit = 0.0;
                            enmMeasurementFailedAction = default;
                            // Missing values take precedence. When any device delivered NaN, only
                            // the read-failure dialog is shown in this round, and the
                            // scatter-limit dialog for the remaining devices can only appear after
                            // a later wait.
                            if (lstErrMeasurementDevice.Count > 0)
                            {
                                //  Messfehler anzeigen
                                blgAction = new FMeasurementFailed(lstErrMeasurementDevice.Select(nvd => nvd.Device).ToList(), objMeasurement.DeviceManager)
                                {
                                    Information = figCurrentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput ? Translation.err_invalid_value : Translation.msg_reading_measuement_value_from_device_failed
                                };
                                blgAction.ShowDialog(objMeasurement.ParentForm);
                                enmMeasurementFailedAction = blgAction.Action;
                                blgAction.Close();
                                blgAction.Dispose();
                                // For RepeatStep the sampling is restarted (stop, then start)
                                // before RepeatStep is called in the switch below. A failing
                                // restart is only traced, and the step is repeated anyway.
                                if (enmMeasurementFailedAction == enmMeasurementFailedAction.RepeatStep)
                                {
                                    try
                                    {
                                        objMeasurement.DeviceManager.StopSampling();
                                        objMeasurement.DeviceManager.StartSampling();
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                                        CTrace.TraceException(this, args);
                                    }
                                }
                            }
                            else
                            {
                                //  Messfehler anzeigen
                                FScatterLimitExceededEx blgScatterLimit = new FScatterLimitExceededEx(deviceErrorState.Select(d => d.Device).ToList(), objMeasurement.DeviceManager)
                                {
                                    ScatterLimit = objMeasurement.ScatterLimit,
                                };
                                // The scatter dialog also returns a new limit, which is used only
                                // when the chosen action is ChangeScatterLimit.
                                blgScatterLimit.ShowDialog(objMeasurement.ParentForm);
                                enmMeasurementFailedAction = blgScatterLimit.Action;
                                dblNewScatterLimit = blgScatterLimit.NewScatterLimit;
                                blgScatterLimit.Close();
                                blgScatterLimit.Dispose();
                            }
                            switch (enmMeasurementFailedAction)
                            {
                                case enmMeasurementFailedAction.ContinueMeasurement:
                                    break;
                                // OnScatterLimitChanged writes the new limit into the measurement
                                // before raising its event. RepeatStep then returns the step to
                                // the ready state, so it is measured again under the new limit.
                                case enmMeasurementFailedAction.ChangeScatterLimit:
                                    OnScatterLimitChanged(dblNewScatterLimit);
                                    RepeatStep();
                                    return;
                                case enmMeasurementFailedAction.RepeatStep:
                                    RepeatStep();
                                    return;
                                // Only the MeasurementCanceled event is raised here; this method
                                // does not stop sampling itself.
                                case enmMeasurementFailedAction.CancelMeasurement:
                                    OnMeasurementCanceled(this);
                                    return;
                            }
                        }
                        else
                        {
                            break;
                        }
                    } while (enmMeasurementFailedAction == enmMeasurementFailedAction.ContinueMeasurement);

                    // The dialogs above run their own message loops, so the run may have been
                    // cancelled or the cursor cleared in the meantime. This check stops before the
                    // step is read in that case.
                    if (!objMeasurement.IsMeasuring || stpCurrentStep == null || lnCurrentLine == null || figCurrentFigure == null) return;

                    //  Get multi-axis step
                    CStep stpMultiAxisStep = lnCurrentLine.IsMultiaxisMeasurementLine ? figCurrentFigure.GetMultiAxisStep(stpCurrentStep) : figCurrentFigure.GetMultiaxisDeviceStep(stpCurrentStep);

                    //  Read inclination of devices
                    figCurrentFigure.ReadInclinations(this, currentFigureDevices, stpMultiAxisStep);

                    //  Collect angles
                    List<double> lstAngles = new();
                    // The reported angles are the step's own StepAngles in order. They go to the
                    // UI together with the measurement's angle unit and format.
                    foreach (CStepAngle sa in stpCurrentStep.StepAngles)
                    {
                        lstAngles.Add(sa.Angle);
                    }

                    // The partner step comes from GetMultiAxisStep on a multi-axis measurement
                    // line and from GetMultiaxisDeviceStep otherwise. Its angle is appended when
                    // it exists, and the same possibly null step was passed to ReadInclinations.
                    if (stpMultiAxisStep != null)
                        lstAngles.Add(stpMultiAxisStep.Angle);
                    objMeasurement.MeasurementState = enmMeasurementState.StepMeasured;
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep, lstAngles, CMeasurement.AngleUnit, CMeasurement.AngleUnitFormat));

                    //  Schritt gleich committen, da keine EAgleichsrichtungen ber Terminaleingabe erfolgen kann
                    if (figCurrentFigure != null && figCurrentFigure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
                    {
                        // For device readings, the step stays in the StepMeasured state until
                        // CommitStep is called separately.
                        CommitStep();
                    }
                    // The read sound is played last: after the commit for terminal input, and only
                    // when no exception was thrown before it.
                    objSoundPlayer.Stream = Resources.snd_angle_read;
                    objSoundPlayer.Play();
                }
                catch (Exception ex)
                {
                    ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                    CTrace.TraceException(this, args);
                }
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region Schritt committen

        /// <summary>
        /// Marks the current step and its dependent steps as measured, updates the measured and
        /// measuring flags up to the parent figure, records reference angles, and moves the cursor
        /// on. Like MeasureStep, it runs on the UI thread via Invoke and does nothing while no run
        /// is active or the run is suspended.
        /// </summary>
        public void CommitStep()
        {
            if (objMeasurement.ParentForm.InvokeRequired)
            {
                objMeasurement.ParentForm.Invoke(new MethodInvoker(delegate { CommitStep(); }));
            }
            else
            {
                CTrace.TraceStartMethod();
                if (!objMeasurement.IsMeasuring || objMeasurement.IsSuspended) return;
                try
                {
                    CommitStep(stpCurrentStep);
                    // The line counts as measured only when this is its last measurable step, and
                    // the owning figure only when it has no unmeasured steps left. IsMeasuring
                    // stays true unless this was the figure's last step.
                    stpCurrentStep.ParentLine.IsMeasured = stpCurrentStep.IsLastLineMeasurableStep;
                    stpCurrentStep.ParentLine.ParentFigure.IsMeasured = stpCurrentStep.ParentLine.ParentFigure.NotMeasuredSteps.Count == 0;
                    stpCurrentStep.ParentLine.ParentFigure.IsMeasuring = !stpCurrentStep.IsLastStep;

                    //  if Multiaxis, we commit the parallel step as well
                    if (figCurrentFigure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis)
                    {
                        //  If Multi-Axis and multi-axis step is the last step of the line
                        CStep stpMultiAxis = figCurrentFigure.GetMultiAxisStep(stpCurrentStep);
                        // In MultiAxis mode the partner step on the other axis is committed too,
                        // and the parallel-line check runs for that partner; in other modes the
                        // check runs for the current step. CommitParallelLineStep acts only on
                        // steps of a MultiAxisStepLine.
                        if (stpMultiAxis != null)
                        {
                            CommitStep(stpMultiAxis);
                            CommitParallelLineStep(stpMultiAxis);
                        }
                    }
                    else
                    {
                        CommitParallelLineStep(stpCurrentStep);
                    }

                    //  Are there other measurement steps which have to be made when this step is committed
                    CStep stpDeviceMultiAxis = figCurrentFigure.GetMultiaxisDeviceStep(stpCurrentStep);
                    // A step that a multi-axis device measures together with this one is committed
                    // as well, so it no longer counts among the figure's unmeasured steps.
                    if (stpDeviceMultiAxis != null)
                        CommitStep(stpDeviceMultiAxis);

                    // The figure flags are computed again after the partner steps were committed,
                    // because those commits change NotMeasuredSteps. The bounds are then
                    // recalculated from the new data.
                    figCurrentFigure.IsMeasured = figCurrentFigure.NotMeasuredSteps.Count == 0;
                    figCurrentFigure.IsMeasuring = !figCurrentFigure.IsMeasured;
                    figCurrentFigure.CalculateFigureBounds();
                    // Child figures are checked one by one: a child is measured when it has no
                    // unmeasured steps, and only the child that owns the current line keeps
                    // IsMeasuring.
                    foreach (CFigure fig in figCurrentFigure.ChildFigures)
                    {
                        //  Auf Teilmesung prüfen
                        fig.IsMeasured = fig.NotMeasuredSteps.Count == 0;
                        fig.IsMeasuring = fig.Equals(lnCurrentLine.ParentFigure);
                    }

                    //  Prüfen, ob alle Messungen eines zusammengesetzten Messaufbau gemachte sind
                    if (figCurrentFigure.IsChildFigure)
                    {
                        //  Prüfen, ob es noch Verbindungsmessungen gibt, die gemacht werden müssen
                        List<CConnectionMeasurement> lstConnectionMeasurements = figCurrentFigure.ParentFigure.ConnectionMeasurements.FindAll(cm => !cm.IsMeasured);

                        // For a child figure, the parent is complete only when neither unmeasured
                        // steps nor open connection measurements remain. Example: 0 unmeasured
                        // steps and 1 open connection measurement give 0 + 1 = 1, so the parent
                        // stays unmeasured and measuring.
                        figCurrentFigure.ParentFigure.IsMeasured = figCurrentFigure.ParentFigure.NotMeasuredSteps.Count + lstConnectionMeasurements.Count == 0;
                        figCurrentFigure.ParentFigure.IsMeasuring = !figCurrentFigure.ParentFigure.IsMeasured;
                    }

                    //  Keep first step or parallel step reference angle in figure
                    KeepFirstStepReferenceAngle(figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure : figCurrentFigure);

                    // The committed state is announced before the cursor moves, so listeners still
                    // see the committed step. MoveToNextStep returns false when the run is
                    // complete, when a user action or dialog is cancelled, or on errors; only when
                    // it returns true is the ready state announced here again.
                    objMeasurement.MeasurementState = enmMeasurementState.StepCommited;
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));
                    objSoundPlayer.Stream = Resources.snd_angle_commited;
                    objSoundPlayer.Play();

                    if (MoveToNextStep())
                    {
                        objMeasurement.MeasurementState = enmMeasurementState.StepReadyForMeasuring;
                        OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));
                    }
                    // Any commit leaves unsaved changes in the measurement.
                    objMeasurement.IsSaved = false;
                }
                catch (Exception ex)
                {
                    ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                    CTrace.TraceException(this, args);
                }
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Records the reference devices' angles at the start of an absolute figure and runs only
        /// when the current figure is absolute. fdX and fdY are the first reference
        /// (non-measurement) devices oriented along X and Y in either sign. When both are the same
        /// named device, one instrument serves both axes, and only the reading along the current
        /// step's direction is used.
        /// </summary>
        private void KeepFirstStepReferenceAngle(CFigure fig)
        {
            if (!(figCurrentFigure.IsAbsolute)) return;

            CFigureDevice fdX = fig.FigureDevices.FirstOrDefault(md => !md.IsMeasurementDevice && md.DeviceDirection.Abs() == enmMeasurementDirection.PosX);
            CFigureDevice fdY = fig.FigureDevices.FirstOrDefault(md => !md.IsMeasurementDevice && md.DeviceDirection.Abs() == enmMeasurementDirection.PosY);

            // On the figure's first measurable step, a new angle set replaces the old one. The
            // filter keeps every reference device when X and Y use different devices or one of
            // them is missing; otherwise it keeps only the device whose direction matches the
            // current step.
            if (stpCurrentStep.IsFirstMeasurableStep)
            {
                CFirstReferenceAngles fra = new CFirstReferenceAngles();
                foreach (CFigureDevice fd in fig.FigureDevices)
                {
                    if (!fd.IsMeasurementDevice)
                    {
                        if (fdY == null || fdX == null || fdX.Device.Name != fdY.Device.Name || fd.DeviceDirection.Abs() == stpCurrentStep.DeviceDirection.Abs())
                        {
                            // Device direction and inclination direction choose the field: X with
                            // ±Z gives XZ, X with ±Y gives XY, Y with ±Z gives YZ, Y with ±X gives
                            // YX, Z with ±X gives ZX, and Z with ±Y gives ZY. Pairs not listed
                            // store nothing. A +Z inclination on an X or Y device stores
                            // StableAngle. The other cases take the last sampled angle of a WyBus
                            // device, or StableAngle when there is none. Example: an X device with
                            // NegY inclination and a WyBus object stores its newest sample in XY.
                            switch (fd.DeviceDirection.Abs())
                            {
                                case enmMeasurementDirection.PosX:
                                    switch (fd.InclinationDirection)
                                    {
                                        case enmMeasurementDirection.PosZ:
                                            fra.XZ = fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.NegZ:
                                            fra.XZ = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.PosY:
                                            fra.XY = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.NegY:
                                            fra.XY = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                    }
                                    break;
                                case enmMeasurementDirection.PosY:
                                    switch (fd.InclinationDirection)
                                    {
                                        case enmMeasurementDirection.PosZ:
                                            fra.YZ = fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.NegZ:
                                            fra.YZ = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.PosX:
                                            fra.YX = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.NegX:
                                            fra.YX = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                    }
                                    break;
                                case enmMeasurementDirection.PosZ:
                                    switch (fd.InclinationDirection)
                                    {
                                        case enmMeasurementDirection.PosX:
                                            fra.ZX = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.NegX:
                                            fra.ZX = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.PosY:
                                            fra.ZY = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                        case enmMeasurementDirection.NegY:
                                            fra.ZY = fd.Device.WyBusDeviceObj != null ? ((WyBusMeasuringDevice)fd.Device.WyBusDeviceObj).GetSampledAngles().Last().Value : fd.Device.StableAngle;
                                            break;
                                    }
                                    break;
                            }
                        }
                    }
                }
                // The new set is assigned to this figure. Each child figure is handled by the same
                // method, so it builds its own set from its own devices against the same current
                // step.
                fig.FirstStepReferenceAngles = fra;
                foreach (CFigure f in fig.ChildFigures)
                {
                   KeepFirstStepReferenceAngle(f);
                }
            } else if (stpCurrentStep.IsFirstLineMeasurableStep && stpCurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosY)
            {
                //  Prüfen, ob dies ein PosY Messrichtung ist und ob die Richtung auch geändert werden muss, (80-300-Träger Parallelmesung, then this has to be done)
                if ((stpCurrentStep.ParentLine == (fig.IsChildFigure ?
                                                            fig.ParentFigure.Lines.Where(l => l.DeviceDirection.Abs() == enmMeasurementDirection.PosY).FirstOrDefault() :
                                                            fig.Lines.Where(l => l.DeviceDirection.Abs() == enmMeasurementDirection.PosY).FirstOrDefault())) &&
                    fdY != null && fdX != null && fdX.Device.Name == fdY.Device.Name)
                {
                    // Reached on the first measurable step of a Y line, only when this line is the
                    // first Y line of the figure (of the parent for a child) and one named device
                    // serves both X and Y. Under those conditions the inner filter reduces to the
                    // device direction matching the step direction. FirstStepReferenceAngles must
                    // already exist from the first-step branch, since only its YZ field is
                    // written.
                    foreach (CFigureDevice fd in fig.FigureDevices)
                    {
                        if (!fd.IsMeasurementDevice)
                        {
                            if (fdY == null || fdX == null || fdX.Device.Name != fdY.Device.Name || fd.DeviceDirection.Abs() == stpCurrentStep.DeviceDirection.Abs())
                            {
                                fig.FirstStepReferenceAngles.YZ = fd.Device.StableAngle;
                            }
                        }
                    }
                    foreach (CFigure f in fig.ChildFigures)
                    {
                        KeepFirstStepReferenceAngle(f);
                    }
                }
            }
            stpPreviousStep = stpCurrentStep;
        }

        /// <summary>
        /// Marks the parallel-line step that belongs to a multi-axis step as measured when their
        /// positions coincide along the parallel step's axis. X positions match when their
        /// difference, rounded to 3 decimals, is at most 0.001; Y and Z must be exactly equal.
        /// Example: 500.0012 vs 500.0 gives 0.001, so it is marked; 500.0016 vs 500.0 gives 0.002,
        /// so it is not. It only ever sets IsMeasured to true.
        /// </summary>
        private void CommitParallelLineStep(CStep stpMultiAxisStep)
        {
            if (stpMultiAxisStep.ParentLine.LineType == enmLineType.MultiAxisStepLine)
            {
                CStep stpParallelLineStep = figCurrentFigure.GetParallelLineStep(stpMultiAxisStep);
                double dblMaximumDeviation = 0.001;
                if (stpParallelLineStep == null) return;
                switch (stpParallelLineStep.MeasurementDirection)
                {
                    default:
                        return;
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        if (Math.Round(Math.Abs(stpParallelLineStep.Point2.X - stpMultiAxisStep.StepLocation.X), 3, MidpointRounding.AwayFromZero) <= dblMaximumDeviation)
                        {
                            stpParallelLineStep.IsMeasured = true;
                        }
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        if (stpParallelLineStep.Point2.Y == stpMultiAxisStep.StepLocation.Y)
                        {
                            stpParallelLineStep.IsMeasured = true;
                        }
                        break;
                    case enmMeasurementDirection.PosZ:
                    case enmMeasurementDirection.NegZ:
                        if (stpParallelLineStep.Point2.Z == stpMultiAxisStep.StepLocation.Z)
                        {
                            stpParallelLineStep.IsMeasured = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the committed result into one step: height from the angle values, no longer next,
        /// measured, its line measured when this was the last measurable step, and a timestamp. The
        /// step length is then stored as LastStepLength on the current measurement devices along
        /// the step's axis. Example: a 200 step stores 200; a following 250 step on the same axis
        /// differs and triggers the reversal handling in CheckReversalMeasurement.
        /// </summary>
        private void CommitStep(CStep stp)
        {
            stp.Height = stp.CalculateStepHeight(enmAngleType.Angle);
                    stp.IsNextStep = false;
                    stp.IsMeasured = true;
            stp.ParentLine.IsMeasured = stp.IsLastLineMeasurableStep;
            stp.MeasuringDateTime = DateTime.Now;

            //  Gemessene Schrittlänge ist die letzte Schrittlänge für das jeweilige Gerät
            try
            {
                // Errors while storing the lengths are only traced, so the step stays committed
                // even if the devices keep their old length.
                List<CFigureDevice> devices = figCurrentFigure.FigureDevices.CurrentDevices.FindAll(d => d.DeviceDirection.Abs() == stp.DeviceDirection.Abs() && d.IsMeasurementDevice);
                foreach (CFigureDevice dev in devices)
                {
                            if (dev != null)
                        dev.Device.LastStepLength = stp.StepLength;
                        }
                    }
            catch (Exception ex)
            {
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }
        }
        #endregion

        #region Einen Schritt zurück

        /// <summary>
        /// Steps back one step after the same active-run guard as the other public commands; the
        /// result of MoveToPreviousStep is discarded.
        /// </summary>
        public void BackStep()
        {
            CTrace.TraceStartMethod();
            if (!objMeasurement.IsMeasuring || objMeasurement.IsSuspended) return;
            MoveToPreviousStep();
            CTrace.TraceEndMethod();
        }

        #endregion

        #region Zum nächsten Schritt

        /// <summary>
        /// Selects the next unmeasured figure, line and step, prepares the devices for it, and
        /// returns true when a step is ready for measuring. Along the way it may show instrument
        /// error and reversal dialogs. It returns false when everything is measured, when no
        /// unmeasured line or step is found, when a user action or dialog is cancelled (a cancelled
        /// dialog also cancels the run), or on an exception.
        /// </summary>
        public bool MoveToNextStep()
        {
            CTrace.TraceStartMethod();
            try
            {
                // Completion is computed before the next figure is chosen. The run is complete
                // when no top-level figure is unmeasured and no connection measurement in any
                // figure is open.
                List<CConnectionMeasurement> lstConnectionMeasurements = objMeasurement.AllFigures.SelectMany(f => f.ConnectionMeasurements).ToList().FindAll(cm => !cm.IsMeasured);
                // Is there any not complete measured figure left?
                objMeasurement.IsCompleted = objMeasurement.Figures.FirstOrDefault(f => !f.IsMeasured) == null && lstConnectionMeasurements.Count == 0;
                // This local variable shadows the field of the same name; the field is reached
                // through this. until the two are made equal below.
                CFigure figCurrentFigure = GetNextNotMeasuredFigure();
                // Nothing is left to measure: the cursor is cleared and the Completed state is
                // announced with the null cursor.
                if (figCurrentFigure == null)
                {
                    this.figCurrentFigure = null;
                    lnCurrentLine = null;
                    stpCurrentStep = null;
                    objMeasurement.MeasurementState = enmMeasurementState.Completed;
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(this.figCurrentFigure, lnCurrentLine, stpCurrentStep));

                    return false;
                }

                // On a figure change, the old figure stops measuring, and the new one is focused,
                // redrawn and reported to listeners. For an absolute figure, the figure-level
                // reversal flag is cleared, so the reversal has to be done again for it.
                if (this.figCurrentFigure != figCurrentFigure)
                {
                    if (this.figCurrentFigure != null)
                        this.figCurrentFigure.IsMeasuring = false;
                    this.figCurrentFigure = figCurrentFigure;
                    figCurrentFigure.IsMeasuring = true;
                    objMeasurement.FocusFigure(this.figCurrentFigure);
                    OnRepaintLayoutControls(this, EventArgs.Empty);
                    OnCurrentMeasuringFigureChanged(this, this.figCurrentFigure);
                    
                    if (this.figCurrentFigure.IsAbsolute)
                        this.figCurrentFigure.IsReversalMeasurementPerformed = false;
                }

                // A figure without unmeasured lines ends the move with false, although the new
                // figure was already made current above. The line-changed event fires before
                // lnCurrentLine is replaced, so CurrentLine still returns the previous line inside
                // its handlers.
                CLine lnNextLine = figCurrentFigure.GetFirstNotMeasuredLine();
                if (lnNextLine == null) return false;
                if (lnNextLine != lnCurrentLine)
                {
                    OnCurrentMeasuringLineChanged(this, lnNextLine);
                }

                // The children stop measuring first; then the figure owning the new line, which
                // can be a child, is marked as measuring.
                foreach (CFigure f in figCurrentFigure.ChildFigures)
                    f.IsMeasuring = false;

                lnCurrentLine = lnNextLine;
                lnCurrentLine.ParentFigure.IsMeasuring = true;

                // The previous step is kept for the comparisons further down: the reversal
                // exceptions and the line-change test for the device display.
                CStep currentStep = stpCurrentStep;
                CStep stpNextStep = lnCurrentLine.GetFirstNotMeasuredStep();
                if (stpNextStep == null)
                    return false;
                // The new step is flagged as the next step before it becomes the cursor's step.
                stpNextStep.IsNextStep = true;
                stpCurrentStep = stpNextStep;

                // A connection figure has no step to read; its work is the MultipleRoll instrument
                // error dialog. After the dialog returns OK, the figure, its first line and its
                // first step are marked measured, and the parent figure is marked measured when
                // all of its lines are. The method then calls itself to go on to the following
                // step. Any other dialog result cancels the run.
                if (lnCurrentLine.ParentFigure.IsConnectionFigure)
                {
                    List<CFigureDevice> lstLastUsedDevices = lnCurrentLine.ParentFigure.FigureDevices.LastUsedDevices;
                    if (lnCurrentLine.ParentFigure.FigureDevices.SetCurrentUsedDevices(stpCurrentStep)) {
                        OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(lnCurrentLine.ParentFigure, lnCurrentLine, stpCurrentStep, Translation.msg_preparing_devices));
                        OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(lnCurrentLine.ParentFigure, lnCurrentLine, stpCurrentStep));
                        OnCurrentUsedMeasurementDevicesChanged(this, lnCurrentLine.ParentFigure, lstLastUsedDevices, lnCurrentLine.ParentFigure.FigureDevices.CurrentDevices);
                    }
                    if (!SetInstrumentAngularError(enmReversalMeasurementType.MultipleRoll))
                    {
                        CancelMeasurement();
                        return false;
                    }
                    lnCurrentLine.ParentFigure.IsMeasured = true;
                    lnCurrentLine.ParentFigure.FirstLine.IsMeasured = true;
                    lnCurrentLine.ParentFigure.FirstStep.IsMeasured = true;

                    if (lnCurrentLine.ParentFigure.ParentFigure.Lines.Where(p => p.IsMeasured).Count() == lnCurrentLine.ParentFigure.ParentFigure.Lines.Count())
                    {
                        lnCurrentLine.ParentFigure.ParentFigure.IsMeasured = true;
                    }
                    return MoveToNextStep();
                }

                // SetCurrentUsedDevices switches the device set for the new step. When it returns
                // true, a preparing message, a plain state update and the devices-changed event
                // with the old and new lists are raised in that order. The old list is read before
                // the switch.
                List<CFigureDevice> lstLastUsedDevices2 = figCurrentFigure.FigureDevices.LastUsedDevices;
                if (figCurrentFigure.FigureDevices.SetCurrentUsedDevices(stpCurrentStep))
                {
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep, Translation.msg_preparing_devices));
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));
                    OnCurrentUsedMeasurementDevicesChanged(this, figCurrentFigure, lstLastUsedDevices2, figCurrentFigure.FigureDevices.CurrentDevices);
                }

                // A step can require a user action. The handler can set Cancel, which ends the
                // move with false while the new step stays selected and no ready state is
                // announced.
                if (PerformUserAction is not null && stpCurrentStep.UserAction != enmUserAction.NoUserAction)
                {
                    CPerformUserActionEventArgs e = new CPerformUserActionEventArgs(stpCurrentStep.UserAction);
                    PerformUserAction(this, e);
                    if (e.Cancel)
                        return false;
                }

                // May raise a device direction event, depending on the line change and on the
                // step's RotateDevice setting.
                CheckDeviceDirection();
                
                //  if Base-type parape and point-to-point and changing to the last line, the reversal has to be made also between the device
                //  which measurie and the reference device
                if ((currentStep != null) && ((figCurrentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist ||
                    figCurrentFigure.FigureType == enmFigureType.AngleCalsariaSCS) && currentStep.MeasurementDirection == enmMeasurementDirection.PosX && this.stpCurrentStep.MeasurementDirection == enmMeasurementDirection.NegZ)) { ; }
                else if (figCurrentFigure.FigureType == enmFigureType.GuideWay && stpCurrentStep.ParentLine.LineType == enmLineType.MultiAxisStepLine) { ; }
                else
                 if (figCurrentFigure.MeasurementBaseType != enmMeasurementBaseType.Shoulder)
                {
                    // CheckReversalMeasurement returns false only when a device's reversal
                    // measurement was cancelled, and that cancels the whole run.
                    if (!CheckReversalMeasurement())
                    {
                        CancelMeasurement();
                        return false;
                    }

                    //  Instrument-Winkelfehler einrichten
                    if (figCurrentFigure.HasInstrumentAngularError
                        || (figCurrentFigure.ParentFigure != null && figCurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide && figCurrentFigure.ParentFigure.IsAbsolute))
                    {
                        // The Roll instrument error is set up when the figure needs it or when its
                        // parent is an absolute ParallelsVerticalSideBySide. After success, the
                        // flag is set on the figure and, for a child, on all siblings, so
                        // SetInstrumentAngularError skips the dialog for them later. Cancelling
                        // the dialog cancels the run.
                        if (!SetInstrumentAngularError(enmReversalMeasurementType.Roll))
                        {
                            CancelMeasurement();
                            return false;
                        }
                        figCurrentFigure.IsInstrumentAngularErrorSet = true;
                        //  if figure is child figure and figure has instrumentAngularError, all childFigures and parentFigure have to be marked
                        //  as instrumentAngularErrorset
                        if (figCurrentFigure.IsChildFigure)
                        {
                            foreach (CFigure f in figCurrentFigure.ParentFigure.ChildFigures)
                            {
                                f.IsInstrumentAngularErrorSet = true;
                            }
                        }
                    }
                }

                // Figures that need a frame device get the parallelism error set up the same way,
                // with its own flag shared among siblings.
                if (figCurrentFigure.IsFrameDeviceNeeded)
                {
                    if (!SetInstrumentAngularError(enmReversalMeasurementType.Parallelism))
                    {
                        CancelMeasurement();
                        return false;
                    }
                    figCurrentFigure.IsInstrumentParalelismErrorSet = true;
                    if (figCurrentFigure.IsChildFigure)
                    {
                        foreach (CFigure f in figCurrentFigure.ParentFigure.ChildFigures)
                        {
                            f.IsInstrumentParalelismErrorSet = true;
                        }
                    }
                }

                // The first device with a calculated vertical standard deviation supplies the
                // figure's angular error deviation. For a child figure, the value is copied to the
                // parent (together with its flag) and to every sibling (value only).
                CFigureDevice figureDevice;
                figureDevice = figCurrentFigure.FigureDevices.FirstOrDefault(p => p.Device.IsStandardDeviationVerticalCalculated);
                if (figureDevice != null)
                {
                    figCurrentFigure.IsStandardDeviationAngularErrorCalculated = true;
                    figCurrentFigure.StandardDeviationAngularError = figureDevice.Device.StandardDeviationVertical;
                    if (figCurrentFigure.IsChildFigure)
                    {
                        figCurrentFigure.ParentFigure.IsStandardDeviationAngularErrorCalculated = true;
                        figCurrentFigure.ParentFigure.StandardDeviationAngularError = figCurrentFigure.StandardDeviationAngularError;

                        foreach(CFigure f in figCurrentFigure.ParentFigure.ChildFigures)
                        {
                            f.StandardDeviationAngularError=figCurrentFigure.StandardDeviationAngularError;
                        }
                    }
                }
                // The parallelism deviation is handled the same way, taken from the first device
                // that has one calculated.
                figureDevice = figCurrentFigure.FigureDevices.FirstOrDefault(p => p.Device.IsStandardDeviationParallelismCalculated);
                if (figureDevice != null)
                {
                    figCurrentFigure.IsStandardDeviationParallelismErrorCalculated = true;
                    figCurrentFigure.StandardDeviationParallelismError = figureDevice.Device.StandardDeviationParallelism;
                    if(figCurrentFigure.IsChildFigure)
                    {
                        figCurrentFigure.ParentFigure.IsStandardDeviationParallelismErrorCalculated = true;
                        figCurrentFigure.ParentFigure.StandardDeviationParallelismError = figCurrentFigure.StandardDeviationParallelismError;
                        foreach (CFigure f in figCurrentFigure.ParentFigure.ChildFigures)
                        {
                            f.StandardDeviationParallelismError = figCurrentFigure.StandardDeviationParallelismError;
                        }
                    }
                }

                // For the listed figure types, the device display is refreshed when there is no
                // last measured step, when the new step's direction differs from it, or when the
                // direction is the same but the line changed. Afterwards stpLastMeasuredStep holds
                // the new step, so LastMeasuredStep returns it until the next move.
                if ((figCurrentFigure.IsChildFigure && figCurrentFigure.ParentFigure.ConnectPoints ||
                    figCurrentFigure.FigureType == enmFigureType.Squareness ||
                    figCurrentFigure.FigureType == enmFigureType.AngleCalsariaSCS ||
                    figCurrentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist ||
                    ((figCurrentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclX || figCurrentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner) && figCurrentFigure.IsAbsolute) ||
                    (figCurrentFigure.ParentFigure != null && (
                        figCurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner ||
                        (figCurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide && figCurrentFigure.ParentFigure.IsAbsolute)
                        )) 
                    ))
                {
                    stpLastMeasuredStep = figCurrentFigure.GetLastMeasuredStep();
                    if ((stpLastMeasuredStep == null) || ((stpLastMeasuredStep != null) && (stpLastMeasuredStep.MeasurementDirection != stpCurrentStep.MeasurementDirection)))
                    {
                        OnCurrentUsedMeasurementDevicesChanged(this, figCurrentFigure, lstLastUsedDevices, figCurrentFigure.FigureDevices.CurrentDevices);
                    }
                    else
                    {
                        if ((currentStep != null) && (stpCurrentStep.ParentLine != currentStep.ParentLine))
                        {
                            OnCurrentUsedMeasurementDevicesChanged(this, figCurrentFigure, lstLastUsedDevices, figCurrentFigure.FigureDevices.CurrentDevices);
                        }
                    }
                    stpLastMeasuredStep = stpCurrentStep;
                }

                // Final ready announcement. Reaching this point means the step, its devices and
                // the required dialogs are all prepared.
                objMeasurement.MeasurementState = enmMeasurementState.StepReadyForMeasuring;
                OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                return false;
            }
            CTrace.TraceEndMethod();
            return true;
        }
        #endregion

        #region  Zum vorherigen Schritt

        /// <summary>
        /// Moves the cursor back and marks the reopened step unmeasured. With no current figure, it
        /// reopens the selected figure's last measured line. On a figure's first measurable step,
        /// it goes to the previous figure in the list. Otherwise it goes to the last measured step
        /// along the same axis. Cancellation and exceptions return false; landing on a connection
        /// figure completes it again and returns the result of MoveToNextStep.
        /// </summary>
        public bool MoveToPreviousStep()
        {
            try
            {
                CTrace.TraceStartMethod();
                // The partner and parallel-line steps are looked up before the cursor moves, so
                // the parallel step reset further down belongs to the step being left. Both are
                // null when no figure is current.
                CStep stpMultiAxisStep = this.figCurrentFigure?.GetMultiAxisStep(stpCurrentStep);
                CStep stpParallelLineStep = this.figCurrentFigure?.GetParallelLineStep(stpMultiAxisStep);
                //  es wurde noch nich eine Messung begonnen
                if (figCurrentFigure == null)
                {
                    // No figure is current after completion or cancellation. When
                    // MeasureAllFigures is off, the selected figure is reopened: its last measured
                    // line that is neither a cross-measuring line nor a MultiAxisStepLine becomes
                    // current, that line's last step becomes the next step, and the run is marked
                    // incomplete.
                    if (!Config.GeneralSettings.MeasureAllFigures)
                    {
                        figCurrentFigure = objMeasurement.SelectedFigure;
                    }

                    lnCurrentLine = figCurrentFigure.Lines.LastOrDefault(ln => ln.IsMeasured && !ln.IsCrossMeasuringLine && !(ln.LineType == enmLineType.MultiAxisStepLine));
                    lnCurrentLine.IsMeasured = false;
                    stpCurrentStep = lnCurrentLine.Steps[lnCurrentLine.Steps.Count - 1];
                    stpCurrentStep.IsMeasured = false;
                    stpCurrentStep.IsNextStep = true;
                    figCurrentFigure.IsMeasuring = true;
                    figCurrentFigure.IsMeasured = false;
                    objMeasurement.IsCompleted = false;
                    objMeasurement.MeasurementState = enmMeasurementState.StepReadyForMeasuring;
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));

                    // The partner steps are reopened too, and the cursor may move to a multi-axis
                    // base step here.
                    MovePreviousMultiAxisStep();
                    // A connection figure cannot be stepped into. Its MultipleRoll dialog is shown
                    // again, the figure is marked done, the parent is marked measured when this is
                    // its last child, and the cursor moves forward with MoveToNextStep.
                    if (figCurrentFigure.IsConnectionFigure) {
                        if (!SetInstrumentAngularError(enmReversalMeasurementType.MultipleRoll))
                        {
                            CancelMeasurement();
                            return false;
                        }
                        figCurrentFigure.IsMeasured = true;
                        figCurrentFigure.FirstLine.IsMeasured = true;
                        figCurrentFigure.FirstStep.IsMeasured = true;

                        if (figCurrentFigure == figCurrentFigure.ParentFigure.ChildFigures.Last())
                        {
                            figCurrentFigure.ParentFigure.IsMeasured = true;
                        }
                        return MoveToNextStep();
                    }
                    // The same handling applies when the reopened line belongs to a connection
                    // figure.
                    if (lnCurrentLine.ParentFigure.IsConnectionFigure) {
                        if (!SetInstrumentAngularError(enmReversalMeasurementType.MultipleRoll))
                        {
                            CancelMeasurement();
                            return false;
                        }
                        lnCurrentLine.ParentFigure.IsMeasured = true;
                        lnCurrentLine.ParentFigure.FirstLine.IsMeasured = true;
                        lnCurrentLine.ParentFigure.FirstStep.IsMeasured = true;

                        if (lnCurrentLine.ParentFigure == lnCurrentLine.ParentFigure.ParentFigure.ChildFigures.Last())
                        {
                            lnCurrentLine.ParentFigure.ParentFigure.IsMeasured = true;
                        }
                        return MoveToNextStep();
                    }
                    return true;
                }

                // The device direction is checked before the cursor moves, against the line that
                // is still current.
                CheckDeviceDirection();
                //  Der Messschritt wurde abgeschlossen
                //  Prüfen, ob die erste Richtung im Bereich ist
                if (stpCurrentStep.IsFirstMeasurableStep)
                {
                    // On the first measurable step, backing up leaves the figure. The line is
                    // reopened and, unless this is the first figure, the cursor moves to the
                    // previous entry of Figures: to its first unmeasured line (or its last
                    // ordinary measured line), and to that line's first unmeasured step (or its
                    // last step). On the first figure the cursor stays on this step. The step
                    // being left is cleared before stpCurrentStep is replaced.
                    stpCurrentStep.ParentLine.IsMeasured = false;
                    if (!figCurrentFigure.IsFirstFigure)
                    {
                        int iFigureIndex = objMeasurement.Figures.IndexOf(figCurrentFigure);
                        this.figCurrentFigure = objMeasurement.Figures[--iFigureIndex];
                        figCurrentFigure.IsMeasured = false;
                        stpCurrentStep.IsMeasured = false;
                        stpCurrentStep.IsNextStep = false;
                        objMeasurement.FocusFigure(this.figCurrentFigure);
                        objMeasurement.OnRepaintLayoutControls(this, EventArgs.Empty);
                        lnCurrentLine = figCurrentFigure.GetFirstNotMeasuredLine() ?? figCurrentFigure.Lines.LastOrDefault(ln => ln.IsMeasured && !ln.IsCrossMeasuringLine && !(ln.LineType == enmLineType.MultiAxisStepLine));
                        lnCurrentLine.IsMeasured = false;
                        stpCurrentStep = lnCurrentLine.GetFirstNotMeasuredStep() ?? lnCurrentLine.Steps[lnCurrentLine.Steps.Count - 1];
                    }
                }
                else
                {
                    //  Aktuellen Schritt als nicht gemacht markieren
                    stpCurrentStep.ParentLine.IsMeasured = false;
                    // Inside a figure, the step being left is cleared, and GetLastMeasuredStep
                    // picks the step to reopen from the measured steps other than the one being
                    // left.
                    stpCurrentStep.IsMeasured = false;
                    stpCurrentStep.IsNextStep = false;
                    stpCurrentStep = GetLastMeasuredStep();
                }
                // Whichever branch ran, the target step is reopened: the figure is measuring and
                // unmeasured, sine fit drawing is allowed again, and the step is unmeasured and
                // next.
                figCurrentFigure.CanDrawSineFit = true;
                figCurrentFigure.IsMeasuring = true;
                stpCurrentStep.ParentLine.ParentFigure.IsMeasuring = true;
                figCurrentFigure.IsMeasured = false;
                stpCurrentStep.IsMeasured = false;
                stpCurrentStep.IsNextStep = true;
                // Its partner steps are reopened as well, and the parallel-line step of the step
                // that was left is cleared.
                MovePreviousMultiAxisStep();
                if (stpParallelLineStep != null)
                    stpParallelLineStep.IsMeasured = false;
                // The device set is switched as in MoveToNextStep, except that here the
                // devices-changed event comes before the preparing message.
                List<CFigureDevice> lastUsedDevices = figCurrentFigure.FigureDevices.LastUsedDevices;
                if (figCurrentFigure.FigureDevices.SetCurrentUsedDevices(stpCurrentStep))
                {
                    OnCurrentUsedMeasurementDevicesChanged(this, figCurrentFigure, lastUsedDevices, figCurrentFigure.FigureDevices.CurrentDevices);
                    OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep, Translation.msg_preparing_devices));
                }
                // When the reopened step lies on another line, that line becomes current and
                // unmeasured, and listeners are told.
                if (stpCurrentStep.ParentLine != lnCurrentLine)
                {
                    lnCurrentLine = stpCurrentStep.ParentLine;
                    lnCurrentLine.IsMeasured = false;
                    OnCurrentMeasuringLineChanged(this, lnCurrentLine);
                }
                objMeasurement.MeasurementState = enmMeasurementState.StepReadyForMeasuring;
                OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));

                //  only for beamcompass
                if ((figCurrentFigure.FigureType == enmFigureType.Squareness ||
                    figCurrentFigure.FigureType == enmFigureType.AngleCalsariaSCS ||
                    figCurrentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist ||
                    (figCurrentFigure.ParentFigure != null && (
                        figCurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner ||
                        (figCurrentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide
                        && figCurrentFigure.ParentFigure.IsAbsolute)))
                    ))
                {
                    // Same device display rule as in MoveToNextStep for these figure types, but
                    // without the line-change test.
                    if ((stpLastMeasuredStep == null) || ((stpLastMeasuredStep != null) && (stpLastMeasuredStep.MeasurementDirection != stpCurrentStep.MeasurementDirection)))
                    {
                        OnCurrentUsedMeasurementDevicesChanged(this, figCurrentFigure, lastUsedDevices, figCurrentFigure.FigureDevices.CurrentDevices);

                    }
                    stpLastMeasuredStep = stpCurrentStep;
                }

                // Landing on a connection figure completes it again and moves forward, as in
                // MoveToNextStep.
                if (lnCurrentLine.ParentFigure.IsConnectionFigure) {
                        if(!SetInstrumentAngularError(enmReversalMeasurementType.MultipleRoll))
                        {
                            CancelMeasurement();
                            return false;
                        }
                        lnCurrentLine.ParentFigure.IsMeasured = true;
                        lnCurrentLine.ParentFigure.FirstLine.IsMeasured = true;
                        lnCurrentLine.ParentFigure.FirstStep.IsMeasured = true;

                        if (lnCurrentLine.ParentFigure.ParentFigure.Lines.Where(p => p.IsMeasured).Count() == lnCurrentLine.ParentFigure.ParentFigure.Lines.Count())
                        {
                            lnCurrentLine.ParentFigure.ParentFigure.IsMeasured = true;
                        }
                        return MoveToNextStep();
                    }
                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Reopens the steps tied to the current step. When the current step has a multi-axis
        /// device base step, the cursor moves to that base step and its line. In MultiAxis mode the
        /// partner step is reopened (a partner must exist), and Wobble figures stop there. In other
        /// modes CommitParallelLineStep runs for the current step. Finally, any step measured
        /// together with it by a multi-axis device is reopened.
        /// </summary>
        private void MovePreviousMultiAxisStep()
        {
            CStep stpPreviousMultiAxisSteps = stpCurrentStep.ParentLine.ParentFigure.GetMultiaxisDeviceBaseStep(stpCurrentStep);

            if (stpPreviousMultiAxisSteps != null)
            {
                this.stpCurrentStep.IsNextStep = false;
                this.stpCurrentStep = stpPreviousMultiAxisSteps;
                stpPreviousMultiAxisSteps.IsMeasured = false;
                stpPreviousMultiAxisSteps.IsNextStep = true;
                lnCurrentLine = stpPreviousMultiAxisSteps.ParentLine;
            }
            if (figCurrentFigure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis)
            {
                figCurrentFigure.GetMultiAxisStep(stpCurrentStep).IsMeasured = false;
                if (figCurrentFigure.FigureType == enmFigureType.Wobble)
                    return;
            }
            else
            {
                CommitParallelLineStep(stpCurrentStep);
            }
            CStep stpDeviceMultiAxis = figCurrentFigure.GetMultiaxisDeviceStep(stpCurrentStep);
            if (stpDeviceMultiAxis != null)
                stpDeviceMultiAxis.IsMeasured = false;
        }

        #endregion

        #region Schritt wiederholen

        /// <summary>
        /// Leaves every step flag unchanged and only announces the ready state again, so the
        /// current step is measured anew. It is ignored when no run is active or the run is
        /// suspended.
        /// </summary>
        public void RepeatStep()
        {
            CTrace.TraceStartMethod();
            if (!objMeasurement.IsMeasuring || objMeasurement.IsSuspended) return;
            objMeasurement.MeasurementState = enmMeasurementState.StepReadyForMeasuring;
            OnMeasurementStepStateChanged(this, new SMeasurementStepCompletedArgs(figCurrentFigure, lnCurrentLine, stpCurrentStep));
            CTrace.TraceEndMethod();
        }
        #endregion

        #region Messung abbrechen

        /// <summary>
        /// Aborts the active run. Sampling is stopped on a worker while an info window waits for
        /// it. Then the measured and measuring flags, instrument error flags and reversal
        /// confirmations are cleared on the top-level figures and their children, the WyBus devices
        /// are disconnected, and the cursor is cleared. Errors in device cancel or disconnect are
        /// traced one by one.
        /// </summary>
        public void CancelMeasurement()
        {
            if (!objMeasurement.IsMeasuring || objMeasurement.IsSuspended) return;

            CTrace.TraceStartMethod();
            CTrace.TraceInformation("Cancel Measurement!");

            // Cleared before the worker starts, so the loop below waits for this stop and not for
            // an earlier one.
            bStopSampling = false;

            BackgroundWorker bw = new();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += bw_StopSampling;
            bw.RunWorkerAsync();

            FInfo frmInfo = new(Translation.txt_stopping_measurement, true);
            frmInfo.Show();
            frmInfo.Refresh();
            try
            {
                // Polls every 10 ms while pumping messages. A cancel in the info window aborts the
                // device manager and stops waiting, even if StopSampling has not returned.
                while (!bStopSampling)
                {
                    if (frmInfo.IsCanceled)
                    {
                        try
                        {
                            objMeasurement.DeviceManager.Cancel();
                            CTrace.TraceInformation("WyBus Cancel successful!");
                        }
                        catch (Exception ex)
                        {
                            CTrace.TraceWarning("WyBus Cancel failed! Error:" + ex.Message);
                            ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                            CTrace.TraceException(this, args);
                        }
                        bw.CancelAsync();
                        break;
                    }
                    Thread.Sleep(10);
                    Application.DoEvents();
                }

                // Only the selected figure gets a full ResetMeasurement; the other figures only
                // have their flags cleared below.
                objMeasurement.SelectedFigure.ResetMeasurement();
                objMeasurement.IsCompleted = false;
                objMeasurement.IsMeasuring = false;

                foreach (CFigure f in objMeasurement.Figures)
                {
                    f.CanDrawSineFit = true;
                    f.IsMeasured = false;
                    f.IsMeasuring = false;
                    f.IsInstrumentParalelismErrorSet = false;
                    f.IsInstrumentAngularErrorSet = false;

                    foreach (CFigure c in f.ChildFigures)
                    {
                        c.IsMeasured = false;
                        c.IsMeasuring = false;
                        c.IsInstrumentParalelismErrorSet = false;
                        c.IsInstrumentAngularErrorSet = false;
                    }

                    // MoveToNextStep marks a connection figure's first line and step measured
                    // directly, so the first connection child found is cleared here.
                    CFigure ccf = f.ChildFigures.Find(p => p.IsConnectionFigure);
                    if (ccf != null)
                    {
                        ccf.FirstLine.IsMeasured = false;
                        ccf.FirstStep.IsMeasured = false;
                        ccf.FirstStep.IsNextStep = false;
                    }

                    //  The messages are to be confirmed again if the measurement is canceled
                    foreach (CFigureDevice fd in f.FigureDevices)
                    {
                        fd.Device.IsReversalMeasurementConfirmed = false;
                        // Only devices with a WyBus object are disconnected. A failing disconnect
                        // is traced, and the loop continues with the next device.
                        if (fd.Device.WyBusDeviceObj != null)
                        {
                            try
                            {
                                fd.Device.WyBusDeviceObj.Disconnect();
                                CTrace.TraceInformation(fd.Device.Name + " disconnect successfully!");
                            }
                            catch (Exception ex)
                            {
                                CTrace.TraceWarning(fd.Device.Name + " disconnect failed! Error:" + ex.Message);
                                ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                                CTrace.TraceException(this, args);
                            }
                        }
                    }
                }
                // With the cursor cleared, a later MoveToPreviousStep takes its no-figure branch.
                this.figCurrentFigure = null;
                lnCurrentLine = null;
                stpCurrentStep = null;

                //  deregister for error event
                foreach (CMeasurementDevice d in objMeasurement.DeviceManager.MeasurementDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Ls))
                    d.LaserError -= objDevice_LaserError;
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("Cancel Measurement failed! Error:" + ex.Message);
                ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }
            frmInfo.Close();
            frmInfo.Dispose();
            CTrace.TraceEndMethod();
        }
        /// <summary>
        /// Worker body for CancelMeasurement and ConfirmMeasurement. Every exception is caught and
        /// traced, and the finally block sets bStopSampling in every case, so the waiting loops
        /// end.
        /// </summary>
        private void bw_StopSampling(object sender, DoWorkEventArgs e)
        {
            try
            {
                CTrace.TraceStartMethod();
                objMeasurement.DeviceManager.StopSampling();
            }
            catch (Exception ex)
            {
                CTrace.TraceInformation("WyBus StopSampling failed!");
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }
            finally
            {
                CTrace.TraceEndMethod();
                bStopSampling = true;
            }
        }
        #endregion


        #region Methoden to sort the figures and lines

        /// <summary>
        /// Chooses the figure to measure next. With MeasureAllFigures it is the first unmeasured
        /// top-level figure. Otherwise the candidates are all figures minus complex figures that
        /// use the LongTranLongTran sequence, with connection measurements added as figures and
        /// complex figures moved to the front. Measuring-beam figures are taken out and measured
        /// before all others. Example: A, complex C (another sequence) and an unmeasured beam B
        /// give B; once B is measured, C, then A.
        /// </summary>
        private CFigure GetNextNotMeasuredFigure()
        {
            if (Config.GeneralSettings.MeasureAllFigures)
            {
                return objMeasurement.Figures.FirstOrDefault(f => !f.IsMeasured);
            }
            else
            {
                //  Alle selektierten Messaufbauten holen
                List<CFigure> lstSelectedFigures = objMeasurement.AllFigures;

                //  Alle Zusammengesetzten Messaufbauten holen, Messdreieck von links und Messdreieck von rechts
                List<CFigure> lstComplexFigures = lstSelectedFigures.FindAll(f => f.IsComplexFigure).FindAll(f => ((CFigComplexFigure)f).LineMeasurementSequence == enmLineMeasurementSequence.LongTranLongTran);

                //  Einzelne Messdreiecke aus der Liste herausnehmen
                foreach (CFigure fig in lstComplexFigures)
                    lstSelectedFigures.Remove(fig);

                //  11.01.2010  Messstrecken (Angle_Calsaria_SCS etc) vom Ende in den Anfang der Liste
                List<CFigure> lstFigMeasuringBeams = lstSelectedFigures.FindAll(p => p.FigureType == enmFigureType.MeasuringBeam || p.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints).ToList();
                //  Messstrecken ebenfalls alle aus der Liste rauslöschen
                foreach (CFigure f in lstFigMeasuringBeams)
                    lstSelectedFigures.Remove(f);

                lstSelectedFigures.AddRange(objMeasurement.AllConnectionMeasurements.Select(cm => cm.ToFigure(objMeasurement)));

                // OrderByDescending on a bool puts complex figures first and keeps the original
                // order within each group, since LINQ ordering is stable.
                lstSelectedFigures = lstSelectedFigures.OrderByDescending(f => f.IsComplexFigure).ToList();
                
                //  Als erstes alle die Figuren messen, die im Messstrahl falten
                if (lstFigMeasuringBeams.Where(p => !p.IsMeasured).Count() > 0)
                    return lstFigMeasuringBeams.FirstOrDefault(f => !f.IsMeasured);
                else
                    return lstSelectedFigures.FirstOrDefault(f => !f.IsMeasured);
            }
        }
        #endregion

        #region  Messpunkt Richtung anpassen

        /// <summary>
        /// Raises the device direction event when the cursor has moved to a different line. It
        /// returns early when there is no current line, no measured line yet, or the current line
        /// is the last measured one. The step's RotateDevice value chooses which devices to turn;
        /// AsBefore turns none and raises nothing.
        /// </summary>
        private void CheckDeviceDirection()
        {
            CLine lnLastMeasuredLine = figCurrentFigure.LastMeasuredLine;
            if (lnCurrentLine == null) return;
            if (lnLastMeasuredLine == null || lnCurrentLine.Equals(lnLastMeasuredLine)) return;    // if there is no line left, a reversal are not necessary

            try
            {
                CTrace.TraceStartMethod();
                // In a complex figure built only of Grid children (connection figures ignored)
                // that share one named reference device for X and Y, only steps of the first such
                // child can trigger a rotation.
                if (figCurrentFigure.IsComplexFigure)
                {
                    if (figCurrentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.Grid).Count() ==
                        figCurrentFigure.ChildFigures.Where(p => !p.IsConnectionFigure).Count() &&
                        figCurrentFigure.ReferenceDeviceX != null && figCurrentFigure.ReferenceDeviceY != null && figCurrentFigure.ReferenceDeviceX.Name == figCurrentFigure.ReferenceDeviceY.Name)
                    {
                        if (stpCurrentStep.ParentLine.ParentFigure != figCurrentFigure.ChildFigures.Where(p => !p.IsConnectionFigure).First())
                            return;
                    }
                }
                CStep stpLastStep = figCurrentFigure.GetLastMeasuredStep();
                CFigureDevice meassureDevice = figCurrentFigure.FigureDevices.GetFigureMeasurementDevice(stpCurrentStep);
                CFigureDevice referenceDevice = figCurrentFigure.FigureDevices.GetFigureReferenceDevice(stpCurrentStep);
                // The reference device of the last measured step lets the code tell whether the
                // reference device changes with this step.
                CFigureDevice lastReferenceDevice = (stpLastStep == null) ? null : figCurrentFigure.FigureDevices.GetFigureReferenceDevice(stpLastStep);

                if (stpCurrentStep.RotateDevice != enmRotateDevice.AsBefore)
                {
                    List<CFigureDevice> deviceToRotate = new List<CFigureDevice>();
                    switch (stpCurrentStep.RotateDevice)
                    {
                        case enmRotateDevice.AgainstMeasurementDirection:  // use opposite direction of measurement and reference device
                            if (meassureDevice != null)
                                deviceToRotate.Add(meassureDevice);
                            break;
                        // MeasurementDirection turns the measurement device and, when it differs
                        // from the last step's, the reference device too.
                        case enmRotateDevice.MeasurementDirection:
                            if (meassureDevice != null)
                                deviceToRotate.Add(meassureDevice);
                            if (referenceDevice != null && !referenceDevice.Equals(lastReferenceDevice))
                                deviceToRotate.Add(referenceDevice);
                            break;
                        // ChangeDeviceDirection turns the reference device when it changed, and
                        // whenever its direction is diagonal.
                        case enmRotateDevice.ChangeDeviceDirection:
                            if (referenceDevice != null)
                            {
                                if (!(referenceDevice.Equals(lastReferenceDevice)) || referenceDevice.DeviceDirection.Abs() == enmMeasurementDirection.PosDiagonal)
                                    deviceToRotate.Add(referenceDevice);
                            }
                            break;
                    }

                    // The event is raised only when the configuration asks for it, and the list
                    // may be empty.
                    if (Config.ProcessFlow.FireReferenceDeviceDirectionChangedEvent)
                        OnMeasurementDeviceDirectionChanged(this, figCurrentFigure, deviceToRotate);
                }
                return;
            }
            catch (Exception ex)
            {
                // Unlike most methods here, errors are also shown to the user.
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Decides per bubble level whether a reversal measurement is needed because the step
        /// length changed. It returns false only when a device's reversal measurement reports it
        /// was cancelled. Non-absolute figures and spindle or rotary plate figures need none. For
        /// each current BubbleLevel measurement device, three steps are checked in turn against its
        /// LastStepLength on the same axis: the current step, the device multi-axis step, and, when
        /// there is no device step, the multi-axis step.
        /// </summary>
        private bool CheckReversalMeasurement()
        {
            CTrace.TraceStartMethod();
            if (!figCurrentFigure.IsAbsolute) return true;
            if(figCurrentFigure.BaseFigure == enmBaseFigures.Spindle || 
                figCurrentFigure.BaseFigure == enmBaseFigures.SpindleToRotaryPlate || 
                figCurrentFigure.BaseFigure == enmBaseFigures.RotaryPlate) { return true; }
            foreach (CFigureDevice fd in figCurrentFigure.FigureDevices.CurrentDevices)
            {
                if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.BubbleLevel && fd.IsMeasurementDevice)
                {
                    FReversalMeasurementMessageBox blgMessageBox = null;
                    // Lengths are compared after rounding to 3 decimals, so 200.0004 and 200.0
                    // count as equal, while 200.0 and 250.0 differ. On the top figure's first step
                    // no dialog is shown, and the reversal measurement is started directly
                    // (MultipleRoll for connection figures).
                    if (Math.Round(stpCurrentStep.StepLength, 3, MidpointRounding.AwayFromZero) !=
                        Math.Round(fd.Device.LastStepLength, 3, MidpointRounding.AwayFromZero) && stpCurrentStep.MeasurementDirection.Abs() ==
                        fd.DeviceDirection.Abs())
                    {
                        if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.BubbleLevel &&
                            stpCurrentStep != (figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure.FirstStep : figCurrentFigure.FirstStep))
                        {
                            // A LastStepLength of 0.0, the value StartMeasurement sets before any
                            // commit, selects the device-change message. Otherwise a device whose
                            // reversal was already confirmed gets the step-length dialog without
                            // the trailing true argument, and the others get it with that
                            // argument.
                            if (fd.Device.LastStepLength == 0.0)   //  80-300-Träger-Parallelmessung
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_measurement_device_reversal_measurement_required, objMeasurement.DeviceManager,
                                                                                   new List<CFigureDevice> {fd}, fd.Device, true);
                            }
                            else if (fd.Device.IsReversalMeasurementConfirmed)
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_step_length_has_measurement_base_changed,
                                                                                   objMeasurement.DeviceManager, new List<CFigureDevice> {fd}, fd.Device);    //new parameter showCheckBox added default false
                            }
                            else
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_step_length_has_measurement_base_changed,
                                                                                   objMeasurement.DeviceManager, new List<CFigureDevice> { fd }, fd.Device, true);
                            }
                            blgMessageBox.ShowDialog();
                            blgMessageBox.Close();
                            blgMessageBox.Dispose();
                        }
                        else if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.AngleTransducerHDA &&
                                 stpCurrentStep != (figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure.FirstStep : figCurrentFigure.FirstStep))
                        {
                            FChangeDeviceMessageBox blgChangeDevice =
                                new FChangeDeviceMessageBox(Translation.msg_reversal_measurement_required, objMeasurement.DeviceManager, new List<CFigureDevice> {fd});
                            blgChangeDevice.ShowDialog();
                            blgChangeDevice.Close();
                            blgChangeDevice.Dispose();
                        }
                        else if (figCurrentFigure.IsConnectionFigure) fd.Device.PerformReversalMeasurement(enmReversalMeasurementType.MultipleRoll);
                        else                                          fd.Device.PerformReversalMeasurement();

                        // The scatter limit is taken from the device after its dialog or reversal
                        // measurement and stored in the measurement.
                        OnScatterLimitChanged(fd.Device.ScatterLimit);
                    }

                    // The same check runs for a step that a multi-axis device measures together
                    // with the current step.
                    CStep stpDeviceMultiAxis = figCurrentFigure.GetMultiaxisDeviceStep(stpCurrentStep);
                    if (stpDeviceMultiAxis != null && Math.Round(stpDeviceMultiAxis.StepLength, 3, MidpointRounding.AwayFromZero) != Math.Round(fd.Device.LastStepLength, 3, MidpointRounding.AwayFromZero) && stpDeviceMultiAxis.MeasurementDirection.Abs() ==
                        fd.DeviceDirection.Abs())
                    {
                        if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.BubbleLevel &&
                            stpCurrentStep != (figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure.FirstStep : figCurrentFigure.FirstStep))
                        {
                            if (fd.Device.LastStepLength == 0.0)   //  80-300-Träger-Parallelmessung
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_measurement_device_reversal_measurement_required, objMeasurement.DeviceManager,
                                                                                   new List<CFigureDevice> {fd}, fd.Device, true);
                            }
                            else if (fd.Device.IsReversalMeasurementConfirmed)
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_step_length_has_measurement_base_changed, objMeasurement.DeviceManager, new List<CFigureDevice> {fd}, fd.Device);
                            }
                            else
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_step_length_has_measurement_base_changed, objMeasurement.DeviceManager, new List<CFigureDevice> { fd }, fd.Device, true);
                            }
                            blgMessageBox.ShowDialog();
                            blgMessageBox.Close();
                            blgMessageBox.Dispose();
                        }
                        else if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.AngleTransducerHDA &&
                                 stpCurrentStep != (figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure.FirstStep : figCurrentFigure.FirstStep))
                        {
                            FChangeDeviceMessageBox blgChangeDevice =
                                new FChangeDeviceMessageBox(Translation.msg_reversal_measurement_required, objMeasurement.DeviceManager, new List<CFigureDevice> {fd});
                            blgChangeDevice.ShowDialog();
                            blgChangeDevice.Close();
                            blgChangeDevice.Dispose();
                        }
                        else if (figCurrentFigure.IsConnectionFigure) fd.Device.PerformReversalMeasurement(enmReversalMeasurementType.MultipleRoll);
                        else                                          fd.Device.PerformReversalMeasurement();

                        OnScatterLimitChanged(fd.Device.ScatterLimit);
                    }
                    // The multi-axis partner step is checked only when there is no device
                    // multi-axis step.
                    CStep stpMultiAxis = figCurrentFigure.GetMultiAxisStep(stpCurrentStep);
                    if (stpMultiAxis != null && stpDeviceMultiAxis == null && Math.Round(stpMultiAxis.StepLength, 3, MidpointRounding.AwayFromZero) != Math.Round(fd.Device.LastStepLength, 3, MidpointRounding.AwayFromZero) && stpMultiAxis.MeasurementDirection.Abs() ==
                        fd.DeviceDirection.Abs())
                    {
                        if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.BubbleLevel &&
                            stpCurrentStep != (figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure.FirstStep : figCurrentFigure.FirstStep))
                        {
                            if (fd.Device.LastStepLength == 0.0)   //  80-300-Träger-Parallelmessung
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_measurement_device_reversal_measurement_required, objMeasurement.DeviceManager,
                                                                                   new List<CFigureDevice> {fd}, fd.Device, true);
                            }
                            else if (fd.Device.IsReversalMeasurementConfirmed)
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_step_length_has_measurement_base_changed, objMeasurement.DeviceManager, new List<CFigureDevice> {fd}, fd.Device);
                            }
                            else
                            {
                                blgMessageBox = new FReversalMeasurementMessageBox(Translation.msg_change_of_step_length_has_measurement_base_changed, objMeasurement.DeviceManager, new List<CFigureDevice> {fd}, fd.Device, true);
                            }
                            blgMessageBox.ShowDialog();
                            blgMessageBox.Close();
                            blgMessageBox.Dispose();
                        }
                        else if (fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.AngleTransducerHDA &&
                                 stpCurrentStep != (figCurrentFigure.IsChildFigure ? figCurrentFigure.ParentFigure.FirstStep : figCurrentFigure.FirstStep))
                        {
                            FChangeDeviceMessageBox blgChangeDevice =
                                new FChangeDeviceMessageBox(Translation.msg_reversal_measurement_required, objMeasurement.DeviceManager, new List<CFigureDevice> {fd});
                            blgChangeDevice.ShowDialog();
                            blgChangeDevice.Close();
                            blgChangeDevice.Dispose();
                        }
                        else if (figCurrentFigure.IsConnectionFigure) fd.Device.PerformReversalMeasurement(enmReversalMeasurementType.MultipleRoll);
                        else                                          fd.Device.PerformReversalMeasurement();

                        OnScatterLimitChanged(fd.Device.ScatterLimit);
                    }
                    // A cancelled reversal measurement ends the check for all remaining devices.
                    if(fd.Device.ReversalMeasurement != null && fd.Device.ReversalMeasurement.IsMeasurementCancelled)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region  Instrument-Winkelfehler einrichten

        /// <summary>
        /// Shows the instrument error dialog for the current line's figure unless the matching
        /// error is already set. Roll is skipped after IsInstrumentAngularErrorSet and Parallelism
        /// after IsInstrumentParalelismErrorSet; MultipleRoll is always shown. The changed event is
        /// raised whatever the result. Cancel also sets the cancelled flag, and only OK returns
        /// true.
        /// </summary>
        private bool SetInstrumentAngularError(enmReversalMeasurementType reversalMeasurementType)
        {
            if ((figCurrentFigure.IsInstrumentAngularErrorSet && reversalMeasurementType == enmReversalMeasurementType.Roll) ||
                (figCurrentFigure.IsInstrumentParalelismErrorSet && reversalMeasurementType == enmReversalMeasurementType.Parallelism))
            {
                return true;
            }

            FSetInstrumentAngularError fAngularError = new(lnCurrentLine.ParentFigure, reversalMeasurementType, objMeasurement.DeviceManager );
            DialogResult result = fAngularError.ShowDialog(objMeasurement.ParentForm);
            fAngularError.Close();
            fAngularError.Dispose();
            OnInstrumentAngularErrorChanged(this, lnCurrentLine.ParentFigure);
            if (result == DialogResult.Cancel)
            {
                blnIsMeasurementCancelled = true;
            }
            return result == DialogResult.OK;
        }
        #endregion

        #region Schritt, der vor dem aktuellen Schritt zu messenden wäre

        //  liefert den Schritt, der vor dem aktuellen Schritt zu messenden wäre
        private CStep GetPreviousStep()
        {
            try
            {
                CTrace.TraceStartMethod();
                if (stpCurrentStep.IsFirstLineStep)
                    return null;
                else
                    return stpCurrentStep.ParentLine.Steps.FindLast(step => step.IsMeasured);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }

        }

        /// <summary>
        /// Finds the step to reopen when backing up: the last measured step other than the current
        /// one, searched over the multi-axis lines in MultiAxis mode and over the non-cross lines
        /// otherwise. When the measurement device is multi-axis in MultiAxis mode, or the figure's
        /// measurement device is multi-axis, the step must lie on the device's axis. Otherwise the
        /// direction test compares a step with itself, so every measured step qualifies. Returns
        /// null when none is found.
        /// </summary>
        private CStep GetLastMeasuredStep()
        {
            CFigureDevice fd = figCurrentFigure.FigureDevices.GetFigureMeasurementDevice(stpCurrentStep);
            return (figCurrentFigure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis ?
                figCurrentFigure.Lines.FindAll(ln => ln.IsMultiaxisMeasurementLine).SelectMany(ln => ln.Steps) :
                figCurrentFigure.Lines.FindAll(ln => !ln.IsCrossMeasuringLine).SelectMany(ln => ln.Steps)).LastOrDefault(
                stp => stp.IsMeasured && !stp.Equals(stpCurrentStep) && stp.MeasurementDirection.Abs() ==
                        (fd != null ? ((fd.Device.IsMultiAxisDevice && figCurrentFigure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis) || (figCurrentFigure.IsMeasurementDeviceMultiaxis()) ? fd.DeviceDirection.Abs() : stp.MeasurementDirection.Abs()) : stp.MeasurementDirection.Abs()));
        }

        private void MarkDevicesForReversalMeasurement(CFigure figLastFigure, CStep stpCurrentStep, CStep stpLastStep)
        {
            if (!figCurrentFigure.IsAbsolute) return;
            if (stpLastStep == null) return;  //  if the last step is not available, reversal is not necessary
            CMeasurementDevice crntStepDev = figCurrentFigure.FigureDevices.GetMeasurementDevice(stpCurrentStep);
            CMeasurementDevice lastStepDev = figLastFigure.FigureDevices.GetMeasurementDevice(stpLastStep);
            if (crntStepDev == null) return;
            if (crntStepDev.Equals(lastStepDev) && stpCurrentStep.StepLength != stpLastStep.StepLength)
            {
                crntStepDev.IsReversalMeasurementPerformed = false;
            }
        }
        #endregion

        #region Messung bestätigen

        /// <summary>
        /// Completes the run. Measured figures update their reference angles, confirmations are
        /// cleared, and the end time and application version are recorded. The measurement is saved
        /// before sampling is stopped and the devices are disconnected. For a complex first figure
        /// that can change reference, its first sub-figure is selected. Then the first figure is
        /// focused, and IsMeasuring is set to false last.
        /// </summary>
        public void ConfirmMeasurement()
        {
            if (!objMeasurement.IsMeasuring || objMeasurement.IsSuspended) return;

            CTrace.TraceStartMethod();
            CTrace.TraceInformation("Confirm Measurement!");

            foreach (CFigure f in objMeasurement.Figures)
            {
                if (f.IsMeasured) f.UpdateMeasuredReferenceAngles();

                foreach (CFigureDevice fd in f.FigureDevices)
                {
                    fd.Device.IsReversalMeasurementConfirmed = false;
                }
            }
            //  Messzeit notieren
            objMeasurement.DateTimeEnd = DateTime.Now;
            //  Software version notieren
            objMeasurement.SofwareVersionCurrentMeasurement = Application.ProductVersion;
            // Saving comes before stopping sampling, so failures in the stop or disconnect steps
            // below do not affect what was written.
            objMeasurement.Save();

            objMeasurement.CalculateMeasurementBounds();
            bStopSampling = false;

            BackgroundWorker bw = new();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += bw_StopSampling;
            bw.RunWorkerAsync();

            FInfo frmInfo = new(Translation.txt_stopping_measurement, true);
            frmInfo.Show();
            frmInfo.Refresh();
            try
            {
                // Same wait loop as in CancelMeasurement: 10 ms polling with message pumping, and
                // an early exit when the info window is cancelled.
                while (!bStopSampling)
                {
                    if (frmInfo.IsCanceled)
                    {
                        try
                        {
                            objMeasurement.DeviceManager.Cancel();
                            CTrace.TraceInformation("WyBus Cancel successful!");
                        }
                        catch (Exception ex)
                        {
                            CTrace.TraceWarning("WyBus Cancel failed! Error:" + ex.Message);
                            ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                            CTrace.TraceException(this, args);
                        }
                        bw.CancelAsync();
                        break;
                    }
                    Thread.Sleep(10);
                    Application.DoEvents();
                }

                foreach (CFigure f in objMeasurement.Figures)
                {
                    // The WyBus devices of every top-level figure are disconnected. A device that
                    // fails is traced, and the loop continues.
                    foreach (CFigureDevice fd in f.FigureDevices)
                    {
                        if (fd.Device.WyBusDeviceObj != null)
                        {
                            try
                            {
                                fd.Device.WyBusDeviceObj.Disconnect();
                                CTrace.TraceInformation(fd.Device.Name + " disconnect successfully!");
                            }
                            catch (Exception ex)
                            {
                                CTrace.TraceWarning(fd.Device.Name + " disconnect failed! Error:" + ex.Message);
                                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                                CTrace.TraceException(this, args);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("Confirm Measurement failed! Error:" + ex.Message);
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }
            //  For ComplexFigures and (CanChangeReference==true) -> first SubFigure be the reference figure
            if (objMeasurement.FirstFigure.IsComplexFigure && objMeasurement.FirstFigure.CanChangeReference)
            {
                objMeasurement.FirstFigure.SelectSubFigure(objMeasurement.FirstFigure.ChildFigures.FirstOrDefault(), true);  //  select first SubFigure
            }
            // The sub-figure selection and the focus run even if stopping or disconnecting failed,
            // since they follow the catch block.
            objMeasurement.FocusFigure(objMeasurement.FirstFigure);  // focus on first Figure


            objMeasurement.IsMeasuring = false;
            frmInfo.Close();
            frmInfo.Dispose();
            CTrace.TraceEndMethod();
        }
        #endregion

        #region Aktuelle Linie zurücksetzen

        /// <summary>
        /// Clears every step of the current line and their multi-axis partners, reopens the line,
        /// and then lets MoveToNextStep choose the cursor again, which can land on an earlier
        /// unmeasured line or figure. It does nothing when there is no current line and, unlike the
        /// other commands, does not check that a run is active. Errors are shown to the user.
        /// </summary>
        public void ResetLine()
        {
            if (lnCurrentLine == null) return;

            try
            {
                foreach (CStep step in lnCurrentLine.Steps)
                {
                    CStep stp = figCurrentFigure.GetMultiAxisStep(step);
                    step.IsMeasured = false;
                    if (stp != null)
                        stp.IsMeasured = false;
                }
                lnCurrentLine.IsMeasured = false;
                stpCurrentStep.IsNextStep = false;
                lnCurrentLine.GetFirstNotMeasuredStep().IsNextStep = true;
                MoveToNextStep();
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
        }
        #endregion

        #region Referenzen wechseln

        /// <summary>
        /// Shows the 2D reference move dialog while the state is MovingReference2D, then returns to
        /// StepReadyForMeasuring whatever the result. It records and returns whether the dialog
        /// closed with OK. Neither state change is announced through MeasurementStepStateChanged.
        /// </summary>
        public bool SwapReference(Form frmParentForm)
        {
            //  Set State of messprocessor to MeasurementState.MovingReference2D
            objMeasurement.MeasurementState = enmMeasurementState.MovingReference2D;
            FMoveReferenceDevice2D blgRef = new FMoveReferenceDevice2D(objMeasurement.DeviceManager, this);
            DialogResult result = blgRef.ShowDialog(frmParentForm);
            blgRef.Close();
            blgRef.Dispose();
            //  Reset State of messprocessor to MeasurementState.StepReadyForMeasuring
            objMeasurement.MeasurementState = enmMeasurementState.StepReadyForMeasuring;
            blnReferenceDevicesSwapped = (result == DialogResult.OK);
            return (result == DialogResult.OK);
        }
        #endregion

        /// <summary>
        /// Detaches the processor from the devices and the device manager and releases the sound
        /// player. The player is released only once; a second call skips it.
        /// </summary>
        public void Dispose()
        {
            //  detach event handler to CMeasurementProcessor
            foreach (CMeasurementDevice dev in objMeasurement.DeviceManager.MeasurementDevices)
            {
                dev.DettachEvents(this);
            }
            if (objSoundPlayer != null)
            {
                objSoundPlayer.Dispose();
                objSoundPlayer = null;
            }

            //  deregister for error event
            foreach (CMeasurementDevice d in objMeasurement.DeviceManager.MeasurementDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Ls))
                d.LaserError -= objDevice_LaserError;
            objMeasurement.DeviceManager.ZapperStateChanged -= DeviceManager_ZapperStateChanged;
        }

        #region Methoden zum Verteilen von Events

        /// <summary>
        /// Forwards device reversal events. OnReversalMeasurementStateChanged passes the processor
        /// as sender, so listeners do not see the originating device.
        /// </summary>
        private void objDevice_ReversalMeasurementStateChanged(object sender, enmReversalMeasurementState reversalMeasurementState, enmReversalMeasurementStep step, string strStateInfo)
        {
            OnReversalMeasurementStateChanged(sender, reversalMeasurementState, step, strStateInfo);
        }

        /// <summary>
        /// Forwards laser errors with the device as sender.
        /// </summary>
        private void objDevice_LaserError(object objSender, SLaserErrorEventArgs args)
        {
            if (LaserError != null)
                LaserError(objSender, args);
        }

        public void OnMeasurementStarting(object sender, CMeasurement objMeasurement)
        {
            if (MeasurementStarting != null)
                MeasurementStarting(sender, objMeasurement);
        }

        /// <summary>
        /// Passes the measurement's current MeasurementState, so callers set MeasurementState
        /// before calling. DoEvents then pumps pending UI messages after every notification. This
        /// lets the UI repaint during long operations, but it also lets other UI input run in
        /// between.
        /// </summary>
        public void OnMeasurementStepStateChanged(object sender, SMeasurementStepCompletedArgs args)
        {
            if (MeasurementStepStateChanged != null)
                MeasurementStepStateChanged(sender, objMeasurement.MeasurementState, args);
            Application.DoEvents();
        }

        public void OnRepaintLayoutControls(object sender, System.EventArgs args)
        {
            if (RepaintLayoutControls != null)
                RepaintLayoutControls(sender, args);
        }

        public void OnMeasurementDeviceChanged(object sender, CMeasurementDevice mdLongitudinal, CMeasurementDevice mdTransversal, bool blnIsReferenceDevice)
        {
            if (MeasurementDeviceChanged != null)
                MeasurementDeviceChanged(sender, mdLongitudinal, mdTransversal, blnIsReferenceDevice);
        }

        public void OnCurrentUsedMeasurementDevicesChanged(object sender, CFigure figCurrentFigure, List<CFigureDevice> lstLastFigureDevices, List<CFigureDevice> lstFigureDevices)
        {
            if (CurrentUsedMeasurementDevicesChanged != null)
                CurrentUsedMeasurementDevicesChanged(sender, figCurrentFigure, lstLastFigureDevices, lstFigureDevices);
        }

        public void OnCurrentMeasuringFigureChanged(object sender, CFigure f)
        {
            if (CurrentMeasuringFigureChanged != null)
                CurrentMeasuringFigureChanged(sender, f);
        }

        public void OnCurrentMeasuringLineChanged(object sender, CLine l)
        {
            if (CurrentMeasuringLineChanged != null)
                CurrentMeasuringLineChanged(sender, l);
        }

        public void OnInstrumentAngularErrorChanged(object sender, CFigure f)
        {
            if (InstrumentAngularErrorChanged != null)
                InstrumentAngularErrorChanged(sender, f);
        }

        public void OnMeasurementCanceled(object sender)
        {
            if (MeasurementCanceled != null)
                MeasurementCanceled(sender, objMeasurement);
        }

        public void OnMeasurementDeviceDirectionChanged(object sender, CFigure fig, List<CFigureDevice> lstFigureDevices)
        {
            if (MeasurementDeviceDirectionChanged != null)
                MeasurementDeviceDirectionChanged(sender, fig, lstFigureDevices);
        }

        public void OnReversalMeasurementStateChanged(object sender, enmReversalMeasurementState rms, enmReversalMeasurementStep stp, string strInfo)
        {
            if (ReversalMeasurementStateChanged != null)
                ReversalMeasurementStateChanged(this, rms, stp, strInfo);
        }

        /// <summary>
        /// Stores the limit in the measurement before raising the event. This applies both to
        /// limits chosen in the scatter dialog and to limits reported by devices after a reversal
        /// measurement.
        /// </summary>
        public void OnScatterLimitChanged(double dblNewScatterLimit)
        {
            objMeasurement.ScatterLimit = dblNewScatterLimit;
            if (ScatterLimitChanged != null)
                ScatterLimitChanged(this, dblNewScatterLimit);
        }

        /// <summary>
        /// Forwards zapper state changes with the original sender.
        /// </summary>
        private void DeviceManager_ZapperStateChanged(object sender, SZapperStateEventArgs e)
        {
            if (ZapperStateChanged != null)
                ZapperStateChanged(sender, e);
        }
        #endregion
    }
}
