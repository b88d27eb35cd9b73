/*
 * WPF converter that inverts a boolean in both directions, so one binding can show the opposite of
 * a flag and write the opposite back.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace MsFirmwareUpdater.MVVM
{
	public class NegationConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Unboxing throws on null or on any value that is not a bool.
			return !(bool)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(bool)value;
		}
	}
}
