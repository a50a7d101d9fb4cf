using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Editor service for the step density property 
    /// </summary>
    public partial class UStepDensity : UserControl
    {
        /// <summary>
        /// Step density, read or write 
        /// </summary>
        public byte StepDensity
        {
            // Value is limited to the track bar range 1 to 50; setting it outside that range makes
            // the track bar throw.
            get { return bytStepDensity; }
            set
            {
                bytStepDensity = value;
                tbStepDensity.Value = value;
                lblStepDensity.Text = value.ToString();
            }
        }

        /// <summary>
        /// Optional step count for which the grid step distance divisible restriction is looked at
        /// </summary>
        public short StepCount
        {
            get { return shtStepCount; }
            set { shtStepCount = value; }
        }
        
        private CFigure fig;
        private enmAxis axis; /* Axis for which to manipulate the step density */
        private byte bytStepDensity = 1; /* Step density */
        private IWindowsFormsEditorService editorService; /* Services provided by the container, to let an UITypeEditorEdit value interact directly with the containing property grid or other means */
        private short shtStepCount; /* Optional step count for which the grid step distance divisible restriction is looked at */

        /// <summary>
        /// Constructor for code generation 
        /// </summary>
        public UStepDensity()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Constructor with figure and editor service
        /// </summary>
        /// <param name="fig"></param>
        /// <param name="axis"></param>
        /// <param name="editorService"></param>
        public UStepDensity(CFigure fig, enmAxis axis, IWindowsFormsEditorService editorService)
        {
            InitializeComponent();
            this.fig = fig;
            this.axis = axis;
            // Any axis other than X or Y is treated as Z.
            shtStepCount = axis == enmAxis.Y ? fig.StepCountY : axis == enmAxis.X ? fig.StepCountX: fig.StepCountZ;
            bytStepDensity = axis == enmAxis.Y ?  fig.StepDensityY : axis == enmAxis.X ? fig.StepDensityX : fig.StepDensityZ;
            this.editorService = editorService;
            tbStepDensity.Value = bytStepDensity;
            // Runs the divisibility check once so the label shows the starting value or the
            // invalid colour.
            OnScroll();
        }

        /// <summary>
        /// On scroll
        /// </summary>
        private void OnScroll()
        {
            if (fig.FigureType == enmFigureType.Grid)
            {
                // On grids the density must divide the step count evenly, e.g. 20 steps accept 4
                // but not 3; the track bar minimum of 1 keeps the divisor from being zero.
                if (shtStepCount % tbStepDensity.Value == 0)
                {
                    bytStepDensity = (byte) tbStepDensity.Value;
                    SetDensity();
                }
                else
                {
                    // An invalid density blanks the label and colours it by axis, X red, Y blue, Z
                    // green, and the figure keeps its last valid value.
                    lblStepDensity.Text = "";
                    lblStepDensity.BackColor = axis == enmAxis.X ? System.Drawing.Color.Red : axis == enmAxis.Y ? System.Drawing.Color.Blue : System.Drawing.Color.Green;
                }
            }
            else
            {
                SetDensity();
            }
        }
        
        /// <summary>
        /// Set density
        /// </summary>
        private void SetDensity()
        {
            // Writes straight into the figure, so each accepted scroll position takes effect
            // before the drop-down closes.
            bytStepDensity = (byte)tbStepDensity.Value;
            lblStepDensity.Text = tbStepDensity.Value.ToString();
            lblStepDensity.BackColor = System.Drawing.Color.White;
            switch (axis)
            {
                case enmAxis.X:
                    {
                        fig.StepDensityX = bytStepDensity;
                        break;
                    }
                case enmAxis.Y:
                    {
                        fig.StepDensityY = bytStepDensity;
                        break;
                    }
                case enmAxis.Z:
                    {
                        fig.StepDensityZ = bytStepDensity;
                        break;
                    }
            }
        }
        
        /// <summary>
        /// Load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UStepDensity_Load(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Scrolling track bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbStepDensity_Scroll(object sender, EventArgs e)
        {
            OnScroll();
        }

        /// <summary>
        /// Mouse up event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbStepDensity_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse ends the edit even when the last position was refused as
            // indivisible.
            editorService.CloseDropDown();
        }
    }
}
