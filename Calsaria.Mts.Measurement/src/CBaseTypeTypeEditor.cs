/*
 * Opens the base-type control in the property grid's drop-down for the figure taken from the
 * context. Once the drop-down closes, it returns the base type the control holds. With no editor
 * service or no figure, the incoming value is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down editor of the measurement base type, offering the bases that suit the figure
    /// </summary>
    public class CBaseTypeTypeEditor : CFigureTypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            CFigure fig = GetFigure(context);
            if (svc == null || fig == null)
                return value;

            UMeasurementBaseType objBaseType = new UMeasurementBaseType(svc, fig);
            svc.DropDownControl(objBaseType);
            // This is read after DropDownControl returns, so it holds the choice made while the
            // control was open.
            return objBaseType.MeasurementBaseType;
        }
    }
}
