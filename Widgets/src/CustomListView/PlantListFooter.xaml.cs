/*
 * Renders the footer under the plant list: a white separator line drawn with SkiaSharp, a title
 * label and an add button. The constructor wires the button and sizes the parts as fractions of
 * the device's screen for each device type. Any new size makes the separator surface repaint
 * through DrawSeparator. LabelTitle is a bindable property that copies its value into the Title
 * label. A button click is forwarded through the ButtonClicked handler with the footer as sender.
 */
using System;
using static ByMeLib.Constants;

using SkiaSharp;
using SkiaSharp.Views.Forms;

using Widgets.CustomButton;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CustomListView
{
    /// <summary>
    /// Carries the list item that was tapped, so a handler can tell plant rows from action rows.
    /// </summary>
    public class EventArgsViewCellClicked : EventArgs
    {
        public IItemControl Tapped { get; set; }

        public EventArgsViewCellClicked(IItemControl tapped)
        {
            Tapped = tapped;
        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlantListFooter : ByMeContentView
    {
        /// <summary>
        /// One-way bindable string that defaults to empty. LabelTitleChanged pushes each new value
        /// into the Title label.
        /// </summary>
        public static BindableProperty LabelTitleProperty = BindableProperty.Create("LabelTitle", typeof(string), typeof(PlantListFooter), "", BindingMode.OneWay, null, LabelTitleChanged);

        public string LabelTitle { 
            get { return (string)GetValue(LabelTitleProperty); }
            set { SetValue(LabelTitleProperty, value); } 
        }

        /// <summary>
        /// A plain delegate property, not an event, so assigning it replaces any earlier handler
        /// instead of adding to it.
        /// </summary>
        public EventHandler ButtonClicked { get; set; }

        public PlantListFooter()
        {
            InitializeComponent();

            FooterButton.IconCategory = "SS_add";
            // Detaching before attaching keeps OnButtonClicked attached only once.
            FooterButton.Clicked -= OnButtonClicked;
            FooterButton.Clicked += OnButtonClicked;

            SetSize();
        }

        void OnButtonClicked(object sender, EventArgsButtonClicked e)
        {
            ButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Repaints the separator only once the view has a real positive size. A zero-size
            // surface would give DrawSeparator nothing to draw on.
            if (Width > 0 && Height > 0)
            {
                Border.InvalidateSurface();
            }
        }

        /// <summary>
        /// Every size is scaled from the device's width or height. Example on iOS with a 375-wide
        /// device: the border is 300 wide, the label area 210 and the square button 30. Device
        /// types without a case keep the sizes set in XAML.
        /// </summary>
        void SetSize()
        {
            switch (UIMeasure.DeviceType)
            {
                case ByMeLib.DeviceType.IphoneX:
                    {
                        double width = UIMeasure.DeviceWidth * 0.234;
                        this.HeightRequest = UIMeasure.DeviceHeight * 0.183;
                        MainLayout.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.064, 0, 0);

                        Border.WidthRequest = width;
                        Border.HeightRequest = UIMeasure.DeviceHeight * 0.003;

                        LabelLayout.WidthRequest = width;
                        LabelLayout.HeightRequest = UIMeasure.DeviceHeight * 0.1;
                        LabelLayout.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.017, 0, 0);

                        Title.FontSize = 20;

                        FooterButton.WidthRequest = UIMeasure.DeviceWidth * 0.039;
                        FooterButton.HeightRequest = UIMeasure.DeviceWidth * 0.039;
                        break;
                    }
                case ByMeLib.DeviceType.Android:
                    {
                        double width = UIMeasure.DeviceWidth * 0.188;
                        this.HeightRequest = UIMeasure.DeviceHeight * 0.176;
                        MainLayout.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.061, 0, 0);

                        Border.WidthRequest = width;
                        Border.HeightRequest = UIMeasure.DeviceHeight * 0.003;

                        LabelLayout.WidthRequest = width;
                        LabelLayout.HeightRequest = UIMeasure.DeviceHeight * 0.096;
                        LabelLayout.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.016, 0, 0);

                        Title.FontSize = 20;

                        FooterButton.WidthRequest = UIMeasure.DeviceWidth * 0.031;
                        FooterButton.HeightRequest = UIMeasure.DeviceWidth * 0.031;
                        break;
                    }
                case ByMeLib.DeviceType.iOS:
                    {
                        double width = UIMeasure.DeviceWidth * 0.8;
                        this.HeightRequest = UIMeasure.DeviceHeight * 0.176;
                        MainLayout.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.061, 0, 0);

                        Border.WidthRequest = width;
                        Border.HeightRequest = UIMeasure.DeviceHeight * 0.003;

                        LabelLayout.WidthRequest = width * 0.7;
                        LabelLayout.HeightRequest = UIMeasure.DeviceHeight * 0.096;
                        LabelLayout.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.016, 0, 0);

                        Title.FontSize = 16;

                        FooterButton.WidthRequest = width * 0.1;
                        FooterButton.HeightRequest = width * 0.1;
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws one horizontal white line across the middle of the surface, using the surface's
        /// pixel size from args.Info rather than layout units. On iOS the stroke is 2 and the line
        /// is inset 10% at each end, so a 600-pixel surface runs from 60 to 540. IphoneX and
        /// Android use a stroke of 10 across the full width.
        /// </summary>
        void DrawSeparator(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var surface = args.Surface;
            var canvas = surface.Canvas;

            int stroke = 0;
            float xFirstPoint = 0;
            switch (UIMeasure.DeviceType)
            {
                case ByMeLib.DeviceType.iOS:
                    {
                        stroke = 2;
                        xFirstPoint = info.Width * 0.1f;
                        break;
                    }
                case ByMeLib.DeviceType.IphoneX:
                case ByMeLib.DeviceType.Android:
                    {
                        stroke = 10;
                        break;
                    }
            }

            // Clears the last frame first, so a redraw after a resize does not leave the old line
            // behind.
            canvas.Clear();

            using (var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = stroke,
                StrokeCap = SKStrokeCap.Round,
                Color = SKColors.White
            })
            {
                var path = new SKPath();
                path.MoveTo(xFirstPoint, info.Height / 2f);
                path.LineTo(info.Width - xFirstPoint, info.Height / 2f);
                canvas.DrawPath(path, paint);
            }
        }

        /// <summary>
        /// Static callback for LabelTitleProperty that copies the new string into the footer's
        /// Title label.
        /// </summary>
        static void LabelTitleChanged(BindableObject bindable, object oldValue, object newValue) => (bindable as PlantListFooter).Title.Text = (string)newValue;
    }
}
