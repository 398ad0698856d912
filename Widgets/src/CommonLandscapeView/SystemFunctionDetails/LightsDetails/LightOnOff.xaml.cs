/*
 * Shows a detail page for one light, chosen by its unique id, with an icon that toggles it on and
 * off. The constructor builds the commands and view model, hooks the detail widget's close and
 * accept events, and subscribes to Realm so that changes to the light's record are pushed into the
 * icon's view model. The close, accept and back paths each remove the page on the main thread,
 * raise the matching event, then dispose the subscription, the icon and the Realm instance.
 * Tapping the icon reads the light again from a new Realm instance and sends its on/off command to
 * the light's gateway.
 */
using System;
using ByMeLib.Resx;
using ByMeLib.ExtensionsAndUtils;
using SkiaSharp.Views.Forms;
using ByMeLib;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using Widgets.ViewModels;
using ByMeLib.DataModel;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using System.Reactive.Disposables;
using Xamarin.Essentials;
using HarfBuzzSharp;
using static ByMeLib.Constants;
using System.Windows.Input;
using Realms;
using ByMeLib.Database;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    /// <summary>
    /// Class that shows switch on/off widget detail
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightOnOff : ByMeContentPage
    {
        /// <summary>
        /// Used both by the change subscription query and by each toggle, which looks the light up
        /// again by this id.
        /// </summary>
        private readonly string _lightItemUniqueId;
        private readonly IconWidgetView _onOffCommandIcon;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        private BaseViewModel _vm;
        private readonly Realm _realmInstance;
        /// <summary>
        /// Token for the Realm notification subscription; disposing it stops the calls to Callback.
        /// </summary>
        private readonly IDisposable _disposableCallback;
        /// <summary>
        /// Event fired when information panel is closed.
        /// </summary>
        public event EventHandler CloseButtonEvent;
        /// <summary>
        /// Event fired when information panel is closed.
        /// </summary>
        public event EventHandler AcceptButtonEvent;

        /// <summary>
        /// One-shot guards: the close flag is shared by the close command and the back button, so
        /// removal and disposal happen once, while accept has its own flag.
        /// </summary>
        private bool _isAcceptActionEnabled = true;
        private bool _isCloseActionEnabled = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public LightOnOff(string itemId)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // Commands must exist before the view model is built, because the view model copies
            // the command references into its top bar buttons; in the other order both buttons
            // would get null.
            InizializeCommands();
            InizializeVm();
            detailWidget.CloseButtonEvent += DetailWidget_CloseButtonEvent;
            detailWidget.AcceptButtonEvent += DetailWidget_AcceptButtonEvent;

            _realmInstance = global::ByMeLib.Database.ByMeRealmProvider.GetRealm(false);

            _lightItemUniqueId = itemId;
            IQueryable<SystemFunctionData> lightData = _realmInstance.GetLights().Where(l => l.Uid == _lightItemUniqueId);
            // Subscribing to the filtered query limits notifications to records matching this id.
            _disposableCallback = lightData.SubscribeForNotifications(Callback);
            // Null when no light has this id, so the title stays null and the icon model is built
            // from null.
            SystemFunctionData light = lightData.FirstOrDefault();

            string lightName = light?.TryGetLocalizedName();

            // Wraps the name in the Unicode right-to-left embedding and pop directional formatting
            // marks so it renders correctly in right-to-left languages.
            if (lightName != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
                lightName = "\u202B" + lightName + "\u202C";

            detailWidget.Title = lightName;
            TopBar.Title = lightName;

            IconWidgetViewModel viewModel = IconWidgetConverter.FromISystemFunction(light);
            viewModel.IsOnOffCommand = true;
            _onOffCommandIcon = new IconWidgetView
            {
                ViewModel = viewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            _onOffCommandIcon.TapCmd = new Command((s) =>
            {
                TurnOnOff();
            });

            detailWidget.ActionIcon = _onOffCommandIcon;
        }

        /// <summary>
        /// Realm change handler: on error it does nothing; otherwise each modified index in the
        /// live collection is passed to the icon's view model so the displayed state follows the
        /// database.
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
                return;


            if (changes is { ModifiedIndices.Length: > 0 })
            {
                foreach (int index in changes.ModifiedIndices)
                    _onOffCommandIcon?.ViewModel?.Update(sender[index]);
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Size is forwarded only when both sides are positive, skipping passes where the page
            // has no real size yet.
            if (width > 0 && height > 0)
                _vm.SetSize(width, height);
        }

        private void InizializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                if (_isCloseActionEnabled)
                {
                    // Cleared before anything else so a second tap cannot remove or dispose the
                    // page again.
                    _isCloseActionEnabled = false;

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });
                    // Listeners are notified before Dispose releases the icon, subscription and
                    // Realm.
                    CloseButtonEvent?.Invoke(this, EventArgs.Empty);

                    Dispose();
                }
            });

            _acceptCommand = new Command(() =>
            {
                if (_isAcceptActionEnabled)
                {
                    _isAcceptActionEnabled = false;

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });

                    AcceptButtonEvent?.Invoke(this, EventArgs.Empty);

                    Dispose();
                }
            });
        }

        private void InizializeVm()
        {
            _vm =
                new BaseViewModel
                {
                    TopBarVisibilityMask = (UIMeasure.DeviceType != DeviceType.mobile) ? "10001" : "10011",
                    TopBarSVGLeftImage = "SS_home_close",
                    LeftButtonTopBarTapped = _closeCommand,
                    TopBarSVGRightImage = "SS_home_confirm",
                    RightButtonTopBarTapped = _acceptCommand
                };
            BindingContext = _vm;
        }

        private void DetailWidget_AcceptButtonEvent(object sender, EventArgs e)
        {
            _acceptCommand.Execute(null);
        }

        private void DetailWidget_CloseButtonEvent(object sender, EventArgs e)
        {
            _closeCommand.Execute(null);
        }

        /// <summary>
        /// Unhooks widget events first, then disposes the icon, the subscription and the Realm
        /// instance; any exception is logged with its stack trace instead of being thrown.
        /// </summary>
        public override void Dispose()
        {
            detailWidget.CloseButtonEvent -= DetailWidget_CloseButtonEvent;
            detailWidget.AcceptButtonEvent -= DetailWidget_AcceptButtonEvent;

            try
            {
                _onOffCommandIcon.TryDispose();
                _disposableCallback.TryDispose();
                _realmInstance.TryDispose();
            }
            catch (Exception ex)
            {
                Comm.Log.LogBroker.Instance.TraceError("LightOnOff Dispose() Exception Managed: " + ex.StackTrace, true);
            }
        }

        /// <summary>
        /// Execute a close when back button is pressed
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (_isCloseActionEnabled)
            {
                _isCloseActionEnabled = false;

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Navigation.RemovePage(this);
                });
                CloseButtonEvent?.Invoke(this, EventArgs.Empty);

                Dispose();
            }

            // Returning true consumes the hardware back press, so the page is removed only by the
            // code above.
            return true;
        }

        /// <summary>
        /// All work runs on the main thread with its own short-lived Realm instance, which is
        /// disposed at the end whether or not the light or its command was found.
        /// </summary>
        private void TurnOnOff()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Realm realm = ByMeRealmProvider.GetRealm(false);
                SystemFunctionData light = realm.GetLights().FirstOrDefault(l => l.Uid == _lightItemUniqueId);

                if (light != null)
                {
                    // The icon is updated first, and the status it returns is what gets sent.
                    string newStatus = Common.Utils.ForceIconUpdateBeforeChangeStatus(_onOffCommandIcon.ViewModel);

                    // Picks the light's first command whose Sfetype matches the on/off type; if
                    // there is none, nothing is sent.
                    ActionCommand command = light.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));

                    if (command != null)
                    {
                        ByMeLib.Connections.ConnectionSetupService.Instance.SendCommand(newStatus, command, light.GatewayUid);
                    }
                }

                realm.TryDispose();
            });
        }
    }
}
