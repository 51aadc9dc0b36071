using System;
using System.Globalization;
using Xamarin.Forms;

namespace PrineRo.Converters
{
    // Label under the default account.
    public class LabelValuieConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value + " is your default UPI ID";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
