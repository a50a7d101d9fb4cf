using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Calsaria.Mts
{
	/// <summary>
	/// Converts a configuration attribute holding entries separated by ";" into a List&lt;string&gt;
	/// and back; an empty string gives an empty list.
	/// </summary>
	public class StringListTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string strValue)
				return strValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is IEnumerable<string> lstValues)
				return string.Join(";", lstValues);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
