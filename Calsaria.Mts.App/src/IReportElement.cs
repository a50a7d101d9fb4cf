/*
 * Declares the settable properties of an element placed on a report page. They cover position and
 * size, font and colours, border, text content and format, image and camera view, visibility, and
 * a moved flag with an origin location.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    [TypeConverter(typeof(CPropertySortConverter))]
    interface IReportElement
    {
        decimal ScaleFactor { get; set; }

        enmReportElementType ElementType { get; set; }
        string ElementName { get; set; }

        decimal X { get; set; }
        decimal Y { get; set; }
        decimal ControlWidth { get; set; }
        decimal ControlHeight { get; set; }

        Font Font { get; set; }
        /// <summary>
        /// ContentAlignment gives nine positions, combining top, middle or bottom with left, center
        /// or right.
        /// </summary>
        ContentAlignment Alignment { get; set; }
        bool IsVisible { get; set; }
        bool CanGrow { get; set; }

        enmReportTextContentType TextContentType { get; set; }
        enmReportPredefinedValue TextPredefinedValue { get; set; }
        enmAssessmentType AssessmentType { get; set; }

        Orientation Orientation { get; set; }
        string Text { get; set; }
        string Format { get; set; }
        Color ForeColor { get; set; }
        Color BackColor { get; set; }
        enmBorderStyle Border { get; set; }
        /// <summary>
        /// As a byte, the thickness is limited to 0 through 255.
        /// </summary>
        byte Thickness { get; set; }

        Image Image { get; set; }
        enmCameraView CameraView { get; set; }
        bool IsImageVisible { get; set; }
        bool IsTextVisible { get; set; }

        bool IsMoved { get; set; }
        /// <summary>
        /// Point holds integer coordinates, unlike the decimal X and Y above.
        /// </summary>
        Point OriginLocation { get; set; }
    }
}
