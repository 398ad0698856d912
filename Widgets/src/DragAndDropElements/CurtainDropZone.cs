/*
 * Builds a black strip with a SkiaSharp-drawn icon and a text label, used as a drop target whose
 * colors flip on enter and exit. BuildCurtainDropZone creates the child views, so it must run
 * before OnEnter, OnExit, SetSvg, SetTitle, FontSize or Dispose, since all of them use those
 * views. OnEnter and OnExit set the IsBlack flag, which the paint handler reads on the next
 * InvalidateSurface.
 */
using System;
using System.Reflection;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.Common;
using Widgets.IconWidget;
using Xamarin.Forms;

namespace Widgets.DragAndDropElements
{
	public class CurtainDropZone : DraggableContentView, IDisposable
	{
		#region Fields

		private ByMeSkCanvasView deleteIcon;
		private Label DeleteLabel;
		private Grid deleteStack;
		/// <summary>
		/// Chooses the icon stroke color: true draws black for the yellow highlight, false draws
		/// white on black.
		/// </summary>
		private bool IsBlack;

		private IconWidgetShape Shape;
		private string SvgName;
		#endregion Fields

		#region Methods

		/// <summary>
		/// The icon color changes through the forced repaint, while the label and the background
		/// change directly.
		/// </summary>
		public void OnEnter()
		{
			IsBlack = true;
			deleteIcon.InvalidateSurface();
			DeleteLabel.TextColor = Color.Black;
			Content.BackgroundColor = UIHelper.Yellow;
		}

		public void OnExit()
		{
			Content.BackgroundColor = Color.Black;
			IsBlack = false;
			deleteIcon.InvalidateSurface();
			DeleteLabel.TextColor = Color.White;
		}

		protected virtual void Icon_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
		{
			SKCanvas canvas = e.Surface.Canvas;
			var info = typeof(CurtainDropZone).GetTypeInfo();

			SKColor m_colorWhite = SKColors.Transparent;
			canvas.Clear(m_colorWhite);

			// Moving the origin to the surface center lets the drawing helpers draw around the
			// point (0,0).
			canvas.Translate(e.Info.Width / 2f, e.Info.Height / 2f);

			SKPaint paint = new SKPaint
			{
				Style = SKPaintStyle.Stroke,
				StrokeWidth = 3f,
				StrokeJoin = SKStrokeJoin.Round,
				IsAntialias = true,
				IsDither = true
			};

			try
			{
				// This is half the shorter side, so a 60x40 surface gives 20.
				var minSide = Math.Min(e.Info.Width, e.Info.Height) / 2f;

				paint.Color = IsBlack ? SKColors.Black : SKColors.White;
				SkiaUtil.DrawBackground(Shape, canvas, paint, minSide);

				SkiaUtil.DrawSvg(canvas, paint, SvgName, paint.Color, minSide, e.Info);
			}
			finally
			{
				// The paint is disposed even if a drawing helper throws.
				paint?.Dispose();
			}
		}
		#endregion Methods

		public double FontSize { set { DeleteLabel.FontSize = value; } }

		public CurtainDropZone() : base("CurtainDropZone")
		{
			BackgroundColor = Color.Black;
		}

		public void BuildCurtainDropZone(IconWidgetShape shape, string svgName, string title)
		{
			deleteIcon = new ByMeSkCanvasView
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};

			this.Shape = shape;
			SvgName = svgName;
			IsBlack = false;

			deleteIcon.PaintSurface += Icon_PaintSurface;

			DeleteLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				Margin = new Thickness { Left = 22 },
				Text = title,
				BackgroundColor = Color.Transparent,
				TextColor = Color.White,
			};

			// The 0.1 and 0.9 star columns leave the first tenth of the width empty. The icon and
			// label go into the second column, at row 0.
			deleteStack = new Grid()
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				ColumnDefinitions = {
						new ColumnDefinition() { Width = new GridLength(0.1, GridUnitType.Star) },
						new ColumnDefinition() { Width = new GridLength(0.9, GridUnitType.Star) },
					},
				BackgroundColor = Color.Black
			};

			var deleteContainer = new StackLayout { Orientation = StackOrientation.Horizontal };
			deleteContainer.Children.Add(deleteIcon);
			deleteContainer.Children.Add(DeleteLabel);

			deleteStack.Children.Add(deleteContainer, 1, 0);

			Content = deleteStack;
		}

		/// <summary>
		/// Replaces the SVG name and forces a repaint so the new icon is drawn.
		/// </summary>
		public void SetSvg(string svg)
		{
			SvgName = svg;
			deleteIcon.InvalidateSurface();
		}

		public void SetTitle(string title)
		{
			DeleteLabel.Text = title;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Detaches the paint handler so the canvas no longer calls back into this view.
			deleteIcon.PaintSurface -= Icon_PaintSurface;
		}
	}
}
