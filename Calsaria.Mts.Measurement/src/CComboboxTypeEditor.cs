/*
 * Fills a drop-down list from the property's type converter. It uses the converter's standard
 * values or, when there are none and the property is an enum, every enum member. Each row wraps
 * the raw value together with the converter's text, so the list shows text but returns the
 * original object. The editor service is stored in a field so the Click handler can close the
 * drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down list of the values the property's type converter offers for the figure, shown
    /// with the converter's texts. A click takes the value; no selection keeps the old one.
    /// </summary>
    public class CComboboxTypeEditor : CFigureTypeEditor
    {
        private IWindowsFormsEditorService svc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            svc = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null || context == null || context.PropertyDescriptor == null)
                return value;

            TypeConverter objConverter = context.PropertyDescriptor.Converter;
            // Standard values are requested only when the converter reports support; a null result
            // also falls through to the enum fallback.
            System.Collections.ICollection colValues = objConverter.GetStandardValuesSupported(context) ? objConverter.GetStandardValues(context) : null;
            if (colValues == null && context.PropertyDescriptor.PropertyType.IsEnum)
                colValues = Enum.GetValues(context.PropertyDescriptor.PropertyType);
            // A property that is neither supported by the converter nor an enum gets no list.
            if (colValues == null)
                return value;

            ListBox lstValues = new ListBox();
            lstValues.BorderStyle = BorderStyle.None;
            foreach (object objValue in colValues)
            {
                int intIndex = lstValues.Items.Add(new CComboboxItem(objValue, objConverter.ConvertToString(context, objValue)));
                // If several values equal the current one, the last match stays selected.
                if (Equals(objValue, value)) lstValues.SelectedIndex = intIndex;
            }
            // One spare row, capped at 300: with an item height of 13, five values give 13 * 6 =
            // 78, and twenty-five give 338, which is cut to 300.
            lstValues.Height = Math.Min(lstValues.ItemHeight * (lstValues.Items.Count + 1), 300);
            lstValues.Click += delegate { svc.CloseDropDown(); };

            svc.DropDownControl(lstValues);

            CComboboxItem objItem = lstValues.SelectedItem as CComboboxItem;
            // When no row was selected, because nothing matched and nothing was clicked, the old
            // value is kept.
            return objItem == null ? value : objItem.Value;
        }

        /// <summary>
        /// The ListBox displays ToString, so a row shows the converter text while Value carries the
        /// object back.
        /// </summary>
        private class CComboboxItem
        {
            public readonly object Value;
            private readonly string strText;

            public CComboboxItem(object value, string strText)
            {
                Value = value;
                this.strText = strText;
            }

            public override string ToString()
            {
                return strText;
            }
        }
    }
}
