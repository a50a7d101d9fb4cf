/*
 * Builds a comparison figure from the first figures of two loaded measurements and makes it the
 * only figure of the current measurement. OnCompareFigures first marks the second measurement's
 * assessments, lines and figure as belonging to the second figure, adds " (1)"/" (2)" suffixes
 * where figure names clash, and applies any fixed rotation to both figures. It then clones the
 * first figure as a Comparison-type parent whose children are the two figures or their
 * sub-figures. It attaches parallelism and possibly squareness assessments, flags lines for
 * renaming, and copies in the second figure's lines. Finally it replaces objMeasurement.Figures,
 * recalculates assessments and adjusts the result menu. Both objMeasurement and
 * objSecondMeasurement must already hold a FirstFigure, and both are changed in place.
 */
namespace Calsaria.Mts.App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Calsaria.Mts.Controls;
    using Calsaria.Mts.Measurement;

    public partial class FMeasurementResult : FormMtsApp
    {
        /// <summary>
        /// Runs as one pass with no return value; every step below edits the two measurements'
        /// figures or the form's menu directly, so the order of steps matters (names are suffixed
        /// before the comparison figure is built, rotation is applied before the figures become
        /// children of it).
        /// </summary>
        public void OnCompareFigures()
        {
            // Erstellt eine Vergleichsfigur der zwei Figuren. 

            figCurrentFigure = null;

            // The clone and its name are taken before any renaming, rotation or re-parenting
            // below, so these fields hold the first figure as it was when the comparison started.
            this.objFirstFigure = objMeasurement.FirstFigure.Clone(this.objMeasurement);
            this.strFirstFigureName = this.objFirstFigure.FigureName;

            // Zweite Figur mit Primär-Linie erstellen
            this.SetLineTypeForSecondFigure();

            // Flags the second figure's own assessments so they can be told apart from the first
            // figure's, and points them at the second figure's devices.
            foreach (CAssessment objAss in objSecondMeasurement.FirstFigure.Assessments)
            {
                objAss.IsSecondFigureAssessment = true;
                objAss.FigureDevices = objSecondMeasurement.FirstFigure.FigureDevices;
            }
            // Only one level of child figures is visited, and their assessments are flagged but
            // keep their FigureDevices.
            foreach (CFigure objFig in objSecondMeasurement.FirstFigure.ChildFigures)
                foreach (CAssessment objAss in objFig.Assessments)
                    objAss.IsSecondFigureAssessment = true;

            // Read in the rename loop below to choose the " (2)" suffix instead of " (1)".
            objSecondMeasurement.FirstFigure.IsSecondFigure = true;

            foreach (CLine objLin in objMeasurement.FirstFigure.Lines)
                objLin.IsCompared = true;
            // Both figures' lines are marked as compared, but only the second figure's lines also
            // carry IsSecondFigureLine.
            foreach (CLine objLin in objSecondMeasurement.FirstFigure.Lines) {
                objLin.IsSecondFigureLine = true;
                objLin.IsCompared = true;
            }

            // Child figures of both measurements, first figure's children before the second's;
            // this order decides which names get suffixed below.
            List<CFigure> list = new List<CFigure>();
            list.AddRange(objMeasurement.FirstFigure.ChildFigures);
            list.AddRange(objSecondMeasurement.FirstFigure.ChildFigures);
            bool rename = false;
            // Once one clash is found, rename stays true, so every later figure in the list gets a
            // suffix too, while earlier ones keep their name. Example: first figure has children
            // "B","A", second has "A","C", all with two lines: "B" matches only itself and stays
            // "B"; "A" matches twice and becomes "A (1)"; the second "A" now matches once but
            // rename is set, so it becomes "A (2)"; "C" becomes "C (2)".
            foreach (CFigure objFig in list)
            {
                // Each parent with at least one child ends up flagged as compared; ParentFigure is
                // dereferenced without a null check.
                objFig.ParentFigure.IsFigureCompared = true;
                // A figure only counts as a clash when it and the matching figures have more than
                // one line; single-line figures with the same name are not renamed by this test.
                if ((list.Where(p => p.FigureName == objFig.FigureName && p.Lines.Count > 1 && objFig.Lines.Count > 1).Count() > 1) || rename)
                {
                    // Namenskonvention: Freie Name (Primär/Sekundär) - wegen Unterscheidung Primär/Sekundär

                    objFig.FigureName = objFig.FigureName + (objFig.ParentFigure.IsSecondFigure ? " (2)" : " (1)");
                    rename = true;
                }
            }

            // Covers figures without sub-figures: the top-level names get the suffix only when
            // both match and both figures have more than one line.
            if (list.Count == 0 && objMeasurement.FirstFigure.FigureName == objSecondMeasurement.FirstFigure.FigureName && objMeasurement.FirstFigure.Lines.Count > 1 && objSecondMeasurement.FirstFigure.Lines.Count > 1)
            {
                objMeasurement.FirstFigure.FigureName = objMeasurement.FirstFigure.FigureName + " (1)";
                objSecondMeasurement.FirstFigure.FigureName = objSecondMeasurement.FirstFigure.FigureName + " (2)";
            }        

            // Erstellt neue Vergleichsfigur
            enmAssessmentMode enmNewMode = enmAssessmentMode.WorkpieceMode;
            // The comparison parent starts as a Comparison-type clone of the first figure; its
            // child list is emptied next and refilled after rotation.
            CFigure newFigure = objMeasurement.FirstFigure.Clone(this.objMeasurement, null, enmFigureType.Comparison);

            enmSelectedAssessmentMethod = newFigure.AssessmentMethod;
            newFigure.ChildFigures.Clear();
            newFigure.AssessmentMode = enmNewMode;
            newFigure.IsFigureCompared = true;

            // Set to false here and back to true near the end, after the comparison assessments
            // are assigned.
            newFigure.HasAssessmentScalaPerFigure = false; // erste Figur und sek Figur haben den selben Modus, aber die Umrechnungsfaktoren können sich unterscheiden

            List<CAssessment> lstAssessments = new List<CAssessment>(); //Name, Typ
            CAssessment objAssessment = null;
            List<CFigure> figures = new List<CFigure>();
            figures.Add(objMeasurement.FirstFigure);
            figures.Add(this.objSecondMeasurement.FirstFigure);
            // The closing-error panel is shown if either of the two figures uses closing error
            // correction.
            this.mnuResult.pnlClosingError.Visibility = figures.Find(p => p.HasClosingErrorCorrection) != null ? Visibility.Visible : Visibility.Collapsed;

            this.mnuResult.cmdColoredHights.Visibility = Visibility.Collapsed;
            this.mnuResult.pnlAssessmentMode.Visibility = Visibility.Collapsed;

            // Feste Rotation auf beide Figuren anwenden
            foreach (CFigure figure in figures)
            {
                // Only figures with a fixed rotation are changed; R90, R180 and R270 map to 90,
                // 180 and 270 degrees, and any other value leaves RotationAngle as it is.
                if (figure.RotationAngleFixed != enmRotationAngle.None)
                {
                    switch (figure.RotationAngleFixed)
                    {
                        case enmRotationAngle.R90:
                            figure.RotationAngle = 90;
                            break;
                        case enmRotationAngle.R180:
                            figure.RotationAngle = 180;
                            break;
                        case enmRotationAngle.R270:
                            figure.RotationAngle = 270;
                            break;
                    }

                    // Auswertung von Profil Profil gibt negative Werte, darum müssen auch diese Vorzeichen angepasst werden
                    if (figure.BaseFigure == enmBaseFigures.Profile_AboveBelow || figure.BaseFigure == enmBaseFigures.Profile_LeftRight)
                    {
                        // Only the first line with a yaw direction is adjusted, and only R90
                        // changes anything: that line's yaw and the FromStart step angles become
                        // Left, and those angles flip sign. For R180 and R270 the loops run
                        // without effect.
                        if (figure.Lines.FirstOrDefault(p => p.InclinationDirectionYaw != enmMeasurementDirection.None) is CLine line)
                        {
                            switch (figure.RotationAngleFixed)
                            {
                                case enmRotationAngle.R90:
                                    line.InclinationDirectionYaw = enmMeasurementDirection.Left;
                                    break;
                            }

                            foreach (CStep step in line.Steps)
                            {
                                foreach (CStepAngle angl in step.StepAngles.Where(p => p.InclinationDirection == enmMeasurementDirection.FromStart))
                                {
                                    switch (figure.RotationAngleFixed)
                                    {
                                        case enmRotationAngle.R90:
                                            angl.InclinationDirection = enmMeasurementDirection.Left;
                                            angl.MeasuredAngle *= -1;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else if (figure.BaseFigure == enmBaseFigures.Slope_AboveBelow || figure.BaseFigure == enmBaseFigures.Slope_LeftRight)
                    {
                        // For slopes the figure, each line, each step and each step angle get the
                        // same direction: R90 gives Below, R180 Right, R270 FromStart.
                        switch (figure.RotationAngleFixed)
                        {
                            case enmRotationAngle.R90:
                                figure.InclinationDirection = enmMeasurementDirection.Below;
                                break;
                            case enmRotationAngle.R180:
                                figure.InclinationDirection = enmMeasurementDirection.Right;
                                break;
                            case enmRotationAngle.R270:
                                figure.InclinationDirection = enmMeasurementDirection.FromStart;
                                break;
                        }
                        foreach (CLine line in figure.Lines)
                        {
                            switch (figure.RotationAngleFixed)
                            {
                                case enmRotationAngle.R90:
                                    line.InclinationDirection = enmMeasurementDirection.Below;
                                    break;
                                case enmRotationAngle.R180:
                                    line.InclinationDirection = enmMeasurementDirection.Right;
                                    break;
                                case enmRotationAngle.R270:
                                    line.InclinationDirection = enmMeasurementDirection.FromStart;
                                    break;
                            }
                            foreach (CStep step in line.Steps)
                            {
                                switch (figure.RotationAngleFixed)
                                {
                                    case enmRotationAngle.R90:
                                        step.InclinationDirection = enmMeasurementDirection.Below;
                                        break;
                                    case enmRotationAngle.R180:
                                        step.InclinationDirection = enmMeasurementDirection.Right;
                                        break;
                                    case enmRotationAngle.R270:
                                        step.InclinationDirection = enmMeasurementDirection.FromStart;
                                        break;
                                }
                                // Step angle values flip sign only for R180 and R270; under R90
                                // only their direction changes.
                                foreach (CStepAngle angl in step.StepAngles)
                                {
                                    switch (figure.RotationAngleFixed)
                                    {
                                        case enmRotationAngle.R90:
                                            angl.InclinationDirection = enmMeasurementDirection.Below;
                                            break;
                                        case enmRotationAngle.R180:
                                            angl.InclinationDirection = enmMeasurementDirection.Right;
                                            angl.MeasuredAngle *= -1;
                                            break;
                                        case enmRotationAngle.R270:
                                            angl.InclinationDirection = enmMeasurementDirection.FromStart;
                                            angl.MeasuredAngle *= -1;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else if (figure.BaseFigure == enmBaseFigures.Ellipse) {
                        // For ellipses the direction goes R90 to Right, R180 to FromStart, R270 to
                        // Left, applied to the figure and all its lines, steps and step angles.
                        switch (figure.RotationAngleFixed) {
                            case enmRotationAngle.R90:
                                figure.InclinationDirection = enmMeasurementDirection.Right;
                                break;
                            case enmRotationAngle.R180:
                                figure.InclinationDirection = enmMeasurementDirection.FromStart;
                                break;
                            case enmRotationAngle.R270:
                                figure.InclinationDirection = enmMeasurementDirection.Left;
                                break;
                        }
                        foreach (CLine line in figure.Lines) {
                            switch (figure.RotationAngleFixed) {
                                case enmRotationAngle.R90:
                                    line.InclinationDirection = enmMeasurementDirection.Right;
                                    break;
                                case enmRotationAngle.R180:
                                    line.InclinationDirection = enmMeasurementDirection.FromStart;
                                    break;
                                case enmRotationAngle.R270:
                                    line.InclinationDirection = enmMeasurementDirection.Left;
                                    break;
                            }
                            foreach (CStep step in line.Steps) {
                                switch (figure.RotationAngleFixed) {
                                    case enmRotationAngle.R90:
                                        step.InclinationDirection = enmMeasurementDirection.Right;
                                        break;
                                    case enmRotationAngle.R180:
                                        step.InclinationDirection = enmMeasurementDirection.FromStart;
                                        break;
                                    case enmRotationAngle.R270:
                                        step.InclinationDirection = enmMeasurementDirection.Left;
                                        break;
                                }
                                // As with slopes, measured angles flip sign for R180 and R270 but
                                // not for R90.
                                foreach (CStepAngle angl in step.StepAngles) {
                                    switch (figure.RotationAngleFixed) {
                                        case enmRotationAngle.R90:
                                            angl.InclinationDirection = enmMeasurementDirection.Right;
                                            break;
                                        case enmRotationAngle.R180:
                                            angl.InclinationDirection = enmMeasurementDirection.FromStart;
                                            angl.MeasuredAngle *= -1;
                                            break;
                                        case enmRotationAngle.R270:
                                            angl.InclinationDirection = enmMeasurementDirection.Left;
                                            angl.MeasuredAngle *= -1;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else if (figure.BaseFigure == enmBaseFigures.Taper) {
                        // For tapers only R90 is handled, setting Below everywhere without
                        // changing any angle value.
                        switch (figure.RotationAngleFixed) {
                            case enmRotationAngle.R90:
                                figure.InclinationDirection = enmMeasurementDirection.Below;
                                break;
                        }
                        foreach (CLine line in figure.Lines) {
                            switch (figure.RotationAngleFixed) {
                                case enmRotationAngle.R90:
                                    line.InclinationDirection = enmMeasurementDirection.Below;
                                    break;
                            }
                            foreach (CStep step in line.Steps) {
                                switch (figure.RotationAngleFixed) {
                                    case enmRotationAngle.R90:
                                        step.InclinationDirection = enmMeasurementDirection.Below;
                                        break;
                                }
                                foreach (CStepAngle angl in step.StepAngles) {
                                    switch (figure.RotationAngleFixed) {
                                        case enmRotationAngle.R90:
                                            angl.InclinationDirection = enmMeasurementDirection.Below;
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Figur drehen und wieder an die ursprüngliche Position verschieben
                    CPoint3D objOldLocation = figure.ObjectLocation;
                    // After rotation the vector is the old location minus the smallest line X and
                    // Y; for example an old X of 10 and a smallest rotated X of -40 give 50, the
                    // offset that brings that line position back to 10. Z is always set to 0.
                    figure.RotateFigure();
                    objOldLocation = new CPoint3D(
                        -figure.Lines.Min(p => p.LineLocation.X) + objOldLocation.X,
                        -figure.Lines.Min(p => p.LineLocation.Y) + objOldLocation.Y,
                        0);               
                    figure.TransformFigure(objOldLocation, false);
                }
            }

            // When one figure is Profile_LeftRight and the other BoreSquare_Depth, both top-level
            // figures become children as they are, even if they have sub-figures of their own.
            if (figures.Find(p => p.BaseFigure == enmBaseFigures.Profile_LeftRight)  != null &&
                figures.Find(p => p.BaseFigure == enmBaseFigures.BoreSquare_Depth) != null) {
                newFigure.ChildFigures.Add(objMeasurement.FirstFigure);
                newFigure.ChildFigures.Add(objSecondMeasurement.FirstFigure);
            }
            else {
                // Otherwise each figure contributes itself when it has no sub-figures, or its
                // sub-figures instead; in either case at least one child per measurement is added,
                // so ChildFigures is never empty afterwards.
                if (objMeasurement.FirstFigure.ChildFigures.Count == 0)
                    newFigure.ChildFigures.Add(objMeasurement.FirstFigure);
                else
                    newFigure.ChildFigures.AddRange(objMeasurement.FirstFigure.ChildFigures);
                if (objSecondMeasurement.FirstFigure.ChildFigures.Count == 0)
                    newFigure.ChildFigures.Add(objSecondMeasurement.FirstFigure);
                else
                    newFigure.ChildFigures.AddRange(this.objSecondMeasurement.FirstFigure.ChildFigures);
            }

            // The parallelism assessment is always created and chained to all child figures; its
            // direction is the first line's, so the first figure must have at least one line.
            objAssessment = new CAssessment("[%parallelism%]", enmAssessmentType.Parallelism, objMeasurement.FirstFigure.Lines.Select(p => p.MeasurementDirection).First(), Properties.Resources.img_result_parallelism);
            objAssessment.ParentFigure = newFigure;
            objAssessment.ChainedFigures.AddRange(newFigure.ChildFigures);
            lstAssessments.Add(objAssessment);
            // Squareness is only offered when the child lines mix directions: at least one line
            // whose absolute direction is Middle and at least one that is not. Unlike parallelism
            // it gets no chained figures.
            if (newFigure.ChildFigures.SelectMany(p => p.Lines).ToList().Find(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.Middle) != null &&
                newFigure.ChildFigures.SelectMany(p => p.Lines).ToList().Find(p => p.MeasurementDirection.Abs() != enmMeasurementDirection.Middle) != null)
            {
                objAssessment = new CAssessment("[%squareness%]", enmAssessmentType.Squareness, objMeasurement.FirstFigure.Lines.Select(p => p.MeasurementDirection).First(), Properties.Resources.img_result_squareness);

                objAssessment.ParentFigure = newFigure;
                lstAssessments.Add(objAssessment); ;
            }

            // Namenskonvention für mehrere Primär-Linien
            List<CLine> lstALines = new List<CLine>();
            lstALines.AddRange(objMeasurement.FirstFigure.Lines);
            lstALines.AddRange(objSecondMeasurement.FirstFigure.Lines);
            // Renaming is only considered when both figures have a Start_End or Circumference
            // line, or neither has one; a mismatch leaves RenameLine unset.
            if ((objMeasurement.FirstFigure.Lines.Find(p => p.LineType == enmLineType.Start_End || p.LineType == enmLineType.Circumference) != null &&
                objSecondMeasurement.FirstFigure.Lines.Find(p => p.LineType == enmLineType.Start_End || p.LineType == enmLineType.Circumference) != null) ||
                (objMeasurement.FirstFigure.Lines.Find(p => p.LineType == enmLineType.Start_End || p.LineType == enmLineType.Circumference) == null &&
                objSecondMeasurement.FirstFigure.Lines.Find(p => p.LineType == enmLineType.Start_End || p.LineType == enmLineType.Circumference) == null))
            {
                // With different base figures, lines are flagged only if the labels would collide.
                // Children that have a parent contribute their figure name; parentless children
                // with several lines contribute "L1", "L2", and so on by position. Two parentless
                // two-line figures give "L1","L2","L1","L2", a duplicate, so every line of both
                // figures is flagged.
                if (objMeasurement.FirstFigure.BaseFigure != objSecondMeasurement.FirstFigure.BaseFigure)
                {
                    List<string> lstNames = new List<string>();
                    foreach (CFigure fig in newFigure.ChildFigures)
                    {
                        if (fig.ParentFigure != null)
                            lstNames.Add(fig.FigureName);
                        else if (fig.Lines.Count() > 1)
                        {
                            foreach (CLine ln in fig.Lines)
                                lstNames.Add("L" + (fig.Lines.FindIndex(p => p == ln) + 1).ToString());
                        }
                    }
                    if (lstNames.Distinct().Count() != lstNames.Count())
                    {
                        foreach (CLine line in objMeasurement.FirstFigure.Lines)
                            line.RenameLine = true;
                        foreach (CLine line in objSecondMeasurement.FirstFigure.Lines)
                            line.RenameLine = true;
                    }
                }
                else {
                    // With equal base figures every line of both figures is always flagged for
                    // renaming.
                    foreach (CLine line in objMeasurement.FirstFigure.Lines)
                        line.RenameLine = true;
                    foreach (CLine line in objSecondMeasurement.FirstFigure.Lines)
                        line.RenameLine = true;
                }
            }

            // The assessments cloned from the first figure are dropped and replaced by the
            // parallelism and squareness ones built above.
            newFigure.FigureName = Translation.txt_figure_comparison;
            newFigure.Assessments.Clear();
            newFigure.Assessments.AddRange(lstAssessments);
            newFigure.AssessmentMode = enmNewMode;
            newFigure.HasAssessmentScalaPerFigure = true; // erste Figur und sek Figur haben den selben Modus, aber die Umrechnungsfaktoren können sich unterscheiden
            // The larger of the two multipliers is used; for example 1 and 2.5 give 2.5.
            newFigure.ScaleFactorMultiplicator = Math.Max(objMeasurement.FirstFigure.ScaleFactorMultiplicator, objSecondMeasurement.FirstFigure.ScaleFactorMultiplicator);

            // Auswertemethode
            mnuResult.CheckMeasurementMethodButton(newFigure.AssessmentMethod);
            mnuResult.cmdShowHideFigures.Visibility = Visibility.Collapsed;
            mnuResult.rgTest.Visibility = Visibility.Collapsed;
            mnuResult.cmdSweep.Visibility = Visibility.Collapsed;
            // If any child uses closing error correction, the end-points method is removed from
            // the available methods and its button is hidden.
            if (newFigure.ChildFigures.Where(p => p.HasClosingErrorCorrection).Count() > 0)
            {
                newFigure.AssessmentMethods.RemoveAll(p => p == enmAssessmentMethod.EndPointsLine);
                mnuResult.cmdEndPoints.Visibility = Visibility.Collapsed;
            }

            objAssessments.Measurement = objMeasurement;

            // Clones of the second figure's lines are appended to the comparison figure's lines,
            // each with the comparison figure set as its parent.
            foreach (CLine objLin in objSecondMeasurement.FirstFigure.Lines)
            {
                CLine objLin2 = (CLine)objLin.Clone();
                objLin2.SetParentFigure(newFigure);
                newFigure.Lines.Add(objLin2);

            }

            newFigure.Deselect();

            // Without connected points the first line of the first child is selected; ChildFigures
            // is non-empty here, so First() has an element.
            if (!newFigure.ConnectPoints)
                newFigure.SelectLine(newFigure.ChildFigures.First().FirstLine);

            // The measurement now holds only the comparison figure; the original figures stay
            // reachable as its children.
            objMeasurement.Figures.Clear();
            this.objMeasurement.Figures.Add(newFigure);
            objFigureView.SetFigure(newFigure);

            // Assessments are computed once for every comparison and the view is told about them.
            newFigure.CalculateAssessments();
            objFigureView.OnAssessmentChanged(newFigure);

            this.SetupMaxValueControls();
            // The double negation matches a child whose figure type is Slope, Ditch or Profile, or
            // whose base figure is BoreSquare_Surface, _Middle, _End, _Inner, _DepthDistance,
            // _Ellipse or ShaftAndBores. For such a child, closing error correction is switched on
            // and the assessments are computed a second time.
            if (newFigure.ChildFigures.Find(p => !(p.FigureType != enmFigureType.Slope && p.FigureType != enmFigureType.Ditch &&
                    p.FigureType != enmFigureType.Profile &&
                    p.BaseFigure != enmBaseFigures.BoreSquare_Surface && p.BaseFigure != enmBaseFigures.BoreSquare_Middle &&
                    p.BaseFigure != enmBaseFigures.BoreSquare_End && p.BaseFigure != enmBaseFigures.BoreSquare_Inner && p.BaseFigure != enmBaseFigures.BoreSquare_DepthDistance &&
                    p.BaseFigure != enmBaseFigures.BoreSquare_Ellipse) || p.BaseFigure == enmBaseFigures.ShaftAndBores) is CFigure) {
                if (!newFigure.ConnectPoints)
                    newFigure.SelectSubFigure(newFigure.ChildFigures.First(), true);

                // Schließfehlerkorrektur einschalten
                this.mnuResult.cmdClosingErrorCorrection.IsChecked = true;
                // Reads back the checked state just set, so the figure's flag is always true on
                // this path.
                newFigure.IsClosingErrorCorrectionOn = this.mnuResult.cmdClosingErrorCorrection.IsChecked.Value;

                objMeasurement.ToAssessment(objMeasurement.AssessmentMethod, objMeasurement.AssessmentMode);
                newFigure.CalculateAssessments();
                objFigureView.OnAssessmentChanged(newFigure); // Damit eine neue Messung geladen wird
            }

            // Runs on every path, after any second calculation, so the selection handling sees the
            // final comparison figure.
            this.OnSelectedFigureChanged(newFigure);
        }
    }
}
