/*
 * Checks whether one CFigure is ready to be measured. It gathers translated error messages into a
 * single string and clears a shared validated flag whenever a check fails. Validate runs the
 * step-count, device-selection, device-conflict, mode, jig, axis-mode and device-activity checks
 * in a fixed order. Each check appends to the error text rather than stopping the run, and the
 * connection-line checks run only if nothing has failed so far. Many checks also select the
 * offending row in the static figure property grid through HighlightPropertyGridRow. Nothing
 * resets the flag or the error text, so a second Validate call on the same instance appends the
 * messages again and can never turn the result back to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Controls;
using System.Windows.Forms;
using System.Reflection;
using System.Windows.Media.Media3D;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Wraps a single figure and owns the outcome of validating it. IsValidated and Error are
    /// meaningful only after Validate has run.
    /// </summary>
    public class CParameterValidator
    {
        #region Attributes
        // Figure to validate
        private CFigure fig;
        /// <summary>
        /// Holds the accumulated messages, each followed by "\n\r". It stays empty while nothing
        /// has failed, although the exception path in IsStepCountValid fails without adding any
        /// text.
        /// </summary>
        private string strError = "";
        /// <summary>
        /// Starts true, and every check can only set it to false. This is why Validate can use it
        /// to decide whether the connection-line checks still run.
        /// </summary>
        private bool blnIsValidated = true;
        #endregion

        #region Properties

        /// <summary>
        /// False if some parameters are invalid
        /// </summary>
        public bool IsValidated { get { return blnIsValidated; } }
        /// <summary>
        /// Error message (if validation failed)
        /// </summary>
        public string Error { get { return strError; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fig">Figure to validate</param>
        public CParameterValidator(CFigure fig)
        {
            // Stores the reference without a null check. Validate reads fig.IsChildFigure first,
            // so a null figure throws as soon as validation starts.
            this.fig = fig;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks if figure was already measured
        /// </summary>
        /// <returns>success</returns>
        private bool IsFigureMeasured()
        {
            // Rejects re-measuring only when all three hold: the global setting forbids measuring
            // all figures, the figure is already measured, and it is not a child figure. For
            // example, a measured child figure still passes.
            if (Config.GeneralSettings.MeasureAllFigures == false && fig.IsMeasured && fig.IsChildFigure == false)
            {
                // Each check adds its own line to the shared error text, so the user sees every
                // failing check at once rather than only the first.
                strError += Translation.msg_figure_already_measured + "\n\r";
                blnIsValidated = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if user has selected all necessary devices (depending on figure type) 
        /// </summary>
        /// <returns>success</returns>
        private bool IsDeviceSelectionComplete()
        {
            // Tracks this method's own result separately from blnIsValidated, so the return value
            // reflects only the device checks below.
            bool blnIsSelected = true;

            // Terminal-input figures take their values typed in, so no devices are required and
            // every device check is skipped.
            if (fig.WayOfMeasurement == enmWayOfMeasurement.TerminalInput)
            {
                return true;
            }
            // Required devices for longitudinal measurement 
            if (fig.HasDeviceStepsX)
            {
                // No measurement device for longitudinal x found
                if (fig.MeasurementDeviceX == null)
                {
                    strError += Translation.msg_longitudinal_measurement_device_not_defined + "\n\r";
                    blnIsValidated = false;
                    blnIsSelected = false;
                    HighlightPropertyGridRow(Translation.txt_measurement_device, "X");
                }
                // No reference device for longitudinal x found and reference measurement
                // method chosen
                if (fig.ReferenceDeviceX == null && fig.WayOfMeasurement == enmWayOfMeasurement.WithReference)
                {
                    strError += Translation.msg_longitudinal_reference_device_not_defined + "\n\r";
                    blnIsValidated = false;
                    blnIsSelected = false;
                    HighlightPropertyGridRow(Translation.txt_reference_device, "X");
                }
                // The twist variant of the angle figure needs separate devices for its F1 and F2
                // surfaces, checked in addition to the main X devices above.
                if (fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // No measurement device for longitudinal x found
                    if (fig.MeasurementDeviceX_F1 == null)
                    {
                        strError += Translation.msg_longitudinal_measurement_device_f1_not_defined + "\n\r";
                        blnIsValidated = false;
                        blnIsSelected = false;
                        // For the F1/F2 rows the parent label is the translated surface name
                        // rather than an axis letter, so the grid lookup matches on that text.
                        HighlightPropertyGridRow(Translation.txt_measurement_device_f1, Translation.txt_f1_support_and_measurement_surface);

                    }
                    // No reference device for longitudinal x found and reference measurement
                    // method chosen
                    if (fig.ReferenceDeviceX_F1 == null && fig.WayOfMeasurement == enmWayOfMeasurement.WithReference)
                    {
                        strError += Translation.msg_longitudinal_reference_device_f1_not_defined + "\n\r";
                        blnIsValidated = false;
                        blnIsSelected = false;
                        HighlightPropertyGridRow(Translation.txt_reference_device_f1, Translation.txt_f1_support_and_measurement_surface);
                    }
                    // No measurement device for longitudinal x found
                    if (fig.MeasurementDeviceX_F2 == null)
                    {
                        strError += Translation.msg_longitudinal_measurement_device_f2_not_defined + "\n\r";
                        blnIsValidated = false;
                        blnIsSelected = false;
                        HighlightPropertyGridRow(Translation.txt_measurement_device_f2, Translation.txt_f2_support_and_measurement_surface);

                    }
                    // No reference device for longitudinal x found and reference measurement
                    // method chosen
                    if (fig.ReferenceDeviceX_F2 == null && fig.WayOfMeasurement == enmWayOfMeasurement.WithReference)
                    {
                        strError += Translation.msg_longitudinal_reference_device_f2_not_defined + "\n\r";
                        blnIsValidated = false;
                        blnIsSelected = false;
                        HighlightPropertyGridRow(Translation.txt_reference_device_f2, Translation.txt_f2_support_and_measurement_surface);
                    }

                }

            }
            // Required devices for transversal measurement 
            if (fig.HasDeviceStepsY)
            {
                // No measurement device for transversal y found
                if (fig.MeasurementDeviceY == null)
                {
                    strError += Translation.msg_transversal_measurement_device_not_defined + "\n\r";
                    blnIsValidated = false;
                    blnIsSelected = false;
                    HighlightPropertyGridRow(Translation.txt_measurement_device, "Y");

                }
                // No reference device for transversal y found and reference measurement
                // method chosen
                if (fig.ReferenceDeviceY == null && fig.WayOfMeasurement == enmWayOfMeasurement.WithReference &&
                    !fig.InclinationDirection.IsX())
                {
                    // Reaching here also requires that the inclination direction is not X, so a
                    // figure inclined along X needs no Y reference device even with the reference
                    // method.
                    strError += Translation.msg_transversal_reference_device_not_defined + "\n\r";
                    blnIsValidated = false;
                    blnIsSelected = false;
                    HighlightPropertyGridRow(Translation.txt_reference_device, "Y");
                }
                // In multi-axis mode the X and Y directions must use different device entries,
                // compared with Equals. The null guards stop the equality check from running on a
                // missing device, which was already reported above.
                if (fig.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis)
                {
                    if (fig.MeasurementDeviceX != null && fig.MeasurementDeviceY != null &&
                        fig.MeasurementDeviceX.Equals(fig.MeasurementDeviceY))
                    {
                        strError += Translation.msg_measurement_device_for_both_directions_equal + "\n\r";
                        blnIsValidated = false;
                        blnIsSelected = false;
                        HighlightPropertyGridRow(Translation.txt_measurement_device, "Y");
                    }
                    if (fig.ReferenceDeviceX != null && fig.ReferenceDeviceY != null && fig.ReferenceDeviceX.Equals(fig.ReferenceDeviceY))
                    {
                        strError += Translation.msg_reference_device_for_both_directions_equal + "\n\r";
                        blnIsValidated = false;
                        blnIsSelected = false;
                        HighlightPropertyGridRow(Translation.txt_reference_device, "Y");
                    }
                }
            }
            // Required devices for vertical measurement
            if (fig.HasDeviceStepsZ)
            {
                // No measurement device for vertical z found
                if (fig.MeasurementDeviceZ == null)
                {
                    strError += Translation.msg_vertical_measurement_device_not_defined + "\n\r";
                    blnIsValidated = false;
                    blnIsSelected = false;
                    HighlightPropertyGridRow(Translation.txt_measurement_device, "Z");

                }
                // No reference device for vertical z found and reference measurement
                // method chosen
                if (fig.ReferenceDeviceZ == null && fig.WayOfMeasurement == enmWayOfMeasurement.WithReference)
                {
                    strError += Translation.msg_vertical_reference_device_not_defined + "\n\r";
                    blnIsValidated = false;
                    blnIsSelected = false;
                    HighlightPropertyGridRow(Translation.txt_reference_device, "Z");
                }
            }

            // No yaw measurement device defined
            if (fig.MeasureYaw && fig.MeasurementDeviceYaw == null)
            {
                // Yaw is checked whatever the step flags are. Unlike the other device checks it
                // selects no grid row.
                strError += Translation.msg_yaw_device_not_defined + "\n\r";
                blnIsValidated = false;
                blnIsSelected = false;
            }
            // False if any required device was missing or any multi-axis pair was duplicated.
            // Validate ignores this value and relies on blnIsValidated.
            return blnIsSelected;
        }

        /// <summary>
        /// Mthod checks if two devices for point measurement are the same
        /// </summary>
        /// <returns>success</returns>
        private bool IsMeasurementDeviceConflictiv()
        {
            // Flattens the steps of all lines and fails when at least one step is disabled but not
            // dirty while X and Y share one multi-axis measurement device (same serial number).
            // For example, a 2D device assigned to both X and Y with one untouched disabled step
            // is rejected, and the X measurement row is selected.
            if (fig.Lines.SelectMany(ln => ln.Steps).ToList()
                .FindAll(stp => stp.IsDisabled == true && stp.IsDirty == false).Count > 0 &&
            fig.MeasurementDeviceX != null && fig.MeasurementDeviceY != null &&
                    fig.MeasurementDeviceX.SerialNumber == fig.MeasurementDeviceY.SerialNumber &&
                    fig.MeasurementDeviceX.IsMultiAxisDevice &&
                    fig.MeasurementDeviceY.IsMultiAxisDevice)
            {
                HighlightPropertyGridRow(Translation.txt_measurement_device, "X");
                strError += Translation.msg_partial_surface_cannot_be_measured_with_2d_device + "\n\r";
                blnIsValidated = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mthod checks if two devices for point measurement are the same
        /// </summary>
        /// <returns>success</returns>
        private bool IsReferenceDeviceConflictiv()
        {

            bool blnIsValid = true;
            // Reference conflicts are checked only with the reference method, and only when no
            // non-measurement figure device is of the Optocator type. If any reference-side device
            // is an Optocator, the whole method is skipped and returns true.
            if (fig.WayOfMeasurement == enmWayOfMeasurement.WithReference && fig.FigureDevices.Where(p => p.IsMeasurementDevice == false &&
                p.Device.MeasurementDeviceType == enmMeasurementDeviceType.Optocator).Count() == 0)
            {
                // Checking longitudinal x devices
                if (fig.HasDeviceStepsX )
                {
                    if (fig.MeasurementDeviceX != null)
                    {
                        // Compares serial numbers rather than using Equals, so two entries that
                        // point to the same physical device still count as a conflict.
                        if (fig.ReferenceDeviceX != null && fig.MeasurementDeviceX.SerialNumber == fig.ReferenceDeviceX.SerialNumber)
                        {
                            // The grid row to select depends on the figure type: angle figures
                            // label the X direction by the L2 length, and the twist variant uses
                            // its angle reference row.
                            if (fig.FigureType == enmFigureType.AngleCalsariaSCS)
                            {
                                HighlightPropertyGridRow(Translation.txt_reference_device, Translation.txt_l2_length);
                            }
                            else if (fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                            {
                                HighlightPropertyGridRow(Translation.txt_reference_device_angle, Translation.txt_l2_length);
                            }
                            else
                            {
                                HighlightPropertyGridRow(Translation.txt_reference_device, "X");
                            }
                            strError += Translation.msg_measurement_and_reference_device_longitudinal_equal + "\n\r";
                            blnIsValidated = false;
                            blnIsValid = false;
                        }
                        // When there is no Y measurement device, an X measurement device that
                        // shares its serial number with the Y reference device also conflicts.
                        if (fig.MeasurementDeviceY == null && fig.ReferenceDeviceY != null &&
                            fig.MeasurementDeviceX.SerialNumber == fig.ReferenceDeviceY.SerialNumber)
                        {
                            HighlightPropertyGridRow(Translation.txt_reference_device, "Y");
                            strError += Translation.msg_measurement_device_longitudinal_and_reference_device_vertical_equal + "\n\r";
                            blnIsValidated = false;
                            blnIsValid = false;
                        }
                    }
                    // The F1/F2 pairs are compared whenever both devices are present, independent
                    // of the figure type.
                    if (fig.MeasurementDeviceX_F1 != null && fig.ReferenceDeviceX_F1 != null && fig.MeasurementDeviceX_F1.SerialNumber == fig.ReferenceDeviceX_F1.SerialNumber)
                    {
                        HighlightPropertyGridRow(Translation.txt_reference_device_f1, Translation.txt_f1_support_and_measurement_surface);
                        strError += Translation.msg_measurement_and_reference_device_longitudinal_equal + "\n\r";
                        blnIsValidated = false;
                        blnIsValid = false;
                    }
                    if (fig.MeasurementDeviceX_F2 != null && fig.ReferenceDeviceX_F2 != null && fig.MeasurementDeviceX_F2.SerialNumber == fig.ReferenceDeviceX_F2.SerialNumber)
                    {
                        HighlightPropertyGridRow(Translation.txt_reference_device_f2, Translation.txt_f2_support_and_measurement_surface);
                        strError += Translation.msg_measurement_and_reference_device_longitudinal_equal + "\n\r";
                        blnIsValidated = false;
                        blnIsValid = false;
                    }

                }
                // Checking transversal y devices
                if (fig.HasDeviceStepsY )
                {
                    if (fig.MeasurementDeviceY != null && fig.ReferenceDeviceY != null)
                    {
                        // Both Y devices are known to be non-null here, so serial numbers can be
                        // compared directly.
                        if (fig.MeasurementDeviceY.SerialNumber == fig.ReferenceDeviceY.SerialNumber)
                        {
                            HighlightPropertyGridRow(Translation.txt_reference_device, "Y");
                            strError += Translation.msg_measurement_and_reference_device_transversal_equal + "\n\r";
                            blnIsValidated = false;
                            blnIsValid = false;
                        }
                        //add rule for Y: reference device has to be X and measurement device has to be Y
                        if (fig.MeasurementDeviceX != null && fig.MeasurementDeviceY != null &&
                            fig.MeasurementDeviceX.SerialNumber == fig.MeasurementDeviceY.SerialNumber &&
                            fig.MeasurementDeviceX.IsMultiAxisDevice &&
                            fig.MeasurementDeviceY.IsMultiAxisDevice && fig.ReferenceDeviceX != null && fig.ReferenceDeviceX.Equals(fig.ReferenceDeviceY))
                        {
                            // Reached when X and Y share one multi-axis measurement device and the
                            // X reference equals the Y reference. A 2D measurement cannot then
                            // tell the two directions apart.
                            HighlightPropertyGridRow(Translation.txt_reference_device, "Y");
                            strError += Translation.msg_reference_device_invalid_for_2d_measurement + "\n\r";
                            blnIsValidated = false;
                            blnIsValid = false;
                        }
                    }

                }

                // Checking vertical z devices
                if (fig.HasDeviceStepsZ )
                {
                    if (fig.MeasurementDeviceZ != null && fig.ReferenceDeviceZ != null &&
                            fig.MeasurementDeviceZ.SerialNumber == fig.ReferenceDeviceZ.SerialNumber)
                    {
                        // Same conflict rule as for X and Y, applied to the vertical pair.
                        strError += Translation.msg_measurement_and_reference_device_vertical_equal + "\n\r";
                        blnIsValidated = false;
                        blnIsValid = false;
                        HighlightPropertyGridRow(Translation.txt_measurement_device, "Z");
                    }

                }

                // Checking roll device
                if (fig.HasRotation && fig.ReferenceDeviceX != null && fig.ReferenceDeviceY != null && 
                    fig.ReferenceDeviceX.SerialNumberWithAxis == fig.ReferenceDeviceY.SerialNumberWithAxis)
                {
                    // The roll check compares SerialNumberWithAxis rather than SerialNumber, so
                    // one device used on two different axes passes and only the exact same device
                    // axis in both directions fails.
                    strError += Translation.msg_reference_device_for_both_directions_equal + "\n\r";
                    blnIsValidated = false;
                    blnIsValid = false;
                    HighlightPropertyGridRow(Translation.txt_reference_device, "X");
                }
            }

            // Stays true when the reference method is not used or an Optocator reference is
            // present, because the block above is then skipped.
            return blnIsValid;
        }

        /// <summary>
        /// Mthod checks if a measuring mode is set
        /// </summary>
        /// <returns>success</returns>
        private bool IsWayOfMeasurementSet()
        {
            // NONE means no measuring mode was chosen, and no other check can settle that.
            if (fig.WayOfMeasurement == enmWayOfMeasurement.NONE)
            {
                strError += Translation.err_way_of_measurement_not_defined + "\n\r";
                blnIsValidated = false;
                return false;
            }
            return true;
        }

        public bool IsJigTypeSet()
        {
            // Any jig that is set passes. Without one, only GuideWay figures with a horizontal or
            // one-above-other vertical base figure fail, and all other cases return true.
            if (fig.JigType != enmJigType.NONE)
                return true;
            if (fig.FigureType == enmFigureType.GuideWay)
            {
                if (fig.BaseFigure == enmBaseFigures.GuidewayHorizontal || fig.BaseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
                {
                    strError += Translation.err_no_jig_defined + "\n\r";
                    blnIsValidated = false;
                    return false;
                }   
            }
            else
            {
                return true;
            }
            return true;
            
        }

        public bool IsAxisMeasurementModeSet()
        {
            // && binds tighter than ||, so this reads as (GuideWay and horizontal base figure) or
            // PitchAndRoll. Only these figures need an axis measurement mode.
            if (fig.FigureType == enmFigureType.GuideWay && fig.BaseFigure == enmBaseFigures.GuidewayHorizontal ||
                fig.FigureType == enmFigureType.PitchAndRoll)
            {
                if (fig.AxisMeasurementMode == enmAxisMeasurementMode.NONE)
                {
                    strError += Translation.err_axis_measurement_mode_not_defined + "\n\r";
                    blnIsValidated = false;
                    return false;
                }
            }
            return true;
        }

        // Check if selected FigureDevices are active.
        private bool IsDeviceActive()
        {
            // A device counts as inactive when its DeviceStates text equals the translated
            // not-active text. Grouping by name lists a device used in several directions only
            // once.
            List<CFigureDevice> lstInvalidDevices = fig.FigureDevices.FindAll(p =>
                p.Device.DeviceStates == Translation.txt_not_active).GroupBy(p => p.Device.Name).Select(p => p.First()).ToList();
            if (lstInvalidDevices.Count > 0)
            {
                strError += Translation.msg_following_devices_are_not_active + ":\n\r";
                foreach (CFigureDevice dev in lstInvalidDevices)
                {

                    strError += dev.Device.Name + "\n\r";
                }
                // Only the first inactive device gets a grid row selected. "Pos" is removed from
                // its direction name so the name can match a parent row label such as an axis
                // letter.
                if (!lstInvalidDevices.First().Device.IsReferenceDevice)
                {
                    this.HighlightPropertyGridRow(Translation.txt_measurement_device, lstInvalidDevices.First().DeviceDirection.ToString().Replace("Pos", ""));
                }
                else
                {
                    this.HighlightPropertyGridRow(Translation.txt_reference_device, lstInvalidDevices.First().DeviceDirection.ToString().Replace("Pos", ""));
                }
                blnIsValidated = false;
                return false;
            }
            return true;
        }

        //Check if two guideway figures are connected if connect figures-Flag is enabled
        private bool IsConnectionLineDrawn()
        {
            // Only figures with ConnectPoints set need a child figure marked as a connection
            // figure.
            if (fig.ConnectPoints)
            {
                if (fig.ChildFigures.Find(p => p.IsConnectionFigure) == null)
                {
                    strError += Translation.msg_connection_line_between_two_points_must_be_drawn + ":\n\r";
                    blnIsValidated = false;
                    return false;
                }
            }
            return true;
        }


        //Check if a global reference is used for coplanarity when points are connected
        private bool IsGlobalReferenceUsedForCoplanarity()
        {
            // For the two coplanarity base figures with connected points, using the same reference
            // device name for X and Y fails, because a global reference is then required.
            if (fig.BaseFigure == enmBaseFigures.CoplanarityManualTwoLines || fig.BaseFigure == enmBaseFigures.CoplanarityTwoCircles)
            { 
                if (fig.ConnectPoints && fig.ReferenceDeviceX != null && fig.ReferenceDeviceY != null &&
                    fig.ReferenceDeviceX.Name == fig.ReferenceDeviceY.Name)
                {
                    strError += Translation.msg_global_reference_must_be_used_for_coplanarity + "\n\r";
                    blnIsValidated = false;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Verifies if the two selected points are connected by a line with horizontal
        /// and / or vertical orientation if user selected vertical and horizontal
        /// reference direction.
        /// </summary>
        /// <returns>success</returns>
        private bool IsConnectionLineHorizontalOrVertical()
        {
            // Only applies when points are connected and X and Y use the same reference device
            // name, because that single reference then allows only axis-aligned connections.
            if (fig.ConnectPoints && fig.ReferenceDeviceX != null && fig.ReferenceDeviceY != null &&
                    fig.ReferenceDeviceX.Name == fig.ReferenceDeviceY.Name)
            {
                // Gathers the lines of every connection child figure, so several connection
                // figures are all checked.
                List<CLine> lstConLines = fig.ChildFigures.FindAll(p => p.IsConnectionFigure).SelectMany(p => p.Lines).ToList();
                foreach (CLine ln in lstConLines)
                {
                    // A line passes if its first and last points share X or share Y. For example,
                    // (0,0) to (5,0) passes, while (0,0) to (5,3) fails. The loop does not stop
                    // early, so every offending line is reported.
                    if (ln.GetAllPoints().First().X != ln.GetAllPoints().Last().X &&
                        ln.GetAllPoints().First().Y != ln.GetAllPoints().Last().Y)
                    {
                        strError += Translation.msg_connection_line + " " + ln.ParentFigure.FigureName + " " +
                        Translation.msg_must_be_in_horizontal_or_vertical_direction  + ", " + 
                        Translation.msg_since_reference_device_is_the_same_in_x_and_y_direction + "!\n\r"; 
                        blnIsValidated = false;
                    }
                }
                // Tests the shared flag, so this also returns false when IsConnectionLineDrawn or
                // IsGlobalReferenceUsedForCoplanarity failed just before it in Validate.
                if (!blnIsValidated)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Verifies if a step count entered in figure is too high for measurement device
        /// </summary>
        private bool IsStepCountValid()
        {
            // Any exception, for example First finding no matching grid row, is traced and fails
            // validation without adding a message.
            try
            {
                // Beams, grids and angle figures all need a height before any step counts are
                // compared.
                if (fig.FigureType == enmFigureType.MeasuringBeam || fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints ||
                    fig.FigureType == enmFigureType.Grid || fig.FigureType == enmFigureType.GridUnionJack ||
                    fig.FigureType == enmFigureType.AngleCalsariaSCS || fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // A zero height fails at once, and the steps along X, Y or Z are not checked.
                    if (fig.ObjectHeight == 0)
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item => item.Label.Contains(Translation.txt_height)).Select();
                        strError += Translation.msg_invalid_height + "\n\r";
                        blnIsValidated = false;
                        return false;
                    }
                }
                if (fig.FigureType == enmFigureType.MeasuringBeam ||
                    fig.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints ||
                    fig.FigureType == enmFigureType.Grid || fig.FigureType == enmFigureType.GridUnionJack)
                {
                    // Step count times step distance plus both margins must fit in the object
                    // length. Both sides are rounded to 4 decimals so floating-point noise does
                    // not fail an exact fit. For example, 10 steps of 0.1 plus margins of 0.05
                    // each could compute to just above 1.1, but after rounding it equals a length
                    // of 1.1 and passes.
                    if (Math.Round(fig.StepCountX * fig.StepDistanceX + fig.Margin.Left + fig.Margin.Right, 4, MidpointRounding.AwayFromZero) > Math.Round(fig.ObjectLength, 4, MidpointRounding.AwayFromZero))
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim() == "X")
                            .Select();
                        strError += Translation.msg_change_step_count_x + "\n\r";
                        blnIsValidated = false;
                        return false;
                    }
                    // Y is checked only when twist is measured or the figure is a grid, since
                    // otherwise no Y steps are laid out across the width.
                    if ((fig.MeasureTwist || fig.FigureType == enmFigureType.Grid || fig.FigureType == enmFigureType.GridUnionJack) && Math.Round(fig.StepCountY * fig.StepDistanceY + fig.Margin.Front + fig.Margin.Back, 4, MidpointRounding.AwayFromZero) > Math.Round(fig.ObjectWidth, 4, MidpointRounding.AwayFromZero))
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Trim() == "Y")
                            .Select();
                        strError += Translation.msg_change_step_count_y + "\n\r";
                        blnIsValidated = false;
                        return false;
                    }
                }
                else if (fig.FigureType == enmFigureType.AngleCalsariaSCS || fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // Angle figures compare each track without margins. The REF tracks belong to
                    // the F2 (X) and F1 (Z) surfaces.
                    double length = Math.Round(fig.StepCountX * fig.StepDistanceX, 4, MidpointRounding.AwayFromZero);
                    double width = Math.Round(fig.StepCountY * fig.StepDistanceY, 4, MidpointRounding.AwayFromZero);
                    double height = Math.Round(fig.StepCountZ * fig.StepDistanceZ, 4, MidpointRounding.AwayFromZero);
                    double lengthREF = Math.Round(fig.StepCountXREF * fig.StepDistanceXREF, 4, MidpointRounding.AwayFromZero);
                    double heightREF = Math.Round(fig.StepCountZREF * fig.StepDistanceZREF, 4, MidpointRounding.AwayFromZero);
                    // Each failed track returns at once, so at most one step-count message is
                    // added per call.
                    if (length > Math.Round(fig.ObjectLength, 4, MidpointRounding.AwayFromZero)) //X-Spur
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                (item.Label.Contains(Translation.txt_step_count_length) || item.Label.Contains(Translation.txt_step_count)) && item.Parent.Label.Contains(Translation.txt_l2_length))
                            .Select();
                        strError += Translation.msg_change_step_count_x + "\n\r"; 
                        blnIsValidated = false;
                        return false;
                    }
                    if (fig.MeasureTwist && width > Math.Round(fig.ObjectWidth, 4, MidpointRounding.AwayFromZero)) //Y-Spur
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                item.Label.Contains(Translation.txt_step_count) && item.Parent.Label.Contains(Translation.txt_b_width))
                            .Select();
                        strError += Translation.msg_change_step_count_y + "\n\r";
                        blnIsValidated = false;
                        return false;
                    }
                    if (height > Math.Round(fig.ObjectHeight, 4, MidpointRounding.AwayFromZero)) //Z-Spur
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                (item.Label.Contains(Translation.txt_step_count_height) || item.Label.Contains(Translation.txt_step_count)) && item.Parent.Label.Contains(Translation.txt_l1_height))
                            .Select();
                        strError += Translation.msg_change_step_count_z + "\n\r";
                        blnIsValidated = false;
                        return false;
                    }
                    // The F2 track runs along the length and the F1 track along the height. Both
                    // are checked only when twist is measured.
                    if (fig.MeasureTwist && lengthREF > Math.Round(fig.ObjectLength, 4, MidpointRounding.AwayFromZero)) //X-Spur F2
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                item.Label.Contains(Translation.txt_step_count_f2) && item.Parent.Label.Contains(Translation.txt_f2_support_and_measurement_surface))
                            .Select();
                        strError += Translation.msg_change_step_count_f2 + "\n\r"; 
                        blnIsValidated = false;
                        return false;
                    }
                    if (fig.MeasureTwist && heightREF > Math.Round(fig.ObjectHeight, 4, MidpointRounding.AwayFromZero)) //Z-Spur F1
                    {
                        PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                            .First(item =>
                                item.Label.Contains(Translation.txt_step_count_f1) && item.Parent.Label.Contains(Translation.txt_f1_support_and_measurement_surface))
                            .Select();
                        strError += Translation.msg_change_step_count_f1 + "\n\r";
                        blnIsValidated = false;
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Traces the exception together with this method's identity for diagnosis.
                ErrorEventArguments eventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eventArgs);
                blnIsValidated = false;
                return false;
            }
        }

        /// <summary>
        /// Returns nothing and only adds a message. A grid with fewer than 2 steps in X or Y fails
        /// only when the figure's measurement device is multi-axis, for example 1 by 5 steps with a
        /// 2D device.
        /// </summary>
        private void IsStepCountGridValid()
        {
            if (fig.FigureType == enmFigureType.Grid)
            {
                if (fig.StepCountX < 2 || fig.StepCountY < 2)
                {
                    if (fig.IsMeasurementDeviceMultiaxis())
                    {
                        strError += Translation.msg_at_least_two_steps_in_x_and_y_direction_required + " " +
                        Translation.msg_in_case_of_2D_measurement_device + " " +
                        Translation.msg_either_increase_step_count_in_x_and_y_direction_or_use_different_measurement_device + "\n\r";
                        blnIsValidated = false;
                    }
                }
            }
        }
        /// <summary>
        /// Selects and highlights the given row in object propertygrid
        /// </summary>
        /// <param name="strDevice">row header</param>
        /// <param name="strDirection">row direction</param>
        private void HighlightPropertyGridRow(string strDevice, string strDirection)
        {
            // Selects the first row whose trimmed label equals strDevice and whose parent's
            // trimmed label equals strDirection.
            try
            {
                PropertyGridExtensions.EnumerateAllItems(UFigurePropertyGrid.objFigurePropertyGrid)
                    .First(item => item.Label.Trim() == strDevice && item.Parent.Label.Trim() == strDirection)
                    .Select();
            }
            catch (Exception ex)
            {
                // First throws when no row matches. The exception is only traced, so a missing row
                // does not stop validation or change the result.
                ErrorEventArguments eventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eventArgs);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks all other parameters of item (depending on figure type)
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            // Step counts are checked only for top-level figures, not for child figures.
            if (fig.IsChildFigure == false)
                IsStepCountValid();
            // All of these checks run even after an earlier one has failed, and their return
            // values are ignored. The result comes only from blnIsValidated, so every message is
            // collected in one pass.
            IsStepCountGridValid();
            IsFigureMeasured();
            IsDeviceSelectionComplete();
            IsMeasurementDeviceConflictiv();
            IsReferenceDeviceConflictiv();
            IsWayOfMeasurementSet();
            IsJigTypeSet();
            IsAxisMeasurementModeSet();
            IsDeviceActive();
            // The connection-line checks run only if everything above passed.
            // IsConnectionLineHorizontalOrVertical relies on this, because it reads the shared
            // flag.
            if (blnIsValidated)
            {
                IsConnectionLineDrawn();
                IsGlobalReferenceUsedForCoplanarity();
                IsConnectionLineHorizontalOrVertical();
            }
            // True only if no check cleared the flag, including the silent exception path in
            // IsStepCountValid.
            return blnIsValidated;
        }
        #endregion
    }
}
