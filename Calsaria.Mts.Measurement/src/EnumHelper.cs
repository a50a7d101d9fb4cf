/*
 * Reads the first attribute of type T declared on the enum member named by the value's ToString
 * text, found by reflection; returns null when there is none.
 */
using System;
using System.Linq.Expressions;
using Calsaria.Mts.Measurement;


namespace Calsaria.Mts.Measurement
{
	public static class EnumHelper
	{

		public static T GetAttributeOfType<T>(this System.Enum enumVal) where T : System.Attribute
		{
			var type = enumVal.GetType();
			var memInfo = type.GetMember(enumVal.ToString());
			var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
			return (attributes.Length > 0) ? (T)attributes[0] : null;
		}

	}
} //end of namespace Calsaria.Mts.Measurement
