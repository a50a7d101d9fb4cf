/*
 * Exposes the figure's per-axis settings (rotary plate, X, Y, Z, diagonal, yaw), its object
 * geometry and its links to parent, devices and lines as properties of the partial CFigure class.
 * The attributes tell a property grid how to order, group, show and edit each one. Most properties
 * only wrap a backing field. The device properties instead read from and write into the shared
 * lstFigureDevices list, keyed by a link direction and a second direction. The Y, Z and diagonal
 * step setters trigger a diagonal recalculation. The FirstLine and LastLine helpers search
 * lstLines, and the Y, Z and diagonal device properties use them to choose the direction they pass
 * to the device list.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Drawing.Design;
using System.Linq;
using Calsaria;
using Calsaria.Mts.Database;
using System.ComponentModel;
using System.ComponentModel.Design;
using Calsaria.Mts.Devices;
using Microsoft.SqlServer.Server;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
        #region Public Properties

        #region Rotary Plate

        /// <summary>
        /// PropertyOrder numbers restart in each region, because ordering applies inside the
        /// category given by LocalizedCategory. Across the device properties, the boolean passed to
        /// Add separates the two kinds of device: every MeasurementDevice setter passes true and
        /// every ReferenceDevice setter passes false.
        /// </summary>
        [PropertyOrder(12)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_rotary_plate", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        [Image("")]
        public virtual CMeasurementDevice MeasurementDeviceRotaryPlate
        {
            // The getter asks the device list for its X device without any direction. The setter
            // registers the device under LinkX paired with LinkZ, so reads and writes are keyed
            // differently.
            get { return lstFigureDevices.MeasurementDeviceX(); }
            set { lstFigureDevices.Add(value, true, (enmMeasurementDirection.LinkX), (enmMeasurementDirection.LinkZ)); }
        }

        #endregion

        #region Figure X
        /// <summary>
        /// The declared range of 1 to 10 rotations comes only from the attribute. The setter itself
        /// stores any short without checking it, and the same holds for every IntegerValidator in
        /// this file.
        /// </summary>
        [PropertyOrder(13)]
        [Browsable(false)]
        [ReadOnly(false)]
        [IntegerValidator(MinValue = 1, MaxValue = 10)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_number_of_rotations")]

        public virtual short NumberOfRotations
        {
            get { return shtNumberOfRotations; }
            set { shtNumberOfRotations = value; }
        }
        /// <summary>
        /// Unlike the other X properties, this one is grouped under the DefMeasurementFigure
        /// category order instead of XProps, and it uses a combobox editor.
        /// </summary>
        [PropertyOrder(14)]
        [Browsable(false)]
        [Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CEnumRotationDirectionConverter))]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.DefMeasurementFigure)]
        [LocalizedDisplayName("txt_rotation_direction")]
        public virtual enmRotationDirection RotationDirection
        {
            get { return rotationDirection; }
            set { rotationDirection = value; }
        }
        /// <summary>
        /// The declared range is 0 to 359, and the value is shown through the angle converter. The
        /// setter does not clamp, so a value such as 400 is stored as is.
        /// </summary>
        [PropertyOrder(15)]
        [Browsable(false)]
        [IntegerValidator(MinValue = 0, MaxValue = 359)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CAngleTypeConverter))]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_start_position")]
        public virtual short StartPosition
        {
            get { return shtStartPosition; }
            set { shtStartPosition = value; }
        }
        /// <summary>
        /// Tolerance is shown through the angle unit converter, and its setter keeps no rule beyond
        /// storing the value.
        /// </summary>
        [PropertyOrder(16)]
        [Browsable(false)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CAngleUnitConverter))]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_tolerance")]
        public virtual double Tolerance
        {
            get { return dblTolerance; }
            set
            {
                dblTolerance = value;
            }
        }


        #endregion

        #region Figure Y
        /// <summary>
        /// StepCountY is one of the few properties that the grid shows (Browsable true with
        /// BrowsableEx Always), and it comes first in the Y category.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 99)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_count_y")]
        [Image("img_step_count_y_20x16")]
        public virtual short StepCountY
        {
            get { return shtStepCountY; }
            set
            {
                shtStepCountY = value;
                // This runs after the assignment, so any read of the step count inside the
                // calculation sees the new value. It runs on every set, even one that leaves the
                // value unchanged. Step-count setters call CalculateStepDistanceDiagonal, while
                // step-distance setters call CalculateStepCountDiagonal.
                CalculateStepDistanceDiagonal();
            }
        }
        [PropertyOrder(2)]
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_distance_y")]
        [Image("img_step_distance_y_40x32")]
        public virtual double StepDistanceY
        {
            get { return dblStepDistanceY; }
            set
            {
                dblStepDistanceY = value;
                // Changing a Y step distance recalculates the diagonal step count. This is the
                // mirror of the step-count setters, which recalculate the diagonal distance.
                CalculateStepCountDiagonal();
            }
        }
        /// <summary>
        /// StepDensityY is a byte with a declared range of 1 to 50, and it has its own step density
        /// editor. Setting it triggers no recalculation.
        /// </summary>
        [PropertyOrder(3)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CStepDensityTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 50)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_density")]
        [Image("img_measurement_density_y_40x32")]
        public virtual byte StepDensityY
        {
            get { return bytStepDensityY; }
            set { bytStepDensityY = value; }
        }
        /// <summary>
        /// TwistSymmetry and TwistSymmetryRadial are independent fields with different converters,
        /// yet both show the same image. Neither setter affects the other.
        /// </summary>
        [PropertyOrder(4)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CEnumTwistSymmetrieTypeConverter))]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_symmetry")]
        [Image("img_twist_symmetry_centered")]
        public virtual enmTwistSymmetry TwistSymmetry
        {
            get { return twistSymmetry; }
            set { twistSymmetry = value; }
        }

        [PropertyOrder(5)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CEnumDescriptionTypeConverter))] 
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_symmetry_radial")]
        [Image("img_twist_symmetry_centered")]
        public virtual enmTwistSymmetryRadial TwistSymmetryRadial
        {
            get { return twistSymmetryRadial; }
            set { twistSymmetryRadial = value; }
        }
        [PropertyOrder(6)]
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        [Image("")]
        public virtual CMeasurementDevice MeasurementDeviceY
        {
            // The lookup direction comes from the first line measured along Y. If no such line
            // exists, Unknown is used. Otherwise that line's InclinationDirection, passed through
            // Abs(), is used. For example, a figure with only X and Z lines asks the device list
            // for a Y device under Unknown.
            get { return lstFigureDevices.MeasurementDeviceY(FirstLineY == null ? enmMeasurementDirection.Unknown : FirstLineY.InclinationDirection.Abs()); }
            // The setter writes under LinkY with the same direction the getter reads with. A set
            // followed by a get therefore uses one key, as long as the Y lines do not change in
            // between.
            set { lstFigureDevices.Add(value, true, (enmMeasurementDirection.LinkY), FirstLineY == null ? enmMeasurementDirection.Unknown : FirstLineY.InclinationDirection.Abs()); }
        }
        [PropertyOrder(7)]
        [Browsable(true)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_reference_device")]
        [Image("")]
        public virtual CMeasurementDevice ReferenceDeviceY
        {
            // The Y reference device is read without a direction but stored under LinkY with
            // LinkZ. The value false marks it as a reference device.
            get { return lstFigureDevices.ReferenceDeviceY(); }
            set { lstFigureDevices.Add(value, false, (enmMeasurementDirection.LinkY), (enmMeasurementDirection.LinkZ)); }
        }
        /// <summary>
        /// Unlike StepCountY, this reference step count and its distance below trigger no diagonal
        /// recalculation.
        /// </summary>
        [PropertyOrder(8)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 99)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_count_y_ref")]
        [Image("img_step_count_y_20x16")]
        public virtual short StepCountYREF
        {
            get { return shtStepCountYREF; }
            set { shtStepCountYREF = value; }
        }
        [PropertyOrder(9)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_distance_y_ref")]
        [Image("img_step_distance_y_40x32")]
        public virtual double StepDistanceYREF
        {
            get { return dblStepDistanceYREF; }
            set { dblStepDistanceYREF = value; }
        }
        #endregion

        #region Figure Z
        /// <summary>
        /// StepCountZ and StepDistanceZ trigger the same diagonal recalculations as their Y
        /// counterparts, so changing Y or Z keeps the diagonal values in step.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 99)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count_z")]
        [Image("img_step_count_z_20x16")]
        public virtual short StepCountZ
        {
            get { return shtStepCountZ; }
            set
            {
                shtStepCountZ = value;
                CalculateStepDistanceDiagonal();
            }
        }
        [PropertyOrder(2)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance_z")]
        [Image("img_step_distance_z_20x16")]
        public virtual double StepDistanceZ
        {
            get { return dblStepDistanceZ; }
            set
            {
                dblStepDistanceZ = value;
                CalculateStepCountDiagonal();
            }
        }
        [PropertyOrder(3)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 50)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_density")]
        [Image("img_step_density_transversal_grid")]
        public virtual byte StepDensityZ
        {
            get { return bytStepDensityZ; }
            set { bytStepDensityZ = value; }
        }
        /// <summary>
        /// InclinationDirectionZ is a plain field. It is separate from the InclinationDirection
        /// auto-property and from the inclination directions read from lines.
        /// </summary>
        [PropertyOrder(4)]
        [Browsable(false)]
        [Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CEnumInclinationDirectionTypeConverter))]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_inclination_direction")]
        [Image("")]
        public virtual enmMeasurementDirection InclinationDirectionZ
        {
            get { return inclinationDirectionZ; }
            set { inclinationDirectionZ = value; }
        }
        /// <summary>
        /// RotationAngle and RotationAngleFixed are hidden in every case (BrowsableEx Never) and
        /// have no category. They are independent fields, and neither setter updates the other.
        /// </summary>
        [PropertyOrder(5)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Never)]
        [LocalizedDisplayName("txt_rotation_angle")]
        public virtual double RotationAngle
        {
            get { return dblRotationAngle; }
            set { dblRotationAngle = value; }
        }
        [PropertyOrder(6)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Never)]
        [LocalizedDisplayName("txt_rotation_angle")]
        public virtual enmRotationAngle RotationAngleFixed
        {
            get { return rotationAngleFixed; }
            set { rotationAngleFixed = value; }
        }
        [PropertyOrder(7)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        [Image("")]
        public virtual CMeasurementDevice MeasurementDeviceZ
        {
            // The getter always asks for MultiDirection, whatever lines exist. The setter stores
            // the device under LinkZ with None.
            get { return lstFigureDevices.MeasurementDeviceZ(enmMeasurementDirection.MultiDirection); }
            set { lstFigureDevices.Add(value, true, (enmMeasurementDirection.LinkZ), enmMeasurementDirection.None); }
        }
        [PropertyOrder(8)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_reference_device")]
        [Image("")]
        public virtual CMeasurementDevice ReferenceDeviceZ
        {
            // When no Z line exists, the getter falls back to MultiDirection but the setter falls
            // back to Unknown. So with no Z lines, a device set here is stored under Unknown and
            // read back under MultiDirection. When a Z line exists, both use its
            // InclinationDirection passed through Abs().
            get { return lstFigureDevices.ReferenceDeviceZ(FirstLineZ == null ? enmMeasurementDirection.MultiDirection : FirstLineZ.InclinationDirection.Abs()); }
            set { lstFigureDevices.Add(value, false, (enmMeasurementDirection.LinkZ), FirstLineZ == null ? enmMeasurementDirection.Unknown : FirstLineZ.InclinationDirection.Abs()); }
        }
        [PropertyOrder(9)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 99)]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count_z_ref")]
        [Image("img_step_count_z_20x16")]
        public virtual short StepCountZREF
        {
            get { return shtStepCountZREF; }
            set { shtStepCountZREF = value; }
        }
        [PropertyOrder(10)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedCategory("txt_z", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance_z_ref")]
        [Image("img_step_distance_z_20x16")]
        public virtual double StepDistanceZREF
        {
            get { return dblStepDistanceZREF; }
            set { dblStepDistanceZREF = value; }
        }
        /// <summary>
        /// The spindle device uses exactly the same getter and setter keys as MeasurementDeviceZ.
        /// Setting either property changes what the other returns.
        /// </summary>
        [PropertyOrder(11)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_spindle", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        [Image("")]
        public virtual CMeasurementDevice MeasurementDeviceSpindle
        {
            get { return lstFigureDevices.MeasurementDeviceZ(enmMeasurementDirection.MultiDirection); }
            set { lstFigureDevices.Add(value, true, (enmMeasurementDirection.LinkZ), enmMeasurementDirection.None); }
        }

        #endregion

        #region Figure Diagonal
        /// <summary>
        /// The diagonal step count has the same 1 to 99 declared range as the Y and Z counts, and
        /// setting it recalculates the diagonal step distance.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [IntegerValidator(MinValue = 1, MaxValue = 99)]
        [LocalizedCategory("txt_diagonal", enmPropertyCtgOrder.DiagonalProps)]
        [LocalizedDisplayName("txt_step_count")]
        [Image("img_step_count_diagonal_d_40x32")]
        public virtual short StepCountDiagonal
        {
            get { return shtStepCountDiagonal; }
            set
            {
                shtStepCountDiagonal = value;
                CalculateStepDistanceDiagonal();
            }
        }
        /// <summary>
        /// ReadOnly(true) only stops editing in the grid. The public setter still stores the value
        /// and recalculates the diagonal step count.
        /// </summary>
        [PropertyOrder(2)]
        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [ReadOnly(true)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedCategory("txt_diagonal", enmPropertyCtgOrder.DiagonalProps)]
        [LocalizedDisplayName("txt_step_distance_diagonal")]
        [Image("img_step_distance_d_20x16")]
        public virtual double StepDistanceDiagonal
        {
            get { return dblStepDistanceDiagonal; }
            set
            {
                dblStepDistanceDiagonal = value;
                CalculateStepCountDiagonal();
            }
        }
        [PropertyOrder(3)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_diagonal", enmPropertyCtgOrder.DiagonalProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        [Image("")]
        public virtual CMeasurementDevice MeasurementDeviceDiagonal
        {
            // The diagonal measurement device is read without a direction. It is written under
            // LinkD paired with LinkZ, with true marking it as a measurement device.
            get { return lstFigureDevices.MeasurementDeviceD(); }
            set { lstFigureDevices.Add(value, true, (enmMeasurementDirection.LinkD), enmMeasurementDirection.LinkZ); }
        }
        [PropertyOrder(4)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_diagonal", enmPropertyCtgOrder.DiagonalProps)]
        [LocalizedDisplayName("txt_reference_device")]
        [Image("")]
        public virtual CMeasurementDevice ReferenceDeviceDiagonal
        {
            // With no diagonal line, the getter looks up NegZ. Otherwise it uses the first
            // diagonal line's InclinationDirection passed through Abs(). The setter ignores the
            // lines and always stores under LinkD with LinkZ.
            get { return lstFigureDevices.ReferenceDeviceD(FirstLineD == null ? enmMeasurementDirection.NegZ : FirstLineD.InclinationDirection.Abs()); }
            set { lstFigureDevices.Add(value, false, (enmMeasurementDirection.LinkD), enmMeasurementDirection.LinkZ); }
        }
        #endregion

        #region Figure Yaw

        [PropertyOrder(1)]
        [Browsable(false)]
        [ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_yaw", enmPropertyCtgOrder.YawProps)]
        [LocalizedDisplayName("txt_optical_measurement_device")]
        [Image("")]
        public virtual CMeasurementDevice MeasurementDeviceYaw
        {
            // Yaw reads through the general GetMeasurementDevice lookup with LinkX and LinkY. It
            // writes through the longer Add overload, passing the three extra flags true, false,
            // false.
            get { return lstFigureDevices.GetMeasurementDevice((enmMeasurementDirection.LinkX), (enmMeasurementDirection.LinkY)); }
            set { lstFigureDevices.Add(value, true, (enmMeasurementDirection.LinkX), (enmMeasurementDirection.LinkY), true, false, false); }
        }
        #endregion

        #region Definition Measurement Figure
        /// <summary>
        /// The setter replaces the list reference itself, so any caller still holding the old list
        /// no longer sees changes made to the figure's children.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(false)]
        [Editor(typeof(CSubFiguresTypeEditor), typeof(CollectionEditor))]
        [LocalizedCategory("txt_measurement_task_subfigures", enmPropertyCtgOrder.DefMeasurementChildFigures)]
        [LocalizedDisplayName("txt_definition_subfigures")]
        public virtual List<CFigure> ChildFigures
        {
            get { return lstChildFigures; }
            set { lstChildFigures = value; }
        }
        /// <summary>
        /// ObjectLocation is shown in the grid, while ObjectSize below is hidden. Both sit in the
        /// measurement object category.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [LocalizedCategory("txt_definition_measurement_object", enmPropertyCtgOrder.Figure)]
        [LocalizedDisplayName("txt_location")]
        [Image("")]
        public virtual CPoint3D ObjectLocation
        {
            get { return ptObjectLocation; }
            set { ptObjectLocation = value; }
        }
        [PropertyOrder(2)]
        [Browsable(false)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [LocalizedCategory("txt_definition_measurement_object", enmPropertyCtgOrder.Figure)]
        [LocalizedDisplayName("txt_size")]
        [Image("")]
        public virtual CSize3D ObjectSize
        {
            get { return szObjectSize; }
            set { szObjectSize = value; }
        }
        /// <summary>
        /// FigureSize is a separate field from ObjectSize, even though both share the "txt_size"
        /// display name and the same category. Only FigureSize is browsable.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(true)]
        [Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor))]
        [LocalizedCategory("txt_definition_measurement_object", enmPropertyCtgOrder.Figure)]
        [LocalizedDisplayName("txt_size")]
        [Image("")]
        public virtual CSize3D FigureSize
        {
            get { return szFigureSize; }
            set { szFigureSize = value; }
        }

        /// <summary>
        /// Margin has no editor or converter attribute, so the grid uses whatever CMargin itself
        /// provides.
        /// </summary>
        [PropertyOrder(2)]
        [Browsable(false)]
        [LocalizedCategory("txt_definition_measurement_object", enmPropertyCtgOrder.Figure)]
        [LocalizedDisplayName("txt_edge_distance")]
        public virtual CMargin Margin
        {
            get { return margin; }
            set { margin = value; }
        }

        #endregion

        #region Other Properties

        /// <summary>
        /// FigureBounds is a plain wrapper. Nothing here recomputes it from FigureSize,
        /// ObjectLocation or ObjectSize.
        /// </summary>
        [PropertyOrder(3)]
        [Browsable(false)]
        public CRectangle3D FigureBounds { get { return rcFigureBounds; } set { rcFigureBounds = value; } }

        /// <summary>
        /// CoordinatePlain, MeasurementDirection and InclinationDirection are auto-properties with
        /// no backing fields or side effects, and all three are hidden from the grid.
        /// </summary>
        [Browsable(false)]
        public enmCoordinatePlain CoordinatePlain { get; set; }
        [Browsable(false)]
        public enmMeasurementDirection MeasurementDirection { get; set; }
        [Browsable(false)]
        public enmMeasurementDirection InclinationDirection { get; set; }

        [Browsable(false)]
        public CFigure ParentFigure
        {
            get { return objParentFigure; }
            set
            {
                // The parent is stored first, and only a non-null parent supplies its
                // ParentMeasurement. Setting null leaves objParentMeasurement at its previous
                // value. The measurement is copied once at assignment, so a later change to the
                // parent's measurement is not picked up.
                objParentFigure = value;

                if (objParentFigure != null)
                {
                    objParentMeasurement = value.ParentMeasurement;
                }
            }
        }

        /// <summary>
        /// Every device property above delegates to this list. Replacing it changes what all of
        /// them read and write, and a null list would make each of them throw.
        /// </summary>
        [Browsable(false)]
        public CFigureDeviceList FigureDevices
        {
            get { return lstFigureDevices; }
            set { lstFigureDevices = value; }
        }
        /// <summary>
        /// The connection measurements list is exposed by reference and replaced as a whole by the
        /// setter.
        /// </summary>
        [Browsable(false)]
        public virtual List<CConnectionMeasurement> ConnectionMeasurements
        {
            get { return lstConnectionMeasurements; }
            set { lstConnectionMeasurements = value; }
        }

        [Browsable(false)]
        public double ScaleFactorMultiplicator
        {
            get { return dblScaleFactorMultiplicator; }
            set { dblScaleFactorMultiplicator = value; }
        }

        /// <summary>
        /// StepCountIncrement has only a getter, so the field can be set only from inside the
        /// class.
        /// </summary>
        [Browsable(false)]
        public byte StepCountIncrement { get { return bytStepCountIncrement; } }
        /// <summary>
        /// UpdateFigure is a plain flag. Nothing in these properties reads or sets it.
        /// </summary>
        [Browsable(false)]
        public bool UpdateFigure { get { return blnUpdateFigure; } set { blnUpdateFigure = value; } }

        /// <summary>
        /// FirstLine indexes directly and needs at least one line. The FirstLineX to FirstLineD
        /// lookups below instead return null when no line matches.
        /// </summary>
        [Browsable(false)]
        public CLine FirstLine { get { return lstLines[0]; } }
        /// <summary>
        /// Each lookup compares the line's MeasurementDirection, after Abs(), with the positive
        /// constant, and returns the first match in list order. Note that the device properties
        /// then use the found line's InclinationDirection, not the MeasurementDirection the search
        /// matched on.
        /// </summary>
        [Browsable(false)]
        public CLine FirstLineX { get { return lstLines.FirstOrDefault((ln) => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX); } }
        [Browsable(false)]
        public CLine FirstLineY { get { return lstLines.FirstOrDefault((ln) => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY); } }
        [Browsable(false)]
        public CLine FirstLineZ { get { return lstLines.FirstOrDefault((ln) => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ); } }
        [Browsable(false)]
        public CLine FirstLineD { get { return lstLines.FirstOrDefault((ln) => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal); } }
        /// <summary>
        /// On an empty list, Count - 1 is -1, so LastLine, like FirstLine, needs at least one line.
        /// </summary>
        [Browsable(false)]
        public CLine LastLine { get { return lstLines[lstLines.Count - 1]; } }
        /// <summary>
        /// LastLineX scans from the end and returns null when no line matches the X direction after
        /// Abs().
        /// </summary>
        [Browsable(false)]
        public CLine LastLineX { get { return lstLines.LastOrDefault((ln) => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX); } }
        #endregion

        #endregion
    }
}
