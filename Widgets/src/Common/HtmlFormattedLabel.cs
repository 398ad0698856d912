/*
 * A Xamarin.Forms label whose text is always parsed as HTML, because every constructor goes
 * through the one that sets TextType. It also exposes an IsSingleLine bindable flag, which nothing
 * in this class reads.
 */
using Xamarin.Forms;

namespace Widgets.Common
{
    /// <summary>
    /// Label that renders its text as HTML
    /// </summary>
    public class HtmlFormattedLabel : Label
    {
        /// <summary>
        /// Defaults to false and binds one way, from the source to the label.
        /// </summary>
        public static readonly BindableProperty IsSingleLineProperty =
            BindableProperty.Create(nameof(IsSingleLine), typeof(bool), typeof(HtmlFormattedLabel), false, BindingMode.OneWay);

        public HtmlFormattedLabel()
        {
            TextType = TextType.Html;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the HTML text type is set before
        /// IsSingleLine.
        /// </summary>
        public HtmlFormattedLabel(bool isSingleLine) : this()
        {
            IsSingleLine = isSingleLine;
        }

        public bool IsSingleLine
        {
            get { return (bool)GetValue(IsSingleLineProperty); }
            set { SetValue(IsSingleLineProperty, value); }
        }
    }
}
