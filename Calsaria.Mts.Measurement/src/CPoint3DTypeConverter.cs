/*
 * Shows a CPoint3D, whose coordinates are stored in meters, as X:, Y: and Z: values in the general
 * settings' length unit and format. ExpandableObjectConverter still lets the grid expand the point
 * into its members.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
  public class CPoint3DTypeConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        Object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        // Unlike the margin and length converters, the unit and format here come from
        // Config.GeneralSettings rather than from CMeasurement.
        LengthUnit unit = Config.GeneralSettings.LengthUnit;
        UnitFormatSettings formatSetting = Config.GeneralSettings.LengthUnitFormat;
        CPoint3D objPoint = (CPoint3D)value;

        Length lenX = new Length(LengthUnit.Meter, objPoint.X).ToUnit(unit);
        Length lenY = new Length(LengthUnit.Meter, objPoint.Y).ToUnit(unit);
        Length lenZ = new Length(LengthUnit.Meter, objPoint.Z).ToUnit(unit);

        return "X:" + lenX.InUnit.ToString(formatSetting.FormatString) + "   Y:" +
                          lenY.InUnit.ToString(formatSetting.FormatString) + "   Z:" +
                          lenZ.InUnit.ToString(formatSetting.FormatString);
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
