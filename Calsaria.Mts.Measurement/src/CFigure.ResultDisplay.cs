/*
 * Turns a figure's stored dimensions, step distances, figure size and fixed rotation into a list
 * of display rows. It also maps a step to a matching step on a cross-measuring line, on a
 * multi-axis step line, or on another axis of the same multi-axis device. GetResultDisplayProps
 * reads the figure type, the parent figure and the device-step flags to decide which rows to add.
 * It converts each metre value through the shared CMeasurement.LengthUnit and formats it with a
 * single format string. The three step lookups compare coordinates with a fixed 0.001 tolerance
 * and return null when nothing matches. Each method except GetResultDisplayAssessments catches
 * exceptions, traces and shows them, and then returns either the rows built so far or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Base class of a figure like a grid, line, angle, beam, or complex shape.
    /// </summary>
    public abstract partial class CFigure : CDatabase
    {
        /// <summary>
        /// Gets the result display props.
        /// </summary>
        /// <returns></returns>
        public virtual List<CFigureResultDisplayProps> GetResultDisplayProps()
        {
            // Set to false below when the parent figure is either measuring-beam type. It then
            // suppresses the Z-step, diagonal-step and figure-size Z rows further down, while all
            // other rows are unaffected.
            var isZMeasurementPossible = true;
            // Read once so every length row uses the same format string; the unit itself is read
            // again from CMeasurement.LengthUnit for each value.
            var lengthUnitFormat = CMeasurement.LengthUnitFormat;
            // Rows come out in the order they are added: dimensions, support-point distance, step
            // distances, reference steps, figure size and rotation. An exception part way through
            // leaves the earlier rows in the returned list.
            List<CFigureResultDisplayProps> lstResultDisplayProps = new List<CFigureResultDisplayProps>();
            try
            {
                // Only the direct parent is examined. A figure without a parent keeps Z
                // measurement possible.
                if (ParentFigure != null)
                {
                    if ((ParentFigure.FigureType == enmFigureType.MeasuringBeam) || (ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints))
                    {
                        isZMeasurementPossible = false;

                    }
                }
                // A zero or negative length adds no row. Beams and grids label the row with an
                // axis letter, and the two SCS angle types use a translated name instead. Any
                // other figure type adds nothing here, even when the length is positive.
                if (ObjectLength > 0)
                {

                    if ((FigureType == enmFigureType.MeasuringBeam) || (FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints) || (FigureType == enmFigureType.Grid) || (FigureType == enmFigureType.GridUnionJack))
                    {
                        // The stored value is passed through LengthUnit.FromMeters, formatted with
                        // the shared format string, and followed by a space and the unit postfix.
                        // Every length row below is built with this same pattern.
                        string value = CMeasurement.LengthUnit.FromMeters(ObjectLength).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        // The last argument is false for the dimension, size and rotation rows,
                        // and true for the step-distance and reference-step rows added later.
                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_step_x, "X", value, false));
                    }
                    else if (FigureType == enmFigureType.AngleCalsariaSCS || FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                    {
                        string value = CMeasurement.LengthUnit.FromMeters(ObjectLength).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_step_x, Translation.txt_l2_length, value, false));
                    }

                }

                // Uses the same type split as the length row, labelled Y or with the translated
                // width text.
                if (ObjectWidth > 0)
                {
                    if ((FigureType == enmFigureType.MeasuringBeam) || (FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints) || (FigureType == enmFigureType.Grid) || (FigureType == enmFigureType.GridUnionJack))
                    {
                        string value = CMeasurement.LengthUnit.FromMeters(ObjectWidth).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_step_y, "Y", value, false));
                    }
                    else if (FigureType == enmFigureType.AngleCalsariaSCS || FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                    {
                        string value = CMeasurement.LengthUnit.FromMeters(ObjectWidth).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_step_y, Translation.txt_b_width, value, false));
                    }
                }

                // Uses the same split for the height, labelled Z or with the translated height
                // text. This row is not affected by the parent-beam Z rule.
                if (ObjectHeight > 0)
                {
                    if ((FigureType == enmFigureType.MeasuringBeam) || (FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints) || (FigureType == enmFigureType.Grid) || (FigureType == enmFigureType.GridUnionJack))
                    {
                        string value = CMeasurement.LengthUnit.FromMeters(ObjectHeight).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_step_z, "Z", value, false));
                    }
                    else if (FigureType == enmFigureType.AngleCalsariaSCS || FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                    {
                        string value = CMeasurement.LengthUnit.FromMeters(ObjectHeight).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_step_z, Translation.txt_l1_height, value, false));
                    }

                }

                // Because && binds tighter than ||, this reads as (plain beam with
                // UseBesselPoints) or (beam with fixed support points). A plain beam without
                // Bessel points therefore shows no support-point distance. The row has an empty
                // label and is identified by its image alone.
                if ((FigureType == enmFigureType.MeasuringBeam) && UseBesselPoints || FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    string value = CMeasurement.LengthUnit.FromMeters(DistanceCenteredBetweenSupportPoints).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                    lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_distance_between_support_points, string.Empty, value, false));

                }
                // X-step distance
                if (HasDeviceStepsX && !IsComplexFigure && FigureType != enmFigureType.MeasuringBeam && FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    // The image comes from the ImageAttribute on the StepDistanceX property of the
                    // runtime type, and is null if that attribute is absent. The display-name
                    // lookup dereferences the LocalizedDisplayNameAttribute directly, so the
                    // property must carry one; otherwise the catch below ends the method with the
                    // rows gathered so far.
                    Image img = (GetType().GetProperty("StepDistanceX").GetCustomAttributes(typeof(ImageAttribute), true).FirstOrDefault() as ImageAttribute)?.ImageResource;
                    var displayName = (GetType().GetProperty("StepDistanceX").GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).FirstOrDefault()
                        as LocalizedDisplayNameAttribute).DisplayName;
                    string value = CMeasurement.LengthUnit.FromMeters(StepDistanceX).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                    // Step rows carry a fixed axis letter as their label and pass true as the last
                    // argument.
                    lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, "X", value, true));
                }

                // Y-step distance
                if (HasDeviceStepsY)
                {
                    // The conditional applies to the whole && on its left. A LineWithTwist that is
                    // a child figure shows the Y step only when its parent measures twist, and
                    // every other figure passes this first test. Complex figures, pitch-and-roll
                    // and both beam types are then excluded.
                    if (((figureType == enmFigureType.LineWithTwist) && IsChildFigure ? ParentFigure.MeasureTwist : true) &&
                        !IsComplexFigure &&
                        figureType != enmFigureType.PitchAndRoll &&
                        FigureType != enmFigureType.MeasuringBeam &&
                        FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                    {
                        // Looked up in the same way as the X step: the image may be null, but the
                        // display-name attribute must be present.
                        Image img = (GetType().GetProperty("StepDistanceY")
                            .GetCustomAttributes(typeof(ImageAttribute), true).FirstOrDefault() as ImageAttribute)
                            ?.ImageResource;
                        var displayName = (GetType().GetProperty("StepDistanceY")
                            .GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).FirstOrDefault()
                            as LocalizedDisplayNameAttribute).DisplayName;

                        string value = CMeasurement.LengthUnit.FromMeters(StepDistanceY).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, "Y", value, true));
                    }
                }

                // Z-step distance
                if (HasDeviceStepsZ && !IsComplexFigure && FigureType != enmFigureType.MeasuringBeam && FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    // Skipped for a figure whose parent is a measuring beam, as decided at the top
                    // of the method.
                    if (isZMeasurementPossible)
                    {
                        PropertyInfo nfo = GetType().GetProperty("StepDistanceZ");
                        // Unlike the other step rows, a missing ImageAttribute falls back to the
                        // bundled Z-step image, provided the StepDistanceZ property exists.
                        ImageAttribute imageAttribute = GetType().GetProperty("StepDistanceZ").GetCustomAttributes(typeof(ImageAttribute), true).FirstOrDefault() as ImageAttribute;
                        Image img = imageAttribute != null ? imageAttribute.ImageResource :
                            (nfo == null ? null : Properties.Resources.img_step_distance_z_20x16);
                        var displayName = (GetType().GetProperty("StepDistanceZ")
                            .GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).FirstOrDefault()
                            as LocalizedDisplayNameAttribute).DisplayName;

                        string value = CMeasurement.LengthUnit.FromMeters(StepDistanceZ).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, "Z", value, true));
                    }
                }

                // D-step distance
                if (HasDeviceStepsD && !IsComplexFigure && FigureType != enmFigureType.MeasuringBeam && FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    // The diagonal step follows the same rule as the Z step, so a figure whose
                    // parent is a beam shows neither row.
                    if (isZMeasurementPossible)
                    {
                        Image img = (GetType().GetProperty("StepDistanceDiagonal").GetCustomAttributes(typeof(ImageAttribute), true).FirstOrDefault() as ImageAttribute)?.ImageResource;
                        var displayName = (GetType().GetProperty("StepDistanceDiagonal").GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).FirstOrDefault()
                            as LocalizedDisplayNameAttribute).DisplayName;

                        string value = CMeasurement.LengthUnit.FromMeters(StepDistanceDiagonal).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, "D", value, true));
                    }
                }

                // F1 X
                if (FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // Only the SCS angle with twist adds these two reference-step rows.
                    // StepDistanceZREF is labelled F1 X and StepDistanceXREF is labelled F2 X, and
                    // both have the step flag set.
                    Image img = (GetType().GetProperty("StepDistanceZREF").GetCustomAttributes(typeof(ImageAttribute), true).FirstOrDefault() as ImageAttribute)?.ImageResource;
                    var displayName = (GetType().GetProperty("StepDistanceZREF").GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).FirstOrDefault()
                        as LocalizedDisplayNameAttribute).DisplayName;

                    string value = CMeasurement.LengthUnit.FromMeters(StepDistanceZREF).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                    lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, "F1 X", value, true));

                    // The img, displayName and value variables are reused for the second reference
                    // row.
                    img = (GetType().GetProperty("StepDistanceXREF").GetCustomAttributes(typeof(ImageAttribute), true).FirstOrDefault() as ImageAttribute)?.ImageResource;
                    displayName = (GetType().GetProperty("StepDistanceXREF").GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).FirstOrDefault()
                        as LocalizedDisplayNameAttribute).DisplayName;

                    value = CMeasurement.LengthUnit.FromMeters(StepDistanceXREF).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                    lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, "F2 X", value, true));
                }

                // Figure size X
                if ((FigureSize.Length > 0) &&
                    figureType != enmFigureType.MeasuringBeam &&
                    FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints &&
                    FigureType != enmFigureType.Grid &&
                    FigureType != enmFigureType.GridUnionJack &&
                    figureType != enmFigureType.AngleCalsariaSCS &&
                    figureType != enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // Beams, grids and the SCS angle types never get a figure-size X row. Their
                    // extent is shown through the dimension rows at the top instead, when the type
                    // matches there.
                    string value = CMeasurement.LengthUnit.FromMeters(FigureSize.Length).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                    lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_figure_size_x_40x32, "X", value, false));
                }

                // Figure size Y
                if (FigureSize.Width > 0)
                {
                    // Besides the types excluded from the size X row, PitchAndRoll and Squareness
                    // are left out here. A child LineWithTwist also needs its parent to measure
                    // twist, exactly as for the Y step.
                    if (((figureType == enmFigureType.LineWithTwist) && IsChildFigure ? ParentFigure.MeasureTwist : true) &&
                        figureType != enmFigureType.MeasuringBeam &&
                        FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints &&
                        FigureType != enmFigureType.Grid &&
                        FigureType != enmFigureType.GridUnionJack &&
                        figureType != enmFigureType.PitchAndRoll &&
                        figureType != enmFigureType.AngleCalsariaSCS &&
                        figureType != enmFigureType.AngleCalsariaSCSWithTwist &&
                        figureType != enmFigureType.Squareness)
                    {
                        string value = CMeasurement.LengthUnit.FromMeters(FigureSize.Width).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_figure_size_y_40x32, "Y", value, false));
                    }
                }

                // Figure size Z
                if ((FigureSize.Height > 0) &&
                    figureType != enmFigureType.MeasuringBeam && FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints &&
                    FigureType != enmFigureType.Grid &&
                    FigureType != enmFigureType.GridUnionJack &&
                    figureType != enmFigureType.AngleCalsariaSCS &&
                    figureType != enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // The size Z row is also dropped when the parent figure is a measuring beam.
                    if (isZMeasurementPossible)
                    {
                        string value = string.Empty;
                        // Line types and complex figures show a formatted zero in the current unit
                        // instead of FigureSize.Height. Every other type that reaches this point
                        // shows its stored height.
                        if (figureType == enmFigureType.Line || figureType == enmFigureType.LineWithTwist || figureType == enmFigureType.LineWithTwist2d || figureType == enmFigureType.ComplexFigure)
                        {
                            value = CMeasurement.LengthUnit.FromMeters(0d).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
                        }
                        else
                        {
                            value = CMeasurement.LengthUnit.FromMeters(FigureSize.Height).ToString(lengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
                        }
                        lstResultDisplayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_figure_size_z_40x32, "Z", value, false));
                    }
                }

                // Rotation angle
                if (rotationAngleFixed != enmRotationAngle.Angle0)
                {
                    // These defaults remain, giving 0 and a null image, if RotationAngleFixed
                    // holds a value that the switch does not list.
                    double dblAngle = 0;
                    Image img = null;
                    switch (RotationAngleFixed)
                    {
                        case enmRotationAngle.Angle90:
                            dblAngle = 90;
                            img = Properties.Resources.img_rotation_angle_90;
                            break;
                        case enmRotationAngle.Angle180:
                            dblAngle = 180;
                            img = Properties.Resources.img_rotation_angle_180;
                            break;
                        case enmRotationAngle.Angle270:
                            dblAngle = 270;
                            img = Properties.Resources.img_rotation_angle_270;
                            break;
                    }
                    // The angle is written without unit conversion. For example, Angle270 sets
                    // 270, which becomes the text "270°".
                    string value = dblAngle.ToString() + "°";
                    lstResultDisplayProps.Add(new CFigureResultDisplayProps(img, Translation.txt_rotation_angle, value, false));
                }

            }
            catch (Exception ex)
            {
                // The failure is traced against this figure and passed to
                // CException.ShowException. Execution then falls through, so the method returns
                // whatever rows were added before the exception.
                var error = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, error);
                CException.ShowException(error);
            }
            return lstResultDisplayProps;
        }

        /// <summary>
        /// Gets the result display Assessments.
        /// </summary>
        /// <returns></returns>
        public virtual List<CAssessment> GetResultDisplayAssessments()
        {
            // Returns the figure's own list instance rather than a copy, so any change the caller
            // makes is seen by the figure as well.
            return lstAssessments;
        }

        /// <summary>
        /// Gets the step.
        /// </summary>
        /// <param name="stpMultiAxisStep">The MaxisStep.</param>
        /// <returns></returns>
        public CStep GetParallelLineStep(CStep stpMultiAxisStep)
        {
            try
            {
                // Tolerance passed to every CMts.Equals comparison below.
                double dblVariance = 0.001;
                // Only the first line flagged as cross-measuring is searched. If there is none,
                // the method returns null at once.
                CLine lin = Lines.FirstOrDefault(l => l.IsCrossMeasuringLine);
                CStep stpResult = null;
                if (lin == null) { return null; }

                // The cross-measuring line's own direction picks the coordinate: X for X lines and
                // Y for Y lines. NegZ and any unlisted direction leave the result null.
                switch (lin.MeasurementDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        // Every listed jig type performs the same match: the first step whose
                        // Point1.X or Point2.X equals the multi-axis step's StepLocation.X within
                        // the tolerance. A jig type without a case, such as JigAngularDevice,
                        // leaves the result null.
                        switch (JigType)
                        {
                            case enmJigType.JigTriangleRefLeft:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.X, stpMultiAxisStep.StepLocation.X, dblVariance) ||
                                                                          CMts.Equals(s.Point2.X, stpMultiAxisStep.StepLocation.X, dblVariance));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.X, stpMultiAxisStep.StepLocation.X, dblVariance) ||
                                                                          CMts.Equals(s.Point2.X, stpMultiAxisStep.StepLocation.X, dblVariance));
                                break;
                            case enmJigType.JigTriangleRefRight:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.X, stpMultiAxisStep.StepLocation.X, dblVariance) ||
                                                                          CMts.Equals(s.Point2.X, stpMultiAxisStep.StepLocation.X, dblVariance));
                                break;
                            case enmJigType.MeasuringBeam:
                            case enmJigType.Table:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.X, stpMultiAxisStep.StepLocation.X, dblVariance) ||
                                                                          CMts.Equals(s.Point2.X, stpMultiAxisStep.StepLocation.X, dblVariance));
                                break;
                        }
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        // For Y lines the Table jig has no case, so a table yields null here,
                        // whereas it does match on X lines.
                        switch (JigType)
                        {
                            case enmJigType.JigTriangleRefLeft:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.Y, stpMultiAxisStep.StepLocation.Y, dblVariance) ||
                                                                          CMts.Equals(s.Point2.Y, stpMultiAxisStep.StepLocation.Y, dblVariance));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.Y, stpMultiAxisStep.StepLocation.Y, dblVariance) ||
                                                                          CMts.Equals(s.Point2.Y, stpMultiAxisStep.StepLocation.Y, dblVariance));
                                break;
                            case enmJigType.JigTriangleRefRight:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.Y, stpMultiAxisStep.StepLocation.Y, dblVariance) ||
                                                                          CMts.Equals(s.Point2.Y, stpMultiAxisStep.StepLocation.Y, dblVariance));
                                break;
                            case enmJigType.MeasuringBeam:
                                stpResult = lin.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.Y, stpMultiAxisStep.StepLocation.Y, dblVariance) ||
                                                                         CMts.Equals(s.Point2.Y, stpMultiAxisStep.StepLocation.Y, dblVariance));
                                break;
                        }
                        break;
                    case enmMeasurementDirection.NegZ:
                        break;
                }
                // Null when no step matched, or when the direction or jig type has no case above.
                return stpResult;
            }
            catch (Exception ex)
            {
                // A failure is traced and shown, and the caller receives null just as for a
                // missing match.
                var error = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, error);
                CException.ShowException(error);
                return null;
            }
        }

        /// <summary>
        /// Gets the first step of the multiple axis step
        /// </summary>
        /// <param name="stpReference">The referenced step on the cTheo device.</param>
        /// <returns></returns>
        public virtual CStep GetMultiAxisStep(CStep stpReference)
        {
            try
            {
                // Tolerance for the CMts.Equals comparisons below. The center-jig comparisons do
                // not use it.
                double dblVariance = 0.001;
                // A null reference step returns null before any line is searched.
                if (stpReference == null) { return null; }

                CLine lin = null;

                // The reference step's direction picks the axis. The jig type picks which end of
                // that step must line up with a MultiAxisStepLine's location on that axis.
                switch (stpReference.MeasurementDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        switch (JigType)
                        {
                            // Left-referenced jigs align the line with Point1, within the
                            // tolerance.
                            case enmJigType.JigTriangleRefLeft:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point1.X, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                // Center jigs use plain comparisons: the line must lie after
                                // Point1 and at or before Point2. With Point1.X = 0.2 and Point2.X
                                // = 0.4, a line at 0.4 qualifies but a line at 0.2 does not.
                                lin = lstLines.FirstOrDefault(l => l.LineLocation.X > stpReference.Point1.X && l.LineLocation.X <= stpReference.Point2.X && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.JigTriangleRefRight:
                                // Right-referenced jigs align the line with Point2 instead, within
                                // the tolerance.
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point2.X, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.MeasuringBeam:
                            case enmJigType.JigAngularDevice:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point1.X, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            // Table is handled only for X-direction steps. For Y and Z directions
                            // it has no case, so the line stays null.
                            case enmJigType.Table:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.X, stpReference.Point1.X, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                        }
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        switch (JigType)
                        {
                            case enmJigType.JigTriangleRefLeft:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Y, stpReference.Point1.Y, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                lin = lstLines.FirstOrDefault(l => l.LineLocation.Y > stpReference.Point1.Y && l.LineLocation.Y <= stpReference.Point2.Y && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.JigTriangleRefRight:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Y, stpReference.Point2.Y, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.MeasuringBeam:
                            case enmJigType.JigAngularDevice:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Y, stpReference.Point1.Y, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                        }
                        break;
                    // Z directions use the same left, center and right rules, applied to the Z
                    // coordinate.
                    case enmMeasurementDirection.PosZ:
                    case enmMeasurementDirection.NegZ:
                        switch (JigType)
                        {
                            case enmJigType.JigTriangleRefLeft:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Z, stpReference.Point1.Z, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                lin = lstLines.FirstOrDefault(l => l.LineLocation.Z > stpReference.Point1.Z && l.LineLocation.Z <= stpReference.Point2.Z && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.JigTriangleRefRight:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Z, stpReference.Point2.Z, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                            case enmJigType.MeasuringBeam:
                            case enmJigType.JigAngularDevice:
                                lin = lstLines.FirstOrDefault(l => CMts.Equals(l.LineLocation.Z, stpReference.Point1.Z, dblVariance) && (l.LineType == enmLineType.MultiAxisStepLine));
                                break;
                        }
                        break;
                    default:
                        // Any other measurement direction returns null without searching.
                        return null;
                }
                // Returns the first step of the matched line, or null when no line matched.
                return lin?.FirstStep;
            }
            catch (Exception ex)
            {
                var error = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, error);
                CException.ShowException(error);
                return null;
            }
        }

        /// <summary>
        /// Gets the multiaxis device step.
        /// </summary>
        /// <param name="stp">The currently selected step.</param>
        /// <returns></returns>
        public CStep GetMultiaxisDeviceStep(CStep stp)
        {
            try
            {
                // Tolerance for the point comparisons in the step search below.
                double dblVariance = 0.001;
                // For a single-axis LineWithTwist2d the lookup stops here, before any device or
                // step is examined.
                if (this.AxisMeasurementMode == enmAxisMeasurementMode.SingleAxis && this.FigureType == enmFigureType.LineWithTwist2d)
                {
                    return null;  // there is a hz device, but we only want to stepping into the vertical
                }

                // Is there at least one multi-axis device in use?
                if (FigureDevices.FindAll(fd => fd.DeviceDirection.Abs() == stp.DeviceDirection.Abs() && fd.Device.IsMultiAxisDevice).Count == 0)
                {
                    // No figure device measuring along the step's axis, with the sign ignored, is
                    // multi-axis, so there can be no partner step.
                    return null;
                }

                // Searches every step of the figure that owns the given step's line, which may
                // differ from this figure. A match needs its Point1 to equal either end of the
                // given step within the tolerance, and a different direction. If the given step
                // lies on a cross-measuring line, the conditional is false for every candidate, so
                // the result is null. A step with the same direction, including the given step
                // itself, is never chosen.
                CStep stpResult = stp.ParentLine.ParentFigure.Lines.SelectMany(l => l.Steps).FirstOrDefault(s =>
                                       (s.Point1.Equals(stp.Point1, dblVariance) || s.Point1.Equals(stp.Point2, dblVariance)) &&
                                       (s.MeasurementDirection != stp.MeasurementDirection
                                         ? !stp.ParentLine.IsCrossMeasuringLine
                                         : false));
                if (stpResult != null)
                {
                    // Each step's measuring device is looked up in FigureDevices so the pair can
                    // be compared below.
                    var deviceOfCurrentStep = FigureDevices.GetMeasurementDevice(stp);
                    var deviceOfResultStep = FigureDevices.GetMeasurementDevice(stpResult);
                    if (deviceOfResultStep == null) { return null; }  // no device for multiaxis available?
                    // A valid pair must come from the same physical device, matched by serial
                    // number, measuring on a different axis. A different serial number, or the
                    // same axis, returns null.
                    if ((deviceOfCurrentStep.SerialNumber != deviceOfResultStep.SerialNumber) ||
                        (deviceOfCurrentStep.Axis == deviceOfResultStep.Axis)) { return null; }
                }


                // Null here means no candidate step was found. A candidate that failed a device
                // check has already returned null above.
                return stpResult;
            }
            catch (Exception ex)
            {
                var error = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, error);
                CException.ShowException(error);
                return null;
            }
        }
    }
}
