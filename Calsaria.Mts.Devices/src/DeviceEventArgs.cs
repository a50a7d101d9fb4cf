/*
 * Defines value types passed to device event handlers. The first is a measured sample with raw and
 * corrected angle, scatter, slope, temperature and timestamp. The second is a pair of current and
 * previous zapper states, and the third is a laser error code with its text. Being structs, they
 * reach each handler as a separate copy, so the setters on the zapper and laser types change only
 * that copy.
 */
using System;

namespace Calsaria.Mts.Devices
{
    #region SMeasuredDataEventArgs

    /// <summary>
    /// Read-only after construction. default(SMeasuredDataEventArgs) gives zero numbers and
    /// DateTime.MinValue.
    /// </summary>
    public struct SMeasuredDataEventArgs
    {
        private double dblRawAngle;
        private double dblAngle;
        private double dblScattering;
        private double dblSquareSlope;
        private double dblTemperature;
        private DateTime dtDateTime;

        /// <summary>
        /// For sources without scatter or slope data. Both are stored as 0, so a reader cannot tell
        /// them apart from measured zeros.
        /// </summary>
        public SMeasuredDataEventArgs(double dblRawAngle, double dblAngle, double dblTemperature, DateTime dtDateTime)
        {
            this.dblRawAngle = dblRawAngle;
            this.dblAngle = dblAngle;
            this.dblScattering = 0;
            this.dblSquareSlope = 0;
            this.dblTemperature = dblTemperature;
            this.dtDateTime = dtDateTime;
        }

        public SMeasuredDataEventArgs(double dblRawAngle, double dblAngle, double dblScattering, double dblSquareSlope, double dblTemperature, DateTime dtDateTime)
        {
            this.dblRawAngle = dblRawAngle;
            this.dblAngle = dblAngle;
            this.dblScattering = dblScattering;
            this.dblSquareSlope = dblSquareSlope;
            this.dblTemperature = dblTemperature;
            this.dtDateTime = dtDateTime;
        }

        public double RawAngle
        {
            get { return dblRawAngle; }
        }

        public double Angle
        {
            get { return dblAngle; }
        }

        public double Scattering
        {
            get { return dblScattering; }
        }

        public double SquareSlope
        {
            get { return dblSquareSlope; }
        }

        public double Temperature
        {
            get { return dblTemperature; }
        }

        public DateTime DateTime
        {
            get { return dtDateTime; }
        }
    }

    #endregion

    #region SZapperStateEventArgs

    public struct SZapperStateEventArgs
    {
		#region FIELDS

		private bool blnCurrentState;
		private bool blnLastState;

		#endregion

		#region CONSTRUCTORS

	    /// <summary>
	    /// Carrying both states lets a handler detect a transition by comparing them.
	    /// </summary>
	    public SZapperStateEventArgs(bool blnCurrentState, bool blnLastState)
        {
			this.blnCurrentState = blnCurrentState;
			this.blnLastState = blnLastState;
        }

		#endregion

		#region PROPERTIES

		public bool CurrentState
		{
			get { return blnCurrentState; }
			set { blnCurrentState = value; }
		}

		public bool LastState
		{
			get { return blnLastState; }
			set { blnLastState = value; }
		}

		#endregion
    }

    #endregion

    #region SLaserErrorEventArgs

    public struct SLaserErrorEventArgs
    {
        private int intErrorCode;
        private string strErrorDescription;

        #region PROPERTIES

        public int ErrorCode
        {
            get { return intErrorCode; }
            set { intErrorCode = value; }
        }

        public string ErrorDescription
        {
            get { return strErrorDescription; }
            set { strErrorDescription = value; }
        }

        #endregion

        /// <summary>
        /// The description is stored as given and may be null, as it also is in
        /// default(SLaserErrorEventArgs).
        /// </summary>
        public SLaserErrorEventArgs(int intErrorCode, string strErrorDescription)
        {
            this.intErrorCode = intErrorCode;
            this.strErrorDescription = strErrorDescription;
        }
    }

    #endregion


}
