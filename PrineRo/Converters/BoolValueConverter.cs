using System;
using System.Globalization;
using Xamarin.Forms;

namespace PrineRo.Converters
{
    // "Y" flags (e.g. IsDefault) as bool.
    public class BoolValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() == "Y";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
