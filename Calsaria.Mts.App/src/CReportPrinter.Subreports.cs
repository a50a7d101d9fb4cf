/*
 * Supplies each subreport, when the local report asks for its data, with the
 * measurement_description table from dsReport under that same data source name.
 */
using Microsoft.Reporting.WinForms;


namespace Calsaria.Mts.App
{
    partial class CReportPrinter : CMts
    {
        void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            e.DataSources.Add(new ReportDataSource("measurement_description", dsReport.Tables["measurement_description"]));

        }
    }
}
