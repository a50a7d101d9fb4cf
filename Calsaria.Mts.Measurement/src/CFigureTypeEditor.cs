using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Base editor of the figure properties in the property grid. On its own it offers no drop-down,
    /// so the grid edits the value as text; the derived editors show their own controls.
    /// </summary>
    public class CFigureTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// The figure being edited, or null when the grid shows something else
        /// </summary>
        protected static CFigure GetFigure(ITypeDescriptorContext context)
        {
            return context == null ? null : context.Instance as CFigure;
        }
    }
}
