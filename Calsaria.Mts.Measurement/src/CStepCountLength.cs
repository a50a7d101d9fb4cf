/*
 * Immutable holder for one step layout: a step count, a step distance and a border value, all
 * fixed by the constructor and exposed through read-only properties.
 */
namespace Calsaria.Mts.Measurement
{
    internal class CStepCountLength
    {
        #region Members
        private short shtStepCount;
        private decimal decStepDistance;
        private decimal decBorder;
        #endregion

        #region Constructors
        public CStepCountLength(short shtStepCount, decimal decStepDistance, decimal decBorder)
        {
            this.shtStepCount = shtStepCount;
            this.decStepDistance = decStepDistance;
            this.decBorder = decBorder;
        }
        #endregion

        #region Properties
        public short StepCount
        {
            get { return shtStepCount; }
        }

        /// <summary>
        /// Returns the step distance passed to the constructor, under the name StepLength.
        /// </summary>
        public decimal StepLength
        {
            get { return decStepDistance; }
        }

        public decimal Border
        {
            get { return decBorder; }
        }
        #endregion
    }
}
