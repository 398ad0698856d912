/*
 * A Xamarin.Forms control that steps through a bound list with up and down arrows and shows the
 * chosen item as text, plus an optional uppercased description. An arrow press moves a private
 * index, clamps it to the list, and writes SelectedValue. The property-changed callback then
 * refreshes the text label and re-syncs the index from the list, and the matching command runs
 * last. The arrows are painted with SkiaSharp as filled circles, or as white outlined rings when
 * HasButtonsTranparent is set. Label margins, fonts and grid column widths are applied once, on
 * the first size allocation with a non-zero size.
 */
using System;
using System.Collections;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.IconWidget;
using Xamarin.Forms;
using Widgets.Common;

namespace Widgets.ValuePicker
{
    public partial class BindableValuePicker : ByMeContentView
    {
        /// <summary>
        /// Keeps the label and column layout in OnSizeAllocated to a single run, on the first
        /// allocation where width and height are both positive.
        /// </summary>
        private bool _isSizeSetted = false;

        /// <summary>
        /// Read at paint time and inside SetLabelsForDevice, which runs only once, so it switches
        /// both the arrow style and the 18/64/18 column split.
        /// </summary>
        public bool HasButtonsTranparent
        {
            get;
            set;
        }

        #region Bindable Properties
        public static BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string),
                                                                               typeof(BindableValuePicker),
                                                                               null, BindingMode.OneWay, null,
                                                                               OnDescriptionChanged);

        private static void OnDescriptionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The values are compared as object references, not by string content.
            if (oldValue != newValue)
            {
                string value = (string)newValue;
                BindableValuePicker picker = (BindableValuePicker)bindable;
                // A null description sets null text, and both null and empty hide the label.
                picker.DescriptionLabel.Text = value?.ToUpper();
                picker.DescriptionLabel.IsVisible = !string.IsNullOrEmpty(value);
            }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public static BindableProperty ValuesProperty = BindableProperty.Create(nameof(Values), typeof(IList), typeof(BindableValuePicker), null, BindingMode.OneWay);

        public IList Values
        {
            get { return (IList)GetValue(ValuesProperty); }
            set { SetValue(ValuesProperty, value); }
        }

        public static BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(object),
                                                                                typeof(BindableValuePicker), null, BindingMode.OneWay, null,
                                                                                OnSelectedValuePropertyChanged);

        private static void OnSelectedValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if(oldValue != newValue)
            {
                BindableValuePicker picker = (BindableValuePicker)bindable;
                // DisplayFunc wins when it is set; otherwise a null value shows null text.
                picker.TextLabel.Text = picker.DisplayFunc != null ? picker.DisplayFunc(newValue) : newValue?.ToString();

                if(picker.Values != null)
                {
                    // IndexOf gives -1 when the value is not in the list. A later up press then
                    // lands on 0, and a down press goes to -2, which is clamped to 0.
                    picker._selectedIndex = picker.Values.IndexOf(newValue);
                }
            }
        }

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public static BindableProperty DisplayFuncProperty = BindableProperty.Create(nameof(DisplayFunc), typeof(Func<object, string>),
                                                                                typeof(BindableValuePicker), null, BindingMode.OneWay);

        public Func<object, string> DisplayFunc
        {
            get { return (Func<object, string>)GetValue(DisplayFuncProperty); }
            set { SetValue(DisplayFuncProperty, value); }
        }

        public static readonly BindableProperty UpPressedCommandProperty = BindableProperty.Create(nameof(UpPressedCommand), typeof(ICommand), typeof(BindableValuePicker), null, BindingMode.OneWay);

        public ICommand UpPressedCommand
        {
            get { return (ICommand)GetValue(UpPressedCommandProperty); }
            set { SetValue(UpPressedCommandProperty, value); }
        }

        public static readonly BindableProperty DownPressedCommandProperty = BindableProperty.Create(nameof(DownPressedCommand), typeof(ICommand), typeof(BindableValuePicker), null, BindingMode.OneWay);

        public ICommand DownPressedCommand
        {
            get { return (ICommand)GetValue(DownPressedCommandProperty); }
            set { SetValue(DownPressedCommandProperty, value); }
        }
        #endregion
        /// <summary>
        /// Starts at 0 even if SelectedValue is null or unset, so the first up press on a list of
        /// three selects Values[1].
        /// </summary>
        private int _selectedIndex = 0;

        public BindableValuePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The command runs after the value update and even when the index was already at the last
        /// item or the list is empty.
        /// </summary>
        private void UpPressed(object sender, EventArgs e)
        {
            _selectedIndex++;
            UpdateValue();
            UpPressedCommand?.Execute(null);
        }

        private void DownPressed(object sender, EventArgs e)
        {
            _selectedIndex--;
            UpdateValue();
            DownPressedCommand?.Execute(null);
        }

        private void UpdateValue()
        {
            // With no values the index is left unclamped, so repeated presses keep moving it. Once
            // a list exists, the next press clamps it, e.g. index 5 with three values becomes 2.
            if (Values == null || Values.Count == 0)
                return;

            _selectedIndex = MathUtils.Clamp(_selectedIndex, 0, Values.Count - 1);

            SelectedValue = Values[_selectedIndex];
        }

        private void ArrowDownPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            ArrowPaintSurface((SKCanvasView)sender, e, "SS_value_less", isUp: false);
        }

        private void ArrowUpPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            ArrowPaintSurface((SKCanvasView)sender, e, "SS_value_more", isUp: true);
        }

        private void ArrowPaintSurface(SKCanvasView view, SKPaintSurfaceEventArgs args, string image, bool isUp)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;

            // Math.Min of the integer sizes is halved with integer division, then scaled. A 100x61
            // canvas gives 30 * 0.58 = 17.4.
            var radius = (Math.Min(info.Width, info.Height)/2)*0.58f;
            // The up circle sits one radius in from the left edge and the down circle one radius
            // in from the right edge.
            var backPos = isUp ? radius : info.Width - radius;

            var backPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                Color = UIHelper.IconGrayBackground.ToSKColor()
            };

            var arrowPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                Color = SKColors.White
            };

            float arrowRadius = radius;

            // Outlined mode uses a white ring whose stroke is 4% of the smaller side and whose
            // radius is half of it, centred on the canvas.
            if(HasButtonsTranparent)
            {
                backPaint.Style = SKPaintStyle.Stroke;
                backPaint.Color = SKColors.White;
                var min = Math.Min(info.Width, info.Height);
                backPaint.StrokeWidth = min*0.04f;
                arrowRadius = min/2;
                canvas.Translate(info.Width/2f, info.Height/2f);
            }
            else
            {
                backPaint.StrokeWidth = 1.5f;
                // Shifts each circle 19 or 20 pixels toward the centre. For a width of 100 and a
                // radius of 17.4, up is at 36.4 and down at 62.6.
                canvas.Translate(isUp ? backPos + 19 : backPos - 20, info.Height/2f);
            }

            // Clear fills the whole surface regardless of the translation above, so each repaint
            // starts blank.
            canvas.Clear();
            
            SkiaUtil.DrawBackground(IconWidgetShape.Circle, canvas, backPaint, arrowRadius);

            // The arrow icon always gets radius, not arrowRadius, so in outlined mode it stays at
            // 58% scale inside a ring that fills the canvas.
            SkiaUtil.DrawSvg(canvas, arrowPaint, image, arrowPaint.Color, radius, info, 
                             NaturalColor: true); 
            
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0 && !_isSizeSetted)
            {
                _isSizeSetted = true;
                // Both top margins are 2.5% of the first allocated height, e.g. 3 for a height of
                // 120.
                TextLabel.Margin = new Thickness(0, height * 0.025, 0, 0);
                DescriptionLabel.Margin = new Thickness(0, height * 0.025, 0, 0);
                DescriptionLabel.FontSize = UIMeasure.MicroFontSize_Default;
                // On iOS a null family leaves the platform default font.
                TextLabel.FontFamily = DeviceInfoMobile.IsIOS ? null : "RobotoCondensed-Regular.ttf#RobotoCondensed-Regular";
                DescriptionLabel.FontFamily = DeviceInfoMobile.IsIOS ? null : "RobotoCondensed-Bold.ttf#RobotoCondensed-Bold";

                SetLabelsForDevice(height);                
            }
        }

        /// <summary>
        /// Overrides the sizes set in OnSizeAllocated per device type. Types not listed keep those
        /// values, and only iPhone shrinks the description to 85%.
        /// </summary>
        private void SetLabelsForDevice(double height)
        {
            if (UIMeasure.DeviceType == DeviceType.Iphone)
            {
                TextLabel.FontSize = UIMeasure.UltraFontSize_Default;
                DescriptionLabel.FontSize = UIMeasure.MicroFontSize_Default * 0.85;
            }
            else if (UIMeasure.DeviceType == DeviceType.TabletS || UIMeasure.DeviceType == DeviceType.TabletX)
            {
                TextLabel.FontSize = UIMeasure.UltraFontSize_Default;
            }
            else if (UIMeasure.DeviceType == DeviceType.SmartTV)
            {
                TextLabel.FontSize = UIMeasure.BigFontSize_Default;
                DescriptionLabel.FontSize = UIMeasure.MicroFontSize_Default;
                DescriptionLabel.LineBreakMode = LineBreakMode.NoWrap;
            }
            else if (UIMeasure.DeviceType == DeviceType.AndroidPhone || UIMeasure.DeviceType == DeviceType.AndroidTablet)
            {
                // On Android the value text scales with the control, e.g. a height of 150 gives a
                // 30-point font.
                TextLabel.FontSize = height * 0.2;
                DescriptionLabel.FontSize = UIMeasure.MicroFontSize_Default;
                DescriptionLabel.LineBreakMode = LineBreakMode.NoWrap;
            }

            if(HasButtonsTranparent)
            {
                // Star widths give the arrow columns 18% each and the value column 64% of the grid
                // width.
                Container.ColumnDefinitions[0].Width = new GridLength(0.18, GridUnitType.Star);
                Container.ColumnDefinitions[1].Width = new GridLength(0.64, GridUnitType.Star);
                Container.ColumnDefinitions[2].Width = new GridLength(0.18, GridUnitType.Star);
            }
        }
    }
}
