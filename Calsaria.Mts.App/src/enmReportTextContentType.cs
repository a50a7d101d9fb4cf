namespace Calsaria.Mts.App
{
    /// <summary>
    /// What the text of a report element holds; stored as a byte in report_elements.text_content_type.
    /// </summary>
    public enum enmReportTextContentType
    {
        /// <summary>A fixed text written in the designer.</summary>
        FixReportTexts = 0,

        /// <summary>A predefined value ($-expression) replaced when the report is printed.</summary>
        PredefinedTexts = 1,

        /// <summary>A value the user enters for the measurement description.</summary>
        UserDefinedValuesTexts = 2,

        /// <summary>An assessment result of the measurement.</summary>
        Result = 3,

        Unknown = 255
    }
}
