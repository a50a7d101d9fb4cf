/*
 * Code-behind for a WPF user control whose only behaviour is loading its XAML markup.
 */
namespace Calsaria.Mts.App.Controls
{
    /// <summary>
    /// UserControl1.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl1 : System.Windows.Controls.UserControl
    {
        public UserControl1()
        {
            this.InitializeComponent();
        }
    }
}
