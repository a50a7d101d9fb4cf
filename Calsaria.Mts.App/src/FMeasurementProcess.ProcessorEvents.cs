/*
 * Relays the measurement processor's reversal-state and current-figure events to the form's own
 * handlers and releases the form's component container when the form is disposed.
 */
using System.ComponentModel;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementProcess : FormMtsApp
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only the new reversal state is passed on; the step and state text from the event are
        /// dropped.
        /// </summary>
        private void objMeasurementProcessor_ReversalMeasurementStateChanged(
            object sender,
            enmReversalMeasurementState reversalMeasurementState,
            enmReversalMeasurementStep step,
            string strStateInfo)
        {
            OnReversalMeasurementStateChanged(reversalMeasurementState);
        }

        private void objMeasurementProcessor_CurrentMeasuringFigureChanged(
            object sender, CFigure objFigure)
        {
            OnCurrentMeasuringFigureChanged(objFigure);
        }

        private void hstMnu_ChildChanged(object sender, System.Windows.Forms.Integration.ChildChangedEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on every path so the base form still frees its own resources.
            base.Dispose(disposing);
        }
    }
}
