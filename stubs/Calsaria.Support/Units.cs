// Stand-in for the maker's support library (Calsaria.Support, not served): namespace
// Calsaria.Support.Units, only the members that the project's code calls.
// Angles are held in radians and lengths in meters; the units convert to and from them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Calsaria.Support.Units
{
	/// <summary>An angle; Value is in radians.</summary>
	public struct Angle
	{
		public double Value;

		public Angle(double dblRadians) { Value = dblRadians; }

		public static Angle FromDegrees(double dblDegrees) { return new Angle(dblDegrees * Math.PI / 180.0); }

		/// <summary>
		/// Text of an angle given in radians, shown in unit. dblFactor multiplies the converted value,
		/// blnForcePlusSign writes a '+' before positive values, blnKeepSign = false writes the
		/// magnitude only, blnWithPostfix appends the unit's postfix. Without a format the value
		/// is written with up to six trailing digits.
		/// </summary>
		public static string ToString(double dblRadians, AngleUnit unit, UnitFormatSettings? format = null,
			bool blnForcePlusSign = false, double dblFactor = 1, bool blnKeepSign = true, bool blnWithPostfix = true)
		{
			double dblValue = unit.ConvertTo(dblRadians) * dblFactor;
			if (!blnKeepSign)
				dblValue = Math.Abs(dblValue);
			string strFormat = format.HasValue ? format.Value.FormatString : "0.######";
			string strText;
			if (unit == AngleUnit.DegreeMinuteSecond)
				strText = ToDegreeMinuteSecond(dblValue, format.HasValue ? format.Value.TrailingDigits : 0);
			else
				strText = dblValue.ToString(strFormat, CultureInfo.CurrentCulture);
			if (blnForcePlusSign && dblValue > 0)
				strText = "+" + strText;
			if (blnWithPostfix && unit != AngleUnit.DegreeMinuteSecond)
				strText += " " + unit.GetPostfix();
			return strText;
		}

		private static string ToDegreeMinuteSecond(double dblDegrees, int intSecondDigits)
		{
			string strSign = dblDegrees < 0 ? "-" : "";
			double dblRest = Math.Abs(dblDegrees);
			int intDegrees = (int)Math.Floor(dblRest);
			dblRest = (dblRest - intDegrees) * 60.0;
			int intMinutes = (int)Math.Floor(dblRest);
			double dblSeconds = Math.Round((dblRest - intMinutes) * 60.0, intSecondDigits);
			if (dblSeconds >= 60.0) { dblSeconds -= 60.0; intMinutes++; }
			if (intMinutes >= 60) { intMinutes -= 60; intDegrees++; }
			string strSecondFormat = intSecondDigits > 0 ? "0." + new string('0', intSecondDigits) : "0";
			return strSign + intDegrees + "° " + intMinutes + "' " + dblSeconds.ToString(strSecondFormat, CultureInfo.CurrentCulture) + "\"";
		}
	}

	/// <summary>
	/// Units of angle. Several names stand for the same unit (aliases); the slope units (mm/m,
	/// µm/m) and the level divisions are taken as small angles.
	/// </summary>
	public enum AngleUnit
	{
		Radian = 0,
		Degree = 1,
		Arcminute = 2,
		Arcsecond = 3,
		Gon = 4,
		mgon = 5,
		MilliRadian = 6,
		MicroRadian = 7,
		MilliDegree = 8,
		udeg = 9,
		ndeg = 10,
		MillimeterPerMeter = 11,
		MicrometerPerMeter = 12,
		/// <summary>Mil of 1/6000 turn.</summary>
		Mil = 13,
		/// <summary>NATO mil of 1/6400 turn.</summary>
		MilNATO = 14,
		Turn = 15,
		/// <summary>Degrees written as degrees, minutes and seconds.</summary>
		DegreeMinuteSecond = 16,
		/// <summary>Scale division of a precision level, 0.02 mm/m.</summary>
		ScaleDivisions = 17,
		/// <summary>Tenth of a scale division, 0.002 mm/m.</summary>
		TheoreticalSubdivisions = 18,

		Rad = Radian,
		rad = Radian,
		Deg = Degree,
		deg = Degree,
		degree = Degree,
		Degrees = Degree,
		ArcMinute = Arcminute,
		Minute = Arcminute,
		Arcsec = Arcsecond,
		arcsec = Arcsecond,
		ArcSeconds = Arcsecond,
		Arcseconds = Arcsecond,
		Second = Arcsecond,
		RadianSeconds = Arcsecond,
		gon = Gon,
		Millirad = MilliRadian,
		mrad = MilliRadian,
		Mrad = MilliRadian,
		MradFs = MilliRadian,
		MrFs = MilliRadian,
		Microrad = MicroRadian,
		urad = MicroRadian,
		Urad = MicroRadian,
		MmPerM = MillimeterPerMeter,
		UMeterPerM = MicrometerPerMeter,
		MicroMeterPerMeter = MicrometerPerMeter,
	}

	public static class AngleUnitExtensionMethods
	{
		/// <summary>Radians in one unit.</summary>
		private static double GetFactor(this AngleUnit unit)
		{
			switch (unit)
			{
				case AngleUnit.Radian: return 1.0;
				case AngleUnit.Degree: return Math.PI / 180.0;
				case AngleUnit.DegreeMinuteSecond: return Math.PI / 180.0;
				case AngleUnit.Arcminute: return Math.PI / 180.0 / 60.0;
				case AngleUnit.Arcsecond: return Math.PI / 180.0 / 3600.0;
				case AngleUnit.Gon: return Math.PI / 200.0;
				case AngleUnit.mgon: return Math.PI / 200.0 / 1000.0;
				case AngleUnit.MilliRadian: return 1e-3;
				case AngleUnit.MicroRadian: return 1e-6;
				case AngleUnit.MilliDegree: return Math.PI / 180.0 * 1e-3;
				case AngleUnit.udeg: return Math.PI / 180.0 * 1e-6;
				case AngleUnit.ndeg: return Math.PI / 180.0 * 1e-9;
				case AngleUnit.MillimeterPerMeter: return 1e-3;
				case AngleUnit.MicrometerPerMeter: return 1e-6;
				case AngleUnit.Mil: return 2.0 * Math.PI / 6000.0;
				case AngleUnit.MilNATO: return 2.0 * Math.PI / 6400.0;
				case AngleUnit.Turn: return 2.0 * Math.PI;
				case AngleUnit.ScaleDivisions: return 2e-5;
				case AngleUnit.TheoreticalSubdivisions: return 2e-6;
				default: throw new ArgumentOutOfRangeException("unit", unit, "unknown angle unit");
			}
		}

		/// <summary>Converts radians to this unit.</summary>
		public static double ConvertTo(this AngleUnit unit, double dblRadians) { return dblRadians / unit.GetFactor(); }

		/// <summary>Converts a value in this unit to radians.</summary>
		public static double ConvertFrom(this AngleUnit unit, double dblValue) { return dblValue * unit.GetFactor(); }

		/// <summary>Converts a value given in unit to radians.</summary>
		public static double ConvertFrom(this double dblValue, AngleUnit unit) { return unit.ConvertFrom(dblValue); }

		/// <summary>Converts radians to unit.</summary>
		public static double ConvertTo(this double dblRadians, AngleUnit unit) { return unit.ConvertTo(dblRadians); }

		/// <summary>
		/// Format that shows an angle in this unit to 0.1 µrad: as many trailing digits as the
		/// unit is larger than 0.1 µrad in powers of ten.
		/// </summary>
		public static UnitFormatSettings GetDefaultFormatSettings(this AngleUnit unit)
		{
			int intTrailingDigits = (int)Math.Ceiling(Math.Log10(unit.GetFactor() / 1e-7) - 1e-9);
			return new UnitFormatSettings(1, Math.Max(0, intTrailingDigits));
		}

		public static string GetPostfix(this AngleUnit unit)
		{
			switch (unit)
			{
				case AngleUnit.Radian: return "rad";
				case AngleUnit.Degree: return "°";
				case AngleUnit.DegreeMinuteSecond: return "°'\"";
				case AngleUnit.Arcminute: return "'";
				case AngleUnit.Arcsecond: return "\"";
				case AngleUnit.Gon: return "gon";
				case AngleUnit.mgon: return "mgon";
				case AngleUnit.MilliRadian: return "mrad";
				case AngleUnit.MicroRadian: return "µrad";
				case AngleUnit.MilliDegree: return "m°";
				case AngleUnit.udeg: return "µ°";
				case AngleUnit.ndeg: return "n°";
				case AngleUnit.MillimeterPerMeter: return "mm/m";
				case AngleUnit.MicrometerPerMeter: return "µm/m";
				case AngleUnit.Mil: return "mil";
				case AngleUnit.MilNATO: return "mil (NATO)";
				case AngleUnit.Turn: return "rev";
				case AngleUnit.ScaleDivisions: return "div";
				case AngleUnit.TheoreticalSubdivisions: return "subdiv";
				default: return unit.ToString();
			}
		}
	}

	public enum LengthUnit
	{
		Meter = 0,
		Centimeter = 1,
		Millimeter = 2,
		Micrometer = 3,
		nm = 4,
		Inch = 5,
		ThousandthOfAnInch = 6,
		/// <summary>Ten-thousandth of an inch.</summary>
		Millidot = 7,
		MillionthOfAnInch = 8,

		Metre = Meter,
		Millimeters = Millimeter,
		MilliMeter = Millimeter,
		Mm = Millimeter,
		mm = Millimeter,
		um = Micrometer,
		ThousandthOfAMillimeter = Micrometer,
		inch = Inch,
		USInch = Inch,
		Mil = ThousandthOfAnInch,
		USThousandthInch = ThousandthOfAnInch,
	}

	public static class LengthUnitExtensionMethods
	{
		/// <summary>Meters in one unit.</summary>
		private static double GetFactor(this LengthUnit unit)
		{
			switch (unit)
			{
				case LengthUnit.Meter: return 1.0;
				case LengthUnit.Centimeter: return 1e-2;
				case LengthUnit.Millimeter: return 1e-3;
				case LengthUnit.Micrometer: return 1e-6;
				case LengthUnit.nm: return 1e-9;
				case LengthUnit.Inch: return 0.0254;
				case LengthUnit.ThousandthOfAnInch: return 0.0254e-3;
				case LengthUnit.Millidot: return 0.0254e-4;
				case LengthUnit.MillionthOfAnInch: return 0.0254e-6;
				default: throw new ArgumentOutOfRangeException("unit", unit, "unknown length unit");
			}
		}

		/// <summary>Converts meters to this unit.</summary>
		public static double FromMeters(this LengthUnit unit, double dblMeters) { return dblMeters / unit.GetFactor(); }

		/// <summary>Converts a value in this unit to meters.</summary>
		public static double ToMeters(this LengthUnit unit, double dblValue) { return dblValue * unit.GetFactor(); }

		/// <summary>Converts meters to unit.</summary>
		public static double FromMeters(this double dblMeters, LengthUnit unit) { return unit.FromMeters(dblMeters); }

		/// <summary>Converts a value given in unit to meters.</summary>
		public static double ToMeters(this double dblValue, LengthUnit unit) { return unit.ToMeters(dblValue); }

		public static string GetPostfix(this LengthUnit unit)
		{
			switch (unit)
			{
				case LengthUnit.Meter: return "m";
				case LengthUnit.Centimeter: return "cm";
				case LengthUnit.Millimeter: return "mm";
				case LengthUnit.Micrometer: return "µm";
				case LengthUnit.nm: return "nm";
				case LengthUnit.Inch: return "in";
				case LengthUnit.ThousandthOfAnInch: return "mil";
				case LengthUnit.Millidot: return "tenth";
				case LengthUnit.MillionthOfAnInch: return "µin";
				default: return unit.ToString();
			}
		}

		/// <summary>
		/// Reads a number with an optional unit postfix ("12.5 mm"). Gives the unit read (or
		/// the default unit) and the value converted to meters.
		/// </summary>
		public static bool TryParse(ref LengthUnit unit, ref double dblMeters, string strText, LengthUnit defaultUnit)
		{
			if (strText == null)
				return false;
			string strTrimmed = strText.Trim();
			int intEnd = 0;
			while (intEnd < strTrimmed.Length && ("+-.,eE".IndexOf(strTrimmed[intEnd]) >= 0 || char.IsDigit(strTrimmed[intEnd])))
				intEnd++;
			string strNumber = strTrimmed.Substring(0, intEnd);
			string strPostfix = strTrimmed.Substring(intEnd).Trim();

			LengthUnit unitRead = defaultUnit;
			if (strPostfix.Length > 0)
			{
				bool blnFound = false;
				foreach (LengthUnit candidate in new[] { LengthUnit.Meter, LengthUnit.Centimeter, LengthUnit.Millimeter,
					LengthUnit.Micrometer, LengthUnit.nm, LengthUnit.Inch, LengthUnit.ThousandthOfAnInch,
					LengthUnit.Millidot, LengthUnit.MillionthOfAnInch })
				{
					if (candidate.GetPostfix() == strPostfix || (strPostfix == "um" && candidate == LengthUnit.Micrometer))
					{
						unitRead = candidate;
						blnFound = true;
						break;
					}
				}
				if (!blnFound)
					return false;
			}

			double dblValue;
			if (!double.TryParse(strNumber, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue)
				&& !double.TryParse(strNumber, NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue))
				return false;

			unit = unitRead;
			dblMeters = unitRead.ToMeters(dblValue);
			return true;
		}

		public static bool TryParse(out LengthUnit unit, out double dblMeters, string strText)
		{
			unit = LengthUnit.Millimeter;
			dblMeters = 0;
			LengthUnit unitRead = unit;
			double dblRead = 0;
			if (!TryParse(ref unitRead, ref dblRead, strText, LengthUnit.Millimeter))
				return false;
			unit = unitRead;
			dblMeters = dblRead;
			return true;
		}
	}

	/// <summary>A length; Value is in meters, InUnit in LengthUnit.</summary>
	public class Length
	{
		public Length(LengthUnit unit, double dblValue)
		{
			LengthUnit = unit;
			Value = unit.ToMeters(dblValue);
		}

		public double Value { get; set; }

		public LengthUnit LengthUnit { get; set; }

		public UnitFormatSettings UnitFormatSettings { get; set; } = new UnitFormatSettings(1, 3);

		public double InUnit { get { return LengthUnit.FromMeters(Value); } }

		public Length ToUnit(LengthUnit unit)
		{
			Length len = new Length(unit, 0);
			len.Value = Value;
			len.UnitFormatSettings = UnitFormatSettings;
			return len;
		}

		public override string ToString()
		{
			return InUnit.ToString(UnitFormatSettings.FormatString, CultureInfo.CurrentCulture) + " " + LengthUnit.GetPostfix();
		}
	}

	public enum FormatMode
	{
		/// <summary>Fixed point number.</summary>
		Real,
	}

	/// <summary>
	/// How a value is written: LeadingDigits digits before the point at least, TrailingDigits
	/// after it; ShowTrailingZeros = false drops trailing zeros. Text form "1;3;true".
	/// </summary>
	[TypeConverter(typeof(UnitFormatTypeConverter))]
	public struct UnitFormatSettings
	{
		public UnitFormatSettings(int intLeadingDigits, int intTrailingDigits, bool blnShowTrailingZeros)
		{
			LeadingDigits = Math.Max(0, intLeadingDigits);
			TrailingDigits = Math.Max(0, intTrailingDigits);
			ShowTrailingZeros = blnShowTrailingZeros;
		}

		public UnitFormatSettings(int intLeadingDigits, int intTrailingDigits) : this(intLeadingDigits, intTrailingDigits, true) { }

		public UnitFormatSettings(LengthUnit unit, int intTrailingDigits) : this(1, intTrailingDigits, true) { }

		public UnitFormatSettings(FormatMode mode, int intTrailingDigits) : this(1, intTrailingDigits, true) { }

		private int LeadingDigits { get; set; }

		public int TrailingDigits { get; set; }

		private bool ShowTrailingZeros { get; set; }

		/// <summary>The .NET number format, e.g. "0.000" for 1;3;true.</summary>
		public string FormatString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(LeadingDigits == 0 ? "#" : new string('0', LeadingDigits));
				if (TrailingDigits > 0)
					sb.Append('.').Append(ShowTrailingZeros ? '0' : '#', TrailingDigits);
				return sb.ToString();
			}
		}

		public string GetFormat() { return FormatString; }

		public override string ToString()
		{
			return LeadingDigits + ";" + TrailingDigits + ";" + (ShowTrailingZeros ? "true" : "false");
		}

		public static UnitFormatSettings Parse(string strText)
		{
			string[] astrParts = strText.Trim().Split(';');
			if (astrParts.Length < 2 || astrParts.Length > 3)
				throw new FormatException("unit format '" + strText + "' is not of the form a;b;true");
			bool blnShowTrailingZeros = astrParts.Length < 3 || bool.Parse(astrParts[2].Trim());
			return new UnitFormatSettings(int.Parse(astrParts[0].Trim(), CultureInfo.InvariantCulture),
				int.Parse(astrParts[1].Trim(), CultureInfo.InvariantCulture), blnShowTrailingZeros);
		}
	}

	/// <summary>Converts a UnitFormatSettings to and from its text "a;b;true".</summary>
	public class UnitFormatTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return UnitFormatSettings.Parse((string)value);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is UnitFormatSettings)
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>Converts a list of UnitFormatSettings to and from its text "a;b;true|c;d;true".</summary>
	public class UnitFormatListTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				List<UnitFormatSettings> lst = new List<UnitFormatSettings>();
				foreach (string strEntry in ((string)value).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
					lst.Add(UnitFormatSettings.Parse(strEntry));
				return lst;
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is List<UnitFormatSettings>)
				return string.Join("|", ((List<UnitFormatSettings>)value).ConvertAll(f => f.ToString()));
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
