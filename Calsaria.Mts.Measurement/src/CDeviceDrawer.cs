/*
 * Draws device pictures onto one Graphics for a figure diagram: measuring devices beside their
 * steps, reference and optical devices near the page edge, and an Angle SCS picture sized to the
 * figure. DrawMeasuringDevice(CStep) looks up the step's device and gets a resized copy of its
 * picture from GetSensorImage, which scales through GetImageScaleFactor and then clamps. It may
 * swap in a base or adapter picture, then either places the picture at the step's start point plus
 * per-direction pixel offsets or passes it to the private overload, which stretches it along the
 * step. It then recurses for companion multi-axis steps and calls DrawReferenceDevice. The
 * serial-number list is the only state shared between calls: each DrawMeasuringDevice(CStep) call
 * clears it, and DrawReferenceDevice and DrawOpticalDevice skip any serial already in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement.Properties;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// This class handles drawing of the sensors in the diagram for the successive measurement.
    /// </summary>
    public class CDeviceDrawer
    {
        #region Declarations

        /// <summary>
        /// Structure of the page where the sensors will be drawn.
        /// </summary>
        private UFigureLayout2D objFigureLayout;
        /// <summary>
        /// Graphics the sensors are drawn on.
        /// </summary>
        private Graphics g;

        /// <summary>
        /// Serial numbers of reference and optical devices drawn since the last
        /// DrawMeasuringDevice(CStep) entry. DrawReferenceDevice and DrawOpticalDevice check and
        /// add to it, so a device shared by several steps is drawn once per clearing.
        /// DrawOpticalDevice uses the same list, so an optical device whose serial matches a
        /// reference already drawn is skipped.
        /// </summary>
        private List<string> lstDrawenRefDevicesSerialNumbers = new List<string>();

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Konstructor
        /// </summary>
        /// <param name="objFigureLayout">Structure of the page where the sensors will be drawn.</param>
        /// <param name="g">Graphics the sensors are drawn on.</param>
        public CDeviceDrawer(UFigureLayout2D objFigureLayout, Graphics g)
        {
            // Übernimm die Einstellungen der Berechnung
            this.objFigureLayout = objFigureLayout;
            this.g = g;
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Draws the measurement sensor in the diagram.
        /// </summary>
        /// <param name="stp">The step where the sensor should be drawn.</param>
        public void DrawMeasuringDevice(CStep stp)
        {
            // The whole body is inside one try. Any exception, such as a null device, parent or
            // image, is traced and shown, and the rest of this step's drawing is skipped,
            // including companion and reference devices.
            try
            {
                // Cleared on every entry, including the recursive calls made further down for
                // companion steps. A reference device drawn for an earlier step is therefore
                // eligible to be drawn again.
                lstDrawenRefDevicesSerialNumbers.Clear();
                CFigure fig = stp.ParentLine.ParentFigure;
                CLine line = stp.ParentLine;
                // The device is looked up first in the layout figure's device set. For a child of
                // a complex figure, the child's own device set replaces it just below.
                CMeasurementDevice md = objFigureLayout.Figure.FigureDevices.GetMeasurementDevice(stp);
                if (fig.IsChildFigure && fig.ParentFigure.IsComplexFigure)
                {
                    md = fig.FigureDevices.GetMeasurementDevice(stp);
                }
                // Set by every branch that has already drawn the picture through the parallelogram
                // overload. It suppresses only the point-based DrawImage at the end; companion and
                // reference drawing still run.
                bool blnBREAK_Device = false;
                // GetSensorImage returns a new bitmap in most cases, so the RotateFlip calls below
                // change this copy and not the device's stored picture. If GetSensorImage catches
                // an exception it returns null.
                Image img = GetSensorImage(md, stp);
                //Shoulder sensor bases:
                if (stp.ParentLine.ParentFigure.IsChildFigure
                    && (stp.ParentLine.ParentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner && stp.ParentLine.ParentFigure.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.Shoulder)
                    //Calsaria Angle
                    || (stp.ParentLine.ParentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner && stp.ParentLine.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.Shoulder))
                {
                    //Shoulder/tower
                    img = Resources.img_shoulder_measurement_device_front;
                    // Operator precedence groups this condition as (child figure whose parent is
                    // ParallelsVerticalOppInner with a Shoulder base) OR (the figure itself is
                    // GuidewayVerticalInclOppInner with a Shoulder base). The picture from
                    // GetSensorImage is replaced by the shoulder picture. This picture is scaled
                    // by the step factor only, without GetSensorImage's 15..200 px clamp.
                    float fltScaleFactor = GetImageScaleFactor(stp, img);
                    int intWidth = Convert.ToInt32(img.Width * fltScaleFactor);
                    int intHeight = Convert.ToInt32(img.Height * fltScaleFactor);
                    // new Bitmap(Image, Size) resamples into a fresh bitmap. Example: a 400x100
                    // picture with factor 0.25 becomes 100x25. A computed size of 0 makes the
                    // constructor throw, and the outer catch handles it.
                    img = new Bitmap(img, new Size(intWidth, intHeight));
                }
                //CALSARIA-LEVEL-Frame
                else if (stp.ParentLine.ParentFigure.IsChildFigure
                    && (stp.ParentLine.ParentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner
                        && stp.ParentLine.ParentFigure.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.calsariaLEVELFrame)
                    //Calsaria Angle
                    || (stp.ParentLine.ParentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner
                        && stp.ParentLine.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.calsariaLEVELFrame))
                {
                    //Frame
                    img = Resources.img_calsaria_base_frame;
                    // Same precedence grouping as the shoulder branch, but for a LEVEL-frame base
                    // type. The frame picture is scaled by the step factor without clamping.
                    float fltScaleFactor = GetImageScaleFactor(stp, img);
                    int intWidth = Convert.ToInt32(img.Width * fltScaleFactor);
                    int intHeight = Convert.ToInt32(img.Height * fltScaleFactor);
                    img = new Bitmap(img, new Size(intWidth, intHeight));
                }
                //Standard-Calsaria device bases
                else if (((stp.ParentLine.ParentFigure.IsChildFigure
                    && ((stp.ParentLine.ParentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
                        || (stp.ParentLine.ParentFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner)))
                    //Guideway
                    || ((stp.ParentLine.ParentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalSingle)
                        || (stp.ParentLine.ParentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
                        || (stp.ParentLine.ParentFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclX))) && md.MeasurementDeviceType == enmMeasurementDeviceType.CalsariaLEVEL)
                {
                    //Level-Adapter
                    img = enmMeasurementDirectionExtensions.Abs(stp.InclinationDirection) == enmMeasurementDirection.PosX ? Resources.calsariaLEVEL_Right : Resources.img_calsaria_base_calsaria_level;
                    // This branch applies only when the device type is CalsariaLEVEL on a
                    // vertical-parallels child or one of the three guideway figures. Abs folds
                    // NegX into PosX, so any X inclination gets the right-facing adapter picture;
                    // every other inclination gets the base adapter picture.
                    float fltScaleFactor = GetImageScaleFactor(stp, img);
                    int intWidth = Convert.ToInt32(img.Width * fltScaleFactor);
                    int intHeight = Convert.ToInt32(img.Height * fltScaleFactor);
                    img = new Bitmap(img, new Size(intWidth, intHeight));
                }
                else
                {
                    // In the three base branches above, the picture was just created from a
                    // resource. Only here can a null from GetSensorImage remain, and then the
                    // method returns before any offsets, companions or reference devices are
                    // handled.
                    if (img == null)
                    {
                        return;
                    }
                }

                // Pixel offsets added to the scaled start point in the final point-based draw.
                // Branches that draw through the overload may still set them, but the flag then
                // keeps them from being used.
                float xOffset = 0;
                float yOffset = 0;

                // Smallest figure-bounds X, taken over all siblings for a child figure, capped at
                // 0. Subtracting it moves negative model coordinates onto the page. Example:
                // siblings at X -20 and 10 give -20, so a point at X -20 maps to 0 before scaling.
                // A figure at X 5 gives 0, so nothing is shifted.
                double dblMinX = fig.IsChildFigure ? Math.Min(fig.ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(fig.FigureBounds.Location.X, 0);
                double dblMinY = fig.IsChildFigure ? Math.Min(fig.ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(fig.FigureBounds.Location.Y, 0);

                //Measuring points in +X direction
                switch (line.DeviceDirection)
                {
                    case enmMeasurementDirection.PosX:
                        switch (objFigureLayout.CoordinatePlain)
                        {
                            // In the XY plane, the picture is centred along the step: (step length
                            // × scale − picture width) / 2. Example: step length 100, scale 2,
                            // picture 120 px wide gives 40. Level2D devices and multi-axis
                            // CalsariaLEVEL devices keep 0, so they start at the point.
                            case enmCoordinatePlain.XY:
                                xOffset = md.CalsariaDeviceType == enmCalsariaDeviceType.Level2D
                                    || (md.MeasurementDeviceType == enmMeasurementDeviceType.CalsariaLEVEL && md.IsMultiAxisDevice)
                                    ? 0
                                    : (float)((stp.StepSize.Length * objFigureLayout.ScaleFactor) - img.Width) / 2;
                                // The integer division runs after the unary minus. A 25 px high
                                // picture gives −25/2 = −12, which roughly centres it vertically
                                // on the line. Multi-axis devices keep 0.
                                yOffset = md.IsMultiAxisDevice ? 0 : -img.Height / 2;


                                //special sensor offset for triangle jigs
                                switch (objFigureLayout.Figure.JigType)
                                {

                                    // For single-axis, non-2D bases the vertical position depends
                                    // on the reference line. Front or Default adds half a height,
                                    // anything else subtracts one. Example: a 30 px picture starts
                                    // at −15 and ends at 0 for Front, or −30 otherwise. The 2D
                                    // case is mirrored vertically instead.
                                    case enmJigType.JigTriangleRefLeft:
                                        if (md.CalsariaDeviceType != enmCalsariaDeviceType.Level2D && stp.ParentLine.ParentFigure.MeasurementBaseType != enmMeasurementBaseType.Calsaria2D)
                                        {
                                            yOffset -= img.Height *
                                               (fig.ReferenceLinePosition == enmReferenceLinePosition.Front || fig.ReferenceLinePosition == enmReferenceLinePosition.Default ? -0.5f : 0.5f);
                                        }
                                        else
                                        {
                                            img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                        }

                                        break;
                                    // Same vertical rule as RefLeft. The 2D case is mirrored and
                                    // also moved right by half the picture width.
                                    case enmJigType.JigTriangleRefCenter:

                                        if (md.CalsariaDeviceType != enmCalsariaDeviceType.Level2D && stp.ParentLine.ParentFigure.MeasurementBaseType != enmMeasurementBaseType.Calsaria2D)
                                        {
                                            yOffset -= img.Height *
                                               (fig.ReferenceLinePosition == enmReferenceLinePosition.Front || fig.ReferenceLinePosition == enmReferenceLinePosition.Default ? -0.5f : 0.5f);
                                        }
                                        else
                                        {
                                            img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                            xOffset += img.Width / 2;
                                        }

                                        break;

                                    // Unlike the other triangle cases, the shift here is a full
                                    // picture height and does not check the base type. Only Front
                                    // adds (a 30 px picture goes from −15 to 15); Default and
                                    // every other position subtract. Level2D is mirrored and moved
                                    // right by three quarters of its width.
                                    case enmJigType.JigTriangleRefRight:
                                        if (md.CalsariaDeviceType != enmCalsariaDeviceType.Level2D)
                                        {
                                            yOffset -= img.Height * (fig.ReferenceLinePosition == enmReferenceLinePosition.Front ? -1 : 1);
                                        }
                                        else
                                        {
                                            img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                            xOffset += img.Width * 0.75f;
                                        }

                                        break;
                                    // Table jig: a moving piece shifts right by StepDistanceX ×
                                    // 0.5 × scale / 2; a moving tool shifts left by 1.5 ×
                                    // StepDistanceX × scale. Example: StepDistanceX 50 at scale 2
                                    // gives +25 or −150 px. Both then move down by half
                                    // StepDistanceY scaled.
                                    case enmJigType.Table:
                                        xOffset += objFigureLayout.Figure.MovingToolOrPiece == enmMovingToolOrPiece.MovingPiece
                                            ? (float)(objFigureLayout.Figure.StepDistanceX * 0.5 * objFigureLayout.ScaleFactor / 2)
                                            : (float)(-1.5 * objFigureLayout.Figure.StepDistanceX * objFigureLayout.ScaleFactor);
                                        yOffset += (float)(objFigureLayout.Figure.StepDistanceY / 2 * objFigureLayout.ScaleFactor);
                                        if (md.CalsariaDeviceType == enmCalsariaDeviceType.Level2D
                                            || stp.ParentLine.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                                        {
                                            img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                        }
                                        break;
                                    // Any other jig draws through the overload right away. The
                                    // negated minimums are non-negative model offsets, which
                                    // reproduce the page shift used by the point-based path. A
                                    // multi-axis device whose X-device axis is Z is first turned
                                    // by 270°.
                                    default:
                                        if (md.IsMultiAxisDevice && fig.MeasurementDeviceX.Axis == enmDeviceAxis.Axis_Z)
                                        {
                                            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                        }

                                        this.DrawMeasuringDevice(stp.Point1, stp.Point2, -dblMinX, -dblMinY, img, md.IsMultiAxisDevice, false);
                                        blnBREAK_Device = true;
                                        break;
                                }
                                break;
                            // XZ plane: the picture is centred along the step's Length and
                            // mirrored vertically (Rotate180FlipX equals a vertical flip).
                            // Vertical centring applies only to AngleCalsariaSCS figures; other
                            // figure types keep yOffset 0.
                            case enmCoordinatePlain.XZ:
                                xOffset
                                    = (float)((stp.StepSize.Length * objFigureLayout.ScaleFactor) - img.Width) / 2;
                                if (objFigureLayout.Figure.FigureType == enmFigureType.AngleCalsariaSCS)
                                {
                                    yOffset = md.IsMultiAxisDevice ? 0 : -img.Height / 2;
                                }
                                img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                break;
                        }
                        break;
                    //Measuring points in -X direction
                    case enmMeasurementDirection.NegX:
                        // Turned 180° and centred along the step. Level2D devices and multi-axis
                        // LEVEL devices are drawn at once through the overload with zero offset
                        // and the negative side chosen. The offsets computed next then affect only
                        // the point-based draw.
                        img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        xOffset = (float)((stp.StepSize.Length * objFigureLayout.ScaleFactor) - img.Width) / 2;
                        yOffset = -img.Height / 2;

                        if (md.CalsariaDeviceType == enmCalsariaDeviceType.Level2D
                            || (md.MeasurementDeviceType == enmMeasurementDeviceType.CalsariaLEVEL && md.IsMultiAxisDevice))
                        {
                            this.DrawMeasuringDevice(stp.Point1, stp.Point2, 0, 0, img, md.IsMultiAxisDevice, true);
                            blnBREAK_Device = true;
                        }

                        // When the step measures in the same direction its device faces, the
                        // picture moves left by a full width, so it ends at the start point
                        // instead of beginning there.
                        if (stp.MeasurementDirection == stp.DeviceDirection)
                        {
                            xOffset -= img.Width;
                        }

                        break;
                    //Measuring points in +Y direction
                    case enmMeasurementDirection.PosY:
                        switch (objFigureLayout.CoordinatePlain)
                        {
                            case enmCoordinatePlain.XY:
                                // PosY in the XY plane. Every triangle jig turns the picture 90°
                                // before setting offsets, so Width and Height here are the rotated
                                // dimensions.
                                switch (objFigureLayout.Figure.JigType)
                                {
                                    case enmJigType.JigTriangleRefLeft:
                                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        // Integer division: a rotated picture 30 px wide gives
                                        // xOffset 7. The adjacent yOffset adds half the height to
                                        // the starting 0.
                                        xOffset = img.Width / 4;
                                        yOffset += img.Height / 2;
                                        break;
                                    case enmJigType.JigTriangleRefCenter:
                                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        xOffset -= img.Width / 2;
                                        yOffset += img.Height * 0.5f;
                                        break;

                                    case enmJigType.JigTriangleRefRight:
                                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        // Assigned rather than added: the picture ends 1.3 widths
                                        // left of the start point.
                                        xOffset = -img.Width * 1.3f;
                                        yOffset += img.Height * 0.5f;

                                        break;
                                    // Here the offsets are computed before the 90° turn, so
                                    // img.Height is the width the picture will have once drawn. A
                                    // moving piece shifts right by a quarter-step distance
                                    // (StepDistanceX × 0.5 × scale) plus that width. A moving tool
                                    // gets no horizontal shift.
                                    case enmJigType.Table:
                                        xOffset += objFigureLayout.Figure.MovingToolOrPiece == enmMovingToolOrPiece.MovingPiece ? (float)(objFigureLayout.Figure.StepDistanceX * 0.5 * objFigureLayout.ScaleFactor +
                                            img.Height) : 0;
                                        yOffset += img.Height * 0.5f;
                                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        break;
                                    default:
                                        {
                                            // The radius offsets only matter to the point-based
                                            // draw, which this branch skips because both paths
                                            // below draw through the overload.
                                            xOffset += (float)(fig.Radius * objFigureLayout.ScaleFactor);
                                            yOffset += (float)(fig.Radius * objFigureLayout.ScaleFactor);

                                            // For a multi-axis device whose Y-device axis is not
                                            // X, the picture is turned 90° and moved by one step
                                            // length in model X, with no Y shift. Every other case
                                            // uses the same min-based page shift as the PosX
                                            // default.
                                            if (md.IsMultiAxisDevice && fig.MeasurementDeviceY != null && fig.MeasurementDeviceY.Axis != enmDeviceAxis.Axis_X)
                                            {
                                                img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                                this.DrawMeasuringDevice(stp.Point1, stp.Point2, stp.StepLength, 0, img, md.IsMultiAxisDevice, false);
                                            }
                                            else
                                            {
                                                this.DrawMeasuringDevice(stp.Point1, stp.Point2, -dblMinX, -dblMinY, img, md.IsMultiAxisDevice, false);
                                            }

                                            blnBREAK_Device = true;
                                            break;
                                        }
                                }
                                break;
                            // YZ plane: the picture is mirrored vertically and centred along the
                            // step's Width. For any other plane this direction leaves both offsets
                            // at 0 and the picture unrotated.
                            case enmCoordinatePlain.YZ:
                                img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                xOffset = (float)((stp.StepSize.Width * objFigureLayout.ScaleFactor) - img.Width) / 2;
                                break;
                        }
                        break;
                    //Measuring points in -Y direction
                    case enmMeasurementDirection.NegY:
                        // A single-axis CalsariaLEVEL device that is not Level2D. The picture is
                        // turned 180° when the device faces away from the measuring direction,
                        // then stretched along the step with the normal side (blnIs2DNegative
                        // false).
                        if (md.CalsariaDeviceType != enmCalsariaDeviceType.Level2D && md.MeasurementDeviceType == enmMeasurementDeviceType.CalsariaLEVEL && !md.IsMultiAxisDevice)
                        {
                            xOffset = -img.Height / 2;
                            yOffset = (float)(stp.StepSize.Width * objFigureLayout.ScaleFactor - img.Width) / 2;
                            xOffset += (float)(fig.Radius * objFigureLayout.ScaleFactor);
                            yOffset += (float)(fig.Radius * objFigureLayout.ScaleFactor);

                            if (stp.DeviceDirection != stp.MeasurementDirection)
                            {
                                img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            }

                            this.DrawMeasuringDevice(stp.Point1, stp.Point2, -dblMinX, -dblMinY, img, md.IsMultiAxisDevice, false);
                            blnBREAK_Device = true;
                        }
                        else
                        {
                            // All other devices: multi-axis ones are turned 90°, single-axis ones
                            // are turned 180° if the directions differ. They are then drawn on the
                            // negative side of the step. This differs from the LEVEL branch above,
                            // which uses the positive side.
                            xOffset = -img.Width;
                            yOffset = (float)(stp.StepSize.Width * objFigureLayout.ScaleFactor + img.Height) / -2;


                            if (md.IsMultiAxisDevice)
                            {

                                img.RotateFlip(RotateFlipType.Rotate90FlipNone);

                            }
                            else if (stp.DeviceDirection != stp.MeasurementDirection)
                            {
                                img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            }

                            this.DrawMeasuringDevice(stp.Point1, stp.Point2, -dblMinX, -dblMinY, img, md.IsMultiAxisDevice, true);
                            blnBREAK_Device = true;
                        }
                        break;
                    //Measuring points in +Z direction
                    case enmMeasurementDirection.PosZ:
                        // PosZ in XY is looked at from above. Each inclination direction gets its
                        // own rotate/flip and an anchor at the start point: PosX centred
                        // vertically; PosY centred horizontally; NegX mirrored with its right edge
                        // on the point; NegY centred horizontally with its bottom on the point.
                        // Other inclinations keep the picture unrotated at offset 0.
                        if (objFigureLayout.CoordinatePlain == enmCoordinatePlain.XY)
                        {
                            switch (stp.InclinationDirection)
                            {
                                case enmMeasurementDirection.PosX:
                                    img.RotateFlip(RotateFlipType.Rotate180FlipX);
                                    yOffset = -img.Height / 2;
                                    break;
                                case enmMeasurementDirection.PosY:
                                    img.RotateFlip(RotateFlipType.Rotate90FlipX);
                                    xOffset = -img.Width / 2;
                                    break;
                                case enmMeasurementDirection.NegX:
                                    img.RotateFlip(RotateFlipType.RotateNoneFlipX);
                                    xOffset = -img.Width;
                                    yOffset = -img.Height / 2;
                                    break;
                                case enmMeasurementDirection.NegY:
                                    img.RotateFlip(RotateFlipType.Rotate270FlipX);
                                    xOffset = -img.Width / 2;
                                    yOffset = -img.Height;
                                    break;
                            }
                        }
                        else
                        {
                            // In XZ and YZ the picture is turned 90° and centred along the step's
                            // Height.
                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            yOffset = (float)((stp.StepSize.Height * objFigureLayout.ScaleFactor) - img.Height) / 2;
                        }
                        break;
                    //Measuring points in -Z direction
                    case enmMeasurementDirection.NegZ:
                        // The picture is mirrored vertically and placed so the step band and the
                        // picture share a centre line. Example: StepSize.Height 10 at scale 2 (20
                        // px) and a 30 px picture give −(20+30)/2 = −25.
                        img.RotateFlip(RotateFlipType.Rotate180FlipX);
                        yOffset = (float)(stp.StepSize.Height * objFigureLayout.ScaleFactor + img.Height) / -2;
                        // The horizontal anchor comes from the line's inclination, not the step's.
                        // In YZ, single-axis X-inclined devices are centred and NegY puts the
                        // right edge on the point. In other planes NegX and NegY both put the
                        // right edge on the point.
                        if (objFigureLayout.CoordinatePlain == enmCoordinatePlain.YZ)
                        {
                            switch (line.InclinationDirection)
                            {
                                case enmMeasurementDirection.PosX:
                                case enmMeasurementDirection.NegX:
                                    if (!md.IsMultiAxisDevice)
                                    {
                                        xOffset = -img.Width / 2;
                                    }
                                    break;
                                case enmMeasurementDirection.NegY:
                                    xOffset = -img.Width;
                                    break;
                            }
                        }
                        else
                        {
                            switch (line.InclinationDirection)
                            {
                                case enmMeasurementDirection.NegX:
                                    xOffset = -img.Width;
                                    break;
                                case enmMeasurementDirection.NegY:
                                    xOffset = -img.Width;
                                    break;
                            }
                        }
                        break;
                    // Diagonal steps are stretched along the step with zero model offset; unlike
                    // Circular and Radial, no min-based page shift is applied.
                    case enmMeasurementDirection.PosDiagonal:
                        this.DrawMeasuringDevice(stp.Point1, stp.Point2, 0, 0, img, md.IsMultiAxisDevice, false);
                        blnBREAK_Device = true;
                        break;
                    case enmMeasurementDirection.NegDiagonal:
                        this.DrawMeasuringDevice(stp.Point1, stp.Point2, 0, 0, img, md.IsMultiAxisDevice, false);
                        blnBREAK_Device = true;
                        break;

                    // Circular steps are stretched along their chord with the same page shift as
                    // the XY default case.
                    case enmMeasurementDirection.Circular:
                        this.DrawMeasuringDevice(stp.Point1, stp.Point2, -dblMinX, -dblMinY, img, md.IsMultiAxisDevice, false);
                        blnBREAK_Device = true;
                        break;

                    case enmMeasurementDirection.Radial:
                        if (fig != null)
                        {
                            switch (fig.FigureType)
                            {
                                case (enmFigureType.Circle):
                                    double dblRadius = fig.Radius;
                                    break;
                                case enmFigureType.CircleWithTwist:
                                    CFigCircleWithTwist twistFig = (CFigCircleWithTwist)fig;
                                    double dblTwistOuterRadius = twistFig.GetTwistOuterRadius();
                                    break;
                                default:
                                    break;
                            }

                        }
                        // Radial steps are drawn like Circular ones: stretched along the step with
                        // the min-based page shift.
                        this.DrawMeasuringDevice(stp.Point1, stp.Point2, -dblMinX, -dblMinY, img, md.IsMultiAxisDevice, false);
                        blnBREAK_Device = true;
                        break;

                }

                //find the location of the sensor
                CPoint3D ptFigLocation = objFigureLayout.Figure.ParentFigure == null ? new CPoint3D(0, 0, 0)
                    : objFigureLayout.Figure.ObjectLocation.AddPoint(objFigureLayout.Figure.ParentFigure.ObjectLocation);
                // The anchor is the step's start point, made absolute by adding the layout
                // figure's location plus its parent's location. When there is no parent the origin
                // is used and the point is unchanged.
                CPoint3D ptStart = stp.Point1.ToAbsolute(ptFigLocation);
                CPoint3D ptEnd = stp.Point2.ToAbsolute(ptFigLocation);

                //Extract data depending on the CoordinatePlane
                //Adjust point1 start and end
                double dblPt1x = objFigureLayout.CoordinatePlain == enmCoordinatePlain.XY ? ptStart.X
                               : objFigureLayout.CoordinatePlain == enmCoordinatePlain.XZ ? ptStart.X
                                                                                         : ptStart.Y;

                // Picks which model axes become page X and Y: XY uses (X, Y), XZ uses (X, Z), and
                // YZ (or any other plane) uses (Y, Z).
                double dblPt1y = objFigureLayout.CoordinatePlain == enmCoordinatePlain.XY ? ptStart.Y
                               : objFigureLayout.CoordinatePlain == enmCoordinatePlain.XZ ? ptStart.Z
                                                                                         : ptStart.Z;
                // Page position = (coordinate − minimum) × scale + margin + offset. Example: X 30,
                // minimum −20, scale 2, left margin 40, xOffset 10 give 50 × 2 + 40 + 10 = 150.
                // The minimums are X/Y bounds even when the plane maps Z to page Y.
                PointF ptDeviceLocation = new PointF((float)((dblPt1x - dblMinX) * objFigureLayout.ScaleFactor
                                                            + objFigureLayout.Margin.Left + xOffset),
                                                     (float)((dblPt1y - dblMinY) * objFigureLayout.ScaleFactor
                                                            + objFigureLayout.Margin.Top + yOffset));

                // DrawImage at a point draws the picture at its own size, so the scaling done in
                // GetSensorImage or the base branches fixes the drawn size.
                if (!blnBREAK_Device)
                {
                    this.g.DrawImage(img, ptDeviceLocation);
                }

                // On a multi-axis line, the partner step is looked up. If a device with a
                // different serial number is attached to it, that device is drawn by a full
                // recursive call, which also clears the serial list and draws its own reference
                // device.
                if (line.IsMultiaxisMeasurementLine)
                {
                    CStep mdStep = stp.ParentLine.IsMultiaxisMeasurementLine
                        ? stp.ParentLine.ParentFigure.GetMultiAxisStep(stp)
                        : objFigureLayout.Figure.GetMultiaxisDeviceStep(stp);
                    if (mdStep != null)
                    {
                        // This lookup uses the step's own figure's device set, not the layout
                        // figure's. A null result throws when its SerialNumber is read, and the
                        // outer catch handles it.
                        CMeasurementDevice mdToDraw = stp.ParentLine.ParentFigure.FigureDevices.GetMeasurementDevice(mdStep);
                        if (md.SerialNumber != mdToDraw.SerialNumber)
                        {
                            DrawMeasuringDevice(mdStep);
                        }
                    }
                }

                // For a multi-axis figure measured here with a single-axis device (triangle
                // RefRight jigs and Wobble figures excluded), the first other non-X line starting
                // at this step's start point (within 0.001) is found. The first step of that line
                // is drawn recursively.
                if (fig.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis && !md.IsMultiAxisDevice && fig.JigType != enmJigType.JigTriangleRefRight && fig.FigureType != enmFigureType.Wobble)
                {
                    //draw the device of the associated line, assuming two multiaxis units per figure
                    CLine lineAssociated = fig.Lines.FirstOrDefault(l => l.LineLocation.Equals(stp.Point1, 0.001) && !l.Steps.Contains(stp) && !l.MeasurementDirection.IsX());
                    if (lineAssociated != null)
                    {
                        DrawMeasuringDevice(lineAssociated.FirstStep);
                    }
                }

                //draw Reference device
                DrawReferenceDevice(stp);

                // A multi-axis device spans two steps. If the step at its other end carries the
                // same serial number, the reference device for that step is drawn as well, with
                // the overload flag set to true.
                if (md.IsMultiAxisDevice)
                {
                    CStep mdStepOtherEnd = stp.ParentLine.IsMultiaxisMeasurementLine
                        ? stp.ParentLine.ParentFigure.GetMultiAxisStep(stp)
                        : objFigureLayout.Figure.GetMultiaxisDeviceStep(stp);
                    if (mdStepOtherEnd != null && stp.ParentLine.ParentFigure.FigureDevices.GetMeasurementDevice(mdStepOtherEnd).SerialNumber == md.SerialNumber)
                    {
                        DrawReferenceDevice(mdStepOtherEnd, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and shown but not rethrown, so the caller continues with its
                // next step.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
        }

        /// <summary>
        /// Stretches imgSensor over a parallelogram whose top edge runs parallel to the step from
        /// pt1 to pt2. The offsets shift both ends equally in model units before scaling; the page
        /// minimum is not subtracted here, so callers pass it in as an offset. Only X and Y of the
        /// points are used, whatever the plane. blnIs2D puts the band on one side of the line, and
        /// blnIs2DNegative chooses which side.
        /// </summary>
        private void DrawMeasuringDevice(CPoint3D pt1, CPoint3D pt2, double dblOffsetX, double dblOffsetY, Image imgSensor, bool blnIs2D, bool blnIs2DNegative)
        {
            CPoint3D ptFigLocation = objFigureLayout.Figure.ParentFigure == null ? new CPoint3D(0, 0, 0)
                   : objFigureLayout.Figure.ObjectLocation.AddPoint(objFigureLayout.Figure.ParentFigure.ObjectLocation);
            CPoint3D ptStart = pt1.ToAbsolute(ptFigLocation);
            CPoint3D ptEnd = pt2.ToAbsolute(ptFigLocation);

            //Adapt height to width in 2-axis mode (in 1-axis mode, width and height are equal)
            double dblHeightWidth = (double)imgSensor.Height / imgSensor.Width * 0.5;

            //Calculation of a right-angled triangle who's hypotenuse is the line
            double dblHeight = (ptStart.X + dblOffsetX - (ptEnd.X + dblOffsetX)) * dblHeightWidth;
            // The half-thickness vector (−dblWidth, dblHeight) is perpendicular to the step, and
            // its length is step length × picture height/width × 0.5, so the drawn band keeps the
            // picture's proportions. Example: start (0,0), end (100,0), picture 200x50 give k =
            // 0.125, dblHeight = −12.5, dblWidth = 0.
            double dblWidth = (ptStart.Y + dblOffsetY - (ptEnd.Y + dblOffsetY)) * dblHeightWidth;

            //Calculate the sensor rectangle's corners, which will be used to rotate the sensor in the right direction 
            //(X-diff/Y-diff are the Width/Height of the right-angled triangle)
            double dblPt3X = ptStart.X + dblOffsetX - (blnIs2D ? blnIs2DNegative ? 2 : 0 : 1) * dblWidth;
            // The multiplier is 1 for single-axis devices, which gives a band centred on the line.
            // Two-axis devices get 0 on one side and 2 on the other. In the example, single-axis
            // gives pt3 (0,−12.5), pt4 (0,12.5), pt5 (100,12.5), a band 25 units thick. Two-axis
            // non-negative gives pt3 (0,0), pt4 (0,25), pt5 (100,25).
            double dblPt3Y = ptStart.Y + dblOffsetY + (blnIs2D ? blnIs2DNegative ? 2 : 0 : 1) * dblHeight;
            double dblPt4X = ptStart.X + dblOffsetX + (blnIs2D ? blnIs2DNegative ? 0 : 2 : 1) * dblWidth;
            double dblPt4Y = ptStart.Y + dblOffsetY - (blnIs2D ? blnIs2DNegative ? 0 : 2 : 1) * dblHeight;

            double dblPt5X = ptEnd.X + dblOffsetX + (blnIs2D ? blnIs2DNegative ? 0 : 2 : 1) * dblWidth;
            double dblPt5Y = ptEnd.Y + dblOffsetY - (blnIs2D ? blnIs2DNegative ? 0 : 2 : 1) * dblHeight;


            PointF ptDeviceLocation3 = new PointF((float)(dblPt3X * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left),
                                                     (float)(dblPt3Y * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Top));

            PointF ptDeviceLocation4 = new PointF((float)(dblPt4X * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left),
                                                     (float)(dblPt4Y * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Top));

            PointF ptDeviceLocation5 = new PointF((float)(dblPt5X * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left),
                                                     (float)(dblPt5Y * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Top));

            // With three destination points, DrawImage maps the picture's upper-left corner to
            // pt4, its upper-right to pt5 and its lower-left to pt3. Rotation, skew and scaling
            // all follow from these points.
            this.g.DrawImage(imgSensor, new[] { ptDeviceLocation4, ptDeviceLocation5, ptDeviceLocation3 });
        }

        /// <summary>
        /// Draws the reference device of the given step in the diagram.
        /// </summary>
        /// <param name="stp">The step where the reference sensor should be drawn.</param>
        private void DrawReferenceDevice(CStep stp)
        {
            // Convenience overload for the first device of a step. The flag it passes is false.
            DrawReferenceDevice(stp, false);
        }

        /// <summary>
        /// Draws a step's reference device once per clearing of the serial list. Size is set by
        /// plane and direction, page position near the right edge by figure type and device
        /// direction, and orientation by device axis and direction.
        /// </summary>
        private void DrawReferenceDevice(CStep stp, bool blnIsSecondDevice)
        {
            try
            {
                // Tracing starts before the null check, so the finally block's end trace always
                // has a matching start.
                CTrace.TraceStartMethod(stp);

                if (stp == null)
                {
                    return;
                }

                CFigure fig = stp.ParentLine.ParentFigure;
                // The measuring device is looked up (and replaced by the child-figure lookup
                // below) but the placement below uses only the reference device. The reference
                // device always comes from the layout figure's device set.
                CMeasurementDevice objDeviceMeasurement = objFigureLayout.Figure.FigureDevices.GetMeasurementDevice(stp);
                CMeasurementDevice objDeviceRefMeasurement = objFigureLayout.Figure.FigureDevices.GetReferenceDevice(stp);

                if (fig.IsChildFigure && fig.ParentFigure.IsComplexFigure)
                {
                    objDeviceMeasurement = fig.FigureDevices.GetMeasurementDevice(stp);
                }

                // Nothing is drawn when there is no reference device, when measurement is by
                // terminal input, or when the reference device's type is Unspecified. The serial
                // is not recorded in those cases.
                if (objDeviceRefMeasurement == null || objFigureLayout.Figure.WayOfMeasurement == enmWayOfMeasurement.TerminalInput || objDeviceRefMeasurement.MeasurementDeviceType == enmMeasurementDeviceType.Unspecified)
                {
                    return;
                }

                // The serial is recorded before the picture is loaded. If loading then fails or
                // the direction has no draw case, later steps still treat this device as drawn.
                if (lstDrawenRefDevicesSerialNumbers.Contains(objDeviceRefMeasurement.SerialNumber))
                {
                    return;
                }
                else
                {
                    lstDrawenRefDevicesSerialNumbers.Add(objDeviceRefMeasurement.SerialNumber);
                }
                //Load the image of the sensor
                Image imgSensor;

                //The vertical mounting requires a vertical measurement, if either the line has more than 3 steps (R+3M+R)
                //or the camber is created using 3 lines
                if (stp.ParentLine.ParentFigure.BaseFigure != enmBaseFigures.Wobble && enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection) == enmMeasurementDirection.PosX && (stp.ParentLine.ParentFigure.IsChildFigure
                                                                                                                                                                                     ? true
                                                                                                                                                                                     : stp.ParentLine.StepCount > 3) || (enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection) == enmMeasurementDirection.PosY
                                                                                                                                                                                                                    && (stp.ParentLine.ParentFigure.IsChildFigure
                                                                                                                                                                                                                       ? true
                                                                                                                                                                                                                       : !(stp.ParentLine.StepCount < 2 && stp.ParentLine.ParentFigure.StepCountX < 3))))
                {
                    // With operator precedence the test reads: (not Wobble AND device direction X
                    // or −X AND (child figure OR more than 3 steps)) OR (device direction Y or −Y
                    // AND (child figure OR not (fewer than 2 steps AND StepCountX below 3))).
                    // Example: a non-child X line with 4 steps gets a step-scaled picture; one
                    // with 3 steps gets an unscaled copy.
                    imgSensor = GetSensorImage(objDeviceRefMeasurement, stp);
                }
                else
                {
                    imgSensor = GetSensorImage(objDeviceRefMeasurement, stp, false);
                }


                // Null comes from GetSensorImage's catch. The serial stays recorded even so.
                if (imgSensor == null)
                {
                    return;
                }

                //determine the scaling / size of the sensor (will be determined later through the sensorResolution)
                int intWidth = 100;
                // Default box is 100x25, or 100x100 for multi-axis devices. These numbers set the
                // rectangle used by NegZ and diagonal draws and feed the position and centring
                // arithmetic. Point-based draws still use the picture's own size.
                int intHeight = 25;

                if (objDeviceRefMeasurement.IsMultiAxisDevice)
                {
                    intHeight = 100;
                }

                switch (objFigureLayout.CoordinatePlain)
                {

                    // XY: only diagonal measuring directions change the box, to 150x150.
                    case enmCoordinatePlain.XY:
                        switch (enmMeasurementDirectionExtensions.Abs(stp.MeasurementDirection))
                        {
                            case (enmMeasurementDirection.PosDiagonal):
                            case (enmMeasurementDirection.NegDiagonal):
                                intWidth = 150;
                                intHeight = 150;
                                break;
                        }
                        break;
                    // XZ: X measurement gets 150x100, Z measurement 100x100; other directions keep
                    // the defaults.
                    case enmCoordinatePlain.XZ:
                        switch (enmMeasurementDirectionExtensions.Abs(stp.MeasurementDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                intWidth = 150;
                                intHeight = 100;
                                break;

                            case enmMeasurementDirection.PosZ:
                                intWidth = 100;
                                intHeight = 100;
                                break;
                        }
                        break;
                    // YZ with Z measurement: X inclination gives a narrow 25x100 box, Y
                    // inclination a square 100x100.
                    case enmCoordinatePlain.YZ:

                        if (enmMeasurementDirectionExtensions.Abs(stp.MeasurementDirection) == enmMeasurementDirection.PosZ)
                        {
                            switch (enmMeasurementDirectionExtensions.Abs(stp.InclinationDirection))
                            {
                                case enmMeasurementDirection.PosX:
                                    intWidth = 25;
                                    intHeight = 100;
                                    break;
                                case enmMeasurementDirection.PosY:
                                    intWidth = 100;
                                    intHeight = 100;
                                    break;
                            }
                        }
                        break;
                }

                //Calculate the position where the sensor will be drawn
                PointF ptDeviceLocation;

                //For roundness measurement, the reference devices are drawn in the corner of the page
                if ((stp.ParentLine.ParentFigure.BaseFigure != enmBaseFigures.SquarenessInnerAngle) && (stp.ParentLine.ParentFigure.BaseFigure != enmBaseFigures.SquarenessOuterAngle))
                {
                    // Non-squareness figures place the device left of the right page edge by one
                    // scaled step distance. X device directions (and Y for multi-axis) go at 90%
                    // of page height for Grid and Circle figures and 80% otherwise. Example: Width
                    // 800, StepDistance 50 at scale 2 give X 700.
                    if (enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection) == enmMeasurementDirection.PosX || (enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection) == enmMeasurementDirection.PosY && objDeviceRefMeasurement.IsMultiAxisDevice))
                    {
                        if ((stp.ParentLine.ParentFigure.FigureType == enmFigureType.Grid) || (stp.ParentLine.ParentFigure.FigureType == enmFigureType.Circle))
                        {
                            ptDeviceLocation = new PointF(objFigureLayout.Width - (float)(stp.ParentLine.StepDistance * objFigureLayout.ScaleFactor),
                                0.9f * objFigureLayout.Height);
                        }
                        else
                        {
                            ptDeviceLocation = new PointF(objFigureLayout.Width - (float)(stp.ParentLine.StepDistance * objFigureLayout.ScaleFactor),
                                0.8f * objFigureLayout.Height);
                        }

                    }
                    else if (enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection) == enmMeasurementDirection.PosY && !objDeviceRefMeasurement.IsMultiAxisDevice)
                    {

                        // Single-axis Y devices sit higher, at 65% of the page height for Grid and
                        // Circle figures and 50% otherwise, with the same X rule.
                        if ((stp.ParentLine.ParentFigure.FigureType == enmFigureType.Grid) || (stp.ParentLine.ParentFigure.FigureType == enmFigureType.Circle))
                        {
                            ptDeviceLocation = new PointF(objFigureLayout.Width - (float)(stp.ParentLine.StepDistance * objFigureLayout.ScaleFactor),
                                0.65f * objFigureLayout.Height);
                        }
                        else
                        {
                            ptDeviceLocation = new PointF(objFigureLayout.Width - (float)(stp.ParentLine.StepDistance * objFigureLayout.ScaleFactor),
                                0.5f * objFigureLayout.Height);
                        }
                    }
                    else
                    {
                        // Z, diagonal, circular and radial device directions go to the top-right
                        // corner: 1.5 box widths from the right edge, at the top margin.
                        ptDeviceLocation = new PointF(objFigureLayout.Width - intWidth * 1.5f, objFigureLayout.Margin.Top);
                    }
                }
                else
                {
                    // Squareness inner and outer angle figures always use that corner. Example:
                    // Width 800 with a 100-wide box gives X 650.
                    ptDeviceLocation = new PointF(objFigureLayout.Width - intWidth * 1.5f, objFigureLayout.Margin.Top);

                }


                // Convert.ToInt32 on an int returns it unchanged. The size can be swapped below
                // for single-axis Y devices.
                Size szDeviceSize = new Size(Convert.ToInt32(intWidth), Convert.ToInt32(intHeight));

                // This test uses the measuring direction, while the placement above used the
                // device direction. A single-axis Y measurement moves down by one box width.
                if (enmMeasurementDirectionExtensions.Abs(stp.MeasurementDirection) == enmMeasurementDirection.PosY && !objDeviceRefMeasurement.IsMultiAxisDevice)
                {
                    ptDeviceLocation.Y += intWidth;
                }
                // Defaults to rotated. Only the cases below clear it, so device directions or axes
                // not listed keep the rotated orientation.
                bool blnIsRotated = true;
                //is sensor is a two-axis sensor
                if (objDeviceRefMeasurement.IsMultiAxisDevice)
                {
                    //if step is multiaxis Step
                    switch (enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection))
                    {
                        // Multi-axis devices: an X-facing device is unrotated when its axis is X
                        // and rotated when it is Z. A Y-facing device is the reverse.
                        case enmMeasurementDirection.PosX:
                            switch (objDeviceRefMeasurement.Axis)
                            {
                                case enmDeviceAxis.Axis_X:
                                    blnIsRotated = false;
                                    break;
                                case enmDeviceAxis.Axis_Z:
                                    blnIsRotated = true;
                                    break;
                            }
                            break;

                        case enmMeasurementDirection.PosY:
                            switch (objDeviceRefMeasurement.Axis)
                            {
                                case enmDeviceAxis.Axis_X:
                                    blnIsRotated = true;
                                    break;
                                case enmDeviceAxis.Axis_Z:
                                    blnIsRotated = false;
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    // Single-axis devices: X-facing is unrotated, Y-facing is rotated.
                    switch (enmMeasurementDirectionExtensions.Abs(stp.DeviceDirection))
                    {
                        case enmMeasurementDirection.PosX:
                            blnIsRotated = false;
                            break;
                        case enmMeasurementDirection.PosY:
                            blnIsRotated = true;
                            // Integer halves re-centre the swapped box. Example: 100x25 moves
                            // right by 50 − 12 = 38 and becomes 25x100.
                            ptDeviceLocation.X += intWidth / 2 - intHeight / 2;
                            szDeviceSize = new Size(Convert.ToInt32(intHeight), Convert.ToInt32(intWidth));
                            break;
                    }
                }

                // Diagonal devices switch to fixed 45° pictures by device type: Level2D, the
                // listed clinometer types, or a plain level for the rest. These pictures bypass
                // GetSensorImage scaling, and they are then stretched into the box.
                if (stp.DeviceDirection == enmMeasurementDirection.PosDiagonal)
                {
                    switch (objDeviceRefMeasurement.CalsariaDeviceType)
                    {
                        case enmCalsariaDeviceType.Level2D:

                            imgSensor = Resources.img_blue_level_2d_45_degrees;
                            break;
                        case enmCalsariaDeviceType.LevelCombinedSensor:
                        case enmCalsariaDeviceType.F1_Clino_P33F25:
                        case enmCalsariaDeviceType.F2_Clino_P42F32:
                        case enmCalsariaDeviceType.F3_Clino_P51F40:
                        case enmCalsariaDeviceType.G_Clino_P106G75:
                            imgSensor = Resources.img_blue_clino_45_degrees;
                            break;
                        default:
                            imgSensor = Resources.img_blue_level_45_degrees;
                            break;
                    }

                }
                else if (stp.DeviceDirection == enmMeasurementDirection.NegDiagonal)
                {
                    // Same choice for the opposite diagonal, using 315° pictures.
                    switch (objDeviceRefMeasurement.CalsariaDeviceType)
                    {
                        case enmCalsariaDeviceType.Level2D:

                            imgSensor = Resources.img_blue_level_2d_315_degrees;
                            break;
                        case enmCalsariaDeviceType.LevelCombinedSensor:
                        case enmCalsariaDeviceType.F1_Clino_P33F25:
                        case enmCalsariaDeviceType.F2_Clino_P42F32:
                        case enmCalsariaDeviceType.F3_Clino_P51F40:
                        case enmCalsariaDeviceType.G_Clino_P106G75:
                            imgSensor = Resources.img_blue_clino_315_degrees;
                            break;
                        default:
                            imgSensor = Resources.img_blue_level_315_degrees;
                            break;
                    }

                }

                // Final orientation uses the exact device direction, not its absolute value. X and
                // Y directions choose between a turn (270° or 90° with a mirror) and a vertical
                // flip, depending on the rotation flag, and draw at the picture's own size. Any
                // direction not listed draws nothing.
                switch (stp.DeviceDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        if (blnIsRotated) { imgSensor.RotateFlip(RotateFlipType.Rotate270FlipX); }
                        else { imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX); }

                        this.g.DrawImage(imgSensor, ptDeviceLocation);
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        if (blnIsRotated) { imgSensor.RotateFlip(RotateFlipType.Rotate90FlipX); }
                        else { imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX); }

                        this.g.DrawImage(imgSensor, ptDeviceLocation);
                        break;
                    case enmMeasurementDirection.PosZ:
                        imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                        this.g.DrawImage(imgSensor, new PointF(ptDeviceLocation.X, ptDeviceLocation.Y));
                        break;
                    // NegZ is moved left by one box width and stretched into the box. Z draws at
                    // its own size.
                    case enmMeasurementDirection.NegZ:
                        imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                        ptDeviceLocation.X -= intWidth;
                        this.g.DrawImage(imgSensor, (new RectangleF(ptDeviceLocation, szDeviceSize)));
                        break;
                    case enmMeasurementDirection.Circular:

                        imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                        this.g.DrawImage(imgSensor, ptDeviceLocation);
                        break;
                    case enmMeasurementDirection.Radial:
                        imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                        this.g.DrawImage(imgSensor, ptDeviceLocation);
                        break;
                    case enmMeasurementDirection.PosDiagonal:

                        imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                        this.g.DrawImage(imgSensor, (new RectangleF(ptDeviceLocation, szDeviceSize)));
                        break;
                    case enmMeasurementDirection.NegDiagonal:
                        imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                        this.g.DrawImage(imgSensor, (new RectangleF(ptDeviceLocation, szDeviceSize)));
                        break;
                }

                return;
            }
            catch (NullReferenceException nex)
            {
                // Only NullReferenceException is handled here; other exceptions propagate to the
                // calling method's catch.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), nex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return;
            }
            finally
            {
                // Always runs, also after the early returns above.
                CTrace.TraceEndMethod();
            }




        }

        /// <summary>
        /// Draws the optical (laser) device for a step once per clearing of the shared serial list,
        /// as a 100x100 picture turned 180°, placed one box width in from the right edge.
        /// </summary>
        public void DrawOpticalDevice(CStep stp, PointF ptSecondLine, PointF ptReferenceLine)
        {
            try
            {
                CTrace.TraceStartMethod(stp);

                if (stp == null)
                {
                    return;
                }

                CFigure fig = stp.ParentLine.ParentFigure;
                // The optical device comes from the layout figure's device set. A null result ends
                // the method without recording anything.
                CMeasurementDevice objDeviceRefMeasurement = objFigureLayout.Figure.FigureDevices.GetOpticalDevice(stp);

                if (objDeviceRefMeasurement == null)
                {
                    return;
                }

                // Shares the reference-device list, so this call deduplicates only against devices
                // drawn since the last DrawMeasuringDevice(CStep) entry.
                if (lstDrawenRefDevicesSerialNumbers.Contains(objDeviceRefMeasurement.SerialNumber))
                {
                    return;
                }
                else
                {
                    lstDrawenRefDevicesSerialNumbers.Add(objDeviceRefMeasurement.SerialNumber);
                }
                //Load the image of the sensor
                Image imgSensor = Resources.img_device_laser;
                //determine the scaling / size of the sensor (will be determined later through the sensorResolution)
                int intWidth = 100;
                // Fixed 100x100 box; the laser picture is stretched into it regardless of its own
                // size.
                int intHeight = 100;

                //Calculate the position where the sensor will be drawn
                PointF ptDeviceLocation = new PointF(objFigureLayout.Width - (float)intWidth, (ptSecondLine.Y + ptReferenceLine.Y) * 0.6f);

                // The vertical position is 0.6 × the sum of the two passed page Y values. Example:
                // 200 and 300 give 300.
                Size szDeviceSize = new Size(Convert.ToInt32(intWidth), Convert.ToInt32(intHeight));
                // RotateFlip changes the image object returned by the resource property; a new
                // Bitmap is not made here.
                imgSensor.RotateFlip(RotateFlipType.Rotate180FlipNone);
                this.g.DrawImage(imgSensor, (new RectangleF(ptDeviceLocation, szDeviceSize)));
            }
            catch (NullReferenceException nex)
            {
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), nex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }




        }

        /// <summary>
        /// Rotates an image
        /// </summary>
        /// <param name="image">Image to be rotated</param>
        /// <param name="offset">Centre-Position of the rotation</param>
        /// <param name="angle">Angle (in degrees)</param>
        /// <returns>The rotated image in a bitmap.</returns>
        private Bitmap RotateImage(Image image, PointF offset, float angle)
        {
            // The result has the source's size, so any corners rotated outside it are clipped.
            // Copying the resolution makes the rotated bitmap keep the source's physical size when
            // drawn at a point.
            Bitmap bitmap = new Bitmap(image.Width, image.Height);
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            Graphics g = Graphics.FromImage(bitmap);
            // Translate, rotate, translate back: this rotates around offset instead of around the
            // bitmap's top-left corner.
            g.TranslateTransform(offset.X, offset.Y);
            g.RotateTransform(angle);
            g.TranslateTransform(-offset.X, -offset.Y);
            g.DrawImage(image, new PointF(0, 0));
            return bitmap;
        }

        /// <summary>
        /// Draws a reference to the angle SCS measurement.
        /// </summary>
        /// <param name="childFig">The angle SCS measurement child figure.</param>
        public void DrawAngleSCS(CFigure childFig)
        {
            // Draws the Angle SCS picture as a square whose side is the shorter measured extent of
            // the child figure. For a two-position SCS, the first AngleCalsariaSCSLines child gets
            // an extra 270° turn with mirror. First() throws when no such child exists, and the
            // catch shows it.
            try
            {
                CTrace.TraceStartMethod();

                Image imgSensor = Resources.AngleSCS;
                imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);
                if (childFig.ParentFigure.ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions)
                {
                    if (childFig == childFig.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First())
                    {
                        imgSensor.RotateFlip(RotateFlipType.Rotate270FlipX);
                    }
                }

                // The side length is the smaller of StepCountX × first step length and StepCountZ
                // × last step length; on a tie, Z is used. Example: 5 × 20 = 100 against 4 × 30 =
                // 120 picks 100, which at scale 2 gives a 200x200 square.
                double dblStepCnt = 0;
                double dblStepLength = 0;
                if (childFig.StepCountX * childFig.FirstStep.StepLength < childFig.StepCountZ * childFig.LastStep.StepLength)
                {
                    dblStepCnt = childFig.StepCountX;
                    dblStepLength = childFig.FirstStep.StepLength;
                }
                else
                {
                    dblStepCnt = childFig.StepCountZ;
                    dblStepLength = childFig.LastStep.StepLength;
                }

                int intWidth = Convert.ToInt32(dblStepCnt * dblStepLength * objFigureLayout.ScaleFactor);
                int intHeight = Convert.ToInt32(dblStepCnt * dblStepLength * objFigureLayout.ScaleFactor);

                // Positioned at the parent figure's X and Z when a parent exists, otherwise the
                // child's own. The vertical margin is Margin.Bottom rather than Margin.Top.
                PointF ptDeviceLocation = new PointF((float)(((childFig.ParentFigure != null) ? childFig.ParentFigure.ObjectLocation.X : childFig.ObjectLocation.X) * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left),
                                                     (float)(((childFig.ParentFigure != null) ? childFig.ParentFigure.ObjectLocation.Z : childFig.ObjectLocation.Z) * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Bottom));
                Size szDeviceSize = new Size(Convert.ToInt32(intWidth), Convert.ToInt32(intHeight));

                this.g.DrawImage(imgSensor, (new RectangleF(ptDeviceLocation, szDeviceSize)));
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Draws a reference to the angle SCS measurement.
        /// </summary>
        public void DrawAngleSCS()
        {
            // Same drawing for the layout figure itself, without the two-position turn.
            try
            {
                CTrace.TraceStartMethod();

                Image imgSensor = Resources.AngleSCS;
                imgSensor.RotateFlip(RotateFlipType.Rotate180FlipX);

                double dblStepCnt = 0;
                double dblStepLength = 0;
                // Same shorter-extent rule, with the layout figure's step counts and first and
                // last step lengths.
                if (objFigureLayout.Figure.StepCountX * objFigureLayout.Figure.FirstStep.StepLength < objFigureLayout.Figure.StepCountZ * objFigureLayout.Figure.LastStep.StepLength)
                {
                    dblStepCnt = objFigureLayout.Figure.StepCountX;
                    dblStepLength = objFigureLayout.Figure.FirstStep.StepLength;
                }
                else
                {
                    dblStepCnt = objFigureLayout.Figure.StepCountZ;
                    dblStepLength = objFigureLayout.Figure.LastStep.StepLength;
                }

                int intWidth = Convert.ToInt32(dblStepCnt * dblStepLength * objFigureLayout.ScaleFactor);
                int intHeight = Convert.ToInt32(dblStepCnt * dblStepLength * objFigureLayout.ScaleFactor);

                // Anchored at the figure's own X and Z, scaled, with left and bottom margins.
                PointF ptDeviceLocation = new PointF((float)(objFigureLayout.Figure.ObjectLocation.X * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left),
                                                     (float)(objFigureLayout.Figure.ObjectLocation.Z * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Bottom));
                Size szDeviceSize = new Size(Convert.ToInt32(intWidth), Convert.ToInt32(intHeight));

                this.g.DrawImage(imgSensor, (new RectangleF(ptDeviceLocation, szDeviceSize)));
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Returns a radius-based offset for round figures and 0 for null or other figure types.
        /// </summary>
        private double GetCircularOffset(CFigure fig)
        {
            if (fig == null)
            {
                return 0;
            }

            switch (fig.FigureType)
            {
                case enmFigureType.Spindle:
                    return fig.IsChildFigure ? 0 : fig.Radius;

                case enmFigureType.Circle:
                    // A top-level circle uses its own radius. A child circle uses its own radius
                    // when its siblings are not all circles, and the largest sibling radius when
                    // they are. Example: all-circle siblings with radii 10 and 25 give 25.
                    if (!fig.IsChildFigure)
                    {
                        return fig.Radius;
                    }
                    else if (fig.ParentFigure.ChildFigures.FindAll(f => f.FigureType == enmFigureType.Circle).Count != fig.ParentFigure.ChildFigures.Count)
                    {
                        return fig.Radius;
                    }
                    else
                    {
                        return fig.ParentFigure.ChildFigures.Max(f => f.Radius);
                    }

                // The cast assumes a CircleWithTwist figure type implies the CFigCircleWithTwist
                // class.
                case enmFigureType.CircleWithTwist:
                    CFigCircleWithTwist twistedFigure = (CFigCircleWithTwist)fig;
                    return twistedFigure.GetTwistOuterRadius();

                case enmFigureType.ComplexFigure: return 0;

                default:
                    return 0;


            }
        }

        /// <summary>
        /// Uses the start point of the last step on the last longitudinal line. Horizontally the
        /// picture is centred along that step; vertically it sits above the point by half of (last
        /// transversal step length × scale + picture height). Last() throws on an empty list.
        /// </summary>
        private PointF GetTopRightMultiaxisDevicePos(Size szImageSize)
        {
            CLine topRightLine = this.objFigureLayout.Figure.LongitudinalLines.Last();
            CLine topRightTransLine = this.objFigureLayout.Figure.TransversalLines.Last();

            CStep topRightStep = topRightLine.LastStep;
            CStep topRightTransStep = topRightTransLine.LastStep;

            // ToScaledPoint converts the model point to page pixels with the layout's plane, scale
            // and margin.
            PointF ptTopRightCorner = topRightStep.Point1.ToScaledPoint(this.objFigureLayout.CoordinatePlain, this.objFigureLayout.ScaleFactor, this.objFigureLayout.Margin);

            // Example: a step of 50 at scale 2 (100 px) with a 40 px picture moves right by 30.
            ptTopRightCorner.X = ptTopRightCorner.X + (float)(topRightStep.StepLength * this.objFigureLayout.ScaleFactor - szImageSize.Width) / 2;
            ptTopRightCorner.Y = ptTopRightCorner.Y - (float)(topRightTransStep.StepLength * this.objFigureLayout.ScaleFactor + szImageSize.Height) / 2;

            return ptTopRightCorner;
        }

        /// <summary>
        /// Uses the first step of the first longitudinal and transversal lines, centring the
        /// picture in both directions around that step's start.
        /// </summary>
        private PointF GetBottomLeftMultiAxisDevicePos(Size szImageSize)
        {
            CLine topLeftLine = this.objFigureLayout.Figure.LongitudinalLines.First();
            CLine topLeftTransLine = this.objFigureLayout.Figure.TransversalLines.First();

            CStep topLeftStep = topLeftLine.FirstStep;
            CStep topLeftTransStep = topLeftTransLine.FirstStep;

            PointF ptTopLeftCorner = topLeftStep.Point1.ToScaledPoint(this.objFigureLayout.CoordinatePlain, this.objFigureLayout.ScaleFactor, this.objFigureLayout.Margin);

            // Centring uses the longitudinal step for X and the transversal step for Y: (length ×
            // scale − picture size) / 2 each.
            ptTopLeftCorner.X = ptTopLeftCorner.X + (float)(topLeftStep.StepLength * this.objFigureLayout.ScaleFactor - szImageSize.Width) / 2;
            ptTopLeftCorner.Y = ptTopLeftCorner.Y + (float)(topLeftTransStep.StepLength * this.objFigureLayout.ScaleFactor - szImageSize.Height) / 2;


            return ptTopLeftCorner;
        }

        /// <summary>
        /// Gets the scale factor of the given image for the specified step.
        /// </summary>
        /// <param name="objStep">The step for which the image factor should be calculated.</param>
        /// <param name="img">The image to be scaled.</param>
        /// <returns>The scale factor of the given image.</returns>
        private float GetImageScaleFactor(CStep objStep, Image img)
        {
            // PitchAndRoll figures use a divisor of 2 so the picture covers half the span; other
            // figure types use 1. Directions not handled below return a factor of 1.
            byte bytAddDevices = 1;
            float fltScaleFactor = 1;

            if (objFigureLayout.Figure.FigureType == enmFigureType.PitchAndRoll)
            {
                bytAddDevices = 2;
            }

            switch (objStep.MeasurementDirection)
            {
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    fltScaleFactor
                        = (float)((objStep.StepSize.Width * 2.0 >= objStep.ParentLine.StepDistance ? objStep.StepSize.Width : objStep.StepSize.Length) * objFigureLayout.ScaleFactor / img.Height / bytAddDevices);
                    // For Y measuring directions the factor is based on the span that the
                    // picture's width should cover. On a Table jig that span is StepDistanceX ×
                    // scale; elsewhere it is the XY distance between the step's points × scale.
                    // The span is divided by the picture width and the divisor.
                    if (objFigureLayout.Figure.JigType == enmJigType.Table)
                    {
                        fltScaleFactor = (float)(objFigureLayout.Figure.StepDistanceX * objFigureLayout.ScaleFactor / img.Width / bytAddDevices);
                    }
                    else
                    {
                        fltScaleFactor
                            = (float)(Math.Sqrt(Math.Pow(objStep.Point2.X - objStep.Point1.X, 2) + Math.Pow(objStep.Point2.Y - objStep.Point1.Y, 2)) * objFigureLayout.ScaleFactor / img.Width / bytAddDevices);
                    }
                    break;
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                case enmMeasurementDirection.PosDiagonal:
                case enmMeasurementDirection.NegDiagonal:
                    // Connection figures use the XY distance between the step's points, which
                    // handles steps not aligned with an axis.
                    if (objStep.ParentLine.ParentFigure.IsConnectionFigure)
                    {
                        fltScaleFactor
                            = (float)(Math.Sqrt(Math.Pow(objStep.Point2.X - objStep.Point1.X, 2) + Math.Pow(objStep.Point2.Y - objStep.Point1.Y, 2)) * objFigureLayout.ScaleFactor / img.Width / bytAddDevices);
                    }
                    else
                    {
                        // Otherwise Length is used when twice it reaches the line's step distance,
                        // and Width when it does not. Example: Length 40, StepDistance 50, scale
                        // 2, a 160 px picture give 80 ≥ 50, so 40 × 2 / 160 = 0.5.
                        fltScaleFactor
                            = (float)((objStep.StepSize.Length * 2.0 >= objStep.ParentLine.StepDistance ? objStep.StepSize.Length : objStep.StepSize.Width) * objFigureLayout.ScaleFactor / img.Width / bytAddDevices);
                    }

                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:

                    // Z steps scale by height, so the picture spans the step's Height.
                    fltScaleFactor = (float)(objStep.StepSize.Height * objFigureLayout.ScaleFactor / img.Height / bytAddDevices);
                    break;
                // Circular steps use the chord between the step's points; Z is ignored in every
                // distance here.
                case enmMeasurementDirection.Circular:
                    fltScaleFactor
                                = (float)(Math.Sqrt(Math.Pow(objStep.Point2.X - objStep.Point1.X, 2) + Math.Pow(objStep.Point2.Y - objStep.Point1.Y, 2)) * objFigureLayout.ScaleFactor / img.Width / bytAddDevices);
                    break;

            }
            return fltScaleFactor;
        }

        /// <summary>
        /// Gets the image of a sensor for a given line.
        /// </summary>
        /// <param name="md">The sensor that should be drawn.</param>
        /// <param name="stp">The step where the sensor should be drawn.</param>
        /// <returns>the image of the sensor.</returns>
        private Image GetSensorImage(CMeasurementDevice md, CStep stp)
        {
            // Default overload: the picture is scaled to the step and clamped.
            return GetSensorImage(md, stp, true);
        }

        /// <summary>
        /// Gets the image of a sensor for a given line.
        /// </summary>
        /// <param name="md">The sensor that should be drawn.</param>
        /// <param name="stp">The step where the sensor should be drawn.</param>
        /// <param name="blnScaleImageToStep">Whether the image is scaled to the size of the step.</param>
        /// <returns>the image of the sensor.</returns>
        private Image GetSensorImage(CMeasurementDevice md, CStep stp, bool blnScaleImageToStep)
        {
            // Chooses the device picture by the figure's plane and the absolute inclination
            // direction, then returns a new bitmap. That bitmap is either scaled to the step and
            // clamped, or an unscaled copy. On any exception it returns null.
            try

            {
                CTrace.TraceStartMethod(md, stp);
                // Limits for the scaled picture in pixels. maxWidth also caps height, and it may
                // be lowered to the step length below.
                int maxWidth = 200;
                int minWidth = 15;
                //Load the image of the sensor
                Image imgSensor = md.DeviceImageTop;

                // XY uses the angled top view for X and Y inclination and the plain top view for
                // Z. XZ uses angled front views, with squareness figures choosing top or angled
                // front. YZ uses the side view, the laser picture for LEVEL devices, or angled
                // front views.
                switch (stp.ParentLine.ParentFigure.CoordinatePlain)
                {
                    case enmCoordinatePlain.XY:
                        switch (enmMeasurementDirectionExtensions.Abs(stp.InclinationDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                imgSensor = md.DeviceImageAngTop;
                                break;
                            case enmMeasurementDirection.PosY:
                                imgSensor = md.DeviceImageAngTop;
                                break;
                            case enmMeasurementDirection.PosZ:
                                imgSensor = md.DeviceImageTop;
                                switch (stp.ParentLine.ParentFigure.JigType)
                                {
                                    case enmJigType.JigTriangleRefLeft:
                                    case enmJigType.JigTriangleRefCenter:
                                    case enmJigType.JigTriangleRefRight:
                                        // For Z inclination on triangle jigs, the cap is half the
                                        // scaled step length; for other jigs it is the full step
                                        // length. Example: step 60 at scale 2 gives 60 px on a
                                        // triangle jig.
                                        maxWidth = Convert.ToInt32((stp.StepLength / 2.0) * objFigureLayout.ScaleFactor);
                                        break;
                                    default:
                                        maxWidth = Convert.ToInt32((stp.StepLength) * objFigureLayout.ScaleFactor);
                                        break;
                                }
                                break;
                        }
                        break;
                    case enmCoordinatePlain.XZ:
                        switch (enmMeasurementDirectionExtensions.Abs(stp.InclinationDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                imgSensor = md.DeviceImageAngFront;
                                break;
                            case enmMeasurementDirection.PosY:
                                imgSensor = md.DeviceImageAngFront;
                                break;
                            case enmMeasurementDirection.PosZ:
                                // Z inclination: Angle SCS figures (with or without twist) use the
                                // top view, other squareness figures the angled front view, and
                                // non-squareness figures the plain front view.
                                imgSensor = objFigureLayout.Figure.FigureType.IsSquareness() ?
                                            ((objFigureLayout.Figure.FigureType == enmFigureType.AngleCalsariaSCS
                                                 || objFigureLayout.Figure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist) ? md.DeviceImageTop : md.DeviceImageAngFront) :
                                            md.DeviceImageFront;
                                break;
                        }
                        // Angle SCS figures cap the picture at one scaled step length in every XZ
                        // case, including non-Z inclinations.
                        if (objFigureLayout.Figure.FigureType == enmFigureType.AngleCalsariaSCS || objFigureLayout.Figure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                        {
                            maxWidth = Convert.ToInt32((stp.StepLength) * objFigureLayout.ScaleFactor);
                        }
                        break;
                    case enmCoordinatePlain.YZ:
                        switch (enmMeasurementDirectionExtensions.Abs(stp.InclinationDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                // X inclination in YZ: LEVEL devices show the laser resource
                                // instead of the device's own picture.
                                if (md.MeasurementDeviceType == enmMeasurementDeviceType.CalsariaLEVEL)
                                {
                                    imgSensor = Resources.img_device_laser;
                                }
                                else
                                {
                                    imgSensor = md.DeviceImageRight;
                                }
                                break;
                            case enmMeasurementDirection.PosY:
                                imgSensor = md.DeviceImageAngFront;
                                break;
                            case enmMeasurementDirection.PosZ:
                                imgSensor = md.DeviceImageAngFront;
                                break;
                        }
                        break;
                }


                // Falls back to the plain level resource, returned as is: it is neither scaled nor
                // copied.
                if (imgSensor == null)
                {
                    return Resources.img_blue_level;
                }

                // The four checks run in order (width cap, width floor, height cap, height floor),
                // and a later one can undo an earlier one. Example: 300x60 becomes 200x40 after
                // the width cap. 400x20 becomes 200x10, then the height floor raises it to 300x15,
                // above the cap again.
                if (blnScaleImageToStep)
                {
                    // calulate scale factor
                    float fltScaleFactor = GetImageScaleFactor(stp, imgSensor);

                    // transform image width
                    int intWidth = Convert.ToInt32(imgSensor.Width * fltScaleFactor);
                    // transform image height
                    int intHeight = Convert.ToInt32(imgSensor.Height * fltScaleFactor);

                    //check widthe and height
                    if (intWidth > maxWidth)
                    {
                        // Each check rescales both sides by the same ratio, so the aspect ratio is
                        // kept apart from rounding.
                        fltScaleFactor = ((float)maxWidth) / (float)intWidth;

                        intWidth = Convert.ToInt32(intWidth * fltScaleFactor);
                        intHeight = Convert.ToInt32(intHeight * fltScaleFactor);
                    }

                    // If the width rounded to 0, the ratio is infinite and 0 × infinity is NaN, so
                    // Convert.ToInt32 throws and the catch returns null.
                    if (intWidth < minWidth)
                    {
                        fltScaleFactor = ((float)minWidth) / (float)intWidth;

                        intWidth = Convert.ToInt32(intWidth * fltScaleFactor);
                        intHeight = Convert.ToInt32(intHeight * fltScaleFactor);
                    }

                    // Height is capped by maxWidth too, which bounds tall pictures and turned
                    // pictures.
                    if (intHeight > maxWidth)
                    {
                        fltScaleFactor = ((float)maxWidth) / (float)intHeight;

                        intWidth = Convert.ToInt32(intWidth * fltScaleFactor);
                        intHeight = Convert.ToInt32(intHeight * fltScaleFactor);
                    }

                    if (intHeight < minWidth)
                    {
                        fltScaleFactor = ((float)minWidth) / (float)intHeight;

                        intWidth = Convert.ToInt32(intWidth * fltScaleFactor);
                        intHeight = Convert.ToInt32(intHeight * fltScaleFactor);
                    }

                    // Resamples into a new bitmap of the clamped size. The caller can rotate it
                    // without changing the device's stored picture.
                    imgSensor = new Bitmap(imgSensor, new Size(intWidth, intHeight));

                }
                else
                {
                    // Unscaled copy, so RotateFlip by the caller leaves the device's stored
                    // picture untouched.
                    imgSensor = new Bitmap(imgSensor);

                }
                //Return the correct image
                return imgSensor;
            }
            catch (Exception ex)
            {
                // trace exception
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                // The exception is only traced, not shown. Callers treat a null picture as nothing
                // to draw.
                CTrace.TraceException(this, args);
                return null;
            }
            finally
            {
                // exit method
                CTrace.TraceEndMethod();
            }

        }
        #endregion


        /// <summary>
        /// Releases nothing: neither the Graphics nor the layout passed to the constructor is
        /// disposed here.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
