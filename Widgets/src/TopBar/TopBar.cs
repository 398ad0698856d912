using System.Collections.Generic;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.TopBar
{
    /// <summary>
    /// Bar at the top of the detail pages and pop-ups: a left button (close/back), a title beside
    /// it, a slot for the weather station widget, a centred text and a right button (confirm).
    /// VisibilityMask says which of the five are shown, one character each in that order ('1'
    /// shows it): "10011" is close, centred text and confirm. The centred text is
    /// FormattedCenteredText, or Title when no coloured parts are given. The ambient and export
    /// icons have their own flags. On phones a thin bar in MainColorMobile runs along the bottom.
    /// </summary>
    public partial class TopBar : ByMeContentView
    {
        const int LeftButtonIndex = 0;
        const int TitleIndex = 1;
        const int WeatherIndex = 2;
        const int CenteredTextIndex = 3;
        const int RightButtonIndex = 4;

        public static readonly BindableProperty LeftButtonTappedCommandProperty = Create(nameof(LeftButtonTappedCommand), typeof(ICommand), null);
        public static readonly BindableProperty LeftButtonCommandParameterProperty = Create(nameof(LeftButtonCommandParameter), typeof(object), null);
        public static readonly BindableProperty RightButtonTappedCommandProperty = Create(nameof(RightButtonTappedCommand), typeof(ICommand), null);
        public static readonly BindableProperty AmbientButtonTappedCommandProperty = Create(nameof(AmbientButtonTappedCommand), typeof(ICommand), null);
        public static readonly BindableProperty ExportDataButtonTappedCommandProperty = Create(nameof(ExportDataButtonTappedCommand), typeof(ICommand), null);
        public static readonly BindableProperty SVGLeftImageProperty = Create(nameof(SVGLeftImage), typeof(string), null);
        public static readonly BindableProperty SVGRightImageProperty = Create(nameof(SVGRightImage), typeof(string), null);
        public static readonly BindableProperty SVGAmbientImageProperty = Create(nameof(SVGAmbientImage), typeof(string), null);
        public static readonly BindableProperty SVGRightImageColorFilterDisabledProperty = Create(nameof(SVGRightImageColorFilterDisabled), typeof(bool), false);
        public static readonly BindableProperty VisibilityMaskProperty = Create(nameof(VisibilityMask), typeof(string), null);
        public static readonly BindableProperty TitleProperty = Create(nameof(Title), typeof(string), null);
        public static readonly BindableProperty FormattedCenteredTextProperty = Create(nameof(FormattedCenteredText), typeof(List<(string, Color)>), null);
        public static readonly BindableProperty LineBreakModeProperty = Create(nameof(LineBreakMode), typeof(LineBreakMode), LineBreakMode.TailTruncation);
        public static readonly BindableProperty MaxLinesProperty = Create(nameof(MaxLines), typeof(int), -1);
        public static readonly BindableProperty MainColorMobileProperty = Create(nameof(MainColorMobile), typeof(Color), Color.Transparent);
        public static readonly BindableProperty ScrollbalHandleVisibileProperty = Create(nameof(ScrollbalHandleVisibile), typeof(bool), true);
        public static readonly BindableProperty AmbientIconVisibleProperty = Create(nameof(AmbientIconVisible), typeof(bool), false);
        public static readonly BindableProperty ExportDataIconVisibleProperty = Create(nameof(ExportDataIconVisible), typeof(bool), false);
        public static readonly BindableProperty IsWeatherWidgetVisibleProperty = Create(nameof(IsWeatherWidgetVisible), typeof(bool), false);

        static BindableProperty Create(string name, System.Type type, object value) =>
            BindableProperty.Create(name, type, typeof(TopBar), value,
                propertyChanged: (b, o, n) => ((TopBar)b).Update());

        readonly Grid _grid;
        readonly TransparentLayer.TransparentLayer _ambientBackground;
        readonly SvgButton _leftButton;
        readonly SvgButton _ambientButton;
        readonly Label _titleLabel;
        readonly ContentView _weatherSlot;
        readonly Label _centeredLabel;
        readonly SvgButton _exportButton;
        readonly SvgButton _rightButton;
        readonly TopScrollbar _scrollbar;
        bool _initWeatherStationWidget;

        public TopBar()
        {
            _ambientBackground = new TransparentLayer.TransparentLayer
            {
                StartColor = UIHelper.TransparentLayerStartColor,
                EndColor = UIHelper.TransparentLayerEndColor,
                IsVisible = false,
                InputTransparent = true
            };
            _leftButton = new SvgButton();
            _leftButton.Clicked += (s, e) => Execute(LeftButtonTappedCommand, LeftButtonCommandParameter);
            _ambientButton = new SvgButton();
            _ambientButton.Clicked += (s, e) => Execute(AmbientButtonTappedCommand, null);
            _titleLabel = new Label
            {
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            _weatherSlot = new ContentView { IsVisible = false };
            _centeredLabel = new Label
            {
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            _exportButton = new SvgButton { Image = "share", ColorFilterDisabled = true };
            _exportButton.Clicked += (s, e) => Execute(ExportDataButtonTappedCommand, null);
            _rightButton = new SvgButton();
            _rightButton.Clicked += (s, e) => Execute(RightButtonTappedCommand, null);
            _scrollbar = new TopScrollbar { HeightRequest = 4, VerticalOptions = LayoutOptions.End };
            if (UIMeasure.LargeFontSize_Default > 0)
                SetFontSize(UIMeasure.LargeFontSize_Default);

            _grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            _grid.Children.Add(_ambientBackground, 0, 6, 0, 1);
            // The centred text spans the whole bar and lies under the buttons.
            _grid.Children.Add(_centeredLabel, 0, 6, 0, 1);
            _grid.Children.Add(_leftButton, 0, 0);
            _grid.Children.Add(_ambientButton, 1, 0);
            _grid.Children.Add(_titleLabel, 2, 0);
            _grid.Children.Add(_weatherSlot, 3, 0);
            _grid.Children.Add(_exportButton, 4, 0);
            _grid.Children.Add(_rightButton, 5, 0);
            _grid.Children.Add(_scrollbar, 0, 6, 0, 1);
            Content = _grid;
            Update();
        }

        public ICommand LeftButtonTappedCommand { get => (ICommand)GetValue(LeftButtonTappedCommandProperty); set => SetValue(LeftButtonTappedCommandProperty, value); }
        public object LeftButtonCommandParameter { get => GetValue(LeftButtonCommandParameterProperty); set => SetValue(LeftButtonCommandParameterProperty, value); }
        public ICommand RightButtonTappedCommand { get => (ICommand)GetValue(RightButtonTappedCommandProperty); set => SetValue(RightButtonTappedCommandProperty, value); }
        public ICommand AmbientButtonTappedCommand { get => (ICommand)GetValue(AmbientButtonTappedCommandProperty); set => SetValue(AmbientButtonTappedCommandProperty, value); }
        public ICommand ExportDataButtonTappedCommand { get => (ICommand)GetValue(ExportDataButtonTappedCommandProperty); set => SetValue(ExportDataButtonTappedCommandProperty, value); }
        public string SVGLeftImage { get => (string)GetValue(SVGLeftImageProperty); set => SetValue(SVGLeftImageProperty, value); }
        public string SVGRightImage { get => (string)GetValue(SVGRightImageProperty); set => SetValue(SVGRightImageProperty, value); }
        public string SVGAmbientImage { get => (string)GetValue(SVGAmbientImageProperty); set => SetValue(SVGAmbientImageProperty, value); }
        public bool SVGRightImageColorFilterDisabled { get => (bool)GetValue(SVGRightImageColorFilterDisabledProperty); set => SetValue(SVGRightImageColorFilterDisabledProperty, value); }
        /// <summary>Five characters, '1' showing: left button, title, weather, centred text, right button.</summary>
        public string VisibilityMask { get => (string)GetValue(VisibilityMaskProperty); set => SetValue(VisibilityMaskProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public List<(string, Color)> FormattedCenteredText { get => (List<(string, Color)>)GetValue(FormattedCenteredTextProperty); set => SetValue(FormattedCenteredTextProperty, value); }
        public LineBreakMode LineBreakMode { get => (LineBreakMode)GetValue(LineBreakModeProperty); set => SetValue(LineBreakModeProperty, value); }
        /// <summary>Lines of the centred text; -1 for no limit.</summary>
        public int MaxLines { get => (int)GetValue(MaxLinesProperty); set => SetValue(MaxLinesProperty, value); }
        /// <summary>Colour of the bar along the bottom, shown on phones only.</summary>
        public Color MainColorMobile { get => (Color)GetValue(MainColorMobileProperty); set => SetValue(MainColorMobileProperty, value); }
        public bool ScrollbalHandleVisibile { get => (bool)GetValue(ScrollbalHandleVisibileProperty); set => SetValue(ScrollbalHandleVisibileProperty, value); }
        public bool AmbientIconVisible { get => (bool)GetValue(AmbientIconVisibleProperty); set => SetValue(AmbientIconVisibleProperty, value); }
        public bool ExportDataIconVisible { get => (bool)GetValue(ExportDataIconVisibleProperty); set => SetValue(ExportDataIconVisibleProperty, value); }
        public bool IsWeatherWidgetVisible { get => (bool)GetValue(IsWeatherWidgetVisibleProperty); set => SetValue(IsWeatherWidgetVisibleProperty, value); }

        /// <summary>Setting it true puts the weather station widget in its slot (once); it follows IsWeatherWidgetVisible.</summary>
        public bool InitWeatherStationWidget
        {
            get => _initWeatherStationWidget;
            set
            {
                _initWeatherStationWidget = value;
                if (value && _weatherSlot.Content == null)
                    CreateWeatherStationWidget(_weatherSlot);
                Update();
            }
        }

        partial void CreateWeatherStationWidget(ContentView slot);

        /// <summary>True when the mask shows the part at index.</summary>
        public static bool IsShown(string mask, int index) => mask != null && mask.Length > index && mask[index] == '1';

        public void SetFontSize(double size)
        {
            _titleLabel.FontSize = size;
            _centeredLabel.FontSize = size;
        }

        /// <summary>The texts and the bar let touches through to the page below; the buttons still take them.</summary>
        public void SetInputTransparent(bool value)
        {
            CascadeInputTransparent = false;
            _grid.CascadeInputTransparent = false;
            InputTransparent = value;
            _grid.InputTransparent = value;
            _titleLabel.InputTransparent = value;
            _centeredLabel.InputTransparent = value;
        }

        /// <summary>Over the ambient picture (explore flow) the bar gets a fading dark background.</summary>
        public void SetTopBarBackgroundForAmbientView(bool isExploreFlow)
        {
            _ambientBackground.IsVisible = isExploreFlow;
        }

        static void Execute(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

        void Update()
        {
            // Property changes can arrive from Create's defaults before the constructor has built the parts.
            if (_grid == null)
                return;
            var mask = VisibilityMask;
            _leftButton.IsVisible = IsShown(mask, LeftButtonIndex);
            _leftButton.Image = SVGLeftImage;
            _titleLabel.IsVisible = IsShown(mask, TitleIndex);
            _titleLabel.Text = Title;
            _titleLabel.LineBreakMode = LineBreakMode;
            // The weather widget itself also hides while no station is installed.
            _weatherSlot.IsVisible = _weatherSlot.Content != null && (IsShown(mask, WeatherIndex) || IsWeatherWidgetVisible);
            _centeredLabel.IsVisible = IsShown(mask, CenteredTextIndex);
            _centeredLabel.LineBreakMode = LineBreakMode;
            _centeredLabel.MaxLines = MaxLines;
            var parts = FormattedCenteredText;
            if (parts != null && parts.Count > 0)
            {
                var text = new FormattedString();
                foreach (var (part, color) in parts)
                    text.Spans.Add(new Span { Text = part, TextColor = color });
                _centeredLabel.FormattedText = text;
            }
            else
            {
                _centeredLabel.FormattedText = null;
                _centeredLabel.Text = Title;
            }
            _rightButton.IsVisible = IsShown(mask, RightButtonIndex);
            _rightButton.Image = SVGRightImage;
            _rightButton.ColorFilterDisabled = SVGRightImageColorFilterDisabled;
            _ambientButton.IsVisible = AmbientIconVisible;
            _ambientButton.Image = SVGAmbientImage;
            _exportButton.IsVisible = ExportDataIconVisible;
            _scrollbar.IsVisible = UIMeasure.DeviceType == DeviceType.mobile;
            _scrollbar.Color = MainColorMobile;
            _scrollbar.ShowHandle = ScrollbalHandleVisibile;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The buttons are square, as tall as the bar.
            if (height > 0 && _leftButton.WidthRequest != height)
            {
                foreach (var button in new[] { _leftButton, _ambientButton, _exportButton, _rightButton })
                    button.WidthRequest = height;
                _centeredLabel.Margin = new Thickness(height, 0);
            }
        }

        public override void Dispose()
        {
            (_weatherSlot.Content as System.IDisposable)?.Dispose();
        }
    }
}
