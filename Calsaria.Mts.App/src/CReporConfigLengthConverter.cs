/*
 * Lets a property grid show a report-config length as a rounded millimetre string and turn typed
 * text back into a decimal. Text is read with the unit parser when it carries a unit, and as a
 * plain number otherwise.
 */
using System;
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;
using Calsaria.Support.Units;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Length type converter for report config
    /// </summary>
    public class CReporConfigLengthConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            CReportConfig reportConfig = ((CReportConfig)context.Instance);

            if (value.GetType() == typeof(decimal))
            {
                decimal d = Convert.ToDecimal(value);
                // Math.Round rounds halves to even, so 12.345 becomes "12.34mm", and ToString uses
                // the current culture's decimal separator.
                return Math.Round(d, 2).ToString() + "mm";
            }
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {

            CReportConfig reportConfig = ((CReportConfig)context.Instance);
            LengthUnit unit = new LengthUnit();

            if (value is string)
            {
                double d = 0;
                // Text with a recognised unit is passed through FromMeters for that unit. Text
                // without one is read as a bare number, which throws when the text is not numeric.
                if (LengthUnitExtensionMethods.TryParse(out unit, out d, value.ToString()))
                    return (decimal)(d.FromMeters(unit));
                else
                {
                    decimal de = Convert.ToDecimal(value);
                   
                    return de;
                }
            }
            else
                return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Every source type is accepted here, but ConvertFrom only handles strings and hands
            // anything else to the base converter.
            return true;
        }
    }
}
