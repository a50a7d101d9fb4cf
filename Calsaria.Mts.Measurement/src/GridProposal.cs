using System;
using System.Data;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Proposes how a line over a plate is stepped: every step count whose step length, rounded
    /// down to the round step, lies in the range of the measurement base. The feet of the base
    /// stay on the plate (a border of the contact length) unless HasBorder is off.
    /// Table rows: NrSteps (int), StepLength, Gridsize (count * length), BorderToGrid (offset of
    /// the first point from the plate edge so the grid is centred).
    /// </summary>
    internal class GridProposal
    {
        private readonly double dblRoundStep;
        private readonly double dblOverlapping;

        public DataTable dtGridProposal;

        public bool IsLengthUnitInch { get; set; }
        /// <summary>Contact area length of the base along the line</summary>
        public double BaseAreaLong { get; set; }
        /// <summary>Contact area width of the base across the line</summary>
        public double BaseAreaTrans { get; set; }
        public bool Flexbase { get; set; }
        public double BaselengthMax { get; set; }
        public double BaselengthMin { get; set; }
        public double StepFlex { get; set; }
        /// <summary>Length of the plate along the line</summary>
        public double Plate { get; set; }
        public bool EvenNrSteps { get; set; }
        public bool HasBorder { get; set; } = true;

        /// <summary>
        /// Step lengths are multiples of the round step. A fixed base allows step lengths from its
        /// length less the overlapping up to its length.
        /// </summary>
        public GridProposal(double dblRoundStep, double dblOverlapping)
        {
            this.dblRoundStep = Math.Abs(dblRoundStep);
            this.dblOverlapping = Math.Abs(dblOverlapping);
        }

        public bool CalculateGridProposal(bool blnAppend)
        {
            if (dtGridProposal == null || !blnAppend)
            {
                dtGridProposal = new DataTable("GridProposal");
                dtGridProposal.Columns.Add("NrSteps", typeof(int));
                dtGridProposal.Columns.Add("StepLength", typeof(double));
                dtGridProposal.Columns.Add("Gridsize", typeof(double));
                dtGridProposal.Columns.Add("BorderToGrid", typeof(double));
            }

            double dblMax = BaselengthMax;
            double dblMin = Flexbase ? BaselengthMin : BaselengthMax - dblOverlapping;
            double dblUsable = Plate - (HasBorder ? BaseAreaLong : 0);
            if (dblMax <= 0 || dblUsable <= 0 || dblMin > dblMax)
                return dtGridProposal.Rows.Count > 0;
            if (dblMin <= 0)
                dblMin = Math.Min(dblMax, dblRoundStep > 0 ? dblRoundStep : dblMax);

            int intMaxSteps = (int)Math.Floor(dblUsable / dblMin);
            for (int intSteps = 1; intSteps <= intMaxSteps; intSteps++)
            {
                if (EvenNrSteps && intSteps % 2 != 0)
                    continue;

                double dblStep = dblUsable / intSteps;
                if (dblRoundStep > 0)
                    dblStep = Math.Floor(dblStep / dblRoundStep + 1e-9) * dblRoundStep;
                if (dblStep < dblMin - 1e-9 || dblStep > dblMax + 1e-9 || dblStep <= 0)
                    continue;

                double dblDistance = intSteps * dblStep;
                dtGridProposal.Rows.Add(intSteps, dblStep, dblDistance, (Plate - dblDistance) / 2);
            }
            return dtGridProposal.Rows.Count > 0;
        }
    }
}
