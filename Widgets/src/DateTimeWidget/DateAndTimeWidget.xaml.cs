/*
 * Hosts the date-and-time view bound to its own view model. It top-aligns the time label on some
 * device types, sets the grid width once from the first real size, and disposes the view model on
 * Dispose.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.DateTimeWidget
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public sealed partial class DateAndTimeWidget : ByMeContentView
	{
		private DateAndTimeWidgetViewModel _viewModel;
		
		public DateAndTimeWidget()
		{
			InitializeComponent();

			if (UIMeasure.DeviceType == DeviceType.mts7 
			|| UIMeasure.DeviceType == DeviceType.mts10)
			{
				TimeLabel.VerticalTextAlignment = TextAlignment.Start;
			}

			// The field and the binding context are assigned in one step, so the XAML bindings and
			// Dispose work on the same view model instance.
			BindingContext = _viewModel = new DateAndTimeWidgetViewModel();
		}

		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);

			// Zero sizes are skipped, and the block runs only while the view model reports its
			// size as unset. Widths scale with ScaleValue: a ScaleValue of 1.5 gives 150 on mts4
			// and 156 on mts7. Other device types keep the width set in XAML.
			if (width > 0 && height > 0 && !_viewModel.IsSizeSetted) {
                _viewModel.SetSize(width, height);
				if(UIMeasure.DeviceType == DeviceType.mts4)
				{
					DateAndTimeGrid.WidthRequest = 100 * UIMeasure.ScaleValue;
				}
				else if(UIMeasure.DeviceType == DeviceType.mts7)
				{
					DateAndTimeGrid.WidthRequest = 104 * UIMeasure.ScaleValue;
				}
            }
        }
		
		public override void Dispose()
		{
			_viewModel.TryDispose();
			_viewModel = null;
		}
	}
}
