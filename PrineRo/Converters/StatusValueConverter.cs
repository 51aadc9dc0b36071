using System;
using System.Globalization;
using Xamarin.Forms;

namespace PrineRo.Converters
{
    // Account status "1"/"0" as Active/Inactive.
    public class StatusValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() == "1" ? "Active" : "Inactive";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
