/*
 * Renders an HtmlFormattedLabel's text as Android spanned HTML. It applies the Forms font size
 * and, when requested, single-line end ellipsizing, and reapplies the text or the size when those
 * properties change. For right-to-left languages the text is prefixed with a right-to-left mark,
 * and gravity is set to Left unless the label is centered. Other Label types get only base
 * rendering at creation.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using ByMeLib.Resx;
using Widgets.Common;
using Xamarin.Forms.Platform.Android;
using SLabel = Xamarin.Forms.Label;

namespace AndroidLibrary.CustomRenderer
{
	public class HtmlFormattedLabelRenderer : LabelRenderer
	{
		/// <summary>
		/// GetText puts this mark in front of the text whenever the current language is
		/// right-to-left.
		/// </summary>
		private const string _rtlMarkUnicode = "\u200F";

		public HtmlFormattedLabelRenderer(Context context) : base(context)
		{

		}

		public HtmlFormattedLabelRenderer(IntPtr handle, JniHandleOwnership transfer)
		{

		}

		protected override void OnElementChanged(ElementChangedEventArgs<SLabel> e)
		{
			base.OnElementChanged(e);
			var view = Element as HtmlFormattedLabel;
			
			// from custom renderer for linux platform
			if (view == null)
				return;

			if (Control != null)
			{
				Control.SetText(GetText(view), TextView.BufferType.Spannable);

				// Default font size from IoS is different with android
				Control.TextSize = (float) Element.FontSize;
				
				if (view.IsSingleLine)
				{
					Control.SetSingleLine(true);
					Control.Ellipsize = TextUtils.TruncateAt.End;
				}

				// Gravity is changed only for right-to-left languages and only when horizontal
				// alignment is not Center.
				if(Languages.CurrentLanguage.TextInfo.IsRightToLeft && Element?.HorizontalTextAlignment != Xamarin.Forms.TextAlignment.Center)
                    Control.Gravity = Android.Views.GravityFlags.Left;
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if (e.PropertyName == SLabel.TextProperty.PropertyName)
			{
				var view = (HtmlFormattedLabel)Element;
				if (view == null) return;

				if (Control != null)
				{
					// The single-line setting is applied again after each text change, together
					// with the new spanned text.
					Control.SetText(GetText(view), TextView.BufferType.Spannable);

					if (view.IsSingleLine)
					{
						Control.SetSingleLine(true);
						Control.Ellipsize = TextUtils.TruncateAt.End;
					}
				}
			}
			else if (e.PropertyName == SLabel.FontSizeProperty.PropertyName)
			{
				if (Control != null)
				{
					Control.TextSize = (float)Element.FontSize;
				}
			}
		}

		private ISpanned GetText(HtmlFormattedLabel view)
		{
			var text = Languages.CurrentLanguage.TextInfo.IsRightToLeft? _rtlMarkUnicode + view.Text : view.Text;

			// Below API 24 the one-argument FromHtml is used; from 24 on, the overload with legacy
			// mode flags is used. Null text becomes an empty string in both cases.
			if ((int) Build.VERSION.SdkInt < 24)
			{
				return Html.FromHtml(text ?? string.Empty);
			}
			
			return Html.FromHtml(text ?? string.Empty, FromHtmlOptions.ModeLegacy);
		}
	}
}
