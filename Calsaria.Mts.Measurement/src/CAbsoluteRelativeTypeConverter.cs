/*
 * Displays a value as "ABS" when it converts to boolean true and as "REL" otherwise. Conversions
 * to any type other than string go to the base TypeConverter.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;


namespace Calsaria.Mts.Measurement
{
  public class CAbsoluteRelativeTypeConverter : TypeConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        if (Convert.ToBoolean(value) == true)
          return "ABS";
        else
          return "REL";
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
