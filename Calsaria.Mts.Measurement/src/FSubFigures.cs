using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Lists the child figures of a figure and shows the properties of the selected one. A value
    /// changed here is passed on through the static PropertyValueChanged event, so the layout can
    /// redraw, as with the sub-figure collection editor. The layouts refresh open windows after a
    /// child figure moved.
    /// </summary>
    public class FSubFigures : FormMts
    {
        public static event PropertyValueChangedEventHandler PropertyValueChanged;

        private CFigure objParentFigure;
        private ListBox lstFigures;
        private PropertyGrid pgFigure;

        public FSubFigures(CFigure objParentFigure)
        {
            this.objParentFigure = objParentFigure;
            lstFigures = new ListBox { Dock = DockStyle.Left, Width = 180, DisplayMember = "FigureName" };
            pgFigure = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            Controls.Add(pgFigure);
            Controls.Add(lstFigures);
            lstFigures.SelectedIndexChanged += (s, e) => pgFigure.SelectedObject = lstFigures.SelectedItem;
            pgFigure.PropertyValueChanged += (s, e) => { if (PropertyValueChanged != null) PropertyValueChanged(s, e); };
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 420);

            RefreshGrid();
        }

        public override void Translate()
        {
            Text = objParentFigure.FigureName;
        }

        /// <summary>Selects a child figure; a figure of another parent is not in the list and is ignored.</summary>
        public void SelectFigure(CFigure objFigure)
        {
            int intIndex = lstFigures.Items.IndexOf(objFigure);
            if (intIndex >= 0)
                lstFigures.SelectedIndex = intIndex;
        }

        /// <summary>
        /// Lists the child figures again (one may have been added, removed or moved) and keeps
        /// the selected one
        /// </summary>
        public void RefreshGrid()
        {
            object objSelected = lstFigures.SelectedItem;
            lstFigures.Items.Clear();
            foreach (CFigure objChild in objParentFigure.ChildFigures)
                lstFigures.Items.Add(objChild);
            if (objSelected != null && lstFigures.Items.Contains(objSelected))
                lstFigures.SelectedItem = objSelected;
            else if (lstFigures.Items.Count > 0)
                lstFigures.SelectedIndex = 0;
            pgFigure.Refresh();
        }

        /// <summary>
        /// The layouts call it after a child figure was removed, so the list is read again
        /// </summary>
        public override void Refresh()
        {
            RefreshGrid();
            base.Refresh();
        }
    }
}
