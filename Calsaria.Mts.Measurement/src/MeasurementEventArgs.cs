/*
 * Defines the arguments passed to measurement event handlers: a completed step with optional angle
 * readings, a figure's assessment change, a change of measuring devices, and a user action that
 * can be cancelled. The first three are structs, so each handler call gets its own copy and
 * setters change only that copy. The figure, line, step and list objects they refer to are still
 * shared. The user action arguments are a class, so a Cancel set by a handler is seen by every
 * holder of that object. Several assessment constructors read their settings from a figure or from
 * the measurement's selected figure, so that figure must exist before they run.
 */
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Angles holds a reference to a list, so a handler that adds values changes the caller's list
    /// even though the struct itself is copied.
    /// </summary>
    public struct SMeasurementStepCompletedArgs
    {
        private CFigure objFigure;
        private CLine objLine;
        private CStep objStep;
        private System.Collections.Generic.List<double> lstAngles;
        private AngleUnit angleUnit;
        private UnitFormatSettings formatSettings;
        private string strInfo;

        /// <summary>
        /// The angle list is stored as passed, not copied, and Info starts empty.
        /// </summary>
        public SMeasurementStepCompletedArgs(CFigure objFigure, CLine objLine, CStep objStep, System.Collections.Generic.List<double> lstAngles, AngleUnit angleUnit, UnitFormatSettings formatSettings)
        {
            this.objFigure = objFigure;
            this.objLine = objLine;
            this.objStep = objStep;
            this.lstAngles = lstAngles;
            this.angleUnit = angleUnit;
            this.formatSettings = formatSettings;

            // Assigned because a struct constructor must set every field before it returns.
            this.strInfo = "";
        }

        /// <summary>
        /// Variant without angle data and without info text
        /// </summary>
        public SMeasurementStepCompletedArgs(CFigure objFigure, CLine objLine, CStep objStep)
            : this(objFigure, objLine, objStep, "")
        {
        }

        /// <summary>
        /// Variant without angle data: the angle list is empty, the unit is degrees, and the format
        /// settings are fixed.
        /// </summary>
        public SMeasurementStepCompletedArgs(CFigure objFigure, CLine objLine, CStep objStep, string strInfo)
        {
            this.objFigure = objFigure;
            this.objLine = objLine;
            this.objStep = objStep;
            // A fresh empty list lets handlers enumerate Angles without a null check when no
            // angles were taken.
            this.lstAngles = new System.Collections.Generic.List<double>();
            this.angleUnit = AngleUnit.Degree;
            this.formatSettings = new UnitFormatSettings(0, 2);
            this.strInfo = strInfo;
        }

		public CFigure Figure
		{
			get { return objFigure; }
			set { objFigure = value; }
		}

		public CLine Line
		{
			get { return objLine; }
			set { objLine = value; }
		}

		public CStep Step
		{
			get { return objStep; }
			set { objStep = value; }
		}

		public System.Collections.Generic.List<double> Angles
		{
			get { return lstAngles; }
			set { lstAngles = value; }
		}

        public AngleUnit AngleUnit
        {
            get { return angleUnit; }
            set { angleUnit = value; }
        }

        public UnitFormatSettings FormatSettings
		{
            get { return formatSettings; }
            set { formatSettings = value; }
        }

        public string Info
        {
            get { return strInfo; }
            set { strInfo = value; }
        }
    }

    /// <summary>
    /// Only the two constructors that take the camera and zoom flags as parameters can set them to
    /// true; every other constructor sets both to false.
    /// </summary>
    public struct SFigureAssessmentChangedArgs
    {
        private CMeasurement objMeasurement;
        private CFigure objFigure;
        private enmAssessmentMethod assessmentMethod;
        private enmAssessmentType assessmentType;
        private enmAssessmentMode assessmentMode;
        private enmViewMode3D viewMode3D;
        private bool blnSetCameraPosition;
        private bool blnZoomFigure;

        public CMeasurement Measurement
        {
            get { return objMeasurement; }
            set { objMeasurement = value; }
        }

        public CFigure Figure
        {
            get { return objFigure; }
            set { objFigure = value; }
        }

        /// <summary>
        /// Read-only, unlike the other members, so a handler cannot change the assessment method.
        /// </summary>
        public enmAssessmentMethod AssessmentMethod
        {
            get { return assessmentMethod; }
        }

        public enmAssessmentType AssessmentType
        {
			get { return assessmentType; }
			set { assessmentType = value; }
        }

		public enmAssessmentMode AssessmentMode
		{
			get { return assessmentMode; }
			set { assessmentMode = value; }
		}

		public enmViewMode3D ViewMode3D
		{
			get { return viewMode3D; }
			set { viewMode3D = value; }
		}

		public bool SetCameraPosition
		{
			get { return blnSetCameraPosition; }
			set { blnSetCameraPosition = value; }
		}

		public bool ZoomFigure
		{
			get { return blnZoomFigure; }
			set { blnZoomFigure = value; }
		}

        public SFigureAssessmentChangedArgs(CMeasurement objMeasurement, CFigure objFigure, enmAssessmentMethod assessmentMethod, enmAssessmentType assessmentType, enmAssessmentMode assessmentMode, enmViewMode3D viewMode3D, bool blnSetCameraPosition, bool blnZoomFigure)
        {
            this.objMeasurement = objMeasurement;
            this.objFigure = objFigure;
            this.assessmentMethod = assessmentMethod;
            this.assessmentType = assessmentType;
            this.assessmentMode = assessmentMode;
            this.viewMode3D = viewMode3D;
            this.blnSetCameraPosition = blnSetCameraPosition;
            this.blnZoomFigure = blnZoomFigure;
        }

		public SFigureAssessmentChangedArgs(CFigure objFigure, enmAssessmentMethod assessmentMethod, enmAssessmentType assessmentType, enmAssessmentMode assessmentMode, enmViewMode3D viewMode3D)
		{
			// The measurement comes from the figure, so passing a null figure throws here.
			this.objMeasurement = objFigure.ParentMeasurement;
			this.objFigure = objFigure;
			this.assessmentMethod = assessmentMethod;
			this.assessmentType = assessmentType;
			this.assessmentMode = assessmentMode;
			this.viewMode3D = viewMode3D;
			this.blnSetCameraPosition = false;
			this.blnZoomFigure = false;
		}

		/// <summary>
		/// The assessment type is set to Unknown, and the other settings are taken from the figure.
		/// The figure must not be null.
		/// </summary>
		public SFigureAssessmentChangedArgs(CFigure objFigure)
		{
			this.objMeasurement = objFigure.ParentMeasurement;
			this.objFigure = objFigure;
			this.assessmentMethod = objFigure.AssessmentMethod;
			this.assessmentType = enmAssessmentType.Unknown;
			this.assessmentMode= objFigure.AssessmentMode;
			this.viewMode3D = objFigure.ViewMode3D;
			this.blnSetCameraPosition = false;
			this.blnZoomFigure = false;
		}

		/// <summary>
		/// SelectedFigure must be set, since its mode and view settings are read; a measurement
		/// with nothing selected throws NullReferenceException.
		/// </summary>
		public SFigureAssessmentChangedArgs(CMeasurement objMeasurement)
		{
			this.objMeasurement = objMeasurement;
			this.objFigure = objMeasurement.SelectedFigure;
			// The assessment method comes from the measurement, while the mode and view mode come
			// from its selected figure.
			this.assessmentMethod = objMeasurement.AssessmentMethod;
			this.assessmentType = enmAssessmentType.Unknown;
			// objFigure here is the field assigned from SelectedFigure two lines above, not a
			// parameter.
			this.assessmentMode = objFigure.AssessmentMode;
			this.viewMode3D = objFigure.ViewMode3D;
			this.blnSetCameraPosition = false;
			this.blnZoomFigure = false;
		}

		/// <summary>
		/// Same lookup as the single-argument measurement constructor, except that the camera and
		/// zoom flags come from the caller.
		/// </summary>
		public SFigureAssessmentChangedArgs(CMeasurement objMeasurement, bool blnSetCameraPosition, bool blnZoomFigure)
		{
			this.objMeasurement = objMeasurement;
			this.objFigure = objMeasurement.SelectedFigure;
			this.assessmentMethod = objMeasurement.AssessmentMethod;
			this.assessmentType = enmAssessmentType.Unknown;
			this.assessmentMode = objFigure.AssessmentMode;
			this.viewMode3D = objFigure.ViewMode3D;
			this.blnSetCameraPosition = blnSetCameraPosition;
			this.blnZoomFigure = blnZoomFigure;
		}
	}

	/// <summary>
	/// Holds six device references for the longitudinal, transversal and diagonal directions, all
	/// set through the constructors.
	/// </summary>
	public struct SMeasurementDeviceChangedArgs
	{
		private Calsaria.Mts.Devices.CMeasurementDevice mdLongitudinal;
		private Calsaria.Mts.Devices.CMeasurementDevice rdLongitudinal;
		private Calsaria.Mts.Devices.CMeasurementDevice mdTransversal;
		private Calsaria.Mts.Devices.CMeasurementDevice rdTRansversal;
		private Calsaria.Mts.Devices.CMeasurementDevice mdDiagonal;
		private Calsaria.Mts.Devices.CMeasurementDevice rdDiagonal;

		public SMeasurementDeviceChangedArgs(Devices.CMeasurementDevice mdLongitudinal, Devices.CMeasurementDevice rdLongitudinal, Devices.CMeasurementDevice mdTransversal, Devices.CMeasurementDevice rdTransversal, Devices.CMeasurementDevice mdDiagonal, Devices.CMeasurementDevice rdDiagonal)
		{
			this.mdLongitudinal = mdLongitudinal;
			this.rdLongitudinal = rdLongitudinal;
			this.mdTransversal = mdTransversal;
			// The rdTransversal parameter is stored in the field spelled rdTRansversal.
			this.rdTRansversal = rdTransversal;
			this.mdDiagonal = mdDiagonal;
			this.rdDiagonal = rdDiagonal;
		}

		/// <summary>
		/// Only the two measuring devices are set; all reference and diagonal devices are null.
		/// </summary>
		public SMeasurementDeviceChangedArgs(Devices.CMeasurementDevice mdLongitudinal, Devices.CMeasurementDevice mdTransversal)
		{
			this.mdLongitudinal = mdLongitudinal;
			this.mdTransversal = mdTransversal;

			// These fields are assigned null explicitly because a struct constructor has to set
			// every field.
			rdLongitudinal = null;
			rdTRansversal = null;
			mdDiagonal = null;
			rdDiagonal = null;
		}
	}

	/// <summary>
	/// A class rather than a struct, so the raiser and all handlers share one instance and a Cancel
	/// set by any handler stays set.
	/// </summary>
	public class CPerformUserActionEventArgs
	{
		private enmUserAction userAction;
		private bool blnCancel;

		public enmUserAction UserAction 
		{
			get { return userAction; }
			set { userAction = value; }
		}

		public bool Cancel
		{
			get { return blnCancel; }
			set { blnCancel = value; }
		}

		/// <summary>
		/// Cancel starts out false, and a handler sets it to stop the action.
		/// </summary>
		public CPerformUserActionEventArgs (enmUserAction userAction)
		{
			this.userAction = userAction;

			blnCancel = false;
		}
	}
}
