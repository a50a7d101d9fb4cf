/*
 * Keeps a figure's related objects in a SQL Server Compact database and manages its line and
 * sub-figure selection. The save helpers give each child figure, assessment and connection
 * measurement this figure's Connection before calling its Save. Loading reads this figure's own
 * lines ordered by line_number and then appends the lines its child figures already hold.
 * DeleteLinesDB removes step angles, then line steps, then lines inside one transaction. The reset
 * and template methods walk the child figures recursively, and the selection methods switch
 * IsSelected and IsReferenceLine together with line or step thickness, 5.0 when selected and 3.0
 * when not. Exceptions are traced and shown rather than rethrown, and callers see failure as false
 * or null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.Linq;
using System.Windows;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : Database.CDatabase
    {
        #region database methods
        /// <summary>
        /// Gives each child this figure's connection before saving it, so every child writes
        /// through the same connection as the parent. The try wraps the whole loop, so an exception
        /// from one child ends the loop and the children after it are not saved in this call.
        /// </summary>
        private void SaveChildFigures()
        {
            try
            {
                foreach (CFigure objChildFigure in this.lstChildFigures)
                {
                    objChildFigure.Connection = this.Connection;
                    objChildFigure.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
        }

        /// <summary>
        /// Saves assessments the same way as child figures: each one gets this connection and then
        /// saves. One exception ends the loop, and the error is traced and shown.
        /// </summary>
        private void SaveAssessments()
        {
            try
            {
                CTrace.TraceStartMethod();
                foreach (CAssessment objAssessment in this.lstAssessments)
                {
                    objAssessment.Connection = this.Connection;
                    objAssessment.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
            finally { CTrace.TraceEndMethod(); }
        }

        /// <summary>
        /// Saves connection measurements through this figure's connection, in list order, and stops
        /// at the first exception.
        /// </summary>
        private void SaveConnectionMeasurements()
        {
            try
            {
                CTrace.TraceStartMethod();
                foreach (CConnectionMeasurement cm in this.lstConnectionMeasurements)
                {
                    cm.Connection = this.Connection;
                    cm.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
            finally { CTrace.TraceEndMethod(); }
        }



        /// <summary>
        /// add measurement device to database
        /// </summary>
        /// <param name="objMeasurementDevice"></param>
        /// <param name="blnIsMeasurementDevice"></param>
        /// <param name="blnIsYawDevice"></param>
        /// <param name="blnIsSurfaceDeviceF1"></param>
        /// <param name="blnIsSurfaceDeviceF2"></param>
        public int? MeasurementDeviceAddDB(CMeasurementDevice objMeasurementDevice,
            enmMeasurementDirection deviceDirection,
            enmMeasurementDirection inclinationDirection,
            bool blnIsMeasurementDevice,
            bool blnIsYawDevice,
            bool blnIsSurfaceDeviceF1,
             bool blnIsSurfaceDeviceF2)
        {
            // A null device returns null at once without touching the database. The catch block
            // also returns null, so callers cannot tell this case from a failed write.
            if (objMeasurementDevice == null)
                return null;
            try
            {
                // Finds an existing row only when the id and the direction and flag columns all
                // equal the passed values. Booleans go through ToSqlCeBool for the SQL text.
                // Example: a device with ID 7 that is stored with device_direction 1, passed here
                // with 2, matches no row, so the else branch inserts a new row and the device's ID
                // is overwritten with the new id.
                string strSQL = "SELECT * FROM measurement_devices WHERE id = " + objMeasurementDevice.ID.ToString() + " ";
                strSQL += "AND device_direction =" + ((byte)deviceDirection).ToString() + " ";
                strSQL += "AND inclination_direction =" + ((byte)inclinationDirection).ToString() + " ";
                strSQL += "AND is_measurement_device=" + ToSqlCeBool(blnIsMeasurementDevice).ToString() + " ";
                strSQL += "AND is_surface_device_f1=" + ToSqlCeBool(blnIsSurfaceDeviceF1).ToString() + " ";
                strSQL += "AND is_surface_device_f2=" + ToSqlCeBool(blnIsSurfaceDeviceF2).ToString();

                // A device without an ID opens the whole table with TableDirect instead of the
                // filtered query, and the check below then always takes the insert branch.
                SqlCeResultSet objPorts = objMeasurementDevice.ID == null ?
                    GetSqlCeResultSet("measurement_devices", CommandType.TableDirect) :
                    GetSqlCeResultSet(strSQL, CommandType.Text);

                // The device is tied to this figure before any column is written. The (int) casts
                // on FigureID below throw when this figure has no ID, and the catch then returns
                // null.
                objMeasurementDevice.FigureID = this.ID;

                // Update path: rows were found and the device already had an ID, so the first
                // matched row is changed in place.
                if (objPorts.HasRows && objMeasurementDevice.ID != null)
                {
                    // Moves to the first matched row so the Set calls below change that row.
                    // Nothing is written until Update is called after the branch.
                    objPorts.ReadFirst();
                    objPorts.SetInt32(objPorts.GetOrdinal("id_figure"), (int)objMeasurementDevice.FigureID);
                    objPorts.SetString(objPorts.GetOrdinal("name"), objMeasurementDevice.Name);
                    objPorts.SetString(objPorts.GetOrdinal("serial_number"), objMeasurementDevice.SerialNumber);
                    objPorts.SetString(objPorts.GetOrdinal("serial_number_wybus"), objMeasurementDevice.SerialNumberWyBus);
                    objPorts.SetInt32(objPorts.GetOrdinal("index_wybus"), objMeasurementDevice.WyBusAddress);
                    objPorts.SetString(objPorts.GetOrdinal("serial_port_name"), objMeasurementDevice.SerialPortName);
                    objPorts.SetByte(objPorts.GetOrdinal("measurement_device_type"), (byte)objMeasurementDevice.MeasurementDeviceType);
                    objPorts.SetString(objPorts.GetOrdinal("device_type_name"), objMeasurementDevice.DeviceTypeName);
                    objPorts.SetByte(objPorts.GetOrdinal("calsaria_Device_type"), (byte)objMeasurementDevice.CalsariaDeviceType);
                    objPorts.SetByte(objPorts.GetOrdinal("axis"), (byte)objMeasurementDevice.Axis);
                    objPorts.SetByte(objPorts.GetOrdinal("device_direction"), (byte)deviceDirection);
                    objPorts.SetByte(objPorts.GetOrdinal("inclination_direction"), (byte)inclinationDirection);
                    objPorts.SetBoolean(objPorts.GetOrdinal("is_measurement_device"), blnIsMeasurementDevice);
                    objPorts.SetBoolean(objPorts.GetOrdinal("is_multiaxis_device"), objMeasurementDevice.IsMultiAxisDevice);
                    objPorts.SetBoolean(objPorts.GetOrdinal("is_yaw_device"), blnIsYawDevice);
                    objPorts.SetBoolean(objPorts.GetOrdinal("is_surface_device_f1"), blnIsSurfaceDeviceF1);
                    objPorts.SetBoolean(objPorts.GetOrdinal("is_surface_device_f2"), blnIsSurfaceDeviceF2);
                    objPorts.SetDouble(objPorts.GetOrdinal("standard_deviation"), objMeasurementDevice.StandardDeviationHorizontal);
                    objPorts.SetBoolean(objPorts.GetOrdinal("is_standard_deviation_calculated"), objMeasurementDevice.IsStandardDeviationHorizontalCalculated);
                }
                else
                {
                    // Insert path: builds a new record with the same columns as the update path
                    // and takes every direction and flag from the arguments.
                    SqlCeUpdatableRecord rcdDevice = objPorts.CreateRecord();
                    rcdDevice.SetInt32(rcdDevice.GetOrdinal("id_figure"), (int)objMeasurementDevice.FigureID);
                    rcdDevice.SetString(rcdDevice.GetOrdinal("name"), objMeasurementDevice.Name);
                    rcdDevice.SetString(rcdDevice.GetOrdinal("serial_number"), objMeasurementDevice.SerialNumber);
                    rcdDevice.SetString(rcdDevice.GetOrdinal("serial_number_wybus"), objMeasurementDevice.SerialNumberWyBus);
                    rcdDevice.SetInt32(rcdDevice.GetOrdinal("index_wybus"), objMeasurementDevice.WyBusAddress);
                    rcdDevice.SetString(rcdDevice.GetOrdinal("serial_port_name"), objMeasurementDevice.SerialPortName);
                    rcdDevice.SetByte(rcdDevice.GetOrdinal("measurement_device_type"), (byte)objMeasurementDevice.MeasurementDeviceType);
                    rcdDevice.SetString(rcdDevice.GetOrdinal("device_type_name"), objMeasurementDevice.DeviceTypeName);
                    rcdDevice.SetByte(rcdDevice.GetOrdinal("calsaria_device_type"), (byte)objMeasurementDevice.CalsariaDeviceType);
                    rcdDevice.SetByte(rcdDevice.GetOrdinal("axis"), (byte)objMeasurementDevice.Axis);
                    rcdDevice.SetByte(rcdDevice.GetOrdinal("device_direction"), (byte)deviceDirection);
                    rcdDevice.SetByte(rcdDevice.GetOrdinal("inclination_direction"), (byte)inclinationDirection);
                    rcdDevice.SetBoolean(rcdDevice.GetOrdinal("is_measurement_device"), blnIsMeasurementDevice);
                    rcdDevice.SetBoolean(rcdDevice.GetOrdinal("is_multiaxis_device"), objMeasurementDevice.IsMultiAxisDevice);
                    rcdDevice.SetBoolean(rcdDevice.GetOrdinal("is_yaw_device"), blnIsYawDevice);
                    rcdDevice.SetBoolean(rcdDevice.GetOrdinal("is_surface_device_f1"), blnIsSurfaceDeviceF1);
                    rcdDevice.SetBoolean(rcdDevice.GetOrdinal("is_surface_device_f2"), blnIsSurfaceDeviceF2);
                    rcdDevice.SetDouble(rcdDevice.GetOrdinal("standard_deviation"), objMeasurementDevice.StandardDeviationHorizontal);
                    rcdDevice.SetBoolean(rcdDevice.GetOrdinal("is_standard_deviation_calculated"), objMeasurementDevice.IsStandardDeviationHorizontalCalculated);

                    // PositionOnInsertedRow leaves the result set on the new row, so the "id" read
                    // after Update returns the id generated for this insert.
                    objPorts.Insert(rcdDevice,
                        DbInsertOptions.PositionOnInsertedRow);
                }
                // Writes the pending change for either branch: the row edited in place or the
                // inserted record.
                objPorts.Update();

                // Copies the id of the current row back into the device. Later calls then take the
                // filtered-query path for this device.
                objMeasurementDevice.ID = Convert.ToInt32(objPorts["id"]);

                // The result set is closed and disposed only on the success path.
                objPorts.Close();
                objPorts.Dispose();
                objPorts = null;

                return objMeasurementDevice.ID;
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
                return null;
            }
        }

        /// <summary>
        /// Reloads this figure's Lines from figure_lines and then appends the child figures' lines.
        /// It returns false when the query yields null or an exception is caught.
        /// </summary>
        public bool LoadLinesDB()
        {
            try
            {
                CTrace.TraceStartMethod();
                // line_number ordering makes the loaded Lines follow the stored line numbering.
                string strSQL = "SELECT * FROM figure_lines WHERE id_figure = " + this.ID.ToString();
                strSQL += " ORDER BY line_number";

                DataTable objLines = this.GetDatabaseData(strSQL, "lines");

                if (objLines == null)
                    return false;

                // Clears the list first so that repeated calls do not add the same lines twice.
                this.Lines.Clear();

                // Decides whether this figure's own rows are loaded. A LineWithTwist without
                // MeasureLongitudinalLine loads none. An AngleCalsariaSCS with no children loads
                // them. In every other case the rows are loaded unless the type is
                // AngleCalsariaSCS (with children), AngleCalsariaSCSWithTwist, MeasuringBeam or
                // MeasuringBeamWithFixedSupportPoints. Example: a MeasuringBeam ends up holding
                // only its children's lines.
                if (!(figureType == enmFigureType.LineWithTwist && !MeasureLongitudinalLine))
                    if (figureType == enmFigureType.AngleCalsariaSCS && this.ChildFigures.Count == 0)
                    {
                        foreach (DataRow objLine in objLines.Rows)
                        {
                            this.Lines.Add(new CLine(this, objLine, this.Connection));
                        }
                    }
                    else
                    {
                        if (figureType != enmFigureType.AngleCalsariaSCS
                            && figureType != enmFigureType.AngleCalsariaSCSWithTwist
                            && figureType != enmFigureType.MeasuringBeam
                            && figureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                        {
                      
                            foreach (DataRow objLine in objLines.Rows)
                            {
                                this.Lines.Add(new CLine(this, objLine, this.Connection));
                            }
                        }
                    }

                // Appends each child's current Lines for every figure type, after any own lines.
                // The children's lines must already be loaded, or nothing is added for them.
                foreach (CFigure figChild in this.lstChildFigures)
                {
                    this.Lines.AddRange(figChild.Lines);
                }



                objLines.Dispose();
                objLines = null;

                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
                return false;
            }
            finally { CTrace.TraceEndMethod(); }
        }

        /// <summary>
        /// Builds child figures from the measurement_figures rows whose id_parent_figure is this
        /// ID, in figure_number order. Create picks the concrete class from figure_type. Figures
        /// are appended to lstChildFigures without clearing it first.
        /// </summary>
        private void LoadChildFigures()
        {
            try
            {
                DataTable objFigures = this.GetDatabaseData("SELECT * FROM measurement_figures WHERE id_parent_figure = " +
                    this.ID.ToString() + " ORDER BY figure_number", "parent_figure_ids");
                foreach (DataRow objFigure in objFigures.Rows)
                {
                    int intFigureType = Convert.ToInt32(objFigure["figure_type"]);
                    enmReferenceLinePosition enmReferenceLinePosition = (enmReferenceLinePosition)Convert.ToInt16(objFigure["reference_line_position"]);
                    CFigure fig = Create((enmFigureType)intFigureType, this.objParentMeasurement, objFigure, this.Connection);
                    // Links each child back to this figure. ResetMeasurement and SelectSubFigure
                    // use ParentFigure through IsChildFigure.
                    fig.ParentFigure = this;
                    lstChildFigures.Add(fig);
                }

                objFigures.Dispose();
                objFigures = null;
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
        }

        /// <summary>
        /// Deletes all stored lines of this figure in one transaction. Rows are removed from the
        /// deepest level up: step angles, then line steps, then lines. Each stage finds its rows
        /// through the rows of the next level, so that level must still exist when the stage runs.
        /// </summary>
        public bool DeleteLinesDB()
        {
            try
            {
                CTrace.TraceStartMethod();
                this.BeginTransaction();

                string strSQL = "DELETE FROM step_angles ";
                strSQL += "WHERE id IN (";
                strSQL += "SELECT step_angles.id FROM step_angles ";
                strSQL += "INNER JOIN line_steps ON line_steps.id = step_angles.id_line_step ";
                strSQL += "INNER JOIN figure_lines ON figure_lines.id = line_steps.id_line ";
                strSQL += "INNER JOIN measurement_figures ON measurement_figures.id = figure_lines.id_figure ";
                // Step angles are found by joining through line_steps and figure_lines up to this
                // figure's id.
                strSQL += "WHERE measurement_figures.id =" + this.ID.ToString() + ")";

                // A failed stage rolls back the deletes already made in this transaction and
                // returns false.
                if (!this.ExecuteNonQuery(strSQL))
                {
                    this.RollBackTransaction();

                    return false;
                }

                // Line steps go second, while figure_lines still holds the line ids that the
                // subquery needs.
                strSQL = "DELETE FROM line_steps WHERE id_line IN (SELECT id FROM figure_lines WHERE id_figure = " + this.ID.ToString() + ")";
                if (!this.ExecuteNonQuery(strSQL))
                {
                    this.RollBackTransaction();

                    return false;
                }

                strSQL = "DELETE FROM figure_lines WHERE id_figure =" + this.ID.ToString();

                if (!this.ExecuteNonQuery(strSQL))
                {
                    this.RollBackTransaction();
                    return false;
                }

                // On success the result of the commit is the method's result.
                return this.CommitTransaction();
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
                return false;
            }
            finally { CTrace.TraceEndMethod(); }
        }
        #endregion

        #region measurement devices
        /// <summary>
        /// Commits the current value of the X and Y devices. Either device may be null and is then
        /// skipped.
        /// </summary>
        public void CommitMeasurementDeviceValue()
        {
            CTrace.TraceStartMethod();

            if (MeasurementDeviceX != null)
                MeasurementDeviceX.CommitMeasurementDeviceValue();
            if (MeasurementDeviceY != null)
                MeasurementDeviceY.CommitMeasurementDeviceValue();

            CTrace.TraceEndMethod();
        }
        #endregion

        /// <summary>
        /// Clears the database ids of this figure, its lines and steps, and its parent figure. It
        /// then recurses into each child figure and into each assessment's chained figures. Each
        /// recursive call also clears the id of that figure's own parent.
        /// </summary>
        public void ResetIds()
        {
            try
            {
                this.ID = null;

                foreach (CLine line in this.lstLines)
                {
                    line.ID = null;
                    foreach (CStep step in line.Steps)
                    {
                        step.ID = null;
                    }
                }

                if (objParentFigure != null)
                {
                    objParentFigure.ID = null;
                }

                if (this.lstChildFigures.Count > 0)
                {
                    foreach (CFigure item in this.lstChildFigures)
                    {
                        item.ResetIds();
                    }
                }

                if (this.lstAssessments.Count > 0)
                {
                    foreach (CAssessment item in this.lstAssessments)
                    {
                        item.ID = null;
                        foreach (CFigure item2 in item.ChainedFigures)
                        {
                            item2.ResetIds();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
        }

        /// <summary>
        /// Clears the hover flag on every point returned by GetPoints(false) that is currently
        /// hovered.
        /// </summary>
        public void ResetMouseHoverPoints()
        {
            foreach (CPoint3DEx c in GetPoints(false).FindAll(p => p.IsMouseHovered == true))
            {
                c.IsMouseHovered = false;
            }
        }

        /// <summary>
        /// Empties Lines on this figure and, recursively, on every child figure.
        /// </summary>
        public void ClearLines()
        {

            this.Lines.Clear();

            if (this.lstChildFigures.Count > 0)
            {
                foreach (CFigure item in this.lstChildFigures)
                {
                    item.ClearLines();
                }
            }
        }


        /// <summary>
        /// Clears the measured, measuring, reversal and instrument-error flags, then resets the
        /// lines, child figures and connection measurements. Finally it empties the current device
        /// list.
        /// </summary>
        public void ResetMeasurement()
        {
            try
            {
                CTrace.TraceStartMethod();
                this.IsMeasured = false;
                this.IsMeasuring = false;
                this.IsReversalMeasurementPerformed = false;
                this.IsInstrumentAngularErrorSet = false;
                this.IsInstrumentParalelismErrorSet = false;

                // Recomputes the parent's flags from its children. IsMeasuring is true if any
                // child is measured, and IsMeasured is true only if every child is measured.
                // Example: with three children, the other two measured and this figure in the
                // parent's ChildFigures, IsMeasuring stays true and IsMeasured becomes false.
                if (this.IsChildFigure)
                {
                    this.objParentFigure.IsMeasuring = this.objParentFigure.ChildFigures.FindAll(f => f.IsMeasured).Count > 0 ? true : false;
                    this.objParentFigure.IsMeasured = this.objParentFigure.ChildFigures.FindAll(f => !f.IsMeasured).Count > 0 ? false : true;
                }

                // Resets every line in Lines. After LoadLinesDB this list can also hold the child
                // figures' lines.
                foreach (CLine line in this.Lines)
                {
                    line.ResetMeasurement();
                }

                if (this.lstChildFigures.Count > 0)
                {
                    foreach (CFigure objFigure in this.lstChildFigures)
                        objFigure.ResetMeasurement();
                }

                // Clearing IsMeasured lets GetFirstNotMeasuredConnectionMeasurement start again
                // from the first connection measurement. The reference and measured angles go back
                // to zero.
                foreach (CConnectionMeasurement cm in lstConnectionMeasurements)
                {
                    cm.IsMeasured = false;
                    cm.ReferenceAngle = 0.0;
                    cm.MeasuredAngle = 0.0;
                }
                lstFigureDevices.CurrentDevices.Clear();
            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
            finally { CTrace.TraceEndMethod(); }
        }

        /// <summary>
        /// Same as the overload below with no parent measurement.
        /// </summary>
        public void ToFigureTemplate()
        {
            ToFigureTemplate(null);
        }

        /// <summary>
        /// Turns the figure into a template: it drops the ID and lines and attaches the given
        /// measurement. Children go through the parameterless overload, so their parent measurement
        /// becomes null, and each child is then linked back to this figure as its parent.
        /// </summary>
        public void ToFigureTemplate(CMeasurement objParentMeasurement)
        {
            this.ID = null;
            this.Lines.Clear();


            this.objParentMeasurement = objParentMeasurement;

            if (this.lstChildFigures.Count > 0)
            {
                foreach (CFigure objFigure in this.lstChildFigures)
                {
                    objFigure.ToFigureTemplate();
                    objFigure.ParentFigure = this;
                }
            }
        }

        /// <summary>
        /// Runs the parameter validator on this figure and shows its error text in a message box
        /// when Validate fails. The result comes from IsValidated.
        /// </summary>
        public bool CheckParameters()
        {
            CParameterValidator objParameterValidator = new(this);
            if (!objParameterValidator.Validate())
            {
                System.Windows.Forms.MessageBox.Show(objParameterValidator.Error);
            }

            return objParameterValidator.IsValidated;
        }

        /// <summary>
        /// Flattens the steps of all lines in line order and returns the last measured one, or null
        /// when no step is measured.
        /// </summary>
        public CStep GetLastMeasuredStep()
        {
            return this.Lines.SelectMany(line => line.Steps).LastOrDefault(step => step.IsMeasured);
        }

        /// <summary>
        /// Marks the given line as selected and as the reference line, and draws it 5.0 thick. A
        /// null line throws inside the try and is reported through the catch. Afterwards the
        /// assessments are recalculated for this figure and its companion figures.
        /// </summary>
        public virtual void SelectLine(CLine objLine)
        {
            try
            {
                objLine.IsSelected = true;
                if (objLine.UIElement != null)
                    objLine.UIElement.Thickness = 5.0;

                objLine.IsReferenceLine = true;

                

                // For SCS angle figures with at least two children, the selection spreads to the
                // matching line of every child. If a reference or second line is already selected,
                // all lines of that type are selected. Otherwise every reference line is selected.
                // Example: selecting a SecondLine in one child selects the SecondLine of every
                // child.
                if (this.FigureType == enmFigureType.AngleCalsariaSCS || this.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    if (this.ChildFigures.Count >= 2)
                    {
                        List<CLine> m_lines = ChildFigures.SelectMany(p => p.Lines).Where(p => p.LineType == enmLineType.ReferenceLine || p.LineType == enmLineType.SecondLine).ToList();
                        CLine lnSelectedLine = m_lines.Find(p => p.IsSelected);
                        if (lnSelectedLine != null)
                        {
                            foreach (CLine line in m_lines.FindAll(p => p.LineType == lnSelectedLine.LineType))
                            {
                                line.IsSelected = true;
                                line.IsReferenceLine = true;
                                line.UIElement.Thickness = 5.0;
                            }
                        }
                        else
                        {
                            foreach (CLine line in m_lines.FindAll(p => p.LineType == enmLineType.ReferenceLine))
                            {
                                line.IsSelected = true;
                                line.IsReferenceLine = true;
                                line.UIElement.Thickness = 5.0;
                            }
                        }
                    }
                }

                // The flag is raised on this figure and every child before CalculateAssessments
                // runs, and it is lowered again only after the call returns.
                IsCalculatingAssessmentsMainFigure = true;
                foreach (CFigure f in ChildFigures)
                {
                    f.IsCalculatingAssessmentsMainFigure = true;
                }
                CalculateAssessments();
                IsCalculatingAssessmentsMainFigure = false;

                foreach (CFigure f in ChildFigures)
                {
                    f.IsCalculatingAssessmentsMainFigure = false;
                }

                // The figures without and with only the reference are recalculated afterwards,
                // each on its own state.
                if (this.WithoutRefFigure != null)
                    this.WithoutRefFigure.CalculateAssessments();

                if (this.OnlyRefFigure != null)
                    this.OnlyRefFigure.CalculateAssessments();

            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
        }

        /// <summary>
        /// With no line and no direction, the call goes through to DeselectLine(null, 0).
        /// </summary>
        public virtual void DeselectLine()
        {
            DeselectLine(null);
        }

        /// <summary>
        /// Deselects all lines, of any figure, whose direction matches the given one.
        /// </summary>
        public virtual void DeselectLine(enmMeasurementDirection measurementDirection)
        {
            DeselectLine(null, measurementDirection);
        }


        /// <summary>
        /// Passes 0 as the direction. With a non-null line the direction only matters when
        /// IsFigureCompared replaces the line list.
        /// </summary>
        public virtual void DeselectLine(CLine objLine)
        {
            this.DeselectLine(objLine, 0);
        }

        public virtual void DeselectLine(CLine objLine, enmMeasurementDirection measurementDirection)
        {
            try
            {
                // Uses the given line alone. Without a line it picks every selected or reference
                // line whose direction has the same Abs() as the one asked for, or all of them
                // when the direction is Unknown.
                List<CLine> lines = (objLine != null ? new List<CLine> { objLine } :
                    Lines.FindAll(l =>
                    (l.IsSelected || l.IsReferenceLine) &&
                    (l.MeasurementDirection.Abs() == measurementDirection.Abs() || measurementDirection == enmMeasurementDirection.Unknown)));

                // For a compared figure, the list is rebuilt from the child figures' lines with
                // the same filter. This also replaces a line that was passed in.
                if (IsFigureCompared)
                {
                    lines = ChildFigures.SelectMany(p => p.Lines).ToList().FindAll(l =>
                        (l.IsSelected || l.IsReferenceLine) &&
                        (l.MeasurementDirection.Abs() == measurementDirection.Abs() || measurementDirection == enmMeasurementDirection.Unknown));
                }

                // Reverses what the select methods do: it clears both flags and sets the line and
                // its step visuals back to 3.0. The step visuals are cast to LinesVisual3D, so a
                // different visual type throws and goes to the catch.
                foreach (CLine l in lines)
                {
                    l.IsSelected = false;
                    l.IsReferenceLine = false;
                    if (l.UIElement != null)
                        l.UIElement.Thickness = 3.0;

                    foreach (CStep stp in l.Steps)
                    {
                        if (stp.UIElement != null)
                            ((LinesVisual3D)stp.UIElement).Thickness = 3.0;
                    }
                }




            }
            catch (Exception ex)
            {
                ErrorEventArguments arg = new(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
        }


        /// <summary>
        /// Nothing happens when this figure has no children, the figure is null or the figure is a
        /// connection figure.
        /// </summary>
        public virtual void SelectSubFigure(CFigure fig, bool blnDeselectSelectedFigures)
        {
            if (this.ChildFigures.Count == 0)
                return;

            if (fig == null)
                return;

            if (fig.IsConnectionFigure)
                return;

            // When asked, first deselects the selected children and every child of the companion
            // figures, so that only the new sub-figure stays selected.
            if (blnDeselectSelectedFigures)
            {
                foreach (CFigure f in this.lstChildFigures.FindAll(f => f.IsSelected))
                    f.Deselect();

                if (this.WithoutRefFigure != null)
                    foreach (CFigure figRef in this.WithoutRefFigure.ChildFigures)
                        figRef.Deselect();

                if (this.OnlyRefFigure != null)
                    foreach (CFigure figRef in this.OnlyRefFigure.ChildFigures)
                        figRef.Deselect();
            }

            // A sub-figure's lines become selected but not reference lines. The figure itself
            // becomes the reference figure, and its step visuals are drawn 5.0 thick.
            foreach (CLine l in fig.Lines)
            {
                foreach (CStep stp in l.Steps)
                {
                    if (stp.UIElement != null)
                        ((LinesVisual3D)stp.UIElement).Thickness = 5.0;
                }
                l.IsSelected = true;
                l.IsReferenceLine = false;
            }
            fig.IsReferenceFigure = true;
            fig.IsSelected = true;

            // Mirrors the selection onto the same-named child of each companion figure. First
            // throws when a companion has no child with that FigureName, and no try handles it
            // here.
            if (this.WithoutRefFigure != null)
            {
                this.WithoutRefFigure.ChildFigures.Where(p => p.FigureName == fig.FigureName).First().IsReferenceFigure = true;
                this.WithoutRefFigure.ChildFigures.Where(p => p.FigureName == fig.FigureName).First().IsSelected = true;
            }
            if (this.OnlyRefFigure != null)
            {
                this.OnlyRefFigure.ChildFigures.Where(p => p.FigureName == fig.FigureName).First().IsReferenceFigure = true;
                this.OnlyRefFigure.ChildFigures.Where(p => p.FigureName == fig.FigureName).First().IsSelected = true;
            }

            // With ConnectPoints set, selection spreads through measured connection figures. The
            // regex takes the first parenthesised part of each name. Example: a measured
            // connection figure "C1 (A-B)" and the selected child "A" give "(A-B)", so the
            // unselected child "B" is selected too and repeats the search. Children that are
            // already selected are skipped, and that ends the recursion. Matching uses Contains,
            // so a name is also found inside a longer name.
            if (fig.IsChildFigure && fig.ParentFigure.ConnectPoints)
            {
                Regex rg = new Regex("\\(([^\\)]+)\\)");
                List<string> m_Names = lstChildFigures.FindAll(p => p.IsConnectionFigure && p.IsMeasured).Select(p => p.FigureName).ToList();
                List<CFigure> m_lstMatchedConnectionFigures = new List<CFigure>() { };
                foreach (string name in m_Names)
                {
                    if (rg.Match(name).Value.Contains(fig.FigureName))
                    {
                        m_lstMatchedConnectionFigures.Add(lstChildFigures.Find(p => p.FigureName == name));
                    }
                }

                foreach (CFigure m_fig in m_lstMatchedConnectionFigures)
                {
                    foreach (CFigure f in lstChildFigures.Where(p => p != fig && !p.IsConnectionFigure))
                    {
                        if (rg.Match(m_fig.FigureName).Value.Contains(f.FigureName) && !f.IsSelected)
                        {
                            SelectSubFigure(f, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a compared figure, lstLines is replaced by the child figures' lines before
        /// resetting. Then every step visual goes back to 3.0, and the line and figure selection
        /// flags are cleared.
        /// </summary>
        public virtual void Deselect()
        {
            CTrace.TraceStartMethod();

            if(this.IsFigureCompared)
                lstLines = ChildFigures.SelectMany(p => p.Lines).ToList();

            foreach (CLine line in lstLines)
            {
                foreach (CStep stp in line.Steps)
                {
                    if (stp.UIElement != null)
                        ((LinesVisual3D)stp.UIElement).Thickness = 3.0;
                }
                line.IsSelected = false;
                line.IsReferenceLine = false;
            }

            IsSelected = false;
            IsReferenceFigure = false;

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Returns the first line that is not measured, is not a make-up line and has at least one
        /// enabled step, or null when there is none.
        /// </summary>
        public CLine GetFirstNotMeasuredLine()
        {
            CLine tmpLine = null;
            // For triangle jigs whose reference line is behind, multi-axis step lines are skipped
            // in the search. Their steps are also all marked measured, so they are never measured
            // in that setup.
            if (this.JigType == enmJigType.JigTriangleRefLeft || this.JigType == enmJigType.JigTriangleRefRight)
            {
                if (this.referenceLinePosition == enmReferenceLinePosition.Behind)
                {
                    tmpLine = lstLines.Where(l => l.LineType != enmLineType.MultiAxisStepLine)
                         .FirstOrDefault(l =>
                             l.IsMeasured == false &&
                             l.LineType.IsMakeUpLine() == false &&
                             l.Steps.FindAll(stp => stp.IsDisabled == false).Count > 0);

                    foreach (CStep stp in lstLines.Where(l => l.LineType == enmLineType.MultiAxisStepLine).
                        SelectMany(p => p.Steps))
                        stp.IsMeasured = true;

                    return tmpLine;
                }
            }

            tmpLine = lstLines.FirstOrDefault(l =>
                       l.IsMeasured == false &&
                       l.LineType.IsMakeUpLine() == false &&
                       l.Steps.FindAll(stp => stp.IsDisabled == false).Count > 0);

            return tmpLine;
        }

        /// <summary>
        /// Returns the first connection measurement that is not yet measured, or null once all are
        /// measured.
        /// </summary>
        public CConnectionMeasurement GetFirstNotMeasuredConnectionMeasurement()
        {
            CConnectionMeasurement cm = lstConnectionMeasurements.FirstOrDefault(cm => cm.IsMeasured == false);
            return cm;
        }

        
        /// <summary>
        /// Does nothing here. Because it is virtual, derived figures can override it to show a
        /// form.
        /// </summary>
        public virtual void ShowProposalForm(System.Windows.Forms.Form frmParent)
        {            
        }

    }
}
