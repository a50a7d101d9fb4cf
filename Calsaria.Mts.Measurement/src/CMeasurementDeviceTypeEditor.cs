/*
 * Supplies a property-grid drop-down for choosing the measurement device of one device property of
 * a figure. EditValue copies the known devices, sorts them and prunes them by the name of the
 * property being edited and by the figure's type. After pruning, each slot is offered only its
 * matching interferometer channel and, where allowed, a rotary encoder. The remaining devices are
 * shown with their images in a ListView hosted by the editor service, and a click closes the
 * drop-down through the svc field that EditValue stored. The chosen row is mapped back to a device
 * by name, and the property keeps its old value when nothing is chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{   
    public class CMeasurementDeviceTypeEditor : CFigureTypeEditor
    {        
        /// <summary>
        /// Editor service of the current EditValue call, kept in a field so the list's click
        /// handler can close the drop-down; it is overwritten on every call and is null when the
        /// provider offers no such service.
        /// </summary>
        IWindowsFormsEditorService svc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without this service no list can be shown, and the check below then passes the
            // incoming value through untouched.
            svc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // The edited object is expected to be a CFigure; its figure type, base figure and
            // current devices decide further down whether rotary encoders are offered at all.
            CFigure figure = (CFigure)context.Instance;

            // ToList builds a new local list, so the removals below leave the manager's own
            // collection alone; the sort that follows orders rows by device state, then device
            // type, then name.
            var liKnownDevices = CMeasurementDeviceManager.KnownMeasurementDevices.ToList();

            // When the service is missing or no devices are known, nothing is shown and the value
            // is returned unchanged.
            if (svc != null && liKnownDevices.Count > 0)
            {
                // show known device in listbox
                liKnownDevices = liKnownDevices.OrderBy(p => p.DeviceStates).ThenBy(p => p.MeasurementDeviceType).ThenBy(p => p.Name).ToList();


                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceX" && context.PropertyDescriptor.Name != "MeasurementDeviceRotaryPlate")
                {
                    // Each block follows one pattern: a fixed-name interferometer channel is
                    // dropped unless the edited property is a slot that takes it, and an inner
                    // check drops an X- or Y-axis rotary encoder unless the property is a
                    // reference slot that accepts one. Find returns only the first match, so each
                    // Remove takes out at most one device per step. Example: for ReferenceDeviceX
                    // this block drops "X" but keeps the encoder; later blocks drop the F1, F2, Y,
                    // Z and other channels, leaving "REF X" and the X encoder before the figure
                    // check at the end.
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "X");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceX" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F1" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F2")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.X);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "ReferenceDeviceX")
                {
                    // Contrast with the measuring slot: for MeasurementDeviceX this outer check is
                    // true, so "REF X" is removed and the inner check removes the X encoder too,
                    // so that slot is offered no X encoder.
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "REF X");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceX_F1" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F2")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.X);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceX_F1")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "X F1");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceX" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F1" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F2")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.X);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "ReferenceDeviceX_F1")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "REF X F1");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceX" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F2")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.X);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceX_F2")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "X F2");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceX" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F1" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F2")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.X);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "ReferenceDeviceX_F2")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "REF X F2");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceX" && context.PropertyDescriptor.Name != "ReferenceDeviceX_F1")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.X);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceY")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "Y");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    if (context.PropertyDescriptor.Name != "ReferenceDeviceY")
                    {
                        mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.Y);
                        if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "ReferenceDeviceY")
                {                    
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "REF Y");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                    // Unlike the X blocks, this removal has no inner check, so every property
                    // other than ReferenceDeviceY loses the first Y-axis encoder here, including
                    // MeasurementDeviceY, which the block before let through.
                    mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder && p.Axis == enmDeviceAxis.Y);
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceZ" && context.PropertyDescriptor.Name != "MeasurementDeviceSpindle")
                {
                    // The "Z" channel serves two slots, MeasurementDeviceZ and
                    // MeasurementDeviceSpindle, and is removed for every other property.
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "Z");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "ReferenceDeviceZ")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "REF Z");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceDiagonal")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "D");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "ReferenceDeviceDiagonal")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "REF D");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                }

                //remove unrequested device types
                if (context.PropertyDescriptor.Name != "MeasurementDeviceYaw")
                {
                    CMeasurementDevice mDevice = liKnownDevices.Find(p => p.MeasurementDeviceType == enmMeasurementDeviceType.RotaryIntferometer && p.Name == "Laser");
                    if (mDevice != null) { liKnownDevices.Remove(mDevice); }
                }

                // encoders are only offered for pitch and roll measurements, and not when the figure already uses exactly one encoder
                if ((figure.FigureType != enmFigureType.PitchAndRoll && figure.FigureType != enmFigureType.LineWithTwist2d && figure.BaseFigure != enmBaseFigures.GuidewayHorizontal) || figure.FigureDevices.Where(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.RotaryEncoder).Count() == 1)
                { liKnownDevices = liKnownDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.RotaryEncoder).ToList(); }

                
                // A new ListView is built on each call; its Click handler closes the drop-down, so
                // one click both selects a row and ends the edit.
                ListView lstKnownDevices = new ListView();
                lstKnownDevices.Click += new EventHandler(lstKnownDevices_Click);

                // Images are added in the same order as the filtered list, so image index i
                // belongs to device i; the item loop below relies on this pairing.
                ImageList lst = new ImageList();
                foreach (var cfDevice in liKnownDevices)
                {
                    lst.Images.Add(cfDevice.DeviceImage);
                }

                lst.ImageSize = new Size(40, 40);
                lstKnownDevices.View = System.Windows.Forms.View.SmallIcon;
                lstKnownDevices.SmallImageList = lst;
                for (int i = 0; i < liKnownDevices.Count; i++)
                {
                    // Row text is the device name followed by its state in parentheses; the lookup
                    // after the drop-down closes depends on this format.
                    lstKnownDevices.Items.Add(new ListViewItem { ImageIndex = i, Text = liKnownDevices[i].Name + " (" + liKnownDevices[i].DeviceStates + ")" });
                }

                // DropDownControl blocks until the drop-down closes, by the click handler or by
                // the user leaving it, so the selection can be read right after.
                svc.DropDownControl(lstKnownDevices);

                if (lstKnownDevices.SelectedItems.Count > 0)
                {
                    // The name is recovered by cutting the row text at the first '(' and trimming,
                    // e.g. "REF X (state)" becomes "REF X", which is matched against Name; Find
                    // yields null if no device has that name.
                    value = liKnownDevices.Find(p => p.Name == lstKnownDevices.SelectedItems[0].Text.Split('(').First().ToString().Trim());
                }
            }

            // Returns the newly chosen device, or the incoming value when no row was selected or
            // no list was shown.
            return value;
        }

        /// <summary>
        /// Reads the shared svc field, so it acts on the service of the EditValue call that built
        /// this list.
        /// </summary>
        private void lstKnownDevices_Click(object sender, EventArgs e)
        {
            if (svc != null)
                svc.CloseDropDown();
        }
    }
}
