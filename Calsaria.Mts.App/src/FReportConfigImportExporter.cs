/*
 * Lists report configurations in a checkable dialog and either writes the checked ones to an XML
 * file or reads them from one and saves them as new configurations. On load the mode decides the
 * source: an import asks for a file and parses it with ReadReportConfigs, while an export takes
 * the configurations already stored. The list box items are added in the same order as
 * lstReportConfigs, and the OK handler relies on that order to map checked indices back to
 * configurations before it calls ExportReportConfigs or ImportReportConfigs. The static methods
 * need no dialog instance and work on whatever configurations they are given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Exports the checked report configurations, with their sections and elements, to an XML
    /// file, or imports the configurations of such a file. An imported configuration is never
    /// built in nor read-only, and gets " (2)", " (3)", ... added when its name is taken.
    /// </summary>
    public class FReportConfigImportExporter : FormMts
    {
        /// <summary>
        /// Element that wraps the configurations; ReadReportConfigs searches for it at any depth,
        /// so the program root above it does not matter when reading.
        /// </summary>
        private const string C_ROOT = "report_configs";

        private enmImportExport enmMode;
        /// <summary>
        /// Filled once in the Load handler; entry i here matches item i of lstConfigs.
        /// </summary>
        private List<CReportConfig> lstReportConfigs = new List<CReportConfig>();
        private CheckedListBox lstConfigs;
        private CheckBox chkSelectAll;
        private Button cmdOK;
        private Button cmdCancel;
        /// <summary>
        /// Set only in import mode, after the user has picked a file.
        /// </summary>
        private string strImportFile = null;

        public FReportConfigImportExporter(enmImportExport mode)
        {
            enmMode = mode;
            lstConfigs = new CheckedListBox { Location = new Point(10, 10), Size = new Size(360, 220), CheckOnClick = true };
            chkSelectAll = new CheckBox { Location = new Point(10, 238), AutoSize = true };
            cmdOK = new Button { Location = new Point(130, 264), Size = new Size(120, 26) };
            cmdCancel = new Button { Location = new Point(256, 264), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lstConfigs, chkSelectAll, cmdOK, cmdCancel });
            // Checking or unchecking this box sets every listed item to the same state, replacing
            // any single choices made before.
            chkSelectAll.CheckedChanged += (s, e) => { for (int i = 0; i < lstConfigs.Items.Count; i++) lstConfigs.SetItemChecked(i, chkSelectAll.Checked); };
            cmdOK.Click += cmdOK_Click;
            Load += FReportConfigImportExporter_Load;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 300);
        }

        public override void Translate()
        {
            Text = enmMode == enmImportExport.Import ? Translation.txt_import : Translation.txt_export;
            chkSelectAll.Text = Translation.txt_select_all;
            // The OK button gets the same translated text as the title, so its label follows the
            // mode.
            cmdOK.Text = Text;
            cmdCancel.Text = Translation.txt_cancel;
        }

        #region import and export

        /// <summary>Writes the configurations, each loaded with its sections, to strFileName.</summary>
        public static void ExportReportConfigs(IEnumerable<CReportConfig> reportConfigs, string strFileName)
        {
            XmlWriterSettings xws = new XmlWriterSettings { Indent = true, Encoding = Encoding.UTF8 };
            using (XmlWriter xw = XmlWriter.Create(strFileName, xws))
            {
                // Same layout as the report designer's export: the program root, then the configs.
                xw.WriteStartDocument(true);
                xw.WriteStartElement("calsariaSPEC");
                // The current local time with its offset, written as an XML date-time string.
                xw.WriteAttributeString("creation_date", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                xw.WriteAttributeString("program_version", Application.ProductVersion);
                xw.WriteStartElement(C_ROOT);
                foreach (CReportConfig rc in reportConfigs)
                {
                    // A configuration with an ID is read again from that ID before writing; one
                    // without an ID is written as it stands.
                    CReportConfig rcFull = rc.ID != null ? new CReportConfig(rc.ID.Value, true) : rc;
                    rcFull.WriteXml(xw);
                }
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }
        }

        /// <summary>
        /// Reads the configurations of an export file (of this dialog or of the report designer),
        /// without saving them.
        /// </summary>
        public static List<CReportConfig> ReadReportConfigs(string strFileName)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(strFileName);
            List<CReportConfig> lst = new List<CReportConfig>();
            // The pattern matches report_config elements directly under any report_configs
            // element; a file without them yields an empty list rather than an error, while
            // malformed XML makes Load throw.
            foreach (XmlNode xn in xd.SelectNodes("//" + C_ROOT + "/report_config"))
                lst.Add(new CReportConfig(xn));
            return lst;
        }

        /// <summary>
        /// Saves the configurations as new ones in the database and returns how many were saved.
        /// </summary>
        public static int ImportReportConfigs(IEnumerable<CReportConfig> reportConfigs)
        {
            int intImported = 0;
            foreach (CReportConfig rc in reportConfigs)
            {
                // IDs are reset and both flags cleared before the name check and the save.
                rc.ResetIDs();
                rc.IsBuiltIn = false;
                rc.IsReadOnly = false;
                string strName = rc.Name;
                // Each suffix is built from the original name, never from the previous attempt: if
                // "Weekly" and "Weekly (2)" exist, the loop tries "Weekly (2)", then "Weekly (3)",
                // and stops at the first name that is free.
                for (int i = 2; rc.NameExists(); i++)
                    rc.Name = strName + " (" + i.ToString() + ")";
                // A configuration whose save returns false is skipped without error and not
                // counted.
                if (rc.Save())
                    intImported++;
            }
            return intImported;
        }

        #endregion

        private void FReportConfigImportExporter_Load(object sender, EventArgs e)
        {
            if (enmMode == enmImportExport.Import)
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "xml|*.xml" })
                {
                    // Setting DialogResult while loading closes the dialog before it is shown, so
                    // cancelling the file choice ends the import.
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }
                    strImportFile = dlg.FileName;
                }
                try
                {
                    lstReportConfigs = ReadReportConfigs(strImportFile);
                }
                catch (Exception ex)
                {
                    // A file that cannot be read or parsed is logged, reported as an invalid
                    // format, and the dialog closes.
                    CTrace.TraceException(this, new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex));
                    MessageBox.Show(this, Translation.txt_invalid_file_format, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else
                lstReportConfigs = CReportConfig.GetReportConfigs();

            // Imported configurations start checked, stored ones unchecked.
            foreach (CReportConfig rc in lstReportConfigs)
                lstConfigs.Items.Add(rc.Name, enmMode == enmImportExport.Import);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Checked indices map to lstReportConfigs by position, which holds because the items
            // were added in list order.
            List<CReportConfig> lstChecked = lstConfigs.CheckedIndices.Cast<int>().Select(i => lstReportConfigs[i]).ToList();
            // With nothing checked the click does nothing and the dialog stays open.
            if (lstChecked.Count == 0)
                return;
            try
            {
                if (enmMode == enmImportExport.Export)
                {
                    using (SaveFileDialog dlg = new SaveFileDialog { Filter = "xml|*.xml", FileName = "report_configs.xml" })
                    {
                        // Cancelling the save dialog leaves this dialog open for another try.
                        if (dlg.ShowDialog(this) != DialogResult.OK)
                            return;
                        ExportReportConfigs(lstChecked, dlg.FileName);
                    }
                    MessageBox.Show(this, Translation.txt_data_export_completed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The count of saved configurations is not used; the completion message
                    // appears even when some saves returned false.
                    ImportReportConfigs(lstChecked);
                    MessageBox.Show(this, Translation.txt_data_import_completed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Reached only after a finished export or import; any exception skips it, so the
                // error is shown and the dialog stays open.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, cea);
                CException.ShowException(cea);
            }
        }
    }
}
