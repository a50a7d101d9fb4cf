/*
 * Dialog that proposes step layouts for a beam-shaped figure and writes the chosen one back to it.
 * The constructor fills the beam-size labels from the figure and picks the measurement base
 * closest to its current X step. Each change of base or variation reruns CalculateBestSteps, which
 * rebuilds both proposal grids from the base's step-length range. Selecting rows in both grids
 * makes ShowProposalLayout build a preview figure and show it in floFigure. OK copies that
 * preview's steps and margins into the edited figure and regenerates it; Close only clears its
 * grid-proposal flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Calsaria.Mts.Controls;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    public partial class FMeasuringBeamProposal : FormMts
    {
        #region fields
        /// <summary>
        /// Figure being edited: read for its type, sizes and reference settings, and overwritten by
        /// CommitProposal when OK is pressed.
        /// </summary>
        private CFigure fig;
        #endregion

        #region constructor
        public FMeasuringBeamProposal(CFigure fig)
        {
            InitializeComponent();
            // Must be assigned before InitializeForm, which reads the figure's sizes, type and
            // current X step.
            this.fig = fig;
            this.InitializeForm();
        }
        #endregion

        #region public methods
        public override void Translate()
        {
            // The form's Name and title share one translated text; the reference caption below
            // depends on the figure type.
            base.Name = this.Text = Translation.txt_measuring_beam_proposal_longitudinal_direction;
            cmdCLose.Text = Translation.txt_close;
            lblVariation.Text = Translation.txt_step_length_variation;
            lblMeasurementBases.Text = Translation.txt_measuring_base;
            lblMeasuringBeam.Text = Translation.txt_measuring_beam;

            lblReference.Text = Translation.txt_reference_according_to_bessel;
            if (fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
            {
                lblReference.Text = Translation.txt_reference_support_points;
            }
            
            colMeasurementBase.HeaderText = Translation.txt_base_length;
            colBestStepLengthMinMax.HeaderText = Translation.txt_step_length;
        }
        #endregion

        #region private methods
        private void InitializeForm()
        {
            List<CMeasurementBase> measurementBaseList = CMeasurementBase.MeasurementBasesGet(enmMeasurementBaseType.Calsaria);
            for (int i = 0; i < measurementBaseList.Count; i++)
            {
                // Bases with a minimum step of exactly 0.95 that are of the Calsaria type get that
                // minimum scaled by a tenth (0.95 becomes 0.095); all others keep theirs.
                if (measurementBaseList[i].MinStepLength == (decimal)0.95)
                {
                    if (measurementBaseList[i].MeasurementBaseType != enmMeasurementBaseType.Calsaria)
                    {
                        continue;
                    }
                    string s0 = measurementBaseList[i].MinStepLength.ToString();
                    measurementBaseList[i].MinStepLength *= (decimal).1;
                }
            }
            // These labels hold the beam sizes in the measurement unit; CalculateBestSteps and
            // ShowProposalLayout parse them back to meters, so they act as the form's size state.
            lblBeamLength.Text = Convert.ToString((decimal)CMeasurement.LengthUnit.FromMeters(fig.ObjectLength));
            lblBeamWidth.Text = Convert.ToString((decimal)CMeasurement.LengthUnit.FromMeters(fig.ObjectWidth));
            lblBeamHeight.Text = Convert.ToString((decimal)CMeasurement.LengthUnit.FromMeters(fig.ObjectHeight));
            lblDistanceSupportPoints.Text = Convert.ToString((decimal)CMeasurement.LengthUnit.FromMeters(fig.DistanceCenteredBetweenSupportPoints));

            grdMeasurementBases.AutoGenerateColumns = false;
            grdMeasurementBases.DataSource = measurementBaseList;

            // Finds the base whose length is nearest the figure's current X step; d starts large
            // so the first row always wins once.
            double d = 1000000;
            int rowIndex = -1;
            for (int i = 0; i < grdMeasurementBases.Rows.Count; i++)
            {
                string s0 = string.Empty;
                // Takes the leading digits of the base's length text and reads them as
                // millimeters: "150 mm" gives "150", then 0.15 m, and with StepDistanceX 0.16 the
                // distance is 0.01.
                string s1 = Convert.ToString(grdMeasurementBases.Rows[i].Cells["colMeasurementBase"].Value);
                s1 = s1.Trim();
                for (int j = 0; j < s1.Length; j++)
                {
                    if (!char.IsDigit(s1[j]) || s1[j] == ' ')
                        break;
                    s0 += s1[j];
                }
                double d0 = Convert.ToDouble(s0) * 0.001;
                double d1 = d0 - this.fig.StepDistanceX;
                if (Math.Abs(d1) < d)
                {
                    d = Math.Abs(d1);
                    rowIndex = i;
                }
            }
            if (rowIndex >= 0)
            {
                // Making this row current selects a base, and selection changes on this grid run
                // CalculateBestSteps.
                grdMeasurementBases.CurrentCell = grdMeasurementBases.Rows[rowIndex].Cells[0];
                grdMeasurementBases.Rows[rowIndex].Selected = true;
            }

            grdProposalMeasuringBeam.AutoGenerateColumns = false;
            grdProposalReference.AutoGenerateColumns = false;

            // Plain beams show the reference grid only when Bessel points are used; beams with
            // fixed support points always keep it.
            if (fig.FigureType == enmFigureType.MeasuringBeam)
            {
                grdProposalReference.Enabled = fig.UseBesselPoints;
                if (!fig.UseBesselPoints)
                {
                    grdProposalReference.Visible = false;
                    lblReference.Visible = false;
                }
            }
            if (fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
            {
                grdProposalMeasuringBeam.Enabled = true;
            }

            // The support-point picture and distance are shown exactly in the cases where the
            // reference grid works from support points.
            if ((fig.FigureType == enmFigureType.MeasuringBeam && fig.UseBesselPoints) || fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
            {
                pictMeasuringBeamSupportPoints.Visible = true;
                pictDistanceSupportPoints.Visible = true;
                lblDistanceSupportPoints.Visible = true;
                lblDistanceSupportPointsUnit.Visible = true;
            }
        }

        /// <summary>
        /// Needs a current base row; without one both proposal grids keep their old contents.
        /// </summary>
        private void CalculateBestSteps()
        {
            if (grdMeasurementBases.CurrentRow == null)
            {
                return;
            }

            // Beam length comes from the label text, converted from the measurement unit to
            // meters.
            decimal beamLength = (decimal)CMeasurement.LengthUnit.ToMeters(Convert.ToDouble(lblBeamLength.Text));

            decimal minBorderReference = (decimal)0.005;

            CMeasurementBase measurementBase = (CMeasurementBase)grdMeasurementBases.CurrentRow.DataBoundItem;
            // The variation control (1 to 10 in the measurement unit) becomes the step increment
            // in meters.
            decimal variation = (decimal)CMeasurement.LengthUnit.ToMeters((double)nudVariation.Value);

            {
                List<CStepCountLength> stepList = new List<CStepCountLength>();
                decimal stepLength = measurementBase.MinStepLength;
                while (stepLength < measurementBase.MaxStepLength)
                {
                    // The cast truncates, so the steps never exceed the beam: 1.5 m at 0.11 m
                    // gives 13 steps and a border of (1.5 - 1.43) / 2 = 0.035 m per end.
                    short stepCount = (short)(beamLength / stepLength);
                    decimal border = (beamLength - stepCount * stepLength) / 2;
                    // A candidate needs a step and at least 5 mm at each end. The border must
                    // also exceed half of (base length - step length), which keeps an overhanging
                    // base on the beam at the outer steps. The step list can end up empty.
                    if (stepCount > 0 && border >= minBorderReference && border > (measurementBase.Length - stepLength) / 2)
                    {
                        stepList.Add(new CStepCountLength(stepCount, stepLength, border));
                    }
                    stepLength += variation;
                }
                grdProposalMeasuringBeam.DataSource = stepList;
            }

            {
                List<CStepCountLength> stepList = new List<CStepCountLength>();
                // Reference steps span 0.56 of the beam length, rounded to whole millimeters: a
                // 1.5 m beam gives 0.84 m.
                decimal beamDistanceBessel = Math.Round(beamLength * (decimal).56, 3, MidpointRounding.AwayFromZero);
                if (fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    // With fixed support points the span is the figure's support-point distance
                    // instead of the 0.56 share.
                    beamDistanceBessel = (decimal)fig.DistanceCenteredBetweenSupportPoints;

                }
                decimal stepLength = measurementBase.MinStepLength;
                while (stepLength < measurementBase.MaxStepLength)
                {
                    // Convert.ToInt16 rounds to nearest rather than truncating, so the border can
                    // be negative: 0.84 / 0.11 = 7.64 becomes 8 steps and a border of (0.84 -
                    // 0.88) / 2 = -0.02 m. Every step length is listed here, with no border
                    // filter.
                    short stepCount = Convert.ToInt16(beamDistanceBessel / stepLength);
                    decimal border = (beamDistanceBessel - stepCount * stepLength) / 2;
                    stepList.Add(new CStepCountLength(stepCount, stepLength, border));
                    stepLength += variation;
                }
                grdProposalReference.DataSource = stepList;
            }
            // Redraws the preview for whatever rows the rebuilt grids now have selected.
            ShowProposalLayout();
        }

        private void ShowProposalLayout()
        {
            // A preview needs one selected row in each proposal grid; otherwise floFigure keeps
            // its last figure.
            if (grdProposalReference.SelectedRows.Count == 0 || grdProposalMeasuringBeam.SelectedRows.Count == 0)
            {
                return;
            }
            CStepCountLength stepCountLenghtMeasuringBeam = (CStepCountLength)grdProposalMeasuringBeam.SelectedRows[0].DataBoundItem;
            CStepCountLength stepCountLenghtReference = (CStepCountLength)grdProposalReference.SelectedRows[0].DataBoundItem;
            if (stepCountLenghtMeasuringBeam == null || stepCountLenghtReference == null)
            {
                return;
            }
            CFigure figMeasureBeamProposal = null;
            if (fig.FigureType == enmFigureType.MeasuringBeam)
            {
                // A fresh figure of the same kind as the edited one is built, so the preview never
                // alters the edited figure before OK.
                figMeasureBeamProposal = new CFigMeasuringBeam(null);
            }
            else
            {
                figMeasureBeamProposal = new CFigMeasuringBeamWithFixedSupportPoints(null);
            }
   
            figMeasureBeamProposal.UseBesselPoints = fig.UseBesselPoints;
            figMeasureBeamProposal.MeasureTwist = fig.MeasureTwist;
            figMeasureBeamProposal.TwistSymmetry = fig.TwistSymmetry;

            // X direction uses the chosen beam row with one point per step.
            figMeasureBeamProposal.StepCountX = stepCountLenghtMeasuringBeam.StepCount;
            figMeasureBeamProposal.StepDistanceX = (double)stepCountLenghtMeasuringBeam.StepLength;
            figMeasureBeamProposal.StepDensityX = 1;

            // Half a millimeter, unlike the 5 mm minimum border used in CalculateBestSteps.
            double minBorderReference = 0.0005;
            figMeasureBeamProposal.Margin.Left = (double)stepCountLenghtMeasuringBeam.Border;
            // on Metric system always move right margin to less and step distance bigger 

            string s = figMeasureBeamProposal.Margin.Left.ToString().Split(new char[] { '.' }).Last();
            // When the left border printed with '.' has four decimals and the unit is not inch, it
            // is split unevenly by 0.5 mm: 0.0345 gives left 0.035 and right 0.034. Otherwise both
            // ends get the same border.
            if (s.Count() == 4 && CMeasurement.LengthUnit != LengthUnit.Inch)
            {
                figMeasureBeamProposal.Margin.Right = figMeasureBeamProposal.Margin.Left - minBorderReference;
                figMeasureBeamProposal.Margin.Left += minBorderReference;
            }
            else
            {
                figMeasureBeamProposal.Margin.Right = figMeasureBeamProposal.Margin.Left;
            }

            // Y direction is a single step across the full beam width with no front or back
            // border.
            figMeasureBeamProposal.StepCountY = 1;
            figMeasureBeamProposal.StepDistanceY = CMeasurement.LengthUnit.ToMeters(Convert.ToDouble(lblBeamWidth.Text));
            figMeasureBeamProposal.StepDensityY = 1;

            figMeasureBeamProposal.Margin.Back = 0;
            figMeasureBeamProposal.Margin.Front = 0;

            // X reference comes from the chosen reference row; Y reference is kept from the edited
            // figure.
            figMeasureBeamProposal.StepCountXREF = stepCountLenghtReference.StepCount;
            figMeasureBeamProposal.StepDistanceXREF = (double)stepCountLenghtReference.StepLength;
            figMeasureBeamProposal.StepCountYREF = fig.StepCountYREF;
            figMeasureBeamProposal.StepDistanceYREF = fig.StepDistanceYREF;

            figMeasureBeamProposal.ObjectSize.Length = figMeasureBeamProposal.ObjectLength = fig.ObjectLength;
            figMeasureBeamProposal.ObjectSize.Width = figMeasureBeamProposal.ObjectWidth = fig.ObjectWidth;
            figMeasureBeamProposal.ObjectSize.Height = figMeasureBeamProposal.ObjectHeight = fig.ObjectHeight;
            figMeasureBeamProposal.DistanceCenteredBetweenSupportPoints = fig.DistanceCenteredBetweenSupportPoints;

            // Set before CreateFigure here and in CommitProposal alike.
            figMeasureBeamProposal.UpdateFigure = false;
            figMeasureBeamProposal.CreateFigure();

            // Twist lines in the preview are greyed and marked as not required.
            var twistLines = figMeasureBeamProposal.Lines.Where(p => p.LineType == enmLineType.TwistLine).ToList();
            for (int i = 0; i < twistLines.Count; i++)
            {
                twistLines[i].IsRequired = false;
                twistLines[i].LineColor = System.Drawing.Color.LightGray; ;
            }

            floFigure.Text = "";
            floFigure.SetFigure(figMeasureBeamProposal);


            // The Y labels are shown disabled, since the Y layout is fixed.
            lblBorderDistanceFront.Enabled = lblStepCountStepLengthY.Enabled = lblBorderDistanceBack.Enabled = false;
            floFigure.Refresh();

            // Labels use the general-settings unit and format, which can differ from the
            // measurement unit used by the beam-size labels.
            LengthUnit defaultUnit = Config.GeneralSettings.LengthUnit;
            UnitFormatSettings defaultFormat = Config.GeneralSettings.LengthUnitFormat;

            lblBorderDistanceLeft.Text = defaultUnit.FromMeters(figMeasureBeamProposal.Margin.Left).ToString(defaultFormat.FormatString) + " " + defaultUnit.GetPostfix();
            lblBorderDistanceRight.Text = defaultUnit.FromMeters(figMeasureBeamProposal.Margin.Right).ToString(defaultFormat.FormatString) + " " + defaultUnit.GetPostfix();
            lblStepCountStepLengthX.Text = figMeasureBeamProposal.StepCountX.ToString() + " x " + defaultUnit.FromMeters(figMeasureBeamProposal.StepDistanceX).ToString(defaultFormat.FormatString) + " " + defaultUnit.GetPostfix();

            lblBorderDistanceFront.Text = defaultUnit.FromMeters(figMeasureBeamProposal.Margin.Front).ToString(defaultFormat.FormatString) + " " + defaultUnit.GetPostfix();
            lblBorderDistanceBack.Text = defaultUnit.FromMeters(figMeasureBeamProposal.Margin.Back).ToString(defaultFormat.FormatString) + " " + defaultUnit.GetPostfix();
            lblStepCountStepLengthY.Text = figMeasureBeamProposal.StepCountY.ToString() + " x " + defaultUnit.FromMeters(figMeasureBeamProposal.StepDistanceY).ToString(defaultFormat.FormatString) + " " + defaultUnit.GetPostfix();
        }

        /// <summary>
        /// Reads the preview shown in floFigure, so a proposal must have been displayed first.
        /// </summary>
        private void CommitProposal()
        {
            try
            {
                CFigure figMeasurementBaseProposal = floFigure.Figure;
                this.fig.StepCountX = figMeasurementBaseProposal.StepCountX;
                this.fig.StepDistanceX = figMeasurementBaseProposal.StepDistanceX;
                this.fig.StepCountY = figMeasurementBaseProposal.StepCountY;
                this.fig.StepDistanceY = figMeasurementBaseProposal.StepDistanceY;
                this.fig.StepCountXREF = figMeasurementBaseProposal.StepCountXREF;
                this.fig.StepDistanceXREF = figMeasurementBaseProposal.StepDistanceXREF;
                this.fig.StepCountYREF = figMeasurementBaseProposal.StepCountYREF;
                this.fig.StepDistanceYREF = figMeasurementBaseProposal.StepDistanceYREF;
                // The margin is cloned so the edited figure does not share a margin object with
                // the preview.
                this.fig.Margin = (CMargin)figMeasurementBaseProposal.Margin.Clone();

                fig.UpdateFigure = false;
                // Marks the edited figure as using a grid proposal before regenerating it; Close
                // clears this flag.
                fig.UseGridProposal = true;
                fig.CreateFigure();

                // Setting DialogResult ends a modally shown dialog with OK.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception e)
            {
                // Any failure is traced and reported, and the dialog stays open for another
                // choice.
                ErrorEventArguments error = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), e);
                CTrace.TraceException(this, error);
                MessageBox.Show(this, Translation.txt_measuring_beam + " " + Translation.txt_not_defined, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void OnCellPaintingProposal(DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells (row -1) get icons. Both proposal grids add their three columns in
            // the same order, so comparing against the measuring-beam column indexes also matches
            // the reference grid's headers.
            if (e.RowIndex == -1)
            {
                System.Drawing.Image image = null;
                if (e.ColumnIndex == colStepCountMeasuringBeam.Index)
                {
                    image = Properties.Resources.img_step_count_x_20x16;
                }
                else if (e.ColumnIndex == colStepLengthMeasuringBeam.Index)
                {
                    image = Properties.Resources.img_step_distance_x_20x16;
                }
                else if (e.ColumnIndex == colBorderDistanceMeasuringBeam.Index)
                {
                    image = Properties.Resources.img_border_size_x_20x16;
                }
                if (image != null)
                {
                    // Paints the background, centers the icon in the cell, and marks the event
                    // handled so the default header text is not drawn over it.
                    e.PaintBackground(e.ClipBounds, false);
                    e.Graphics.DrawImage(
                        image,
                        new System.Drawing.Rectangle(
                        e.CellBounds.Left + (e.CellBounds.Width - image.Width) / 2,
                        e.CellBounds.Top + (e.CellBounds.Height - image.Height) / 2,
                        image.Width,
                        image.Height));
                    e.Handled = true;
                }
            }
        }

        private void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // Step-length and border values are stored in meters and shown in the general-settings
            // unit; step counts are left as they are.
            if (e.ColumnIndex == colStepLengthMeasuringBeam.Index || e.ColumnIndex == colStepLengthReference.Index ||
                e.ColumnIndex == colBorderDistanceMeasuringBeam.Index || e.ColumnIndex == colBorderDistanceReference.Index)
            {
                double d = Convert.ToDouble(e.Value);
                // The variation control's minimum of 1 means the configured format string is the
                // one applied.
                e.Value = Config.GeneralSettings.LengthUnit.FromMeters(d).ToString(nudVariation.Value != 0 ? Config.GeneralSettings.LengthUnitFormat.FormatString : "0.0");
                e.FormattingApplied = true;
            }
        }
        #endregion

        #region events
        private void FMeasuringBEamProposal_Load(object sender, EventArgs e)
        {
          
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.CommitProposal();
        }

        private void cmdCLose_Click(object sender, EventArgs e)
        {
            // Cancelling clears the figure's grid-proposal flag without copying any steps.
            this.fig.UseGridProposal = false;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void nudBeamLength_ValueChanged(object sender, EventArgs e)
        {
            this.CalculateBestSteps();
        }

        private void nudBeamWidth_ValueChanged(object sender, EventArgs e)
        {
            this.CalculateBestSteps();
        }

        /// <summary>
        /// A new increment changes the step lengths tried, so both grids are rebuilt.
        /// </summary>
        private void nudVariation_ValueChanged(object sender, EventArgs e)
        {
            this.CalculateBestSteps();
        }

        private void grdProposalMeasuringBeam_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            this.OnCellPaintingProposal(e);
        }

        private void grdProposalReference_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            this.OnCellPaintingProposal(e);
        }

        private void grdProposalMeasuringBeam_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            OnCellFormatting(e);
        }

        private void grdProposalReference_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            OnCellFormatting(e);
        }


        private void grdMeasurementBases_SelectionChanged(object sender, EventArgs e)
        {
            // A new base gives a new step-length range and overhang limit, so both proposal grids
            // are recomputed.
            this.CalculateBestSteps();
        }

        private void grdProposalMeasuringBeam_SelectionChanged(object sender, EventArgs e)
        {
            // Either grid's selection feeds the preview, so each redraws it.
            this.ShowProposalLayout();
        }

        private void grdProposalReference_SelectionChanged(object sender, EventArgs e)
        {
            this.ShowProposalLayout();
        }
        #endregion
    }
}
