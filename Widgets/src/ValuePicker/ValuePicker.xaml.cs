/*
 * Shows one string from a list in a label between two round arrow canvases, and steps through the
 * list with wraparound when an arrow is tapped. The constructor wires tap recognizers to UpPressed
 * and DownPressed. These either move the shared index through NextItem or PreviousItem and refresh
 * the label, or, when changes on press are off, only raise ValueChanged with the direction.
 * SetItem(int) sets the index from outside without raising ValueChanged.
 */
using System;
using System.Collections.Generic;
using ByMeLib;
using Widgets.SVGs;
using Comm.Log;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ByMeLib.Constants;
using ByMeLib.Helper;

namespace Widgets.ValuePicker
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public sealed partial class ValuePicker: ByMeContentView
	{
		private readonly List<string?>   _valuesList;
		/// <summary>
		/// Used directly as a list index, so it must stay within 0..Count-1.
		/// </summary>
		private int                      _itemSelectedIndex;
		/// <summary>
		/// When false, taps only notify listeners and the shown item never moves.
		/// </summary>
		private readonly bool            _changeValueOnButtonPressed;
		
		public EventHandler<ValueChangedEventArgs>? ValueChanged { get; set; }

		public ValuePicker(List<string?> valuesList, int itemSelectedIndex = 0, bool changeValueOnButtonPressed = true)
		{
			InitializeComponent();
			
			_valuesList                 = valuesList;
			_itemSelectedIndex          = itemSelectedIndex;
			_changeValueOnButtonPressed = changeValueOnButtonPressed;

			TapGestureRecognizer upTap     = new() { };
			upTap.Tapped                  += UpPressed;

			TapGestureRecognizer downTap   = new() { };
			downTap.Tapped                += DownPressed;

			ArrowUp.GestureRecognizers.Add(upTap);
			ArrowDown.GestureRecognizers.Add(downTap);
			
			// Throws if the starting index is outside the list, including for an empty list.
			SetItem();
		}
		
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			
			if (width > 0 && height > 0)
			{
				// Font is half the allocated height, e.g. a height of 40 gives a 20-point font.
				TextLabel.FontSize   = height * 0.5;
				TextLabel.FontFamily = DeviceInfoMobile.IsIOS ? null : "RobotoCondensed-Regular.ttf#RobotoCondensed-Regular";
			}
		}
		
		private void UpPressed(object? sender, EventArgs e)
		{
			if (_changeValueOnButtonPressed) NextItem();
			else                             ValueChanged?.Invoke(this, new ValueChangedEventArgs(upClicked: true));
		}

		private void DownPressed(object? sender, EventArgs e)
		{
			if (_changeValueOnButtonPressed) PreviousItem();
			else                             ValueChanged?.Invoke(this, new ValueChangedEventArgs(downClicked: true));
		}
		
		private void NextItem()
		{
			_itemSelectedIndex++;
			// Wraps past the end: with 3 items, index 2 becomes 3 and then 0.
			_itemSelectedIndex %= _valuesList.Count;
			SetItem();
			
			ValueChanged?.Invoke(this, new ValueChangedEventArgs(upClicked: true));
		}

		private void PreviousItem()
		{
			_itemSelectedIndex--;
			// Wraps below the start: with 3 items, index 0 becomes -1 and then 2.
			if (_itemSelectedIndex < 0) _itemSelectedIndex = _valuesList.Count - 1;
			SetItem();
			
			ValueChanged?.Invoke(this, new ValueChangedEventArgs(downClicked: true));
		}

		private void SetItem()
		{
			string? value = _valuesList[_itemSelectedIndex];
			TextLabel.Text = value;
		}

		public void SetItem(int id)
		{
		    // Not range-checked, so an out-of-range id throws inside SetItem.
		    _itemSelectedIndex = id;
		    SetItem();
		}
		
		public override void Dispose()
		{
			// The recognizers are found by scanning each arrow's collection, because the
			// constructor keeps no reference to them.
			foreach (IGestureRecognizer upGR   in ArrowUp.GestureRecognizers)   if (upGR   is TapGestureRecognizer upTap  ) upTap.Tapped   -= UpPressed;
			foreach (IGestureRecognizer downGR in ArrowDown.GestureRecognizers) if (downGR is TapGestureRecognizer downTap) downTap.Tapped -= DownPressed;
		}

		#region Private Functions

		private void ArrowDownPaintSurface(object? sender, SKPaintSurfaceEventArgs e) => ArrowPaintSurface(e, "SS_value_less");
		private void ArrowUpPaintSurface(object? sender, SKPaintSurfaceEventArgs e)   => ArrowPaintSurface(e, "SS_value_more");
		
		private static void ArrowPaintSurface(SKPaintSurfaceEventArgs args, string image)
		{
		    SKImageInfo  info   = args.Info;
		    SKSurface    surface = args.Surface;
		    SKCanvas     canvas  = surface.Canvas;

		    // center the canvas
		    canvas.Translate(info.Width / 2f, info.Height / 2f);

		    // E.g. a 200x100 canvas gives minSize 100, radius 50 and a stroke of 4. The circle is
		    // then drawn at radius 46, so the centered stroke ends at 48, inside the bounds.
		    int minSize = Math.Min(info.Width, info.Height);
		    int radius  = minSize / 2;
		    float width = minSize * 0.04f;

		    // Define a paint object
		    using SKPaint paint = new() { Style = SKPaintStyle.Stroke, IsAntialias = true, IsDither = true, Color = SKColors.White, StrokeWidth = width };

		    // Draw the picker
		    canvas.DrawCircle(0f, 0f, radius - width, paint);

		    try
		    {
		        SKSvg? svg = SvgLoader.Instance.Load(image, false);

		        if (svg is not null)
		        {
		            float maxContainer = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
		            // The icon's longer side becomes minSize/2.25, e.g. a 24x24 SVG on minSize 100
		            // gets a ratio of about 1.85, about 44 pixels.
		            float finalRatio   = minSize / 2.25f / maxContainer;

		            SKMatrix center = SKMatrix.CreateScale(finalRatio, finalRatio);
		            // Shifting by half the scaled size centers the icon on the translated origin.
		            center.TransX = -finalRatio * svg.Picture.CullRect.Width  / 2f;
		            center.TransY = -finalRatio * svg.Picture.CullRect.Height / 2f;

		            canvas.DrawPicture(svg.Picture, ref center, paint);
		        }
		    }
		    catch (Exception)
		    {
		        // A failed load is logged and swallowed, leaving only the circle drawn.
		        LogBroker.Instance.TraceDebug("CIRCULAR BUTTON: Not found image", debug: true);
			}
		}
		#endregion
	}	
	
	public class ValueChangedEventArgs : EventArgs
	{
		public bool UpClicked   { get; }         // true if the right button is pressed
		public bool DownClicked { get; }         // true if the left button is pressed

		public ValueChangedEventArgs(bool upClicked = false, bool downClicked = false)
		{
			UpClicked   = upClicked;
			DownClicked = downClicked;
		}
	}
}
