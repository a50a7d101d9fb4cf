namespace Calsaria.Mts.App
{
    /// <summary>
    /// Event argument for event which raised when 
    ///     - zoom-in/zoom-out button was pressed (in FigureLayoutCanvas/MeasurementLayoutCanvas)
    ///     - PrintPreviewDialog was opened
    ///     - PrintPreviewDialog was closed
    /// </summary>
    public delegate void LayoutVisibilityChangedHandler(object sender, enmLayoutVisibility layoutVisibility);
}
