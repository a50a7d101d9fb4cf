/*
 * A dialog for picking one predefined report value from a list that can be filtered. The
 * constructor turns every offered enum name into a pair keyed by its localized description and
 * binds the pairs to the list box. Typing in the filter rebinds the list box to the matching
 * pairs, or to the full list when the filter is empty. OK, Return and double-click each read the
 * selected pair's value and store it in the field that PredefinedValue returns, then close with
 * DialogResult OK. Cancel closes with DialogResult Cancel and leaves that field as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    public partial class FInsertScriptExpression : Form
    {
        /// <summary>
        /// Stays Unknown until a value is confirmed, so it is Unknown after Cancel.
        /// </summary>
        public enmReportPredefinedValue PredefinedValue
        {
            get { return reportPredefinedValue; }
        }

        #region Members
        enmReportPredefinedValue reportPredefinedValue = enmReportPredefinedValue.Unknown;
        /// <summary>
        /// Built once in the constructor and never changed afterwards; each filtered list is a new
        /// list drawn from it, so clearing the filter brings every entry back.
        /// </summary>
        List<CKeyValuePair> lstValues = new List<CKeyValuePair>();
        #endregion

        #region Construction
        public FInsertScriptExpression()
        {
            InitializeComponent();
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;

            String[] strNames = Enum.GetNames(typeof(enmReportPredefinedValue));

            foreach (String strName in strNames)
            {
                // Names A1 to A9 are never offered.
                if (strName != "A1" && strName != "A2" && strName != "A3" && strName != "A4" && strName != "A5" && strName != "A6" && strName != "A7" && strName != "A8"
                    && strName != "A9")
                {
                    // Turns the name back into its value; that value is stored as the pair's Value
                    // and later read back through its name when a selection is confirmed.
                    enmReportPredefinedValue rpv = (enmReportPredefinedValue)Enum.Parse(typeof(enmReportPredefinedValue), strName);
                    // The list shows the localized description as Key and carries the enum value
                    // as Value, so each listed value needs that attribute.
                    CKeyValuePair kvp_localizedDesc = new CKeyValuePair(EnumHelper.GetAttributeOfType<LocalizedDescriptionAttribute>(rpv).Description
                                                , rpv);
                    lstValues.Add(kvp_localizedDesc);
                }
            }

            lstScriptExpressions.DisplayMember = "Key";
            lstScriptExpressions.ValueMember = "Value";
            lstScriptExpressions.DataSource = lstValues;

        }

        #endregion

        #region Events
        private void cmdOK_Click(object sender, EventArgs e)
        {

            // The value round-trips through its enum name back into the same enum type.
            if (lstScriptExpressions.SelectedItem == null) return;
            // The as-cast relies on every bound item being a CKeyValuePair, which holds for both
            // the full and the filtered lists.
            String strSelectedEnum = (lstScriptExpressions.SelectedItem as CKeyValuePair).Value.ToString();
            Enum.TryParse<enmReportPredefinedValue>(strSelectedEnum, out reportPredefinedValue);

            // Setting DialogResult before Close is what makes the dialog report OK to its caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Cleared first so the list rebinds to the new collection.
            lstScriptExpressions.DataSource = null;

            // A non-empty filter builds a new list of matches; if nothing matches, that list is
            // empty and the list box shows no entries.
            if (!String.IsNullOrEmpty(txtFilter.Text))
            {
                List<CKeyValuePair> lstFilteredKeyValuePairs = new List<CKeyValuePair>();
                foreach (CKeyValuePair kv in lstValues)
                {
                    // Case-sensitive prefix match on the shown text: "Da" matches "Date" but not
                    // "date".
                    if (kv.Key.StartsWith(txtFilter.Text))
                    {
                        lstFilteredKeyValuePairs.Add(kv);
                    }
                }
                lstScriptExpressions.DisplayMember = "Key";
                lstScriptExpressions.ValueMember = "Value";
                lstScriptExpressions.DataSource = lstFilteredKeyValuePairs;
            }
            else if(txtFilter.Text == "")
            {
                lstScriptExpressions.DisplayMember = "Key";
                lstScriptExpressions.ValueMember = "Value";
                lstScriptExpressions.DataSource = lstValues;
            }
        }

        private void lstScriptExpressions_KeyDown(object sender, KeyEventArgs e)
        {
            // Return confirms the selection exactly like OK and double-click.
            if (e.KeyCode == Keys.Return)
            {
                // When nothing is selected, for example because the filter matched no entry, the
                // dialog stays open and the stored value is unchanged.
                if (lstScriptExpressions.SelectedItem == null) return;
                String strSelectedEnum = (lstScriptExpressions.SelectedItem as CKeyValuePair).Value.ToString();
                Enum.TryParse<enmReportPredefinedValue>(strSelectedEnum, out reportPredefinedValue);

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void lstScriptExpressions_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // These are the same steps as cmdOK_Click and the Return handler, so a change to how
            // the value is taken must be made in all three.
            if (lstScriptExpressions.SelectedItem == null) return;
            String strSelectedEnum = (lstScriptExpressions.SelectedItem as CKeyValuePair).Value.ToString();
            Enum.TryParse<enmReportPredefinedValue>(strSelectedEnum, out reportPredefinedValue);

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
