using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Opens the proposal dialog of the figure (ShowProposalForm). The dialog sets the steps of
    /// the figure itself; afterwards the layouts the application registered here are redrawn and
    /// the property grid commits, so its PropertyValueChanged reaches the layout.
    /// </summary>
    public class CGridProposalTypeEditor : CFigureTypeEditor
    {
        /// <summary>
        /// Owner window of the dialog
        /// </summary>
        public static Form MeasurementLayout { get; set; }

        public static UFigureLayout2D FigureLayout2D { get; set; }

        public static UMeasurementLayout2D MeasurementLayout2D { get; set; }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            CFigure fig = GetFigure(context);
            if (fig == null)
                return value;

            fig.ShowProposalForm(MeasurementLayout);

            if (FigureLayout2D != null) FigureLayout2D.Invalidate();
            if (MeasurementLayout2D != null) MeasurementLayout2D.Invalidate();

            // the grid commits only a value other than the one it handed over: a new instance of
            // the same text makes it set the property and report the change
            return string.Copy((string)value ?? "");
        }
    }
}
