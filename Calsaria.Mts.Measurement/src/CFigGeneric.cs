/*
 * A figure type that only marks itself as a generic figure. Both constructors hand their arguments
 * to the base figure, then call InitializeObject to set the type.
 */
namespace Calsaria.Mts.Measurement
{
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Windows.Media.Media3D;

    public class CFigGeneric : CFigure
    {
        public CFigGeneric(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigGeneric(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement,dr,cn)
        {   
            InitializeObject();
        }

        /// <summary>
        /// Both constructors call this after the base constructor returns, so this value is what
        /// figureType holds once construction finishes.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.GenericFigure;
        }
    }
}
