using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Zeigt die vorh. Figuren an und setzt den Sichtbarkeitsstatus entspr. der Selektion
    /// </summary>
    public partial class UShowHideFigures : Window
    {
        private UFigureLayout3D objFigureLayout3D = null;

        private CMeasurement objMeasurement = null;

        public UShowHideFigures(UFigureLayout3D objFigureLayout3D, CMeasurement objMeasurement)
        {
            InitializeComponent();

            Title = Translation.txt_select_figures;
            chkShowAllFigures.Content = Translation.txt_show_all_figures;

            txtClose.Text = Translation.txt_close;

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            //Layout-Figur merken
            this.objFigureLayout3D = objFigureLayout3D;

            //Messeinstellungen
            this.objMeasurement = objMeasurement;

            ShowAllFigures();
        }

        /// <summary>
        /// Zeigt alle vorh. Figuren an
        /// </summary>
        private void ShowAllFigures()
        {
            List<FigureProperties> objListFigures = new List<FigureProperties>();

            //alle Figuren in die Liste laden
            foreach (CFigure objFigure in objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure == false))
            {
                objListFigures.Add(new FigureProperties()
                {
                    DateTimeEnd = objFigure.ParentFigure.ParentMeasurement.DateTimeEnd.ToShortDateString() + " " + objFigure.ParentFigure.ParentMeasurement.DateTimeEnd.ToShortTimeString(),
                    FigureName = objFigure.FigureName,
                    IsSecondFigure = objFigure.ParentFigure.IsSecondFigure
                });
            }

            //Zuweisen als ItemsSource
            lstViewFigures.ItemsSource = objListFigures;

            //mit dieser Schleife können die Figuren in der ListView selektiert werden
            foreach (var objCurrentItem in lstViewFigures.Items)
            {
                // Figures are matched by name and by whether their parent is the second figure, so
                // two figures with the same name in the first and second figure stay apart. A
                // figure is preselected only if it is currently visible.
                if (objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList().Find(p => p.FigureName == (objCurrentItem as FigureProperties).FigureName && p.ParentFigure.IsSecondFigure == (objCurrentItem as FigureProperties).IsSecondFigure).IsVisible) lstViewFigures.SelectedItems.Add(objCurrentItem);
            }

            //"Alle Figuren anzeigen" markieren wenn alle Figuren in der ListView selektiert wurden
            if (lstViewFigures.SelectedItems.Count == objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count())
            {
                chkShowAllFigures.IsChecked = true;
            }

            //Focus für die ListView
            lstViewFigures.Focus();

            // Grouping is added after the selection loop. The group header shows this DateTimeEnd
            // string through its Name binding.
            var collectionView = (CollectionView)CollectionViewSource.GetDefaultView(lstViewFigures.ItemsSource);
            var groupDescription = new PropertyGroupDescription("DateTimeEnd");
            collectionView.GroupDescriptions.Add(groupDescription);
        }

        #region Events

        /// <summary>
        /// Schliesst das Fenster
        /// Set Figures in Measurement that visible is true
        /// </summary>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //set invisible RefFigures in Measurement
                objMeasurement.FirstFigure.WithoutRefFigure = null;
                objMeasurement.FirstFigure.OnlyRefFigure = null;

                //Ist die Vergl.-Kurve sichtbar
                objMeasurement.FirstFigure.ShowResultWithReference = true;

                //alle Figuren die selektiert sind, müssen sichtbar sein
                List<CFigure> objNewVisibleFigures = new List<CFigure>();

                foreach (var item in lstViewFigures.SelectedItems)
                {
                    // This lookup uses the same name and second-figure key as the preselection,
                    // but searches all child figures.
                    CFigure objFigure = objMeasurement.FirstFigure.ChildFigures.Find(p => p.FigureName == (item as FigureProperties).FigureName && p.ParentFigure.IsSecondFigure == (item as FigureProperties).IsSecondFigure);

                    objFigure.IsVisible = true;
                    objNewVisibleFigures.Add(objFigure);
                }

                //Abbruch, wenn keine Figur selektiert ist
                if (objNewVisibleFigures.Count() == 0)
                {
                    MessageBox.Show(this, Translation.msg_select_at_least_1_figure_from_the_list, "calsariaSPEC", MessageBoxButton.OK, MessageBoxImage.Warning);

                    return;
                }

                #region alle unselektierten Figuren werden versteckt

                foreach (CFigure objFigure in objMeasurement.FirstFigure.ChildFigures.Except(objNewVisibleFigures))
                {
                    //nicht sichtbar
                    objFigure.IsVisible = false;
                }

                #endregion

                //Sortieren um die richtige Reihenfolge zu bekommen
                List<CFigure> objInvisibleFigures = objMeasurement.FirstFigure.ChildFigures.Except(objNewVisibleFigures).ToList();
                // The full figure list and all lines, with visible figures first, are captured
                // before any removal. They are put back after the layout has been given the
                // reduced figure.
                List<CFigure> objAllFigures = new List<CFigure>();

                //Sichtbare Figuren an den Anfang stellen
                objAllFigures.AddRange(objNewVisibleFigures);
                objAllFigures.AddRange(objInvisibleFigures);
                List<CLine> objLines = new List<CLine>();
                objLines.AddRange(objNewVisibleFigures.SelectMany(p => p.Lines).ToList());
                objLines.AddRange(objInvisibleFigures.SelectMany(p => p.Lines).ToList());

                //unsichtbare Figuren entfernen
                foreach (CFigure objFigureToRemove in objInvisibleFigures.ToList())
                {
                    // Removal matches the figure instance itself, so only the hidden entry is removed.
                    CFigure objFindFigure = objMeasurement.FirstFigure.ChildFigures.Find(p => ReferenceEquals(p, objFigureToRemove));
                    objMeasurement.FirstFigure.ChildFigures.Remove(objFindFigure);
                }

                //lösche Lines
                objMeasurement.FirstFigure.Lines.Clear();

                // FirstFigure is cut down to the visible figures and only their lines. The copy
                // and the layout below see only what was selected.
                foreach (CLine line in objNewVisibleFigures.SelectMany(p => p.Lines).ToList())
                {
                    objMeasurement.FirstFigure.Lines.Add(line);
                }

                //zuletzt angezeigte Figur speichern
                objMeasurement.ShownFigure = objMeasurement.FirstFigure.Clone();


                objFigureLayout3D.SetFigure(objMeasurement.FirstFigure, false, false);



                // The complete figure list is restored in FigureNumber order. The lines keep the
                // visible-first order built above.
                objMeasurement.FirstFigure.ChildFigures = objAllFigures.OrderBy(p => p.FigureNumber).ToList();
                objMeasurement.FirstFigure.Lines = objLines;
            }
            catch (Exception ex)
            {
                // Any exception is only logged, and the dialog still closes below.
                ErrorEventArguments objError = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);

                //Fehler ins Log schreiben
                CTrace.TraceException(this, objError);
            }

            Close();
        }

        /// <summary>
        /// Selektiert alle Figuren oder hebt die Selektion auf
        /// </summary>
        private void chkShowAllFigures_Click(object sender, RoutedEventArgs e)
        {
            // On Click, IsChecked already holds the new state.
            if (chkShowAllFigures.IsChecked == true)
            {
                lstViewFigures.SelectAll();
                lstViewFigures.Focus();
            }
            else
            {
                lstViewFigures.UnselectAll();
                lstViewFigures.Focus();
            }
        }

        private void lstViewFigures_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Also runs during SelectAll and UnselectAll, which keeps the box in step with manual
            // selection.
            if (lstViewFigures.SelectedItems.Count == objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count())
            {
                chkShowAllFigures.IsChecked = true;
            }
            else
            {
                chkShowAllFigures.IsChecked = false;
            }
        }

        /// <summary>
        /// The measurement is changed only in BtnOK_Click, so closing here leaves the figures as
        /// they were.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            //no changes of the chart view
            Close();
        }

        #endregion
    }

    /// <summary>
    /// Gets and sets a class with get and set properties
    /// </summary>
    public class FigureProperties
    {
        public string DateTimeEnd { get; set; }

        public string FigureName { get; set; }

        public bool IsSecondFigure { get; set; }
    }
}
