/*
 * Converts between a List of SColumnSettings and the single string that stores them. Numbers are
 * written and read with the invariant culture, so the stored text reads back the same under any
 * regional setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Calsaria.Mts
{
	/// <summary>
	/// Turns the stored column settings string into the list of SColumnSettings and back. Each
	/// column has the form name|position|width|visible| and each entry ends with ';'.
	/// </summary>
	public class DataGridViewColumnTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string strValue = value as string;
			if (strValue == null)
				return base.ConvertFrom(context, culture, value);

			List<SColumnSettings> lstColumns = new List<SColumnSettings>();
			// Empty entries are dropped, so a trailing ';' or an empty string yields no column; an
			// entry with fewer than four parts is skipped, while a bad number or flag makes Parse
			// throw.
			foreach (string strEntry in strValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] arrParts = strEntry.Split('|');
				if (arrParts.Length < 4)
					continue;
				// E.g. "Name|0|120|True|" splits into five parts, the last one empty, giving
				// column Name at position 0, 120 wide, visible.
				lstColumns.Add(new SColumnSettings(arrParts[0],
					int.Parse(arrParts[1], CultureInfo.InvariantCulture),
					int.Parse(arrParts[2], CultureInfo.InvariantCulture),
					bool.Parse(arrParts[3])));
			}
			return lstColumns;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			List<SColumnSettings> lstColumns = value as List<SColumnSettings>;
			if (destinationType != typeof(string) || lstColumns == null)
				return base.ConvertTo(context, culture, value, destinationType);

			StringBuilder sb = new StringBuilder();
			// bool.ToString writes True or False, which bool.Parse in ConvertFrom reads back.
			foreach (SColumnSettings objColumn in lstColumns)
				sb.Append(objColumn.DataPropertyName).Append('|')
				  .Append(objColumn.Position.ToString(CultureInfo.InvariantCulture)).Append('|')
				  .Append(objColumn.Width.ToString(CultureInfo.InvariantCulture)).Append('|')
				  .Append(objColumn.IsVisible.ToString()).Append("|;");
			return sb.ToString();
		}
	}
}
