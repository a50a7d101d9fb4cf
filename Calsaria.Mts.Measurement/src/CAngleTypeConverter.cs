/*
 * Shows a short angle as its integer text followed by a degree sign, and parses such text back
 * into a short. ConvertFrom parses only when the edited property currently holds a short; any
 * other input is returned unchanged.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Mts.Measurement
{
  public class CAngleTypeConverter : TypeConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) &&
          value.GetType() == typeof(short))
      {
        return ((short)value).ToString() + "\x00b0";
      }
      else
        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if ((value is string) &&
          (context.PropertyDescriptor.GetValue(context.Instance).GetType() == typeof(short)))
      {
        // A trailing degree sign, as shown by ConvertTo, is removed before parsing; a value
        // outside -32768..32767 still makes Convert.ToInt16 throw.
        return Convert.ToInt16(((string)value).TrimEnd('\x00b0'));
      }
      else
        return value;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      // Accepting every source type lets any value reach ConvertFrom, where input that is not a
      // string passes through as it is.
      return true;
    }
  }
}
