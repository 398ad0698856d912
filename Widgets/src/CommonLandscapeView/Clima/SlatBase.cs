using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Realms;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Clima
{
    /// <summary>
    /// Page of a climate unit's vane toggles: one round icon for each command the unit has, keyed
    /// by the state type that reports it. Subclasses name the commands, send them and show the
    /// states; this page follows the unit in the store and closes on the close button or back.
    /// </summary>
    public abstract class SlatBase : ByMeContentPage
    {
        private readonly Dictionary<string, IconWidgetView> _commandWidgets = new Dictionary<string, IconWidgetView>();
        private readonly StackLayout _commandsLayout;
        private readonly CloseButton _closeButton;
        private Realm _realm;
        private IDisposable _climaSubscription;

        protected string Uid { get; }

        /// <summary>
        /// showConfirm also shows the confirm button beside close; both leave the page.
        /// </summary>
        protected SlatBase(string uid, bool showConfirm)
        {
            Uid = uid;
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = UIHelper.DarkGray;

            _commandsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 30
            };
            _closeButton = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
            _closeButton.Clicked += OnCloseClicked;
            var layout = new AbsoluteLayout();
            layout.Children.Add(_commandsLayout, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            layout.Children.Add(_closeButton, new Rectangle(0, 1, -1, -1), AbsoluteLayoutFlags.PositionProportional);
            if (showConfirm)
            {
                var acceptButton = new AcceptButton { Style = UIHelper.PoupUpButtonStyle };
                acceptButton.Clicked += OnCloseClicked;
                layout.Children.Add(acceptButton, new Rectangle(1, 1, -1, -1), AbsoluteLayoutFlags.PositionProportional);
            }
            Content = layout;
        }

        /// <summary>
        /// The commands are built on the first appearance, once the subclass is fully constructed.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_realm != null)
            {
                return;
            }

            _realm = ByMeRealmProvider.GetRealm();
            var sf = Queries.GetClimaByUid(_realm, Uid);
            AddCommands(sf);
            OnInit(sf, _commandWidgets);
            _climaSubscription = Queries.GetClimaByUidReturnedIQueryable(_realm, Uid)
                .SubscribeForNotifications((sender, changes, error) =>
                {
                    if (error == null && changes != null)
                    {
                        OnChangeStatus(sender.FirstOrDefault(), _commandWidgets);
                    }
                });
        }

        protected abstract void AddCommands(SystemFunctionData sf);

        protected abstract void OnCommand(IconWidgetViewModel viewModel, string cmd, string state);

        protected virtual void OnInit(SystemFunctionData sf, IDictionary<string, IconWidgetView> commandWidgets)
        {
        }

        protected virtual void OnChangeStatus(SystemFunctionData sf, IDictionary<string, IconWidgetView> commandWidgets)
        {
        }

        /// <summary>
        /// Adds the icon only when the unit has the command; a unit without it shows no icon.
        /// </summary>
        protected void TryCreateAndAddCommand(SystemFunctionData sf, string title, string svgName, string cmd, string state)
        {
            if (sf?.Commands?.Any(c => c.Sfetype == cmd) != true)
            {
                return;
            }

            var viewModel = new IconWidgetViewModel
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = svgName,
                Title = title
            };
            var view = new IconWidgetView { ViewModel = viewModel };
            view.TapCmd = new Command(() => OnCommand(viewModel, cmd, state));
            _commandWidgets[state] = view;
            _commandsLayout.Children.Add(view);
        }

        /// <summary>
        /// The value to send for an On/Off state: "On" gives "Off", anything else "On"; a missing
        /// value counts as defaultValue.
        /// </summary>
        protected static string InvertOnOffState(string value, string defaultValue) =>
            (value ?? defaultValue) == "On" ? "Off" : "On";

        /// <summary>
        /// The same for a True/False state.
        /// </summary>
        protected static string InvertBooleanState(string value, string defaultValue) =>
            (value ?? defaultValue) == "True" ? "False" : "True";

        private void OnCloseClicked(object sender, EventArgsButtonClicked e)
        {
            Dispose();
            Navigation.RemovePage(this);
        }

        protected override bool OnBackButtonPressed()
        {
            OnCloseClicked(this, null);
            return true;
        }

        public override void Dispose()
        {
            _closeButton.Clicked -= OnCloseClicked;
            _climaSubscription.TryDispose();
            _realm.TryDispose();
        }
    }
}
