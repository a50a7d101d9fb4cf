/*
 * Models a rectangular surface-measurement figure made of eight lines: three along X (front,
 * middle, back), three along Y (left, middle, right) and two diagonals between opposite corners.
 * The property overrides only pass through to the base and decide what the property grid shows.
 * InitializeObject fixes the figure's capabilities and syncs the object size. CreateFigure lays
 * out the lines from step counts, distances and margins, and UpdateObjectSizeAndMargin centres the
 * grid on the object. ToAbsolute and ToEndPointSurface tie the line heights together through the
 * diagonals, and the assessment methods read the resulting heights.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;
using Calsaria.Support.Maths;
using Calsaria.Mts.Measurement.Properties;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Exposes the X, Y and diagonal settings with localized names and images, and hides the Z,
    /// density, twist and axis-mode settings. This matches the layout CreateFigure builds, where
    /// every line lies in the XY plane at z = 0.
    /// </summary>
    public class CFigGridUnionJack : CFigure
    {
        //////////////////////////////////////////
        //// Eigenschaften sind Browsable
        //////////////////////////////////////////

        [System.ComponentModel.Browsable(true)]
        public override bool IsAbsolute { get => base.IsAbsolute; set => base.IsAbsolute = value; }

        /// <summary>
        /// Every override here stores and returns the base value unchanged. Only the attributes
        /// differ, so hiding a property removes it from the grid without changing how the base uses
        /// it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool ConnectPoints { get => base.ConnectPoints; set => base.ConnectPoints = value; }

        /// <summary>
        /// Margin is shown read-only. Its four sides are computed in UpdateObjectSizeAndMargin from
        /// the object size and the grid extent, so values typed here would be overwritten.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(true)]
        public override CMargin Margin { get => base.Margin; set => base.Margin = value; }

        [System.ComponentModel.Browsable(true)]
        public override enmMeasurementBaseType MeasurementBaseType { get => base.MeasurementBaseType; set => base.MeasurementBaseType = value; }

        [System.ComponentModel.Browsable(true)]
        public override double ObjectLength { get => base.ObjectLength; set => base.ObjectLength = value; }

        [System.ComponentModel.Browsable(true)]
        public override double ObjectWidth { get => base.ObjectWidth; set => base.ObjectWidth = value; }

        [System.ComponentModel.Browsable(true)]
        public override double ObjectHeight { get => base.ObjectHeight; set => base.ObjectHeight = value; }

        [System.ComponentModel.Browsable(true)]
        public override string ShowGridProposal { get => base.ShowGridProposal; set => base.ShowGridProposal = value; }

        /// <summary>
        /// StepCountX * StepDistanceX is the X extent of the grid. For example, 10 steps of 100
        /// give 1000, which places the Y2 line at Margin.Left + 500 and Y3 at Margin.Left + 1000,
        /// and feeds the left/right margin calculation.
        /// </summary>
        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_step_count_x)), LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps),Image(nameof(Resources.img_step_count_x_20x16))]
        public override short StepCountX
        { get => base.StepCountX; set => base.StepCountX = value; }

        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_step_distance_x)), LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps), Image(nameof(Resources.img_step_distance_x_40x32))]
        public override double StepDistanceX { get => base.StepDistanceX; set => base.StepDistanceX = value; }

        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_measurement_device)), LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX { get => base.MeasurementDeviceX; set => base.MeasurementDeviceX = value; }

        /// <summary>
        /// Hidden because CreateFigure sets StepDensity = 1 on every line, whatever value is stored
        /// here.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override byte StepDensityX { get => base.StepDensityX; set => base.StepDensityX = value; }

        /// <summary>
        /// StepCountY * StepDistanceY is the Y extent. It positions the X2 and X3 lines and the
        /// start of the second diagonal, and it feeds the front/back margin calculation.
        /// </summary>
        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_step_count_y)), LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps), Image(nameof(Resources.img_step_count_y_20x16))]
        public override short StepCountY
        { get => base.StepCountY; set => base.StepCountY = value; }

        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_step_distance_y)), LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps), Image(nameof(Resources.img_step_distance_y_40x32))]
        public override double StepDistanceY { get => base.StepDistanceY; set => base.StepDistanceY = value; }

        [System.ComponentModel.Browsable(false)]
        public override byte StepDensityY { get => base.StepDensityY; set => base.StepDensityY = value; }

        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_measurement_device)), LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY { get => base.MeasurementDeviceY; set => base.MeasurementDeviceY = value; }

        /// <summary>
        /// The Z settings and the Z devices are hidden because no line runs along Z; CreateFigure
        /// keeps line_z at 0 for all eight lines.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override short StepCountZ { get => base.StepCountZ; set => base.StepCountZ = value; }

        [System.ComponentModel.Browsable(false)]
        public override double StepDistanceZ { get => base.StepDistanceZ; set => base.StepDistanceZ = value; }

        [System.ComponentModel.Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ { get => base.MeasurementDeviceZ; set => base.MeasurementDeviceZ = value; }

        [System.ComponentModel.Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ { get => base.ReferenceDeviceZ; set => base.ReferenceDeviceZ = value; }

        /// <summary>
        /// Both diagonals use this count and StepDistanceDiagonal exactly as entered. CreateFigure
        /// derives only the diagonal angle from the X and Y extents, not the diagonal steps.
        /// </summary>
        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_step_count_d)), LocalizedCategory(nameof(Translation.txt_diagonal), enmPropertyCtgOrder.DiagonalProps), Image(nameof(Resources.img_step_count_d_40x32))]
        public override short StepCountDiagonal
        { get => base.StepCountDiagonal; set => base.StepCountDiagonal = value; }

        [System.ComponentModel.Browsable(true), LocalizedDisplayName(nameof(Translation.txt_step_distance_d)), Image(nameof(Resources.img_step_distance_d_20x16))]
        public override double StepDistanceDiagonal { get => base.StepDistanceDiagonal; set => base.StepDistanceDiagonal = value; }

        [System.ComponentModel.Browsable(false)]
        public override enmTwistSymmetry TwistSymmetry { get => base.TwistSymmetry; set => base.TwistSymmetry = value; }

        [System.ComponentModel.Browsable(true)]
        public override CMeasurementDevice MeasurementDeviceDiagonal { get => base.MeasurementDeviceDiagonal; set => base.MeasurementDeviceDiagonal = value; }

        [System.ComponentModel.Browsable(true)]
        public override CMeasurementDevice ReferenceDeviceDiagonal { get => base.ReferenceDeviceDiagonal; set => base.ReferenceDeviceDiagonal = value; }

        [System.ComponentModel.Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode { get => base.AxisMeasurementMode; set => base.AxisMeasurementMode = value; }

        /// <summary>
        /// Each constructor runs the matching base constructor first and then InitializeObject, so
        /// the figure-specific settings are applied after the base state exists.
        /// </summary>
        public CFigGridUnionJack(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigGridUnionJack(CMeasurement objMeasurement, enmMeasurementDirection inclinationDirection) : base(objMeasurement, inclinationDirection)
        {
            InitializeObject();
        }

        /// <summary>
        /// Because the base constructor runs before InitializeObject, the length and width check
        /// there compares the values loaded from the data row against the stored figure size.
        /// </summary>
        public CFigGridUnionJack(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        /// <summary>
        /// Sets the capability flags and defaults that the base class reads for this figure type,
        /// then reconciles the stored object dimensions with FigureSize and the margins.
        /// </summary>
        public override void InitializeObject()
        {
            CanDisableSteps = false;
            CanChangeReference = false;

            //other Initializations
            figureType = enmFigureType.GridUnionJack;
            blnHasXProps = true;
            blnHasYProps = true;
            blnHasZProps = false;
            blnHasCircularProps = false;
            blnHasDiagonalProps = true;
            blnHasFigureProposal = true;
            blnIsGeometryMeasurement = true;
            CanDisableSteps = false;
            bytStepCountIncrement = 2;
            dblScaleFactorMultiplicator = 5;
            vctCameraDirection = new Vector3D(0, 1, -0.45);
            strDescription = Translation.txt_u_jack;
            // Only the endpoint method and the surface mode are offered for assessment of this
            // figure.
            lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Endpoint };
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Surface };


            // Skipped when FigureSize.Length is 0. Otherwise the stored length must equal
            // FigureSize.Length plus both side margins within ±0.1. With 1000 + 25 + 25 = 1050, a
            // length of 1050.05 is kept, but 1052 causes length and width to be taken from
            // ObjectSize.
            if (FigureSize.Length != 0)
            {
                if (dblObjectLength > FigureSize.Length + margin.Left + margin.Right + 0.1 || dblObjectLength < FigureSize.Length + margin.Left + margin.Right - 0.1)
                {
                    dblObjectLength = ObjectSize.Length;
                    dblObjectWidth = ObjectSize.Width;
                }
            }
            // ObjectSize is then copied from the current properties, so it matches the properties
            // whether or not the check above changed anything.
            ObjectSize.Length = ObjectLength;
            ObjectSize.Width = ObjectWidth;
            ObjectSize.Height = ObjectHeight;
            UpdateFigure = true;
            // FigureSize is hidden from the grid; the visible size settings are the object
            // dimensions.
            FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Rebuilds Lines from scratch. It adds X1–X3 and Y1–Y3, inserts the two diagonals at the
        /// front, renumbers lines and steps, and then runs the base figure creation. Any exception
        /// is traced and shown rather than rethrown, so a failed build can leave Lines partly
        /// filled.
        /// </summary>
        public override void CreateFigure()
        {
            try
            {
                CTrace.TraceStartMethod();

                short stepCount = 0;
                // All lines start from the grid origin at (Margin.Left, Margin.Front). Y increases
                // from the front line X1 towards the back line X3.
                double line_x = Margin.Left, line_y = Margin.Front, line_z = 0;

                // The figure is evaluated in the XY plane, which matches the PosZ inclination
                // direction on every line.
                CoordinatePlain = enmCoordinatePlain.XY;
                Lines.Clear();
                CLine objLine;
                short lineNumber = 0;

                //X1
                objLine = new CLine(this) { IsFocused = true, Direction = enmDirection.PosX, MeasurementDirection = enmMeasurementDirection.PosX, DeviceDirection = enmMeasurementDirection.PosX, InclinationDirection = enmMeasurementDirection.PosZ, LineLocation = new CPoint3DEx(line_x, line_y, line_z), LineType = enmLineType.GridLine, StepCount = StepCountX, StepDistance = StepDistanceX, StepDensity = 1 };
                // stepCount holds the number of steps already created by earlier lines and is
                // passed to CreateLine before this line's own steps are added to it.
                objLine.CreateLine(stepCount);
                objLine.LineNumber = (short)(Lines.Count + 1);
                // X1 is the only line whose first step asks the user to confirm an incomplete
                // measurement.
                objLine.Steps.First().UserAction = enmUserAction.ConfirmUncompleteMeasurement;
                stepCount += objLine.StepCount;
                Lines.Add(objLine);

                //X2
                line_y = Margin.Front + StepCountY * StepDistanceY / 2;
                // X2 lies halfway along Y. With Margin.Front = 50, StepCountY = 6 and
                // StepDistanceY = 100, line_y is 50 + 300 = 350. With an even step count, this
                // point falls on a step boundary of the Y lines.
                objLine = new CLine(this) { IsFocused = true, Direction = enmDirection.PosX, MeasurementDirection = enmMeasurementDirection.PosX, DeviceDirection = enmMeasurementDirection.PosX, InclinationDirection = enmMeasurementDirection.PosZ, LineLocation = new CPoint3DEx(line_x, line_y, line_z), LineType = enmLineType.GridLine, StepCount = StepCountX, StepDistance = StepDistanceX, StepDensity = 1 };
                objLine.CreateLine(stepCount);
                objLine.LineNumber = (short)(Lines.Count + 1);
                stepCount += objLine.StepCount;
                Lines.Add(objLine);


                //X3
                line_y = Margin.Front + StepCountY * StepDistanceY;
                // For the Flex_70_270 and Flex_50_300 base types, X3 is measured in the positive X
                // direction with the device facing NegX. Its first step is flagged below to rotate
                // the device against the measurement direction.
                objLine = new CLine(this)
                {
                    IsFocused = true,
                    Direction = enmDirection.PosX,
                    MeasurementDirection = enmMeasurementDirection.PosX,
                    DeviceDirection = MeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300 ? enmMeasurementDirection.NegX : enmMeasurementDirection.PosX,
                    InclinationDirection = enmMeasurementDirection.PosZ,
                    LineLocation = new CPoint3DEx(line_x, line_y, line_z),
                    LineType = enmLineType.GridLine,
                    StepCount = StepCountX,
                    StepDistance = StepDistanceX,
                    StepDensity = 1
                };
                objLine.CreateLine(stepCount);
                objLine.FirstStep.RotateDevice = MeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300 ? enmRotateDevice.AgainstMeasurementDirection : enmRotateDevice.None;
                objLine.LineNumber = (short)(Lines.Count + 1);
                stepCount += objLine.StepCount;
                Lines.Add(objLine);

                //Y1
                line_x = Margin.Left;
                line_y = Margin.Front;
                // Y1 starts from the same origin as X1 and turns by 90 degrees. For the two Flex
                // base types, the device faces NegY, matching the X3 handling above.
                objLine = new CLine(this)
                {
                    IsFocused = true,
                    StepAngle = AngleUnit.Degree.ConvertFrom(90),
                    Direction = enmDirection.PosY,
                    MeasurementDirection = enmMeasurementDirection.PosY,
                    DeviceDirection = MeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300 ? enmMeasurementDirection.NegY : enmMeasurementDirection.PosY,
                    InclinationDirection = enmMeasurementDirection.PosZ,
                    LineLocation = new CPoint3DEx(line_x, line_y, line_z),
                    LineType = enmLineType.GridLine,
                    StepCount = StepCountY,
                    StepDistance = StepDistanceY,
                    StepDensity = 1
                };
                objLine.CreateLine(stepCount);
                objLine.FirstStep.RotateDevice = MeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300 ? enmRotateDevice.AgainstMeasurementDirection : enmRotateDevice.None;
                objLine.LineNumber = (short)(Lines.Count + 1);
                // For the other base types the first step's rotation is still None at this point,
                // so Y1 always starts with some device rotation, ChangeDeviceDirection being the
                // fallback.
                if (objLine.FirstStep.RotateDevice == enmRotateDevice.None) objLine.FirstStep.RotateDevice = enmRotateDevice.ChangeDeviceDirection;
                stepCount += objLine.StepCount;
                Lines.Add(objLine);

                //Y2
                line_x = Margin.Left + StepCountX * StepDistanceX / 2;
                // Y2 lies halfway along X, at Margin.Left + StepCountX * StepDistanceX / 2. For
                // the Flex base types its first step rotates with the measurement direction;
                // otherwise no rotation is set.
                objLine = new CLine(this)
                {
                    StepAngle = AngleUnit.Degree.ConvertFrom(90),
                    IsFocused = true,
                    Direction = enmDirection.PosY,
                    MeasurementDirection = enmMeasurementDirection.PosY,
                    DeviceDirection = enmMeasurementDirection.PosY,
                    InclinationDirection = enmMeasurementDirection.PosZ,
                    LineLocation = new CPoint3DEx(line_x, line_y, line_z),
                    LineType = enmLineType.GridLine,
                    StepCount = StepCountY,
                    StepDistance = StepDistanceY,
                    StepDensity = 1
                };
                objLine.CreateLine(stepCount);
                objLine.FirstStep.RotateDevice = MeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300 ? enmRotateDevice.MeasurementDirection : enmRotateDevice.None;
                objLine.LineNumber = (short)(Lines.Count + 1);
                stepCount += objLine.StepCount;
                Lines.Add(objLine);

                //Y3
                line_x = Margin.Left + StepCountX * StepDistanceX;
                // Y3 runs along the right edge at the full X extent and takes no device rotation.
                objLine = new CLine(this)
                {
                    StepAngle = AngleUnit.Degree.ConvertFrom(90),
                    IsFocused = true,
                    Direction = enmDirection.PosY,
                    MeasurementDirection = enmMeasurementDirection.PosY,
                    DeviceDirection = enmMeasurementDirection.PosY,
                    InclinationDirection = enmMeasurementDirection.PosZ,
                    LineLocation = new CPoint3DEx(line_x, line_y, line_z),
                    LineType = enmLineType.GridLine,
                    StepCount = StepCountY,
                    StepDistance = StepDistanceY,
                    StepDensity = 1
                };
                objLine.CreateLine(stepCount);
                objLine.LineNumber = (short)(Lines.Count + 1);
                stepCount += objLine.StepCount;
                Lines.Add(objLine);


                //Diagonal 1
                line_x = Margin.Left; line_y = Margin.Front;
                // The diagonal angle is the arctangent of Y extent over X extent, in radians,
                // passed through float. For 6 × 100 over 10 × 100 this is atan(0.6) ≈ 0.540. A
                // zero X extent gives an infinite ratio and π/2, or NaN if both extents are zero.
                double diagAngle = (float)Math.Atan((StepCountY * StepDistanceY) / (StepCountX * StepDistanceX));

                // The first diagonal starts at the front-left corner and rises at diagAngle, so
                // its last step ends at the back-right corner.
                objLine = new CLine(this)
                {
                    IsFocused = true,
                    Direction = enmDirection.PosDiagonal,
                    MeasurementDirection = enmMeasurementDirection.PosDiagonal,
                    DeviceDirection = enmMeasurementDirection.PosDiagonal,
                    InclinationDirection = enmMeasurementDirection.PosZ,
                    LineLocation = new CPoint3DEx(line_x, line_y, line_z),
                    LineType = enmLineType.GridLine,
                    StepCount = StepCountDiagonal,
                    StepDistance = StepDistanceDiagonal,
                    StepDensity = 1,
                    StepAngle = diagAngle
                };
                objLine.CreateLine(stepCount);
                objLine.FirstStep.RotateDevice = enmRotateDevice.ChangeDeviceDirection;
                objLine.LineNumber = (short)(Lines.Count + 1);
                stepCount += objLine.StepCount;
                // The diagonal is inserted at index 0 instead of appended, so it comes before all
                // edge and middle lines.
                Lines.Insert(0, objLine);

                //Diagonal 2
                CLine objLine2 = new CLine(this)
                {
                    IsFocused = true,
                    Direction = enmDirection.PosDiagonal,
                    MeasurementDirection = enmMeasurementDirection.NegDiagonal,
                    DeviceDirection = enmMeasurementDirection.NegDiagonal,
                    InclinationDirection = enmMeasurementDirection.PosZ,
                    LineLocation = new CPoint3DEx(line_x, line_y + StepCountY * StepDistanceY, line_z),
                    LineType = enmLineType.GridLine,
                    StepCount = StepCountDiagonal,
                    StepDistance = StepDistanceDiagonal,
                    StepDensity = 1,
                    StepAngle = diagAngle * (-1),
                };
                // The second diagonal starts at the back-left corner, one full Y extent behind the
                // origin, with the negated angle and a NegDiagonal measurement direction, so it
                // ends at the front-right corner.
                objLine2.CreateLine(stepCount);
                objLine2.FirstStep.RotateDevice = enmRotateDevice.ChangeDeviceDirection;
                objLine2.LineNumber = (short)(Lines.Count + 1);
                stepCount += objLine2.StepCount;
                // The final order is D1, D2, X1, X2, X3, Y1, Y2, Y3. ToAbsolute, ToEndPointSurface
                // and CalculateClosingError index into direction groups found in this order.
                Lines.Insert(1, objLine2);


                short iLineNumberNew = 1, j = 1;

                foreach (CLine ln in Lines)
                {
                    ln.LineNumber = iLineNumberNew;

                    foreach (CStep step in ln.Steps)
                    {
                        step.StepNumber = j;
                        j++;
                    }

                    iLineNumberNew++;
                }

                //Do the default actions
                base.CreateFigure();

                // Margins and object size are recalculated only when UpdateFigure is set and the
                // figure is not a child. The flag is then set back to true, so turning it off
                // suppresses just one rebuild.
                if (UpdateFigure == true && !IsChildFigure)
                {
                    UpdateObjectSizeAndMargin();
                }
                UpdateFigure = true;

                //Refresh HiddenValues
                FigureSize.Height = ObjectSize.Height = ObjectHeight;

            }
            catch (Exception e)
            {
                // The failing method and exception are traced and then shown to the user;
                // CreateFigure returns normally afterwards.
                ErrorEventArguments objException = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), e);
                CTrace.TraceException(this, objException);
                CException.ShowException(objException);
            }
            finally
            {
                // The end-of-method trace runs on both the normal and the exception path, pairing
                // with TraceStartMethod.
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Copies the object dimensions into ObjectSize and splits the space left over by the grid
        /// equally between opposite margins. Exceptions are traced and shown instead of being
        /// thrown.
        /// </summary>
        public override void UpdateObjectSizeAndMargin()
        {
            try
            {
                ObjectSize.Length = ObjectLength;
                ObjectSize.Width = ObjectWidth;
                ObjectSize.Height = ObjectHeight;

                // Half of a thousandth. When a margin has four decimals, this shifts one side up
                // and the other down so that both end with three decimals.
                double delta_m = 0.0005;

                // The difference is rounded to four decimals before the sign test, so a tiny
                // negative floating-point residue, such as −0.00001 when object and grid are the
                // same length, still counts as zero. A grid longer than the object gets zero side
                // margins.
                if (Math.Round(ObjectLength - StepCountX * StepDistanceX, 4, MidpointRounding.AwayFromZero) >= 0)
                {
                    margin.Left = (ObjectLength - StepCountX * StepDistanceX) / 2;
                    // This counts the characters after the last '.' in the ToString output; a
                    // string without '.' is counted whole. For example, a margin of 12.3455 has
                    // four, giving Right ≈ 12.345 and Left ≈ 12.346. Their sum stays 24.691, twice
                    // the margin. The split is skipped for inch units.
                    if (margin.Left.ToString().Split('.').Last().Count() == 4 && CMeasurement.LengthUnit != LengthUnit.Inch)
                    {
                        margin.Right = margin.Left - delta_m;
                        margin.Left += delta_m;
                    }
                    else
                    {
                        margin.Right = margin.Left;
                    }
                }
                else
                {
                    margin.Left = margin.Right = 0;
                }

                if (Math.Round(ObjectWidth - StepCountY * StepDistanceY, 4, MidpointRounding.AwayFromZero) >= 0)
                {
                    margin.Front = (ObjectWidth - StepCountY * StepDistanceY) / 2;
                    // Front and back are handled like left and right, but the four-decimal split
                    // applies for every length unit.
                    if (margin.Front.ToString().Split('.').Last().Count() == 4)
                    {
                        margin.Back = margin.Front - delta_m;
                        margin.Front += delta_m;
                    }
                    else
                    {
                        margin.Back = margin.Front;
                    }
                }
                else
                {
                    margin.Front = margin.Back = 0;
                }
            }
            catch (Exception e)
            {
                ErrorEventArguments objException = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), e);
                CTrace.TraceException(this, objException);
                CException.ShowException(objException);
            }
        }

        /// <summary>
        /// Opens the U-jack grid proposal dialog modally over the given parent, then closes and
        /// disposes it once the dialog returns.
        /// </summary>
        public override void ShowProposalForm(System.Windows.Forms.Form frmParent)
        {
            FGridProposalUjack frmProposal = new FGridProposalUjack(this);
            frmProposal.ShowDialog(frmParent);
            frmProposal.Close();
            frmProposal.Dispose();
        }

        /// <summary>
        /// Converts every line with its own ToAbsolute. The further steps run only for the Absolute
        /// assessment method and bring all eight lines to one common height reference.
        /// </summary>
        public override void ToAbsolute()
        {
            //Compute Errors
            foreach (CLine ln in lstLines)
            {
                ln.ToAbsolute(null, angleType);
            }

            if (assessmentMethod == enmAssessmentMethod.Absolute)
            {
                // Lines are grouped by unsigned direction. X holds the two diagonals, C holds
                // X1–X3 and R holds Y1–Y3, each in the order left by CreateFigure.
                List<CLine> X = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal);
                List<CLine> C = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
                List<CLine> R = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);

                // Index StepCount/2 − 1 is the last step of the first half, so its Point2 is the
                // diagonal's midpoint; with 10 steps that is index 4. Both diagonals are then
                // lifted by the height at the grid centre, where they cross.
                foreach (CLine x in X)
                {
                    //X1
                    double height = x.Steps[(x.StepCount / 2 - 1)].Point2.Height.Z;
                    x.LiftLine(height);
                }

                // Edge and middle lines are set to endpoint form before they are related to the
                // diagonal corner heights below.
                foreach (CLine c in C)
                {
                    c.ToEndPoint();
                }

                foreach (CLine r in R)
                {
                    r.ToEndPoint();
                }

                {
                    //Tilt differences in 3rd dimension for Height compensation for Lines X1 - X3									
                    double height1 = X.First().FirstStep.Point1.Height.Z;  //Height of X1 at first Step
                    double height3 = X.Last().LastStep.Point2.Height.Z;   //Height of X2 at last Step

                    // D1 starts at the front-left corner and D2 ends at the front-right corner,
                    // the two ends of X1. X1 is panned by the difference between these corner
                    // heights plus its own end height, then lifted by the front-left height.
                    double XHeightDiff = height1 - height3;
                    CLine line = C.First();
                    line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                    line.LiftLine(-height1);

                    //X2-X3																			
                    height1 = X.First().LastStep.Point2.Height.Z;
                    height3 = X.Last().FirstStep.Point1.Height.Z;

                    // For the back line X3, D2's start is the back-left corner and D1's end is the
                    // back-right corner. X3 is panned by their difference and lifted by the
                    // back-left height.
                    XHeightDiff = height3 - height1;
                    line = C.Last();
                    line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                    line.LiftLine(-height3);

                    {
                        //Tilt differences in 3rd dimension for Height compensation for Lines Y1 - Y3									
                        height1 = X.First().FirstStep.Point1.Height.Z;  //Height of X1 at first Step
                        height3 = X.Last().FirstStep.Point1.Height.Z;

                        // Y1 runs along the left edge, whose corners are D1's start (front-left)
                        // and D2's start (back-left).
                        XHeightDiff = height1 - height3;
                        line = R.First();
                        line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                        line.LiftLine(-height1);

                        //Y2-Y3																			
                        height1 = X.First().LastStep.Point2.Height.Z;
                        height3 = X.Last().LastStep.Point2.Height.Z;   //Height of X2 at last Step

                        // Y3 runs along the right edge, whose corners are D1's end (back-right)
                        // and D2's end (front-right).
                        XHeightDiff = height3 - height1;
                        line = R.Last();
                        line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                        line.LiftLine(-height3);
                    }

                    {
                        //Lift hube
                        height1 = R.Last().Steps[(R.Last().StepCount / 2 - 1)].Point2.Height.Z;
                        // The edges must be adjusted first, because the middle lines are fitted to
                        // edge midpoints read here. Both indices use Y3's step count, which is the
                        // same for all Y lines since they share StepCountY.
                        height3 = R.First().Steps[(R.Last().StepCount / 2 - 1)].Point2.Height.Z;

                        // C[1] is X2, which runs from the midpoint of Y1 to the midpoint of Y3 and
                        // is panned and lifted to those two heights.
                        line = C[1];
                        line.PanLine(new CPoint3D(0, 0, height3 - height1 + line.LastStep.Point2.Height.Z));
                        line.LiftLine(-height3);

                        height1 = C.Last().Steps[(C.Last().StepCount / 2 - 1)].Point2.Height.Z;
                        height3 = C.First().Steps[(C.Last().StepCount / 2 - 1)].Point2.Height.Z;

                        // R[R.Count / 2] is R[1], which is Y2, the line joining the midpoints of
                        // X1 and X3.
                        line = R[R.Count / 2];
                        line.PanLine(new CPoint3D(0, 0, height3 - height1 + line.LastStep.Point2.Height.Z));
                        line.LiftLine(-height3);
                    }
                    LiftFigure();	//if not all measuring values are available, the figure may be negative. Therefore, the figure is raised to the same amount as the lowest lying measuring point.
                }
            }
        }

        /// <summary>
        /// Endpoint version of the surface alignment. Each diagonal is first set to endpoint form
        /// and lifted at its midpoint, and then the edge and middle lines are panned and lifted.
        /// The edge and middle lines are not converted with ToEndPoint inside this method.
        /// </summary>
        public override CEndPoint ToEndPointSurface()
        {
            List<CLine> X = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal);
            List<CLine> C = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            List<CLine> R = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);

            // The same midpoint rule as in ToAbsolute: index StepCount/2 − 1 picks the step ending
            // at the crossing point of the diagonals.
            foreach (CLine x in X)
            {
                x.ToEndPoint();
                //X1
                double height = x.Steps[(x.StepCount / 2 - 1)].Point2.Height.Z;
                x.LiftLine(height);
            }
            {
                //Tilt differences in 3rd dimension for Height compensation for Lines X1 - X3									
                double height1 = X.First().LastStep.Point2.Height.Z;
                double height3 = X.Last().LastStep.Point2.Height.Z;   //Height of X2 at last Step

                // In this method, every edge block reads the end heights of both diagonals, D1 at
                // the back-right corner and D2 at the front-right corner, as height1 and height3.
                double XHeightDiff = height1 - height3;
                CLine line = C.First();
                line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                line.LiftLine(-height1);

                //X2-X3																			
                height1 = X.First().LastStep.Point2.Height.Z;
                height3 = X.Last().LastStep.Point2.Height.Z;   //Height of X2 at last Step

                XHeightDiff = height3 - height1;
                line = C.Last();
                line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                line.LiftLine(-height3);
            }
            {
                //Tilt differences in 3rd dimension for Height compensation for Lines Y1 - Y3									
                double height1 = X.First().LastStep.Point2.Height.Z;
                double height3 = X.Last().LastStep.Point2.Height.Z;   //Height of X2 at last Step

                double XHeightDiff = height1 - height3;
                CLine line = R.First();
                line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                line.LiftLine(-height1);

                //Y2-Y3																			
                height1 = X.First().LastStep.Point2.Height.Z;
                height3 = X.Last().LastStep.Point2.Height.Z;   //Height of X2 at last Step

                XHeightDiff = height3 - height1;
                line = R.Last();
                line.PanLine(new CPoint3D(0, 0, XHeightDiff + line.LastStep.Point2.Height.Z));
                line.LiftLine(-height3);
            }

            {
                //Lift hube
                double height1 = R.Last().Steps[(R.Last().StepCount / 2 - 1)].Point2.Height.Z;
                double height3 = R.First().Steps[(R.Last().StepCount / 2 - 1)].Point2.Height.Z;

                // The middle lines X2 and Y2 are again fitted to the edge midpoints, so this block
                // must stay after the edge adjustments above.
                CLine line = C[1];
                line.PanLine(new CPoint3D(0, 0, height3 - height1 + line.LastStep.Point2.Height.Z));
                line.LiftLine(-height3);

                height1 = C.Last().Steps[(C.Last().StepCount / 2 - 1)].Point2.Height.Z;
                height3 = C.First().Steps[(C.Last().StepCount / 2 - 1)].Point2.Height.Z;

                line = R[R.Count / 2];
                line.PanLine(new CPoint3D(0, 0, height3 - height1 + line.LastStep.Point2.Height.Z));
                line.LiftLine(-height3);
            }
            LiftFigure();	//if not all measuring values are available, the figure may be negative. Therefore, the figure is raised to the same amount as the lowest lying measuring point.

            // The adjustments are applied to the lines themselves; the returned endpoint is always
            // the origin.
            return new CEndPoint(0, 0, 0);
        }

        /// <summary>
        /// No surface-specific handling; the base ISO 1101 evaluation is used as is.
        /// </summary>
        public override CISO1101 ToIso1101Surface()
        {
            return base.ToIso1101Surface();
        }

        /// <summary>
        /// Linear regression is likewise left entirely to the base class.
        /// </summary>
        public override void ToLinearRegression()
        {
            base.ToLinearRegression();
        }

        /// <summary>
        /// Computes X straightness on the figure returned by Clone. The copy is made absolute
        /// first, then each X line is converted by the current assessment method; any other method
        /// leaves the line as ToAbsolute left it.
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            CFigure CopyFigure = Clone();
            CopyFigure.ToAbsolute();
            List<CLine> X = CopyFigure.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            foreach (CLine ln in X)
            {
                switch (assessmentMethod)
                {
                    case enmAssessmentMethod.Absolute:
                        ln.ToAbsolute(null, angleType);
                        break;
                    case enmAssessmentMethod.Endpoint:
                        ln.ToEndPoint();
                        break;
                }
            }
            // The result is the largest peak-to-valley of the X lines. Spans of 3.2, 4.1 and 2.7
            // give 4.1. Max throws if the copy has no X-direction lines.
            double dblResult = X.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName + " X", dblResult));

            // Segment straightness is added only when sweeping in X is enabled.
            if (blnSweepDirectionX == true)
            {
                CalculateSegmentStraightness(objAssessment);
            }
        }

        /// <summary>
        /// Same procedure as for X, applied to the three Y lines and reported with the suffix " Y".
        /// </summary>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            CFigure CopyFigure = Clone();
            CopyFigure.ToAbsolute();
            List<CLine> Y = CopyFigure.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);
            foreach (CLine ln in Y)
            {
                switch (assessmentMethod)
                {
                    case enmAssessmentMethod.Absolute:
                        ln.ToAbsolute(null, angleType);
                        break;
                    case enmAssessmentMethod.Endpoint:
                        ln.ToEndPoint();
                        break;
                }
            }
            double dblResult = Y.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName + " Y", dblResult));

            if (blnSweepDirectionY == true)
            {
                CalculateSegmentStraightness(objAssessment);
            }
        }

        /// <summary>
        /// Same procedure for the two diagonals, reported with the suffix " D" and controlled by
        /// the diagonal sweep flag.
        /// </summary>
        public override void CalculateStraightnessDiagonal(CAssessment objAssessment)
        {
            CFigure CopyFigure = Clone();
            CopyFigure.ToAbsolute();
            List<CLine> DIAG = CopyFigure.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal);
            foreach (CLine ln in DIAG)
            {
                switch (assessmentMethod)
                {
                    case enmAssessmentMethod.Absolute:
                        ln.ToAbsolute(null, angleType);
                        break;
                    case enmAssessmentMethod.Endpoint:
                        ln.ToEndPoint();
                        break;
                }
            }
            double dblResult = DIAG.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName + " D", dblResult));

            if (blnSweepDirectionD == true)
            {
                CalculateSegmentStraightness(objAssessment);
            }
        }

        /// <summary>
        /// Compares the height at the grid centre as measured by the first diagonal with the height
        /// at the middle of X2 or Y2. Both points are the intersection of the lines, so the
        /// absolute difference is the closing error.
        /// </summary>
        public override void CalculateClosingError(CAssessment objAssessment)
        {
            // Without a diagonal there is nothing to compare, and no value is added.
            CLine objDIAGLine = lstLines.FirstOrDefault(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal);
            if (objDIAGLine == null)
            {
                return;
            }
            if (objAssessment.MeasurementDirection.Abs() == enmMeasurementDirection.PosX)
            {
                // Index 1 is X2, the middle X line in creation order, and index Count/2 − 1 is the
                // step ending at its midpoint. A diagonal midpoint of 0.012 against 0.009 gives
                // 0.003.
                CLine objXLine = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX)[1];
                CStep objLastStepXLine = objXLine.Steps[(objXLine.Steps.Count / 2) - 1];
                double dblResult = Math.Abs(objDIAGLine.Steps[(objDIAGLine.Steps.Count / 2) - 1].Point2.Height.Z - objLastStepXLine.Point2.Height.Z);
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName + " X", dblResult));
            }
            else if (objAssessment.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)
            {
                // The Y case uses Y2 in the same way. Assessments in any other direction add no
                // value.
                CLine objYLine = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)[1];
                CStep objLastStepYLine = objYLine.Steps[(objYLine.Steps.Count / 2) - 1];
                double dblResult = Math.Abs(objDIAGLine.Steps[(objDIAGLine.Steps.Count / 2) - 1].Point2.Height.Z - objLastStepYLine.Point2.Height.Z);
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName + " Y", dblResult));
            }
        }
    }
}
