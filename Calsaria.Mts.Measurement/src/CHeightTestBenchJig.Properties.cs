using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace Calsaria.Mts.Measurement
{
    public partial class CHeightTestBenchJig : CLinearJig
    {
        #region Properties               
       
        #endregion    
    }
}
