/*
 * Holds small support types for figure geometry and its display. CMargin stores tolerance widths
 * for six sides, rounds each to six decimals and can clone itself or write itself to XML as
 * attributes. CFigureResultDisplayProps pairs an image with a name and value for a result row. The
 * two HelixToolkit visual subclasses attach a parent container or a figure to a 3D element.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Drawing;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;
using System.Runtime.CompilerServices;
using HelixToolkit.Wpf;
using System.Windows.Media.Media3D;
using System.Security.Policy;


namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Verwendung in CRahmenbedingungen: Definition von Toleranzbreiten des Messgurts
    /// </summary>
    [Serializable, TypeConverter(typeof(CMarginTypeConverter))]
    public class CMargin : ICloneable
    {
        /// <summary>
        /// Every value is rounded to this many decimal places, both in the constructors and again
        /// in each getter.
        /// </summary>
        int intDecimals = 6;
        double dblLeft, dblRight, dblBack, dblFront, dblTop, dblBottom;
        /// <summary>
        /// Liefert left in mm
        /// </summary>	
        [Browsable(true), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_left")]
        public double Left
        {
            // The setters store the raw value, so rounding happens on read. Example: setting
            // 1.23456789 returns 1.234568.
            get { return Math.Round(dblLeft, intDecimals); }
            set { dblLeft = value; }
        }

        /// <summary>
        /// Liefert right in mm
        /// </summary>	
        [Browsable(true), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_right")]
        public double Right
        {
            get { return Math.Round(dblRight, intDecimals); }
            set { dblRight = value; }
        }

        /// <summary>
        /// Liefert behind in mm
        /// </summary>	
        [Browsable(true), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_behind")]
        public double Back
        {
            get { return Math.Round(dblBack, intDecimals); }
            set { dblBack = value; }
        }

        /// <summary>
        /// Liefert front in mm
        /// </summary>	
        [Browsable(true), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_front")]
        public double Front
        {
            get { return Math.Round(dblFront, intDecimals); }
            set { dblFront = value; }
        }

        /// <summary>
        /// Liefert top in mm
        /// </summary>	
        [Browsable(true), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_top")]
        public double Top
        {
            get { return Math.Round(dblTop, intDecimals); }
            set { dblTop = value; }
        }

        /// <summary>
        /// Liefert bottom in mm
        /// </summary>	
        [Browsable(true), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_bottom")]
        public double Bottom
        {
            get { return Math.Round(dblBottom, intDecimals); }
            set { dblBottom = value; }
        }

        /// <summary>
        /// All six widths start at 0.
        /// </summary>
        public CMargin() { }
        /// <summary>
        /// Top and Bottom stay 0 in this overload.
        /// </summary>
        public CMargin(double dblLeft, double dblRight, double dblBack, double dblFront)
        {
            this.dblLeft = Math.Round(dblLeft, intDecimals); this.dblRight = Math.Round(dblRight, intDecimals);
            this.dblBack = Math.Round(dblBack, intDecimals); this.dblFront = Math.Round(dblFront, intDecimals);
        }
        public CMargin(double dblLeft, double dblRight, double dblBack, double dblFront, double dblTop, double dblBottom)
        {
            this.dblLeft = Math.Round(dblLeft, intDecimals); this.dblRight = Math.Round(dblRight, intDecimals);
            this.dblBack = Math.Round(dblBack, intDecimals); this.dblFront = Math.Round(dblFront, intDecimals);
            this.dblTop = Math.Round(dblTop, intDecimals); this.dblBottom = Math.Round(dblBottom, intDecimals);
        }
        /// <summary>
        /// All fields are value types, so the copy is independent of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        /// <summary>
        /// Schreibt in das Xml-Dokument "xw" ein Element namens "margin".
        /// </summary>
        public void WriteXml(XmlWriter xw)
        {
            // Uses the default element name "margin".
            WriteXml(xw, "margin");
        }

        public void WriteXml(XmlWriter xw, string strStartElementName)
        {
            // The attributes hold the rounded getter values in the order left, right, front, back,
            // top, bottom. XmlConvert formats them without depending on the current culture.
            xw.WriteStartElement(strStartElementName);
            xw.WriteAttributeString("left", XmlConvert.ToString(Left));
            xw.WriteAttributeString("right", XmlConvert.ToString(Right));
            xw.WriteAttributeString("front", XmlConvert.ToString(Front));
            xw.WriteAttributeString("back", XmlConvert.ToString(Back));
            xw.WriteAttributeString("top", XmlConvert.ToString(Top));
            xw.WriteAttributeString("bottom", XmlConvert.ToString(Bottom));
            xw.WriteEndElement();
        }
    }

    /// <summary>
    /// Holds one displayable result entry: an image, a label and its text value.
    /// </summary>
    public class CFigureResultDisplayProps
    {
        /// <summary>
        /// Start empty, but the constructor can replace them with null.
        /// </summary>
        string strPropertyName = "";
        string strPropertyValue = "";

        Image imgPropertyImage;
        public Image PropertyImage { get { return imgPropertyImage; } set { imgPropertyImage = value; } }

        public string PropertyName { get { return strPropertyName; } set { strPropertyName = value; } }
        public string PropertyValue { get { return strPropertyValue; } set { strPropertyValue = value; } }

        private bool stepDistance;
        /// <summary>
        /// Set only through the optional constructor argument or the setter, and false by default.
        /// </summary>
        public bool StepDistance { get { return stepDistance; } set { stepDistance = value; } }

        public CFigureResultDisplayProps(Image imgPropertyImage, string strPropertyName, string strPropertyValue, bool stepDistance = false)
        {
            this.imgPropertyImage = imgPropertyImage;
            this.strPropertyName = strPropertyName;
            this.strPropertyValue = strPropertyValue;
            this.stepDistance = stepDistance;
        }
    }

    /// <summary>
    /// Billboard text that keeps a reference to the 3D container it belongs to.
    /// </summary>
    public class BillboardTextVisual3DEx : BillboardTextVisual3D, ICloneable
    {
        ContainerUIElement3D objParentContainer;
        public ContainerUIElement3D ParentContainer { get { return objParentContainer; } set { objParentContainer = value; } }

        public object Clone()
        {
            // Shallow copy: the clone refers to the same ParentContainer as the original.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Box visual that carries the figure it represents.
    /// </summary>
    class BoxVisual3DEx : BoxVisual3D
    {
        CFigure fig;
        public CFigure Figure { get { return fig; } set { fig = value; } }
    }
}
