/*
 * Declares the delegate signatures for events about measurements, figures, lines, steps, devices,
 * user actions, scatter limits and figure links. Handlers that take the struct argument types
 * receive copies. Handlers that take CPerformUserActionEventArgs receive a shared object.
 */
using System.Collections.Generic;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    // delegates of the events that the measurement, its processor and its layouts raise

    public delegate void MeasurementEventHandler(object sender, CMeasurement objMeasurement);

    public delegate void FigureEventHandler(object sender, CFigure objFigure);

    public delegate void LineEventHandler(object sender, CLine objLine);

    public delegate void FigureAssessmentChangedHandler(object sender, SFigureAssessmentChangedArgs args);

    public delegate void MeasurementStepCompletedHandler(object sender, SMeasurementStepCompletedArgs e);

    /// <summary>
    /// The handler receives both the measurement state and the step data, so one event can report a
    /// state change together with the step it concerns.
    /// </summary>
    public delegate void MeasurementStepStateChangedHandler(object sender, enmMeasurementState measurementState, SMeasurementStepCompletedArgs args);

    public delegate void MeasurementDeviceChangedHandler(object sender, CMeasurementDevice mdLongitudinal, CMeasurementDevice mdTransversal, bool blnIsReferenceDevice);

    /// <summary>
    /// Both the earlier and the current device lists are passed, so a handler can compare them
    /// without keeping its own copy.
    /// </summary>
    public delegate void FigureDevicesChangedHandler(object sender, CFigure objCurrentFigure, List<CFigureDevice> lstLastFigureDevices, List<CFigureDevice> lstFigureDevices);

    public delegate void FigureDevicesRotatedHandler(object sender, CFigure objFigure, List<CFigureDevice> lstFigureDevices);

    public delegate void InstrumentAngularErrorHandler(object sender, CFigure objFigure);

    /// <summary>
    /// Because the arguments are a class, a handler that sets Cancel affects the object the raiser
    /// passed in.
    /// </summary>
    public delegate void PerformUserActionHandler(object sender, CPerformUserActionEventArgs args);

    public delegate void ScatterLimitChangedHandler(object sender, double dblNewScatterLimit);

    public delegate void FigureLinkChangedEventHandler(object sender, CRubberBand objFigureLink);
}
