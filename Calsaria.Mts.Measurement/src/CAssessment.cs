using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Calsaria.Mts.Database;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Xml;
using HelixToolkit.Wpf;
using Calsaria.Mts.Measurement.Properties;
using Visual3D = System.Windows.Media.Media3D.Visual3D;

namespace Calsaria.Mts.Measurement {
    /// <summary>
    /// Represents an assessment of a figure, e.g. its flatness, straightness or squareness.
    /// </summary>
    public class CAssessment : CDatabase, ICloneable {
        #region Class fields

        /// <summary>
        ///     Store the assessment ID
        /// </summary>
        private int? intID;

        private string strAssessmentName = "";
        private string strAssessmentTypeName = "";

        /// <summary>
        /// Store the assessment's parent figure.
        /// </summary>
        private CFigure objParentFigure;

        private enmAssessmentType assessmentType;
        private enmMeasurementDirection measurementDirection;

        /// <summary>
        /// Store the assessment's image.
        /// </summary>
        private Image imgImage;

        private enmLineType lineType;
        private List<CFigure> objChainedFigures = new List<CFigure>();
        private bool blnApplyToFigure = true;
        private bool blnOnlyDeviationCalculation;
        private byte bytSortOrder;
        private List<CAssessmentValue> lstAssessmentValues = new List<CAssessmentValue>();

        ///<summary>
        ///Store whether the assessment is a second figure assessment.
        ///</summary>
        private bool blnIsSecondFigureAssessment;

        private CFigureDeviceList lstFigureDevices = new CFigureDeviceList();

        #endregion

        #region Class ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessment"/> class. Used to initialize built in alignments.
        /// </summary>
        /// <param name="blnIsBuiltInAssessment">if set to <c>true</c> [BLN is built in assessment].</param>
        /// <param name="strAssessmentName">Name of the STR assessment.</param>
        /// <param name="assessmentType">Type of the assessment.</param>
        /// <param name="imgImage">The img image.</param>
        /// <param name="objChainedFigures">The obj chained figures.</param>
        /// <param name="lineType">The line type.</param>
        /// <remarks>USE ONLY FOR BUILT IN ALIGNMENTS</remarks>
        public CAssessment(bool blnIsBuiltInAssessment, string strAssessmentName, enmAssessmentType assessmentType, Image imgImage,
            List<CFigure> objChainedFigures, enmLineType lineType) {
            // The built-in flag is accepted but not stored, and the ID stays null, so a later Save
            // inserts.
            this.strAssessmentName = strAssessmentName;
            this.assessmentType = assessmentType;
            this.imgImage = imgImage;
            // The caller's list is kept by reference, not copied, so changes made by either side
            // are seen by both.
            this.objChainedFigures = objChainedFigures;
            this.lineType = lineType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessment"/> class.
        /// </summary>
        /// <param name="blnIsBuiltInAssessment">if set to <c>true</c> [BLN is built in assessment].</param>
        /// <param name="strAssessmentName">Name of the STR assessment.</param>
        /// <param name="assessmentType">Type of the assessment.</param>
        /// <param name="imgImage">The img image.</param>
        /// <param name="objChainedFigures">The obj chained figures.</param>
        public CAssessment(bool blnIsBuiltInAssessment, string strAssessmentName, enmAssessmentType assessmentType, Image imgImage,
            List<CFigure> objChainedFigures) {
            this.strAssessmentName = strAssessmentName;
            this.assessmentType = assessmentType;
            this.imgImage = imgImage;
            this.objChainedFigures = objChainedFigures;
        }

        public CAssessment(string strAssessmentName, enmAssessmentType assessmentType, Image imgImage) {
            this.strAssessmentName = strAssessmentName;
            this.assessmentType = assessmentType;
            this.imgImage = imgImage;
        }

        public CAssessment(string strAssessmentName, enmAssessmentType assessmentType, enmMeasurementDirection measurementDirection,
            Image imgImage) {
            this.strAssessmentName = strAssessmentName;
            this.assessmentType = assessmentType;
            this.measurementDirection = measurementDirection;
            this.imgImage = imgImage;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CAssessment" /> class.
        /// </summary>
        /// <param name="objParentFigure">The parent figure.</param>
        /// <param name="dr">The DataRow that contains the assessment data. </param>
        /// <param name="cn">The database connection.</param>
        public CAssessment(CFigure objParentFigure, DataRow dr, SqlCeConnection cn) {
            // The connection must be set before InitObjectData, because loading the chained
            // figures and values queries the database.
            Connection = cn;
            this.objParentFigure = objParentFigure;
            InitObjectData(dr);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessment"/> class.
        /// </summary>
        /// <param name="objParentFigure">The parent figure.</param>
        /// <param name="xn">The XmlNode that holds the assessment data.</param>
        public CAssessment(CFigure objParentFigure, XmlNode xn) {
            // The parent must be set before ReadXml, because the chained figures are resolved
            // among its child figures.
            ParentFigure = objParentFigure;
            ReadXml(xn);
        }

        #endregion

        #region Class properties

        public int? ID {
            get { return intID; }
            set { intID = value; }
        }

        /// <summary>
        ///     Gets or sets the assessment's parent figure.
        /// </summary>
        /// <value>The assessment's parent figure.</value>
        public CFigure ParentFigure {
            get { return objParentFigure; }
            set { objParentFigure = value; }
        }

        /// <summary>
        ///     Gets or sets the name of the assessment.
        /// </summary>
        /// <value>The name of the assessment.</value>
        public string AssessmentName {
            // The getter derives the name from the assessment type, so the stored name set here is
            // only saved and exported, never returned.
            get { return GetAssessmentName(); }
            set { strAssessmentName = value; }
        }

        /// <summary>
        ///     Gets the name of the assessment type.
        /// </summary>
        /// <value>The name of the assessment type.</value>
        public string AssessmentTypeName {
            get { return strAssessmentTypeName; }
        }

        /// <summary>
        ///     Gets the assessment type.
        /// </summary>
        /// <value>The assessment type.</value>
        public enmAssessmentType AssessmentType {
            get { return assessmentType; }
        }

        /// <summary>
        ///     Gets or sets the assessment's image.
        /// </summary>
        /// <value>The assessment's image.</value>
        public Image Image {
            get { return imgImage; }
            set { imgImage = value; }
        }

        /// <summary>
        ///     Gets or sets the assessment's Measurement direction.
        /// </summary>
        /// <value>The assessment's Measurement direction.</value>
        public enmMeasurementDirection MeasurementDirection {
            get { return measurementDirection; }
            set { measurementDirection = value; }
        }

        /// <summary>
        ///     Gets or sets the chained figures.
        /// </summary>
        /// <value>The chained figures.</value>
        public List<CFigure> ChainedFigures {
            get { return objChainedFigures; }
            set { objChainedFigures = value; }
        }

        /// <summary>
        ///     Gets or sets a value representing which Line is used for the assessment
        /// </summary>
        /// <value>The represented Line.</value>
        public enmLineType LineType {
            get { return lineType; }
            set { lineType = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [apply to figure].
        /// </summary>
        /// <value><c>true</c> if [apply to figure]; otherwise, <c>false</c>.</value>
        public bool ApplyToFigure {
            get { return blnApplyToFigure; }
            set { blnApplyToFigure = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the assessment is a deviation calculation only.
        /// </summary>
        /// <value><c>true</c> if only deviations are calculated; otherwise, <c>false</c>.</value>
        public bool OnlyDeviationCalculation {
            get { return blnOnlyDeviationCalculation; }
            set { blnOnlyDeviationCalculation = value; }
        }

        /// <summary>
        /// Gets or sets the sortorder of the assessment to be displayed in the UI.
        /// </summary>
        /// <value>The position in the UI.</value>
        public byte SortOrder {
            get { return bytSortOrder; }
            set { bytSortOrder = value; }
        }

        /// <summary>
        ///     Gets the first figure in the chain.
        /// </summary>
        /// <value>The first figure in the chain.</value>
        public CFigure FirstFigure {
            get {
                // An empty chain gives null rather than throwing.
                if (objChainedFigures.Count > 0)
                    return objChainedFigures[0];
                else
                    return null;
            }
        }

        /// <summary>
        ///     Gets the last figure in the chain.
        /// </summary>
        /// <value>The last figure in the chain.</value>
        public CFigure LastFigure {
            get {
                if (objChainedFigures.Count > 0)
                    return objChainedFigures[objChainedFigures.Count - 1];
                else
                    return null;
            }
        }
        
        /// <summary>
        ///     Caculated values of the ssessment.
        /// </summary>
        /// <value>Calculated values of the ssessment.</value>
        public List<CAssessmentValue> AssessmentValues {
            get { return lstAssessmentValues; }
        }

      
        ///<summary>
        /// Gets or sets the associated line.
        ///</summary>
        public CLine AssociatedLine { get; set; }

        public Visual3D UIelement { get; set; }

        /// <summary>
        /// Gets or sets whether the assessment is a second figure assessment.
        /// </summary>
        public bool IsSecondFigureAssessment {
            get { return blnIsSecondFigureAssessment; }
            set { blnIsSecondFigureAssessment = value; }
        }

        public CFigureDeviceList FigureDevices {
            get {
                return lstFigureDevices;
            }
            set {
                lstFigureDevices = value;
            }
        }

        #endregion

        #region Class methods

        #region IO methods

        /// <summary>
        /// Reads the assessment data from the <see cref="DataRow"/> into the CAssessment class.
        /// </summary>
        /// <param name="dr">The DataRow that contains the assessment data.</param>
        /// <returns><c>true</c> if the assessment data has been transferred into the object.</returns>
        private bool InitObjectData(DataRow dr) {
            if (dr == null)
                return false;

            intID = Convert.ToInt32(dr["id"]);
            // The stored type and direction are small integers cast straight to the enums; an
            // undefined number gives an enum value with no named member.
            assessmentType = (enmAssessmentType) Convert.ToInt16(dr["id_assessment_type"]);
            measurementDirection = (enmMeasurementDirection) Convert.ToInt16(dr["direction"]);
            strAssessmentName = Convert.ToString(dr["assessment_name"]);
            strAssessmentTypeName = Convert.ToString(dr["assessment_type_name"]);
            // The cast throws if the image column holds DBNull.
            imgImage = ByteArrayToImage((byte[]) dr["assessment_image"]);
            lineType = (enmLineType) Convert.ToByte(dr["line_type"]);
            blnApplyToFigure = Convert.ToBoolean(dr["apply_to_figure"]);
            blnOnlyDeviationCalculation = Convert.ToBoolean(dr["only_deviation_calculation"]);
            bytSortOrder = Convert.ToByte(dr["sort_order"]);
            // The chained figures and values are loaded after the ID is read, since both queries
            // filter on it.
            LoadChainedFigures();
            LoadAssessmentValues();
            // This replaces the image just read from the database with a built-in resource picked
            // by type and direction; for types without a resource the result is null.
            imgImage = GetAssessmentImage();
            return true;
        }

        /// <summary>
        /// Returns the assessment name for the assessment's type.
        /// </summary>
        /// <returns>The assessment name.</returns>
        private string GetAssessmentName() {
            return GetAssessmentName(AssessmentType);
        }
        /// <summary>
        /// Returns the assessment name for a given assessment type.
        /// </summary>
        /// <param name="assessmentType">Type of the assessment.</param>
        /// <returns>The assessment name.</returns>
        private string GetAssessmentName(enmAssessmentType assessmentType) {
            switch (assessmentType) {
                case enmAssessmentType.AlignmentHelp:
                    return Translation.txt_alignment_help;
                case enmAssessmentType.ClosingError:
                    // ClosingError and Flatness use the enum's scripted translation, while the
                    // other types use fixed translation texts.
                    return enmAssessmentType.ClosingError.ScriptedTranslation();
                case enmAssessmentType.Coplanarity:
                    return Translation.txt_parallelism;
                case enmAssessmentType.CorrectionIndex:
                    return Translation.txt_index_of_correction;
                case enmAssessmentType.Flatness:
                    return enmAssessmentType.Flatness.ScriptedTranslation();
                case enmAssessmentType.FlatnessQuality:
                    return Translation.txt_flatness_standards;
                case enmAssessmentType.ObjectInclination:
                    // Inclination is named as resulting inclination only for the multi-direction
                    // case.
                    return MeasurementDirection == enmMeasurementDirection.MultiDirection ? Translation.txt_resulting_inclination : Translation.txt_inclination;
                case enmAssessmentType.Parallelism:
                    return Translation.txt_parallelism;
                case enmAssessmentType.Pitch:
                    return Translation.txt_pitch;
                case enmAssessmentType.Roll:
                    return Translation.txt_roll;
                case enmAssessmentType.SelectedLineStraightness:
                    return "Selected Line streightness";
                case enmAssessmentType.Squareness:
                    return Translation.txt_squareness;
                case enmAssessmentType.Straightness:
                    return Translation.txt_straightness;
                case enmAssessmentType.Unknown:
                    return Translation.txt_unknown;
                case enmAssessmentType.VerticalDeflection:
                    return Translation.txt_vertical_deflection;
                case enmAssessmentType.Yaw:
                    return Translation.txt_yaw;
                default:
                    // Types not listed fall back to translating the type name loaded from the
                    // database, which is empty for objects not loaded from a row.
                    return CMts.TranslateScriptedValue(Resources.ResourceManager, AssessmentTypeName);
            }
        }


        /// <summary>
        /// Returns a name with an axis or line suffix only for straightness; every other type gives
        /// an empty string.
        /// </summary>
        public string GetAssessmentDisplayName() {
            string strDisplayName = "";

          
            switch (assessmentType) {
                case enmAssessmentType.Straightness:
                    // Abs maps negative directions to their positive axis, so both signs get the
                    // same suffix.
                    switch (measurementDirection.Abs()) {
                        case enmMeasurementDirection.PosX:
                            strDisplayName = assessmentType.ScriptedTranslation() + " X";
                            break;
                        case enmMeasurementDirection.PosY:
                            strDisplayName = assessmentType.ScriptedTranslation() + " Y";
                            break;
                        case enmMeasurementDirection.PosZ:
                            strDisplayName = assessmentType.ScriptedTranslation() + " Z";
                            break;
                    }
                    // The line type is checked after the direction, so a reference line or second
                    // line overrides the axis suffix; for example, straightness in Y on the second
                    // line becomes "... L2".
                    switch (lineType) {
                       case enmLineType.ReferenceLine:
                       case enmLineType.SecondReferenceLine:
                            strDisplayName = assessmentType.ScriptedTranslation() + " L1";
                            break;
                        case enmLineType.SecondLine:
                        case enmLineType.SecondTransversalLine:
                            strDisplayName = assessmentType.ScriptedTranslation() + " L2";
                            break;
                    }
                    break;
            }


            return strDisplayName;
        }

        /// <summary>
        /// Returns the image of the assessment object.
        /// </summary>
        /// <returns>The assessment image.</returns>
        private Image GetAssessmentImage() {
            switch (assessmentType) {
                case enmAssessmentType.Straightness:
                    // The diagonal direction has its own image here but no display-name suffix.
                    switch (measurementDirection.Abs()) {
                        case enmMeasurementDirection.PosX:
                            return Resources.img_result_straightness_x;
                        case enmMeasurementDirection.PosY:
                            return Resources.img_result_straightness_y;
                        case enmMeasurementDirection.PosZ:
                            return Resources.img_result_straightness_z;
                        case enmMeasurementDirection.PosDiagonal:
                            return Resources.img_result_straightness_d;
                        default:
                            return Resources.img_result_straightness;
                    }
                case enmAssessmentType.Flatness:
                    return Resources.img_result_flatness;
                case enmAssessmentType.Squareness:
                    return Resources.img_result_squareness;
                case enmAssessmentType.AlignmentHelp:
                    return Resources.img_alignment_help_limit_32;
                case enmAssessmentType.ClosingError:
                    return Resources.img_closing_error;
                case enmAssessmentType.Coplanarity:
                    return Resources.img_result_parallelism;
                case enmAssessmentType.CorrectionIndex:
                    return Resources.img_result_correction_index;
                case enmAssessmentType.FlatnessQuality:
                    return Resources.img_result_flatness_quality_32;
                case enmAssessmentType.Parallelism:
                    switch (measurementDirection.Abs()) {
                        case enmMeasurementDirection.PosX:
                            return Resources.img_parallelism_x;
                        case enmMeasurementDirection.PosY:
                            return Resources.img_parallelism_y;
                        case enmMeasurementDirection.PosZ:
                            return Resources.img_parallelism_z;
                        default:
                            return Resources.img_result_parallelism;
                    }
                case enmAssessmentType.Pitch:
                    return Resources.img_pitch_32;
                case enmAssessmentType.Roll:
                    return Resources.img_roll_32;
                case enmAssessmentType.Yaw:
                    return Resources.img_yaw_32;
                case enmAssessmentType.SelectedLineStraightness:
                    return Resources.img_result_straightness;
                case enmAssessmentType.VerticalDeflection:
                    return Resources.img_result_vertical_deflection;
                case enmAssessmentType.HighestPoint:
                    return Resources.img_result_highest_point;
                case enmAssessmentType.LowestPoint:
                    return Resources.img_result_lowest_point;
                default:
                    return null;
            }
        }

        #endregion

        #region Save and Load data
        
        /// <summary>
        /// Saves the assessment object.
        /// </summary>
        /// <returns><c>true</c> if the assessment object has been saved.</returns>
        public bool Save() {
            // The assessment row is saved first so that the ID used by the figure and value rows
            // exists. If that save fails, the error is shown and the later steps are skipped.
            if (!AssessmentAddDB())
                return false;
            SaveChainedFigures();
            SaveAssessmentValues();
            return true;
        }

        /// <summary>
        /// Loads the chained figures from the database.
        /// </summary>
        private void LoadChainedFigures() {
            // The ID is concatenated into the SQL text; a null ID gives "= ", which is not valid
            // SQL.
            foreach (DataRow drChainedFigure in GetDatabaseData("SELECT * FROM figure_assessment_figures WHERE id_figure_assessment = " + intID, "figure_assessment_figures").Rows) {
                int intFigureID = Convert.ToInt32(drChainedFigure["id_figure"]);
                // Find returns null for a figure that is not among the parent's children, and that
                // null is still added to the chain.
                objChainedFigures.Add(objParentFigure.ChildFigures.Find(f => f.ID == intFigureID));
            }
        }
        
        /// <summary>
        /// Loads the assessment values from the database.
        /// </summary>
        private void LoadAssessmentValues() {
            using (DataTable dtAssessmentValues = GetDatabaseData("SELECT * FROM figure_assessment_values WHERE id_figure_assessment = " + intID, "figure_assessment_values")) {
                foreach (DataRow dr in dtAssessmentValues.Rows) {
                    lstAssessmentValues.Add(new CAssessmentValue(dr));
                }
            }
        }
        
        /// <summary>
        /// Saves the chanined figures in the database.
        /// </summary>
        private void SaveChainedFigures() {
            // Existing rows are removed first, so an empty chain writes nothing and leaves no rows.
            ExecuteNonQuery("DELETE FROM figure_assessment_figures WHERE id_figure_assessment = @id_figure_assessment",
                new List<SqlCeParameter>() { new SqlCeParameter("@id_figure_assessment", SqlDbType.Int) { Value = intID } });
            if (objChainedFigures.Count == 0)
                return;

            short shtSequence = 0;
            foreach (CFigure objChainedFigure in objChainedFigures) {
                // The sequence is one-based and follows the list order: the first figure gets 1.
                shtSequence++;
                AssessmentChainedFigureAddDB(objChainedFigure, shtSequence);
            }
        }

        /// <summary>
        /// Saves the assessment values in the database.
        /// </summary>
        private void SaveAssessmentValues() {
            // With no values, the old rows in the database are kept, because the delete below is
            // skipped.
            if (lstAssessmentValues.Count == 0)
                return;

            // All existing value rows for this assessment are deleted before the values are saved
            // again, so the values saved below are the only rows left.
            ExecuteNonQuery("DELETE FROM figure_assessment_values WHERE id_figure_assessment =" + intID);
            foreach (CAssessmentValue figureAssessmentValue in lstAssessmentValues) {
                // Each value is linked to this assessment's ID and connection before it is saved,
                // since it has no connection of its own.
                figureAssessmentValue.AssessmentID = intID;
                figureAssessmentValue.Connection = Connection;
                figureAssessmentValue.Save();
            }
        }

        /// <summary>
        /// Saves the assessment object in the database.
        /// </summary>
        /// <returns><c>true</c> if the assessment row has been saved.</returns>
        private bool AssessmentAddDB() {
            try {
                CTrace.TraceStartMethod();
                SqlCeParameter parameterId = new SqlCeParameter("@id", SqlDbType.Int) {Value = intID};
                // A null parent figure throws here, and the catch only reports it.
                SqlCeParameter parameterFigureId = new SqlCeParameter("@id_figure", SqlDbType.Int) {Value = objParentFigure.ID};
                // The enums are passed as their values into tiny and small integer columns, so
                // their numbers must fit those ranges.
                SqlCeParameter parameterAssessmentTypeId = new SqlCeParameter("@id_assessment_type", SqlDbType.TinyInt) {Value = assessmentType};
                SqlCeParameter parameterDirection = new SqlCeParameter("@direction", SqlDbType.TinyInt) {Value = measurementDirection};
                SqlCeParameter parameterAssessmentName = new SqlCeParameter("@assessment_name", SqlDbType.NVarChar, 40) {Value = strAssessmentName};
                SqlCeParameter paramterLineType = new SqlCeParameter("@line_type", SqlDbType.SmallInt) {Value = lineType};
                SqlCeParameter paramterApplyToFigures = new SqlCeParameter("@apply_to_figure", SqlDbType.Bit) {Value = blnApplyToFigure};
                SqlCeParameter paramterOnlyDeviationCalculation = new SqlCeParameter("@only_deviation_calculation", SqlDbType.Bit) {Value = blnOnlyDeviationCalculation};
                SqlCeParameter paramterSortOrder = new SqlCeParameter("@sort_order", SqlDbType.TinyInt) {Value = bytSortOrder};
                SqlCeCommand cmdFigureAssessmentSave = new SqlCeCommand("", Connection);
                cmdFigureAssessmentSave.Parameters.Add(parameterId);
                cmdFigureAssessmentSave.Parameters.Add(parameterFigureId);
                cmdFigureAssessmentSave.Parameters.Add(parameterAssessmentTypeId);
                cmdFigureAssessmentSave.Parameters.Add(parameterDirection);
                cmdFigureAssessmentSave.Parameters.Add(parameterAssessmentName);
                cmdFigureAssessmentSave.Parameters.Add(paramterLineType);
                cmdFigureAssessmentSave.Parameters.Add(paramterApplyToFigures);
                cmdFigureAssessmentSave.Parameters.Add(paramterOnlyDeviationCalculation);
                cmdFigureAssessmentSave.Parameters.Add(paramterSortOrder);

                string strSQLCommand = "";
                
                //do an update if the id is set, otherwise insert
                if (intID.HasValue) {
                    strSQLCommand = "UPDATE figure_assessments SET ";
                    strSQLCommand += "id_figure = @id_figure,";
                    strSQLCommand += "id_assessment_type = @id_assessment_type,";
                    strSQLCommand += "direction = @direction,";
                    strSQLCommand += "assessment_name = @assessment_name,";
                    strSQLCommand += "line_type = @line_type, ";
                    strSQLCommand += "apply_to_figure=@apply_to_figure,";
                    strSQLCommand += "only_deviation_calculation=@only_deviation_calculation,";
                    strSQLCommand += "sort_order = @sort_order ";
                    strSQLCommand += "WHERE id = @id";
                    cmdFigureAssessmentSave.CommandText = strSQLCommand;
                    // Zero rows updated means the row is gone; execution then falls through to
                    // insert a new row and takes its new identity.
                    if (cmdFigureAssessmentSave.ExecuteNonQuery() > 0) {
                        cmdFigureAssessmentSave.Dispose();
                        cmdFigureAssessmentSave = null;
                        return true;
                    }
                }

                strSQLCommand = "INSERT figure_assessments (";
                strSQLCommand +=
                    "id_figure,id_assessment_type,direction,assessment_name, line_type, apply_to_figure, only_deviation_calculation, sort_order) VALUES ";
                strSQLCommand +=
                    "(@id_figure, @id_assessment_type, @direction, @assessment_name,@line_type,@apply_to_figure,@only_deviation_calculation,@sort_order)";
                cmdFigureAssessmentSave.CommandText = strSQLCommand;
                cmdFigureAssessmentSave.ExecuteNonQuery();
                intID = GetIdentity();
                return true;
            }
            catch (Exception ex) {
                ErrorEventArguments err = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(ex, err);
                CException.ShowException(err);
                return false;
            }
            finally {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Saves the chained assessment figure in the database.
        /// </summary>
        /// <param name="objChainedFigure">The chained figure.</param>
        /// <param name="shtSequence">The position of the figure in the chain.</param>
        /// <returns><c>true</c> if the chained figure is stored in the database.</returns>
        private bool AssessmentChainedFigureAddDB(CFigure objChainedFigure, short shtSequence) {
            SqlCeParameter parameterFigureAssessmentId = new SqlCeParameter("@id_figure_assessment", SqlDbType.Int) { Value = intID };
            SqlCeParameter parameterFigureId = new SqlCeParameter("@id_figure", SqlDbType.Int) { Value = objChainedFigure.ID };
            SqlCeParameter parameteSequence = new SqlCeParameter("@sequence", SqlDbType.TinyInt) { Value = shtSequence };
            SqlCeCommand cmdFigureAssessmentFigureSave = new SqlCeCommand("", Connection);

            try {
                // Check if there are already values inserted
                string strSql = "SELECT * FROM figure_assessment_figures WHERE id_figure_assessment=@id_figure_assessment AND id_figure=@id_figure";
                cmdFigureAssessmentFigureSave.CommandText = strSql;
                cmdFigureAssessmentFigureSave.Parameters.Add(parameterFigureAssessmentId);
                cmdFigureAssessmentFigureSave.Parameters.Add(parameterFigureId);
                // The sequence parameter is added before the SELECT although only the INSERT uses
                // it, so the same command can be reused.
                cmdFigureAssessmentFigureSave.Parameters.Add(parameteSequence);
                SqlCeDataReader dr = cmdFigureAssessmentFigureSave.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (!dr.HasRows) {
                    strSql = "INSERT figure_assessment_figures (id_figure_assessment, id_figure, sequence) ";
                    strSql += " VALUES ";
                    strSql += "(@id_figure_assessment, @id_figure, @sequence)";
                    cmdFigureAssessmentFigureSave.CommandText = strSql;
                    return cmdFigureAssessmentFigureSave.ExecuteNonQuery() > 0;
                }
                return true;
            }
            catch (Exception ex) {
                ErrorEventArguments err = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, err);
                CException.ShowException(err);
                return false;
            }
            finally {
                cmdFigureAssessmentFigureSave.Dispose();
                cmdFigureAssessmentFigureSave = null;
            }
        }

        #endregion

        #region XML support
        
        ///<summary>
        /// Writes the assessment data to the xml node.
        ///</summary>
        ///<param name="xw">The xml writer where the data has to be written in.</param>
        ///<param name="strStartElementName">The name of the start node element.</param>
        public override void WriteXml(XmlWriter xw, string strStartElementName)
        {
            int inSequence = 1;

            xw.WriteStartElement(strStartElementName);

            // intID.Value throws for an assessment that has never been saved; every chained figure
            // needs an ID too.
            xw.WriteAttributeString("id", XmlConvert.ToString(intID.Value));

            // figure_assessments
            xw.WriteElementString("id_assessment_type", XmlConvert.ToString((byte)AssessmentType));
            // The enums are written as bytes, so values above 255 would not round-trip; the line
            // type is read back as Int16.
            xw.WriteElementString("direction", XmlConvert.ToString((byte)measurementDirection));
            xw.WriteElementString("assessment_name", strAssessmentName);
            xw.WriteElementString("line_type", XmlConvert.ToString((byte)lineType));
            xw.WriteElementString("apply_to_figure", XmlConvert.ToString(blnApplyToFigure));
            xw.WriteElementString("only_deviation_calculation", XmlConvert.ToString(blnOnlyDeviationCalculation));
            xw.WriteElementString("sort_order", XmlConvert.ToString(bytSortOrder));

            // figure_assessement_figures
            xw.WriteStartElement("assessment_figures");
            foreach (var figure in objChainedFigures) {
                xw.WriteStartElement("assessment_figure");

                xw.WriteAttributeString("id_figure_assessment", XmlConvert.ToString(intID.Value));
                xw.WriteAttributeString("id_figure", XmlConvert.ToString(figure.ID.Value));
                // The XML sequence is one-based in chain order, matching the database sequence.
                xw.WriteAttributeString("sequence", XmlConvert.ToString(inSequence));
                xw.WriteEndElement();
                inSequence += 1;
            }
            xw.WriteEndElement();

            // figure_assessment_values
            xw.WriteStartElement("assessment_values");
            foreach (CAssessmentValue figureAssessmentValue in lstAssessmentValues)
            {
                figureAssessmentValue.WriteXml(xw, "assessment_value");
            }
            xw.WriteEndElement();
            
            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the assessment data from the XML node into the CAssessment class.
        /// </summary>
        /// <param name="xn">The XmlNode that holds the assessment data.</param>
        private void ReadXml(XmlNode xn) {
            assessmentType = (enmAssessmentType) XmlConvert.ToByte(xn["id_assessment_type"].FirstChild.Value);
            measurementDirection = (enmMeasurementDirection) XmlConvert.ToByte(xn["direction"].FirstChild.Value);
            XmlElement strAssessmentNameElement = xn["assessment_name"];
            // The name is optional on import; if it is absent or empty, the name keeps its current
            // value.
            if (strAssessmentNameElement != null && strAssessmentNameElement.FirstChild?.Value != null) {
                strAssessmentName = strAssessmentNameElement.FirstChild.Value;
            }

            lineType = (enmLineType) XmlConvert.ToInt16(xn["line_type"].FirstChild.Value);
            blnApplyToFigure = XmlConvert.ToBoolean(xn["apply_to_figure"].FirstChild.Value);
            blnOnlyDeviationCalculation =
                XmlConvert.ToBoolean(xn["only_deviation_calculation"].FirstChild.Value);
            // The sort order is optional on import and defaults to 0.
            bytSortOrder = xn["sort_order"] == null ? (byte) 0 : XmlConvert.ToByte(xn["sort_order"].FirstChild.Value);

            foreach (XmlNode figureAssessmentFigureNode in xn.SelectNodes("assessment_figures/assessment_figure")) {
                int intFigureID = XmlConvert.ToInt32(figureAssessmentFigureNode.Attributes["id_figure"].Value);
                // The sequence is only checked as a valid byte and its value is discarded; the
                // chain keeps the document order.
                XmlConvert.ToByte(figureAssessmentFigureNode.Attributes["sequence"].Value);
                // Imported figures are matched by their Tag rather than by ID, and figures that do
                // not match are dropped rather than added as null.
                CFigure objFigure = ParentFigure.ChildFigures.FirstOrDefault(f => Convert.ToInt32(f.Tag) == intFigureID);
                if (objFigure != null) {
                    objChainedFigures.Add(objFigure);
                }
            }

            foreach (XmlNode figureAssessmentValueNode in xn.SelectNodes("assessment_values/assessment_value")) {
                lstAssessmentValues.Add(new CAssessmentValue(figureAssessmentValueNode));
            }
        }

        public override string ToString() {
            return "{" +
                   "AssessmentName=" + strAssessmentName + " " +
                   "AssessmenType=" + assessmentType + " " +
                   "LineType=" + lineType + " " +
                   "ApplyToFigure=" + blnApplyToFigure + " " +
                   "OnlyDeviationCalculation=" + blnOnlyDeviationCalculation + " " +
                   "}";
        }

        #endregion

        #endregion

        #region ICloneable Members

        public object Clone() {
            // This is a shallow copy: the value list, device list, image and parent are shared
            // with the original, while the chain is a new list of cloned figures.
            CAssessment clonedAssessment = (CAssessment) MemberwiseClone();
            clonedAssessment.ChainedFigures = objChainedFigures.Select(f => f.Clone()).ToList();
            return clonedAssessment;
        }

        #endregion
    }
}
