using System;
using System.Globalization;
using Xamarin.Forms;

namespace MiBiblia.App.ValueConverters
{
    /// <summary>
    /// Turns a bool into its opposite, both ways.
    /// </summary>
    public class NegativeValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => !(bool)value;
    }
}
