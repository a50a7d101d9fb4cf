/*
 * Shows a double at twice its stored value, using the length formatting of
 * CLengthUnitTypeConverter, and halves a parsed entry before it is stored.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
  class CDiameterRadiusTypeConverter : CLengthUnitTypeConverter
  {
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      Double dblValue = Convert.ToDouble(base.ConvertFrom(context, culture, value)) / 2;

      // This second base call receives a double rather than a string, so it returns the halved
      // value unchanged.
      return base.ConvertFrom(context, culture, dblValue);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      // value must be a boxed double, because the cast throws for any other type.
      value = (double)value * 2;
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
