using System;
using System.Reflection;
using System.Windows;
using static Calsaria.Mts.Config;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Interaction logic for UReloadMeasurements.xaml.
    /// </summary>
    public partial class UReloadMeasurements : Window
    {
        /// <summary>
        /// Stays -1 if the window is closed without pressing OK, so callers can tell it was
        /// dismissed.
        /// </summary>
        private int intSelectedOption = -1;

        /// <summary>
        /// Gets or sets the selected opton.
        /// </summary>
        public int SelectedOption
        {
            get { return intSelectedOption; }
            set { intSelectedOption = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UReloadMeasurements"/> class.
        /// </summary>
        public UReloadMeasurements()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Title = "calsariaSPEC V" + Assembly.GetExecutingAssembly().GetName().Version?.ToString();

            lblSelectMeasurements.Content = Translation.txt_load_new_measurements;
            rbReloadSecondMeasurement.Content = Translation.txt_load_new_second_measurement;
            rbReloadBothMeasurements.Content = Translation.txt_load_two_new_measurements;
            // The second-measurement option is checked by default, so one radio button is always
            // checked when OK is clicked.
            rbReloadSecondMeasurement.IsChecked = true;
        }

        #region [event methods]

        /// <summary>
        /// Handels the click event of the OK button.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // The cast relies on a radio button always being checked; IsChecked is a nullable
            // bool.
            if ((bool)rbReloadSecondMeasurement.IsChecked)
            {
                // 0 means reload only the second measurement, 1 means reload both.
                intSelectedOption = 0;
            }
            else
            {
                intSelectedOption = 1;
            }

            this.Close();
        }
        #endregion

    }
}
