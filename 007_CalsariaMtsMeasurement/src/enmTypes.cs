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
        counterClockwise = 1
    }

    /// <summary>
    /// The enum is short-backed to match the XmlConvert.ToInt16 cast in the reader. A missing
    /// rotation_angle_fixed element yields 0, which has no named member here.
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
        NinetyDegree = 90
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
        oneSymmetryRadial = 2
    }

    /// <summary>
    /// Stored as a byte in the twist_symmetrie element. Members are cast from the raw number, so
    /// values must not shift.
    /// </summary>
    public enum enmTwistSymmetry : byte
    {
        bullSymmetry = 0,
        doubleSymmetry = 1,
        oneSymmetry = 2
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
        followZTarget = 4
    }

    /// <summary>
    /// X- or Y-Axis
    /// </summary>
    public enum enmAxis : byte
    { 
        X = 0,
        Y = 1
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
    }

    /// <summary>
    /// A missing change_of_location element reads as 0, which is neverChange.
    /// </summary>
    public enum enmAngleCalsariaSCSChangeOfLocation : byte
    { 
        neverChange = 0,
        alwaysChange = 1
    }
}
