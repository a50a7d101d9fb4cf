/*
 * Shows report element positions and sizes, held as decimals in scaled units, as millimetres in a
 * property grid, and turns typed millimetres back into scaled values. Both directions use the
 * ScaleFactor of the element being edited, so context.Instance must be an IReportElement.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Mts.App
{
    public class CReportPositionSizeTypeConverter : TypeConverter
    {
        /// <summary>
        /// Divides by ScaleFactor and rounds to two places: with ScaleFactor 3, a value of 100
        /// shows as 33.33mm. Values that are not decimals go to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            IReportElement re = (IReportElement)context.Instance;

            if (value.GetType() == typeof(decimal))
            {
                decimal decValue = Convert.ToDecimal(value) / re.ScaleFactor;
                return Math.Round(decValue, 2).ToString() + "mm"; 
            }
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            IReportElement re = (IReportElement)context.Instance;

            if (value is string)
            {
                // Typed millimetres, with or without the "mm" that ConvertTo shows, are scaled up
                // to page units. With ScaleFactor 4, "62.5" or "62.5mm" becomes 250. The text is
                // parsed with the current culture.
                string strText = ((string)value).Trim();
                if (strText.EndsWith("mm", StringComparison.OrdinalIgnoreCase))
                    strText = strText.Substring(0, strText.Length - 2).TrimEnd();
                return Convert.ToDecimal(strText) * re.ScaleFactor;
            }
            else
                return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Answers true for every source type, although ConvertFrom itself handles only strings and
        /// passes everything else to the base converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }
    }
}
