using System;
using System.Globalization;
using Xamarin.Forms;

namespace PrineRo.Converters
{
    // Names shown as written, trimmed.
    public class NameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString().Trim();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
