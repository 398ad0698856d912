/*
 * Shows a page listing alarm zones as rows and keeps them in sync with the local Realm database.
 * The constructor builds the view model, creates the list bound to an observable collection, then
 * subscribes to zone and area query notifications. The zone callback fills the collection on its
 * first call and afterwards applies deleted, inserted and modified indices, while the area
 * callback only refreshes each row's description; both lock the shared collection. Tapping a row's
 * right button sends an inclusion or exclusion command, and the second right button opens a camera
 * association page. Closing removes the page and then disposes its subscriptions and Realm.
 */
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Models.ByAlarm;
using Realms;
using ZoneState = ByMeLib.Models.ByAlarm.ZoneState;
using Comm.Common;
using Comm.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Widgets.BlurView;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.ZoneSettingRow;
using Widgets.Common;
using Widgets.CustomButton;
using Widgets.TopBar;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PersonalizzaByAlarm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListOfZones : ByMeContentPage, ILogoutFromSeldatix
    {
        /// <summary>
        /// Binding context of the page, created in InizializeVm; the constructor's orientation
        /// branch writes TopBarVisibilityMask on it, so the view model must exist first.
        /// </summary>
        BaseViewModel _viewModel;
        /// <summary>
        /// Notification tokens: callbacks keep arriving until these are disposed, which happens in
        /// Dispose.
        /// </summary>
        private IDisposable _listOfZonesSubscription;
        private IDisposable _areasSubscription;
        /// <summary>
        /// Single close action shared by the close button, the hardware back button and the top bar
        /// left button; it is assigned inside the view model initializer, so Clicked and
        /// OnBackButtonPressed depend on InizializeVm having run.
        /// </summary>
        ICommand _closeCommand;
        /// <summary>
        /// Rows kept in the same order as the Queries.GetZones results, because change set indices
        /// from the zone notification are applied to it directly; it also serves as the lock object
        /// for both callbacks.
        /// </summary>
        ObservableCollection<ZoneSettingRowModel> _zoneListSource;
        ByMeListWidget.ByMeList _zoneList;
        /// <summary>
        /// Realm that owns the two subscriptions for the page's lifetime; the callbacks open their
        /// own short-lived instances instead of using this one.
        /// </summary>
        private readonly Realms.Realm _realm;
        public ListOfZones()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            _realm = ByMeRealmProvider.GetRealm();
            CloseButton.Clicked += Clicked;

            // Order matters: the view model and close command come first, and the list must exist
            // before subscribing because the first zone notification adds rows to _zoneListSource.
            InizializeVm();
            InitZoneList();
            SubscribeForNotification();

            // Landscape devices show the page as a partial panel with a separator line in the main
            // color; other devices stretch the panel to the whole page with proportional bounds
            // (0,0,1,1).
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                AbsoluteLayout.SetLayoutFlags(PartialLayout, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutFlags(PartialLine, AbsoluteLayoutFlags.All);

                AbsoluteLayout.SetLayoutBounds(PartialLayout, Constants.UIMeasure.Partial5);
                AbsoluteLayout.SetLayoutBounds(PartialLine, Constants.UIMeasure.PartialLine5);
                PartialLine.Color = Colors.GetMainColor();
            }
            else
            {
                _viewModel.TopBarVisibilityMask = "10010";

                AbsoluteLayout.SetLayoutBounds(PartialLayout, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(PartialLayout, AbsoluteLayoutFlags.All);

                // Star widths 0.02, 0.96 and 0.02 give the middle column 96% of the grid width,
                // leaving a 2% margin on each side.
                grdZonesLayout.ColumnDefinitions[0].Width = new GridLength(0.02, GridUnitType.Star);
                grdZonesLayout.ColumnDefinitions[1].Width = new GridLength(0.96, GridUnitType.Star);
                grdZonesLayout.ColumnDefinitions[2].Width = new GridLength(0.02, GridUnitType.Star);
            }
        }
        private void Clicked(object sender, CustomButton.EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }
        private void SubscribeForNotification()
        {
            _listOfZonesSubscription = Queries.GetZones(_realm).SubscribeForNotifications(ZonesCallback);
            _areasSubscription = Queries.GetAreas(_realm).SubscribeForNotifications(AreasCallback);
        }
        private void InizializeVm()
        {
            _viewModel = new BaseViewModel
            {
                Title = TopBar.Title,
                TopBarVisibilityMask = "10000",
                LeftButtonTopBarTapped = _closeCommand = new Command(_ =>
                {
                    // Removal and disposal are posted to the main thread, and Dispose runs only
                    // after the page has left the navigation stack.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                        Dispose();
                    });
                }),
                TopBarSVGLeftImage = "SS_home_close"
            };
            BindingContext = _viewModel;
        }
        /// <summary>
        /// Returning true consumes the back press, so the default pop does not run as well; the
        /// close command removes the page itself.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);

            return true;
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Skips the zero sizes reported before layout and the calls made while IsSizeSetted is
            // set. On a phone with DynamicCellWidth 100 the margin becomes 70; on a tablet 1000
            // wide the title also gets a right margin of 200.
            if (Width > 0 && Height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(Width, Height);
                if (UIMeasure.DeviceType == DeviceType.Phone)
                {
                    _viewModel.Margin = (int)(UIMeasure.DynamicCellWidth * 0.7);
                }
                if (UIMeasure.DeviceType == DeviceType.Tablet)
                {
                    TitleLabel.Margin = new Thickness(_viewModel.Margin, 0, Width * 0.2, 0);
                }
                else
                {
                    TitleLabel.Margin = new Thickness(_viewModel.Margin, 0, 0, 0);
                }
            }
        }
        void InitZoneList()
        {
            _zoneListSource = new ObservableCollection<ZoneSettingRowModel>();
            _zoneList = new ByMeListWidget.ByMeList
            {
                ItemsSource = _zoneListSource
            };
            // Row button taps reach List_IconTapped through this handler, which Dispose detaches.
            _zoneList.IconTapped += List_IconTapped;

            ListZonesLayout.Children.Add(_zoneList);
        }
        /// <summary>
        /// Errors are traced and the notification is dropped. A fresh query on a separate realm
        /// supplies zone objects whose positions match the change set indices.
        /// </summary>
        private void ZonesCallback(Realms.IRealmCollection<SystemFunctionData> sender, Realms.ChangeSet changes, Exception error)
        {
            if (error != null)
            {
                Comm.Common.Utils.TraceException(error);
                return;
            }
            lock (_zoneListSource)
            {
                var realm = ByMeRealmProvider.GetRealm();
                List<SystemFunctionData> zoneList = Queries.GetZones(realm).ToList();
                // A null change set marks the initial notification, so the whole list is built at
                // once.
                if (changes == null)//initial collection
                {
                    CreateZoneList(zoneList);
                    realm.TryDispose();
                    return;
                }
                if (changes != null && changes.DeletedIndices.Length > 0)
                {
                    // Indices are walked from last to first so that removing one row never shifts
                    // a row still to be removed; with deleted indices 1 and 3, removing 3 first
                    // keeps index 1 valid.
                    foreach (int index in changes.DeletedIndices.Reverse())
                    {
                        _zoneListSource.RemoveAt(index);
                    }
                }
                if (changes != null && changes.InsertedIndices.Length > 0)
                {
                    // Inserted indices are positions in the new query result; applied after the
                    // deletions, each new row lands at the same position as its zone in zoneList.
                    foreach (int index in changes.InsertedIndices)
                    {
                        SystemFunctionData zone = zoneList[index];
                        ZoneState zoneState = zone.GetZoneState();
                        var rowModel = new ZoneSettingRowModel
                        {
                            MainText = zone.GetSettingRowMainTitle(),
                            DescriptionHtml = zone.GetSettingRowDescription(),
                            IsExcluded = zoneState.IsExcluded,
                            IsRightButtonVisible = zone.CanBeExcluded(),
                            IsSecondRightButtonVisible = true,
                            ZoneStatus = zone.GetPersonalizeZoneIconState(),
                            ZoneIdsf = zone.Idsf,
                            IsTimedZone = zoneState.IsTimed,
                            IsTechnical = zone.IsTechnicalZone()
                        };

                        // Any known device type gets a single-line description.
                        if (UIMeasure.DeviceType != DeviceType.Unknown)
                        {
                            rowModel.IsDescriptionTextHtmlFormattedLableSingleLine = true;
                        }

                        _zoneListSource.Insert(index, rowModel);
                    }
                }
                if (changes != null && changes.NewModifiedIndices.Length > 0)
                {
                    // A modified row is located by position, but its zone is matched by Idsf;
                    // every property except ZoneIdsf is then refreshed in place.
                    foreach (int index in changes.NewModifiedIndices)
                    {
                        ZoneSettingRowModel rowModel = _zoneListSource.ElementAt(index);
                        SystemFunctionData zone = zoneList.Find(s => s.Idsf == rowModel.ZoneIdsf);
                        ZoneState zoneState = zone.GetZoneState();

                        rowModel.IsTechnical = zone.IsTechnicalZone();
                        rowModel.MainText = zone.GetSettingRowMainTitle();
                        rowModel.DescriptionHtml = zone.GetSettingRowDescription();
                        rowModel.IsExcluded = zoneState.IsExcluded;
                        rowModel.IsSecondRightButtonVisible = true;
                        rowModel.IsRightButtonVisible = zone.CanBeExcluded();
                        rowModel.ZoneStatus = zone.GetPersonalizeZoneIconState();
                        rowModel.IsTimedZone = zoneState.IsTimed;
                        LogBroker.Instance.TraceDebug($"LISTOFZONES Zone {zone.GetZoneId()} States --> " +
                                $"Is Technical: {zone.IsTechnicalZone()} | " +
                                $"ZoneStatus: {rowModel.ZoneStatus} | " +
                                $"AlarmState: {zoneState.AlarmState} | " +
                                $"Is Active: {zoneState.IsActive} | " +
                                $"Is Excluded: {zoneState.IsExcluded} | " +
                                $"Is InMemory: {zoneState.IsInMemory} | " +
                                $"Is Masked: {zoneState.IsMasked} | " +
                                $"Is Opened: {zoneState.IsOpened} | " +
                                $"Is Tamper: {zoneState.IsTamper} | " +
                                $"Is Timed: {zoneState.IsTimed}"
                            );
                    }
                }
                // Releases the realm opened for this callback; the initial-build path releases its
                // own before returning.
                realm.TryDispose();
            }
        }
        /// <summary>
        /// Appends one row per zone in query order without clearing first; it is called only for
        /// the initial notification, while the collection is still empty.
        /// </summary>
        void CreateZoneList(List<SystemFunctionData> zoneList)
        {
            foreach (var zone in zoneList)
            {
                ZoneState zoneState = zone.GetZoneState();
                var rowModel = new ZoneSettingRowModel
                {
                    MainText = zone.GetSettingRowMainTitle(),
                    DescriptionHtml = zone.GetSettingRowDescription(),
                    IsExcluded = zoneState.IsExcluded,
                    IsRightButtonVisible = zone.CanBeExcluded(),
                    IsSecondRightButtonVisible = true,
                    ZoneStatus = zone.GetPersonalizeZoneIconState(),
                    ZoneIdsf = zone.Idsf,
                    IsTimedZone = zoneState.IsTimed,
                    IsTechnical = zone.IsTechnicalZone()
                };

                if (UIMeasure.DeviceType != DeviceType.Unknown)
                {
                    rowModel.IsDescriptionTextHtmlFormattedLableSingleLine = true;
                }
                _zoneListSource.Add(rowModel);
                LogBroker.Instance.TraceDebug($"LISTOFZONES Zone {zone.GetZoneId()} States --> " +
                                $"Is Technical: {zone.IsTechnicalZone()} | " +
                                $"ZoneStatus: {rowModel.ZoneStatus} | " +
                                $"AlarmState: {zoneState.AlarmState} | " +
                                $"Is Active: {zoneState.IsActive} | " +
                                $"Is Excluded: {zoneState.IsExcluded} | " +
                                $"Is InMemory: {zoneState.IsInMemory} | " +
                                $"Is Masked: {zoneState.IsMasked} | " +
                                $"Is Opened: {zoneState.IsOpened} | " +
                                $"Is Tamper: {zoneState.IsTamper} | " +
                                $"Is Timed: {zoneState.IsTimed}"
                        );
            }
        }

        private void AreasCallback(Realms.IRealmCollection<SystemFunctionData> sender, Realms.ChangeSet changes, Exception error)
        {
            // The initial area notification (null changes) is ignored because the initial zone
            // build already computed the descriptions; errors are dropped silently.
            if (error != null || changes == null)
            {
                return;
            }
            lock (_zoneListSource)
            {
                UpdateZoneDescriptionByInsertMode();
            }
        }

        /// <summary>
        /// Area changes affect only the description text, so only DescriptionHtml is recomputed;
        /// rows whose zone is no longer in the query are left unchanged.
        /// </summary>
        private void UpdateZoneDescriptionByInsertMode()
        {
            var realm = ByMeRealmProvider.GetRealm();
            List<SystemFunctionData> realmZoneList = Queries.GetZones(realm).ToList();
            foreach (var zoneRowModel in _zoneListSource)
            {
                var engineZone = realmZoneList.Find(zone => zone.Idsf == zoneRowModel.ZoneIdsf);
                if (engineZone is not null)
                {
                    zoneRowModel.DescriptionHtml = engineZone.GetSettingRowDescription();
                }
            }
            realm.TryDispose();
        }

        private void List_IconTapped(object sender, ByMeRowIconTapped e)
        {
            // Only ZoneSettingRowIconTapped carries the ZoneIdsf needed here; other event types
            // are just logged.
            if (e is ZoneSettingRowIconTapped args)
            {
                switch (e.Id)
                {
                    case RowButton.RightButton:
                        {
                            var realm = ByMeRealmProvider.GetRealm();
                            SystemFunctionData zone = Queries.GetZones(realm).FirstOrDefault(s => s.Idsf == args.ZoneIdsf);
                            // The right button looks for the zone's command with type
                            // "SFE_Cmd_Inclusion"; nothing is sent if the zone or that command is
                            // missing.
                            ActionCommand command = zone?.Commands?.FirstOrDefault(cmd => "SFE_Cmd_Inclusion".Equals(cmd.Sfetype));
                            if (command != null)
                            {
                                var isExcluded = zone.States?.FirstOrDefault(sfe => "SFE_State_Excluded".Equals(sfe.Sfetype))?.Value;
                                // The "SFE_State_Excluded" value is compared with true.ToString(),
                                // which is "True". When it matches, "Incl" is sent; otherwise,
                                // including when the state is absent, "Excl" is sent.
                                var buttonType = isExcluded == true.ToString() ? "Incl" : "Excl";
                                ConnectionSetupService.Instance.SendCommand(buttonType, command, zone.GatewayUid, DataManager.Instance.AccessCodeByAlarm, true);
                            }
                            realm.TryDispose();
                            break;
                        }
                    case RowButton.SecondRightButton:
                        // Opens the camera association page for the tapped zone.
                        Navigation.TryPushAsync(new VideoCameraAssociation(args.ZoneIdsf));
                        break;
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug($"{nameof(List_IconTapped)} is not a {nameof(ZoneSettingRowIconTapped)} object");
            }
        }
        /// <summary>
        /// Called by the close command after the page is removed. It detaches both event handlers,
        /// stops both notifications, nulls the tokens, releases the page's realm and flushes the
        /// shared cell cache.
        /// </summary>
        public override void Dispose()
        {
            if (CloseButton != null)
            {
                CloseButton.Clicked -= Clicked;
            }
            if (_zoneList != null)
            {
                _zoneList.IconTapped -= List_IconTapped;
            }
            _listOfZonesSubscription.TryDispose();
            _listOfZonesSubscription = null;
            _areasSubscription.TryDispose();
            _areasSubscription = null;
            _realm.TryDispose();
            Widgets.Common.Utils.FastCellCache?.FlushAllCaches();
        }
    }
}
