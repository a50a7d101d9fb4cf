namespace Calsaria.Mts.Devices
{
    // enums of the devices that the device manager, the devices, the monitor and the reversal
    // measurement share; the members are the ones the code names, unknown/none first so a
    // missing value reads as unknown

    /// <summary>
    /// Kind of a measurement device.
    /// </summary>
    public enum enmMeasurementDeviceType
    {
        Unspecified,
        Inclinometer,
        Laser,
        TerminalInput = 4,     // the numbers of the created kinds stand as saved with the figure devices
        Idle,
        Autocollimator,
        AutoCollimationTelescope,
        AngleTransducerHDA,
        AXES3,
        CalsariaLEVEL,
        Criterion,
        CrossLaser,
        EPSU,
        LaserMSR,
        MeasurementCardReader,
        MeasuringBeam,
        OptiSurface,
        OpticalRectilinear,
        Optocator,
        Other,
        PosX,
        REFERENCE,
        RotaryEncoder,
        RotaryIntferometer,
        SE30M,
        SE50M,
        SE50MS,
        SEXXXM,
        TCP_IP,
        WBUSMS,

        // further names the code gives the kinds the devices are created as: a laser, the
        // inclinometers (which need the reversal measurement) and the typed-in values
        AutoCollimator = Autocollimator,
        Ls = Laser,
        BubbleLevel = Inclinometer,
        Simulator = TerminalInput,
        Virtual = TerminalInput,
        TERMINAL_INPUT = TerminalInput
    }

    /// <summary>
    /// Model of a device. The numbers of the bus models are the device type codes of the bus
    /// (WyBusDevice.ChannelType); the settings store lists of these numbers.
    /// </summary>
    public enum enmCalsariaDeviceType
    {
        Unknown = 0,
        Zerotronic3 = 3,
        MinilevelNt = 4,
        Levemeter2000 = 5,
        ClinotronicPlus = 6,
        ClinotronicS = 7,
        Clino2000 = 8,
        ZerotronicC = 9,
        LevelmaticC = 10,
        inclino2000 = 11,
        Level2D = 12,
        LevelCombinedSensor = 13,
        F1_Clino_P33F25 = 14,
        F2_Clino_P42F32 = 15,
        F3_Clino_P51F40 = 16,
        G_Clino_P106G75 = 17,
        MultiTc = 18,
        DirectAdapter = 19,
        Calsaria_2d_unsupported = 20,
        Zeromatic21 = 21,
        Zeromatic22 = 22,
        calsariaLEVEL = 23,
        calsariaLEVELFrame = 24,
        calsariaCLINO = 25,
        calsariaCLINOFrame = 26,
        calsariaCONNECT = 27,
        CalsariaClino3D = 28,
        BlueClino = 29,
        BlueLevel = 30,
        BlueTc = 31,
        BlueMeter = 32,
        BlueMeterSigma = 33,
        BlueLevel_II = 34,
        NivelSwissD = 35,
        Cubetronic = 36,
        BlueLevel2D = 37,
        // devices outside the bus
        Meltazo = 100,
        MeltazoLaserWatchWindow = 101,
        KeySight = 102,
        Elcomat = 103,
        MIROLL = 104,
        OPTODIST_MIROLL = 105,
        WBRichAlignLDS = 106
    }

    /// <summary>
    /// Axis that a device (or a channel of a multi-axis device) measures.
    /// </summary>
    public enum enmDeviceAxis
    {
        Unknown,
        X,
        Y,
        Z,
        D,
        Yaw,
        Laser,
        DiagonalXYZ,
        AXIS_NONE,
        Axis_X,
        Axis_Z
    }

    /// <summary>
    /// What a reversal measurement determines.
    /// </summary>
    public enum enmReversalMeasurementType
    {
        ZeroOffset,
        AngleError,
        AngleErrorAbs,
        ParallelismError,
        HeightDifference,
        Asymmetry,
        AngleErrorHorizontal,
        ChangeInHeightDifference,
        InstrumentAzimuthalError,
        InstrumentParalelismError,
        InstrumentVerticalError,
        MultipleRoll,
        Parallelism,
        Roll
    }

    /// <summary>
    /// State of a reversal measurement.
    /// </summary>
    public enum enmReversalMeasurementState
    {
        PreparingDevices,
        Starting,
        Started,
        StepReadyForMeasuring,
        StepMeasuring,
        StepMeasured,
        Completed,
        Confirming,
        Confirmed,
        Canceled,
        // further names the processing window gives these states
        BESTIMMUNG_GESTARTET = Started,
        RM_MEASUREMENT_CANCELLED = Canceled
    }

    /// <summary>
    /// Step of a reversal measurement: A and B are the readings in the first and the reversed
    /// position, C and D those of the second pair.
    /// </summary>
    public enum enmReversalMeasurementStep
    {
        A,
        B,
        C,
        D,
        Completed
    }

    /// <summary>
    /// What to do after a measurement failed (scatter limit exceeded, no value).
    /// </summary>
    public enum enmMeasurementFailedAction
    {
        None,
        RepeatMeasurement,
        CancelMeasurement,
        AcceptValue,
        IncreaseScatterLimit,
        // further names the measurement processor and the swap-reference dialog give the answers
        // of the failure dialogs; no answer chosen (the dialog closed) goes on measuring
        RepeatStep = RepeatMeasurement,
        Retry = RepeatMeasurement,
        ChangeScatterLimit = IncreaseScatterLimit,
        Ignore = AcceptValue,
        ContinueMeasurement = None,
        Continue = None
    }

    /// <summary>
    /// State of the device manager.
    /// </summary>
    public enum enmDeviceManagerState
    {
        Unknown,
        Idle,
        SearchingDevices,
        DisconnectingDevices,
        CancelingSearchDevices,
        Connecting,
        DeviceConnected,
        DeviceError,
        MeasurementDeviceSelected,
        Refreshing,
        Sampling,
        // further names the device dialogs give the states the device manager sets
        Searching = SearchingDevices,
        ScanningForMeasurementDevices = SearchingDevices,
        Disconnecting = DisconnectingDevices,
        Measuring = Sampling
    }

    /// <summary>
    /// State of the value of a device while it waits for a stable value.
    /// </summary>
    public enum enmStableValueState
    {
        Unknown,
        NoValue,
        WaitingForStableValue,
        StableValue,
        ScatterLimitExceeded,
        // further names the swap-reference dialog and the measurement processor give it
        Stable = StableValue,
        ValueOK = StableValue
    }

    /// <summary>
    /// Direction in which a device lies on a figure.
    /// </summary>
    public enum enmFigureVectorDirection
    {
        NeitherXZnorYZ,
        XY,
        PosX,
        NegX,
        PosY,
        NegY,
        XZ_Bottom2Top,
        XZ_Top2Bottom,
        YZ_Left2Right,
        YZ_Right2Left
    }

    /// <summary>
    /// Direction of measurement of a device.
    /// </summary>
    public enum enmDirection : byte
    {
        None,
        Undefined,
        PosX,
        PosZ,
        Pos,
        Neg,
        IncreasingClockwise,
        Clockwise,
        Right,
        Cw,
        Ccw,
        PosY,
        PosDiagonal,
        Forwards,
        atTarget,
        Backwards,
        NegX,
        LeftToRight,
        BackToFront,
        RightToLeft,
        Forward,
        LeftRight,
        UpDown,
        Longitudinal,
        Transversal,
        FromLeftToRight,
        FromFrontToBack,
        Positive,
        Negative,
        X,
        Y,
        XYZ,
        Station,
        Direction1,
        Direction2,
        CrossDirection,
        Diagonal,
        PosDirection,
        Diagonal1,
        NEGATIVE_X_POSITIVE_YP,
        Motorik,
        Diameter,
        Z
    }

    /// <summary>
    /// Function of the main button of the reversal measurement window.
    /// </summary>
    public enum enmButtonFunction
    {
        Unknown,
        Measure,
        NextStep,
        PreviousStep,
        RepeatStep,
        Confirm,
        Cancel,
        LastOffset,
        MoreMeasurements
    }

    /// <summary>
    /// Sign with which the laser values are taken.
    /// </summary>
    public enum enmSign
    {
        Forward,
        Minus
    }
}
