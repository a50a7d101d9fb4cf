// Stand-in for Xceed.Wpf.Toolkit (WPF controls, not served): the numeric up-down controls that
// the App's XAML and code use (IntegerUpDown, DoubleUpDown), with only the members they call.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.Primitives")]

namespace Xceed.Wpf.Toolkit.Primitives
{
	/// <summary>
	/// A value of type T that the user steps by Increment between Minimum and Maximum. A null
	/// Value means empty. Setting Value clamps it into the range and raises ValueChanged when it
	/// changes.
	/// </summary>
	public abstract class UpDownBase<T> : Control where T : struct, IComparable<T>
	{
		private T? value;
		private T? minimum;
		private T? maximum;

		public event RoutedPropertyChangedEventHandler<object> ValueChanged;

		public T? Increment { get; set; }

		public string FormatString { get; set; } = "";

		public T? Minimum
		{
			get { return minimum; }
			set { minimum = value; Value = this.value; }
		}

		public T? Maximum
		{
			get { return maximum; }
			set { maximum = value; Value = this.value; }
		}

		public T? Value
		{
			get { return value; }
			set
			{
				T? newValue = Clamp(value);
				if (Nullable.Equals(newValue, this.value))
					return;
				T? oldValue = this.value;
				this.value = newValue;
				var e = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue);
				ValueChanged?.Invoke(this, e);
			}
		}

		private T? Clamp(T? v)
		{
			if (!v.HasValue) return v;
			T x = v.Value;
			if (minimum.HasValue && x.CompareTo(minimum.Value) < 0) x = minimum.Value;
			if (maximum.HasValue && x.CompareTo(maximum.Value) > 0) x = maximum.Value;
			return x;
		}
	}
}

namespace Xceed.Wpf.Toolkit
{
	using Xceed.Wpf.Toolkit.Primitives;

	public class IntegerUpDown : UpDownBase<int>
	{
	}

	public class DoubleUpDown : UpDownBase<double>
	{
	}
}
