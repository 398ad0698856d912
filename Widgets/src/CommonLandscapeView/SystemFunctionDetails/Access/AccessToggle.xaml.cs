/*
 * Shows one access item, found by its unique id in a Realm database, as a tappable icon inside a
 * detail widget, and sends it an on or off command when tapped. The constructor builds the close
 * and accept commands, binds them to the top bar view model and routes the detail widget's events
 * to them, then opens a Realm and subscribes to changes so the icon's view model refreshes
 * whenever the item is modified. Each tap re-reads the item and sends the opposite of its current
 * state through the connection service. Closing or accepting removes the page on the main thread,
 * raises the matching event, and disposes the subscription, the icon and the Realm.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.Resx;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.SingleActionDetail;
using Widgets.IconWidget;
using ByMeLib.ExtensionsAndUtils;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ByMeLib.Constants.UIMeasure;
using Comm.Log;
using Realms;
using Widgets.TopBar;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.Access
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessToggle : ByMeContentPage
    {

        private string _accessItemUniqueId;
        private IconWidgetView _accessIcon;

        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;
        /// <summary>
        /// These flags make each command act once: after the first run they stay false, so repeated
        /// taps or back presses cannot remove the page or dispose it a second time.
        /// </summary>
        private bool _isAcceptActionEnabled = true;
        private bool _isCloseActionEnabled = true;
        private ICommand _closeCommand = null;
        private ICommand _acceptCommand = null;
        private readonly Realm _realmInstance;
        private readonly IDisposable _disposableCallback;

        public AccessToggle(string itemId)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Must run before InizializeVm, which copies the current command references into the
            // view model; in the other order the top bar buttons would be bound to null.
            InitializeCommands();
            InizializeVm();
            detailWidget.CloseButtonEvent += DetailWidget_CloseButtonEvent;
            detailWidget.AcceptButtonEvent += DetailWidget_AcceptButtonEvent;

            // This Realm stays open for the page's lifetime because the notification query and
            // TapAction both use it; Dispose releases it.
            _realmInstance = ByMeLib.Database.ByMeRealmProvider.GetRealm();
            _accessItemUniqueId = itemId;

            var item = ByMeLib.Database.Queries.GetAccesses(_realmInstance)
                .Where(a => a.Uid == _accessItemUniqueId);

            // The returned token keeps the notifications alive; disposing it in Dispose stops
            // Callback from firing.
            _disposableCallback = item.SubscribeForNotifications(Callback);
            var accessFirstOrDefault = item
                .FirstOrDefault();

            // When no item has this id, the title stays null, the right-to-left wrapping is
            // skipped and both titles are set to null.
            var title = accessFirstOrDefault?.TryGetLocalizedName();
            if (title != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                title = '\u202B' + title + '\u202C';  //Force Right to Left direction for this string. '\u202B' = RLE, '\u202C' = PDF
            }


            detailWidget.Title = title;
            TopBar.Title = title;

            var viewModel = IconWidgetConverter.FromISystemFunction(accessFirstOrDefault);
            _accessIcon = new IconWidgetView
            {
                ViewModel = viewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            _accessIcon.TapCmd = new Command((_) =>
            {
                TapAction();
            });
            detailWidget.ActionIcon = _accessIcon;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Applied only once real dimensions are known (both positive), and only on mobile, so
            // the detail widget covers the layout from its origin.
            if (width > 0 && height > 0 && UIMeasure.DeviceType == ByMeLib.DeviceType.mobile)
            {
                AbsoluteLayout.SetLayoutBounds(detailWidget, new Rectangle(0, 0, 1, 1));
            }
        }

        private void InitializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                if (_isCloseActionEnabled)
                {
                    _isCloseActionEnabled = false;
                    // The removal is queued to the main thread, while the event and Dispose run
                    // right away on the calling thread.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });
                    CloseButtonEvent?.Invoke(this, null);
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
                    AcceptButtonEvent?.Invoke(this, null);
                    Dispose();
                }
            });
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
        /// Returning true marks the press as handled, so the platform does not also pop the page;
        /// the close command removes it instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            return true;
        }

        private void InizializeVm()
        {
            // The left top bar button shares the guarded close command and the right one the
            // accept command, just as the detail widget's buttons do.
            var vm = new BaseViewModel
            {
                TopBarVisibilityMask = UIMeasure.DeviceType != ByMeLib.DeviceType.mobile ? "10001" : "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
            BindingContext = vm;
        }

        /// <summary>
        /// Errors are dropped silently, and only modified indices are handled; insertions and
        /// deletions do not touch the icon, and each index is read from the filtered collection
        /// passed in as sender.
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
            {
                return;
            }
            if (changes != null)
            {
                if (changes.ModifiedIndices.Length > 0)
                {
                    foreach (int i in changes.ModifiedIndices)
                    {
                        _accessIcon?.ViewModel?.Update(sender[i]);
                    }
                }
            }
        }

        private void TapAction()
        {
            // If the item is Active, "Off" is sent; any other state keeps "On".
            string action = "On";
            // The item is queried again instead of using the constructor's snapshot, so the state
            // read here is the current one.
            var light = ByMeLib.Database.Queries.GetAccesses(_realmInstance).Where(a => a.Uid == _accessItemUniqueId).FirstOrDefault();
            if (light != null)
            {
                if (light.State == ItemsState.Active)
                    action = "Off";
                // The first command whose Sfetype equals "SFE_Cmd_OnOff" is used; an item with no
                // commands yields null and only logs an error.
                var command = light.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
                var gwUidLight = light.GatewayUid;
                if (command != null)
                {
                    ConnectionSetupService.Instance.SendCommand(action, command, gwUidLight);
                }
                else
                {
                    LogBroker.Instance.TraceError("No command SFE_Cmd_OnOff found for this Item");
                }
            }
            else
            {
                LogBroker.Instance.TraceError("Light not found in realm database");
            }
        }

        /// <summary>
        /// The detail widget handlers are detached first, so its buttons cannot trigger the
        /// commands after teardown; the subscription is disposed before the Realm it belongs to,
        /// and any exception is logged with its stack trace and not rethrown.
        /// </summary>
        public override void Dispose()
        {
            detailWidget.CloseButtonEvent -= DetailWidget_CloseButtonEvent;
            detailWidget.AcceptButtonEvent -= DetailWidget_AcceptButtonEvent;
            try
            {
                _accessIcon.TryDispose();
                _disposableCallback.TryDispose();
                _realmInstance.TryDispose();
            }
            catch (Exception ex)
            {
                LogBroker.Instance.TraceError("LightOnOff Dispose() Exception Managed: " + ex.StackTrace);
            }
        }
    }
}
