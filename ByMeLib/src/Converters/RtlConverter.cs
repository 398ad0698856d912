using System;
using System.Globalization;
using Xamarin.Forms;

namespace ByMeLib.Converters
{
    /// <summary>
    /// Shows a text right to left when the current language is written that way: the text is
    /// wrapped in the right-to-left embedding marks (U+202B ... U+202C); otherwise, and for
    /// anything that is not a text, the value passes unchanged.
    /// </summary>
    public class RtlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text && !string.IsNullOrEmpty(text) && CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft
                ? $"\u202B{text}\u202C"
                : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text ? text.Trim('\u202B', '\u202C') : value;
    }
}
