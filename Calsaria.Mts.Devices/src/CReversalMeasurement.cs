/*
 * Runs an interactive reversal measurement on one measurement device and reports each change of
 * state and step through ReversalMeasurementStateChanged. The constructors start the first
 * repetition and then open FReversalMeasurement as a modal dialog, passing it this object. Each
 * StartMeasuring call appends a CReversalValues entry and makes it the current one. MeasureStep
 * stores the device's stable angle in the slot of the current step. CommitStep then advances the
 * step and, at the end of a pair, computes offsets, angular error or height difference, averaged
 * over all selected and completed entries. ZeroOffset, Asymmetry and HeightDifference finish after
 * positions A and B; the angle error types go on through C and D, and ConfirmMeasurement can write
 * the averaged horizontal offset into the device's absolute zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Signature of the state event. The message is empty, a waiting text while MeasureStep waits,
    /// the formatted stable angle after a value is recorded, or the multi-line result text built by
    /// CommitStep.
    /// </summary>
    public delegate void ReversalMeasurementStateChangedHandler(object sender, enmReversalMeasurementState enmReversalMeasurementState, enmReversalMeasurementStep enmReversalMeasurementStep, string strMessage);

    /// <summary>
    /// An instance lasts for one dialog session. Both constructors block in ShowDialog, so once one
    /// returns, IsSucceeded, IsMeasurementCancelled and the result properties hold the outcome.
    /// </summary>
    public class CReversalMeasurement
    {

        #region Standard variables
        /// <summary>
        /// Device whose stable angle is recorded and whose absolute zero ConfirmMeasurement may
        /// rewrite. It also supplies the reference devices, the figure settings, the step distance
        /// and the assessment unit used in the result text.
        /// </summary>
        private CMeasurementDevice objMeasurementDevice;
        /// <summary>
        /// Dialog created by the constructors. CancelMeasurement uses it as the owner of its
        /// question box and closes and disposes it when the user confirms.
        /// </summary>
        private FReversalMeasurement objReversalMeasurement;
        /// <summary>
        /// Initial values only; StartMeasuring sets the step and state again before the dialog
        /// opens.
        /// </summary>
        private enmReversalMeasurementState state = enmReversalMeasurementState.StepReadyForMeasuring;
        private enmReversalMeasurementStep step = enmReversalMeasurementStep.A;
        private enmReversalMeasurementType reversalMeasurementType = enmReversalMeasurementType.ZeroOffset;
        /// <summary>
        /// Set to true only by ConfirmMeasurement. It is set back to false on a cancel request, on
        /// a declined confirmation or when the zero cannot be written.
        /// </summary>
        private bool blnIsSucceeded = false;
        private bool blnIsMeasurementCancelled = false;

        /// <summary>
        /// Holds one entry per StartMeasuring call. The averaging and deviation methods read only
        /// entries whose Selected and IsCompleted are both true.
        /// </summary>
        private List<CReversalValues> objReversalValues = new List<CReversalValues>();
        /// <summary>
        /// After StartMeasuring this is the same object as the last list entry, so values written
        /// through it change the entry that the averages read.
        /// </summary>
        private CReversalValues objCurrentReversalValues = new CReversalValues(0);
        /// <summary>
        /// Read and written only through SelectedReversalMeasurement; no method in this class uses
        /// it.
        /// </summary>
        private CReversalValues objSelectedReversalValues = new CReversalValues(0);

        /// <summary>
        /// Copied from the general settings when the object is built. Later changes come only
        /// through the AngleUnit and AngleUnitFormat setters.
        /// </summary>
        private AngleUnit angleUnit = Config.GeneralSettings.AngleUnit;
        private UnitFormatSettings angleUnitFormat = Config.GeneralSettings.AngleUnitFormat;

        /// <summary>
        /// Results of the most recent CommitStep. HeightDifference holds the reference-corrected
        /// value, HeightDifferenceWithoutRef the plain average, and HeightDifferenceOnlyRef the
        /// amount the correction removed.
        /// </summary>
        private double dblOffsetHorizontal = 0;
        private double dblAngularError = 0;
        private double dblHeightDifference = 0;
        private double dblHeightDifferenceWithoutRef = 0;
        private double dblHeightDifferenceOnlyRef = 0;
        private double dblStandardDeviationHorizontal = 0;
        private double dblStandardDeviationVertical = 0;
        private double dblStandardDeviationParallelism = 0;
        private double dblStandardDeviationHeightDifference = 0;
        /// <summary>
        /// Set as a side effect of the matching GetStandardDeviation method. Horizontal and
        /// Vertical are reset to false when fewer than two entries qualify; Parallelism and
        /// HeightDifference keep their previous value in that case.
        /// </summary>
        private bool blnIsStandardDeviationHorizontalCalculated = false;
        private bool blnIsStandardDeviationVerticalCalculated = false;
        private bool blnIsStandardDeviationParallelismCalculated = false;
        private bool blnIsStandardDeviationHeightDifferenceCalculated = false;

        /// <summary>
        /// One player is reused for both sounds. Assigning Stream before Play selects which sound
        /// plays.
        /// </summary>
        private System.Media.SoundPlayer objSoundPlayer = new System.Media.SoundPlayer();
        #endregion Standard variables

        #region Properties
        /// <summary>
        /// Gets a CMeasurementDevice object
        /// </summary>
        public CMeasurementDevice MeasurementDevice
        {
            get { return objMeasurementDevice; }
        }

        /// <summary>
        /// Gets the current state of the reversal measurement
        /// </summary>
        public enmReversalMeasurementState State
        {
            get { return state; }
        }

        /// <summary>
        /// Gets the current step of the reversal measurement
        /// </summary>
        public enmReversalMeasurementStep Step
        {
            get { return step; }
        }

        /// <summary>
        /// Gets the type of the reversal measurement
        /// </summary>
        public enmReversalMeasurementType ReversalMeasurementType
        {
            get { return reversalMeasurementType; }
        }


        /// <summary>
        /// Gets the list of recorded reversal values
        /// </summary>
        public List<CReversalValues> ReversalValues
        {
            get { return objReversalValues; }
        }

        /// <summary>
        /// Gets a Calsaria.Support.Units.AngleUnit object. By this angle unit the angle is converted.
        /// </summary>
        public Calsaria.Support.Units.AngleUnit AngleUnit
        {
            set
            {
                // Only the unit setter raises AngleUnitChanged; a new format takes effect in the
                // next formatted string without any event.
                angleUnit = value;
                if (AngleUnitChanged != null) AngleUnitChanged(this, value);
            }
            get { return angleUnit; }
        }

        /// <summary>
        /// Gets a Calsaria.Support.Units.UnitFormatSettings object. By this angle unit format the angle is converted.
        /// </summary>
        public Calsaria.Support.Units.UnitFormatSettings AngleUnitFormat
        {
            set { angleUnitFormat = value; }
            get { return angleUnitFormat; }
        }

        public CReversalValues SelectedReversalMeasurement { get => objSelectedReversalValues; set => objSelectedReversalValues = value; }
        /// <summary>
        /// These setters only store the value. Nothing is recomputed, and the next CommitStep
        /// overwrites whatever value it derives.
        /// </summary>
        public double OffsetHorizontal { get => dblOffsetHorizontal; set => dblOffsetHorizontal = value; }
        public double AngularError { get => dblAngularError; set => dblAngularError = value; }
        public double HeightDifference { get => dblHeightDifference; set => dblHeightDifference = value; }
        public double HeightDifferenceWithoutRef { get => dblHeightDifferenceWithoutRef; set => dblHeightDifferenceWithoutRef = value; }
        public double HeightDifferenceOnlyRef { get => dblHeightDifferenceOnlyRef; set => dblHeightDifferenceOnlyRef = value; }
        public double StandardDeviationHorizontal { get => dblStandardDeviationHorizontal; set => dblStandardDeviationHorizontal = value; }
        public double StandardDeviationVertical { get => dblStandardDeviationVertical; set => dblStandardDeviationVertical = value; }
        public double StandardDeviationParallelism { get => dblStandardDeviationParallelism; set => dblStandardDeviationParallelism = value; }
        public double StandardDeviationHeightDifference { get => dblStandardDeviationHeightDifference; set => dblStandardDeviationHeightDifference = value; }
        public bool IsStandardDeviationHorizontalCalculated { get => blnIsStandardDeviationHorizontalCalculated; set => blnIsStandardDeviationHorizontalCalculated = value; }
        public bool IsStandardDeviationVerticalCalculated { get => blnIsStandardDeviationVerticalCalculated; set => blnIsStandardDeviationVerticalCalculated = value; }
        public bool IsStandardDeviationParallelismCalculated { get => blnIsStandardDeviationParallelismCalculated; set => blnIsStandardDeviationParallelismCalculated = value; }
        public bool IsStandardDeviationHeightDifferenceCalculated { get => blnIsStandardDeviationHeightDifferenceCalculated; set => blnIsStandardDeviationHeightDifferenceCalculated = value; }
        public bool IsSucceeded { get => blnIsSucceeded; set => blnIsSucceeded = value; }
        public bool IsMeasurementCancelled { get => blnIsMeasurementCancelled; set => blnIsMeasurementCancelled = value; }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Creates a new CReversalMeasurement object an starts the measurement process by an Form.
        /// </summary>
        /// <param name="objMeasurementDevice">A CMeasurementDevice object</param>
        /// <param name="reversalMeasurementType">A enmReversalMeasurementType value.</param>
        /// <param name="blnShowNavigationButtons">True to show navigation buttons; otherwise false.</param>
        public CReversalMeasurement(CMeasurementDevice objMeasurementDevice, Devices.enmReversalMeasurementType reversalMeasurementType, bool blnShowNavigationButtons)
        {
            this.objMeasurementDevice = objMeasurementDevice;
            this.reversalMeasurementType = reversalMeasurementType;
            // The current entry built here is replaced right away by the one AddMeasurement
            // appends in StartMeasuring. Only the selected entry keeps an object built from
            // AngleError.
            objCurrentReversalValues = new CReversalValues(objMeasurementDevice.AngleError);
            objSelectedReversalValues = new CReversalValues(objMeasurementDevice.AngleError);
            // Measuring starts before the form is built, so the initial state event fires before
            // the form can subscribe to it. ShowDialog blocks, which means the constructor returns
            // only after the dialog is closed; the device is joined first, so it hears every state.
            ReversalMeasurementStateChanged += objMeasurementDevice.OnReversalMeasurementStateChanged;
            StartMeasuring();
            objReversalMeasurement = new FReversalMeasurement(this, blnShowNavigationButtons);
            objReversalMeasurement.ShowDialog(Form.ActiveForm);
        }

        /// <summary>
        /// Same sequence without navigation buttons. The initial entries are not rebuilt from
        /// AngleError here: the current one still comes from StartMeasuring, but the selected one
        /// stays the CReversalValues(0) from its field initializer.
        /// </summary>
        public CReversalMeasurement(CMeasurementDevice objMeasurementDevice, Devices.enmReversalMeasurementType reversalMeasurementType)
        {
            this.objMeasurementDevice = objMeasurementDevice;
            this.reversalMeasurementType = reversalMeasurementType;
            ReversalMeasurementStateChanged += objMeasurementDevice.OnReversalMeasurementStateChanged;
            StartMeasuring();
            objReversalMeasurement = new FReversalMeasurement(this, false);
            objReversalMeasurement.ShowDialog(Form.ActiveForm);
        }
        #endregion Constructor

        #region Events
        public event ReversalMeasurementStateChangedHandler ReversalMeasurementStateChanged;
        public event AngleUnitChangedEventHandler AngleUnitChanged;
        /// <summary>
        /// Removes from both events every handler whose Target is objTarget, for example a form
        /// that is closing. GetInvocationList returns an array, so unsubscribing inside the loop
        /// does not disturb the enumeration. Static handlers have a null Target, so passing null
        /// removes those.
        /// </summary>
        public void DetachEvents(Object objTarget)
        {
            if (ReversalMeasurementStateChanged != null)
            {
                foreach (Delegate d in ReversalMeasurementStateChanged.GetInvocationList())
                {
                    if (d.Target == objTarget) ReversalMeasurementStateChanged -= (ReversalMeasurementStateChangedHandler)d;
                }
            }

            if (AngleUnitChanged != null)
            {
                foreach (Delegate d in AngleUnitChanged.GetInvocationList())
                {
                    if (d.Target == objTarget) AngleUnitChanged -= (AngleUnitChangedEventHandler)d;
                }
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Begins a new repetition. Every call appends another entry, so calling it again after
        /// Completed adds a repetition that joins the averages once it is completed. The event is
        /// raised after AddMeasurement, so listeners already see the new entry in ReversalValues.
        /// </summary>
        public void StartMeasuring()
        {
            CTrace.TraceStartMethod();
            step = enmReversalMeasurementStep.A;
            // For a device whose reversal measurement is already confirmed, angle error types
            // start at C and skip A and B. Those two positions are the ones that produce the
            // horizontal offset in CommitStep.
            if (objMeasurementDevice.IsReversalMeasurementConfirmed && (reversalMeasurementType == enmReversalMeasurementType.AngleError || reversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs))
            {
                step = enmReversalMeasurementStep.C;
            }
            state = enmReversalMeasurementState.StepReadyForMeasuring;
            AddMeasurement();
            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
            CTrace.TraceEndMethod();
        }

        private void AddMeasurement()
        {
            // The new entry starts from the device's current AngleError and becomes the target of
            // all later step writes.
            objReversalValues.Add(new CReversalValues(objMeasurementDevice.AngleError));
            objCurrentReversalValues = objReversalValues[objReversalValues.Count - 1];
        }
        /// <summary>
        /// Mean of OffsetValueHorizontal over the qualifying entries, and 0 when none qualify.
        /// Example: entries with 0.002 and 0.004 give 0.003. ConfirmMeasurement adds this value to
        /// the absolute zero.
        /// </summary>
        public double GetOffsetValueHorizontal()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count > 0)
            {
                return objCompletedValues.Average(rv => rv.OffsetValueHorizontal);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Mean of OffsetValueVertical over the same entries. In Asymmetry it is reported as the
        /// parallelism error; at step D it feeds the angular error.
        /// </summary>
        public double GetOffsetValueVertical()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count > 0)
            {
                return objCompletedValues.Average(rv => rv.OffsetValueVertical);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Mean of the per-entry HeightDifference, before any reference correction. CommitStep
        /// corrects the result afterwards.
        /// </summary>
        public double GetHeightDifference()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count > 0)
            {
                return objCompletedValues.Average(rv => rv.HeightDifference);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Sample standard deviation, dividing by n − 1, so at least two entries are required.
        /// Example: values 1 and 3 have mean 2 and squared deviations summing to 2; 2 / 1 = 2 and
        /// √2 ≈ 1.414.
        /// </summary>
        public double GetStandardDeviationHorizontal()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count >= 2)
            {
                List<Double> dblSelectedValues = objCompletedValues.Select(p => p.OffsetValueHorizontal).ToList();
                double avg;
                blnIsStandardDeviationHorizontalCalculated = true;
                avg = dblSelectedValues.Average();
                return Math.Sqrt(dblSelectedValues.Sum(p => Math.Pow(p - avg, 2)) / (dblSelectedValues.Count - 1));
            }
            else
            {
                blnIsStandardDeviationHorizontalCalculated = false;
                return 0;
            }
        }

        /// <summary>
        /// Applies the same per-entry rule as the angular error at step D: vertical minus
        /// horizontal unless the device is confirmed. The σ therefore describes the quantity that
        /// is displayed. Both value lists come from objCompletedValues in the same order, so index
        /// i refers to the same entry in each.
        /// </summary>
        public double GetStandardDeviationVertical()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count >= 2)
            {
                List<Double> dblSelectedValues = objCompletedValues.Select(p => p.OffsetValueVertical).ToList();
                List<Double> dblOHValues = objCompletedValues.Select(p => p.OffsetValueHorizontal).ToList();
                List<Double> dblSelectedErrorValues = new List<Double>();
                for (int i = 0; i < dblSelectedValues.Count; i++)
                {
                    // Example: vertical 0.003 and horizontal 0.001 give 0.002 on an unconfirmed
                    // device, while a confirmed device keeps 0.003.
                    dblSelectedErrorValues.Add(dblSelectedValues[i] - (!objMeasurementDevice.IsReversalMeasurementConfirmed ? dblOHValues[i] : 0));
                }
                double avg;
                blnIsStandardDeviationVerticalCalculated = true;
                avg = dblSelectedErrorValues.Average();
                return Math.Sqrt(dblSelectedErrorValues.Sum(p => Math.Pow(p - avg, 2)) / (dblSelectedErrorValues.Count - 1));
            }
            else
            {
                blnIsStandardDeviationVerticalCalculated = false;
                return 0;
            }
        }
        /// <summary>
        /// Sample deviation of the raw vertical offsets, the values averaged as the parallelism
        /// error in Asymmetry. Below two entries it returns 0 without touching its flag.
        /// </summary>
        public double GetStandardDeviationParallelism()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count >= 2)
            {
                List<Double> dblSelectedValues = objCompletedValues.Select(p => p.OffsetValueVertical).ToList();
                double avg;
                blnIsStandardDeviationParallelismCalculated = true;
                avg = dblSelectedValues.Average();
                return Math.Sqrt(dblSelectedValues.Sum(p => Math.Pow(p - avg, 2)) / (dblSelectedValues.Count - 1));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Deviation of the per-entry height differences as angles. CommitStep multiplies this by
        /// StepDistanceConnectionFig for the σ (1 -&gt; 2) line.
        /// </summary>
        public double GetStandardDeviationHeightDifference()
        {
            List<CReversalValues> objCompletedValues = objReversalValues.FindAll(rv => rv.Selected && rv.IsCompleted);
            if (objCompletedValues.Count >= 2)
            {
                List<Double> dblSelectedValues = objCompletedValues.Select(p => p.HeightDifference).ToList();
                double avg;
                blnIsStandardDeviationHeightDifferenceCalculated = true;
                avg = dblSelectedValues.Average();
                return Math.Sqrt(dblSelectedValues.Sum(p => Math.Pow(p - avg, 2)) / (dblSelectedValues.Count - 1));
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Waits until the main device, and any reference devices, report stable values, then
        /// records the main device's stable angle for the current step. The outcome of each wait
        /// decides what follows. Accept or None moves on to the next device. Repeat returns to
        /// ready without storing anything and keeps the step. Cancel asks the user through
        /// CancelMeasurement.
        /// </summary>
        public void MeasureStep()
        {
            CTrace.TraceStartMethod();

            state = enmReversalMeasurementState.StepMeasuring;
            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, Translation.msg_waiting_for_stable_value);

            List<CMeasurementDevice> objMeasurementDevices = new List<CMeasurementDevice>();
            objMeasurementDevices.Add(objMeasurementDevice);
            // Reference devices are added only when both X and Y are set. If they share a Name,
            // only one is added, so a single device serving both axes is waited on once. Their
            // stable angles are read later in CommitStep for the height correction.
            if (objMeasurementDevice.ReferenceDeviceX != null && objMeasurementDevice.ReferenceDeviceY != null)
            {
                objMeasurementDevices.Add(objMeasurementDevice.ReferenceDeviceX);
                if (objMeasurementDevice.ReferenceDeviceX.Name != objMeasurementDevice.ReferenceDeviceY.Name)
                {
                    objMeasurementDevices.Add(objMeasurementDevice.ReferenceDeviceY);
                }
            }

            foreach (CMeasurementDevice device in objMeasurementDevices)
            {
                // Only the four handled actions leave this loop; any other returned value starts
                // another wait on the same device.
                while (true)
                {
                    enmMeasurementFailedAction objASFAction = enmMeasurementFailedAction.None;
                    if (device.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                    {
                        // A terminal input has nothing to wait for. Its present StableAngle is
                        // stored again as the stable angle, and the outcome counts as None.
                        device.SetStableAngle(device.StableAngle);
                        objASFAction = enmMeasurementFailedAction.None;
                    }
                    else
                    {
                        // The lambda writes the captured objASFAction on the worker thread. It is
                        // read only after the polling loop below has seen the task complete.
                        System.Threading.Tasks.Task myTask = new System.Threading.Tasks.Task(() => { objASFAction = device.WaitUntilValueIsStable(false, true); });
                        myTask.Start();
                        // The loop polls the task's status while pumping the message loop, so the
                        // dialog stays responsive during the wait. The loop ends when the task
                        // has finished in any way; a task that faults or is cancelled is handled
                        // like a repeat request.
                        while (!myTask.IsCompleted)
                        {
                            Application.DoEvents();
                        }
                        if (myTask.Status != System.Threading.Tasks.TaskStatus.RanToCompletion) objASFAction = enmMeasurementFailedAction.RepeatMeasurement;
                    }

                    if (objASFAction == enmMeasurementFailedAction.AcceptValue || objASFAction == enmMeasurementFailedAction.None)
                    {
                        break;
                    }
                    else if (objASFAction == enmMeasurementFailedAction.RepeatMeasurement)
                    {
                        // Measurement ausgelassen
                        state = enmReversalMeasurementState.StepReadyForMeasuring;
                        if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
                        return;
                    }
                    else if (objASFAction == enmMeasurementFailedAction.CancelMeasurement)
                    {
                        blnIsSucceeded = false;
                        // If the user declines, the dialog stays open and the step goes back to
                        // ready for another try. A true result, which also comes back when the
                        // question box throws, means the form is already closed, so no further
                        // event is raised.
                        if (!CancelMeasurement())
                        {
                            state = enmReversalMeasurementState.StepReadyForMeasuring;
                            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
                        }
                        return;
                    }
                }
            }

            string strMessage = string.Empty;
            // Only the main device's angle is formatted and stored; the reference angles stay on
            // their devices.
            strMessage = angleUnit.ConvertTo(objMeasurementDevice.StableAngle).ToString(angleUnitFormat.FormatString);

            state = enmReversalMeasurementState.StepMeasured;

            // On Completed, or any other step, no slot is written, but the Measured state and the
            // message are still raised.
            switch (step)
            {
                case enmReversalMeasurementStep.A:
                    objCurrentReversalValues.ValueA = objMeasurementDevice.StableAngle;
                    break;
                case enmReversalMeasurementStep.B:
                    objCurrentReversalValues.ValueB = objMeasurementDevice.StableAngle;
                    break;
                case enmReversalMeasurementStep.C:
                    objCurrentReversalValues.ValueC = objMeasurementDevice.StableAngle;
                    break;
                case enmReversalMeasurementStep.D:
                    objCurrentReversalValues.ValueD = objMeasurementDevice.StableAngle;
                    break;
                default:
                    break;
            }
            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, strMessage);

            objSoundPlayer.Stream = Properties.Resources.snd_angle_commited;
            objSoundPlayer.Play();

            CTrace.TraceEndMethod();
        }
        /// <summary>
        /// Accepts the value measured for the current step and advances the step. At B, and at D
        /// for angle error types, it recomputes the entry, averages the results and builds the
        /// result text sent in the event message. Steps A and C only advance and send an empty
        /// message.
        /// </summary>
        public void CommitStep()
        {
            CTrace.TraceStartMethod();

            string strResultString = "";
            string strAdditionalResultString = "";

            switch (step)
            {
                case enmReversalMeasurementStep.A:
                    // Both derived offsets of the entry are set to NaN, so the entry shows no
                    // offset until B computes one.
                    objCurrentReversalValues.OffsetValueHorizontal = objCurrentReversalValues.OffsetValueVertical = double.NaN;
                    step = enmReversalMeasurementStep.B;
                    state = enmReversalMeasurementState.StepReadyForMeasuring;
                    break;
                case enmReversalMeasurementStep.B:
                    // This must come before the averages below. Marking the entry completed for
                    // two-position types makes GetHeightDifference and the offset averages include
                    // it. For angle error types the entry stays incomplete at B, so the horizontal
                    // average shown then covers only entries completed earlier.
                    objCurrentReversalValues.IsCompleted = (reversalMeasurementType == enmReversalMeasurementType.ZeroOffset || reversalMeasurementType == enmReversalMeasurementType.Asymmetry || reversalMeasurementType == enmReversalMeasurementType.HeightDifference);

                    step = (reversalMeasurementType == enmReversalMeasurementType.ZeroOffset || reversalMeasurementType == enmReversalMeasurementType.Asymmetry || reversalMeasurementType == enmReversalMeasurementType.HeightDifference) ? enmReversalMeasurementStep.Completed : enmReversalMeasurementStep.C;
                    state = (reversalMeasurementType == enmReversalMeasurementType.ZeroOffset || reversalMeasurementType == enmReversalMeasurementType.Asymmetry || reversalMeasurementType == enmReversalMeasurementType.HeightDifference) ? enmReversalMeasurementState.Completed : enmReversalMeasurementState.StepReadyForMeasuring;
                    if (reversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                    {
                        objCurrentReversalValues.CalculateHeightDifference();
                        HeightDifference = GetHeightDifference();
                        HeightDifferenceWithoutRef = HeightDifference;
                        if (objMeasurementDevice.ReferenceDeviceX != null && objMeasurementDevice.ReferenceDeviceY != null)
                        {
                            // The average is corrected by how far the reference moved since
                            // FigureFirstReferenceAngle, with the sign chosen by
                            // FigureVectorDirection; XY uses the combined angle from
                            // CMts.GetResultingAngle. Example for PosX: average 0.0010, X stable
                            // 0.0004, first reference 0.0001 gives 0.0010 − 0.0003 = 0.0007. Any
                            // other direction leaves the value unchanged.
                            double dblReferenceAngle = CMts.GetResultingAngle(objMeasurementDevice.ReferenceDeviceX.StableAngle, objMeasurementDevice.ReferenceDeviceY.StableAngle, objMeasurementDevice.StepAngle);
                            if (objMeasurementDevice.FigureVectorDirection == enmFigureVectorDirection.XY)
                            {
                                HeightDifference -= dblReferenceAngle - objMeasurementDevice.FigureFirstReferenceAngle;
                            }
                            else if (objMeasurementDevice.FigureVectorDirection == enmFigureVectorDirection.PosX)
                            {
                                HeightDifference -= objMeasurementDevice.ReferenceDeviceX.StableAngle - objMeasurementDevice.FigureFirstReferenceAngle;
                            }
                            else if (objMeasurementDevice.FigureVectorDirection == enmFigureVectorDirection.NegX)
                            {
                                HeightDifference += objMeasurementDevice.ReferenceDeviceX.StableAngle - objMeasurementDevice.FigureFirstReferenceAngle;
                            }
                            else if (objMeasurementDevice.FigureVectorDirection == enmFigureVectorDirection.PosY)
                            {
                                HeightDifference -= objMeasurementDevice.ReferenceDeviceY.StableAngle - objMeasurementDevice.FigureFirstReferenceAngle;
                            }
                            else if (objMeasurementDevice.FigureVectorDirection == enmFigureVectorDirection.NegY)
                            {
                                HeightDifference += objMeasurementDevice.ReferenceDeviceY.StableAngle - objMeasurementDevice.FigureFirstReferenceAngle;
                            }
                            // Example above: 0.0010 − 0.0007 = 0.0003. Without reference devices
                            // this property keeps its previous value.
                            HeightDifferenceOnlyRef = HeightDifferenceWithoutRef - HeightDifference;
                        }

                        string strHCalculate = "Ø ((H - H') / 2): ";
                        // Reads the field behind HeightDifference, so the text shows the corrected
                        // value.
                        strResultString = strHCalculate + Angle.ToString(dblHeightDifference, angleUnit, angleUnitFormat, false, 1, true, true);
                        if (objMeasurementDevice.ReferenceDeviceX != null && objMeasurementDevice.ReferenceDeviceY != null)
                        {
                            strResultString += "\n\r   " + Translation.txt_with_respect_to_reference;
                        }
                        // The deviation is computed from the uncorrected per-entry values, because
                        // the reference correction is applied only to the average.
                        dblStandardDeviationHeightDifference = GetStandardDeviationHeightDifference();
                        if (dblStandardDeviationHeightDifference != 0)
                        {
                            // The padding follows from the label length. strHCalculate has 18
                            // characters, so this loop adds 22 spaces after "σ:", and the loop
                            // further down adds 10 before the σ (1 -> 2) value.
                            for (int i = 0; i < strHCalculate.Length + 4; i++)
                            {
                                strAdditionalResultString += " ";
                            }
                            strResultString += "\n\rσ:" + strAdditionalResultString + Angle.ToString(dblStandardDeviationHeightDifference, angleUnit, angleUnitFormat, false, 1, false, true);

                            strResultString += "\n\r";
                            // The height change is the angular difference times
                            // StepDistanceConnectionFig, passed through FromMeters of the selected
                            // assessment unit. Only a positive product gets a "+"; a negative one
                            // keeps its own sign and zero gets none. Example: 0.0007 × 2 = 0.0014
                            // is shown as "+" followed by 0.0014 converted to that unit.
                            strResultString += "\n\rΔ" + Translation.txt_height + " (1 -> 2): " + ((dblHeightDifference * objMeasurementDevice.StepDistanceConnectionFig) > 0 ? "+" : "") + objMeasurementDevice.SelectedAssessmentUnit.FromMeters(dblHeightDifference * objMeasurementDevice.StepDistanceConnectionFig).ToString(objMeasurementDevice.SelectedAssessmentUnitFormat.FormatString) + " " + objMeasurementDevice.SelectedAssessmentUnit.GetPostfix();

                            strAdditionalResultString = string.Empty;
                            for (int i = 0; i < strHCalculate.Length - 8; i++)
                            {
                                strAdditionalResultString += " ";
                            }
                            // The σ is scaled by the same step distance and unit conversion as the
                            // height change above.
                            strResultString += "\n\rσ (1 -> 2):" + strAdditionalResultString + objMeasurementDevice.SelectedAssessmentUnit.FromMeters(dblStandardDeviationHeightDifference * objMeasurementDevice.StepDistanceConnectionFig).ToString(objMeasurementDevice.SelectedAssessmentUnitFormat.FormatString) + " " + objMeasurementDevice.SelectedAssessmentUnit.GetPostfix();
                        }
                        else
                        {
                            // With fewer than two entries, or with identical values, σ is 0 and
                            // only the height change line is added.
                            strResultString += "\n\r";
                            strResultString += "\n\rΔ" + Translation.txt_height + " (1 -> 2): " + ((dblHeightDifference * objMeasurementDevice.StepDistanceConnectionFig) > 0 ? "+" : "") + objMeasurementDevice.SelectedAssessmentUnit.FromMeters(dblHeightDifference * objMeasurementDevice.StepDistanceConnectionFig).ToString(objMeasurementDevice.SelectedAssessmentUnitFormat.FormatString) + " " + objMeasurementDevice.SelectedAssessmentUnit.GetPostfix();
                        }
                    }
                    else if (reversalMeasurementType == enmReversalMeasurementType.Asymmetry)
                    {
                        // CalculateParallelismError runs on the current entry. The reported
                        // parallelism error is then the mean OffsetValueVertical of the qualifying
                        // entries, stored in AngularError.
                        objCurrentReversalValues.CalculateParallelismError();
                        double dblParallelismError = GetOffsetValueVertical();
                        AngularError = dblParallelismError;

                        string strParallelismError = "Ø-" + Translation.txt_parallelism_error + ": ";
                        strResultString = strParallelismError + Angle.ToString(dblParallelismError, angleUnit, angleUnitFormat, false, 1, true, true);
                        dblStandardDeviationParallelism = GetStandardDeviationParallelism();
                        if (dblStandardDeviationParallelism != 0)
                        {
                            // The padding here is the label length plus 8. The σ line appears only
                            // when the deviation is non-zero, which needs at least two qualifying
                            // entries.
                            for (int i = 0; i < strParallelismError.Length + 8; i++)
                            {
                                strAdditionalResultString += " ";
                            }
                            strResultString += "\n\rσ:" + strAdditionalResultString + Angle.ToString(dblStandardDeviationParallelism, angleUnit, angleUnitFormat, false, 1, false, true);
                        }
                    }
                    else
                    {
                        // Reached by ZeroOffset and by the angle error types at B. The horizontal
                        // offset of the entry is computed and the mean is stored in
                        // OffsetHorizontal.
                        objCurrentReversalValues.CalculateOffsetValueHorizontal();
                        double dblOffsetHorizontal = GetOffsetValueHorizontal();
                        OffsetHorizontal = dblOffsetHorizontal;

                        string strHorizontalOffset = "Ø-" + Translation.txt_offset + ": ";
                        strResultString = strHorizontalOffset + Angle.ToString(dblOffsetHorizontal, angleUnit, angleUnitFormat, false, 1, true, true);
                        dblStandardDeviationHorizontal = GetStandardDeviationHorizontal();
                        if (dblStandardDeviationHorizontal != 0)
                        {
                            for (int i = 0; i < strHorizontalOffset.Length + 2; i++)
                            {
                                strAdditionalResultString += " ";
                            }
                            strResultString += "\n\rσ:" + strAdditionalResultString + Angle.ToString(dblStandardDeviationHorizontal, angleUnit, angleUnitFormat, false, 1, false, true);
                        }
                    }
                    break;
                case enmReversalMeasurementStep.C:
                    // Clears the entry's vertical offset until D recomputes it.
                    objCurrentReversalValues.OffsetValueVertical = double.NaN;
                    step = enmReversalMeasurementStep.D;
                    state = enmReversalMeasurementState.StepReadyForMeasuring;
                    break;
                case enmReversalMeasurementStep.D:
                    step = enmReversalMeasurementStep.Completed;
                    state = enmReversalMeasurementState.Completed;
                    // The entry is marked completed before the averages are taken, so the
                    // repetition that has just finished is counted.
                    objCurrentReversalValues.IsCompleted = true;
                    objCurrentReversalValues.CalculateOffsetValueVertical();
                    double dblVH = GetOffsetValueHorizontal();
                    // Example: mean vertical 0.0030 and mean horizontal 0.0010 give an angular
                    // error of 0.0020 on an unconfirmed device, and 0.0030 once the device is
                    // confirmed.
                    double dblVV = GetOffsetValueVertical() - (!objMeasurementDevice.IsReversalMeasurementConfirmed ? GetOffsetValueHorizontal() : 0);
                    AngularError = dblVV;

                    string strOffsetVertical = "Ø-" + Translation.txt_angular_error + ": ";
                    strResultString = strOffsetVertical + Angle.ToString(dblVV, angleUnit, angleUnitFormat, false, 1, true, true);
                    dblStandardDeviationVertical = GetStandardDeviationVertical();
                    if (dblStandardDeviationVertical != 0)
                    {
                        for (int i = 0; i < strOffsetVertical.Length + 8; i++)
                        {
                            strAdditionalResultString += " ";
                        }
                        strResultString += "\n\rσ:" + strAdditionalResultString + Angle.ToString(dblStandardDeviationVertical, angleUnit, angleUnitFormat, false, 1, false, true);
                    }
                    // Only unconfirmed angle error measurements also list the mean horizontal
                    // offset, with its σ when the deviation flag says one was computed.
                    if (!objMeasurementDevice.IsReversalMeasurementConfirmed)
                    {
                        switch (reversalMeasurementType)
                        {
                            case (enmReversalMeasurementType.AngleError):
                            case (enmReversalMeasurementType.AngleErrorAbs):
                                string strResultString2 = Translation.txt_offset_horizontal;
                                strResultString += "\n\rØ-" + strResultString2 + ": " + Angle.ToString(dblVH, angleUnit, angleUnitFormat, false, 1, true, true);
                                dblStandardDeviationHorizontal = GetStandardDeviationHorizontal();
                                if (blnIsStandardDeviationHorizontalCalculated)
                                {
                                    if (dblStandardDeviationVertical == 0)
                                    {
                                        // When no vertical σ line was written, the padding is the
                                        // label length plus 15. Otherwise 7 spaces are appended to
                                        // the padding already built for the vertical σ line,
                                        // because that string is not emptied in between.
                                        for (int i = 0; i < strResultString2.Length + 15; i++)
                                        {
                                            strAdditionalResultString += " ";
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < 7; i++)
                                        {
                                            strAdditionalResultString += " ";
                                        }
                                    }
                                    strResultString += "\n\rσ:" + strAdditionalResultString + Angle.ToString(dblStandardDeviationHorizontal, angleUnit, angleUnitFormat, false, 1, false, true);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Raised for every step, including A and C, whose message is empty. The snd_angle_read
            // sound follows.
            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, strResultString);
            objSoundPlayer.Stream = Properties.Resources.snd_angle_read;
            objSoundPlayer.Play();

            CTrace.TraceEndMethod();
        }
        /// <summary>
        /// Discards the most recently recorded value of the current entry without changing the
        /// step, so the next MeasureStep fills the same slot again. NaN stands for "not recorded".
        /// At most one value is cleared: with A and B recorded, B goes; with only A, A goes.
        /// </summary>
        public void RepeatStep()
        {
            CTrace.TraceStartMethod();
            state = enmReversalMeasurementState.StepReadyForMeasuring;
            if (!Double.IsNaN(objCurrentReversalValues.ValueB) && Double.IsNaN(objCurrentReversalValues.ValueC) && Double.IsNaN(objCurrentReversalValues.ValueD))
            {
                objCurrentReversalValues.ValueB = double.NaN;
            }
            else if (!Double.IsNaN(objCurrentReversalValues.ValueA) && Double.IsNaN(objCurrentReversalValues.ValueB) && Double.IsNaN(objCurrentReversalValues.ValueC) && Double.IsNaN(objCurrentReversalValues.ValueD))
            {
                objCurrentReversalValues.ValueA = double.NaN;
            }
            // For angle error types, D is cleared if it is set, otherwise C. The earlier branch
            // cannot also fire in these cases, because it needs C and D unset.
            switch (reversalMeasurementType)
            {
                case (enmReversalMeasurementType.AngleError):
                case (enmReversalMeasurementType.AngleErrorAbs):
                    if (!Double.IsNaN(objCurrentReversalValues.ValueD))
                    {
                        objCurrentReversalValues.ValueD = double.NaN;
                    }
                    else if (!Double.IsNaN(objCurrentReversalValues.ValueC) && Double.IsNaN(objCurrentReversalValues.ValueD))
                    {
                        objCurrentReversalValues.ValueC = double.NaN;
                    }
                    break;
                default:
                    break;
            }
            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
            CTrace.TraceEndMethod();
        }
        /// <summary>
        /// Moves back one step and clears the values that step produced, so they must be measured
        /// again. In Measuring, Confirming, Confirmed or Canceled nothing changes, but the event is
        /// still raised with the current state and step.
        /// </summary>
        public void BackStep()
        {
            CTrace.TraceStartMethod();
            if (state == enmReversalMeasurementState.StepReadyForMeasuring || state == enmReversalMeasurementState.StepMeasured || state == enmReversalMeasurementState.Completed)
            {
                state = enmReversalMeasurementState.StepReadyForMeasuring;
                switch (step)
                {
                    // Going from D back to C clears both C and D and the vertical offset derived
                    // from them.
                    case enmReversalMeasurementStep.D:
                        step = enmReversalMeasurementStep.C;
                        objCurrentReversalValues.ValueC = objCurrentReversalValues.ValueD = double.NaN;
                        objCurrentReversalValues.OffsetValueVertical = double.NaN;
                        break;
                    case enmReversalMeasurementStep.C:
                        step = enmReversalMeasurementStep.B;
                        objCurrentReversalValues.ValueB = objCurrentReversalValues.ValueC = double.NaN;
                        break;
                    // Going from B back to A clears A and B and the horizontal offset, which
                    // starts the pair again from its first position.
                    case enmReversalMeasurementStep.B:
                        step = enmReversalMeasurementStep.A;
                        objCurrentReversalValues.ValueA = objCurrentReversalValues.ValueB = double.NaN;
                        objCurrentReversalValues.OffsetValueHorizontal = double.NaN;
                        break;
                    // From Completed, two-position types return to B, including Asymmetry, which
                    // ends after B. All other types return to D.
                    case enmReversalMeasurementStep.Completed:
                        if (reversalMeasurementType == enmReversalMeasurementType.ZeroOffset || reversalMeasurementType == enmReversalMeasurementType.Asymmetry || reversalMeasurementType == enmReversalMeasurementType.HeightDifference)
                        {
                            step = enmReversalMeasurementStep.B;
                            objCurrentReversalValues.ValueB = double.NaN;
                            objCurrentReversalValues.OffsetValueHorizontal = double.NaN;
                        }
                        else
                        {
                            step = enmReversalMeasurementStep.D;
                            objCurrentReversalValues.ValueD = double.NaN;
                            objCurrentReversalValues.OffsetValueVertical = double.NaN;
                        }
                        break;
                    default:
                        break;
                }

            }
            if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
            CTrace.TraceEndMethod();
        }
        /// <summary>
        /// Returns true without writing anything to the device for confirmed angle error
        /// measurements, Asymmetry, HeightDifference and terminal inputs. Otherwise it adds the
        /// averaged horizontal offset to the device's absolute zero. State events mark Confirming,
        /// then Confirmed or Canceled.
        /// </summary>
        public bool ConfirmMeasurement()
        {
            try
            {
                CTrace.TraceStartMethod();
                CTrace.TraceInformation("Confirm Measurement succeeded!");

                if ((objMeasurementDevice.IsReversalMeasurementConfirmed && (reversalMeasurementType == enmReversalMeasurementType.AngleError || reversalMeasurementType == enmReversalMeasurementType.AngleErrorAbs))
                 || (reversalMeasurementType == enmReversalMeasurementType.Asymmetry || reversalMeasurementType == enmReversalMeasurementType.HeightDifference || objMeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput))
                {
                    blnIsSucceeded = true;
                    return true;
                }
                state = enmReversalMeasurementState.Confirming;
                if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
                // ReversalValue takes the current entry's offset, while the zero written below
                // uses the average over all qualifying entries.
                objMeasurementDevice.ReversalValue = objCurrentReversalValues.OffsetValueHorizontal;
                // Sampling stops before the zero is read and written, and is restarted only after
                // a successful write.
                MeasurementDevice.DeviceManager.StopSampling();
                double dblAbsoluteZero = MeasurementDevice.ReadAbsoluteZero();
                double dblNewZero = GetOffsetValueHorizontal();
                // Example: an absolute zero of 0.0020 and an average offset of 0.0005 write
                // 0.0025.
                if (MeasurementDevice.WriteAbsoluteZero(dblNewZero + dblAbsoluteZero))
                {
                    MeasurementDevice.DeviceManager.StartSampling();
                    state = enmReversalMeasurementState.Confirmed;
                    if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
                    blnIsSucceeded = true;
                    return true;
                }
                else
                {
                    state = enmReversalMeasurementState.Canceled;
                    if (ReversalMeasurementStateChanged != null) ReversalMeasurementStateChanged(this, state, step, "");
                    blnIsSucceeded = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and reported as false; the state and blnIsSucceeded keep
                // the values they had when it occurred.
                CTrace.TraceWarning("Confirm Measurement failed! Error:" + ex.Message);
                ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objErrorEventArguments);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Asks the user whether to cancel, with No as the default button. Yes sets the cancel
        /// flag, clears success, and closes and disposes the dialog, which ends the constructor's
        /// ShowDialog; the result is true. No returns false and changes nothing.
        /// </summary>
        public bool CancelMeasurement()
        {

            try
            {
                CTrace.TraceStartMethod();
                CTrace.TraceInformation("Cancel Measurement!");
                DialogResult objDialogeResult = MessageBox.Show(objReversalMeasurement, Translation.msg_do_you_want_to_cancel_actual_measurement, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (objDialogeResult == DialogResult.Yes)
                {
                    blnIsMeasurementCancelled = true;
                    blnIsSucceeded = false;
                    objReversalMeasurement.Close();
                    objReversalMeasurement.Dispose();
                    return objDialogeResult == DialogResult.Yes;
                }
                return false;
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("Cancel Measurement failed! Error:" + ex.Message);
                ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objErrorEventArguments);
                // A failure here is reported as true, so MeasureStep treats it as a cancelled
                // measurement and does not reset the step.
                return true;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion Methods
    }
}
