/*
 * Converts between length values and their display text in the current measurement unit. ConvertTo
 * formats either a Length in its own unit, or a double taken as meters and converted to
 * CMeasurement.LengthUnit, and appends the unit postfix. ConvertFrom uses the property's current
 * value to decide whether to parse into that Length object or into a plain double in meters.
 */
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Globalization;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
  public class CLengthUnitTypeConverter : TypeConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        Length len = null;
        // value must not be null, because GetType throws on null. Any type other than Length or
        // double falls through to the base converter.
        if (value.GetType() == typeof(Length))
        {
          len = (Length)value;
          return len.InUnit.ToString(CMeasurement.LengthUnitFormat.FormatString) + " " + len.LengthUnit.GetPostfix();
        }
        else if (value.GetType() == typeof(double))
        {
          // The double is read as meters; for example, 0.5 becomes 0.5 m converted to the current
          // unit and printed with its format string and postfix.
          len = new Length(LengthUnit.Meter, (Double)value).ToUnit(CMeasurement.LengthUnit);
          len.UnitFormatSettings = CMeasurement.LengthUnitFormat;
          return len.InUnit.ToString(CMeasurement.LengthUnitFormat.FormatString) + " " + len.LengthUnit.GetPostfix();
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if ((value is string))
      {
        // The property's current value, not the typed text, decides the branch, so the property
        // must hold a Length or a double. Any other type returns the text unchanged.
        object obj = context.PropertyDescriptor.GetValue(context.Instance);
        double dblValue = 0;
        LengthUnit unit = CMeasurement.LengthUnit;

        if (obj.GetType() == typeof(Length))
        {
          // The Length is the property's own object, so parsing changes it in place and returns
          // that same object.
          Length len = (Length)obj;
          if (LengthUnitExtensionMethods.TryParse(ref unit, ref dblValue, value.ToString(), len.LengthUnit))
          {
            if (CMeasurement.LengthUnit == LengthUnit.Inch)
              dblValue = CMeasurement.LengthUnit.FromMeters(dblValue);
            len.UnitFormatSettings = Config.GeneralSettings.LengthUnitFormat;
            len.Value = dblValue;
            return len;
          }
        }
        else if (obj.GetType() == typeof(double))
        {
          if (LengthUnitExtensionMethods.TryParse(ref unit, ref dblValue, value.ToString(), unit))
          {
            // TryParse gives the value in meters, as the property stores it.
            // Negative doubles are clamped to 0, and the 0 is returned as a boxed int rather than
            // a double.
            if (dblValue < 0)
              return 0;
            else
              return dblValue;
          }
        }
      }
      return value;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return true;
    }
  }
}
