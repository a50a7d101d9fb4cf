/*
 * Pairs a CPoint3D location with a CSize3D size; both start at zero. The second constructor and
 * the setters store what they are given without checks, so a CPoint3D passed as location stays
 * shared with the caller.
 */
using System;

namespace Calsaria.Mts.Measurement
{
    [Serializable]
    public class CRectangle3D
    {
        #region Fields
        private CPoint3D ptLocation = new CPoint3D(0d, 0d, 0d);
	    private CSize3D szSize = new CSize3D(0d, 0d, 0d);
	    #endregion

        #region Properties

        public CPoint3D Location
        {
            get { return this.ptLocation; }
            set { this.ptLocation = value; }
        }

        public CSize3D Size
        {
	        get { return this.szSize; }
            set { this.szSize = value; }
        }
	
	    #endregion

        public CRectangle3D()
        {
            this.ptLocation = new CPoint3D(0d, 0d, 0d);
            this.szSize = new CSize3D(0d, 0d, 0d);
        }

        public CRectangle3D(CPoint3D ptLocation, CSize3D szSize)
        {
            this.ptLocation = ptLocation;
            this.szSize = szSize;
        }
       

    }
}
