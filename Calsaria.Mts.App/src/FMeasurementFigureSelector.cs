/*
 * Shows a picker of measurement figure templates arranged in tabs by template group and turns the
 * user's picks into new figures for the given measurement. The group tabs are built first and the
 * templates second, because each template item finds its list view through the tab page named "tp"
 * plus its group ID. When the licence Features value equals 65535u, two extra trend and comparison
 * items are added; they carry a string tag instead of a figure. On OK or double-click,
 * SelectFigures gathers the selected items from every list view, clones each template into the
 * measurement with the next figure number, and exposes the result and two flags through read-only
 * properties. Switching any tab clears every selection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Calsaria.Mts.Measurement;
using System.Data;
using System.Linq;
using System.Reflection;
using Calsaria.Mts.Database;
using Calsaria.Mts.Controls;
using Calsaria.Mts.App.Properties;
using System.Drawing;
using View = System.Windows.Forms.View;

namespace Calsaria.Mts.App
{
    public class FMeasurementFigureSelector : FormMts
    {
        /// <summary>
        /// Filled only by SelectFigures and read by callers through SelectedFigures after the
        /// dialog closes; it is never cleared, so a second call to SelectFigures appends to what is
        /// already here.
        /// </summary>
        private List<CFigure> objSelectedFigures = new List<CFigure>();
        /// <summary>
        /// The measurement that CFigure.Create builds templates against and that clones are
        /// attached to; its current figure count seeds the numbering of new figures.
        /// </summary>
        private CMeasurement objMeasurement = null;
        /// <summary>
        /// Each of these two strings is both a translation resource key and the Tag of a special
        /// list item; SelectFigures recognises those items by comparing Tag.ToString() with it, so
        /// one value drives the caption lookup and the detection.
        /// </summary>
        private string strFigureTrend = "txt_figure_trend";
        private string strFigureComparison = "txt_figure_comparison";
        /// <summary>
        /// Set to true by SelectFigures when the matching special item is selected; nothing sets
        /// these flags back to false.
        /// </summary>
        private bool blnFigureTrendSelected = false;
        private bool blnFigureComparisonSelected = false;

        public List<CFigure> SelectedFigures { get { return objSelectedFigures; } }
        public bool FigureTrendSelected { get { return blnFigureTrendSelected; } }
        public bool FigureComparisonSelected { get { return blnFigureComparisonSelected; } }

        private System.Windows.Forms.TabControl tcFigures;
        private System.Windows.Forms.ImageList imgLstFigures;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ImageList imgLstFigureGroups;
        private System.Windows.Forms.Button cmdHelp;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The measurement must be stored before InitializeForm runs, because template loading
        /// passes it to CFigure.Create; InitializeComponent must come first, because it creates the
        /// controls and image lists that the later steps fill.
        /// </summary>
        public FMeasurementFigureSelector(CMeasurement objMeasurement)
        {
            this.objMeasurement = objMeasurement;
            InitializeComponent();
            InitializeForm();
        }

        private void InitializeForm()
        {
            this.Text = Translation.txt_figure_selector;
            // Sizes are set before any tab or item exists, because CreateTabPage rescales each
            // group image to the group image list's size at the moment it is added.
            SetScreenResolutionSettings();
            // Group tabs must exist before templates load, since each template item is placed by
            // looking up its group's tab page and list view.
            CreateFigureGroups();
            LoadMeasurementFigureTemplates();
        }

        private void SetScreenResolutionSettings()
        {
            // The tab item size always matches the group image size, and at the two named
            // resolutions it is half the figure image size: XGA gives 160x80 figures and 80x40
            // tabs, the 1280-wide modes give 220x110 and 110x55. Any other resolution keeps the
            // window state and uses 256x128 and 100x50.
            switch (enmScreenResolutionsExtension.GetResolution(enmScreenResolutions.Screen_unknown))
            {
                case enmScreenResolutions.Screen_1024_768_XGA:
                    this.WindowState = FormWindowState.Maximized;
                    imgLstFigures.ImageSize = new Size(160, 80);
                    tcFigures.ItemSize = new Size(80, 40);
                    imgLstFigureGroups.ImageSize = new Size(80, 40);
                    break;
                case enmScreenResolutions.Screen_1280_1024_XGA:
                case enmScreenResolutions.Screen_1280_960_XGA:
                    this.WindowState = FormWindowState.Maximized;
                    imgLstFigures.ImageSize = new Size(220, 110);
                    tcFigures.ItemSize = new Size(110, 55);
                    imgLstFigureGroups.ImageSize = new Size(110, 55);
                    break;
                default:
                    imgLstFigures.ImageSize = new Size(256, 128);
                    tcFigures.ItemSize = new Size(100, 50);
                    imgLstFigureGroups.ImageSize = new Size(100, 50);
                    break;
            }
        }

        /// <summary>
        /// Adds one list item per licensed, parentless template row that has a layout image, and
        /// then the two special items, into the list views created by CreateFigureGroups.
        /// </summary>
        private void LoadMeasurementFigureTemplates()
        {
            CDatabase objDB = new CDatabase();
            objDB.OpenConnection();
            try
            {
                this.SuspendLayout();
                // Licensed feature values become a comma list, for example features 3 and 7 give
                // "3,7"; when the list is empty, -1 is put in its place so the IN clause is never
                // empty.
                string strLicencedFeatures = string.Join(",", Program.lic.LicencedFeatures.Cast<int>());

                // all delivered measurement figure templates
                string strSQL = "SELECT measurement_figures.* ";
                strSQL += "FROM measurement_figures ";
                strSQL += "INNER JOIN figure_template_groups ON figure_template_groups.id = measurement_figures.id_figure_template_group ";
                // Template rows are the ones tied to no measurement and no parent figure; both the
                // figure and its group must carry a licensed version_key.
                strSQL += "WHERE id_measurement IS NULL AND id_parent_figure IS NULL ";
                strSQL += "AND figure_template_groups.version_key IN (" + (strLicencedFeatures.Length == 0 ? "-1" : strLicencedFeatures) + ") ";
                strSQL += "AND measurement_figures.version_key IN (" + (strLicencedFeatures.Length == 0 ? "-1" : strLicencedFeatures) + ") ";
                // Items are appended in query order, so this ordering is the order in which they
                // appear inside each tab.
                strSQL += "ORDER BY id_figure_template_group, sort_order";

                DataTable objFigureTemplates = objDB.GetDatabaseData(strSQL, "calsaria_delivered_templates");
                foreach (DataRow objFigureTemplateRow in objFigureTemplates.Rows)
                {
                    // Each row has its own try block, so a row that fails to convert or to find
                    // its tab is traced and skipped while the remaining rows still load.
                    try
                    {
                        enmFigureType enmFigureType = (enmFigureType)Convert.ToInt16(objFigureTemplateRow["figure_type"]);

                        // Rows of type kMeasureObject never become items.
                        if (enmFigureType == enmFigureType.kMeasureObject) continue;

                        enmReferenceLinePosition enmReferenceLinePosition = (enmReferenceLinePosition)Convert.ToInt16(objFigureTemplateRow["reference_line_position"]);
                        CFigure objFigureTemplate = CFigure.Create(enmFigureType, objMeasurement, objFigureTemplateRow, objDB.Connection, enmReferenceLinePosition);
                        // The template keeps its database name here; clones made in SelectFigures
                        // are renamed by GetFigureName instead.
                        objFigureTemplate.FigureTemplateName = objFigureTemplate.FigureName;
                        // The key is "img_" plus the template ID, for example "img_42"; it names
                        // the image in imgLstFigures and is the item's ImageKey, which lv_DrawItem
                        // uses to fetch the picture.
                        string strImgKey = "img_" + objFigureTemplate.ID.ToString();
                        // A template without a layout image gets no item at all.
                        if (objFigureTemplate.LayoutImage != null)
                        {
                            imgLstFigures.Images.Add(strImgKey, objFigureTemplate.LayoutImage);

                            string strFigureTemplateGroup = "tp" + objFigureTemplate.FigureTemplateGroupID;
                            // FindTabPage returns null when the group got no tab, for example a
                            // group with no layout image; the next line then throws, the per-row
                            // catch traces it, and the template is left out.
                            TabPage tp = FindTabPage(tcFigures, strFigureTemplateGroup);
                            // The list view name follows CreateTabPage's scheme, "lv" plus the
                            // page key, so group 7 gives "lvtp7".
                            ListView lv = (ListView)tp.Controls["lv" + strFigureTemplateGroup];
                            // The caption is empty unless figure names are enabled in the
                            // appearance settings.
                            ListViewItem lvi = new ListViewItem(Config.Appearance.ShowFigureNamesInFigureSelector ? objFigureTemplate.FigureName : "", strImgKey);
                            lvi.Font = new Font(this.Font.FontFamily, 10, FontStyle.Bold);
                            lvi.ForeColor = Color.DarkBlue;
                            // The template CFigure rides in the Tag; SelectFigures clones it from
                            // there.
                            lvi.Tag = objFigureTemplate;
                            lv.Items.Add(lvi);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorEventArguments eea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                        CTrace.TraceException(this, eea);
                    }
                }

                // Added only when Features equals 65535u, the same test under which
                // CreateFigureGroups creates the "tp11" page this item is placed in.
                if (Program.lic.Features == 65535u)
                {
                    string strKey = "img_200";
                    imgLstFigures.Images.Add(strKey, Resources.FG_11_1___Trend_2022_09_29_Ohne_Nummer_DPI150);

                    string strFigureTemplateGroup = "tp11";
                    TabPage tp = FindTabPage(tcFigures, strFigureTemplateGroup);
                    ListView lv = (ListView)tp.Controls["lv" + strFigureTemplateGroup];
                    // The translation is looked up by key, and the key itself is used as the
                    // caption when the resource is missing.
                    string strCaption = Translation.ResourceManager.GetString(strFigureTrend) == null ? strFigureTrend : Translation.ResourceManager.GetString(strFigureTrend);
                    ListViewItem lvi = new ListViewItem(Config.Appearance.ShowFigureNamesInFigureSelector ? strCaption : "", strKey);
                    lvi.Font = new Font(this.Font.FontFamily, 10, FontStyle.Bold);
                    lvi.ForeColor = Color.DarkBlue;
                    // The Tag here is the key string, not a CFigure, so SelectFigures has to test
                    // for it before casting the Tag.
                    lvi.Tag = strFigureTrend;
                    lv.Items.Add(lvi);
                }

                if (Program.lic.Features == 65535u)
                {
                    string strKey = "img_201";
                    imgLstFigures.Images.Add(strKey, Resources.FG_12_1___2_2_Führungsbahnen_horizontal_vertikal_ohne_Nummer_2022_09_29_DPI150);

                    string strFigureTemplateGroup = "tp12";
                    TabPage tp = FindTabPage(tcFigures, strFigureTemplateGroup);
                    ListView lv = (ListView)tp.Controls["lv" + strFigureTemplateGroup];
                    string strCaption = Translation.ResourceManager.GetString(strFigureComparison) == null ? strFigureComparison : Translation.ResourceManager.GetString(strFigureComparison);
                    ListViewItem lvi = new ListViewItem(Config.Appearance.ShowFigureNamesInFigureSelector ? strCaption : "", strKey);
                    lvi.Font = new Font(this.Font.FontFamily, 10, FontStyle.Bold);
                    lvi.ForeColor = Color.DarkBlue;
                    lvi.Tag = strFigureComparison;
                    lv.Items.Add(lvi);
                }

                // The table can be disposed here because each item keeps its own CFigure in its
                // Tag.
                objFigureTemplates.Dispose(); objFigureTemplates = null;
                this.ResumeLayout();
            }
            catch (Exception ex)
            {
                // Failures outside the per-row block, such as the query itself, are traced here;
                // the finally block closes and disposes the database object in every case.
                ErrorEventArguments eea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
            }
            finally
            {
                objDB.CloseConnection();
                objDB.Dispose(); objDB = null;
            }
        }

        /// <summary>
        /// Builds one tab page per licensed group that some figure row refers to and that has a
        /// layout image, nesting child groups inside their parent's page, then adds the two special
        /// pages.
        /// </summary>
        private void CreateFigureGroups()
        {
            this.SuspendLayout();

            CDatabase objDB = new CDatabase();
            // When the connection cannot open, no tab is created and the method returns with
            // layout resumed; template loading then finds no pages.
            if (!objDB.OpenConnection())
            {
                CTrace.TraceWarning("Failed to open database");
                this.ResumeLayout();
                return;
            }

            string strLicencedFeatures = string.Join(",", Program.lic.LicencedFeatures.Cast<int>());
            string strSQL = "SELECT figure_template_groups.id, id_parent_group, name, group_layout_image, version_key ";
            strSQL += "FROM figure_template_groups ";
            // Only groups referenced by at least one figure row are listed.
            strSQL += "WHERE id IN (SELECT DISTINCT id_figure_template_group FROM measurement_figures WHERE id_figure_template_group IS NOT NULL) ";
            strSQL += "AND version_key IN (" + (strLicencedFeatures.Length == 0 ? "-1" : strLicencedFeatures) + ")";

            DataTable objGroupTable = objDB.GetDatabaseData(strSQL, "figure_template_groups");
            // Parentless rows sort with key 0 and child rows with key 1; LINQ's OrderBy is stable,
            // so the database order is kept inside each half, and a child whose parent is itself a
            // child is ordered only by that database order.
            foreach (DataRow objRow in objGroupTable.Rows.Cast<DataRow>().OrderBy(r => r["id_parent_group"] == DBNull.Value ? 0 : 1))
            {
                short shtID = Convert.ToInt16(objRow["id"]);
                short? shtIDParentGroup = objRow["id_parent_group"] != DBNull.Value ? (short?)Convert.ToInt16(objRow["id_parent_group"]) : null;
                string strTitle = Convert.ToString(objRow["name"]);
                // A null or missing image makes the whole row skip tab creation, so that group and
                // its templates do not appear.
                Image imgLayout = objRow["group_layout_image"] == DBNull.Value ? null : objDB.ByteArrayToImage((byte[])objRow["group_layout_image"]);
                if (imgLayout != null)
                {
                    // A title written as "[%key%]" has the markers stripped and the rest looked up
                    // as a translation key, for example "[%txt_x%]" becomes "txt_x" and then its
                    // translation, or stays "txt_x" when none exists.
                    if (strTitle.Contains("[%") && strTitle.Contains("%]"))
                    {
                        strTitle = strTitle.Replace("[%", "").Replace("%]", "");
                        strTitle = Translation.ResourceManager.GetString(strTitle) == null ? strTitle : Translation.ResourceManager.GetString(strTitle);
                    }

                    // A child group's tab page goes into a nested tab control inside its parent's
                    // page, so the parent row must already have been processed; rows without a parent
                    // come first, and a child whose parent has no page goes on the top level.
                    TabControl tcParent = shtIDParentGroup == null || FindTabPage(this.tcFigures, "tp" + shtIDParentGroup.ToString()) == null ? this.tcFigures : FindTabControl(this.tcFigures, (short)shtIDParentGroup);
                    string strTabPageKey = "tp" + shtID.ToString();
                    // FindTabPage searches nested controls too, so a group ID met a second time
                    // reuses the page created for it the first time.
                    TabPage tpFg = FindTabPage(tcParent, strTabPageKey);
                    if (tpFg == null) tpFg = CreateTabPage(tcParent, strTabPageKey, strTitle, imgLayout);
                }
            }

            // The two special pages are created after all database groups, so they appear last on
            // the top-level tab control.
            if (Program.lic.Features == 65535u)
            {
                string strFigureCaption = Translation.ResourceManager.GetString(strFigureTrend) == null ? strFigureTrend : Translation.ResourceManager.GetString(strFigureTrend);
                CreateTabPage(this.tcFigures, "tp11", strFigureCaption, Resources.FG_11_1___Trend_2022_09_29_DPI150);
            }

            if (Program.lic.Features == 65535u)
            {
                string strFigureCaption = Translation.ResourceManager.GetString(strFigureComparison) == null ? strFigureComparison : Translation.ResourceManager.GetString(strFigureComparison);
                CreateTabPage(this.tcFigures, "tp12", strFigureCaption, Resources.FG_12_1___2_2_Führungsbahnen_horizontal_vertikal_2022_09_29_DPI150);
            }

            objGroupTable.Dispose(); objGroupTable = null;
            objDB.CloseConnection();
            objDB.Dispose(); objDB = null;
            this.ResumeLayout();
        }

        /// <summary>
        /// Returns the nested tab control named "tc" plus the parent ID inside the parent's page,
        /// creating it the first time a child group needs it; the caller has already checked that
        /// the parent page exists.
        /// </summary>
        private TabControl FindTabControl(TabControl tcParent, short shtParentID)
        {
            string key = "tp" + shtParentID.ToString();
            TabPage tpParent = FindTabPage(tcParent, key);
            string ctrKey = "tc" + shtParentID.ToString();
            Control[] ctrFound = tpParent.Controls.Find(ctrKey, true);
            if (ctrFound.Length > 0) return (TabControl)ctrFound[0];
            else
            {
                // Clearing the page removes the list view CreateTabPage put there, so once a group
                // has child groups its page shows only the nested tabs and its own templates have
                // no list view to land in.
                tpParent.Controls.Clear();
                TabControl tc1 = new TabControl();
                tc1.Size = tpParent.Size;
                tc1.Visible = true;
                tc1.Name = "tc" + shtParentID.ToString();
                tc1.BackColor = System.Drawing.Color.Red;
                tc1.Dock = DockStyle.Fill;
                tc1.Location = new System.Drawing.Point(0, 0);
                tc1.TabPages.Clear();
                // The nested control shares the top-level handler, so switching a sub-tab also
                // clears selections in every list view.
                tc1.SelectedIndexChanged += new System.EventHandler(this.tcFigures_SelectedIndexChanged);
                tpParent.Controls.Add(tc1);
                return tc1;
            }
        }

        /// <summary>
        /// Controls.Find with true searches all descendants, so pages inside nested tab controls
        /// are found; the first match is returned and cast to TabPage, or null when nothing
        /// matches.
        /// </summary>
        private System.Windows.Forms.TabPage FindTabPage(System.Windows.Forms.TabControl ctlParent, string strControlName)
        {
            Control[] ctrFound = ctlParent.Controls.Find(strControlName, true);
            if (ctrFound.Length == 0) return null;
            else return (TabPage)ctrFound[0];
        }

        private TabPage CreateTabPage(TabControl tc, string strTabPageKey, string strText, Image img)
        {
            TabPage tp = null;
            if (img != null)
            {
                // Images not already at the list's size are redrawn into a new bitmap of that
                // size, for example a 120x60 image becomes 80x40 at XGA.
                if (img.Size != this.imgLstFigureGroups.ImageSize)
                {
                    img = new Bitmap(img, imgLstFigureGroups.ImageSize);
                }
                imgLstFigureGroups.Images.Add(strTabPageKey, img);
            }
            // The page text stays empty, so the tab shows only the image stored under the same key
            // as the page.
            tc.TabPages.Add(strTabPageKey, "");
            tp = tc.TabPages[strTabPageKey];
            tp.UseVisualStyleBackColor = false;
            tp.Padding = new Padding(3);
            tp.Margin = new Padding(3);
            tp.ImageKey = strTabPageKey;

            // Every list view shares imgLstFigures, which is why template image keys must be
            // unique across all groups.
            ListView lv = new ListView();
            lv.LargeImageList = imgLstFigures;
            lv.View = View.LargeIcon;
            lv.Name = "lv" + strTabPageKey;
            lv.Margin = new Padding(3);
            lv.Dock = DockStyle.Fill;
            // With OwnerDraw on, items are painted only by lv_DrawItem, which draws the image and
            // no caption text.
            lv.OwnerDraw = true;
            lv.DoubleClick += new EventHandler(lv_DoubleClick);
            lv.DrawItem += new DrawListViewItemEventHandler(lv_DrawItem);
            tp.Controls.Add(lv);

            return tp;
        }

        /// <summary>
        /// Centres the item's image unscaled inside the item bounds: a 300-pixel-wide bound and a
        /// 256-pixel image give an x offset of (300 - 256) / 2 = 22. Selected items get a Gainsboro
        /// background first, and the focus rectangle is drawn last so it stays on top.
        /// </summary>
        void lv_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            Image img = e.Item.ImageList.Images[e.Item.ImageKey];
            if (e.Item.Selected) e.Graphics.FillRectangle(Brushes.Gainsboro, e.Item.Bounds);
            e.Graphics.DrawImageUnscaled(img, new System.Drawing.Point(e.Item.Bounds.X + (e.Item.Bounds.Width - img.Width) / 2, e.Item.Bounds.Y + (e.Item.Bounds.Height - img.Height) / 2));
            e.DrawFocusRectangle();
        }

        public override void Translate()
        {
            cmdHelp.Text = Translation.txt_help;
            cmdCancel.Text = Translation.txt_cancel;
            cmdOK.Text = Translation.txt_ok;
        }

        /// <summary>
        /// Returns false, after a warning, when nothing is selected, so the OK handler keeps the
        /// dialog open; otherwise records the special flags, appends clones of the selected
        /// templates and sets DialogResult to OK.
        /// </summary>
        private bool SelectFigures()
        {
            List<ListViewItem> liSelectedItems = new List<ListViewItem>();
            // List views are gathered from every nesting level under the top tab control, so
            // selections on nested pages count too.
            List<Control> ctlListViews = CMts.GetAllControlsOfType(this.tcFigures, typeof(ListView)).ToList();
            foreach (Control ctlListView in ctlListViews)
            {
                ListView lv = (ListView)ctlListView;
                foreach (ListViewItem lvi in lv.SelectedItems) liSelectedItems.Add(lvi);
            }

            if (liSelectedItems.Count == 0)
            {
                MessageBox.Show(this, Translation.msg_no_figure_selected, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // New figures are numbered on from the measurement's current count: with 4 existing
            // figures, two picked templates become figures 5 and 6.
            short shtFigCount = (short)objMeasurement.Figures.Count;
            foreach (ListViewItem lvi in liSelectedItems)
            {
                // The special items are recognised by string comparison before anything is cast,
                // because their Tag is a string rather than a CFigure.
                if (lvi.Tag.ToString() == strFigureTrend)
                {
                    this.blnFigureTrendSelected = true;
                }
                else if (lvi.Tag.ToString() == strFigureComparison)
                {
                    this.blnFigureComparisonSelected = true;
                }
                else
                {
                    CFigure objFigureTemplate = (CFigure)lvi.Tag;
                    // The clone is created for this measurement and given its own copy of the
                    // layout image, so it does not share the template's Image object.
                    CFigure objFigure = objFigureTemplate.Clone(objMeasurement);
                    objFigure.LayoutImage = (Image)objFigureTemplate.LayoutImage.Clone();
                    objFigure.CreateFigure();
                    shtFigCount++;
                    objFigure.FigureNumber = shtFigCount;
                    objFigure.FigureName = GetFigureName(objFigure);
                    objSelectedFigures.Add(objFigure);
                }
            }
            if (this.objSelectedFigures.Count > 0) this.DialogResult = DialogResult.OK; else this.DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>
        /// Walks every page recursively, descending into nested tab controls and clearing
        /// selections in list views; the exact type checks skip any subclass of either control.
        /// </summary>
        private void UnSelectFigures(TabControl tc)
        {
            foreach (TabPage tp in tc.TabPages)
            {
                foreach (Control ctl in tp.Controls)
                {
                    if (ctl.GetType() == typeof(TabControl)) UnSelectFigures((TabControl)ctl);
                    if (ctl.GetType() == typeof(ListView)) ((ListView)ctl).SelectedItems.Clear();
                }
            }
        }

        /// <summary>
        /// The figure type picks a first name; when the base figure matches one of the second
        /// switch's cases, that name replaces it. A kLevelling figure with bfSpindleToWorkPlate
        /// first gets txt_spindle and then ends up with txt_spindle_to_work_plate. If neither
        /// switch matches, the name is empty.
        /// </summary>
        private string GetFigureName(CFigure fig)
        {
            string strFigureName = "";
            switch (fig.FigureType)
            {
                case enmFigureType.kLine: strFigureName = Translation.txt_line; break;
                case enmFigureType.kLineWithTwist: strFigureName = Translation.txt_line_with_twist; break;
                case enmFigureType.kLineWithTwist2D: strFigureName = Translation.txt_line_with_twist + "2d"; break;
                case enmFigureType.kCircle: strFigureName = Translation.txt_circle; break;
                case enmFigureType.kCircleWithTwist: strFigureName = Translation.txt_circle_with_twist; break;
                case enmFigureType.kRotaryPlateGraph: strFigureName = Translation.txt_circle_with_twist; break;
                case enmFigureType.kCalsariaGrid: strFigureName = Translation.txt_calsaria_grid; break;
                case enmFigureType.kUJack: strFigureName = Translation.txt_u_jack; break;
                case enmFigureType.kGuideWay: strFigureName = Translation.txt_guide_way; break;
                case enmFigureType.kSquareness: strFigureName = Translation.txt_squareness; break;
                case enmFigureType.kNormalAngle: strFigureName = Translation.txt_angle_normal; break;
                case enmFigureType.kNormalAngleWithTiwst: strFigureName = Translation.txt_angle_normal_with_twist; break;
                case enmFigureType.kPitchAndRoll: strFigureName = Translation.txt_pitch_and_roll; break;
                case enmFigureType.kLevelling:
                    strFigureName = fig.BaseFigure == enmBaseFigures.bfSpindleToWorkPlate ? Translation.txt_spindle : Translation.txt_rotary_plate;
                    break;
                case enmFigureType.kWorkPlateGraph: strFigureName = Translation.txt_work_plate; break;
                case enmFigureType.kRotaryPlateTest: strFigureName = Translation.txt_rotary_plate; break;
                case enmFigureType.kWobble: strFigureName = Translation.txt_wobble; break;
                case enmFigureType.kComplexFigure: strFigureName = Translation.txt_complex_figure; break;
                case enmFigureType.kMeasuringBeam: strFigureName = Translation.txt_measuring_beam; break;
                case enmFigureType.kMeasuringBeamWithTiwst: strFigureName = Translation.txt_measuring_beam; break;
            }
            switch (fig.BaseFigure)
            {
                case enmBaseFigures.bfTwoParallelLines: strFigureName = Translation.txt_two_parallel_lines; break;
                case enmBaseFigures.bfThreeParallelLines: strFigureName = Translation.txt_three_parallel_lines; break;
                case enmBaseFigures.bfFourParallelLines: strFigureName = Translation.txt_four_parallel_lines; break;
                case enmBaseFigures.bfTwoParallelLinesWithTwist: strFigureName = Translation.txt_two_parallel_lines_with_twist; break;
                case enmBaseFigures.bfThreeParallelLinesWithTwist: strFigureName = Translation.txt_three_parallel_lines_with_twist; break;
                case enmBaseFigures.bfFourParallelLinesWithTwist: strFigureName = Translation.txt_four_parallel_lines_with_twist; break;
                case enmBaseFigures.bfTwoParallelLinesWithTwist2D: strFigureName = Translation.txt_two_parallel_lines_with_twist_2d; break;
                case enmBaseFigures.bfThreeParallelLinesWithTwist2D: strFigureName = Translation.txt_three_parallel_lines_with_twist_2d; break;
                case enmBaseFigures.bfFourParallelLinesWithTwist2D: strFigureName = Translation.txt_four_parallel_lines_with_twist_2d; break;
                case enmBaseFigures.bfTwoParallelVerticalLinesOpposedCentralLine: strFigureName = Translation.txt_vertical_parallels_opposite; break;
                case enmBaseFigures.bfTwoParallelVerticalLinesAlignedCentralLine: strFigureName = Translation.txt_vertical_parallels_side_by_side; break;
                case enmBaseFigures.bfHorizontalGuideWay: strFigureName = Translation.txt_guideway_horizontal; break;
                case enmBaseFigures.bfVerticalGuideWay: strFigureName = Translation.txt_guideway_vertical; break;
                case enmBaseFigures.bfTwoVerticalGuideWays: strFigureName = Translation.txt_two_guideways_vertical; break;
                case enmBaseFigures.bfSpindleToRotaryPlate: strFigureName = Translation.txt_spindle_to_rotary_plate; break;
                case enmBaseFigures.bfSpindleToWorkPlate: strFigureName = Translation.txt_spindle_to_work_plate; break;
                case enmBaseFigures.bfTwoGrids: strFigureName = Translation.txt_two_grids; break;
                case enmBaseFigures.bfThreeGrids: strFigureName = Translation.txt_three_grids; break;
                case enmBaseFigures.bfFourGrids: strFigureName = Translation.txt_four_grids; break;
                case enmBaseFigures.bfFiveGrids: strFigureName = Translation.txt_five_grids; break;
                case enmBaseFigures.bfSixGrids: strFigureName = Translation.txt_six_grids; break;
                case enmBaseFigures.bfConcentricCircles: strFigureName = Translation.txt_concentric_circles; break;
                case enmBaseFigures.bfOppositeHorizontalGuideWays: strFigureName = Translation.txt_guideway_vertical_opposite; break;
                case enmBaseFigures.bfSymetricalHorizontalGuideWays: strFigureName = Translation.txt_guideway_vertical_one_above_the_other; break;
            }
            return strFigureName;
        }

        private void FMeasurementFigureSelector_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the help file that InitializeComponent assigns to the help provider.
        /// </summary>
        private void cmdHelp_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, this.helpProvider.HelpNamespace);
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The dialog closes only when SelectFigures accepts the selection.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            if (this.SelectFigures()) this.Close();
        }

        private void lvwSimpleFigures_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void lvwSimpleFigures_ItemActivate(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clearing on every tab switch keeps picks limited to the page currently shown.
        /// </summary>
        private void tcFigures_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UnSelectFigures(this.tcFigures);
        }

        /// <summary>
        /// A double-click selects and closes in one step, using whatever items are selected at that
        /// moment.
        /// </summary>
        private void lv_DoubleClick(object sender, System.EventArgs e)
        {
            this.SelectFigures();
            this.Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the image lists created on the components container, then lets the base
            // form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementFigureSelector));
            this.tcFigures = new System.Windows.Forms.TabControl();
            this.imgLstFigureGroups = new System.Windows.Forms.ImageList(this.components);
            this.imgLstFigures = new System.Windows.Forms.ImageList(this.components);
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // tcFigures
            // 
            this.tcFigures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcFigures.HotTrack = true;
            this.tcFigures.ImageList = this.imgLstFigureGroups;
            this.tcFigures.ItemSize = new System.Drawing.Size(120, 60);
            this.tcFigures.Location = new System.Drawing.Point(16, 15);
            this.tcFigures.Margin = new System.Windows.Forms.Padding(2);
            this.tcFigures.Multiline = true;
            this.tcFigures.Name = "tcFigures";
            this.tcFigures.SelectedIndex = 0;
            this.tcFigures.Size = new System.Drawing.Size(1392, 784);
            this.tcFigures.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tcFigures.TabIndex = 0;
            this.tcFigures.SelectedIndexChanged += new System.EventHandler(this.tcFigures_SelectedIndexChanged);
            // 
            // imgLstFigureGroups
            // 
            this.imgLstFigureGroups.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imgLstFigureGroups.ImageSize = new System.Drawing.Size(120, 60);
            this.imgLstFigureGroups.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imgLstFigures
            // 
            this.imgLstFigures.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imgLstFigures.ImageSize = new System.Drawing.Size(256, 128);
            this.imgLstFigures.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Image = global::Calsaria.Mts.App.Properties.Resources.img_ok_24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(1204, 806);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(204, 48);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Image = global::Calsaria.Mts.App.Properties.Resources.img_close_24;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(992, 806);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(204, 48);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdHelp.Image = global::Calsaria.Mts.App.Properties.Resources.img_help_24;
            this.cmdHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdHelp.Location = new System.Drawing.Point(780, 806);
            this.cmdHelp.Margin = new System.Windows.Forms.Padding(4);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(204, 48);
            this.cmdHelp.TabIndex = 3;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // FMeasurementFigureSelector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1424, 862);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.tcFigures);
            this.helpProvider.SetHelpKeyword(this, "43");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "FMeasurementFigureSelector";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Figure Selector";
            this.Load += new System.EventHandler(this.FMeasurementFigureSelector_Load);
            this.Controls.SetChildIndex(this.tcFigures, 0);
            this.Controls.SetChildIndex(this.cmdOK, 0);
            this.Controls.SetChildIndex(this.cmdCancel, 0);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
