/*
 * Turns a measured figure's raw heights into assessed heights, either by joining child figures
 * through connection figures or by subtracting a reference line or plane. ToAbsolute shifts whole
 * child figures so that shared connection points agree, using the parent's stored
 * height-difference arrays. It then builds comma-separated chains of figure names that are linked,
 * via FindAllConnectionLineNames and FindAllConnectionLineChains, and stores them in
 * lstConnectionLineChains. The other conversions set the assessment method and then call
 * LiftFigure before CalculateFigureBounds. The surface variants first fit a plane, either an
 * end-point plane through three points or an ISO 1101 plane seeded by linear regression, and
 * subtract it from point heights before lifting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Text;

using Calsaria.Mts;
using Calsaria.Support;
using Calsaria.Support.Maths;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
        // the members of the figure are declared in the other pieces of CFigure


        #region Conversionfunctions
        public virtual void ToAbsolute()
        {
            //Zuordnung Höhen/Neigung von ChildFigures zu den Linien
            CalculateFigureBounds();

            // Without ConnectPoints nothing is shifted or chained; only the bounds computed above
            // are refreshed.
            if (ConnectPoints)
            {
                // Chains are rebuilt from scratch on every call, and both passes below append to
                // this list.
                lstConnectionLineChains.Clear();

                // Pass 0 uses every child figure. Pass 1 runs only for merged figures and uses
                // just the measured ones.
                for (int j = 0; j <= 1; j++)
                {
                    if (j == 1 && !IsFigureMerged)
                        break;

                    // Position m in this list stands for figure number m+1 throughout the pair
                    // loops, so figure numbers are expected to be 1-based and dense.
                    List<CFigure> lstTmpCoplanarityChildFigures = ChildFigures.Where(p => j == 0 || p.IsMeasured).ToList();
                    List<CFigure> lstConnectionFigures = ChildFigures.FindAll(p => p.IsConnectionFigure && (j == 0 || p.IsMeasured));
                    List<CFigure> lstCalculateFigures = new List<CFigure>();
                    // Cell [m,n] records that figure m+1 was aligned to figure n+1 in this pass.
                    // The fixed 6x6 size caps a pass at six child figures.
                    bool[,] arrHeightDifferenceCalculated = new bool[6, 6];
                    // Holds every point whose height is already settled or shifted in this pass.
                    // Later connection figures look up their end points here to decide which
                    // figures must move along with them.
                    List<CPoint3DEx> lstCalculatedPoints = new List<CPoint3DEx>();

                    // Connection figures are processed in list order, and each one can depend on
                    // shifts made by earlier ones.
                    foreach (CFigure figConnectionFigure in lstConnectionFigures)
                    {
                        CPoint3DEx ptFirstChildFigure = null;
                        CPoint3DEx ptSecondChildFigure = null;

                        // The set of figures to shift is built anew for each connection figure.
                        lstCalculateFigures.Clear();

                        //nicht im ersten Schritt
                        if (figConnectionFigure != lstConnectionFigures.First())
                        {
                            // Only after a first alignment exists: any already aligned pair is
                            // pulled into this shift when neither figure's measured points belong
                            // to a figure in this connection figure's chains, and this connection
                            // figure's first or last point was already settled. This keeps a
                            // common point shared by several connection lines consistent.
                            for (int m = 0; m < lstTmpCoplanarityChildFigures.Count(); m++)
                            {
                                for (int n = 0; n < lstTmpCoplanarityChildFigures.Count(); n++)
                                {
                                    if (n != m)
                                    {
                                        if (arrHeightDifferenceCalculated[m, n])
                                        {
                                            if (ChildFigures.Where(p => p.IsMeasured && (p.FigureNumber == m + 1 || p.FigureNumber == n + 1)).SelectMany(p => p.GetAllPoints()).ToList().
                                                    Find(p => figConnectionFigure.ConnectionLineChains.Find(q => q.Split(',').Contains(p.ParentStep.ParentLine.ParentFigure.FigureName)) != null) == null)
                                            {
                                                // Points are matched on X, Y and Z rounded to 3
                                                // decimals away from zero, so 1.0004 and 0.9996 both
                                                // count as 1.000. The shifts change Height.Z, not Z,
                                                // so they never affect this matching.
                                                if (lstCalculatedPoints.Find(p => Math.Round(p.X, 3, MidpointRounding.AwayFromZero) == Math.Round(figConnectionFigure.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero) &&
                                                        Math.Round(p.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(figConnectionFigure.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero) &&
                                                        Math.Round(p.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(figConnectionFigure.GetAllPoints().First().Z, 3, MidpointRounding.AwayFromZero)) != null ||
                                                    lstCalculatedPoints.Find(p => Math.Round(p.X, 3, MidpointRounding.AwayFromZero) == Math.Round(figConnectionFigure.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero) &&
                                                        Math.Round(p.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(figConnectionFigure.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero) &&
                                                        Math.Round(p.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(figConnectionFigure.GetAllPoints().Last().Z, 3, MidpointRounding.AwayFromZero)) != null)
                                                {
                                                    if (!lstCalculateFigures.Contains(ChildFigures.Find(p => p.FigureNumber == m + 1)))
                                                    {
                                                        lstCalculateFigures.Add(ChildFigures.Find(p => p.FigureNumber == m + 1));
                                                    }

                                                    if (!lstCalculateFigures.Contains(ChildFigures.Find(p => p.FigureNumber == n + 1)))
                                                    {
                                                        lstCalculateFigures.Add(ChildFigures.Find(p => p.FigureNumber == n + 1));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Candidate end points come only from child figures that themselves
                        // connect points.
                        List<CPoint3DEx> lstAllParentPoints = GetAllPoints().Where(p => p.ParentStep.ParentLine.ParentFigure.ConnectPoints).ToList();
                        List<CPoint3DEx> lstAllConnectionPoints = figConnectionFigure.GetAllPoints();

                        // The first point of the connection figure must land on a parent point,
                        // and so must its last point. The owning child figure's name must also
                        // appear inside the connection figure's name.
                        foreach (CPoint3DEx ptPoint in lstAllParentPoints)
                        {
                            // Stops once both ends are found. Until then, a later match for the
                            // same end replaces an earlier one.
                            if (ptFirstChildFigure != null && ptSecondChildFigure != null)
                                break;
                            // Because of the else-if, a point that matches the first end is never
                            // tested against the last end.
                            if (Math.Round(ptPoint.X, 3, MidpointRounding.AwayFromZero) == Math.Round(lstAllConnectionPoints.First().X, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(ptPoint.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(lstAllConnectionPoints.First().Y, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(ptPoint.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(lstAllConnectionPoints.First().Z, 3, MidpointRounding.AwayFromZero) &&
                                figConnectionFigure.FigureName.Contains(ptPoint.ParentStep.ParentLine.ParentFigure.FigureName))
                            {
                                ptFirstChildFigure = ptPoint;
                            }

                            else if (Math.Round(ptPoint.X, 3, MidpointRounding.AwayFromZero) == Math.Round(lstAllConnectionPoints.Last().X, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(ptPoint.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(lstAllConnectionPoints.Last().Y, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(ptPoint.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(lstAllConnectionPoints.Last().Z, 3, MidpointRounding.AwayFromZero) &&
                                figConnectionFigure.FigureName.Contains(ptPoint.ParentStep.ParentLine.ParentFigure.FigureName))
                            {
                                ptSecondChildFigure = ptPoint;
                            }
                        }

                        // If either end has no matching point, the whole method returns at once.
                        // Chain building and LiftFigure are skipped, and lstConnectionLineChains
                        // is left cleared.
                        if (ptFirstChildFigure == null || ptSecondChildFigure == null)
                            return;

                        // Maps each matched end point back to its child figure by figure number.
                        CFigure figFirstConnectionFigure = ChildFigures.Find(p => p.FigureNumber == ptFirstChildFigure.ParentStep.ParentLine.ParentFigure.FigureNumber);
                        CFigure figSecondConnectionFigure = ChildFigures.Find(p => p.FigureNumber == ptSecondChildFigure.ParentStep.ParentLine.ParentFigure.FigureNumber);

                        // Stays 0 if no index pair below fits both figures. The shift then brings
                        // the first point's height to zero.
                        double dblMeanedHeight = 0;
                        bool blnFurtherFigureFound = false;

                        // Searches the unordered pairs (m,n) with m<n whose figure numbers cover
                        // both connected figures, and stops at the first such pair.
                        for (int m = 0; m < lstTmpCoplanarityChildFigures.Count(); m++)
                        {
                            for (int n = m + 1; n < lstTmpCoplanarityChildFigures.Count(); n++)
                            {
                                if (figFirstConnectionFigure.FigureNumber == m + 1 || figFirstConnectionFigure.FigureNumber == n + 1)
                                {
                                    if (figSecondConnectionFigure.FigureNumber == m + 1 || figSecondConnectionFigure.FigureNumber == n + 1)
                                    {
                                        // The target height is the second point's height minus the
                                        // stored difference for this pair. Which array supplies
                                        // that difference depends on angleType; with any other
                                        // angle type the value stays 0.
                                        if (angleType == enmAngleType.Angle)
                                            dblMeanedHeight = ptSecondChildFigure.Height.Z -
                                                figFirstConnectionFigure.ParentFigure.HeightDifferenceArray[m, n];
                                        else if (angleType == enmAngleType.MeasuredAngle)
                                            dblMeanedHeight = ptSecondChildFigure.Height.Z -
                                                figFirstConnectionFigure.ParentFigure.HeightDifferenceWithoutRefArray[m, n];
                                        else if (angleType == enmAngleType.ReferenceAngle)
                                            dblMeanedHeight = ptSecondChildFigure.Height.Z -
                                                figFirstConnectionFigure.ParentFigure.HeightDifferenceOnlyRefArray[m, n];

                                        // The cell is set in the direction from the first
                                        // (shifted) figure to the second, so [m,n] or [n,m]
                                        // depending on which index is the first figure.
                                        if (figFirstConnectionFigure.FigureNumber == m + 1)
                                            arrHeightDifferenceCalculated[m, n] = true;
                                        else if (figFirstConnectionFigure.FigureNumber == n + 1)
                                            arrHeightDifferenceCalculated[n, m] = true;

                                        //if figure was offsetted before, e.g. Line1 and Line2 where common point is at Line1
                                        // beacuse Line1 was tranlated or lifed before, a offset from Line2
                                        // is not as high as Line1 and a offset from Line1 is calculated
                                        // without concerning the previous offset from Line1
                                        // but all points of Line1 have to be tranlated as well
                                        if (!lstCalculateFigures.Contains(figFirstConnectionFigure))
                                            lstCalculateFigures.Add(figFirstConnectionFigure);

                                        //if figure is used to determine a common height of several connectionlines -> figures must be
                                        // also translated, because point at height value is common point of several lines
                                        lstCalculatedPoints.AddRange(figSecondConnectionFigure.GetAllPoints());
                                        // Both flags and breaks are needed to leave the two nested
                                        // loops after the first matching pair.
                                        blnFurtherFigureFound = true;

                                        break;
                                    }
                                }
                            }

                            if (blnFurtherFigureFound)
                                break;
                        }

                        // Example: the second point has Z 2.0 and the array entry is 0.5, so the
                        // target is 1.5. With the first point at 1.2, dblDif is 0.3.
                        double dblDif = dblMeanedHeight - ptFirstChildFigure.Height.Z;

                        // The shifted figures' points are recorded as settled before their heights
                        // change. Matching uses X/Y/Z, so the order does not matter here.
                        lstCalculatedPoints.AddRange(lstCalculateFigures.SelectMany(p => p.GetAllPoints()));

                        foreach (CPoint3DEx ptCalculateFigure in lstCalculateFigures.SelectMany(p => p.GetAllPoints()))
                        {
                            // Every point of every collected figure moves by the same dblDif, so
                            // each figure keeps its own shape.
                            ptCalculateFigure.Height.Z += dblDif;
                        }
                    }

                    //Calculate connectionlines
                    List<string> lstTmpConnectionLineNames = new List<string>();
                    // Turns the set cells of the alignment matrix into "NameM,NameN" pairs, which
                    // are then merged into chains.
                    FindAllConnectionLineNames(arrHeightDifferenceCalculated, lstTmpCoplanarityChildFigures, ref lstTmpConnectionLineNames);

                    List<string> lstTmpConnectionLineChains = new List<string>();
                    if (lstTmpConnectionLineNames.Count() > 0)
                    {
                        FindAllConnectionLineChains(lstTmpConnectionLineNames, ref lstTmpConnectionLineChains);
                    }

                    int intTmpCount = 0;
                    // Merges the pass's chains into lstConnectionLineChains. Overlapping chains
                    // are combined, and a chain is stored on its own only if nothing later
                    // overlaps it and no stored chain already covers it.
                    for (int m = 0; m < lstTmpConnectionLineChains.Count(); m++)
                    {
                        intTmpCount = 0;

                        for (int n = m + 1; n < lstTmpConnectionLineChains.Count(); n++)
                        {
                            // Intersect removes duplicates, so an overlap count equal to chain m's
                            // size means m is a subset of chain n.
                            if (lstTmpConnectionLineChains[m].Split(',').Intersect(lstTmpConnectionLineChains[n].Split(',')).Count() == lstTmpConnectionLineChains[m].Split(',').Count())
                                intTmpCount++;

                            else if (lstTmpConnectionLineChains[m].Split(',').Intersect(lstTmpConnectionLineChains[n].Split(',')).Count() > 0)
                            {
                                // On a partial overlap, chain n's extra names are appended to m.
                                // Example: "A,B" with "B,C" becomes "A,B,C".
                                intTmpCount++;

                                foreach (string strLineName in lstTmpConnectionLineChains[n].Split(',').Except(lstTmpConnectionLineChains[m].Split(',')))
                                {
                                    if (!lstTmpConnectionLineChains[m].Split(',').Contains(strLineName))
                                        lstTmpConnectionLineChains[m] += "," + strLineName;
                                }

                                // Deduplicates and sorts the names so that equal sets produce
                                // identical strings for the exact-match checks below.
                                var lstTmpValue = lstTmpConnectionLineChains[m].Split(',').ToList().Distinct().OrderBy(p => p).ToList();
                                string strTmpValue = "";

                                foreach (var value in lstTmpValue)
                                {
                                    strTmpValue = strTmpValue + value;

                                    if (value != lstTmpValue.Last())
                                        strTmpValue = strTmpValue + ",";
                                }

                                lstTmpConnectionLineChains[m] = strTmpValue;

                                if (lstConnectionLineChains.Find(p => p == lstTmpConnectionLineChains[m]) == null)
                                {
                                    lstConnectionLineChains.Add(lstTmpConnectionLineChains[m]);
                                }
                            }
                        }

                        // Also counts chain m as covered when it is a subset of a chain already
                        // stored, possibly one stored in pass 0.
                        foreach (string strLineName in lstConnectionLineChains)
                        {
                            if (lstTmpConnectionLineChains[m].Split(',').Intersect(strLineName.Split(',')).Count() == lstTmpConnectionLineChains[m].Split(',').Count())
                            {
                                intTmpCount++;
                                break;
                            }
                        }

                        if (intTmpCount == 0)
                        {
                            if (lstConnectionLineChains.Find(p => p == lstTmpConnectionLineChains[m]) == null)
                            {
                                lstConnectionLineChains.Add(lstTmpConnectionLineChains[m]);
                            }
                        }
                    }

                    // Lifting happens inside the pass loop, so a merged figure is lifted once per
                    // pass.
                    if (AssessmentMethod == enmAssessmentMethod.Absolute)
                        LiftFigure();
                }
            }
        }

        /// <summary>
        /// Each true cell [m,n] yields the name pair of list positions m and n, because the builder
        /// is cleared for every cell. The loops always visit all 36 cells, so a set cell must index
        /// into lstCoplanarityChildFigures. A pair is skipped if an existing entry already contains
        /// it as text, so "A,B" and "B,A" are both kept.
        /// </summary>
        private void FindAllConnectionLineNames(bool[,] arrHeightDifferenceCalculated, List<CFigure> lstCoplanarityChildFigures, ref List<string> lstTmpConnectionLineNames)
        {
            //Find Connection line names
            //if figure 1 connected to figure 2 -> name = 1,2 -> if figure 1 connected to 2 and 2 connected fo figure 3 -> name = 1,2,3
            StringBuilder strConnectionLineName = new StringBuilder();

            for (int m = 0; m < 6; m++)
            {
                for (int n = 0; n < 6; n++)
                {
                    strConnectionLineName.Clear();

                    if (arrHeightDifferenceCalculated[m, n])
                    {
                        if (strConnectionLineName.Length == 0)
                            strConnectionLineName.Append(lstCoplanarityChildFigures[m].FigureName + "," + lstCoplanarityChildFigures[n].FigureName);

                        else
                            strConnectionLineName.Append("," + lstCoplanarityChildFigures[n].FigureName);

                        if (strConnectionLineName.Length > 0)
                        {
                            if (lstTmpConnectionLineNames.Find(p => p.Contains(strConnectionLineName.ToString())) == null)
                            {
                                lstTmpConnectionLineNames.Add(strConnectionLineName.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each pair name, builds one chain by walking the other names once in list order and
        /// appending any that shares a figure name with the text built so far. The result is
        /// deduplicated, sorted and added if new. Example: "A,B","B,C","D,E" gives "A,B,C" and
        /// "D,E". A name linked only through one appended after it is not picked up in this single
        /// pass, which is why ToAbsolute merges overlapping chains afterwards.
        /// </summary>
        private void FindAllConnectionLineChains(List<string> lstConnectionLineNames, ref List<string> lstTmpConnectionLineChains)
        {
            //if connectionline contains figure x and figure y -> it is a common line
            StringBuilder strConnectionLineName = new StringBuilder();
            foreach (var item in lstConnectionLineNames)
            {
                strConnectionLineName.Clear();

                var tmpItem = item;
                strConnectionLineName.Append(tmpItem);

                List<string> lstTmpConnectionLineNames = new List<string>();
                lstTmpConnectionLineNames.AddRange(lstConnectionLineNames);
                // Works on a copy so the outer foreach over lstConnectionLineNames is not
                // modified.
                lstTmpConnectionLineNames.Remove(tmpItem);

                while (lstTmpConnectionLineNames.Count() > 0)
                {
                    string strNextConnecionLineName = lstTmpConnectionLineNames.First();

                    // Tests overlap against the accumulated chain, not only against the starting
                    // pair.
                    if (strNextConnecionLineName.Split(',').Intersect(strConnectionLineName.ToString().Split(',').ToList()).Count() > 0)
                        strConnectionLineName.Append("," + strNextConnecionLineName);

                    tmpItem = strNextConnecionLineName;
                    lstTmpConnectionLineNames.Remove(lstTmpConnectionLineNames.First());
                }

                // The sorted, distinct form makes duplicate chains reached from different start
                // names compare equal.
                var lstTmpValue = strConnectionLineName.ToString().Split(',').ToList().Distinct().OrderBy(p => (p)).ToList();
                string strTmpValue = "";

                foreach (var value in lstTmpValue)
                {
                    strTmpValue = strTmpValue + value;

                    if (value != lstTmpValue.Last())
                        strTmpValue = strTmpValue + ",";
                }

                if (!lstTmpConnectionLineChains.Contains(strTmpValue))
                    lstTmpConnectionLineChains.Add(strTmpValue);
            }
        }

        /// <summary>
        /// Applies only in line assessment mode; otherwise the figure is left unchanged.
        /// </summary>
        public virtual void ToEndPoint()
        {
            if (assessmentMode != enmAssessmentMode.Line)
                return;

            assessmentMethod = enmAssessmentMethod.Endpoint;

            // LiftFigure runs before CalculateFigureBounds so that the bounds reflect the lifted
            // heights; the same order holds in the sibling conversions.
            LiftFigure();

            CalculateFigureBounds();
        }

        public virtual void ToLinearRegression()
        {
            if (assessmentMode != enmAssessmentMode.Line)
                return;

            assessmentMethod = enmAssessmentMethod.LinearRegression;
            LiftFigure();

            CalculateFigureBounds();
        }

        public virtual void ToIso1101()
        {
            if (assessmentMode != enmAssessmentMode.Line)
                return;

            assessmentMethod = enmAssessmentMethod.ISO1101;
            LiftFigure();

            CalculateFigureBounds();
        }

        /// <summary>
        /// Unlike the line methods, there is no mode guard and no lift; only the method is set and
        /// the bounds are recomputed.
        /// </summary>
        public virtual void ToAveraged()
        {
            assessmentMethod = enmAssessmentMethod.Averaged;

            CalculateFigureBounds();
        }

        /// <summary>
        /// The parameterless form returns null here.
        /// </summary>
        public virtual CEndPoint ToEndPointSurface()
        {
            return null;
        }

        /// <summary>
        /// Defaults to applying the plane to the figure, not just computing it.
        /// </summary>
        public virtual CEndPoint ToEndPointSurface(CPoint3DEx ptPoint1, CPoint3DEx ptPoint2, CPoint3DEx ptPoint3)
        {
            return ToEndPointSurface(ptPoint1, ptPoint2, ptPoint3, false);
        }
        public virtual CEndPoint ToEndPointSurface(CPoint3DEx ptPoint1, CPoint3DEx ptPoint2, CPoint3DEx ptPoint3, bool blnCalculateOnlyParameters)
        {
            CTrace.TraceStartMethod();

            // The plane is fitted through X, Y and the height (Height.Z) of the three points, not
            // through their Z coordinate.
            double[] dblX = { ptPoint1.X, ptPoint2.X, ptPoint3.X };
            double[] dblY = { ptPoint1.Y, ptPoint2.Y, ptPoint3.Y };
            double[] dblZ = { ptPoint1.Height.Z, ptPoint2.Height.Z, ptPoint3.Height.Z };

            CEndPoint clsEndPoint = new CEndPoint(dblX, dblY, dblZ);

            // In parameter-only mode the plane is returned and no point height is touched.
            if (blnCalculateOnlyParameters)
                return clsEndPoint;

            double dblA = clsEndPoint.Get_Coeff_a();
            double dblB = clsEndPoint.Get_Coeff_b();
            double dblC = clsEndPoint.Get_Coeff_c();

            // Connection figures' lines are excluded from the plane subtraction.
            foreach (CLine clsLine in lstLines.Where(l => l.ParentFigure.IsConnectionFigure == false))
            {
                foreach (CStep clsStep in clsLine.Steps)
                {
                    // Subtracts a + b·Y − c·X, narrowed to float. Example: a=1, b=0.1, c=0.2 at
                    // X=10, Y=5 gives 1+0.5−2 = −0.5, so the height rises by 0.5.
                    clsStep.Point1.Height.Z -= (float)(dblA + (dblB * clsStep.Point1.Y) - (dblC * clsStep.Point1.X));
                    clsStep.Point2.Height.Z -= (float)(dblA + (dblB * clsStep.Point2.Y) - (dblC * clsStep.Point2.X));
                }
            }

            LiftFigure();


            CalculateFigureBounds();

            return clsEndPoint;
        }

        /// <summary>
        /// Defaults to applying the fitted plane.
        /// </summary>
        public virtual CISO1101 ToIso1101Surface()
        {
            return ToIso1101Surface(false);
        }
        /// <summary>
        /// Any exception is traced and shown and makes the method return null; the end of the trace
        /// is always written in finally.
        /// </summary>
        public virtual CISO1101 ToIso1101Surface(bool blnCalculateOnlyParameter)
        {
            try
            {
                CTrace.TraceStartMethod();
                List<CPoint3DEx> lstTmpPoints = new List<CPoint3DEx>();


                string strConnectionLineChain = "";
                if (ConnectPoints)
                {
                    // When the measured connection figures are not exactly one fewer than the
                    // ordinary child figures, the plane is fitted only to the chain that contains
                    // the reference figure.
                    if (ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count() != ChildFigures.Where(p => !p.IsConnectionFigure).Count() - 1)
                    {
                        CFigure figReference = ChildFigures.Where(p => p.IsReferenceFigure).FirstOrDefault();

                        // A null result means no chain contains the reference figure, and the code
                        // falls back to all measured non-connection points.
                        strConnectionLineChain = ConnectionLineChains.Find(p => p.Split(',').Contains(figReference.FigureName));
                        if (strConnectionLineChain != null)
                        {
                            foreach (string strFigureName in strConnectionLineChain.Split(','))
                            {
                                lstTmpPoints.AddRange(GetPoints().Where(p => p.ParentStep.ParentLine.ParentFigure.FigureName == strFigureName).ToList());
                            }
                        }
                        else
                            lstTmpPoints = GetPoints().Where(p => !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure && p.ParentStep.IsMeasured).ToList();
                    }
                    else
                        lstTmpPoints = GetPoints().Where(p => !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure && p.ParentStep.IsMeasured).ToList();
                }
                else
                    lstTmpPoints = GetPoints().Where(p => !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure && p.ParentStep.IsMeasured).ToList();

                // If nothing qualifies, GetPoints(false) supplies every point whose step is not
                // disabled.
                if (lstTmpPoints.Count == 0)
                    lstTmpPoints = GetPoints(false).Where(p => !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure && !p.ParentStep.IsDisabled).ToList();

                // Along the inclination direction the height component replaces that coordinate,
                // so for PosZ the fit uses Height.Z instead of Z.
                double[] dblX = lstTmpPoints.Select(p => InclinationDirection == enmMeasurementDirection.PosX ? (double)p.Height.X : (double)p.X).ToArray();
                double[] dblY = lstTmpPoints.Select(p => InclinationDirection == enmMeasurementDirection.PosY ? (double)p.Height.Y : (double)p.Y).ToArray();
                double[] dblZ = lstTmpPoints.Select(p => InclinationDirection == enmMeasurementDirection.PosZ ? (double)p.Height.Z : (double)p.Z).ToArray();

                // The regression coefficients seed the ISO 1101 plane fit over the same arrays.
                CLinearRegression linearRegression = new CLinearRegression(dblX, dblY, dblZ, lstTmpPoints.Count);
                CISO1101 clsISO1101 = new CISO1101(dblX, dblY, dblZ, lstTmpPoints.Count, linearRegression.Get_Coeff_a(), linearRegression.Get_Coeff_b(), linearRegression.Get_Coeff_c());

                // In parameter-only mode nothing is modified.
                if (blnCalculateOnlyParameter)
                    return clsISO1101;

                double A = clsISO1101.Get_Coeff_a();
                double B = clsISO1101.Get_Coeff_b();
                double C = clsISO1101.Get_Coeff_c();

                // Repeats the coverage test from above. In the partial case only lines of figures
                // in the selected chain are flattened; otherwise all non-connection lines are.
                if (ConnectPoints && strConnectionLineChain != null &&
                    ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count() != ChildFigures.Where(p => !p.IsConnectionFigure).Count() - 1)
                {
                    foreach (CLine clsLine in lstLines.Where(p => strConnectionLineChain.Split(',').Contains(p.ParentFigure.FigureName)))
                    {
                        foreach (CStep clsStep in clsLine.Steps)
                        {
                            clsStep.Point1.Height.Z -= (float)(A + (B * clsStep.Point1.Y) - (C * clsStep.Point1.X));
                            clsStep.Point2.Height.Z -= (float)(A + (B * clsStep.Point2.Y) - (C * clsStep.Point2.X));
                        }
                    }
                }
                else
                {
                    foreach (CLine clsLine in lstLines.Where(l => l.ParentFigure.IsConnectionFigure == false))
                    {
                        foreach (CStep clsStep in clsLine.Steps)
                        {
                            clsStep.Point1.Height.Z -= (float)(A + (B * clsStep.Point1.Y) - (C * clsStep.Point1.X));
                            clsStep.Point2.Height.Z -= (float)(A + (B * clsStep.Point2.Y) - (C * clsStep.Point2.X));
                        }
                    }
                }

                // strConnectionLineChain is empty, not null, when ConnectPoints is off, so only
                // the null check after a failed chain lookup sends the partial case to the
                // whole-figure lift.
                if (ConnectPoints && strConnectionLineChain != null)
                {
                    if (ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count() != ChildFigures.Where(p => !p.IsConnectionFigure).Count() - 1)
                    {
                        // In the partial case only the child figure named first in the sorted
                        // chain is lifted.
                        ChildFigures.First(p => p.FigureName == strConnectionLineChain.Split(',').First()).LiftFigure();
                    }
                    else
                        LiftFigure();
                }
                else
                    LiftFigure();

                CalculateFigureBounds();

                return clsISO1101;
            }
            catch (Exception exc)
            {
                // Reports the failure with the current method and the exception before returning
                // null.
                ErrorEventArguments eea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, eea);
                CException.ShowException(eea);
                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Delegates with both flags false.
        /// </summary>
        public virtual CLinearRegression ToLinearRegressionSurface()
        {
            return ToLinearRegressionSurface(false, false);
        }

        #endregion
    }
}
