using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);

    /// <summary>
    /// Collection editor of the child figures of a figure. A value changed in its property grid is
    /// passed on through the static PropertyValueChanged event, so the layout can redraw.
    /// </summary>
    public class CSubFiguresTypeEditor : CollectionEditor
    {
        public static event PropertyValueChangedEventHandler PropertyValueChanged;

        public CSubFiguresTypeEditor(Type type) : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm frm = base.CreateCollectionForm();
            foreach (Control ctl in frm.Controls)
                HookPropertyGrid(ctl);
            return frm;
        }

        private void HookPropertyGrid(Control ctl)
        {
            PropertyGrid pg = ctl as PropertyGrid;
            if (pg != null)
                pg.PropertyValueChanged += delegate (object sender, PropertyValueChangedEventArgs e)
                {
                    if (PropertyValueChanged != null) PropertyValueChanged(sender, e);
                };
            foreach (Control ctlChild in ctl.Controls)
                HookPropertyGrid(ctlChild);
        }
    }
}
