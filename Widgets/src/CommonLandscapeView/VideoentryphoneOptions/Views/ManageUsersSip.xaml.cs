/*
 * Shows the SIP user associations kept in a Realm system-function record and lets the user remove
 * them. The constructor opens a Realm, subscribes to the SIP config query and hooks the list's
 * icon tap to removal. Each notification re-reads the "SFE_State_SipAssociations" JSON, turns it
 * into SipUser rows and rebuilds the list, with the current device first. Removal confirms through
 * a popup, sends the remove command to the gateway and then shows an auto-closing notice. The back
 * button calls Dispose before popping, which releases the subscription and the Realm.
 */
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.PlantRow;
using Widgets.Common;
using Widgets.PopUps;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Comm.Log;
using static Comm.Log.LogBroker;
using static ByMeLib.Resx.AppResources;
using System.Threading.Tasks;
using ByMeLib.Database;
using static ByMeLib.Constants;
using Comm.SIP.Utils;
using static Comm.Common.Utils;
using Realms;
using ByMeLib;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class ManageUsersSip : ByMeContentPage
    {
        /// <summary>
        /// Camel-case names with nulls left out give the shape of the JSON sent with the remove
        /// command.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly BaseViewModel _model;
        private readonly ObservableCollection<RowModel> _itemSource;
        /// <summary>
        /// The Realm stays open for the page's lifetime because the subscription depends on it, so
        /// Dispose releases both together.
        /// </summary>
        private readonly Realm _realm;

        private readonly IDisposable _subscription;


        public ManageUsersSip()
        {
   
            InitializeComponent();
            _realm = ByMeRealmProvider.GetRealm();
            // Callback runs with the first results and again after each change; that is the only
            // path that fills the list.
            _subscription = Queries.GetSipConfig(_realm).SubscribeForNotifications(Callback);
            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = _model = new BaseViewModel();

            TopBar.VisibilityMask = "10010";
            TopBar.SVGLeftImage = "SS_home_back";
            TopBar.LeftButtonTappedCommand = new Command(async () =>
            {
                // Disposing first stops notifications and frees the Realm before the page leaves
                // the stack.
                Dispose();
                await Navigation.PopAsync().ConfigureAwait(false);
            });
            TopBar.Title = _model.LocalizedStrings["ManageSipPageTitle"];
            SubtitleLabel.Text = _model.LocalizedStrings["ManageSipPageText"];

            _itemSource = new ObservableCollection<RowModel>();

            PlantList.ItemsSource = _itemSource;
            PlantList.IconTapped += RemoveSipUser;
        }

        /// <summary>
        /// The change set is ignored; every notification rebuilds the whole list from the current
        /// state value.
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error is not null)
            {
                error.TraceException();
                return;
            }

            try
            {
                LogBroker.Instance.TraceDebug("Callback called without error");

                // Only the first system-function record is used; a null anywhere along the chain
                // ends the method and leaves the current rows in place.
                var sip = Queries.GetSipConfig(_realm)?.FirstOrDefault()?.States?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_State_SipAssociations");
                if (sip is null)
                {
                    LogBroker.Instance.TraceDebug("No state found, returning");
                    return;
                }

                LogBroker.Instance.TraceDebug($"SFE_State_SipAssociations: {sip.Value}");

                // A JSON "null" yields a null list, so the loop below throws and the catch logs it
                // after the list has already been cleared.
                var sipUsers = JsonConvert.DeserializeObject<List<SipUser>>(sip.Value);

                // Clearing before refilling keeps repeated notifications from duplicating rows.
                _itemSource.Clear();

                LogBroker.Instance.TraceDebug($"Callback called without list cleared");

                foreach (var item in sipUsers)
                {
                    var isCurrentUser = VG2FHelper.IsCurrentDeviceName(item.Name);

                    LogBroker.Instance.TraceDebug($"Device {item.Name} isCurrentUser: {isCurrentUser}");

                    string text;
                    Color color;
                    // The current device is shown under the local SIP device name in yellow; every
                    // other user keeps its own name in white.
                    if (isCurrentUser)
                    {
                        text = VG2FHelper.GetSipDeviceName();
                        color = ByMeLib.Helper.UIHelper.Yellow;
                    }
                    else
                    {
                        text = item.Name;
                        color = Color.White;
                    }

                    var plantRowModel = new PlantRowModel(item)
                    {
                        MainText = new List<(string text, Color color)>
                        {
                            (text, color)
                        },
                        IsRightButtonVisible = true
                    };

                    LogBroker.Instance.TraceDebug($"Created PlantRowModel");

                    if (isCurrentUser)
                    {
                        // With users A, Me and B, the rows end up as Me, A, B.
                        _itemSource.Insert(0, plantRowModel);
                        LogBroker.Instance.TraceDebug($"Inserted PlantRowModel in first page");
                    }
                    else
                    {
                        _itemSource.Add(plantRowModel);
                        LogBroker.Instance.TraceDebug($"Aded PlantRowModel");
                    }
                }
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
        }

        private void RemoveSipUser(object sender, ByMeRowIconTapped e)
        {
            // Only plant-row icon taps start a removal; other tap events do nothing.
            if (e is PlantRowIconTapped deleteVm)
            {
                var closeCommand = new Command(() =>
                {
                    RemoveFirstPopup();
                });

                var confirmCommand = new Command(() =>
                {
                    // If the row's model is not a SipUser, the cast gives null and the payload
                    // becomes "null".
                    var json = JsonConvert.SerializeObject(deleteVm.Model?.Model as SipUser, JsonSettings);

                    var systemData = Queries.GetSipConfig(_realm).FirstOrDefault();
                    var sfe = systemData?.Commands?.FirstOrDefault(cmd => cmd.Sfetype == "SFE_Cmd_SipAssociationRemove");
                    // The command is sent only when the record offers it, but the row is dropped
                    // locally either way; a later notification rebuilds the list from the stored
                    // state.
                    if (sfe is not null)
                    {
                        ConnectionSetupService.Instance.SendCommand(json, sfe, systemData.GatewayUid);
                    }

                    _itemSource.Remove(deleteVm.Model);

                    // The confirmation popup sits lower in the stack than the notice, so the
                    // first-match search still finds it even though the removal is queued.
                    RemoveFirstPopup();

                    var removedPopUp = new ConfirmationPopUp(closeCommand, null)
                    {
                        AcceptButtonVisible = false,
                        IsCloseButtonVisible = true,
                        IsAutoClosingEnabled = true,
                        PopUpTitle = SipRemovedTitle,
                        PopUpText = SipRemovedText
                    };

                    Application.Current.MainPage.Navigation.PushAsync(removedPopUp);
                });

                var popUp = new ConfirmationPopUp(closeCommand, confirmCommand)
                {
                    AcceptButtonVisible = true,
                    IsCloseButtonVisible = true,
                    IsAutoClosingEnabled = false,
                    PopUpTitle = ConfirmationText,
                    PopUpText = SipRemoveText
                };

                Application.Current.MainPage.Navigation.PushAsync(popUp);
            }
        }

        /// <summary>
        /// Removes the first ConfirmationPopUp of exactly that type from the navigation stack; the
        /// work is queued on the main thread so it can touch navigation.
        /// </summary>
        private static void RemoveFirstPopup()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var popUp = Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p => p.GetType() == typeof(ConfirmationPopUp));
                if (popUp is not null)
                {
                    Application.Current.MainPage.Navigation.RemovePage(popUp);
                }
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The size is set once on the first positive allocation; IsSizeSetted makes later
            // resizes skip it.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(width, height);
            }
        }

        public override void Dispose()
        {
            LogBroker.Instance.TraceDebug($"[DISPOSED]");
            _subscription.TryDispose();
            _realm.TryDispose();

            // Unhooking the handler stops the list from calling back into this page after it is
            // gone.
            PlantList.IconTapped -= RemoveSipUser;

            Common.Utils.FastCellCache?.FlushAllCaches();
        }
    }
}
