/*
 * Extends CFigure with inclination support for its lines and steps. Three lookups find related
 * steps for a multiaxis device: a measured step sharing an end point, the last longitudinal step,
 * and the matching step on the reference line. TransformFigure and RotateFigure move every line
 * location and every step's location and end points together, using ObjectLocation or
 * dblRotationAngle. ReadInclinations first gets a global reference from
 * GetGlobalReferenceInclination. It then copies each device's stable and reversal readings into
 * the current step, into its matching CStepAngle and, when given, into a second multiaxis step.
 * Each lookup and TransformFigure catches exceptions, traces and shows them, and yields null or
 * stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calsaria.Mts.Database;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
        /// <summary>
        /// Gets the step which contains the measurement given by the next multiaxis device
        /// </summary>
        /// <param name="stp">Current Step</param>
        /// <returns>Next multiaxis device step</returns>
        public CStep GetMultiaxisDeviceReversalStep(CStep stp)
        {
            // Returns null when there is nothing to pair: a single-axis figure, a parent figure of
            // either measuring-beam type, or a step on the last line in its direction.
            try
            {
                // The next multiaxis device step is retrieved only when the current step is a step on a tilt measurement
                // This figure must be a two axis situation, consider every devices in this figure to check if there is a multi axis device connected
                // If the current step is one of the last steps, there can't be any more next steps to retrieve from the next multi axis device in this figure
                if(AxisMeasurementMode==enmAxisMeasurementMode.SingleAxis || (ParentFigure != null && (ParentFigure.FigureType==enmFigureType.MeasuringBeam || ParentFigure.FigureType==enmFigureType.MeasuringBeamWithFixedSupportPoints)) || stp.ParentLine.IsLastLineInDirection(stp.MeasurementDirection))
                {
                    return null;
                }
                // Needs at least one multiaxis device whose direction, after Abs(), matches the
                // step's device direction; whether it is a measurement device is not checked here,
                // unlike in GetMultiaxisDeviceBaseStep.
                if(FigureDevices.FindAll(fd =>fd.DeviceDirection.Abs() == stp.DeviceDirection.Abs() && fd.Device.IsMultiAxisDevice).Count == 0)
                {
                    return null;
                }
                CStep stpResult = null;
                // Tolerance passed to CPoint3D.Equals, so coordinates closer than 0.001 count as
                // the same point.
                double dblVariance = 0.001;
                // Only PosX and NegY are handled; any other measurement direction leaves stpResult
                // null.
                switch (stp.MeasurementDirection)
                {
                    case enmMeasurementDirection.PosX:
                        // Searches steps of every line in the figure that owns stp's line. A match
                        // is a measured step in another measurement direction whose Point2 equals
                        // stp.Point2. The IsMultiaxisMeasurementLine test reads stp's own line,
                        // not the candidate's, so on such a line no step can match.
                        stpResult = stp.ParentLine.ParentFigure.Lines.SelectMany(l => l.Steps).FirstOrDefault(s => s.Point2.Equals(stp.Point2, dblVariance) && s.IsMeasured && s.MeasurementDirection != stp.MeasurementDirection && !(stp.ParentLine.IsMultiaxisMeasurementLine));
                        break;
                    case enmMeasurementDirection.NegY:
                        // For NegY the candidate's Point2 is compared with stp.Point1 instead of
                        // Point2.
                        stpResult = stp.ParentLine.ParentFigure.Lines.SelectMany(l => l.Steps).FirstOrDefault(s => s.Point2.Equals(stp.Point1, dblVariance) && s.IsMeasured && s.MeasurementDirection != stp.MeasurementDirection && !(stp.ParentLine.IsMultiaxisMeasurementLine));
                        break;
                }
                return stpResult;
            }
            catch(Exception ex)
            {
                // Any exception is traced and shown to the user, and the method returns null as if
                // no step were found.
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
                return null;
            }
        }

        /// <summary>
        /// Gets the step from previous line which corresponds to the first step of the last step in the current line (if multi axis device is connected)
        /// </summary>
        /// <param name="stp">Current Step</param>
        /// <returns>Previous Step to the last step of the previous reference line</returns>
        public CStep GetMultiaxisDeviceBaseStep(CStep stp)
        {
            try
            {
                // Continue if there's a multiaxis device connected
                if (FigureDevices.FindAll(fd => fd.DeviceDirection.Abs() == stp.DeviceDirection.Abs() && fd.Device.IsMultiAxisDevice && fd.IsMeasurementDevice).Count == 0)
                {
                    return null;
                }

                //Get the previous line
                if (!stp.ParentLine.IsLastLine)
                {
                    return null;
                }
                // And only the first step of that line.
                if(!stp.IsFirstLineStep)
                {
                    return null;
                }
                // Last() throws if LongitudinalLines is empty; the catch below then turns that
                // into a null result.
                return LongitudinalLines.Last().LastStep;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
                return null;
            }
        }

        /// <summary>
        /// Gets the step from a reference line through JigType and StepLocation
        /// </summary>
        /// <param name="stpMultiAxisStep"></param>
        /// <returns></returns>   
        public virtual CStep GetReferenceStep(CStep stpMultiAxisStep)
        {
            try
            {
                // Takes the first line of either reference type. If there is none, refLine is
                // null, the switch below throws, and the catch returns null.
                CLine refLine = lstLines.FirstOrDefault(l => l.LineType == enmLineType.ReferenceLine || l.LineType==enmLineType.SecondReferenceLine);
                CStep stpReferenceStep = null;
                // X-direction reference lines are matched on X coordinates and Y-direction lines
                // on Y; Z or other directions fall through and return null.
                switch (refLine.MeasurementDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        // Example with reference steps [0,100] and [100,200] and StepLocation.X =
                        // 100. Left matches Point1 and gives [100,200]. Right matches Point2 and
                        // gives [0,100]. Center needs a strict inside position, so it gives null.
                        switch (JigType)
                        {
                            case enmJigType.JigTriangleRefLeft:
                                // Start point of the reference step must equal the multiaxis
                                // step's location within 0.001.
                                stpReferenceStep = refLine.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.X, stpMultiAxisStep.StepLocation.X, 0.001));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                // Strict comparisons: a location exactly on an end point, or a
                                // step whose Point1 is larger than Point2, never matches.
                                stpReferenceStep = refLine.Steps.FirstOrDefault(s => s.Point1.X < stpMultiAxisStep.StepLocation.X && s.Point2.X > stpMultiAxisStep.StepLocation.X);
                                break;
                            case enmJigType.JigTriangleRefRight:
                                // End point of the reference step must equal the location within
                                // 0.001.
                                stpReferenceStep = refLine.Steps.FirstOrDefault(s => CMts.Equals(s.Point2.X, stpMultiAxisStep.StepLocation.X, 0.001));
                                break;
                            case enmJigType.MeasuringBeam:
                            case enmJigType.JigAngularDevice:
                                // Takes the last step starting at the location. If none starts
                                // there, the last step ending there is taken. With StepLocation.X
                                // = 200 on the steps above, no Point1 matches and the fallback
                                // returns [100,200].
                                stpReferenceStep = refLine.Steps.LastOrDefault(s => CMts.Equals(s.Point1.X, stpMultiAxisStep.StepLocation.X, 0.001));
                                if (stpReferenceStep == null)
                                {
                                    // The fallback is what lets a location at the far end of the
                                    // reference line still find a step.
                                    stpReferenceStep = refLine.Steps.LastOrDefault(s => CMts.Equals(s.Point2.X, stpMultiAxisStep.StepLocation.X, 0.001));
                                }
                                break;
                        }
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        switch (JigType)
                        {
                            // Same rules as the X branch, applied to Y coordinates.
                            case enmJigType.JigTriangleRefLeft:
                                stpReferenceStep = refLine.Steps.FirstOrDefault(s => CMts.Equals(s.Point1.Y, stpMultiAxisStep.StepLocation.Y, 0.001));
                                break;
                            case enmJigType.JigTriangleRefCenter:
                                stpReferenceStep = refLine.Steps.FirstOrDefault(s => s.Point1.Y < stpMultiAxisStep.StepLocation.Y && s.Point2.Y > stpMultiAxisStep.StepLocation.Y);
                                break;
                            case enmJigType.JigTriangleRefRight:
                                stpReferenceStep = refLine.Steps.FirstOrDefault(s => CMts.Equals(s.Point2.Y, stpMultiAxisStep.StepLocation.Y, 0.001));
                                break;
                            case enmJigType.MeasuringBeam:
                            case enmJigType.JigAngularDevice:
                                // Last step starting at the Y location, falling back to the last
                                // step ending there.
                                stpReferenceStep = refLine.Steps.LastOrDefault(s => CMts.Equals(s.Point1.Y, stpMultiAxisStep.StepLocation.Y, 0.001));
                                if (stpReferenceStep == null)
                                {
                                    stpReferenceStep = refLine.Steps.LastOrDefault(s => CMts.Equals(s.Point2.Y, stpMultiAxisStep.StepLocation.Y, 0.001));
                                }
                               
                                break;
                        }
                        break;
                }

                return stpReferenceStep;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
                return null;
            }
        }
        /// <summary>
        /// Transform all the locations of a figure for a desired viewing position
        /// </summary>
        public virtual void TransformFigure()
        {
            // Uses ObjectLocation as the transform point and transforms forward.
            TransformFigure(ObjectLocation, false);
        }

        /// <summary>
        /// Transform all the locations of a figure for a desired viewing position.
        /// Transform back (z-up to y-up) is needed when Measurement is validated
        /// </summary>
        /// <param name="blnTransformBack"> if true, it will transform back from z-up to y-up</param>
        public virtual void TransformFigure(bool blnTransformBack)
        {
            // Same as the parameterless overload, but the caller chooses the direction.
            TransformFigure(ObjectLocation, blnTransformBack);
        }

        /// <summary>
        /// Transform all the locations of a figure to a desired viewing position.
        /// Transform back (z-up to y-up) is needed when Measurement is validated
        /// </summary>
        /// <param name="blnTransformBack"> if true, it will transform back from z-up to y-up</param>
        public virtual void TransformFigure(CPoint3D pt, bool blnTransformBack)
        {
            // Each location is replaced by the value Transform returns, not edited in place. An
            // exception partway through leaves earlier lines transformed and later ones untouched.
            try
            {
                foreach (CLine li in lstLines)
                {
                    // The line location is transformed before its steps, with the same point and
                    // direction flag.
                    li.LineLocation = li.LineLocation.Transform(pt, blnTransformBack);
                    foreach (CStep st in li.Steps)
                    {
                        // StepLocation, Point1 and Point2 must all be transformed together, or
                        // step positions and end points stop agreeing.
                        st.StepLocation=st.StepLocation.Transform(pt,blnTransformBack);
                        st.Point1 = st.Point1.Transform(pt, blnTransformBack);
                        st.Point2 = st.Point2.Transform(pt, blnTransformBack);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
            }
        }


        /// <summary>
        /// Rotates a figure around its x axis
        /// </summary>
        public virtual void RotateFigure()
        {
            // Rotates forward by dblRotationAngle.
            RotateFigure(false);
        }

        /// <summary>
        /// Rotates a figure around its x axis
        /// </summary>
        /// <param name="blnRotateBack">if true, it will rotate back inversing the ration angle</param>
        public virtual void RotateFigure(bool blnRotateBack)
        {
            // There is no try/catch here, so exceptions from Roll propagate to the caller.
            // Coordinates are written into the existing point objects field by field, whereas
            // TransformFigure assigns new values.
            CVector cv = new CVector(0, 0, 0);
            foreach (CLine li in lstLines)
            {
                CVector cvFigureLoc = new CVector(li.LineLocation.X, li.LineLocation.Y, li.LineLocation.Z);
                cv = new CVector(cvFigureLoc.X, cvFigureLoc.Y, cvFigureLoc.Z);
                // dblRotationAngle is in degrees and converted with Angle.FromDegrees.
                // blnRotateBack negates it, so RotateFigure(true) rolls by the opposite angle of
                // RotateFigure().
                cv.Roll((Angle.FromDegrees(dblRotationAngle*(blnRotateBack ? -1 : 1))).Value);
                
                li.LineLocation.X = cv.X;
                li.LineLocation.Y = cv.Y;
                li.LineLocation.Z = cv.Z;
                foreach (CStep st in li.Steps)
                {
                    // Each location is copied into a fresh CVector, rolled, and its X, Y and Z
                    // written back.
                    CVector cvStepLocation = new CVector(st.StepLocation.X, st.StepLocation.Y, st.StepLocation.Z);
                    cv = new CVector(cvStepLocation.X, cvStepLocation.Y, cvStepLocation.Z);
                    cv.Roll((Angle.FromDegrees(dblRotationAngle * (blnRotateBack ? -1 : 1))).Value);
                    
                    st.StepLocation.X = cv.X;
                    st.StepLocation.Y = cv.Y;
                    st.StepLocation.Z = cv.Z;

                    // Both end points are copied before either is rolled, so Point2's input is not
                    // affected by the write-back to Point1.
                    CVector cvPoints1 = new CVector(st.Point1.X, st.Point1.Y, st.Point1.Z);
                    CVector cvPoints2 = new CVector(st.Point2.X, st.Point2.Y, st.Point2.Z);
                    cv = new CVector(cvPoints1.X, cvPoints1.Y, cvPoints1.Z);
                    cv.Roll((Angle.FromDegrees(dblRotationAngle * (blnRotateBack ? -1 : 1))).Value);
                    st.Point1.X=cv.X;
                    st.Point1.Y = cv.Y;
                    st.Point1.Z = cv.Z;
                    cv = new CVector(cvPoints2.X, cvPoints2.Y, cvPoints2.Z);
                    cv.Roll((Angle.FromDegrees(dblRotationAngle * (blnRotateBack ? -1 : 1))).Value);
                    st.Point2.X = cv.X;
                    st.Point2.Y = cv.Y;
                    st.Point2.Z = cv.Z;
                }
            }
        }

        /// <summary>
        /// Get coefficient B for the first order surface equation, considering the rotation angle 
        /// </summary>
        /// <param name="dblX">coefficient A of the plane at X axis</param>
        /// <param name="dblY">coefficient A of the plane at Y axis</param>
        /// <param name="dblRotationAngle">rotation angle</param>
        /// <returns>coefficient A of the measurement device</returns>
        public double GetRotatedCoeffB(double dblX, double dblY, double dblRotationAngle)
        {
            // Only the rotation angle is converted from degrees. dblX and dblY go straight into
            // Math.Sin, Math.Cos and Math.Tan and are therefore taken as radians.
            dblRotationAngle = (Angle.FromDegrees(dblRotationAngle).Value);
            // Equals atan(sin r·tan y + cos r·tan x). With r = 0 it reduces to atan(tan x), which
            // is x for |x| < π/2. It returns radians; cos x = 0 gives an infinite term.
            return (Math.Atan(Math.Sin(dblRotationAngle) * (Math.Tan(dblY))+Math.Cos(dblRotationAngle)*(Math.Sin(dblX))/Math.Cos(dblX)));
        }
        /// <summary>
        /// Get coefficient C for the first order surface equation, considering the rotation angle 
        /// </summary>
        /// <param name="dblX">coefficient B of the plane at X axis</param>
        /// <param name="dblY">coefficient B of the plane at Y axis</param>
        /// <param name="dblRotationAngle">rotation angle</param>
        /// <returns>coefficient B of the measurement device</returns>
        public double GetRotatedCoeffC(double dblX, double dblY, double dblRotationAngle)
        {
            // Degrees to the angle value used by Math.Sin and Math.Cos, as in GetRotatedCoeffB.
            dblRotationAngle = (Angle.FromDegrees(dblRotationAngle).Value);
            // Equals atan(cos r·tan y − sin r·tan x), the partner of coefficient B. With r = 0 it
            // reduces to y for |y| < π/2.
            return (Math.Atan(Math.Cos(dblRotationAngle) * Math.Sin(dblY)/Math.Cos(dblY) - Math.Sin(dblRotationAngle) * (Math.Tan(dblX))));
        }

        /// <summary>
        /// read inclination angles using the devices in the figure
        /// </summary>
        /// <param name="mp">Measurement Processor to set the angle value to current step</param>
        /// <param name="lstCurrentDevices">Device collection to read in the current step</param>
        /// <param name="stpMultiAxis">Reversal measurement is sent to the defined step (if the current step is not reversing in reversal steps)</param>
        public virtual void ReadInclinations(CMeasurementProcessor mp, List<CFigureDevice> lstCurrentDevices, CStep stpMultiAxis)
        {
            // Filled by GetGlobalReferenceInclination; NaN means no global reference is available.
            double globalRefX = 0, globalRefY = 0;

            // Rotation angle calculation
            double rotationAngle = (figureType.IsCircular() ? Math.Atan2(mp.CurrentStep.Point2.Y - mp.CurrentStep.Point1.Y, mp.CurrentStep.Point2.X - mp.CurrentStep.Point1.X) * 180 / Math.PI - this.dblRotationAngle : 0);

            // Angle calculations for X and Y
            double angleX = mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosX
                ? Math.Atan2(mp.CurrentStep.Point2.Y - mp.CurrentStep.Point1.Y, mp.CurrentStep.Point2.X - mp.CurrentStep.Point1.X) * 180 / Math.PI
                : this.dblRotationAngle + rotationAngle;
            // An X-axis device uses the step's own heading, otherwise dblRotationAngle +
            // rotationAngle is used. That sum is the heading again for circular figures (30 + 60 =
            // 90) and just dblRotationAngle otherwise. A Y-axis device likewise uses the heading,
            // otherwise the direction 90° from that X value.
            double angleY = mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosY
                ? Math.Atan2(mp.CurrentStep.Point2.Y - mp.CurrentStep.Point1.Y, mp.CurrentStep.Point2.X - mp.CurrentStep.Point1.X) * 180 / Math.PI
                : 90 + this.dblRotationAngle + rotationAngle;

            // Must run before the device loop, because reference devices below replace their
            // ReferenceAngle with these values when they are not NaN.
            GetGlobalReferenceInclination(lstCurrentDevices, angleX, angleY, out globalRefX, out globalRefY);

            // Each device writes into the CStepAngle matching its device and inclination
            // direction, if one exists.
            foreach (var fd in lstCurrentDevices)
            {
                // Measurement devices fill measured and reversal angles; other devices are treated
                // as reference devices in the else branch.
                if (fd.IsMeasurementDevice)
                {
                    CStepAngle stpAngle = CStepAngle.GetStepAngle(mp.CurrentStep.StepAngles, fd.DeviceDirection, fd.InclinationDirection);
                    if (stpAngle != null)
                    {
                        // Readings are negated when the step's measurement direction equals the
                        // Inv() of its device direction, except for circular measurements.
                        stpAngle.MeasuredAngle = fd.Device.StableAngle * (mp.CurrentStep.MeasurementDirection == mp.CurrentStep.DeviceDirection.Inv() && mp.CurrentStep.MeasurementDirection != enmMeasurementDirection.Circular ? -1 : 1);
                        stpAngle.ReversalAngle = fd.Device.ReversalValue * (mp.CurrentStep.MeasurementDirection == mp.CurrentStep.DeviceDirection.Inv() && mp.CurrentStep.MeasurementDirection != enmMeasurementDirection.Circular ? -1 : 1);
                        // The delta component is chosen by the current step's device direction
                        // axis: X, then Y, otherwise Z. It is not chosen by this device's
                        // direction.
                        stpAngle.DeltaRefAngle = (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaRefAngle.X : (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaRefAngle.Y : mp.DeltaRefAngle.Z));
                        stpAngle.DeltaMeasuredAngle = (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaMeasuredAngle.X : (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaMeasuredAngle.Y : mp.DeltaMeasuredAngle.Z));
                        stpAngle.DeltaReferenceAngle = (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaReferenceAngle.X : (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaReferenceAngle.Y : mp.DeltaReferenceAngle.Z));

                        // Z devices get instrument corrections. With parallelism error 0.01 and
                        // angular error 0.02, a negative inclination direction subtracts 0.03 and
                        // any other direction subtracts 0.02.
                        if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosZ && mp.CurrentStep.InclinationDirection.IsNegative())
                        {
                            stpAngle.MeasuredAngle -= (dblInstrumentParalelismError + dblInstrumentAngularError);
                        }
                        if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosZ && !mp.CurrentStep.InclinationDirection.IsNegative())
                        {
                            stpAngle.MeasuredAngle -= (dblInstrumentAngularError);
                        }
                    }

                    // Step-level fields are set only when the step's Abs() device direction equals
                    // fd.DeviceDirection exactly as stored.
                    if (mp.CurrentStep.DeviceDirection.Abs() == fd.DeviceDirection)
                    {
                        mp.CurrentStep.MeasuredAngle = fd.Device.StableAngle * (mp.CurrentStep.MeasurementDirection == mp.CurrentStep.DeviceDirection.Inv() && mp.CurrentStep.MeasurementDirection != enmMeasurementDirection.Circular ? -1 : 1);
                        mp.CurrentStep.ReversalAngle = fd.Device.ReversalValue * (mp.CurrentStep.MeasurementDirection == mp.CurrentStep.DeviceDirection.Inv() && mp.CurrentStep.MeasurementDirection != enmMeasurementDirection.Circular ? -1 : 1);
                        mp.CurrentStep.DeltaRefAngle = (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaRefAngle.X : (mp.CurrentStep.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaRefAngle.Y : mp.DeltaRefAngle.Z));
                    }

                    // The same readings go to the multiaxis step from
                    // GetMultiaxisDeviceReversalStep or GetMultiaxisDeviceBaseStep. Here the sign
                    // flip has no circular exception.
                    if (stpMultiAxis != null)
                    {
                        stpAngle = CStepAngle.GetStepAngle(stpMultiAxis.StepAngles, fd.DeviceDirection, fd.InclinationDirection);
                        if (stpAngle != null)
                        {
                            stpAngle.MeasuredAngle = fd.Device.StableAngle * (stpMultiAxis.MeasurementDirection == stpMultiAxis.DeviceDirection.Inv() ? -1 : 1);
                            stpAngle.ReversalAngle = fd.Device.ReversalValue * (stpMultiAxis.MeasurementDirection == stpMultiAxis.DeviceDirection.Inv() ? -1 : 1);
                            stpAngle.DeltaRefAngle = (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaRefAngle.X : (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaRefAngle.Y : mp.DeltaRefAngle.Z));
                            stpAngle.DeltaMeasuredAngle = (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaMeasuredAngle.X : (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaMeasuredAngle.Y : mp.DeltaMeasuredAngle.Z));
                            stpAngle.DeltaReferenceAngle = (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaReferenceAngle.X : (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaReferenceAngle.Y : mp.DeltaReferenceAngle.Z));
                        }

                        if (stpMultiAxis.DeviceDirection.Abs() == fd.DeviceDirection)
                        {
                            stpMultiAxis.MeasuredAngle = fd.Device.StableAngle * (stpMultiAxis.MeasurementDirection == stpMultiAxis.DeviceDirection.Inv() ? -1 : 1);
                            stpMultiAxis.ReversalAngle = fd.Device.ReversalValue * (stpMultiAxis.MeasurementDirection == stpMultiAxis.DeviceDirection.Inv() ? -1 : 1);
                            stpMultiAxis.DeltaRefAngle = (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosX ? mp.DeltaRefAngle.X : (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosY ? mp.DeltaRefAngle.Y : mp.DeltaRefAngle.Z));
                        }
                    }
                }
                else
                {
                    // Reference device: its stable angle is stored under its own axis field and as
                    // ReferenceAngle.
                    CStepAngle stpAngle = CStepAngle.GetStepAngle(mp.CurrentStep.StepAngles, fd.DeviceDirection, fd.InclinationDirection);
                    if (stpAngle != null)
                    {
                        if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX)
                        {
                            stpAngle.ReferenceAngleX = fd.Device.StableAngle;
                        }
                        if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY)
                        {
                            stpAngle.ReferenceAngleY = fd.Device.StableAngle;
                        }
                        if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosZ)
                        {
                            stpAngle.ReferenceAngleZ = fd.Device.StableAngle;
                        }
                        // Diagonal reference devices fill ReferenceAngleD.
                        if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosDiagonal)
                        {
                            stpAngle.ReferenceAngleD = fd.Device.StableAngle;
                        }

                        // The raw reading is stored first, then replaced for X and Y by the global
                        // reference when one was computed.
                        stpAngle.ReferenceAngle = fd.Device.StableAngle;
                        stpAngle.ReversalAngle = fd.Device.ReversalValue;
                        if (stpAngle.DeviceDirection.Abs() == enmMeasurementDirection.PosX && !double.IsNaN(globalRefX))
                        {
                            stpAngle.ReferenceAngle = globalRefX;
                        }
                        if (stpAngle.DeviceDirection.Abs() == enmMeasurementDirection.PosY && !double.IsNaN(globalRefY))
                        {
                            stpAngle.ReferenceAngle = globalRefY;
                        }
                    }

                    if (mp.CurrentStep.DeviceDirection.Abs() == fd.DeviceDirection)
                    {
                        // The step-level reference sign is flipped by comparing with the device's
                        // Inv(), not the step's, and no global reference is applied here.
                        mp.CurrentStep.ReferenceAngle = fd.Device.StableAngle * (mp.CurrentStep.MeasurementDirection == fd.DeviceDirection.Inv() ? -1 : 1);
                    }

                    // The multiaxis step gets only X and Y axis fields; Z and diagonal readings
                    // are not copied to it.
                    if (stpMultiAxis != null)
                    {
                        stpAngle = CStepAngle.GetStepAngle(stpMultiAxis.StepAngles, fd.DeviceDirection, fd.InclinationDirection);
                        if (stpAngle != null)
                        {
                            if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX)
                            {
                                stpAngle.ReferenceAngleX = fd.Device.StableAngle;
                            }
                            if (fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY)
                            {
                                stpAngle.ReferenceAngleY = fd.Device.StableAngle;
                            }
                            stpAngle.ReferenceAngle = fd.Device.StableAngle;
                            stpAngle.ReversalAngle = fd.Device.ReversalValue;
                            if (stpAngle.DeviceDirection.Abs() == enmMeasurementDirection.PosX && !double.IsNaN(globalRefX))
                            {
                                stpAngle.ReferenceAngle = globalRefX;
                            }
                            if (stpAngle.DeviceDirection.Abs() == enmMeasurementDirection.PosY && !double.IsNaN(globalRefY))
                            {
                                stpAngle.ReferenceAngle = globalRefY;
                            }
                        }

                        if (stpMultiAxis.DeviceDirection.Abs() == fd.DeviceDirection)
                        {
                            // Raw reading without sign change, then replaced by the global
                            // reference for X or Y when available.
                            stpMultiAxis.ReferenceAngle = fd.Device.StableAngle;
                            if (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosX && !double.IsNaN(globalRefX))
                            {
                                stpMultiAxis.ReferenceAngle = globalRefX;
                            }
                            if (stpMultiAxis.DeviceDirection.Abs() == enmMeasurementDirection.PosY && !double.IsNaN(globalRefY))
                            {
                                stpMultiAxis.ReferenceAngle = globalRefY;
                            }
                        }
                    }
                }

                // Cleared for every device in the list, measurement or reference, once its values
                // have been written.
                fd.Device.HasStableAngle = false;
            }
        }

        /// <summary>
        /// Compute the reference inclinations from a set of measurement devices of the figure
        /// </summary>
        /// <param name="lstFigureDevices">Figure devices</param>
        /// <param name="dblStepAngleX">Step inclination of the X axis, considering a military measurement (middle area as zero)</param>
        /// <param name="dblStepAngleY">Step inclination of the Y axis, considering a military measurement (middle area as zero)</param>
        /// <param name="dblGlobalReferenceX">Reference inclination for the X axis device</param>
        /// <param name="dblGlobalReferenceY">Reference inclination for the Y axis device</param>
        public void GetGlobalReferenceInclination(List<CFigureDevice> lstFigureDevices, double dblStepAngleX, double dblStepAngleY, out double dblGlobalReferenceX, out double dblGlobalReferenceY)
        {
            // NaN is the "no global reference" result that ReadInclinations tests with
            // double.IsNaN.
            dblGlobalReferenceX = double.NaN; dblGlobalReferenceY = double.NaN;
            // The first non-measurement device on each of the X and Y axes is taken; any further
            // ones are ignored.
            CFigureDevice fdx = lstFigureDevices.FirstOrDefault(fd => fd.IsMeasurementDevice == false && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX);
            CFigureDevice fdy = lstFigureDevices.FirstOrDefault(fd => fd.IsMeasurementDevice == false && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY);
            // Both reference devices and their Device objects must exist and the figure must have
            // rotation; otherwise both outputs stay NaN.
            if (fdx != null && fdy != null && fdx.Device != null && fdy.Device != null && HasRotation)
            {
                // Each axis combines both reference readings with that axis's angle in degrees
                // from ReadInclinations.
                dblGlobalReferenceX = CMts.GetResultingAngle(fdx.Device.StableAngle, fdy.Device.StableAngle, dblStepAngleX);
                dblGlobalReferenceY = CMts.GetResultingAngle(fdx.Device.StableAngle, fdy.Device.StableAngle, dblStepAngleY);
            }
        }
    }
}
