/*
 * Test page that links a custom slider to labels, text entries and buttons, showing its current
 * and maximum values and letting the user set a new value or maximum and stop its animation.
 */
using System;
using System.Globalization;
using Comm.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.SimpleSlider
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SliderTestPage : ByMeContentPage
	{
		public SliderTestPage ()
		{
			InitializeComponent ();

			CurrentVlalue.Text = Slider.Value.ToString();
			// Combining delegates keeps any handlers already on ValueChanged rather than replacing
			// them.
			Slider.ValueChanged = Slider.ValueChanged + OnValueChanged;

			MaxValue.Text = Slider.MaxValue.ToString ();


			ok.Clicked += OnMaxValueChanged;
			NewMaxValue.Keyboard = Keyboard.Numeric;



			update.Clicked += SetNewValue;
			stopAnimation.Clicked += StopAnimation;


		}

		void StopAnimation (object sender, EventArgs e)
		{
			Slider.StopAnimation ();
		}

		void SetNewValue (object sender, EventArgs e)
		{
			try
			{
				// int.Parse throws on empty, non-numeric or out-of-range text; the catch traces it
				// and the slider keeps its value.
				var newValue = int.Parse (NewValue.Text);
				Slider.SetValue (newValue);
			}
			catch(Exception ex)
			{
				Utils.TraceException (ex);
			}
		}


		void OnMaxValueChanged (object sender, EventArgs e)
		{
			try
			{
				Slider.MaxValue = int.Parse (NewMaxValue.Text);
				// The label shows MaxValue as read back from the slider, not the typed text.
				MaxValue.Text = Slider.MaxValue.ToString (CultureInfo.InvariantCulture);

			}
			catch(Exception ex)
			{
				Utils.TraceException (ex);
			}
		}

		void OnValueChanged (object sender, SliderEventArgs e)
		{
			CurrentVlalue.Text = e.Value.ToString (CultureInfo.InvariantCulture);
		}
	}
}
