/*
 * Forms the common base for guideway figures. It re-exposes inherited properties with new
 * property-grid attributes, and it fixes the figure's flags in InitializeObject. It also builds
 * the concrete guideway subclass from a guideway type, which is either given directly or read from
 * a database row. ToAbsolute converts the reference, yaw and multi-axis lines to absolute heights.
 * It then derives each multi-axis step's end height from the reference line and copies that height
 * onto the matching second-line points. Finally it lifts the figure and hands over to the base
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Calsaria.Mts.Measurement
{
    [Serializable()]

    public abstract class CFigGuideWay : CFigure
    {
        /// <summary>
        /// Overridden only to attach Browsable(true); the getter and setter pass straight through
        /// to the base value, so storage stays in the base class.
        /// </summary>
        [Browsable(true)]
        public override bool IsAbsolute
        {
            get
            {
                return base.IsAbsolute;
            }

            set
            {
                base.IsAbsolute = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid; the value is still stored and read through the base
        /// class.
        /// </summary>
        [Browsable(false)]
        public override bool ConnectPoints
        {
            get
            {
                return base.ConnectPoints;
            }

            set
            {
                base.ConnectPoints = value;
            }
        }

        /// <summary>
        /// Always shown in the grid under a localized name, with a type converter for the reference
        /// line position.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [LocalizedDisplayName("txt_reference_line")]
        [TypeConverter(typeof(CEnumReferenceLinePositionTypeConverter))]
        public override enmReferenceLinePosition ReferenceLinePosition
        {
            get
            {
                return base.ReferenceLinePosition;
            }

            set
            {
                base.ReferenceLinePosition = value;
            }
        }

        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [TypeConverter(typeof(CEnumJigDescriptionTypeConverter))]
        public override enmJigType JigType
        {
            get
            {
                return base.JigType;
            }

            set
            {
                base.JigType = value;
            }
        }


        /// <summary>
        /// Unlike the other overrides, this auto-property keeps its own backing value and never
        /// reads or writes base.AxisMeasurementMode.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CEnumAxisMeasurementModeDescriptionTypeConverter))]
        [LocalizedDisplayName("txt_single_multi_axis_measurement")] //"Single / multi axis measurement"
        public override enmAxisMeasurementMode AxisMeasurementMode { get; set; }

        /// <summary>
        /// Both constructors call InitializeObject after the base constructor has finished, so the
        /// guideway settings are in place once construction ends.
        /// </summary>
        public CFigGuideWay(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// InitializeObject runs after the base has read the row, so the fields it assigns, such as
        /// figureType, take the guideway values whatever the row contains.
        /// </summary>
        public CFigGuideWay(CMeasurement objMeasurement, System.Data.DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }


        /// <summary>
        /// Switches off the X, Y and circular property groups, marks the figure as a geometry
        /// measurement, keeps steps from being disabled and hides the figure-size property.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.GuideWay;
            dblScaleFactorMultiplicator = 1;
            CanDisableSteps = false;
            blnHasXProps = false;
            blnHasYProps = false;
            blnHasCircularProps = false;
            blnIsGeometryMeasurement = true;
            // Line is the only assessment mode offered for guideways.
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line }; //2.5.12.6
            FigureSize.MakeBrowsable(false);
        }


        /// <summary>
        /// Pairs such as FlatFlatH and FlatNotchH share one class; any type without a case returns
        /// null, so callers must check the result.
        /// </summary>
        public static CFigGuideWay Create(CMeasurement objMeasurement, enmGuideWayType guideWayType)
        {
            switch (guideWayType)
            {
                case enmGuideWayType.FlatFlatH:
                case enmGuideWayType.FlatNotchH:
                    return new CFigGuidewayHorizontal(objMeasurement);

                case enmGuideWayType.FlatFlatSideBySideV:
                    return new CFigGuideWayVerticalSideBySide(objMeasurement);

                case enmGuideWayType.FlatFlatOppositeV:
                    return new CFigGuideWayVerticalOpposite(objMeasurement);

                case enmGuideWayType.FlatSingleH:
                case enmGuideWayType.NotchSingleH:
                    return new CFigGuideWaySingle(objMeasurement);

                case enmGuideWayType.FlatFlatOneAboveTheOtherV:
                    return new CFigGuideWayHorizontalOneAboveOther(objMeasurement);

                default:
                    return null;
            }
        }

        public static CFigGuideWay Create(CMeasurement objMeasurement, System.Data.DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn)
        {
            // The guideway_type column is converted to Int16 and cast; a value with no case yields
            // null, and a DBNull or non-numeric value makes Convert.ToInt16 throw.
            switch ((enmGuideWayType)(Convert.ToInt16(dr["guideway_type"])))
            {
                case enmGuideWayType.FlatFlatH:
                case enmGuideWayType.FlatNotchH:
                    return new CFigGuidewayHorizontal(objMeasurement, dr, cn);

                case enmGuideWayType.FlatFlatSideBySideV:
                    return new CFigGuideWayVerticalSideBySide(objMeasurement, dr, cn);

                case enmGuideWayType.FlatFlatOppositeV:
                    return new CFigGuideWayVerticalOpposite(objMeasurement, dr, cn);

                case enmGuideWayType.FlatSingleH:
                case enmGuideWayType.NotchSingleH:
                    return new CFigGuideWaySingle(objMeasurement, dr, cn);

                case enmGuideWayType.FlatFlatOneAboveTheOtherV:
                    return new CFigGuideWayHorizontalOneAboveOther(objMeasurement, dr, cn);

                default:
                    return null;
            }
        }

        public override void ToAbsolute()
        {
            //2.5.12.6
            var objReferenceLine = lstLines.FirstOrDefault(l => (l.LineType == enmLineType.ReferenceLine || l.LineType == enmLineType.SecondReferenceLine));
            // Each lookup accepts either the primary or the Second line type and uses whichever of
            // the two appears first in lstLines.
            var objSecondLine = lstLines.FirstOrDefault(l => (l.LineType == enmLineType.SecondLine || l.LineType == enmLineType.SecondTransversalLine));
            var objYawLine = lstLines.FirstOrDefault(l => (l.LineType == enmLineType.YawLine || l.LineType == enmLineType.SecondYawLine));

            // Every multi-axis line is collected, not just the first, and each is processed in the
            // loop below.
            var multiAxisLines = lstLines.FindAll(l => (l.LineType == enmLineType.MultiAxisStepLine || l.LineType == enmLineType.SecondMultiAxisLine));

            // Taken before any line is converted; with no second line the list is empty, so the
            // later FindAll calls match nothing and no point heights are copied.
            List<CPoint3DEx> lstSecondLinePoints = (objSecondLine == null ? new List<CPoint3DEx>() : objSecondLine.GetAllPoints());


            // No null check here: lstLines must contain a reference line, otherwise this call
            // throws a NullReferenceException.
            objReferenceLine.ToAbsolute(null, angleType);

            if (objYawLine != null)
            {
                objYawLine.ToAbsolute(null, angleType);
            }

            if (multiAxisLines.Count > 0)
            {
                foreach (var l in multiAxisLines)
                {
                    // The reference line was already converted, so the reference step heights read
                    // below are absolute.
                    l.ToAbsolute(null, angleType);

                    List<CPoint3DEx> lstMultiaxisStepLinePoints = new List<CPoint3DEx>();
                    CStep stpMultiaxisStep = l.FirstStep;
                    CStep stpParallelLine = GetParallelLineStep(l.FirstStep);
                    CStep stpReferenceLine = GetReferenceStep(l.FirstStep);
                    // iSign is -1 for a negative measurement direction and 1 otherwise; it sets
                    // the sign of the step height when Point2 is derived from Point1.
                    int iSign = (stpMultiaxisStep.MeasurementDirection.IsNegative() ? -1 : 1);

                    // The step height is recomputed for the current angleType before any Point2
                    // height is derived from it.
                    stpMultiaxisStep.Height = stpMultiaxisStep.CalculateStepHeight(angleType);

                    // The reference line's direction decides two things: which coordinate matches
                    // the step location to a reference point, and which height component carries
                    // the step.
                    switch (objReferenceLine.MeasurementDirection)
                    {
                        //Parallel line is located on Z axis of Reference line
                        case enmMeasurementDirection.PosX:
                        case enmMeasurementDirection.NegX:
                            //measurement scans on Z axis
                            if (JigType == enmJigType.JigTriangleRefCenter)
                            {
                                // With a centred triangular jig the multi-axis step starts midway
                                // between the two reference points, so Point1 takes their mean
                                // height. For example, heights of
                                // 0.020 and 0.030 give 0.025.
                                stpMultiaxisStep.Point1.Height.Z = (stpReferenceLine.Point1.Height.Z + stpReferenceLine.Point2.Height.Z) / 2.0;
                            }
                            else if (CMts.Equals(stpMultiaxisStep.StepLocation.X, stpReferenceLine.Point1.X, 0.001))
                            {
                                // Without a centred triangular jig, Point1 is copied from
                                // whichever reference point lies at the step's X within 0.001; if
                                // neither matches, Point1 keeps its current value.
                                stpMultiaxisStep.Point1 = (CPoint3DEx)stpReferenceLine.Point1.Clone();
                            }
                            else if (CMts.Equals(stpMultiaxisStep.StepLocation.X, stpReferenceLine.Point2.X, 0.001))
                            {
                                stpMultiaxisStep.Point1 = (CPoint3DEx)stpReferenceLine.Point2.Clone();
                            }
                            // Worked example: a Point1 height of 0.020, a step Height.Z of 0.005
                            // and a negative direction give 0.020 + 0.005 × -1 = 0.015.
                            stpMultiaxisStep.Point2.Height.Z = stpMultiaxisStep.Point1.Height.Z + stpMultiaxisStep.Height.Z * iSign;

                            // Second-line points whose X lies within 0.001 of the step location
                            // take Point2's Z height, so they sit at the stepped level.
                            lstMultiaxisStepLinePoints = lstSecondLinePoints.FindAll(pt => CMts.Equals(pt.X, stpMultiaxisStep.StepLocation.X, 0.001));
                            for (int some = 0; some <= lstMultiaxisStepLinePoints.Count - 1; some++)
                            {
                                CPoint3DEx pt = lstMultiaxisStepLinePoints[some];
                                pt.Height.Z = stpMultiaxisStep.Point2.Height.Z;
                            }

                            //recalc the Yaw
                            stpParallelLine.CalculateAngleFromPoints();
                            // The parallel step's angle is recomputed only after Point2 and the
                            // second-line points have their new heights.
                            break;

                        //Parall line is located on X or Z axis of Reference line
                        case enmMeasurementDirection.PosY:
                        case enmMeasurementDirection.NegY:
                            
                            // Here the reference point is chosen by exact equality on Y with no
                            // tolerance; a step whose Y differs from Point1.Y at all takes Point2.
                            stpMultiaxisStep.Point1 = (CPoint3DEx)(stpMultiaxisStep.StepLocation.Y == stpReferenceLine.Point1.Y ? stpReferenceLine.Point1.Clone() : stpReferenceLine.Point2.Clone());

                            // The parent line's inclination decides whether the step shifts the X
                            // or the Z height; for any other direction, no heights change and only
                            // the angle is recomputed.
                            switch (stpMultiaxisStep.ParentLine.InclinationDirection)
                            {
                                case enmMeasurementDirection.PosX:
                                case enmMeasurementDirection.NegX:
                                    //measurement is performed on X axis
                                    stpMultiaxisStep.Point2.Height.X = stpMultiaxisStep.Point1.Height.X + stpMultiaxisStep.Height.X * iSign;
                                    // Matching uses exact equality on Y; each matching second-line
                                    // point takes Point2's X height.
                                    lstMultiaxisStepLinePoints = lstSecondLinePoints.FindAll(pt => (pt.Y == stpMultiaxisStep.StepLocation.Y));//2.5.12.6   
                                    for (int some = 0; some <= lstMultiaxisStepLinePoints.Count - 1; some++)
                                    {
                                        CPoint3DEx pt = lstMultiaxisStepLinePoints[some];
                                        pt.Height.X = stpMultiaxisStep.Point2.Height.X;
                                    }
                                    
                                    break;

                                case enmMeasurementDirection.PosZ:
                                case enmMeasurementDirection.NegZ:
                                    //measurement is performed on Z axis
                                    stpMultiaxisStep.Point2.Height.Z = stpMultiaxisStep.Point1.Height.Z + stpMultiaxisStep.Height.Z * iSign;
                                    // Same matching as the X branch, but the Z height component is
                                    // offset and copied instead.
                                    lstMultiaxisStepLinePoints = lstSecondLinePoints.FindAll(pt => (pt.Y == stpMultiaxisStep.StepLocation.Y));//2.5.12.6       
                                    for (int some = 0; some <= lstMultiaxisStepLinePoints.Count - 1; some++)
                                    {
                                        CPoint3DEx pt = lstMultiaxisStepLinePoints[some];
                                        pt.Height.Z = stpMultiaxisStep.Point2.Height.Z;
                                    }
                                    break;
                            }

                            //Parallel_Line.The step.Point2.Height.X must be a plus or minus value
                            //recalc the Yaw
                            stpParallelLine.CalculateAngleFromPoints();
                            break;

                        //Parallel line is located on X axis of Reference line
                        case enmMeasurementDirection.PosZ:
                        case enmMeasurementDirection.NegZ:

                            //measurement scans on X axis
                            stpMultiaxisStep.Point1 = (CPoint3DEx)(stpMultiaxisStep.StepLocation.Z == stpReferenceLine.Point1.Z ? stpReferenceLine.Point1.Clone() : stpReferenceLine.Point2.Clone());
                            // Point1 was copied just before from the reference point whose Z
                            // equals the step location exactly, otherwise from Point2; Point2 is
                            // then offset in Z by the signed step height.
                            stpMultiaxisStep.Point2.Height.Z = stpMultiaxisStep.Point1.Height.Z + stpMultiaxisStep.Height.Z * iSign;
                            // Second-line points with exactly the step's Z take Point2's Z height.
                            lstMultiaxisStepLinePoints = lstSecondLinePoints.FindAll(pt => (pt.Z == stpMultiaxisStep.StepLocation.Z));
                            for (int some = 0; some <= lstMultiaxisStepLinePoints.Count - 1; some++)
                            {
                                CPoint3DEx pt = lstMultiaxisStepLinePoints[some];
                                pt.Height.Z = stpMultiaxisStep.Point2.Height.Z;
                            }
                            break;
                    }
                }
            }
            else if (objSecondLine != null)
            {
                // The second line is converted on its own only when there are no multi-axis lines;
                // otherwise its points only receive the step heights copied in the loop.
                objSecondLine.ToAbsolute(null, angleType);
            }

            // LiftFigure runs once every line has its absolute heights, and base.ToAbsolute runs
            // last.
            LiftFigure();

            base.ToAbsolute();
        }
    }
}
