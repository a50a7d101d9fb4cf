/*
 * Turns device-type setting text into a List<enmCalsariaDeviceType> and back. ConvertFrom splits
 * on ";" and reads each trimmed item as an invariant integer, falling back to a case-insensitive
 * enum name. ConvertTo writes each item of any enumerable as its integer and joins the results
 * with ";". Non-string input and other target types go to the base TypeConverter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Converts a list of device types to and from its setting text: the numbers of the
    /// enmCalsariaDeviceType values separated by ";" (for example "9;10;11").
    /// </summary>
    public class CEnumListTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string strValue = value as string;
            if (strValue == null)
                return base.ConvertFrom(context, culture, value);

            List<enmCalsariaDeviceType> lstDeviceTypes = new List<enmCalsariaDeviceType>();
            // Empty entries are dropped, so "9;;10;" gives two items and an empty string gives an
            // empty list.
            foreach (string strItem in strValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int intValue;
                // Text that is not an integer must be a member name; an unknown name makes
                // Enum.Parse throw.
                if (int.TryParse(strItem.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                    lstDeviceTypes.Add((enmCalsariaDeviceType)intValue);
                else
                    lstDeviceTypes.Add((enmCalsariaDeviceType)Enum.Parse(typeof(enmCalsariaDeviceType), strItem.Trim(), true));
            }
            return lstDeviceTypes;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is IEnumerable)
            {
                List<string> lstItems = new List<string>();
                // Convert.ToInt32 takes each enum's numeric value, so a list holding 9 and 10
                // becomes "9;10", which ConvertFrom reads back.
                foreach (object objItem in (IEnumerable)value)
                    lstItems.Add(Convert.ToInt32(objItem, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                return string.Join(";", lstItems);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
