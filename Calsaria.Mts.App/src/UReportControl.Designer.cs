using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    partial class UReportControl
    {
    }
}
