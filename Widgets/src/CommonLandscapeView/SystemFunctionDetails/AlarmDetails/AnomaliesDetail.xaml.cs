/*
 * Shows the plant's anomaly alarms as a list of alarm rows, and keeps that list in step with a
 * live Realm query of plant system functions. The constructor opens a realm, builds the view model
 * around a close command and subscribes to the query. Each notification re-reads the plants, then
 * either builds the list from scratch or updates the existing rows in place. The control-unit
 * plant gets one row per qualifying state, and every other plant gets one row built from its
 * tamper state and device id. Closing removes the page, ends the subscription and disposes the
 * realm.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.ByMeListWidget.ByMeRowWidget;
using AlarmRow = Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow;
using Realms;
using Swordfish.NET.Collections;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.MultipleActionDetail;
using ByMeLib.ExtensionsAndUtils;
using Comm.Common;
using Comm.Log;
using ByMeLib.Database;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnomaliesDetail : ByMeContentPage
    {
        /// <summary>
        /// Opened in the constructor to back the query subscription, and disposed only in Dispose.
        /// </summary>
        private readonly Realm _realm;
        private ViewModels.BaseViewModel _viewModel;
        /// <summary>
        /// Created only by CreateListItems, so AddOrUpdateListItems relies on a list having been
        /// built first.
        /// </summary>
        private ObservableCollection<RowModel> _listSource;

        /// <summary>
        /// Token returned by SubscribeForNotifications; while it lives, Callback keeps receiving
        /// changes.
        /// </summary>
        private IDisposable _anomaliesSubscription;

        /// <summary>
        /// Shared by the top bar's left button, the detail's close button and the hardware back
        /// button.
        /// </summary>
        private ICommand _closeCommand;

        public AnomaliesDetail()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            _realm = ByMeRealmProvider.GetRealm();
            // InitializeCommands must run before InitializeVm, or the view model would capture a
            // null LeftButtonTopBarTapped.
            InitializeCommands();
            InitializeVm();
            // Realm's first notification carries a null change set, which Callback uses to build
            // the initial list.
            _anomaliesSubscription = global::ByMeLib.Database.Queries.GetNotMainSaiPlant(_realm).SubscribeForNotifications(Callback);
            SetTitle();

            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                // On mobile, the mask set in InitializeVm is replaced and the detail view is
                // stretched over the whole layout with proportional bounds.
                _viewModel.TopBarVisibilityMask = "10010";

                AbsoluteLayout.SetLayoutBounds(detail, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(detail, AbsoluteLayoutFlags.All);
            }

            ByMeLibUtils.SetImmersiveMode();
        }

        private void SetTitle()
        {
            detail.Title = AppResources.PlantAnomalies;

            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                // Mobile also shows the same title in its own top bar.
                TopBar.Title = detail.Title;
            }
        }

        private void InitializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                // The work is posted to the main thread, so the page removal and disposal run on
                // the UI thread from any caller. Dispose runs after RemovePage, which stops
                // further notifications.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    LogBroker.Instance.TraceDebug($"ANOMALIES ALARM: removing this page");
                    Navigation.RemovePage(this);
                    Dispose();
                });
            });
        }

        private void InitializeVm()
        {
            _viewModel = new ViewModels.BaseViewModel 
            {
                TopBarVisibilityMask = "10000",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand
            };
            this.BindingContext = _viewModel;
        }

        /// <summary>
        /// Errors are only traced, and processing goes on. Instead of reading sender, the plants
        /// are re-queried on a short-lived realm that is disposed at the end.
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
            {
                error.TraceException();
            }

            var realm = ByMeLib.Database.ByMeRealmProvider.GetRealm();
            List<SystemFunctionData> saiPlants = ByMeLib.Database.Queries.GetNotMainSaiPlant(realm).ToList();

            // A null change set marks the first notification and leads to a full build; later ones
            // patch the existing rows.
            if (changes == null)
            {
                CreateListItems(saiPlants);
            }
            else
            {
                AddOrUpdateListItems(saiPlants);
            }

            realm.TryDispose();
        }

        private void CreateListItems(List<SystemFunctionData> sender)
        {
            // A fresh collection and list view replace whatever was shown. Rows added after
            // ItemsSource is set still appear, through the collection's change notifications.
            _listSource = new ObservableCollection<RowModel>();
            var listView = new ByMeListWidget.ByMeList
            {
                ItemsSource = _listSource,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            if ((UIMeasure.DeviceType == DeviceType.mobile))
            {
                listView.WidthRequest = UIMeasure.DeviceWidth;
            }

            foreach (var anomaly in GetSaiPlantAnomaliesOrdered(sender))
            {
                if (anomaly.Sstype == "SS_SaiPlant_ControlUnitAnomalies")
                {
                    // The control unit yields one row per state that is a valid anomaly state and
                    // is in alarm or memory.
                    foreach (var state in anomaly.States?.Where(state => state.Sfetype.IsValidSaiPlantAnomalyState() && Common.AlarmUtils.IsAnomalyAlarmOrMemory(state)))
                    {
                        CreateAndAddAlarmRowModel(anomaly, state);
                    }
                }
                else
                {
                    // Any other plant yields a single row. The device id falls back to empty, and
                    // a missing tamper state is passed on as null.
                    string deviceId = anomaly.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_DeviceId")?.Value ?? "";
                    StateSFData? anomalyState = anomaly.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_DeviceTamper");
                    CreateAndAddAlarmRowModel(anomaly, anomalyState, deviceId);
                }
            }
            detail.ContentList = listView;
        }

        private List<SystemFunctionData> GetSaiPlantAnomaliesOrdered(List<SystemFunctionData> sender)
        {
            // Moves the control unit to the front and keeps the rest in order; for example, [A,
            // CU, B] becomes [CU, A, B].
            List<SystemFunctionData> saiPlants = GetSaiPlantAnomalies(sender);

            SystemFunctionData controlUnit = saiPlants.Find(saiPlant => saiPlant.Sstype == "SS_SaiPlant_ControlUnitAnomalies");
            if (controlUnit != null)
            {
                saiPlants.Remove(controlUnit);
                saiPlants.Insert(0, controlUnit);
            }

            return saiPlants;
        }

        private void AddOrUpdateListItems(List<SystemFunctionData> sender)
        {
            List<SystemFunctionData> saiPlants = GetSaiPlantAnomalies(sender);

            // Find all rowModels that satisfy any condition
            IEnumerable<RowModel> rowModelsToRemove = _listSource.Where(rowModel => saiPlants.Any(saiPlant => IsStateContained(saiPlant, (AlarmRow.AlarmRowModel)rowModel)));
            // Find the difference between this filtered list and the complete list
            IEnumerable<RowModel> removedRowModels = _listSource.Except(rowModelsToRemove);

            foreach (var anomaly in saiPlants)
            {
                if (anomaly.Sstype == "SS_SaiPlant_ControlUnitAnomalies")
                {
                    var stateAlarms = anomaly.States?.Where(state => state.Sfetype.IsValidSaiPlantAnomalyState() && Common.AlarmUtils.IsAnomalyAlarmOrMemory(state));
                    if (stateAlarms != null)
                    {
                        foreach (var state in stateAlarms)
                        {
                            AddOrUpdateAlarmRowModel(anomaly, state);
                        }
                    }
                }
                else
                {
                    string deviceId = anomaly.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_DeviceId")?.Value ?? "";
                    StateSFData? anomalyState = anomaly.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_DeviceTamper");
                    AddOrUpdateAlarmRowModel(anomaly, anomalyState, deviceId);
                }
            }

            // ToList is needed because removing items from _listSource while a query over it is
            // enumerated would throw.
            foreach (var removedRowModel in removedRowModels.ToList())
            {
                _listSource.Remove(removedRowModel);
            }
        }

        /// <summary>
        /// Matches on two things: the plant type equals the row's type, and any alarm-or-memory
        /// state maps to the row's status. A null plant or null States gives false.
        /// </summary>
        private bool IsStateContained(SystemFunctionData saiPlant, AlarmRow.AlarmRowModel rowModel)
        {
            var saiPlantContained = saiPlant?.Sstype == rowModel.SsTypeAnomaly;
            var stateContained = saiPlant?.States?.Any(state => rowModel.AnomalyStatus == Common.AlarmUtils.GetAnomalyStatus(state) && Common.AlarmUtils.IsAnomalyAlarmOrMemory(state)) ?? false;

            return saiPlantContained && stateContained;
        }

        /// <summary>
        /// Main text comes from the state type, plant type and device id. The description shows the
        /// memory title when this state is in memory, and the alarm title otherwise. The row is
        /// appended to _listSource.
        /// </summary>
        private AlarmRow.AlarmRowModel CreateAndAddAlarmRowModel(SystemFunctionData? anomaly, StateSFData? anomalyState, string deviceId = "")
        {
            var rowModel = new AlarmRow.AlarmRowModel
            {
                MainText = new List<(string, Color)> { (Common.AlarmUtils.GetTextAnomalyStatus(anomalyState?.Sfetype, anomaly?.Sstype, deviceId), Color.White) },
                Description = Common.AlarmUtils.IsAnomalyMemory(anomalyState) ? new List<(string, Color)> { (AppResources.ZoneMemoryAlarmTitle.ToUpper() ?? "", UIHelper.LightGray) }
                                                                               : new List<(string, Color)> { (AppResources.ZoneAlarmTitle.ToUpper() ?? "", UIHelper.DarkGray) },
                IsAnomalyInMemory = Common.AlarmUtils.IsAnomalyMemory(anomalyState),
                AnomalyStatus = Common.AlarmUtils.GetAnomalyStatus(anomalyState),
                SsTypeAnomaly = anomaly?.Sstype,
                ZoneStatus = ManageAlarmZoneStatus.NoStatus,
                IsAnomalyRow = true,
            };

            _listSource.Add(rowModel);

            LogBroker.Instance.TraceDebug("ANOMALIESDETAIL Anomaly " + anomaly?.Sstype + " " + anomalyState?.Sfetype + " --> " +
                                            $"IsAnomalyInMemory: {Common.AlarmUtils.IsAnomalyMemory(anomalyState)} | " +
                                            $"AnomalyStatus: {Common.AlarmUtils.GetAnomalyStatus(anomalyState)}");

            return rowModel;
        }

        private AlarmRow.AlarmRowModel? AddOrUpdateAlarmRowModel(SystemFunctionData? anomaly, StateSFData? state, string deviceId = "")
        {
            AlarmRow.AnomalyStatus anomalyStatus = Common.AlarmUtils.GetAnomalyStatus(state);

            // Rows are identified by the pair of anomaly status and plant type, so two states with
            // the same status on one plant share a row.
            var rowModel = (AlarmRow.AlarmRowModel?)_listSource.FirstOrDefault(rowModel => ((AlarmRow.AlarmRowModel)rowModel).AnomalyStatus == anomalyStatus &&
                                                                  ((AlarmRow.AlarmRowModel)rowModel).SsTypeAnomaly == anomaly?.Sstype);
            if (rowModel != null)
            {
                rowModel.MainText = new List<(string, Color)> { (Common.AlarmUtils.GetTextAnomalyStatus(state?.Sfetype, anomaly?.Sstype, deviceId), Color.White) };
                // Unlike creation, the description here depends on whether any valid state of the
                // whole plant is in memory, not only the given state.
                rowModel.Description = anomaly?.States?.Any(a => a.Sfetype.IsValidSaiPlantAnomalyState() && Common.AlarmUtils.IsAnomalyMemory(a)) != true ? 
                                     new List<(string, Color)> { (AppResources.ZoneAlarmTitle.ToUpper() ?? "", UIHelper.DarkGray) } : 
                                     new List<(string, Color)> { (AppResources.ZoneMemoryAlarmTitle.ToUpper() ?? "", UIHelper.LightGray) };
                rowModel.IsAnomalyInMemory = Common.AlarmUtils.IsAnomalyMemory(state);
                rowModel.AnomalyStatus = Common.AlarmUtils.GetAnomalyStatus(state);
                rowModel.SsTypeAnomaly = anomaly?.Sstype;

                LogBroker.Instance.TraceDebug("ANOMALIESDETAIL Anomaly " + anomaly?.Sstype + " " + state?.Sfetype + " --> " +
                                                $"IsAnomalyInMemory: {Common.AlarmUtils.IsAnomalyMemory(state)} | " +
                                                $"AnomalyStatus: {Common.AlarmUtils.GetAnomalyStatus(state)}");
            }
            else
            {
                CreateAndAddAlarmRowModel(anomaly, state, deviceId);
            }

            // Returns the updated row, or null when a new row was created instead.
            return rowModel;
        }

        private List<SystemFunctionData> GetSaiPlantAnomalies(List<SystemFunctionData> sender)
        {
            // Keeps plants with at least one valid anomaly state in alarm or memory; plants with
            // null States are dropped.
            return sender.Where(saiPlant => saiPlant.States?.Any(state => state.Sfetype.IsValidSaiPlantAnomalyState() && Common.AlarmUtils.IsAnomalyAlarmOrMemory(state)) ?? false).ToList();
        }

        private void Detail_CloseButtonEvent(object sender, EventArgs e)
        {
            // Attached in OnAppearing and detached in OnDisappearing, so it is live only while the
            // page is shown.
            _closeCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            // Returning true consumes the back press; the close command handles leaving the page.
            return true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            detail.CloseButtonEvent -= Detail_CloseButtonEvent;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            detail.CloseButtonEvent += Detail_CloseButtonEvent;
        }

        public override void Dispose()
        {
            // The subscription is ended and cleared before the realm it was created on is
            // disposed, and then the shared cell caches are flushed.
            _anomaliesSubscription.TryDispose();
            _anomaliesSubscription = null;

            _realm.TryDispose();

            Widgets.Common.Utils.FastCellCache?.FlushAllCaches();
        }
    }
}
