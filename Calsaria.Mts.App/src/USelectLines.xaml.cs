/*
 * Lets the user choose which entries of the first figure take part in the sweep: the whole figure,
 * and each inclination direction of every line that is not a distance-with-dimension line. The
 * constructor counts those entries. ShowAllLines fills the list and restores the current selection
 * from OverallSweep and SweepLines. The OK handler writes the selection back into those same two
 * properties, then redraws the 3D layout and recalculates assessments. Entries are matched by
 * their display text, so the labels built when showing and when saving must stay identical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Interaktionslogik für USelectLines.xaml
    /// </summary>
    public partial class USelectLines : Window
    {
        /// <summary>
        /// Layout that is redrawn through SetFigure once the selection has been saved.
        /// </summary>
        private UFigureLayout3D objFigureLayout3D = null;
        private CMeasurement objMeasurement = null;

        /// <summary>
        /// Number of list entries, used to decide whether the select-all box is ticked. It starts
        /// at 1 for the figure entry and grows by one for each inclination direction of each
        /// counted line.
        /// </summary>
        private int nTotalLinesCount = 1; // 1 -> figure

        public USelectLines(UFigureLayout3D objFigureLayout3D, CMeasurement objMeasurement)
        {
            InitializeComponent();

            this.Title = Translation.txt_select_lines;
            this.txtClose.Text = Translation.txt_close;
            this.chkSelectAll.Content = Translation.txt_select_all;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.objFigureLayout3D = objFigureLayout3D;
            this.objMeasurement = objMeasurement;

            // Uses the same filter as ShowAllLines and BtnOK_Click, so the count matches the
            // entries; e.g. two lines with two and one directions give 1 + 3 = 4.
            List<CLine> lstLines = objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.eDistanceOfTwoPointsWithDimension).ToList();
            foreach (CLine ln in lstLines)
            {
                foreach (var inclinationDirection in ln.InclinationDirections)
                {
                    nTotalLinesCount++;
                }
            }

            this.ShowAllLines();
        }

        private void ShowAllLines()
        {
            List<CLine> lstLines = objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.eDistanceOfTwoPointsWithDimension).ToList();

            List<FigureProperties> figures = new List<FigureProperties>();
            // The figure itself is always the first entry, at index 0.
            figures.Add(new FigureProperties() { FigureName = objMeasurement.FirstFigure.FigureName });
            foreach (CLine ln in lstLines)
            {
                foreach (var inclinationDirection in ln.InclinationDirections)
                {
                    // Labels use the 1-based position in the filtered line list, and a direction
                    // whose Abs() is eYPlus gets the suffix " (Y)"; e.g. the third line in its Y
                    // direction shows as "L3 (Y)".
                    if (inclinationDirection.Abs() == enmMeasurementDirection.eYPlus)
                        figures.Add(new FigureProperties() { FigureName = "L" + (objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.eDistanceOfTwoPointsWithDimension).ToList().FindIndex(p => p == ln) + 1).ToString() + " (Y)" });
                    else
                        figures.Add(new FigureProperties() { FigureName = "L" + (objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.eDistanceOfTwoPointsWithDimension).ToList().FindIndex(p => p == ln) + 1).ToString() });
                }
            }

            this.lstViewFigures.ItemsSource = figures;

            // Index 0 is the figure entry, which is selected when the whole figure is swept.
            if (objMeasurement.FirstFigure.OverallSweep)
                this.lstViewFigures.SelectedIndex = 0;

            foreach (CLine ln in lstLines)
            {
                int index = lstLines.FindIndex(p => p == ln) + 1;
                foreach (var inclinationDirection in ln.InclinationDirections)
                {
                    // SweepLines stores the label without the (Y) suffix together with the
                    // direction, so the suffix is rebuilt here to find the displayed entry.
                    if (objMeasurement.FirstFigure.SweepLines.Find(p => p.Item1 == "L" + index.ToString() && p.Item2 == inclinationDirection) != null)
                    {
                        FigureProperties fp = figures.Find(p => p.FigureName == "L" + (objMeasurement.FirstFigure.Lines.Where(q => q.LineType != enmLineType.eDistanceOfTwoPointsWithDimension).ToList().FindIndex(q => q == ln) + 1).ToString() + ((inclinationDirection.Abs() == enmMeasurementDirection.eYPlus) ? " (Y)" : ""));
                        this.lstViewFigures.SelectedItems.Add(fp);
                    }
                }
            }
            // Ticks the box when every counted entry came back selected.
            if (this.lstViewFigures.SelectedItems.Count == nTotalLinesCount)
            {
                this.chkSelectAll.IsChecked = true; //select all
            }

            this.lstViewFigures.Focus();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returning here skips the Close below, so the window stays open for the user to
                // pick an entry.
                if (this.lstViewFigures.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Translation.msg_select_at_least_1_figure_from_the_list, "calsariaSPEC", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // SweepLines is rebuilt from scratch from the current selection.
                objMeasurement.FirstFigure.SweepLines.Clear();

                bool overAllsweep = false;
                foreach (var selectedItem in this.lstViewFigures.SelectedItems)
                {
                    // The figure entry is recognised by its name, and selecting it makes
                    // OverallSweep true.
                    if ((selectedItem as FigureProperties).FigureName == this.objMeasurement.FirstFigure.FigureName)
                    {
                        overAllsweep = true;
                        break;
                    }
                }
                objMeasurement.FirstFigure.OverallSweep = overAllsweep;

                foreach (var selectedItem in this.lstViewFigures.SelectedItems)
                {
                    if ((selectedItem as FigureProperties).FigureName == this.objMeasurement.FirstFigure.FigureName)
                        continue;

                    List<CLine> lstLines = objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.eDistanceOfTwoPointsWithDimension).ToList();
                    foreach (CLine ln in lstLines)
                    {
                        foreach (var inclinationDirection in ln.InclinationDirections)
                        {
                            int index = lstLines.FindIndex(p => p == ln) + 1;
                            // Rebuilds each label exactly as ShowAllLines did, then stores it
                            // without the suffix together with the actual direction, which is the
                            // format ShowAllLines reads back.
                            if ("L" + index.ToString() + ((inclinationDirection.Abs() == enmMeasurementDirection.eYPlus) ? " (Y)" : "") == (selectedItem as FigureProperties).FigureName)
                            {
                                objMeasurement.FirstFigure.SweepLines.Add(new Tuple<string, enmMeasurementDirection>("L" + index.ToString(), inclinationDirection));
                            }
                        }
                    }
                }

                // Redraws first, then recomputes the figure's assessments and refreshes the
                // measurement's view of them.
                objFigureLayout3D.SetFigure(objMeasurement.FirstFigure, false, false);

                objMeasurement.FirstFigure.CalculateAssessments();
                objMeasurement.RefreshAssessment();
            }
            catch (Exception ex)
            {
                // Any failure is traced, and the window still closes below, keeping whatever
                // changes were already made to SweepLines and OverallSweep.
                ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }

            this.Close();
        }

        private void chkSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // In both branches, focus returns to the list so keyboard selection continues there.
            if (this.chkSelectAll.IsChecked.Value)
            {
                this.lstViewFigures.SelectAll();
                this.lstViewFigures.Focus();
            }
            else
            {
                this.lstViewFigures.UnselectAll();
                this.lstViewFigures.Focus();
            }
        }

        private void lstViewFigures_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The box is ticked only when the selection count equals the total counted in the
            // constructor.
            if (this.lstViewFigures.SelectedItems.Count == nTotalLinesCount)
                this.chkSelectAll.IsChecked = true; //select all
            else
                this.chkSelectAll.IsChecked = false;
        }

        /// <summary>
        /// Closes without touching the measurement.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
