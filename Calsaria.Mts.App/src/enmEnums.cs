/*
 * Enumerations used across the application, covering application states, report element kinds,
 * border styles, camera views, filters, import or export, layout visibility, licence features,
 * modules and page view modes. Several members carry a LocalizedDescription key in place of a
 * literal display string.
 */
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    
    /// <summary>
    /// Ennumeretes all possible states of the application
    /// </summary>
    public enum enmApplicationState
    {
        /// <summary>
        /// Zero is the default value of an enum, so an unassigned state reads as Starting.
        /// </summary>
        Starting = 0,

        Idle = 1,

        MeasurementLayout = 2,

        MeasurementProcess = 3,

        MeasurementResult = 4,

        MeasurementTemplateSelector = 5,

        /// <summary>
        /// Closing uses 99, outside the run 0 to 5, so states numbered 6 and up can be added
        /// without changing its value.
        /// </summary>
        Closing = 99
    }

    public enum enmBorderStyle
    {
        None = 0,

        Dashed = 1,

        Dotted = 2,

        Double = 3,

        Solid = 4
    }


    public enum enmCameraView
    {
        /// <summary>
        /// Unlike the five views below, Default has no localized description.
        /// </summary>
        Default = 0,

        [LocalizedDescription("txt_top_view")]
        TopView = 1,

        [LocalizedDescription("txt_front_view")]
        FrontView = 2,

        [LocalizedDescription("txt_left_view")]
        LeftView = 3,

        [LocalizedDescription("txt_rear_view")]
        RearView = 4,

        [LocalizedDescription("txt_right_view")]
        RightView = 5
    }


    public enum enmFilterType
    {
        Unknown = 0,

        SavedMeasurements = 1,

        MeasurementTemplates = 2,

        ExportMeasurements = 3,

        ExportMeasurementTemplates = 4
    }

    public enum enmImportExport
    {
        /// <summary>
        /// No member is zero, so default(enmImportExport) matches no named value.
        /// </summary>
        Import = 1,
        
        Export = 2
    }

    public enum enmLayoutVisibility
    {
        Unknown = 0,

        FigureLayout = 1,

        MeasurementLayout = 2,

        /// <summary>
        /// Numerically 3 equals FigureLayout | MeasurementLayout, that is 1 | 2.
        /// </summary>
        BothLayouts = 3,
    }

    public enum enmLicenceFeatures
    {
        /// <summary>
        /// Each value contains every bit of the one before it: 15 sets bits 0–3, 143 adds bit 7,
        /// and 65535 sets bits 0–15.
        /// </summary>
        CalsariaElements = 15,

        CalsariaProfessional = 143,

        CalsariaSpec = 65535
    }

    public enum enmModuleType
    {
        [LocalizedDescription("txt_all_modules")]
        AllModules = 0,

        [LocalizedDescription("txt_module_1")]
        Module1 = 1,

        [LocalizedDescription("txt_module_2")]
        Module2 = 2,

        [LocalizedDescription("txt_module_3")]
        Module3 = 3,

        [LocalizedDescription("txt_module_4")]
        Module4 = 4,

        [LocalizedDescription("txt_module_5")]
        Module5 = 5,

        [LocalizedDescription("txt_module_6")]
        Module6 = 6,

        [LocalizedDescription("txt_module_7")]
        Module7 = 7,

        [LocalizedDescription("txt_module_8")]
        Module8 = 8,

        [LocalizedDescription("txt_module_9")]
        Module9 = 9,

        [LocalizedDescription("txt_module_10")]
        Module10 = 10
    }


    public enum enmPageViewMode
    {
        /// <summary>
        /// With no zero member, a default-initialized value is neither WholePage nor PageWidth.
        /// </summary>
        WholePage = 1,

        PageWidth = 2
    }

    public enum enmReportElementType
    {
        /// <summary>
        /// Unknown is zero, so an element whose type was never set reads as Unknown.
        /// </summary>
        Unknown = 0,

        TextBox = 1,

        Image = 2,

        PictureLabel = 3,

        MeasurementGraphics = 4,

        Line = 5,

        MeasurementSettings = 6,

        MeasurementAssessments = 7,

        MeasurementDevices = 8,

        MeasurementValues = 9,

        PageNumber = 10,

        Rectangle = 11,

        PrintDate = 12
    }

}
