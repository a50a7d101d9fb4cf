/*
 * Declares the shared value sets for the measurement code as plain enums, several of them stored
 * in a byte. Many enums give extra names to an existing member. Such a name holds the same number,
 * so parsing, comparing or switching on either name gives the same value. Explicit numbers after
 * those extra names start the implicit count again, so later members don't take values already in
 * use. No enum is declared with Flags. The assessment methods also carry a text key on each name.
 */
namespace Calsaria.Mts.Measurement
{
    // enums of the measurement that the figures, lines, assessments and layouts share;
    // the members are the ones the code names, unknown/none first so a missing value reads as unknown

    public enum enmAssessmentMethod
    {
        /// <summary>
        /// None is 0 and so is default(enmAssessmentMethod); Undefined is 1, so a field that is
        /// never set reads as None, not as Undefined.
        /// </summary>
        [LocalizedDescription("txt_none")]
        None,
        [LocalizedDescription("txt_unknown")]
        Undefined,
        /// <summary>
        /// Absolute is 2; Absolut, AbsolutCalculation and AbsoluteAssessment below also equal 2, so
        /// Enum.Parse of any of those four names gives a value that compares equal to Absolute.
        /// </summary>
        [LocalizedDescription("txt_absolut")]
        Absolute,
        [LocalizedDescription("txt_iso_1101")]
        ISO1101,
        [LocalizedDescription("txt_end_points")]
        Endpoint,
        [LocalizedDescription("txt_linear_regression")]
        LinearRegression,
        [LocalizedDescription("txt_averaged")]
        Averaged,
        [LocalizedDescription("txt_manual_fit")]
        Manual,
        [LocalizedDescription("txt_vector")]
        Vector,
        [LocalizedDescription("txt_chebychev_plus_angularity")]
        ChebychevPlusAngularity,
        [LocalizedDescription("txt_minimum_zone")]
        MinimumZone,
        [LocalizedDescription("txt_smallest_circumscribed_envelope")]
        SmallestCircumscribedEnvelope,
        [LocalizedDescription("txt_least_squares_fitting")]
        LeastSquaresFitting,
        [LocalizedDescription("txt_ring_segment_max_15")]
        RingSegmentMax_15,
        [LocalizedDescription("txt_least_circumscribed_circle")]
        LeastCircumscribedCircle,
        [LocalizedDescription("txt_minimum_zone_circle")]
        MinimumZoneCircle,
        [LocalizedDescription("txt_least_squares")]
        LeastSquares,
        [LocalizedDescription("txt_figure_to_plane")]
        FigureToPlane,

        // further names the code gives the same methods; the description stands on each name
        // because the member looked up is the one ToString() gives
        [LocalizedDescription("txt_absolut")]
        Absolut = Absolute,
        [LocalizedDescription("txt_absolut")]
        AbsolutCalculation = Absolute,
        [LocalizedDescription("txt_absolut")]
        AbsoluteAssessment = Absolute,
        [LocalizedDescription("txt_iso_1101")]
        Iso1101 = ISO1101,
        [LocalizedDescription("txt_iso_1101")]
        Isosetting1101 = ISO1101,
        /// <summary>
        /// EndPoint, EndPoints, Endpoints, EndPointsLine and EndPointsAssessment all equal Endpoint
        /// (4), so a switch can't hold case labels for two of them: C# rejects duplicate case
        /// values.
        /// </summary>
        [LocalizedDescription("txt_end_points")]
        EndPoint = Endpoint,
        [LocalizedDescription("txt_end_points")]
        EndPoints = Endpoint,
        [LocalizedDescription("txt_end_points")]
        Endpoints = Endpoint,
        [LocalizedDescription("txt_end_points")]
        EndPointsLine = Endpoint,
        [LocalizedDescription("txt_end_points")]
        EndPointsAssessment = Endpoint,
        /// <summary>
        /// Regression equals LinearRegression (5), and its key matches LinearRegression's, so both
        /// names give the same text.
        /// </summary>
        [LocalizedDescription("txt_linear_regression")]
        Regression = LinearRegression
    }

    /// <summary>
    /// Byte-backed with values 0 to 9 in declaration order; default is undefined (0), and
    /// calsariaLEVEL (9) and calsariaLEVELFrame (2) are separate values.
    /// </summary>
    public enum enmMeasurementBaseType : byte
    {
        undefined,
        Shoulder,
        calsariaLEVELFrame,
        Calsaria2D,
        Calsaria,
        BlueLEVEL,
        Flex_70_270,
        Flex_50_300,
        ScrewOnBase,
        calsariaLEVEL
    }

    /// <summary>
    /// Unknown is 0 and NONE is 1, so the default value is Unknown and an explicit NONE can be told
    /// apart from an unset field.
    /// </summary>
    public enum enmAxisMeasurementMode : byte
    {
        Unknown,
        NONE,
        MultiAxis,
        SingleAxis,
        Single,
        Dual,
        Simultaneous
    }

    /// <summary>
    /// Holds 71 members numbered 0 to 70 by position. Adding a name at the end leaves every value
    /// as it is, but inserting one earlier shifts every later number, which matters wherever a line
    /// type is kept as its number.
    /// </summary>
    public enum enmLineType : byte
    {
        Unknown,
        ReferenceLine,
        SecondReferenceLine,
        SecondLine,
        SecondTransversalLine,
        CircleLine,
        DirtyLine,
        SecondCircleLine,
        TwistLine,
        SecondTwistLine,
        GridLine,
        YawLine,
        SecondYawLine,
        MultiAxisStepLine,
        SecondMultiAxisLine,
        /// <summary>
        /// Line here is 15, whereas enmFigureType.Line is 26 and enmBaseFigures.Line is 17, so a
        /// line type can't be cast to those enums by its number.
        /// </summary>
        Line,
        WobbleLine,
        ConnectionLine,
        SecondLongitudinalLine,
        PitchLine,
        RollLine,
        SecondPitchLine,
        SecondRollLine,
        RotaryPlateLine,
        DrawingLine,
        SpindleLine,
        SecondGridLine,
        LongitudinalLine,
        TransversalLine,
        Gap_Line,
        Flush_Line,
        Gap_Other_Line,
        Flush_Other_Line,
        TmpAbsoluteLine,
        Shape,
        Test,
        ThirdLine,
        ThreeAxisStepLine,
        Up,
        Down,
        AssessmentOnly,
        Pitch,
        Roll,
        L1,
        L2,
        Start_End,
        Circumference,
        LeftBoundLine,
        LeftBoundLine2,
        RightBoundLine,
        RightBoundLine2,
        TopBoundLine,
        TopBoundLine2,
        BottomBoundLine,
        BottomBoundLine2,
        FirstLine,
        FirstLine2,
        SecondLine2,
        FirstPairSecondLine,
        FirstPairSecondLine2,
        SecondPairSecondLine,
        SecondPairSecondLine2,
        FirstPairLine,
        FirstPairLine2,
        SecondPairLine,
        SecondPairLine2,
        FrictionSurfaceRoll,
        Yaw,
        Check,
        ConnectingLine,
        eDistanceOfTwoPointsWithDimension
    }

    /// <summary>
    /// None is 0 and the eight corner positions take 1 to 8 in the order listed, not grouped by
    /// front and behind.
    /// </summary>
    public enum enmScalaPosition : byte
    {
        None,
        FrontLeftBottom,
        FrontRightBottom,
        FrontLeftTop,
        BehindRightBottom,
        BehindRightTop,
        FrontRightTop,
        BehindLeftBottom,
        BehindLeftTop
    }

    /// <summary>
    /// Byte-backed; the highest value, Adapter, is 118, so there is room up to 255 before the type
    /// overflows.
    /// </summary>
    public enum enmFigureType : byte
    {
        Unknown,
        None,
        MeasuringBeam,
        MeasuringBeamWithFixedSupportPoints,
        Squareness,
        AngleCalsariaSCS,
        AngleCalsariaSCSWithTwist,
        RoundPoleDiameter,
        SquarePoleDiameter,
        ComplexFigure,
        Circle,
        CircleWithTwist,
        Wobble,
        Grid,
        AngleCalsariaSCSLines,
        Spindle,
        PitchAndRoll,
        LineWithTwist,
        CircleWithExcessBothSides,
        CircleWithTwistWheel,
        CircleWithTwistWheelLift,
        CircleWithSquareness,
        CircleWithTwistWheelAngle,
        GenericFigure,
        GridUnionJack,
        GuideWay,
        Line,
        LineWithTwist2d,
        RotaryPlate,
        WorkPlate,
        Segment,
        Space,
        FastRoundStandardDeviation_NoNestV2,
        DirectionL2L1,
        DirectionFsupportF1,
        DirectionFsupportF2,
        StraightnessRelative,
        DirectionSelector,
        FsupportF1F2,
        LeantechRound,
        Straightness,
        DrillingTemplate,
        MillingTemplate,
        GetDiameterFS1,
        GetDiameterFS2,
        TorqueWrench,
        AngularMeasurement,
        SweepCalculatorHelpFigure,
        Sweep,
        Flatness,
        /// <summary>
        /// Flatness is 49, so kMeasureObject continues at 50; from here the k-values jump (56, 61,
        /// 62, 64, 70), and the numbers in between have no name.
        /// </summary>
        kMeasureObject = 50,
        kRotaryPlateGraph = 56,
        kNormalAngle = 61,
        kNormalAngleWithTiwst = 62,
        kLevelling = 64,
        kMeasuringBeamWithTiwst = 70,
        // the figure selector's names of the figure types above
        kLine = Line,
        kLineWithTwist = LineWithTwist,
        kLineWithTwist2D = LineWithTwist2d,
        kCircle = Circle,
        kCircleWithTwist = CircleWithTwist,
        kCalsariaGrid = Grid,
        kUJack = GridUnionJack,
        kGuideWay = GuideWay,
        kSquareness = Squareness,
        kPitchAndRoll = PitchAndRoll,
        kWorkPlateGraph = WorkPlate,
        kRotaryPlateTest = RotaryPlate,
        kWobble = Wobble,
        kComplexFigure = ComplexFigure,
        kMeasuringBeam = MeasuringBeam,
        /// <summary>
        /// The explicit 71 matters because an implicit member after kMeasuringBeam (2) would be 3,
        /// the value of MeasuringBeamWithFixedSupportPoints.
        /// </summary>
        Cylinder = 71,
        Hemisphere,
        Angle,
        ReferenceSystem,
        LineWithTwistAndTail,
        Star,
        ContourMeasurement,
        Bearing_Diameter,
        Bearing_ReferenceValue,
        LMS,
        Ring,
        /// <summary>
        /// CYLINDER and Cylinder differ only in case and both equal 71, so a case-insensitive
        /// Enum.Parse of either spelling gives 71.
        /// </summary>
        CYLINDER = Cylinder,
        /// <summary>
        /// CONE is set to 83 because an implicit value after the CYLINDER name would be 72, the
        /// value of Hemisphere; 82 has no name.
        /// </summary>
        CONE = 83,
        ELLIPSE,
        MultiAxisMeasurementProof,
        SimpleLevelProof,
        AngularMeasurementProof,
        AngularMeasurementModifierX,
        StraightnessMeasurementProof,
        pnt,
        TranslationHorizonatal,
        WobbleHolder,
        Contour,
        Bore,
        Shaft,
        FlatCircle,
        WobbleDefinition,
        Concentricity,
        MultiCircularPitch,
        CircularPitch,
        Profile,
        MagicLine,
        Surface,
        Wobble30,
        SplineY2ZLine,
        Hole,
        Comparison,
        Slope,
        Ditch,
        SurfaceProfilePolyline,
        ReferenceGeometricElement,
        Rule,
        SurfaceDiagonal,
        Curve,
        FigureGroup,
        Gerade,
        Polygon,
        /// <summary>
        /// Counting on from CONE at 83, Adapter is 118.
        /// </summary>
        Adapter
    }

    /// <summary>
    /// Byte-backed; Unknown is 0 and Journal is 19, and the later explicit numbers leave 20, 26,
    /// 28, 29 and 38 without a name.
    /// </summary>
    public enum enmAssessmentType : byte
    {
        Unknown,
        AlignmentHelp,
        ClosingError,
        Coplanarity,
        CorrectionIndex,
        Flatness,
        FlatnessQuality,
        ObjectInclination,
        Parallelism,
        Pitch,
        Roll,
        SelectedLineStraightness,
        Squareness,
        Straightness,
        VerticalDeflection,
        Yaw,
        HighestPoint,
        LowestPoint,
        Quality,
        Journal,
        /// <summary>
        /// FlatnesQuality, like Flatness_Quality further down, equals FlatnessQuality (6), so three
        /// names share 6.
        /// </summary>
        FlatnesQuality = FlatnessQuality,
        /// <summary>
        /// The explicit 21 restarts the count after the alias; left implicit, this member would be
        /// 7 and collide with ObjectInclination.
        /// </summary>
        HeightDifferenceSupportPoints = 21,
        RelativeDeviationLength,
        ParallelismOfLines,
        FlatnessFit,
        CoplanarityAssessment,
        Corrective = CorrectionIndex,
        /// <summary>
        /// RelativeDeviationAngle is 27 because the alias above it would otherwise make it 5, the
        /// value of Flatness.
        /// </summary>
        RelativeDeviationAngle = 27,
        Highest = HighestPoint,
        Lowest = LowestPoint,
        /// <summary>
        /// Inclination is 30, which keeps it clear of HighestPoint (16) and LowestPoint (17), the
        /// values that Highest and Lowest share.
        /// </summary>
        Inclination = 30,
        TCP_TransformationMode,
        FigureDeviation,
        FigureInclination,
        AngleDeviation,
        FigureAngle,
        Circularity,
        Angular,
        Flatness_Quality = FlatnessQuality,
        /// <summary>
        /// HighestLowestPoint is 39, and the count goes on to NormalDeviationSingleRegion at 42.
        /// </summary>
        HighestLowestPoint = 39,
        MinMaxLowestPoint,
        MaximumInclination,
        NormalDeviationSingleRegion
    }

    /// <summary>
    /// Int-backed and numbered by position, from Unknown 0 to SelectedLine 13; None (1) and
    /// Undefined (2) are separate values.
    /// </summary>
    public enum enmAssessmentMode
    {
        Unknown,
        None,
        Undefined,
        Line,
        Surface,
        Twist,
        OnlyLines,
        Standard,
        MaterialSimulationCondition,
        Nominal2D,
        NominalGeometricalReference2D,
        Lines,
        WorkpieceMode,
        SelectedLine
    }

    /// <summary>
    /// Numbered by position from Unknown 0 to Diagonal3D 23; the names of the result menu only
    /// reuse these values.
    /// </summary>
    public enum enmViewMode3D
    {
        Unknown,
        None,
        Undefined,
        Wobble2D,
        WobbleRolledOut,
        PitchAndRollBlocks,
        PitchAndRollLollipops,
        PitchAndRollLineWithTwist,
        Wobble3D,
        PitchAndRollGeoApprox,
        CircleRolledOut,
        RotatingAxisAbsolute,
        RotatingAxisAlignSpindle,
        RotatingAxisAlignTable,
        WobbleDetail3D,
        WobbleDeviationCenter3D,
        Standard,
        LineAssessment,
        SurfaceAssessmentAnsi1,
        SurfaceAssessmenIso,
        Top,
        Diagonal3DRolledOutCompare,
        Diagonal3DRolledOut,
        Diagonal3D,
        // the result menu's names of the pitch and roll views
        GeometricalApproximation = PitchAndRollGeoApprox,
        Lollipop = PitchAndRollLollipops,
        Graphic_LineTwist = PitchAndRollLineWithTwist,
        Schematic = PitchAndRollBlocks,
        LineTwist = PitchAndRollLineWithTwist,
        Lollipops = PitchAndRollLollipops,
        Blocks = PitchAndRollBlocks
    }

    /// <summary>
    /// None is 0 and AddAssessment is 7; NONE also equals 0, so a case-insensitive parse of "none"
    /// gives 0 whichever name matches.
    /// </summary>
    public enum enmRubberBandAction
    {
        None,
        MergeFigures,
        Assessment,
        MeasurementLink,
        MoveFigure,
        EnableDisableSteps,
        CreateFigure,
        AddAssessment,
        // the process window's name of no action
        NONE = None
    }

    /// <summary>
    /// Default is 2, not the default value; default(enmReferenceLinePosition) is Unknown (0).
    /// </summary>
    public enum enmReferenceLinePosition : byte
    {
        Unknown,
        Front,
        Default,
        Behind,
        Left,
        Right,
        Top,
        Bottom,
        XToYPlainTop,
        XToYPlainBottom,
        XToYPlainLeft,
        XToYPlainRight
    }

    /// <summary>
    /// Values are the declaration positions 0 to 12, so XProps (0) is the default and
    /// BEFORE_EQUIPMENT (12) is the highest.
    /// </summary>
    public enum enmPropertyCtgOrder
    {
        XProps,
        MeasuringSurfaceF2,
        ZProps,
        YProps,
        MeasuringSurfaceF1,
        Figure,
        DiagonalProps,
        DefMeasurementFigure,
        YawProps,
        DefMeasurementChildFigures,
        First,
        ctgContent,
        BEFORE_EQUIPMENT,
        // further names of the content category (an order above 13 would make no category text)
        Content = ctgContent,
        content = ctgContent
    }

    /// <summary>
    /// default(enmPropertyVisibility) is Unknown (0), which is neither Always (1) nor Never (2).
    /// </summary>
    public enum enmPropertyVisibility
    {
        Unknown,
        Always,
        Never
    }

    /// <summary>
    /// Angle is 0 and so the default; the others follow as 1 to 4.
    /// </summary>
    public enum enmAngleType
    {
        Angle,
        MeasuredAngle,
        ReferenceAngle,
        WithoutReferenceCircuits,
        OnlyReferenceCircuits
    }

    /// <summary>
    /// Byte-backed; JigTriangleRefLeft is set to 3, so 1 and 2 have no name, and the count runs on
    /// to JigAngularDevice at 8.
    /// </summary>
    public enum enmJigType : byte
    {
        Unknown,
        JigTriangleRefLeft = 3,
        JigTriangleRefCenter,
        JigTriangleRefRight,
        Table,
        MeasuringBeam,
        JigAngularDevice,
        // the drawing's and the validator's names of no jig, which the figures set as Unknown
        None = Unknown,
        NONE = Unknown
    }

    /// <summary>
    /// Byte-backed, with Unknown 0 and the seven guideway layouts numbered 1 to 7 in the order
    /// listed.
    /// </summary>
    public enum enmGuideWayType : byte
    {
        Unknown,
        FlatFlatH,
        FlatNotchH,
        FlatFlatSideBySideV,
        FlatSingleH,
        NotchSingleH,
        FlatFlatOneAboveTheOtherV,
        FlatFlatOppositeV
    }

    /// <summary>
    /// DIN876_1979 is 0 and so default(enmFlatnessStandard); a field that is never assigned reads
    /// as that norm, not as none.
    /// </summary>
    public enum enmFlatnessStandard
    {
        // the norms as the main menu stores them
        DIN876_1979,
        GB_T22380_2008,
        JISB7513_1992,
        ISO_8512_1_1990,
        ASME_B89_3_7_2013,
        GGG_P4_63,
        NotValid,
        MinimumZone,
        LeastSquares,
        MultipointSplineCurvedArc,
        MultipointSplineCurvedArcCNC,
        // no norm chosen
        none = 255,

        // further names of the same norms: the result menu, the grading and the assessment list
        DIN876 = DIN876_1979,
        DIN_876 = DIN876_1979,
        DIN_ISO = DIN876_1979,
        BS817 = GB_T22380_2008,
        BS_817 = GB_T22380_2008,
        JISB7513 = JISB7513_1992,
        JIS = JISB7513_1992,
        ISO8512 = ISO_8512_1_1990,
        ISO_8512 = ISO_8512_1_1990,
        ISO = ISO_8512_1_1990,
        ASMEB89 = ASME_B89_3_7_2013,
        ASME_B89_3_7 = ASME_B89_3_7_2013,
        ASME = ASME_B89_3_7_2013,
        /// <summary>
        /// NotSet equals none (255), so comparing with either name tests for the no-norm case.
        /// </summary>
        NotSet = none
    }

    /// <summary>
    /// With a single member, MovingPiece is 0 and is also the default value.
    /// </summary>
    public enum enmMovingToolOrPiece
    {
        MovingPiece
    }

    /// <summary>
    /// Byte-backed; NONE is 0 and FreePlacement is 12.
    /// </summary>
    public enum enmWayOfMeasurement : byte
    {
        NONE,
        TerminalInput,
        WithoutReference,
        WithReference,
        Measure,
        WithBlueLevelReference,
        WithoutBlueLevelReference,
        ByHand,
        Polynomial,
        PlaneError,
        MEASURE_WITH_SQUARE,
        /// <summary>
        /// A C# name can't begin with a digit, so this member is written _360; it is 11, and
        /// ToString gives "_360".
        /// </summary>
        _360,
        FreePlacement
    }

    public enum enmColorSchemaType
    {
        Unknown,
        None,
        BlackAndWhite,
        ColorSchema1,
        ColorSchema2,
        NoColors,
        LightMode,
        Default,
        Calsaria,
        TrueColor,
        Green,
        Grayscale
    }

    /// <summary>
    /// The axes are not in X, Y, Z order: Y is 1, Z is 2 and X is 3, so an axis index of 0, 1 or 2
    /// can't be cast straight to this type.
    /// </summary>
    public enum enmMaxDeviationDirection
    {
        Unknown,
        Y,
        Z,
        X,
        SpecifiedDistance
    }

    /// <summary>
    /// Byte-backed; Nothing (7) is a separate value from None (0), so a test against None doesn't
    /// catch Nothing.
    /// </summary>
    public enum enmUserAction : byte
    {
        None,
        MeasureL1ToL2,
        PlaceAngleOnItsHeightSideAndMeasureL2ToL1,
        MeasureF1,
        MeasureF2,
        MeasureSupportF2,
        MeasureSupportF1,
        Nothing,
        RotateDevice,
        ConfirmUncompleteMeasurement,
        PerformReversalMeasurement,
        MeasureReferenceSurface,
        SetMeasuringBeamOnReference,
        RotateMeasuringBeam,
        DisplayInfo,
        Move_Support_And_Measure,
        Move_Support_And_Measure_2,
        MoveEquipmentToL1AndMeasure,
        MoveEquipmentToL2AndMeasure,
        // further names the processing window gives the actions the figures set
        NoUserAction = None,
        CompleteFigureOrContinue = ConfirmUncompleteMeasurement,
        MakeReversalMeasurement = PerformReversalMeasurement,
        MoveSupportToF1AndMeasure = MeasureSupportF1,
        MoveSupportToF2AndMeasure = MeasureSupportF2,
        MoveEquipmentFromL1ToL2AndMeasure = MeasureL1ToL2,
        /// <summary>
        /// MoveEquipmentFromL2ToL1AndMeasure is 2, while MoveEquipmentToL1AndMeasure is 17; the two
        /// names are close but the values are different.
        /// </summary>
        MoveEquipmentFromL2ToL1AndMeasure = PlaceAngleOnItsHeightSideAndMeasureL2ToL1
    }

    /// <summary>
    /// Values are sequential, not bit flags, so combining them gives other members: Minimums |
    /// Maximums is 5 | 6 = 7, which is CircleLines.
    /// </summary>
    public enum enmMeasurementValueVisibility
    {
        None,
        MinMaxDiagonalEndpoints,
        MinimumsAndMaximums,
        MinAndMaxCircleLine,
        All,
        Minimums,
        Maximums,
        CircleLines,
        RadialLines,
        Everywhere,
        Relative,
        Absolute,
        RelativeAndAbsolutedHorizontal,
        RelativeAndAbsolutedVertical,
        AllValues,
        AllValuesWithoutCurvature,
        Levels,
        // the result window's names: all values shown, none shown
        RelativeAndAbsoluted = All,
        Hidden = None
    }

    /// <summary>
    /// Int-backed; the implicit run goes from Unknown 0 to FlatnessMeasurement 111.
    /// </summary>
    public enum enmBaseFigures
    {
        Unknown,
        None,
        Undef,
        SquarenessOuterAngle,
        LineWithTwist,
        ParallelsVerticalOppInner,
        GuidewayVerticalInclOppInner,
        ParallelsVerticalSideBySide,
        GuidewayVerticalSingle,
        GuidewayVerticalInclX,
        Wobble,
        SquarenessInnerAngle,
        GuidewayVerticalInclY,
        GuidewayHorizontalSingle,
        GuidewayHorizontal,
        GuidewayVerticalOneAboveOther,
        SquarenessCalsariaScsAngle,
        Line,
        WorkPlate,
        CoplanarityTwoCircles,
        CoplanarityTwoGrids,
        CoplanarityThreeGrids,
        CoplanarityFourGrids,
        CoplanarityFiveGrids,
        CoplanaritySixGrids,
        ParallelsTwoLines,
        ParallelsThreeLines,
        ParallelsFourLines,
        ParallelsWithTwistTwoLines,
        ParallelsWithTwistThreeLines,
        ParallelsWithTwistFourLines,
        GridCalsaria,
        GridUnionJack,
        Circle,
        CircleWithTwist,
        CircleWithTwistStar,
        SquarenessOuterAngleWithTwist,
        SquarenessInnerAngleWithTwist,
        SquarenessCalsariaScsAngleWithTwist,
        SpindleToRotaryPlate,
        SpindleToWorkPlate,
        LineWithTwist2d,
        ParallelsWithTwist2dTwoLines,
        ParallelsWithTwist2dThreeLines,
        ParallelsWithTwist2dFourLines,
        MeasuringBeamBessel,
        MeasuringBeamFixedSupportPoints,
        Spindle,
        RotaryPlate,
        PitchAndRoll,
        CoplanarityManualTwoLines,
        ComplexFigure,
        OptionalComponent,
        ParallelogramUW4,
        ParallelogramUW6,
        ParallelogramRotU,
        ParallelogramRotUNoBottomStep,
        CompensateParallelogramRotU,
        ParallelogramSD,
        ParallelogramSDI,
        ParallelogramSDII,
        ParallelogramSDII_nr,
        CompensateParallelogramSDII,
        CompensateParallelogramSDII_nr,
        ParallelogramVW,
        ParallelogramVW_12,
        ParallelogramVW_15,
        Coplanarity2RefCompensation,
        Coplanarity3RefCompensation,
        Coplanarity4RefCompensation,
        Coplanarity5RefCompensation,
        Coplanarity6RefCompensation,
        RoundnessII,
        RoundnessI,
        Triangle,
        Polygon,
        OthogonalityRef,
        CircleSmall,
        LeantechCrownland,
        LeantechCube,
        LeantechPrism,
        LeantechPyramid,
        LeantechRound,
        AssessmentOnly,
        LeantechOctahedron,
        LeantechFiveAxis,
        NormalPlane,
        NormalPlaneOddToLeft,
        NormalPlaneOddToRight,
        NormalPlaneSectionCalculation,
        NormalPlaneSectionCalculationOdd,
        PlanarMeasurement,
        PlanarMeasurementWith3Points,
        PlanarMeasurementOddTo4Line,
        PlanarMeasurementOddTo4LineOddToLeft,
        PlanarMeasurementOddTo4LineOddToRight,
        PlanarMeasurementSectionCalculation,
        CylinderMeasurement,
        HoleCylinder,
        ShaftCylinder,
        GuideCantingGenerated,
        GuideCantingGeneratedWithCenter,
        GuideCantingGeneratedWithCenterAndFixedDistance,
        GuideCantingGeneratedWithCenterAndFixedDistanceWithFlip,
        GuideCantingGeneratedWithCenterAndFixedDistanceToCenter,
        InclinationMeasurement,
        GuideBed,
        GuideBedInclination,
        InclinationMeasurementWiderangeUpTo90,
        GuideBedInclinationWiderangeUpTo90,
        SingleHoleEvaluation,
        FlatnessMeasurement,
        /// <summary>
        /// These four are set by hand to 124, 125, 126 and 134, so 112 to 123, 127 to 133 and 135
        /// have no name.
        /// </summary>
        bfHorizontalGuideWay = 124,
        bfVerticalGuideWay = 125,
        bfTwoVerticalGuideWays = 126,
        bfOppositeHorizontalGuideWays = 134,
        // the figure selector's names of the base figures above
        bfSpindleToWorkPlate = SpindleToWorkPlate,
        bfTwoParallelLines = ParallelsTwoLines,
        bfThreeParallelLines = ParallelsThreeLines,
        bfFourParallelLines = ParallelsFourLines,
        bfTwoParallelLinesWithTwist = ParallelsWithTwistTwoLines,
        bfThreeParallelLinesWithTwist = ParallelsWithTwistThreeLines,
        bfFourParallelLinesWithTwist = ParallelsWithTwistFourLines,
        bfTwoParallelLinesWithTwist2D = ParallelsWithTwist2dTwoLines,
        bfThreeParallelLinesWithTwist2D = ParallelsWithTwist2dThreeLines,
        bfFourParallelLinesWithTwist2D = ParallelsWithTwist2dFourLines,
        bfTwoParallelVerticalLinesOpposedCentralLine = ParallelsVerticalOppInner,
        bfTwoParallelVerticalLinesAlignedCentralLine = ParallelsVerticalSideBySide,
        bfSpindleToRotaryPlate = SpindleToRotaryPlate,
        bfTwoGrids = CoplanarityTwoGrids,
        bfThreeGrids = CoplanarityThreeGrids,
        bfFourGrids = CoplanarityFourGrids,
        bfFiveGrids = CoplanarityFiveGrids,
        bfSixGrids = CoplanaritySixGrids,
        bfConcentricCircles = CoplanarityTwoCircles,
        bfSymetricalHorizontalGuideWays = GuidewayVerticalOneAboveOther,
        /// <summary>
        /// PRISM_FULL is set to 136 because an implicit member after that last alias (15) would be
        /// 16, the value of SquarenessCalsariaScsAngle.
        /// </summary>
        PRISM_FULL = 136,
        PRISM_DOUBLE_L,
        YOKE,
        SURFACE_TABLE,
        PRISM_FULL_ESCALATED,
        Plane_Twoline,
        Straight_Onepoint,
        Euclidian_Threeline,
        Euclidian_Twoline,
        DiameterMeasuringStation,
        Cylinder,
        CylinderOffset,
        CylinderOffsetDiscrete,
        OilHole,
        Countersink,
        Countersink2,
        Countersink3,
        AngleExternal,
        AngularMeasurement,
        TwoPointAngularMeasurement,
        AngularMeasurementDeviceMount,
        Torus,
        Torus2,
        CylinderExtensionMeasurement,
        Concentricity,
        ParallelReference,
        FlatnessRectangle,
        FlatnessRectangleRollPitch,
        FlatnessRectangleRollPitch45,
        FlatnessRectangleRollPitchDiagonal,
        FlatnessRectangleDiagonal,
        FlatnessRectangleDiagonal45,
        Slot,
        Slot1,
        Slot2,
        Slot3,
        Slot4,
        CylinderDiscrete,
        ParallelSlot,
        ParallelSurfaces,
        ParallelSlotTwist,
        IntersectionPoint,
        MultiPCD,
        Crude_GearLongitudeEvaluation,
        Crude_GearProfileEvaluation,
        Free_Contour_Measurement,
        Free_Roughness_Measurement,
        Crude_Roughness_Measurement,
        FigureLineWithRotationAndWidth,
        Cylinder5Axis,
        Profile_AboveBelow,
        Profile_LeftRight,
        Slope_AboveBelow,
        Slope_LeftRight,
        Ellipse,
        Taper,
        BoreSquare_Depth,
        BoreSquare_Surface,
        BoreSquare_Middle,
        BoreSquare_End,
        BoreSquare_Inner,
        BoreSquare_DepthDistance,
        BoreSquare_Ellipse,
        ShaftAndBores,
        Sweep,
        TestProtocolLine,
        CustomLine,
        GeometricApproxLine,
        LineProfileLine,
        LinearElementBetweenTwoPoints,
        LinearElementBetweenTwoPtsParFit,
        LinearElementBetweenThreePts,
        TrackFineAlignment,
        EllipticArcLollipopLine,
        HorizontalRuleOnCurve,
        VerticalRuleOnCurve,
        PitchLine,
        RollLine,
        YawLine,
        CircleArc,
        EllipticArc,
        ConnectingLineCurvature,
        CircleHalfMeasurement,
        Profile,
        CircleFixedCenter,
        /// <summary>
        /// Counting on from PRISM_FULL at 136, FixedCenter is 221.
        /// </summary>
        FixedCenter,
        // the template filter's names of the base figures above
        LineWithTwist2D = LineWithTwist2d,
        ParallelsWithTwistTwoLines2D = ParallelsWithTwist2dTwoLines,
        ParallelsWithTwistThreeLines2D = ParallelsWithTwist2dThreeLines,
        ParallelsWithTwistFourLines2D = ParallelsWithTwist2dFourLines,
        MeasurementBeam = MeasuringBeamBessel,
        MeasurementBeamFixedSupportPoints = MeasuringBeamFixedSupportPoints,
        ParallelsVerSideBySide = ParallelsVerticalSideBySide,
        ParallelsVerInclInnerVertical = ParallelsVerticalOppInner,
        Grid = GridCalsaria,
        GuidewayHorSingle = GuidewayHorizontalSingle,
        GuidewayVerSingle = GuidewayVerticalSingle,
        GuidewayVerInclX = GuidewayVerticalInclX,
        GuidewayVerInclOppInner = GuidewayVerticalInclOppInner,
        GuidewayVerOneAboveOther = GuidewayVerticalOneAboveOther,
        ComplexFigures = ComplexFigure
    }

    /// <summary>
    /// ContinueMeasurement is 0 and so the default; Continue is a separate value, 4.
    /// </summary>
    public enum enmIncompleteMeasurementAction
    {
        ContinueMeasurement,
        ConfirmMeasurement,
        ConfirmUncompletedMeasurement,
        CancelMeasurement,
        Continue,
        // the processing window's names of the preview's answers
        CancelAll = CancelMeasurement,
        ContinueAtPreviousLocation = ContinueMeasurement
    }

    /// <summary>
    /// Values are the declaration positions, from Unknown 0 to Created 10, so comparing states with
    /// &lt; or &gt; compares those positions, for example Created (10) is greater than Completed
    /// (7).
    /// </summary>
    public enum enmMeasurementState
    {
        Unknown,
        Importing,
        Started,
        StepMeasuring,
        StepMeasured,
        StepCommited,
        StepReadyForMeasuring,
        Completed,
        MovingReference2D,
        MeasurementStarted,
        Created,
        // further names the processing window gives the states the processor sets
        Starting = MeasurementStarted,
        Measuring_Started = Started,
        Ready_for_Measurement = StepReadyForMeasuring,
        MeasureStep = StepReadyForMeasuring,
        DetectedFigure = StepReadyForMeasuring,
        Waiting_VerifyDeviceReferencesConfirmation = StepMeasured,
        ConfirmStep = StepMeasured,
        CommitStep = StepMeasured,
        Measuring = StepMeasured,
        Figure_Completed = StepCommited,
        Measurement_Completed = Completed
    }

    /// <summary>
    /// Byte-backed, numbered 0 to 4, with None as the default.
    /// </summary>
    public enum enmRotateDevice : byte
    {
        None,
        AgainstMeasurementDirection,
        MeasurementDirection,
        ChangeDeviceDirection,
        AsBefore
    }
    /// <summary>
    /// Holds None (0), which is the default, and LongTranLongTran (1).
    /// </summary>
    public enum enmLineMeasurementSequence
    {
        None,
        LongTranLongTran
    }
}
