/*
 * Holds a Windows Forms control and a parent control as a value type whose copies share both
 * controls.
 */
using System.Windows.Forms;

namespace melviRia
{
    public struct SBoundControl
    {
        public Control ctlControl;
        public Control ctlParent;

        /// <summary>
        /// Takes the parent first, the reverse of the field order.
        /// </summary>
        public SBoundControl(Control ctlParent, Control ctlControl)
        {
            this.ctlParent = ctlParent;
            this.ctlControl = ctlControl;
        }
    }

}
