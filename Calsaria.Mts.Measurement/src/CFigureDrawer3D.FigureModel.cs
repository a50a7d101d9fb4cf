using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Calsaria.Mts.Controls;
using HelixToolkit.Wpf;
using Calsaria.Support;

namespace Calsaria.Mts.Measurement
{
    public partial class CFigureDrawer3D
    {
        /// <summary>
        /// Methode zum Erzeugen der 3D-Figuren
        /// </summary>
        /// <param name="fig">Figur</param>
        /// <returns>ModelVisual3D: das Modell für den Viewport</returns>
        private ModelVisual3D CreateFigure(CFigure fig)
        {
            // The drawing fields used further down are read from the figure here, so this call has
            // to come before anything is drawn.
            SetDrawingParameters(fig); // teile der Figur holen, die per Referenz zurückgegeben werden

            // Alle Zeichnungs-Objekte entfernen, bevor wir mit dem Zeichnen beginnen
            mvFigure.Children.Clear();

            HelixToolkit.Wpf.AttachedProperties.SetName(mvFigure, "figure_" + fig.FigureNumber + "_" + fig.FigureName);

            if (fig.IsMeasured || blnDrawNotMeasuredFigure)
            {
                List<Point3D> lst3DPPoints = new List<Point3D>();
                List<CLine> lstLines = new List<CLine>();
                //wenn die Figuren zusammengefasst wurden, dann wird die 1. Linie als letzte wieder an die Liste der Linien angefügt,
                //so dass sie auch im Viewport oben dargestellt ist (Grün für gültige Toleranz)
                if (fig.IsFigureMerged)
                {
                    // For merged figures the second-figure lines go in first and the rest after,
                    // so the first figure's lines are drawn last and end up on top in the
                    // viewport.
                    lstLines.AddRange(fig.Lines.Where(l => l.IsSecondFigureLine).ToList());
                    lstLines.AddRange(fig.Lines.Where(l => !l.IsSecondFigureLine).ToList());
                }
                else if (fig.IsFigureCompared)
                {
                    //wenn Referenz-Figuren ausgwertet sind, befinden sich die Referenz-Linien in den ChildFigureObjekten.
                    //Von den Geometrie-Objekten muss das dargestellt Ergebinis ausgelesen werden. Dazu wird aus jeden 
                    //ChildFigureObjekt die Line ausglesen, die als 1. Linie zugewiesen ist.
                    //因為多年前的以前建立的wobble SweepFigure子figure的line涉及到line color問題只有領先的line有作到它所設定的color(正確), 其餘line會使用父figure的color(錯誤)
                    lstLines = fig.ChildFigures.SelectMany(p => p.Lines).ToList();
                    //Angle Check是補在這裡的
                }
                else
                {
                    lstLines = fig.Lines;
                }

                if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
                {// Lollipop, Fit in Rolled-out zeichnen
                    DrawSineFit();
                }

                // Wobble figures copy each step's Height into Point2 before drawing. This changes
                // the figure's own steps, not a copy, and it runs before the result lines and
                // wobble views below read those points.
                if (fig.FigureType == enmFigureType.Wobble)
                    foreach (CStep step in fig.Lines.SelectMany(p => p.Steps))
                        step.Point2.Height = step.Height;

                int i = 0;

                //只有showresultwithreference才會顯示figure的量測結果(例如angle check, wobble etc) 而量測過程ref figure都會執行
                if (fig.ShowResultWithReference)
                {
                    // In the rolled-out wobble view the result lines are drawn only when
                    // ShowMeasurement is set. In every other view mode this condition is always
                    // true.
                    if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut ? ShowMeasurement : true) // after a sweep only the reference values are shown unless ShowMeasurement is set
                    {
                        foreach (CLine line in lstLines) // Linien-Für-Schleife Anfang
                        {
                            // The step index restarts for every line, so DrawStep sees 0 for the
                            // first drawn step of each line.
                            i = 0;

                            // Connection sub-figures get no line of their own here. Their segments
                            // are drawn later, between matched end points, when ConnectPoints is
                            // set.
                            if (!line.ParentFigure.IsConnectionFigure)
                            {
                                //wenn der Twist dargestellt werden soll, dann benötigen wir die Twist-Korrigierten Punkte, da ansonsten ein gerader Twist
                                //dargestellt wird.
                                LinesVisual3D lines = new LinesVisual3D();
                                HelixToolkit.Wpf.AttachedProperties.SetName(lines, "line_" + fig.FigureNumber + "_" + line.LineNumber);
                                lines.Color = GetLineColor(line, fig.IsFigureMerged);

                                // For compared figures a line is drawn thick only when it is both
                                // selected and a reference line. Elsewhere either condition is
                                // enough.
                                if (fig.IsFigureCompared) lines.Thickness = (line.IsSelected && line.IsReferenceLine) ? 5 : 3;
                                else lines.Thickness = (line.IsSelected || line.IsReferenceLine) ? 5 : 3;

                                // The tiny depth offset lifts second-figure lines a little toward
                                // the camera, so lines lying on top of each other do not flicker.
                                lines.DepthOffset = line.IsSecondFigureLine ? 0.0001 : 0;

                                //20160501: Linie für Ref. mit oder ohne Abgleich
                                LinesVisual3D line3DPoints = new LinesVisual3D();
                                HelixToolkit.Wpf.AttachedProperties.SetName(line3DPoints, "line_" + fig.FigureNumber + "_" + line.LineNumber + "_with_reference");
                                line3DPoints.Color = System.Windows.Media.Colors.HotPink;
                                line3DPoints.Thickness = 3;
                                // This offset matches the second-figure lines so the pink overlay
                                // stays in front of the plain result line.
                                line3DPoints.DepthOffset = 0.0001;

                                foreach (CStep step in line.Steps)
                                {
                                    // In the rolled-out view every step draws a lollipop at
                                    // Point1, and only the last step also draws one at Point2, so
                                    // each point is drawn once.
                                    if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
                                    {
                                        // Lollipop für Wobble Rolled-out zeichnen
                                        DrawLollipop(step.Point1, lines.Color, System.Windows.Media.Brushes.DeepPink, false);
                                        // Lollipop für Wobble Rolled-out letzter Punkt zeichnen
                                        if (step == line.LastStep)
                                            DrawLollipop(step.Point2, lines.Color, System.Windows.Media.Brushes.DeepPink, false);
                                    }
                                    else if (fig.ViewMode3D == enmViewMode3D.Wobble2D || fig.ViewMode3D == enmViewMode3D.Wobble3D)
                                    {
                                        //bei Wobble2D/Wobble3D benrauchen wir nur die Punkte, ansonsten kommt das Polynom noch durcheinander, 
                                        //weil hierfür die Punkte nicht untereinander liegen müssen (bei mehreren Geraden läuft das aber durcheinander)
                                    }
                                    else if (fig.ViewMode3D != enmViewMode3D.Wobble2D && fig.ViewMode3D != enmViewMode3D.Wobble3D && step.ParentLine.IsVisible && step.IsVisible && !step.IsDisabled)
                                    {
                                        List<LinesVisual3D> lst3DLines = new List<LinesVisual3D>();

                                        DrawStep(step, lst3DPPoints, lines, i);
                                        i++;
                                    }
                                } // Step-Für-Schleife Ende

                                // The line's UIElement is set to this visual. For pitch and yaw
                                // lines with dashes it is replaced below by the dash overlay.
                                line.UIElement = lines;
                                mvFigure.Children.Add(lines);

                                if (line3DPoints.Points.Count > 0)
                                    mvFigure.Children.Add(line3DPoints);
                                // The white overlay is drawn far forward, with depth offset 0.1
                                // and thickness 10, so it covers the coloured line and gives pitch
                                // and yaw lines their dashed look.
                                if (blnDrawDashedLine && (line.LineType == enmLineType.PitchLine || line.LineType == enmLineType.YawLine))
                                {
                                    lines = new LinesVisual3D();
                                    HelixToolkit.Wpf.AttachedProperties.SetName(lines, "line_" + fig.FigureNumber + "_" + line.LineNumber);
                                    lines.Color = System.Windows.Media.Colors.White;
                                    lines.Thickness = 10;
                                    lines.DepthOffset = 0.1;
                                    foreach (CStep step in line.Steps)
                                    {
                                        if (step.ParentLine.IsVisible && step.IsVisible && !step.IsDisabled) // only visible and enabled steps (partial/complete figure)
                                        {
                                            // 20160927: Länge um 10% kürzen - 10% in Mitte und 5% an den Enden
                                            CStep tmpStep = (CStep)step.Clone();
                                            // Only the part next to Point2 is kept, 15 percent of
                                            // the step's length. For example, X1 = 0 and X2 = 100
                                            // give a new X1 of 85.
                                            tmpStep.Point1.X = tmpStep.Point2.X - ((tmpStep.Point2.X - tmpStep.Point1.X) * 0.15);
                                            // Z is shortened by the same factor, whichever way the
                                            // step slopes. For example, Z1 = 10 and Z2 = 0 give a
                                            // new Z1 of 1.5; Z1 = 0 and Z2 = 10 give 8.5.
                                            if (tmpStep.Point1.Height.Z < tmpStep.Point2.Height.Z)
                                                tmpStep.Point1.Height.Z = tmpStep.Point2.Height.Z - ((tmpStep.Point2.Height.Z - tmpStep.Point1.Height.Z) * 0.15);
                                            else
                                                tmpStep.Point1.Height.Z = tmpStep.Point2.Height.Z + ((tmpStep.Point1.Height.Z - tmpStep.Point2.Height.Z) * 0.15);
                                            // The shortened clone is drawn and the real step is
                                            // left as it is. The index i carries on from the solid
                                            // line's count.
                                            DrawStep(tmpStep, lst3DPPoints, lines, i);
                                            i++;
                                        }
                                    }
                                    // From here on the line refers to the dash overlay, not the
                                    // solid line drawn above.
                                    line.UIElement = lines;
                                    mvFigure.Children.Add(lines);
                                }
                            }
                        } // Linien-Für-Schleife Ende

                        // Bewertungsobjekte added, bei messung Z-axis (Parallel- oder Winkelflächenabweichung) oder Target(Müser Guide Rail)
                        DrawAssessmentObjects();

                        //溫度模式下會顯示projection line
                        if(blnSweep)
                        {
                            // Segments are drawn only when blnSweep is set.
                            DrawSegments();
                        }
                        
                        // wenn die Korrektur "Abschlussfehler" vorhanden ist, dann den Horiontalteiler und die Linie ohne Korrektur zeichnen
                        if (fig.HasClosingErrorCorrection && !fig.IsClosingErrorCorrectionOn && !fig.IsFigureMerged && !fig.IsFigureCompared && fig.AssessmentMode != enmAssessmentMode.Twist)
                        {
                            DrawClosingErrorObjects(fig);
                        }

                        if (fig.FigureType == enmFigureType.Wobble)
                        {
                            if (fig.ViewMode3D == enmViewMode3D.Wobble3D)
                            {
                                //3D polynom
                                CreateWobble3D();
                            }
                            else if (fig.ViewMode3D == enmViewMode3D.Wobble2D)
                            {
                                //2D polynom (ohne winkel)
                                CreateWobble2D();
                            }
                        }
                    }
                }


                // wenn die Figur für den Abgleich aufgeteilt wurde, dann auch die aufgeteilte Figur als Referenz rendern
                if (fig.WithoutRefFigure != null)
                {
                    // If the figure split off for comparison has child figures, their lines are
                    // used and its own Lines list is ignored. Otherwise its own lines are used.
                    List<CLine> lines = new List<CLine>();
                    if (fig.WithoutRefFigure.ChildFigures.Count > 0)
                        lines.AddRange(fig.WithoutRefFigure.ChildFigures.SelectMany(p => p.Lines));
                    else
                        lines.AddRange(fig.WithoutRefFigure.Lines);

                    foreach (CLine line in lines.Where(p => !p.ParentFigure.IsConnectionFigure))
                    {
                        i = 0;
                        LinesVisual3D linesVisual = new LinesVisual3D();
                        HelixToolkit.Wpf.AttachedProperties.SetName(linesVisual, "line_" + fig.FigureNumber + "_" + line.LineNumber + "_without_reference");
                        linesVisual.Color = System.Windows.Media.Colors.Gold;

                        // Here either selected or reference makes the line thick, also for
                        // compared figures.
                        linesVisual.Thickness = (line.IsSelected || line.IsReferenceLine) ? 5 : 3;
                        linesVisual.DepthOffset = 0.0001;

                        foreach (CStep step in line.Steps)
                        {
                            if (step.ParentLine.IsVisible && step.IsVisible && !step.IsDisabled) // only visible and enabled steps (partial/complete figure)
                            {
                                DrawStepWithoutRef(step, lst3DPPoints, linesVisual, i);
                                i++;
                            }
                        }

                        line.UIElement = linesVisual;
                        mvFigure.Children.Add(linesVisual);
                    }

                    // The second argument marks these assessment objects as belonging to the
                    // reference-free figure.
                    DrawAssessmentObjects(fig.WithoutRefFigure, false);
                }

                if(fig.OnlyRefFigure != null)  //wenn in den Optionen eingestellt, werden die Linien des Referenz-Merkmals extra dargestellt.
                {
                    List<CLine> lines = new List<CLine>();

                    // The lines are picked the same way as for the reference-free figure: child
                    // figures come first when there are any.
                    if(fig.OnlyRefFigure.ChildFigures.Count > 0)
                        lines.AddRange(fig.OnlyRefFigure.ChildFigures.SelectMany(p => p.Lines));
                    else
                        lines.AddRange(fig.OnlyRefFigure.Lines);

                    foreach (CLine line in lines.Where(p => !p.ParentFigure.IsConnectionFigure))
                    {
                        i = 0;

                        LinesVisual3D linesVisual = new LinesVisual3D();
                        HelixToolkit.Wpf.AttachedProperties.SetName(linesVisual, "line_" + fig.FigureNumber + "_" + line.LineNumber + "_only_reference");
                        linesVisual.Color = System.Windows.Media.Colors.Black;

                        linesVisual.Thickness = (line.IsSelected || line.IsReferenceLine) ? 5 : 3;
                        linesVisual.DepthOffset = 0.0001;

                        foreach (CStep step in line.Steps)
                        {
                            if (step.ParentLine.IsVisible && step.IsVisible && !step.IsDisabled)
                            {
                                DrawStepOnlyRef(step, lst3DPPoints, linesVisual, i);

                                i++;
                            }
                        }

                        line.UIElement = linesVisual;
                        mvFigure.Children.Add(linesVisual);
                    }
                }

                // Verbindungsfiguren hinzufügen, wenn die Linien zusammen gerendert werden
                double dblEpsilon = 0.001;
                // Connections are drawn for every variant on screen: the result figure only when
                // it is shown with reference, plus the reference-free and reference-only figures
                // when they exist.
                List<CFigure> allFigures = new List<CFigure>();
                if (fig.ShowResultWithReference)
                    allFigures.Add(fig);
                if (fig.WithoutRefFigure != null)
                    allFigures.Add(fig.WithoutRefFigure);
                if (fig.OnlyRefFigure != null)
                    allFigures.Add(fig.OnlyRefFigure);

                foreach (CFigure curFig in allFigures)
                {
                    // Only connection sub-figures that have been measured get a connecting
                    // segment.
                    List<CFigure> lstChildFig = curFig.ChildFigures.FindAll(p => p.IsConnectionFigure && p.IsMeasured);

                    if (curFig.ConnectPoints)
                    {
                        foreach (CFigure element in lstChildFig)
                        {
                            List<CPoint3DEx> point = new List<CPoint3DEx>();
                            List<CPoint3DEx> figFirstLastPoints = element.GetAllPoints();

                            // The first pass looks for end points among the first figure's lines
                            // and the second pass among the second-figure lines, so a connection
                            // can end on either of them.
                            for (int x = 0; x <= 1; x++)
                            {
                                if (x == 0) point = curFig.GetAllPoints().Where(p => !p.ParentStep.ParentLine.IsSecondFigureLine && !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure).ToList();
                                else point = curFig.GetAllPoints().Where(p => p.ParentStep.ParentLine.IsSecondFigureLine && !p.ParentStep.ParentLine.ParentFigure.IsConnectionFigure).ToList();

                                if (point.Count != 0)
                                {
                                    CPoint3DEx firstPoint = null;
                                    CPoint3DEx lastPoint = null;

                                    foreach (CPoint3DEx p in point)
                                    {
                                        // Matching stops as soon as both ends are found. If a
                                        // point matches both ends, it counts as the first point
                                        // only.
                                        if (firstPoint != null && lastPoint != null) break;

                                        // Coordinates are rounded to 3 decimals and then compared
                                        // with a tolerance of 0.001, so for example 1.0004 and
                                        // 1.0001 count as equal. The name check only accepts
                                        // points from the sub-figure whose name is part of the
                                        // connection figure's name.
                                        if (CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(figFirstLastPoints.First().X, 3, MidpointRounding.AwayFromZero), dblEpsilon)
                                            && CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(figFirstLastPoints.First().Y, 3, MidpointRounding.AwayFromZero), dblEpsilon)
                                            && CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(figFirstLastPoints.First().Z, 3, MidpointRounding.AwayFromZero), dblEpsilon)
                                            && element.FigureName.Contains(p.ParentStep.ParentLine.ParentFigure.FigureName))
                                        {
                                            firstPoint = p;
                                        }
                                        else if (CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(figFirstLastPoints.Last().X, 3, MidpointRounding.AwayFromZero), dblEpsilon)
                                            && CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(figFirstLastPoints.Last().Y, 3, MidpointRounding.AwayFromZero), dblEpsilon)
                                            && CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(figFirstLastPoints.Last().Z, 3, MidpointRounding.AwayFromZero), dblEpsilon)
                                            && element.FigureName.Contains(p.ParentStep.ParentLine.ParentFigure.FigureName))
                                        {
                                            lastPoint = p;
                                        }
                                    }

                                    //bei den Perpandikularität GGF-Verbindungsfiguren kommt es zu einem Null Reference Exception bei '!firstPoint.ParentStep.IsDisabled'
                                    //es muss geprüft werden, ob der Punkt Disabled ist 
                                    if (firstPoint != null && lastPoint != null)
                                    {
                                        // Points are converted with the same assessment factor and
                                        // inclination direction as the lines, so the connection
                                        // meets the drawn ends.
                                        Point3D firstPoint3D = firstPoint.ToPoint3D(dblAssessmentFactor, firstPoint.ParentStep.InclinationDirection);
                                        Point3D lastPoint3D = lastPoint.ToPoint3D(dblAssessmentFactor, lastPoint.ParentStep.InclinationDirection);

                                        LinesVisual3D lines = new LinesVisual3D();
                                        HelixToolkit.Wpf.AttachedProperties.SetName(lines, "line_" + fig.FigureNumber + "_0");

                                        // The result figure colours its connections by merge
                                        // state. The other variants use yellow for the measured
                                        // angle and black for the reference angle. Any other angle
                                        // type keeps the default colour.
                                        if (curFig.ShowResultWithReference)
                                            lines.Color = fig.IsFigureMerged ? System.Windows.Media.Colors.DarkOrange : System.Windows.Media.Colors.DarkRed;
                                        else
                                        {
                                            if (curFig.AngleType == enmAngleType.MeasuredAngle) lines.Color = System.Windows.Media.Colors.Yellow;
                                            else if (curFig.AngleType == enmAngleType.ReferenceAngle) lines.Color = System.Windows.Media.Colors.Black;
                                        }

                                        // Thickness and depth offset are taken from the line of
                                        // the first point, so the connection looks like the line
                                        // it starts on.
                                        lines.Thickness = (firstPoint.ParentStep.ParentLine.IsSelected || firstPoint.ParentStep.ParentLine.IsReferenceLine) ? 5 : 3;
                                        lines.DepthOffset = firstPoint.ParentStep.ParentLine.IsSecondFigureLine ? 0.0001 : 0;
                                        lines.Points.Add(firstPoint3D);
                                        lines.Points.Add(lastPoint3D);

                                        mvFigure.Children.Add(lines);
                                    }
                                }
                            } // LinesPunkt-Für-Schleife Ende 
                        }


                    }
                  } // Verbindungsfiguren-Für-Schleife Ende
                
                // The name is drawn only when the figure is measured or unmeasured figures are to
                // be drawn.
                DrawFigureName(fig, mvFigure);
            }


            // Each connection measurement is turned into a figure and rendered by calling this
            // method again. Its visual is added as a child, which is why RelativeOffset places it
            // relative to the parent.
            foreach (CConnectionMeasurement connMeasurement in fig.ConnectionMeasurements)
            {
                //für ModelVisual3D, damit die Child-Objekte der Verdindungsmessungen sichtbar sind, müssen sie relativ zur Position des Parents im ModelVisual3D angeordnet
                // sein => daher die Relativ-Offsets (siehe CConnectionMeasurement.RelativeOffset)
                CFigure connMeasurementFig = connMeasurement.ToFigure(null);
                ModelVisual3D mvParentFigure = mvFigure;
                mvFigure = new ModelVisual3D();
                ModelVisual3D mvConnFigure = CreateFigure(connMeasurementFig);
                mvFigure = mvParentFigure;
                mvFigure.Children.Add(mvConnFigure);
            }

            // unsere Objekte "Abbild Viewport" hinzufügen (Based-on XY-Plane, TestObject, TopSide...)
            CreateFigureObjects3D();
            // The figure keeps this visual so it can be reached later through UIElement.
            fig.UIElement = mvFigure;

            CreateAlignmentHelpElements();
            // wenn diese Figur für die SCS-Winkelmessung ist, dann den Pfeil und den Regressionswinkel dafür anzeigen
            if (fig.FigureType == enmFigureType.AngleCalsariaSCS || fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist || fig.FigureType == enmFigureType.AngleCalsariaSCSLines || (fig.IsChildFigure && fig.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist))
            {
                // The SCS angle arrow is also drawn for child figures whose parent is an
                // SCS-with-twist figure.
                CreateSCSAngle(fig);
            }
            return mvFigure;
        }

        /// <summary>
        /// exportierte Punkte aus der Viewers-Datei zeichnen ()
        /// </summary>
        /// <param name="lstImportedFigurePoints">KeyValuePair kann die Keys:AssessmentMethod, ViewMode und ClosingError enthalten</param>
        public void DrawImportedPoints(List<KeyValuePair<string, Point3D>> lstImportedFigurePoints)
        {
            // Imported points are grouped into lines by the line number in field 4 of each key,
            // starting from line "1".
            string currentLineFigureNumber = "1";
            string prevLineFigureNumber = currentLineFigureNumber;

            LinesVisual3D line = new LinesVisual3D();
            HelixToolkit.Wpf.AttachedProperties.SetName(line, "line_" + fig.FigureNumber + "_" + currentLineFigureNumber);

            line.Color = System.Windows.Media.Colors.Violet;
            line.Thickness = 5;
            line.DepthOffset = 0.05;

            // importierte Punkte zeichnen
            try
            {
                for (int i = 0; i < lstImportedFigurePoints.Count; i++)
                {
                    //zuerst prüfen, ob die AssessmentMethod und der Viewmode passen
                    string strLineFigureNumber = lstImportedFigurePoints[i].Key.Split(',').First();
                    enmAssessmentMethod curAssessmentMethod = enmAssessmentMethod.Absolute;

                    // If parsing fails, TryParse sets the out value to the enum's zero value, not
                    // to the value assigned above.
                    System.Enum.TryParse<enmAssessmentMethod>(strLineFigureNumber, out curAssessmentMethod);

                    if (curAssessmentMethod != fig.AssessmentMethod)
                    {
                        // An entry with a different assessment method ends the current run. The
                        // line is added only if it has at least two points, because one point
                        // draws nothing.
                        if (line.Points.Count > 1 && !mvFigure.Children.Contains(line))
                            mvFigure.Children.Add(line);
                    }
                    else
                    {
                        enmViewMode3D viewMode = enmViewMode3D.Unknown;

                        System.Enum.TryParse<enmViewMode3D>(lstImportedFigurePoints[i].Key.Split(',').ElementAt(1), out viewMode);

                        // Pitch-and-roll block views never get imported points.
                        if (viewMode == fig.ViewMode3D && viewMode != enmViewMode3D.PitchAndRollBlocks)
                        {
                            //dann den Abschlussfehler prüfen, wenn der auf EIN ist, sollen nur die Punkte mit einem ON auf eingestelltem Abschlussfehler angezeigt werden; wenn der AbFehler auf AUS ist, dann eben den AUS-Punkt nehmen
                            if (Convert.ToBoolean(lstImportedFigurePoints[i].Key.Split(',').ElementAt(2)) == fig.IsClosingErrorCorrectionOn)
                            {
                                // prüfen, ob Verbindungen umgesetzt sind
                                if (Convert.ToBoolean(lstImportedFigurePoints[i].Key.Split(',').ElementAt(3)) == fig.ConnectPoints)
                                {
                                    // 20181030: Anzahl der Linien pro Figur mitmerken, weil sonst die importierten Punkte im Viewport als Ketten gesehen werden weil die Linien nicht unterbrochen wurden
                                    currentLineFigureNumber = lstImportedFigurePoints[i].Key.Split(',').ElementAt(4);
                                    // Points with the same line number as the previous entry
                                    // extend the current polyline. A new number starts a new
                                    // visual, so separate lines are not chained together.
                                    if (currentLineFigureNumber == prevLineFigureNumber)
                                        line.Points.Add(lstImportedFigurePoints[i].Value);
                                    else
                                    {
                                        // The finished line is added here whatever its point
                                        // count.
                                        if (!mvFigure.Children.Contains(line))
                                            mvFigure.Children.Add(line);

                                        line = new LinesVisual3D();
                                        HelixToolkit.Wpf.AttachedProperties.SetName(line, "line_" + fig.FigureNumber + "_" + currentLineFigureNumber);

                                        line.Color = System.Windows.Media.Colors.Violet;
                                        line.Thickness = 5;
                                        line.DepthOffset = 0.05;
                                        line.Points.Add(lstImportedFigurePoints[i].Value);
                                    }

                                    prevLineFigureNumber = currentLineFigureNumber;

                                    // After the last entry the open line is added if it has at
                                    // least two points and is not already in the view.
                                    if (i == lstImportedFigurePoints.Count - 1 && line.Points.Count > 1 && !mvFigure.Children.Contains(line))
                                        mvFigure.Children.Add(line);
                                }
                            } 
                        }
                    }
                } // importierte Punkte zeichen

                if (line.Points.Count > 1 && !mvFigure.Children.Contains(line))
                    mvFigure.Children.Add(line);

                // Verbindungen, wenn diese Option beim Export/Import eingestellt war
                // Hier ist die Verdindung zwischen den Punkten der betroffenen Schritte, die neben der Lage noch eine
                // Markierung für die Bewertungsmethode besitzen
                if (fig.ConnectPoints)
                {
                    // All connections share one visual. LinesVisual3D takes its points in pairs,
                    // so each connection adds exactly two points.
                    line = new LinesVisual3D();
                    HelixToolkit.Wpf.AttachedProperties.SetName(line, "line_" + fig.FigureNumber + "_" + currentLineFigureNumber);

                    line.Color = System.Windows.Media.Colors.Violet;
                    line.Thickness = 5;
                    line.DepthOffset = 0.05;

                    foreach (CFigure cf in fig.ChildFigures.FindAll(p => p.IsConnectionFigure))
                    {
                        Point3D linePoint1 = cf.FirstStep.Point1.ToPoint3D(dblAssessmentFactor, cf.FirstStep.InclinationDirection);
                        Point3D linePoint2 = cf.FirstStep.Point2.ToPoint3D(dblAssessmentFactor, cf.FirstStep.InclinationDirection);

                        // relaxedes Ermitteln, ob unsere 3D-Punkte als Begrenzung dienen können (anstatt wie immer strikt nach equal zu schauen)
                        // am Besten wäre es zwar, wenn wir die im IDF gezeichnere Verbindungsline aufrechterhalten könnten, so wie bei der 2D-Darstellung. 
                        // Leider macht aber die unsinnige Perspektive unserer Anzeige alles kaputt, d.h. wir können die 2D-Impor linie nicht direkt verwenden, da sie in der 
                        // Perspektive in 3D viel zu lang ist.
                        var firstPoint = lstImportedFigurePoints.Find(p => Math.Round(p.Value.X, 3, MidpointRounding.AwayFromZero) == Math.Round(linePoint1.X, 3, MidpointRounding.AwayFromZero)
                                                                        && Math.Round(p.Value.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(linePoint1.Y, 3, MidpointRounding.AwayFromZero) && p.Key.Contains(fig.AssessmentMethod.ToString()));
                        var lastPoint = lstImportedFigurePoints.Find(p => Math.Round(p.Value.X, 3, MidpointRounding.AwayFromZero) == Math.Round(linePoint2.X, 3, MidpointRounding.AwayFromZero)
                                                                        && Math.Round(p.Value.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(linePoint2.Y, 3, MidpointRounding.AwayFromZero) && p.Key.Contains(fig.AssessmentMethod.ToString()));

                        // If no entry matches, Find returns the default pair, whose Value is the
                        // origin.
                        KeyValuePair<string, Point3D> firstPoint3D = firstPoint;
                        KeyValuePair<string, Point3D> lastPoint3D = lastPoint;

                        line.Points.Add(firstPoint3D.Value);
                        line.Points.Add(lastPoint3D.Value);

                        if (!mvFigure.Children.Contains(line))
                            mvFigure.Children.Add(line);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while drawing imported points is traced and shown, and the points
                // added so far stay in the view.
                ErrorEventArguments exArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, exArgs);
                CException.ShowException(exArgs);
            }
        }

    }
}
