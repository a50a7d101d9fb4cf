/*
 * Shows a dialog that previews a measurement figure that is not fully measured, and records which
 * action the user picks for it. The constructor captures the processor, its measurement and its
 * current figure. In interactive mode it wires the four menu buttons; in preview mode it hides the
 * menu. OnShown then either assesses the live measurement and displays a prepared clone of the
 * figure, or calls UpdateFigure to build a one-line figure from the measured steps of the current
 * line plus the current step. Buttons and the Return/Escape keys set incompleteMeasurementAction,
 * which callers read through Action once the form has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Support;
using Calsaria.Support.Maths;

namespace Calsaria.Mts.Measurement
{
    public class FIncompleteFigurePreview : FZapperClosingForm
    {
        /*********************************************************
            attributes
        *********************************************************/
        //------------------------------------------------
        //process implementation
        //------------------------------------------------
        private CMeasurementProcessor objMeasurementProcessor = null;
        /// <summary>
        /// Taken from the processor's Measurement at construction; OnShown, OnSaveMeasurement and
        /// OnConfirmIncompleteMeasurement all work from this reference.
        /// </summary>
        private CMeasurement objMeasurement = null;

        /// <summary>
        /// The processor's CurrentFigure at construction. OnConfirmIncompleteMeasurement changes
        /// this live instance, while OnShown only displays a prepared clone of it.
        /// </summary>
        private CFigure fig;
        /// <summary>
        /// Keeps the enum's default value until a handler sets it, so in preview mode Action never
        /// reports a user choice.
        /// </summary>
        private enmIncompleteMeasurementAction incompleteMeasurementAction;
        /// <summary>
        /// When true, no menu events are wired, keys are ignored and CloseForm leaves the action
        /// unchanged.
        /// </summary>
        private bool blnIsPreviewResult;

        /*********************************************************
            methods
        *********************************************************/

        #region Constructors

        /// <summary>
        /// Constructor of class FIncompleteFigurePreview
        /// </summary>
        public FIncompleteFigurePreview(
            CMeasurementProcessor objMeasurementProcessor, bool blnIsPreviewResult) : base(objMeasurementProcessor.Measurement.DeviceManager)
        {
            // Must run first, because mnu and viewFigure are created here and used below.
            InitializeComponent();

            // determine on which screen the mouse is
            Screen scrScreen = Screen.FromPoint(Cursor.Position);

            // Position the form regarding to the screen
            this.Location = scrScreen.WorkingArea.Location;

            // In preview mode this title is replaced again below.
            this.Text = Application.ProductName + "V " + Application.ProductVersion.ToString();

            this.objMeasurementProcessor = objMeasurementProcessor;
            this.objMeasurement = objMeasurementProcessor.Measurement;
            this.fig = objMeasurementProcessor.CurrentFigure;

            this.blnIsPreviewResult = blnIsPreviewResult;
            // Only the interactive dialog subscribes to the menu buttons. In a preview, closing
            // the window is the only way out.
            if (!blnIsPreviewResult)
            {
                mnu.SaveButtonClicked += mnu_SaveButtonClicked;
                mnu.ContinueMeasurementButtonClicked += mnu_ContinueMeasurementButtonClicked;
                mnu.ConfirmUncompletedMeasurementButtonClicked += mnu_ConfirmUncompletedMeasurementButtonClicked;
                mnu.CancelMeasurementButtonClicked += mnu_CancelMeasurementButtonClicked;
            }
            else
            {
                // mnu is a WPF element hosted in hstMenu, so it is hidden through WPF Visibility
                // rather than the WinForms Visible property.
                mnu.Visibility = System.Windows.Visibility.Collapsed;
                this.Text = Translation.txt_preview;
            }
        }

        /// <summary>
        /// Markiert die noch nicht gemessenen Steps der figure als deaktiviert und unsichtbar und setzt die figure als gemessen
        /// </summary>
        /// <param name="fig"></param>
        /// <returns></returns>
        private CFigure PrepareFigure(CFigure fig)
        {
            // Changes the given figure in place and returns that same instance. On an exception it
            // traces it, shows it and returns null.
            try
            {
                //################################################
                // grau die Strecken aus, welche noch nicht gemessen sind
                //################################################
                foreach (var step in fig.Lines.SelectMany(ln => ln.Steps).ToList())
                {
                    // A measured step stays enabled and visible; an unmeasured one becomes
                    // disabled and hidden.
                    step.IsDisabled = !step.IsMeasured;
                    step.IsVisible = step.IsMeasured; 
                }

                // The figure counts as measured even though steps remain, so the IsMeasured checks
                // in OnConfirmIncompleteMeasurement treat it as done.
                fig.IsMeasured = true;

                return fig;
            }
            catch (Exception ex)
            {
                ErrorEventArguments errorArgs = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errorArgs);
                CException.ShowException(errorArgs);
                return null;
            }
        }

        /// <summary>
        /// Raised after the form is displayed the first time.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Processes pending window messages so the form can paint before the assessment work
            // below runs.
            Application.DoEvents();

            if (!blnIsPreviewResult)
            {
                // Converts the live measurement, not a copy, to the ISO 1101 assessment.
                objMeasurement.ToIso1101Assessment();
                // Only a measurement holding exactly one figure that is a CFigGridUnionJack
                // switches to the end point assessment and shows min/max, diagonal and endpoint
                // values, with earlier text selections cleared.
                if (objMeasurement.FirstFigure is CFigGridUnionJack && objMeasurement.Figures.Count == 1)
                {
                    objMeasurement.ToEndPointAssessment();

                    this.viewFigure.SelectedTextVisuals.Clear();
                    this.viewFigure.HiddenTextVisuals.Clear();
                    this.viewFigure.MeasurementValuesVisibility = enmMeasurementValueVisibility.MinMaxDiagonalEndpoints;
                }

                // Preparing a clone leaves the live figure's step flags untouched until the user
                // confirms.
                viewFigure.SetFigure(PrepareFigure(fig.Clone()));
            }
            else
            {
                UpdateFigure();
            }
        }

        /// <summary>
        /// Builds a separate measurement that holds only a CFigLine from the current line, then
        /// shows it. Nothing here changes the processor's line or step. It returns early when the
        /// processor has no current figure.
        /// </summary>
        public void UpdateFigure()
        {
            CMeasurement cloneMeasurement = new CMeasurement();

            if (objMeasurementProcessor.CurrentFigure == null)
            {

                return;
            }

            // die aktuelle Line clonen, welche man gerade am messen ist
            CLine clnCurrentLine = (CLine)objMeasurementProcessor.CurrentLine.Clone();

            // Neue Line aus der Currentline erzeugen
            CFigure clnFigure = new CFigLine(cloneMeasurement, clnCurrentLine);

            // Alle Steps löschen, welche noch nicht gemessen wurden
            clnFigure.FirstLine.Steps.Clear();
            // Keeps only the measured steps, in their original order.
            clnFigure.FirstLine.Steps.AddRange(clnCurrentLine.Steps.Where(p => p.IsMeasured));

            // The step in progress is cloned and marked measured, so the preview already includes
            // it, with its height computed as an angle-type step height.
            CStep clnStep = (CStep)objMeasurementProcessor.CurrentStep.Clone();

            clnStep.Height = clnStep.CalculateStepHeight(enmAngleType.Angle);
            clnStep.IsNextStep = false;
            clnStep.IsMeasured = true;
            // The step's parent line is flagged measured only when this step is its last
            // measurable step.
            clnStep.ParentLine.IsMeasured = clnStep.IsLastLineMeasurableStep;

            clnFigure.FirstLine.Steps.Add(clnStep);

            // For partial figures, the step endpoints are also stored relative to the line
            // location. For example, Point1 (120, 40, 5) with LineLocation (100, 30) gives (20,
            // 10, 5); Z is not shifted.
            if (objMeasurementProcessor.CurrentFigure.IsPartial)
            {
                clnFigure.FirstPoints.Add(new CPoint3DEx(clnStep.Point1.X - clnCurrentLine.LineLocation.X, clnStep.Point1.Y - clnCurrentLine.LineLocation.Y, clnStep.Point1.Z));
                clnFigure.SecondPoints.Add(new CPoint3DEx(clnStep.Point2.X - clnCurrentLine.LineLocation.X, clnStep.Point2.Y - clnCurrentLine.LineLocation.Y, clnStep.Point2.Z));
            }

            // With a fixed rotation, each step point is rolled by RotationAngle, converted from
            // degrees, and then shifted by ObjectLocation. Rolling happens before the offset is
            // added, so reversing the order would rotate the offset too.
            if (objMeasurementProcessor.CurrentFigure.RotationAngleFixed != enmRotationAngle.None)
            {
                foreach (var st in clnFigure.FirstLine.Steps)
                {
                    // p1 and p2 copy the coordinates, because st.Point1 and st.Point2 are
                    // overwritten below.
                    var p1 = new CVector(st.Point1.X, st.Point1.Y, st.Point1.Z);
                    var p2 = new CVector(st.Point2.X, st.Point2.Y, st.Point2.Z);

                    CVector r1 = new CVector(p1.X, p1.Y, p1.Z);
                    r1.Roll(Calsaria.Support.Units.Angle.FromDegrees(objMeasurementProcessor.CurrentFigure.RotationAngle).Value);
                    st.Point1.X = r1.X + objMeasurementProcessor.CurrentFigure.ObjectLocation.X;
                    st.Point1.Y = r1.Y + objMeasurementProcessor.CurrentFigure.ObjectLocation.Y;
                    st.Point1.Z = r1.Z + objMeasurementProcessor.CurrentFigure.ObjectLocation.Z;

                    CVector r2 = new CVector(p2.X, p2.Y, p2.Z);
                    r2.Roll(Calsaria.Support.Units.Angle.FromDegrees(objMeasurementProcessor.CurrentFigure.RotationAngle).Value);
                    st.Point2.X = r2.X + objMeasurementProcessor.CurrentFigure.ObjectLocation.X;
                    st.Point2.Y = r2.Y + objMeasurementProcessor.CurrentFigure.ObjectLocation.Y;
                    st.Point2.Z = r2.Z + objMeasurementProcessor.CurrentFigure.ObjectLocation.Z;
                }
            }

            // schaut dass die Messung punkt auf einer ebene liegen, damit keine komischen Darstellungsprobleme entstehen durch z-fighting
            foreach (var item in clnFigure.GetAllPoints())
            {
                if (clnFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosX && clnFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosZ)
                {
                    item.Y = 0;
                }
                else if (clnFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosX && clnFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosY)
                {
                    item.Z = 0;
                }
                else if (clnFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosY && clnFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosZ)
                {
                    item.X = 0;
                }
                else if (clnFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosY && clnFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosX)
                {
                    item.Z = 0;
                }
                else if (clnFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ && clnFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosX)
                {
                    item.Y = 0;
                }
                else if (clnFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ && clnFigure.InclinationDirection.Abs() == enmMeasurementDirection.PosY)
                {
                    item.X = 0;
                }
            }

            // The figure must be added before bounds and size are calculated, so that they cover
            // it.
            cloneMeasurement.Figures.Add(clnFigure);

            cloneMeasurement.CalculateMeasurementBounds();
            cloneMeasurement.CalculateMeasurementSize();

            cloneMeasurement.FirstFigure.IsAbsolute = clnFigure.IsAbsolute;

            // The end point assessment runs on the temporary measurement only, not on
            // objMeasurement.
            cloneMeasurement.ToEndPointAssessment();

            clnFigure.IsMeasured = true;
            clnFigure.ToEndPoint();
            // The coordinate system is switched off before the figure is set and zoomed.
            viewFigure.hvpFigure.ShowCoordinateSystem = false;
            this.viewFigure.SetFigure(clnFigure);


            // Sets both the stored property and the applied visibility to minimums and maximums.
            viewFigure.MeasurementValuesVisibility = enmMeasurementValueVisibility.MinimumsAndMaximums;
            viewFigure.SetMeasurementValuesVisibility(enmMeasurementValueVisibility.MinimumsAndMaximums);

            this.viewFigure.ZoomFigurePreview(true);

            // Selects the live figure, not the clone that is displayed.
            this.fig.IsSelected = true;
        }

        /// <summary>
        /// Saves a clone of the live measurement; the dialog stays open and the action is not
        /// changed. In every figure of the clone, the steps of the last X and last Y lines are
        /// disabled and the figure is marked measured.
        /// </summary>
        private void OnSaveMeasurement()
        {
            CMeasurement clnCloneMeasurement = objMeasurement.Clone();

            foreach (CFigure clnFigure in clnCloneMeasurement.Figures)
            {
                CLine clnLastX = clnFigure.LastLineX;

                if (clnLastX != null)
                    foreach (CStep clnStep in clnLastX.Steps)
                        clnStep.IsDisabled = true;

                CLine clnLastY = clnFigure.LastLineY;

                if (clnLastY != null)
                    foreach (CStep clnStep in clnLastY.Steps)
                        clnStep.IsDisabled = true;

                clnFigure.IsMeasured = true;
            }


            // The clone is saved as not completed. Only after Save returns true is is_completed
            // set to 1 by a direct SQL update and IsCompleted set in memory.
            clnCloneMeasurement.IsCompleted = false;
            clnCloneMeasurement.IsMeasuring = false;
            clnCloneMeasurement.IsTemplate = false;
            // The end time is taken as local time.
            clnCloneMeasurement.DateTimeEnd = DateTime.Now;
            clnCloneMeasurement.SofwareVersionCurrentMeasurement = Application.ProductVersion;

            if (clnCloneMeasurement.Save())
            {
                clnCloneMeasurement.OpenConnection();
                clnCloneMeasurement.IsCompleted = true;
                clnCloneMeasurement.ExecuteNonQuery("UPDATE measurements SET is_completed = 1 WHERE id =" + clnCloneMeasurement.ID.ToString());
                clnCloneMeasurement.CloseConnection();
            }

            // Disabled even when Save returned false, so each dialog saves at most once.
            this.mnu.cmdSave.IsEnabled = false;
        }

        private void OnContinueMeasurement()
        {
            // Marshals the call to the UI thread when it comes from another thread; Invoke blocks
            // until that call has finished.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(
                    () => { OnContinueMeasurement(); }));
                return;
            }

            this.incompleteMeasurementAction = enmIncompleteMeasurementAction.ContinueMeasurement;
            this.Close();
        }

        private void OnConfirmIncompleteMeasurement()
        {
            // Changes the live figure, unlike the preview in OnShown.
            PrepareFigure(fig);

            if (fig.IsChildFigure)
            {
                // A parent becomes measured once none of its children is unmeasured. For example,
                // with three children of which two were already measured, preparing the third
                // marks the parent measured.
                fig.ParentFigure.IsMeasured = fig.ParentFigure.ChildFigures.FindAll(f => f.IsMeasured == false).Count == 0;
            }

            // Checks only the top-level Figures list. With no unmeasured figure left the action is
            // ConfirmMeasurement, otherwise ConfirmUncompletedMeasurement.
            objMeasurement.IsCompleted = objMeasurement.Figures.FindAll(f => f.IsMeasured == false).Count == 0;
            this.incompleteMeasurementAction = objMeasurement.IsCompleted ? enmIncompleteMeasurementAction.ConfirmMeasurement : enmIncompleteMeasurementAction.ConfirmUncompletedMeasurement;

            // The processor advances before the form closes.
            this.objMeasurementProcessor.MoveToNextStep();
            this.Close();
        }

        private void OnCancelMeasurement()
        {
            this.incompleteMeasurementAction = enmIncompleteMeasurementAction.CancelMeasurement;

            this.Close();
        }

        /// <summary>
        /// Return continues the measurement and Escape confirms it as incomplete. keyData includes
        /// modifier bits, so Shift+Return matches neither case.
        /// </summary>
        private void ProcessKeyDown(Keys key)
        {
            if (blnIsPreviewResult)
                return;

            switch (key)
            {
                case Keys.Return:
                    OnContinueMeasurement();
                    break;
                case Keys.Escape:
                    OnConfirmIncompleteMeasurement();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// KeyPreview is on, so keys reach this form first. They are handled and still passed to
        /// the base class, whose result is returned.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            ProcessKeyDown(keyData);
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This eventhandler is called, when this users control is closing
        /// </summary>
        /// <returns>TRUE, if this user control is closed, otherwise FALSE</returns>
        override protected Boolean CloseForm()
        {
            // In the interactive mode any close counts as ContinueMeasurement; the form always
            // agrees to close.
            if (!blnIsPreviewResult)
            {
                OnContinueMeasurement();
            }

            return true;
        }

        private void FIncompleteFigurePreview_Load(object sender, EventArgs e)
        {

        }

        private void mnu_ConfirmUncompletedMeasurementButtonClicked(object sender, EventArgs e)
        {
            OnConfirmIncompleteMeasurement();
        }
        private void mnu_ContinueMeasurementButtonClicked(object sender, EventArgs e)
        {
            OnContinueMeasurement();
        }

        private void mnu_SaveButtonClicked(object sender, EventArgs e)
        {
            OnSaveMeasurement();
        }

        private void mnu_CancelMeasurementButtonClicked(object sender, EventArgs e)
        {
            OnCancelMeasurement();
        }

        /// <summary>
        /// Gets the action chosen in this dialog
        /// </summary>
        public enmIncompleteMeasurementAction Action
        {
            get
            {
                return this.incompleteMeasurementAction;
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The ElementHost fields embed the WPF menu and the 3D figure view in this WinForms form.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost hstMenu;
        private UMenuIncompleteFigurePreview mnu;

        private System.Windows.Forms.Integration.ElementHost hstFigure;
        private UFigureLayout3D viewFigure;

        private System.ComponentModel.IContainer components;

        /// <summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIncompleteFigurePreview));
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnu = new Calsaria.Mts.Measurement.UMenuIncompleteFigurePreview();
            this.hstFigure = new System.Windows.Forms.Integration.ElementHost();
            this.viewFigure = new Calsaria.Mts.Measurement.UFigureLayout3D();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // hstMenu
            // 
            this.hstMenu.AutoSize = true;
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1367, 137);
            this.hstMenu.TabIndex = 0;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnu;
            // 
            // hstFigure
            // 
            this.hstFigure.AutoSize = true;
            this.hstFigure.BackColor = System.Drawing.Color.White;
            this.hstFigure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hstFigure.Location = new System.Drawing.Point(0, 137);
            this.hstFigure.Name = "hstFigure";
            this.hstFigure.Size = new System.Drawing.Size(1367, 718);
            this.hstFigure.TabIndex = 3;
            this.hstFigure.Child = this.viewFigure;
            // 
            // FIncompleteFigurePreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1367, 855);
            this.Controls.Add(this.hstFigure);
            this.Controls.Add(this.hstMenu);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FIncompleteFigurePreview";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FPreviewIncompleteGrid";
            this.Load += new System.EventHandler(this.FIncompleteFigurePreview_Load);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.hstFigure, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
