namespace Calsaria.Mts.App
{
    /// <summary>
    /// Feature groups of the licence. The value n is bit n-1 of the licence's feature mask;
    /// a figure's VersionKey names the group it needs. The Elements licence (mask 9) grants the
    /// groups 1 and 4, the professional licence (mask 143) adds 2, 3 and 8.
    /// </summary>
    public enum enmFigureAndFunctionGroups
    {
        BASIC = 1,
        ADVANCED = 2,
        INDUSTRY = 3,
        OPTIONS = 4,
        ABOUT = 5,
        CONFIG = 6,
        SIGNAL_ANALYSIS = 7,
        POWER_ANALYSIS = 8,
        TILT_MOTION_ANALYSIS = 9,
        SHOCK = 10,
        HistoricalData = 11,
        FFT = 12,

        /// <summary>More than one figure in a measurement: a professional group.</summary>
        MultibleMeasurementFigures = 8,
        /// <summary>Quality norms and their export: a professional group.</summary>
        Export = 8
    }
}
