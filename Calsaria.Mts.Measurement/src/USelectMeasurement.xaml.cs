using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using static Calsaria.Mts.Config;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Interaction logic for USelectMeasurement.xaml.
    /// </summary>
    public partial class USelectMeasurement : Window
    {
        /// <summary>
        /// Stays -1 if the window is closed without pressing OK.
        /// </summary>
        private int intSelectedMeasurement = -1;
        private CMeasurement objMeasurement = null;
        private CMeasurement objSecondMeasurement = null;

        /// <summary>
        /// Gets or sets the selected measurement (0=main, 1=second).
        /// </summary>
        public int SelectedMeasurement
        {
            get { return intSelectedMeasurement; }
            set { intSelectedMeasurement = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="USelectMeasurement"/> class.
        /// </summary>
        /// <param name="objMeasurement">The measurement object.</param>
        /// <param name="objSecondMeasurement">The second measurement object.</param>
        /// <param name="strFirstFigureName">The name of the first figure.</param>
        public USelectMeasurement(CMeasurement objMeasurement, CMeasurement objSecondMeasurement, string strFirstFigureName)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Title = "calsariaSPEC V" + Assembly.GetExecutingAssembly().GetName().Version?.ToString();

            lblSelectMeasurement.Content = Translation.txt_select_measurement;

            this.objMeasurement = objMeasurement;
            this.objSecondMeasurement = objSecondMeasurement;

            // For a compared figure, the first child figure names the entry: if it is itself a
            // child figure, the given name is used, otherwise its name with the end time.
            // ChildFigures must then contain at least one item, or First() throws.
            if (objMeasurement.FirstFigure.IsFigureCompared)
            {
                lstAvailableMeasurements.Items.Add(objMeasurement.FirstFigure.ChildFigures.First().IsChildFigure ? strFirstFigureName : (objMeasurement.FirstFigure.ChildFigures.First().FigureName + " - " + this.objMeasurement.DateTimeEnd.ToShortDateString() + " " + this.objMeasurement.DateTimeEnd.ToShortTimeString()));
            }
            else
            {
                lstAvailableMeasurements.Items.Add(objMeasurement.FirstFigure.FigureName + " - " + this.objMeasurement.DateTimeEnd.ToShortDateString() + " " + this.objMeasurement.DateTimeEnd.ToShortTimeString());
            }
            // Both measurements must be non-null. List order fixes the result: index 0 is the main
            // measurement and 1 the second.
            lstAvailableMeasurements.Items.Add(objSecondMeasurement.FirstFigure.FigureName + " - " + this.objSecondMeasurement.DateTimeEnd.ToShortDateString() + " " + this.objSecondMeasurement.DateTimeEnd.ToShortTimeString());
            // Preselects the main measurement, so OK normally returns 0 or 1 and not -1.
            lstAvailableMeasurements.SelectedIndex = 0;
            lstAvailableMeasurements.Focus();
        }

        #region [event methods]

        /// <summary>
        /// Handels the click event of the OK (positive reply) button.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // The ListView index maps straight to the result, which is why items are added in this
            // order.
            intSelectedMeasurement = lstAvailableMeasurements.SelectedIndex;
            this.Close();
        }
        #endregion

    }
}
