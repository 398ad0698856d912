using System;
using System.Globalization;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Realms;
using Widgets.CustomButton;
using Widgets.SimpleSlider;
using Widgets.SlatPosition;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.ShutterDetails
{
    /// <summary>
    /// A shutter with slats: the shutter's position on a vertical slider (SFE_Cmd_Shutter) and the
    /// slats' angle on the slat widget (SFE_Cmd_Slat), each sent as a whole number when released.
    /// Both follow the stored states unless the user is moving them. Editing a scenario, accept
    /// and close raise their events.
    /// </summary>
    public class SlatPositionDetails : ScenarioDetailPage
    {
        private readonly int _targetId;
        private readonly Realm _realm;
        private readonly SlatPositionModel _model = new SlatPositionModel();
        private readonly VerticalSliderWidget _slider;
        private readonly SlatPositionWidget _slat;
        private readonly CloseButton _closeButton;
        private readonly AcceptButton _acceptButton;
        private IDisposable _subscription;
        private bool _isMovingByMe;

        public SlatPositionDetails(string itemId, bool isScenario) : base(isScenario)
        {
            int.TryParse(itemId, out _targetId);
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _model;
            BackgroundColor = UIHelper.DarkGray;
            _realm = ByMeRealmProvider.GetRealm();

            _slider = new VerticalSliderWidget { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.FillAndExpand };
            _slider.SetBinding(WidthRequestProperty, nameof(SlatPositionModel.SliderWidth));
            _slider.SetBinding(HeightRequestProperty, nameof(SlatPositionModel.SliderHeight));
            _slider.ValueChanging = (s, e) => _isMovingByMe = true;
            _slider.ValueChanged = (s, e) => Send(ShutterCommand.Cmd_Shutter, _slider.Value);

            _slat = new SlatPositionWidget { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, MaxStepValue = 100 };
            _slat.SetBinding(WidthRequestProperty, nameof(SlatPositionModel.SlatWidth));
            _slat.SetBinding(HeightRequestProperty, nameof(SlatPositionModel.SlatHeight));
            _slat.ValueChanging = (s, e) => _isMovingByMe = true;
            _slat.ValueChanged = (s, e) => Send(ShutterCommand.Cmd_Slat, _slat.Value);

            _closeButton = new CloseButton { HorizontalOptions = LayoutOptions.Start };
            _acceptButton = new AcceptButton { HorizontalOptions = LayoutOptions.End, IsVisible = isScenario };
            foreach (var button in new View[] { _closeButton, _acceptButton })
            {
                button.SetBinding(WidthRequestProperty, nameof(SlatPositionModel.BottomButtonWidth));
                button.SetBinding(HeightRequestProperty, nameof(SlatPositionModel.BottomButtonHeight));
            }
            _closeButton.Clicked += OnClose;
            _acceptButton.Clicked += OnAccept;

            var title = new Label
            {
                Text = Queries.GetShutters(_realm).FirstOrDefault(s => s.Idsf == _targetId)?.TryGetLocalizedName(),
                TextColor = UIHelper.TextColor,
                HorizontalTextAlignment = TextAlignment.Center
            };
            title.SetBinding(Label.FontSizeProperty, nameof(SlatPositionModel.TitleSize));
            var controls = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition() },
                Children = { Labelled(_slider, AppResources.SlatPositionDetailShutterTitle) }
            };
            controls.Children.Add(Labelled(_slat, AppResources.SlatPositionDetailSlatTitle), 1, 0);
            Content = new StackLayout
            {
                Children =
                {
                    title,
                    controls,
                    new Grid { Children = { _closeButton, _acceptButton } }
                }
            };

            _subscription = Queries.GetShutters(_realm).Where(s => s.Idsf == _targetId).SubscribeForNotifications(Callback);
        }

        private static View Labelled(View view, string text)
        {
            var label = new Label { Text = text, TextColor = UIHelper.TextColor, HorizontalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.FontSizeProperty, nameof(SlatPositionModel.WidgetTextSize));
            return new StackLayout { Children = { view, label } };
        }

        /// <summary>The stored position and angle are shown unless the user is moving a control.</summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null || _isMovingByMe)
                return;
            var item = sender.FirstOrDefault();
            if (TryState(item, ShutterState.State_Shutter, out var position))
                _slider.SetValuePassive(position);
            if (TryState(item, ShutterState.State_Slat, out var angle))
                _slat.SetValuePassive(angle);
        }

        private static bool TryState(SystemFunctionData item, string sfeType, out double value)
        {
            value = 0;
            var state = item?.States?.FirstOrDefault(s => sfeType.Equals(s.Sfetype))?.Value;
            return state != null && double.TryParse(state, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Sends the whole number (42.9 gives "42") with the shutter's command of that type.</summary>
        private void Send(string commandType, double value)
        {
            var item = Queries.GetShutters(_realm).FirstOrDefault(s => s.Idsf == _targetId);
            var command = item?.Commands?.FirstOrDefault(c => commandType.Equals(c.Sfetype));
            if (command != null)
                ConnectionSetupService.Instance.SendCommand(((int)value).ToString(CultureInfo.InvariantCulture), command, item.GatewayUid);
            _isMovingByMe = false;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(width, height, width / 2, height / 2);
                _slider.StrokeWidth = _model.StrokeSize;
            }
        }

        public override void Dispose()
        {
            _closeButton.Clicked -= OnClose;
            _acceptButton.Clicked -= OnAccept;
            _subscription?.TryDispose();
            _subscription = null;
            _realm.TryDispose();
        }
    }
}
