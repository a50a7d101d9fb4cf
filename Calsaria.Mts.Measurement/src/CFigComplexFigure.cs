namespace Calsaria.Mts.Measurement
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Linq;

    /// <summary>
    /// Figure made of other figures (merged in the layout), joined by connection measurements.
    /// </summary>
    public class CFigComplexFigure : CFigure
    {
        private enmLineMeasurementSequence lineMeasurementSequence = enmLineMeasurementSequence.None;

        public CFigComplexFigure(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigComplexFigure(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
            SetLineMeasurementSequence();
        }

        /// <summary>
        /// New complex figure holding the given figures as its children
        /// </summary>
        public CFigComplexFigure(CMeasurement objMeasurement, List<CFigure> lstFigures) : base(objMeasurement)
        {
            InitializeObject();
            foreach (CFigure fig in lstFigures)
            {
                ChildFigures.Add(fig);
                fig.ParentFigure = this;
            }
        }

        public override void InitializeObject()
        {
            figureType = enmFigureType.ComplexFigure;
        }

        /// <summary>
        /// Builds the children at their own locations and takes their lines as its own, as a
        /// loaded figure holds them (LoadLinesDB). A connection figure keeps the line it was
        /// linked with.
        /// </summary>
        public override void CreateFigure(bool blnCreateChildFigures)
        {
            if (blnCreateChildFigures)
            {
                foreach (CFigure fig in ChildFigures.Where(f => !f.IsConnectionFigure))
                    fig.CreateFigure();
                Lines.Clear();
                Lines.AddRange(ChildFigures.SelectMany(f => f.Lines));
            }
            base.CreateFigure(blnCreateChildFigures);
        }

        /// <summary>
        /// Order in which the lines of the child figures are measured
        /// </summary>
        public enmLineMeasurementSequence LineMeasurementSequence
        {
            get { return lineMeasurementSequence; }
        }

        /// <summary>
        /// Once the children are joined by connection measurements, their lines are measured
        /// alternately longitudinal and transversal across the children, so the complex figure is
        /// not measured as a whole.
        /// </summary>
        public void SetLineMeasurementSequence()
        {
            lineMeasurementSequence = ChildFigures.Any(f => f.IsConnectionFigure)
                ? enmLineMeasurementSequence.LongTranLongTran
                : enmLineMeasurementSequence.None;
        }
    }
}
