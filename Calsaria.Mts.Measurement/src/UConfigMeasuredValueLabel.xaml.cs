using System.Windows.Controls;

namespace Calsaria.Mts.Measurement 
{
    /// <summary>
    /// Label of label and measured value 
    /// </summary>
    public partial class UConfigMeasuredValueLabel : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UConfigMeasuredValueLabel()
        {
            // The XAML declares no content, so the control renders empty.
            InitializeComponent();
        }
    }
}
