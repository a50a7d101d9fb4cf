using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Calsaria.Mts.Measurement
{
  /// <summary>
  /// Shows the members of an enum by their Description attribute (or their name when they have
  /// none) and maps such a text back to its member.
  /// </summary>
  public class CEnumDescriptionTypeConverter : EnumConverter
  {
    public CEnumDescriptionTypeConverter(Type type) : base(type)
    {
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
        return GetDescription(EnumType, value);
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      string strValue = value as string;
      if (strValue != null)
      {
        foreach (object objMember in Enum.GetValues(EnumType))
          if (GetDescription(EnumType, objMember) == strValue)
            return objMember;
      }
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Text of one member: its Description attribute, else its name
    /// </summary>
    public static string GetDescription(Type enumType, object value)
    {
      string strName = Enum.GetName(enumType, value);
      if (strName == null)
        return Convert.ToString(value);
      FieldInfo fi = enumType.GetField(strName);
      DescriptionAttribute attr = fi == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
      return attr == null ? strName : attr.Description;
    }
  }
}
