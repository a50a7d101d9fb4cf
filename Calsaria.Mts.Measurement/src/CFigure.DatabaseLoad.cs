/*
 * Loads one figure's persisted state from the database. InitObjectData copies a figure row column
 * by column into this object, then calls loaders that query the child tables by this figure's ID
 * (measurement devices, assessments, connection measurements) and finally recalculates size,
 * bounds and object size. The call order matters: LoadChildFigures runs before
 * LoadMeasurementDevicesDB because the device loader walks the loaded child figures to give them
 * instruments. SaveMeasurementDevicesDB is the write counterpart for the device table. Errors
 * inside each method are traced and shown to the user instead of being rethrown.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Controls;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
        #region Methods

        #region General
        /// <summary>
        /// Returns true when every column was read and the loaders were called, false when an
        /// exception escapes to the outer catch. LoadMeasurementDevicesDB, LoadAssessments and
        /// LoadConnectionMeasurements catch their own exceptions, so a failure inside one of them
        /// still ends with true.
        /// </summary>
        public bool InitObjectData(DataRow dr)
        {
            try 
            {
                // Paired with TraceEndMethod in the finally block, so the trace stays balanced on
                // both the success path and the failure path.
                CTrace.TraceStartMethod(dr);

                // Stamps the configured unit onto the figure's Length properties before any data
                // is loaded, so values handled later carry the general setting.
                SetLengthUnit(Config.GeneralSettings.LengthUnit);
                // The nullable IDs map DBNull to null. Most other columns have no DBNull check,
                // and Convert throws InvalidCastException on DBNull, which lands in the outer
                // catch and makes the method return false.
                this.ID = dr["id"] == System.DBNull.Value ? null : (int?)Convert.ToInt32(dr["id"]);
                // A null base figure becomes enum value 0 rather than null, because this field is
                // not nullable.
                this.baseFigure = (enmBaseFigures)(dr["base_figure_id"] == System.DBNull.Value ? 0 : Convert.ToByte(dr["base_figure_id"]));
                this.MeasurementID = dr["id_measurement"] == System.DBNull.Value ? null : (int?)Convert.ToInt32(dr["id_measurement"]);
                this.FigureTemplateGroupID = dr["id_figure_template_group"] == System.DBNull.Value ? null : (short?)Convert.ToInt16(dr["id_figure_template_group"]);
                this.FigureNumber = Convert.ToInt16(dr["figure_number"]);
                // Name and description go through the scripted-value translation with the resource
                // manager. The template name is stored as read. Convert.ToString turns DBNull into
                // an empty string, so these text columns never throw.
                this.strFigureName = CMts.TranslateScriptedValue(Translation.ResourceManager, Convert.ToString(dr["figure_name"]));
                this.strFigureTemplateName = Convert.ToString(dr["figure_template_name"]);
                this.strDescription = CMts.TranslateScriptedValue(Translation.ResourceManager, Convert.ToString(dr["description"]));
                this.figureType = (enmFigureType)Convert.ToByte(dr["figure_type"]);
                this.RepeatingFiguresCount = Convert.ToByte(dr["repeating_figures_count"]);

                // The location is narrowed from double to float per axis, while ObjectSize below
                // keeps full double precision.
                this.ObjectLocation = new CPoint3D((float)Convert.ToDouble(dr["location_x"]), (float)Convert.ToDouble(dr["location_y"]),
                    (float)Convert.ToDouble(dr["location_z"]), 3);
                this.ObjectSize = new CSize3D(Convert.ToDouble(dr["object_size_length"]), Convert.ToDouble(dr["object_size_width"]),
                    Convert.ToDouble(dr["object_size_height"]));

                // The enum casts do not validate. A stored number with no matching member still
                // becomes an enum value, so later switches on these fields can see unnamed values.
                this.WayOfMeasurement = (enmWayOfMeasurement)Convert.ToInt16(dr["way_of_measurement"]);
                this.blnMeasureYaw = Convert.ToBoolean(dr["measure_yaw"]);
                this.JigType = (enmJigType)Convert.ToByte(dr["jig_type"]);
                this.AxisMeasurementMode = (enmAxisMeasurementMode)Convert.ToByte(dr["axis_measurement_mode"]);
                this.guideWayType = (enmGuideWayType)Convert.ToByte(dr["guideway_type"]);
                this.CoordinatePlain = (enmCoordinatePlain)Convert.ToByte(dr["coordinate_plain"]);
                this.MeasurementDirection = (enmMeasurementDirection)Convert.ToByte(dr["measurement_direction"]);
                this.InclinationDirection = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction"]);
                this.InclinationDirectionZ = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction_z"]);
                this.rotationAngleFixed = (enmRotationAngle)Convert.ToInt16(dr["rotation_angle_fixed"]);
                this.dblRadius = Convert.ToDouble(dr["radius"]);
                this.dblRotationAngle = Convert.ToDouble(dr["rotation_angle"]);

                // Each axis has a working step count and distance plus a separate REF count and
                // distance, followed by a density byte. The Y and Z blocks below repeat this
                // layout.
                this.StepCountX = Convert.ToInt16(dr["step_count_x"]);
                this.StepCountXREF = Convert.ToInt16(dr["step_count_x_ref"]);
                this.StepDistanceX = Convert.ToDouble(dr["step_distance_x"]);
                this.StepDistanceXREF = Convert.ToDouble(dr["step_distance_x_ref"]);
                this.StepDensityX = Convert.ToByte(dr["step_density_x"]);

                this.StepCountY = Convert.ToInt16(dr["step_count_y"]);
                this.StepCountYREF = Convert.ToInt16(dr["step_count_y_ref"]);
                this.StepDistanceY = Convert.ToDouble(dr["step_distance_y"]);
                this.StepDistanceYREF = Convert.ToDouble(dr["step_distance_y_ref"]);
                this.StepDensityY = Convert.ToByte(dr["step_density_y"]);

                this.StepCountZ = Convert.ToInt16(dr["step_count_z"]);
                this.StepDistanceZ = Convert.ToDouble(dr["step_distance_z"]);
                this.StepCountZREF = Convert.ToInt16(dr["step_count_z_ref"]);
                this.StepDistanceZREF = Convert.ToDouble(dr["step_distance_z_ref"]);
                this.StepDensityZ = Convert.ToByte(dr["step_density_z"]);

                this.StepCountDiagonal = Convert.ToInt16(dr["step_count_diagonal"]);
                this.StepDistanceDiagonal = Convert.ToDouble(dr["step_distance_diagonal"]);
                this.NumberOfRotations = Convert.ToByte(dr["number_of_rotations"]);
                this.rotationDirection = (enmRotationDirection)Convert.ToByte(dr["rotation_direction"]);

                this.shtStartPosition = Convert.ToInt16(dr["start_position"]);
                this.dblTolerance = Convert.ToDouble(dr["tolerance"]);
                this.blnCanDrawSineFit = Convert.ToBoolean(dr["can_draw_sine_fit"]);
                this.referenceLinePosition = (enmReferenceLinePosition)Convert.ToByte(dr["reference_line_position"]);

                // Margins are rounded to three decimals, with midpoint values moving away from
                // zero. For example, 2.0004 becomes 2.0 and 2.0006 becomes 2.001.
                this.margin.Left = Math.Round(Convert.ToDouble(dr["margin_left"]), 3, MidpointRounding.AwayFromZero);
                this.margin.Right = Math.Round(Convert.ToDouble(dr["margin_right"]), 3, MidpointRounding.AwayFromZero);
                this.margin.Back = Math.Round(Convert.ToDouble(dr["margin_back"]), 3, MidpointRounding.AwayFromZero);
                this.margin.Front = Math.Round(Convert.ToDouble(dr["margin_front"]), 3, MidpointRounding.AwayFromZero);
                this.margin.Top = Math.Round(Convert.ToDouble(dr["margin_top"]), 3, MidpointRounding.AwayFromZero);
                this.margin.Bottom = Math.Round(Convert.ToDouble(dr["margin_bottom"]), 3, MidpointRounding.AwayFromZero);

                scalaXPosition = (enmScalaPosition)Convert.ToByte(dr["scala_x_pos"]);
                scalaYPosition = (enmScalaPosition)Convert.ToByte(dr["scala_y_pos"]);
                scalaZPosition = (enmScalaPosition)Convert.ToByte(dr["scala_z_pos"]);
                assessmentScalaXPosition = (enmScalaPosition)Convert.ToByte(dr["ass_scala_x_pos"]);
                assessmentScalaYPosition = (enmScalaPosition)Convert.ToByte(dr["ass_scala_y_pos"]);
                assessmentScalaZPosition = (enmScalaPosition)Convert.ToByte(dr["ass_scala_z_pos"]);

                blnHasMainScalaPerFigure = Convert.ToBoolean(Convert.ToBoolean(dr["has_main_scala_per_figure"]));
                blnHasAssessmentScalaPerFigure = Convert.ToBoolean(dr["has_ass_scala_per_figure"]);
                blnMeasureLongitudinalLine = Convert.ToBoolean(dr["measure_longitudinal_line"]);
                blnMeasureTwist = Convert.ToBoolean(dr["measure_twist"]);
                strShowGridProposal = Convert.ToString(dr["show_grid_proposal"]);
                this.blnUseBesselPoints = Convert.ToBoolean(dr["use_bessel_points"]);
                this.blnConnectPoints = Convert.ToBoolean(dr["connect_points"]);
                this.blnMeasureSubfiguresFirst = Convert.ToBoolean(dr["measure_subfigures_first"]);
                this.blnIsConnectionFigure = Convert.ToBoolean(dr["is_connection_figure"]);

                dblDistanceCenteredBetweenSupportPoints = Convert.ToDouble(dr["distance_centered_between_support_points"]);
                dblObjectLength = Convert.ToDouble(dr["object_length"]);
                dblObjectWidth = Convert.ToDouble(dr["object_width"]);
                dblObjectHeight = Convert.ToDouble(dr["object_height"]);
                ChangeOfLocation = (enmAngleCalsariaSCSChangeOfLocation)Convert.ToByte(dr["change_of_location"]);
                TwistSymmetry = (enmTwistSymmetry)Convert.ToByte(dr["twist_symmetry"]);
                TwistSymmetryRadial = (enmTwistSymmetryRadial)Convert.ToByte(dr["twist_symmetry_radial"]);

                measurementBaseType = (enmMeasurementBaseType)Convert.ToByte(dr["measurement_base_type"]);
                // The measurement bases object reads its own columns from the same row. It is
                // built after measurementBaseType is set.
                this.objMeasurementBases = new CMeasurementBases(dr);

                this.dblInstrumentAngularError = Convert.ToDouble(dr["instrument_angular_error"]);
                this.dblInstrumentParalelismError = Convert.ToDouble(dr["instrument_paralelism_error"]);
                this.dblStandardDeviationAngularError = Convert.ToDouble(dr["standard_deviation"]);
                blnIsStandardDeviationAngularErrorCalculated = Convert.ToBoolean(dr["is_standard_deviation_calculated"]);
                dblStandardDeviationParallelismError = Convert.ToDouble(dr["standard_deviation_parallelism"]);
                blnIsStandardDeviationParallelismErrorCalculated = Convert.ToBoolean(dr["is_standard_deviation_parallelism_calculated"]);

                // This inner try keeps a bad height-difference string from failing the whole load.
                // Whatever cells were written before the exception stay written, the rest keep
                // their previous values, and loading continues with the flags below.
                try
                {
                    // The five matrices are only parsed when ConnectPoints is true. Otherwise they
                    // keep whatever they held before.
                    if (ConnectPoints)
                    {
                        // Running index into the flat split arrays. It equals i*6+j, so cell [2,3]
                        // reads element 15, and all 36 cells read elements 0 to 35 in row-major
                        // order.
                        int shtHelpCount = 0;

                        string[] aryStandardDeviationHeightDifference = Convert.ToString(dr["arr_standard_deviation_height_difference"]).Split(';');
                        string[] aryIsStandardDeviationHeightDifferenceCalculated = Convert.ToString(dr["arr_is_standard_deviation_height_difference_calculated"]).Split(';');
                        string[] aryHeightDifference = Convert.ToString(dr["arr_height_difference"]).Split(';');
                        string[] aryHeightDifferenceWithoutRef = Convert.ToString(dr["arr_height_difference_without_ref"]).Split(';');
                        string[] aryHeightDifferenceOnlyRef = Convert.ToString(dr["arr_height_difference_only_ref"]).Split(';');

                        // The five matrices are filled together cell by cell, not one after
                        // another. A failure at cell k therefore leaves cells before k written in
                        // all five matrices.
                        for (int i = 0; i < 6; i++)
                        {
                            for (int j = 0; j < 6; j++)
                            {
                                if (aryStandardDeviationHeightDifference.Length > 0)
                                    arrStandardDeviationHeightDifference[i, j] = Convert.ToDouble(aryStandardDeviationHeightDifference.ElementAt(shtHelpCount));

                                // Convert.ToBoolean(string) accepts only "True" or "False",
                                // ignoring case and surrounding whitespace; anything else throws
                                // and stops the parse here.
                                if (aryIsStandardDeviationHeightDifferenceCalculated.Length > 0)
                                    arrIsStandardDeviationHeightDifferenceCalculated[i, j] = Convert.ToBoolean(aryIsStandardDeviationHeightDifferenceCalculated.ElementAt(shtHelpCount));

                                if (aryHeightDifference.Length > 0)
                                    arrHeightDifference[i, j] = Convert.ToDouble(aryHeightDifference.ElementAt(shtHelpCount));

                                if (aryHeightDifferenceWithoutRef.Length > 0)
                                    arrHeightDifferenceWithoutRef[i, j] = Convert.ToDouble(aryHeightDifferenceWithoutRef.ElementAt(shtHelpCount));

                                if (aryHeightDifferenceOnlyRef.Length > 0)
                                    arrHeightDifferenceOnlyRef[i, j] = Convert.ToDouble(aryHeightDifferenceOnlyRef.ElementAt(shtHelpCount));

                                // Advanced once per cell for all five matrices, so every matrix
                                // reads the same element position.
                                shtHelpCount += 1;
                            }
                        }
                    }

                }
                catch
                {
                    //ignore errors
                }

                // The position and state flags below feed the device hand-off in
                // LoadMeasurementDevicesDB, which checks HasConnectionFigureDevice on each child
                // figure.
                HasConnectionFigureDevice = Convert.ToBoolean(dr["has_connection_figure_device"]);
                IsFirstFigure = Convert.ToBoolean(dr["is_first_figure"]);
                IsLastFigure = Convert.ToBoolean(dr["is_last_figure"]);
                IsFocused = Convert.ToBoolean(dr["is_focused"]);
                IsSubFocused = Convert.ToBoolean(dr["is_sub_focused"]);
                IsSelected = Convert.ToBoolean(dr["is_selected"]);
                IsReferenceFigure = Convert.ToBoolean(dr["is_reference_figure"]);
                IsMeasuring = Convert.ToBoolean(dr["is_measuring"]);
                IsMeasured = Convert.ToBoolean(dr["is_measured"]);
                IsAbsolute = Convert.ToBoolean(dr["is_absolute"]);
                IsFrameDeviceNeeded = Convert.ToBoolean(dr["is_frame_device_needed"]);
                IsAutoArranging = Convert.ToBoolean(dr["is_auto_arranging"]);
                CanDisableSteps = Convert.ToBoolean(dr["can_disable_steps"]);

                blnDrawPointValues = Convert.ToBoolean(dr["draw_point_values"]);
                // Convert.ToDateTime throws on DBNull, so both timestamp columns must hold values
                // for the load to succeed.
                DateTimeBegin = Convert.ToDateTime(dr["date_time_begin"]);
                DateTimeEnd = Convert.ToDateTime(dr["date_time_end"]);
                bytVersionKey = Convert.ToByte(dr["version_key"]);

                //layout image
                this.imgLayoutImage = dr["layout_image"] == System.DBNull.Value ? null : this.ByteArrayToImage((Byte[])dr["layout_image"]);

                //reference angles source values from dr
                this.ptFirstStepReferenceAngles.XZ = Convert.ToDouble(dr["reference_angle_xz"]);
                // The seven reference angles are read as plain doubles with no null handling, just
                // like the step and margin columns.
                this.ptFirstStepReferenceAngles.XY = Convert.ToDouble(dr["reference_angle_xy"]);
                this.ptFirstStepReferenceAngles.YZ = Convert.ToDouble(dr["reference_angle_yz"]);
                this.ptFirstStepReferenceAngles.YX = Convert.ToDouble(dr["reference_angle_yx"]);
                this.ptFirstStepReferenceAngles.ZX = Convert.ToDouble(dr["reference_angle_zx"]);
                this.ptFirstStepReferenceAngles.ZY = Convert.ToDouble(dr["reference_angle_zy"]);
                this.ptFirstStepReferenceAngles.DZ = Convert.ToDouble(dr["reference_angle_dz"]);
                
                // The loaders run in dependency order. Child figures must exist before devices are
                // loaded, because LoadMeasurementDevicesDB copies devices into lstChildFigures.
                // The size and bounds calculations come last so they can see the loaded lines,
                // devices and children.
                this.LoadChildFigures();
                this.LoadLinesDB();
                this.LoadMeasurementDevicesDB();
                this.LoadAssessments();
                this.LoadConnectionMeasurements();
                this.CalculateFigureSize();
                this.CalculateFigureBounds();
                this.CalculateObjectSize();

                return true;
            }
            catch (Exception ex)
            {
                // MethodInfo.GetCurrentMethod records this method in the error arguments, so the
                // trace and the dialog name where the load failed.
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                // Any column read or conversion error in the outer block ends here. Fields
                // assigned before the failing column keep their new values.
                return false;
            }
            finally
            {
                // Runs after both return statements, so every call records its end exactly once.
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Stores the unit, then uses reflection to find every public property of type Length on
        /// the runtime type, subclasses included. Each value is read, given the new unit and
        /// written back through the setter. The write-back is what makes the change stick when
        /// Length is a value type. A property without a getter or setter throws, the catch reports
        /// it, and any properties not yet visited keep their old unit.
        /// </summary>
        public void SetLengthUnit(Calsaria.Support.Units.LengthUnit lengthUnit)
        {
            try
            {
                this.lengthUnit = lengthUnit;

                foreach (PropertyInfo e in this.GetType().GetProperties())
                {
                    if (e.PropertyType == typeof(Length))
                    {
                        Length len = (Length)e.GetValue(this, null);
                        len.LengthUnit = lengthUnit;
                        e.SetValue(this, len, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }

        #endregion

        #region Instruments

        /// <summary>
        /// Rewrites the device table for this figure by deleting every row with this id_figure and
        /// inserting one row per entry in FigureDevices. The two steps are separate calls, so an
        /// exception during the inserts leaves only the devices added so far.
        /// </summary>
        private void SaveMeasurementDevicesDB()
        {
            try
            {
                //delete all devices
                this.ExecuteNonQuery("DELETE FROM measurement_devices WHERE id_figure =" + this.ID);

                //now save all again
                foreach (CFigureDevice c in FigureDevices)
                {
                    // Passes the direction and role flags that LoadMeasurementDevicesDB reads back
                    // into lstFigureDevices, so a save followed by a load keeps them.
                    this.MeasurementDeviceAddDB(c.Device, c.DeviceDirection, c.InclinationDirection, c.IsMeasurementDevice, c.IsYawDevice, c.IsSurfaceDeviceF1, c.IsSurfaceDeviceF2);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }

        /// <summary>
        /// Rebuilds lstFigureDevices from the measurement_devices rows of this figure, then hands
        /// devices down to child figures. When the query returns null, the method returns before
        /// clearing, so the existing device list and the children stay untouched.
        /// </summary>
        private void LoadMeasurementDevicesDB()
        {
            try
            {
                DataTable dt;
                string strQuery = "SELECT * FROM measurement_devices WHERE id_figure = " + this.ID;

                dt = this.GetDatabaseData(strQuery, "measurement_devices");

                if (dt == null)
                    return;

                // Cleared only after the table came back, so repeated loads replace the list
                // instead of appending to it.
                lstFigureDevices.Clear();

                foreach (DataRow dr in dt.Rows)
                {
                    CMeasurementDevice objMeasurementDevice = null;

                    //initialize db values
                    int intObjectID = Convert.ToInt32(dr["id"]);
                    // The device type selects the class to build, the two direction columns and
                    // the four flags describe how the device is used in this figure, and
                    // calsaria_device_type only distinguishes laser variants.
                    enmMeasurementDeviceType intDeviceType = (enmMeasurementDeviceType)Convert.ToByte(dr["measurement_device_type"]);
                    enmMeasurementDirection intDeviceDirection = (enmMeasurementDirection)Convert.ToByte(dr["device_direction"]);
                    enmMeasurementDirection intInclinationDirection = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction"]);
                    enmCalsariaDeviceType intCalsariaDeviceType = (enmCalsariaDeviceType)Convert.ToInt32(dr["calsaria_device_type"]);
                    bool blnIsMeasurementDevice = Convert.ToBoolean(dr["is_measurement_device"]);
                    bool blnIsYawDevice = Convert.ToBoolean(dr["is_yaw_device"]);
                    bool blnIsSurfaceDeviceF1 = Convert.ToBoolean(dr["is_surface_device_f1"]);
                    bool blnIsSurfaceDeviceF2 = Convert.ToBoolean(dr["is_surface_device_f2"]);

                    //create object
                    switch (intDeviceType)
                    {
                        case enmMeasurementDeviceType.Inclinometer:
                            objMeasurementDevice = new CInclinometer(intObjectID, this.Connection);
                            break;
                        case enmMeasurementDeviceType.AutoCollimator:
                            objMeasurementDevice = new CAutoCollimator(intObjectID, this.Connection);
                            break;
                        case enmMeasurementDeviceType.Laser:
                            // A laser whose device type is MeltazoLaserWatchWindow gets the
                            // CLaserMeltazo class; every other laser becomes a plain CLaser.
                            if (intCalsariaDeviceType == enmCalsariaDeviceType.MeltazoLaserWatchWindow)
                            {
                                objMeasurementDevice = new CLaserMeltazo(intObjectID, this.Connection);
                            }
                            else
                            {
                                objMeasurementDevice = new CLaser(intObjectID, this.Connection);
                            }
                            
                            break;
                        case enmMeasurementDeviceType.TerminalInput:
                            objMeasurementDevice = new CTerminalInput(intObjectID, this.Connection);
                            break;
                    }

                    // The list's Add takes the device together with its role flags and directions,
                    // so the flags stay attached to the device entry.
                    this.lstFigureDevices.Add(objMeasurementDevice, blnIsMeasurementDevice, intDeviceDirection, intInclinationDirection, blnIsYawDevice, blnIsSurfaceDeviceF1, blnIsSurfaceDeviceF2);
                }

                #region Add strDevice to measurement step figures

                // Child figures without devices inherit them. A child with a connection device
                // takes the device list of the next later child that also has a connection device
                // and at least one device. Any other child is given this figure's list. Children
                // that already have devices only get their missing X and Y devices filled in from
                // this figure.
                foreach (CFigure figChildFigure in this.lstChildFigures)
                {
                    if (figChildFigure.FigureDevices.Count == 0)
                    //add measurement strDevices to measurement step figures
                    {
                        if (figChildFigure.HasConnectionFigureDevice)
                        //Messschritt hat Verbindungsinstrument
                        {
                            // FindIndex matches by reference to locate the current child, and the
                            // search starts right after it. If no later child qualifies, this
                            // child keeps an empty device list.
                            for (int i = lstChildFigures.FindIndex(p => p == figChildFigure) + 1; i < lstChildFigures.Count(); i++)
                            {
                                //hole Instrumente vom nächsten Figure
                                if (lstChildFigures[i].HasConnectionFigureDevice && lstChildFigures[i].FigureDevices.Count > 0)
                                //nächster Messschritt hat auch Verbindungsinstrument und ist gemessen.
                                {
                                    // The child receives the later sibling's device collection
                                    // object through the property setter.
                                    figChildFigure.FigureDevices = lstChildFigures[i].FigureDevices;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            figChildFigure.FigureDevices = lstFigureDevices;
                        }

                    }
                    else //Messschritt hat Instrumente
                    {
                        //wenn im Messschritt nicht X-Device, dann von Hauptfigure holen.
                        if (figChildFigure.FigureDevices.FigureDeviceX() == null && lstFigureDevices.FigureDeviceX() != null)
                        {
                            // X and Y are each checked twice: once with the default lookup and
                            // once with this figure's InclinationDirection. The child can
                            // therefore end up with a second X or Y device taken from this figure.
                            figChildFigure.FigureDevices.Add(lstFigureDevices.FigureDeviceX());
                        }

                        if (figChildFigure.FigureDevices.FigureDeviceX(false, this.InclinationDirection, false, false) == null && lstFigureDevices.FigureDeviceX(false, this.InclinationDirection, false, false) != null)
                        {
                            figChildFigure.FigureDevices.Add(lstFigureDevices.FigureDeviceX(false, this.InclinationDirection, false, false));
                        }

                        if (figChildFigure.FigureDevices.FigureDeviceY() == null && lstFigureDevices.FigureDeviceY() != null)
                        {
                            figChildFigure.FigureDevices.Add(lstFigureDevices.FigureDeviceY());
                        }

                        if (figChildFigure.FigureDevices.FigureDeviceY(false, this.InclinationDirection, false, false) == null && lstFigureDevices.FigureDeviceY(false, this.InclinationDirection, false, false) != null)
                        {
                            figChildFigure.FigureDevices.Add(lstFigureDevices.FigureDeviceY(false, this.InclinationDirection, false, false));
                        }
                    }
                }
                #endregion

                // Reached only when the loop and the child hand-off finished without an exception.
                // An exception skips the dispose and goes to the catch.
                dt.Dispose();
                dt = null;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }
        #endregion

        #region Assessments

        #region Helper
        /// <summary>
        /// Reads this figure's assessments in sort_order, joined with assessment_types for the type
        /// name and image. Each row becomes a CAssessment bound to this figure, and AlignmentHelp
        /// assessments are left out. Rows are appended to lstAssessments without clearing it first,
        /// so calling this twice duplicates entries.
        /// </summary>
        private void LoadAssessments()
        {
            try
            {
                string strQuery =
                       "SELECT figure_assessments.*, assessment_type_name, assessment_image FROM figure_assessments ";
                strQuery += "INNER JOIN assessment_types ON assessment_types.id = figure_assessments.id_assessment_type ";
                strQuery += "WHERE id_figure=" + this.ID + " ";
                strQuery += "ORDER BY sort_order";

                DataTable dt = this.GetDatabaseData(strQuery, "figure_assessments");

                if (dt == null)
                    return;

                foreach (DataRow dr in dt.Rows)
                {
                    // The assessment is built before its type is known, so AlignmentHelp rows are
                    // still constructed and then discarded.
                    CAssessment objAssessment = new CAssessment(this, dr, this.Connection);

                    if(objAssessment.AssessmentType != enmAssessmentType.AlignmentHelp)
                        lstAssessments.Add(objAssessment);
                }

                dt.Dispose();
                dt = null;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }

        #endregion



        #endregion

        /// <summary>
        /// Builds one CConnectionMeasurement per row of connection_measurements for this figure and
        /// appends it to lstConnectionMeasurements. A null table returns without change, and any
        /// constructor exception is reported by the catch. Rows processed before the failure stay
        /// in the list.
        /// </summary>
        private void LoadConnectionMeasurements()
        {
            try
            {
                string strQuery = "SELECT * from connection_measurements WHERE id_figure = " + this.ID;
                DataTable dt = this.GetDatabaseData(strQuery, "connection_measurements");

                if (dt == null)
                    return;

                foreach (DataRow dr in dt.Rows)
                {
                    lstConnectionMeasurements.Add(new CConnectionMeasurement(this, this.Connection, dr));
                }

                dt.Dispose();
                dt = null;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }
        #endregion
    }
}
