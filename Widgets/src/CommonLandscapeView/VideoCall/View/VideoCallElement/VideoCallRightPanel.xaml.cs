/*
 * Builds the command column shown beside a video call: it lays out a grid of icon buttons whose
 * set depends on RightPanelCategory and the device type, and turns taps into events for the host
 * page. Init clears the grid, sets proportional bounds for the panel and its arrow button, and
 * adds the fixed commands for the category; the incoming-call and plate sets then hand over to the
 * base AddFavourites. Accepting a call swaps buttons in place in the grid. The door-opener command
 * highlights its icon for a few seconds and sends the open request by one of several routes,
 * chosen by platform and gateway type. The arrow button only toggles its own open or closed look
 * and reports the previous state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Interfaces;
using ByMeLib.Resx;
using Comm.Log;
using Newtonsoft.Json;
using SkiaSharp.Views.Forms;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ByMeLib.Database.Queries;
using static ByMeLib.Database.VideoGatewayHelper;
using static Widgets.IconWidget.ViewModels.IconWidgetViewModel;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VideoCallRightPanel : VideoCallPanel
	{
		/// <summary>
		/// Tracks the arrow button's open or closed look; CircularButton_Tapped toggles it, and
		/// ResetPanel sets it back to closed.
		/// </summary>
		private bool _isPanelOpen;

		/// <summary>
		/// Timer subscription that returns the door-opener icon to its idle colors. While it is
		/// non-null the icon is already highlighted, so further taps send the open request again
		/// without restarting the timer.
		/// </summary>
		private IDisposable _setDoorOpenerNotActiveActionDisposable = null;

		/// <summary>
		/// Icon colors used by the toggling icons. Both are converted once in the constructor,
		/// before the view is built.
		/// </summary>
		private readonly SkiaSharp.SKColor _darkColorIcon;
		private readonly SkiaSharp.SKColor _lightColorIcon;

		private IconWidgetView _closeCallIcon;

		private IconWidgetView _acceptCallIcon;

		private IconWidgetView _closeMicIcon;

		/// <summary>
		/// Rebuilt by AddCommandIncomingCall and AddCommandPlate; DoorOpenerAction relies on it
		/// being set before the first tap.
		/// </summary>
		public IconWidgetView doorOpenerIcon;

		private IconWidgetView _firstIcon;

		private IconWidgetView _secondIcon;

		private IconWidgetView _thirdIcon;

		/// <summary>
		/// Selects which command set Init builds and how AcceptCallAction swaps buttons, so it must
		/// be set before Init runs. It defaults to IncomingCall.
		/// </summary>
		public static readonly BindableProperty RightPanelCategoryProperty =
			BindableProperty.Create(nameof(RightPanelCategory), typeof(OutgoingCategory), typeof(VideoCallRightPanel),
				OutgoingCategory.IncomingCall, BindingMode.TwoWay);

		/// <summary>
		/// Flipped by each tap on the second camera icon. It is updated before secondActionIcon
		/// fires, so handlers read the new value.
		/// </summary>
		public bool IsSecondButtonClicked { get; private set; }

		public event EventHandler<EventArgs> AcceptCall;

		public event EventHandler<EventArgs> CloseCall;

		public event EventHandler<EventArgs> WatchIntercom;

		public event EventHandler<EventArgs> CloseMic;

		public event EventHandler<EventArgs> firstActionIcon;

		public event EventHandler<EventArgs> secondActionIcon;

		public event EventHandler<EventArgs> thirdActionIcon;

		/// <summary>
		/// Same value as GetGridElementsCount.
		/// </summary>
		public int GridCount => Grid.Children.Count;

		public int GridColumnCount => Grid.ColumnDefinitions.Count;

		public OutgoingCategory RightPanelCategory
		{
			get { return (OutgoingCategory)GetValue(RightPanelCategoryProperty); }
			set { SetValue(RightPanelCategoryProperty, value); }
		}

		private static void OnCanOpenPannel(BindableObject bindable, object oldValue, object newValue)
		{
		}

		/// <summary>
		/// Defaults to true. Its change callback has an empty body.
		/// </summary>
		public static readonly BindableProperty CanOpenPannelProperty = BindableProperty.Create("CanOpenPannel",
			typeof(bool), typeof(VideoCallRightPanel), true, BindingMode.TwoWay, propertyChanged: OnCanOpenPannel);

		public bool CanOpenPannel
		{
			get { return (bool)GetValue(CanOpenPannelProperty); }
			set { SetValue(CanOpenPannelProperty, value); }
		}

		/// <summary>
		/// The icon colors are read before InitializeComponent, and the XAML elements are passed to
		/// the base Init after it, because CircularButton and Grid exist only once the XAML is
		/// loaded. The arrow starts hidden and in its closed look.
		/// </summary>
		public VideoCallRightPanel(string idSF = "")
		{
			_darkColorIcon = UIHelper.IconDarkSvg.ToSKColor();
			_lightColorIcon = UIHelper.IconLightSvg.ToSKColor();
			InitializeComponent();
			Init(CircularButton, Grid, idSF);
			_isPanelOpen = false;
			CircularButton.IconCategory = "SFE_pannelloESP";
			CircularButton.IsVisible = false;
		}

		/// <summary>
		/// Adds one Tapped handler per call, so every OnAppearing needs a matching OnDisappearing
		/// or taps toggle the panel more than once.
		/// </summary>
		public void OnAppearing()
		{
			CircularButton.Tapped += CircularButton_Tapped;
		}

		public void OnDisappearing()
		{
			// Removes the handler and returns the arrow to its closed look, so the next appearance
			// starts closed.
			CircularButton.Tapped -= CircularButton_Tapped;
			ResetPanel();
		}

		/// <summary>
		/// Rebuilds the whole panel: the grid is cleared first, so calling it again replaces the
		/// buttons instead of stacking them.
		/// </summary>
		public async Task Init()
		{
			Grid.Children.Clear();
			var panelRect = new Rectangle();
			var arrowRect = new Rectangle();
			// With the flags set to All, each Rectangle is read as proportions of the parent. For
			// mts4 the panel is anchored right (x = 1) with width 0.938, and the arrow sits at the
			// left edge with width 0.062, 0.938 + 0.062 = 1. Device types not listed leave both
			// rectangles at their default value.
			switch (UIMeasure.DeviceType)
			{
				case DeviceType.mts4:
					panelRect = new Rectangle(1, 0, 0.938, 1);
					arrowRect = new Rectangle(0, 0.46, 0.062, 0.083);
					break;
				case DeviceType.mts7:
				case DeviceType.mts10:
					panelRect = new Rectangle(1, 0, 0.905, 1);
					arrowRect = new Rectangle(0, 0.46, 0.065, 0.073);
					break;
				case DeviceType.tablet4_3:
					panelRect = new Rectangle(1, 0, 0.946, 1);
					arrowRect = new Rectangle(0, 0.46, 0.054, 0.119);
					if (Grid != null) SetGridRowAndColumnDefinitionsForTablet43();
					break;
				case DeviceType.tablet16_9:
					panelRect = new Rectangle(1, 0, 0.949, 1);
					arrowRect = new Rectangle(0, 0.46, 0.051, 0.114);
					if (Grid != null) SetGridRowAndColumnDefinitionsForTablet169();
					break;
			}

			AbsoluteLayout.SetLayoutFlags(Grid, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(CircularButton, AbsoluteLayoutFlags.All);

			AbsoluteLayout.SetLayoutBounds(Grid, panelRect);
			AbsoluteLayout.SetLayoutBounds(CircularButton, arrowRect);

			switch (RightPanelCategory)
			{
				case OutgoingCategory.IncomingCall:
					await AddCommandIncomingCall();
					break;
				case OutgoingCategory.OutgoingCallPlate:
					await AddCommandPlate();
					break;
				case OutgoingCategory.OutgoingCallIntercom:
				// Intercom, porter and camera calls keep the arrow hidden, and these sets add no
				// favourites.
				case OutgoingCategory.OutgoingCallPorter:
					CircularButton.IsVisible = false;
					AddCommandIntercom();
					break;
				case OutgoingCategory.OutgoingCallCamera:
					CircularButton.IsVisible = false;
					AddCommandOutgoingCallCamera();
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Sets five star-sized rows: a top band of 0.1329, three equal rows of 0.252 for slots 1
		/// to 3, and a bottom band of 0.1109. Together they add up to about 1. The array is indexed
		/// by the grid's own row count, so the XAML grid must have no more than five rows.
		/// </summary>
		private void SetGridRowAndColumnDefinitionsForTablet169()
		{
			GridLength[] rowDefinitions =
			{
				new GridLength(1 * 0.1329, GridUnitType.Star), new GridLength(1 * 0.252, GridUnitType.Star),
				new GridLength(1 * 0.252, GridUnitType.Star), new GridLength(1 * 0.252, GridUnitType.Star),
				new GridLength(1 * 0.1109, GridUnitType.Star)
			};
			for (int i = 0; i < Grid.RowDefinitions.Count; i++)
			{
				Grid.RowDefinitions[i].Height = rowDefinitions[i];
			}

			// Every column gets the same 0.252 star width as a slot row.
			for (int i = 0; i < Grid.ColumnDefinitions.Count; i++)
			{
				Grid.ColumnDefinitions[i].Width = new GridLength(1 * 0.252, GridUnitType.Star);
			}
		}

		/// <summary>
		/// Same layout as the 16:9 variant with 4:3 weights (0.137, 3 × 0.25, 0.111). Here the
		/// columns keep the widths set in XAML.
		/// </summary>
		private void SetGridRowAndColumnDefinitionsForTablet43()
		{
			GridLength[] rowDefinitions =
			{
				new GridLength(1 * 0.137, GridUnitType.Star), new GridLength(1 * 0.25, GridUnitType.Star),
				new GridLength(1 * 0.25, GridUnitType.Star), new GridLength(1 * 0.25, GridUnitType.Star),
				new GridLength(1 * 0.111, GridUnitType.Star)
			};
			for (int i = 0; i < Grid.RowDefinitions.Count; i++)
			{
				Grid.RowDefinitions[i].Height = rowDefinitions[i];
			}
		}

		private void AddCommandOutgoingCallCamera()
		{
			// Reuses the existing first icon's view model when there is one, so a rebuild keeps
			// the on or off state set by ColorFirstIcon. The second and third icons always start
			// from fresh view models.
			_firstIcon = new IconWidgetView
			{
				ViewModel = _firstIcon?.ViewModel ?? new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_SEQUENCE_ONOFF
					})
					{
						Title = AppResources.SequenceKey
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(FirstIconTapped)
			};
			AddItemGrid(_firstIcon, 1);

			_secondIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
				{
					CommandCategory = (int)CommandCategory.CMD_CAT_IMG_FIT
				})
				{
					Title = AppResources.FitKey
				},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(SecondIconTapped)
			};
			AddItemGrid(_secondIcon, 2);

			_thirdIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_SETUP
					})
					{
						Title = AppResources.SetupKey
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			_thirdIcon.TapCmd = new Command(ThirdIconTapped);
			AddItemGrid(_thirdIcon, 3);
		}

		/// <summary>
		/// Slot nItem runs across row 1 on mobile (column nItem), and down column 0 on other
		/// devices (row nItem). The fixed commands use slots 1 to 3.
		/// </summary>
		private void AddItemGrid(IconWidgetView widgetView, int nItem)
		{
			if (UIMeasure.DeviceType == DeviceType.mobile)
			{
				Grid.Children.Add(widgetView, nItem, 1);
			}
			else
			{
				Grid.Children.Add(widgetView, 0, nItem);
			}
		}

		protected override void AddItemFavouriteGrid(IconWidgetView widgetView, int i)
		{
			base.AddItemFavouriteGrid(widgetView, i);
			int totalItems = i + (RightPanelCategory == OutgoingCategory.IncomingCall ? 3 : 2);
			int numRow = totalItems / 3;
			int item = totalItems % 3;

			if (UIMeasure.DeviceType == DeviceType.mobile)
			{
				Grid.Children.Add(widgetView, item + 1, numRow);
			}
			else
			{
				Grid.Children.Add(widgetView, numRow, item + 1);
			}
		}

		/// <summary>
		/// Puts hang-up, accept and door opener in slots 1 to 3, then adds favourites. Slot 2 is
		/// the one ReplaceAcceptCallButton later refills.
		/// </summary>
		private async Task AddCommandIncomingCall()
		{
			_closeCallIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_HANG_UP_CALL
					})
					{
						Title = AppResources.CloseCallCommandTitle
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(CloseCallAction)
			};
			AddItemGrid(_closeCallIcon, 1);

			_acceptCallIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_ACCEPT_CALL
					})
					{
						Title = AppResources.AcceptCallCommandTitle
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(AcceptCallAction)
			};
			AddItemGrid(_acceptCallIcon, 2);

			var viewModel = new IconWidgetViewModel()
			{
				Title = AppResources.DoorOpenerCommandTitle,
				State = IconWidgetState.NotActive,
				Shape = IconWidgetShape.Circle,
				SvgName = "SFE_apriporta"
			};
			doorOpenerIcon = new IconWidgetView
			{
				ViewModel = viewModel,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			doorOpenerIcon.TapCmd = new Command(DoorOpenerAction);
			AddItemGrid(doorOpenerIcon, 3);

			// Awaited last, so the fixed buttons are already in the grid when the favourites are
			// added.
			await AddFavourites();
		}

		/// <summary>
		/// Uses the accept-call handler for the watch button; AcceptCallAction then swaps it for a
		/// hang-up button in the plate case.
		/// </summary>
		private async Task AddCommandPlate()
		{
			_acceptCallIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_IMG_PREVIEW_STREAMING
					})
					{
						Title = AppResources.WatchKey
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			_acceptCallIcon.TapCmd = new Command(AcceptCallAction);
			AddItemGrid(_acceptCallIcon, 1);

			var viewModel = new IconWidgetViewModel()
			{
				Title = AppResources.DoorOpenerCommandTitle,
				State = IconWidgetState.NotActive,
				Shape = IconWidgetShape.Circle,
				SvgName = "SFE_apriporta"
			};
			doorOpenerIcon = new IconWidgetView
			{
				ViewModel = viewModel,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(DoorOpenerAction)
			};
			AddItemGrid(doorOpenerIcon, 2);

			await AddFavourites();
		}

		/// <summary>
		/// Only the call button is added. After acceptance, ReplaceOutgoingCallButton adds hang-up
		/// and microphone.
		/// </summary>
		private void AddCommandIntercom()
		{
			_acceptCallIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_ACCEPT_CALL
					})
					{
						Title = AppResources.CallKey
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(AcceptCallAction)
			};
			AddItemGrid(_acceptCallIcon, 1);
		}

		private void CircularButton_Tapped(object sender, EventArgsButtonClicked e)
		{
			// The event carries the state before the toggle, so true means the panel was open and
			// is now closing.
			SendButtonTappedEvent(_isPanelOpen, false);

			if (_isPanelOpen)
			{
				_isPanelOpen = false;
				CircularButton.IconCategory = "SFE_pannelloESP";
				CircularButton.IconBackgroundColor = UIHelper.DarkGray;
				CircularButton.IconColor = Color.White;
			}
			else
			{
				_isPanelOpen = true;
				CircularButton.IconCategory = "SFE_pannelloCONTR";
				CircularButton.IconBackgroundColor = UIHelper.Yellow;
				CircularButton.IconColor = Color.Black;
			}
		}

		/// <summary>
		/// Toggles the second camera icon between active (dark glyph) and inactive (light glyph).
		/// The view model is updated first, then the surface is redrawn, then listeners are told.
		/// </summary>
		private void SecondIconTapped()
		{
			IsSecondButtonClicked = !IsSecondButtonClicked;

			if (IsSecondButtonClicked)
			{
				_secondIcon.ViewModel.State = IconWidgetState.Active;
				_secondIcon.ViewModel.SvgColor = _darkColorIcon;
				_secondIcon.ViewModel.BackgroundColor = _secondIcon.ViewModel.SetBackgroundColor(IconWidgetState.Active);
			}
			else
			{
				_secondIcon.ViewModel.State = IconWidgetState.NotActive;
				_secondIcon.ViewModel.SvgColor = _lightColorIcon;
				_secondIcon.ViewModel.BackgroundColor = _secondIcon.ViewModel.SetBackgroundColor(IconWidgetState
					.NotActive);
			}

			_secondIcon.InvalidateSurface();

			secondActionIcon?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Only raises the event. The icon's color is changed separately, through ColorFirstIcon.
		/// </summary>
		private void FirstIconTapped(object sender)
		{
			firstActionIcon?.Invoke(this, EventArgs.Empty);
		}

		private void ThirdIconTapped(object sender)
		{
			thirdActionIcon?.Invoke(this, EventArgs.Empty);
		}

		private void CloseCallAction()
		{
			CloseCall?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Flips ActiveStatus, which is separate from the State that the other toggles use, then
		/// redraws and raises CloseMic. _closeMicIcon is set only by ReplaceAcceptCallButton or
		/// ReplaceOutgoingCallButton, which run before this handler can fire.
		/// </summary>
		private void CloseMicAction()
		{
			if (_closeMicIcon.ViewModel.ActiveStatus == ItemsState.NotActive)
			{
				_closeMicIcon.ViewModel.ActiveStatus = ItemsState.Active;
			}
			else
			{
				_closeMicIcon.ViewModel.ActiveStatus = ItemsState.NotActive;
			}

			_closeMicIcon.InvalidateSurface();

			CloseMic?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// On non-MTS devices a phone call in progress blocks the video call: only the warning
		/// popup is shown, and neither AcceptCall nor the button swap happens.
		/// </summary>
		private void AcceptCallAction()
		{
			if (!UIMeasure.DeviceType.IsMts() &&
			    DependencyService.Get<IPhoneCallManager>().IsInCall())
			{
				PushPhoneCallWarningPopup();
			}
			else
			{
				AcceptCall?.Invoke(this, EventArgs.Empty);
				// AcceptCall is raised before the grid changes. IncomingCallPlate and camera calls
				// keep their buttons.
				switch (RightPanelCategory)
				{
					case OutgoingCategory.IncomingCall:
						ReplaceAcceptCallButton();
						break;
					case OutgoingCategory.OutgoingCallPlate:
						ReplaceWatchButton();
						break;
					case OutgoingCategory.OutgoingCallIntercom:
					case OutgoingCategory.OutgoingCallPorter:
						ReplaceOutgoingCallButton();
						break;
					case OutgoingCategory.IncomingCallPlate:
					case OutgoingCategory.OutgoingCallCamera:
						break;
				}
			}
		}

		/// <summary>
		/// popUp is declared before the command so the accept closure can capture the instance
		/// assigned afterwards. That command removes the page on the main thread and then disposes
		/// the popup.
		/// </summary>
		private void PushPhoneCallWarningPopup()
		{
			ConfirmationPopUp popUp = null;
			Command onAccept = new Command(() =>
			{
				MainThread.BeginInvokeOnMainThread(() => { Application.Current.MainPage.Navigation.RemovePage(popUp); });

				popUp?.TryDispose(nameof(PushPhoneCallWarningPopup));
			});
			popUp = new ConfirmationPopUp(onAccept, null, false)
			{
				ForceTopBar = true,
				PopUpTitle = AppResources.PhoneCallPopupTitle,
				IsAutoClosingEnabled = true,
				AcceptButtonVisible = false,
				IsBlurredBackground = true,
				IsBlurredBgCached = false
			};
			MainThread.BeginInvokeOnMainThread(() => { Navigation.TryPushAsync(popUp); });
		}

		/// <summary>
		/// The microphone button takes slot 2; the accept button removed from the grid is not
		/// disposed here.
		/// </summary>
		private void ReplaceAcceptCallButton()
		{
			_closeMicIcon = new IconWidgetView()
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_CLOSE_MIC
					})
					{
						Title = AppResources.CloseMicKey
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TapCmd = new Command(CloseMicAction)
			};
			// The microphone button takes the slot of the removed accept button, in the layout of
			// the current device type.
			Grid.Children.Remove(_acceptCallIcon);
			AddItemGrid(_closeMicIcon, 2);
		}

		/// <summary>
		/// Places hang-up at column 0, row 1, which is slot 1 in the non-mobile layout from
		/// AddItemGrid.
		/// </summary>
		private void ReplaceWatchButton()
		{
			_closeCallIcon = new IconWidgetView
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_HANG_UP_CALL
					})
					{
						Title = AppResources.CloseCallCommandTitle
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			_closeCallIcon.TapCmd = new Command(CloseCallAction);
			Grid.Children.Remove(_acceptCallIcon);
			Grid.Children.Add(_closeCallIcon, 0, 1);
		}

		/// <summary>
		/// For outgoing intercom or porter calls, hang-up goes to row 1 and the microphone button
		/// to column 0, row 2.
		/// </summary>
		private void ReplaceOutgoingCallButton()
		{
			ReplaceWatchButton();
			_closeMicIcon = new IconWidgetView()
			{
				ViewModel = new CommandItemViewModel(new CommandItemModel
					{
						CommandCategory = (int)CommandCategory.CMD_CAT_CLOSE_MIC
					})
					{
						Title = AppResources.CloseMicKey
					},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			_closeMicIcon.TapCmd = new Command(CloseMicAction);
			Grid.Children.Add(_closeMicIcon, 0, 2);
		}

		/// <summary>
		/// Called from outside, typically after firstActionIcon, to flip the first icon between
		/// active and inactive colors. Without a first icon or view model nothing changes.
		/// </summary>
		public void ColorFirstIcon()
		{
			if (_firstIcon?.ViewModel != null)
			{
				if (_firstIcon.ViewModel.State == IconWidgetState.NotActive)
				{
					_firstIcon.ViewModel.State = IconWidgetState.Active;
					_firstIcon.ViewModel.SvgColor = _darkColorIcon;
					_firstIcon.ViewModel.BackgroundColor =
						_firstIcon.ViewModel.SetBackgroundColor(IconWidgetState.Active);
				}
				else
				{
					_firstIcon.ViewModel.State = IconWidgetState.NotActive;
					_firstIcon.ViewModel.SvgColor = _lightColorIcon;
					_firstIcon.ViewModel.BackgroundColor = _firstIcon.ViewModel.SetBackgroundColor(IconWidgetState
						.NotActive);
				}
			}

			_firstIcon?.InvalidateSurface();
		}

		/// <summary>
		/// The realm is opened before the try block and disposed after it. Exceptions inside the
		/// try are only logged, so disposal still runs for them.
		/// </summary>
		private void DoorOpenerAction()
		{
			var realm = ByMeRealmProvider.GetRealm();
			var sysFunc = Queries.GetKeyButtons(realm).ToArray().FirstOrDefault();
			try
			{
				// First tap: paint the icon yellow and start a 3000 ms interval. Its first tick,
				// marshalled to the main thread, restores the idle colors, disposes the
				// subscription and clears the field, so a later tap can highlight again.
				if (_setDoorOpenerNotActiveActionDisposable == null)
				{
					doorOpenerIcon.ViewModel.BackgroundColor = UIHelper.Yellow.ToSKColor();
					doorOpenerIcon.ViewModel.SvgColor = UIHelper.IconDarkSvg.ToSKColor();
					doorOpenerIcon.InvalidateSurface();

					Action setDoorOpenerNotActiveAction = () =>
					{
						doorOpenerIcon.ViewModel.BackgroundColor = UIHelper.IconGrayBackground.ToSKColor();
						doorOpenerIcon.ViewModel.SvgColor = UIHelper.IconLightSvg.ToSKColor();
						doorOpenerIcon.InvalidateSurface();
						_setDoorOpenerNotActiveActionDisposable?.TryDispose("DoorOpenerAction");
						_setDoorOpenerNotActiveActionDisposable = null;
					};

					var observer = Observable.Interval(TimeSpan.FromMilliseconds(3000));
					_setDoorOpenerNotActiveActionDisposable =
						observer.Subscribe(_ => { MainThread.BeginInvokeOnMainThread(setDoorOpenerNotActiveAction); });
				}

				// Routing order: a VGIP gateway (or, on iOS, a stored SIP map that parses) opens
				// through OpenDoorVgip; otherwise iOS uses HandleOpenDoorClick2F; otherwise the
				// first key-button system function sends its SFE_Cmd_Key_Button_On command to its
				// own gateway.
				if (IsVgip() || DeviceInfoMobile.IsIOS && IsVgipBySip())
				{
					if (DeviceInfoMobile.IsIOS)
					{
						// On iOS, IdSFPlate is matched against each plate's SIP data, and that
						// plate's Id is sent. When nothing matches, IdSFPlate itself is used.
						var plates = Queries.GetVideoentryphonePlates(realm).ToList();

						LogBroker.Instance.TraceDebug($"IdsfPlate: {IdSFPlate}");
						var gatewayVgip = plates.Find(p => p.SipData?.Value == IdSFPlate);

						OpenDoorVgip(gatewayVgip?.Id ?? IdSFPlate);
					}
					else
					{
						OpenDoorVgip(IdSFPlate);
					}
				}
				else if (DeviceInfoMobile.IsIOS)
				{
					HandleOpenDoorClick2F();
				}
				else if (sysFunc != null)
				{
					var gatewayUid = sysFunc.GatewayUid;

					var action = sysFunc.Commands.FirstOrDefault(command => command.Sfetype == "SFE_Cmd_Key_Button_On");
					if (action != null)
					{
						LogBroker.Instance.TraceDebug($" command - SFE_Cmd_Key_Button_On, to {gatewayUid}");
						ConnectionSetupService.Instance.SendCommand("", action, gatewayUid);
					}
					else
					{
						LogBroker.Instance.TraceDebug("no elements command SFE_Cmd_Key_Button_On");
					}
				}
				else
				{
					LogBroker.Instance.TraceDebug("no system function command SF_Key_Button");
				}
			}
			catch (Exception e)
			{
				LogBroker.Instance.TraceDebug(e.ToString());
			}

			realm.TryDispose(nameof(DoorOpenerAction));
		}


		/// <summary>
		/// Only checks whether the stored preference parses as a string-to-string map; the parsed
		/// value is discarded. Any parse failure, caught by the bare catch, gives false.
		/// </summary>
		private bool IsVgipBySip()
		{
			var sipAddressMap = Xamarin.Essentials.Preferences.Get("SipAddressPicg", null);

			LogBroker.Instance.TraceDebug($"APRIPORTA: is null sipaddress {sipAddressMap == null}");
			try
			{
				JsonConvert.DeserializeObject<Dictionary<string, string>>(sipAddressMap);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Stops the door-opener timer so a pending tick does not run, then disposes every icon
		/// view that was created.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			_setDoorOpenerNotActiveActionDisposable?.Dispose();
			_closeCallIcon?.TryDispose();
			_acceptCallIcon?.TryDispose();
			doorOpenerIcon?.TryDispose();
			_closeMicIcon?.TryDispose();
			_firstIcon?.TryDispose();
			_secondIcon?.TryDispose();
			_thirdIcon?.TryDispose();
		}

		/// <summary>
		/// Restores the closed look and re-enables the arrow without raising the tapped event.
		/// </summary>
		public void ResetPanel()
		{
			_isPanelOpen = false;
			CircularButton.IsEnabled = true;
			CircularButton.IconCategory = "SFE_pannelloESP";
			CircularButton.IconBackgroundColor = UIHelper.DarkGray;
			CircularButton.IconColor = Color.White;
		}

		public int GetGridElementsCount()
		{
			return Grid.Children.Count;
		}

		public double GetGridWidth()
		{
			return Grid.Width;
		}

		/// <summary>
		/// Takes the first child's width as the width of every element, and returns 0 when the grid
		/// is empty.
		/// </summary>
		public double GetGridElementWidth()
		{
			double width = 0;
			if (Grid.Children.Count > 0)
			{
				width = Grid.Children[0].Width;
			}

			return width;
		}
	}
}
