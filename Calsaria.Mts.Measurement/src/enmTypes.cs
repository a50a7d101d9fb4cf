using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Xml.Linq;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
    /// possible rotation directions
    /// </summary>
    public enum enmRotationDirection : byte
    {
        /// <summary>
        /// The enum is byte-backed because stored values are read with XmlConvert.ToByte and cast.
        /// Keep the numbers stable so saved files keep their meaning.
        /// </summary>
        clockwise = 0,
        counterClockwise = 1,
        Clockwise = 0,
        Counterclockwise = 1,
        Anticlockwise = 1
    }

    /// <summary>
    /// The enum is short-backed to match the XmlConvert.ToInt16 cast in the reader. A missing
    /// rotation_angle_fixed element yields 0, which is None (Angle0).
    /// </summary>
    public enum enmRotationAngle : short 
    {
        // 1 Grad
        OneDegree = 1,

        // 15 Grad
        FifteenDegree = 15,
        // 30 Grad
        ThirtyDegree = 30,
        // 45 Grad
        FourtyFiveDegree = 45,
        // 60 Grad
        SixtyDegree = 60,
        // 90 Grad
        NinetyDegree = 90,
        // fixed rotation of a figure in degrees, also named by the quarter turns
        None = 0,
        Angle0 = 0,
        Angle90 = 90,
        Angle180 = 180,
        Angle270 = 270,
        R90 = 90,
        R180 = 180,
        R270 = 270
    }

	/// <summary>
    /// different point orders 
    /// </summary>
    public enum enmPointOrder : byte
    {
        /// <summary>
        /// one line after the other and each line in the same direction
        /// </summary>
        forward = 0,
        /// <summary>
        /// one line after the other and with a alternating direction
        /// </summary>
        swinging = 1
    }

    /// <summary>
    /// Stored as a byte in the twist_symmetrie_radial element. Renumbering would change how
    /// existing files are read.
    /// </summary>
    public enum enmTwistSymmetryRadial : byte
    { 
        bullSymmetryRadial = 0,
        doubleSymmetryRadial = 1,
        oneSymmetryRadial = 2,
        Center = 3,
        Asymmetric = 4
    }

    /// <summary>
    /// Stored as a byte in the twist_symmetrie element. Members are cast from the raw number, so
    /// values must not shift.
    /// </summary>
    public enum enmTwistSymmetry : byte
    {
        bullSymmetry = 0,
        doubleSymmetry = 1,
        oneSymmetry = 2,
        Left = 3,
        Center = 4,
        Right = 5
    }

	/// <summary>
	/// Measurement direction
	/// </summary>
    public enum enmMeasurementDirection : byte
    {
        /// <summary>
        /// A missing inclination_direction_z element defaults to 1, which is againstIncline.
        /// </summary>
        withIncline = 0,
        againstIncline = 1,
        onlyLeft = 2,
        onlyRight = 3,
        followZTarget = 4,
        // directions the measurement code names; numbered after the members above so those keep their
        // values; an unset direction (0) reads as Unknown and None
        PosX = 5,
        NegX = 6,
        PosY = 7,
        NegY = 8,
        PosZ = 9,
        NegZ = 10,
        PosDiagonal = 11,
        NegDiagonal = 12,
        Circular = 13,
        Radial = 14,
        Unknown = 0,
        None = 0,
        Longitudinal = 17,
        Transversal = 18,
        LinkX = 19,
        LinkY = 20,
        LinkZ = 21,
        LinkD = 22,
        MultiDirection = 23,
        PosXYZ = 24,
        NegXYZ = 25,
        PosDiagonalXYZ = 26,
        Center = 27,
        Hypothenuse = 28,
        Undefined = 29,
        Unkown = Unknown,
        Height = 31,
        Horizontal = 32,
        WeatherStation = 33,
        Vertical = 34,
        Slope = 35,
        Yaw = 36,
        AutoCollimation = 37,
        Left = 38,
        FromStart = 39,
        Below = 40,
        Right = 41,
        Middle = 42,
        // the axis names compare with Abs() and Inv(), so they are the signed directions
        X = PosX,
        Y = PosY,
        D = PosDiagonal,
        Z = PosZ,
        X_inv = NegX,
        Y_inv = NegY,
        Z_inv = NegZ,
        StaticX = 50,
        DynamicX = 51,
        StaticY = 52,
        DynamicY = 53,
        StaticZ = 54,
        DynamicZ = 55,
        Diagonal = 56,
        DiagonalNegative = 57,
        NegativXDirection = 58,
        PositivYDirection = 59,
        NegativZDirection = 60,
        ZDirectionParallelToX = 61,
        Roll = 62,
        eYPlus = 63,
        BXYInverted = 64,
        BYXInverted = 65,
        BZXInverted = 66,
        Null = 67,
        Resulting = 68,
        Diagonal1 = 69,
        Diagonal2 = 70,
    }

    /// <summary>
    /// X- or Y-Axis
    /// </summary>
    public enum enmAxis : byte
    { 
        X = 0,
        Y = 1,
        Z = 2
    }

    /// <summary>
    /// Stored as a byte in coordinate_plain. Any byte outside 0 to 3 is still cast without a check.
    /// </summary>
    public enum enmCoordinatePlain : byte
    { 
        XY = 0,
        XZ = 1,
        YZ = 2,
        XD = 3,
        ZXMinus1 = 4,
        Absolute = 5
    }

    /// <summary>
    /// A missing change_of_location element reads as 0, which is neverChange.
    /// </summary>
    public enum enmAngleCalsariaSCSChangeOfLocation : byte
    { 
        neverChange = 0,
        alwaysChange = 1,
        // one measuring position never changes the location, two always do
        AngleSCS_1_MeasuringPosition = 0,
        AngleSCS_2_MeasuringPositions = 1,
        Angle_2_MeasuringPositions = 1
    }
}
