/*
 * One-way binding converter that returns true when the bound DateTime equals the DateTime passed
 * as converter parameter; both casts throw if either is another type.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Widgets.LineChartWidget
{
    public class DateToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((DateTime)value) == ((DateTime)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
