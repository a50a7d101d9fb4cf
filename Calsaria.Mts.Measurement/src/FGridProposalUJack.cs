/*
 * Proposes a step grid for the edited figure from measurement bases that the user ticks for each
 * direction. The base grid is bound to a list from CMeasurementBase. CalculateProposal passes
 * plate size, base limits and the variation to GridProposalUJack and binds its X, Y and diagonal
 * tables to three grids. Entering a row copies it into objProposalX, objProposalY or objProposalD,
 * filters the diagonal grid to the current X and Y rows and rebuilds a separate preview figure.
 * Only OK writes the three proposals into objFigure; Cancel closes without touching it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{    
    public class FGridProposalUjack : FormMts
    {
        /// <summary>
        /// The figure being edited. Plate size, current step lengths and base type are read from
        /// it, and it is changed only in CommitProposal.
        /// </summary>
        protected CFigure objFigure;
        /// <summary>
        /// Read once when the dialog is created; every conversion between meters and shown values
        /// in this form goes through this unit.
        /// </summary>
        protected LengthUnit objLengthUnit = CMeasurement.LengthUnit;
        /// <summary>
        /// Supplies the format string for labels and grid cells and the trailing digits for the
        /// variation control.
        /// </summary>
        protected UnitFormatSettings objLengthUnitFormat = CMeasurement.LengthUnitFormat;
        /// <summary>
        /// Hold the chosen X, Y and diagonal rows in meters. The row-enter handlers fill them,
        /// ShowProposalLayout previews them and CommitProposal copies them into objFigure.
        /// </summary>
        protected CDirectionProposal objProposalX = new CDirectionProposal();
        protected CDirectionProposal objProposalY = new CDirectionProposal();
        protected CDirectionProposal objProposalD = new CDirectionProposal();
        /// <summary>
        /// Set by ShowMeasurementBases. CalculateProposal reads it for the flexible flag, and the
        /// click handler reads it for the coupled X and Y selection.
        /// </summary>
        protected enmMeasurementBaseType selectedMeasurementBaseType = enmMeasurementBaseType.Calsaria;

        /// <summary>
        /// InitializeComponent must come first because InitializeForm writes into its controls, and
        /// objFigure must be assigned before InitializeForm reads its size and step lengths.
        /// </summary>
        public FGridProposalUjack(CFigure objFigure)
        {
            InitializeComponent();

            this.objFigure = objFigure;
            this.Text = Application.ProductName + "V " + Application.ProductVersion.ToString();

            this.InitializeForm();
        }
        /// <summary>
        /// Runs inside the constructor, before the window handle exists, so the variation changes
        /// below reach nudVariation_ValueChanged but return there without a calculation.
        /// </summary>
        private void InitializeForm()
        {
           
            ShowMeasurementBases(enmMeasurementBaseType.Calsaria);
            // The labels keep the formatted text, and CalculateProposal parses it back, so the
            // format string limits the plate precision the calculator sees. For example, if the
            // unit is millimetres and the format keeps two decimals, a 1.23456 m plate is shown
            // and later parsed as 1234.56.
            lblObjectLength.Text = objLengthUnit.FromMeters(objFigure.ObjectLength).ToString(objLengthUnitFormat.FormatString);
            lblObjectWidth.Text = objLengthUnit.FromMeters(objFigure.ObjectWidth).ToString(objLengthUnitFormat.FormatString);
            lblObjectHeight.Text = objLengthUnit.FromMeters(objFigure.ObjectHeight).ToString(objLengthUnitFormat.FormatString);

            lblObjectLengthUnit.Text = lblObjectWidthUnit.Text = lblObjectHeightUnit.Text = lblVariationUnit.Text = objLengthUnit.GetPostfix();
            // The variation minimum and starting value are 1 mm in the display unit. The increment
            // matches the shown decimal places; for example, 2 trailing digits give a step of
            // 0.01.
            nudVariation.Value = nudVariation.Minimum = Convert.ToDecimal(objLengthUnit.FromMeters(0.001d));
            // The chained assignment above sets Minimum before Value, so Value never starts below
            // it. Maximum keeps the designer's 10 display units. In inches the minimum becomes
            // 0.001 / 0.0254, about 0.0394.
            nudVariation.DecimalPlaces = objLengthUnitFormat.TrailingDigits;
            nudVariation.Increment = (decimal)Math.Pow(10, -objLengthUnitFormat.TrailingDigits);

        }
        
        /// <summary>
        /// Besides setting translated texts, this turns off column generation so the bound
        /// DataTables show only the designer columns and not helper columns such as the diagonal
        /// table's xRow and yRow.
        /// </summary>
        public override void Translate()
        {
            this.Text = Translation.txt_grid_proposal;
            this.grdProposalX.AutoGenerateColumns = false;
            this.grdProposalY.AutoGenerateColumns = false;
            this.grdProposalD.AutoGenerateColumns = false;
            this.cmdOK.Text = Translation.txt_ok;
            this.cmdCancel.Text = Translation.txt_cancel;
            this.lblVariation.Text= Translation.txt_step_length_variation;
        }
        /// <summary>
        /// Binds the bases of one type to grdMeasurementBases and marks one base for each
        /// direction, preferring a base whose range covers the figure's current step lengths.
        /// </summary>
        private void ShowMeasurementBases(enmMeasurementBaseType measurementbaseType)
        {
            selectedMeasurementBaseType = measurementbaseType;
            this.grdMeasurementBases.AutoGenerateColumns = false;

            List<CMeasurementBase> measurementbases = CMeasurementBase.MeasurementBasesGet(measurementbaseType);
            // CalculateProposal and the click handler cast DataSource back to
            // List<CMeasurementBase>, so it must stay a plain list and not be wrapped in a
            // BindingSource.
            this.grdMeasurementBases.DataSource = measurementbases;
            // The figure's step lengths and the base limits are both in meters. For example, a
            // base from 0.07 to 0.27 accepts X 0.1, Y 0.1 and diagonal 0.141, but it rejects the
            // figure if its diagonal is 0.3.
            foreach( CMeasurementBase mb in measurementbases)
            {
                // A base is preselected only when the figure's current X, Y and diagonal step
                // lengths all fall inside that base's minimum and maximum. The first base that
                // matches wins because of the break.
                if(objFigure.StepDistanceX >= Convert.ToDouble(mb.MinStepLength) && objFigure.StepDistanceX <= Convert.ToDouble(mb.MaxStepLength) &&
                    objFigure.StepDistanceY >= Convert.ToDouble(mb.MinStepLength) && objFigure.StepDistanceY <= Convert.ToDouble(mb.MaxStepLength)
                    && objFigure.StepDistanceDiagonal >= Convert.ToDouble(mb.MinStepLength) && objFigure.StepDistanceDiagonal <= Convert.ToDouble(mb.MaxStepLength)                   )
                {
                    // The index lookup finds mb itself, so these lines set the flags on the same
                    // object the loop holds.
                    measurementbases[measurementbases.FindIndex(p => p == mb)].IsSelectedX = true;
                    measurementbases[measurementbases.FindIndex(p => p == mb)].IsSelectedY = true;
                    measurementbases[measurementbases.FindIndex(p => p == mb)].IsSelectedD = true;
                    break;
                }
            }


            //No base selected, let's choose the first one in the list!
            if (measurementbases.Count > 0)
            {
                // If no base has all three flags set after the range check, the first base is
                // used. With an empty list nothing is selected, and CalculateProposal will then
                // clear the proposal grids.
                if (measurementbases.Where(p => p.IsSelectedX == true && p.IsSelectedY == true && p.IsSelectedD == true).Count() == 0)
                {
                    measurementbases.First().IsSelectedX = true;
                    measurementbases.First().IsSelectedY = true;
                    measurementbases.First().IsSelectedD = true;
                }
            }
                



            // Calsaria bases are described by their length; other base types are described by
            // their step range.
            this.colDescription.DataPropertyName = measurementbaseType == enmMeasurementBaseType.Calsaria ? "LengthString" : "MinMaxStepString";
            // colDescription1 is hidden by the designer but is kept on the same property as
            // colDescription.
            this.colDescription1.DataPropertyName = measurementbaseType == enmMeasurementBaseType.Calsaria ? "LengthString" : "MinMaxStepString";
        }
           /// <summary>
           /// Rebuilds all three proposal grids from the selected bases and the variation. It runs
           /// on Load, after each base-type change and each base click, and after each variation
           /// change once the handle exists.
           /// </summary>
           private void CalculateProposal()
        {
            LengthUnit lengthUnit = objLengthUnit;
            // ShowMeasurementBases must have bound the list first. InitializeForm does this in the
            // constructor, so DataSource is set before any call here.
            List<CMeasurementBase> measurementbases = (List<CMeasurementBase>)(this.grdMeasurementBases.DataSource);

            // An empty base list leaves the diagonal grid and the preview as they are; only X and
            // Y are cleared.
            if (measurementbases.Count == 0)
            {
                this.grdProposalX.DataSource = this.grdProposalY.DataSource = null;
                return;
            }
            CMeasurementBase mbX = measurementbases.FirstOrDefault(mb => mb.IsSelectedX);
            CMeasurementBase mbY = measurementbases.FirstOrDefault(mb => mb.IsSelectedY);
            CMeasurementBase mbD = measurementbases.FirstOrDefault(mb => mb.IsSelectedD);

            // Each direction needs a selected base. Otherwise all three grids are cleared and OK
            // is disabled.
            if (mbX == null || mbY == null || mbD == null)
            {
                this.grdProposalX.DataSource = this.grdProposalY.DataSource = this.grdProposalD.DataSource = null;
                cmdOK.Enabled = false;

                ClearProposalLayout();

                return;
            }
            // The same step-length variation is passed for both directions.
            Double variation = (Double)nudVariation.Value;
            // Plate size, base limits, contact areas and the variation all reach the calculator in
            // the display unit; in millimetres a variation of 1 means 1 mm.
            var gp = new GridProposalUJack(variation, variation);
            // Both Flex types and Calsaria2D are calculated as flexible bases.
            gp.Flexbase = selectedMeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || selectedMeasurementBaseType == enmMeasurementBaseType.Flex_50_300 || selectedMeasurementBaseType == enmMeasurementBaseType.Calsaria2D;
            // Plate size is read back from the labels and converted to meters and back into the
            // display unit, so the calculator works in the display unit.
            gp.PlateX = objLengthUnit.FromMeters(lengthUnit.ToMeters(Convert.ToDouble(lblObjectLength.Text)));
            gp.PlateY = objLengthUnit.FromMeters(lengthUnit.ToMeters(Convert.ToDouble(lblObjectWidth.Text)));
            // Base lengths are stored in meters and converted into the display unit before
            // calculation. Only the X and Y bases are passed; the diagonal base is used only for
            // the selection check above.
            gp.BaselengthXMin = objLengthUnit.FromMeters((double)mbX.MinStepLength);
            gp.BaselengthXMax = objLengthUnit.FromMeters((double)mbX.MaxStepLength);

            // Contact areas are converted the same way; for example, a ContactAreaLength of 0.2 m
            // becomes 200 when the unit is millimetres.
            gp.BaseAreaLongX = objLengthUnit.FromMeters((double)mbX.ContactAreaLength);
            gp.BaseAreaTransX = objLengthUnit.FromMeters((double)mbX.ContactAreaWidth);

            gp.BaselengthYMin = objLengthUnit.FromMeters((double)mbY.MinStepLength);
            gp.BaselengthYMax = objLengthUnit.FromMeters((double)mbY.MaxStepLength);

            gp.BaseAreaLongY = objLengthUnit.FromMeters((double)mbY.ContactAreaLength);
            gp.BaseAreaTransY = objLengthUnit.FromMeters((double)mbY.ContactAreaWidth);
            // Fills dtGridProposalX, dtGridProposalY and dtGridProposalDiagonal, which are bound
            // below.
            gp.CalculateGridProposal();
            // The diagonal grid is bound first because binding X or Y can raise RowEnter, and that
            // handler casts grdProposalD.DataSource to a BindingSource to set its filter. Each
            // recalculation wraps the tables in new BindingSources, so no earlier filter carries
            // over.
            this.grdProposalD.DataSource = new BindingSource(gp.dtGridProposalDiagonal, null);
            this.grdProposalX.DataSource = new BindingSource(gp.dtGridProposalX, null);
            this.grdProposalY.DataSource = new BindingSource(gp.dtGridProposalY, null);
            if (this.grdProposalX.Rows.Count > 0)
            {
                // The cell-enter handler is called by hand with row 0 so the X margin and step
                // values are loaded before the last row is selected. Selecting the last row then
                // raises RowEnter again for that row.
                OnProposalCellEnter(grdProposalX, new DataGridViewCellEventArgs(0, 0));
                this.grdProposalX.Rows[this.grdProposalX.Rows.Count - 1].Selected = true;
                // Setting CurrentCell moves the current row and raises RowEnter, which loads the
                // last row into objProposalX; marking the row Selected alone does not move it.
                this.grdProposalX.CurrentCell = this.grdProposalX.Rows[this.grdProposalX.Rows.Count - 1].Cells[0];
            }
            if (this.grdProposalY.Rows.Count > 0)
            {
                // At this point the X grid already has its last row current, so the diagonal
                // filter pairs Y row 0 with that X row.
                OnProposalCellEnter(grdProposalY, new DataGridViewCellEventArgs(0, 0));
                this.grdProposalY.Rows[this.grdProposalY.Rows.Count - 1].Selected = true;
                this.grdProposalY.CurrentCell = this.grdProposalY.Rows[this.grdProposalY.Rows.Count - 1].Cells[0];
            }
            if (this.grdProposalD.Rows.Count > 0)
            {
                // In the shared handler the diagonal grid matches neither the X nor the Y branch,
                // so this call only redraws the preview. objProposalD is loaded by the RowEnter
                // that moving CurrentCell raises next, through OnProposalCellEnterD.
                OnProposalCellEnter(grdProposalD, new DataGridViewCellEventArgs(0, 0));
                this.grdProposalD.Rows[this.grdProposalD.Rows.Count - 1].Selected = true;
                this.grdProposalD.CurrentCell = this.grdProposalD.Rows[this.grdProposalD.Rows.Count - 1].Cells[0];
            }
            // OK is allowed only when all three directions offer at least one row.
            cmdOK.Enabled = this.grdProposalX.Rows.Count > 0 && this.grdProposalY.Rows.Count > 0 && this.grdProposalD.Rows.Count > 0;

            // ShowProposalLayout also checks the step counts, and it may clear the preview and
            // disable OK again.
            ShowProposalLayout();
        }
        /// <summary>
        /// Removes the preview figure, blanks the X and Y labels and disables OK.
        /// lblStepCountStepLengthD is not among the cleared labels and keeps its last text.
        /// </summary>
        private void ClearProposalLayout()
        {
            floFigure.SetFigure(null);
            lblBorderDistanceLeft.Text = lblBorderDistanceRight.Text = lblStepCountStepLengthX.Text = lblBorderDistanceFront.Text = lblBorderDistanceBack.Text = lblStepCountStepLengthY.Text = "";
            cmdOK.Enabled = false;
        }
        /// <summary>
        /// Builds a throwaway figure from the three proposals, all in meters, draws it in floFigure
        /// and writes the margin and step labels from that figure.
        /// </summary>
        private void ShowProposalLayout()
        {
            // The preview needs a row in every grid and a nonzero step count in each direction.
            // Otherwise it is cleared and OK is disabled.
            if (this.grdProposalX.Rows.Count == 0 || this.grdProposalY.Rows.Count == 0 ||this.grdProposalD.Rows.Count == 0|| objProposalX.StepCount == 0 || objProposalY.StepCount == 0 || objProposalD.StepCount == 0)
            {
                ClearProposalLayout();
                return;
            }

            // The preview uses a new figure built without a parent, so nothing is written to the
            // edited figure until OK.
            CFigure objFigure = new CFigGridUnionJack(null);
            
            objFigure.StepCountX = objProposalX.StepCount;
            objFigure.StepDistanceX = objProposalX.StepDistance;
            // The preview draws every step at density 1. CommitProposal keeps the proposal's own
            // density instead.
            objFigure.StepDensityX = 1;
            objFigure.Margin.Left = objProposalX.Margin.Left;

            // A margin printed with exactly four decimals is split by half a millimetre, Right
            // smaller and Left larger, so both still add to twice the proposed border. This only
            // applies outside inches; in inches both sides keep the proposed value.
            double roundingOffset = 0.0005;
            if (objFigure.Margin.Left.ToString(CultureInfo.InvariantCulture).Split('.').Last().Count() == 4 && CMeasurement.LengthUnit != LengthUnit.Inch)
            {
                // For example, a Left margin of 0.0125 prints with four decimals, so Right becomes
                // 0.012 and Left becomes 0.013. A margin of 0.012 has three decimals, and both
                // sides stay 0.012.
                objFigure.Margin.Right = objFigure.Margin.Left - roundingOffset;
                objFigure.Margin.Left += roundingOffset;
            }
            else
                objFigure.Margin.Right = objFigure.Margin.Left;

            objFigure.StepCountY = objProposalY.StepCount;
            objFigure.StepDistanceY = objProposalY.StepDistance;
            objFigure.StepDensityY = 1;
            // Front and back come straight from the Y proposal, which holds the same value on both
            // sides; no half-millimetre split is made here.
            objFigure.Margin.Back = objProposalY.Margin.Back;
            objFigure.Margin.Front = objProposalY.Margin.Front;

            objFigure.StepCountDiagonal = objProposalD.StepCount;
            objFigure.StepDistanceDiagonal = objProposalD.StepDistance;


            // UpdateFigure is off for the preview figure but on for the committed figure.
            objFigure.UpdateFigure = false;
            // CreateFigure is called only after counts, distances and margins are all set, and
            // before the figure is handed to floFigure.
            objFigure.CreateFigure();

            floFigure.Text = "";
            floFigure.SetFigure(objFigure);
            floFigure.Refresh();

            LengthUnit lengthUnit = objLengthUnit;
            UnitFormatSettings lengthUnitFormat = objLengthUnitFormat;
            // These labels read back from the preview figure, so Left and Right show the split
            // values. CommitProposal writes the unsplit margins of objProposalX instead.
            lblBorderDistanceLeft.Text = (lengthUnit.FromMeters(objFigure.Margin.Left)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();
            lblBorderDistanceRight.Text = (lengthUnit.FromMeters(objFigure.Margin.Right)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();
            // Each step label is count, " x ", length and postfix; for example, 12 steps of 0.1 m
            // in a two-decimal millimetre format show 12 x 100.00 followed by the postfix.
            lblStepCountStepLengthX.Text = objFigure.StepCountX.ToString() + " x " + (lengthUnit.FromMeters(objFigure.StepDistanceX)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();

            lblBorderDistanceFront.Text = (lengthUnit.FromMeters(objFigure.Margin.Front)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();
            lblBorderDistanceBack.Text = (lengthUnit.FromMeters(objFigure.Margin.Back)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();
            lblStepCountStepLengthY.Text = objFigure.StepCountY.ToString() + " x " + (lengthUnit.FromMeters(objFigure.StepDistanceY)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();

            lblStepCountStepLengthD.Text = objFigure.StepCountDiagonal.ToString() + " x " + (lengthUnit.FromMeters(objFigure.StepDistanceDiagonal)).ToString(lengthUnitFormat.FormatString) + " " + lengthUnit.GetPostfix();


            // OK becomes enabled only here, after every check above has passed and the preview has
            // been drawn.
            cmdOK.Enabled = true;
        }
        /// <summary>
        /// Writes the current proposals and the chosen base type into objFigure, rebuilds it, and
        /// then closes and disposes the dialog.
        /// </summary>
        private void CommitProposal()
        {
            // Plate size is taken from the figure itself in meters, so length, width and height
            // keep their full precision.
            double objectLength = objFigure.ObjectLength;
            double objectWidth = objFigure.ObjectWidth;

            objFigure.ObjectSize = new CSize3D(objectLength, objectWidth, objFigure.ObjectHeight);

            objFigure.StepCountX = objProposalX.StepCount;
            objFigure.StepDistanceX = objProposalX.StepDistance;
            // No code in this dialog sets StepDensity, so the value written is whatever the
            // proposal object carries.
            objFigure.StepDensityX = objProposalX.StepDensity;
            objFigure.Margin.Left = objProposalX.Margin.Left;
            // The X proposal was built with the same border on both sides, so Right equals Left
            // here.
            objFigure.Margin.Right = objProposalX.Margin.Right;


            objFigure.StepCountY = objProposalY.StepCount;
            objFigure.StepDistanceY = objProposalY.StepDistance;
            objFigure.StepDensityY = objProposalY.StepDensity;
            objFigure.Margin.Back = objProposalY.Margin.Back;
            objFigure.Margin.Front = objProposalY.Margin.Front;

            objFigure.UpdateFigure = true;

            objFigure.StepCountDiagonal = objProposalD.StepCount;
            objFigure.StepDistanceDiagonal = objProposalD.StepDistance;


            // This covers only the three radio buttons; Calsaria2D is never written back here.
            objFigure.MeasurementBaseType = cmdBaseFlex_70_270.Checked ? enmMeasurementBaseType.Flex_70_270 : cmdBaseFlex_50_300.Checked ? enmMeasurementBaseType.Flex_50_300 : enmMeasurementBaseType.Calsaria;
            
            // A figure with a parent is rebuilt through the parent, so the whole composite is
            // updated.
            if (objFigure.ParentFigure != null)
                objFigure.ParentFigure.CreateFigure();
            else
                objFigure.CreateFigure();
            
            // Dispose follows Close, so the dialog cannot be shown again after OK or Cancel.
            this.Close();
            this.Dispose();
        }
        /// <summary>
        /// Makes the clicked base the only one flagged in the clicked column, then recalculates.
        /// Clicking a base that is already flagged leaves all flags as they are, so a click never
        /// leaves a direction without a base.
        /// </summary>
        private void OnCellContentClicked(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            CMeasurementBase measurementBase = (CMeasurementBase)dgv.Rows[e.RowIndex].DataBoundItem;
            List<CMeasurementBase> measurementbases = (List<CMeasurementBase>)dgv.DataSource;
            
            if (e.ColumnIndex == colX.Index)
            {
                if (measurementBase.IsSelectedX == false)
                {
                    // Within a column only one base can be selected, so every other base loses
                    // that flag first.
                    foreach (CMeasurementBase m in measurementbases.FindAll(m => !m.Equals(measurementBase)))
                        m.IsSelectedX = false;

                    measurementBase.IsSelectedX = true;

                    // For Calsaria2D the X and Y selections are coupled, and a diagonal choice
                    // selects X and Y as well.
                    if (selectedMeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                        measurementBase.IsSelectedY = true;
                }
            }
            if (e.ColumnIndex == colY.Index)
            {
                if (measurementBase.IsSelectedY == false)
                {
                    foreach (CMeasurementBase m in measurementbases.FindAll(m => !m.Equals(measurementBase)))
                        m.IsSelectedY = false;

                    measurementBase.IsSelectedY = true;

                    if (selectedMeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                        measurementBase.IsSelectedX = true;
                }
            }
            if (e.ColumnIndex == colD.Index)
            {
                if (measurementBase.IsSelectedD == false)
                {
                    foreach (CMeasurementBase m in measurementbases.FindAll(m => !m.Equals(measurementBase)))
                        m.IsSelectedD = false;

                    measurementBase.IsSelectedD = true;

                    if (selectedMeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                        measurementBase.IsSelectedX = measurementBase.IsSelectedY = true;
                }
            }

            // EndEdit commits the checkbox value to the bound object before the proposal is
            // recalculated.
            dgv.EndEdit();
            // List<T> raises no change notifications, so the grid is repainted by hand to show the
            // flags cleared on the other rows.
            dgv.Invalidate();

            // The new flags take effect through a full recalculation, which rebinds all three
            // proposal grids.
            CalculateProposal();


        }
        /// <summary>
        /// Runs on RowEnter of the X and Y grids and is also called directly by CalculateProposal
        /// for all three grids. It refilters the diagonal grid, stores the entered X or Y row in
        /// meters and redraws the preview.
        /// </summary>
        private void OnProposalCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering a proposal row also clears TopMost on the dialog.
            this.TopMost = false;
            DataGridView dgv = (DataGridView)sender;
            // CurrentRow can be null, for example when a grid has no rows; returning here leaves
            // the filter and the proposals unchanged.
            if (dgv.CurrentRow == null)
                return;
            // A change in X or Y repaints the diagonal grid before its filter changes, so old
            // diagonal rows are not shown after the filter moves.
            if (dgv.Name == grdProposalX.Name || dgv.Name == grdProposalY.Name)
                grdProposalD.Refresh();
            var diagonalBindingSource = (BindingSource)(this.grdProposalD.DataSource);
            switch (dgv.Name)
            {

                // The entered grid's own row comes from e.RowIndex because RowEnter fires before
                // CurrentRow moves to the new row. For example, entering X row 3 while Y row 1 is
                // current gives the filter xRow = 3 AND yRow = 1.
                case "grdProposalX":
                    // The diagonal grid is filtered to rows built for the current X row and the
                    // current Y row. When the other grid has no current row, -1 is used so no
                    // diagonal row matches.
                    diagonalBindingSource.Filter = "xRow = " + e.RowIndex.ToString() + " AND yRow = " + (this.grdProposalY.CurrentRow != null ? this.grdProposalY.CurrentRow.Index : -1).ToString();
                    break;
                case "grdProposalY":
                    diagonalBindingSource.Filter = "xRow = " + (this.grdProposalX.CurrentRow != null ? this.grdProposalX.CurrentRow.Index : -1).ToString() + " AND yRow = " + e.RowIndex.ToString();
                    break;
                default:
                    
                    break;
            }

            // The X grid is checked before the Y grid, so an empty X list clears the preview
            // without reading any Y row.
            if (this.grdProposalX.Rows.Count == 0)
            {
                ClearProposalLayout();
                return;
            }
            if (dgv.Name == grdProposalX.Name)
            {
                // The grids are bound through a BindingSource over a DataTable, so each
                // DataBoundItem is a DataRowView.
                DataRow dr = ((DataRowView)this.grdProposalX.Rows[e.RowIndex].DataBoundItem).Row;
                // Grid cells hold values in the display unit and are converted to meters for the
                // figure.
                double border = objLengthUnit.ToMeters(Convert.ToDouble(dr["BorderToGrid"]));
                // Convert.ToInt16 throws OverflowException for a step count above 32767.
                objProposalX.StepCount = Convert.ToInt16(dr["NrSteps"]);
                // For example, in millimetres a StepLength cell of 100 becomes 0.1 m and a
                // BorderToGrid of 12.5 becomes 0.0125 m.
                objProposalX.StepDistance = objLengthUnit.ToMeters(Convert.ToDouble(dr["StepLength"]));
                // X only sets left and right border distances; front and back stay zero. Both
                // sides get the same value because the grid lists one border distance per row.
                objProposalX.Margin = new CMargin(border, border, 0d, 0d);
            }
            // This check comes after the X row is stored, so with an empty Y grid objProposalX
            // still keeps the new X values.
            if (this.grdProposalY.Rows.Count == 0)
            {
                ClearProposalLayout();
                return;
            }
            if (dgv.Name == grdProposalY.Name)
            {
                DataRow dr = ((DataRowView)this.grdProposalY.Rows[e.RowIndex].DataBoundItem).Row;
                double border = objLengthUnit.ToMeters(Convert.ToDouble(dr["BorderToGrid"]));
                objProposalY.StepCount = Convert.ToInt16(dr["NrSteps"]);
                objProposalY.StepDistance = objLengthUnit.ToMeters(Convert.ToDouble(dr["StepLength"]));
                // Y only sets front and back border distances, equal on both sides; left and right
                // stay zero.
                objProposalY.Margin = new CMargin(0d, 0d, border, border,0,0);
            }

            // The preview combines this row with the last stored proposals of the other two
            // directions.
            ShowProposalLayout();
        }
        /// <summary>
        /// Loads the diagonal proposal from the entered diagonal row, then redraws the preview.
        /// Diagonal rows carry only a step count and a length, with no border.
        /// </summary>
        private void OnProposalCellEnterD(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (this.grdProposalD.Rows.Count == 0)
            {
                ClearProposalLayout();
                return;
            }
            if (dgv.Name == grdProposalD.Name)
            {
                // e.RowIndex indexes the filtered view, and DataBoundItem returns that view's
                // DataRowView, so the row read is the one shown.
                DataRow dr = ((DataRowView)this.grdProposalD.Rows[e.RowIndex].DataBoundItem).Row;

                    objProposalD.StepCount = Convert.ToInt16(dr["NrSteps"]);
                    objProposalD.StepDistance = objLengthUnit.ToMeters(Convert.ToDouble(dr["StepLength"]));
            }

            ShowProposalLayout();
        }
        /// <summary>
        /// Colours the check cells of the base grid by flag: red for X, blue for Y and dark violet
        /// for the diagonal, the same colours as the strips above the proposal grids. It must see
        /// data rows only, because Rows[e.RowIndex] fails for header row -1; the base grid hides
        /// its column headers.
        /// </summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (e.ColumnIndex == colX.Index)
            {
                // A selected base is shown in the direction colour, or grey when the grid is
                // disabled. An unselected base is white. The value is cast straight to bool, so
                // the cell must be bound to a flag.
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = ((bool)dgv[e.ColumnIndex, e.RowIndex].Value) ? (dgv.Enabled ? Color.Red : Color.Gray) : Color.White;
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = ((bool)dgv[e.ColumnIndex, e.RowIndex].Value) ? (dgv.Enabled ? Color.Red : Color.Gray) : Color.White;
            }
            if (e.ColumnIndex == colY.Index)
            {
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = ((bool)dgv[e.ColumnIndex, e.RowIndex].Value) ? (dgv.Enabled ? Color.Blue : Color.Gray) : Color.White;
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = ((bool)dgv[e.ColumnIndex, e.RowIndex].Value) ? (dgv.Enabled ? Color.Blue : Color.Gray) : Color.White;
            }
            if (e.ColumnIndex == colD.Index)
            {
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = ((bool)dgv[e.ColumnIndex, e.RowIndex].Value) ? (dgv.Enabled ? Color.DarkViolet : Color.Gray) : Color.White;
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = ((bool)dgv[e.ColumnIndex, e.RowIndex].Value) ? (dgv.Enabled ? Color.DarkViolet : Color.Gray) : Color.White;
            }
        }
        /// <summary>
        /// Replaces the empty header texts of the X grid with icons.
        /// </summary>
        private void OnCellPaintingProposalX(DataGridViewCellPaintingEventArgs e)
        {
            // Row -1 is the column header. An icon is drawn in its place, centred in the cell, and
            // default header painting is skipped.
            if (e.RowIndex == -1)
            {
                Image img = null;

                if (e.ColumnIndex == colStepCountX.Index)
                    img = Properties.Resources.img_step_count_x_20x16;
                else if (e.ColumnIndex == colStepLengthX.Index)
                    img = Properties.Resources.img_step_distance_x_20x16;
                else if (e.ColumnIndex == colBorderDistanceX.Index)
                    img = Properties.Resources.img_border_size_x_20x16;

                if (img != null)
                {
                    // The background is painted first so the icon is drawn over a cleared header,
                    // and Handled stops the grid from painting over it.
                    e.PaintBackground(e.ClipBounds, false);
                    // Centring uses integer division: an icon 20 wide and 16 high in a 60 by 25
                    // header is placed 20 pixels in and 4 pixels down.
                    e.Graphics.DrawImage(img, new Rectangle(e.CellBounds.Left + (e.CellBounds.Width - img.Width) / 2, e.CellBounds.Top + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height));
                    e.Handled = true;
                }
            }
        }
        private void OnCellPaintingProposalY(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                Image img = null;

                // The X column indexes are used for the Y and diagonal grids as well, so the
                // column order must be the same in all three grids.
                if (e.ColumnIndex == colStepCountX.Index)
                    img = Properties.Resources.img_step_count_y_20x16;
                else if (e.ColumnIndex == colStepLengthX.Index)
                    img = Properties.Resources.img_step_distance_y_20x16;
                else if (e.ColumnIndex == colBorderDistanceX.Index)
                    img = Properties.Resources.img_border_size_y_20x16;

                if (img != null)
                {
                    e.PaintBackground(e.ClipBounds, false);
                    e.Graphics.DrawImage(img, new Rectangle(e.CellBounds.Left + (e.CellBounds.Width - img.Width) / 2, e.CellBounds.Top + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height));
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// The diagonal grid has only count and length columns, at positions 0 and 1, so only the
        /// first two branches can match there.
        /// </summary>
        private void OnCellPaintingProposalD(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                Image img = null;

                if (e.ColumnIndex == colStepCountX.Index)
                    img = Properties.Resources.img_step_count_d_20x16;
                else if (e.ColumnIndex == colStepLengthX.Index)
                    img = Properties.Resources.img_step_distance_d_20x16;
                else if (e.ColumnIndex == colBorderDistanceX.Index)
                    img = Properties.Resources.img_border_size_d_20x16;

                if (img != null)
                {
                    e.PaintBackground(e.ClipBounds, false);
                    e.Graphics.DrawImage(img, new Rectangle(e.CellBounds.Left + (e.CellBounds.Width - img.Width) / 2, e.CellBounds.Top + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height));
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Shared by all three proposal grids and matched by column position. Because the X and Y
        /// columns share positions, it formats the length and border columns in X and Y and the
        /// length column in the diagonal grid.
        /// </summary>
        private void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == colStepLengthX.Index || e.ColumnIndex == colStepLengthY.Index || e.ColumnIndex == colBorderDistanceX.Index || e.ColumnIndex == colBorderDistanceY.Index)
            {
                // The cast needs a boxed double; a cell holding any other type, or DBNull, throws
                // InvalidCastException.
                double dValue = (double)e.Value;
                // Step lengths and border distances use the unit format string unless the
                // variation is zero, in which case one decimal is shown. The value is assumed to
                // be a double already in the display unit.
                e.Value = (objLengthUnit.FromMeters(objLengthUnit.ToMeters(dValue))).ToString(nudVariation.Value != 0 ? objLengthUnitFormat.FormatString : "0.0");
                // The round trip through meters gives back the same number up to floating-point
                // rounding, so the format string decides the text: with two decimals, 123.456
                // shows as 123.46. FormattingApplied stops the grid from formatting the value
                // again.
                e.FormattingApplied = true;
            }
        }
        /// <summary>
        /// Checks the radio button for the figure's base type. Checking a button other than the
        /// current one raises its CheckedChanged, which reloads the bases and calculates before
        /// Load's own calculation; checking the button that is already checked raises nothing.
        /// </summary>
        private void OnFormLoaded()
        {
            // Any other base type leaves the designer default, Calsaria, checked.
            switch (objFigure.MeasurementBaseType)
            {
                case enmMeasurementBaseType.Calsaria: this.cmdBaseCalsaria.Checked = true; break;
                case enmMeasurementBaseType.Flex_70_270: this.cmdBaseFlex_70_270.Checked = true; break;
                case enmMeasurementBaseType.Flex_50_300: this.cmdBaseFlex_50_300.Checked = true; break;
            }
        }
        /// <summary>
        /// OnFormLoaded must run first so the base list matches the figure's base type before
        /// CalculateProposal. Load comes after the handle is created, so the numeric handlers are
        /// active from here on.
        /// </summary>
        private void FGridProposalUjack_Load(object sender, EventArgs e)
        {
            OnFormLoaded();
            CalculateProposal();
        }
        /// <summary>
        /// OK is enabled only after a preview was drawn, so CommitProposal works from stored
        /// proposals; it also closes the dialog.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            CommitProposal();
        }
        /// <summary>
        /// Nothing writes to objFigure before OK, so closing here discards every proposal.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
        private void grdMeasurementBases_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            OnCellContentClicked(sender, e);
        }
        private void grdMeasurementBases_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }
        private void nudObjectLength_ValueChanged(object sender, EventArgs e)
        {
            // Value changes during designer setup and InitializeForm come before the handle exists
            // and are ignored, so no proposal is calculated before Load.
            if (!this.IsHandleCreated)
                return;
            
            CalculateProposal();
        }
        private void nudObjectWidth_ValueChanged(object sender, EventArgs e)
        {
            if (!this.IsHandleCreated)
                return;
            
            CalculateProposal();
        }
        /// <summary>
        /// Draws a 4-pixel line across the middle of the box, red when enabled and light grey when
        /// disabled; for a 136 by 26 box it runs from (5, 13) to (126, 13).
        /// </summary>
        private void picCalsariaBaseStandardRed_Paint(object sender, PaintEventArgs e)
        {
            Control ctr = (Control)sender;
            e.Graphics.DrawLine(new Pen(ctr.Enabled ? Brushes.Red : Brushes.LightGray, 4), new Point(5, ctr.Height / 2), new Point(ctr.Width - 10, ctr.Height / 2));
        }
        /// <summary>
        /// The same line in blue, for the Y direction.
        /// </summary>
        private void picCalsariaBaseStandardBlue_Paint(object sender, PaintEventArgs e)
        {
            Control ctr = (Control)sender;
            e.Graphics.DrawLine(new Pen(ctr.Enabled ? Brushes.Blue : Brushes.LightGray, 4), new Point(5, ctr.Height / 2), new Point(ctr.Width - 10, ctr.Height / 2));
        }
        /// <summary>
        /// The same line in dark violet; the designer hides this box.
        /// </summary>
        private void picCalsariaBaseStandardViolet_Paint(object sender, PaintEventArgs e)
        {
            Control ctr = (Control)sender;
            e.Graphics.DrawLine(new Pen(ctr.Enabled ? Brushes.DarkViolet : Brushes.LightGray, 4), new Point(5, ctr.Height / 2), new Point(ctr.Width - 10, ctr.Height / 2));
        }
        private void grdProposalX_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            OnCellPaintingProposalX(e);
        }
        private void grdProposalY_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            OnCellPaintingProposalY(e);
        }
        private void grdProposalD_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            OnCellPaintingProposalD(e);
        }
        /// <summary>
        /// All three grids share one formatting routine keyed by column position.
        /// </summary>
        private void grdProposalX_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            OnCellFormatting(e);
        }
        private void grdProposalY_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            OnCellFormatting(e);
        }
        private void grdProposalD_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            OnCellFormatting(e);
        }
        private void grdProposalX_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            OnProposalCellEnter(sender, e);
        }
        private void grdProposalY_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            OnProposalCellEnter(sender, e);
        }
        /// <summary>
        /// The diagonal grid has its own handler because its rows carry no border and set no
        /// diagonal filter.
        /// </summary>
        private void grdProposalD_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            OnProposalCellEnterD(sender, e);
        }
        /// <summary>
        /// CheckedChanged fires both on the button that turns on and on the one that turns off.
        /// Only the checked one acts, so each switch reloads and calculates once.
        /// </summary>
        private void cmdBaseCalsaria_CheckedChanged(object sender, EventArgs e)
        {
            if (cmdBaseCalsaria.Checked)
            {
                ShowMeasurementBases(enmMeasurementBaseType.Calsaria);
                CalculateProposal();
            }
        }
        private void cmdBaseFlex_70_270_CheckedChanged(object sender, EventArgs e)
        {
            if (cmdBaseFlex_70_270.Checked)
            {
                ShowMeasurementBases(enmMeasurementBaseType.Flex_70_270);
                CalculateProposal();
            }
        }
        private void cmdBaseFlex_50_300_CheckedChanged(object sender, EventArgs e)
        {
            if (cmdBaseFlex_50_300.Checked)
            {
                ShowMeasurementBases(enmMeasurementBaseType.Flex_50_300);
                CalculateProposal();
            }
        }
        /// <summary>
        /// The ValueChanged raised in InitializeForm returns here because the handle does not exist
        /// yet.
        /// </summary>
        private void nudVariation_ValueChanged(object sender, EventArgs e)
        {
            if (!this.IsHandleCreated)
                return;

            CalculateProposal();
        }
        #region Windows Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The first base-type button is checked before its CheckedChanged handler is attached, so
        /// no reload happens during construction. colD, colDescription1 and the violet picture box
        /// are hidden, so the diagonal base is never clicked and comes only from
        /// ShowMeasurementBases. The variation minimum set here is replaced by InitializeForm.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FGridProposalUjack));
            this.pnlBasesProposal = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grdProposalD = new Calsaria.Mts.Controls.DataGridViewMts();
            this.pnlProposalY = new System.Windows.Forms.Panel();
            this.grdProposalY = new Calsaria.Mts.Controls.DataGridViewMts();
            this.pnlProposalX = new System.Windows.Forms.Panel();
            this.grdProposalX = new Calsaria.Mts.Controls.DataGridViewMts();
            this.pnlBaseCalsariaStandard = new System.Windows.Forms.Panel();
            this.grdMeasurementBases = new Calsaria.Mts.Controls.DataGridViewMts();
            this.pnlRedBlueCalsariaBaseStandard = new System.Windows.Forms.Panel();
            this.picCalsariaBaseStandardViolet = new System.Windows.Forms.PictureBox();
            this.picCalsariaBaseStandardBlue = new System.Windows.Forms.PictureBox();
            this.picCalsariaBaseStandardRed = new System.Windows.Forms.PictureBox();
            this.cmdBaseCalsaria = new System.Windows.Forms.RadioButton();
            this.cmdBaseFlex_70_270 = new System.Windows.Forms.RadioButton();
            this.pnlSettingsY = new Calsaria.Mts.Controls.PanelMts();
            this.lblStepCountStepLengthY = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceFront = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceBack = new Calsaria.Mts.Controls.LabelMts();
            this.pnlSettingsX = new Calsaria.Mts.Controls.PanelMts();
            this.lblStepCountStepLengthX = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceRight = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceLeft = new Calsaria.Mts.Controls.LabelMts();
            this.grpObjectSize = new System.Windows.Forms.GroupBox();
            this.lblObjectHeightUnit = new System.Windows.Forms.Label();
            this.lblObjectLength = new System.Windows.Forms.Label();
            this.lblObjectWidth = new System.Windows.Forms.Label();
            this.lblObjectHeight = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblVariationUnit = new System.Windows.Forms.Label();
            this.nudVariation = new System.Windows.Forms.NumericUpDown();
            this.lblVariation = new System.Windows.Forms.Label();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblObjectWidthUnit = new System.Windows.Forms.Label();
            this.lblObjectLengthUnit = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblStepCountStepLengthD = new System.Windows.Forms.Label();
            this.floFigure = new UFigureLayout2D();
            this.colStepCountD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepLengthD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepCountY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepLengthY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorderDistanceY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepCountX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepLengthX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorderDistanceX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colX = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colY = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colDescription1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colD = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cmdBaseFlex_50_300 = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.pnlBasesProposal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalX)).BeginInit();
            this.pnlBaseCalsariaStandard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementBases)).BeginInit();
            this.pnlRedBlueCalsariaBaseStandard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaBaseStandardViolet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaBaseStandardBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaBaseStandardRed)).BeginInit();
            this.pnlSettingsY.SuspendLayout();
            this.pnlSettingsX.SuspendLayout();
            this.grpObjectSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVariation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // pnlBasesProposal
            // 
            this.pnlBasesProposal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBasesProposal.Controls.Add(this.panel1);
            this.pnlBasesProposal.Controls.Add(this.grdProposalD);
            this.pnlBasesProposal.Controls.Add(this.pnlProposalY);
            this.pnlBasesProposal.Controls.Add(this.grdProposalY);
            this.pnlBasesProposal.Controls.Add(this.pnlProposalX);
            this.pnlBasesProposal.Controls.Add(this.grdProposalX);
            this.pnlBasesProposal.Controls.Add(this.pnlBaseCalsariaStandard);
            this.pnlBasesProposal.Location = new System.Drawing.Point(14, 225);
            this.pnlBasesProposal.Name = "pnlBasesProposal";
            this.pnlBasesProposal.Size = new System.Drawing.Size(530, 370);
            this.pnlBasesProposal.TabIndex = 59;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkViolet;
            this.panel1.Location = new System.Drawing.Point(361, 186);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(166, 8);
            this.panel1.TabIndex = 57;
            // 
            // grdProposalD
            // 
            this.grdProposalD.AllowUserToAddRows = false;
            this.grdProposalD.AllowUserToDeleteRows = false;
            this.grdProposalD.AllowUserToOrderColumns = true;
            this.grdProposalD.AllowUserToResizeColumns = false;
            this.grdProposalD.AllowUserToResizeRows = false;
            this.grdProposalD.ColumnHeadersHeight = 25;
            this.grdProposalD.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdProposalD.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStepCountD,
            this.colStepLengthD});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdProposalD.DefaultCellStyle = dataGridViewCellStyle1;
            this.grdProposalD.Location = new System.Drawing.Point(361, 194);
            this.grdProposalD.MultiSelect = false;
            this.grdProposalD.Name = "grdProposalD";
            this.grdProposalD.RowHeadersVisible = false;
            this.grdProposalD.RowTemplate.Height = 20;
            this.grdProposalD.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdProposalD.Size = new System.Drawing.Size(166, 171);
            this.grdProposalD.TabIndex = 56;
            this.grdProposalD.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdProposalD_CellFormatting);
            this.grdProposalD.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdProposalD_CellPainting);
            this.grdProposalD.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdProposalD_RowEnter);
            // 
            // pnlProposalY
            // 
            this.pnlProposalY.BackColor = System.Drawing.Color.Blue;
            this.pnlProposalY.Location = new System.Drawing.Point(182, 186);
            this.pnlProposalY.Name = "pnlProposalY";
            this.pnlProposalY.Size = new System.Drawing.Size(174, 8);
            this.pnlProposalY.TabIndex = 55;
            // 
            // grdProposalY
            // 
            this.grdProposalY.AllowUserToAddRows = false;
            this.grdProposalY.AllowUserToDeleteRows = false;
            this.grdProposalY.AllowUserToOrderColumns = true;
            this.grdProposalY.AllowUserToResizeColumns = false;
            this.grdProposalY.AllowUserToResizeRows = false;
            this.grdProposalY.ColumnHeadersHeight = 25;
            this.grdProposalY.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdProposalY.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStepCountY,
            this.colStepLengthY,
            this.colBorderDistanceY});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdProposalY.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdProposalY.Location = new System.Drawing.Point(182, 194);
            this.grdProposalY.MultiSelect = false;
            this.grdProposalY.Name = "grdProposalY";
            this.grdProposalY.RowHeadersVisible = false;
            this.grdProposalY.RowTemplate.Height = 20;
            this.grdProposalY.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdProposalY.Size = new System.Drawing.Size(174, 171);
            this.grdProposalY.TabIndex = 54;
            this.grdProposalY.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdProposalY_CellFormatting);
            this.grdProposalY.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdProposalY_CellPainting);
            this.grdProposalY.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdProposalY_RowEnter);
            // 
            // pnlProposalX
            // 
            this.pnlProposalX.BackColor = System.Drawing.Color.Red;
            this.pnlProposalX.Location = new System.Drawing.Point(0, 186);
            this.pnlProposalX.Name = "pnlProposalX";
            this.pnlProposalX.Size = new System.Drawing.Size(177, 10);
            this.pnlProposalX.TabIndex = 53;
            // 
            // grdProposalX
            // 
            this.grdProposalX.AllowUserToAddRows = false;
            this.grdProposalX.AllowUserToDeleteRows = false;
            this.grdProposalX.AllowUserToOrderColumns = true;
            this.grdProposalX.AllowUserToResizeColumns = false;
            this.grdProposalX.AllowUserToResizeRows = false;
            this.grdProposalX.ColumnHeadersHeight = 25;
            this.grdProposalX.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdProposalX.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStepCountX,
            this.colStepLengthX,
            this.colBorderDistanceX});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdProposalX.DefaultCellStyle = dataGridViewCellStyle3;
            this.grdProposalX.Location = new System.Drawing.Point(0, 194);
            this.grdProposalX.MultiSelect = false;
            this.grdProposalX.Name = "grdProposalX";
            this.grdProposalX.RowHeadersVisible = false;
            this.grdProposalX.RowTemplate.Height = 20;
            this.grdProposalX.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdProposalX.Size = new System.Drawing.Size(177, 171);
            this.grdProposalX.TabIndex = 52;
            this.grdProposalX.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdProposalX_CellFormatting);
            this.grdProposalX.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdProposalX_CellPainting);
            this.grdProposalX.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdProposalX_RowEnter);
            // 
            // pnlBaseCalsariaStandard
            // 
            this.pnlBaseCalsariaStandard.Controls.Add(this.grdMeasurementBases);
            this.pnlBaseCalsariaStandard.Controls.Add(this.pnlRedBlueCalsariaBaseStandard);
            this.pnlBaseCalsariaStandard.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBaseCalsariaStandard.Location = new System.Drawing.Point(0, 0);
            this.pnlBaseCalsariaStandard.Name = "pnlBaseCalsariaStandard";
            this.pnlBaseCalsariaStandard.Size = new System.Drawing.Size(528, 186);
            this.pnlBaseCalsariaStandard.TabIndex = 49;
            // 
            // grdMeasurementBases
            // 
            this.grdMeasurementBases.AllowUserToDeleteRows = false;
            this.grdMeasurementBases.AllowUserToResizeColumns = false;
            this.grdMeasurementBases.AllowUserToResizeRows = false;
            this.grdMeasurementBases.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasurementBases.ColumnHeadersVisible = false;
            this.grdMeasurementBases.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colX,
            this.colDescription,
            this.colY,
            this.colDescription1,
            this.colD});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasurementBases.DefaultCellStyle = dataGridViewCellStyle4;
            this.grdMeasurementBases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasurementBases.Location = new System.Drawing.Point(0, 26);
            this.grdMeasurementBases.Name = "grdMeasurementBases";
            this.grdMeasurementBases.RowHeadersVisible = false;
            this.grdMeasurementBases.RowTemplate.Height = 35;
            this.grdMeasurementBases.Size = new System.Drawing.Size(528, 160);
            this.grdMeasurementBases.TabIndex = 4;
            this.grdMeasurementBases.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementBases_CellContentClick);
            this.grdMeasurementBases.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdMeasurementBases_CellPainting);
            // 
            // pnlRedBlueCalsariaBaseStandard
            // 
            this.pnlRedBlueCalsariaBaseStandard.Controls.Add(this.picCalsariaBaseStandardViolet);
            this.pnlRedBlueCalsariaBaseStandard.Controls.Add(this.picCalsariaBaseStandardBlue);
            this.pnlRedBlueCalsariaBaseStandard.Controls.Add(this.picCalsariaBaseStandardRed);
            this.pnlRedBlueCalsariaBaseStandard.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRedBlueCalsariaBaseStandard.Location = new System.Drawing.Point(0, 0);
            this.pnlRedBlueCalsariaBaseStandard.Name = "pnlRedBlueCalsariaBaseStandard";
            this.pnlRedBlueCalsariaBaseStandard.Size = new System.Drawing.Size(528, 26);
            this.pnlRedBlueCalsariaBaseStandard.TabIndex = 3;
            // 
            // picCalsariaBaseStandardViolet
            // 
            this.picCalsariaBaseStandardViolet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCalsariaBaseStandardViolet.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCalsariaBaseStandardViolet.Location = new System.Drawing.Point(136, 0);
            this.picCalsariaBaseStandardViolet.Name = "picCalsariaBaseStandardViolet";
            this.picCalsariaBaseStandardViolet.Size = new System.Drawing.Size(136, 26);
            this.picCalsariaBaseStandardViolet.TabIndex = 3;
            this.picCalsariaBaseStandardViolet.TabStop = false;
            this.picCalsariaBaseStandardViolet.Visible = false;
            this.picCalsariaBaseStandardViolet.Paint += new System.Windows.Forms.PaintEventHandler(this.picCalsariaBaseStandardViolet_Paint);
            // 
            // picCalsariaBaseStandardBlue
            // 
            this.picCalsariaBaseStandardBlue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCalsariaBaseStandardBlue.Dock = System.Windows.Forms.DockStyle.Right;
            this.picCalsariaBaseStandardBlue.Location = new System.Drawing.Point(392, 0);
            this.picCalsariaBaseStandardBlue.Name = "picCalsariaBaseStandardBlue";
            this.picCalsariaBaseStandardBlue.Size = new System.Drawing.Size(136, 26);
            this.picCalsariaBaseStandardBlue.TabIndex = 2;
            this.picCalsariaBaseStandardBlue.TabStop = false;
            this.picCalsariaBaseStandardBlue.Paint += new System.Windows.Forms.PaintEventHandler(this.picCalsariaBaseStandardBlue_Paint);
            // 
            // picCalsariaBaseStandardRed
            // 
            this.picCalsariaBaseStandardRed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCalsariaBaseStandardRed.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCalsariaBaseStandardRed.Location = new System.Drawing.Point(0, 0);
            this.picCalsariaBaseStandardRed.Name = "picCalsariaBaseStandardRed";
            this.picCalsariaBaseStandardRed.Size = new System.Drawing.Size(136, 26);
            this.picCalsariaBaseStandardRed.TabIndex = 1;
            this.picCalsariaBaseStandardRed.TabStop = false;
            this.picCalsariaBaseStandardRed.Paint += new System.Windows.Forms.PaintEventHandler(this.picCalsariaBaseStandardRed_Paint);
            // 
            // cmdBaseCalsaria
            // 
            this.cmdBaseCalsaria.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseCalsaria.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_standard;
            this.cmdBaseCalsaria.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseCalsaria.Checked = true;
            this.cmdBaseCalsaria.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseCalsaria.FlatAppearance.BorderSize = 2;
            this.cmdBaseCalsaria.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseCalsaria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseCalsaria.Location = new System.Drawing.Point(15, 130);
            this.cmdBaseCalsaria.Name = "cmdBaseCalsaria";
            this.cmdBaseCalsaria.Size = new System.Drawing.Size(175, 80);
            this.cmdBaseCalsaria.TabIndex = 57;
            this.cmdBaseCalsaria.TabStop = true;
            this.cmdBaseCalsaria.UseVisualStyleBackColor = true;
            this.cmdBaseCalsaria.CheckedChanged += new System.EventHandler(this.cmdBaseCalsaria_CheckedChanged);
            // 
            // cmdBaseFlex_70_270
            // 
            this.cmdBaseFlex_70_270.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseFlex_70_270.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_flex_70_270;
            this.cmdBaseFlex_70_270.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseFlex_70_270.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseFlex_70_270.FlatAppearance.BorderSize = 2;
            this.cmdBaseFlex_70_270.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseFlex_70_270.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseFlex_70_270.Location = new System.Drawing.Point(191, 130);
            this.cmdBaseFlex_70_270.Name = "cmdBaseFlex_70_270";
            this.cmdBaseFlex_70_270.Size = new System.Drawing.Size(175, 80);
            this.cmdBaseFlex_70_270.TabIndex = 56;
            this.cmdBaseFlex_70_270.UseVisualStyleBackColor = true;
            this.cmdBaseFlex_70_270.CheckedChanged += new System.EventHandler(this.cmdBaseFlex_70_270_CheckedChanged);
            // 
            // pnlSettingsY
            // 
            this.pnlSettingsY.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSettingsY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSettingsY.Controls.Add(this.lblStepCountStepLengthY);
            this.pnlSettingsY.Controls.Add(this.lblBorderDistanceFront);
            this.pnlSettingsY.Controls.Add(this.lblBorderDistanceBack);
            this.pnlSettingsY.HeaderBackColor = System.Drawing.Color.White;
            this.pnlSettingsY.HeaderForeColor = System.Drawing.Color.Black;
            this.pnlSettingsY.Location = new System.Drawing.Point(549, 119);
            this.pnlSettingsY.Name = "pnlSettingsY";
            this.pnlSettingsY.SigmaBellShapeFocus = 0.5F;
            this.pnlSettingsY.SigmaBellShapeScale = 0.5F;
            this.pnlSettingsY.Size = new System.Drawing.Size(60, 425);
            this.pnlSettingsY.TabIndex = 55;
            // 
            // lblStepCountStepLengthY
            // 
            this.lblStepCountStepLengthY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStepCountStepLengthY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStepCountStepLengthY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblStepCountStepLengthY.ForeColor = System.Drawing.Color.Blue;
            this.lblStepCountStepLengthY.Location = new System.Drawing.Point(0, 90);
            this.lblStepCountStepLengthY.Name = "lblStepCountStepLengthY";
            this.lblStepCountStepLengthY.SigmaBellShapeFocus = 0.5F;
            this.lblStepCountStepLengthY.SigmaBellShapeScale = 0.5F;
            this.lblStepCountStepLengthY.Size = new System.Drawing.Size(58, 243);
            this.lblStepCountStepLengthY.TabIndex = 5;
            this.lblStepCountStepLengthY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceFront
            // 
            this.lblBorderDistanceFront.BackColor = System.Drawing.SystemColors.Control;
            this.lblBorderDistanceFront.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceFront.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBorderDistanceFront.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblBorderDistanceFront.ForeColor = System.Drawing.Color.Blue;
            this.lblBorderDistanceFront.Location = new System.Drawing.Point(0, 333);
            this.lblBorderDistanceFront.Name = "lblBorderDistanceFront";
            this.lblBorderDistanceFront.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceFront.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceFront.Size = new System.Drawing.Size(58, 90);
            this.lblBorderDistanceFront.TabIndex = 4;
            this.lblBorderDistanceFront.Text = "0";
            this.lblBorderDistanceFront.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceBack
            // 
            this.lblBorderDistanceBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceBack.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBorderDistanceBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblBorderDistanceBack.ForeColor = System.Drawing.Color.Blue;
            this.lblBorderDistanceBack.Location = new System.Drawing.Point(0, 0);
            this.lblBorderDistanceBack.Name = "lblBorderDistanceBack";
            this.lblBorderDistanceBack.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceBack.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceBack.Size = new System.Drawing.Size(58, 90);
            this.lblBorderDistanceBack.TabIndex = 3;
            this.lblBorderDistanceBack.Text = "0";
            this.lblBorderDistanceBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlSettingsX
            // 
            this.pnlSettingsX.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSettingsX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSettingsX.Controls.Add(this.lblStepCountStepLengthX);
            this.pnlSettingsX.Controls.Add(this.lblBorderDistanceRight);
            this.pnlSettingsX.Controls.Add(this.lblBorderDistanceLeft);
            this.pnlSettingsX.HeaderBackColor = System.Drawing.Color.White;
            this.pnlSettingsX.HeaderForeColor = System.Drawing.Color.Black;
            this.pnlSettingsX.Location = new System.Drawing.Point(610, 545);
            this.pnlSettingsX.Name = "pnlSettingsX";
            this.pnlSettingsX.SigmaBellShapeFocus = 0.5F;
            this.pnlSettingsX.SigmaBellShapeScale = 0.5F;
            this.pnlSettingsX.Size = new System.Drawing.Size(517, 50);
            this.pnlSettingsX.TabIndex = 54;
            // 
            // lblStepCountStepLengthX
            // 
            this.lblStepCountStepLengthX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStepCountStepLengthX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStepCountStepLengthX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblStepCountStepLengthX.ForeColor = System.Drawing.Color.Red;
            this.lblStepCountStepLengthX.Location = new System.Drawing.Point(90, 0);
            this.lblStepCountStepLengthX.Name = "lblStepCountStepLengthX";
            this.lblStepCountStepLengthX.SigmaBellShapeFocus = 0.5F;
            this.lblStepCountStepLengthX.SigmaBellShapeScale = 0.5F;
            this.lblStepCountStepLengthX.Size = new System.Drawing.Size(335, 48);
            this.lblStepCountStepLengthX.TabIndex = 2;
            this.lblStepCountStepLengthX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceRight
            // 
            this.lblBorderDistanceRight.BackColor = System.Drawing.SystemColors.Control;
            this.lblBorderDistanceRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblBorderDistanceRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblBorderDistanceRight.ForeColor = System.Drawing.Color.Red;
            this.lblBorderDistanceRight.Location = new System.Drawing.Point(425, 0);
            this.lblBorderDistanceRight.Name = "lblBorderDistanceRight";
            this.lblBorderDistanceRight.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceRight.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceRight.Size = new System.Drawing.Size(90, 48);
            this.lblBorderDistanceRight.TabIndex = 1;
            this.lblBorderDistanceRight.Text = "0";
            this.lblBorderDistanceRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceLeft
            // 
            this.lblBorderDistanceLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblBorderDistanceLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblBorderDistanceLeft.ForeColor = System.Drawing.Color.Red;
            this.lblBorderDistanceLeft.Location = new System.Drawing.Point(0, 0);
            this.lblBorderDistanceLeft.Name = "lblBorderDistanceLeft";
            this.lblBorderDistanceLeft.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceLeft.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceLeft.Size = new System.Drawing.Size(90, 48);
            this.lblBorderDistanceLeft.TabIndex = 0;
            this.lblBorderDistanceLeft.Text = "0";
            this.lblBorderDistanceLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpObjectSize
            // 
            this.grpObjectSize.Controls.Add(this.lblObjectHeightUnit);
            this.grpObjectSize.Controls.Add(this.lblObjectLength);
            this.grpObjectSize.Controls.Add(this.lblObjectWidth);
            this.grpObjectSize.Controls.Add(this.lblObjectHeight);
            this.grpObjectSize.Controls.Add(this.pictureBox3);
            this.grpObjectSize.Controls.Add(this.lblVariationUnit);
            this.grpObjectSize.Controls.Add(this.nudVariation);
            this.grpObjectSize.Controls.Add(this.lblVariation);
            this.grpObjectSize.Controls.Add(this.picBranding);
            this.grpObjectSize.Controls.Add(this.pictureBox2);
            this.grpObjectSize.Controls.Add(this.pictureBox1);
            this.grpObjectSize.Controls.Add(this.lblObjectWidthUnit);
            this.grpObjectSize.Controls.Add(this.lblObjectLengthUnit);
            this.grpObjectSize.Controls.Add(this.cmdCancel);
            this.grpObjectSize.Controls.Add(this.cmdOK);
            this.grpObjectSize.Location = new System.Drawing.Point(13, 13);
            this.grpObjectSize.Margin = new System.Windows.Forms.Padding(4);
            this.grpObjectSize.Name = "grpObjectSize";
            this.grpObjectSize.Padding = new System.Windows.Forms.Padding(4);
            this.grpObjectSize.Size = new System.Drawing.Size(1113, 103);
            this.grpObjectSize.TabIndex = 53;
            this.grpObjectSize.TabStop = false;
            // 
            // lblObjectHeightUnit
            // 
            this.lblObjectHeightUnit.Location = new System.Drawing.Point(235, 58);
            this.lblObjectHeightUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblObjectHeightUnit.Name = "lblObjectHeightUnit";
            this.lblObjectHeightUnit.Size = new System.Drawing.Size(56, 20);
            this.lblObjectHeightUnit.TabIndex = 44;
            this.lblObjectHeightUnit.Text = "[mm]";
            this.lblObjectHeightUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectLength
            // 
            this.lblObjectLength.AutoSize = true;
            this.lblObjectLength.Location = new System.Drawing.Point(136, 16);
            this.lblObjectLength.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblObjectLength.Name = "lblObjectLength";
            this.lblObjectLength.Size = new System.Drawing.Size(0, 13);
            this.lblObjectLength.TabIndex = 43;
            // 
            // lblObjectWidth
            // 
            this.lblObjectWidth.AutoSize = true;
            this.lblObjectWidth.Location = new System.Drawing.Point(136, 39);
            this.lblObjectWidth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblObjectWidth.Name = "lblObjectWidth";
            this.lblObjectWidth.Size = new System.Drawing.Size(0, 13);
            this.lblObjectWidth.TabIndex = 42;
            // 
            // lblObjectHeight
            // 
            this.lblObjectHeight.AutoSize = true;
            this.lblObjectHeight.Location = new System.Drawing.Point(136, 61);
            this.lblObjectHeight.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblObjectHeight.Name = "lblObjectHeight";
            this.lblObjectHeight.Size = new System.Drawing.Size(0, 13);
            this.lblObjectHeight.TabIndex = 41;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_step_z;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox3.Location = new System.Drawing.Point(7, 61);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(59, 20);
            this.pictureBox3.TabIndex = 39;
            this.pictureBox3.TabStop = false;
            // 
            // lblVariationUnit
            // 
            this.lblVariationUnit.Location = new System.Drawing.Point(235, 80);
            this.lblVariationUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVariationUnit.Name = "lblVariationUnit";
            this.lblVariationUnit.Size = new System.Drawing.Size(56, 20);
            this.lblVariationUnit.TabIndex = 38;
            this.lblVariationUnit.Text = "[mm]";
            this.lblVariationUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudVariation
            // 
            this.nudVariation.Location = new System.Drawing.Point(136, 82);
            this.nudVariation.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudVariation.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVariation.Name = "nudVariation";
            this.nudVariation.Size = new System.Drawing.Size(72, 20);
            this.nudVariation.TabIndex = 37;
            this.nudVariation.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVariation.ValueChanged += new System.EventHandler(this.nudVariation_ValueChanged);
            // 
            // lblVariation
            // 
            this.lblVariation.Location = new System.Drawing.Point(7, 82);
            this.lblVariation.Name = "lblVariation";
            this.lblVariation.Size = new System.Drawing.Size(129, 20);
            this.lblVariation.TabIndex = 36;
            this.lblVariation.Text = "Variation";
            this.lblVariation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picBranding
            // 
            this.picBranding.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(905, 11);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(204, 41);
            this.picBranding.TabIndex = 33;
            this.picBranding.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_step_y;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox2.Location = new System.Drawing.Point(7, 36);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(59, 20);
            this.pictureBox2.TabIndex = 32;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_step_x;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(7, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(59, 20);
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            // 
            // lblObjectWidthUnit
            // 
            this.lblObjectWidthUnit.Location = new System.Drawing.Point(235, 36);
            this.lblObjectWidthUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblObjectWidthUnit.Name = "lblObjectWidthUnit";
            this.lblObjectWidthUnit.Size = new System.Drawing.Size(56, 20);
            this.lblObjectWidthUnit.TabIndex = 15;
            this.lblObjectWidthUnit.Text = "[mm]";
            this.lblObjectWidthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectLengthUnit
            // 
            this.lblObjectLengthUnit.Location = new System.Drawing.Point(235, 11);
            this.lblObjectLengthUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblObjectLengthUnit.Name = "lblObjectLengthUnit";
            this.lblObjectLengthUnit.Size = new System.Drawing.Size(56, 20);
            this.lblObjectLengthUnit.TabIndex = 13;
            this.lblObjectLengthUnit.Text = "[mm]";
            this.lblObjectLengthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_x_16x16;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(536, 56);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(285, 41);
            this.cmdCancel.TabIndex = 30;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(824, 56);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(285, 41);
            this.cmdOK.TabIndex = 29;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblStepCountStepLengthD
            // 
            this.lblStepCountStepLengthD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStepCountStepLengthD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblStepCountStepLengthD.ForeColor = System.Drawing.Color.DarkViolet;
            this.lblStepCountStepLengthD.Location = new System.Drawing.Point(550, 545);
            this.lblStepCountStepLengthD.Name = "lblStepCountStepLengthD";
            this.lblStepCountStepLengthD.Size = new System.Drawing.Size(59, 50);
            this.lblStepCountStepLengthD.TabIndex = 61;
            this.lblStepCountStepLengthD.Text = "5 x 120 mm";
            this.lblStepCountStepLengthD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // floFigure
            // 
            this.floFigure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.floFigure.ColorSchemaType = enmColorSchemaType.Unknown;
            this.floFigure.CoordinatePlain = enmCoordinatePlain.XY;
            this.floFigure.CreationFigureType = enmFigureType.Unknown;
            this.floFigure.Cursor = System.Windows.Forms.Cursors.Default;
            this.floFigure.DrawAxisXOnBottom = false;
            this.floFigure.DrawColored = true;
            this.floFigure.Enabled = false;
            this.floFigure.FigureLinkAction = enmRubberBandAction.None;
            this.floFigure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.floFigure.IsFigureCentered = true;
            this.floFigure.IsFigurePreview = false;
            this.floFigure.LengthUnit = Calsaria.Support.Units.LengthUnit.Meter;
            this.floFigure.Location = new System.Drawing.Point(610, 119);
            this.floFigure.Margin = new System.Windows.Forms.Padding(0);
            this.floFigure.Name = "floFigure";
            this.floFigure.ShowAngles = false;
            this.floFigure.ShowAxis = false;
            this.floFigure.ShowAxisLabels = true;
            this.floFigure.ShowClientRectangle = false;
            this.floFigure.ShowGridLines = false;
            this.floFigure.ShowTitle = true;
            this.floFigure.Size = new System.Drawing.Size(517, 425);
            this.floFigure.TabIndex = 60;
            this.floFigure.TextFont = new System.Drawing.Font("Arial", 79.14722F, System.Drawing.FontStyle.Bold);
            this.floFigure.Title = "";
            this.floFigure.TitleColor = System.Drawing.Color.Black;
            this.floFigure.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.floFigure.TitleImage = null;
            // 
            // colStepCountD
            // 
            this.colStepCountD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepCountD.DataPropertyName = "NrSteps";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepCountD.DefaultCellStyle = dataGridViewCellStyle5;
            this.colStepCountD.FillWeight = 20.30457F;
            this.colStepCountD.HeaderText = "";
            this.colStepCountD.Name = "colStepCountD";
            this.colStepCountD.ReadOnly = true;
            this.colStepCountD.Width = 40;
            // 
            // colStepLengthD
            // 
            this.colStepLengthD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colStepLengthD.DataPropertyName = "StepLength";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepLengthD.DefaultCellStyle = dataGridViewCellStyle6;
            this.colStepLengthD.FillWeight = 79.69543F;
            this.colStepLengthD.HeaderText = "";
            this.colStepLengthD.Name = "colStepLengthD";
            this.colStepLengthD.ReadOnly = true;
            // 
            // colStepCountY
            // 
            this.colStepCountY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepCountY.DataPropertyName = "NrSteps";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepCountY.DefaultCellStyle = dataGridViewCellStyle7;
            this.colStepCountY.HeaderText = "";
            this.colStepCountY.Name = "colStepCountY";
            this.colStepCountY.ReadOnly = true;
            this.colStepCountY.Width = 40;
            // 
            // colStepLengthY
            // 
            this.colStepLengthY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colStepLengthY.DataPropertyName = "StepLength";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepLengthY.DefaultCellStyle = dataGridViewCellStyle8;
            this.colStepLengthY.HeaderText = "";
            this.colStepLengthY.Name = "colStepLengthY";
            this.colStepLengthY.ReadOnly = true;
            // 
            // colBorderDistanceY
            // 
            this.colBorderDistanceY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBorderDistanceY.DataPropertyName = "BorderToGrid";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colBorderDistanceY.DefaultCellStyle = dataGridViewCellStyle9;
            this.colBorderDistanceY.HeaderText = "";
            this.colBorderDistanceY.Name = "colBorderDistanceY";
            this.colBorderDistanceY.ReadOnly = true;
            // 
            // colStepCountX
            // 
            this.colStepCountX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepCountX.DataPropertyName = "NrSteps";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepCountX.DefaultCellStyle = dataGridViewCellStyle10;
            this.colStepCountX.HeaderText = "";
            this.colStepCountX.Name = "colStepCountX";
            this.colStepCountX.ReadOnly = true;
            this.colStepCountX.Width = 40;
            // 
            // colStepLengthX
            // 
            this.colStepLengthX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colStepLengthX.DataPropertyName = "StepLength";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepLengthX.DefaultCellStyle = dataGridViewCellStyle11;
            this.colStepLengthX.HeaderText = "";
            this.colStepLengthX.Name = "colStepLengthX";
            this.colStepLengthX.ReadOnly = true;
            // 
            // colBorderDistanceX
            // 
            this.colBorderDistanceX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBorderDistanceX.DataPropertyName = "BorderToGrid";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colBorderDistanceX.DefaultCellStyle = dataGridViewCellStyle12;
            this.colBorderDistanceX.HeaderText = "";
            this.colBorderDistanceX.Name = "colBorderDistanceX";
            this.colBorderDistanceX.ReadOnly = true;
            // 
            // colX
            // 
            this.colX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colX.DataPropertyName = "IsSelectedX";
            this.colX.HeaderText = "";
            this.colX.MinimumWidth = 35;
            this.colX.Name = "colX";
            this.colX.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colX.Width = 35;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.DataPropertyName = "MinMaxStepString";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDescription.DefaultCellStyle = dataGridViewCellStyle13;
            this.colDescription.FillWeight = 48.96621F;
            this.colDescription.HeaderText = "";
            this.colDescription.Name = "colDescription";
            this.colDescription.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colY
            // 
            this.colY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colY.DataPropertyName = "IsSelectedY";
            this.colY.FillWeight = 20F;
            this.colY.HeaderText = "";
            this.colY.MinimumWidth = 35;
            this.colY.Name = "colY";
            this.colY.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colY.Width = 35;
            // 
            // colDescription1
            // 
            this.colDescription1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription1.DataPropertyName = "MinMaxStepString";
            this.colDescription1.FillWeight = 48.96621F;
            this.colDescription1.HeaderText = "";
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.ReadOnly = true;
            this.colDescription1.Visible = false;
            // 
            // colD
            // 
            this.colD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colD.DataPropertyName = "IsSelectedD";
            this.colD.FillWeight = 20F;
            this.colD.HeaderText = "";
            this.colD.MinimumWidth = 35;
            this.colD.Name = "colD";
            this.colD.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colD.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colD.Visible = false;
            this.colD.Width = 35;
            // 
            // cmdBaseFlex_50_300
            // 
            this.cmdBaseFlex_50_300.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseFlex_50_300.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_flex_50_300;
            this.cmdBaseFlex_50_300.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseFlex_50_300.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseFlex_50_300.FlatAppearance.BorderSize = 2;
            this.cmdBaseFlex_50_300.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseFlex_50_300.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseFlex_50_300.Location = new System.Drawing.Point(367, 130);
            this.cmdBaseFlex_50_300.Name = "cmdBaseFlex_50_300";
            this.cmdBaseFlex_50_300.Size = new System.Drawing.Size(175, 80);
            this.cmdBaseFlex_50_300.TabIndex = 62;
            this.cmdBaseFlex_50_300.UseVisualStyleBackColor = true;
            this.cmdBaseFlex_50_300.CheckedChanged += new System.EventHandler(this.cmdBaseFlex_50_300_CheckedChanged);
            // 
            // FGridProposalUjack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1135, 598);
            this.ControlBox = false;
            this.Controls.Add(this.cmdBaseFlex_50_300);
            this.Controls.Add(this.lblStepCountStepLengthD);
            this.Controls.Add(this.floFigure);
            this.Controls.Add(this.pnlBasesProposal);
            this.Controls.Add(this.cmdBaseCalsaria);
            this.Controls.Add(this.cmdBaseFlex_70_270);
            this.Controls.Add(this.pnlSettingsY);
            this.Controls.Add(this.pnlSettingsX);
            this.Controls.Add(this.grpObjectSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FGridProposalUjack";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FGridProposalUjack";
            this.Load += new System.EventHandler(this.FGridProposalUjack_Load);
            this.Controls.SetChildIndex(this.grpObjectSize, 0);
            this.Controls.SetChildIndex(this.pnlSettingsX, 0);
            this.Controls.SetChildIndex(this.pnlSettingsY, 0);
            this.Controls.SetChildIndex(this.cmdBaseFlex_70_270, 0);
            this.Controls.SetChildIndex(this.cmdBaseCalsaria, 0);
            this.Controls.SetChildIndex(this.pnlBasesProposal, 0);
            this.Controls.SetChildIndex(this.floFigure, 0);
            this.Controls.SetChildIndex(this.lblStepCountStepLengthD, 0);
            this.Controls.SetChildIndex(this.cmdBaseFlex_50_300, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.pnlBasesProposal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalX)).EndInit();
            this.pnlBaseCalsariaStandard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementBases)).EndInit();
            this.pnlRedBlueCalsariaBaseStandard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaBaseStandardViolet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaBaseStandardBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaBaseStandardRed)).EndInit();
            this.pnlSettingsY.ResumeLayout(false);
            this.pnlSettingsX.ResumeLayout(false);
            this.grpObjectSize.ResumeLayout(false);
            this.grpObjectSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVariation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        #region Windows Vars
        private IContainer components;
        /// <summary>
        /// Shows only the preview figure built in ShowProposalLayout, never objFigure, and is
        /// disabled by the designer, so it takes no input.
        /// </summary>
        private UFigureLayout2D floFigure;
        private Panel pnlBasesProposal;
        private Panel pnlProposalY;
        private DataGridViewMts grdProposalY;
        private Panel pnlProposalX;
        private DataGridViewMts grdProposalX;
        private Panel pnlBaseCalsariaStandard;
        /// <summary>
        /// Bound to a List&lt;CMeasurementBase&gt;; its check columns colX, colY and colD are bound
        /// to the IsSelected flags.
        /// </summary>
        private DataGridViewMts grdMeasurementBases;
        private Panel pnlRedBlueCalsariaBaseStandard;
        private PictureBox picCalsariaBaseStandardBlue;
        private PictureBox picCalsariaBaseStandardRed;
        private RadioButton cmdBaseCalsaria;
        private RadioButton cmdBaseFlex_70_270;
        private PanelMts pnlSettingsY;
        private LabelMts lblStepCountStepLengthY;
        private LabelMts lblBorderDistanceFront;
        private LabelMts lblBorderDistanceBack;
        private PanelMts pnlSettingsX;
        private LabelMts lblStepCountStepLengthX;
        private LabelMts lblBorderDistanceRight;
        private LabelMts lblBorderDistanceLeft;
        private GroupBox grpObjectSize;
        private PictureBox picBranding;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label lblObjectWidthUnit;
        private Label lblObjectLengthUnit;
        private Button cmdCancel;
        private Button cmdOK;
        private PictureBox picCalsariaBaseStandardViolet;
        /// <summary>
        /// Bound through a BindingSource whose Filter is rewritten each time an X or Y row is
        /// entered.
        /// </summary>
        private DataGridViewMts grdProposalD;
        private Panel panel1;
        private Label lblStepCountStepLengthD;
        /// <summary>
        /// Holds the variation in the display unit; InitializeForm resets its minimum, decimal
        /// places and increment.
        /// </summary>
        private NumericUpDown nudVariation;
        private Label lblVariation;
        private Label lblVariationUnit;
        private Label lblObjectHeightUnit;
        private Label lblObjectLength;
        private Label lblObjectWidth;
        private Label lblObjectHeight;
        private PictureBox pictureBox3;
        private DataGridViewTextBoxColumn colStepCountD;
        private DataGridViewTextBoxColumn colStepLengthD;
        private DataGridViewTextBoxColumn colStepCountY;
        private DataGridViewTextBoxColumn colStepLengthY;
        private DataGridViewTextBoxColumn colBorderDistanceY;
        private DataGridViewTextBoxColumn colStepCountX;
        private DataGridViewTextBoxColumn colStepLengthX;
        private DataGridViewTextBoxColumn colBorderDistanceX;
        private DataGridViewCheckBoxColumn colX;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewCheckBoxColumn colY;
        private DataGridViewTextBoxColumn colDescription1;
        private DataGridViewCheckBoxColumn colD;
        private RadioButton cmdBaseFlex_50_300;
        #endregion
    }
}
