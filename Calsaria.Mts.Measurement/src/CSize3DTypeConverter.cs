/*
 * Turns a size held in meters into one line of text, using the length unit and number format from
 * the general settings. Expanding the size into its parts is left to the base converter.
 */
using System;
using System.ComponentModel;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
  /// <summary>
  /// Shows a size stored in meters as length, width and height in the configured length unit,
  /// like CPoint3DTypeConverter does for a point.
  /// </summary>
  public class CSize3DTypeConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        Object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is CSize3D)
      {
        LengthUnit unit = Config.GeneralSettings.LengthUnit;
        UnitFormatSettings formatSetting = Config.GeneralSettings.LengthUnitFormat;
        CSize3D objSize = (CSize3D)value;

        // Each side is wrapped as meters and converted to the configured unit before it is
        // formatted.
        Length lenL = new Length(LengthUnit.Meter, objSize.Length).ToUnit(unit);
        Length lenW = new Length(LengthUnit.Meter, objSize.Width).ToUnit(unit);
        Length lenH = new Length(LengthUnit.Meter, objSize.Height).ToUnit(unit);

        // All three values use the same format string, with three spaces before the W and H parts.
        return "L:" + lenL.InUnit.ToString(formatSetting.FormatString) + "   W:" +
                          lenW.InUnit.ToString(formatSetting.FormatString) + "   H:" +
                          lenH.InUnit.ToString(formatSetting.FormatString);
      }
      // Any other target type, or a value that is not a CSize3D, goes to the base converter.
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
