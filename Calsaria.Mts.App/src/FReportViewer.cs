/*
 * Shows a report in a viewer control that fills a maximized tool window, with a close button and
 * logo anchored top right. The constructor places the window on the screen under the mouse cursor.
 * On load, the form switches the viewer to print layout and then renders the local report. The
 * close button closes the form and then disposes it.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;


using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;


namespace Calsaria.Mts.App
{
	public partial class FReportViewer : FormMts
	{
        public Microsoft.Reporting.WinForms.ReportViewer reportViewer;
        public FReportViewer()
        {
            InitializeComponent();

            this.Text = Application.ProductName + "V " + Application.ProductVersion.ToString();

            // The working area of the screen under the cursor sets where the form opens, which
            // works because the designer sets StartPosition to Manual.
            Screen scCurrent = Screen.FromPoint(Cursor.Position);
            this.Location = scCurrent.WorkingArea.Location;
        }

        private void FReportViewer_Load(object sender, EventArgs e)
        {
            // Print layout is chosen before the report is refreshed and rendered.
            reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            reportViewer.LocalReport.Refresh();
            this.reportViewer.RefreshReport();
        }

        public override void Translate()
        {
            this.cmdClose.Text = Translation.txt_close;
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
        }

        private void reportViewer_ReportExport(object sender, Microsoft.Reporting.WinForms.ReportExportEventArgs e)
        {
        }
    }
}
