/*
 * Saves one figure's settings, measurement results and layout image as one row of the
 * measurement_figures table in a SQL Server Compact database. It writes through a SqlCeResultSet
 * instead of INSERT or UPDATE statements. FigureAddDB either updates the row whose id equals ID or
 * inserts a new row. It then fills the columns from the figure's fields and properties, commits,
 * and reads the row's id back into ID. Because ID is set after the first successful save, a later
 * call on the same figure takes the update path instead of adding another row. Any exception is
 * passed to CTrace and CException, and the method then returns null.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Timers;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Graphics = System.Drawing.Graphics;
using System.Windows.Media;

using HelixToolkit.Wpf;


using Calsaria.Mts;
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;


using System.Windows.Media.Media3D;
using System.Windows.Annotations;

using MediaColor = System.Windows.Media.Color;
using DrawingPoint = System.Drawing.Point;
using SystemColor = System.Drawing.Color;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
		/// <summary>
		/// Returns the figure's database id after a successful save, or null when any step throws.
		/// The two branches share the opening of the result set, the image conversion, the final
		/// Update and the read of "id". They differ only in whether values go into the existing
		/// current row (Set* on the result set) or into a new SqlCeUpdatableRecord that is then
		/// inserted. Columns are addressed by name through GetOrdinal, so a column missing from the
		/// table makes GetOrdinal throw and the save ends in the catch block.
		/// </summary>
		public int? FigureAddDB()
		{
			// object: SqlCeResultSet
			SqlCeResultSet sqlCeResultSet;
			// object: byte[]
			byte[] byteFigureLayoutImage;
			// Nullable: int
			int? intReturn;

			// Everything from opening the result set to disposing it runs in this try. A failure
			// in the query, a cast, a column lookup or the commit therefore lands in the same
			// catch block and yields null.
			try
			{
				// A non-null ID means the figure was saved before, so the matching row is fetched
				// for updating. An unsaved figure has no row to look up.
				if (this.ID != null)
				{
					// ID is an int?, so the concatenation gives plain digits, for example "SELECT
					// * FROM measurement_figures WHERE id = 42", which matches at most the row
					// with that id.
					sqlCeResultSet = GetSqlCeResultSet("SELECT * FROM measurement_figures WHERE id = " + ID, CommandType.Text);
				}
				else
				{
					// With CommandType.TableDirect the first argument is a table name and the
					// whole table is opened. This set is only used as the target of the insert
					// below, not to read rows.
					sqlCeResultSet = GetSqlCeResultSet("measurement_figures", CommandType.TableDirect);
				}

				// The image bytes are computed once, before branching, so both paths write the
				// same value. The update path checks for null before writing them.
				byteFigureLayoutImage = ImageToByteArray(imgLayoutImage);

				// Both conditions are needed. A set opened by TableDirect for a new figure may
				// well have rows, and without the ID check the update path would overwrite the
				// first row of the table. When ID is set but no row with that id exists, HasRows
				// is false and the insert path is taken instead.
				if (sqlCeResultSet.HasRows && this.ID != null)
				{
						// ReadFirst moves to the single row returned by the id query. Each Set*
						// call below writes into that current row, and nothing is stored until
						// Update is called after the branch.
						sqlCeResultSet.ReadFirst();
						// Enum-typed fields are stored as their underlying numbers through
						// explicit byte casts. Code that loads the row has to cast the stored byte
						// back to the same enum.
						sqlCeResultSet.SetValue(sqlCeResultSet.GetOrdinal("base_figure_id"), (byte)this.baseFigure);
						sqlCeResultSet.SetValue(sqlCeResultSet.GetOrdinal("id_measurement"), this.MeasurementID);
						// The parent figure's ID is written when a parent object exists. Without a
						// parent, the conditional yields a null int? instead.
						sqlCeResultSet.SetValue(sqlCeResultSet.GetOrdinal("id_parent_figure"), (this.objParentFigure != null ? this.objParentFigure.ID : (int?)null));
						// SetInt16, SetByte, SetDouble and the other typed setters must match the
						// column's SQL type and the value's C# type. Changing the type of a field
						// here means changing the column type as well.
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("figure_number"), this.FigureNumber);
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("figure_name"), this.FigureName);
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("figure_template_name"), this.strFigureTemplateName);
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("description"), this.Description);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("figure_type"), (byte)this.figureType);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("repeating_figures_count"), this.bytRepeatingFiguresCount);
						// The location and size structures are split into one double column per
						// component, so X, Y and Z go to location_x, location_y and location_z.
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("location_x"), this.ObjectLocation.X);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("location_y"), this.ObjectLocation.Y);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("location_z"), this.ObjectLocation.Z);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("object_size_length"), this.ObjectSize.Length);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("object_size_width"), this.ObjectSize.Width);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("object_size_height"), this.ObjectSize.Height);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("way_of_measurement"), (byte)this.wayOfMeasurement);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("measure_yaw"), this.blnMeasureYaw); 
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("jig_type"), (byte)this.JigType);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("axis_measurement_mode"), (byte)this.AxisMeasurementMode);						
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("guideway_type"), (byte)this.guideWayType);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("coordinate_plain"), (byte)this.CoordinatePlain);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("reference_line_position"), (byte)this.referenceLinePosition);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("measurement_direction"), (byte)this.MeasurementDirection);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("inclination_direction"), (byte)this.InclinationDirection);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("inclination_direction_z"), (byte)this.InclinationDirectionZ);
						// The cast to short means RotationAngleFixed is stored in a 16-bit column.
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("rotation_angle_fixed"), (short)this.RotationAngleFixed);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("radius"), this.dblRadius);
						// The double angle is converted to decimal for this column. A value
						// outside decimal's range, or NaN or infinity, makes the conversion throw
						// OverflowException, and the save then returns null through the catch
						// block.
						sqlCeResultSet.SetDecimal(sqlCeResultSet.GetOrdinal("rotation_angle"), (decimal)this.dblRotationAngle);
						// Each axis has a step count, a step distance and a step density. The _ref
						// columns hold the separate reference counts and distances from the
						// corresponding REF members.
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_x"), this.StepCountX);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_x_ref"), this.StepCountXREF);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_x"), this.dblStepDistanceX);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_x_ref"), this.dblStepDistanceXREF);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("step_density_x"), this.StepDensityX);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_y"), this.StepCountY);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_y_ref"), this.StepCountYREF);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_y"), this.dblStepDistanceY);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_y_ref"), this.dblStepDistanceYREF);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("step_density_y"), this.StepDensityY);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_z"), this.StepCountZ);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_z_ref"), this.StepCountZREF);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_z"), this.dblStepDistanceZ);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_z_ref"), this.dblStepDistanceZREF);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("step_density_z"), this.StepDensityZ);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("step_count_diagonal"), this.StepCountDiagonal);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("step_distance_diagonal"), this.dblStepDistanceDiagonal);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("number_of_rotations"), this.NumberOfRotations);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("rotation_direction"), (byte)this.rotationDirection);
						sqlCeResultSet.SetInt16(sqlCeResultSet.GetOrdinal("start_position"), this.shtStartPosition);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("tolerance"), this.dblTolerance);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("can_draw_sine_fit"), this.blnCanDrawSineFit);
						// The four margin sides are stored as separate doubles, in the same way as
						// the location and size components.
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("margin_left"), this.margin.Left);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("margin_right"), this.margin.Right);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("margin_back"), this.margin.Back);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("margin_front"), this.margin.Front);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("measure_longitudinal_line"), this.blnMeasureLongitudinalLine);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("measure_twist"), this.blnMeasureTwist);
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("show_grid_proposal"), this.strShowGridProposal);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("use_bessel_points"), this.blnUseBesselPoints);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("connect_points"), this.blnConnectPoints);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("measure_subfigures_first"), this.blnMeasureSubfiguresFirst);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_connection_figure"), this.blnIsConnectionFigure);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("distance_centered_between_support_points"), this.dblDistanceCenteredBetweenSupportPoints);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("object_length"), this.dblObjectLength);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("object_width"), this.dblObjectWidth);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("object_height"), this.dblObjectHeight);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("change_of_location"), (byte)this.ChangeOfLocation);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("twist_symmetry"), (byte)this.TwistSymmetry);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("twist_symmetry_radial"), (byte)this.TwistSymmetryRadial);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("measurement_base_type"), (byte)this.measurementBaseType);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("instrument_angular_error"), this.dblInstrumentAngularError);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("instrument_paralelism_error"), this.dblInstrumentParalelismError);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("standard_deviation"), this.dblStandardDeviationAngularError);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_standard_deviation_calculated"), this.blnIsStandardDeviationAngularErrorCalculated);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("standard_deviation_parallelism"), this.dblStandardDeviationParallelismError);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_standard_deviation_parallelism_calculated"), this.blnIsStandardDeviationParallelismErrorCalculated);

                        // The five 6×6 arrays do not map to columns directly. Each is flattened
                        // below into one semicolon-separated string and stored in a text column.
                        string strArrStandardDeviationHeightDifference = string.Empty;
                        string strArrIsStandardDeviationHeightDifferenceCalculated = string.Empty;
                        string strArrHeightDifference = string.Empty;
                        string strArrHeightDifferenceWithoutRef = string.Empty;
                        string strArrHeightDifferenceOnlyRef = string.Empty;
						// The outer index i picks the row and the inner index k the column, so
						// elements are written in row-major order: element [i, k] becomes field
						// number i*6+k (0-based). For example, [1, 2] is field 8.
						for (int i = 0; i < 6; i++)
                        {
							for (int k = 0; k < 6; k++)

							{
                                // Each element is written with its own ToString(). For numeric
                                // values that text follows the current culture's number format, so
                                // code that parses these strings back must split on ";" and use
                                // the same format.
                                strArrStandardDeviationHeightDifference += this.arrStandardDeviationHeightDifference[i, k].ToString();
                                strArrIsStandardDeviationHeightDifferenceCalculated += this.arrIsStandardDeviationHeightDifferenceCalculated[i, k].ToString();
                                strArrHeightDifference += this.arrHeightDifference[i, k].ToString();
                                strArrHeightDifferenceWithoutRef += this.arrHeightDifferenceWithoutRef[i, k].ToString();
                                strArrHeightDifferenceOnlyRef += this.arrHeightDifferenceOnlyRef[i, k].ToString();

								// A separator follows every element except the last one, [5, 5].
								// That gives exactly 36 fields and 35 semicolons with no trailing
								// separator, for example "a;b;…;z" with 36 items.
								if (!(i == 5 && k == 5))
								{
                                    strArrStandardDeviationHeightDifference += ";";
                                    strArrIsStandardDeviationHeightDifferenceCalculated += ";";
                                    strArrHeightDifference += ";";
                                    strArrHeightDifferenceWithoutRef += ";";
                                    strArrHeightDifferenceOnlyRef += ";";
								}
							}
						}                        
                        // Each flattened string goes into its own arr_… column. The same five
                        // strings are rebuilt in the insert path, so both paths store identical
                        // text for identical arrays.
                        sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("arr_standard_deviation_height_difference"), strArrStandardDeviationHeightDifference); 	
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("arr_is_standard_deviation_height_difference_calculated"), strArrIsStandardDeviationHeightDifferenceCalculated); 
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("arr_height_difference"), strArrHeightDifference); 
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("arr_height_difference_without_ref"), strArrHeightDifferenceWithoutRef); 
						sqlCeResultSet.SetString(sqlCeResultSet.GetOrdinal("arr_height_difference_only_ref"), strArrHeightDifferenceOnlyRef);     

						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("has_connection_figure_device"), this.blnHasConnectionFigureDevice);
						// The seven angles of ptFirstStepReferenceAngles are each stored in their
						// own double column, named after the component they come from.
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_xz"), this.ptFirstStepReferenceAngles.XZ); 
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_xy"), this.ptFirstStepReferenceAngles.XY); 
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_yz"), this.ptFirstStepReferenceAngles.YZ); 
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_yx"), this.ptFirstStepReferenceAngles.YX);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_zx"), this.ptFirstStepReferenceAngles.ZX);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_zy"), this.ptFirstStepReferenceAngles.ZY);
						sqlCeResultSet.SetDouble(sqlCeResultSet.GetOrdinal("reference_angle_dz"), this.ptFirstStepReferenceAngles.DZ);

						// In this update path a base column is written only when the matching base
						// object exists. When the base is null, the column keeps whatever value
						// the row already had.
						if (this.objMeasurementBases.MeasurementBaseX != null)
						{
							sqlCeResultSet.SetInt32(sqlCeResultSet.GetOrdinal("id_measurement_base_x"), (int)this.objMeasurementBases.MeasurementBaseX.ID);
						}
						if (this.objMeasurementBases.MeasurementBaseY != null)
						{
							sqlCeResultSet.SetInt32(sqlCeResultSet.GetOrdinal("id_measurement_base_y"), (int)this.objMeasurementBases.MeasurementBaseY.ID);
						}
						if (this.objMeasurementBases.MeasurementBaseD != null)
						{
							sqlCeResultSet.SetInt32(sqlCeResultSet.GetOrdinal("id_measurement_base_d"), (int)this.objMeasurementBases.MeasurementBaseD.ID);
						}
						// The scala positions for the main and assessment scales are stored per
						// axis as bytes, followed by the flags for whether each scale is kept per
						// figure.
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("scala_x_pos"), (byte)this.scalaXPosition);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("scala_y_pos"), (byte)this.scalaYPosition);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("scala_z_pos"), (byte)this.scalaZPosition);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("ass_scala_x_pos"), (byte)this.assessmentScalaXPosition);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("ass_scala_y_pos"), (byte)this.assessmentScalaYPosition);
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("ass_scala_z_pos"), (byte)this.assessmentScalaZPosition);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("has_main_scala_per_figure"), this.blnHasMainScalaPerFigure);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("has_ass_scala_per_figure"), this.blnHasAssessmentScalaPerFigure);
						// These state flags, including focus, selection and measuring state, are
						// saved together with the settings, so the row records the figure's state
						// at the time of the save.
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_first_figure"), this.IsFirstFigure);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_last_figure"), this.IsLastFigure);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_focused"), this.IsFocused);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_sub_focused"), this.IsSubFocused);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_selected"), this.IsSelected);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_reference_figure"), this.IsReferenceFigure);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_measuring"), this.IsMeasuring);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_measured"), this.IsMeasured);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_absolute"), this.IsAbsolute);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_partial"), this.IsPartial);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_frame_device_needed"), this.IsFrameDeviceNeeded);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("is_auto_arranging"), this.blnIsAutoArranging);						
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("can_disable_steps"), this.CanDisableSteps);
						sqlCeResultSet.SetBoolean(sqlCeResultSet.GetOrdinal("draw_point_values"), this.blnDrawPointValues); 
						// The begin and end timestamps are written through SetDateTime as they
						// stand on the figure.
						sqlCeResultSet.SetDateTime(sqlCeResultSet.GetOrdinal("date_time_begin"), this.DateTimeBegin);
						sqlCeResultSet.SetDateTime(sqlCeResultSet.GetOrdinal("date_time_end"), this.DateTimeEnd);
						// The version key is stored as a single byte.
						sqlCeResultSet.SetByte(sqlCeResultSet.GetOrdinal("version_key"), bytVersionKey);
						// When no image bytes were produced, layout_image is left untouched, so an
						// update keeps the image already stored in the row.
						if (byteFigureLayoutImage != null)
						{
							sqlCeResultSet.SetBytes(sqlCeResultSet.GetOrdinal("layout_image"), 0, byteFigureLayoutImage, 0, byteFigureLayoutImage.Length);
						}						
				}
				else
				{
					// CreateRecord returns a new, unattached record shaped like the result set's
					// columns. Values set on it are stored only by the Insert call at the end of
					// this branch.
					SqlCeUpdatableRecord sqlCeUpdatableRecord = sqlCeResultSet.CreateRecord();
					// Columns are addressed by name, so the order of the setters has no effect on
					// the stored row. Here, for example, the margins come before the diagonal step
					// values, while the update path sets them after the rotation values.
					sqlCeUpdatableRecord.SetValue(sqlCeUpdatableRecord.GetOrdinal("base_figure_id"), (byte)this.baseFigure);
					sqlCeUpdatableRecord.SetValue(sqlCeUpdatableRecord.GetOrdinal("id_measurement"), this.MeasurementID);
					sqlCeUpdatableRecord.SetValue(sqlCeUpdatableRecord.GetOrdinal("id_parent_figure"), (this.objParentFigure != null ? this.objParentFigure.ID : (int?)null));
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("figure_number"), this.FigureNumber);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("figure_name"), this.strFigureName);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("figure_template_name"), this.strFigureTemplateName);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("description"), this.Description);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("figure_type"), (byte)this.figureType);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("repeating_figures_count"), this.bytRepeatingFiguresCount);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("location_x"), this.ObjectLocation.X);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("location_y"), this.ObjectLocation.Y);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("location_z"), this.ObjectLocation.Z);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("object_size_length"), this.ObjectSize.Length);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("object_size_width"), this.ObjectSize.Width);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("object_size_height"), this.ObjectSize.Height);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("way_of_measurement"), (byte)this.wayOfMeasurement);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("measure_yaw"), this.blnMeasureYaw);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("jig_type"), (byte)this.JigType);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("axis_measurement_mode"), (byte)this.AxisMeasurementMode);					
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("guideway_type"), (byte)this.guideWayType);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("coordinate_plain"), (byte)this.CoordinatePlain);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("reference_line_position"), (byte)this.referenceLinePosition);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("measurement_direction"), (byte)this.MeasurementDirection);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("inclination_direction"), (byte)this.InclinationDirection);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("inclination_direction_z"), (byte)this.InclinationDirectionZ);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("rotation_angle_fixed"), (short)this.RotationAngleFixed);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("radius"), this.dblRadius);
					sqlCeUpdatableRecord.SetDecimal(sqlCeUpdatableRecord.GetOrdinal("rotation_angle"), (decimal)this.dblRotationAngle);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_x"), this.StepCountX);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_x_ref"), this.StepCountXREF);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_x"), this.dblStepDistanceX);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_x_ref"), this.dblStepDistanceXREF);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("step_density_x"), this.StepDensityX);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_y"), this.StepCountY);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_y_ref"), this.StepCountYREF);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_y"), this.dblStepDistanceY);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_y_ref"), this.dblStepDistanceYREF);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("step_density_y"), this.StepDensityY);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_z"), this.StepCountZ);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_z_ref"), this.StepCountZREF);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_z"), this.dblStepDistanceZ);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_z_ref"), this.dblStepDistanceZREF);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("step_density_z"), this.StepDensityZ);
					// These margin columns are the same four as in the update path. Only their
					// position in the sequence differs, which does not change the result.
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("margin_left"), this.margin.Left);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("margin_right"), this.margin.Right);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("margin_back"), this.margin.Back);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("margin_front"), this.margin.Front);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("step_count_diagonal"), this.StepCountDiagonal);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("step_distance_diagonal"), this.dblStepDistanceDiagonal);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("number_of_rotations"), this.NumberOfRotations);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("rotation_direction"), (byte)this.rotationDirection);
					sqlCeUpdatableRecord.SetInt16(sqlCeUpdatableRecord.GetOrdinal("start_position"), this.shtStartPosition);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("tolerance"), this.dblTolerance);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("can_draw_sine_fit"), this.blnCanDrawSineFit);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("measure_longitudinal_line"), this.blnMeasureLongitudinalLine);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("measure_twist"), this.blnMeasureTwist);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("show_grid_proposal"), this.strShowGridProposal);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("use_bessel_points"), this.blnUseBesselPoints);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("connect_points"), this.blnConnectPoints); 
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("measure_subfigures_first"), this.blnMeasureSubfiguresFirst);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_connection_figure"), this.blnIsConnectionFigure);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("distance_centered_between_support_points"), this.dblDistanceCenteredBetweenSupportPoints);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("object_length"), this.dblObjectLength);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("object_width"), this.dblObjectWidth);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("object_height"), this.dblObjectHeight);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("change_of_location"), (byte)this.ChangeOfLocation);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("twist_symmetry"), (byte)this.TwistSymmetry);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("twist_symmetry_radial"), (byte)this.TwistSymmetryRadial);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("measurement_base_type"), (byte)this.measurementBaseType);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("instrument_angular_error"), this.dblInstrumentAngularError);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("instrument_paralelism_error"), this.dblInstrumentParalelismError);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("standard_deviation"), this.dblStandardDeviationAngularError);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_standard_deviation_calculated"), this.blnIsStandardDeviationAngularErrorCalculated);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("standard_deviation_parallelism"), this.dblStandardDeviationParallelismError);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_standard_deviation_parallelism_calculated"), this.blnIsStandardDeviationParallelismErrorCalculated);
                    
                    // This is the same flattening as in the update path, into separate local
                    // strings. Both copies must keep the same order and separator, or rows saved
                    // by one path would not parse the same way as rows saved by the other.
                    string _strArrStandardDeviationHeightDifference = string.Empty;
                    string _strArrIsStandardDeviationHeightDifferenceCalculated = string.Empty;
                    string _strArrHeightDifference = string.Empty;
                    string _strArrHeightDifferenceWithoutRef = string.Empty;
                    string _strArrHeightDifferenceOnlyRef = string.Empty;
					// Same row-major walk: element [i, k] becomes field i*6+k of the string.
					for (int i = 0; i < 6; i++)
                    {
						for (int k = 0; k < 6; k++)
                        {
                            _strArrStandardDeviationHeightDifference += this.arrStandardDeviationHeightDifference[i, k].ToString();
                            _strArrIsStandardDeviationHeightDifferenceCalculated += this.arrIsStandardDeviationHeightDifferenceCalculated[i, k].ToString();
                            _strArrHeightDifference += this.arrHeightDifference[i, k].ToString();
                            _strArrHeightDifferenceWithoutRef += this.arrHeightDifferenceWithoutRef[i, k].ToString();
                            _strArrHeightDifferenceOnlyRef += this.arrHeightDifferenceOnlyRef[i, k].ToString();

							// Again no separator after [5, 5], so each string holds 36 fields
							// joined by 35 semicolons.
							if (!(i == 5 && k == 5))
							{
                                _strArrStandardDeviationHeightDifference += ";";
                                _strArrIsStandardDeviationHeightDifferenceCalculated += ";";
                                _strArrHeightDifference += ";";
                                _strArrHeightDifferenceWithoutRef += ";";
                                _strArrHeightDifferenceOnlyRef += ";";
							}
						}
					}
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("arr_standard_deviation_height_difference"), _strArrStandardDeviationHeightDifference);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("arr_is_standard_deviation_height_difference_calculated"), _strArrIsStandardDeviationHeightDifferenceCalculated);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("arr_height_difference"), _strArrHeightDifference);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("arr_height_difference_without_ref"), _strArrHeightDifferenceWithoutRef);
					sqlCeUpdatableRecord.SetString(sqlCeUpdatableRecord.GetOrdinal("arr_height_difference_only_ref"), _strArrHeightDifferenceOnlyRef);
					
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("has_connection_figure_device"), this.blnHasConnectionFigureDevice);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_xz"), this.ptFirstStepReferenceAngles.XZ);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_xy"), this.ptFirstStepReferenceAngles.XY);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_yz"), this.ptFirstStepReferenceAngles.YZ);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_yx"), this.ptFirstStepReferenceAngles.YX);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_zx"), this.ptFirstStepReferenceAngles.ZX);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_zy"), this.ptFirstStepReferenceAngles.ZY);
					sqlCeUpdatableRecord.SetDouble(sqlCeUpdatableRecord.GetOrdinal("reference_angle_dz"), this.ptFirstStepReferenceAngles.DZ);
					// Unlike the update path, the insert path writes a base id only when both the
					// base object and its ID are non-null. Otherwise the column is simply left
					// unset on the new record.
					if (this.objMeasurementBases.MeasurementBaseX != null)
					{
						if (this.objMeasurementBases.MeasurementBaseX.ID != null)
						{
							sqlCeUpdatableRecord.SetInt32(sqlCeUpdatableRecord.GetOrdinal("id_measurement_base_x"), (int)this.objMeasurementBases.MeasurementBaseX.ID);
						}
					}
					if (this.objMeasurementBases.MeasurementBaseY != null)
					{
						if (this.objMeasurementBases.MeasurementBaseY.ID != null)
						{
							sqlCeUpdatableRecord.SetInt32(sqlCeUpdatableRecord.GetOrdinal("id_measurement_base_y"), (int)this.objMeasurementBases.MeasurementBaseY.ID);
						}
					}
					if (this.objMeasurementBases.MeasurementBaseD != null)
					{
						if (this.objMeasurementBases.MeasurementBaseD.ID != null)
						{
							sqlCeUpdatableRecord.SetInt32(sqlCeUpdatableRecord.GetOrdinal("id_measurement_base_d"), (int)this.objMeasurementBases.MeasurementBaseD.ID);
						}
					}
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("scala_x_pos"), (byte)this.scalaXPosition);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("scala_y_pos"), (byte)this.scalaYPosition);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("scala_z_pos"), (byte)this.scalaZPosition);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("ass_scala_x_pos"), (byte)this.assessmentScalaXPosition);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("ass_scala_y_pos"), (byte)this.assessmentScalaYPosition);
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("ass_scala_z_pos"), (byte)this.assessmentScalaZPosition);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("has_main_scala_per_figure"), this.blnHasMainScalaPerFigure);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("has_ass_scala_per_figure"), this.blnHasAssessmentScalaPerFigure);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_first_figure"), this.IsFirstFigure);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_last_figure"), this.IsLastFigure);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_focused"), this.IsFocused);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_sub_focused"), this.IsSubFocused);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_selected"), this.IsSelected);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_reference_figure"), this.IsReferenceFigure);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_measuring"), this.IsMeasuring);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_measured"), this.IsMeasured);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_absolute"), this.IsAbsolute);
					// Assigning through the record's string indexer sets the column by name and
					// does the same job as GetOrdinal with a setter.
					sqlCeUpdatableRecord["is_partial"] = this.IsPartial;
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_frame_device_needed"), this.IsFrameDeviceNeeded);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("is_auto_arranging"), this.blnIsAutoArranging);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("can_disable_steps"), this.CanDisableSteps);
					sqlCeUpdatableRecord.SetBoolean(sqlCeUpdatableRecord.GetOrdinal("draw_point_values"), this.blnDrawPointValues);
					sqlCeUpdatableRecord.SetDateTime(sqlCeUpdatableRecord.GetOrdinal("date_time_begin"), this.DateTimeBegin);
					// date_time_end is likewise set through the indexer with the figure's
					// DateTimeEnd value.
					sqlCeUpdatableRecord["date_time_end"] = this.DateTimeEnd;
					sqlCeUpdatableRecord.SetByte(sqlCeUpdatableRecord.GetOrdinal("version_key"), this.bytVersionKey);
					// In this path the image bytes are assigned directly through the indexer,
					// without the null check used by the update path.
					sqlCeUpdatableRecord["layout_image"] = byteFigureLayoutImage;
					// PositionOnInsertedRow leaves the result set positioned on the inserted row.
					// The Update call and the read of "id" that follow rely on that position,
					// because the generated identity value is read back from it.
					sqlCeResultSet.Insert(sqlCeUpdatableRecord, DbInsertOptions.PositionOnInsertedRow);
				}
				// In the update path this commits the values written with the Set* calls. Without
				// it the changes made to the current row would not be stored.
				sqlCeResultSet.Update();
				// The id is read from the row the result set is positioned on. That is the updated
				// row in the update path, or the inserted row given PositionOnInsertedRow in the
				// insert path. It is assigned to ID so the next save takes the update path.
				this.ID = System.Convert.ToInt32(sqlCeResultSet["id"]);
				// The result set is closed and disposed once the id has been read. After that the
				// read of "id" is no longer possible, so the id has to be taken before this point.
				sqlCeResultSet.Close();
				sqlCeResultSet.Dispose();
				sqlCeResultSet = null;
				// On success the return value is always the id just read back, whether the row was
				// updated or newly inserted.
				intReturn = this.ID;
			}
			catch (Exception ex)
			{
				// The error arguments pair the current method (through reflection) with the
				// exception, and the same object is passed to both CTrace.TraceException and
				// CException.ShowException.
				ErrorEventArguments eeaEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
				CTrace.TraceException(this, eeaEventArguments);
				CException.ShowException(eeaEventArguments);
				// Null is the failure signal for callers. A caller that needs the id must check
				// for null instead of assuming the save succeeded.
				intReturn = null;
			}
			// This is the method's only exit, so both the success and the failure paths return
			// through intReturn.
			return intReturn;
		}
    }
}
