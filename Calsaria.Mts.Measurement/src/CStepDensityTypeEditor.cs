/*
 * Shows a figure's step density as a drop-down in a property grid. EditValue finds the figure with
 * GetFigure, picks the axis from the property name, loads the current value into a UStepDensity
 * control and returns that control's value once the drop-down closes. Without an editor service or
 * a figure, the value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down editor of the step density of a figure; the axis is read from the property name
    /// (StepDensityX or StepDensityY)
    /// </summary>
    public class CStepDensityTypeEditor : CFigureTypeEditor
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

            // A property name ending in "Y" selects the Y axis; any other name, or no descriptor,
            // gives X.
            enmAxis axis = context.PropertyDescriptor != null && context.PropertyDescriptor.Name.EndsWith("Y") ? enmAxis.Y : enmAxis.X;
            UStepDensity objStepDensity = new UStepDensity(fig, axis, svc);
            objStepDensity.StepDensity = Convert.ToByte(value);
            // DropDownControl blocks until the drop-down closes, so the value read next is the
            // user's choice.
            svc.DropDownControl(objStepDensity);
            return objStepDensity.StepDensity;
        }
    }
}
