namespace Widgets.Common
{
    using Humanizer;
    using Xamarin.Forms;

    /// <summary>
    /// A label to display truncated HTML formatted texts.
    /// </summary>
    public class TruncatedHtmlFormattedLabel : HtmlFormattedLabel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TruncatedHtmlFormattedLabel"/> class.
        /// </summary>
        public TruncatedHtmlFormattedLabel()
            : base()
        {
        }
    }
}
