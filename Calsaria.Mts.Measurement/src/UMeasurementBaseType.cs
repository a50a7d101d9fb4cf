using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Editor service for the measurement base type
    /// </summary>
    public partial class UMeasurementBaseType : UserControl
    {
        /// <summary>
        /// Selected measurement base type 
        /// </summary>
        public enmMeasurementBaseType MeasurementBaseType
        {
            get { return measurementBaseType; }
            set { measurementBaseType = value; }
        }
        
        private enmMeasurementBaseType measurementBaseType;
        private IWindowsFormsEditorService editorService; /* Services provided by the container, to let an UITypeEditorEdit value interact directly with the containing property grid or other means */
        private CFigure fig; /* Active figure in the configuration */
        private bool blnIsLoading = true; /* Blocking variable for event sink, to be set True during loading form, to be false afterwards */

        /// <summary>
        /// Constructor for code generation 
        /// </summary>
        public UMeasurementBaseType()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Constructor with editor service and figure
        /// </summary>
        /// <param name="editorService"></param>
        /// <param name="fig"></param>
        public UMeasurementBaseType(IWindowsFormsEditorService editorService, CFigure fig)
        {            
            InitializeComponent();
            this.editorService = editorService;
            this.fig = fig;
            // The editor starts from the figure's current base type; MeasurementBaseType only
            // changes when a click passes the checks in SetMeasurementBaseType.
            this.measurementBaseType = fig.MeasurementBaseType;

            // Removing a button from Controls hides it for the figure type; the field still
            // exists, so setting Checked on it later has no visible effect.
            if (fig.FigureType == enmFigureType.Squareness ||
                fig.FigureType == enmFigureType.AngleCalsariaSCS ||
                fig.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide ||
                fig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist ||
                fig.BaseFigure == enmBaseFigures.GuidewayVerticalSingle ||
                fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclX)
            {
                // remove some base types for the base figure types
                this.Controls.Remove(cmdScrewOnBase);
                // Squareness, SCS angle and vertical side-by-side figures keep only the
                // standard-less choices such as BlueLEVEL and frame.
                this.Controls.Remove(cmdBase2D);
                this.Controls.Remove(cmdBaseFlex_70_270);
                this.Controls.Remove(cmdBaseFlex_50_300);
                this.Controls.Remove(cmdBaseCalsaria);
                this.Controls.Remove(cmdBaseShoulder);
            }
            else if (fig.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner ||
                     fig.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
            {
                // remove some base types for the base figure types
                this.Controls.Remove(cmdScrewOnBase);
                this.Controls.Remove(cmdBase2D);
                this.Controls.Remove(cmdBaseFlex_70_270);
                this.Controls.Remove(cmdBaseFlex_50_300);
                this.Controls.Remove(cmdBaseCalsaria);
                // Opposite inner figures lose BlueLEVEL but keep the shoulder base, unlike the
                // branch above.
                this.Controls.Remove(cmdBaseBlueLEVEL);
            }
            else if (fig.BaseFigure == enmBaseFigures.GridCalsaria)
            {
                // remove some base types for the base figure type grid calsaria 
                this.Controls.Remove(cmdBaseBlueLEVEL);
                this.Controls.Remove(cmdBaseFrame);
                // Grid figures keep the screw-on, 2D and flex bases.
                this.Controls.Remove(cmdBaseShoulder);
            }
            else if (fig.BaseFigure == enmBaseFigures.GridUnionJack)
            {
                // Union Jack grids drop the screw-on and 2D bases as well, leaving standard and
                // flex bases.
                this.Controls.Remove(cmdScrewOnBase);
                this.Controls.Remove(cmdBaseBlueLEVEL);
                this.Controls.Remove(cmdBaseFrame);
                this.Controls.Remove(cmdBaseShoulder);
                this.Controls.Remove(cmdBase2D);
            }
            else
            {
                // All other figures keep the standard, flex and 2D bases.
                this.Controls.Remove(cmdScrewOnBase);
                this.Controls.Remove(cmdBaseBlueLEVEL);
                this.Controls.Remove(cmdBaseFrame);
                this.Controls.Remove(cmdBaseShoulder);
            }

            // set the selected base type button
            switch (measurementBaseType)
            {
                // The designer checks the standard base by default, so a base type without a case
                // here leaves that button checked.
                case enmMeasurementBaseType.Flex_70_270:
                {
                    cmdBaseFlex_70_270.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.Flex_50_300:
                {
                    cmdBaseFlex_50_300.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.Calsaria:
                {
                    cmdBaseCalsaria.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.Calsaria2D:
                {
                    cmdBase2D.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.ScrewOnBase:
                {
                    cmdScrewOnBase.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.BlueLEVEL:
                {
                    cmdBaseBlueLEVEL.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.calsariaLEVELFrame:
                {
                    cmdBaseFrame.Checked = true;
                    break;
                }
                case enmMeasurementBaseType.Shoulder:
                {
                    cmdBaseShoulder.Checked = true;
                    break;
                }
            }

            // preset based on known device and eventually already selected base mode
            if (fig.MeasurementDeviceX != null &&
                fig.MeasurementDeviceY != null &&
                fig.MeasurementDeviceX.IsMultiAxisDevice &&
                fig.MeasurementDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.AXES3 &&
                fig.MeasurementDeviceY.IsMultiAxisDevice &&
                fig.MeasurementDeviceY.MeasurementDeviceType == enmMeasurementDeviceType.AXES3 &&
                fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)
            {
                // With two 3-axis devices only the 2D base is allowed, so it is forced and the
                // single-axis bases are disabled; terminal input is exempt because no device is
                // read.
                cmdBase2D.Checked = true;
                cmdBaseFlex_70_270.Enabled = false;
                cmdBaseFlex_50_300.Enabled = false;
                cmdBaseCalsaria.Enabled = false;
                cmdScrewOnBase.Enabled = false;
            }

            // Cleared last, so the Checked changes above do not run SetMeasurementBaseType through
            // the CheckedChanged handler.
            blnIsLoading = false;
        }

        /// <summary>
        /// Set the selected measurement base type
        /// </summary>
        /// <param name="measurementBaseType"></param>
        private void SetMeasurementBaseType(enmMeasurementBaseType measurementBaseType)
        {
            CTrace.TraceStartMethod(measurementBaseType);
            
            // Ignores calls raised while the constructor presets buttons, which would otherwise
            // close the drop-down before it is shown.
            if (blnIsLoading)
                return;

            // Same rule as the constructor preset: two 3-axis devices accept only the 2D base
            // unless values are typed in.
            if (fig.IsMeasurementDeviceMultiaxis() &&
                fig.MeasurementDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.AXES3 &&
                fig.MeasurementDeviceY.MeasurementDeviceType == enmMeasurementDeviceType.AXES3 &&
                measurementBaseType != enmMeasurementBaseType.Calsaria2D &&
                fig.WayOfMeasurement != enmWayOfMeasurement.TerminalInput)
            {
                MessageBox.Show(this, Translation.msg_for_measurement_with_2D_device_is_only_2d_measurement_base_allowed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returns without storing the value and leaves the drop-down open, so the user can
                // pick again.
                return;
            }

            // Partial measurements are refused on any base but the standard one.
            if (fig.IsPartial && measurementBaseType != enmMeasurementBaseType.Calsaria)
            {
                MessageBox.Show(this, Translation.msg_partial_measurement_is_only_allowed_with_calsaria_standard_base, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Stored only after all checks pass; the caller reads MeasurementBaseType after the
            // drop-down closes.
            this.measurementBaseType = measurementBaseType;
            editorService.CloseDropDown();
            CTrace.TraceEndMethod();
        }
        
        /// <summary>
        /// Load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UMeasurementBaseType_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBaseCalsaria_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.Calsaria);
        }
        
        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBaseFlex_70_270_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.Flex_70_270);
        }
        
        /// <summary>
        /// Click on radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBaseFlex_50_300_CheckedChanged(object sender, EventArgs e)
        {
            // This button reacts to CheckedChanged rather than MouseClick, so the event also fires
            // on unchecking; only the checked side may select.
            if (!cmdBaseFlex_50_300.Checked)
                return;

            SetMeasurementBaseType(enmMeasurementBaseType.Flex_50_300);
        }
        
        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBase2D_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.Calsaria2D);
        }

        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdScrewOnBase_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.ScrewOnBase);
        }
        
        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBaseAngle_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.BlueLEVEL);
        }

        private void cmdBaseBlueClinoHP_MouseClick(object sender, MouseEventArgs e)
        {
            // No button in the designer is wired to this handler.
            SetMeasurementBaseType(enmMeasurementBaseType.calsariaLEVEL);
        }

        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBaseFrame_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.calsariaLEVELFrame);
        }
        
        /// <summary>
        /// Click on any radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBaseShoulder_MouseClick(object sender, MouseEventArgs e)
        {
            SetMeasurementBaseType(enmMeasurementBaseType.Shoulder);
        }
    }
}
