using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Drop-down editor of the step count of a circle, shown with the step distance it gives on
    /// the figure's radius
    /// </summary>
    public class CCircleStepsTypeEditor : CFigureTypeEditor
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

            UCircleSteps objCircleSteps = new UCircleSteps(Convert.ToInt16(value), fig.Radius, svc);
            svc.DropDownControl(objCircleSteps);
            return objCircleSteps.StepCount;
        }
    }
}
