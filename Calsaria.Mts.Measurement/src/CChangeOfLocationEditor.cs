/*
 * Opens the change-of-location control for the figure in the property grid's drop-down and returns
 * the control's value once it closes. Without an editor service or a figure, the incoming value
 * stays as it is.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down editor of the change of location of the calsaria SCS angle
    /// </summary>
    public class CChangeOfLocationEditor : CFigureTypeEditor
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

            // Only the editor service and the figure are handed over; the current property value
            // is not passed to the control.
            UAngleSCSChangeOfLocation objChangeOfLocation = new UAngleSCSChangeOfLocation(svc, fig);
            svc.DropDownControl(objChangeOfLocation);
            return objChangeOfLocation.AngleSCSChangeOfLocation;
        }
    }
}
