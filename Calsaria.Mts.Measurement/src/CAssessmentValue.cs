using System;
using Calsaria.Mts.Database;
using System.Data.SqlServerCe;
using System.Data;
using System.Reflection;
using System.Xml;
using System.Drawing;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Represents the calculated value of a <see cref="CAssessment"/>.
    /// </summary>
    public class CAssessmentValue : CDatabase
    {
        #region Class members
            /// <summary>
            /// Store the assessment value's ID
            /// </summary>
            private int? intID;

            /// <summary>
            /// Store the ID of the associated <see cref="CAssessment">assessment</see>.
            /// </summary>
            private int? intFigureAssessmentID;

            /// <summary>
            /// Store the assessment's name.
            /// </summary>
            private string strAssessmentName = "";

            /// <summary>
            /// Store the assessment's calculated value.
            /// </summary>
            private double dblAssessmentValue;

            /// <summary>
            /// Store the assesssment's image at the time the assessment has been calculated.
            /// </summary>
            private Image imgAssessment;

            /// <summary>
            /// Store the alightment method's image at the time the assessment has been calculated.
            /// </summary>
            private Image imgAlignmentMethod;

            #endregion Class members

        #region Declarations (exposed members)

            /// <summary>
            /// Gets the database ID of the assessment value.
            /// </summary>
            /// <value>The database ID of the assessment value.</value>
            public int? ID
            {
                get
                {
                    return intID;
                }
            }

            /// <summary>
            /// Gets or sets the ID of the <see cref="CAssessment">assessment</see>.
            /// </summary>
            /// <value>The ID of the <see cref="CAssessment">assessment</see>.</value>
            public int? AssessmentID
            {
                get
                {
                    return intFigureAssessmentID;
                }
                set
                {
                    intFigureAssessmentID = value;
                }
            }

            /// <summary>
            /// Gets or sets the name of the assessment.
            /// </summary>
            /// <value>The name of the assessment.</value>
            public string AssessmentName
            {
                get
                {
                    return strAssessmentName;
                }
                set
                {
                    strAssessmentName = value;
                }
            }

            /// <summary>
            /// Gets or sets the assessment's calculated value.
            /// </summary>
            /// <value>The assessment's calculated value.</value>
            public double AssessmentValue
            {
                get
                {
                    return dblAssessmentValue;
                }
                set
                {
                    dblAssessmentValue = value;
                }
            }

            /// <summary>
            /// Gets or sets the assessment image at the time the assessment has been calculated.
            /// </summary>
            /// <value>The assessment image at the time the assessment has been calculated.</value>
            public Image AssessmentImage
            {
                get
                {
                    return imgAssessment;
                }
                set
                {
                    imgAssessment = value;
                }
            }

            /// <summary>
            /// Gets or sets the alighment method image at the time the assessment has been calculated.
            /// </summary>
            /// <value>The alighment method image at the time the assessment has been calculated.</value>
            public Image AlignmentMethodImage
            {
                get
                {
                    return imgAlignmentMethod;
                }
                set
                {
                    imgAlignmentMethod = value;
                }
            }

            #endregion Declarations (properties)

        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessmentValue"/> class.
        /// </summary>
        /// <param name="dr">The DataRow that contains the assessment value data. </param>
        public CAssessmentValue(DataRow dr)
        {
            InitObjectData(dr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessmentValue"/> class.
        /// </summary>
        /// <param name="strAssessmentName">The name of the assessment.</param>
        /// <param name="dblAssessmentValue">The calculated value.</param>
        public CAssessmentValue(string strAssessmentName, double dblAssessmentValue)
        {
            this.strAssessmentName = strAssessmentName;
            this.dblAssessmentValue = dblAssessmentValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessmentValue"/> class.
        /// </summary>
        /// <param name="strAssessmentName">The name of the assessment.</param>
        /// <param name="dblAssessmentValue">The calculated value.</param>
        /// <param name="imgAssessment">The assessment image.</param>
        public CAssessmentValue(string strAssessmentName, double dblAssessmentValue, Image imgAssessment)
        {
            this.strAssessmentName = strAssessmentName;
            this.dblAssessmentValue = dblAssessmentValue;
            this.imgAssessment = imgAssessment;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessmentValue"/> class.
        /// </summary>
        /// <param name="strAssessmentName">The name of the assessment.</param>
        /// <param name="dblAssessmentValue">The calculated value.</param>
        /// <param name="imgAssessment">The assessment image.</param>
        /// <param name="imgAlignmentMethod">The alignment method image.</param>
        public CAssessmentValue(string strAssessmentName, double dblAssessmentValue, Image imgAssessment, Image imgAlignmentMethod)
        {
            this.strAssessmentName = strAssessmentName;
            this.dblAssessmentValue = dblAssessmentValue;
            this.imgAssessment = imgAssessment;
            this.imgAlignmentMethod = imgAlignmentMethod;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CAssessmentValue"/> class.
        /// </summary>
        /// <param name="xn">The XmlNode that holds the assessment value data.</param>
        public CAssessmentValue(XmlNode xn)
        {
            ReadXml(xn);
        }

        /// <summary>
        /// Read the assessment value data from the <see cref="DataRow"/> into the CAssessmentValue class.
        /// </summary>
        /// <param name="dr">The DataRow that contains the assessment value data.</param>
        /// <returns><c>true</c> if the assessment value data has been successfully transferred into the object.</returns>
        private bool InitObjectData(DataRow dr)
        {
            CTrace.TraceStartMethod(dr);
            try
            {
                // Every column is converted without a null check, so a DBNull in any of these four
                // columns throws and the catch below reports it and returns false, leaving later
                // fields at their defaults.
                intID = Convert.ToInt32(dr["id"]);
                intFigureAssessmentID = Convert.ToInt32(dr["id_figure_assessment"]);
                strAssessmentName = Convert.ToString(dr["assessment_name"]);
                dblAssessmentValue = Convert.ToDouble(dr["assessment_value"]);
               
                return true;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and traced, not rethrown, so the constructor that
                // calls this still returns a partly filled object.
                ErrorEventArguments err = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CException.ShowException(err);
                CTrace.TraceException(this, err);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }

        }

        #region Save and Load data

        /// <summary>
        /// Saves the assessment value object.
        /// </summary>
        /// <returns>The database ID of the saved assessment value.</returns>
        public int? Save()
        {
            // The return value of the add/update is ignored; the caller only sees the ID, which
            // stays null only if the insert itself throws.
            AssessmentValueAddDB();
            return intID;
        }

        /// <summary>
        /// Saves the assessment value data in the class into the database.
        /// </summary>
        /// <returns><c>true</c> if the assessment value data has been saved in the database.</returns>
        private bool AssessmentValueAddDB()
        {
            // A null ID or assessment ID is assigned as a plain null parameter value; only the
            // UPDATE path runs when the ID is set.
            SqlCeParameter parameterId = new SqlCeParameter("@id", SqlDbType.Int) { Value = intID };
            SqlCeParameter parameterFigureAssessmentId = new SqlCeParameter("@id_figure_assessment", SqlDbType.Int)
                { Value = intFigureAssessmentID };
            // The name parameter is declared as NVarChar of size 50, while the assessment row's
            // own name parameter uses 40.
            SqlCeParameter parameterAssessmentName = new SqlCeParameter("@assessment_name", SqlDbType.NVarChar, 50) { Value = strAssessmentName };
            SqlCeParameter parameterAssessmentValue = new SqlCeParameter("@assessment_value", SqlDbType.Float) { Value = dblAssessmentValue };
            SqlCeCommand cmdAssessmentValueSave = new SqlCeCommand("", Connection);
            cmdAssessmentValueSave.Parameters.Add(parameterId);
            cmdAssessmentValueSave.Parameters.Add(parameterFigureAssessmentId);
            cmdAssessmentValueSave.Parameters.Add(parameterAssessmentName);
            cmdAssessmentValueSave.Parameters.Add(parameterAssessmentValue);
            string sqlCommandString = "";
                
            // do an update if the id is set, otherwise insert
            if (intID.HasValue)
            {
                sqlCommandString = "UPDATE figure_assessment_values SET ";
                sqlCommandString += "id_figure_assessment = @id_figure_assessment,";
                sqlCommandString += "assessment_name = @assessment_name,";
                sqlCommandString += "assessment_value = @assessment_value ";
                sqlCommandString += "WHERE id = @id";
                cmdAssessmentValueSave.CommandText = sqlCommandString;
                if (cmdAssessmentValueSave.ExecuteNonQuery() > 0)
                {
                    // The command is disposed only on the successful update path.
                    cmdAssessmentValueSave.Dispose();
                    cmdAssessmentValueSave = null;
                    return true;
                }
            }

            // The INSERT lists no id column; the database assigns it, so any earlier ID is
            // replaced by the new identity.
            sqlCommandString = "INSERT figure_assessment_values (";
            sqlCommandString += "id_figure_assessment, assessment_name, assessment_value) VALUES ";
            sqlCommandString += "(@id_figure_assessment,@assessment_name,@assessment_value)";
            cmdAssessmentValueSave.CommandText = sqlCommandString;
            cmdAssessmentValueSave.ExecuteNonQuery();
            // GetIdentity must run on the same connection right after the insert so that it
            // returns the identity of this row.
            intID = GetIdentity();
            return true;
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
            xw.WriteStartElement(strStartElementName);

            // A missing ID is written as -1 so the attribute is always present; for example, an
            // unsaved value gets id="-1".
            xw.WriteAttributeString("id", XmlConvert.ToString(intID.HasValue ? intID.Value : -1));
            xw.WriteAttributeString("id_figure_assessment", XmlConvert.ToString(intFigureAssessmentID.HasValue ? intFigureAssessmentID.Value : -1));
            xw.WriteAttributeString("assessment_name",strAssessmentName );
            // XmlConvert writes the double in an invariant, round-trippable form, independent of
            // the current culture.
            xw.WriteAttributeString("assessment_value", XmlConvert.ToString(dblAssessmentValue));
            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the assessment data from the XML node into the CAssessmentValue class.
        /// </summary>
        /// <param name="xn">The XmlNode that holds the assessment value data.</param>
        private void ReadXml(XmlNode xn)
        {
            // Only the name and value are read back; the ID and the assessment ID stay null, so
            // saving an imported value always inserts a new row. A missing attribute throws a
            // NullReferenceException.
            strAssessmentName = xn.Attributes["assessment_name"].Value;
            dblAssessmentValue = XmlConvert.ToDouble(xn.Attributes["assessment_value"].Value);
        }

        #endregion

    }
}
