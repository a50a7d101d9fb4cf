/*
 * Maps report element types to a yes-or-no tablix answer.
 */
namespace Calsaria.Mts.App
{
    public static class ReportElementTypeExtension
    {
        public static bool IsTablix(this enmReportElementType reportElementType)
        {
            switch (reportElementType)
            {
                // Exactly these three types count as tablix; every other value, including any
                // added later, falls to default and gives false.
                case enmReportElementType.MeasurementSettings:
                case enmReportElementType.MeasurementAssessments:
                case enmReportElementType.MeasurementDevices:
                    return true;
                default:
                    return false;
            }
        }
    }
}
