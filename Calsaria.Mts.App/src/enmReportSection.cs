namespace Calsaria.Mts.App
{
    /// <summary>
    /// The sections of a report page a report element may be placed in.
    /// </summary>
    public enum enmReportSection
    {
        PageHeader = 0,

        PageBody = 1,

        PageFooter = 2
    }
}
