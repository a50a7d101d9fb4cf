/*
 * Formats a double angle as the number, a space and the postfix of CMeasurement.AngleUnit. Edited
 * text is parsed back into a double after trimming it and removing that postfix, but only when the
 * property currently holds a double.
 */
using System;
using System.ComponentModel;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
  public class CAngleUnitConverter : TypeConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) &&
          value.GetType() == typeof(double))
      {
        return ((double)value).ToString() + " " + CMeasurement.AngleUnit.GetPostfix();
      }
      else
        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      if ((value is string) &&
          (context.PropertyDescriptor.GetValue(context.Instance).GetType() == typeof(double)))
      {
        string strText = ((string)value).Trim();
        string strPostfix = CMeasurement.AngleUnit.GetPostfix();
        // The postfix is removed only when it is non-empty and ends the trimmed text; the
        // remainder is trimmed again so the space added by ConvertTo does not reach the parser.
        if (!string.IsNullOrEmpty(strPostfix) && strText.EndsWith(strPostfix))
          strText = strText.Substring(0, strText.Length - strPostfix.Length).Trim();
        return ((Convert.ToDouble(strText) < 0) ? 1.0d : Convert.ToDouble(strText));
      }
      else
        return value;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return true;
    }
  }
}
