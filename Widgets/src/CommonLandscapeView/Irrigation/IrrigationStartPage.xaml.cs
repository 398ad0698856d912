/*
 * Lets the user set two daily irrigation start times and their on/off toggles for a group of days,
 * and shows the total output duration. The constructor reads the first day's program into two time
 * pickers. Pickers count minutes of the day in 5-minute steps from 0 to 1435 (23:55), and their
 * bounds are kept so that, while both starts are enabled, the first cannot pass the second. Toggle
 * taps write enable flags into the shared data at once. Accept copies both times to every selected
 * day, and both accept and cancel raise OnPageClosed once before popping the page.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Widgets.CommonLandscapeView.Irrigation.SingleDayConfig;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Irrigation
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IrrigationStartPage : ByMeContentPage
	{
		/// <summary>
		/// Raised once when the page closes: the args carry the edited programming data on accept
		/// and no model on cancel.
		/// </summary>
		public event EventHandler<IrrigationEventArgs> OnPageClosed;

		/// <summary>
		/// View model bound as BindingContext; it also receives the page size the first time a
		/// positive size is allocated.
		/// </summary>
		private PageWithGridViewModel _model;
		private IrrigationProgrammingData _programmingData;
		/// <summary>
		/// Materialized with ToList in the constructor, so the repeated loops over the selected
		/// days always see the same list.
		/// </summary>
		private readonly IEnumerable<DayOfTheWeek> _days;
		private readonly string _irrigationName;

		//command
		private ICommand _acceptCommand;
		private ICommand _cancelCommand;
		/// <summary>
		/// One-shot guards for the cancel and accept commands. They are never reset, so each page
		/// instance can close only once even if the top bar, the buttons and hardware back all
		/// fire.
		/// </summary>
		private bool _isCloseButtonAlreadyClicked;
		private bool _isAcceptButtonAlreadyClicked;
		public IrrigationStartPage(IrrigationProgrammingData model,
			IEnumerable<DayOfTheWeek> days,
			string irrigationName)
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);
			if (DeviceInfoMobile.IsIOS)
			{
				BackgroundColor = UIHelper.DarkGray;
			}

			model.SyncJsonProgramming(); //prima di caricare la pagina riaggiorniamo il json con i dati in memoria
			_programmingData = model;
			_irrigationName = irrigationName;
			_days = days.ToList();
			// InitCommands must run before InitViewModel, which binds the top bar buttons to these
			// command fields; in the reverse order those bindings would be null.
			InitCommands();
			InitViewModel();
			InitLayout();


			// Only the first selected day's program seeds the pickers and toggles, and accept
			// later writes the same values to all selected days.
			var currentOutput = _programmingData.GetChronoForDay(_days.FirstOrDefault());
			FirstIrrigationStart.Format = SecondIrrigationStart.Format = ValueFormat.ExactTimeHHmm;
			FirstIrrigationStart.LowerBound = 0;
			SecondIrrigationStart.UpperBound = 1435;
			SecondIrrigationStart.IncreaseValue = FirstIrrigationStart.IncreaseValue = 5;
			if (currentOutput?.Start1 != null)
			{
				FirstIrrigationStart.Value = currentOutput.Start1.TimeInMinutes;
				FirstIrrigationStart.TitleLabel.Text = StringUtils.ToHMins(currentOutput.Start1.TimeInMinutes, ValueFormat.ExactTimeHHmm);
			}
			else
			{
				FirstIrrigationStart.Value = 0;
				FirstIrrigationStart.TitleLabel.Text = StringUtils.ToHMins(0, ValueFormat.ExactTimeHHmm);
			}
			if (currentOutput?.Start2 != null)
			{
				SecondIrrigationStart.Value = currentOutput.Start2.TimeInMinutes;
				SecondIrrigationStart.TitleLabel.Text = StringUtils.ToHMins(currentOutput.Start2.TimeInMinutes, ValueFormat.ExactTimeHHmm);
			}
			else
			{
				SecondIrrigationStart.Value = FirstIrrigationStart.UpperBound;
				SecondIrrigationStart.TitleLabel.Text = StringUtils.ToHMins((int) FirstIrrigationStart.UpperBound, ValueFormat.ExactTimeHHmm);
			}
			// Cross-links the bounds so the pickers cannot cross. For example, with starts at 360
			// (06:00) and 1080 (18:00), the first picker ranges 0..1080 and the second 360..1435;
			// ResetBounds below then adjusts this for the enable state.
			FirstIrrigationStart.UpperBound = SecondIrrigationStart.Value;
			SecondIrrigationStart.LowerBound = FirstIrrigationStart.Value;
			UpdateTotalDuration(_programmingData.OutputsTotalDuration);
			InitializeIrrigationStateView(currentOutput);
			ResetBounds();
			PopulateTitle();
		}

#region SECTION OUTPUT

		/// <summary>
		/// Formats a duration in minutes as hours and minutes; used both at start-up and after the
		/// outputs page returns new data.
		/// </summary>
		private void UpdateTotalDuration(int duration)
		{
			TotalDurationLabel.Text = StringUtils.ToHMins(Convert.ToInt32(duration), ValueFormat.DurationHHmm);
		}

		private void OnDetailButtonTapped(object sender, object o)
		{
			// The outputs page gets a JSON copy of the data, not this instance, so its edits reach
			// this page only through the returned model.
			var page = new IrrigationOutputsConfig(_programmingData.ToJson());
			page.OnPageClosed += Page_OnPageClosed;
			Navigation.TryPushAsync(page);
		}

		/// <summary>
		/// A closing event with no model, as from a cancel, keeps the current data. The handler is
		/// removed afterwards so a later detail page does not leave stale subscriptions.
		/// </summary>
		private void Page_OnPageClosed(object sender, IrrigationEventArgs e)
		{
			if (e?.Model != null)
			{
				_programmingData = e.Model;
				UpdateTotalDuration(_programmingData.OutputsTotalDuration);
			}

			((IrrigationOutputsConfig) sender).OnPageClosed -= Page_OnPageClosed;
		}
#endregion SECTION OUTPUT

#region SECTION ENABLE START
		/// <summary>
		/// Clamps values before flipping the toggle, because SetStartValuesAtEnableChange compares
		/// old and new states. The enable flag is written to every selected day's program right
		/// away, before accept is pressed.
		/// </summary>
		private void OnFirstStartEnableButtonTapped(object sender, object o)
		{
			var oldState = Start1Enable.IsActive;
			var newState = !Start1Enable.IsActive;
			var oldState2 = Start2Enable.IsActive;
			// The second start's old state is passed twice so that only the first start counts as
			// changed.
			SetStartValuesAtEnableChange(oldState, newState, oldState2, oldState2);

			Start1Enable.IsActive = newState;
			UpdateStartIrrigationStateView();
			ResetBounds();
			foreach (var day in _days)
			{
				_programmingData.GetChronoForDay(day).Start1.IsEnabled=Start1Enable.IsActive;
			}
		}

		private void OnSecondStartEnableButtonTapped(object sender, object o)
		{
			var oldState = Start2Enable.IsActive;
			var newState = !Start2Enable.IsActive;
			var oldState2 = Start1Enable.IsActive;
			// Mirror of the first toggle: the first start's state is passed twice so that only the
			// second start counts as changed.
			SetStartValuesAtEnableChange(oldState2, oldState2, oldState, newState);

			Start2Enable.IsActive = newState;
			UpdateStartIrrigationStateView();
			ResetBounds();
			foreach (var day in _days)
			{
				_programmingData.GetChronoForDay(day).Start2.IsEnabled=Start2Enable.IsActive;
			}
		}

		/// <summary>
		/// Acts only when one start is switched on while the other is also on. While a start is
		/// disabled, the other picker has its full 0..1435 range and may have crossed it. For
		/// example, first disabled at 1200 and second moved to 480: enabling the first moves it
		/// down to 480, and enabling the second in the mirror case moves it up to the first's
		/// value. Switching a start off changes no values.
		/// </summary>
		private void SetStartValuesAtEnableChange(bool start1Old, bool start1New, bool start2Old, bool start2New)
		{
			if (start1Old != start1New)
			{
				if (start1New)
				{
					if (start2New)
					{
						if (FirstIrrigationStart.Value > SecondIrrigationStart.Value)
						{
							FirstIrrigationStart.Value = SecondIrrigationStart.Value;
						}
					}
				}
			}
			else
			{
				if (start2Old != start2New)
				{
					if (start1New)
					{
						if (start2New)
						{
							if (SecondIrrigationStart.Value < FirstIrrigationStart.Value)
							{
								SecondIrrigationStart.Value = FirstIrrigationStart.Value;

							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Dereferences Start1 and Start2 of the program directly, so it expects a program for the
		/// first day.
		/// </summary>
		private void InitializeIrrigationStateView(ChronoProgram prog)
		{
			Start1Enable.IsActive = prog.Start1.IsEnabled;
			Start2Enable.IsActive = prog.Start2.IsEnabled;
			UpdateStartIrrigationStateView();
		}
#endregion SECTION ENABLE START

#region LAYOUT
		/// <summary>
		/// Chooses base sizes per device type and scales them by a per-axis factor. Widths and
		/// heights come out as factor × (buttonSize + 16), and the icon margin as factor × 11. In
		/// the default branch the factor reduces to DeviceWidth × ScaleValue / DeviceWidth =
		/// ScaleValue, so the buttons are 144 × ScaleValue wide.
		/// </summary>
		private void InitLayout()
		{
			double buttonSize;
			double marginTitle;
			double marginFooter;
			double marginHeader;
			double timeFontSize;
			double boldFontSize;
			double subtitleFontSize;
			double incrementTimeMargin;
			double iconMargin;
			switch (UIMeasure.DeviceType)
			{
				case DeviceType.mts7:
					var mTS7MarginW = UIMeasure.DeviceWidth * 0.00125;
					var mTS7MarginH = UIMeasure.DeviceHeight * 0.002084;
					buttonSize = 56;
					incrementTimeMargin = 1;
					iconMargin = 11;
					boldFontSize = UIMeasure.SmallFontSize_Default;
					timeFontSize = UIMeasure.UltraFontSize_Default;
					subtitleFontSize = UIMeasure.MicroFontSize_Default;
					incrementTimeMargin = mTS7MarginH * incrementTimeMargin;
					marginTitle = mTS7MarginW * buttonSize + mTS7MarginW * 16;
					marginHeader = mTS7MarginH * buttonSize + mTS7MarginH * 16;
					marginFooter = mTS7MarginH * buttonSize + mTS7MarginH * 16;
					iconMargin = mTS7MarginW * iconMargin;
					break;
				case DeviceType.mts10:
				case DeviceType.Tablet43:
					var tablet43Width = UIMeasure.DeviceWidth * 0.0009765625;
					var tablet43Height = UIMeasure.DeviceHeight * 0.0016666667;
					buttonSize = 68;
					incrementTimeMargin = 1;
					iconMargin = 11;
					boldFontSize = UIMeasure.SmallFontSize_Default;
					timeFontSize = UIMeasure.UltraFontSize_Default;
					subtitleFontSize = UIMeasure.MicroFontSize_Default;
					incrementTimeMargin = tablet43Height * incrementTimeMargin;
					marginTitle = tablet43Width * buttonSize + tablet43Width * 16;
					marginHeader = tablet43Height * buttonSize + tablet43Height * 16;
					marginFooter = tablet43Height * buttonSize + tablet43Height * 16;
					iconMargin = tablet43Width * iconMargin;
					break;
				default:
					var tablet169Index = UIMeasure.DeviceWidth / UIMeasure.ScaleValue;
					var tabletHeigh = UIMeasure.DeviceHeight / UIMeasure.ScaleValue;
					var tablet169Width = UIMeasure.DeviceWidth * (1 / tablet169Index);
					var tablet169Height = UIMeasure.DeviceHeight * (1 / tabletHeigh);
					buttonSize = 128;
					incrementTimeMargin = 1;
					iconMargin = 11;
					boldFontSize = UIMeasure.SmallFontSize_Default;
					timeFontSize = UIMeasure.UltraFontSize_Default;
					subtitleFontSize = UIMeasure.MicroFontSize_Default;
					incrementTimeMargin = tablet169Height * incrementTimeMargin;
					marginTitle = tablet169Width * buttonSize + tablet169Width * 16;
					marginHeader = tablet169Height * buttonSize + tablet169Height * 16;
					marginFooter = tablet169Height * buttonSize + tablet169Height * 16;
					iconMargin = tablet169Width * iconMargin;

					break;
			}
			FirstEnableIcon.Margin = new Thickness(iconMargin, 0, 0, 0);
			SecondEnableIcon.Margin = new Thickness(iconMargin, 0, 0, 0);
			DetailIcon.Margin = new Thickness(iconMargin, 0, 0, 0);
			Start1Enable.WidthRequest = marginTitle;
			Start1Enable.HeightRequest = marginHeader;
			Start2Enable.WidthRequest = marginTitle;
			Start2Enable.HeightRequest = marginHeader;
			DetailButton.WidthRequest = marginTitle;
			DetailButton.HeightRequest = marginHeader;
			FirstEnableLabel.FontSize = boldFontSize;
			FirstStartLabel.FontSize = boldFontSize;
			SecondEnableLabel.FontSize = boldFontSize;
			SecondStartLabel.FontSize = boldFontSize;
			DetailButtonLabel.FontSize = boldFontSize;

			//output
			TotalDurationLabel.FontSize = timeFontSize;
			TotalDurationSubtitle.FontSize = subtitleFontSize;
			TotalDurationSubtitle.FontAttributes = FontAttributes.Bold;
			TotalDurationSubtitle.TextColor = UIHelper.EntryPlaceholderGray;
			//irrigation start time picker layout
			FirstIrrigationStart.HeightRequest = marginFooter;
			FirstIrrigationStart.ButtonsState = IconWidgetState.NotActive;
			FirstIrrigationStart.ButtonsSize = (float)buttonSize;
			FirstIrrigationStart.Margin = new Thickness(0,incrementTimeMargin, 0, 0);
			FirstIrrigationStart.TimeFontSize = timeFontSize;
			SecondIrrigationStart.HeightRequest = marginFooter;
			SecondIrrigationStart.ButtonsState = IconWidgetState.NotActive;
			SecondIrrigationStart.ButtonsSize = (float)buttonSize;
			SecondIrrigationStart.Margin = new Thickness(0, incrementTimeMargin, 0, 0);
			SecondIrrigationStart.TimeFontSize = timeFontSize;

			// Landscape devices drop the header spacer and place the panel and its divider line in
			// the proportional bounds that UIMeasure provides.
			if (UIMeasure.DeviceType.IsLandscapeDevice())
			{
				HeaderMargin.Height = 0;
				AbsoluteLayout.SetLayoutFlags(PartialLayout,AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(PartialLayout,UIMeasure.Partial4);
				AbsoluteLayout.SetLayoutBounds(PartialLine,UIMeasure.PartialLine4);
				PartialLine.Color = Colors.GetMainColor();
			}
		}

		/// <summary>
		/// Every layout except mobile portrait appends the name in white and the day list in yellow
		/// to the title's formatted string; mobile portrait gives the same two segments to the top
		/// bar's centered text.
		/// </summary>
		private void PopulateTitle()
		{
			if (UIMeasure.DeviceType != DeviceType.MobilePortrait)
			{

				UIHelper.PopulateFormattedString(TitleFormattedString, $@"{_irrigationName}: ", Color.White,true);

				UIHelper.PopulateFormattedString(TitleFormattedString, _days.GetFormattedDays(false), UIHelper.Yellow,true);
			
			}
			else
			{
				topBar.FormattedCenteredText = new List<(string, Color)>
				{
					($@"{_irrigationName}: ", Color.White), (_days.GetFormattedDays(false), UIHelper.Yellow)
				};
			}
		}

		/// <summary>
		/// Picker enabled state mirrors the toggles. The accept command later reads the pickers'
		/// IsEnabled to decide the saved enable flags, so this method is what keeps them in step.
		/// </summary>
		private void UpdateStartIrrigationStateView()
		{
			var enableColor = UIHelper.IconDarkSvg;
			var disableColor = UIHelper.IconLightSvg;
			Start1Enable.IconColor = Start1Enable.IsActive ? enableColor : disableColor;
			Start2Enable.IconColor = Start2Enable.IsActive ? enableColor : disableColor;
			EnableTimePicker(FirstIrrigationStart, Start1Enable.IsActive);
			EnableTimePicker(SecondIrrigationStart, Start2Enable.IsActive);
		}

		/// <summary>
		/// A disabled picker is dimmed to half opacity.
		/// </summary>
		private void EnableTimePicker(TimePicker.TimePicker timePicker, bool enabled)
		{
			timePicker.IsEnabled = enabled;
			if (enabled)
			{
				timePicker.Opacity = 1;
			}
			else
			{
				timePicker.Opacity = 0.5;
			}
		}

#endregion LAYOUT

#region LOGIC

		/// <summary>
		/// Both enabled: each picker is bounded by the other's value. One enabled: that one gets
		/// 0..1435, and the disabled one's bounds collapse to its current value, freezing it.
		/// Neither enabled: every bound becomes -1.
		/// </summary>
		private void ResetBounds()
		{
			//resetto i bound dei due picker
	
			if (Start1Enable.IsActive && Start2Enable.IsActive)
			{
				FirstIrrigationStart.LowerBound = 0;
				FirstIrrigationStart.UpperBound = SecondIrrigationStart.Value;
				SecondIrrigationStart.LowerBound = FirstIrrigationStart.Value;
				SecondIrrigationStart.UpperBound = 1435;
			}
			else
			{
				if (Start1Enable.IsActive)
				{
					FirstIrrigationStart.LowerBound = 0;
					FirstIrrigationStart.UpperBound = 1435;
					SecondIrrigationStart.LowerBound = SecondIrrigationStart.Value;
					SecondIrrigationStart.UpperBound = SecondIrrigationStart.Value;
				}
				else
				{
					if (Start2Enable.IsActive)
					{
						FirstIrrigationStart.LowerBound = FirstIrrigationStart.Value;
						FirstIrrigationStart.UpperBound = FirstIrrigationStart.Value;
						SecondIrrigationStart.LowerBound = 0;
						SecondIrrigationStart.UpperBound = 1435;
					}
					else
					{
						if (!Start1Enable.IsActive && !Start2Enable.IsActive)
						{
							FirstIrrigationStart.LowerBound = -1;
							FirstIrrigationStart.UpperBound = -1;
							SecondIrrigationStart.LowerBound = -1;
							SecondIrrigationStart.UpperBound = -1;

						}
					}
				}
			}
		} 
		#endregion LOGIC

		/// <summary>
		/// The view model receives the first positive size only; later size changes, such as
		/// rotation, are ignored once IsSizeSetted is true.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			if (width > 0 && height > 0)
			{
				if (!_model.IsSizeSetted)
				{
					_model.SetSize(width, height);
				}
			}
		}

		#region EVENTS HANDLER

		/// <summary>
		/// Handlers are attached here and detached in OnDisappearing, so returning from the outputs
		/// page, which makes this page reappear, does not stack duplicate subscriptions.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			CloseButton.Clicked += OnCloseButtonClicked;
			AcceptButton.Clicked += OnAcceptButtonClicked;
			FirstIrrigationStart.OnDownPressedEvent += FirstIrrigationStartOnDownPressedEvent;
			FirstIrrigationStart.OnUpPressedEvent += FirstIrrigationStartOnUpPressedEvent;
			FirstIrrigationStart.TitleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
			SecondIrrigationStart.OnDownPressedEvent += SecondIrrigationStartOnDownPressedEvent;
			SecondIrrigationStart.OnUpPressedEvent += SecondIrrigationStartOnUpPressedEvent;
			SecondIrrigationStart.TitleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
			TotalDurationLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
		}

		/// <summary>
		/// After each step of the first picker, the second picker's lower bound follows it while
		/// the second start is enabled. For example, moving the first from 360 to 365 stops the
		/// second below 365.
		/// </summary>
		private void FirstIrrigationStartOnDownPressedEvent(object sender, EventArgs e)
		{
			if (Start2Enable.IsActive)
			{
				SecondIrrigationStart.LowerBound = FirstIrrigationStart.Value;
			}
		}

		private void FirstIrrigationStartOnUpPressedEvent(object sender, EventArgs e)
		{
			if (Start2Enable.IsActive)
			{
				SecondIrrigationStart.LowerBound = FirstIrrigationStart.Value;
			}
		}

		/// <summary>
		/// After each step of the second picker, the first picker's upper bound follows it while
		/// the first start is enabled.
		/// </summary>
		private void SecondIrrigationStartOnUpPressedEvent(object sender, EventArgs e)
		{
			if (Start1Enable.IsActive)
			{
				FirstIrrigationStart.UpperBound = SecondIrrigationStart.Value;
			}
		}

		private void SecondIrrigationStartOnDownPressedEvent(object sender, EventArgs e)
		{
			if (Start1Enable.IsActive)
			{
				FirstIrrigationStart.UpperBound = SecondIrrigationStart.Value;
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			CloseButton.Clicked -= OnCloseButtonClicked;
			AcceptButton.Clicked -= OnAcceptButtonClicked;
			FirstIrrigationStart.OnDownPressedEvent -= FirstIrrigationStartOnDownPressedEvent;
			FirstIrrigationStart.OnUpPressedEvent -= FirstIrrigationStartOnUpPressedEvent;
			SecondIrrigationStart.OnDownPressedEvent -= SecondIrrigationStartOnDownPressedEvent;
			SecondIrrigationStart.OnUpPressedEvent -= SecondIrrigationStartOnUpPressedEvent;
		}


		private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e)
		{
			_cancelCommand?.Execute(null);
		}

		/// <summary>
		/// Returning true consumes the hardware back press, so navigation goes only through the
		/// guarded cancel command.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			_cancelCommand?.Execute(null);
			return true;
		}

		private void OnAcceptButtonClicked(object sender, EventArgsButtonClicked e)
		{
			_acceptCommand?.Execute(null);
		}
		#endregion EVENTS HANDLER

		#region COMMANDS

		private void InitCommands()
		{
			// Sends empty args, so a listener that checks the model keeps its data. Enable flags
			// already written by the toggle handlers stay in the shared data.
			_cancelCommand = new Command(async () =>
			{
				if (!_isCloseButtonAlreadyClicked)
				{
					_isCloseButtonAlreadyClicked = true;
					var args = new IrrigationEventArgs();
					OnPageClosed?.Invoke(this, args);
					await Navigation.PopAsync();
				}
			});
			// Writes the same two times, truncated to int minutes, and the same two enable flags
			// to every selected day, then hands the whole data object to listeners.
			_acceptCommand = new Command(async () =>
			{
				if (!_isAcceptButtonAlreadyClicked)
				{
					_isAcceptButtonAlreadyClicked = true;

				
					foreach (var day in _days)
					{
						_programmingData.SetStartTimesForDay(day,(int)FirstIrrigationStart.Value, (int)SecondIrrigationStart.Value);
						var start1IsEnable = FirstIrrigationStart.IsEnabled;
						var start2IsEnable = SecondIrrigationStart.IsEnabled;
						_programmingData.SetEnableForDay(day,start1IsEnable,start2IsEnable);
					}
					var args = new IrrigationEventArgs(_programmingData);
					OnPageClosed?.Invoke(this, args);
					await Navigation.PopAsync();
				}
			});
		}

		private void InitViewModel()
		{
			// The top bar's left and right buttons reuse the cancel and accept commands, so they
			// share the same one-shot guards as the page buttons.
			_model = new PageWithGridViewModel(false)
			{
				TopBarVisibilityMask = "10011",
				TopBarSVGLeftImage = "SS_home_close",
				LeftButtonTopBarTapped = _cancelCommand,
				TopBarSVGRightImage = "SS_home_confirm",
				RightButtonTopBarTapped = _acceptCommand
			};
			BindingContext = _model;
		}
#endregion COMMANDS
	}
}
