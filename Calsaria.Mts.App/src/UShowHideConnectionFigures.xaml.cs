/*
 * Lets the user choose which connection figures of the first figure are measured, and applies that
 * choice to the first figure and to its WithoutRefFigure and OnlyRefFigure variants. The list
 * shows only connection figures whose parent is not the second figure, preselected from
 * IsMeasured. On OK, the selected names are matched across all variants and, for merged figures,
 * extended to the second figure's connection figures that have the same end points. IsMeasured is
 * then set on every gathered connection figure, and reference changing is allowed or blocked
 * depending on how many connections are measured. Finally the layout, the assessments and, for
 * merged figures, the manual fit are recalculated.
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
    /// Interaktionslogik für UShowHideConnectionFigures.xaml
    /// </summary>
    public partial class UShowHideConnectionFigures : Window
    {
        private UFigureLayout3D objFigureLayout3D = null;
        private CMeasurement objMeasurement = null;

        /// <summary>
        /// Counts connection figures under every parent, including second-figure ones the list does
        /// not show. It is compared with the selection count to tick the show-all box.
        /// </summary>
        private int nTotalConnectionLinesCount = 0;

        public UShowHideConnectionFigures(UFigureLayout3D objFigureLayout3D, CMeasurement objMeasurement)
        {
            InitializeComponent();

            this.Title = Translation.txt_select_connection_lines;
            this.chkShowAllConnectionFigures.Content = Translation.txt_show_all_connection_lines;
            this.txtClose.Text = Translation.txt_close;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.objFigureLayout3D = objFigureLayout3D;
            this.objMeasurement = objMeasurement;

            nTotalConnectionLinesCount = objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure).Count();

            this.ShowAllConnectionLines();
        }

        private void ShowAllConnectionLines()
        {
            List<FigureProperties> figures = new List<FigureProperties>();
            // Second-figure connection figures are left out of the list; on a merged figure they
            // are added to the selection in BtnOK_Click through end-point matching.
            foreach (var cf in objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure && !p.ParentFigure.IsSecondFigure))
                figures.Add(new FigureProperties() { FigureName = cf.FigureName });

            this.lstViewFigures.ItemsSource = figures;

            for (int i = 0; i < this.lstViewFigures.Items.Count; ++i)
            {
                // Preselection is by name, so an entry is selected when any measured connection
                // figure, including a second-figure one, has that name.
                if (objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Select(p => p.FigureName).Contains((this.lstViewFigures.Items[i] as FigureProperties).FigureName))
                {
                    this.lstViewFigures.SelectedItems.Add(this.lstViewFigures.Items[i]);
                }
            }
            // Ticks the box when the number of entries equals the number of measured connection
            // figures.
            if (this.lstViewFigures.Items.Count == objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count())
            {
                this.chkShowAllConnectionFigures.IsChecked = true; //select all
            }

            this.lstViewFigures.Focus();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<CFigure> lstChildFigures = new List<CFigure>();
                // Gathers the child figures of all existing variants, so one selection updates
                // each of them.
                lstChildFigures.AddRange(objMeasurement.FirstFigure.ChildFigures);
                if (objMeasurement.FirstFigure.WithoutRefFigure != null)
                    lstChildFigures.AddRange(objMeasurement.FirstFigure.WithoutRefFigure.ChildFigures);
                if (objMeasurement.FirstFigure.OnlyRefFigure != null)
                    lstChildFigures.AddRange(objMeasurement.FirstFigure.OnlyRefFigure.ChildFigures);

                List<CFigure> lstSelectedChildFigures = new List<CFigure>();
                foreach (var selectedItem in this.lstViewFigures.SelectedItems)
                {
                    // FindAll takes every gathered child figure with the selected name, in
                    // whichever variant it sits.
                    lstSelectedChildFigures.AddRange(lstChildFigures.FindAll(p => p.FigureName == (selectedItem as FigureProperties).FigureName));
                }

                // only for first and last points i.e. for startpoint and endpoint
                if (objMeasurement.FirstFigure.IsFigureMerged && lstSelectedChildFigures.Count() > 0)
                {
                    // The count is fixed before the loop, so figures appended inside the loop are
                    // not themselves searched for partners.
                    int endIndex = lstSelectedChildFigures.Count();
                    for (int i = 0; i < endIndex; ++i)
                    {
                        CPoint3D ptFirstPoint = lstSelectedChildFigures[i].GetAllPoints().First();
                        CPoint3D ptLastPoint = lstSelectedChildFigures[i].GetAllPoints().Last();
                        // The partner is the second-figure connection figure whose first and last
                        // points share X and Y with the selected one; Z is not compared. First
                        // throws when no partner matches, and the exception is handled by the
                        // catch below.
                        lstSelectedChildFigures.Add(lstChildFigures.Where(p => p.IsConnectionFigure && p.ParentFigure.IsSecondFigure).First(q => q.GetAllPoints().First().X == ptFirstPoint.X
                                                                                                                              && q.GetAllPoints().First().Y == ptFirstPoint.Y
                                                                                                                              && q.GetAllPoints().Last().X == ptLastPoint.X
                                                                                                                              && q.GetAllPoints().Last().Y == ptLastPoint.Y));
                    }
                }

                // Every gathered connection figure is set, so the unselected ones become
                // unmeasured.
                foreach (CFigure cf in lstChildFigures.Where(p => p.IsConnectionFigure))
                {
                    if (lstSelectedChildFigures.Contains(cf))
                    {
                        cf.IsMeasured = true;
                    }
                    else
                    {
                        cf.IsMeasured = false;
                    }
                }

                // Reference change stays allowed unless the measured first-figure connections
                // number exactly one less than the non-connection child figures; e.g. four
                // non-connection children with three measured connections block it.
                if (objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured && !p.ParentFigure.IsSecondFigure).Count() != objMeasurement.FirstFigure.ChildFigures.Where(p => !p.IsConnectionFigure && !p.ParentFigure.IsSecondFigure).Count() - 1)
                {
                    objMeasurement.FirstFigure.CanChangeReference = true;
                    // In the allowed case, the first child figure of each existing variant is
                    // selected through SelectSubFigure with true.
                    objMeasurement.FirstFigure.SelectSubFigure(lstChildFigures.First(), true);
                    if (objMeasurement.FirstFigure.WithoutRefFigure != null)
                        objMeasurement.FirstFigure.WithoutRefFigure.SelectSubFigure(lstChildFigures.Find(p => p.ParentFigure == objMeasurement.FirstFigure.WithoutRefFigure), true);
                    if (objMeasurement.FirstFigure.OnlyRefFigure != null)
                        objMeasurement.FirstFigure.OnlyRefFigure.SelectSubFigure(lstChildFigures.Find(p => p.ParentFigure == objMeasurement.FirstFigure.OnlyRefFigure), true);
                }
                else // Reference change not allowed!
                {
                    objMeasurement.FirstFigure.CanChangeReference = false;
                    // In the blocked case, every gathered child figure is deselected.
                    foreach (CFigure cfg in lstChildFigures)
                        cfg.Deselect();
                }

                // Redraws, then recomputes the assessments of each existing variant.
                objFigureLayout3D.SetFigure(objMeasurement.FirstFigure, false, false);

                objMeasurement.FirstFigure.CalculateAssessments();
                if (objMeasurement.FirstFigure.WithoutRefFigure != null)
                    objMeasurement.FirstFigure.WithoutRefFigure.CalculateAssessments();
                if (objMeasurement.FirstFigure.OnlyRefFigure != null)
                    objMeasurement.FirstFigure.OnlyRefFigure.CalculateAssessments();

                if (objMeasurement.FirstFigure.IsFigureMerged)// calculate manual fit for merged figure
                    objMeasurement.FirstFigure.CalculateManualFit(true, new List<CPoint3DEx>(), objMeasurement.FirstFigure.Lines, new List<CLine>());
                objMeasurement.RefreshAssessment();
            }
            catch (Exception ex)
            {
                // Failures are traced, and the window still closes, keeping any IsMeasured changes
                // already applied.
                ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }

            this.Close();
        }

        private void chkShowAllConnectionFigures_Click(object sender, RoutedEventArgs e)
        {
            // In both branches, focus returns to the list after every entry is selected or
            // cleared.
            if (this.chkShowAllConnectionFigures.IsChecked.Value)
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
            if (this.lstViewFigures.SelectedItems.Count == nTotalConnectionLinesCount)
                this.chkShowAllConnectionFigures.IsChecked = true; //select all
            else
                this.chkShowAllConnectionFigures.IsChecked = false;
        }

        /// <summary>
        /// Closes without changing any figure.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
