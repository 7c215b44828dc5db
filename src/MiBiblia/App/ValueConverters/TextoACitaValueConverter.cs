using MiBiblia.App.Core.BL;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MiBiblia.App.ValueConverters
{
    /// <summary>
    /// Turns a reading's citation into its short form, such as "Gn 1, 1-5". The short form is
    /// never written back to the reading.
    /// </summary>
    public class TextoACitaValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => new Búsquedas().BuscarAbreviatura(value as string);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => Binding.DoNothing;
    }
}
