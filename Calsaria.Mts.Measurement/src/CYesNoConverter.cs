/*
 * Lets a property grid show a boolean as the translated yes or no text and read those texts back;
 * other types and unmatched text go to BooleanConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Mts.Measurement
{
  /// <summary>
  /// Shows a boolean property as the translated yes or no and reads those texts back.
  /// </summary>
  public class CYesNoConverter : BooleanConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is bool)
        return (bool)value ? Translation.txt_yes : Translation.txt_no;
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      string strValue = value as string;
      if (strValue != null)
      {
        // The match ignores case under the current culture, so a text typed in another case still
        // converts.
        if (string.Equals(strValue, Translation.txt_yes, StringComparison.CurrentCultureIgnoreCase)) return true;
        if (string.Equals(strValue, Translation.txt_no, StringComparison.CurrentCultureIgnoreCase)) return false;
      }
      // Any other string, such as "True", and any non-string value are handled by
      // BooleanConverter.
      return base.ConvertFrom(context, culture, value);
    }
  }
}
