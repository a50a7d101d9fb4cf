/*
 * Menu panel for an incomplete figure preview that offers four buttons and turns each button click
 * into its own public event, raised with this control as sender and the original routed event
 * arguments. Button labels are set from translated texts right after the XAML components are
 * initialized, so they are in place before the control is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Interaction logic for UMenuIncompleteFigurePreview.xaml
    /// </summary>
    public partial class UMenuIncompleteFigurePreview : UserControl
    {
        public event EventHandler SaveButtonClicked;

        public event EventHandler ContinueMeasurementButtonClicked;

        public event EventHandler ConfirmUncompletedMeasurementButtonClicked;

        public event EventHandler CancelMeasurementButtonClicked;

        public UMenuIncompleteFigurePreview()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since the button fields are only created there.
            Translate();
        }

        private void Translate()
        {
            this.cmdSave.Label = Translation.txt_save;
            this.cmdContinue.Label = Translation.txt_continue_measurement;
            this.cmdConfirmIncompleteMeasurement.Label = Translation.txt_confirm_incomplete_measurement;
            this.cmdCancelMeasurement.Label = Translation.txt_cancel_measurement;
        }

        private void cmdSave_Click(object sender, RoutedEventArgs e)
        {
            // Handlers are optional; with none attached the click is ignored.
            if (this.SaveButtonClicked != null)
                this.SaveButtonClicked(this, e);
        }

        private void cmdContinue_Click(object sender, RoutedEventArgs e)
        {
            if (this.ContinueMeasurementButtonClicked != null)
                this.ContinueMeasurementButtonClicked(this, e);
        }

        private void cmdConfirmIncompleteMeasurement_Click(object sender, RoutedEventArgs e)
        {
            if (this.ConfirmUncompletedMeasurementButtonClicked != null)
                this.ConfirmUncompletedMeasurementButtonClicked(this, e);
        }

        private void cmdCancelMeasurement_Click(object sender, RoutedEventArgs e)
        {
            if (this.CancelMeasurementButtonClicked != null)
                this.CancelMeasurementButtonClicked(this, e);
        }
    }
}
