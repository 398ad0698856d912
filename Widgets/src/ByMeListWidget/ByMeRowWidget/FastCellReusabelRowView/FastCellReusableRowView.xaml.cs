/*
 * Wraps a compiled XAML row layout and re-exposes the controls of its inner RowContent, plus the
 * outer stack layout and video player container, as read-only properties. This lets row code
 * configure a reused cell without reaching into the child view. Each property reads through to
 * RowContent on every access rather than caching, so it returns whichever control that child holds
 * at that moment.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lottie.Forms;

using Widgets.CustomButton;

namespace Widgets.ByMeListWidget.ByMeRowWidget.FastCellReusabelRowView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FastCellReusableRowView : AbsoluteLayout
    {
        /// <summary>
        /// RowContent, ContentLayout and VideoPlayerContent are the named elements from the XAML
        /// and are assigned by InitializeComponent in the constructor.
        /// </summary>
        public RowContent RowContentView { get => RowContent; }

        public StackLayout RowStackLayout { get => ContentLayout; }

        public Grid Grid { get => RowContent.Grid; }

        public CircularButton LeftButton { get => RowContent.LeftButton; }

        public SvgButton LeftIcon { get => RowContent.LeftIcon; }

        public SvgFullSizeRatioButton LeftIconFullSizeRatio { get => RowContent.LeftIconFullSizeRatio; }

        public SvgButton RightIcon { get => RowContent.RightIcon; }

        public SvgButton ThirdRightIcon { get => RowContent.ThirdRightIcon; }

        public SvgFullSize LeftIconFullSize { get => RowContent.LeftIconFullSize; }

        public SquareButton LeftSquareIcon { get => RowContent.LeftSquareIcon; }

        public AnimationView LeftLoadingSpinner { get => RowContent.LeftLoadingSpinner; }

        public CircularButton RightButton { get => RowContent.RightButton; }

        public CircularButton SecondRightButton { get => RowContent.SecondRightButton; }

        public CircularButton ThirdRightButton { get => RowContent.ThirdRightButton; }

        public Label RightRowText { get => RowContent.RightRowText; }

        public Label Title { get => RowContent.Title; }

        public Label DescriptionText { get => RowContent.DescriptionText; }

        public Widgets.Common.HtmlFormattedLabel TitleHtml { get => RowContent.TitleHtml; }

        public Widgets.Common.TruncatedHtmlFormattedLabel TruncatedTitleHtml { get => RowContent.TruncatedTitleHtml; }

        public Widgets.Common.MarqueeHtmlFormattedLabel TitleMarqueeHtml { get => RowContent.TitleMarqueeHtml; }

        public Widgets.Common.HtmlFormattedLabel DescriptionTextHtml { get => RowContent.DescriptionTextHtml; }

        public Widgets.Common.MarqueeHtmlFormattedLabel DescriptionMarqueeHtml { get => RowContent.DescriptionTextMarqueeHtml; }

        public StackLayout TestiLayout { get => RowContent.TestiLayout; }

        public ByMeSkCanvasView BorderView { get => RowContent.BorderView; }

        public BoxView MaskView { get => RowContent.MaskView; }

        public FormattedString DescriptionFormattedString { get => RowContent.DescriptionFormattedString; }

        public FormattedString MainFormattedString { get => RowContent.MainFormattedString; }

        public ContentView GetVideoPlayerContent { get => VideoPlayerContent; }

        public FastCellReusableRowView()
        {
            // Builds the XAML tree and assigns the named elements that every property above
            // dereferences; without this call they would be null and each getter would throw.
            InitializeComponent();
        }
    }
}
