using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Realms;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.KNX {
	/// <summary>
	/// Page of one bus device (a system function of subtype SS_Synoptic): one tile per element
	/// state whose value describes a known device type, wired to the element command of the same
	/// type. The tiles are built again each time the function changes.
	/// </summary>
	public sealed class KnxManagementPanel : ByMeContentPage {
		private readonly Realm _realm;
		private readonly IDisposable _subscription;
		private readonly FlexLayout _tiles;
		private readonly Label _titleLabel;
		private readonly CloseButton _closeButton;
		private readonly List<KnxWidget> _widgets = new List<KnxWidget>();
		private bool _isCloseButtonClicked;

		public KnxManagementPanel(string uid) {
			NavigationPage.SetHasNavigationBar(this, false);
			BindingContext = new BaseViewModel();

			_titleLabel = new Label {
				TextColor = Color.White,
				FontSize = Constants.UIMeasure.LargeFontSize_Default,
				LineBreakMode = LineBreakMode.TailTruncation,
				Margin = new Thickness(20, 10)
			};
			_tiles = new FlexLayout {
				Wrap = FlexWrap.Wrap,
				Direction = FlexDirection.Row,
				JustifyContent = FlexJustify.Start,
				AlignItems = FlexAlignItems.Start
			};
			_closeButton = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
			_closeButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
			_closeButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
			_closeButton.Clicked += CloseButton_Clicked;

			var layout = new AbsoluteLayout { BackgroundColor = UIHelper.DarkGray };
			layout.Children.Add(new StackLayout {
				Spacing = 0,
				Children = { _titleLabel, new ScrollView { Content = _tiles, VerticalOptions = LayoutOptions.FillAndExpand } }
			}, new Rectangle(0, 0, 1, 0.85), AbsoluteLayoutFlags.All);
			// Proportional position 0,1 is the bottom-left corner.
			layout.Children.Add(_closeButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional);
			Content = layout;

			_realm = ByMeRealmProvider.GetRealm();
			var device = Queries.GetAllSfData(_realm).Where(sf => sf.Uid == uid);
			Populate(device.FirstOrDefault());
			_subscription = device.SubscribeForNotifications(OnDeviceChanged);
		}

		private void OnDeviceChanged(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error) {
			// The first notification only reports the current content, already shown.
			if (error != null || changes == null)
				return;

			MainThread.BeginInvokeOnMainThread(() => Populate(sender.FirstOrDefault()));
		}

		private void Populate(SystemFunctionData device) {
			ClearTiles();
			if (device == null)
				return;

			_titleLabel.Text = device.TryGetLocalizedName();
			foreach (var state in device.States) {
				// A state whose value is not a device description, or names a type with no tile,
				// gets no tile.
				var data = KnxWidget.MapTo(state.Value);
				if (data == null || !data.IsValid)
					continue;

				KnxWidget widget;
				switch (KnxWidget.GetKnxDeviceType(data)) {
					case KnxWidget.KnxDeviceType.Cmd:
						widget = new KnxWidgetCmd(data);
						break;
					case KnxWidget.KnxDeviceType.SetPoint:
						widget = new KnxWidgetSetPoint(data);
						break;
					default:
						continue;
				}

				// With no command of the element's type the tile only shows the value. The tile
				// sends through the command's own gateway, which the store does not keep.
				widget.Cmd = device.Commands.FirstOrDefault(c => c.Sfetype == state.Sfetype);
				if (widget.Cmd != null)
					widget.Cmd.GwUuid = device.UuidGateway;
				widget.Margin = new Thickness(10);
				_widgets.Add(widget);
				_tiles.Children.Add(widget);
			}
		}

		private void ClearTiles() {
			_tiles.Children.Clear();
			_widgets.ForEach(w => w.Dispose());
			_widgets.Clear();
		}

		private void CloseButton_Clicked(object sender, EventArgsButtonClicked e) => Close();

		protected override bool OnBackButtonPressed() {
			Close();
			// The page pops itself, so the platform never does.
			return true;
		}

		/// <summary>
		/// A second tap or back press is ignored, so the page is popped and released once.
		/// </summary>
		private async void Close() {
			if (_isCloseButtonClicked)
				return;

			_isCloseButtonClicked = true;
			await Navigation.PopAsync().ConfigureAwait(true);
			_closeButton.Clicked -= CloseButton_Clicked;
			_subscription.TryDispose();
			ClearTiles();
			_realm.TryDispose();
		}
	}
}
