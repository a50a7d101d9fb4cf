/*
 * Derives height extents, error ranges and position lists from a figure's lines and steps.
 * GetMaxHeight and GetMinHeight share one pipeline: gather the figure and its reference variants,
 * collect visible lines filtered by line type and measurement direction, expand them to steps or
 * to a connection chain's steps, then take per-axis extremes of visible enabled steps with yaw and
 * wobble adjustments. The error methods subtract the min corner's Z from the max corner's Z for a
 * chosen direction. The position methods walk the figure's own steps and return axis coordinates,
 * deduplicated in the Distinct variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calsaria.Mts.Measurement
{
    public class CFigureHelper
    {
        /// <summary>
        /// The figure every method reads; set once in the constructor.
        /// </summary>
        private readonly CFigure fig;


        public CFigureHelper(CFigure fig)
        {
            this.fig = fig;
        }

        /// <summary>
        /// Spread of Z between the highest and lowest height over all directions and line types;
        /// e.g. a max Z of 0.012 and a min Z of -0.004 give 0.016.
        /// </summary>
        public virtual double GetMaxError()
        {
            return GetMaxHeight().Z - GetMinHeight().Z;
        }

        public CPoint3D GetMaxHeight()
        {
            return GetMaxHeight(enmMeasurementDirection.Unknown, new List<enmLineType>());
        }

        public CPoint3D GetMaxHeight(enmMeasurementDirection measurementDirection)
        {
            return GetMaxHeight(measurementDirection, new List<enmLineType>());
        }

        public CPoint3D GetMaxHeight(List<enmLineType> lstLineTypes)
        {
            return GetMaxHeight(enmMeasurementDirection.Unknown, lstLineTypes);
        }

        /// <summary>
        /// Returns a point whose X, Y and Z are separate per-axis maxima, not the coordinates of
        /// one real step; the origin comes back when nothing qualifies.
        /// </summary>
        public CPoint3D GetMaxHeight(enmMeasurementDirection measurementDirection, List<enmLineType> lstLineTypes)
        {
            // Candidate figures are the figure itself unless it is an angle figure, though
            // ShowResultWithReference adds it anyway, possibly a second time, then its
            // without-reference and only-reference variants. A repeated figure only repeats its
            // steps, which leaves a maximum unchanged.
            List<CFigure> figs = new List<CFigure>();
            if (fig.AngleType != enmAngleType.Angle)
            {
                figs.Add(fig);
            }

            if (fig.ShowResultWithReference)
            {
                figs.Add(fig);
            }

            // While assessments of the main figure are being calculated, the reference variants
            // are left out.
            if (!fig.IsCalculatingAssessmentsMainFigure)
            {
                if (!fig.IsChildFigure)
                {
                    if (fig.WithoutRefFigure != null)
                    {
                        figs.Add(fig.WithoutRefFigure);
                    }

                    if (fig.OnlyRefFigure != null)
                    {
                        figs.Add(fig.OnlyRefFigure);
                    }
                }
                else
                {
                    // A child figure's counterpart is looked up by FigureName among the children
                    // of the parent's variants, and is skipped when no name matches.
                    if (fig.ParentFigure.WithoutRefFigure != null)
                    {
                        var figCopy = fig.ParentFigure.WithoutRefFigure.ChildFigures.Find(p => p.FigureName == fig.FigureName);
                        if (figCopy != null)
                            figs.Add(figCopy);
                    }

                    if (fig.ParentFigure.OnlyRefFigure != null)
                    {
                        var figCopy = fig.ParentFigure.OnlyRefFigure.ChildFigures.Find(p => p.FigureName == fig.FigureName);
                        if (figCopy != null)
                            figs.Add(figCopy);
                    }
                }
            }

            List<CStep> lstSteps = new List<CStep>();

            foreach (CFigure f in figs)
            {

                // Visible lines of the figure plus visible lines of all its child figures.
                var lstLines = f.Lines.FindAll(line => line.IsVisible);
                lstLines.AddRange(f.ChildFigures.SelectMany(figure => figure.Lines)
                    .ToList().FindAll(line => line.IsVisible));

                // An empty type list means no type filter.
                if (lstLineTypes.Count > 0)
                {
                    lstLines = lstLines.FindAll(ln => lstLineTypes.Contains(ln.LineType));
                }

                if (measurementDirection != enmMeasurementDirection.Unknown)
                {
                    lstLines = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == measurementDirection.Abs());
                }

                // Returns the origin for the whole call as soon as any candidate figure has no
                // matching lines, even if other candidates would have had steps.
                if (lstLines.Count == 0)
                {
                    return new CPoint3D(0, 0, 0);
                }
                // use steps only from selected lines
                              
                var lstLine = new List<CStep>(); 

                // For a child whose parent connects points, steps may come from a whole connection
                // chain instead of this figure's own lines. Example: three non-connection children
                // A, B, C and one measured connection figure give 1, which is not 3 - 1, so the
                // chain lookup runs.
                if (f.IsChildFigure && f.ParentFigure.ConnectPoints)
                {
                    //if  Count of measured Connectionfigures is @not Count of figures -1 there are other connections between the child-figures!
                    if (f.ParentFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count() != (f.ParentFigure.ChildFigures.Where(p => !p.IsConnectionFigure)).Count()-1)
                    {
                        // A chain is a comma-separated list of figure names.
                        var strfigName = f.ParentFigure.ConnectionLineChains.Find(p => p.Split(',').Contains(f.FigureName));

                        // Chains are split on commas without trimming, so a name only matches when
                        // written exactly. When no chain names this figure, its own filtered steps
                        // are used.
                        if (strfigName == null)
                            lstLine = lstLines.SelectMany(line => line.Steps).ToList();
                        else
                        {
                            // Chain steps come from the parent's lines whose owning figure has a
                            // chained name, and they bypass the visibility, line-type and
                            // direction filters applied above. Example: the chain "A,C" gathers
                            // the steps of every parent line owned by A or C.
                            string[] strArrfigName = strfigName.Split(',');
                            for (var intIndex = 0; intIndex < strArrfigName.Length; intIndex++)
                            {
                                string strFigureName = strArrfigName[intIndex];
                                lstLine.AddRange(f.ParentFigure.Lines.Where(p => p.ParentFigure.FigureName == strFigureName).SelectMany(p => p.Steps));
                            }
                            
                        }
                    }
                    else
                        lstLine = lstLines.SelectMany(line => line.Steps).ToList();
                }
                else
                    lstLine = lstLines.SelectMany(line => line.Steps).ToList();

                // Steps from all candidates are pooled before any extreme is taken.
                lstSteps.AddRange(lstLine);
            }

            // With no visible enabled step anywhere, the result is also the origin.
            if (!lstSteps.Exists(stp => stp.IsVisible && !stp.IsDisabled))
            {
                return new CPoint3D(0, 0, 0);
            }

            // The check above asks for a visible, enabled step, so Max always has one.
            var x = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Max(stp => Math.Max(stp.Point1.Height.X, stp.Point2.Height.X));
            var y = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Max(stp => Math.Max(stp.Point1.Height.Y, stp.Point2.Height.Y));
            var z = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Max(stp => Math.Max(stp.Point1.Height.Z, stp.Point2.Height.Z));


            // Only the first line with a yaw inclination direction counts; when that direction is
            // NegY the Y maximum is forced to 0. The min method does the same for X with PosX.
            if (fig.Lines.Find(p => p.InclinationDirectionYaw != enmMeasurementDirection.None) != null)
            {
                if (fig.Lines.Find(p => p.InclinationDirectionYaw != enmMeasurementDirection.None).InclinationDirectionYaw == enmMeasurementDirection.NegY)
                {
                    y = 0;
                }

            }

            // Wobble figures drop the point heights above. All axes restart at 0 and, only when
            // the measurement is shown, take the maxima of the steps' own Height, with SineOffset
            // subtracted from Z. Example: a highest step Z of 0.030 and a SineOffset of 0.010 give
            // 0.020.
            if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut || fig.FigureType == enmFigureType.Wobble)
            {
                x = y = z = 0;
                if (fig.ShowMeasurement)
                {
                    x = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Max(stp => stp.Height.X);
                    y = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Max(stp => stp.Height.Y);
                    z = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Max(stp => stp.Height.Z) - (fig.SineOffset);
                }
            }

            // In rolled-out view the sine fit and deviation points can only raise Z. With the
            // measurement hidden, Z starts at 0 here, so the result is never below 0.
            if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
            {
                if (fig.ShowSineFit && fig.SinePoints.Count>0)
                {
                    z = Math.Max(z, fig.SinePoints.Max(p => p.Height.Z));
                }

                if (fig.ShowWobble && fig.DeviationPoints.Count>0)
                {
                    z = Math.Max(z, fig.DeviationPoints.Max(p => p.Height.Z));
                }
            }


            return new CPoint3D( x, y, z) ;
        }



        public CPoint3D GetMinHeight()
        {
            return GetMinHeight(enmMeasurementDirection.Unknown, new List<enmLineType>());
        }

        public CPoint3D GetMinHeight(enmMeasurementDirection measurementDirection)
        {
            return GetMinHeight(measurementDirection, new List<enmLineType>());
        }

        public CPoint3D GetMinHeight(List<enmLineType> lstLineTypes)
        {
            return GetMinHeight(enmMeasurementDirection.Unknown, lstLineTypes);
        }

        /// <summary>
        /// Mirrors the max pipeline using minima; differences are noted where they occur.
        /// </summary>
        public CPoint3D GetMinHeight(enmMeasurementDirection measurementDirection, List<enmLineType> lstLineTypes)
        {
            List<CFigure> figs = new List<CFigure>();
            if (fig.AngleType != enmAngleType.Angle)
            {
                figs.Add(fig);
            }

            if (fig.ShowResultWithReference)
            {
                figs.Add(fig);
            }

            if (!fig.IsCalculatingAssessmentsMainFigure)
            {
                if (!fig.IsChildFigure)
                {
                    if (fig.WithoutRefFigure != null)
                    {
                        figs.Add(fig.WithoutRefFigure);
                    }

                    if (fig.OnlyRefFigure != null)
                    {
                        figs.Add(fig.OnlyRefFigure);
                    }
                }
                else
                {
                    if (fig.ParentFigure.WithoutRefFigure != null)
                    {
                        var figCopy = fig.ParentFigure.WithoutRefFigure.ChildFigures.Find(p => p.FigureName == fig.FigureName);
                        if (figCopy != null)
                            figs.Add(figCopy);
                    }

                    if (fig.ParentFigure.OnlyRefFigure != null)
                    {
                        var figCopy = fig.ParentFigure.OnlyRefFigure.ChildFigures.Find(p => p.FigureName == fig.FigureName);
                        if (figCopy != null)
                            figs.Add(figCopy);
                    }
                }
            }

            List<CStep> lstSteps = new List<CStep>();

            foreach (CFigure f in figs)
            {
                List<CLine> lstLines = new List<CLine>();
                // For the two SCS angle types with at least two children, the figure's own lines
                // are replaced by its children's visible lines. The AddRange below then adds those
                // same child lines again, which leaves a minimum unchanged.
                if (f.FigureType == enmFigureType.AngleCalsariaSCS || f.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    if (f.ChildFigures.Count >= 2)
                    {
                        lstLines = f.ChildFigures.SelectMany(p => p.Lines).ToList().FindAll(l => l.IsVisible);
                    }
                    else
                    {
                        lstLines = f.Lines.FindAll(line => line.IsVisible);
                    }
                    
                }
                else
                {
                    lstLines = f.Lines.FindAll(line => line.IsVisible);
                }

                lstLines.AddRange(f.ChildFigures.SelectMany(figure => figure.Lines)
                    .ToList().FindAll(line => line.IsVisible));

                if (lstLineTypes.Count > 0)
                {
                    lstLines = lstLines.FindAll(ln => lstLineTypes.Contains(ln.LineType));
                }

                if (measurementDirection != enmMeasurementDirection.Unknown)
                {
                    lstLines = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == measurementDirection.Abs());
                }

                if (lstLines.Count == 0)
                {
                    return new CPoint3D(0, 0, 0);
                }

                var modStep = new List<CStep>();

                if (f.IsChildFigure && f.ParentFigure.ConnectPoints)
                {
                    //if  Count of measured Connectionfigures is @not Count of figures -1 there are other connections between the child-figures!
                    if (f.ParentFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count() != (f.ParentFigure.ChildFigures.Where(p => !p.IsConnectionFigure)).Count() - 1)
                    {
                        var strfigName = f.ParentFigure.ConnectionLineChains.Find(p => p.Split(',').Contains(f.FigureName));

                        if (strfigName == null)
                            modStep = lstLines.SelectMany(line => line.Steps).ToList();
                        else
                        {
                            string[] strArrfigName = strfigName.Split(',');
                            for (var intIndex = 0; intIndex < strArrfigName.Length; intIndex++)
                            {
                                string strFigureName = strArrfigName[intIndex];
                                modStep.AddRange(f.ParentFigure.Lines.Where(p => p.ParentFigure.FigureName == strFigureName).SelectMany(p => p.Steps));
                            }
                        }
                    }
                    else
                        modStep = lstLines.SelectMany(line => line.Steps).ToList();
                }
                else
                    modStep = lstLines.SelectMany(line => line.Steps).ToList();

                lstSteps.AddRange(modStep);
            }


            // Returns the origin when no visible enabled step exists, which also keeps Min below
            // from running on an empty sequence.
            if (!lstSteps.Exists(stp => stp.IsVisible && !stp.IsDisabled))
            {
                return new CPoint3D(0, 0, 0);
            }

            var x = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Min(stp => Math.Min(stp.Point1.Height.X, stp.Point2.Height.X));
            var y = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Min(stp => Math.Min(stp.Point1.Height.Y, stp.Point2.Height.Y));
            var z = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Min(stp => Math.Min(stp.Point1.Height.Z, stp.Point2.Height.Z));


            // The first yaw-inclined line decides; PosX forces the X minimum to 0.
            if (fig.Lines.Find(p => p.InclinationDirectionYaw != enmMeasurementDirection.None) != null)
            {
                if (fig.Lines.Find(p => p.InclinationDirectionYaw != enmMeasurementDirection.None).InclinationDirectionYaw == enmMeasurementDirection.PosX)
                {
                    x = 0;
                }

            }

            // Same wobble handling as the max side, using minima and subtracting SineOffset from
            // Z.
            if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut || fig.FigureType == enmFigureType.Wobble)
            {
                x = y = z = 0;
                if (fig.ShowMeasurement)
                {
                    x = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Min(stp => stp.Height.X);
                    y = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Min(stp => stp.Height.Y);
                    z = lstSteps.FindAll(stp => stp.IsVisible && !stp.IsDisabled).Min(stp => stp.Height.Z) - (fig.SineOffset);
                }
            }

            // Sine and deviation points can only lower Z. With the measurement hidden, Z starts at
            // 0, so the result is never above 0.
            if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
            {
                if (fig.ShowSineFit && fig.SinePoints.Count > 0)
                {
                    z = Math.Min(z, fig.SinePoints.Min(p => p.Height.Z));
                }

                if (fig.ShowWobble && fig.DeviationPoints.Count > 0)
                {
                    z = Math.Min(z, fig.DeviationPoints.Min(p => p.Height.Z));
                }
            }

            return new CPoint3D(x, y, z);
        }

        public double GetMaxErrorMeasurementDirectionX()
        {
            return GetMaxErrorMeasurementDirectionX(enmLineType.Unknown);
        }

        /// <summary>
        /// Doesnt work for Roundness. There is currently no idea to implement that
        /// </summary>
        public double GetMaxErrorMeasurementDirectionX(enmLineType lineType)
        {
            // For Unknown, this is the Z spread of PosX-direction lines across all candidate
            // figures. Otherwise the first line of that type supplies its own GetMaxError, and 0
            // comes back when the figure has no such line.
            if (lineType == enmLineType.Unknown)
            {
                var maxHeight = GetMaxHeight(enmMeasurementDirection.PosX).Z;
                var minHeight = GetMinHeight(enmMeasurementDirection.PosX).Z;


                return maxHeight - minHeight;
            }
            else
            {
                var line = fig.Lines.FirstOrDefault(f => f.LineType == lineType);
                if (line != null)
                {
                    return line.GetMaxError();
                }
                return 0;
            }
        }

        public double GetMaxErrorMeasurementDirectionY()
        {
            // Z spread restricted to PosY-direction lines; when both ends fall back to the origin
            // the result is 0.
            return GetMaxHeight(enmMeasurementDirection.PosY).Z - GetMinHeight(enmMeasurementDirection.PosY).Z;
        }

        public double GetMaxErrorDiagonal()
        {
            // Same as the Y variant but for diagonal lines.
            return GetMaxHeight(enmMeasurementDirection.Diagonal).Z - GetMinHeight(enmMeasurementDirection.Diagonal).Z;
        }

        public double GetMaxAngle()
        {
            // Largest absolute step angle over every step of the figure's own lines; child figures
            // are not included, and LINQ Max throws InvalidOperationException when there are no
            // step angles.
            return fig.Lines.SelectMany(ln => ln.Steps).SelectMany(stp => stp.StepAngles).Max(stp => Math.Abs(stp.Angle));
        }

        /// <summary>
        /// Walks the figure's own lines in order and takes Point1.X of each X-direction step,
        /// adding Point2.X only for a line's last step. A line of n such steps therefore yields n +
        /// 1 positions, e.g. 3 steps give 4 values. Duplicates are kept.
        /// </summary>
        public double[] GetArrayPointsX()
        {
            List<double> lstPos = new List<double>();
            foreach (CLine line in fig.Lines)
            {
                foreach (CStep lastStep in line.Steps)
                {
                    //Check if linetype to get steptype of correct MeasurementDirection
                    if (lastStep.MeasurementDirection.Abs() == enmMeasurementDirection.PosX)
                    {
                        lstPos.Add(lastStep.Point1.X);
                        if (lastStep.IsLastLineStep)
                            lstPos.Add(lastStep.Point2.X);
                    }
                }
            }

            return lstPos.ToArray();
        }

        public double[] GetArrayPointsY()
        {
            List<double> lstPos = new List<double>();
            foreach (CLine line in fig.Lines)
            {
                foreach (CStep lastStep in line.Steps)
                {
                    //Check if linetype to get steptype of correct MeasurementDirection
                    if (lastStep.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)
                    {
                        lstPos.Add(lastStep.Point1.Y);
                        if (lastStep.IsLastLineStep)
                            lstPos.Add(lastStep.Point2.Y);
                    }
                }
            }

            return lstPos.ToArray();
        }

        /// <summary>
        /// Unlike the X and Y variants, steps are picked by their parent line's inclination
        /// direction rather than the step's own measurement direction.
        /// </summary>
        public double[] GetArrayPointsZ()
        {
            List<double> lstPos = new List<double>();
            foreach (CLine line in fig.Lines)
            {
                foreach (CStep lastStep in line.Steps)
                {
                    //Check if linetype to get steptype of correct MeasurementDirection
                    if (lastStep.ParentLine.InclinationDirection.Abs() == enmMeasurementDirection.PosZ)
                    {
                        lstPos.Add(lastStep.Point1.Z);
                        if (lastStep.IsLastLineStep)
                            lstPos.Add(lastStep.Point2.Z);
                    }
                }
            }

            return lstPos.ToArray();
        }

        public List<double> GetDistinctPosX()
        {
            return GetDistinctPosX(true, true, 50);
        }

        public List<double> GetDistinctPosX(bool blnIgnoreZero, bool blnIgnoreInvisible)
        {
            return GetDistinctPosX(blnIgnoreZero, blnIgnoreInvisible, 50);
        }
        /// <summary>
        /// Returns the unrounded X of each first-seen position. Duplicates are detected on the
        /// value rounded to 3 decimals, away from zero at midpoints. Example: 1.2341 and 1.2344
        /// both round to 1.234, so only 1.2341 is returned.
        /// </summary>
        public List<double> GetDistinctPosX(bool blnIgnoreZero, bool blnIgnoreInvisible, int intRoundingFactor)
        {
            List<double> lstDist = new List<double>();
            List<double> lstPos = new List<double>();
            foreach (CLine line in fig.Lines)
            {
                // Drawing, spindle and rotary-plate lines contribute no positions.
                if (line.LineType != enmLineType.DrawingLine && line.LineType != enmLineType.SpindleLine && line.LineType != enmLineType.RotaryPlateLine)
                {
                    foreach (CStep stp in line.Steps)
                    {
                        // Takes visible steps, and invisible steps too when blnIgnoreInvisible is
                        // false.
                        if ((stp.IsVisible == false && blnIgnoreInvisible == false) || stp.IsVisible)
                        {
                            var xPos1 = Math.Round(stp.Point1.X, 3, MidpointRounding.AwayFromZero);
                            var xPos2 = Math.Round(stp.Point2.X, 3, MidpointRounding.AwayFromZero);
                            if (lstPos.Contains(xPos1) == false)
                            {
                                // blnIgnoreZero drops positions whose rounded key is 0, so 0.0004
                                // is dropped as well.
                                if (xPos1 != 0 || (xPos1 == 0 && blnIgnoreZero == false))
                                {
                                    lstDist.Add(stp.Point1.X);
                                    lstPos.Add(xPos1);
                                }
                            }

                            if (lstPos.Contains(xPos2) == false)
                            {
                                if (xPos2 != 0 || (xPos2 == 0 && blnIgnoreZero == false))
                                {
                                    lstDist.Add(stp.Point2.X);
                                    lstPos.Add(xPos2);
                                }
                            }
                        }
                    }
                }
            }

            // Circular figures and circular children add their ObjectLocation X after the step
            // positions, without the duplicate check.
            if (fig.FigureType.IsCircular())
            {
                lstDist.Add(fig.ObjectLocation.X);
            }

            foreach (var childFigure in fig.ChildFigures)
            {
                if (childFigure.FigureType.IsCircular())
                {
                    lstDist.Add(childFigure.ObjectLocation.X);
                }
            }
            return lstDist;
        }

        public List<double> GetDistinctPosY()
        {
            return GetDistinctPosY(true, true, 50);
        }
        public List<double> GetDistinctPosY(bool blnIgnoreZero, bool blnIgnoreInvisible)
        {
            return GetDistinctPosY(blnIgnoreZero, blnIgnoreInvisible, 50);
        }
        public List<double> GetDistinctPosY(bool blnIgnoreZero, bool blnIgnoreInvisible, int intRoundingFactor)
        {
            List<double> lstDist = new List<double>();
            List<double> lstPos = new List<double>();
            foreach (CLine line in fig.Lines)
            {
                if (line.LineType != enmLineType.DrawingLine && line.LineType != enmLineType.SpindleLine && line.LineType != enmLineType.RotaryPlateLine)
                {
                    foreach (CStep stp in line.Steps)
                    {
                        if ((stp.IsVisible == false && blnIgnoreInvisible == false) || stp.IsVisible)
                        {
                            // Y keys are truncated toward zero onto a 1/intRoundingFactor grid
                            // rather than rounded. With 50 the grid is 0.02: 1.234 gives 61.7,
                            // which truncates to 61 and the key 1.22, and 1.239 gives 61.95, also
                            // 61, so it counts as a duplicate.
                            var xPos1 = Math.Truncate(stp.Point1.Y * intRoundingFactor) / intRoundingFactor;
                            var xPos2 = Math.Truncate(stp.Point2.Y * intRoundingFactor) / intRoundingFactor;

                            if (lstPos.Contains(xPos1) == false)
                            {
                                if (xPos1 != 0 || (xPos1 == 0 && blnIgnoreZero == false))
                                {
                                    lstDist.Add(stp.Point1.Y);
                                    lstPos.Add(xPos1);
                                }
                            }

                            if (lstPos.Contains(xPos2) == false)
                            {
                                if (xPos2 != 0 || (xPos2 == 0 && blnIgnoreZero == false))
                                {
                                    lstDist.Add(stp.Point2.Y);
                                    lstPos.Add(xPos2);
                                }
                            }
                        }
                    }
                }
            }

            // Circular centers are appended as in the X variant.
            if (fig.FigureType.IsCircular())
            {
                lstDist.Add(fig.ObjectLocation.Y);
            }

            foreach (var childFigure in fig.ChildFigures)
            {
                if (childFigure.FigureType.IsCircular())
                {
                    lstDist.Add(childFigure.ObjectLocation.Y);
                }
            }
            return lstDist;
        }

        public List<double> GetDistinctPosZ()
        {
            return GetDistinctPosZ(true, true);
        }

        /// <summary>
        /// Z positions are deduplicated on the exact double value, with no rounding and no circular
        /// centers, and the Z value itself is returned.
        /// </summary>
        public List<double> GetDistinctPosZ(bool blnIgnoreZero, bool blnIgnoreInvisible)
        {
            List<double> lstPos = new List<double>();
            foreach (CLine line in fig.Lines)
            {
                if (line.LineType != enmLineType.DrawingLine && line.LineType != enmLineType.SpindleLine && line.LineType != enmLineType.RotaryPlateLine)
                {
                    foreach (CStep stp in line.Steps)
                    {
                        if ((stp.IsVisible == false && blnIgnoreInvisible == false) || stp.IsVisible)
                        {
                            if (lstPos.Contains(stp.Point1.Z) == false)
                            {
                                if (stp.Point1.Z != 0 || (stp.Point1.Z == 0 && blnIgnoreZero == false))
                                {
                                    lstPos.Add(stp.Point1.Z);
                                }
                            }

                            if (lstPos.Contains(stp.Point2.Z) == false)
                            {
                                if (stp.Point2.Z != 0 || (stp.Point2.Z == 0 && blnIgnoreZero == false))
                                {
                                    lstPos.Add(stp.Point2.Z);
                                }
                            }
                        }
                    }
                }
            }

            return lstPos;
        }

        public double GetMaxAbsoluteHeight()
        {
            return GetMaxAbsoluteHeight(new List<enmLineType>());
        }

        /// <summary>
        /// Largest absolute coordinate on any axis of the max corner and the min corner. Example:
        /// corners (2, 0.5, 0.01) and (-3, -0.2, -0.02) give 3.
        /// </summary>
        public double GetMaxAbsoluteHeight(List<enmLineType> lstLineTypes)
        {
            var holMinHeight = GetMaxHeight(lstLineTypes);
            var holMaxHeight = GetMinHeight(lstLineTypes);

            return new List<double> { Math.Abs(holMinHeight.X), Math.Abs(holMaxHeight.X), Math.Abs(holMinHeight.Y), Math.Abs(holMaxHeight.Y), Math.Abs(holMinHeight.Z), Math.Abs(holMaxHeight.Z) }.Max();
        }

        /// <summary>
        /// Does nothing; the helper holds only a reference to the figure.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
