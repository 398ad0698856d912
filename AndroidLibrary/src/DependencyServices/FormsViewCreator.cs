/*
 * Builds native Android views that host Xamarin.Forms content: a weather widget, an icon tile and
 * a brightness and contrast settings panel. Each Forms view is wrapped in ViewContainer<T>, which
 * creates a renderer for it, adds the renderer's native view as its only child and turns Android
 * measure and layout passes into Forms layout in device-independent units. Icon tile sizes come
 * from UIMeasureLight. The settings panel sends slider changes to a SettingsActions object and
 * routes that object's text status events back into the sliders as numbers.
 */
namespace AndroidLibrary.DependencyServices
{
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using ByMeLib;
    using static ByMeLib.Constants;
    using ByMeLib.ExtensionsAndUtils;
    using System;
    using System.Text.RegularExpressions;
    using System.Windows.Input;
    using Widgets;
    using Widgets.CommonLandscapeView.Sensors.Weather;
    using Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement;
    using Widgets.IconWidget;
    using Widgets.IconWidget.ViewModels;
    using Widgets.SimpleSlider;
    using Xamarin.Forms;
    using Xamarin.Forms.Platform.Android;
    using Context = Android.Content.Context;

    public class FormsViewCreator
    {
        /// <summary>
        /// Replaced by every CreateSettingsView call; earlier instances stay subscribed to their
        /// own sliders.
        /// </summary>
        private SettingsActions _actions;
        /// <summary>
        /// Both slider fields hold the sliders of the latest CreateSettingsView call, and the
        /// status handlers read them when an event fires, so updates reach those sliders.
        /// </summary>
        private ISlider _lightSlider;
        private ISlider _contrastSlider;

        /// <summary>
        /// This static field hides the Constants.UIMeasure brought in by the using static
        /// directive, which is why CreateSettingsView writes Constants.UIMeasure in full. It is
        /// shared by all instances and never reset.
        /// </summary>
        private static UIMeasureLight UIMeasure;

        public ViewContainer<ByMeContentView> CreateWeatherWidget(Context context, DeviceType deviceType)
        {
            var weatherWidget = new WeatherStationWidget
            {
                IsWeatherWidgetVisible = true,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = 0,
                Padding = 0,
            };
            var viewW = weatherWidget;

            // The mobile flag changes nothing for this view, because ViewContainer only uses it
            // when the hosted view is an IconWidgetView.
            ViewContainer<ByMeContentView> viewContainer = new ViewContainer<ByMeContentView>(context, viewW, deviceType == DeviceType.mobile);
            // ApplyDimension with the Px unit returns the value unchanged, so both sizes are 110
            // pixels whatever the screen density.
            var nativeWidth = (int) TypedValue.ApplyDimension(ComplexUnitType.Px, 110, context.Resources.DisplayMetrics);
            var nativeHeight = (int) TypedValue.ApplyDimension(ComplexUnitType.Px, 110, context.Resources.DisplayMetrics);
            if (deviceType == DeviceType.mobile)
            {
                viewContainer.LayoutParameters = new ViewGroup.LayoutParams(nativeWidth, nativeHeight);
            }
            else
            {
                // -2 is ViewGroup.LayoutParams.WrapContent, so on tablets the size comes from
                // ViewContainer.OnMeasure and the Forms content.
                viewContainer.LayoutParameters = new ViewGroup.LayoutParams(-2, -2);
            }

            return viewContainer;
        }

        public ViewContainer<IconWidgetView> CreateIconWidget(Context context, IconWidgetViewModel viewModel, DeviceType deviceType, ICommand touchAction = null)
        {
            // Created only on the first call, so a later call with another context or device type
            // still gets the first call's sizes.
            if (UIMeasure == null)
            {
                UIMeasure = new UIMeasureLight(context, deviceType);
            }

            var view = new IconWidgetView
            {
                ViewModel = viewModel,
            };

            if (touchAction != null)
            {
                view.TapCmd = touchAction;
            }

            ViewContainer<IconWidgetView> viewContainer= new ViewContainer<IconWidgetView>(context, view, deviceType == DeviceType.mobile);
            // Setting the minimum to the same value keeps the Forms layout from shrinking the tile
            // below the cell size.
            view.WidthRequest = UIMeasure.DynamicCellWidth;
            view.HeightRequest = UIMeasure.DynamicCellHeight;
            view.MinimumWidthRequest = UIMeasure.DynamicCellWidth;
            view.MinimumHeightRequest = UIMeasure.DynamicCellHeight;

            var nativeWidth = (int) TypedValue.ApplyDimension(ComplexUnitType.Px, 110, context.Resources.DisplayMetrics);
            var nativeHeight = (int) TypedValue.ApplyDimension(ComplexUnitType.Px, 110, context.Resources.DisplayMetrics);
            // On mobile, ViewContainer skips the Forms measure for icon views and uses the default
            // Android measure, so these fixed 110-pixel parameters, through the spec the parent
            // derives from them, set the tile size.
            if (deviceType == DeviceType.mobile)
            {
                viewContainer.LayoutParameters = new ViewGroup.LayoutParams(nativeWidth, nativeHeight);
            }
            else
            {
                viewContainer.LayoutParameters = new ViewGroup.LayoutParams(-2, -2);
            }

            return viewContainer;
        }

        /// <summary>
        /// Each call builds new sliders and a new SettingsActions and subscribes them to each
        /// other, so a second call gives an independent panel while the fields move to the new
        /// sliders.
        /// </summary>
        public ViewContainer<Grid> CreateSettingsView(Context context)
        {
            _actions = new SettingsActions();

            var device = Constants.UIMeasure.DeviceType == DeviceType.mobile;
            Grid grid;

            if (device)
            {
                // On mobile the sliders are horizontal, with QueryLenght 4 for light and 6 for
                // contrast, and request 80% of the device width and 8.5% of its height.
                _lightSlider = new HorizontalSliderWidget
                {
                    Date = DateTime.Now,
                    QueryLenght = 4,
                    MaxStepValue = 100,
                    MinStepValue = 0,
                    MaxValue = 100,
                    MinValue = 0,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    SetPointStep = 1,
                    SvgPath = "SS_State_Device_Brightness",
                    AutomationId = "LightSlider"
                };
                _contrastSlider = new HorizontalSliderWidget
                {
                    Date = DateTime.Now,
                    QueryLenght = 6,
                    MaxStepValue = 100,
                    MinStepValue = 0,
                    MaxValue = 100,
                    MinValue = 0,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    SetPointStep = 1,
                    SvgPath = "SS_State_Device_Contrast",
                    AutomationId = "ContrastSlider"
                };

                (_lightSlider as HorizontalSliderWidget).WidthRequest = (_contrastSlider as HorizontalSliderWidget).WidthRequest = Constants.UIMeasure.DeviceWidth * 0.8;
                (_lightSlider as HorizontalSliderWidget).HeightRequest = (_contrastSlider as HorizontalSliderWidget).HeightRequest = Constants.UIMeasure.DeviceHeight * 0.085;
                // Rows of 15, 33, 5, 33 and 15 units hold a spacer, the light slider, a gap, the
                // contrast slider and a spacer, 101 units in all, while the grid itself requests
                // 30% of the device height.
                grid = new Grid
                {
                    ColumnSpacing = 0,
                    Opacity = 0.8,
                    RowSpacing = 0,
                    BackgroundColor = Color.FromHex("#212121")
                };
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(15, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(33, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(5, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(33, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(15, GridUnitType.Absolute) });

                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                grid.Children.Add(_lightSlider as HorizontalSliderWidget, 0, 1);
                grid.Children.Add(_contrastSlider as HorizontalSliderWidget, 0, 3);
                grid.HeightRequest = Constants.UIMeasure.DeviceHeight * 0.3;
            }
            else
            {
                // Rows of 25, 55 and 20 units and columns of 15, 30, 10, 30 and 15 put both
                // sliders in row 1, contrast in column 1 on the left and light in column 3 on the
                // right, with the other cells as margins.
                grid = new Grid
                {
                    ColumnSpacing = 0,
                    Opacity = 0.8,
                    RowSpacing = 0,
                    BackgroundColor = Color.FromHex("#212121")
                }; grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(55, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20, GridUnitType.Absolute) });

                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(15, GridUnitType.Absolute) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30, GridUnitType.Absolute) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Absolute) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30, GridUnitType.Absolute) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(15, GridUnitType.Absolute) });
                 // On tablets the sliders are vertical, request 5% of the device width and 70% of
                 // its height, and run without animation.
                 _lightSlider = new SliderWidget
                    {
                        Date = DateTime.Now,
                        QueryLenght = 4,
                        MinValue = 0,
                        MaxValue = 100,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        SvgPath = "SS_State_Device_Brightness",
                        IsAnimationEnabled = false,
                        AutomationId = "LightSlider"
                 };
                  _contrastSlider = new SliderWidget
                    {
                        Date = DateTime.Now,
                        QueryLenght = 6,
                        MinValue = 0,
                        MaxValue = 100,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        SvgPath = "SS_State_Device_Contrast",
                        IsAnimationEnabled = false,
                        AutomationId = "ContrastSlider"
                    };
                (_lightSlider as SliderWidget).WidthRequest = (_contrastSlider as SliderWidget).WidthRequest = Constants.UIMeasure.DeviceWidth * 0.05;
                (_lightSlider as SliderWidget).HeightRequest = (_contrastSlider as SliderWidget).HeightRequest = Constants.UIMeasure.DeviceHeight * 0.7;
                grid.Children.Add(_lightSlider as SliderWidget, 3, 1);
                grid.Children.Add(_contrastSlider as SliderWidget, 1, 1);
            }
            // A slider change calls the matching SettingsActions handler, and SettingsActions
            // reports statuses back as text, which the handlers below turn into slider values.
            _lightSlider.ValueChanged += _actions.BrightnessChanged;
            _contrastSlider.ValueChanged += _actions.ContrastChanged;

            _actions.SetStatusBrightness += Actions_LightSliderChanged;
            _actions.SetStatusContrast += Actions_ContrastSliderChanged;
            // isMobile is false and the content is a Grid, so ViewContainer measures it through
            // Forms, height included.
            return new ViewContainer<Grid>(context, grid, false);
        }

        /// <summary>
        /// Takes the first run of digits in the status text as the slider value: "Brightness 75%"
        /// gives 75, "-5" gives 5 because the sign is not matched, and text with no digits leaves
        /// the slider untouched. Only digits reach double.Parse, so the format cannot make it fail.
        /// </summary>
        private void Actions_LightSliderChanged(object sender, string e)
        {
            var value = Regex.Match(e, @"\d+").Value;
            if (!value.Equals(""))

            {
                _lightSlider.SetValue(double.Parse(value));
            }
        }

        /// <summary>
        /// Same parsing as the light handler, applied to the contrast slider.
        /// </summary>
        private void Actions_ContrastSliderChanged(object sender, string e)
        {
            var value = Regex.Match(e, @"\d+").Value;
            if (!value.Equals(""))

            {
                _contrastSlider.SetValue(double.Parse(value));
            }
        }

        /// <summary>
        /// Icon cell sizes per device type, converted by GetSize and fixed once the object is
        /// built. Tablet9 and Tablet10_1 share 150 by 150 before conversion.
        /// </summary>
        private class UIMeasureLight
        {
            public UIMeasureLight(Context context, DeviceType deviceType)
            {
                switch (deviceType)
                {
                    case DeviceType.mobile:
                        this.DynamicCellWidth = GetSize(context, 110);
                        this.DynamicCellHeight = GetSize(context, 110);
                        break;
                    case DeviceType.Tablet7:

                        this.DynamicCellWidth = GetSize(context, 150);
                        this.DynamicCellHeight = GetSize(context, 124);
                        break;
                    case DeviceType.Tablet9:
                    case DeviceType.Tablet10_1:
                        this.DynamicCellWidth = GetSize(context, 150);
                        this.DynamicCellHeight = GetSize(context, 150);
                        break;

                    case DeviceType.Tablet11:

                        this.DynamicCellWidth = GetSize(context, 204);
                        this.DynamicCellHeight = GetSize(context, 180);
                        break;

                    case DeviceType.Tablet13:

                        this.DynamicCellWidth = GetSize(context, 220);
                        this.DynamicCellHeight = GetSize(context, 220);
                        break;

                    // Any other device type keeps both sizes at 0.
                    default:
                        break;
                };
            }

            public int DynamicCellWidth { get; }

            public int DynamicCellHeight { get; }

            /// <summary>
            /// Reads the density from the default display's metrics on each call, so the window
            /// manager is queried twice per constructor.
            /// </summary>
            private float GetDeviceScreenDensity(Context context)
            {
                DisplayMetrics displayMetrics = new DisplayMetrics();
                IWindowManager windowManager = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                windowManager.DefaultDisplay.GetMetrics(displayMetrics);
                return displayMetrics.Density;
            }

            private int GetSize(Context context, int size)
            {
                // Divides by the density and truncates: at density 1.5, 110 becomes 73 (73.33 cut
                // down), and at density 2.0, 150 becomes 75.
                return (int)(size * (1 / GetDeviceScreenDensity(context)));
            }
        }
    }

    /// <summary>
    /// Android ViewGroup that hosts one Xamarin.Forms view through its renderer, so Forms content
    /// can sit inside native layouts.
    /// </summary>
    public class ViewContainer<T> : ViewGroup, IDisposable
        where T : Xamarin.Forms.View
    {
        readonly bool _isMobile;
        readonly IVisualElementRenderer _viewRenderer;

        public ViewContainer(Context context, T view, bool isMobile)
          : base(context)
        {
            _isMobile = isMobile;
            View = view;

            // The renderer is created for the view and then attached to it, so Forms finds this
            // renderer for the view; Dispose detaches it again.
            _viewRenderer = Platform.CreateRendererWithContext(view, Context);
            Platform.SetRenderer(view, _viewRenderer);

            AddView(_viewRenderer.View);
        }

        public T View { get; }

        /// <summary>
        /// Converts the pixel bounds to Forms units and lays the element out from the origin over
        /// the whole area; at density 2, a 220 by 100 pixel box becomes 110 by 50 units.
        /// UpdateLayout then applies that to the native views.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            double width = Context.FromPixels(r - l);
            double height = Context.FromPixels(b - t);

            Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(_viewRenderer.Element, new Rectangle(0, 0, width, height));

            _viewRenderer.UpdateLayout();
        }

        /// <summary>
        /// Width is taken from the spec size whatever its mode, and the height comes from a Forms
        /// measure with unlimited height, converted to pixels.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (View is IconWidgetView && _isMobile)
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
                return;
            }

            int width = MeasureSpec.GetSize(widthMeasureSpec);

            SizeRequest measure = _viewRenderer.Element.Measure(Context.FromPixels(width), double.PositiveInfinity, MeasureFlags.IncludeMargins);
            // Once the view has been laid out its current Height wins over the measured request; a
            // height of 50 units at density 2 gives 100 pixels.
            var height = (int)Context.ToPixels(View.Height > 0 ? View.Height : measure.Request.Height);

            SetMeasuredDimension(width, height);
        }

        /// <summary>
        /// Declared with new, so it runs when called through a ViewContainer&lt;T&gt; reference or,
        /// because the class lists IDisposable again, through IDisposable; a call through a base
        /// Java object reference skips this cleanup. The renderer is detached before its native
        /// view is disposed and removed, and the base dispose comes last.
        /// </summary>
        public new void Dispose()
        {
            Platform.SetRenderer(View, null);

            _viewRenderer?.View.TryDispose();

            RemoveView(_viewRenderer?.View);

            base.Dispose();
        }
    }
}
