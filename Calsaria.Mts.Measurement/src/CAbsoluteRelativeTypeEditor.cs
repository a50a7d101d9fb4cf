/*
 * Shows a two-row list in the property grid's drop-down and turns the chosen row back into a bool,
 * with row 0 as true and row 1 as false. Without an editor service the value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down choice between absolute (true) and relative (false), shown as ABS and REL like
    /// CAbsoluteRelativeTypeConverter
    /// </summary>
    public class CAbsoluteRelativeTypeEditor : CFigureTypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null)
                return value;

            ListBox lstValues = new ListBox();
            lstValues.BorderStyle = BorderStyle.None;
            lstValues.Items.Add("ABS");
            lstValues.Items.Add("REL");
            // A null value converts to false and preselects REL; a value Convert.ToBoolean cannot
            // handle throws here.
            lstValues.SelectedIndex = Convert.ToBoolean(value) ? 0 : 1;
            // Three item heights leave room for the two rows plus a spare one.
            lstValues.Height = lstValues.ItemHeight * 3;
            lstValues.Click += delegate { svc.CloseDropDown(); };
            svc.DropDownControl(lstValues);

            // DropDownControl returns only after the drop-down closes, so this reads the final
            // row.
            return lstValues.SelectedIndex == 0;
        }
    }
}
