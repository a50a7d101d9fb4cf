/*
 * Holds three box dimensions as plain doubles, with no rounding and no change events. It offers
 * text output, culture-invariant XML writing and shallow cloning. Equality is either exact or
 * within a tolerance, where the tolerance's decimal count sets how each difference is rounded. A
 * separate method switches the grid visibility of the three properties at runtime through CMts.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Length, width and height of a box; values are stored without rounding.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(CSize3DTypeConverter))]
    public class CSize3D : ICloneable, IEquatable<CSize3D>
    {
        #region Fields
        /// <summary>
        /// Zero until set, since the parameterless constructor leaves them at their default.
        /// </summary>
        private Double dblLength, dblWidth, dblHeight;
        #endregion

        #region Properties

        /// <summary>
        /// Hidden by default; MakeBrowsable switches visibility at runtime.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedDisplayName("txt_length")]
        public Double Length
        {
            get { return this.dblLength; }
            set { this.dblLength = value; }
        }

        [Browsable(false)]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedDisplayName("txt_width")]
        public Double Width
        {
            get { return this.dblWidth; }
            set { this.dblWidth = value; }
        }

        [Browsable(false)]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        [LocalizedDisplayName("txt_height")]
        public Double Height
        {
            get { return this.dblHeight; }
            set { this.dblHeight = value; }
        }
        #endregion

        #region Constructors

        public CSize3D() { }

        public CSize3D(Double dblLength, Double dblWidth, Double dblHeight)
        {
            this.dblLength = dblLength;
            this.dblWidth = dblWidth;
            this.dblHeight = dblHeight;
        }

        #endregion

        #region Methods
        public override string ToString()
        {
            // Uses the current culture, so 1.5 prints as 1,5 under a comma-decimal culture; unlike
            // WriteXml, this text depends on the locale.
            return dblLength.ToString() + ";" + dblWidth.ToString() + ";" + dblHeight.ToString();
        }

      

        /// <summary>
        /// Reads through the properties, which return the raw fields; XmlConvert keeps the numbers
        /// culture-invariant, so 1.5 is written as 1.5 in every locale.
        /// </summary>
        public void WriteXml(XmlWriter xw, String strStartElementName)
        {
            xw.WriteStartElement(strStartElementName);
            xw.WriteAttributeString("length", System.Xml.XmlConvert.ToString(this.Length));
            xw.WriteAttributeString("width", System.Xml.XmlConvert.ToString(this.Width));
            xw.WriteAttributeString("height", System.Xml.XmlConvert.ToString(this.Height));
            xw.WriteEndElement();
        }

        public void MakeBrowsable(Boolean blnBrowsable)
        {
            // Changes the browsable flag of the three properties through CMts, so the property
            // grid shows or hides them.
            CMts.SetAttributValue(this, "Length", "browsable", typeof(BrowsableAttribute), blnBrowsable);
            CMts.SetAttributValue(this, "Width", "browsable", typeof(BrowsableAttribute), blnBrowsable);
            CMts.SetAttributValue(this, "Height", "browsable", typeof(BrowsableAttribute), blnBrowsable);
        }

        #endregion

        #region IEquatable<CSize3D> Members

        public object Clone()
        {
            // With only three double fields, the copy shares nothing with the original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// NaN is the marker for an exact comparison; a null size throws as soon as its properties
        /// are read.
        /// </summary>
        public bool Equals(CSize3D size)
        {
            return Equals(size, Double.NaN);

        }

        /// <summary>
        /// Same decimal-counting rule as CPoint3D.Equals, but Math.Round here uses the default
        /// midpoint-to-even rounding.
        /// </summary>
        public bool Equals(CSize3D size, Double dblVariance)
        {
            if (Double.IsNaN(dblVariance))
                return size.Length == dblLength && size.Width == dblWidth && size.Height == dblHeight;
            else
            {
                string seperator = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
                // Example: variance 0.05 formats as 0.05 (or 0,05), splits into 0 and 05 and gives
                // 2 decimals, so a difference of 0.0549 rounds to 0.05 and matches while 0.06 does
                // not. A whole variance such as 1 gives 0 decimals, so a difference of 1.4 rounds
                // to 1 and matches.
                string[] parts = dblVariance.ToString("0.###############").Split(new string[] { seperator, ",", "." }, StringSplitOptions.None);
                int decimals = parts.Length > 1 ? parts[1].Length : 0;
                // A negative variance never matches, because each rounded absolute difference is
                // at least zero.
                return (Math.Round(Math.Abs(size.Length - dblLength), decimals) <= dblVariance)
                    && (Math.Round(Math.Abs(size.Width - dblWidth), decimals) <= dblVariance)
                    && (Math.Round(Math.Abs(size.Height - dblHeight), decimals) <= dblVariance);
            }

        }

        #endregion
    }
}
