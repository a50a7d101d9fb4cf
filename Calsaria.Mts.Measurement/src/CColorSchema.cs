/*
 * Builds a color scale for drawing measurement steps as colored bars. The constructor picks one of
 * three fixed eight-color palettes and wraps each color in a CColorSchemaColor with a 1-based
 * order. It then splits the range from 0 to the maximum height into equal bands, one per color.
 * GetStepColorBrush later reads a step's start and end heights and samples them at evenly spaced
 * points. It looks up each sample's band color and returns a LinearGradientBrush that blends those
 * colors along the step. The ColorBlend positions are fixed once in the constructor, while its
 * colors are overwritten on each brush request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Calsaria.Mts.Measurement
{
    public class CColorSchema
    {
        #region Eigenschaften
        /// <summary>
        /// Liefert die Farben des Schemas
        /// </summary>
        public List<Color> Colors { get { return lstColors; } }
        /// <summary>
        /// Liefert die operativen Farbwert-Schema-Elemente des Schemas
        /// </summary>
        public List<CColorSchemaColor> ColorSchemaColors { get { return lstColorSchemaColors; } }
        #endregion
        #region Felder
        // Member varibalen
        private enmColorSchemaType colorSchemaType;
        private double dblMinHeight;
        /// <summary>
        /// Only the upper bound feeds the band layout: InitColorSchemaHeights divides it by the
        /// color count, and the constructor overwrites this default.
        /// </summary>
        private double dblMaxHeight = double.MaxValue;
        // Farbwertsschemata
        private List<Color> lstSchemaColor1 = new List<Color>() {
                                                    Color.DarkBlue,
                                                    Color.DarkRed,
                                                    Color.Violet,
                                                    Color.Blue,
                                                    Color.Red,
                                                    Color.Purple,
                                                    Color.DarkOrange,
                                                    Color.White
                                                };
        /// <summary>
        /// Each of the three palettes has eight entries, so every schema yields eight bands and
        /// eight gradient stops.
        /// </summary>
        private List<Color> lstSchemaColor2 = new List<Color>()
        {
            Color.Red,
            Color.Purple,Color.
            Violet,Color.Blue,
            Color.LightBlue,Color.Cyan,Color.Green,Color.Yellow
        };
        private List<Color> lstSchemaBlackAndWhite = new List<Color>()
        {
            Color.Black,Color.DimGray, Color.Gray,Color.DarkGray, Color.Silver,Color.LightGray,Color.Gainsboro,Color.WhiteSmoke,
        };
        /// <summary>
        /// Liste mit den operativen Farbwertschemaelementen
        /// </summary>
        private List<CColorSchemaColor> lstColorSchemaColors = new List<CColorSchemaColor>();
        /// <summary>
        /// Receives the selected palette list itself rather than a copy, so Colors hands out that
        /// same list.
        /// </summary>
        private List<Color> lstColors = new List<Color>();
        /// <summary>
        /// Shared by all brushes this instance creates: Positions are set once at construction, and
        /// Colors are replaced on every GetStepColorBrush call.
        /// </summary>
        private ColorBlend colorBlend = new ColorBlend();
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Konstruktor für Farbwertschemamanager
        /// </summary>
        /// <param name="colorSchemaType">Farbwertschematyp</param>
        /// <param name="dblMinHeight">min. Flächenhöhe</param>
        /// <param name="dblMaxHeight">max. Flächenhöhe</param>
        public CColorSchema(enmColorSchemaType colorSchemaType, double dblMinHeight, double dblMaxHeight)
        {
            this.colorSchemaType = colorSchemaType;
            this.dblMinHeight = dblMinHeight;
            this.dblMaxHeight = dblMaxHeight;
            // Must run before InitColorSchemaHeights, which assigns heights to the elements this
            // call creates; in reverse order the list would still be empty.
            InitColorSchemaColors();
            InitColorSchemaHeights();
        }
        #endregion

        #region Methoden   

        /// <summary>
        /// Initialisiert die Farbschemata und -elemente
        /// </summary>
        private void InitColorSchemaColors()
        {
            // Farbe zuweisen
            switch (colorSchemaType)
            {
                // Any type not listed here falls back to the first color schema.
                case enmColorSchemaType.BlackAndWhite:
                    lstColors = lstSchemaBlackAndWhite;
                    break;
                case enmColorSchemaType.ColorSchema1:
                    lstColors = lstSchemaColor1;
                    break;
                case enmColorSchemaType.ColorSchema2:
                    lstColors = lstSchemaColor2;
                    break;
                default:
                    lstColors = lstSchemaColor1;
                    break;
            }
            // Orders start at 1 and match the palette index plus one; InitColorSchemaHeights looks
            // elements up by this number.
            for (byte bytColorOrder = 1; bytColorOrder <= lstColors.Count; bytColorOrder++)
                lstColorSchemaColors.Add(new CColorSchemaColor(bytColorOrder, lstColors[bytColorOrder-1]));
            // ColorBlend zur Darstellung neu Position im LinearGradientBrush
            float[] fltPosition = new float[lstColors.Count];
            for (int i = 0; i < fltPosition.Length; i++)
            {
                // Spreads the stops evenly from 0 to 1; with eight colors the positions are 0,
                // 1/7, 2/7 … 1.
                fltPosition[i] = (float)i / (float)(fltPosition.Length - 1);
            }
            colorBlend.Positions = fltPosition;
        }

        /// <summary>
        /// Initialisiert anhand von fixen Werten die Höhenangaben des Schemas
        /// </summary>
        private void InitColorSchemaHeights()
        {
            // Example: a maximum of 80 and eight colors give a block of 10, so order 1 covers
            // 0–10, order 2 covers 10–20, and order 8 covers 70–80.
            double dblBlockHeight = dblMaxHeight / (double)lstColorSchemaColors.Count;
            double dblRunningStartHeight = 0d; double dblRunningBlockHeight = dblBlockHeight;
            // je Farbwert
            for (int i = 1; i <= lstColorSchemaColors.Count; i++)
            {
                // Looks each element up by its order, not by list position, so bands are laid out
                // in color order.
                CColorSchemaColor objFoundColorSchemaColor = lstColorSchemaColors.FirstOrDefault(sc => sc.ColorOrder == i);
                if (objFoundColorSchemaColor != null)
                {
                    objFoundColorSchemaColor.StartHeight = dblRunningStartHeight;
                    objFoundColorSchemaColor.EndHeight = dblRunningBlockHeight;
                }
                // Both bounds advance even when no element was found, so later orders keep their
                // own band.
                dblRunningStartHeight += dblBlockHeight; dblRunningBlockHeight += dblBlockHeight;
            }
        }
        #endregion

        #region Schritte

        /// <summary>
        /// Liefert Farbwertepinsel für die Darstellung des Balkenkörpers
        /// </summary>
        /// <param name="stp">Schritt</param>
        public LinearGradientBrush GetStepColorBrush(CStep stp, PointF pt1, PointF pt2, float fltPenWidth)
        {
            // Höhen und Segmenthöhen bestimmen
            double dblStepStartHeight =
                ((stp.InclinationDirection.IsX()) ? stp.Point1.Height.X :
                ((stp.InclinationDirection.IsY()) ? stp.Point1.Height.Y :
                stp.Point1.Height.Z));
            // The height axis comes from the step's inclination direction: X, then Y, otherwise Z,
            // read the same way for both points.
            double dblStepEndHeight =
                ((stp.InclinationDirection.IsX()) ? stp.Point2.Height.X :
                ((stp.InclinationDirection.IsY()) ? stp.Point2.Height.Y :
                stp.Point2.Height.Z));
            // Splits the step into one interval fewer than there are colors, so the samples line
            // up with the blend positions from 0 to 1. Example: heights 0 to 70 with eight colors
            // step by 10.
            double dblStepSegmentHeightDifference = (dblStepEndHeight - dblStepStartHeight) / (lstColorSchemaColors.Count - 1);
            double dblRunningStepSegmentHeight = dblStepStartHeight;
            // Brush-Koordinaten
            Color[] objStepColors = new Color[lstColorSchemaColors.Count];
            // Placeholder brush between the two points; it is returned as is for PosZ and for PosY
            // on planes other than XY and YZ.
            LinearGradientBrush brStepBrush = new LinearGradientBrush(pt1, pt2, Color.Black, Color.Black);
            // Abs() lets negative measurement directions share the brush layout of their positive
            // counterparts.
            switch (stp.MeasurementDirection.Abs())
            {
                case enmMeasurementDirection.PosX:
                    // The bar is one pen width high. A first step starts half a pen width further
                    // left, and a first or last step is half a pen width wider, so the gradient
                    // also covers the pen's end caps.
                    brStepBrush = new LinearGradientBrush(
                        new RectangleF(
                            pt1.X - ((stp.IsFirstLineStep) ? (fltPenWidth / 2f) : 0f),
                            pt1.Y,
                            pt2.X - pt1.X + ((stp.IsFirstLineStep || stp.IsLastLineStep) ? (fltPenWidth / 2f) : 0f),
                            fltPenWidth
                        ),
                        Color.White, Color.White, LinearGradientMode.Horizontal);
                    break;
                case enmMeasurementDirection.PosY:
                    // For a Y measurement the gradient runs vertically in the XY plane and
                    // horizontally in the YZ plane.
                    switch (stp.ParentLine.ParentFigure.CoordinatePlain)
                    {
                        case enmCoordinatePlain.XY:
                            brStepBrush = new LinearGradientBrush(
                                new RectangleF(pt1.X, pt1.Y, pt2.X, pt2.Y - pt1.Y),
                                Color.Transparent, Color.Transparent, LinearGradientMode.Vertical);
                            break;
                        case enmCoordinatePlain.YZ:
                            brStepBrush = new LinearGradientBrush(
                                new RectangleF(pt1.X, pt1.Y, pt2.X - pt1.X, pt2.Y),
                                Color.Transparent, Color.Transparent, LinearGradientMode.Horizontal);
                            break;
                    }
                    break;
                case enmMeasurementDirection.PosZ:
                    break;
            }
            // Farben für Schritte bestimmen (je Segmentbereich eine Farbe)
            for (int i = 0; i < lstColorSchemaColors.Count; i++)
            {
                // Takes the first band whose end height is at or above the sample; rounding to ten
                // decimals keeps accumulated sums such as 10.0000000001 from skipping a band.
                // Example with bands of 10: samples 0 and 10 both get order 1, 20 gets order 2, 70
                // gets order 7. Samples below 0 get the first color.
                CColorSchemaColor objCColorSchemaColor = lstColorSchemaColors.FirstOrDefault(cs => Math.Round(dblRunningStepSegmentHeight, 10) <= Math.Round(cs.EndHeight, 10));
                // A sample above every band's end height is drawn white.
                objStepColors[i] = (objCColorSchemaColor == null) ? Color.White : objCColorSchemaColor.Color;
                dblRunningStepSegmentHeight += dblStepSegmentHeightDifference;
            }
            // Colors and the positions set at construction both have one entry per schema color,
            // which ColorBlend needs to match.
            colorBlend.Colors = objStepColors;
            brStepBrush.InterpolationColors = colorBlend;
            return brStepBrush;
        }

        #endregion
    }

    /// <summary>
    /// One band of the scale: a color, its order in the palette, and the height range it covers.
    /// </summary>
    public class CColorSchemaColor
    {
        #region Eigenschaften

        /// <summary>
        /// Liefert oder legt die Reihenfolgennummer fest
        /// </summary>
        public byte ColorOrder { get { return bytColorOrder; } set { bytColorOrder = value; } }
        /// <summary>
        /// Liefert oder legt die Startflächenhöhe fest
        /// </summary>
        public double StartHeight { get { return dblStartHeight; } set { dblStartHeight = value; } }
        /// <summary>
        /// Liefert oder legt die Endflächenhöhe fest
        /// </summary>
        public double EndHeight { get { return dblEndHeight; } set { dblEndHeight = value; } }
        /// <summary>
        /// Liefert oder legt den Farbwert fest
        /// </summary>
        public Color Color { get { return color; } set { color = value; } }

        #endregion
        #region Felder

        /// <summary>
        /// Variable Reihenfolgen-Nummer
        /// </summary>
        public byte bytColorOrder = 1;
        /// <summary>
        /// Variable für Start-Höhe des Farbwertestufenbereichs
        /// </summary>
        private double dblStartHeight;
        /// <summary>
        /// Variable für End-Höhe des Farbwertestufenbereichs
        /// </summary>
        private double dblEndHeight = double.MaxValue;
        /// <summary>
        /// Variable des Farbwertes
        /// </summary>
        private Color color;
        #endregion
        #region Konstruktoren

        /// <summary>
        /// Sets every value explicitly.
        /// </summary>
        public CColorSchemaColor(byte bytColorOrder, double dblStartHeight, double dblEndHeight, Color color)
        {
            this.bytColorOrder = bytColorOrder;
            this.dblStartHeight = dblStartHeight;
            this.dblEndHeight = dblEndHeight;
            this.color = color;
        }
        /// <summary>
        /// Covers all heights from 0 upward until InitColorSchemaHeights assigns the real band.
        /// </summary>
        public CColorSchemaColor(byte bytColorOrder, Color color)
        {
            this.bytColorOrder = bytColorOrder;
            this.dblStartHeight = 0d;
            this.dblEndHeight = double.MaxValue;
            this.color = color;
        }
        #endregion
    }
}
