using System;
using System.Globalization;
using Xamarin.Forms;

namespace ByMeLib.Converters
{
    /// <summary>A number of units becomes a margin on the left only.</summary>
    public class MarginLeftConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            new Thickness(System.Convert.ToDouble(value, culture), 0, 0, 0);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            ((Thickness)value).Left;
    }

    /// <summary>A number of units becomes a margin at the bottom only.</summary>
    public class MarginBottomConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            new Thickness(0, 0, 0, System.Convert.ToDouble(value, culture));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            ((Thickness)value).Bottom;
    }

    /// <summary>A number of units becomes a margin at the top only.</summary>
    public class MarginTopConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            new Thickness(0, System.Convert.ToDouble(value, culture), 0, 0);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            ((Thickness)value).Top;
    }

    public class NegateBoolean : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }
}
