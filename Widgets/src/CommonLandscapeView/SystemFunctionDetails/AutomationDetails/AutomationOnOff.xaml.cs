/*
 * Shows one automation, found by its unique id, as a detail page whose icon toggles it on or off.
 * The constructor opens a Realm, watches the matching automation so the icon's view model
 * refreshes when it changes, and builds the icon whose tap sends the on/off command. Close and
 * accept, whether tapped in the top bar or in the detail widget, go through two guarded commands.
 * Each command queues removal of the page, raises its event and then disposes. Dispose unhooks the
 * widget events and releases the icon, the subscription and the Realm.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Log;
using Realms;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.SingleActionDetail;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.TopBar;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceType = ByMeLib.DeviceType;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AutomationDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutomationOnOff : ByMeContentPage
    {
        #region Private fields
        private readonly string _automationItemUniqueId;
        /// <summary>
        /// These flags let each command act at most once; nothing resets them, so later taps after
        /// the first are ignored.
        /// </summary>
        private bool _isAcceptActionEnabled = true;
        private bool _isCloseActionEnabled = true;

        private readonly IconWidgetView _onOffCommandIcon;

        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        private readonly Realm _realmInstance;
        /// <summary>
        /// Subscription token for the Realm notifications; disposing it stops Callback from being
        /// invoked.
        /// </summary>
        private readonly IDisposable _disposableCallback;
        #endregion

        #region Events
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;
        #endregion

        public AutomationOnOff(string itemId)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // Must run before InizializeVm, because the view model copies the _closeCommand and
            // _acceptCommand references when it is built; in the other order the top bar buttons
            // would be bound to null.
            InizializeCommands();
            InizializeVm();

            detailWidget.CloseButtonEvent += DetailWidget_CloseButtonEvent;
            detailWidget.AcceptButtonEvent += DetailWidget_AcceptButtonEvent;

            // Kept open for the page's lifetime so TurnOnOff can query it again; it is released in
            // Dispose.
            _realmInstance = ByMeRealmProvider.GetRealm();

            _automationItemUniqueId = itemId;
            var query = Queries.GetAutomations(_realmInstance).Where(l => l.Uid == _automationItemUniqueId);
            _disposableCallback = query.SubscribeForNotifications(Callback);

            SystemFunctionData automation = query.FirstOrDefault();
            string itemName = automation?.TryGetLocalizedName();
            // For right-to-left languages the name is wrapped in Unicode right-to-left embedding
            // and pop-directional-formatting marks so it renders in the right direction.
            if (itemName != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                itemName = "\u202B" + itemName + "\u202C";
            }
            detailWidget.Title = itemName;
            TopBar.Title = itemName;

            var viewModel = IconWidgetConverter.FromISystemFunction(automation);
            viewModel.IsOnOffCommand = true;
            _onOffCommandIcon = new IconWidgetView { ViewModel = viewModel, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            // The tap only sends the command; the icon's displayed state changes later, when Realm
            // reports the modification to Callback.
            _onOffCommandIcon.TapCmd = new Command(_ => TurnOnOff());
            detailWidget.ActionIcon = _onOffCommandIcon;
        }
        
        /// <summary>
        /// Callback evoked every time Automations are changed
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // Errors are dropped silently. The first Realm notification carries no change set, so
            // the null-conditional check skips it.
            if (error != null)
                return;

            //Check changes
            if (changes?.ModifiedIndices.Length > 0)
            {
                // Indices refer to the collection after the change; with a single matching
                // automation, a modification arrives as index 0.
                foreach (var index in changes.ModifiedIndices)
                {
                    _onOffCommandIcon?.ViewModel?.Update(sender[index]);
                }
                return;
            }
        }

        #region Size allocation
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Layout is applied only once a real size is known; the zero or negative sizes of
            // early passes are ignored.
            if (width > 0 && height > 0)
            {
                // On phones, bounds of 0,0,1,1 stretch the detail widget over the whole page;
                // other device types keep the bounds set in XAML.
                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    //Se telefono applico layout su tutta la pagina
                    AbsoluteLayout.SetLayoutBounds(detailWidget, new Rectangle(0, 0, 1, 1)); //Intero overlay
                }
            }               
        }
        #endregion

        #region Commands
        private void InizializeCommands()
        {
            //TopBar close button command
            _closeCommand = new Command(() =>
            {
                if (_isCloseActionEnabled)
                {
                    _isCloseActionEnabled = false;
                    // Removal is queued on the main thread, so when this runs there, the event and
                    // Dispose complete before the page is actually removed.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });

                    CloseButtonEvent?.Invoke(this, null);
                    Dispose();
                }
            });

            //TopBar accept button command
            _acceptCommand = new Command(() =>
            {
                if (_isAcceptActionEnabled)
                {
                    _isAcceptActionEnabled = false;
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });

                    AcceptButtonEvent?.Invoke(this, null);
                    Dispose();
                }
            });

            
        }

        #endregion

        #region Init View Model
        
        /// <summary>
        /// View Model Initialization
        /// </summary>
        private void InizializeVm()
        {
            //View model
            BaseViewModel viewModel = new BaseViewModel
            {
                TopBarVisibilityMask = UIMeasure.DeviceType != DeviceType.mobile ? "10001" : "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };

            // The top bar reads its visibility mask, icons and button commands from this binding
            // context.
            BindingContext = viewModel;
        }
        #endregion

        #region Events of controls
        /// <summary>
        /// Fired when accept button of detail widget is tapped
        /// </summary>
        void DetailWidget_AcceptButtonEvent(object sender, EventArgs e)
        {
            _acceptCommand.Execute(null);
        }

        /// <summary>
        /// Fired when close button of detail widget is tapped
        /// </summary>
        void DetailWidget_CloseButtonEvent(object sender, EventArgs e)
        {
            _closeCommand.Execute(null);
        }
        #endregion

        #region Public facilities
        /// <summary>
        /// Event handlers are removed outside the try, so a failure while releasing resources
        /// cannot leave them attached. A failure logs only its stack trace and skips the remaining
        /// releases.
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
                LogBroker.Instance.TraceError("AutomationOnOff Dispose() Exception Managed: " + ex.StackTrace);
            }
        }

        #region Private methods
        private void TurnOnOff()
        {
            // The query runs on the main thread because a Realm instance can only be used on the
            // thread that opened it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The command sent is the opposite of the current state: an Active automation gets
                // "Off", and any other state gets "On".
                var action = "On";
                SystemFunctionData automation = Queries.GetAutomations(_realmInstance).Where(l => l.Uid == _automationItemUniqueId).FirstOrDefault();
                if (automation != null)
                {
                    if (automation.State == ItemsState.Active)
                        action = "Off";
                    
                    // Only the first command with the on/off type is used; without one, nothing is
                    // sent and an error is logged.
                    var actionCommand = automation.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
                    var gatewayUid = automation.GatewayUid;

                    // The command is sent to the automation's own gateway.
                    if (actionCommand != null)
                        ConnectionSetupService.Instance.SendCommand(action, actionCommand, gatewayUid, null);
                    else
                        LogBroker.Instance.TraceError("No command SFE_Cmd_OnOff found for this Item");
                }
                else
                {
                    LogBroker.Instance.TraceError("Automation not found in realm database");
                    return;
                }
            });
        }

        #endregion
        #endregion
    }
}
