using System;
using System.Windows;
using System.Windows.Controls;
using CloudSyncBase;

namespace CloudSync.Views
{
	/// <summary>
	/// Boolean to Visibility converter.
	/// </summary>
	public class BoolToVisibleOrHidden : System.Windows.Data.IValueConverter
	{
		/// <summary>
		/// Gets or sets a value indicating whether we want to hide or just collapse the linked control.
		/// </summary>
		public bool Collapse { get; set; }

		/// <summary>
		/// Gets or sets the Reverse value.
		/// </summary>
		public bool Reverse { get; set; }

		#region IValueConverter Members

		/// <summary>
		/// Convert Boolean value to Visibility
		/// </summary>
		/// <param name="value">value </param>
		/// <param name="targetType">targetType</param>
		/// <param name="parameter">parameter</param>
		/// <param name="culture">culture</param>
		/// <returns>Returns Object</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is cast straight to bool, so a null or non-bool input throws. With Reverse
			// false, true shows the control; with Reverse true, false shows it.
			if ((bool)value != this.Reverse)
			{
				// Every other case falls to Collapsed or Hidden, depending on Collapse.
				return Visibility.Visible;
			}
			else
				return this.Collapse ? Visibility.Collapsed : Visibility.Hidden;
		}

		/// <summary>
		/// Convert back
		/// </summary>
		/// <param name="value">value</param>
		/// <param name="targetType">targetType</param>
		/// <param name="parameter">parameter</param>
		/// <param name="culture">culture</param>
		/// <returns>Retruns object</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Collapsed and Hidden both map to the same result, so ConvertBack cannot tell them
			// apart.
			if ((Visibility)value == Visibility.Visible)
			{
				return !this.Reverse;
			}
			else
			{
				return this.Reverse;
			}
		}

		#endregion
	}
}
