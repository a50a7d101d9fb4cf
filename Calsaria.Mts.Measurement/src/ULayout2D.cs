/*
 * A WinForms panel that serves as the base for 2D measurement layouts. It draws a title, a pair of
 * axes and a dotted drawing frame, and picks a pen for each measurement step from that step's
 * state. It hit-tests mouse positions against figures, lines, points and connection measurements
 * in one of three coordinate planes. It also drives rubber-band actions such as creating or moving
 * a figure and selecting steps. The pieces share dblScaleFactor, Margin, the drawing-area size
 * that OnResize computes, and objRubberBand. OnPaint holds objSyncLock while it calls the virtual
 * DrawLayout, which here draws only the title. Hit tests flip the mouse Y against
 * fltControlHeight, so they give meaningful results only after a resize has set that field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement;

/// <summary>
/// Painting uses double buffering and user paint, set in the constructor. Subclasses extend
/// DrawLayout, DrawAxisX/Y, DrawScala and DeleteChildFigure.
/// </summary>
public class ULayout2D : Panel
{
    /// <summary>
    /// Pixel distance by which DrawAxisX pushes the X-axis line outward past the left, right and
    /// bottom margins.
    /// </summary>
    protected const int C_MOUSE_THICKNESS = 10;

    /// <summary>
    /// The rubber-band operation in progress, or null when there is none. FocusFigure does nothing
    /// while it is set. MoveFigure reads its source figure, points and action. SetFigureLinkAction
    /// clears it for None and for unlisted actions.
    /// </summary>
    protected CRubberBand objRubberBand;

    protected Pen penGridLines = new(Color.LightGray, 0.5F);

    /// <summary>
    /// DrawAxisY uses this instead of C_MOUSE_THICKNESS. Both are 10, so the two axis lines meet at
    /// (Margin.Left - 10, Height - Margin.Bottom + 10).
    /// </summary>
    protected float C_AXIS_TO_CLIENT_RECTANGLE_OFFSET = 10;

    /// <summary>
    /// Width of the drawing area inside the margins, recomputed on every resize. With a client
    /// width of 400 and left/right margins of 40/20, it is 340.
    /// </summary>
    protected float fltControlWidth;

    /// <summary>
    /// Height inside the margins. Hit tests turn mouse Y into layout Y as fltControlHeight - e.Y.
    /// With a height of 350, a click at y=100 tests y=250 (less 5 for the cursor square).
    /// </summary>
    protected float fltControlHeight;

    /// <summary>
    /// Multiplier from model units to pixels, applied to every coordinate in the hit tests and in
    /// MoveFigure. Only ScaleFactor exposes it, and that property is read-only.
    /// </summary>
    protected double dblScaleFactor = 1;

    protected float fltTransformOffsetX;

    protected float fltTransformOffsetY;

    /// <summary>
    /// True while MoveFigure is dragging a figure. It is reset when MoveFigure finds no rubber band
    /// or no source figure.
    /// </summary>
    protected bool blnIsMoving;

    private Font fntTitleFont;

    private string strTitle = "";

    private Color clrTitleColor = Color.Black;

    private Image imgTitle;

    protected bool blnDrawAxisXOnBottom;

    protected bool blnDrawColored;

    /// <summary>
    /// Selects which two model axes map to screen X and Y: XY uses X/Y, XZ uses X/Z and YZ uses
    /// Y/Z.
    /// </summary>
    private enmCoordinatePlain coordinatePlain = enmCoordinatePlain.XY;

    protected bool blnShowGridLines = true;

    protected bool blnShowAxis = true;

    protected bool blnShowAxisLabels = true;

    protected bool blnShowClientRectangle = true;

    protected bool blnShowTitle = true;

    protected LengthUnit lengthUnit = LengthUnit.mm;

    protected UnitFormatSettings lengtUnitFormat = new(1, 2, false);

    /// <summary>
    /// The current interaction mode. The FigureLinkAction setter changes it through
    /// SetFigureLinkAction, so the cursor and the events stay in step with it.
    /// </summary>
    protected enmRubberBandAction figureLinkAction = enmRubberBandAction.None;

    /// <summary>
    /// OnPaint holds this for the whole of DrawLayout, so code that takes the same lock cannot run
    /// while a frame is being drawn.
    /// </summary>
    protected object objSyncLock = new();

    private IContainer components = null;

    /// <summary>
    /// Built in InitializeComponent with one item. Nothing here attaches it to the control.
    /// </summary>
    protected ContextMenuStrip mnuFigure;

    /// <summary>
    /// The Tag of this item is what mnuDeleteFigure_Click passes to DeleteChildFigure.
    /// </summary>
    protected ToolStripMenuItem mnuDeleteFigure;

    public string Title
    {
        get => strTitle;
        set => strTitle = value;
    }

    public Font TitleFont
    {
        get => fntTitleFont;
        set => fntTitleFont = value;
    }

    public Color TitleColor
    {
        get => clrTitleColor;
        set => clrTitleColor = value;
    }

    public Image TitleImage
    {
        get => imgTitle;
        set => imgTitle = value;
    }

    public enmCoordinatePlain CoordinatePlain
    {
        get => coordinatePlain;
        set => coordinatePlain = value;
    }

    /// <summary>
    /// The setter repaints at once. OnVisibleChanged reloads the field from Config each time the
    /// control becomes visible, which overwrites any value set here before that.
    /// </summary>
    public bool ShowGridLines
    {
        get => blnShowGridLines;
        set
        {
            blnShowGridLines = value;
            Invalidate();
        }
    }

    /// <summary>
    /// Unlike ShowGridLines, this setter does not invalidate, so a change shows only at the next
    /// repaint. The same holds for ShowClientRectangle, ShowTitle and DrawColored.
    /// </summary>
    public bool ShowAxis
    {
        get => blnShowAxis;
        set => blnShowAxis = value;
    }

    public bool ShowAxisLabels
    {
        get => blnShowAxisLabels;
        set
        {
            blnShowAxisLabels = value;
            Invalidate();
        }
    }

    public bool ShowClientRectangle
    {
        get => blnShowClientRectangle;
        set => blnShowClientRectangle = value;
    }

    public bool ShowTitle
    {
        get => blnShowTitle;
        set => blnShowTitle = value;
    }

    /// <summary>
    /// When true, GetPen gives every required, non-make-up step its direction colour, as if it were
    /// measured.
    /// </summary>
    public bool DrawColored
    {
        get => blnDrawColored;
        set => blnDrawColored = value;
    }

    public bool DrawAxisXOnBottom
    {
        get => blnDrawAxisXOnBottom;
        set
        {
            blnDrawAxisXOnBottom = value;
            Invalidate();
        }
    }

    /// <summary>
    /// There is no setter here; the value changes only through the protected field.
    /// </summary>
    public double ScaleFactor => dblScaleFactor;

    public LengthUnit LengthUnit
    {
        get => lengthUnit;
        set => lengthUnit = value;
    }

    public UnitFormatSettings LengthUnitFormat
    {
        get => lengtUnitFormat;
        set => lengtUnitFormat = value;
    }

    /// <summary>
    /// The setter goes through SetFigureLinkAction, which also updates the cursor, may drop the
    /// rubber band and raises the linking events.
    /// </summary>
    public enmRubberBandAction FigureLinkAction
    {
        get => figureLinkAction;
        set => SetFigureLinkAction(value);
    }

    /// <summary>
    /// Raised by FocusFigure with whichever figure, child or parent, actually received focus.
    /// </summary>
    public event FigureEventHandler FocusedFigureChanged;

    /// <summary>
    /// Raised by SetFigureLinkAction and OnFigureLinkChanged. The band passed may be null.
    /// </summary>
    public event FigureLinkChangedEventHandler FigureLinkChanged;

    /// <summary>
    /// Raised only when the link action is set back to None.
    /// </summary>
    public event EventHandler FigureLinkingCompleted;

    /// <summary>
    /// The styles give flicker-free double-buffered user painting and let the panel take focus. The
    /// title font starts as the control's Font at construction time.
    /// </summary>
    public ULayout2D()
    {
        InitializeComponent();
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.Selectable, true);
        fntTitleFont = Font;
    }

    /// <summary>
    /// Centres the title horizontally 5 px below the top edge and draws it in black. With a width
    /// of 400 and a text width of 100, it starts at x=150. A null title or ShowTitle=false skips
    /// drawing.
    /// </summary>
    protected void DrawTitle(PaintEventArgs e)
    {
        if (strTitle == null) return;
        if (!blnShowTitle) return;
        SizeF objSizeF = e.Graphics.MeasureString(strTitle, fntTitleFont);
        RectangleF objRctangleF = new(
            (Width - objSizeF.Width) / 2, 5,
            objSizeF.Width, objSizeF.Height);
        e.Graphics.DrawString(strTitle, fntTitleFont, Brushes.Black, objRctangleF);
    }

    /// <summary>
    /// Draws both axes or neither; there is no switch for each axis on its own.
    /// </summary>
    protected void DrawAxis(PaintEventArgs e)
    {
        if (!blnShowAxis) return;

        DrawAxisX(e);
        DrawAxisY(e);
    }

    /// <summary>
    /// Horizontal axis at the bottom margin. Its colour follows the model axis shown, matching
    /// GetPen: red for X in the XY and XZ planes, blue for Y in YZ. The label sits in the
    /// bottom-right corner, 1 px in from the edges.
    /// </summary>
    public virtual void DrawAxisX(PaintEventArgs e)
    {
        string strLabelAxisX = (CoordinatePlain == enmCoordinatePlain.XY ? "X / "
            : CoordinatePlain == enmCoordinatePlain.XZ ? "X / "
            : "Y / ") + LengthUnit.GetPostfix();

        // Each paint creates a new 3 px pen.
        Pen penAxisX = CoordinatePlain == enmCoordinatePlain.XY || CoordinatePlain == enmCoordinatePlain.XZ ? new(Color.Red, 3f) : new(Color.Blue, 3f);
        SizeF szAxisX = e.Graphics.MeasureString(strLabelAxisX, Font);
        // The line runs from Margin.Left - 10 to Width - Margin.Right + 10 at Height -
        // Margin.Bottom + 10. With a 400x300 client area and margins of 40 left, 20 right and 30
        // bottom, that is (30,280) to (390,280).
        PointF pt1 = (PointF)new Point(Margin.Left - C_MOUSE_THICKNESS, ClientRectangle.Height - Margin.Bottom + C_MOUSE_THICKNESS);
        PointF pt2 = (PointF)new Point(ClientRectangle.Width - Margin.Right + C_MOUSE_THICKNESS, ClientRectangle.Height - Margin.Bottom + C_MOUSE_THICKNESS);
        e.Graphics.DrawLine(penAxisX, pt1, pt2);
        e.Graphics.DrawString(strLabelAxisX, Font, CoordinatePlain == enmCoordinatePlain.XY || CoordinatePlain == enmCoordinatePlain.XZ ? Brushes.Red : Brushes.Blue,
            new PointF(ClientRectangle.Width - szAxisX.Width - 1, ClientRectangle.Height - szAxisX.Height - 1));
    }

    /// <summary>
    /// Vertical axis at the left margin. It is labelled Y and drawn in blue for XY; otherwise it is
    /// labelled Z and drawn in green. It runs from the shared bottom-left corner up to Margin.Top -
    /// 10.
    /// </summary>
    public virtual void DrawAxisY(PaintEventArgs e)
    {
        string strLabelAxisY = (CoordinatePlain == enmCoordinatePlain.XY ? "Y / "
            : CoordinatePlain == enmCoordinatePlain.XZ ? "Z / "
            : "Z / ") + " " + LengthUnit.GetPostfix();

        Pen penAxisY = CoordinatePlain == enmCoordinatePlain.XY ? new Pen(Color.Blue, 3f) : new Pen(Color.Green, 3f);
        SizeF szAxisY = e.Graphics.MeasureString(strLabelAxisY, Font);
        PointF pt3 = new(Margin.Left - C_AXIS_TO_CLIENT_RECTANGLE_OFFSET, ClientRectangle.Height - Margin.Bottom + C_AXIS_TO_CLIENT_RECTANGLE_OFFSET);
        PointF pt4 = new(Margin.Left - C_AXIS_TO_CLIENT_RECTANGLE_OFFSET, Margin.Top - C_AXIS_TO_CLIENT_RECTANGLE_OFFSET);
        e.Graphics.DrawLine(penAxisY, pt3, pt4);
        // The label's right edge touches the top end of the axis line, and its top aligns with
        // that end.
        e.Graphics.DrawString(strLabelAxisY, Font, CoordinatePlain == enmCoordinatePlain.XY ? Brushes.Blue : Brushes.Green,
            new PointF(pt4.X - szAxisY.Width, pt4.Y));
    }

    /// <summary>
    /// Dotted frame around the drawing area. It starts 2 px left of the left margin and is 2 px
    /// larger than fltControlWidth/Height, so it depends on OnResize having run.
    /// </summary>
    protected void DrawClientRectangle(PaintEventArgs e)
    {
        if (!blnShowClientRectangle) return;

        Pen objClientPen = new(Color.Black, 1f);
        objClientPen.DashStyle = DashStyle.Dot;
        e.Graphics.DrawRectangle(objClientPen, new Rectangle(new Point(Margin.Left - 2, Margin.Top), new Size(Convert.ToInt32(fltControlWidth + 2), Convert.ToInt32(fltControlHeight + 2))));
        objClientPen.Dispose();
        objClientPen = null;
    }

    /// <summary>
    /// Returns a new pen on each call, so the caller owns and disposes it. The designer always gets
    /// a thin black pen. X and Y get a 2 px black pen with a filled arrow end cap (width 5, height
    /// 10); Z gets no cap; any other value gets 1 px.
    /// </summary>
    protected Pen GetAxisPen(enmAxis axis)
    {
        if (DesignMode)
            return new Pen(Color.Black, 1f);

        switch (axis)
        {
            case enmAxis.X:
                {
                    Pen pn = new(Color.Black, 2);
                    pn.CustomEndCap = new AdjustableArrowCap(5, 10, true);
                    return pn;
                }

            case enmAxis.Y:
                {
                    Pen pn = new(Color.Black, 2);
                    pn.CustomEndCap = new AdjustableArrowCap(5, 10, true);
                    return pn;
                }

            case enmAxis.Z:
                return new Pen(Color.Black, 2);

            default:
                return new Pen(Color.Black, 1);
        }
    }

    /// <summary>
    /// Same as the full overload with hover highlighting taken into account.
    /// </summary>
    protected Pen GetPen(CStep objStep)
    {
        return GetPen(objStep, false);
    }

    /// <summary>
    /// Picks a step pen through an ordered chain where the first match wins. Make-up lines come
    /// first, then non-required lines, then measured or coloured steps, then disabled steps, then
    /// figures being measured, then an explicit line colour, and finally hover, sub-focus, focus
    /// and the default. blnIgnoreMuseHoover suppresses only the two hover branches. Each call
    /// returns a new pen that the caller owns.
    /// </summary>
    protected Pen GetPen(CStep objStep, bool blnIgnoreMuseHoover)
    {
        if (objStep.ParentLine.LineType.IsMakeUpLine())
            return new Pen(Color.Black, Config.MeasurementLayout.NotMeasuredStep.LineThickness);

        if (!objStep.ParentLine.IsRequired)
            return new Pen(objStep.ParentLine.LineColor.Value, (float)objStep.ParentLine.LineThickness);

        // && binds tighter than ||, so this reads: measured, or DrawColored, or (a Calsaria2D
        // figure that is measured).
        if (objStep.IsMeasured || blnDrawColored || objStep.ParentLine.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D && objStep.ParentLine.ParentFigure.IsMeasured)
        {
            Color clrPen = Color.DarkGray;

            if (objStep.ParentLine.LineType == enmLineType.ConnectionLine)
                clrPen = Color.Brown;
            else
            {
                // Abs() reduces the direction to one of the Pos* values below. X is red, Y blue, Z
                // green, diagonal violet and anything else dark gray; a disabled step is light
                // gray in every case.
                switch (objStep.DeviceDirection.Abs())
                {
                    case (enmMeasurementDirection.PosX):
                        {
                            clrPen = objStep.IsDisabled ? Color.LightGray : Color.Red;
                            break;
                        }

                    case (enmMeasurementDirection.PosY):
                        {
                            clrPen = objStep.IsDisabled ? Color.LightGray : Color.Blue;
                            break;
                        }

                    case (enmMeasurementDirection.PosZ):
                        {
                            clrPen = objStep.IsDisabled ? Color.LightGray : Color.Green;
                            break;
                        }

                    case (enmMeasurementDirection.PosDiagonal):
                        {
                            clrPen = objStep.IsDisabled ? Color.LightGray : Color.DarkViolet;
                            break;
                        }

                    default:
                        {
                            clrPen = objStep.IsDisabled ? Color.LightGray : Color.DarkGray;
                            break;
                        }
                }
            }

            // An explicit line colour replaces the direction colour for enabled steps. The
            // exception is a figure whose own parent is a measuring beam of either kind: those
            // keep the direction colour at the standard measured thickness.
            if (objStep.ParentLine.LineColor.HasValue && !objStep.IsDisabled)
            {
                if (objStep.ParentLine.ParentFigure.ParentFigure != null)
                {
                    if (objStep.ParentLine.ParentFigure.ParentFigure.FigureType == enmFigureType.MeasuringBeam
                        || objStep.ParentLine.ParentFigure.ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                    {
                        return new Pen(clrPen, Config.MeasurementLayout.MeasuredStep.LineThickness);
                    }
                }

                return new Pen(objStep.ParentLine.LineColor.Value, (float)objStep.ParentLine.LineThickness);
            }

            // Sub-focus is tested before focus, so a step that has both flags is drawn with the
            // sub-focused thickness.
            if (objStep.IsSubFocused)
            {
                return new Pen(clrPen, Config.MeasurementLayout.MeasuredStep.LineThicknessSubFocused);
            }

            if (objStep.IsFocused)
                return new Pen(clrPen, Config.MeasurementLayout.MeasuredStep.LineThicknessFocused);

            return new Pen(clrPen, Config.MeasurementLayout.MeasuredStep.LineThickness);
        }

        // Disabled, not-measured steps are always light gray; only the thickness varies with
        // hover, sub-focus and focus, in that order.
        if (objStep.IsDisabled)
        {
            if (objStep.ParentLine.IsMouseHovered && !blnIgnoreMuseHoover)
            {
                return new Pen(Color.LightGray, Config.MeasurementLayout.DisabledStep.LineThicknessHovered);
            }

            if (objStep.IsSubFocused)
            {
                return new Pen(Color.LightGray, Config.MeasurementLayout.DisabledStep.LineThicknessSubFocused);
            }

            if (objStep.IsFocused)
                return new Pen(Color.LightGray, Config.MeasurementLayout.DisabledStep.LineThicknessFocused);

            return new Pen(Color.LightGray, Config.MeasurementLayout.DisabledStep.LineThickness);
        }

        // A child figure takes its measuring state from its parent figure, so every part of a
        // complex figure is drawn the same way during a measurement.
        if (objStep.ParentLine.ParentFigure.IsChildFigure ? objStep.ParentLine.ParentFigure.ParentFigure.IsMeasuring
            : objStep.ParentLine.ParentFigure.IsMeasuring)
        {
            // Only the next step of a geometry measurement is highlighted, with a 6 px yellow pen.
            // Every other step of a figure under measurement is drawn 1.8 px black.
            if (!objStep.IsNextStep || !objStep.ParentLine.ParentFigure.IsGeometryMeasurement)
                return new Pen(Color.Black, 1.8f);
            return new Pen(Color.Yellow, 6f);
        }

        // For not-measured steps, an explicit line colour wins over hover and focus styling.
        if (objStep.ParentLine.LineColor.HasValue) return new Pen(objStep.ParentLine.LineColor.Value, (float)objStep.ParentLine.LineThickness);

        // From here on, the next step is drawn in yellow and the others in black, with thickness
        // from the NotMeasuredStep settings.
        if (objStep.ParentLine.IsMouseHovered && !blnIgnoreMuseHoover)
        {
            return new Pen(objStep.IsNextStep ? Color.Yellow : Color.Black, Config.MeasurementLayout.NotMeasuredStep.LineThicknessHovered);
        }

        if (objStep.IsSubFocused)
        {
            return new Pen(objStep.IsNextStep ? Color.Yellow : Color.Black, Config.MeasurementLayout.NotMeasuredStep.LineThicknessSubFocused);
        }

        if (objStep.IsFocused)
            return new Pen(objStep.IsNextStep ? Color.Yellow : Color.Black, Config.MeasurementLayout.NotMeasuredStep.LineThicknessFocused);

        return new Pen(Color.Black, Config.MeasurementLayout.NotMeasuredStep.LineThickness);
    }

    /// <summary>
    /// Rounds range/targetSteps to a 1-2-5 scale step. The raw step is split into a power of ten
    /// and a mantissa, the mantissa is rounded half-up to an integer, and that integer is snapped
    /// to 1, 2, 5 or 10. Example: range 730 with 10 steps gives 73, power 10, mantissa 7.3 rounded
    /// to 7, snapped to 10, result 100. A mantissa of 1.4 rounds to 1 and stays 1.
    /// </summary>
    protected float CalculateStepSize(float fltRange, float fltTargetSteps)
    {
        float fltStepSize = fltRange / fltTargetSteps;
        float fltBaseValue = (float)Math.Floor(Math.Log10(fltStepSize));
        float fltAbstuffung = (float)Math.Pow(10, fltBaseValue);
        // The cast truncates after adding 0.5, so a mantissa in [1,10) becomes an integer from 1
        // to 10. A result of 3, 4 or 5 becomes 5, and 6 to 10 become 10.
        float fltResult = (int)((fltStepSize / fltAbstuffung) + 0.5);
        if (fltResult > 5) fltResult = 10;
        else if (fltResult > 2) fltResult = 5;
        else if (fltResult > 1) fltResult = 2;

        return fltResult * fltAbstuffung;
    }

    /// <summary>
    /// Snapshot at the control's own pixel size.
    /// </summary>
    public Image GetImage()
    {
        return GetImage(1);
    }

    /// <summary>
    /// Renders DrawLayout into an off-screen bitmap of client size and adds a 1 px dark-gray frame
    /// inset by 1. It then returns a resized copy scaled by the factor, so 400x300 at 2 becomes
    /// 800x600.
    /// </summary>
    public Image GetImage(float fltScaleFactor)
    {
        Bitmap objBitmap = new(ClientRectangle.Width, ClientRectangle.Height);
        Graphics objGraphics = Graphics.FromImage(objBitmap);
        DrawLayout(new PaintEventArgs(objGraphics, ClientRectangle));

        // Resets the transform so the frame is drawn in raw pixel coordinates, whatever transform
        // DrawLayout left on the Graphics.
        objGraphics.ResetTransform();
        objGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

        objGraphics.DrawRectangle(new Pen(Color.DarkGray, 1f), 1, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);

        Bitmap objBitmapToZoom = new(objBitmap, new Size(Convert.ToInt32(ClientRectangle.Width * fltScaleFactor), Convert.ToInt32(ClientRectangle.Height * fltScaleFactor)));

        objGraphics.Dispose();
        objGraphics = null;
        return objBitmapToZoom;
    }

    protected CFigure GetHitTestFigure(MouseEventArgs e, List<CFigure> lstFigures)
    {
        return GetHitTestFigure(e, lstFigures, new CPoint3D(0, 0, 0));
    }

    /// <summary>
    /// Tests the figures in list order and returns the first one whose graphics path region touches
    /// a 10x10 square centred on the cursor. It returns null when none does.
    /// </summary>
    protected CFigure GetHitTestFigure(MouseEventArgs e, List<CFigure> lstFigures, CPoint3D ptOffset)
    {
        foreach (CFigure objFigure in lstFigures)
        {
            GraphicsPath gp = new GraphicsPath();
            GraphicsPath path = objFigure.GetGraphicPath(dblScaleFactor, Margin, CoordinatePlain);

            // The cursor square uses flipped Y in the same coordinate space as GetGraphicPath.
            // With fltControlHeight=350 and e.Y=100, the square spans y 245 to 255.
            RectangleF rect = new RectangleF(e.X - 5, fltControlHeight - e.Y - 5, 10, 10);
            Region region = new Region(path);
            if (region.IsVisible(rect))
            {
                return objFigure;
            }
        }
        return null;
    }

    protected List<CFigure> GetHitTestFigures(MouseEventArgs e, List<CFigure> lstFigures)
    {
        return GetHitTestFigures(e, lstFigures, new CPoint3D(0, 0, 0));
    }

    /// <summary>
    /// Collects every figure whose bounding box, projected onto the current plane, intersects the
    /// cursor square. Results keep list order. Figure location is shifted by Margin.Left in X and
    /// by -Margin.Top in Y; ptOffset is added only in the XY plane.
    /// </summary>
    protected List<CFigure> GetHitTestFigures(MouseEventArgs e, List<CFigure> lstFigures, CPoint3D ptOffset)
    {
        List<CFigure> lstResult = new List<CFigure>();
        foreach (CFigure objFigure in lstFigures)
        {
            RectangleF rectFigure = new RectangleF();
            switch (CoordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    {
                        // Example for XY: location (10,20) at scale 2 with margins 40 left and 20
                        // top gives a box corner at (60,20). Length 50 and width 30 give a 100x60
                        // box.
                        rectFigure.Location = new PointF((float)((objFigure.ObjectLocation.X + ptOffset.X) * dblScaleFactor + Margin.Left),
                            (float)((objFigure.ObjectLocation.Y + ptOffset.Y) * dblScaleFactor - Margin.Top));
                        rectFigure.Size = new SizeF((float)(objFigure.ObjectSize.Length * dblScaleFactor), (float)(objFigure.ObjectSize.Width * dblScaleFactor));
                        break;
                    }

                case enmCoordinatePlain.XZ:
                    {
                        rectFigure.Location = new PointF((float)(objFigure.ObjectLocation.X * dblScaleFactor + Margin.Left),
                            (float)(objFigure.ObjectLocation.Z * dblScaleFactor - Margin.Top));
                        rectFigure.Size = new SizeF((float)(objFigure.ObjectSize.Length * dblScaleFactor), (float)(objFigure.ObjectSize.Height * dblScaleFactor));
                        break;
                    }

                case enmCoordinatePlain.YZ:
                    {
                        rectFigure.Location = new PointF((float)(objFigure.ObjectLocation.Y * dblScaleFactor + Margin.Left),
                            (float)(objFigure.ObjectLocation.Z * dblScaleFactor - Margin.Top));
                        rectFigure.Size = new SizeF((float)(objFigure.ObjectSize.Width * dblScaleFactor), (float)(objFigure.ObjectSize.Height * dblScaleFactor));
                        break;
                    }
            }

            RectangleF objMouseCursor = new RectangleF(e.X - 5, fltControlHeight - e.Y - 5, 10, 10);

            if (rectFigure.IntersectsWith(objMouseCursor))
            {
                lstResult.Add(objFigure);
            }
        }
        return lstResult;
    }

    /// <summary>
    /// Clears the hover flag on the first hovered line only; it does not set the flag on the line
    /// it finds. Circle lines are skipped, and the first remaining line whose box meets the cursor
    /// square is returned.
    /// </summary>
    protected CLine GetHitTestLine(CFigure objFigure, MouseEventArgs e)
    {
        if (objFigure == null) return null;
        CLine objHoveredLine = objFigure.Lines.FirstOrDefault(l => l.IsMouseHovered);
        if (objHoveredLine != null) objHoveredLine.IsMouseHovered = false;

        IEnumerable<CLine> lstToCheck = objFigure.Lines.Where(p => p.LineType != enmLineType.CircleLine);
        foreach (CLine objLine in lstToCheck)
        {
            RectangleF rectLine = new RectangleF();
            // Only the XY plane gets a box here. In other planes the rectangle stays empty at the
            // origin.
            if (CoordinatePlain == enmCoordinatePlain.XY)
            {
                rectLine.Location = new PointF((float)(objLine.LineLocation.X * dblScaleFactor + Margin.Left),
                    (float)(objLine.LineLocation.Y * dblScaleFactor - Margin.Top));
                rectLine.Size = new SizeF((float)(objLine.LineSize.Length * dblScaleFactor), (float)(objLine.LineSize.Width * dblScaleFactor));
            }
            RectangleF objMouseCursor = new RectangleF(e.X - 5, fltControlHeight - e.Y - 5, 10, 10);

            if (rectLine.IntersectsWith(objMouseCursor))
            {
                return objLine;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the step endpoints of the line that fall inside the cursor square. A step can add
    /// both its endpoints, and endpoints shared between steps can appear more than once. A null
    /// line gives an empty list.
    /// </summary>
    protected List<CPoint3DEx> GetHitTestPoint(CLine objLine, MouseEventArgs e)
    {
        if (objLine == null) return new List<CPoint3DEx>();

        // The smallest X over all points of the figure, or of its parent for a child figure,
        // capped at 0. Negative coordinates are shifted so the minimum lands on 0, while a figure
        // that is all positive is not shifted: a minimum of -15 shifts by +15, and a minimum of 5
        // gives 0.
        double dblMinimumX = Math.Min(objLine.ParentFigure.IsChildFigure ? objLine.ParentFigure.ParentFigure.GetAllPoints().Min(p => p.X) : objLine.ParentFigure.GetAllPoints().Min(p => p.X), 0);
        double dblMinimumY = Math.Min(objLine.ParentFigure.IsChildFigure ? objLine.ParentFigure.ParentFigure.GetAllPoints().Min(p => p.Y) : objLine.ParentFigure.GetAllPoints().Min(p => p.Y), 0);

        List<CPoint3DEx> lstResult = new List<CPoint3DEx>();
        foreach (CStep objStep in objLine.Steps)
        {
            RectangleF rectPOint1 = new RectangleF();
            RectangleF rectPOint2 = new RectangleF();
            if (CoordinatePlain == enmCoordinatePlain.XY)
            {
                rectPOint1.Location = new PointF((float)((objStep.Point1.X - dblMinimumX) * dblScaleFactor + Margin.Left), (float)((objStep.Point1.Y - dblMinimumY) * dblScaleFactor - Margin.Top));
                rectPOint2.Location = new PointF((float)((objStep.Point2.X - dblMinimumX) * dblScaleFactor + Margin.Left), (float)((objStep.Point2.Y - dblMinimumY) * dblScaleFactor - Margin.Top));
            }

            RectangleF objMouseCursor = new RectangleF(e.X - 5, fltControlHeight - e.Y - 5, 10, 10);

            // The point rectangles have zero size, so IntersectsWith is true only when the point
            // lies strictly inside the 10x10 cursor square.
            if (rectPOint1.IntersectsWith(objMouseCursor))
            {
                lstResult.Add(objStep.Point1);
            }

            if (rectPOint2.IntersectsWith(objMouseCursor))
            {
                lstResult.Add(objStep.Point2);
            }
        }
        return lstResult;
    }

    /// <summary>
    /// Returns the connection measurements of the figure whose segment passes within a 5 px stroke
    /// of the mouse position, using flipped Y. The shared path is reset before each segment so that
    /// only one segment is tested at a time. Only the XY plane builds a segment.
    /// </summary>
    protected List<CConnectionMeasurement> HitTestConnectionMeasurement(CFigure objFigure, CPoint3D ptOffset, MouseEventArgs e)
    {
        if (objFigure == null) return new List<CConnectionMeasurement>();

        List<CConnectionMeasurement> lstResult = new List<CConnectionMeasurement>();
        if (objFigure.ConnectionMeasurements.Count == 0) return lstResult;

        GraphicsPath gp = new GraphicsPath();
        foreach (CConnectionMeasurement connectionMeasurement in objFigure.ConnectionMeasurements)
        {
            switch (coordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    {
                        PointF pt1 = new PointF((float)((connectionMeasurement.Point1.X + ptOffset.X) * dblScaleFactor + Margin.Left), (float)((connectionMeasurement.Point1.Y + ptOffset.Y) * dblScaleFactor - Margin.Top));
                        PointF pt2 = new PointF((float)((connectionMeasurement.Point2.X + ptOffset.X) * dblScaleFactor + Margin.Left), (float)((connectionMeasurement.Point2.Y + ptOffset.Y) * dblScaleFactor - Margin.Top));
                        gp.Reset();
                        gp.AddLine(pt1, pt2);
                        break;
                    }
                case enmCoordinatePlain.XZ:
                    {
                        break;
                    }
                case enmCoordinatePlain.YZ:
                    {
                        break;
                    }
            }

            if (gp.IsOutlineVisible(e.X, (this.fltControlHeight - e.Y), new Pen(Color.Black, 5f)))
                lstResult.Add(connectionMeasurement);
        }
        gp.Dispose();
        gp = null;
        return lstResult;
    }

    protected void FocusFigure(CFigure objFigure, MouseEventArgs e)
    {
        FocusFigure(objFigure, new CPoint3D(0, 0, 0), e);
    }

    /// <summary>
    /// Acts only on a left click with no rubber band active. If the click lands on a child figure
    /// and that child's parent is a complex figure, the child is focused; otherwise the whole
    /// figure is. FocusedFigureChanged reports whichever was focused.
    /// </summary>
    protected void FocusFigure(CFigure objFigure, CPoint3D ptLocationOffset, MouseEventArgs e)
    {
        if (objFigure == null || objRubberBand != null || e.Button != MouseButtons.Left) return;
        CFigure objFig = GetHitTestFigure(e, objFigure.ChildFigures, ptLocationOffset);

        if (objFig != null && objFig.ParentFigure.IsComplexFigure)
        {
            objFig.Focus();
            if (FocusedFigureChanged != null) FocusedFigureChanged(this, objFig);
            return;
        }
        objFigure.Focus();
        if (FocusedFigureChanged != null) FocusedFigureChanged(this, objFigure);
    }

    /// <summary>
    /// Hover handling for complex figures that are not being measured. It first looks for a step
    /// endpoint under the cursor, which selects a connection figure or the owning child figure,
    /// then falls back to a line hit on each child. It marks the hovered figure and repaints. When
    /// nothing is hit, it restores the arrow cursor and clears hover on the children. Exceptions
    /// are traced and shown, not thrown.
    /// </summary>
    protected void HooverFigure(CFigure fig, MouseEventArgs e)
    {
        if (fig == null) return;
        try
        {
            if (fig.IsMeasuring || !fig.IsComplexFigure) return;

            CFigure objPositionFigure = null;
            List<CPoint3DEx> lstHitTestPoints = new List<CPoint3DEx>();
            //reset
            foreach (CPoint3DEx pt in fig.GetAllPoints())
            {
                pt.IsMouseHovered = false;
            }

            // Only the first line with hit points is used; every path through this block ends in
            // break.
            foreach (CLine objLine in fig.Lines)
            {
                lstHitTestPoints = GetHitTestPoint(objLine, e);
                if (lstHitTestPoints.Count > 0)
                {
                    List<CFigure> lstConnextions = fig.ChildFigures.FindAll(p => p.IsConnectionFigure);
                    // The hand cursor and point highlight appear only while connections can still
                    // be added. With 4 non-connection children and 2 connections, 2 < 3 holds; at
                    // 3 connections it no longer does. ConnectPoints must also be set.
                    if (lstConnextions.Count < fig.ChildFigures.Where(p => !p.IsConnectionFigure).Count() - 1 && fig.ConnectPoints)
                    {
                        if (lstHitTestPoints.Count > 0)
                        {
                            Cursor = Cursors.Hand;
                            lstHitTestPoints.First().IsMouseHovered = true;
                        }
                    }

                    foreach (CFigure p in lstConnextions)
                    {
                        foreach (CPoint3DEx ptp in p.GetAllPoints())
                        {
                            // Points are compared after rounding each coordinate to 3 decimals,
                            // away from zero. Thus 1.0004 and 0.9996 both match as 1.000, while
                            // 1.0004 and 1.0006 do not.
                            if (Math.Round(ptp.X, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHitTestPoints.First().X, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(ptp.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHitTestPoints.First().Y, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(ptp.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHitTestPoints.First().Z, 3, MidpointRounding.AwayFromZero))
                            {
                                objPositionFigure = p;
                                break;
                            }
                        }
                        if (objPositionFigure != null) break;
                    }
                    if (objPositionFigure != null) break;
                    // No connection figure shares the point, so the hovered figure is the one that
                    // owns the hit point's step.
                    objPositionFigure = lstHitTestPoints.First().ParentStep.ParentLine.ParentFigure;
                    break;
                }
            }
            if (objPositionFigure == null)
                foreach (CFigure p in fig.ChildFigures)
                {
                    CLine objHoveredLine = GetHitTestLine(p, e);
                    if (objHoveredLine != null)
                    {
                        objPositionFigure = objHoveredLine.ParentFigure;
                        break;
                    }
                }

            if (objPositionFigure != null)
            {
                objPositionFigure.IsMouseHoovered = true;

                // When a connection figure is hovered through a point, each ordinary child figure
                // that has a point equal to it (rounded to 3 decimals) is highlighted too. The
                // inner break marks each child at most once.
                if (objPositionFigure.IsConnectionFigure)
                {
                    if (lstHitTestPoints.Count() > 0)
                    {
                        foreach (CFigure p in fig.ChildFigures.Where(p => !p.IsConnectionFigure))
                        {
                            foreach (CPoint3DEx ptp in p.GetAllPoints())
                            {
                                if (Math.Round(ptp.X, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHitTestPoints.First().X, 3, MidpointRounding.AwayFromZero) &&
                                    Math.Round(ptp.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHitTestPoints.First().Y, 3, MidpointRounding.AwayFromZero) &&
                                    Math.Round(ptp.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHitTestPoints.First().Z, 3, MidpointRounding.AwayFromZero))
                                {
                                    p.IsMouseHoovered = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                Invalidate();
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                // Repaints only if some child was hovered, which avoids a paint on every mouse
                // move over empty space.
                List<CFigure> lstToUnHovered = fig.ChildFigures.FindAll(f => f.IsMouseHoovered);
                if (lstToUnHovered.Count > 0)
                {
                    foreach (CFigure objLTU8 in lstToUnHovered)
                        objLTU8.IsMouseHoovered = false;
                    Invalidate();
                }
            }
        }
        catch (Exception ex)
        {
            ErrorEventArguments e1 = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            CTrace.TraceException(this, e1);
            CException.ShowException(e1);
        }
    }

    /// <summary>
    /// Applies a mouse move to the rubber band's source figure. It does nothing while the parent
    /// figure is measuring or connecting points. UpdateFigure is cleared before the figure's
    /// location changes.
    /// </summary>
    protected void MoveFigure(MouseEventArgs e)
    {
        if (objRubberBand == null)
        {
            blnIsMoving = false;
            return;
        }

        if (objRubberBand.SourceFigure == null)
        {
            blnIsMoving = false;
            return;
        }

        CFigure fig = objRubberBand.SourceFigure;
        if (fig == null) return;
        if (fig.ParentFigure != null && (fig.ParentFigure.IsMeasuring || fig.ParentFigure.ConnectPoints))
            return;

        fig.UpdateFigure = false;

        switch (objRubberBand.FigureLinkType)
        {
            case enmRubberBandAction.CreateFigure:
                {
                    // Converts the mouse position to model units with Y flipped against the full
                    // client height. For a mouse at (140,100), margins 40 left and 20 top, height
                    // 400 and scale 2, this gives X=50 and Y=140.
                    fig.ObjectLocation.X = ((double)e.X - Margin.Left) / dblScaleFactor;
                    fig.ObjectLocation.Y = (ClientRectangle.Height - (double)e.Y - Margin.Top) / dblScaleFactor;
                    fig.CreateFigure();
                    Refresh();
                    break;
                }

            case enmRubberBandAction.MoveFigure:
                {
                    blnIsMoving = true;

                    // The new position comes from StartPoint as stored by the previous call, less
                    // the grab offset. StartPoint is then replaced with the current mouse position
                    // for the next call.
                    double l = (objRubberBand.StartPoint.X - Margin.Left - objRubberBand.Offset.X) / dblScaleFactor;
                    double t = (ClientRectangle.Height - objRubberBand.StartPoint.Y - Margin.Top - objRubberBand.Offset.Y) / dblScaleFactor;

                    // Clamping at 0 keeps the figure from moving to negative model coordinates.
                    fig.ObjectLocation.X = Math.Max(0, l);
                    fig.ObjectLocation.Y = Math.Max(0, t);

                    objRubberBand.StartPoint = new CPoint3D(e.X, e.Y, 0);

                    // Rebuilding the parent keeps a complex figure consistent with its moved child
                    // and marks the measurement as unsaved.
                    if (fig.ParentFigure != null)
                    {
                        fig.ParentFigure.CreateFigure();
                        fig.ParentFigure.ParentMeasurement.IsSaved = false;
                    }
                    Refresh();

                    // Refresh repaints synchronously first. ToList copies the open forms before
                    // their grids are refreshed.
                    foreach (FSubFigures objFormSubFigures in Application.OpenForms.OfType<FSubFigures>().ToList())
                        objFormSubFigures.RefreshGrid();

                    break;
                }
        }
    }

    /// <summary>
    /// Stores the mode and sets the cursor for it. None and unlisted modes drop the rubber band;
    /// merge, link and assessment modes keep it. FigureLinkChanged is raised on every call with the
    /// current band, and FigureLinkingCompleted follows only for None.
    /// </summary>
    protected void SetFigureLinkAction(enmRubberBandAction figureLinkAction)
    {
        this.figureLinkAction = figureLinkAction;
        switch (figureLinkAction)
        {
            case enmRubberBandAction.None:
                {
                    objRubberBand = null;
                    Cursor = Cursors.Default;
                    break;
                }

            case enmRubberBandAction.MergeFigures:
                {
                    Cursor = Cursors.Cross;
                    break;
                }

            case enmRubberBandAction.MeasurementLink:
                {
                    Cursor = Cursors.Hand;
                    break;
                }

            case enmRubberBandAction.Assessment:
            case enmRubberBandAction.AddAssessment:
                {
                    Cursor = Cursors.Default;
                    break;
                }

            default:
                {
                    objRubberBand = null;
                    Cursor = Cursors.Default;
                    break;
                }
        }

        if (FigureLinkChanged != null)
            FigureLinkChanged(this, objRubberBand);
        if (FigureLinkingCompleted != null && figureLinkAction == enmRubberBandAction.None)
            FigureLinkingCompleted(this, new EventArgs());
    }

    /// <summary>
    /// Draws the selection rectangle only while a band exists and asks to be drawn. The band points
    /// are used as raw screen coordinates, with no margin or Y flip.
    /// </summary>
    protected void DrawRubberRectangle(Graphics g)
    {
        if (objRubberBand == null) return;
        if (!objRubberBand.DrawRubberBand) return;

        Pen penFigLink = new Pen(Brushes.Gray, 2f);
        penFigLink.DashStyle = DashStyle.DashDotDot;
        Rectangle rectFigLink = GetNormalizedRectangle(objRubberBand.StartPoint.ToPoint(), objRubberBand.EndPoint.ToPoint());
        g.DrawRectangle(penFigLink, rectFigLink);
        penFigLink.Dispose();
    }

    /// <summary>
    /// Unlike the rectangle, the link line is drawn whenever a band exists, without checking
    /// DrawRubberBand.
    /// </summary>
    protected void DrawMeasurementLink(Graphics g)
    {
        if (objRubberBand == null) return;

        Pen penFigLink = new Pen(Brushes.Gray, 2f);
        penFigLink.DashStyle = DashStyle.DashDot;
        g.DrawLine(penFigLink, objRubberBand.StartPoint.ToPoint(), objRubberBand.EndPoint.ToPoint());

        penFigLink.Dispose();
    }

    //Returns a normalized rectangle from points
    protected Rectangle GetNormalizedRectangle(Point pt1, Point pt2)
    {
        // Takes the smaller coordinate as origin and the difference as size, so (50,80) and
        // (10,20) give X=10, Y=20, W=40, H=60. Equal coordinates give zero size.
        Rectangle rectResult = new Rectangle();

        if (pt1.X < pt2.X)
        {
            rectResult.X = pt1.X;
            rectResult.Width = pt2.X - pt1.X;
        }
        else
        {
            rectResult.X = pt2.X;
            rectResult.Width = pt1.X - pt2.X;
        }

        if (pt1.Y < pt2.Y)
        {
            rectResult.Y = pt1.Y;
            rectResult.Height = pt2.Y - pt1.Y;
        }
        else
        {
            rectResult.Y = pt2.Y;
            rectResult.Height = pt1.Y - pt2.Y;
        }

        return rectResult;
    }

    /// <summary>
    /// Returns each step with at least one endpoint inside the rubber-band rectangle. Each step is
    /// added at most once, in line and step order.
    /// </summary>
    protected List<CStep> GetRubberBandSelectedSteps(CFigure fig, CRubberBand objFigureLink)
    {
        List<CStep> lstResult = new List<CStep>();

        RectangleF objRectangle = GetNormalizedRectangle(objFigureLink.StartPoint.ToPoint(), objFigureLink.EndPoint.ToPoint());
        foreach (CLine objLine in fig.Lines)
        {
            foreach (CStep objStep in objLine.Steps)
            {
                PointF pt1 = new PointF();
                PointF pt2 = new PointF();
                switch (CoordinatePlain)
                {
                    case enmCoordinatePlain.XY:
                        {
                            // Here Y is not flipped and Margin.Top is added, which matches the
                            // unflipped screen points of the band. For example, a point (10,20) at
                            // scale 2 with margins 40/20 maps to (60,60).
                            pt1 = new PointF((float)(objStep.Point1.X * dblScaleFactor + Margin.Left), (float)(objStep.Point1.Y * dblScaleFactor + Margin.Top));
                            pt2 = new PointF((float)(objStep.Point2.X * dblScaleFactor + Margin.Left), (float)(objStep.Point2.Y * dblScaleFactor + Margin.Top));
                            break;
                        }

                    case enmCoordinatePlain.XZ:
                        {
                            pt1 = new PointF((float)(objStep.Point1.X * dblScaleFactor + Margin.Left), (float)(objStep.Point1.Z * dblScaleFactor + Margin.Top));
                            pt2 = new PointF((float)(objStep.Point2.X * dblScaleFactor + Margin.Left), (float)(objStep.Point2.Z * dblScaleFactor + Margin.Top));
                            break;
                        }

                    case enmCoordinatePlain.YZ:
                        {
                            pt1 = new PointF((float)(objStep.Point1.Y * dblScaleFactor + Margin.Left), (float)(objStep.Point1.Z * dblScaleFactor + Margin.Top));
                            pt2 = new PointF((float)(objStep.Point2.Y * dblScaleFactor + Margin.Left), (float)(objStep.Point2.Z * dblScaleFactor + Margin.Top));
                            break;
                        }
                }

                // RectangleF.Contains includes the left and top edges but not the right and bottom
                // ones.
                if (objRectangle.Contains(pt1) || objRectangle.Contains(pt2))
                {
                    lstResult.Add(objStep);
                }
            }
        }
        return lstResult;
    }

    /// <summary>
    /// Radius of the outer circle for round figure types; CircleWithTwist takes the larger of its
    /// twist outer radius and its radius. ComplexFigure returns 0 in both of its branches, as do
    /// all other types.
    /// </summary>
    protected double GetRadiusOffset(CFigure fig)
    {
        switch (fig.FigureType)
        {
            case enmFigureType.Spindle:
                {
                    return fig.Radius;
                }

            case enmFigureType.RotaryPlate:
                {
                    return fig.Radius;
                }

            case enmFigureType.Circle:
                {
                    return fig.Radius;
                }

            case enmFigureType.CircleWithTwist:
                {
                    return Math.Max(((CFigCircleWithTwist)fig).GetTwistOuterRadius(), fig.Radius);
                }

            case enmFigureType.ComplexFigure:
                {
                    if (fig.ChildFigures.FindAll(cf =>
                                                    (cf.FigureType == enmFigureType.Circle
                                                    || cf.FigureType == enmFigureType.Spindle
                                                    || cf.FigureType == enmFigureType.RotaryPlate)).Count == fig.ChildFigures.Count)
                    {
                        int intFigureCount = fig.ChildFigures.Count;
                        double dblRadius = 0;
                        return dblRadius;
                    }

                    return 0;
                }

            default:
                {
                    return 0;
                }
        }
    }

    /// <summary>
    /// Receives the Tag of the delete menu item; the base class does nothing with it.
    /// </summary>
    protected virtual void DeleteChildFigure(object objTag)
    {
    }

    /// <summary>
    /// Recomputes the drawing area inside the margins and schedules a repaint. The hit tests and
    /// DrawClientRectangle read these sizes.
    /// </summary>
    private void OnResize()
    {
        fltControlWidth = ClientRectangle.Width - Margin.Left - Margin.Right;
        fltControlHeight = ClientRectangle.Height - Margin.Top - Margin.Bottom;

        Invalidate();
    }

    /// <summary>
    /// Raises FigureLinkChanged with the band passed in, not the objRubberBand field.
    /// </summary>
    protected virtual void OnFigureLinkChanged(object sender, CRubberBand objRubberBand)
    {
        if (FigureLinkChanged != null)
            FigureLinkChanged(this, objRubberBand);
    }

    /// <summary>
    /// Each time the control becomes visible outside the designer, the grid setting is reloaded
    /// from Config. No Invalidate is called, because becoming visible already leads to a paint.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
        if (!Disposing && Visible && !DesignMode)
        {
            blnShowGridLines = Config.MeasurementLayout.ShowGridLines;
        }
        base.OnVisibleChanged(e);
    }

    /// <summary>
    /// Both OnPaint and GetImage go through this, so an override draws on screen and in snapshots
    /// alike.
    /// </summary>
    protected virtual void DrawLayout(PaintEventArgs e)
    {
        DrawTitle(e);
    }

    protected virtual void DrawScala(PaintEventArgs e, int intSteps)
    {
    }

    /// <summary>
    /// base.OnPaint is not called, so Paint event subscribers are not invoked; all drawing goes
    /// through DrawLayout.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        lock (objSyncLock)
            DrawLayout(e);
    }

    /// <summary>
    /// base.OnResize is not called, so the Resize event is not raised from here.
    /// </summary>
    protected override void OnResize(EventArgs eventargs)
    {
        OnResize();
    }

    /// <summary>
    /// The Tag must be set to the target before the menu is shown; here it is passed on unchanged.
    /// </summary>
    protected void mnuDeleteFigure_Click(object sender, EventArgs e)
    {
        DeleteChildFigure(mnuDeleteFigure.Tag);
    }

    /// <summary>
    /// The components container owns the context menu and disposes it with the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the context menu with a single Delete Figure item wired to mnuDeleteFigure_Click.
    /// Layout is suspended while the items are added.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        mnuFigure = new ContextMenuStrip(components);
        mnuDeleteFigure = new ToolStripMenuItem();
        mnuFigure.SuspendLayout();
        SuspendLayout();
        mnuFigure.Items.AddRange(new ToolStripItem[] { mnuDeleteFigure });
        mnuFigure.Name = "mnuFigure";
        mnuFigure.Size = new Size(144, 26);
        mnuDeleteFigure.Name = "mnuDeleteFigure";
        mnuDeleteFigure.Size = new Size(143, 22);
        mnuDeleteFigure.Text = "Delete Figure";
        mnuDeleteFigure.Click += mnuDeleteFigure_Click;
        mnuFigure.ResumeLayout(false);
        ResumeLayout(false);
    }
}
