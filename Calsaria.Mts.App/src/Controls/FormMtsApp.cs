using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.App;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.Controls
{
    /// <summary>
    /// Base of the program's main windows: the menu, the layout, the process and the result of a
    /// measurement. It holds the measurement the window works on and opens the next window of the
    /// work flow; the menu stays open, hidden, as the main window while another one is shown.
    /// Kept in the App because it opens the App's windows.
    /// </summary>
    public class FormMtsApp : FormMts
    {
        protected CMeasurement objMeasurement = null;

        public FormMtsApp()
        {
        }

        public FormMtsApp(CMeasurement objMeasurement)
        {
            this.objMeasurement = objMeasurement;
        }

        /// <summary>
        /// The window's own start work; each window calls it from its Load or Shown handler.
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        /// <summary>Shows the main menu again.</summary>
        protected void ShowMenuForm()
        {
            FMenu frmMenu = Application.OpenForms.OfType<FMenu>().FirstOrDefault();
            if (frmMenu == null)
                return;
            frmMenu.Show();
            frmMenu.Activate();
        }

        /// <summary>Opens the layout of a measurement, where figures are set up before measuring.</summary>
        protected void ShowMeasurementLayoutForm(CMeasurement objMeasurement)
        {
            new FMeasurementLayout(objMeasurement).Show();
        }

        /// <summary>Opens the measurement process with the devices.</summary>
        protected void ShowMeasurementProcessingForm(CMeasurement objMeasurement)
        {
            new FMeasurementProcess(objMeasurement).Show();
        }

        /// <summary>Opens the result of a completed measurement.</summary>
        protected void ShowMeasurementResultForm(CMeasurement objMeasurement)
        {
            new FMeasurementResult(objMeasurement).Show();
        }

        /// <summary>Opens the result of a measurement chosen anew, e.g. from the saved measurements.</summary>
        protected void ShowNewMeasurementResultForm(CMeasurement objMeasurement)
        {
            ShowMeasurementResultForm(objMeasurement);
        }

        /// <summary>Opens the result of the first measurement with the figure of the second merged into it.</summary>
        protected void ShowMergedMeasurementsResultForm(CMeasurement objMeasurement, CMeasurement objSecondMeasurement)
        {
            FMeasurementResult frm = new FMeasurementResult(objMeasurement);
            frm.MergeFigures = true;
            frm.SecondMeasurement = objSecondMeasurement;
            frm.Show();
        }

        /// <summary>Opens the result comparing the figures of two measurements.</summary>
        protected void ShowCompareMeasurementsResultForm(CMeasurement objMeasurement, CMeasurement objSecondMeasurement)
        {
            FMeasurementResult frm = new FMeasurementResult(objMeasurement);
            frm.CompareFigures = true;
            frm.SecondMeasurement = objSecondMeasurement;
            frm.Show();
        }
    }
}
