/*
 * Shows a picker for choosing an air-conditioning unit's vane (slat) position and keeps it in sync
 * with the unit's stored state. The constructor picks a map from state values to labels using the
 * isDaikin flag, then builds the close command, the view model and the layout, in that order. Up
 * and down taps send "Increase" or "Decrease" to the unit's vane command on a background thread. A
 * Realm subscription on the unit's record refreshes the selected label whenever the stored vane
 * state changes. Closing disposes the picker, the subscription and the page's realm, then removes
 * the page from navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Realms;
using Widgets.Common;
using Widgets.CustomButton;
using Widgets.ValuePicker;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Widgets.CommonLandscapeView.Clima
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MitsubishiSlat : ByMeContentPage
	{
		#region Fields

        private MitsubishiSlatViewModel _viewModel;
		private readonly string _uid;
		private BindableValuePicker _valuePicker;
		private IDisposable _climaSubscription;
		private ICommand _closeCommand;
		private Realm _realm;
		/// <summary>
		/// Keys are matched against the stored vane state value, and the values are the labels
		/// listed in the picker.
		/// </summary>
		private readonly Dictionary<string, string> _stateValues;

		#endregion Fields


		#region Constructors

        public MitsubishiSlat(string uid, bool isDaikin)
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);

			// Both maps contain the Pos2 to Pos4 and Swing keys, so those states show the same
			// labels whichever branch is taken.
			if (isDaikin)
			{
				_stateValues = new Dictionary<string, string>
                {
                    {"Pos1", AppResources.MitsubishiSlatPickerPos1},
                    {"Pos2", AppResources.MitsubishiSlatPickerPos2},
                    {"Pos3", AppResources.MitsubishiSlatPickerPos3},
                    {"Pos4", AppResources.MitsubishiSlatPickerPos4},
                    {"Pos5", AppResources.MitsubishiSlatPickerPos5},
                    {"Swing", AppResources.MitsubishiSlatPickerSwing},
                };
			}
			else
			{
				_stateValues = new Dictionary<string, string>
                {
                    {"Auto",  AppResources.MitsubishiSlatPickerAuto},
                    {"Hor",   AppResources.MitsubishiSlatPickerHorizontal},
                    {"Pos2",  AppResources.MitsubishiSlatPickerPos2},
                    {"Pos3",  AppResources.MitsubishiSlatPickerPos3},
                    {"Pos4",  AppResources.MitsubishiSlatPickerPos4},
                    {"Ver",   AppResources.MitsubishiSlatPickerVertical},
                    {"Swing", AppResources.MitsubishiSlatPickerSwing}
                };
			}

			_uid = uid;
			// Kept open for the page's lifetime because the subscription created in InitLayout
			// depends on it; Dispose releases it.
			_realm = ByMeRealmProvider.GetRealm();

            // Order matters: InitializeVm reads _closeCommand, and the picker bindings and
            // subscription callback in InitLayout rely on the view model and BindingContext
            // already being set.
            InizializeCommands();
            InitializeVm();
            InitLayout();
		}
		#endregion Constructors

		#region Private methods

		private void InitLayout()
		{
			_valuePicker = new BindableValuePicker
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				MinimumHeightRequest = UIMeasure.DynamicCellHeight,
				HeightRequest = UIMeasure.DynamicCellHeight,
				HasButtonsTranparent = true
			};

        	_valuePicker.SetBinding(BindableValuePicker.ValuesProperty, new Binding("Values"));
        	_valuePicker.SetBinding(BindableValuePicker.SelectedValueProperty, new Binding("SelectedValue"));
        	_valuePicker.SetBinding(BindableValuePicker.UpPressedCommandProperty, new Binding("UpTappedCommand"));
        	_valuePicker.SetBinding(BindableValuePicker.DownPressedCommandProperty, new Binding("DownTappedCommand"));

			// Realm also raises an initial notification, which gives the picker its first selected
			// value without a separate call.
			_climaSubscription = _realm.GetClimaByUidReturnedIQueryable(_uid).SubscribeForNotifications(Callback);

			switch (UIMeasure.DeviceType)
			{
				case DeviceType.iPhone:
					BoxView.IsVisible = false;
					BlurView.IsVisible = false;
					BackgroundColor = UIHelper.DarkGray;
					TopBar.Title = AppResources.MitsubishiSlatPageTitle;

					break;
				case DeviceType.Tablet:
				case DeviceType.LandScapeTablet:
				case DeviceType.LandScapePhone:
					TitleLabel.Text = AppResources.MitsubishiSlatPageTitle;

					break;
				case DeviceType.PortraitPhone:
				case DeviceType.PortraitTablet:
					TopBar.Title = AppResources.MitsubishiSlatPageTitle;

					break;
			}

            Container.Children.Add(_valuePicker);
		}

		private void InizializeCommands()
		{
            // Shared by the top bar's left button, CloseButton and the hardware back button, so
            // every exit path disposes resources before the page is removed.
            _closeCommand = new Command(() =>
			{
				Dispose();
				Navigation.RemovePage(this);
			});
		}

		private void InitializeVm()
		{
            _viewModel = new MitsubishiSlatViewModel
			{
				TopBarVisibilityMask = "10010",
				TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
				Values = _stateValues.Values.ToList(),
				UpTappedCommand = new Command(() => { OnTappedCommand("Increase"); }),
				DownTappedCommand = new Command(() => { OnTappedCommand("Decrease"); })
			};

			BindingContext = _viewModel;
		}

        protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

            // IsSizeSetted makes this run only for the first non-zero size, so later size changes
            // do not move the picker again.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
			{
				_viewModel.SetSize(width, height);

				switch (UIMeasure.DeviceType)
				{
					case DeviceType.iPhone:
						Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_valuePicker, width, height, 0.128, 0.339, 0.744, 0.075, false, false);
						break;
					case DeviceType.Tablet:
					case DeviceType.PortraitTablet:
					case DeviceType.LandScapePhone:
					case DeviceType.PortraitPhone:
					case DeviceType.LandScapeTablet:
						Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_valuePicker, width, height, 0.247, 0.443, 0.512, 0.137, false, false);
						break;
				}

			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Attached on appearing and detached on disappearing, so the handler is attached at
			// most once while the page is visible.
			CloseButton.Clicked += CloseButton_Clicked;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			CloseButton.Clicked -= CloseButton_Clicked;
		}

		protected override bool OnBackButtonPressed()
		{
            _closeCommand.Execute(null);

			// Returning true stops the default back navigation, because the close command already
			// removes the page.
			return true;
		}

		private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
		{
            _closeCommand?.Execute(null);
		}

        private void OnTappedCommand(string value)
        {
            // Runs off the UI thread, so it opens its own realm instead of using _realm, since
            // Realm instances are tied to their thread. If no climate record matches _uid or it
            // has no vane command, nothing is sent.
            Task.Run(() => 
            {
                Realm realm = ByMeRealmProvider.GetRealm();

                SystemFunctionData systemFunctionData = realm.GetClimas().FirstOrDefault(sf => sf.Uid == _uid);
                ActionCommand command = systemFunctionData?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == "SFE_Cmd_Vane");

                if (command != null)
                {
                    ConnectionSetupService.Instance.SendCommand(value, command, systemFunctionData.UuidGateway, null, true);
                }

                realm.TryDispose();
            });
        }

        /// <summary>
        /// If the notification reports an error, the current selection is left unchanged.
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
		{
			if (error == null)
			{
				SetSelectedValue();
			}
		}

		private void SetSelectedValue()
		{
			Realm realm = ByMeRealmProvider.GetRealm();

			SystemFunctionData systemFunctionData = realm.GetClimas().FirstOrDefault(sf => sf.Uid == _uid);
			string state = systemFunctionData?.States?.FirstOrDefault(st => st.Sfetype == "SFE_State_Vane")?.Value;

			// A missing or unknown state falls back to the first label. For example, "Hor" on the
			// non-Daikin map selects the horizontal label, but "Auto" with the Daikin map is not a
			// key, so the first value is shown.
			_viewModel.SelectedValue = state != null && _stateValues.ContainsKey(state) ? _stateValues[state] : _stateValues.Values.FirstOrDefault();

			realm.TryDispose();
		}

		/// <summary>
		/// Does not navigate; the close command calls this before RemovePage.
		/// </summary>
		public override void Dispose()
		{
			_valuePicker?.TryDispose();
			_climaSubscription?.TryDispose();
			_realm.TryDispose();
		}

		#endregion Private methods
	}
}
