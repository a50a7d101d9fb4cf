/*
 * Grades how flat a measured surface is against one of several flatness standards and picks a
 * badge image for the chosen standard. The constructor stores the figure and the standard, and
 * CalculateFlatnessStandard dispatches to the grading method for that standard. Each method takes
 * a plate size from the figure's size plus margins and the maximum error from
 * FigureHelper.GetMaxError(), then compares the error with thresholds from most to least strict.
 * DIN 876, JIS and ISO 8512 hand off to public static cores that take plain numbers, so they can
 * be used without a figure. GGG P4 63 and ASME B89.3.7 derive a base tolerance from a size table
 * or formula and double it for each looser grade. ASME also checks twist on the diagonal lines and
 * reads the global CMeasurement.AssessmentUnit to choose its units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calsaria.Mts.Measurement.Properties;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Grades one measured figure against one flatness standard and supplies the badge image for
    /// that standard. Every grading method returns a grade string, or "--" when the surface is
    /// outside the worst grade.
    /// </summary>
    public class CFlatnessStandard
    {
        /// <summary>
        /// Read by every grading method but never reassigned, so each grading call sees the
        /// figure's current sizes, margins, lines and error.
        /// </summary>
        private CFigure fig;
        /// <summary>
        /// Decides both which grading method CalculateFlatnessStandard runs and which badge image
        /// is returned.
        /// </summary>
        private enmFlatnessStandard flatnessStandard;

        /// <summary>
        /// Computed on every read from the standard chosen at construction; the same standard
        /// always gives the same resource image.
        /// </summary>
        public Image FlatnessStandardImage
        {
            get
            {
                return GetFlatnessStandardImage();
            }
        }

        // ------------------------------------------------------------------------------------------

        public CFlatnessStandard(CFigure fig, enmFlatnessStandard flatnessStandard)
        {
            this.fig = fig;
            this.flatnessStandard = flatnessStandard;
        }

        // ------------------------------------------------------------------------------------------

        private Image GetFlatnessStandardImage()
        {
            switch (this.flatnessStandard)
            {
                case enmFlatnessStandard.DIN_876:
                    return Resources.img_quality_norm_din_876_50;
                case enmFlatnessStandard.BS_817:
                    return Resources.img_quality_norm_bs_817_50;
                case enmFlatnessStandard.ISO_8512:
                    return Resources.img_quality_norm_iso_8512_50;
                case enmFlatnessStandard.JIS:
                    return Resources.img_quality_norm_jis_50;
                case enmFlatnessStandard.GGG_P4_63:
                    return Resources.img_quality_norm_gggp463c_50;

                // Standards without their own badge, such as ASME_B89_3_7, get the generic image.
                default:
                    return Resources.img_quality_norm_50;
            }
        }

        // ------------------------------------------------------------------------------------------

        public string CalculateFlatnessStandard()
        {
            // Nothing is cached, so each call recomputes the grade from the figure's current data.
            switch (this.flatnessStandard)
            {
                case enmFlatnessStandard.DIN_876:
                    return GetFlatnessForStandardDin876();
                case enmFlatnessStandard.JIS:
                    return CalculateFlatnessStandardJis();
                case enmFlatnessStandard.BS_817:
                    return CalculateFlatnessStandardBs817();
                case enmFlatnessStandard.ISO_8512:
                    return CalculateFlatnessStandardIso8512();
                case enmFlatnessStandard.ASME_B89_3_7:
                    return CalculateFlatnessStandardAsmeB8937();
                case enmFlatnessStandard.GGG_P4_63:
                    return CalculateFlatnessStandardGggP463c();


                // An empty string means no grade, which is distinct from "--" (graded but out of
                // tolerance).
                default:
                    return "";
            }
        }

        // ------------------------------------------------------------------------------------------

        private string GetFlatnessForStandardDin876()
        {
            //Get units
            UnitFormatSettings unitFormatSettings = Config.GeneralSettings.AssessmenthUnitFormat;

            // Only the longer of the object's two sides is used, converted from metres to
            // millimetres.
            double dblFigureLength = 0;

            // Equal length and width match neither branch and leave the length at 0, which sends
            // it to the figure-size fallback below.
            if(this.fig.ObjectLength > this.fig.ObjectWidth)
            {
                dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter, this.fig.ObjectLength);
            }
            if (this.fig.ObjectWidth > this.fig.ObjectLength)
            {
                dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter, this.fig.ObjectWidth);
            }

            // Object sizes under 10 mm are treated as unset. The figure length plus left and right
            // margins, floored to whole millimetres, is used instead.
            if (dblFigureLength == 0 || dblFigureLength < 10)
            {
                // Example: a figure length of 0.8 m with 0.0125 m margins on each side gives 825
                // mm.
                dblFigureLength = Math.Floor(LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter, 
                                                                            this.fig.FigureSize.Length + 
                                                                            this.fig.Margin.Left + 
                                                                            this.fig.Margin.Right));
            }

            // Rounded to the same trailing digits shown to the user, so the grade agrees with the
            // displayed error.
            double dblFlatnessError = Math.Round(LengthUnitExtensionMethods.FromMeters(LengthUnit.Micrometer, 
                                                                                    this.fig.FigureHelper.GetMaxError()), 
                                                                                    unitFormatSettings.TrailingDigits);

            // The length in millimetres and the error in micrometres feed the static core, which
            // needs no figure.
            return CalculateFlatnessStandardDin876(dblFigureLength, dblFlatnessError);
        }

        // ------------------------------------------------------------------------------------------

        public static string CalculateFlatnessStandardDin876(double figureLength, double maxErrors)
        {
            // Each limit is a base value scaled by (1 + L/1000) and rounded up to a whole
            // micrometre. For L = 630 mm the factor is 1.63, giving 00 ≤ 4, 0 ≤ 7, 1 ≤ 17 and 2 ≤
            // 33.
            double qualityGrade00 = Math.Ceiling(2 * (1.0 + figureLength / 1000.0));
            double qualityGrade0 = Math.Ceiling(4 * (1.0 + figureLength / 1000.0));
            double qualityGrade1 = Math.Ceiling(10 * (1.0 + figureLength / 1000.0));
            double qualityGrade2 = Math.Ceiling(20 * (1.0 + figureLength / 1000.0));

            // Grades are tried from strictest to loosest with inclusive comparisons, so the first
            // limit the error meets wins. For L = 1000 mm the limits are 4, 8, 20 and 40, and an
            // error of exactly 8 grades as "0".
            if (maxErrors <= qualityGrade00)
                return "00";

            if (maxErrors <= qualityGrade0)
                return "0";

            if (maxErrors <= qualityGrade1)
                return "1";

            if (maxErrors <= qualityGrade2)
                return "2";

            return "--";
        }

        // ------------------------------------------------------------------------------------------

        private string CalculateFlatnessStandardJis()
        {
            // JIS uses the figure size plus the margins on both axes; the object size is not
            // consulted.
            double dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter,
                                        this.fig.FigureSize.Length + this.fig.Margin.Left + this.fig.Margin.Right);

            double dblFigureWidth = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter,
                                        this.fig.FigureSize.Width + this.fig.Margin.Front + this.fig.Margin.Back);

            // The grade depends only on the plate diagonal in millimetres. A 1000 by 500 mm plate
            // gives about 1118 mm.
            double dblFigureHypotenuse = Math.Sqrt(Math.Pow(dblFigureLength, 2) + Math.Pow(dblFigureWidth, 2));

            // The error is converted to micrometres without rounding, unlike the DIN 876 path.
            double dblFlatnessError = LengthUnitExtensionMethods.FromMeters(LengthUnit.Micrometer, this.fig.FigureHelper.GetMaxError());

            return CalculateFlatnessStandardJISFromDiagonal(dblFigureHypotenuse, dblFlatnessError);
        }

        // ------------------------------------------------------------------------------------------

        public static string CalculateFlatnessStandardJISFromDiagonal(double diagonal, double maxErrors)
        {
            // The diagonal is raised to the next multiple of 100 mm before the limits are
            // computed. With 1118 mm this gives 1200, so grade 0 ≤ 6 (6.1 rounded to the nearest
            // half), grade 1 ≤ 13 and grade 2 ≤ 25.
            diagonal = RoundToNearestHundredAbove(diagonal);
            double qualityGrade0 = RoundToNearestHalf((diagonal * .003) + 2.5);
            double qualityGrade1 = Math.Ceiling((diagonal * .006) + 5);
            double qualityGrade2 = Math.Ceiling((diagonal * .012) + 10);

            // Checked from grade 0 upward; an error above the grade 2 limit yields "--".
            if (maxErrors <= qualityGrade0)
                return "0";

            if (maxErrors <= qualityGrade1)
                return "1";

            if (maxErrors <= qualityGrade2)
                return "2";

            return "--";
        }

        // ------------------------------------------------------------------------------------------

        private string CalculateFlatnessStandardBs817()
        {

            // The entries must stay in ascending length order, because the first entry at least as
            // long as the figure decides the grade.
            List<SLengthAndError> lstLengthAndError = new List<SLengthAndError>();
            lstLengthAndError.Add(new SLengthAndError(180, 3));
            lstLengthAndError.Add(new SLengthAndError(250, 3.5));
            lstLengthAndError.Add(new SLengthAndError(400, 4));
            lstLengthAndError.Add(new SLengthAndError(630, 4.5));
            lstLengthAndError.Add(new SLengthAndError(1000, 5.5));
            lstLengthAndError.Add(new SLengthAndError(1600, 7.5));
            lstLengthAndError.Add(new SLengthAndError(2000, 8.5));
            lstLengthAndError.Add(new SLengthAndError(2500, 10));

            // Only the length plus the left and right margins counts for BS 817; the width plays
            // no part.
            double dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter, 
                                            this.fig.FigureSize.Length + this.fig.Margin.Left + this.fig.Margin.Right);

            // The error is in micrometres, the same unit as the Error column of the table.
            double dblFlatnessError = LengthUnitExtensionMethods.FromMeters(LengthUnit.Micrometer, this.fig.FigureHelper.GetMaxError());

            // The first row long enough for the figure decides the grade. A 700 mm figure uses the
            // 1000 mm row (5.5), so Grade 0 ≤ 5.5, Grade 1 ≤ 11, Grade 2 ≤ 22 and Grade 3 ≤ 44.
            foreach (SLengthAndError laEntry in lstLengthAndError)
            {
                // When the error exceeds 8x the matching entry, the plate is out of tolerance;
                // longer entries with larger errors are not consulted.
                if (dblFigureLength <= laEntry.Length)
                {
                    if (dblFlatnessError <= laEntry.Error)
                        return "Grade 0";

                    if (dblFlatnessError <= (2 * laEntry.Error))
                        return "Grade 1";

                    if (dblFlatnessError <= (4 * laEntry.Error))
                        return "Grade 2";

                    if (dblFlatnessError <= (8 * laEntry.Error))
                        return "Grade 3";

                    return "--";
                }
            }

            // Also returned for figures longer than 2500 mm, since no entry matches them.
            return "--";
        }

        // ------------------------------------------------------------------------------------------

        private string CalculateFlatnessStandardGggP463c()
        {
            // AA uses the base tolerance, A allows twice that and B four times. A base of 100
            // gives the limits 100, 200 and 400.
            double dblQuality00 = CalculateFlatnessStandardGggP463cQuality00();
            double dblQuality0 = dblQuality00 * 2;
            double dblQuality1 = dblQuality00 * 4;

            // The error is taken in thousandths of an inch and multiplied by 1,000,000 before it
            // is compared with the tolerance values.
            double dblFlatnessError = LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, 
                                            this.fig.FigureHelper.GetMaxError()) * 1000000;

            // Unlike ASME, GGG P4 63 applies no twist check, so a passing error alone decides the
            // grade.
            if (dblFlatnessError <= dblQuality00)
                return "AA";

            if (dblFlatnessError <= dblQuality0)
                return "A";

            if (dblFlatnessError <= dblQuality1)
                return "B";

            return "--";
        }

        // ------------------------------------------------------------------------------------------

        private string CalculateFlatnessStandardAsmeB8937()
        {
            // The base tolerance's unit follows CMeasurement.AssessmentUnit, and the error below
            // is scaled to match it.
            double dblQuality00 = CalculateFlatnessStandardAsmeB8937Quality00();
            double dblQuality0 = dblQuality00 * 2;
            double dblQuality1 = dblQuality00 * 4;

            // Any AssessmentUnit that is not one of the two inch units takes the metric branch.
            double dblFlatnessError = 0;

            // The error scaling has to match the unit branch chosen in
            // CalculateFlatnessStandardAsmeB8937Quality00; otherwise the comparison mixes units.
            if (CMeasurement.AssessmentUnit == LengthUnit.ThousandthOfAnInch || 
                CMeasurement.AssessmentUnit == LengthUnit.MillionthOfAnInch)
            {
                dblFlatnessError = LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, this.fig.FigureHelper.GetMaxError()) * 1000000;
            }
            else
            {
                // In metric units the error in metres times 1e6 gives micrometres.
                dblFlatnessError = this.fig.FigureHelper.GetMaxError() * 1000000;

            }

            CTrace.TraceInformation("Max Error is = " + dblFlatnessError);

            // The blocks are not exclusive. If the error is within AA but the twist check fails,
            // the A block is tried next with twice the tolerance, and so a larger twist allowance.
            // With a base of 50 and a corner spread of 20, AA fails (20 > 12.5) and A passes (20 ≤
            // 25), so the result is "A" when the error is at most 100.
            if (dblFlatnessError <= dblQuality00)
            {
                CTrace.TraceInformation("Overall flatness: " + dblQuality00);

                CTrace.TraceInformation("AA");

                //check twist tolerance
                if (CheckTwistTolerance(dblQuality00))
                    return "AA";
            }

            if (dblFlatnessError <= dblQuality0)
            {
                CTrace.TraceInformation("Overall flatness: " + dblQuality0);

                CTrace.TraceInformation("A");

                //check twist tolerance
                if (CheckTwistTolerance(dblQuality0))
                    return "A";
            }

            // A grade is returned only when both the error and the twist pass at the same
            // tolerance; otherwise the result is "--".
            if (dblFlatnessError <= dblQuality1)
            {
                CTrace.TraceInformation("Overall flatness: " + dblQuality1);

                CTrace.TraceInformation("B");

                //check twist tolerance
                if (CheckTwistTolerance(dblQuality1))
                    return "B";
            }

            return "--";
        }

        // ------------------------------------------------------------------------------------------

        private bool CheckTwistTolerance(double dblFlatnessTolerance)
        {
            CTrace.TraceInformation("Check twist tolerance!");

            //Get all diagonal measuring lines
            List<CLine> diagonalMeasuringLines = this.fig.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosDiagonal);

            // First() and Last() throw when the figure has no diagonal lines, so the figure must
            // contain at least one.
            CLine firstLine = diagonalMeasuringLines.First();
            // With one diagonal line, firstLine and lastLine are the same line, so its two end
            // heights are each counted twice.
            CLine lastLine = diagonalMeasuringLines.Last();

            // The corners are the start of the first step and the end of the last step of each
            // chosen line, four values in all.
            List<double> lstHeightInValues = new List<double>();

            // Heights are scaled exactly like the maximum error, so the spread can be compared
            // with the tolerance.
            if (CMeasurement.AssessmentUnit == LengthUnit.ThousandthOfAnInch || CMeasurement.AssessmentUnit == LengthUnit.MillionthOfAnInch)
            {
                lstHeightInValues.Add(LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, firstLine.FirstStep.Point1.Height.Z) * 1000000);
                lstHeightInValues.Add(LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, firstLine.LastStep.Point2.Height.Z) * 1000000);
                lstHeightInValues.Add(LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, lastLine.FirstStep.Point1.Height.Z) * 1000000);
                lstHeightInValues.Add(LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, lastLine.LastStep.Point2.Height.Z) * 1000000);
            }
            else
            {
                lstHeightInValues.Add(firstLine.FirstStep.Point1.Height.Z * 1000000);
                lstHeightInValues.Add(firstLine.LastStep.Point2.Height.Z * 1000000);
                lstHeightInValues.Add(lastLine.FirstStep.Point1.Height.Z * 1000000);
                lstHeightInValues.Add(lastLine.LastStep.Point2.Height.Z * 1000000);
            }

            // The check looks only at the spread between the highest and lowest corner, not at the
            // absolute heights.
            double dblMinHeight = lstHeightInValues.Min();
            double dblMaxHeight = lstHeightInValues.Max();

            // The comparison is strict, so a spread of exactly 25% passes. With a tolerance of
            // 100, a spread of 25 passes and 25.1 fails.
            if ((dblMaxHeight - dblMinHeight) > (0.25 * dblFlatnessTolerance))
            {
                CTrace.TraceInformation("MaxHeight - MinHeight = " + (dblMaxHeight - dblMinHeight));
                CTrace.TraceInformation("Difference between highest and lowest corner point height is larger than 25% of the flatness tolerance!");
                return false;
            }
            else
            {
                CTrace.TraceInformation("MaxHeight - MinHeight = " + (dblMaxHeight - dblMinHeight));
                CTrace.TraceInformation("Tolerance check successful");
                return true;
            }
        }

        // ------------------------------------------------------------------------------------------

        private string CalculateFlatnessStandardIso8512()
        {
            // ISO 8512 uses the object size plus the margins, whereas JIS uses the figure size
            // plus the margins.
            double dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter, 
                                        this.fig.ObjectSize.Length + this.fig.Margin.Left + this.fig.Margin.Right);

            double dblFigureWidth = LengthUnitExtensionMethods.FromMeters(LengthUnit.Millimeter, 
                                        this.fig.ObjectSize.Width + this.fig.Margin.Front + this.fig.Margin.Back);

            double dblFigureHypotenuse = Math.Sqrt(Math.Pow(dblFigureLength, 2) + Math.Pow(dblFigureWidth, 2));

            // The error is in micrometres and is not rounded.
            double dblFlatnessError = LengthUnitExtensionMethods.FromMeters(LengthUnit.Micrometer, this.fig.FigureHelper.GetMaxError());

            return CalculateFlatnessStandardIso8512FromDiagonal(dblFigureHypotenuse, dblFlatnessError);
        }

        // ------------------------------------------------------------------------------------------

        public static string CalculateFlatnessStandardIso8512FromDiagonal(double diagonal, double maxErrors)
        {
            // The limits match JIS for grades 0 to 2, and ISO adds grade 3. For a rounded diagonal
            // of 1200 mm the limits are 6, 13, 25 and ceil(28.8 + 20) = 49.
            diagonal = RoundToNearestHundredAbove(diagonal);
            double qualityGrade0 = RoundToNearestHalf((diagonal * .003) + 2.5);
            double qualityGrade1 = Math.Ceiling((diagonal * .006) + 5);
            double qualityGrade2 = Math.Ceiling((diagonal * .012) + 10);
            double qualityGrade3 = Math.Ceiling((diagonal * .024) + 20);

            if (maxErrors <= qualityGrade0)
                return "0";

            if (maxErrors <= qualityGrade1)
                return "1";

            if (maxErrors <= qualityGrade2)
                return "2";

            if (maxErrors <= qualityGrade3)
                return "3";

            return "--";
        }

        // ------------------------------------------------------------------------------------------

        public static double RoundToNearestHundredAbove(double number)
        {
            // Rounds up to a multiple of 100. 1118.03 becomes 1200, 1200 stays 1200 and 0 stays 0.
            return Math.Ceiling(number / 100) * 100;
        }

        // ------------------------------------------------------------------------------------------

        public static double RoundToNearestHalf(double number)
        {
            // Math.Round without a mode sends midpoints to the even integer. 6.1 gives 6.0, 6.3
            // gives 6.5, and 6.25 (12.5 doubled) gives 6.0, not 6.5.
            return Math.Round(number * 2) / 2;
        }

        // ------------------------------------------------------------------------------------------

        private double CalculateFlatnessStandardGggP463cQuality00()
        {
            // Both sizes include the margins and are converted with ThousandthOfAnInch before they
            // are matched against the table values below.
            double dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, 
                                        this.fig.FigureSize.Length + this.fig.Margin.Left + this.fig.Margin.Right);

            double dblFigureWidth = LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, 
                                        this.fig.FigureSize.Width + this.fig.Margin.Front + this.fig.Margin.Back);

            // Swapping keeps the table lookups independent of plate orientation.
            if (dblFigureLength < dblFigureWidth)
            {
                double tmp = dblFigureWidth;
                dblFigureWidth = dblFigureLength;
                dblFigureLength = tmp;
            }

            // A class matches within ±0.5 of its nominal value. When a width class matches but no
            // length in it does, the formula is used.
            if (Width(dblFigureWidth, 12))
            {
                if (Length(dblFigureLength, 12))
                    return 50;
                if (Length(dblFigureLength, 18))
                    return 50;

            }
            else if (Width(dblFigureWidth, 18))
            {
                if (Length(dblFigureLength, 18))
                    return 50;
                if (Length(dblFigureLength, 24))
                    return 75;
            }
            else if (Width(dblFigureWidth, 24))
            {
                if (Length(dblFigureLength, 24))
                    return 75;
                if (Length(dblFigureLength, 36))
                    return 100;
                if (Length(dblFigureLength, 48))
                    return 150;

            }
            else if (Width(dblFigureWidth, 36))
            {
                if (Length(dblFigureLength, 36))
                    return 150;
                if (Length(dblFigureLength, 48))
                    return 200;
                if (Length(dblFigureLength, 60))
                    return 250;
                if (Length(dblFigureLength, 72))
                    return 300;

            }
            else if (Width(dblFigureWidth, 48))
            {
                if (Length(dblFigureLength, 48))
                    return 200;
                if (Length(dblFigureLength, 60))
                    return 300;
                if (Length(dblFigureLength, 72))
                    return 350;
                if (Length(dblFigureLength, 96))
                    return 500;
                if (Length(dblFigureLength, 120))
                    return 700;

            }
            else if (Width(dblFigureWidth, 60))
            {
                if (Length(dblFigureLength, 120))
                    return 750;

            }
            else if (Width(dblFigureWidth, 72))
            {
                if (Length(dblFigureLength, 96))
                    return 600;
                if (Length(dblFigureLength, 144))
                    return 1100;
            }

            // 40 + (L² + W²)/25, rounded to the nearest multiple of 25 with halves going up. For
            // 30 by 20 that gives 92, which rounds to 100.
            double dblQuality00ValueCalculated = 40 + ((Math.Pow(dblFigureLength, 2) + Math.Pow(dblFigureWidth, 2)) / 25);
            // Rounds to the nearest multiple of 25 with midpoints going up. 62.5 gives 2.5, which
            // rounds to 3, for 75.
            dblQuality00ValueCalculated = 25 * Math.Round(dblQuality00ValueCalculated / 25, 0, MidpointRounding.AwayFromZero);

            return dblQuality00ValueCalculated;
        }

        // ------------------------------------------------------------------------------------------

        private double CalculateFlatnessStandardAsmeB8937Quality00()
        {
            // These converted sizes are kept only when the metric branch below does not replace
            // them.
            double dblFigureLength = LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, 
                                        this.fig.FigureSize.Length + this.fig.Margin.Left + this.fig.Margin.Right);

            double dblFigureWidth = LengthUnitExtensionMethods.FromMeters(LengthUnit.ThousandthOfAnInch, 
                                        this.fig.FigureSize.Width + this.fig.Margin.Front + this.fig.Margin.Back);

            // Stays 0 only until one of the two branches overwrites it, so table hits return early
            // and every other path returns the formula value.
            double dblQuality00ValueCalculated = 0;

            // In metric assessment the converted values are replaced by the raw sizes in metres.
            // The table below is keyed in metres.
            if (CMeasurement.AssessmentUnit == LengthUnit.Millimeter || CMeasurement.AssessmentUnit == LengthUnit.ThousandthOfAMillimeter)
            {
                dblFigureLength = this.fig.FigureSize.Length + this.fig.Margin.Left + this.fig.Margin.Right; 
                dblFigureWidth = this.fig.FigureSize.Width + this.fig.Margin.Front + this.fig.Margin.Back;
            }

            // The longer side is always treated as the length, so an 18 by 24 plate and a 24 by 18
            // plate land in the same table cell.
            if (dblFigureLength < dblFigureWidth)
            {
                double tmp = dblFigureWidth;
                dblFigureWidth = dblFigureLength;
                dblFigureLength = tmp;
            }

            // A unit that is neither inch unit takes the metric table, even when the converted
            // inch values above were not replaced.
            if (CMeasurement.AssessmentUnit == LengthUnit.ThousandthOfAnInch || CMeasurement.AssessmentUnit == LengthUnit.MillionthOfAnInch)
            {
                CTrace.TraceInformation("Flatness tolerance calculated in microinch!");

                // The windows here are ±5% of the nominal, both ends excluded. For 24 this is 22.8
                // to 25.2. The windows for 12 to 72 do not overlap, so at most one width class
                // matches.
                if (WidthWithTolerance(dblFigureWidth, 12))
                {
                    if (LengthWithTolerance(dblFigureLength, 12))
                        return 50;
                    if (LengthWithTolerance(dblFigureLength, 18))
                        return 50;
                    
                }
                else if (WidthWithTolerance(dblFigureWidth, 18))
                {
                    if (LengthWithTolerance(dblFigureLength, 18))
                        return 50;
                    if (LengthWithTolerance(dblFigureLength, 24))
                        return 80;
                }
                else if (WidthWithTolerance(dblFigureWidth, 24))
                {
                    if (LengthWithTolerance(dblFigureLength, 24))
                        return 80;
                    if (LengthWithTolerance(dblFigureLength, 36))
                        return 100;
                    if (LengthWithTolerance(dblFigureLength, 48))
                        return 150;

                }
                else if (WidthWithTolerance(dblFigureWidth, 30))
                {
                    if (LengthWithTolerance(dblFigureLength, 48))
                        return 180;

                }
                else if (WidthWithTolerance(dblFigureWidth, 36))
                {
                    if (LengthWithTolerance(dblFigureLength, 36))
                        return 150;
                    if (LengthWithTolerance(dblFigureLength, 48))
                        return 200;
                    if (LengthWithTolerance(dblFigureLength, 60))
                        return 250;
                    if (LengthWithTolerance(dblFigureLength, 72))
                        return 300;

                }
                else if (WidthWithTolerance(dblFigureWidth, 48))
                {
                    if (LengthWithTolerance(dblFigureLength, 48))
                        return 200;
                    if (LengthWithTolerance(dblFigureLength, 60))
                        return 300;
                    if (LengthWithTolerance(dblFigureLength, 72))
                        return 350;
                    if (LengthWithTolerance(dblFigureLength, 96))
                        return 500;
                    if (LengthWithTolerance(dblFigureLength, 120))
                        return 700;

                }
                else if (WidthWithTolerance(dblFigureWidth, 60))
                {
                    if (LengthWithTolerance(dblFigureLength, 120))
                        return 750;

                }
                else if (WidthWithTolerance(dblFigureWidth, 72))
                {
                    if (LengthWithTolerance(dblFigureLength, 96))
                        return 600;
                    if (LengthWithTolerance(dblFigureLength, 144))
                        return 1100;
                }

                // Same formula and rounding to 25 as the GGG P4 63 fallback.
                dblQuality00ValueCalculated = 40 + ((Math.Pow(dblFigureLength, 2) + Math.Pow(dblFigureWidth, 2)) / 25);

                dblQuality00ValueCalculated = 25 * Math.Round(dblQuality00ValueCalculated / 25, 0, MidpointRounding.AwayFromZero);

            }
            else
            {
                CTrace.TraceInformation("Flatness tolerance calculated in micrometer!");

                // The metric table is keyed in metres, with the same ±5% windows. For a width of
                // 1.2 the window is 1.14 to 1.26, so a 1.19 by 2.4 m plate returns 13.
                if (WidthWithTolerance(dblFigureWidth, 0.3))
                {
                    if (LengthWithTolerance(dblFigureLength, 0.3))
                        return 1.3;
                    if (LengthWithTolerance(dblFigureLength, 0.45))
                        return 1.3;

                }
                else if (WidthWithTolerance(dblFigureWidth, 0.45))
                {
                    if (LengthWithTolerance(dblFigureLength, 0.45))
                        return 1.3;
                    if (LengthWithTolerance(dblFigureLength, 0.6))
                        return 2;

                }
                else if (WidthWithTolerance(dblFigureWidth, 0.6))
                {
                    if (LengthWithTolerance(dblFigureLength, 0.6))
                        return 2;
                    if (LengthWithTolerance(dblFigureLength, 0.9))
                        return 2.5;
                    if (LengthWithTolerance(dblFigureLength, 1.2))
                        return 4;

                }
                else if (WidthWithTolerance(dblFigureWidth, 0.75))
                {
                    if (LengthWithTolerance(dblFigureLength, 1.2))
                        return 4.5;

                }
                else if (WidthWithTolerance(dblFigureWidth, 0.9))
                {
                    if (LengthWithTolerance(dblFigureLength, 0.9))
                        return 4;
                    if (LengthWithTolerance(dblFigureLength, 1.2))
                        return 5;
                    if (LengthWithTolerance(dblFigureLength, 1.5))
                        return 6.5;
                    if (LengthWithTolerance(dblFigureLength, 1.8))
                        return 7.5;

                }
                else if (WidthWithTolerance(dblFigureWidth, 1.2))
                {
                    if (LengthWithTolerance(dblFigureLength, 1.2))
                        return 5;
                    if (LengthWithTolerance(dblFigureLength, 1.5))
                        return 7.5;
                    if (LengthWithTolerance(dblFigureLength, 1.8))
                        return 9;
                    if (LengthWithTolerance(dblFigureLength, 2.4))
                        return 13;
                    if (LengthWithTolerance(dblFigureLength, 3))
                        return 18;

                }
                else if (WidthWithTolerance(dblFigureWidth, 1.5))
                {
                    if (LengthWithTolerance(dblFigureLength, 3))
                        return 19;

                }
                else if (WidthWithTolerance(dblFigureWidth, 1.8))
                {
                    if (LengthWithTolerance(dblFigureLength, 2.4))
                        return 15;
                    if (LengthWithTolerance(dblFigureLength, 3.6))
                        return 28;
                }

                // Metric fallback: 1 + 1.6·(L² + W²), with L and W in metres, rounded to the
                // nearest 0.5 with halves going up. For 2 by 1 m that gives 9.
                dblQuality00ValueCalculated = 1 + (1.6 * (Math.Pow(dblFigureLength, 2) + Math.Pow(dblFigureWidth, 2)));

                // Rounds to the nearest 0.5 with midpoints going up. 9.3 gives 18.6 half-steps,
                // which round to 19, for 9.5.
                dblQuality00ValueCalculated = .5 * Math.Round(dblQuality00ValueCalculated / .5, 0, MidpointRounding.AwayFromZero);
            }

            return dblQuality00ValueCalculated;
        }

        #region Helpers

        // ------------------------------------------------------------------------------------------

        private bool Width(double dblWidth, double dblX)
        {
            // Both bounds are exclusive, so a width of exactly 12.5 matches neither 12 nor 13.
            return dblWidth > (dblX - .5) && dblWidth < (dblX + .5);
        }

        // ------------------------------------------------------------------------------------------

        private bool Length(double dblLength, double dblX)
        {
            // Same ±0.5 window as Width. The two are kept separate only so the call sites read as
            // width and length.
            return dblLength > (dblX - .5) && dblLength < (dblX + .5);
        }

        // ------------------------------------------------------------------------------------------

        private bool WidthWithTolerance(double dblWidth, double dblX)
        {
            // The window is proportional, so large nominals get wider windows. It is 0.855 to
            // 0.945 around 0.9, and 68.4 to 75.6 around 72.
            return dblWidth > (0.95 * dblX) && dblWidth < (1.05 * dblX);
        }

        // ------------------------------------------------------------------------------------------

        private bool LengthWithTolerance(double dblLength, double dblX)
        {
            // The same ±5% exclusive window as WidthWithTolerance, applied to the longer side.
            return dblLength > (0.95 * dblX) && dblLength < (1.05 * dblX);
        }

        #endregion
    }

    //--------------------------------------------------------------------------------------------

    internal struct SLengthAndError
    {
        /// <summary>
        /// Holds one BS 817 table row: a length limit compared with millimetres and a Grade 0 error
        /// limit compared with micrometres. The values are set only by the constructor.
        /// </summary>
        private double dblLength;
        private double dblError;

        public double Length
        {
            get { return this.dblLength; }
        }

        public double Error
        {
            get { return this.dblError; }
        }

        public SLengthAndError(double dblLength, double dblError)
        {
            this.dblLength = dblLength;
            this.dblError = dblError;
        }
    }
}
