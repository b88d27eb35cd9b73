/*
 * WPF converter that turns a boolean into a button caption: true gives "Disconnect", while false
 * or null give "Connect"; converting back always yields false.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace MsFirmwareUpdater.MVVM
{
	public class ConnectBtnConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A non-null value that is not a bool throws an InvalidCastException here.
			if (value != null && (bool)value)
			{
				return "Disconnect";
			}
			return "Connect";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return false;
		}
	}
}
