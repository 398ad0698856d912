/*
 * Draws a horizontal progress bar with SkiaSharp: a rounded black track and a yellow fill whose
 * length follows _yellowWeight. Animation runs a 125 ms timer that grows that weight and redraws
 * the surface until it reaches 1, then clears _timerRunning and raises TimePickerExpired. Start
 * and the constructor's deferred autostart both go through Animation, and Reset only zeroes the
 * weight and redraws.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.SliderTimePicker
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SliderTimePicker : ByMeContentView
	{
		public static readonly BindableProperty SliderHeightProperty = BindableProperty.Create(nameof(SliderHeight),typeof(int?),typeof(SliderTimePicker),null, BindingMode.TwoWay);

		public static readonly BindableProperty AutostartProperty = BindableProperty.Create(nameof(Autostart), typeof(bool), typeof(SliderTimePicker), true, BindingMode.TwoWay);

		/// <summary>
		/// TimePicker height
		/// </summary>
        public int? SliderHeight
		{
			get => (int?)GetValue(SliderHeightProperty);
			set => SetValue(SliderHeightProperty, value);
		}

		/// <summary>
		/// To start autoanimation or not
		/// </summary>
        public bool Autostart
		{
			get => (bool)GetValue(AutostartProperty);
			set => SetValue(AutostartProperty, value);
		}
		private float _yellowWeight =0f;
		private float _blackWeight = 1f;
		private bool _timerRunning;

		public event EventHandler TimePickerExpired;
		public SliderTimePicker ()
		{
			InitializeComponent ();
			// Autostart is read after the constructor returns, so XAML or caller values are
			// applied first.
			Device.BeginInvokeOnMainThread(() => { if (Autostart) { Animation(); } });
		}
		/// <summary>
		/// Start TimePicker
		/// </summary>
		public void Start()
		{
			Animation();
		}
		/// <summary>
		/// Reset
		/// </summary>
		public void Reset()
		{
			// A running timer keeps going from zero; after expiry the bar stays empty until Start
			// is called again.
			_yellowWeight = 0f;
			TimePicker.InvalidateSurface();
		}

		/// <summary>
		/// OnSKCanvasPainSurface
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		void OnTimePickerPaintSurface(object sender,SKPaintSurfaceEventArgs args)
		{
			var info = args.Info;
			var canvas = args.Surface.Canvas;

			int thickness;

			// Thickness is the stroke width, and path ends are inset by half of it so the round
			// caps stay inside the canvas.
			if (SliderHeight != null) { thickness = SliderHeight.Value; } else { thickness = info.Height; }
            
            canvas.Clear();
			using (var blackPaint = new SKPaint
			{
				Style = SKPaintStyle.Stroke,
				Color = SKColors.Black,
				StrokeWidth = thickness,
				IsAntialias = true,
				IsDither = true,
			})
			{
				var path = new SKPath();
				path.MoveTo(thickness / 2f, thickness / 2f);
				path.LineTo(info.Width - thickness / 2, thickness / 2f);
				blackPaint.StrokeCap = SKStrokeCap.Round;
				canvas.DrawPath(path, blackPaint);
				path = new SKPath();
				path.MoveTo(thickness / 2f, thickness / 2f);
				// Example: weight 0.5, width 400, thickness 20 gives 200 - 10 = 190, which is past
				// the left inset of 10, so the fill ends at x = 190.
				var yellowLocation = _yellowWeight * info.Width - thickness / 2f;
				if (yellowLocation > thickness / 2f)
				{
					path.LineTo(yellowLocation, thickness / 2f);
				}else if (yellowLocation > info.Width - thickness / 2)
				{
					path.LineTo(info.Width - thickness / 2, thickness / 2f);
				}else
				{
					path.LineTo(thickness / 2f, thickness / 2f);
				}
				// The same paint is reused, so the yellow stroke keeps the black track's width and
				// round cap.
				blackPaint.Color = SKColor.Parse("#FFC006");
				canvas.DrawPath(path, blackPaint);
			}
		}
		/// <summary>
		/// Animation method
		/// </summary>
		/// <returns></returns>
		async Task Animation()
		{
			// Without this guard a second call would start another timer and double the fill
			// speed.
			if (_timerRunning) { return; }
			_timerRunning = true;
			Device.StartTimer(TimeSpan.FromMilliseconds(125), () =>
			{
				if(_yellowWeight < 1f)
				{
					// Each 125 ms tick adds 1/1440, so filling from empty takes about 1440 ticks,
					// roughly 180 seconds.
					_yellowWeight += (1f / 1440f);
					_blackWeight -= (1f / 1440f);
					TimePicker.InvalidateSurface();
					// Returning true keeps the timer running; the false return below stops it.
					return true;
				}
				_timerRunning = false;
				TimePickerExpired?.Invoke(this, EventArgs.Empty);
				return false;
			});
		}
	}
}
