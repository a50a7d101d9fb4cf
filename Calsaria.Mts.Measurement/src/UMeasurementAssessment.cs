/*
 * Builds one tab page of assessment results per measured figure of a measurement and reports which
 * figure's tab the user selects. Setting Measurement or calling Refresh runs ShowAssessment, which
 * walks the figure tree depth first through ShowAssessments, reusing or appending pages through
 * GetTabPage and disposing leftover pages afterwards. For each measured figure, a list of controls
 * is built in display order: layout pictures, headers from AddHeader, property rows, assessment
 * rows from ShowFigureAssessments and parameter and device rows from ShowMeasurementParameters,
 * all created by AddAssessmentValue. The list then replaces the page's old controls, with docking
 * order arranged so the first list entry ends up at the top. A tab change reads the figure stored
 * in the page's Tag and raises SelectedFigureChanged.
 */
using Calsaria.Support;
using Calsaria.Support.Units;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// User control for showing line assessments
    /// </summary>
    public partial class UMeasurementAssessment : UserControl
    {
        #region fields
        /// <summary>
        /// CMeasurement, which contains the assessment data
        /// </summary>
        CMeasurement objMeasurement;
        #endregion

        #region properties
        /// <summary>
        /// The measurement whose figures are shown. Assigning a measurement rebuilds every tab at
        /// once, so the setter is also the normal way to show a different measurement.
        /// </summary>
        public CMeasurement Measurement
        {
            get { return objMeasurement; }
            // Assigning null stores null, but ShowAssessment then returns at once, so the tabs of
            // the previous measurement stay on screen as they were.
            set
            {
                // The field must be stored before the rebuild, because ShowAssessment and
                // AddAssessmentValue read objMeasurement rather than the assigned value.
                objMeasurement = value;
                AttachEvents();
                // Rebuilds all pages from the new measurement: pages are reused by position, new
                // ones appended and surplus ones disposed.
                ShowAssessment();
            }
        }
        #endregion events
        //delegate
        public event FigureEventHandler SelectedFigureChanged;

        #region initialization
        /// <summary>
        /// Creates the tab control through the designer code, which also wires the tab change and
        /// Load handlers, then sets painting styles.
        /// </summary>
        public UMeasurementAssessment()
        {
            InitializeComponent();
            // Stores this instance in a static field of FMeasurementDescription so that class can
            // reach the control; a later constructed instance overwrites the earlier one there.
            FMeasurementDescription.objMeasurementAssessment = this;
            // Together these three styles paint through an off-screen buffer, do all painting in
            // the paint message and repaint the whole control when it is resized.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        private void AttachEvents()
        {
            if (objMeasurement == null)
                return;
        }

        /// <summary>
        /// Entry point for a full rebuild of the tabs. Each top-level figure is passed to
        /// ShowAssessments with a shared counter, and pages beyond the final count are removed
        /// afterwards.
        /// </summary>
        public void ShowAssessment()
        {
            // Without a measurement there is nothing to build, and the existing pages are left
            // untouched.
            if (objMeasurement == null)
                return;
            SuspendLayout();

            // The count is a running 1-based tab index that is shared through ref with the
            // recursive ShowAssessments. A measured figure takes the next tab.
            int intFigureCount = 0;
            // Each call may use several tabs, one for the figure itself if measured and one for
            // each measured descendant, so the counter grows across iterations.
            foreach (CFigure objFigure in objMeasurement.Figures)
            {
                ShowAssessments(objFigure, ref intFigureCount);
            }

            // Disposing a WinForms control removes it from its parent's collection, so the page
            // count drops by one per pass and the loop ends. Example: five pages before and three
            // measured figures now, so pages five and four are disposed, last first.
            while (tcMeasurement.TabPages.Count > intFigureCount)
            {
                tcMeasurement.TabPages[tcMeasurement.TabPages.Count - 1].Dispose();
            }
        }

        /// <summary>
        /// Fills the tab of one figure when it is measured and then recurses into its children. The
        /// counter passed by reference gives every measured figure in the tree a distinct,
        /// consecutive page number.
        /// </summary>
        private void ShowAssessments(CFigure objFigure, ref int intFigureCount)
        {
            // Controls for this figure's page, collected in the order they should appear from top
            // to bottom.
            List<Control> objControls = new List<Control>();

            // Distinct figures whose layout images are shown for a compared figure.
            List<CFigure> cfigs = new List<CFigure>();

            // Only measured figures get a tab; an unmeasured figure still lets its children be
            // visited below.
            if (objFigure.IsMeasured)
            {
                // Incremented before the page lookup so the first measured figure asks for page 1,
                // which GetTabPage maps to index 0.
                intFigureCount++;

                TabPageMts tabPage = GetTabPage(objFigure, intFigureCount);
                tabPage.AutoScroll = true;
                // The old controls are copied to a list first because Clear only removes them from
                // the page; they are disposed afterwards from the copy.
                List<Control> lstOldControls = tabPage.Controls.Cast<Control>().ToList();
                tabPage.Controls.Clear();
                foreach (Control objOldControl in lstOldControls)
                    objOldControl.Dispose();

                // Layout picture docked at the top, 50 pixels high, with the image zoomed into the
                // white area inside the border.
                PictureBox picLayout = new PictureBox();
                picLayout.BorderStyle = BorderStyle.FixedSingle;
                picLayout.Height = 50;
                picLayout.BackColor = Color.White;
                picLayout.BackgroundImageLayout = ImageLayout.Zoom;
                picLayout.Dock = DockStyle.Top;
                picLayout.Margin = new Padding(5);
                picLayout.Padding = new Padding(5);
                
                // A figure that is not compared shows just its own layout image.
                if (!objFigure.IsFigureCompared) {
                    picLayout.BackgroundImage = objFigure.LayoutImage;
                    objControls.Add(picLayout);
                } else {
                    // For a compared figure, each child contributes its parent if it is itself a
                    // child figure, otherwise itself; Contains keeps each figure once, in the
                    // order first seen.
                    foreach (CFigure cf in objFigure.ChildFigures) {
                        if (cf.IsChildFigure) {
                            if (!cfigs.Contains(cf.ParentFigure))
                                cfigs.Add(cf.ParentFigure);
                        } else {
                            if (!cfigs.Contains(cf))
                                cfigs.Add(cf);
                        }
                    }

                    // A compared figure needs at least one collected figure here; with none, First
                    // throws.
                    picLayout.BackgroundImage = cfigs.First().LayoutImage;
                    objControls.Add(picLayout);

                    // A second picture is added only when the first and last collected figures
                    // have different base figures, so two figures of the same base type share one
                    // image.
                    if (cfigs.First().BaseFigure != cfigs.Last().BaseFigure) {
                        PictureBox picLayout2 = new PictureBox();
                        picLayout2.BorderStyle = BorderStyle.FixedSingle;
                        picLayout2.Height = 50;
                        picLayout2.BackColor = Color.White;
                        picLayout2.BackgroundImageLayout = ImageLayout.Zoom;
                        picLayout2.BackgroundImage = cfigs.Last().LayoutImage;
                        picLayout2.Dock = DockStyle.Top;
                        picLayout2.Margin = new Padding(5);
                        picLayout2.Padding = new Padding(5);
                        objControls.Add(picLayout2);
                    }
                }
                

                // Complex figures get no header above their property rows.
                if (!objFigure.IsComplexFigure)
                    AddHeader(objControls, Translation.txt_definition_measurement_object);
                ShowFigureProperties(objFigure, objControls);

                // The mode text is appended only when the figure offers more than one assessment
                // mode.
                string strAssessmentMethod = GetAssessmentMethodString(objFigure);
                string strAssessmentMode = objFigure.AssessmentModes.Count > 1 ? GetAssessmentModeString(objFigure) : "";

                // Default label for the results; it changes below only when the figure has a
                // reference device.
                string strResultType = " (" + Translation.txt_measurement_device + ") ";

                // Cleared only when the reference-only results contain nothing that would be
                // shown.
                var blnShowEvaluationHeader = true;
                // True when any device of the figure is not a measurement device, that is, a
                // reference is involved.
                if (objFigure.FigureDevices.Where(p => !p.IsMeasurementDevice).Count() > 0)
                {
                    // Results include the reference, so the label names both measurement device
                    // and reference.
                    if (objFigure.ShowResultWithReference)
                    {
                        strResultType = " (" + Translation.txt_measurement_device + " - " + Translation.txt_reference + ") ";
                    }
                    else if (objFigure.WithoutRefFigure != null && objFigure.OnlyRefFigure == null)
                    {
                        // Only the variant without reference exists, so the results are the
                        // measurement device's alone.
                        strResultType = " (" + Translation.txt_measurement_device + ") ";
                    } else if (objFigure.OnlyRefFigure != null && objFigure.WithoutRefFigure == null)
                    {
                        // Mirrors the filter in ShowFigureAssessments for the reference-only
                        // variant: only closing error, correction index, pitch and roll
                        // assessments are kept there.
                        var listOnlyRes = new List<CAssessment>();
                        listOnlyRes.AddRange(objFigure.OnlyRefFigure.GetResultDisplayAssessments());
                        listOnlyRes.RemoveAll(p => (p.AssessmentType != enmAssessmentType.ClosingError && p.AssessmentType != enmAssessmentType.CorrectionIndex && p.AssessmentType != enmAssessmentType.Pitch && p.AssessmentType != enmAssessmentType.Roll));
                        // If none of those four assessment types are present, no rows would
                        // follow, so the header is suppressed.
                        if (listOnlyRes.Count == 0)
                        {
                            blnShowEvaluationHeader = false;
                        } else
                        {
                            strResultType = " (" + Translation.txt_reference + ") ";
                        }
                    }
                }

                // No evaluation header is added when both variants exist and
                // ShowResultWithReference is off; in that case ShowFigureAssessments also collects
                // no assessments.
                if (objFigure.ShowResultWithReference || objFigure.WithoutRefFigure == null || objFigure.OnlyRefFigure == null)
                {
                    if (blnShowEvaluationHeader)
                    {
                        // The header text is built as evaluation word, result type in brackets, a
                        // dash, the method and the optional mode.
                        AddHeader(objControls, Translation.txt_evaluation + strResultType + " - " + strAssessmentMethod + strAssessmentMode);
                    }
                }
                // Assessment rows come before the measurement parameter rows, which matches their
                // top-to-bottom order on the page.
                ShowFigureAssessments(objFigure, objControls);
                ShowMeasurementParameters(objFigure, objControls);

                //show items in the right order
                tabPage.SuspendLayout();
                // The page stays hidden while controls are added and is shown again after layout
                // resumes.
                tabPage.Hide();
                // Every added control is moved to child index 0, so the list ends up reversed in
                // the collection. Docking takes the highest index first, which puts the first list
                // entry at the top. Example: picture, header, row gives indexes 2, 1, 0 and the
                // picture docks topmost.
                for (int intControl = 0; intControl <= objControls.Count - 1; intControl++)
                {
                    tabPage.Controls.Add(objControls[intControl]);
                    tabPage.Controls.SetChildIndex(objControls[intControl], 0);
                }
                tabPage.ResumeLayout();
                tabPage.Show();
            }

            // A merged figure's children get no tabs of their own.
            if (objFigure.IsFigureMerged) return;

            // Connection figures are skipped; all other children are visited with the same
            // counter.
            foreach (CFigure objChildFigure in objFigure.ChildFigures)
            {
                if (objChildFigure.IsConnectionFigure) continue;

                ShowFigureProperties(objChildFigure, objControls);
                // The child's tab numbers continue from the parent's, so a parent on page 2 with
                // one measured child puts that child on page 3.
                ShowAssessments(objChildFigure, ref intFigureCount);
            }
        }

        /// <summary>
        /// Adds one row per display property of the figure, in the order the figure lists them.
        /// </summary>
        private void ShowFigureProperties(CFigure objFigure, List<Control> objControls)
        {
            foreach (CFigureResultDisplayProps objResultDisplayProps in objFigure.ResultDisplayProps)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objResultDisplayProps.PropertyImage, objResultDisplayProps.PropertyName, objResultDisplayProps.PropertyValue);
            }
        }

        /// <summary>
        /// Adds the rows of the figure's assessment results. The source of the assessments depends
        /// on the figure type and on which reference variant exists. Values of some angle figures
        /// are renamed to line labels first, and the angle figures with children are shown in a
        /// sorted order in one pass.
        /// </summary>
        private void ShowFigureAssessments(CFigure objFigure, List<Control> objControls)
        {
            // Units and formats are read once from static settings of CMeasurement and used for
            // every angular value below.
            AngleUnit angleUnit = CMeasurement.AngleUnit;
            UnitFormatSettings angleUnitFormat = CMeasurement.AngleUnitFormat;
            // Starts true and is set false once the date header has been added, so that header
            // appears once, above the first value.
            bool blnDateTimeAdded = true;

            // Set once the orange date header of the second measurement has been added.
            bool blnSecondDateTimeAdded = false;

            int assessmentCount = 0;
            List<CAssessment> assessments = new List<CAssessment>();

            // Spindle-to-plate figures show the results of their children instead of their own.
            if (objFigure.BaseFigure == enmBaseFigures.SpindleToRotaryPlate || objFigure.BaseFigure == enmBaseFigures.SpindleToWorkPlate)
            {
                foreach (CFigure ccf in objFigure.ChildFigures)
                {
                    assessments.AddRange(ccf.GetResultDisplayAssessments());
                }
            }
            else if (objFigure.ShowResultWithReference)
            {
                // With reference shown, the figure's own results are used unchanged.
                assessments.AddRange(objFigure.GetResultDisplayAssessments());
            }
            else if (objFigure.WithoutRefFigure != null && objFigure.OnlyRefFigure == null)
            {
                // From here on objFigure is the variant figure, so every later check, name and
                // parent measurement in this method refers to the variant, not to the figure of
                // the tab.
                objFigure = objFigure.WithoutRefFigure;
                assessments.AddRange(objFigure.GetResultDisplayAssessments());
            } else if (objFigure.OnlyRefFigure != null && objFigure.WithoutRefFigure == null)
            {
                // Reference-only variant: only closing error, correction index, pitch and roll
                // survive, the same filter used for the evaluation header. When no branch matches,
                // the list stays empty and no rows are added.
                objFigure = objFigure.OnlyRefFigure;
                assessments.AddRange(objFigure.GetResultDisplayAssessments());
                assessments.RemoveAll(p => (p.AssessmentType != enmAssessmentType.CorrectionIndex && p.AssessmentType != enmAssessmentType.ClosingError && p.AssessmentType != enmAssessmentType.Pitch && p.AssessmentType != enmAssessmentType.Roll));
            }

            foreach (CAssessment objAssessment in assessments)
            {
                // With connected points, coplanarity and vertical deflection results are not
                // listed.
                if (objFigure.ConnectPoints && (objAssessment.AssessmentType == enmAssessmentType.Coplanarity || objAssessment.AssessmentType == enmAssessmentType.VerticalDeflection))
                    continue;

                // Flatness is skipped for coplanarity base figures and for a base figure value of
                // zero, as long as points are not connected.
                if ((objFigure.BaseFigure == enmBaseFigures.CoplanarityTwoCircles ||
                    objFigure.BaseFigure == enmBaseFigures.CoplanarityTwoGrids ||
                    objFigure.BaseFigure == enmBaseFigures.CoplanarityThreeGrids ||
                    objFigure.BaseFigure == enmBaseFigures.CoplanarityFourGrids ||
                    objFigure.BaseFigure == enmBaseFigures.CoplanarityFiveGrids ||
                    objFigure.BaseFigure == enmBaseFigures.CoplanaritySixGrids ||
                    objFigure.BaseFigure == 0) &&
                    objFigure.ConnectPoints == false && objAssessment.AssessmentType == enmAssessmentType.Flatness)
                    continue;

                // Alignment help values get their own header right before them.
                if (objAssessment.AssessmentType == enmAssessmentType.AlignmentHelp)
                    AddHeader(objControls, Translation.txt_alignment_help);

                foreach (CAssessmentValue objAssessmentValue in objAssessment.AssessmentValues)
                {
                    assessmentCount++;
                    Image imgAssessmentType = null;

                    // Image choice: for twisted 2D lines and connected points the value's own
                    // image wins, otherwise the assessment's image wins; either way the other one
                    // is the fallback when the first is null.
                    if (objFigure.BaseFigure == enmBaseFigures.LineWithTwist2d || objFigure.ConnectPoints)
                    {
                        imgAssessmentType = objAssessmentValue.AssessmentImage != null ? objAssessmentValue.AssessmentImage : objAssessment.Image;
                    }
                    else
                    {
                        imgAssessmentType = objAssessment.Image != null ? objAssessment.Image : objAssessmentValue.AssessmentImage;
                    }

                    // For squareness straightness, X becomes L1 and Z becomes L2. The name is
                    // changed on the value object itself, so it stays renamed on later rebuilds.
                    if (objFigure.FigureType == enmFigureType.Squareness && objAssessment.AssessmentType == enmAssessmentType.Straightness)
                        objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L1").Replace("Z", "L2");
                    else if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS ||
                        objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist || (objFigure.ParentFigure != null && 
                        (objFigure.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCS || objFigure.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)))
                    {

                        // Straightness values of angle figures, or of children of angle figures,
                        // are renamed from axis letters to the lines L1 and L2.
                        if (objAssessment.AssessmentType == enmAssessmentType.Straightness)
                        {
                            // A top-level angle figure has to find out which child line a value
                            // belongs to.
                            if (!objFigure.IsChildFigure)
                            {
                                // Without children, the fixed mapping further down applies
                                // instead.
                                if(objFigure.ChildFigures.Count() > 0)
                                {
                                    foreach(CFigure cf in objFigure.ChildFigures)
                                    {
                                        // Both sides are rounded to 8 decimals away from zero so
                                        // tiny floating differences still match. Example:
                                        // 0.123456781 and 0.123456784 both become 0.12345678 and
                                        // count as equal.
                                        if (cf.Assessments.SelectMany(p => p.AssessmentValues).Select(p => p.AssessmentValue).ToList().Select(p => Math.Round(p, 8, MidpointRounding.AwayFromZero)).Contains(Math.Round(objAssessmentValue.AssessmentValue, 8, MidpointRounding.AwayFromZero)))
                                        {
                                            // For a lines child, the new name depends on the axis
                                            // letter and on whether the value's position in its
                                            // assessment is even or odd.
                                            if (cf.FigureType == enmFigureType.AngleCalsariaSCSLines)
                                            {
                                                if (objAssessmentValue.AssessmentName.Contains("X"))
                                                {
                                                    // FindIndex compares references, so it finds this
                                                    // exact value. Example: the first value has index 0,
                                                    // even, and X becomes "L2 (L1 -> L2)"; the second
                                                    // has index 1 and becomes "L1 (L2 -> L1)".
                                                    if (objAssessment.AssessmentValues.FindIndex(p => p == objAssessmentValue) % 2 == 0)
                                                    {
                                                        objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L2 (L1 -> L2)");
                                                    } else
                                                    {
                                                        objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L1 (L2 -> L1)");
                                                    }
                                                } else if (objAssessmentValue.AssessmentName.Contains("Z"))
                                                {
                                                    // Z follows the same parity rule with the lines
                                                    // swapped: even index gives "L1 (L1 -> L2)", odd
                                                    // gives "L2 (L2 -> L1)".
                                                    if (objAssessment.AssessmentValues.FindIndex(p => p == objAssessmentValue) % 2 == 0)
                                                    {
                                                        objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("Z", "L1 (L1 -> L2)");
                                                    }
                                                    else
                                                    {
                                                        objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("Z", "L2 (L2 -> L1)");
                                                    }
                                                }
                                            } else
                                            {
                                                // Other child types are told apart by their name: a
                                                // child whose name contains L2 maps X to L2, any
                                                // other maps X to L1.
                                                if (cf.FigureName.Contains("L2"))
                                                {
                                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L2");
                                                }
                                                else
                                                {
                                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L1");
                                                }
                                            }
                                            // Only the first child holding an equal value decides
                                            // the name.
                                            break;
                                            
                                        }
                                    }
                                } else
                                {
                                    // Without children, X maps to L2 and Z to L1, the reverse of
                                    // the squareness mapping above.
                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L2").Replace("Z", "L1");
                                }

                            }
                            else
                            {
                                // For a child figure the check is an exact comparison against its
                                // own values, without the rounding used for the parent.
                                if (objFigure.Assessments.SelectMany(p => p.AssessmentValues).Select(p => p.AssessmentValue).ToList().Contains(objAssessmentValue.AssessmentValue))
                                {
                                    {
                                        if (objFigure.FigureType == enmFigureType.AngleCalsariaSCSLines)
                                        {
                                            if (objAssessmentValue.AssessmentName.Contains("X"))
                                            {
                                                // The first lines child of the parent maps X to L2,
                                                // any later lines child maps X to L1.
                                                if(objFigure == objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First())
                                                {
                                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L2");
                                                }
                                                else
                                                {
                                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L1");
                                                }
                                            }
                                            else if (objAssessmentValue.AssessmentName.Contains("Z"))
                                            {
                                                // For Z the lines are swapped: the first lines child
                                                // maps Z to L1, a later one maps Z to L2.
                                                if (objFigure == objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First())
                                                {
                                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("Z", "L1");
                                                }
                                                else
                                                {
                                                    objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("Z", "L2");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Other child types again go by their own name: L2 in
                                            // the name gives L2, otherwise L1.
                                            if (objFigure.FigureName.Contains("L2"))
                                            {
                                                objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L2");
                                            }
                                            else
                                            {
                                                objAssessmentValue.AssessmentName = objAssessmentValue.AssessmentName.Replace("X", "L1");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Turns the stored, possibly scripted name into display text through the
                    // translation resources.
                    var strAssessmentName = CMts.TranslateScriptedValue(Translation.ResourceManager, objAssessmentValue.AssessmentName);

                    // Spindle, rotary plate and work plate figures keep the full names; all others
                    // lose the generic word in ReplaceAssessmentName.
                    if (objFigure.FigureType != enmFigureType.Spindle && objFigure.FigureType != enmFigureType.RotaryPlate && objFigure.FigureType != enmFigureType.WorkPlate)
                    {
                        ReplaceAssessmentName(ref strAssessmentName, objFigure.IsFigureCompared);
                    }
                    
                    //show evaluation date/time only once (first column)
                    if (blnDateTimeAdded && !objFigure.IsFigureCompared)
                    {
                        // The header shows the end date and time of the figure's measurement.
                        // Merged figures colour it by direction: X or no direction red, Y blue,
                        // anything else green; otherwise the text is black. Compared figures get
                        // no header here.
                        AddHeader(objControls, objFigure.ParentMeasurement.DateTimeEnd.ToShortDateString() + " " + objFigure.ParentMeasurement.DateTimeEnd.ToShortTimeString(), Color.LightGray, objFigure.IsFigureMerged ? objFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosX || objFigure.MeasurementDirection == 0 ? Color.Red : objFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? Color.Blue : Color.Green : Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                        blnDateTimeAdded = false;
                    }

                    // In merged figures other than the angle types, the first value from the
                    // second figure gets an orange header with the second measurement's end time
                    // above it.
                    if (objFigure.IsFigureMerged && objFigure.FigureType != enmFigureType.AngleCalsariaSCS && objFigure.FigureType != enmFigureType.AngleCalsariaSCSWithTwist && objAssessment.IsSecondFigureAssessment && !blnSecondDateTimeAdded)
                    {
                        // The second measurement is taken from the first child whose parent is
                        // flagged as second figure, or from lines when there are no children;
                        // First throws if nothing is flagged.
                        var secondMeasurement = objFigure.ChildFigures.Count > 0 ? objFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement : objFigure.Lines.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement;
                        AddHeader(objControls, secondMeasurement.DateTimeEnd.ToShortDateString() + " " + secondMeasurement.DateTimeEnd.ToShortTimeString(), Color.LightGray, Color.Orange, System.Drawing.ContentAlignment.MiddleCenter);

                        blnSecondDateTimeAdded = true;
                    }

                    // Angle figures with children are shown in a single pass: the rows are built
                    // once, at the last value, and the method then returns.
                    if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS || objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                    {
                        if (objFigure.ChildFigures.Count() > 0)
                        {
                            // Every value except the last value of the last assessment is skipped
                            // here, so the sorted block below runs once.
                            if (objAssessment != assessments.Last() || objAssessmentValue != objAssessment.AssessmentValues.Last())
                                continue;

                            List<CAssessmentValue> sortedAssessmentValues = new List<CAssessmentValue>();
                            // Values of the first figure are ordered by the order of the child
                            // figures. A value matches a child when its name contains the child's
                            // name in brackets or equals that name. Example: child L1 picks "A
                            // (L1)" and "L1"; each value is taken once.
                            List<CAssessmentValue> assessmentValues = assessments.Where(p => !p.IsSecondFigureAssessment).SelectMany(q => q.AssessmentValues).ToList();
                            var tfigs = objFigure.ChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList();
                            foreach(CFigure cf in tfigs)
                            {
                                foreach(CAssessmentValue cav in assessmentValues)
                                {
                                    if (cav.AssessmentName.Contains("("+cf.FigureName+")") && !sortedAssessmentValues.Contains(cav))
                                    {
                                        sortedAssessmentValues.Add(cav);
                                    } else if (cav.AssessmentName == cf.FigureName && !sortedAssessmentValues.Contains(cav)) {
                                        sortedAssessmentValues.Add(cav);
                                    }
                                }
                            }

                            // The same ordering for the second figure's assessments and children,
                            // appended after the first figure's values; values matching no child
                            // are not shown.
                            assessmentValues = assessments.Where(p => p.IsSecondFigureAssessment).SelectMany(q => q.AssessmentValues).ToList();
                            tfigs = objFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList();
                            foreach (CFigure cf in tfigs)
                            {
                                foreach (CAssessmentValue cav in assessmentValues)
                                {
                                    if (cav.AssessmentName.Contains("(" + cf.FigureName + ")") && !sortedAssessmentValues.Contains(cav))
                                    {
                                        sortedAssessmentValues.Add(cav);
                                    }
                                    else if (cav.AssessmentName == cf.FigureName && !sortedAssessmentValues.Contains(cav))
                                    {
                                        sortedAssessmentValues.Add(cav);
                                    }
                                }
                            }

                            foreach (CAssessmentValue sortedAssessmentValue in sortedAssessmentValues)
                            {
                                CAssessment ass = null;
                                // Finds the assessment that owns the value by reference, to take
                                // its image; a value without an owner is skipped.
                                foreach(CAssessment ca in assessments)
                                {
                                    if(ca.AssessmentValues.Find(p => p == sortedAssessmentValue) != null)
                                    {
                                        ass = ca;
                                        break;
                                    }
                                }
                                // For merged figures the second measurement's header is inserted
                                // before the middle value. Example: six sorted values put the
                                // header before the fourth, index 3.
                                if (objFigure.IsFigureMerged && sortedAssessmentValue == sortedAssessmentValues.ElementAt((sortedAssessmentValues.Count / 2)))
                                {
                                    var secondMeasurement = objFigure.ChildFigures.Count > 0 ? objFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement : objFigure.Lines.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement;
                                    AddHeader(objControls, secondMeasurement.DateTimeEnd.ToShortDateString() + " " + secondMeasurement.DateTimeEnd.ToShortTimeString(), Color.LightGray, Color.Orange, System.Drawing.ContentAlignment.MiddleCenter);
                                }

                                if (ass != null)
                                {
                                    // The direction suffixes added by the renaming are removed for
                                    // display, and the value is converted from meters to the
                                    // assessment length unit.
                                    AddAssessmentValue(objControls, objFigure.FigureName, ass.Image, sortedAssessmentValue.AssessmentName.Replace("(L2 -> L1)", "").Replace("(L1 -> L2)", ""), sortedAssessmentValue.AssessmentValue.FromMeters(CMeasurement.AssessmentUnit).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix());
                                }
                            }

                            // Leaves the method, so no value is processed after the sorted block.
                            return;
                        }
                    }



                    // NaN values produce no row at all.
                    if (!double.IsNaN(objAssessmentValue.AssessmentValue))
                    {
                        try
                        {
                            // Angular types are shown in the angle unit with the value's alignment
                            // method image, flatness quality shows the value's Tag text, object
                            // inclination appends the assessment direction to its name, and all
                            // other types are lengths converted from meters.
                            switch (objAssessment.AssessmentType)
                            {
                                case enmAssessmentType.Pitch:
                                case enmAssessmentType.Roll:
                                case enmAssessmentType.Yaw:
                                case enmAssessmentType.AlignmentHelp:
                                case enmAssessmentType.VerticalDeflection:
                                    AddAssessmentValue(objControls, objFigure.FigureName, imgAssessmentType, objAssessmentValue.AlignmentMethodImage, strAssessmentName, "", objAssessmentValue.AssessmentValue.ConvertTo(angleUnit).ToString(angleUnitFormat.FormatString) + " " + angleUnit.GetPostfix());
                                    break;
                                case enmAssessmentType.FlatnessQuality:
                                    AddAssessmentValue(objControls, objFigure.FigureName, imgAssessmentType, objAssessmentValue.AlignmentMethodImage, strAssessmentName, "", objAssessmentValue.Tag.ToString());
                                    break;
                                case enmAssessmentType.ObjectInclination:
                                    AddAssessmentValue(objControls, objFigure.FigureName, imgAssessmentType, objAssessmentValue.AlignmentMethodImage, strAssessmentName + " " + objAssessment.MeasurementDirection.ToString(0), "", objAssessmentValue.AssessmentValue.ConvertTo(angleUnit).ToString(angleUnitFormat.FormatString) + " " + angleUnit.GetPostfix());
                                    break;
                                default:
                                    AddAssessmentValue(objControls, objFigure.FigureName, imgAssessmentType, strAssessmentName, objAssessmentValue.AssessmentValue.FromMeters(CMeasurement.AssessmentUnit).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix());
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while formatting one value is traced and the loop goes on
                            // with the next value.
                            ErrorEventArguments objError = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                            CTrace.TraceException(this, objError);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shortens a translated assessment name. Only the first matching case of the chain
        /// applies, so a name containing both straightness and flatness loses only the straightness
        /// word. Names equal to a flatness standard's enum name are replaced by the standard's
        /// designation.
        /// </summary>
        private void ReplaceAssessmentName(ref string strAssessmentName, bool blnIsFigureCompared)
        {
            if (strAssessmentName.Contains(Translation.txt_straightness))
            {
                strAssessmentName = strAssessmentName.Replace(Translation.txt_straightness, String.Empty);
            } else if (strAssessmentName.Contains(Translation.txt_flatness) && !blnIsFigureCompared)
            {
                strAssessmentName = strAssessmentName.Replace(Translation.txt_flatness, string.Empty);
            } else if (strAssessmentName.Contains(Translation.txt_parallelism))
            {
                strAssessmentName = strAssessmentName.Replace(Translation.txt_parallelism, String.Empty);
            }
            else if (strAssessmentName.Contains(Translation.txt_deviation))
            {
                strAssessmentName = strAssessmentName.Replace(Translation.txt_deviation, String.Empty);
            }
            else if (strAssessmentName.Contains(Translation.txt_step))
            {
                strAssessmentName = strAssessmentName.Replace(Translation.txt_step, String.Empty);
            }
            else if (strAssessmentName.Contains(Translation.txt_coplanarity))
            {
                strAssessmentName = strAssessmentName.Replace(Translation.txt_coplanarity, String.Empty);
            }
            else if (strAssessmentName == enmFlatnessStandard.DIN876.ToString())
            {
                // Example: a name equal to the DIN876 enum name becomes "DIN-876"; names that only
                // contain it are left as they are.
                strAssessmentName = "DIN-876";
            }
            else if (strAssessmentName == enmFlatnessStandard.ASME.ToString())
            {
                strAssessmentName = "ASME-B89.3.7";
            }
            else if (strAssessmentName == enmFlatnessStandard.ISO.ToString())
            {
                strAssessmentName = "ISO-8512";
            }
            else if (strAssessmentName == enmFlatnessStandard.BS817.ToString())
            {
                strAssessmentName = "BS-817";
            }
        }

        /// <summary>
        /// Adds the parameters section: manual maximum deviation, wobble, a date header, instrument
        /// errors, height differences, the devices per axis with their standard deviations and the
        /// scatter limit. For merged or compared figures the same kinds of rows follow for the
        /// second measurement.
        /// </summary>
        private void ShowMeasurementParameters(CFigure objFigure, List<Control> objControls)
        {
            string strValue = string.Empty;
            AngleUnit angleUnit = CMeasurement.AngleUnit;
            LengthUnit deviationUnit = CMeasurement.AssessmentUnit;
            UnitFormatSettings angleFormat = CMeasurement.AngleUnitFormat;
            UnitFormatSettings assessmentFormat = CMeasurement.AssessmentUnitFormat;
            AddHeader(objControls, Translation.txt_measurement_parameters);
            // The manual maximum deviation is shown only for merged figures and only when it is
            // not zero.
            if (objFigure.IsFigureMerged && objFigure.MaxDeviationManualAssessment != 0)
            {
                strValue = objFigure.MaxDeviationManualAssessment.FromMeters(deviationUnit).ToString(assessmentFormat.FormatString) + " " + deviationUnit.GetPostfix();
                // The image depends on the direction of the manual fit: X, Y, or the general image
                // for anything else.
                if (objFigure.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.X)
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_maximum_deviation_x, Translation.txt_maximum_deviation, strValue);
                else if (objFigure.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.Y)
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_maximum_deviation_y, Translation.txt_maximum_deviation, strValue);
                else
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_maximum_deviation, Translation.txt_maximum_deviation, strValue);
            }

            // Wobble rows appear for the rolled-out wobble view and for wobble figures.
            if (objFigure.ViewMode3D == enmViewMode3D.WobbleRolledOut || objFigure.FigureType == enmFigureType.Wobble)
            {
                strValue = objFigure.MaxWobble.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                // The label is centre deviation in the 3D wobble view and wobble otherwise.
                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_maximum_deviation, objFigure.ViewMode3D == enmViewMode3D.Wobble3D ? (Translation.txt_deviation + " " + Translation.txt_center) : Translation.txt_wobble, strValue);
                // Sine offset is added only outside the 3D wobble view and when a sine fit can be
                // drawn.
                if (objFigure.ViewMode3D != enmViewMode3D.Wobble3D && objFigure.CanDrawSineFit)
                {
                    strValue = objFigure.SineOffset.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();

                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_average, Translation.txt_sine_offset, strValue);
                }
            }

            // Same date header as in ShowFigureAssessments, but here with no alignment argument,
            // which the overloads turn into centred text.
            AddHeader(objControls, objFigure.ParentMeasurement.DateTimeEnd.ToShortDateString() + " " + objFigure.ParentMeasurement.DateTimeEnd.ToShortTimeString(), Color.LightGray, objFigure.IsFigureMerged ? objFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosX || objFigure.MeasurementDirection == 0 ? Color.Red : objFigure.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? Color.Blue : Color.Green : Color.Black);

            bool blnShowAngularError = true;
            bool blnShowParallelismError = true;
            // With manually entered instrument errors, a value of zero counts as not entered and
            // its rows are hidden, here and for the second measurement.
            if (Config.GeneralSettings.ManualInstrumentalAngularError && objFigure.InstrumentAngularError == 0)
            {
                blnShowAngularError = false;
            }
            if (Config.GeneralSettings.ManualInstrumentalParallelismError && objFigure.InstrumentParalelismError == 0)
            {
                blnShowParallelismError = false;
            }

            // Absolute parallels side by side show the angular error even when the figure reports
            // none.
            if ((objFigure.HasInstrumentAngularError || (objFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide && objFigure.IsAbsolute)) && blnShowAngularError)
            {
                strValue = objFigure.InstrumentAngularError.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_angular_error, Translation.txt_angular_error, strValue);
            }

            if (objFigure.IsStandardDeviationAngularErrorCalculated)
            {
                strValue = objFigure.StandardDeviationAngularError.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + Translation.txt_angular_error, strValue);
            }



            // The standard deviation row for parallelism is nested, so it is shown only together
            // with the parallelism error.
            if (objFigure.IsFrameDeviceNeeded && blnShowParallelismError)
            {
                strValue = objFigure.InstrumentParalelismError.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_frame_error_32, Translation.txt_parallelism_error, strValue);
                if (objFigure.IsStandardDeviationParallelismErrorCalculated)
                {
                    strValue = objFigure.StandardDeviationParallelismError.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + Translation.txt_parallelism_error, strValue);
                }
            }

            // For connected points, one height difference row is added per pair of child figures,
            // skipping second-figure children and connection figures.
            if (objFigure.ConnectPoints)
            {
                string strSourceToolPath = string.Empty;
                string strDestinationToolPath = string.Empty;
                var lstChildFigures = objFigure.ChildFigures.Where(p => !p.ParentFigure.IsSecondFigure && !p.IsConnectionFigure).ToList();
                for (int i = 0; i < lstChildFigures.Count(); i++)
                {
                    // Pairs use list positions i < j. Example: three children give pairs (0,1),
                    // (0,2) and (1,2).
                    for (int j = i + 1; j < lstChildFigures.Count(); j++)
                    {
                        if (objFigure.HeightDifferenceArray[i, j] != 0)
                        {
                            // Points are looked up by figure number i+1 and j+1, while the height
                            // array is indexed by list position; pair (0,2) uses figures 1 and 3.
                            var lstChildFigurePoints = objFigure.ChildFigures.Where(p => !p.ParentFigure.IsSecondFigure && (p.FigureNumber == i + 1 || p.FigureNumber == j + 1)).ToList().SelectMany(p => p.GetAllPoints()).ToList();
                            // The first connection figure whose start and end points both lie on
                            // the pair's points names source and destination. If none matches, the
                            // names keep their values from an earlier pair, or stay empty.
                            foreach (CFigure connectionFig in objFigure.ChildFigures.FindAll(p => !p.ParentFigure.IsSecondFigure && p.IsConnectionFigure))
                            {
                                var firstPoint = GetFirstPointOnConnectionLine(lstChildFigurePoints, connectionFig);
                                var secondPoint = GetLastPointOnConnectionLine(lstChildFigurePoints, connectionFig);
                                if(firstPoint != null && secondPoint != null)
                                {
                                    strSourceToolPath = firstPoint.ParentStep.ParentLine.ParentFigure.FigureName;
                                    strDestinationToolPath = secondPoint.ParentStep.ParentLine.ParentFigure.FigureName;
                                    break;
                                } 
                            }

                            strValue = objFigure.HeightDifferenceArray[i, j].FromMeters(CMeasurement.AssessmentUnit).ToString(assessmentFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix();
                            // The label is built from character code 916, the height text and the
                            // source and destination names; the value is converted from meters.
                            AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_maximum_deviation, (char)916 + Translation.txt_height + " " + strSourceToolPath + " -> " + strDestinationToolPath, "ABS", strValue);

                            if (objFigure.IsStandardDeviationHeightDifferenceCalculatedArray[i, j])
                            {
                                strValue = objFigure.StandardDeviationHeightDifferenceArray[i, j].FromMeters(CMeasurement.AssessmentUnit).ToString(assessmentFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix();
                                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ ("+ (char)916 + Translation.txt_height + ") " + strSourceToolPath + " -> " + strDestinationToolPath, "ABS", strValue);
                            }
                        }
                    }
                }
            }
        
           // Measurement device X comes from the property when it is set; otherwise the first
           // measurement device in the figure's devices pointing along plus or minus X is used.
           if (objFigure.MeasurementDeviceX != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.MeasurementDeviceX.DeviceImage, Translation.txt_measurement_device + " X", objFigure.IsAbsolute ? "ABS" : "REL", objFigure.MeasurementDeviceX.SerialNumberWithAxis);

                if (objFigure.MeasurementDeviceX.IsStandardDeviationHorizontalCalculated)
                {
                    strValue = objFigure.MeasurementDeviceX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.MeasurementDeviceX.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            } else if (objFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosX) != null)
            {
                var devX = objFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosX).Device;
                AddAssessmentValue(objControls, objFigure.FigureName, devX.DeviceImage, Translation.txt_measurement_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", devX.SerialNumberWithAxis);

                // The standard deviation row is added only when the device name occurs exactly
                // once among the figure's devices.
                if (devX.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == devX.Name).Count() == 1)
                {
                    strValue = devX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devX.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            }

            // Children measured with other X devices get their own rows. Distinct counts null as a
            // value, so devices A and null already make two.
            if (!objFigure.IsFigureCompared && objFigure.ChildFigures.Count > 0 && objFigure.MeasurementDeviceX != null)
            {
                if(objFigure.ChildFigures.Select(p => p.MeasurementDeviceX).Distinct().Count() > 1)
                {
                    foreach (CFigure cf in objFigure.ChildFigures.Where(p => !p.ParentFigure.IsSecondFigure))
                    {
                        if (cf.MeasurementDeviceX != null)
                        {
                            // Rows are added only for child devices whose name differs from the
                            // parent's X device.
                            if (cf.MeasurementDeviceX.Name != objFigure.MeasurementDeviceX.Name)
                            {
                                AddAssessmentValue(objControls, cf.FigureName, cf.MeasurementDeviceX.DeviceImage, cf.IsConnectionFigure ? cf.FigureName : Translation.txt_measurement_device + " X " + cf.FigureName, cf.IsAbsolute ? "ABS" : "REL", cf.MeasurementDeviceX.SerialNumberWithAxis);

                                if (cf.MeasurementDeviceX.IsStandardDeviationHorizontalCalculated)
                                {
                                    strValue = cf.MeasurementDeviceX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                                    AddAssessmentValue(objControls, cf.FigureName, Properties.Resources.img_standard_deviation, "σ " + cf.MeasurementDeviceX.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                                }
                            }
                        }
                    }
                }
            }

            // Reference X comes from the property or else from the first non-measurement device
            // along X.
            if (objFigure.ReferenceDeviceX != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.ReferenceDeviceX.DeviceImage, Translation.txt_reference_device + " X", objFigure.ReferenceDeviceX.SerialNumberWithAxis);

                if (objFigure.ReferenceDeviceX.IsStandardDeviationHorizontalCalculated)
                {
                    strValue = objFigure.ReferenceDeviceX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.ReferenceDeviceX.Name, strValue);
                }
            } else if (objFigure.FigureDevices.Find(p => !p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosX) != null)
            {
                var refX = objFigure.FigureDevices.Find(p => !p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosX).Device;
                AddAssessmentValue(objControls, objFigure.FigureName, refX.DeviceImage, Translation.txt_measurement_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", refX.SerialNumberWithAxis);

                if (refX.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == refX.Name).Count() == 1)
                {
                    strValue = refX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refX.Name, strValue);
                }
            }

            // The Y, Z and extra X devices below follow the same pattern as X: property first,
            // then the matching figure device, and a standard deviation row if calculated.
            if (objFigure.MeasurementDeviceY != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.MeasurementDeviceY.DeviceImage, Translation.txt_measurement_device + " Y", objFigure.IsAbsolute ? "ABS" : "REL", objFigure.MeasurementDeviceY.SerialNumberWithAxis);

                if (objFigure.MeasurementDeviceY.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == objFigure.MeasurementDeviceY.Name).Count() == 1)
                {
                    strValue = objFigure.MeasurementDeviceY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.MeasurementDeviceY.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            } else if (objFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosY) != null)
            {
                var devY = objFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosY).Device;
                AddAssessmentValue(objControls, objFigure.FigureName, devY.DeviceImage, Translation.txt_measurement_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", devY.SerialNumberWithAxis);

                if (devY.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == devY.Name).Count() == 1)
                {
                    strValue = devY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devY.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            }

            // Children with other Y devices, handled like the X children above.
            if (!objFigure.IsFigureCompared && objFigure.ChildFigures.Count > 0 && objFigure.MeasurementDeviceY != null)
            {
                if (objFigure.ChildFigures.Select(p => p.MeasurementDeviceY).Distinct().Count() > 1)
                {
                    foreach (CFigure cf in objFigure.ChildFigures.Where(p => !p.ParentFigure.IsSecondFigure))
                    {
                        if (cf.MeasurementDeviceY != null)
                        {
                            if (cf.MeasurementDeviceY.Name != objFigure.MeasurementDeviceY.Name)
                            {
                                AddAssessmentValue(objControls, cf.FigureName, cf.MeasurementDeviceY.DeviceImage, Translation.txt_measurement_device + " Y  " + cf.FigureName, cf.IsAbsolute ? "ABS" : "REL", cf.MeasurementDeviceY.SerialNumberWithAxis);

                                if (cf.MeasurementDeviceY.IsStandardDeviationHorizontalCalculated)
                                {
                                    // The condition counts the parent's Y device name among the
                                    // figure's devices, not the child's.
                                    if (objFigure.FigureDevices.Where(p => p.Device.Name == objFigure.MeasurementDeviceY.Name).Count() == 1)
                                    {
                                        strValue = cf.MeasurementDeviceY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                                        AddAssessmentValue(objControls, cf.FigureName, Properties.Resources.img_standard_deviation, "σ " + cf.MeasurementDeviceY.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reference Y, property first, then a non-measurement device along Y.
            if (objFigure.ReferenceDeviceY != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.ReferenceDeviceY.DeviceImage, Translation.txt_reference_device + " Y", objFigure.ReferenceDeviceY.SerialNumberWithAxis);

                if (objFigure.ReferenceDeviceY.IsStandardDeviationHorizontalCalculated)
                {
                    strValue = objFigure.ReferenceDeviceY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.ReferenceDeviceY.Name, strValue);
                }
            }
            else if (objFigure.FigureDevices.Find(p => !p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosY) != null)
            {
                var refY = objFigure.FigureDevices.Find(p => !p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosY).Device;
                AddAssessmentValue(objControls, objFigure.FigureName, refY.DeviceImage, Translation.txt_measurement_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", refY.SerialNumberWithAxis);

                if (refY.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == refY.Name).Count() == 1)
                {
                    strValue = refY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refY.Name, strValue);
                }
            }

            // Measurement Z, property first, then a measurement device along Z.
            if (objFigure.MeasurementDeviceZ != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.MeasurementDeviceZ.DeviceImage, Translation.txt_measurement_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", objFigure.MeasurementDeviceZ.SerialNumberWithAxis);

                if (objFigure.MeasurementDeviceZ.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == objFigure.MeasurementDeviceZ.Name).Count() == 1)
                {
                    strValue = objFigure.MeasurementDeviceZ.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.MeasurementDeviceZ.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            } else if (objFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosZ) != null)
            {
                var devZ = objFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosZ).Device;
                AddAssessmentValue(objControls, objFigure.FigureName, devZ.DeviceImage, Translation.txt_measurement_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", devZ.SerialNumberWithAxis);

                if (devZ.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == devZ.Name).Count() == 1)
                {
                    strValue = devZ.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devZ.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            }

            // Reference Z, property first, then a non-measurement device along Z.
            if (objFigure.ReferenceDeviceZ != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.ReferenceDeviceZ.DeviceImage, Translation.txt_reference_device + " Z", objFigure.ReferenceDeviceZ.SerialNumberWithAxis);

                if (objFigure.ReferenceDeviceZ.IsStandardDeviationHorizontalCalculated)
                {
                    strValue = objFigure.ReferenceDeviceZ.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.ReferenceDeviceZ.Name, strValue);
                }
            }
            else if (objFigure.FigureDevices.Find(p => !p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosZ) != null)
            {
                var refZ = objFigure.FigureDevices.Find(p => !p.IsMeasurementDevice && p.DeviceDirection.Abs() == enmMeasurementDirection.PosZ).Device;
                AddAssessmentValue(objControls, objFigure.FigureName, refZ.DeviceImage, Translation.txt_reference_device + " Z", objFigure.IsAbsolute ? "ABS" : "REL", refZ.SerialNumberWithAxis);

                if (refZ.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == refZ.Name).Count() == 1)
                {
                    strValue = refZ.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refZ.Name, strValue);
                }
            }

            // The extra X devices have no fallback through the figure devices; they appear only
            // when the property is set.
            if (objFigure.MeasurementDeviceX_F1 != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.MeasurementDeviceX_F1.DeviceImage, Translation.txt_measurement_device_f1 + " X", objFigure.IsAbsolute ? "ABS" : "REL", objFigure.MeasurementDeviceX_F1.SerialNumberWithAxis);

                if (objFigure.MeasurementDeviceX_F1.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == objFigure.MeasurementDeviceX_F1.Name).Count() == 1)
                {
                    strValue = objFigure.MeasurementDeviceX_F1.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.MeasurementDeviceX_F1.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            }
            if (objFigure.ReferenceDeviceX_F1 != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.ReferenceDeviceX_F1.DeviceImage, Translation.txt_reference_device_f1 + " X", objFigure.ReferenceDeviceX_F1.SerialNumberWithAxis);

                if (objFigure.ReferenceDeviceX_F1.IsStandardDeviationHorizontalCalculated)
                {
                    strValue = objFigure.ReferenceDeviceX_F1.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.ReferenceDeviceX_F1.Name, strValue);
                }
            }

            if (objFigure.MeasurementDeviceX_F2 != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.MeasurementDeviceX_F2.DeviceImage, Translation.txt_measurement_device_f2 + " X", objFigure.IsAbsolute ? "ABS" : "REL", objFigure.MeasurementDeviceX_F2.SerialNumberWithAxis);

                if (objFigure.MeasurementDeviceX_F2.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == objFigure.MeasurementDeviceX_F2.Name).Count() == 1)
                {
                    strValue = objFigure.MeasurementDeviceX_F2.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.MeasurementDeviceX_F2.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            }
            if (objFigure.ReferenceDeviceX_F2 != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.ReferenceDeviceX_F2.DeviceImage, Translation.txt_reference_device_f2 + " X", objFigure.ReferenceDeviceX_F2.SerialNumberWithAxis);

                if (objFigure.ReferenceDeviceX_F2.IsStandardDeviationHorizontalCalculated)
                {
                    strValue = objFigure.ReferenceDeviceX_F2.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.ReferenceDeviceX_F2.Name, strValue);
                }
            }

            // The optical device is shown only when yaw is measured.
            if (objFigure.MeasureYaw && objFigure.MeasurementDeviceYaw != null)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, objFigure.MeasurementDeviceYaw.DeviceImage, Translation.txt_measurement_device + " Optical", objFigure.IsAbsolute ? "ABS" : "REL", objFigure.MeasurementDeviceYaw.SerialNumberWithAxis);

                if (objFigure.MeasurementDeviceYaw.IsStandardDeviationHorizontalCalculated && objFigure.FigureDevices.Where(p => p.Device.Name == objFigure.MeasurementDeviceYaw.Name).Count() == 1)
                {
                    strValue = objFigure.MeasurementDeviceYaw.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + objFigure.MeasurementDeviceYaw.Name, objFigure.IsAbsolute ? "ABS" : "REL", strValue);
                }
            }
            // The scatter limit row appears when any device of the figure is a LaserMSR device.
            if (objFigure.FigureDevices.FindAll(md => md.Device.MeasurementDeviceType == enmMeasurementDeviceType.LaserMSR).Count > 0)
            {
                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_scatter_limit, Translation.txt_scatter_limit, objFigure.ParentMeasurement.ScatterLimit.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix());
            }

           // Merged and compared figures repeat the parameter rows for the second measurement
           // under their own date header.
           if(objFigure.IsFigureMerged || objFigure.IsFigureCompared)
            {
                CMeasurement secondMeasurement = null;
                if (objFigure.IsFigureMerged)
                {
                    // For merged figures the second measurement comes from the second-figure
                    // parent of the children, or from the lines when there are no children.
                    secondMeasurement = (objFigure.ChildFigures.Count > 0) ? objFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement : objFigure.Lines.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement;
                } else
                {
                    bool blnSecondMeasurementFound = false;
                    // For compared figures the children are used only when one of them has a
                    // second-figure parent, more than two have parents, and none lacks a parent.
                    if(objFigure.ChildFigures.Where(p => p.ParentFigure != null && p.ParentFigure.IsSecondFigure).Count() > 0)
                    {
                        if(objFigure.ChildFigures.Where(p => p.ParentFigure != null).Count() > 2)
                        {
                            if(objFigure.ChildFigures.Where(p => p.ParentFigure == null).Count() == 0)
                            {
                                secondMeasurement = objFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement;
                                blnSecondMeasurementFound = true;
                            }
                        }
                    }
                    
                    if (!blnSecondMeasurementFound)
                    {
                        // Otherwise the lines decide: a line of a second figure first, then a line
                        // whose grandparent is a second figure.
                        if (objFigure.Lines.Where(p => p.ParentFigure.IsSecondFigure).Count() > 0)
                        {
                            secondMeasurement = objFigure.Lines.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().ParentMeasurement;
                        } else
                        {
                            var cf = objFigure.Lines.Where(p => p.ParentFigure.ParentFigure != null && p.ParentFigure.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure.ParentFigure).FirstOrDefault();
                            // Without any second figure found, the method ends here and no
                            // second-measurement rows are added.
                            if (cf == null) return;

                            secondMeasurement = cf.ParentMeasurement;
                        }
                    }
                 }

                // All second-measurement parameters are read from that measurement's first figure.
                var secondFigure = secondMeasurement.FirstFigure;
                
                // Orange marks the second measurement of a merged figure; compared figures use
                // black text.
                AddHeader(objControls, secondMeasurement.DateTimeEnd.ToShortDateString() + " " + secondMeasurement.DateTimeEnd.ToShortTimeString(), Color.LightGray, objFigure.IsFigureMerged ? Color.Orange : Color.Black, System.Drawing.ContentAlignment.MiddleCenter);

                if ((secondFigure.HasInstrumentAngularError || (secondFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide && secondFigure.IsAbsolute)) && blnShowAngularError)
                {
                    // The visibility flags from the first measurement also decide for the second.
                    var val = (double)secondMeasurement.FirstFigure.InstrumentAngularError;
                    strValue = val.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_angular_error, Translation.txt_angular_error, strValue);
                }

                if (secondFigure.IsStandardDeviationAngularErrorCalculated)
                {
                    var val = (double)secondFigure.StandardDeviationAngularError;
                    strValue = val.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + Translation.txt_angular_error, strValue);
                }

                if (secondFigure.IsFrameDeviceNeeded && blnShowParallelismError)
                {
                    double val;
                    // Merged figures with children, or compared figures with more than two
                    // children, take the parallelism error from the second-figure parent;
                    // otherwise from the second measurement's first figure.
                    if ((objFigure.ChildFigures.Count > 0 && objFigure.IsFigureMerged) || (objFigure.ChildFigures.Count > 2 && objFigure.IsFigureCompared))
                    {
                        val = (double)objFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).Select(p => p.ParentFigure).First().InstrumentParalelismError;
                    } else
                    {
                        val = (double)secondMeasurement.FirstFigure.InstrumentParalelismError;
                    }
                    strValue = val.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_frame_error_32, Translation.txt_parallelism_error, strValue);
                    if (secondFigure.IsStandardDeviationParallelismErrorCalculated)
                    {
                        var val2 = (double)secondFigure.StandardDeviationParallelismError;
                        strValue = val2.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + Translation.txt_parallelism_error, strValue);
                    }
                }
                // Height differences of the second figure consider only grid and circle children
                // belonging to the second figure.
                if (secondFigure.ConnectPoints)
                {
                    string strSourceToolPath = string.Empty;
                    string strDestinationToolPath = string.Empty;
                    var lstChildFigures = secondFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure && (p.FigureType == enmFigureType.Grid || p.FigureType == enmFigureType.Circle)).ToList();
                    for (int i = 0; i < lstChildFigures.Count(); i++)
                    {
                        for (int j = i + 1; j < lstChildFigures.Count(); j++)
                        {
                            if (secondFigure.HeightDifferenceArray[i, j] != 0)
                            {
                                var lstChildFigurePoints = secondFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure && (p.FigureNumber == i + 1 || p.FigureNumber == j + 1)).ToList().SelectMany(p => p.GetAllPoints()).ToList();
                                foreach (CFigure connectionFig in secondFigure.ChildFigures.FindAll(p => p.ParentFigure.IsSecondFigure && p.IsConnectionFigure))
                                {
                                    var firstPoint = GetFirstPointOnConnectionLine(lstChildFigurePoints, connectionFig);
                                    var secondPoint = GetLastPointOnConnectionLine(lstChildFigurePoints, connectionFig);
                                    if(firstPoint != null && secondPoint != null)
                                    {
                                        strSourceToolPath = firstPoint.ParentStep.ParentLine.ParentFigure.FigureName;
                                        strDestinationToolPath = secondPoint.ParentStep.ParentLine.ParentFigure.FigureName;
                                        break;

                                    }
                                }

                                strValue = secondFigure.HeightDifferenceArray[i, j].FromMeters(CMeasurement.AssessmentUnit).ToString(assessmentFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix();
                                AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_maximum_deviation, (char)916 + Translation.txt_height + " " + strSourceToolPath + " -> " + strDestinationToolPath, "ABS", strValue);

                                if (secondFigure.IsStandardDeviationHeightDifferenceCalculatedArray[i, j])
                                {
                                    strValue = secondFigure.StandardDeviationHeightDifferenceArray[i, j].FromMeters(CMeasurement.AssessmentUnit).ToString(assessmentFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix();
                                    AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ (" + (char)916 + Translation.txt_height + ") " + strSourceToolPath + " -> " + strDestinationToolPath, "ABS", strValue);
                                }
                            }
                        }
                    }
                }

                // The device rows below use the second measurement's first figure in place of the
                // figure of the tab.
                var devX = secondMeasurement.FirstFigure.MeasurementDeviceX;
                if (devX != null)
                {
                    AddAssessmentValue(objControls, objFigure.FigureName, devX.DeviceImage, Translation.txt_measurement_device + " X", secondFigure.IsAbsolute ? "ABS" : "REL", devX.SerialNumberWithAxis);

                    if (devX.IsStandardDeviationHorizontalCalculated)
                    {
                        strValue = devX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devX.Name, secondFigure.IsAbsolute ? "ABS" : "REL", strValue);
                    }
                }

                // Children of the second figure with other X devices; connection figures are left
                // out of the distinct count.
                if (!objFigure.IsFigureCompared && secondFigure.ChildFigures.Count > 0 && secondFigure.MeasurementDeviceX != null)
                {
                    if (secondFigure.ChildFigures.Where(p => !p.IsConnectionFigure).Select(p => p.MeasurementDeviceX).Distinct().Count() > 1)
                    {
                        foreach (CFigure cf in secondFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure))
                        {
                            if (cf.MeasurementDeviceX != null)
                            {
                                if (cf.MeasurementDeviceX.Name != secondFigure.MeasurementDeviceX.Name)
                                {
                                    AddAssessmentValue(objControls, cf.FigureName, cf.MeasurementDeviceX.DeviceImage, cf.IsConnectionFigure ? cf.FigureName : Translation.txt_measurement_device + " X " + cf.FigureName, cf.IsAbsolute ? "ABS" : "REL", cf.MeasurementDeviceX.SerialNumberWithAxis);

                                    if (cf.MeasurementDeviceX.IsStandardDeviationHorizontalCalculated)
                                    {
                                        strValue = cf.MeasurementDeviceX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                                        AddAssessmentValue(objControls, cf.FigureName, Properties.Resources.img_standard_deviation, "σ " + cf.MeasurementDeviceX.Name, cf.IsAbsolute ? "ABS" : "REL", strValue);
                                    }
                                }
                            }
                        }
                    }
                }

                var refX = secondMeasurement.FirstFigure.ReferenceDeviceX;
                if (refX != null)
                {
                    AddAssessmentValue(objControls, objFigure.FigureName, refX.DeviceImage, Translation.txt_reference_device + " X", refX.SerialNumberWithAxis);

                    if (refX.IsStandardDeviationHorizontalCalculated)
                    {
                        strValue = refX.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refX.Name, strValue);
                    }
                }

                var devY = secondMeasurement.FirstFigure.MeasurementDeviceY;
                if (devY != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, devY.DeviceImage, Translation.txt_measurement_device + " Y", secondFigure.IsAbsolute ? "ABS" : "REL", devY.SerialNumberWithAxis);

                    if (devY.IsStandardDeviationHorizontalCalculated && secondFigure.FigureDevices.Where(p => p.Device.Name == secondFigure.MeasurementDeviceY.Name).Count() == 1)
                    {
                        strValue = devY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devY.Name, secondFigure.IsAbsolute ? "ABS" : "REL", strValue);
                    }
                }

                // The same check for Y devices of the second figure's children.
                if (!objFigure.IsFigureCompared && secondFigure.ChildFigures.Count > 0 && secondFigure.MeasurementDeviceY != null)
                {
                    if (secondFigure.ChildFigures.Where(p => !p.IsConnectionFigure).Select(p => p.MeasurementDeviceY).Distinct().Count() > 1)
                    {
                        foreach (CFigure cf in secondFigure.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure))
                        {
                            if (cf.MeasurementDeviceY != null)
                            {
                                if (cf.MeasurementDeviceY.Name != secondFigure.MeasurementDeviceY.Name)
                                {
                                    AddAssessmentValue(objControls, cf.FigureName, cf.MeasurementDeviceY.DeviceImage, Translation.txt_measurement_device + " Y " + cf.FigureName, cf.IsAbsolute ? "ABS" : "REL", cf.MeasurementDeviceY.SerialNumberWithAxis);

                                    if (cf.MeasurementDeviceY.IsStandardDeviationHorizontalCalculated)
                                    {
                                        if (secondFigure.FigureDevices.Where(p => p.Device.Name == secondFigure.MeasurementDeviceY.Name).Count() == 1)
                                        {
                                            strValue = cf.MeasurementDeviceY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                                            AddAssessmentValue(objControls, cf.FigureName, Properties.Resources.img_standard_deviation, "σ " + cf.MeasurementDeviceY.Name, cf.IsAbsolute ? "ABS" : "REL", strValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                var refY = secondMeasurement.FirstFigure.ReferenceDeviceY;
                if (refY != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, refY.DeviceImage, Translation.txt_reference_device + " Y", refY.SerialNumberWithAxis);

                    if (refY.IsStandardDeviationHorizontalCalculated)
                    {
                        strValue = refY.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refY.Name, strValue);
                    }
                }

                var devZ = secondMeasurement.FirstFigure.MeasurementDeviceZ;
                if (devZ != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, devZ.DeviceImage, Translation.txt_measurement_device + " Z", secondFigure.IsAbsolute ? "ABS" : "REL", devZ.SerialNumberWithAxis);

                    if (devZ.IsStandardDeviationHorizontalCalculated && secondFigure.FigureDevices.Where(p => p.Device.Name == secondFigure.MeasurementDeviceZ.Name).Count() == 1)
                    {
                        strValue = devZ.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, objFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devZ.Name, secondFigure.IsAbsolute ? "ABS" : "REL", strValue);
                    }
                }

                var refZ = secondMeasurement.FirstFigure.ReferenceDeviceZ;
                if (refZ != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, refZ.DeviceImage, Translation.txt_reference_device + " Z", refZ.SerialNumberWithAxis);

                    if (refZ.IsStandardDeviationHorizontalCalculated)
                    {
                        strValue = refZ.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refZ.Name, strValue);
                    }
                }

                var devF1X = secondMeasurement.FirstFigure.MeasurementDeviceX_F1;
                if (devF1X != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, devF1X.DeviceImage, Translation.txt_measurement_device_f1 + " X", secondFigure.IsAbsolute ? "ABS" : "REL", devF1X.SerialNumberWithAxis);

                    if (devF1X.IsStandardDeviationHorizontalCalculated && secondFigure.FigureDevices.Where(p => p.Device.Name == secondFigure.MeasurementDeviceX_F1.Name).Count() == 1)
                    {
                        strValue = devF1X.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devF1X.Name, secondFigure.IsAbsolute ? "ABS" : "REL", strValue);
                    }
                }
                var refF1X = secondMeasurement.FirstFigure.ReferenceDeviceX_F1;
                if (refF1X != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, refF1X.DeviceImage, Translation.txt_reference_device_f1 + " X", refF1X.SerialNumberWithAxis);

                    if (refF1X.IsStandardDeviationHorizontalCalculated)
                    {
                        strValue = refF1X.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refF1X.Name, strValue);
                    }
                }

                var devF2X = secondMeasurement.FirstFigure.MeasurementDeviceX_F2;
                if (devF2X != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, devF2X.DeviceImage, Translation.txt_measurement_device_f2 + " X", secondFigure.IsAbsolute ? "ABS" : "REL", devF2X.SerialNumberWithAxis);

                    if (devF2X.IsStandardDeviationHorizontalCalculated && secondFigure.FigureDevices.Where(p => p.Device.Name == secondFigure.MeasurementDeviceX_F2.Name).Count() == 1)
                    {
                        strValue = devF2X.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devF2X.Name, secondFigure.IsAbsolute ? "ABS" : "REL", strValue);
                    }
                }
                var refF2X = secondMeasurement.FirstFigure.ReferenceDeviceX_F2;
                if (refF2X != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, refF2X.DeviceImage, Translation.txt_reference_device_f2 + " X", refF2X.SerialNumberWithAxis);

                    if (refF2X.IsStandardDeviationHorizontalCalculated)
                    {
                        strValue = refF2X.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + refF2X.Name, strValue);
                    }
                }


                var devYaw = secondMeasurement.FirstFigure.MeasurementDeviceYaw;
                if (secondFigure.MeasureYaw && devYaw != null)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, devYaw.DeviceImage, Translation.txt_measurement_device + " Optical", secondFigure.IsAbsolute ? "ABS" : "REL", devYaw.SerialNumberWithAxis);

                    if (devYaw.IsStandardDeviationHorizontalCalculated && secondFigure.FigureDevices.Where(p => p.Device.Name == secondFigure.MeasurementDeviceYaw.Name).Count() == 1)
                    {
                        strValue = devYaw.StandardDeviationHorizontal.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix();
                        AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_standard_deviation, "σ " + devYaw.Name, secondFigure.IsAbsolute ? "ABS" : "REL", strValue);
                    }
                }

                // Scatter limit of the second measurement, added when its first figure has any
                // LaserMSR device.
                if (secondMeasurement.FirstFigure.FigureDevices.FindAll(md => md.Device.MeasurementDeviceType == enmMeasurementDeviceType.LaserMSR).Count > 0)
                {
                    AddAssessmentValue(objControls, secondFigure.FigureName, Properties.Resources.img_scatter_limit, Translation.txt_scatter_limit, secondMeasurement.ScatterLimit.ConvertTo(angleUnit).ToString(angleFormat.FormatString) + " " + angleUnit.GetPostfix());
                }
            }
        }
        #region helper
        /// <summary>
        /// Returns the first point whose X, Y and Z, rounded to 3 decimals away from zero, equal
        /// those of the connection figure's first point, or null when none does. Example: 1.2344
        /// and 1.2341 both round to 1.234.
        /// </summary>
        private CPoint3DEx GetFirstPointOnConnectionLine(List<CPoint3DEx> lstChildFigurePoints, CFigure connectionFig)
        {
            return lstChildFigurePoints.Find(p =>
                Math.Round(p.X, 3, MidpointRounding.AwayFromZero) == Math.Round(connectionFig.GetAllPoints().First().X, 3, MidpointRounding.AwayFromZero) &&
                Math.Round(p.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(connectionFig.GetAllPoints().First().Y, 3, MidpointRounding.AwayFromZero) &&
                Math.Round(p.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(connectionFig.GetAllPoints().First().Z, 3, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Same search as GetFirstPointOnConnectionLine, using the last point of the connection
        /// figure; the connection figure needs at least one point.
        /// </summary>
        private CPoint3DEx GetLastPointOnConnectionLine(List<CPoint3DEx> lstChildFigurePoints, CFigure connectionFig)
        {
            return lstChildFigurePoints.Find(p =>
                Math.Round(p.X, 3, MidpointRounding.AwayFromZero) == Math.Round(connectionFig.GetAllPoints().Last().X, 3, MidpointRounding.AwayFromZero) &&
                Math.Round(p.Y, 3, MidpointRounding.AwayFromZero) == Math.Round(connectionFig.GetAllPoints().Last().Y, 3, MidpointRounding.AwayFromZero) &&
                Math.Round(p.Z, 3, MidpointRounding.AwayFromZero) == Math.Round(connectionFig.GetAllPoints().Last().Z, 3, MidpointRounding.AwayFromZero));
        }
        #endregion
        /// <summary>
        /// Returns the page for the given 1-based index. A missing page is appended, which assumes
        /// the index is at most one past the current count. A reused page gets the new caption and
        /// the new figure as its tag.
        /// </summary>
        private TabPageMts GetTabPage(CFigure objFigure, int intFigureCount)
        {
            TabPageMts objTabPage;

            // The counter grows by one per call, so a missing page is always the next one.
            // Example: two pages exist and page 3 is requested, so a new page is appended.
            if (tcMeasurement.TabPages.Count < intFigureCount)
            {
                objTabPage = new TabPageMts(objFigure.FigureName);
                objTabPage.AutoSize = true;
                // The tag is read by OnSelectedIndexChanged to report the selected figure, so
                // every page needs one before it is added: adding the first page selects it.
                objTabPage.Tag = objFigure;
                tcMeasurement.TabPages.Add(objTabPage);
                return objTabPage;
            }
            else
            {
                // Pages made here are TabPageMts, which the as-cast relies on to return a non-null
                // page.
                objTabPage = tcMeasurement.TabPages[intFigureCount - 1] as TabPageMts;
                objTabPage.Tag = objFigure;
                objTabPage.Text = objFigure.FigureName;
                return objTabPage;
            }
        }

        /// <summary>
        /// Default header: white text on gray, centred.
        /// </summary>
        private void AddHeader(List<Control> objControls, string strHeader)
        {
            AddHeader(objControls, strHeader, Color.Gray, Color.White);
        }

        private void AddHeader(List<Control> objControls, string strHeader, Color clrBackColor)
        {
            AddHeader(objControls, strHeader, clrBackColor, Color.White);
        }

        private void AddHeader(List<Control> objControls, string strHeader, Color clrBackColor, Color clrForeColor)
        {
            AddHeader(objControls, strHeader, clrBackColor, clrForeColor, ContentAlignment.MiddleCenter);
        }

        /// <summary>
        /// Builds a bold header label docked at the top. Its height is the measured text height
        /// plus 10 pixels, so a 13-pixel text gives a 23-pixel header.
        /// </summary>
        private void AddHeader(List<Control> objControls, string strHeader, Color clrBackColor, Color clrForeColor, System.Drawing.ContentAlignment contentAlignment)
        {
            Label objHeader = new Label();
            objHeader.Text = strHeader;
            objHeader.BackColor = clrBackColor;
            objHeader.ForeColor = clrForeColor;
            objHeader.Dock = DockStyle.Top;
            objHeader.TextAlign = contentAlignment;
            // The label's font family is combined with this control's font size.
            objHeader.Font = new Font(objHeader.Font.FontFamily, Font.Size, FontStyle.Bold);
            SizeF sizeHeader = objHeader.CreateGraphics().MeasureString(objHeader.Text, objHeader.Font);
            objHeader.Height = Convert.ToInt32(sizeHeader.Height) + 10;
            objControls.Add(objHeader);
        }

        /// <summary>
        /// Row without extra info and without an alignment image.
        /// </summary>
        private void AddAssessmentValue(List<Control> objControls, string strFigureName, Image imgProperty, string strPropertyName, string strPropertyValue)
        {
            AddAssessmentValue(objControls, strFigureName, imgProperty, strPropertyName, "", strPropertyValue);
        }

        /// <summary>
        /// Row with extra info such as ABS or REL, without an alignment image.
        /// </summary>
        private void AddAssessmentValue(List<Control> objControls, string strFigureName, Image imgProperty, string strPropertyName, string strPropertyAddInfo, string strPropertyValue)
        {
            AddAssessmentValue(objControls, strFigureName, imgProperty, null, strPropertyName, strPropertyAddInfo, strPropertyValue);
        }

        /// <summary>
        /// Builds one result row and appends it to the list. Device and scatter limit words are
        /// shortened first, the control name is figure name plus underscore plus property name, and
        /// the height depends on whether the measurement's first figure is compared.
        /// </summary>
        private void AddAssessmentValue(List<Control> objControls, string strFigureName, Image imgProperty, Image imgAlignment, string strPropertyName, string strPropertyAddInfo, string strPropertyValue)
        {
            UAssessmentValue uFigureProperty = new UAssessmentValue(30, 30, Color.White, Color.White);

            // Only the first matching word is handled: measurement device is removed, reference
            // device becomes REF, scatter limit is removed. Example: a measurement device label
            // followed by " X" becomes " X".
            if (strPropertyName.Contains(Translation.txt_measurement_device))
            {
                strPropertyName = strPropertyName.Replace(Translation.txt_measurement_device, String.Empty);
            }
            else if (strPropertyName.Contains(Translation.txt_reference_device))
            {
                strPropertyName = strPropertyName.Replace(Translation.txt_reference_device, "REF");
            }
            else if(strPropertyName.Contains(Translation.txt_scatter_limit))
            {
                strPropertyName = strPropertyName.Replace(Translation.txt_scatter_limit, string.Empty);
            }

            uFigureProperty.Name = strFigureName + "_" + strPropertyName;
            // Reads objMeasurement, which is set whenever rows are built, because ShowAssessment
            // returns early on null.
            if (objMeasurement.FirstFigure.IsFigureCompared)
            {
                uFigureProperty.Height = 28;
            } else
            {
                uFigureProperty.Height = 24;
            }
            uFigureProperty.AssessmentImage = imgProperty;
            uFigureProperty.AlignmentMethodImage = imgAlignment;
            uFigureProperty.AssessmentName = strPropertyName;
            uFigureProperty.AssessmentAddInfo = strPropertyAddInfo;
            uFigureProperty.AssessmentValue = strPropertyValue;
            uFigureProperty.Visible = true;
            uFigureProperty.Dock = DockStyle.Top;

            objControls.Add(uFigureProperty);
        }

        /// <summary>
        /// Keeps the tab control at the origin and as large as the client area.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            tcMeasurement.Location = new Point(0, 0);
            tcMeasurement.Size = ClientRectangle.Size;
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Refreshes the newly selected page and reports its figure from the Tag. When the
        /// measurement has a ShownFigure and the selected figure is its first figure, ShownFigure
        /// is reported instead.
        /// </summary>
        private void OnSelectedIndexChanged()
        {
            // No tab is selected after the last page is removed, so nothing is reported then.
            if (tcMeasurement.SelectedTab == null) return;
            tcMeasurement.SelectedTab.Refresh();
            CFigure cf = (CFigure)tcMeasurement.SelectedTab.Tag;
            // The event is raised only when it has subscribers.
            if (SelectedFigureChanged != null)
            {
                if(cf.ParentMeasurement.ShownFigure != null && cf == cf.ParentMeasurement.FirstFigure)
                {
                    SelectedFigureChanged.Invoke(this, cf.ParentMeasurement.ShownFigure);
                } else
                {
                    SelectedFigureChanged.Invoke(this, cf);
                }
                
            }
        }

        /// <summary>
        /// Returns the text of the assessment method. The rotating-axis view modes decide first;
        /// for the unknown view mode the assessment method is used; any other view mode or method
        /// gives an empty string.
        /// </summary>
        private string GetAssessmentMethodString(CFigure objFigure)
        {
            string strAssessmentMethod = "";
            switch (objFigure.ViewMode3D)
            {
                case enmViewMode3D.RotatingAxisAbsolute:
                    strAssessmentMethod = Translation.txt_absolut;
                    break;
                case enmViewMode3D.RotatingAxisAlignSpindle:
                    strAssessmentMethod = Translation.txt_alignment_by_spindle;
                    break;
                case enmViewMode3D.RotatingAxisAlignTable:
                    strAssessmentMethod = Translation.txt_alignment_by_table;
                    break;
                case enmViewMode3D.Unknown:
                    switch (objFigure.AssessmentMethod)
                    {
                        case enmAssessmentMethod.Absolute:
                            strAssessmentMethod = Translation.txt_absolut;
                            break;
                        case enmAssessmentMethod.Endpoint:
                            strAssessmentMethod = Translation.txt_end_points;
                            break;
                        case enmAssessmentMethod.LinearRegression:
                            strAssessmentMethod = Translation.txt_linear_regression;
                            break;
                        case enmAssessmentMethod.ISO1101:
                            strAssessmentMethod = "ISO1101";
                            break;
                        default:
                            return "";
                    }
                    break;
                default:
                    return "";
            }

            // Circle-with-twist figures get the overall flatness note on a new line, but only when
            // a method text was found, since the other paths return earlier.
            if (objFigure.FigureType == enmFigureType.CircleWithTwist)
            {
                strAssessmentMethod += "\n (" + Translation.txt_overall_flatness + ")";
            }
            return strAssessmentMethod;
        }

        /// <summary>
        /// Returns the bracketed mode text for the evaluation header, or an empty string for
        /// absolute assessment and for unknown or other modes.
        /// </summary>
        private string GetAssessmentModeString(CFigure objFigure)
        {
            if (objFigure.AssessmentMethod == enmAssessmentMethod.Absolute)
                return "";

            switch (objFigure.AssessmentMode)
            {
                case enmAssessmentMode.Line:
                    return " (" + Translation.txt_line + ")";
                case enmAssessmentMode.Surface:
                    return " (" + Translation.txt_surface + ")";
                case enmAssessmentMode.Twist:
                    return " (" + Translation.txt_twist + ")";
                case enmAssessmentMode.Unknown:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Repaints through the base class and then rebuilds every page from the current
        /// measurement.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            ShowAssessment();
        }

        #endregion initialization

        private void UMeasurementAssessment_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// event raised when selected tab is changed, raise SelectedFigureChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tcMeasurement_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Forwards the tab control's selection change so the selected figure is reported.
            OnSelectedIndexChanged();
        }
    }
}
