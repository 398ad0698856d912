using System.Collections.Generic;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Helper;
using Lottie.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.Common;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.ByMeListWidget.ByMeRowWidget.FastCellReusabelRowView {
    /// <summary>
    /// Content View model for Row.
    /// </summary>
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class RowContent : ByMeContentView {
        /// <summary>
        /// Grid container view.
        /// </summary>
        /// <value>The grid.</value>
        public Grid Grid => grid;

        /// <summary>
        /// Left button view.
        /// </summary>
        /// <value>The left button.</value>
        public CircularButton LeftButton => leftButton;

        /// <summary>
        /// Left icon view.
        /// </summary>
        /// <value>The left icon.</value>
        public SvgButton LeftIcon => leftIcon;

        /// <summary>
        /// Left icon full size with ratio view.
        /// </summary>
        /// <value>The left icon full size ratio.</value>
        public SvgFullSizeRatioButton LeftIconFullSizeRatio => leftIconFullSizeRatio;

        /// <summary>
        /// Right icon view.
        /// </summary>
        /// <value>The right icon.</value>
        public SvgButton RightIcon => rightIcon;

        /// <summary>
        /// Third right icon view.
        /// </summary>
        /// <value>The third right icon.</value>
        public SvgButton ThirdRightIcon => thirdRightIcon;

        /// <summary>
        /// Left icon full size view.
        /// </summary>
        /// <value>The left icon full size.</value>
        public SvgFullSize LeftIconFullSize => leftIconFullSize;

        /// <summary>
        /// Left square icon view.
        /// </summary>
        /// <value>The left square icon.</value>
        public SquareButton LeftSquareIcon => leftSquareIcon; 

        /// <summary>
        /// Left loading spinner view.
        /// </summary>
        /// <value>The left loading spinner.</value>
        public AnimationView LeftLoadingSpinner => leftLoadingSpinner; 

        /// <summary>
        /// Right button view.
        /// </summary>
        /// <value>The right button.</value>
        public CircularButton RightButton => rightButton;

        /// <summary>
        /// Second right button view.
        /// </summary>
        /// <value>The second right button.</value>
        public CircularButton SecondRightButton => secondRightButton;

        /// <summary>
        /// Third right button view.
        /// </summary>
        /// <value>The third right button.</value>
        public CircularButton ThirdRightButton => thirdRightButton;

        /// <summary>
        /// Right text view.
        /// </summary>
        /// <value>The right row text.</value>
        public Label RightRowText => rightRowText;

        /// <summary>
        /// Title view.
        /// </summary>
        /// <value>The title.</value>
        public Label Title => TitleLabel;

        /// <summary>
        /// Description view.
        /// </summary>
        /// <value>The description text.</value>
        public Label DescriptionText => DescriptionLabel;

        /// <summary>
        /// Title html view.
        /// </summary>
        /// <value>The title Html.</value>
        public HtmlFormattedLabel TitleHtml => TitleLabelHtml;

        /// <summary>
        /// Truncated title Html view.
        /// </summary>
        /// <value>The truncated title Html.</value>
        public TruncatedHtmlFormattedLabel TruncatedTitleHtml => TruncatedTitleLabelHtml;
     
        /// <summary>
        /// Title marquee Html view.
        /// </summary>
        /// <value>The title marquee Html.</value>
        public MarqueeHtmlFormattedLabel TitleMarqueeHtml => TitleLabelMarqueeHtml;

        /// <summary>
        /// Description text view.
        /// </summary>
        /// <value>The description text html.</value>
        public HtmlFormattedLabel DescriptionTextHtml => DescriptionLabelHtml;

        /// <summary>
        /// Description text marquee html view.
        /// </summary>
        /// <value>The description text marquee html.</value>
        public MarqueeHtmlFormattedLabel DescriptionTextMarqueeHtml => DescriptionLabelMarqueeHtml;

        /// <summary>
        /// Testi layout view.
        /// </summary>
        /// <value>The testi layout.</value>
        public StackLayout TestiLayout => Testi;

        /// <summary>
        /// Border canvas view.
        /// </summary>
        /// <value>The border view.</value>
        public ByMeSkCanvasView BorderView => Border;

        /// <summary>
        /// Mask boxview.
        /// </summary>
        /// <value>The mask view.</value>
        public BoxView MaskView => Mask;

        /// <summary>
        /// The description formatted string.
        /// </summary>
        /// <value>The description formatted string.</value>
        public FormattedString DescriptionFormattedString => DescriptionTextFormattedString;

        /// <summary>
        /// The main formatted string variable.
        /// </summary>
        /// <value>The main formatted string.</value>
        public FormattedString MainFormattedString => MainTextFormattedString;

        /// <summary>
        /// The horizontal margin from generic base device type.
        /// </summary>
        /// <value>The horizontal margin.</value>
        public Dictionary<DeviceType, int> HorizontalMargin { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RowContent"/> class.
        /// </summary>
        public RowContent () {
            // InitializeComponent must run first because every exposing property reads a named
            // field that the XAML loader assigns.
            InitializeComponent ();

            // These margins are in canvas pixels, not device-independent units, because
            // DrawSeparator applies them directly to SKImageInfo coordinates. Phones get no inset,
            // but the separator is hidden on mobile through the NotIsMobile binding anyway.
            HorizontalMargin = new Dictionary<DeviceType, int> () {
                { DeviceType.PHONE, 0 },
                { DeviceType.MINIPHONE, 0 },
                { DeviceType.SMALLTABLET, 2 },
                { DeviceType.TABLET, 2 },
                { DeviceType.LARGETABLET, 10 },
                { DeviceType.BIGTABLET, 10 }
            };
        }

        /// <summary>
        /// Draws the separator.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Argument.</param>
        void DrawSeparator (object sender, SKPaintSurfaceEventArgs args) {
            // Info holds the surface size in pixels, which can differ from the view's layout size
            // on high-density screens.
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            // The indexer throws KeyNotFoundException if the current device type has no entry, so
            // any new DeviceType value needs a margin added in the constructor before this row can
            // paint.
            var horizontalMargin = HorizontalMargin [UIMeasure.DeviceType];

            // The surface is cleared on every paint because the canvas is reused between redraws;
            // without this, separators from earlier sizes would stay visible after a resize or
            // cell reuse.
            canvas.Clear ();

            // SKPaint wraps a native object, so it is disposed as soon as the path has been drawn.
            using (var paint = new SKPaint {
                Style = SKPaintStyle.Stroke,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = 2,
                StrokeCap = SKStrokeCap.Round,
                Color = UIHelper.SeparatorGray.ToSKColor ()
            }) {
                // Y is 0, so the 2-pixel stroke is centered on the top edge and only its lower
                // half falls inside the canvas.
                var path = new SKPath ();
                path.MoveTo (horizontalMargin, 0);
                // The end point subtracts the margin twice, once for the start inset and once for
                // the matching right inset, so the line runs from horizontalMargin to Width minus
                // twice the margin. Example: on a large tablet with a width of 400 pixels the line
                // runs from 10 to 380, leaving 10 pixels before it and 20 after it.
                path.LineTo (info.Width - (horizontalMargin * 2), 0);
                canvas.DrawPath (path, paint);
            }
        }
    }
}
