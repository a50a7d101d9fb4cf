/*
 * Hosts an interactive editor for the layout of a CReportConfig on an A4 page drawn as three
 * nested panels: header, body and footer. The A4 size comes from millimetres and the screen DPI.
 * Loading sizes the page, creates a CControlHandler and builds one control per stored element of
 * the current page. After that, a tool radio button picks an element type, and mouse down, move
 * and up on a section panel draw an outline and create a control with a new CReportElement, which
 * is added to the config. Moves, resizes, deletes, pastes and property-grid edits write back into
 * the elements and clear IsSaved. Actions in the body section are also pushed onto parallel undo
 * lists that UndoLastAction pops from the end. Page navigation rebuilds only the body, and every
 * save path runs CheckReportConfig before CReportConfig.Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.VisualBasic;
using System.Windows;

using System.Xml.Serialization;
using Calsaria.Mts.Controls;
using System.Drawing.Text;
using Calsaria.Mts.Measurement;
using melviRia;


using Application = System.Windows.Forms.Application;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Orientation = System.Windows.Forms.Orientation;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Editor window for one report template; all edits go into the CReportConfig passed to the
    /// constructor.
    /// </summary>
    public class FReportDesignerEx : Form
    {
        #region Members

        /// <summary>
        /// The template being edited; every section, element, margin and height change is written
        /// here, and it is set to null when the form closes.
        /// </summary>
        private CReportConfig rc;
        /// <summary>
        /// Created in BindControlHandler during Load; owns the BoundControls list that tracks which
        /// control sits in which section, and raises the select, move, resize, delete and copy
        /// events handled below.
        /// </summary>
        private CControlHandler controlHandler;
        /// <summary>
        /// Chooses how ResizeReportPanel fits the page: the whole page inside the available area,
        /// or the full width with a scrollable height.
        /// </summary>
        private enmPageViewMode pageViewMode = enmPageViewMode.WholePage;
        /// <summary>
        /// Pixels per millimetre after ResizeReportPanel; every millimetre value (margins, header
        /// and footer heights, element positions) is multiplied by it to get screen pixels, and
        /// divided by it to go back.
        /// </summary>
        private decimal decScaleFactor = 1;
        /// <summary>
        /// True while ResizeReportPanel sets splitter distances, so the SplitterMoved handlers do
        /// not convert those programmatic positions back into header and footer heights.
        /// </summary>
        private bool blnResizingReport = false;
        /// <summary>
        /// True only during Load, so that controls rebuilt from stored elements are not recorded as
        /// undoable additions.
        /// </summary>
        private bool blnIsLoading = false;
        /// <summary>
        /// Element type of the selected tool; Unknown means pointer mode, in which mouse-up creates
        /// nothing.
        /// </summary>
        private enmReportElementType reportElementType = enmReportElementType.Unknown;
        /// <summary>
        /// Mouse-down point of the outline being drawn; null when no element is being drawn.
        /// </summary>
        private Point? ptStartPoint = null;
        /// <summary>
        /// Source for paste operations; after each paste it points at the new control, so repeated
        /// pastes step away from one another.
        /// </summary>
        private UReportControl ctlCopy = null;
        /// <summary>
        /// Undo stack of body controls; it is kept in step with lstLastBoundControls, and both are
        /// popped together from the end.
        /// </summary>
        private List<UReportControl> lstLastReportControls = new List<UReportControl>();
        /// <summary>
        /// Controls collection of the section that last received a control built from an element;
        /// undo and page navigation remove controls from it.
        /// </summary>
        private Control.ControlCollection lastControlCollection = null;
        /// <summary>
        /// Undo stack of section/control pairs matching lstLastReportControls entry for entry from
        /// the end.
        /// </summary>
        private List<SBoundControl> lstLastBoundControls = new List<SBoundControl>();
        /// <summary>
        /// Element positions from before each body move, one per move, consumed in reverse by
        /// UndoLastAction.
        /// </summary>
        private List<Point> lstLastPoints = new List<Point>();
        /// <summary>
        /// Per page number, the locations of controls taken away by undo; when that page is shown
        /// again, controls found at these locations are removed from the rebuilt page.
        /// </summary>
        private Dictionary<byte, List<Point>> dictLocationPreviousControls = new Dictionary<byte, List<Point>>();
        /// <summary>
        /// These three flags are set by PrepareReportElementState and tell StartDrawingElement in
        /// which sections the chosen element type may be drawn.
        /// </summary>
        private bool blnCanAddHeaderControl = false;
        private bool blnCanAddBodyControl = false;
        private bool blnCanAddFooterContrl = false;
        /// <summary>
        /// Scaled property-grid row height, computed on the first call of SetLabelRowHeight and
        /// reused afterwards; 0 means not yet computed.
        /// </summary>
        private int rowHeight = 0;



        #endregion

        #region Constructor

        /// <summary>
        /// Wires the hosted menu's buttons and the translated texts and tooltips, then sizes the
        /// page for the template's orientation.
        /// </summary>
        public FReportDesignerEx(CReportConfig rc)
        {
            InitializeComponent();
            // Surface of a window cannot be maximized. The initialization of the location of the window will be selected surface so that 
            // the window opens in the screen with the mouse cursor.
            Screen sc = Screen.FromPoint(Cursor.Position);
            Location = sc.WorkingArea.Location;

            // The menu buttons belong to the hosted WPF control, so their routed Click and Checked
            // events are attached here in code rather than in InitializeComponent.
            mnuReportDesigner.cmdOK.Click += cmdOK_Click;
            mnuReportDesigner.cmdCancel.Click += cmdCancel_Click;
            mnuReportDesigner.cmdSave.Click += cmdSave_Click;
            mnuReportDesigner.cmdSaveAs.Click += cmdSaveAs_Click;
            mnuReportDesigner.cmdExport.Click += cmdExport_Click;
            mnuReportDesigner.cmdZoomPageWidth.Checked += cmdZoomPageWidth_Checked;
            mnuReportDesigner.cmdZoomWholePage.Checked += cmdZoomWholePage_Checked;
            mnuReportDesigner.cmdAddPage.Click += cmdAddPage_Click;
            mnuReportDesigner.cmdRemovePage.Click += cmdRemovePage_Click;
            mnuReportDesigner.cmdNextPage.Click += cmdNextPage_Click;
            mnuReportDesigner.cmdPreviousPage.Click += cmdPreviousPage_Click;
            mnuReportDesigner.cmdUndoLastAction.Click += cmdUndoLastAction_Click;
            mnuCopy.Text = Translation.txt_copy;
            mnuPaste.Text = Translation.txt_paste;
            mnuDelete.Text = Translation.txt_delete;
            tt.SetToolTip(cmdPictureText, Translation.txt_add_text_or_graphic);
            tt.SetToolTip(cmdMeasurementGraphic, Translation.txt_add_result_graphic);
            tt.SetToolTip(cmdLine, Translation.txt_add_line);
            tt.SetToolTip(cmdRectangle, Translation.txt_add_rectangle);
            tt.SetToolTip(cmdMeasurementSettings, Translation.txt_add_measurement_settings_table);
            tt.SetToolTip(cmdMeasurementAssessments, Translation.txt_add_measurement_results_table);
            tt.SetToolTip(cmdMeasurementDevices, Translation.txt_add_measurement_devices_table);
            tt.SetToolTip(cmdMeasurementValues, Translation.txt_add_measurement_values_table);
            tt.SetToolTip(cmdPage, Translation.txt_add_page_number);
            tt.SetToolTip(cmdPrintDate, Translation.txt_add_printing_date);


            // The template must be stored before SetOrientation, because ResizeReportPanel returns
            // at once while rc is null.
            this.rc = rc;
            SetOrientation();
            Text = rc.Name;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Resizes the report panel if the orientation of the report panel is changed or if splitter positions are changed 
        /// or if the report panel is resized.<br/>
        /// Refreshes the scale factor of the report panel with respect to the controls on it. This is required to fix 
        /// report controls according to the resized report panel
        /// </summary>
        private void ResizeReportPanel()
        {
            if (rc == null)
                return;
            blnResizingReport = true;
            // A Graphics for the window handle is used only to read the horizontal and vertical
            // DPI of the display.
            Graphics g = Graphics.FromHwnd(Handle);
            double fltDPIx =g.DpiX;
            //display dpi
            double fltDPIy = g.DpiY;
            
            // A4 is 210 × 297 mm; millimetres / 25.4 gives inches, and inches × DPI gives pixels.
            // At 96 DPI portrait this is about 793.7 × 1122.5 px; landscape swaps the two values.
            decimal decWidth = (decimal)((rc.Orientation == Orientation.Vertical ? 210.0 / 25.4 : 297.0 / 25.4) * fltDPIx);
            decimal decHeight = (decimal)((rc.Orientation == Orientation.Vertical ? 297.0 / 25.4 : 210.0 / 25.4) * fltDPIy);

            switch (pageViewMode)
            {
                case enmPageViewMode.PageWidth:
                    // Docked to the top, the panel takes the parent's width; the height then
                    // follows the A4 aspect ratio through the same factor.
                    pnlReport.Dock = DockStyle.Top;
                    decScaleFactor = pnlReport.Width / decWidth;
                    pnlReport.Height = Convert.ToInt32(decHeight * decScaleFactor);
                    break;
                case enmPageViewMode.WholePage:
                    pnlReport.Dock = DockStyle.None;
                    Size szReportParent = pnlReport.Parent.ClientRectangle.Size;
                    // The smaller of the two ratios makes the whole page fit. For example, a 1000
                    // × 800 px parent in portrait at 96 DPI gives 1.26 and 0.713, so 0.713 is
                    // used, the page becomes about 566 × 800 px and is centred at Left = (1000 −
                    // 566) / 2 = 217.
                    decimal decScalingWidth = szReportParent.Width / decWidth;
                    decimal decScalingHeight = szReportParent.Height / decHeight;
                    decScaleFactor = Math.Min(decScalingWidth, decScalingHeight);
                    pnlReport.Width = Convert.ToInt32(decWidth * decScaleFactor);
                    pnlReport.Height = Convert.ToInt32(decHeight * decScaleFactor);
                    pnlReport.Top = 0;
                    pnlReport.Left = (szReportParent.Width - pnlReport.Width) / 2;
                    break;
            }
            g.Dispose();
            g = null;
            // The factor is then redefined as pixels per millimetre of the displayed page,
            // replacing the DPI-relative ratio above; for a 566 px wide portrait page this is 566
            // / 210 ≈ 2.695 px/mm.
            decScaleFactor = (decimal)pnlReport.Width / (rc.Orientation == Orientation.Vertical ? 210 : 297);
            // sptReport is the printable area inside the margins; with 20 mm left and right
            // margins at 2.695 px/mm it is about 108 px narrower than the page and starts 54 px
            // from the left edge.
            sptReport.Width = pnlReport.Width - Convert.ToInt32((rc.LeftMargin + rc.RightMargin) * decScaleFactor);
            sptReport.Height = pnlReport.Height - Convert.ToInt32((rc.TopMargin + rc.BottomMargin) * decScaleFactor);
            sptReport.Left = Convert.ToInt32(rc.LeftMargin * decScaleFactor);
            sptReport.Top = Convert.ToInt32(rc.TopMargin * decScaleFactor);
            // The section panels and all element controls get the same factor, so stored
            // millimetre positions and the screen layout agree after a zoom or resize.
            pnlPageHeader.ScaleFactor = pnlPageBody.ScaleFactor = pnlPageFooter.ScaleFactor = decScaleFactor;
            List<Panel> lstPanels = new List<Panel>() { pnlPageHeader, pnlPageBody, pnlPageFooter };
            foreach (Panel p in lstPanels)
            {
                foreach (Control c in p.Controls)
                {
                    // Only controls implementing IReportElement are rescaled; their bounds are
                    // read back from the element after its ScaleFactor changes, so the stored
                    // values and not the old pixel layout decide the new position and size.
                    if (c.GetType().GetInterface("IReportElement") != null)
                    {
                        IReportElement ire = (IReportElement)c;
                        ire.ScaleFactor = decScaleFactor;
                        c.Location = new Point(Convert.ToInt32(ire.X), Convert.ToInt32(ire.Y));
                        c.Size = new Size(Convert.ToInt32(ire.ControlWidth), Convert.ToInt32(ire.ControlHeight));
                    }
                }
            }
            // The header height in millimetres becomes the splitter position in pixels.
            sptReport.SplitterDistance = Convert.ToInt32(rc.ReportHeader.Height * decScaleFactor);

            // The body/footer splitter distance is measured from the top, so it is the container
            // height minus the footer height in pixels; a footer larger than the container puts
            // the splitter at the bottom. Example: container 500 px, footer 30 mm at 2.695 px/mm =
            // 81 px, so the distance is 419.
            sptBodyFooter.SplitterDistance = Convert.ToInt32(rc.ReportFooter.Height * decScaleFactor) > sptBodyFooter.Height ?
                                                             sptBodyFooter.Height :
                                                             sptBodyFooter.Height - Convert.ToInt32(rc.ReportFooter.Height * decScaleFactor);
            sptReport.Refresh();
            blnResizingReport = false;
        }

        /// <summary>
        /// Subscribes the designer's handlers to the control handler; Load calls this before
        /// ShowReportConfig, which already adds entries to controlHandler.BoundControls.
        /// </summary>
        private void BindControlHandler()
        {
            controlHandler = new CControlHandler();
            controlHandler.SelectedControlChanged += new EventHandler(controlHandler_SelectedControlChanged);
            controlHandler.ControlSizeChanged += new EventHandler(controlHandler_ControlSizeChanged);
            controlHandler.ControlMoved += new EventHandler(controlHandler_ControlMoved);
            controlHandler.ControlDeleted += new EventHandler(controlHandler_ControlDeleted);
            controlHandler.ControlCopied += new EventHandler(controlHandler_ControlCopied);
            controlHandler.TextChanged += new EventHandler(controlHandler_TextChanged);
            controlHandler.ContextMenuRequest += new MouseEventHandler(controlHandler_ContextMenuRequest);
        }

        /// <summary>
        /// Builds all sections of the current page, not only the body.
        /// </summary>
        private void ShowReportConfig()
        {
            ShowReportConfig(false);
        }

        /// <summary>
        /// Rebuilds the editing surface from the config. With blnIsPageChange the header and footer
        /// controls stay in place, and only the body is cleared and refilled from the current
        /// page's Body section.
        /// </summary>
        private void ShowReportConfig(bool blnIsPageChange)
        {
            SuspendLayout();
            sptReport.Visible = false;
            // Shows the position as current/total, for example "2/3".
            mnuReportDesigner.lblPageCount.Content = rc.CurrentPage.ToString() + "/" + rc.TotalPages.ToString();
            if (blnIsPageChange)
            {

                // Bound entries are dropped first so the control handler keeps no reference to
                // controls that are about to leave the panel.
                foreach (Control ctl in pnlPageBody.Controls)
                    controlHandler.BoundControls.RemoveAll(bc => bc.ctlControl.Equals(ctl));

                // Controls are removed by index in a loop, because removing them inside a foreach
                // over the same collection would change it during enumeration.
                while (pnlPageBody.Controls.Count > 0)
                    pnlPageBody.Controls.RemoveAt(0);
            }

            // Sections and elements flagged IsRemoved are skipped, so deleted items stay in the
            // config but are not shown.
            List<CReportSection> lst = rc.ReportSections.FindAll(rs => blnIsPageChange ?
                                                                       rs.Page == rc.CurrentPage && rs.SectionName == "Body" && !rs.IsRemoved :
                                                                       rs.Page == rc.CurrentPage && !rs.IsRemoved);
            foreach (CReportSection rs in lst)
            {
                // The section name selects the panel; any name other than PageHeader or Body is
                // placed in the footer.
                Control ctl = rs.SectionName == "PageHeader" ? pnlPageHeader : rs.SectionName == "Body" ? pnlPageBody : pnlPageFooter;
                List<CReportElement> lst2 = rs.ReportElements.FindAll(re => !re.IsRemoved);
                foreach (CReportElement re in lst2)
                {
                    // Each element type gets its matching control through CreateReportControl,
                    // which adds it to the section and to BoundControls; the picture-label cases
                    // also set which of text and image is shown.
                    switch (re.ElementType)
                    {
                        case enmReportElementType.PictureLabel:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.Image:
                            UReportPictureLabel po = (UReportPictureLabel)CreateReportControl(ctl, re);
                            po.IsTextVisible = false;
                            po.IsImageVisible = true;
                            break;
                        case enmReportElementType.TextBox:
                            UReportPictureLabel tb = (UReportPictureLabel)CreateReportControl(ctl, re);
                            tb.IsImageVisible = false;
                            tb.IsTextVisible = true;
                            break;
                        case enmReportElementType.MeasurementGraphics:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.Line:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.MeasurementSettings:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.MeasurementAssessments:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.MeasurementDevices:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.MeasurementValues:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.PageNumber:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.Rectangle:
                            CreateReportControl(ctl, re);
                            break;
                        case enmReportElementType.PrintDate:
                            CreateReportControl(ctl, re);
                            break;
                    }
                }
            }
            // Resizing runs after the controls exist so that each one gets the current scale
            // factor and its bounds from the element.
            ResizeReportPanel();
            // Binding runs once, after every new control has been registered in BoundControls.
            controlHandler.BindControls();
            // With no control selected, the grid edits the template itself.
            pgReportElement.SelectedObject = rc;
            // The grid's row height is enlarged only on displays scaled above 100%.
            if (UMenuMain.ScreenScalingFactor > 1)
            {
                SetLabelRowHeight(pgReportElement);
            }
            // The report area was hidden during the rebuild so the page is not painted half built.
            sptReport.Visible = true;
            ResumeLayout();
           
        }

        /// <summary>
        /// Reverts the most recent recorded body action. The kind of action is read from the last
        /// control on the stack: IsMoved means a move, an element that is not removed means an
        /// addition, and otherwise it was a deletion. In each case the affected control's location
        /// is recorded per page in dictLocationPreviousControls.
        /// </summary>
        private void UndoLastAction(Panel pnl)
        {
            try 
            {
                // Nothing has been recorded, so there is nothing to undo.
                if (lstLastReportControls.Count == 0) return;
                if (lstLastReportControls.Last().ReportElement.IsMoved)
                {
                    // Counts consecutive move undos, so the entries left over from that chain can
                    // be dropped together once the control is back at its original position.
                    nRemoveCount++;
                    if(dictLocationPreviousControls.ContainsKey(rc.CurrentPage))   
                        dictLocationPreviousControls[rc.CurrentPage].Add(lstLastBoundControls.Last().ctlControl.Location);
                        else
                        dictLocationPreviousControls.Add(rc.CurrentPage, new List<Point>() { lstLastBoundControls.Last().ctlControl.Location });
                    // A move is undone by removing the moved control and pasting a clone of it at
                    // the previous point. The clone is created through CreateReportControl, which
                    // pushes it onto both undo stacks, and after this step ctlCopy refers to the
                    // restored control.
                    lastControlCollection.Remove(lstLastReportControls.Last());
                    controlHandler.BoundControls.Remove(lstLastBoundControls.Last());
                    lstLastBoundControls.Remove(lstLastBoundControls.Last());
                    ctlCopy = lstLastReportControls.Last();
                    PasteControl(pnl, lstLastPoints.Last());
                    // The clone is now the last entry, so the moved control's entry is the one
                    // before it, at Count − 2.
                    lstLastReportControls.RemoveAt(lstLastReportControls.Count() - 2);
                    // When the restored position equals the control's OriginLocation, the chain of
                    // moves is fully undone and the nRemoveCount entries it left on the stack are
                    // popped.
                    if (lstLastReportControls.Last().OriginLocation == lstLastPoints.Last())
                    {
                        for(int i =0;i<nRemoveCount; i++)
                            lstLastReportControls.Remove(lstLastReportControls.Last());
                        nRemoveCount = 0;
                    }
                    lstLastPoints.Remove(lstLastPoints.Last());
                    if (lstLastPoints.Count == 0)
                    {
                        // With no stored move positions left, the remaining moved controls can no
                        // longer be undone as moves, so they are removed from the stack.
                        lstLastReportControls.RemoveAll(p => p.IsMoved);
                    }
                }
                else if (!lstLastReportControls.Last().ReportElement.IsRemoved)
                {
                    // An addition is undone by taking the control out of its section and out of
                    // the handler's bound list, then popping both stacks.
                    if (dictLocationPreviousControls.ContainsKey(rc.CurrentPage))
                        dictLocationPreviousControls[rc.CurrentPage].Add(lstLastBoundControls.Last().ctlControl.Location);
                    else
                        dictLocationPreviousControls.Add(rc.CurrentPage, new List<Point>() { lstLastBoundControls.Last().ctlControl.Location });
                    lastControlCollection.Remove(lstLastReportControls.Last());
                    controlHandler.BoundControls.Remove(lstLastBoundControls.Last());
                    lstLastReportControls.Remove(lstLastReportControls.Last());
                    lstLastBoundControls.Remove(lstLastBoundControls.Last());
                }
                else
                {
                    if (dictLocationPreviousControls.ContainsKey(rc.CurrentPage))
                        dictLocationPreviousControls[rc.CurrentPage].Add(lstLastBoundControls.Last().ctlControl.Location);
                    else
                        dictLocationPreviousControls.Add(rc.CurrentPage, new List<Point>() { lstLastBoundControls.Last().ctlControl.Location });
                    // The undo of a deletion re-adds the control and its bound entry and
                    // clears the element's IsRemoved flag.
                    lstLastReportControls.Last().ReportElement.IsRemoved = false;
                    lastControlCollection.Add(lstLastReportControls.Last());
                    controlHandler.BoundControls.Add(lstLastBoundControls.Last());
                    lstLastReportControls.Remove(lstLastReportControls.Last());
                    lstLastBoundControls.Remove(lstLastBoundControls.Last());
                }
                // The undo button is disabled once the stack is empty.
                if (lstLastReportControls.Count == 0) mnuReportDesigner.cmdUndoLastAction.IsEnabled = false;
                controlHandler.DeselectAll();
            }
            catch { }
        }
        /// <summary>
        /// Enlarges the property grid's rows for scaled displays by reflecting into the grid's
        /// non-public gridView object. It reads its RowHeight, multiplies it by
        /// UMenuMain.ScreenScalingFactor (for example 16 px × 1.5 = 24 px) and writes the result
        /// into cachedRowHeight.
        /// </summary>
        private void SetLabelRowHeight(System.Windows.Forms.PropertyGrid grid)
        {
            try
            {
                // GetField returns null when the member does not exist, and the next call then
                // throws; such failures end in the catch below, which traces the error and shows
                // it.
                FieldInfo fi = grid.GetType().GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
                Object obj = fi.GetValue(grid);

                fi = obj.GetType().GetField("cachedRowHeight", BindingFlags.Instance | BindingFlags.NonPublic);
                PropertyInfo pi = obj.GetType().GetProperty
                    ("RowHeight", BindingFlags.Instance | BindingFlags.NonPublic);
                if (rowHeight == 0)
                {
                    int iOldRowHeight = Convert.ToInt32(pi.GetValue(obj));
                    rowHeight = (int)(UMenuMain.ScreenScalingFactor * iOldRowHeight);
                }
                fi.SetValue(obj, rowHeight);
            }
            catch (Exception error)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), error);
                CTrace.TraceException(this, e);
                CException.ShowErrorMessage(e);
            }
        }
        /// <summary>
        /// Draws the rectangle around a <see cref="UReportControl">UReportControl</see>.
        /// </summary>
        /// <param name="e">Specifies the <see cref="PaintEventArgs">PaintEventArgs</see></param>
        private void DrawControlBound(PaintEventArgs e)
        {
            // Draws a dashed frame around the handler's current bounding rectangle, if there is
            // one, and a gray guide line at the left margin.
            if (controlHandler.BoundingRectangle != null)
            {
                Pen p = new Pen(Color.Black, 1);
                p.DashStyle = DashStyle.Dash;
                e.Graphics.DrawRectangle(p, controlHandler.BoundingRectangle.Value);
            }
            e.Graphics.DrawLine(Pens.Gray,
                                  new Point(Convert.ToInt32(rc.LeftMargin * decScaleFactor), 0),
                                  new Point(Convert.ToInt32(rc.LeftMargin * decScaleFactor), pnlReport.Height));
        }

        /// <summary>
        /// Sets the state appropriate to clicking and double-clicking with the mouse during a mouse-movement mode.
        /// </summary>
        private void PrepareMousePointerState()
        {
            // CheckedChanged fires on both checking and unchecking, so pointer mode is applied
            // only when the button is actually checked; the Unknown type makes mouse-up create
            // nothing and clears any unfinished outline.
            if (cmdMousePointer.Checked)
            {
                reportElementType = enmReportElementType.Unknown;
                pnlPageHeader.Cursor = pnlPageBody.Cursor = pnlPageFooter.Cursor = Cursors.Default;
                ptStartPoint = null;
            }
        }

        /// <summary>
        /// Sets the state appropriate to clicking and double-clicking with the mouse during placement a report element.
        /// </summary>
        /// <param name="reportElementType">Specifies the nature of the report element type.</param>
        private void PrepareReportElementState(enmReportElementType reportElementType)
        {
            // Stores the chosen element type and decides where it may be placed: table elements
            // only in the body, page numbers only in the header and footer, and all other listed
            // types anywhere. Sections that may not take the element show the No cursor.
            this.reportElementType = reportElementType;
            switch (reportElementType)
            {
                case enmReportElementType.MeasurementSettings:
                case enmReportElementType.MeasurementAssessments:
                case enmReportElementType.MeasurementDevices:
                case enmReportElementType.MeasurementValues:
                    pnlPageHeader.Cursor = pnlPageFooter.Cursor = Cursors.No;
                    pnlPageBody.Cursor = Cursors.Cross;
                    blnCanAddFooterContrl = blnCanAddHeaderControl = false;
                    blnCanAddBodyControl = true;
                    break;
                case enmReportElementType.PageNumber:
                    pnlPageHeader.Cursor = pnlPageFooter.Cursor = Cursors.Cross;
                    pnlPageBody.Cursor = Cursors.No;
                    blnCanAddFooterContrl = blnCanAddHeaderControl = true;
                    blnCanAddBodyControl = false;
                    break;
                case enmReportElementType.PictureLabel:
                case enmReportElementType.MeasurementGraphics:
                case enmReportElementType.Line:
                case enmReportElementType.Rectangle:
                case enmReportElementType.PrintDate:
                    pnlPageHeader.Cursor =  pnlPageFooter.Cursor = pnlPageBody.Cursor = Cursors.Cross;
                    blnCanAddHeaderControl = blnCanAddFooterContrl = blnCanAddBodyControl = true;
                    break;
            }
        }

        /// <summary>
        /// Starts an outline only in sections allowed for the current type; the section is
        /// identified by its control Name.
        /// </summary>
        private void StartDrawingElement(Control sender, MouseEventArgs e)
        {
            if (sender.Name == pnlPageHeader.Name && !blnCanAddHeaderControl) return;
            if (sender.Name == pnlPageFooter.Name && !blnCanAddFooterContrl) return;
            if (sender.Name == pnlPageBody.Name && !blnCanAddBodyControl) return;
            if (reportElementType != enmReportElementType.Unknown)
            {
                ptStartPoint = new Point(e.X, e.Y);
            }
        }

        private void DrawElementOutline(Control ctlSender, MouseEventArgs e)
        {
            // Draws only while the left button is held after a valid start. The panel surface is
            // cleared to white on each move so only the latest dotted rectangle is visible; the
            // drawing is not kept and disappears with the next repaint.
            if (ptStartPoint != null && e.Button == MouseButtons.Left)
            {
                Point pt = ptStartPoint.Value;
                Graphics g = ctlSender.CreateGraphics();
                Pen p = new Pen(Color.Gray, 1);
                p.DashStyle = DashStyle.Dot;
                Rectangle r = GetNormalizedRectangle(pt, new Point(e.X, e.Y));
                g.Clear(Color.White);
                g.CompositingQuality = CompositingQuality.HighSpeed;
                g.DrawRectangle(p, r);
            }
        }

        /// <summary>
        /// Creates a report control and assigns its location according to the mouse position in the 
        /// specified control. The passed control is the container object for the new report control.
        /// </summary>
        /// <param name="ctl">Specifies the container object.</param>
        /// <param name="e">Specifies the <see cref="MouseEventArgs">MouseEventArgs</see>.</param>
        /// <returns>The created report control.</returns>
        private UReportControl CreateReportControl(Control ctl, MouseEventArgs e)
        {
            // In pointer mode, or without a start point, mouse-up creates nothing and null is
            // returned.
            if (ptStartPoint == null || reportElementType == enmReportElementType.Unknown)
                return null;
            Point pt = ptStartPoint.Value;
            Rectangle r = GetNormalizedRectangle(pt, new Point(e.X, e.Y));
            // A click without a real drag gives a default size; each dimension is checked on its
            // own, so a 200 × 5 px drag becomes 200 × 20, and a plain click at (50,40) becomes 110
            // × 20 at (50,40).
            if (r.Width < 10) r.Width = 110;
            if (r.Height < 10) r.Height = 20;
            // This local named rc is the new control; the template is reached through this.rc in
            // the rest of the method.
            UReportControl rc = null;
            switch (reportElementType)
            {
                case enmReportElementType.PictureLabel:
                    rc = new UReportPictureLabel();
                    break;
                case enmReportElementType.MeasurementGraphics:
                    rc = new UReportMeasurementGraphic();
                    break;
                case enmReportElementType.Line:
                    rc = new UReportLine();
                    break;
                case enmReportElementType.MeasurementSettings:
                    rc = new UReportMeasurementSettings();
                    break;
                case enmReportElementType.MeasurementAssessments:
                    rc = new UReportMeasurementAssessments();
                    break;
                case enmReportElementType.MeasurementDevices:
                    rc = new UReportMeasurementDevices();
                    break;
                case enmReportElementType.MeasurementValues:
                    rc = new UReportMeasurementValues();
                    break;
                case enmReportElementType.PageNumber:
                    rc = new UReportPageNumber();
                    break;
                case enmReportElementType.Rectangle:
                    rc = new UReportRectangle();
                    break;
                case enmReportElementType.PrintDate:
                    rc = new UReportPrintDate();
                    break;
            }
            // The name is taken before the element exists, so GetFreeElementName numbers it
            // against the elements already in the config.
            string strElementName = GetFreeElementName();
            rc.ReportElement = new CReportElement(this.rc.CurrentPage, rc, decScaleFactor);
            rc.ScaleFactor = decScaleFactor;
            rc.MinimumSize = new Size(0, 0);
            rc.AutoSize = false;
            rc.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rc.Location = r.Location;
            rc.Size = r.Size;
            rc.BorderStyle = BorderStyle.None;
            rc.ElementName = strElementName;
            rc.Text = rc.ElementName;
            ctl.Controls.Add(rc);
            rc.BringToFront();
            rc.Focus();
            // Registering the pair, binding it and giving it focus lets the handler select, move
            // and resize the new control immediately.
            controlHandler.BoundControls.Add(new SBoundControl(ctl, rc));
            controlHandler.BindControl(rc);
            controlHandler.FocusControl(rc);
            // Header and footer elements go to the config's ReportHeader and ReportFooter; a body
            // element goes to the Body section of the current page, and a Body section is created
            // when none is found.
            if (ctl.Equals(pnlPageHeader))
                this.rc.ReportHeader.ReportElements.Add(rc.ReportElement);
            else if (ctl.Equals(pnlPageBody))
            {
                CReportSection rs = this.rc.ReportSections.FirstOrDefault(s => s.SectionName == "Body" && s.Page == this.rc.CurrentPage);
                if (rs == null)
                {
                    rs = new CReportSection("Body", (byte)1);
                    this.rc.ReportSections.Add(rs);
                }
                rs.ReportElements.Add(rc.ReportElement);
            }
            else
                this.rc.ReportFooter.ReportElements.Add(rc.ReportElement);
            // Checking the pointer button resets the tool through PrepareMousePointerState, so
            // each tool choice places one element. Controls drawn this way are not pushed onto the
            // undo stacks.
            cmdMousePointer.Checked = true;
            this.rc.IsSaved = false;
            return rc;
        }

        /// <summary>
        /// Creates the report control. The passed <see cref="Control">Control</see> section is a container control for 
        /// the report control.
        /// </summary>
        /// <param name="ctlSection">The <see cref="Control">Control</see> is a container for the created report control.</param>
        /// <param name="re">Specifies the associated <see cref="CReportElement">CReportElement</see>.</param>
        /// <returns>The created <see cref="UReportControl">UReportControl</see>.</returns>
        private UReportControl CreateReportControl(Control ctlSection, CReportElement re)
        {
            // Builds the control for a stored or cloned element; ShowReportConfig and both
            // PasteControl overloads use it. It sets no location or size; the callers do that or
            // leave it to ResizeReportPanel.
            UReportControl rc = null;
            switch (re.ElementType)
            {
                case enmReportElementType.PictureLabel:
                    rc = new UReportPictureLabel();
                    break;
                case enmReportElementType.MeasurementGraphics:
                    rc = new UReportMeasurementGraphic();
                    break;
                case enmReportElementType.Line:
                    rc = new UReportLine();
                    break;
                case enmReportElementType.MeasurementSettings:
                    rc = new UReportMeasurementSettings();
                    break;
                case enmReportElementType.MeasurementAssessments:
                    rc = new UReportMeasurementAssessments();
                    break;
                case enmReportElementType.MeasurementDevices:
                    rc = new UReportMeasurementDevices();
                    break;
                case enmReportElementType.MeasurementValues:
                    rc = new UReportMeasurementValues();
                    break;
                case enmReportElementType.PageNumber:
                    rc = new UReportPageNumber();
                    break;
                case enmReportElementType.Rectangle:
                    rc = new UReportRectangle();
                    break;
                case enmReportElementType.PrintDate:
                    rc = new UReportPrintDate();
                    break;
            }
            // Element types without a matching control case produce no control.
            if (rc == null)
                return null;
            re.ScaleFactor = decScaleFactor;
            rc.ReportElement = re;
            // OriginLocation is set only once, from the element's millimetre position times the
            // scale; for example X = 20 mm at 2.695 px/mm gives 54 px.
            if (rc.OriginLocation == new Point(0, 0))
                rc.OriginLocation = new Point(Convert.ToInt32(re.X * re.ScaleFactor), Convert.ToInt32(re.Y * re.ScaleFactor));
            SBoundControl sb=new SBoundControl(ctlSection, rc);
            // Body controls built outside Load are recorded as undoable additions; page navigation
            // clears these stacks again after its rebuild.
            if (!blnIsLoading && ctlSection.Name.Contains("Body"))
            {
               
                lstLastBoundControls.Add(sb);
                lstLastReportControls.Add(rc);
                mnuReportDesigner.cmdUndoLastAction.IsEnabled = true;
            }
            controlHandler.BoundControls.Add(sb);
            ctlSection.Controls.Add(rc);
            // Undo and page navigation remove controls from this collection, so it must follow the
            // section that received the latest control.
            lastControlCollection = ctlSection.Controls;
            return rc;
        }

        /// <summary>
        /// Returns a proper name depending on element type.
        /// </summary>
        /// <returns>The return value of a new report control based upon current element type.</returns>
        private string GetFreeElementName()
        {
            // Returns the type's base name plus one more than the highest numeric suffix among
            // elements of all sections, removed ones included. For example, ReportLine1,
            // ReportLine3 and ReportLineX give ReportLine4; with no numbered match the suffix is
            // 1.
            string strBaseName = "ReportElement";
            // The base follows the selected tool, not the type of a pasted element.
            switch (reportElementType)
            {
                case enmReportElementType.PictureLabel:
                    strBaseName = "ReportLabel";
                    break;
                case enmReportElementType.Image:
                    strBaseName = "ReportImage";
                    break;
                case enmReportElementType.TextBox:
                    strBaseName = "ReportTextBox";
                    break;
                case enmReportElementType.MeasurementGraphics:
                    strBaseName = "ReportMeasurementGraphics";
                    break;
                case enmReportElementType.Line:
                    strBaseName = "ReportLine";
                    break;
                case enmReportElementType.MeasurementSettings:
                    strBaseName = "MeasurementSettings";
                    break;
                case enmReportElementType.MeasurementAssessments:
                    strBaseName = "MeasurementAssessments";
                    break;
                case enmReportElementType.MeasurementDevices:
                    strBaseName = "MeasurementDevices";
                    break;
                case enmReportElementType.MeasurementValues:
                    strBaseName = "MeasurementValues";
                    break;
                case enmReportElementType.PageNumber:
                    strBaseName = "PageNumber";
                    break;
                case enmReportElementType.Rectangle:
                    strBaseName = "Rectangle";
                    break;
                case enmReportElementType.PrintDate:
                    strBaseName = "PrintDate";
                    break;
                case enmReportElementType.Unknown:
                default:
                    strBaseName = "ReportElement";
                    break;
            }
            List<CReportElement> lstReportElements =
                rc.ReportSections.SelectMany(rs => rs.ReportElements).ToList().FindAll(re => re.ElementName.StartsWith(strBaseName));
            if (lstReportElements.Count == 0)
                return strBaseName + "1";
            lstReportElements = lstReportElements.FindAll(re => Information.IsNumeric(re.ElementName.Replace(strBaseName, "")));
            if (lstReportElements.Count == 0)
                return strBaseName + "1";
            else
                return strBaseName + (lstReportElements.Max(re => Convert.ToInt32(re.ElementName.Replace(strBaseName, ""))) + 1).ToString();
            }

        /// <summary>
        /// Restricts the ReportControl size and performs setting of sizes in the ReportControl related textboxes of the 
        /// property grid.
        /// </summary>
        /// <param name="sender">Specifies the object sender which has invoked the event handler.</param>
        private void ReportElementResized(object sender)
        {
            // Keeps a resized control at least 10 × 10 px, then copies its location and size into
            // the element so the property grid and the saved template show the new bounds.
            if (typeof(IReportElement).IsAssignableFrom(sender.GetType()))
            {
                if (((Control)sender).Width < 10)
                    ((Control)sender).Width = 10;
                if (((Control)sender).Height < 10)
                    ((Control)sender).Height = 10;

                IReportElement ire = (IReportElement)sender;
                ire.X = ((Control)ire).Location.X;
                ire.Y = ((Control)ire).Location.Y;
                ire.ControlWidth = ((Control)ire).Width;
                ire.ControlHeight = ((Control)ire).Height;
                pgReportElement.Refresh();
                rc.IsSaved = false;
            }
        }

        /// <summary>
        /// Restricts movement of the ReportControl to the boundaries of the designer panel and performs setting of location in the
        /// ReportControl related textboxes of the property grid.
        /// </summary>
        /// <param name="sender">Specifies the object sender which has invoked the event handler.</param>
        private void ReportElementMoved(object sender)
        {
            // Clamps a moved control to the left and top edges of its section, writes its position
            // into the element and, for body controls, records the move for undo.
            if (typeof(IReportElement).IsAssignableFrom(sender.GetType()))
            {
                Control ctl = (Control)sender;
                IReportElement ire = (IReportElement)sender;
                // ire.X and ire.Y still hold the position from before this move, because they are
                // only updated below; this is the point that undo returns to.
                if (ctl.Parent.Name.Contains("Body"))
                    lstLastPoints.Add(new Point(Convert.ToInt32(ire.X), Convert.ToInt32(ire.Y)));
                 ctl.Location = new Point(ctl.Location.X < 0 ? 0 : ctl.Location.X,
                                          ctl.Location.Y < 0 ? 0 : ctl.Location.Y);
                ire.X = ctl.Location.X;
                ire.Y = ctl.Location.Y;
                // IsMoved is what sends UndoLastAction into its move branch for this control.
                ire.IsMoved = true;
                if (ctl.Parent.Name.Contains("Body"))
                {
                    lstLastBoundControls.Add(new SBoundControl(ctl.Parent, ctl));
                    lstLastReportControls.Add((UReportControl)ire);
                    mnuReportDesigner.cmdUndoLastAction.IsEnabled = true;
                }
                pgReportElement.Refresh();
                rc.IsSaved = false;
            }
        }

        /// <summary>
        /// Sets the report orientation and executes resizing of report panel.
        /// </summary>
        private void SetOrientation()
        {
            // The stored report name follows the orientation, and the page is resized to the new
            // proportions.
            rc.ReportName = rc.Orientation == Orientation.Vertical ? "measurement_result_portrait" : "measurement_result_landscape";
            ResizeReportPanel();
        }

        /// <summary>
        /// Checks the configured report template for valid settings and invokes the <see cref="CReportConfig.Save()">CReportConfig.Save()</see> method 
        /// to update the report related database tables.
        /// </summary>
        private bool SaveReportTemplate()
        {
            // Returns false without saving when CheckReportConfig fails; the reason has already
            // been shown to the user.
            if (CheckReportConfig())
            {
                rc.Save();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Displays the <see cref="FSaveReportAs">FSaveReportAs</see> form, saves the current report configuration with the new 
        /// resulting name.
        /// </summary>
        private void SaveReportTemplateAs()
        {
            // The dialog's values are read before it is closed and disposed.
            FSaveReportAs fsra = new FSaveReportAs();
            fsra.TemplateName = rc.Name;
            DialogResult dr = fsra.ShowDialog(this);
            bool blnOverwriteExistingReport = fsra.IsReportOverwrite;
            string strTemplateName = fsra.TemplateName;
            fsra.Close();
            fsra.Dispose();
            if (dr == DialogResult.OK)
            {
                // The clone keeps the old IDs, so the previous template can still be deleted after
                // ResetIDs and Save store the edited config under the new name.
                CReportConfig rcold = rc.Clone();
                rc.ResetIDs();
                Text = rc.Name = strTemplateName;
                rc.Save();
                // Only when the user chose to overwrite is the old template opened and deleted.
                if (blnOverwriteExistingReport)
                {
                    rcold.OpenConnection();
                    rcold.Delete();
                    rcold.Dispose();
                    rcold = null;
                }
            }
        }

        /// <summary>
        /// Exports the current report configuration and stores it as a .xml file on the selected path.
        /// </summary>
        private void ExportReportConfig()
        {
            // Writes the template as XML inside a report_configs element, and only if the writer
            // could be opened.
            CImportExport ic = new CImportExport();
            if (ic.OpenXmlWriter(null))
            {
                ic.WriteStartDocumentAndRoot();
                ic.Writer.WriteStartElement("report_configs");
                rc.WriteXml(ic.Writer);
                ic.WriteEndDocumentAndRoot();
                ic.Dispose();
            }
        }

        /// <summary>
        /// Checks if the report configuration settings are valid and all mandatory fields are set with valid values.
        /// </summary>
        /// <returns>True if settings are valid, else returns false.</returns>
        private bool CheckReportConfig()
        {
            // Validates in this order and stops at the first failure: the body must have elements,
            // the trimmed name must not be empty, and no other template may already use the name.
            string strNewName = rc.Name.Trim();
            if (rc.ReportBody.ReportElements.Count == 0)
            {
                MessageBox.Show(this, Translation.msg_empty_report_body_is_not_allowed, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (strNewName == "")
            {
                // For a missing name, the grid is pointed at the template and its Name row is
                // selected so the user can type the name straight away.
                pgReportElement.SelectedObject = rc;
                pgReportElement.Focus();
                GridItem gi = pgReportElement.EnumerateAllItems().First(item => item.PropertyDescriptor != null && item.PropertyDescriptor.Name == "Name");
                gi.Select();
                System.Windows.Forms.MessageBox.Show(this, Translation.txt_must_enter_template_name, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // A config is constructed from the new name; a different ID with the same Name means
            // another template already uses it.
            CReportConfig newrc = new CReportConfig(strNewName);
            if (newrc.ID != rc.ID && newrc.Name == strNewName)
            {
                System.Windows.Forms.MessageBox.Show(this, Translation.msg_template_name_already_exists, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                newrc.Dispose();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the report designer and asks the user if he wants to save the current report settings. If user chooses to save
        /// the report is checked for wrong entries before saving.
        /// </summary>
        private void CommitReportTemplate()
        {
            // Focus moves to the body panel before IsSaved is read, which ends an edit still open
            // in the property grid.
            pnlPageBody.Focus();
            // Answering No closes without saving, while Yes with a failing check keeps the window
            // open.
            if (!rc.IsSaved)
            {
                if (MessageBox.Show(this, Translation.msg_save_template_question, Application.ProductName,
                                             System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (CheckReportConfig())
                        rc.Save();
                    else
                        return;
                }
            }
            Close();
            Dispose();
        }

        /// <summary>
        /// Evaluates the changes done in the property grid and performs appropriate actions as necessary.
        /// </summary>
        /// <param name="e">Specifies the <see cref="PropertyValueChangedEventArgs">PropertyValueChangedEventArgs</see>.</param>
        private void OnPropertyChanged(PropertyValueChangedEventArgs e)
        {
            // Every grid edit marks the template unsaved.
            rc.IsSaved = false;
            UReportControl ctl = null;
            switch (e.ChangedItem.PropertyDescriptor.Name)
            {
                // These four properties decide which other properties the grid should offer, so
                // the visibility is recalculated for them.
                case "TextContentType":
                case "IsTextVisible":
                case "IsImageVisible":
                case "IsPageNumberAutomatic":
                    ctl = (UReportControl)pgReportElement.SelectedObject;
                    SetPropertyVisibility(ctl);
                    break;
            }
            // Margins or section heights may have changed, so the margin lines are redrawn at once
            // and the page is laid out again.
            DrawMarginLines(pnlReport.CreateGraphics());
            ResizeReportPanel();
        }

        /// <summary>
        /// Sets the visibility of PictureLabel properties in the grid depending upon the Picture Text Content Type.
        /// </summary>
        /// <param name="ctl">Specifies the <see cref="UReportControl">UReportControl</see> object currently selected for editing.</param>
        private void SetPropertyVisibility(UReportControl ctl)
        {
            // Shows or hides grid properties by switching their Browsable attribute through
            // CMts.SetAttributValue. Only the exact types UReportPictureLabel and
            // UReportPageNumber are handled.
            if (ctl.GetType() == typeof(UReportPictureLabel))
            {
                switch (ctl.TextContentType)
                {
                    // Predefined, user-defined and result content hide the free Text and offer the
                    // module and predefined-value choices instead.
                    case enmReportTextContentType.PredefinedTexts:
                        CMts.SetAttributValue(ctl, "Text", "browsable", typeof(BrowsableAttribute), false);
                        CMts.SetAttributValue(ctl, "ModuleType", "browsable", typeof(BrowsableAttribute), true);
                        CMts.SetAttributValue(ctl, "TextPredefinedValue", "browsable", typeof(BrowsableAttribute), true);
                        CMts.SetAttributValue(ctl, "AssessmentType", "browsable", typeof(BrowsableAttribute), false);
                        break;

                    case enmReportTextContentType.UserDefinedValuesTexts:
                        CMts.SetAttributValue(ctl, "Text", "browsable", typeof(BrowsableAttribute), false);
                        CMts.SetAttributValue(ctl, "ModuleType", "browsable", typeof(BrowsableAttribute), true);
                        CMts.SetAttributValue(ctl, "TextPredefinedValue", "browsable", typeof(BrowsableAttribute), true);
                        CMts.SetAttributValue(ctl, "AssessmentType", "browsable", typeof(BrowsableAttribute), false);
                        break;

                    // Fixed text shows the Text property only while text is visible.
                    case enmReportTextContentType.FixReportTexts:
                        CMts.SetAttributValue(ctl, "Text", "browsable", typeof(BrowsableAttribute), ctl.IsTextVisible);
                        CMts.SetAttributValue(ctl, "ModuleType", "browsable", typeof(BrowsableAttribute), false);
                        CMts.SetAttributValue(ctl, "TextPredefinedValue", "browsable", typeof(BrowsableAttribute), false);
                        CMts.SetAttributValue(ctl, "AssessmentType", "browsable", typeof(BrowsableAttribute), false);
                        break;
                    case enmReportTextContentType.Result:
                        CMts.SetAttributValue(ctl, "Text", "browsable", typeof(BrowsableAttribute), false);
                        CMts.SetAttributValue(ctl, "AssessmentType", "browsable", typeof(BrowsableAttribute), false);
                        CMts.SetAttributValue(ctl, "ModuleType", "browsable", typeof(BrowsableAttribute), true);
                        CMts.SetAttributValue(ctl, "TextPredefinedValue", "browsable", typeof(BrowsableAttribute), true);
                        break;
                    case enmReportTextContentType.Unknown:
                        CMts.SetAttributValue(ctl, "Text", "browsable", typeof(BrowsableAttribute), ctl.IsTextVisible);
                        break;

                }
                // Hiding the text resets the content type after the switch above, so the Browsable
                // settings made in this call still follow the previous content type.
                if (!ctl.IsTextVisible)
                {
                    ctl.TextContentType = enmReportTextContentType.PredefinedTexts;
                }
                CMts.SetAttributValue(ctl, "TextContentType", "browsable", typeof(BrowsableAttribute), ctl.IsTextVisible);
                CMts.SetAttributValue(ctl, "Image", "browsable", typeof(BrowsableAttribute), ctl.IsImageVisible);
            }
            else if (ctl.GetType() == typeof(UReportPageNumber))
            {
                // Manual page fields are offered only when the page number is not automatic.
                CMts.SetAttributValue(ctl, "CurrentPage", "browsable", typeof(BrowsableAttribute), ctl.IsPageNumberAutomatic ? false : true);
                CMts.SetAttributValue(ctl, "LastPage", "browsable", typeof(BrowsableAttribute), ctl.IsPageNumberAutomatic ? false : true);
            }
            pgReportElement.Refresh();

        }

        /// <summary>
        /// Removes the control from its parent and deselects all the controls.
        /// </summary>
        /// <param name="sender">Specifies the <see cref="Control">Control</see> object on which is invoked the event handler.</param>
        private void DeleteControl(Control sender)
        {
            // Deletion only flags the element as IsRemoved, so it stays in the config and is
            // skipped on rebuild; body deletions are pushed for undo, and the control leaves its
            // section.
            UReportControl ctl = (UReportControl)sender;
            ctl.ReportElement.IsRemoved = true;
            if (ctl.Parent.Name.Contains("Body"))
            {
                lstLastBoundControls.Add(new SBoundControl(ctl.Parent, ctl));
                lstLastReportControls.Add(ctl);
                mnuReportDesigner.cmdUndoLastAction.IsEnabled = true;
            }
            ctl.Parent.Controls.Remove(sender);
            controlHandler.DeselectAll();
            rc.IsSaved = false;
        }


        /// <summary>
        /// Clears the page surface and draws four dashed margin lines placed 1 px outside the
        /// printable area. For example, a 20 mm left margin at 2.695 px/mm puts the line at x = 53,
        /// next to sptReport at 54.
        /// </summary>
        private void DrawMarginLines(Graphics g)
        {
            Pen p=new Pen(Color.Gray);
            p.DashStyle=DashStyle.Dash;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.PixelOffsetMode = PixelOffsetMode.HighSpeed;
            g.SmoothingMode = SmoothingMode.HighSpeed;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.Clear(Color.White);
            g.DrawLine(p,
                  new Point(Convert.ToInt32(rc.LeftMargin * decScaleFactor)-1, 0),
                  new Point(Convert.ToInt32(rc.LeftMargin * decScaleFactor)-1, pnlReport.Height));
            g.DrawLine(p,
                  new Point(pnlReport.Width - Convert.ToInt32(rc.RightMargin * decScaleFactor)+1, 0),
                  new Point(pnlReport.Width - Convert.ToInt32(rc.RightMargin * decScaleFactor)+1, pnlReport.Height));
            g.DrawLine(p,
                  new Point(0, Convert.ToInt32(rc.TopMargin * decScaleFactor)-1),
                  new Point(pnlReport.Width, Convert.ToInt32(rc.TopMargin * decScaleFactor)-1));
            g.DrawLine(p,
                  new Point(0, pnlReport.Height - Convert.ToInt32(rc.BottomMargin * decScaleFactor)+1),
                  new Point(pnlReport.Width, pnlReport.Height - Convert.ToInt32(rc.BottomMargin * decScaleFactor)+1));
        }

        /// <summary>
        /// Sets the height of the report header.
        /// </summary>
        private void SetReportHeaderHeight()
        {
            // Converts the header splitter position back to millimetres, rounded to 2 decimals
            // (for example 81 px / 2.695 ≈ 30.06 mm). It then recomputes every Body section's
            // height as page length minus header, footer and top and bottom margins: portrait 297
            // − 30 − 15 − 20 − 20 = 212 mm.
            if (!blnResizingReport)
            {
                rc.HeaderHeight = Math.Round(sptReport.SplitterDistance / decScaleFactor,2);
                List<CReportSection> lst = rc.ReportSections.FindAll(rs => rs.SectionName == "Body");
                foreach (CReportSection rs in lst)
                    rs.Height = (rc.Orientation == Orientation.Vertical ? 297 : 210) - rc.FooterHeight - rc.HeaderHeight - rc.TopMargin - rc.BottomMargin;
                pgReportElement.Refresh();
                rc.IsSaved = false;
            }
        }

        /// <summary>
        /// Sets the height of the report footer.
        /// </summary>
        private void SetReportFooterHeight()
        {
            if (!blnResizingReport)
            {
                // The footer height is the space below the splitter; for example 500 − 419 = 81
                // px, about 30.06 mm at 2.695 px/mm.
                rc.FooterHeight = Math.Round((decimal)(sptBodyFooter.Height - sptBodyFooter.SplitterDistance) / decScaleFactor,2);
                List<CReportSection> lst = rc.ReportSections.FindAll(rs => rs.SectionName == "Body");
                foreach (CReportSection rs in lst)
                    rs.Height = (rc.Orientation == Orientation.Vertical ? 297 : 210) - rc.FooterHeight - rc.HeaderHeight - rc.TopMargin - rc.BottomMargin;
                pgReportElement.Refresh();
                rc.IsSaved = false;
            }
        }

        /// <summary>
        /// Removes the currently selected page of the report. The Report must at least have one page.
        /// </summary>
        private void RemovePage()
        {
            // Page 1 cannot be removed.
            if (rc.CurrentPage == 1)
                return;
            
            // The first section on the current page that is not removed is flagged, together with
            // its elements; it is not deleted from the list.
            CReportSection rsToRemove = rc.ReportSections.FirstOrDefault(rs => rs.Page == rc.CurrentPage && !rs.IsRemoved);
            if (rsToRemove != null)
            {
                rsToRemove.IsRemoved = true;
                foreach (CReportElement re in rsToRemove.ReportElements)
                    re.IsRemoved = true;
                // Later pages move down by one. For example, removing page 2 of 3 turns page 3
                // into page 2, which is then shown; removing the last page moves the view back one
                // page.
                List<CReportSection> lst = rc.ReportSections.FindAll(rs => rs.Page > rsToRemove.Page);
                foreach (CReportSection rs in lst)
                    rs.Page--;
                if (rc.CurrentPage == rc.TotalPages)
                    rc.CurrentPage--;
                rc.TotalPages--;
                ShowReportConfig(true);
                rc.IsSaved = false;
            }
        }

        /// <summary>
        /// Pastes the copied control at the suitable location of the container.
        /// </summary>
        /// <param name="pnl">Specifies the container <see cref="Panel">Panel</see>.</param>
        private void PasteControl(Panel pnl)
        {
            // Pastes a copy of ctlCopy only into a section listed in its AllowedReportSections.
            // The cloned element has its ID and ReportSectionID cleared so it does not carry the
            // original's identifiers, and it gets a fresh name.
            if (ctlCopy != null)
            {
                if ((pnl.Equals(pnlPageHeader) && ctlCopy.AllowedReportSections.Contains(enmReportSection.PageHeader)) ||
                    (pnl.Equals(pnlPageBody) && ctlCopy.AllowedReportSections.Contains(enmReportSection.PageBody)) ||
                    (pnl.Equals(pnlPageFooter) && ctlCopy.AllowedReportSections.Contains(enmReportSection.PageFooter)))
                {
                    CReportElement re = (CReportElement)ctlCopy.ReportElement.Clone();
                    re.ID = null;
                    re.ReportSectionID = null;
                    re.ElementName = GetFreeElementName();
                    UReportControl uRe = CreateReportControl(pnl, re);
                    uRe.ScaleFactor = ctlCopy.ScaleFactor;
                    uRe.ReportElement.ScaleFactor = ctlCopy.ReportElement.ScaleFactor;
                    // The copy is placed 5 px right and down from the source unless the source
                    // would extend past the panel, in which case it goes to (0,0). Because ctlCopy
                    // then becomes the copy, pastes from a source at (40,60) land at (45,65), then
                    // (50,70), and so on.
                    uRe.Location = ctlCopy.X + ctlCopy.Width > pnl.Width || ctlCopy.Y + ctlCopy.Height > pnl.Height ?
                                   new Point(0, 0) :
                                   new Point(ctlCopy.Location.X + 5, ctlCopy.Location.Y + 5);
                    uRe.Size = new Size(ctlCopy.Width, ctlCopy.Height);
                    uRe.ReportElement.ControlWidth=ctlCopy.ReportElement.ControlWidth;
                    uRe.ReportElement.ControlHeight=ctlCopy.ReportElement.ControlHeight;
                    uRe.BringToFront();
                    controlHandler.BindControl(uRe);
                    controlHandler.FocusControl(uRe);
                    // A body paste goes into rc.ReportBody rather than into a page-specific Body
                    // section.
                    if (pnl.Equals(pnlPageHeader))
                        rc.ReportHeader.ReportElements.Add(re);
                    else if (pnl.Equals(pnlPageBody))
                        rc.ReportBody.ReportElements.Add(re);
                    else
                        rc.ReportFooter.ReportElements.Add(re);
                    ctlCopy = uRe;
                }
            }
        }

        /// <summary>
        /// Paste the copied control at the location specified in the arguement.
        /// </summary>
        /// <param name="pnl">Specifies the container <see cref="Panel">Panel</see>.</param>
        /// <param name="ptNewLocation">Specifies the new location to paste the element at.</param>
        private void PasteControl(Panel pnl, Point ptNewLocation)
        {
            // Same as the other overload, except the copy is placed at the given point;
            // UndoLastAction uses this to put a moved control back at its earlier position.
            if (ctlCopy != null)
            {
                if ((pnl.Equals(pnlPageHeader) && ctlCopy.AllowedReportSections.Contains(enmReportSection.PageHeader)) ||
                    (pnl.Equals(pnlPageBody) && ctlCopy.AllowedReportSections.Contains(enmReportSection.PageBody)) ||
                    (pnl.Equals(pnlPageFooter) && ctlCopy.AllowedReportSections.Contains(enmReportSection.PageFooter)))
                {
                    CReportElement re = (CReportElement)ctlCopy.ReportElement.Clone();
                    re.ID = null;
                    re.ReportSectionID = null;
                    re.ElementName = GetFreeElementName();
                    UReportControl uRe = CreateReportControl(pnl, re);
                    uRe.ScaleFactor = ctlCopy.ScaleFactor;
                    uRe.ReportElement.ScaleFactor = ctlCopy.ReportElement.ScaleFactor;
                    uRe.Location = ptNewLocation;
                    uRe.Size = new Size(ctlCopy.Width, ctlCopy.Height);
                    uRe.ReportElement.ControlWidth = ctlCopy.ReportElement.ControlWidth;
                    uRe.ReportElement.ControlHeight= ctlCopy.ReportElement.ControlHeight;
                    uRe.BringToFront();
                    controlHandler.BindControl(uRe);
                    controlHandler.FocusControl(uRe);
                    if (pnl.Equals(pnlPageHeader))
                        rc.ReportHeader.ReportElements.Add(re);
                    else if (pnl.Equals(pnlPageBody))
                        rc.ReportBody.ReportElements.Add(re);
                    else
                        rc.ReportFooter.ReportElements.Add(re);
                    ctlCopy = uRe;
                }
            }
        }
      
        #endregion

        #region protected methods

        /// <summary>
        /// Processes the <see cref="Control.MouseDown">MouseDown</see> event
        /// </summary>
        /// <param name="sender">Specifies the object which raises the event</param>
        /// <param name="e">Specifies the <see cref="MouseEventArgs">MouseEventArgs</see></param>
        private void ProcessMouseDown(Control sender, MouseEventArgs e)
        {
            // Right-click on empty section space offers only Paste, and only when something has
            // been copied. Left-click returns the grid to the template, clears the selection,
            // starts an outline if a tool is active and focuses the section so that its Ctrl+V and
            // Z keys reach it.
            if (e.Button == MouseButtons.Right)
            {
                mnuCopy.Enabled = mnuBringToFront.Enabled = mnuDelete.Enabled = false;
                mnuPaste.Enabled = ctlCopy != null;
                ctxCopyPasteDelete.Show(sender, e.Location);
            }
            else
            {
                pgReportElement.SelectedObject = rc;
                controlHandler.DeselectAll();
                Invalidate();
                StartDrawingElement(sender, e);
                sender.Focus();
            }
        }
       
        /// <summary>
        /// Returns the normalized rectangle by its start and end point.
        /// </summary>
        /// <param name="pt1">Specifies the startpoint of the rectangle.</param>
        /// <param name="pt2">Specifies the endpoint of the rectangle.</param>
        protected Rectangle GetNormalizedRectangle(Point pt1, Point pt2)
        {
            // Builds a rectangle from two corners given in any order; for example start (100,80)
            // and end (40,120) give X = 40, Y = 80, Width = 60, Height = 40. Equal coordinates
            // give a zero size.
            Rectangle r = new Rectangle();
            if (pt1.X < pt2.X)
            {
                r.X = pt1.X;
                r.Width = pt2.X - pt1.X;
            }
            else
            {
                r.X = pt2.X;
                r.Width = pt1.X - pt2.X;
            }
            if (pt1.Y < pt2.Y)
            {
                r.Y = pt1.Y;
                r.Height = pt2.Y - pt1.Y;
            }
            else
            {
                r.Y = pt2.Y;
                r.Height = pt1.Y - pt2.Y;
            }
            return r;
        }

        #endregion

        #region Event handlers

        #region Form events

        private void FReportDesignerEx_Load(object sender, EventArgs e)
        {
            // blnIsLoading brackets the whole first build so no stored body control lands on the
            // undo stack; the handler must exist before ShowReportConfig registers controls with
            // it.
            blnIsLoading = true;
            ResizeReportPanel();
            BindControlHandler();
            ShowReportConfig();
            blnIsLoading = false;
        }

        private void FReportDesignerEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the control handler and drops the template reference when the window
            // closes.
            controlHandler.Dispose();
            rc = null;
        }

        #endregion

        #region Panel events

        private void pnlReport_MouseDown(object sender, MouseEventArgs e)
        {
            ProcessMouseDown((Control)sender, e);
        }

        private void pnlReport_MouseMove(object sender, MouseEventArgs e)
        {
            DrawElementOutline((Control)sender, e);
        }

        private void pnlReport_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse-up ends a drag and creates the element; in pointer mode nothing is created.
            CreateReportControl((Control)sender, e);
        }

        private void pnlReport_OrientationChanged(object sender, EventArgs e)
        {
            SetOrientation();
        }

        private void pnlReport_Paint(object sender, PaintEventArgs e)
        {
             // Margin lines are drawn again on each repaint of the page.
             DrawMarginLines(e.Graphics);
        }

        private void pnlReport_KeyDownEx(object sender, KeyEventArgs e)
        {
            // Ctrl+V pastes into the section that has focus; Z undoes, with or without modifier
            // keys.
            if (e.KeyCode == Keys.V && e.Control)
            {
                PasteControl((Panel)sender);
            }
            else if (e.KeyCode == Keys.Z)
            {
                UndoLastAction((Panel)sender);
            }
        }

        #endregion

        #region Control events

        void controlHandler_SelectedControlChanged(object sender, EventArgs e)
        {
            // The sender is the newly selected control; the grid shows it and hides properties
            // that do not apply.
            pgReportElement.SelectedObject = sender;
            SetPropertyVisibility((UReportControl)pgReportElement.SelectedObject);
        }

        void controlHandler_ControlMoved(object sender, EventArgs e)
        {
            ReportElementMoved(sender);
        }

        void controlHandler_ControlSizeChanged(object sender, EventArgs e)
        {
            ReportElementResized(sender);
        }

        void controlHandler_ControlDeleted(object sender, EventArgs e)
        {
            DeleteControl((Control)sender);
        }

        void controlHandler_ControlCopied(object sender, EventArgs e)
        {
            // Copying only stores a reference; the actual clone is made at paste time.
            ctlCopy = (UReportControl)sender;
        }

        void controlHandler_TextChanged(object sender, EventArgs e)
        {
            rc.IsSaved = false;
        }

        void controlHandler_ContextMenuRequest(object sender, MouseEventArgs e)
        {
            // Opened on a control: copy, delete and bring-to-front apply, paste does not.
            mnuPaste.Enabled = false;
            mnuCopy.Enabled = mnuDelete.Enabled = mnuBringToFront.Enabled = true;
            ctxCopyPasteDelete.Show((Control)sender, e.Location);
        }
        #endregion

        #region Menu Button events

        /// <summary>
        /// Each tool button below selects the element type for the next drag on the page.
        /// </summary>
        private void cmdMousePointer_CheckedChanged(object sender, EventArgs e)
        {
            PrepareMousePointerState();
        }

        private void cmdPictureText_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.PictureLabel);
        }

        private void cmdMeasurementGraphic_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.MeasurementGraphics);
        }

        private void cmdLine_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.Line);
        }

        private void cmdMeasurementSettings_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.MeasurementSettings);
        }

        private void cmdMeasurementAssessments_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.MeasurementAssessments);
        }

        private void cmdMeasurementDevices_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.MeasurementDevices);
        }

        private void cmdMeasurementValues_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.MeasurementValues);
        }

        private void cmdPage_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.PageNumber);
        }

        private void cmdRectangle_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.Rectangle);
        }

        private void cmdPrintDate_CheckedChanged(object sender, EventArgs e)
        {
            PrepareReportElementState(enmReportElementType.PrintDate);
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            CommitReportTemplate();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes without asking to save.
            Close();
            Dispose();
        }

        private void cmdSave_Click(object sender, RoutedEventArgs e)
        {
            // The result is not used; a failed check has already informed the user.
            SaveReportTemplate();
        }

        private void cmdSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SaveReportTemplateAs();
        }

        private void cmdExport_Click(object sender, RoutedEventArgs e)
        {
            ExportReportConfig();
        }

        private void cmdZoomWholePage_Checked(object sender, RoutedEventArgs e)
        {
            // Both zoom modes only change the fitting rule and lay the page out again.
            pageViewMode = enmPageViewMode.WholePage;
            ResizeReportPanel();
        }

        private void cmdZoomPageWidth_Checked(object sender, RoutedEventArgs e)
        {
            pageViewMode = enmPageViewMode.PageWidth;
            ResizeReportPanel();
        }

        private void cmdAddPage_Click(object sender, RoutedEventArgs e)
        {
            // Appends an empty Body section as the new last page and switches to it.
            rc.TotalPages++;
            rc.CurrentPage = rc.TotalPages;
            rc.ReportSections.Add(new CReportSection("Body", rc.TotalPages));
            ShowReportConfig(true);
        }

        private void cmdRemovePage_Click(object sender, RoutedEventArgs e)
        {
            RemovePage();
        }

        private void cmdNextPage_Click(object sender, RoutedEventArgs e)
        {
            // After the rebuild, the undo stacks are cleared, which also drops the additions the
            // rebuild recorded. Controls at locations recorded for this page by earlier undos are
            // then removed again, matching on exact Location.
            if (rc.CurrentPage < rc.TotalPages)
            {
                rc.CurrentPage++;
                ShowReportConfig(true);
                lstLastBoundControls.Clear();
                lstLastPoints.Clear();
                lstLastReportControls.Clear();
                if (dictLocationPreviousControls.ContainsKey(rc.CurrentPage))
                {
                    foreach (Point pt in dictLocationPreviousControls[rc.CurrentPage])
                    {
                        Control ctl = controlHandler.BoundControls.Where(p => p.ctlControl.Location == pt).Select(p => p.ctlControl).FirstOrDefault();
                        lastControlCollection.Remove(ctl);
                        controlHandler.BoundControls.RemoveAll(p => p.ctlControl.Location == pt);
                    }
                }
                mnuReportDesigner.cmdUndoLastAction.IsEnabled = false;
            }
        }

        private void cmdPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors next-page navigation, moving one page back and stopping at page 1.
            if (rc.CurrentPage > 1)
            {
                rc.CurrentPage--;
                ShowReportConfig(true);
                lstLastBoundControls.Clear();
                lstLastPoints.Clear();
                lstLastReportControls.Clear();
                if (dictLocationPreviousControls.ContainsKey(rc.CurrentPage))
                {
                    foreach (Point pt in dictLocationPreviousControls[rc.CurrentPage])
                    {
                        Control ctl = controlHandler.BoundControls.Where(p => p.ctlControl.Location == pt).Select(p => p.ctlControl).FirstOrDefault();
                        lastControlCollection.Remove(ctl);
                        controlHandler.BoundControls.RemoveAll(p => p.ctlControl.Location == pt);
                    }
                }
                mnuReportDesigner.cmdUndoLastAction.IsEnabled = false;
            }
        }

        private void cmdUndoLastAction_Click(object sender, RoutedEventArgs e)
        {
            // The section to undo into is taken from the parent of the most recently recorded
            // control.
            UndoLastAction((Panel)lstLastReportControls.Last().Parent);
        }

        #endregion

        #region Property Grid events

        private void pgReportElement_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }

        private void sptReportProperties_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The page area and its children are repainted after the splitter between page and
            // property grid moves.
            sptReportProperties.Invalidate(true);
        }

        private void sptReportProperties_Panel1_SizeChanged(object sender, EventArgs e)
        {
            // When the page area changes size, the page is fitted to it again.
            ResizeReportPanel();
        }

        #endregion

        #region SplitContainer events

        private void sptReport_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Dragging a splitter changes the stored header or footer height and the body heights
            // derived from them.
            SetReportHeaderHeight();
        }

        private void sptBodyFooter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SetReportFooterHeight();
        }

        #endregion
        #region Cont Strip events

        /// <summary>
        /// Consecutive move undos since the last reset; see UndoLastAction.
        /// </summary>
        private int nRemoveCount = 0;
        private void mnuCopy_Click(object sender, EventArgs e)
        {

            // SourceControl is the control the menu was opened on; only types deriving directly
            // from UReportControl are accepted.
            if (ctxCopyPasteDelete.SourceControl.GetType().BaseType == typeof(UReportControl))
                ctlCopy = (UReportControl)ctxCopyPasteDelete.SourceControl;
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            // Paste applies only when the menu was opened on a section panel whose type derives
            // directly from Panel.
            if (ctxCopyPasteDelete.SourceControl.GetType().BaseType == typeof(Panel))
                PasteControl((Panel)ctxCopyPasteDelete.SourceControl);
        }

        private void mnuBringToFront_Click(object sender, EventArgs e)
        {
            if (ctxCopyPasteDelete.SourceControl.GetType().BaseType == typeof(UReportControl))
                ctxCopyPasteDelete.SourceControl.BringToFront();
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            // Deletion is sent as a Delete keystroke rather than by calling DeleteControl
            // directly.
            if (ctxCopyPasteDelete.SourceControl.GetType().BaseType == typeof(UReportControl))
                SendKeys.Send("{del}");
        }
        #endregion
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private SplitContainer sptReportProperties;
        private PropertyGrid pgReportElement;
        private FlowLayoutPanel flowLayoutPanel1;
        private RadioButton cmdMousePointer;
        private RadioButton cmdPictureText;
        /// <summary>
        /// Hosts the WPF menu with the save, zoom, page and undo commands wired in the constructor.
        /// </summary>
        private ElementHost hstMenu;
        private UMenuReportDesigner mnuReportDesigner;
        private RadioButton cmdMeasurementGraphic;
        private RadioButton cmdLine;
        private RadioButton cmdMeasurementSettings;
        private RadioButton cmdMeasurementAssessments;
        private RadioButton cmdMeasurementDevices;
        private SplitContainer sptReport;
        private SplitContainer sptBodyFooter;
        /// <summary>
        /// Page surface: it holds sptReport, which splits the header from sptBodyFooter, which in
        /// turn splits the body from the footer.
        /// </summary>
        private UReportPanel pnlReport;
        private UReportPanel pnlPageHeader;
        private UReportPanel pnlPageBody;
        private UReportPanel pnlPageFooter;
        private RadioButton cmdMeasurementValues;
        private RadioButton cmdPage;
        private RadioButton cmdRectangle;
        private RadioButton cmdPrintDate;
        private ContextMenuStrip ctxCopyPasteDelete;
        private ToolStripMenuItem mnuCopy;
        private ToolStripMenuItem mnuBringToFront;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuDelete;
        private ToolStripMenuItem mnuPaste;
        private System.Windows.Forms.ToolTip tt;

        /// <summary>
        /// Disposes the components created in InitializeComponent, such as the tooltip and the
        /// context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the left pane of sptReportProperties holds the page and the right
        /// pane holds the property grid and tool buttons. The three section panels share the same
        /// mouse and key handlers, and KeyPreview lets the form see keystrokes first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FReportDesignerEx));
            this.sptReportProperties = new SplitContainer();
            this.pnlReport = new UReportPanel();
            this.sptReport = new SplitContainer();
            this.pnlPageHeader = new UReportPanel();
            this.sptBodyFooter = new SplitContainer();
            this.pnlPageBody = new UReportPanel();
            this.pnlPageFooter = new UReportPanel();
            this.pgReportElement = new PropertyGrid();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.cmdMousePointer = new RadioButton();
            this.cmdPictureText = new RadioButton();
            this.cmdMeasurementGraphic = new RadioButton();
            this.cmdLine = new RadioButton();
            this.cmdRectangle = new RadioButton();
            this.cmdMeasurementSettings = new RadioButton();
            this.cmdMeasurementAssessments = new RadioButton();
            this.cmdMeasurementDevices = new RadioButton();
            this.cmdMeasurementValues = new RadioButton();
            this.cmdPage = new RadioButton();
            this.cmdPrintDate = new RadioButton();
            this.ctxCopyPasteDelete = new ContextMenuStrip(this.components);
            this.mnuCopy = new ToolStripMenuItem();
            this.mnuPaste = new ToolStripMenuItem();
            this.mnuBringToFront = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.mnuDelete = new ToolStripMenuItem();
            this.hstMenu = new ElementHost();
            this.mnuReportDesigner = new UMenuReportDesigner();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            ((ISupportInitialize)(this.sptReportProperties)).BeginInit();
            this.sptReportProperties.Panel1.SuspendLayout();
            this.sptReportProperties.Panel2.SuspendLayout();
            this.sptReportProperties.SuspendLayout();
            this.pnlReport.SuspendLayout();
            ((ISupportInitialize)(this.sptReport)).BeginInit();
            this.sptReport.Panel1.SuspendLayout();
            this.sptReport.Panel2.SuspendLayout();
            this.sptReport.SuspendLayout();
            ((ISupportInitialize)(this.sptBodyFooter)).BeginInit();
            this.sptBodyFooter.Panel1.SuspendLayout();
            this.sptBodyFooter.Panel2.SuspendLayout();
            this.sptBodyFooter.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.ctxCopyPasteDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptReportProperties
            // 
            resources.ApplyResources(this.sptReportProperties, "sptReportProperties");
            this.sptReportProperties.Name = "sptReportProperties";
            // 
            // sptReportProperties.Panel1
            // 
            resources.ApplyResources(this.sptReportProperties.Panel1, "sptReportProperties.Panel1");
            this.sptReportProperties.Panel1.BackColor = Color.DarkGray;
            this.sptReportProperties.Panel1.Controls.Add(this.pnlReport);
            this.sptReportProperties.Panel1.SizeChanged += new EventHandler(this.sptReportProperties_Panel1_SizeChanged);
            // 
            // sptReportProperties.Panel2
            // 
            this.sptReportProperties.Panel2.Controls.Add(this.pgReportElement);
            this.sptReportProperties.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.sptReportProperties.SplitterMoved += new SplitterEventHandler(this.sptReportProperties_SplitterMoved);
            // 
            // pnlReport
            // 
            this.pnlReport.BackColor = Color.White;
            this.pnlReport.BorderStyle = BorderStyle.FixedSingle;
            this.pnlReport.Controls.Add(this.sptReport);
            resources.ApplyResources(this.pnlReport, "pnlReport");
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.ScaleFactor = new decimal(new int[] { 1, 0, 0, 0 });
            this.pnlReport.Paint += new PaintEventHandler(this.pnlReport_Paint);
            this.pnlReport.MouseDown += new MouseEventHandler(this.pnlReport_MouseDown);
            // 
            // sptReport
            // 
            this.sptReport.BackColor = Color.LightGray;
            resources.ApplyResources(this.sptReport, "sptReport");
            this.sptReport.Name = "sptReport";
            // 
            // sptReport.Panel1
            // 
            this.sptReport.Panel1.Controls.Add(this.pnlPageHeader);
            // 
            // sptReport.Panel2
            // 
            this.sptReport.Panel2.Controls.Add(this.sptBodyFooter);
            this.sptReport.SplitterMoved += new SplitterEventHandler(this.sptReport_SplitterMoved);
            // 
            // pnlPageHeader
            // 
            this.pnlPageHeader.BackColor = Color.White;
            resources.ApplyResources(this.pnlPageHeader, "pnlPageHeader");
            this.pnlPageHeader.Name = "pnlPageHeader";
            this.pnlPageHeader.ScaleFactor = new decimal(new int[] { 1, 0, 0, 0 });
            this.pnlPageHeader.KeyDownEx += new KeyEventHandler(this.pnlReport_KeyDownEx);
            this.pnlPageHeader.MouseDown += new MouseEventHandler(this.pnlReport_MouseDown);
            this.pnlPageHeader.MouseMove += new MouseEventHandler(this.pnlReport_MouseMove);
            this.pnlPageHeader.MouseUp += new MouseEventHandler(this.pnlReport_MouseUp);
            // 
            // sptBodyFooter
            // 
            resources.ApplyResources(this.sptBodyFooter, "sptBodyFooter");
            this.sptBodyFooter.Name = "sptBodyFooter";
            // 
            // sptBodyFooter.Panel1
            // 
            this.sptBodyFooter.Panel1.Controls.Add(this.pnlPageBody);
            // 
            // sptBodyFooter.Panel2
            // 
            this.sptBodyFooter.Panel2.Controls.Add(this.pnlPageFooter);
            this.sptBodyFooter.SplitterMoved += new SplitterEventHandler(this.sptBodyFooter_SplitterMoved);
            // 
            // pnlPageBody
            // 
            this.pnlPageBody.BackColor = Color.White;
            resources.ApplyResources(this.pnlPageBody, "pnlPageBody");
            this.pnlPageBody.Name = "pnlPageBody";
            this.pnlPageBody.ScaleFactor = new decimal(new int[] { 1, 0, 0, 0 });
            this.pnlPageBody.KeyDownEx += new KeyEventHandler(this.pnlReport_KeyDownEx);
            this.pnlPageBody.MouseDown += new MouseEventHandler(this.pnlReport_MouseDown);
            this.pnlPageBody.MouseMove += new MouseEventHandler(this.pnlReport_MouseMove);
            this.pnlPageBody.MouseUp += new MouseEventHandler(this.pnlReport_MouseUp);
            // 
            // pnlPageFooter
            // 
            this.pnlPageFooter.BackColor = Color.White;
            resources.ApplyResources(this.pnlPageFooter, "pnlPageFooter");
            this.pnlPageFooter.Name = "pnlPageFooter";
            this.pnlPageFooter.ScaleFactor = new decimal(new int[] { 1, 0, 0, 0 });
            this.pnlPageFooter.KeyDownEx += new KeyEventHandler(this.pnlReport_KeyDownEx);
            this.pnlPageFooter.MouseDown += new MouseEventHandler(this.pnlReport_MouseDown);
            this.pnlPageFooter.MouseMove += new MouseEventHandler(this.pnlReport_MouseMove);
            this.pnlPageFooter.MouseUp += new MouseEventHandler(this.pnlReport_MouseUp);
            // 
            // pgReportElement
            // 
            this.pgReportElement.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.pgReportElement, "pgReportElement");
            this.pgReportElement.LineColor = System.Drawing.SystemColors.ControlDark;
            this.pgReportElement.Name = "pgReportElement";
            this.pgReportElement.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgReportElement_PropertyValueChanged);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.cmdMousePointer);
            this.flowLayoutPanel1.Controls.Add(this.cmdPictureText);
            this.flowLayoutPanel1.Controls.Add(this.cmdMeasurementGraphic);
            this.flowLayoutPanel1.Controls.Add(this.cmdLine);
            this.flowLayoutPanel1.Controls.Add(this.cmdRectangle);
            this.flowLayoutPanel1.Controls.Add(this.cmdMeasurementSettings);
            this.flowLayoutPanel1.Controls.Add(this.cmdMeasurementAssessments);
            this.flowLayoutPanel1.Controls.Add(this.cmdMeasurementDevices);
            this.flowLayoutPanel1.Controls.Add(this.cmdMeasurementValues);
            this.flowLayoutPanel1.Controls.Add(this.cmdPage);
            this.flowLayoutPanel1.Controls.Add(this.cmdPrintDate);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // cmdMousePointer
            // 
            resources.ApplyResources(this.cmdMousePointer, "cmdMousePointer");
            this.cmdMousePointer.Image = Properties.Resources.img_pointer_32;
            this.cmdMousePointer.Name = "cmdMousePointer";
            this.cmdMousePointer.TabStop = true;
            this.cmdMousePointer.UseVisualStyleBackColor = true;
            this.cmdMousePointer.CheckedChanged += new EventHandler(this.cmdMousePointer_CheckedChanged);
            // 
            // cmdPictureText
            // 
            resources.ApplyResources(this.cmdPictureText, "cmdPictureText");
            this.cmdPictureText.Image = Properties.Resources.img_text_32;
            this.cmdPictureText.Name = "cmdPictureText";
            this.cmdPictureText.TabStop = true;
            this.cmdPictureText.UseVisualStyleBackColor = true;
            this.cmdPictureText.CheckedChanged += new EventHandler(this.cmdPictureText_CheckedChanged);
            // 
            // cmdMeasurementGraphic
            // 
            resources.ApplyResources(this.cmdMeasurementGraphic, "cmdMeasurementGraphic");
            this.cmdMeasurementGraphic.Image = Properties.Resources.img_measurement_graphic_32;
            this.cmdMeasurementGraphic.Name = "cmdMeasurementGraphic";
            this.cmdMeasurementGraphic.TabStop = true;
            this.cmdMeasurementGraphic.UseVisualStyleBackColor = true;
            this.cmdMeasurementGraphic.CheckedChanged += new EventHandler(this.cmdMeasurementGraphic_CheckedChanged);
            // 
            // cmdLine
            // 
            resources.ApplyResources(this.cmdLine, "cmdLine");
            this.cmdLine.Image = Properties.Resources.img_line_32;
            this.cmdLine.Name = "cmdLine";
            this.cmdLine.TabStop = true;
            this.cmdLine.UseVisualStyleBackColor = true;
            this.cmdLine.CheckedChanged += new EventHandler(this.cmdLine_CheckedChanged);
            // 
            // cmdRectangle
            // 
            resources.ApplyResources(this.cmdRectangle, "cmdRectangle");
            this.cmdRectangle.Image = Properties.Resources.img_rectangle_32;
            this.cmdRectangle.Name = "cmdRectangle";
            this.cmdRectangle.TabStop = true;
            this.cmdRectangle.UseVisualStyleBackColor = true;
            this.cmdRectangle.CheckedChanged += new EventHandler(this.cmdRectangle_CheckedChanged);
            // 
            // cmdMeasurementSettings
            // 
            resources.ApplyResources(this.cmdMeasurementSettings, "cmdMeasurementSettings");
            this.cmdMeasurementSettings.Image = Properties.Resources.img_measurement_settings_24;
            this.cmdMeasurementSettings.Name = "cmdMeasurementSettings";
            this.cmdMeasurementSettings.TabStop = true;
            this.cmdMeasurementSettings.UseVisualStyleBackColor = true;
            this.cmdMeasurementSettings.CheckedChanged += new EventHandler(this.cmdMeasurementSettings_CheckedChanged);
            // 
            // cmdMeasurementAssessments
            // 
            resources.ApplyResources(this.cmdMeasurementAssessments, "cmdMeasurementAssessments");
            this.cmdMeasurementAssessments.Image = Properties.Resources.img_measurement_assessments_24;
            this.cmdMeasurementAssessments.Name = "cmdMeasurementAssessments";
            this.cmdMeasurementAssessments.TabStop = true;
            this.cmdMeasurementAssessments.UseVisualStyleBackColor = true;
            this.cmdMeasurementAssessments.CheckedChanged += new EventHandler(this.cmdMeasurementAssessments_CheckedChanged);
            // 
            // cmdMeasurementDevices
            // 
            resources.ApplyResources(this.cmdMeasurementDevices, "cmdMeasurementDevices");
            this.cmdMeasurementDevices.Image = Properties.Resources.img_blue_level_front_32;
            this.cmdMeasurementDevices.Name = "cmdMeasurementDevices";
            this.cmdMeasurementDevices.TabStop = true;
            this.cmdMeasurementDevices.UseVisualStyleBackColor = true;
            this.cmdMeasurementDevices.CheckedChanged += new EventHandler(this.cmdMeasurementDevices_CheckedChanged);
            // 
            // cmdMeasurementValues
            // 
            resources.ApplyResources(this.cmdMeasurementValues, "cmdMeasurementValues");
            this.cmdMeasurementValues.Image = Properties.Resources.img_measurement_values_32;
            this.cmdMeasurementValues.Name = "cmdMeasurementValues";
            this.cmdMeasurementValues.TabStop = true;
            this.cmdMeasurementValues.UseVisualStyleBackColor = true;
            this.cmdMeasurementValues.CheckedChanged += new EventHandler(this.cmdMeasurementValues_CheckedChanged);
            // 
            // cmdPage
            // 
            resources.ApplyResources(this.cmdPage, "cmdPage");
            this.cmdPage.Name = "cmdPage";
            this.cmdPage.TabStop = true;
            this.cmdPage.UseVisualStyleBackColor = true;
            this.cmdPage.CheckedChanged += new EventHandler(this.cmdPage_CheckedChanged);
            // 
            // cmdPrintDate
            // 
            resources.ApplyResources(this.cmdPrintDate, "cmdPrintDate");
            this.cmdPrintDate.Image = Properties.Resources.img_date_32;
            this.cmdPrintDate.Name = "cmdPrintDate";
            this.cmdPrintDate.TabStop = true;
            this.cmdPrintDate.UseVisualStyleBackColor = true;
            this.cmdPrintDate.CheckedChanged += new EventHandler(this.cmdPrintDate_CheckedChanged);
            // 
            // ctxCopyPasteDelete
            // 
            this.ctxCopyPasteDelete.Items.AddRange(new ToolStripItem[] {
            this.mnuCopy,
            this.mnuPaste,
            this.mnuBringToFront,
            this.toolStripMenuItem1,
            this.mnuDelete});
            this.ctxCopyPasteDelete.Name = "ctxCopyPasteDelete";
            resources.ApplyResources(this.ctxCopyPasteDelete, "ctxCopyPasteDelete");
            // 
            // mnuCopy
            // 
            this.mnuCopy.Image = Properties.Resources.img_copy_16;
            this.mnuCopy.Name = "mnuCopy";
            resources.ApplyResources(this.mnuCopy, "mnuCopy");
            this.mnuCopy.Click += new EventHandler(this.mnuCopy_Click);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Image = Properties.Resources.img_paste_16;
            this.mnuPaste.Name = "mnuPaste";
            resources.ApplyResources(this.mnuPaste, "mnuPaste");
            this.mnuPaste.Click += new EventHandler(this.mnuPaste_Click);
            // 
            // mnuBringToFront
            // 
            this.mnuBringToFront.Image = Properties.Resources.img_bring_to_front_16;
            this.mnuBringToFront.Name = "mnuBringToFront";
            resources.ApplyResources(this.mnuBringToFront, "mnuBringToFront");
            this.mnuBringToFront.Click += new EventHandler(this.mnuBringToFront_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // mnuDelete
            // 
            this.mnuDelete.Image = Properties.Resources.img_delete_16;
            this.mnuDelete.Name = "mnuDelete";
            resources.ApplyResources(this.mnuDelete, "mnuDelete");
            this.mnuDelete.Click += new EventHandler(this.mnuDelete_Click);
            // 
            // hstMenu
            // 
            resources.ApplyResources(this.hstMenu, "hstMenu");
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Child = this.mnuReportDesigner;
            // 
            // FReportDesignerEx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.sptReportProperties);
            this.Controls.Add(this.hstMenu);
            this.KeyPreview = true;
            this.Name = "FReportDesignerEx";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.FReportDesignerEx_FormClosing);
            this.Load += new EventHandler(this.FReportDesignerEx_Load);
            this.sptReportProperties.Panel1.ResumeLayout(false);
            this.sptReportProperties.Panel2.ResumeLayout(false);
            this.sptReportProperties.Panel2.PerformLayout();
            ((ISupportInitialize)(this.sptReportProperties)).EndInit();
            this.sptReportProperties.ResumeLayout(false);
            this.pnlReport.ResumeLayout(false);
            this.sptReport.Panel1.ResumeLayout(false);
            this.sptReport.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.sptReport)).EndInit();
            this.sptReport.ResumeLayout(false);
            this.sptBodyFooter.Panel1.ResumeLayout(false);
            this.sptBodyFooter.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.sptBodyFooter)).EndInit();
            this.sptBodyFooter.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ctxCopyPasteDelete.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
