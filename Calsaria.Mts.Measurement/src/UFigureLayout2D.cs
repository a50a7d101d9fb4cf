/*
 * Draws one measurement figure in 2D, projected onto the XY, XZ or YZ plane, and turns mouse and
 * keyboard input into edits of that figure. SetFigure stores the figure, and a later paint reaches
 * DrawLayout. That call either shows the status text or runs DrawFigureLayout(e).
 * DrawFigureLayout(e) computes dblScaleFactor, builds the world transform, draws the scales and
 * then calls the per-figure overload, which draws lines, labels, jigs, devices and the height
 * legend. That overload also records each step's drawn path for later hit tests. The rubber band
 * and figureLinkAction carry state between mouse down, move and up, which link points into
 * connection figures, move child figures, finish new figures or toggle steps. CalculateScaleFactor
 * must run before SetTransformation, and most helpers reset the transform and then rebuild it
 * through SetTransformation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Calsaria.Mts;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public partial class UFigureLayout2D : ULayout2D
    {
        #region --------------------------- Delegates ---------------------------------

        /// <summary>
        /// Signature shared by FigureSet and FigureCreated; the second argument is the figure that
        /// was set, or the figure whose creation was just finished.
        /// </summary>
        public delegate void FigureSetHandler(object sender, CFigure fig);

        #endregion

        #region ------------------------ Public Events -------------------------------

        /// <summary> The figure displayed by this control has been set.</summary>
        public event FigureSetHandler FigureSet;
        /// <summary>
        /// Raised by OnMouseDown when a click ends creation mode, with the rubber band's source
        /// figure as the created figure.
        /// </summary>
        public event FigureSetHandler FigureCreated;

        #endregion

        #region ------------------------- Private Members --------------------------

        /// <summary>
        /// Font for the status text; DrawText and OnResize replace it with a size fitted to the
        /// available area, so a value set through TextFont does not survive the next fit.
        /// </summary>
        private Font fntTextFont = new Font("Arial", 48, FontStyle.Bold);
        /// <summary>
        /// When non-empty, DrawLayout draws this text instead of the figure.
        /// </summary>
        private string strText = "";

        /// <summary>
        /// Figure shown by the control; most handlers return early while it is null, and the
        /// per-figure DrawFigureLayout overload has a parameter of the same name that hides it.
        /// </summary>
        private CFigure objFigure;

        /// <summary>
        /// Points picked for a measurement link: mouse down adds the start point and mouse up adds
        /// the end point. OnMouseUp builds the connection line from First() and Last(). The list is
        /// cleared at every mouse down and after each link attempt.
        /// </summary>
        private List<CPoint3DEx> lstSelectedPoints = new List<CPoint3DEx>();
        /// <summary>
        /// When true, SetTransformation and DrawScalaTransversal both shift by half the unused
        /// control size so the object sits in the middle.
        /// </summary>
        private bool blnIsFigureCentered = false;
        private bool blnShowAngles = true;
        /// <summary>
        /// NoColors draws steps as thin lines with point markers; any other value draws each step
        /// as a wide colour bar and adds the height legend.
        /// </summary>
        private enmColorSchemaType colorSchemaType = enmColorSchemaType.NoColors;
        /// <summary>
        /// Unknown means no figure is being created; any other value makes the next mouse down
        /// finish creation and lets DrawFigureLayout draw the rubber band's source figure.
        /// </summary>
        private enmFigureType creationFigureType = enmFigureType.Unknown;
        /// <summary>
        /// Switches DrawText to a smaller, top-aligned text fitted into a fifth of the client size.
        /// </summary>
        private bool blnIsFigurePreview;

        #endregion ---------------------- Private Members -----------------------

        #region -------------------------- Properties -------------------------


        /// <summary>
        /// Figure which has been set for the control
        /// </summary>
        public CFigure Figure
        {
            get { return objFigure; }
        }

        public Font TextFont
        {
            get { return fntTextFont; }
            set { fntTextFont = value; }
        }

        /// <summary>
        /// Declared without override, so it hides the inherited Control.Text; only this field
        /// decides whether DrawLayout shows text or the figure.
        /// </summary>
        public string Text
        {
            get { return strText; }
            set
            {
                strText = value;
                // Repaints so the next paint switches between text mode and figure mode.
                Invalidate();
            }
        }

        public bool IsFigureCentered
        {
            get { return blnIsFigureCentered; }
            set { blnIsFigureCentered = value; }
        }

        public enmColorSchemaType ColorSchemaType
        {
            get { return colorSchemaType; }
            set
            {
                colorSchemaType = value;
                // Repaints because the scheme changes both how steps are drawn and whether the
                // legend appears.
                Invalidate();
            }
        }

        public enmFigureType CreationFigureType
        {
            get { return creationFigureType; }
            // Setting this alone builds no rubber band figure; PrepareNewFigureRubber sets the
            // type and the figure together.
            set { creationFigureType = value; }
        }

        public bool IsFigurePreview
        {
            get { return blnIsFigurePreview; }
            set { blnIsFigurePreview = value; }
        }

        public bool ShowAngles
        {
            get { return blnShowAngles; }
            set { blnShowAngles = value; }
        }

        #endregion ----------------------- Properties ----------------------

        #region ------------------------- Constructor ------------------------

        /// <summary>
        /// Creates a new instance of the graphical layout control for measurement figures
        /// </summary>
        public UFigureLayout2D()
            :base()
        {
            // Initializes the controls component
            InitializeComponent();

            // Configures the control 
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Together with OptimizedDoubleBuffer, painting happens only in WM_PAINT into a back
            // buffer, which avoids the separate background erase and reduces flicker during the
            // frequent invalidations of mouse moves.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            // Creates controls objects
            CreateGridLinesPen();
            // Selectable lets the control take focus, which OnMouseDown requests, so arrow and
            // Delete keys reach the PreviewKeyDown handler.
            this.SetStyle(ControlStyles.Selectable, true);
        }

        #endregion ---------------------- Constructor -----------------------

        #region -------------------------- Private Methods -----------------------

        /// <summary>
        /// Sets the figure which is visualized by the control
        /// </summary>
        /// <param name="objFigure">Measurement figure</param>
        public void SetFigure(CFigure objFigure)
        {
            // The figure is stored before the null check, so passing null clears the display;
            // later paints and handlers then return early.
            this.objFigure = objFigure;
            // A single space as title; the figure's layout image is set as the title image below.
            this.Title = " ";
            if (objFigure != null)
            {
                this.TitleImage = objFigure.LayoutImage;

                this.CoordinatePlain = objFigure.CoordinatePlain;

                // A spindle figure whose measurement is starting gets a 200 pixel margin on every
                // side, and the base resize logic is run at once so it reacts to the new margin
                // without an actual resize.
                if (objFigure.BaseFigure == enmBaseFigures.Spindle && objFigure.ParentMeasurement.MeasurementState == enmMeasurementState.Starting)
                {
                    this.Margin = new Padding(200, 200, 200, 200);
                    base.OnResize(new EventArgs());
                }

                // Invokes the event on the parent component. This force the
                // parent component to update if any information changed which has
                // an influence of the measurement manager.
                if (FigureSet != null)
                {
                    // FigureSet is raised only for a non-null figure; clearing the figure notifies
                    // no one.
                    FigureSet(this, objFigure);
                }
            }
        }

        /// <summary>
        /// Sets the coordinate plain of the figure
        /// </summary>
        /// <param name="coordinatePlain"></param>
        public void SetCoordinatePlain(enmCoordinatePlain coordinatePlain)
        {
            // The plane set here lasts only until the next paint, because DrawFigureLayout resets
            // it from the figure, except for angle SCS figures.
            this.CoordinatePlain = coordinatePlain;
        }


        #region grid lines		

        /// <summary>
        /// Create the pen for the grid lines
        /// </summary>
        private void CreateGridLinesPen()
        {
            // The old pen is disposed before replacement, so repeated calls do not keep GDI pens
            // alive.
            if (this.penGridLines != null)
            {
                this.penGridLines.Dispose();
            }
            // Thin light-gray dotted pen used by both scales for grid lines.
            this.penGridLines = new Pen(Color.LightGray, 0.5F);
            this.penGridLines.DashStyle = DashStyle.Dot;
        }

        #endregion grid lines

        #region Layout rendering

        /// <summary>
		/// Sets the transformation for an graphics object
		/// </summary>
		/// <param name="g">Graphics object</param>
		public void SetTransformation(Graphics g)
		{
            // Chooses the object extent that lies in the plane: XY uses length by width, XZ uses
            // length by height, and YZ uses width by height. These values are only used for
            // centering.
            double dblObjectWidth = CoordinatePlain == enmCoordinatePlain.XY ? objFigure.ObjectSize.Length : CoordinatePlain == enmCoordinatePlain.XZ ? objFigure.ObjectSize.Length : objFigure.ObjectSize.Width;
            double dblObjectHeight = CoordinatePlain == enmCoordinatePlain.XY ? objFigure.ObjectSize.Width : CoordinatePlain == enmCoordinatePlain.XZ ? objFigure.ObjectSize.Height : objFigure.ObjectSize.Height;
            // rtDest is the area inside the margins. ptsSrc lists its bottom-left, bottom-right
            // and top-left corners. The Matrix maps the rectangle's top-left, top-right and
            // bottom-left corners onto those points, which flips Y. With height 500 and margins
            // 50, world y 50 lands at pixel 450, so values grow upward from the bottom margin.
            var rtDest = new RectangleF(Margin.Left, Margin.Top, this.ClientRectangle.Width - Margin.Left - Margin.Right, (float)(this.ClientRectangle.Height - Margin.Top - Margin.Bottom));
            var ptsSrc = new PointF[] { new PointF(Margin.Left, (float)(ClientRectangle.Height - Margin.Bottom)), new PointF(ClientRectangle.Width - Margin.Right, (float)(ClientRectangle.Height - Margin.Bottom)), new PointF(Margin.Left, (float)(Margin.Top)) };

            // Assigning Transform replaces whatever was set before. That is why helpers can call
            // ResetTransform to draw in pixels and then call this method to restore the world
            // mapping.
            g.Transform = new Matrix(rtDest, ptsSrc);
			
            if (blnIsFigureCentered == true)
            {
                // Prepend applies the shift before the flip, in world units. Example: control
                // width 800, object width 2 and scale 300 give (800 - 600) / 2 = 100 pixels of
                // shift. It reads dblScaleFactor, so CalculateScaleFactor must have run first.
                g.TranslateTransform((float)((fltControlWidth - dblObjectWidth * dblScaleFactor) / 2), (float)((fltControlHeight - dblObjectHeight * dblScaleFactor) / 2), MatrixOrder.Prepend);
            }

            // The resulting offsets are kept for converting mouse pixels into world coordinates in
            // EnableOrDisableStep, and for placing the longitudinal scale ticks.
            fltTransformOffsetX = g.Transform.OffsetX;
            fltTransformOffsetY = g.Transform.OffsetY;
		}

		/// <summary>
		/// Creates the layout of the figure
		/// </summary>
		/// <param name="e">Event argument that provides a device context to paint the layout on. Takes resolution and screen visibility area into account</param>
		private void DrawFigureLayout(PaintEventArgs e)
		{
            // Any exception while painting is traced and shown to the user, and the paint ends
            // without rethrowing.
            try
            {
                if (objFigure == null)
                {
                    return;
                }

                // Angle SCS figures keep the plane chosen from outside; every other figure is
                // forced back to its own plane on each paint.
                if (objFigure.FigureType != enmFigureType.AngleCalsariaSCS && objFigure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    this.SetCoordinatePlain(objFigure.CoordinatePlain);
                }
                DrawAxis(e);
                DrawClientRectangle(e);

                if (objFigure.ConnectPoints == true)
                {
                    // Link mode turns on only for at most six ordinary child figures that still
                    // have fewer connections than children minus one. Example: four children with
                    // two connections gives 2 < 3, so link mode turns on; with three connections
                    // it stays as it was.
                    if (objFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count() <= 6)
                    {
                        if (objFigure.ChildFigures.Where(p => p.IsConnectionFigure).Count() < objFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count() - 1)
                        {
                            this.figureLinkAction = enmRubberBandAction.MeasurementLink;
                        }
                    }

                }
                else
                {
                    // With ConnectPoints off, link mode is cleared and every connection child is
                    // removed with its lines and the flatness assessment. Looping over the FindAll
                    // result, not over ChildFigures, is what allows ChildFigures to be changed
                    // inside the loop.
                    figureLinkAction = enmRubberBandAction.None;
                    foreach (var connectionFig in objFigure.ChildFigures.FindAll(p => p.IsConnectionFigure))
                    {
                        objFigure.ChildFigures.Remove(connectionFig);
                        objFigure.Lines.RemoveAll(p => connectionFig.Lines.Contains(p));
                        CAssessment objAssessment = objFigure.Assessments.Find(p => p.AssessmentType == (enmAssessmentType.Flatness));
                        if (objAssessment != null)
                        {
                            objFigure.Assessments.Remove(objAssessment);
                        }
                    }
                }

                // The scale must be computed before the transform, because centering inside
                // SetTransformation multiplies by it.
                dblScaleFactor = CalculateScaleFactor();
                SetTransformation(e.Graphics);

                // DrawScala resets the transform to draw labels in pixels and then calls
                // SetTransformation again before the figure is drawn.
                this.DrawScala(e, 10);

                DrawFigureLayout(objFigure, e);

                // MeasurementLink draws the link being dragged; every other action, None included,
                // goes to the rubber rectangle drawing.
                switch (figureLinkAction)
                {
                    case enmRubberBandAction.MeasurementLink:
                        DrawMeasurementLink(e.Graphics);
                        break;
                    case enmRubberBandAction.MergeFigures:
                    default:
                        DrawRubberRectangle(e.Graphics);
                        break;
                }

                // In creation mode, the figure being placed is drawn with the same routine as the
                // main figure.
                if (objRubberBand != null && objRubberBand.SourceFigure != null && this.creationFigureType != enmFigureType.Unknown)
                {
                    DrawFigureLayout(objRubberBand.SourceFigure, e);
                }


            }
            catch (Exception E)
            {
                ErrorEventArguments arguments = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), E);
                CTrace.TraceException(this, arguments);
                CException.ShowException(arguments);

            }
		}

        /// <summary>
        /// Draws one figure and its attachments. It draws the object outline, then each step
        /// projected onto the plane and shifted by the figure's negative bounds, then labels, jigs,
        /// the measuring device at the next step, angle devices and connected measurements, the
        /// last drawn by recursion. Every drawn step stores its path for hit testing.
        /// </summary>
        private void DrawFigureLayout(CFigure objFigure, PaintEventArgs e)
        {

            DrawObject(objFigure, e);
            Graphics g = e.Graphics;
            // Font for the red "1" and "2" labels at the ends of connection lines.
            Font fft = new Font("Arial", 22, FontStyle.Bold);

            double dblRadiusOffset = this.GetRadiusOffset(objFigure);
            // Shift that keeps negative coordinates inside the drawing: the smallest X of the
            // bounds, or of any child's bounds, capped at 0. Example: a minimum X of -0.2 gives an
            // offset of -0.2, and 0.2 is added to every point; a positive minimum gives 0, so no
            // shift.
            double dblXOffset = objFigure.IsComplexFigure ? Math.Min(objFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(objFigure.FigureBounds.Location.X, 0);
            double dblYOffset = objFigure.IsComplexFigure ? Math.Min(objFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(objFigure.FigureBounds.Location.Y, 0);
            CStep objNextMeasurementStep = null;
            List<CStep> lstMeasuredWobbleSteps = new List<CStep>();
            foreach (CLine objLine in objFigure.Lines)
            {
                // Angle SCS filtering: while measuring with two children, once two or more lines
                // are measured only the second child's lines stay. While measuring with zero or
                // two measured lines, only reference lines stay. When not measuring, the second
                // child's lines are hidden.
                if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS)
                {
                    if (objFigure.IsMeasuring && objFigure.ChildFigures.Count() == 2)
                    {
                        if (objFigure.Lines.Where(p => p.IsMeasured).Count() >= 2 && objFigure.ChildFigures.Last().Lines.Contains(objLine) == false)
                        {
                            continue;
                        }

                    }

                    if (objFigure.IsMeasuring)
                    {
                        if (objFigure.Lines.Where(p => p.IsMeasured).Count() == 0 || objFigure.Lines.Where(p => p.IsMeasured).Count() == 2)
                        {
                            if (objLine.IsReferenceLine == false)
                            {
                                continue;
                            }
                        }
                    }
                    if (objFigure.IsMeasuring == false && objFigure.ChildFigures.Count() == 2 && objFigure.ChildFigures.Last().Lines.Contains(objLine))
                    {
                        continue;
                    }
                }

                if (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    // With twist, only the first AngleCalsariaSCSLines child's lines are drawn
                    // when not measuring; First() throws InvalidOperationException if there is no
                    // such child.
                    List<CFigure> lstAngleWirSCSLines = objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList();
                    if (objFigure.IsMeasuring == false && lstAngleWirSCSLines.First().Lines.Contains(objLine) == false)
                    {
                        continue;
                    }

                }
                bool blnDrawGridCoordinates = false;
                // Because && binds tighter than ||, this reads (beam and Bessel points) or fixed
                // support points. Lines of the support child then get large white circles instead
                // of small black dots.
                if (objFigure.FigureType == enmFigureType.MeasuringBeam && objFigure.UseBesselPoints == true || objFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    CFigure objSupport = objFigure.ChildFigures.Find(p => p.FigureName.Contains(Translation.txt_support));
                    if (objSupport != null)
                    {
                        if (objSupport.Lines.Contains(objLine))
                        {
                            blnDrawGridCoordinates = true;
                        }
                    }
                }
                // During an active measurement with DrawOnlyMeasuringSubfigure set, lines of
                // sub-figures that are not being measured are skipped entirely, jigs included.
                if (objFigure.ParentMeasurement != null && objFigure.ParentMeasurement.IsMeasuring == true)
                {
                    if (objLine.ParentFigure.IsMeasuring == false && objFigure.DrawOnlyMeasuringSubfigure == true) // the subFigures are not being drawn
                    {
                        continue;
                    }
                }

                double dblRadiusOffsetX = Math.Abs(dblXOffset);
                double dblRadiusOffsetY = Math.Abs(dblYOffset);

                foreach (CStep objStep in objLine.Steps)
                {
                    if (objLine.IsDrawing2DSuppressed == false)
                    {

                        // The step points are cloned so the display offset added below never
                        // changes the stored measurement geometry.
                        CPoint3D ptsStep1 = (CPoint3D)objStep.Point1.Clone();
                        CPoint3D ptsStep2 = (CPoint3D)objStep.Point2.Clone();

                        ptsStep1.AddX(Math.Abs(dblRadiusOffsetX));
                        ptsStep1.AddY(Math.Abs(dblRadiusOffsetY));
                        ptsStep2.AddX(Math.Abs(dblRadiusOffsetX));
                        ptsStep2.AddY(Math.Abs(dblRadiusOffsetY));
                        // Projection: XY takes (X, Y), XZ takes (X, Z) and YZ takes (Y, Z). Pixels
                        // are value times scale plus margin. Example: X = 0.5, scale 400 and
                        // Margin.Left 50 give 250. The world transform then flips Y upward.
                        double dblPointX1 = CoordinatePlain == enmCoordinatePlain.XY ? ptsStep1.X : CoordinatePlain == enmCoordinatePlain.XZ ? ptsStep1.X : ptsStep1.Y;
                        double dblPointX2 = CoordinatePlain == enmCoordinatePlain.XY ? ptsStep2.X : CoordinatePlain == enmCoordinatePlain.XZ ? ptsStep2.X : ptsStep2.Y;
                        double dblPointY1 = CoordinatePlain == enmCoordinatePlain.XY ? ptsStep1.Y : CoordinatePlain == enmCoordinatePlain.XZ ? ptsStep1.Z : ptsStep1.Z;
                        double dblPointY2 = CoordinatePlain == enmCoordinatePlain.XY ? ptsStep2.Y : CoordinatePlain == enmCoordinatePlain.XZ ? ptsStep2.Z : ptsStep2.Z;
                        PointF pt1 = new PointF((float)(dblPointX1 * dblScaleFactor + Margin.Left), (float)(dblPointY1 * dblScaleFactor + Margin.Top));
                        PointF pt2 = new PointF((float)(dblPointX2 * dblScaleFactor + Margin.Left), (float)(dblPointY2 * dblScaleFactor + Margin.Top));

                        // Without a colour scheme the step is drawn as a line with markers and its
                        // path is kept for hit tests; colour mode draws a bar and keeps no path.
                        if (this.colorSchemaType == enmColorSchemaType.NoColors)
                        {
                            DrawFigureLayoutStep(objStep, objLine, pt1, pt2, e, blnDrawGridCoordinates);
                        }
                        else
                        {
                            DrawFigureHightColoredStep(objStep, pt1, pt2, e.Graphics);
                        }

                        // connection of columns or guideways
                        if (objFigure.ChildFigures.Find(p => p.IsConnectionFigure) != null)
                        {
                            // Connection endpoints are labelled in pixels after ResetTransform.
                            // The Y is mirrored by hand as 0.97 times (Height - y), because the
                            // flip from the world transform is gone. Points are compared after
                            // rounding to three decimals, with a tolerance of 0.001, against the
                            // unshifted step points.
                            double dblOffset = 0.001;
                            GraphicsState objState = g.Save();
                            g.ResetTransform();

                            foreach (var item in objFigure.ChildFigures.FindAll(p => p.IsConnectionFigure).SelectMany(l => l.Lines).ToList())
                            {
                                // Label placement depends on direction. For a left-to-right
                                // connection, "1" sits 50 pixels left of its point and "2" sits 5
                                // pixels right of its point. A right-to-left line swaps the two. A
                                // vertical line puts both 50 pixels to the left.
                                float fltAlignLeft = item.FirstStep.Point1.X == item.FirstStep.Point2.X ? -50 : item.FirstStep.Point1.X < item.FirstStep.Point2.X ? -50 : 5;
                                float fltAlignRight = item.FirstStep.Point1.X == item.FirstStep.Point2.X ? -50 : item.FirstStep.Point1.X < item.FirstStep.Point2.X ? 5 : -50;
                                var listPoints = item.GetAllPoints();

                                if (CMts.Equals(Math.Round(listPoints.First().X, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point1.X, 3, MidpointRounding.AwayFromZero), dblOffset) &&
                                CMts.Equals(Math.Round(listPoints.First().Y, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point1.Y, 3, MidpointRounding.AwayFromZero), dblOffset))
                                {
                                    g.DrawString("1", fft, new SolidBrush(Color.Red), fltAlignLeft + pt1.X, 0.97f * (this.Height - pt1.Y));
                                }
                                else if (CMts.Equals(Math.Round(listPoints.First().X, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point2.X, 3, MidpointRounding.AwayFromZero), dblOffset) &&
                                        CMts.Equals(Math.Round(listPoints.First().Y, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point2.Y, 3, MidpointRounding.AwayFromZero), dblOffset))
                                {
                                    g.DrawString("1", fft, new SolidBrush(Color.Red), fltAlignLeft + pt2.X, 0.97f * (this.Height - pt2.Y));
                                }
                                else if (CMts.Equals(Math.Round(listPoints.Last().X, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point1.X, 3, MidpointRounding.AwayFromZero), dblOffset) &&
                                        CMts.Equals(Math.Round(listPoints.Last().Y, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point1.Y, 3, MidpointRounding.AwayFromZero), dblOffset))
                                {
                                    g.DrawString("2", fft, new SolidBrush(Color.Red), fltAlignRight + pt1.X, 0.97f * (this.Height - pt1.Y));
                                }
                                else if (CMts.Equals(Math.Round(listPoints.Last().X, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point2.X, 3, MidpointRounding.AwayFromZero), dblOffset) &&
                                        CMts.Equals(Math.Round(listPoints.Last().Y, 3, MidpointRounding.AwayFromZero), Math.Round(objStep.Point2.Y, 3, MidpointRounding.AwayFromZero), dblOffset))
                                {
                                    g.DrawString("2", fft, new SolidBrush(Color.Red), fltAlignRight + pt2.X, 0.97f * (this.Height - pt2.Y));
                                }
                            }
                            // Restores the world transform saved before the labels were drawn in
                            // pixels.
                            g.Restore(objState);


                        }
                        else if (objFigure.BaseFigure == enmBaseFigures.Wobble && blnShowAngles && objLine.IsVisible == true)
                        {
                            Font fftAxis = new Font("Arial", 22, FontStyle.Bold);
                            GraphicsState objStateAxis = g.Save();
                            g.ResetTransform();

                            double dblStepAngleDegree = 0;

                            if (objFigure.RotationDirection == enmRotationDirection.Counterclockwise)
                            {
                                // Converts StepAngle from radians to degrees, rounds to three
                                // decimals and wraps into 0..360. Counterclockwise: π/2 gives 90.
                                // Clockwise counts back from 360 times NumberOfRotations: with one
                                // rotation, π/2 gives 270.
                                dblStepAngleDegree = Math.Round(objLine.StepAngle * 360 / (2 * Math.PI), 3, MidpointRounding.AwayFromZero) % 360;
                            }
                            else
                            {
                                dblStepAngleDegree = Math.Round(360 * objFigure.NumberOfRotations - objLine.StepAngle * 360 / (2 * Math.PI), 3, MidpointRounding.AwayFromZero) % 360;
                            }

                            if (objFigure.RotationDirection == enmRotationDirection.Counterclockwise)
                            {

                                // Labels sit on a circle of radius r = 1.1 × StepDistanceX centred
                                // at (r, r); the clockwise case uses 2π minus the angle. Example,
                                // counterclockwise 90°: (r, 2r), the top of the circle.
                                dblPointX2 = objFigure.StepDistanceX * 1.1 * (1 + Math.Cos(2 * Math.PI * dblStepAngleDegree / 360));
                                dblPointY2 = objFigure.StepDistanceX * 1.1 * (1 + Math.Sin(2 * Math.PI * dblStepAngleDegree / 360));
                            }
                            else
                            {
                                dblPointX2 = objFigure.StepDistanceX * 1.1 * (1 + Math.Cos(2 * Math.PI - 2 * Math.PI * dblStepAngleDegree / 360));
                                dblPointY2 = objFigure.StepDistanceX * 1.1 * (1 + Math.Sin(2 * Math.PI - 2 * Math.PI * dblStepAngleDegree / 360));
                            }

                            // A fifth of the left margin and 0.7 of the top margin are added; the
                            // text is then drawn at Height minus y because the transform was
                            // reset.
                            pt2 = new PointF((float)(dblPointX2 * dblScaleFactor + Margin.Left * 0.2), (float)(dblPointY2 * dblScaleFactor + Margin.Top * 0.7));
                            // When not measuring, every step is labelled except the one numbered
                            // 360 plus StartPosition, and the first step is orange-red. Otherwise
                            // only the next step is labelled, in 50 pt at the zero-angle point of
                            // a circle with radius 1.4 × StepDistanceX.
                            if (objFigure.IsMeasuring == false && objStep.StepNumber != 360 + objFigure.StartPosition)
                            {
                                if (objStep.StepNumber % 360 == objFigure.FirstStep.StepNumber)
                                {
                                    g.DrawString(dblStepAngleDegree.ToString() + "°", fftAxis, new SolidBrush(Color.OrangeRed), pt2.X, this.Height - pt2.Y);
                                }
                                else
                                {
                                    g.DrawString(dblStepAngleDegree.ToString() + "°", fftAxis, new SolidBrush(Color.Black), pt2.X, this.Height - pt2.Y);
                                }
                            }
                            else if (objStep.IsNextStep == true)
                            {
                                fftAxis = new Font("Arial", 50, FontStyle.Bold);
                                dblPointX2 = objFigure.StepDistanceX * 1.4 * (1 + Math.Cos(0));
                                dblPointY2 = objFigure.StepDistanceX * 1.4 * (1 + Math.Sin(0));
                                pt2 = new PointF((float)(dblPointX2 * dblScaleFactor + Margin.Left * 0.2), (float)(dblPointY2 * dblScaleFactor + Margin.Top * 0.7));
                                g.DrawString(dblStepAngleDegree.ToString() + "°", fftAxis, new SolidBrush(Color.Black), pt2.X, this.Height - pt2.Y);
                            }
                            lstMeasuredWobbleSteps.Add(objStep);
                            g.Restore(objStateAxis);
                        }

                    }
                    // The last step marked IsNextStep in any line is remembered even when its 2D
                    // drawing is suppressed, so the measuring device can be placed after the loop.
                    if (objStep.IsNextStep == true)
                    {
                        objNextMeasurementStep = objStep;
                    }
                    // draws the jig

                    DrawJig(objStep, g);

                }

            }

            // These helpers read the control's own figure field, not this method's parameter, so
            // each recursive call draws the main figure's coordinates and names again.
            DrawFigureCoordinates(e.Graphics);
            DrawFigureName(e.Graphics);

            // The device is shown only at an unmeasured next step during an active measurement.
            // For Calsaria2D bases it is also shown only while the figure itself is not fully
            // measured.
            if (objNextMeasurementStep != null && objNextMeasurementStep.IsMeasured == false && objFigure.ParentMeasurement.IsMeasuring == true)
            {
                if (objFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D && objFigure.IsMeasured == false || objFigure.MeasurementBaseType != enmMeasurementBaseType.Calsaria2D)
                {
                    DrawMeasuringDevice(objNextMeasurementStep.ParentLine, objNextMeasurementStep, e);
                }
            }


            // Angle SCS device choice: a figure without children draws its own device. While
            // measuring, three measured lines select the first child and one measured line selects
            // the last child. When not measuring, ChangeOfLocation picks the first child for
            // position 1 and the last child otherwise.
            if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS)
            {
                if (objFigure.ChildFigures.Count() == 0)
                {
                    DrawAngleSCS(e, objFigure);
                }
                else if (objFigure.Lines.Where(p => p.IsMeasured).Count() == 3 && objFigure.IsMeasuring == true)
                {
                    DrawAngleSCS(e, objFigure.ChildFigures.First());
                }
                else if (objFigure.Lines.Where(p => p.IsMeasured).Count() == 1 && objFigure.IsMeasuring == true)
                {
                    DrawAngleSCS(e, objFigure.ChildFigures.Last());
                }
                else if (objFigure.IsMeasuring == false)
                {
                    if (objFigure.ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_1_MeasuringPosition)
                    {
                        DrawAngleSCS(e, objFigure.ChildFigures.First());
                    }
                    else
                    {
                        DrawAngleSCS(e, objFigure.ChildFigures.Last());
                    }
                }

            }

            // With twist, position 1 shows the first lines child after one measured line or when
            // idle. The other position shows the first lines child after three measured lines, and
            // the last lines child after one measured line or when idle.
            if (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
            {
                if (objFigure.ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_1_MeasuringPosition)
                {
                    if (objFigure.Lines.Where(p => p.IsMeasured).Count() == 1 && objFigure.IsMeasuring == true || objFigure.IsMeasuring == false)
                    {
                        DrawAngleSCS(e, objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First());
                    }
                }
                else
                {
                    if (objFigure.Lines.Where(p => p.IsMeasured).Count() == 3 && objFigure.IsMeasuring == true)
                    {
                        DrawAngleSCS(e, objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First());
                    }
                    else if (objFigure.Lines.Where(p => p.IsMeasured).Count() == 1 && objFigure.IsMeasuring == true || objFigure.IsMeasuring == false)
                    {
                        DrawAngleSCS(e, objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).Last());
                    }
                }

            }

            // Each connection measurement is turned into a figure and drawn with this same method,
            // so its lines, jigs and legend follow the same rules.
            foreach (CConnectionMeasurement cm in objFigure.ConnectionMeasurements)
            {
                DrawFigureLayout(cm.ToFigure(objFigure.ParentMeasurement), e);
            }

            // Called for every drawn figure; the legend returns at once while no colour scheme is
            // active.
            DrawColoredHightsLegend(e);
        }


        /// <summary>
        /// Draws a single step
        /// </summary>
        /// <param name="stp"></param>
        /// <param name="ln"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        private void DrawFigureLayoutStep(CStep stp, CLine ln, PointF pt1, PointF pt2, PaintEventArgs e, bool DrawCircles)
        {
            // In multi-axis mode, a step borrows the pen of an upcoming step in another direction
            // that starts at the same point. A step whose Point2 meets this step's Point1 also
            // counts, if both directions are negative and it is unmeasured. By precedence, the
            // negative-direction terms apply only to that second case.
            CStep compareStep = (Figure.IsMeasurementDeviceMultiaxis() || Figure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis) ? objFigure.Lines.SelectMany(ln1 => ln1.Steps)
                                    .FirstOrDefault(stp1 => (stp1.Point1.X == stp.Point1.X && stp1.Point1.Y == stp.Point1.Y || stp1.Point2.X == stp.Point1.X && stp1.Point2.Y == stp.Point1.Y && stp.MeasurementDirection.IsNegative() && stp1.DeviceDirection.IsNegative() && stp1.IsMeasured == false)
                                    && stp1.Equals(stp) == false && stp1.IsNextStep == true && stp1.MeasurementDirection != stp.MeasurementDirection) : null;
            // Uses the pen of the borrowed step when one was found, else the step's own pen; the
            // pen depends on whether the figure is measuring.
            var pen = GetPen(compareStep ?? stp, objFigure.IsMeasuring);

            // In sub-figures of a point-connecting parent, a yellow pen on a sibling that is not
            // the one being measured is replaced by black, so only the active sub-figure keeps
            // that colour.
            if (ln.ParentFigure.IsChildFigure == true && ln.ParentFigure.ParentFigure.ConnectPoints == true)
            {
                CFigure objMeasuringFigure = ln.ParentFigure.ParentFigure.ChildFigures.Find(p => p.IsMeasuring);

                if (objMeasuringFigure != null && ln.ParentFigure != objMeasuringFigure && pen.Color == Color.Yellow)
                {
                    pen = new Pen(Color.Black, 1.8f);
                }
            }
            else if (objFigure.IsMeasuring && objFigure.FigureType == enmFigureType.LineWithTwist2d && objFigure.AxisMeasurementMode == enmAxisMeasurementMode.SingleAxis)
            {
                // For a single-axis LineWithTwist2d under measurement, lines whose direction
                // differs from the first unmeasured step's direction are drawn black.
                if (ln.MeasurementDirection != objFigure.Lines.SelectMany(l => l.Steps).ToList().Where(p => p.IsMeasured == false).First().MeasurementDirection)
                {
                    pen = new Pen(Color.Black, 1.8f);
                }
            }


            GraphicsPath objPath = new GraphicsPath();
            // A step is drawn if both line and step are visible, or if it is the next step of a
            // multi-axis step line whose parent line is not a make-up line. Otherwise the path
            // stays empty, and this step cannot be hit by clicks.
            if (ln.IsVisible && stp.IsVisible || ln.LineType == enmLineType.MultiAxisStepLine && stp.IsNextStep == true && (stp.ParentLine.LineType).IsMakeUpLine() == false)
            {
                objPath.AddLine(pt1, pt2);

                // Normal points get 4 pixel dots; support points get 16 pixel circles. The fill
                // below makes dots black and circles white, since only the ellipses enclose area.
                if (DrawCircles == false)
                {
                    objPath.AddEllipse(pt1.X - 2.0F, pt1.Y - 2.0F, 4.0F, 4.0F);
                    objPath.AddEllipse(pt2.X - 2.0F, pt2.Y - 2.0F, 4.0F, 4.0F);
                }
                else
                {
                    objPath.AddEllipse(pt1.X - 8.0F, pt1.Y - 8.0F, 16.0F, 16.0F);
                    objPath.AddEllipse(pt2.X - 8.0F, pt2.Y - 8.0F, 16.0F, 16.0F);
                }

                // For a horizontal guideway measured multi-axis, each reference line step gets a
                // connector from the matching point on the second line. It uses the same step
                // index, or the second-to-last step's end for the last step. The second-line point
                // uses raw X and Y times scale plus margin.
                if (ln.ParentFigure.BaseFigure == enmBaseFigures.GuidewayHorizontal && ln.LineType == enmLineType.ReferenceLine && ln.ParentFigure.IsMeasuring && ln.ParentFigure.AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis)
                {
                    PointF ptA;
                    PointF ptB = new PointF();
                    if (stp != ln.LastStep)
                    {
                        ptA = new PointF((float)(ln.ParentFigure.Lines.Find(p => p.LineType == enmLineType.SecondLine).Steps[ln.Steps.FindIndex(p => p == stp)].Point1.X * dblScaleFactor + Margin.Left), (float)(ln.ParentFigure.Lines.Find(p => p.LineType == enmLineType.SecondLine).Steps[ln.Steps.FindIndex(p => p == stp)].Point1.Y * dblScaleFactor + Margin.Top));
                    }
                    else
                    {
                        ptA = new PointF((float)(ln.ParentFigure.Lines.Find(p => p.LineType == enmLineType.SecondLine).Steps[ln.Steps.Count - 2].Point2.X * dblScaleFactor + Margin.Left), (float)(ln.ParentFigure.Lines.Find(p => p.LineType == enmLineType.SecondLine).Steps[ln.Steps.Count - 2].Point2.Y * dblScaleFactor + Margin.Top));
                    }

                    // The connector end follows the jig: centre takes the midpoint X at the start
                    // point's height, left takes the start point and right takes the end point.
                    // Any other jig type leaves ptB at (0, 0).
                    if (ln.ParentFigure.JigType == enmJigType.JigTriangleRefCenter)
                    {
                        ptB = new PointF((pt2.X + pt1.X) / 2, pt1.Y);
                    }
                    else if (ln.ParentFigure.JigType == enmJigType.JigTriangleRefLeft)
                    {
                        ptB = new PointF(pt1.X, pt1.Y);
                    }
                    else if (ln.ParentFigure.JigType == enmJigType.JigTriangleRefRight)
                    {
                        ptB = new PointF(pt2.X, pt2.Y);
                    }
                    objPath.AddLine(ptA, ptB);
                    objPath.AddEllipse(ptA.X - 2.0F, ptA.Y - 2.0F, 4.0F, 4.0F);
                    objPath.AddEllipse(ptB.X - 2.0F, ptB.Y - 2.0F, 4.0F, 4.0F);

                    // With yaw measurement and an optical device, only the first unmeasured step
                    // gets a gray square of StepDistance/8 centred on ptA's X. Example:
                    // StepDistance 0.2 and scale 1000 give a 25 pixel square whose left edge is
                    // 12.5 pixels left of ptA.
                    if (Figure.FigureDevices.GetOpticalDevice(stp) != null && Figure.MeasureYaw)
                    {
                        if (stp == ln.Steps.FirstOrDefault(p => p.IsMeasured == false))
                        {
                            RectangleF objRect = new RectangleF(Convert.ToSingle(ptA.X - ln.StepDistance / 16 * dblScaleFactor), Convert.ToSingle(Math.Max(ptA.Y, ptB.Y) - ln.ParentFigure.StepDistanceY / 3 * dblScaleFactor), Convert.ToSingle(ln.StepDistance / 8 * dblScaleFactor), Convert.ToSingle(ln.StepDistance / 8 * dblScaleFactor));
                            e.Graphics.FillRectangle(Brushes.DarkGray, objRect);
                            e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(Convert.ToInt32(objRect.X), Convert.ToInt32(objRect.Y), Convert.ToInt32(objRect.Width), Convert.ToInt32(objRect.Height)));

                            DrawOpticalDevice(stp, ptA, ptB, e);
                        }
                    }
                }

            }
            // The outline is drawn first and then the same path is filled, so markers get a solid
            // black or white interior.
            e.Graphics.DrawPath(pen, objPath);
            if (DrawCircles == false)
            {
                e.Graphics.FillPath(new SolidBrush(Color.Black), objPath);
            }
            else
            {
                e.Graphics.FillPath(new SolidBrush(Color.White), objPath);
            }
            // The stored path is in world coordinates. EnableOrDisableStep tests clicks against it
            // after converting mouse pixels with the saved transform offsets.
            stp.DrawingCoordinates = objPath;

            // A hovered endpoint is overdrawn with a red 16 pixel disc, on top of the normal
            // marker.
            if (stp.Point1.IsMouseHovered == true)
            {
                e.Graphics.FillEllipse(Brushes.Red, pt1.X - 8.0F, pt1.Y - 8.0F, 16.0F, 16.0F);
            }
            if (stp.Point2.IsMouseHovered == true)
            {
                e.Graphics.FillEllipse(Brushes.Red, pt2.X - 8.0F, pt2.Y - 8.0F, 16.0F, 16.0F);
            }
        }

        /// <summary>
        /// Draws a step as a 20 pixel bar coloured by height. Disabled steps and multi-axis step
        /// lines draw nothing, and therefore also get no stored hit path.
        /// </summary>
        private void DrawFigureHightColoredStep(CStep stp, PointF pt1, PointF pt2, System.Drawing.Graphics g)
        {
            if (stp.IsDisabled == true || stp.ParentLine.LineType == enmLineType.MultiAxisStepLine)
            {
                return;
            }


            float fltCapWidth = 20;
            // The colour range is the figure's lowest to highest height on the step's inclination
            // axis, X, Y or otherwise Z, so bars across the whole figure share one scale.
            double dblMinHeight = stp.InclinationDirection.IsX() ? objFigure.FigureHelper.GetMinHeight().X : stp.InclinationDirection.IsY() ? objFigure.FigureHelper.GetMinHeight().Y : objFigure.FigureHelper.GetMinHeight().Z;
            double dblMaxHeight = stp.InclinationDirection.IsX() ? objFigure.FigureHelper.GetMaxHeight().X : stp.InclinationDirection.IsY() ? objFigure.FigureHelper.GetMaxHeight().Y : objFigure.FigureHelper.GetMaxHeight().Z;


            CColorSchema colorSchema = new CColorSchema(this.colorSchemaType, dblMinHeight, dblMaxHeight);

            Pen pen = new Pen(colorSchema.GetStepColorBrush(stp, pt1, pt2, fltCapWidth), fltCapWidth);
            switch (stp.MeasurementDirection.Abs())
            {
                case enmMeasurementDirection.PosX:
                    // For X-direction steps the first and last steps of a line are extended by
                    // half the bar width, so the bar covers the full line length including its end
                    // points.
                    g.DrawLine(pen, pt1.X - (stp.IsFirstLineStep ? fltCapWidth / 2 : 0), pt1.Y, pt2.X + (stp.IsLastLineStep ? fltCapWidth / 2 : 0), pt2.Y);
                    break;
                case enmMeasurementDirection.PosY:
                    g.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
                    break;
                default:
                    g.DrawLine(pen, pt1, pt2);
                    break;
            }


            pen.Dispose();
            pen = null;

        }

        /// <summary>
        /// Draws the height legend at the right edge. A 30 pixel wide bar is split into one field
        /// per scheme colour, and each field is labelled with its start height in the assessment
        /// unit. The unit postfix goes at the top, and the world transform is restored at the end.
        /// </summary>
        private void DrawColoredHightsLegend(PaintEventArgs e)
        {

            CTrace.TraceStartMethod(new Object[] { e });
            if (this.colorSchemaType == enmColorSchemaType.NoColors)
            {
                return;
            }
            try
            {
                float fltSchemaColorWidth = 30;
                // The bar height is the client height minus 100. Example: 700 pixels with six
                // colours gives 600 pixels, so each field is 100 pixels tall.
                float fltY = this.ClientRectangle.Height - 100;
                Font fftSchemaColorText = new Font("Arial", 24, FontStyle.Bold);
                float fltX = this.ClientRectangle.Width - fltSchemaColorWidth - 5;
                float fltYOffset = 50;

                double dblMinHeight = objFigure.InclinationDirection.IsX() ? objFigure.FigureHelper.GetMinHeight().X : objFigure.InclinationDirection.IsY() ? objFigure.FigureHelper.GetMinHeight().Y : objFigure.FigureHelper.GetMinHeight().Z;
                double dblMaxHeight = objFigure.InclinationDirection.IsX() ? objFigure.FigureHelper.GetMaxHeight().X : objFigure.InclinationDirection.IsY() ? objFigure.FigureHelper.GetMaxHeight().Y : objFigure.FigureHelper.GetMaxHeight().Z;
                CColorSchema colorSchema = new CColorSchema(this.colorSchemaType, dblMinHeight, dblMaxHeight);

                float fltFieldHeight = fltY / colorSchema.Colors.Count;
                float fltYPos = fltYOffset;
                foreach (var item in colorSchema.ColorSchemaColors)
                {
                    e.Graphics.FillRectangle(new SolidBrush(item.Color), fltX, fltYPos, fltSchemaColorWidth, fltFieldHeight);
                    fltYPos += fltFieldHeight;
                }
                // Fields and frame are drawn under the flipped world transform, so y = 50 is
                // measured from the bottom. After the reset, labels use Height minus y to line up
                // with the same fields.
                e.Graphics.DrawRectangle(Pens.DarkGray, fltX, fltYOffset, fltSchemaColorWidth, fltY);
                e.Graphics.ResetTransform();

                fltYPos = fltYOffset;
                double dblValue;
                foreach (var item in colorSchema.ColorSchemaColors)
                {
                    dblValue = CMeasurement.AssessmentUnit.FromMeters(item.StartHeight);
                    string strText = dblValue.ToString(CMeasurement.AssessmentUnitFormat.FormatString);
                    SizeF objSizeF = e.Graphics.MeasureString(strText, fftSchemaColorText);
                    e.Graphics.ResetTransform();
                    e.Graphics.DrawString(strText, fftSchemaColorText, new SolidBrush(Color.Gray), fltX - objSizeF.Width, this.Height - fltYPos);
                    fltYPos += fltFieldHeight;
                }

                string strUnit = CMeasurement.AssessmentUnit.GetPostfix();
                SizeF objUnitSize = e.Graphics.MeasureString(strUnit, fftSchemaColorText);
                e.Graphics.DrawString(strUnit, fftSchemaColorText, new SolidBrush(Color.Gray), fltX - objUnitSize.Width - 2, this.Height - fltYPos);

                // Restores the world mapping that the label drawing reset.
                SetTransformation(e.Graphics);
            }
            catch (Exception exception)
            {
                ErrorEventArguments arguments = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exception);
                CTrace.TraceException(this, arguments);
                CException.ShowException(arguments);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Lets figures paint their physical object. Complex figure types draw nothing here;
        /// children draw themselves first. Angle SCS figures draw only while measuring twist, using
        /// the first unmeasured child if it is named as a support. Its Y location, step distances
        /// and a size of (count + 2) × distance are passed, e.g. 3 steps of 0.1 give 0.5.
        /// </summary>
        protected void DrawObject(CFigure objFigure, PaintEventArgs e)
        {
            if (objFigure.FigureType == enmFigureType.ComplexFigure)
	        {
                return;
	        }

            if (objFigure.ChildFigures.Count > 0)
            {
                foreach (CFigure objChildFigure in objFigure.ChildFigures)
                {
                    objChildFigure.DrawObject(e, dblScaleFactor, this.Margin);
                }
            }
            if (objFigure.FigureType != enmFigureType.AngleCalsariaSCS && objFigure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist)
            {
                objFigure.DrawObject(e, dblScaleFactor, Margin);
            }
            else
            {
                if (objFigure.IsMeasuring && objFigure.MeasureTwist == true)
                {
                    CFigure objSupport = objFigure.ChildFigures.Where(p => p.IsMeasured == false).FirstOrDefault();
                    if (objSupport != null)
                    {
                        if (objSupport.FigureName.Contains(Translation.txt_support))
                        {
                            objFigure.DrawObject(e, dblScaleFactor, Margin, objSupport.ObjectLocation.Y, objSupport.StepDistanceX, objSupport.StepDistanceY, (objSupport.StepCountX + 2) * objSupport.StepDistanceX, (objSupport.StepCountY + 2) * objSupport.StepDistanceY);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// A jig drawer is created and disposed for every step, so no drawer state carries over
        /// between steps.
        /// </summary>
        private void DrawJig(CStep objStep, Graphics g)
        {
            CJigDrawer objJigDrawer = new CJigDrawer(this, g);
            objJigDrawer.DrawJig(objStep);
            objJigDrawer.Dispose();
        }

        /// <summary>
        /// Draws the measuring device
        /// </summary>
        /// <param name="objLine">Measurement line</param>
        /// <param name="objStep">Measurement step</param>
        /// <param name="e">Paint event arguments</param>
        private void DrawMeasuringDevice(CLine objLine, CStep objStep, PaintEventArgs e)
        {
            CDeviceDrawer objDeviceDrawer = new CDeviceDrawer(this, e.Graphics);
            objDeviceDrawer.DrawMeasuringDevice(objStep);
            objDeviceDrawer.Dispose();
        }

        /// <summary>
        /// Draws the optical device
        /// </summary>
        /// <param name="objStep">Measurement step</param>
        /// <param name="ptSecondLine">Point on the second line</param>
        /// <param name="ptReferenceLine">Point on the reference line</param>
        /// <param name="e">Paint event arguments</param>
        private void DrawOpticalDevice(CStep objStep, PointF ptSecondLine, PointF ptReferenceLine, PaintEventArgs e)
        {
            CDeviceDrawer objDeviceDrawer = new CDeviceDrawer(this, e.Graphics);
            objDeviceDrawer.DrawOpticalDevice(objStep, ptSecondLine, ptReferenceLine);
            objDeviceDrawer.Dispose();
        }

        /// <summary>
        /// Draws the angle device when measuring an angle
        /// </summary>
        /// <param name="e">Paint event arguments</param>
        /// <param name="fig">Angle figure</param>
        private void DrawAngleSCS(PaintEventArgs e, CFigure fig)
        {
            // Child figures use the overload that takes the figure; a top-level figure uses the
            // parameterless one.
            CDeviceDrawer objDeviceDrawer = new CDeviceDrawer(this, e.Graphics);
            if (fig.IsChildFigure)
            {
                objDeviceDrawer.DrawAngleSCS(fig);
            }
            else
            {
                objDeviceDrawer.DrawAngleSCS();
            }
            objDeviceDrawer.Dispose();
            objDeviceDrawer = null;
        }

        /// <summary>
        /// Draws the local coordinates of the objFigure.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        private void DrawFigureCoordinates(Graphics g)
        {            
            // Returns unless ConnectPoints is on, except for a complex figure with an unknown
            // base, which always shows child coordinates. All children are drawn, and connection
            // children are drawn again in the second loop.
            if (objFigure.FigureType != enmFigureType.ComplexFigure || objFigure.BaseFigure != enmBaseFigures.Unknown)
            {
                if (objFigure.ConnectPoints == false)
                {
                    return;
                }
            }
            foreach (CFigure fig in objFigure.ChildFigures)
            {
                fig.DrawCoordinateSystemLines(g, dblScaleFactor, Margin);
            }
            if (objFigure.ConnectPoints == true)
            {
                foreach (CFigure fig in objFigure.ChildFigures.FindAll(p => p.IsConnectionFigure))
                {
                    fig.DrawCoordinateSystemLines(g, dblScaleFactor, Margin);
                }
            }


        }

        /// <summary>
        /// Writes child figure names in pixels and then restores the world transform. Colour comes
        /// from the first line that has a LineColor; measuring tables are gray; the default is
        /// semi-transparent gray. With DrawOnlyMeasuringSubfigure set, only the child being
        /// measured is named, and only during measurement.
        /// </summary>
        private void DrawFigureName(Graphics g)
        {
            if (this.blnDrawColored == true)
            {
                return;
            }
            Color objColor = Color.FromArgb(150, Color.Gray);

            g.ResetTransform();

            foreach (CFigure fig in objFigure.ChildFigures)
            {
                Color? nlnQualifiedLineColor = fig.Lines.Select(ln => ln.LineColor).FirstOrDefault(c => c.HasValue);
                if (fig.FigureName.Contains(Translation.txt_measuring_table))
                {
                    nlnQualifiedLineColor = Color.Gray;
                }
                if (fig.IsConnectionFigure == false)
                {
                    if ((objFigure.ParentMeasurement.IsMeasuring && fig.IsMeasuring && objFigure.DrawOnlyMeasuringSubfigure || objFigure.DrawOnlyMeasuringSubfigure == false))
                    {
                        if (fig.FigureType != enmFigureType.AngleCalsariaSCSLines)
                        {
                            fig.DrawFigureName(g, nlnQualifiedLineColor == null ? objColor : nlnQualifiedLineColor.Value, this);
                        }
                        else
                        {
                            // Angle SCS line children are named only with zero or two measured
                            // lines, matching when their lines are shown.
                            if (fig.Lines.Where(p => p.IsMeasured).Count() == 0 || fig.Lines.Where(p => p.IsMeasured).Count() == 2)
                            {
                                fig.DrawFigureName(g, nlnQualifiedLineColor == null ? objColor : nlnQualifiedLineColor.Value, this);
                            }
                        }
                    }
                }
            }
            SetTransformation(g);
        }

		/// <summary>
		/// Calculates the ScaleFactor parameter
		/// </summary>
		/// <returns>ScaleFactor parameter</returns>
		private double CalculateScaleFactor()
		{
            // Computes pixels per metre for the horizontal and vertical plane axes, dividing
            // control size by object extent plus location. It returns the smaller value times
            // 0.95. Example: width 800 over 2 m gives 400, height 600 over 1 + 0.5 m gives 400, so
            // the result is 380. An infinite extent yields 0.
            double dblNominalSizeXScaleFactor = 1;
            double dblNominalSizeYScaleFactor = 1;
            switch (this.CoordinatePlain)
            {
                case enmCoordinatePlain.XY:

                    // A twist line without a longitudinal line adds one step distance to its
                    // length; the location is added only when positive.
                    if (objFigure.BaseFigure == enmBaseFigures.LineWithTwist && objFigure.MeasureLongitudinalLine == false)
                        dblNominalSizeXScaleFactor = objFigure.ObjectSize.Length == double.PositiveInfinity ? 0 : fltControlWidth /
                                                                                   (objFigure.ObjectSize.Length + objFigure.StepDistanceX + (objFigure.ObjectLocation.X > 0 ? objFigure.ObjectLocation.X
                                                                                         : 0));
                    else if (objFigure.BaseFigure == enmBaseFigures.Unknown && objFigure.ChildFigures.Count > 0)
                        dblNominalSizeXScaleFactor = objFigure.ChildFigures.Max(p => p.ObjectSize.Length) == double.PositiveInfinity ? 0 :
                                                                           fltControlWidth /
                                                                           (objFigure.ChildFigures.Max(p => p.ObjectSize.Length) +
                                                                             objFigure.ChildFigures.Max(p => p.ObjectLocation.X))
                                                                          ;
                    else if (objFigure.IsComplexFigure)
                    {
                        dblNominalSizeXScaleFactor = objFigure.ObjectSize.Length == double.PositiveInfinity ? 0 :
                                                                           fltControlWidth /
                                                                           (objFigure.ObjectSize.Length +
                                                                            objFigure.ChildFigures.Max(p => p.ObjectLocation.X));

                    }
                    else
                        dblNominalSizeXScaleFactor = objFigure.ObjectSize.Length == double.PositiveInfinity ? 0 :
                                                                           fltControlWidth /
                                                                           (objFigure.ObjectSize.Length +
                                                                            (objFigure.ObjectLocation.X > 0 ? objFigure.ObjectLocation.X : 0));

                    // Beams and grids size the vertical axis by ObjectSize.Width; other figures
                    // use the width of FigureBounds.
                    if (objFigure.FigureType == enmFigureType.MeasuringBeam || objFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints || objFigure.FigureType == enmFigureType.Grid || objFigure.FigureType == enmFigureType.GridUnionJack)
                        dblNominalSizeYScaleFactor = objFigure.ObjectSize.Width == double.PositiveInfinity ? 0 :
                                                                           fltControlHeight /
                                                                           (objFigure.ObjectSize.Width +
                                                                             (objFigure.ObjectLocation.Y > 0 ? objFigure.ObjectLocation.Y : 0));
                    else
                        dblNominalSizeYScaleFactor = objFigure.FigureBounds.Size.Width == double.PositiveInfinity ? 0 :
                                                                           fltControlHeight /
                                                                           (objFigure.FigureBounds.Size.Width +
                                                                            (objFigure.ObjectLocation.Y > 0 ? objFigure.ObjectLocation.Y : 0));
                    break;
                // In XZ and YZ the location is added whether positive or negative, unlike the XY
                // case.
                case enmCoordinatePlain.XZ:
                    dblNominalSizeXScaleFactor = objFigure.ObjectSize.Length == double.PositiveInfinity ? 0 :
                                                                           fltControlWidth /
                                                                           (objFigure.ObjectSize.Length +
                                                                            objFigure.ObjectLocation.X);
                    dblNominalSizeYScaleFactor = objFigure.FigureBounds.Size.Height == double.PositiveInfinity ? 0 :
                                                                           fltControlHeight /
                                                                           (objFigure.FigureBounds.Size.Height +
                                                                            objFigure.ObjectLocation.Z);
                    break;
                case enmCoordinatePlain.YZ:
                    dblNominalSizeXScaleFactor = objFigure.ObjectSize.Width == double.PositiveInfinity ? 0 :
                                                                           fltControlWidth /
                                                                           (objFigure.ObjectSize.Width +
                                                                            objFigure.ObjectLocation.Y);
                    dblNominalSizeYScaleFactor = objFigure.FigureBounds.Size.Height == double.PositiveInfinity ? 0 :
                                                                           fltControlHeight /
                                                                           (objFigure.FigureBounds.Size.Height +
                                                                            objFigure.ObjectLocation.Z);
                    break;
            }
			

            return (dblNominalSizeXScaleFactor < dblNominalSizeYScaleFactor ? dblNominalSizeXScaleFactor :
                                  dblNominalSizeYScaleFactor) * 0.95f;
		}

        /// <summary>
        /// A click toggles every step whose stored path lies within a 15 pixel wide pen of the
        /// cursor. It acts only while the figure is neither measuring nor measured and allows
        /// disabling. Mouse X minus OffsetX and OffsetY minus mouse Y undo the world transform.
        /// Each toggle is validated on its own and may be reverted.
        /// </summary>
        private void EnableOrDisableStep(MouseEventArgs e)
        {
            if (objFigure == null)
            {
                return;
            }
            if (objFigure.IsMeasuring == false && objFigure.IsMeasured == false && objFigure.CanDisableSteps == true)
            {
                foreach (var item in objFigure.Lines)
                {
                    foreach (var step in item.Steps)
                    {
                        if (step.DrawingCoordinates.IsOutlineVisible(e.X - fltTransformOffsetX, fltTransformOffsetY - e.Y, new Pen(Color.Black, 15)))
                        {
                            step.IsDisabled = !step.IsDisabled;
                            this.CheckDeselectingSteps(new List<CStep>() { step });
                        }
                    }
                }
                // Repaints after any qualifying click, even when no step was hit.
                Invalidate();
            }
        }
        #endregion


        /// <summary>
		/// Event to paint client rectangle
		/// </summary>
		/// <param name="e">Event argument that provides a device context to paint the layout on. Takes resolution and screen visibility area into account</param>
		protected override void DrawLayout(System.Windows.Forms.PaintEventArgs e)
		{
            // While something is being moved, anti-aliasing and pixel offsetting are turned off to
            // keep repaints fast.
            e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
            e.Graphics.PixelOffsetMode = blnIsMoving ? PixelOffsetMode.None : PixelOffsetMode.HighSpeed;
            e.Graphics.SmoothingMode = blnIsMoving ? SmoothingMode.None : SmoothingMode.AntiAlias;
           
            e.Graphics.InterpolationMode = InterpolationMode.Default;
			// The base layout is drawn first, then either the figure or the status text on top.
			base.DrawLayout(e);


			// Chooses which mode activates 
			if (strText == "")
			{
				DrawFigureLayout(e);
			}
			else
			{
				DrawText(e);
			}

		}

		/// <summary>
		/// Draws the scala within the client rectangle under consideration of the full physical client rectangle
		/// </summary>
		/// <param name="e"></param>
		/// <param name="intSteps"></param>
		protected override void DrawScala(PaintEventArgs e, int intSteps)
		{
            // Labels need both the axis and axis labels turned on.
            if (this.blnShowAxis == false)
            {
                return;
            }

            if (this.blnShowAxisLabels == false)
            {
                return;
            }

			// Labels and ticks are positioned in pixels; the world transform is rebuilt at the
			// end.
			e.Graphics.ResetTransform();

            Font objAxisLabelFont = new Font("Arial", 10f, FontStyle.Regular);
			DrawScalaLongitudinal(intSteps, objAxisLabelFont, e.Graphics);
			DrawScalaTransversal(intSteps, objAxisLabelFont, e.Graphics);
			objAxisLabelFont.Dispose();

			SetTransformation(e.Graphics);
		}

        /// <summary>
        /// Without a figure there is nothing to scale, so the base Y axis is not drawn.
        /// </summary>
        public override void DrawAxisY(PaintEventArgs e)
        {
            if (objFigure == null)
            {
                return;
            }
            base.DrawAxisY(e);
        }
		/// <summary>
        /// Draws the longitudinal scala
        /// </summary>
        /// <param name="intSteps">Number of steps</param>
        private void DrawScalaLongitudinal(int intSteps, Font fntAxisLabel, System.Drawing.Graphics g)
		{
            // Places ticks at the figure's distinct point positions: X, or Y in the YZ plane.
            // Wobble figures use only the first, and vertical incline guideways get none. Each
            // tick is at (position - offset) × scale + Margin.Left + OffsetX. Example: 0.3, offset
            // -0.1, scale 500, margin 50, OffsetX 0 gives 250.
            if (objFigure == null)
            {
                return;
            }

            CTrace.TraceStartMethod(new object[] { intSteps, fntAxisLabel, g });

            double dblValue = 0;
            double dblX = Margin.Left + fltTransformOffsetX;
            List<double> lstPositions = new List<double>();
            if (objFigure.FigureType == enmFigureType.Wobble)
            {
                lstPositions = new List<double>() { objFigure.FigureHelper.GetDistinctPosX(false, false).First() };

            }
            else if (objFigure.BaseFigure != enmBaseFigures.GuidewayVerticalInclX && objFigure.BaseFigure != enmBaseFigures.GuidewayVerticalInclOppInner)
            {
                lstPositions = objFigure.CoordinatePlain == enmCoordinatePlain.YZ ? objFigure.FigureHelper.GetDistinctPosY(false, false) : objFigure.FigureHelper.GetDistinctPosX(false, false);
            }

            Brush objTextBrush = CoordinatePlain == enmCoordinatePlain.XY || CoordinatePlain == enmCoordinatePlain.XZ ? Brushes.Red : Brushes.Blue;
            // The same negative-bounds offset as the point drawing, so ticks line up with the
            // shifted points.
            double dblOffset = objFigure.IsComplexFigure ? Math.Min(objFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(objFigure.FigureBounds.Location.X, 0);

            foreach (double item in lstPositions)
            {
                // Angle SCS figures show only the positions of the sub-figure whose lines are
                // currently drawn, with the same rules as the line filtering.
                if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS && objFigure.ChildFigures.Count() == 2)
                {

                    if (objFigure.IsMeasuring == false)
                    {
                        if (objFigure.ChildFigures.First().GetAllPoints().Select(p => p.X).Contains(item) == false)
                        {
                            continue;
                        }
                    }
                    if (objFigure.IsMeasuring == true)
                    {
                        if (objFigure.Lines.Where(p => p.IsMeasured).Count() < 2 && objFigure.ChildFigures.First().GetAllPoints().Select(p => p.X).Contains(item) == false)
                        {
                            continue;
                        }
                    }
                    if (objFigure.IsMeasuring == true && objFigure.Lines.Where(p => p.IsMeasured).Count() >= 2 && objFigure.ChildFigures.Last().GetAllPoints().Select(p => p.X).Contains(item) == false)
                    {
                        continue;
                    }

                }
                if (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    List<CFigure> lstAngleWirSCSLines = objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList();

                    if (objFigure.IsMeasuring == false)
                    {

                        if (lstAngleWirSCSLines.First().GetAllPoints().Select(p => p.X).Contains(item) == false)
                        {
                            continue;
                        }
                    }
                    if (objFigure.IsMeasuring == true)
                    {
                        CFigure fig = objFigure.ChildFigures.Where(p => p.IsMeasured == false).FirstOrDefault();
                        if (fig != null)
                        {
                            if (fig.GetAllPoints().Select(p => p.X).Contains(item) == false)
                            {
                                continue;
                            }
                        }
                    }
                }
                    dblX = (item - dblOffset) * dblScaleFactor + Margin.Left + fltTransformOffsetX;

                dblValue = lengthUnit.FromMeters(item);
                string strText = dblValue.ToString(lengtUnitFormat.FormatString);
                SizeF size = g.MeasureString(strText, fntAxisLabel);
                
                // Ticks hang 5 pixels down from a baseline placed below the drawing area.
                float fltXMargin2 = this.Height + C_AXIS_TO_CLIENT_RECTANGLE_OFFSET - this.Margin.Bottom;
                PointF objPoint1 = new PointF((float)dblX, fltXMargin2);
                PointF objPoint2 = new PointF((float)dblX, fltXMargin2 + 5);
                g.DrawLine(Pens.Black, objPoint1, objPoint2);

                // Support positions of beams get a bold 13 pt label raised above the support rows
                // by their height in pixels. All other labels sit under the tick. Because the font
                // parameter is reassigned, later labels keep the last font chosen.
                if (objFigure.FigureType == enmFigureType.MeasuringBeam && objFigure.UseBesselPoints == true || objFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    CFigure objSupport = objFigure.ChildFigures.Find(p => p.FigureName.Contains(Translation.txt_support));
                    if (objSupport != null)
                    {
                        if (objSupport.GetAllPoints().Select(p => p.X).Contains(item))
                        {
                            fntAxisLabel = new Font("Arial", 13, FontStyle.Bold);
                            g.DrawString(strText, fntAxisLabel, objTextBrush,
                            new PointF((float)(dblX - size.Width / 2), fltXMargin2 + C_AXIS_TO_CLIENT_RECTANGLE_OFFSET - 60 - Convert.ToInt32((objSupport.StepCountY * objFigure.StepDistanceY + objFigure.ObjectLocation.Y) * ScaleFactor)));
                        }
                        else
                        {
                            fntAxisLabel = new Font("Arial", 10f, FontStyle.Regular);
                            g.DrawString(strText, fntAxisLabel, objTextBrush,
                            new PointF((float)(dblX - size.Width / 2), fltXMargin2 + C_AXIS_TO_CLIENT_RECTANGLE_OFFSET + 5));
                        }
                    }
                    else
                    {
                        g.DrawString(strText, fntAxisLabel, objTextBrush,
                            new PointF((float)(dblX - size.Width / 2), fltXMargin2 + C_AXIS_TO_CLIENT_RECTANGLE_OFFSET + 5));
                    }

                }
                else
                {
                    g.DrawString(strText, fntAxisLabel, objTextBrush,
                    new PointF((float)(dblX - size.Width / 2), fltXMargin2 + C_AXIS_TO_CLIENT_RECTANGLE_OFFSET + 5));
                }
                
                // Grid lines run from the tick up to the top margin.
                if (this.blnShowGridLines)
                {
                    g.DrawLine(this.penGridLines, objPoint1, new PointF((float)dblX, Margin.Top));
                }

                // The loop stops after the first tick drawn beyond the right edge of the drawing
                // area; remaining positions are skipped.
                if (dblX > fltControlWidth + Margin.Left)
                    break;
            }		
			
			CTrace.TraceEndMethod();
		}

		/// <summary>
		/// Draws the transversal scala
		/// </summary>
        /// <param name="intSteps">Number of steps</param>
        private void DrawScalaTransversal(int intSteps, Font fntAxisLabel, System.Drawing.Graphics g)
		{
            // Draws ticks on the left for Y in the XY plane, or Z in the other planes. Angle SCS
            // figures in XY get none. Ticks go upward from the bottom margin by (position -
            // offset) × scale, after the same centering shift as SetTransformation.
            if (objFigure == null)
            {
                return;
            }

            if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS || objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
            {
                if (this.CoordinatePlain == enmCoordinatePlain.XY)
                {
                    return;
                }
            }
            CTrace.TraceStartMethod(new object[] { intSteps, fntAxisLabel, g });

            double dblValue = 0;


            // Baseline in pixels; centering lifts it by half the unused height, e.g. 600 minus a
            // 400 pixel object lifts it by 100.
            double dblY = this.Height - Margin.Bottom;
            if (blnIsFigureCentered == true)
            {
                switch (CoordinatePlain)
                {
                    case enmCoordinatePlain.XY:
                        dblY = dblY - (fltControlHeight - objFigure.ObjectSize.Width * dblScaleFactor) / 2;
                        break;
                    case enmCoordinatePlain.XZ:
                        dblY = dblY - (fltControlHeight - objFigure.ObjectSize.Height * dblScaleFactor) / 2;
                        break;
                    case enmCoordinatePlain.YZ:
                        dblY = dblY - (fltControlHeight - objFigure.ObjectSize.Height * dblScaleFactor) / 2;
                        break;
                    default:
                        break;
                }
            }
            double dblYOrigin = dblY;

            List<double> lstPositions = CoordinatePlain == enmCoordinatePlain.XY ? objFigure.FigureHelper.GetDistinctPosY(false, false) : objFigure.FigureHelper.GetDistinctPosZ(false, false);
            if (objFigure.FigureType == enmFigureType.Wobble)
            {
                lstPositions = new List<double>() { objFigure.FigureHelper.GetDistinctPosY(false, false).First() };

            }
            double dblOffset = objFigure.IsComplexFigure ? Math.Min(objFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(objFigure.FigureBounds.Location.Y, 0);

            foreach (double item in lstPositions)
            {
                if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS && objFigure.ChildFigures.Count() == 2)
                {

                    if (objFigure.IsMeasuring == false)
                    {
                        if (objFigure.ChildFigures.First().GetAllPoints().Select(p => p.Z).Contains(item) == false)
                        {
                            continue;
                        }
                    }
                    if (objFigure.IsMeasuring == true)
                    {
                        if (objFigure.Lines.Where(p => p.IsMeasured).Count() < 2 && objFigure.ChildFigures.First().GetAllPoints().Select(p => p.Z).Contains(item) == false)
                        {
                            continue;
                        }
                    }
                    if (objFigure.IsMeasuring == true && objFigure.Lines.Where(p => p.IsMeasured).Count() >= 2 && objFigure.ChildFigures.Last().GetAllPoints().Select(p => p.Z).Contains(item) == false)
                    {
                        continue;
                    }

                }
                if (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                {
                    List<CFigure> lstAngleWirSCSLines = objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList();

                    if (objFigure.IsMeasuring == false)
                    {

                        if (lstAngleWirSCSLines.First().GetAllPoints().Select(p => p.Z).Contains(item) == false)
                        {
                            continue;
                        }
                    }
                    if (objFigure.IsMeasuring == true)
                    {
                        CFigure fig = objFigure.ChildFigures.Where(p => p.IsMeasured == false).FirstOrDefault();
                        if (fig != null)
                        {
                            if (fig.GetAllPoints().Select(p => p.Z).Contains(item) == false)
                            {
                                continue;
                            }
                        }
                    }

                }
                // Upward from the baseline: a position 0.2 above the offset at scale 500 lands 100
                // pixels higher.
                dblY = dblYOrigin - (item - dblOffset) * dblScaleFactor;

                dblValue = lengthUnit.FromMeters(item);
                string strText = dblValue.ToString(lengtUnitFormat.FormatString);
                SizeF size = g.MeasureString(strText, fntAxisLabel);

                PointF ptA = new PointF(Margin.Left - C_AXIS_TO_CLIENT_RECTANGLE_OFFSET - 5, (float)dblY);
                PointF ptB = new PointF(Margin.Left - C_AXIS_TO_CLIENT_RECTANGLE_OFFSET, (float)dblY);
                g.DrawLine(Pens.Black, ptA, ptB);

                g.DrawString(strText, fntAxisLabel,
                             CoordinatePlain == enmCoordinatePlain.XY ? Brushes.Blue : Brushes.Green,
                             new PointF(Margin.Left - C_AXIS_TO_CLIENT_RECTANGLE_OFFSET - size.Width - 2, (float)(dblY - size.Height / 2)));

                // Chooses the lines whose Z height is printed next to each tick: twist lines for a
                // twist figure without a longitudinal line, otherwise plain lines. Measuring beams
                // and their children get none.
                List<CLine> lstLines = new List<CLine>();
                if (objFigure.ParentFigure == null && objFigure.FigureType != enmFigureType.MeasuringBeam && objFigure.FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    if (objFigure.BaseFigure == enmBaseFigures.LineWithTwist && objFigure.MeasureLongitudinalLine == false)
                        lstLines = objFigure.Lines.Where(p => p.LineType == enmLineType.TwistLine).ToList();
                    else
                        lstLines = objFigure.Lines.Where(p => p.LineType == enmLineType.Line).ToList();

                }
                else if (objFigure.ParentFigure != null && objFigure.ParentFigure.FigureType != enmFigureType.MeasuringBeam && objFigure.ParentFigure.FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    lstLines = objFigure.Lines.Where(p => p.LineType == enmLineType.Line).ToList();
                }

                if (this.blnShowGridLines)
                {
                    g.DrawLine(this.penGridLines, ptB, new PointF(fltControlWidth + Margin.Left, (float)(dblY)));
                }
                // For figure types outside this exclusion list, the first line whose start Y
                // equals the tick position exactly gets a green "Z = value unit" note 30 pixels
                // lower.
                if (objFigure.BaseFigure != enmBaseFigures.ParallelsVerticalOppInner && objFigure.BaseFigure != enmBaseFigures.ParallelsVerticalSideBySide && objFigure.BaseFigure != enmBaseFigures.SquarenessCalsariaScsAngle
                    && objFigure.BaseFigure != enmBaseFigures.SquarenessCalsariaScsAngleWithTwist && objFigure.FigureType != enmFigureType.GuideWay && objFigure.FigureType != enmFigureType.Spindle && objFigure.FigureType != enmFigureType.RotaryPlate
                   && objFigure.FigureType != enmFigureType.WorkPlate && objFigure.FigureType != enmFigureType.ComplexFigure && objFigure.BaseFigure != enmBaseFigures.Wobble)
                {
                    foreach (var item1 in lstLines.Where(l => l.ParentFigure.IsConnectionFigure == false))
                    {
                        if (item1.FirstStep.Point1.Y == item)
                        {
                            g.DrawString("Z = " + lengthUnit.FromMeters(item1.FirstStep.Point1.Z).ToString() + " " + lengthUnit.GetPostfix(), fntAxisLabel, new SolidBrush(Color.Green), new PointF(Margin.Left + 5, (float)(dblY - size.Height / 2 + 30)));
                            break;
                        }
                    }
                }
            }

			CTrace.TraceEndMethod();
		}

		/// <summary>
		/// Draws the status text information
		/// </summary>
		/// <param name="e">Event arguments</param>
		public void DrawText(PaintEventArgs e)
		{
			// Text mode paints over everything drawn before with the background colour.
			e.Graphics.Clear(BackColor);

			StringFormat objStringFormat = new StringFormat();

			if (!blnIsFigurePreview)
			{
				objStringFormat.Alignment = StringAlignment.Center;
				objStringFormat.LineAlignment = StringAlignment.Center;
				// Normal mode fits the font to the whole client area and centres it; preview mode
				// fits it into a fifth of the width and height and pins it to the top.
				fntTextFont = CMts.FindFontSize(strText, (SizeF)ClientRectangle.Size, fntTextFont);
			}
			else
			{
				objStringFormat.Alignment = StringAlignment.Center;
				objStringFormat.LineAlignment = StringAlignment.Near;
				fntTextFont = CMts.FindFontSize(strText, new Size(ClientRectangle.Size.Width / 5, ClientRectangle.Size.Height / 5), fntTextFont);
			}
			e.Graphics.DrawString(strText, fntTextFont, Brushes.Black, ClientRectangle, objStringFormat);

			objStringFormat.Dispose();
			objStringFormat = null;
		}

		/// <summary>
		/// Updates the end point of the rubber band
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		private void UpdateRubber(MouseEventArgs e)
		{
            // Only a left-button drag moves the end point. Y is flipped and shifted by the
            // margins: height 600, top 20, bottom 30 and mouse Y 100 give 490.
            if (objRubberBand != null && e.Button == MouseButtons.Left)
            {
                objRubberBand.EndPoint = new CPoint3D(e.X, ClientRectangle.Height - e.Y + Margin.Top - Margin.Bottom, 0);
                Invalidate();
            }
		}

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // In creation mode any click finishes creation: the type goes back to Unknown,
            // FigureCreated receives the figure carried by the rubber band, and the band is
            // dropped.
            if (this.creationFigureType != enmFigureType.Unknown)
            {
                this.creationFigureType = enmFigureType.Unknown;
                if (FigureCreated != null)
                {
                    FigureCreated(this, objRubberBand.SourceFigure);
                }
                objRubberBand = null;
                return;
            }

            if (objFigure == null)
            {
                return;
            }

            CFigure objHoveredFigure = null;
            CLine objHoveredline = null;
            List<CPoint3DEx> lstHoveredPoint = new List<CPoint3DEx>();
            // Hit testing takes the first line with a hit point. If that point matches a
            // connection child's point after rounding to three decimals, the connection is the
            // hovered figure. Otherwise the owner of the hit point's step is. Without a point hit,
            // child figures are tested by line.
            lstSelectedPoints.Clear();
            foreach (CLine objLine in objFigure.Lines)
            {
                lstHoveredPoint = GetHitTestPoint(objLine, e);
                if (lstHoveredPoint.Count > 0)
                {
                    foreach (var connectionFig in objFigure.ChildFigures.FindAll(p => p.IsConnectionFigure))
                    {
                        foreach (var pnt in connectionFig.GetAllPoints())
                        {
                            if (Math.Round(pnt.X, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHoveredPoint.First().X, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(pnt.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHoveredPoint.First().Y, 3, MidpointRounding.AwayFromZero) &&
                                Math.Round(pnt.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHoveredPoint.First().Z, 3, MidpointRounding.AwayFromZero))
                            {
                                objHoveredFigure = connectionFig;
                                break;
                            }
                        }
                        if (objHoveredFigure != null)
                        {
                            break;
                        }
                    }
                    if (objHoveredFigure != null)
                    {
                        break;
                    }
                    objHoveredFigure = lstHoveredPoint.First().ParentStep.ParentLine.ParentFigure;
                    break;
                }
            }

            if (objHoveredFigure == null)
            {
                foreach (CFigure fig in objFigure.ChildFigures)
                {
                    objHoveredline = GetHitTestLine(fig, e);
                    if (objHoveredline != null)
                    {
                        objHoveredFigure = objHoveredline.ParentFigure;
                        break;
                    }

                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // In link mode a hovered point starts the link: it becomes the first selected
                // point, and the rubber band remembers the source figure and carries the point in
                // its start tag. A press on empty space cancels any band.
                if (figureLinkAction == enmRubberBandAction.MeasurementLink)
                {
                    if (objHoveredFigure != null)
                    {
                        List<CPoint3DEx> lstLineHovered = new List<CPoint3DEx>();
                        if (objHoveredline != null)
                        {
                            lstLineHovered = GetHitTestPoint(objHoveredline, e);
                        }
                        else
                        {
                            lstLineHovered = lstHoveredPoint;
                        }
                        if (lstLineHovered.Count > 0)
                        {
                            lstSelectedPoints.Add(lstLineHovered.First());
                            objRubberBand = new CRubberBand(this.figureLinkAction);
                            objRubberBand.SourceFigure = objHoveredFigure;
                            objRubberBand.StartPoint = new CPoint3D(e.X, ClientRectangle.Height - e.Y - 10, 0);
                            objRubberBand.StartPoint.Tag = lstLineHovered[0];
                        }
                    }
                    else
                    {
                        objRubberBand = null;
                    }
                }
                else if (objHoveredFigure != null && this.objFigure.FigureType == enmFigureType.ComplexFigure && this.objFigure.BaseFigure == enmBaseFigures.Unknown)
                {
                    // For a complex figure with an unknown base, pressing on a child starts a
                    // move. The offset between cursor and the child's location in pixels lets the
                    // drag keep the same grip. Focus is taken so arrow keys can nudge it.
                    objRubberBand = new CRubberBand(enmRubberBandAction.MoveFigure, false);
                    objRubberBand.StartPoint = new CPoint3D(e.X, e.Y, 0);
                    objRubberBand.Offset = new CPoint3D(e.X - objHoveredFigure.ObjectLocation.X * dblScaleFactor - Margin.Left, this.ClientRectangle.Height - e.Y - objHoveredFigure.ObjectLocation.Y * dblScaleFactor - Margin.Top, 0);
                    objRubberBand.SourceFigure = objHoveredFigure;
                    this.Focus();
                    return;
                }
            }
            else
            {
                // Any non-left button opens the figure menu for a deletable child: any child of a
                // free complex figure, or a connection figure when a point was hit. The menu
                // item's Tag carries the figure.
                if (objHoveredFigure != null)
                {
                    if (objFigure.IsComplexFigure && objFigure.BaseFigure == enmBaseFigures.Unknown || objHoveredFigure.IsConnectionFigure && lstHoveredPoint.Count() > 0)
                    {
                        mnuDeleteFigure.Tag = objHoveredFigure;
                        this.mnuFigure.Show(this, e.Location);
                    }
                }
                return;
            }




            if (e.Button != MouseButtons.Left || objFigure == null)
            {
                return;
            }


            // A left click also focuses the first connection measurement hit, tested relative to
            // the origin.
            List<CConnectionMeasurement> lstConnectionMeasurements = HitTestConnectionMeasurement(objFigure, new CPoint3D(0, 0, 0), e);
            if (lstConnectionMeasurements.Count > 0)
            {
                objFigure.ParentMeasurement.FocusConnectionMeasurement(lstConnectionMeasurements[0]);
            }

            if (this.objFigure.CanDisableSteps && this.objFigure.IsMeasuring == false && this.objFigure.IsMeasured == false)
            {
                // When steps may be disabled, a selection band starts here and OnMouseUp toggles
                // the steps inside it.
                objRubberBand = new CRubberBand(enmRubberBandAction.EnableDisableSteps);
                objRubberBand.StartPoint = new CPoint3D(e.X, ClientRectangle.Height - e.Y + Margin.Top - Margin.Bottom, 0);

            }
            this.Focus();
        }

        /// <summary>
		/// Mouse move event
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected override void OnMouseMove(MouseEventArgs e)
        {

            // Figure moves are processed only when at least one coordinate is not a multiple of
            // 10. For example, (120, 340) is skipped and (121, 340) is handled. The lock keeps
            // moves and key nudges from changing the figure at the same time.
            if (e.X % 10 != 0 || e.Y % 10 != 0)
            {
                lock (objSyncLock)
                {
                    this.MoveFigure(e);
                }
            }
            HooverFigure(objFigure, e);

            UpdateRubber(e);
        }

		/// <summary>
		/// Mouse up event
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected override void OnMouseUp(MouseEventArgs e)
        {
            // These early returns also skip base.OnMouseUp.
            if (objFigure == null)
            {
                return;
            }
            if (objFigure.ParentMeasurement == null)
            {
                return;
            }

            // Completes a link. The release point is hit-tested like the press to find the
            // destination figure and end point. A release away from any figure, with no point, or
            // on the source figure cancels the link and turns link mode off.
            if (figureLinkAction == enmRubberBandAction.MeasurementLink)
            {
                CFigure objHoveredFigure = null;
                CFigLine figLine;
                CLine objHoveredline = null;
                List<CPoint3DEx> lstHoveredPoint = new List<CPoint3DEx>();
                foreach (CLine objLine in objFigure.Lines)
                {
                    lstHoveredPoint = GetHitTestPoint(objLine, e);
                    if (lstHoveredPoint.Count > 0)
                    {
                        foreach (var connectionFig in objFigure.ChildFigures.FindAll(p => p.IsConnectionFigure))
                        {
                            foreach (var pnt in connectionFig.GetAllPoints())
                            {
                                if (Math.Round(pnt.X, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHoveredPoint.First().X, 3, MidpointRounding.AwayFromZero) &&
                                    Math.Round(pnt.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHoveredPoint.First().Y, 3, MidpointRounding.AwayFromZero) &&
                                    Math.Round(pnt.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(lstHoveredPoint.First().Z, 3, MidpointRounding.AwayFromZero))
                                {
                                    objHoveredFigure = connectionFig;
                                    break;
                                }
                            }
                            if (objHoveredFigure != null)
                            {
                                break;
                            }
                        }
                        if (objHoveredFigure != null)
                        {
                            break;
                        }
                        objHoveredFigure = lstHoveredPoint.First().ParentStep.ParentLine.ParentFigure;
                        break;
                    }
                }


                if (objHoveredFigure == null)
                {
                    foreach (CFigure fig in objFigure.ChildFigures)
                    {
                        objHoveredline = GetHitTestLine(fig, e);
                        if (objHoveredline != null)
                        {
                            objHoveredFigure = objHoveredline.ParentFigure;
                            break;
                        }

                    }
                }

                if (objHoveredFigure == null)
                {
                    objRubberBand = null;
                    return;
                }

                List<CPoint3DEx> lstLineHovered = new List<CPoint3DEx>();
                if (objHoveredline != null)
                {
                    lstLineHovered = GetHitTestPoint(objHoveredline, e);
                }
                else
                {
                    lstLineHovered = lstHoveredPoint;
                }
                if (lstLineHovered.Count > 0)
                {
                    lstSelectedPoints.Add(lstLineHovered.First());
                }

                if (objRubberBand == null)
                {
                    return;
                }

                objRubberBand.DestinationFigure = objHoveredFigure;

                if (lstLineHovered.Count == 0 || objRubberBand.SourceFigure.Equals(objHoveredFigure))
                {
                    objRubberBand = null;
                    lstSelectedPoints.Clear();
                    SetFigureLinkAction(enmRubberBandAction.None);
                    objHoveredFigure.ResetMouseHoverPoints();
                    Invalidate();
                    return;
                }

                // Builds the connection figure. It is named L plus one more than the number in the
                // last existing connection name, so "L1 (…)" and "L2 (…)" give L3. Any parse
                // failure falls back to plain "L".
                figLine = new CFigLine(this.objFigure.ParentMeasurement);
                figLine.IsConnectionFigure = true;
                try
                {
                    if (objFigure.ChildFigures.Where(p => p.IsConnectionFigure).Count() == 0)
                    {
                        figLine.FigureName = "L1";
                    }
                    else
                    {
                        var lstConnectionNumbers = objFigure.ChildFigures.Where(p => p.IsConnectionFigure).Select(p => Convert.ToInt32(p.FigureName.Split(' ').First().Replace("L", ""))).ToList();
                        figLine.FigureName = "L" + (lstConnectionNumbers.Last() + 1).ToString();
                    }
                }
                catch
                {
                    figLine.FigureName = "L";
                }
                figLine.BaseFigure = enmBaseFigures.Line;
                figLine.VersionKey = 1;

                figLine.WayOfMeasurement = objFigure.WayOfMeasurement;


                figLine.MeasurementDeviceX = objFigure.MeasurementDeviceX;
                figLine.ReferenceDeviceX = objFigure.ReferenceDeviceX;
                figLine.ReferenceDeviceY = objFigure.ReferenceDeviceY;

                figLine.ParentFigure = this.objFigure;


                // Creates and adds the assessments for the base.
                figLine.Assessments.Clear();
                // Every connection figure gets one straightness assessment along positive X.
                CAssessment objAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness,
                    enmMeasurementDirection.PosX, Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness);
                objAssessment.ParentFigure = figLine;
                figLine.Assessments.Add(objAssessment);


                // Creates and adds the connection line and the direction relevant connection bases
                CLine cn = new CLine(figLine);
                cn.LineType = enmLineType.Line;
                cn.IsFocused = false;
                cn.LineLocation = new CPoint3DEx(lstSelectedPoints.First().X, lstSelectedPoints.First().Y, lstSelectedPoints.First().Z);
                cn.Direction = enmDirection.PosDirection;
                cn.DeviceDirection = enmMeasurementDirection.PosX;
                cn.MeasurementDirection = enmMeasurementDirection.PosX;
                if (lstSelectedPoints.First().X == lstSelectedPoints.Last().X)
                {
                    cn.MeasurementDirection = enmMeasurementDirection.PosY;
                }

                cn.InclinationDirection = enmMeasurementDirection.PosZ;
                cn.StepCount = 1;
                cn.StepDistance = Math.Sqrt(Math.Pow(lstSelectedPoints.Last().X - lstSelectedPoints.First().X, 2) + Math.Pow(lstSelectedPoints.Last().Y - lstSelectedPoints.First().Y, 2));
                cn.StepDensity = 1;
                cn.StepAngle = Math.Atan2(lstSelectedPoints.Last().Y - lstSelectedPoints.First().Y, lstSelectedPoints.Last().X - lstSelectedPoints.First().X);
                // cn is replaced by the line CreateLine returns; that line goes to the connection
                // figure here and to the parent's Lines on commit.
                cn = cn.CreateLine((short)1);
                figLine.CreateConnectionLine(cn);

                // sets the figure name

                bool blnFound = false;
                double dblVariance = 0.001;
                List<CFigure> lstChildFigures = objFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).ToList();
                // Searches pairs of ordinary children by FigureNumber i+1 and j+1 for both ends of
                // the new line, within 0.001 after rounding. The first pair found appends " (A ->
                // B)" to the name. A name longer than 30 characters shows a warning and abandons
                // the link.
                for (int i = 0; i < lstChildFigures.Count(); i++)
                {
                    for (int j = i + 1; j < lstChildFigures.Count(); j++)
                    {
                        List<CPoint3DEx> lstChildFigurePoints = lstChildFigures.Where(p => p.FigureNumber == i + 1 || p.FigureNumber == j + 1).SelectMany(p => p.GetAllPoints()).ToList();
                        CPoint3DEx ptsA = lstChildFigurePoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(figLine.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                                                         CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(figLine.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                                                         CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(figLine.GetAllPoints().First().Z, 3, MidpointRounding.AwayFromZero), dblVariance));
                        CPoint3DEx ptsB = lstChildFigurePoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(figLine.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                                                         CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(figLine.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                                                         CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(figLine.GetAllPoints().Last().Z, 3, MidpointRounding.AwayFromZero), dblVariance));

                        if (ptsA != null && ptsB != null)
                        {
                            if (ptsA.ParentStep.ParentLine.ParentFigure.FigureName.Length > 30 || ptsB.ParentStep.ParentLine.ParentFigure.FigureName.Length > 30)
                            {
                                MessageBox.Show(Translation.msg_maximum_30_characters_allowed_for_figure_name, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            figLine.FigureName += " (" + ptsA.ParentStep.ParentLine.ParentFigure.FigureName + " -> " + ptsB.ParentStep.ParentLine.ParentFigure.FigureName + ")";
                            blnFound = true;
                            break;
                        }
                    }
                    if (blnFound == true)
                    {
                        break;
                    }

                }

                bool blnLineExisting = false;
                // Duplicate check on the bracketed pair: if an existing connection names both
                // figures, in either order, the new link is discarded. For example, "(Table ->
                // Beam)" blocks "(Beam -> Table)".
                Regex objRegEx = new Regex(@"\(([^\)]+)\)");
                foreach (string connectionFigName in objFigure.ChildFigures.FindAll(p => p.IsConnectionFigure == true).Select(p => p.FigureName).ToList())
                {
                    Match objMatchConnectionFigurePoints = objRegEx.Match(connectionFigName);
                    Match objMatchNewFigurnenName = objRegEx.Match(figLine.FigureName);

                    List<string> lstConnection1Points = objMatchConnectionFigurePoints.Value.Replace("(", "").Replace(")", "").Split(new string[] { " -> " }, StringSplitOptions.None).ToList();
                    List<string> lstConnection2Points = objMatchNewFigurnenName.Value.Replace("(", "").Replace(")", "").Split(new string[] { " -> " }, StringSplitOptions.None).ToList(); ;
                    if (lstConnection1Points.Contains(lstConnection2Points.First()) && lstConnection1Points.Contains(lstConnection2Points.Last()))
                    {
                        blnLineExisting = true;
                    }
                }
                if (blnLineExisting)
                {
                    objRubberBand = null;
                    lstSelectedPoints.Clear();
                    SetFigureLinkAction(enmRubberBandAction.None);
                    objHoveredFigure.ResetMouseHoverPoints();
                    Invalidate();
                    return;
                }



                // Adds the figure to the collections of measurement objects
                objFigure.ParentMeasurement.IsRemeasuring = false;
                objFigure.ChildFigures.Add(figLine);
                objFigure.Lines.Add(cn);

                if (objFigure.IsComplexFigure)
                {
                    (objFigure as CFigComplexFigure).SetLineMeasurementSequence();
                }


                // Creates the assessments for the whole measurement figure
                if (objFigure.Assessments.Find(p => p.AssessmentType == enmAssessmentType.Flatness) == null)
                {
                    CAssessment objFlatAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness,
                        objFigure.Lines.Select(p => p.MeasurementDirection).First(), Calsaria.Mts.Measurement.Properties.Resources.img_result_flatness);
                    objFlatAssessment.ParentFigure = objFigure;
                    objFigure.Assessments.Insert(0, objFlatAssessment);
                }

                objFigure.AssessmentMode = enmAssessmentMode.Surface;
                objFigure.HasAssessmentScalaPerFigure = false;
                objFigure.CanChangeReference = false;
                lstSelectedPoints.Clear();
                SetFigureLinkAction(enmRubberBandAction.None);
                objHoveredFigure.ResetMouseHoverPoints();
                Invalidate();
                


            }
            else if (objRubberBand != null && objFigure.CanDisableSteps == true && e.Button == MouseButtons.Left)
            {
                // Completes the selection band. Every step inside is toggled at once, and the
                // group is validated together, so a rejected change reverts all of them. The
                // measurement is marked unsaved.
                objRubberBand.EndPoint = new CPoint3D(e.X, ClientRectangle.Height - e.Y + Margin.Top - Margin.Bottom, 0);
                List<CStep> selectedSteps = GetRubberBandSelectedSteps(objFigure, objRubberBand);
                foreach (CStep stp in selectedSteps)
                {
                    stp.IsDisabled = !stp.IsDisabled;
                }
                CheckDeselectingSteps(selectedSteps);
                objFigure.ParentMeasurement.IsSaved = false;
                Invalidate();
            }
            // The band is dropped after every release, whatever action it carried.
            objRubberBand = null;



            base.OnMouseUp(e);
        }

        private bool IsConnectionLineExisting(List<CPoint3DEx> lstChildFigurePoints, List<CPoint3DEx> lstConnectionLinePoints, List<CPoint3DEx> lstSelectedLinePoints)
        {
            // Returns true when the child points contain both ends of the connection line and both
            // ends of the selected line. Points are compared within 0.001 after rounding to three
            // decimals. A true result also clears the rubber band.
            bool blnFirstExisting = false;
            double dblVariance = 0.001;
            if (lstChildFigurePoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(lstConnectionLinePoints.First().X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(lstConnectionLinePoints.First().Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(lstConnectionLinePoints.First().Z, 3, MidpointRounding.AwayFromZero), dblVariance)) != null
                &&
                lstChildFigurePoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(lstConnectionLinePoints.Last().X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(lstConnectionLinePoints.Last().Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(lstConnectionLinePoints.Last().Z, 3, MidpointRounding.AwayFromZero), dblVariance)) != null
                )
            {
                blnFirstExisting = true;
            }
            if (blnFirstExisting == true &&
                lstChildFigurePoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(lstSelectedLinePoints.First().X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(lstSelectedLinePoints.First().Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(lstSelectedLinePoints.First().Z, 3, MidpointRounding.AwayFromZero), dblVariance)) != null
                &&
                lstChildFigurePoints.Find(p => CMts.Equals(Math.Round(p.X, 3, MidpointRounding.AwayFromZero), Math.Round(lstSelectedLinePoints.Last().X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Y, 3, MidpointRounding.AwayFromZero), Math.Round(lstSelectedLinePoints.Last().Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                             CMts.Equals(Math.Round(p.Z, 3, MidpointRounding.AwayFromZero), Math.Round(lstSelectedLinePoints.Last().Z, 3, MidpointRounding.AwayFromZero), dblVariance)) != null
                )

            {
                objRubberBand = null;
                return true;
            }
            return false;
        }

        private CFigure CreateFigure(enmFigureType figType, enmMeasurementDirection inclinationDirection, enmReferenceLinePosition referencePosition, enmGuideWayType guideWayType)
        {
            // Loads a figure template from the database: the first row with matching type,
            // inclination, guideway type and reference position, or reference position 0, that
            // belongs to no measurement and no parent figure. The figure is filled from that row,
            // its ids are reset so it saves as new, and the connection is closed. Returns null if
            // the connection cannot open.
            CDatabase objDatabase = new CDatabase();

            if (!objDatabase.OpenConnection())
            {
                return null;
            }

            SqlCeParameter paramFigureType = new SqlCeParameter("@figure_type", SqlDbType.TinyInt) { Value = (byte)figType };
            SqlCeParameter paramInclinationDirection = new SqlCeParameter("@inclination_direction", SqlDbType.TinyInt) { Value = (byte)inclinationDirection };
            SqlCeParameter paramReferencePosition = new SqlCeParameter("@reference_line_position", SqlDbType.TinyInt) { Value = referencePosition };
            SqlCeParameter paramGuideType = new SqlCeParameter("@guideway_type", SqlDbType.TinyInt) { Value = guideWayType };


            string strQuery = "SELECT * FROM measurement_figures ";
            strQuery += "WHERE figure_type = @figure_type AND ";
            strQuery += "inclination_direction = @inclination_direction AND ";
            strQuery += "(reference_line_position = @reference_line_position OR reference_line_position = 0) AND ";
            strQuery += "guideway_type = @guideway_type AND ";
            strQuery += "id_measurement IS null AND id_parent_figure IS NULL ";



            DataRow objFigureRow = objDatabase.GetFirstTableRow(objDatabase.GetDatabaseData(strQuery, new List<SqlCeParameter>() { paramFigureType, paramInclinationDirection, paramReferencePosition, paramGuideType }, "figure"), true);

            CFigure objFigure = CFigure.Create(figType, inclinationDirection, referencePosition, guideWayType, this.objFigure?.ParentMeasurement);
            objFigure.Connection = objDatabase.Connection;
            objFigure.InitObjectData(objFigureRow);
            objFigure.ResetIds();
            objDatabase.CloseConnection();
            objDatabase.Dispose();
            objDatabase = null;

            return objFigure;
        }

        public void PrepareNewFigureRubber(enmFigureType creationFigureType)
        {
            // Enters creation mode: guideways get a flat-flat horizontal type with a front
            // reference, and every other type uses Unknown for both. The template figure is built
            // with zero margin, and its assessments are not applied. It rides on the rubber band
            // until the next mouse down finishes creation.
            this.creationFigureType = creationFigureType;
            enmGuideWayType guideWayType = enmGuideWayType.Unknown;
            enmReferenceLinePosition referenceLinePosition = enmReferenceLinePosition.Unknown;
            switch (creationFigureType)
            {
                case enmFigureType.GuideWay:
                    guideWayType = enmGuideWayType.FlatFlatH;
                    referenceLinePosition = enmReferenceLinePosition.Front;
                    break;
                case enmFigureType.Circle:
                    break;
                case enmFigureType.CircleWithTwist:
                    break;
                case enmFigureType.Grid:
                    break;
                case enmFigureType.GridUnionJack:
                    break;
                case enmFigureType.Segment:
                    break;
                case enmFigureType.Squareness:
                    break;
                default:
                    break;
            }
            CFigure newFig = CreateFigure(creationFigureType, enmMeasurementDirection.PosZ, referenceLinePosition, guideWayType);
            newFig.Margin = new CMargin(0, 0, 0, 0);
            newFig.UpdateFigure = false;
            newFig.CreateFigure();
            foreach (CAssessment assessment in newFig.Assessments)
            {
                assessment.ApplyToFigure = false;
            }
            objRubberBand = new CRubberBand(enmRubberBandAction.CreateFigure);
            objRubberBand.SourceFigure = newFig;
        }
        /// <summary>
        /// Undoes a toggle batch that breaks a rule: on a non-Calsaria base no step may end up
        /// disabled, and no batch may split the figure into more than one area. Reverting flips
        /// every step in the batch back, including steps that had just been re-enabled.
        /// </summary>
        private void CheckDeselectingSteps(List<CStep> lstSteps)
        {
            if (objFigure.MeasurementBaseType != enmMeasurementBaseType.Calsaria)
            {
                if (lstSteps.FindAll(stp => stp.IsDisabled == true).Count > 0)
                {
                    MessageBox.Show(this, Translation.msg_partial_measurement_is_only_allowed_with_calsaria_standard_base, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    foreach (CStep item in lstSteps)
                    {
                        item.IsDisabled = !item.IsDisabled;
                    }
                    return;
                }

            }
            if (objFigure.ToInterfaceFigure().BuildAreas() > 1)
            {
                MessageBox.Show(this, Translation.msg_the_operation_can_not_be_performed_it_would_split_the_figure, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                foreach (CStep item in lstSteps)
                {
                    item.IsDisabled = !item.IsDisabled;
                }
                return;
            }
        }

        /// <summary>
        /// Deletes, after a confirmation that defaults to No, either a connection figure or any
        /// child of a free complex figure. The child and its lines are removed. Connections
        /// touching a deleted ordinary child go too, and flatness is dropped once no connection
        /// remains. The figure is rebuilt, sub-figure windows are refreshed, and the measurement is
        /// marked unsaved and notified.
        /// </summary>
        protected override void DeleteChildFigure(object objTag)
        {
            if (objTag == null)
                return;

            CFigure figToDelete = (CFigure)objTag;
            if (figToDelete != null)
            {
                if (figToDelete.IsConnectionFigure || (objFigure.IsComplexFigure && objFigure.BaseFigure == enmBaseFigures.Unknown))
                {
                    if (MessageBox.Show(this, Translation.txt_figure + " " + figToDelete.FigureName + " " + Translation.txt_delete + "?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                    objFigure.ChildFigures.Remove(figToDelete);
                    objFigure.Lines.RemoveAll(p => figToDelete.Lines.Contains(p));
                    if (figToDelete.IsConnectionFigure)
                    {
                        if (objFigure.ChildFigures.Find(p => p.IsConnectionFigure) == null)
                        {
                            CAssessment objAssessment = objFigure.Assessments.Find(p => p.AssessmentType == enmAssessmentType.Flatness);
                            if (objAssessment != null)
                            {
                                objFigure.Assessments.Remove(objAssessment);
                            }
                        }
                    }

                    if (figToDelete.IsConnectionFigure == false && objFigure.ChildFigures.Find(p => p.IsConnectionFigure) != null)
                    {
                        double dblVariance = 0.001;
                        foreach (var pnt in figToDelete.GetAllPoints())
                        {
                            // Every remaining connection sharing a point with the deleted
                            // figure, within 0.001, is flagged and then removed together with it.
                            foreach (var connecitonFig in objFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.DeleteFigure == false))
                            {
                                foreach (var pnt1 in connecitonFig.GetAllPoints())
                                {
                                    if (CMts.Equals(Math.Round(pnt1.X, 3, MidpointRounding.AwayFromZero), Math.Round(pnt.X, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                    CMts.Equals(Math.Round(pnt1.Y, 3, MidpointRounding.AwayFromZero), Math.Round(pnt.Y, 3, MidpointRounding.AwayFromZero), dblVariance) &&
                                    CMts.Equals(Math.Round(pnt1.Z, 3, MidpointRounding.AwayFromZero), Math.Round(pnt.Z, 3, MidpointRounding.AwayFromZero), dblVariance))
                                    {

                                        connecitonFig.DeleteFigure = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Only the flagged connection figures leave ChildFigures here; flatness is
                        // removed as soon as no connection figure remains.
                        objFigure.ChildFigures.RemoveAll(p => p.DeleteFigure == true);
                        if (objFigure.ChildFigures.Find(p => p.IsConnectionFigure) == null)
                            objFigure.Assessments.Remove(objFigure.Assessments.Find(p => p.AssessmentType == enmAssessmentType.Flatness));
                    }

                    objFigure.CreateFigure();
                    this.Invalidate();

                    foreach (var form in Application.OpenForms.OfType<FSubFigures>().ToList())
                    {
                        form.Refresh();
                    }

                    objFigure.CreateFigure();

                    if (objFigure.ParentMeasurement != null)
                    {
                        objFigure.ParentMeasurement.IsSaved = false;
                        objFigure.ParentMeasurement.OnFigureRemoved(figToDelete);
                    }
                }
            }

        }



        /// <summary>
        /// Processes keyboard pressed
        /// </summary>
        /// <param name="e">Key arguments</param>
        private void ProcessKeyDown(PreviewKeyDownEventArgs e)
        {
            if (objFigure == null)
            {
                return;
            }
            // Keys act on the first selected child. Delete removes it; a null selection makes
            // DeleteChildFigure return.
            CFigure objSelectedFigure = objFigure.ChildFigures.FirstOrDefault(f => f.IsSelected == true);
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    DeleteChildFigure(objSelectedFigure);
                    break;
                case Keys.Right:
                    // Arrow keys nudge by 0.001 m; Up increases Y because Y is drawn upward. The
                    // figure is rebuilt and repainted even when nothing is selected.
                    if (objSelectedFigure != null)
                        objSelectedFigure.ObjectLocation.X += 0.001;
                    objFigure.CreateFigure();
                    Invalidate(false);
                    break;
                case Keys.Down:
                    if (objSelectedFigure != null)
                        objSelectedFigure.ObjectLocation.Y -= 0.001;
                    objFigure.CreateFigure();
                    Invalidate(false);
                    break;
                case Keys.Left:
                    if (objSelectedFigure != null)
                        objSelectedFigure.ObjectLocation.X -= 0.001;
                    objFigure.CreateFigure();
                    Invalidate(false);
                    break;
                case Keys.Up:
                    if (objSelectedFigure != null)
                        objSelectedFigure.ObjectLocation.Y += 0.001;
                    objFigure.CreateFigure();
                    Invalidate(false);
                    break;
                default:
                    break;
            }
            // Any key refreshes the grids of open sub-figure windows, so nudged locations show
            // there too.
            foreach (var form in Application.OpenForms.OfType<FSubFigures>().ToList())
            {
                form.RefreshGrid();
            }
        }

        #endregion

        #region events

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // After each resize the text font is refitted to a sample number across the full
            // control size.
            fntTextFont = CMts.FindFontSize("0000.000", Size, fntTextFont);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A click toggles the step under the cursor; base.OnMouseClick is not called, so
            // MouseClick handlers do not run.
            EnableOrDisableStep(e);
        }
        private void UFigureLayout2D_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }
        private void UFigureLayout2D_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The key is handled under the same lock that mouse moves use, and Update then paints
            // any invalidated area immediately.
            lock (objSyncLock)
            {
                ProcessKeyDown(e);
            }
            this.Update();
        }
        #endregion



    }




}
