/*
 * Shows the sceneries stored in a Realm database as rows, with a fixed "create new" row at index 0
 * and one row per scenery after it. A Realm change subscription keeps the rows in step with the
 * query, using an offset of one because of that first row. An Rx observable built from the gateway
 * collections enables or disables every row whenever connection state changes. Tapping a row icon
 * either starts a delete flow (confirm popup, gateway request, response event, local delete,
 * result popup) or opens the scenery wizard for editing; any other tap opens an empty wizard.
 * `_sceneryToDelete` carries the chosen scenery between those steps, and `Padlock` serialises row
 * updates between the two subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm.Common;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using Comm.Model;
using Widgets.ByMeGridWidget;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow;
using Widgets.IconWidget.ViewModels;
using Widgets.PopUps;
using NavigationStreamFactory = Widgets.ByMeGridWidget.NavigationStreamFactory;
using Realms;
using System.Reactive.Linq;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape
{
    public sealed partial class SceneryList : ByMeContentView
    {
        /// <summary>
        /// Live query result that is read once to build the rows and then watched for changes; its
        /// index i matches row i + 1 in `_sceneryListSource`.
        /// </summary>
        private IQueryable<SceneryData> _sceneries;
        /// <summary>
        /// Token for the Realm notification subscription; it is disposed before a rebuild and in
        /// Dispose.
        /// </summary>
        private IDisposable _disposable;
        /// <summary>
        /// Token for the availability subscription made in EnableDisableList.
        /// </summary>
        private IDisposable _updateDisposable;
        /// <summary>
        /// Idsf of the scenery picked for deletion. The tap handler writes it, and the accept
        /// command and OnDeleteScene read it later, so only one pending deletion is tracked at a
        /// time.
        /// </summary>
        private int _sceneryToDelete;
        private ByMeList _sceneryList;
        private ObservableCollection<RowModel> _sceneryListSource;
        /// <summary>
        /// Realm that owns `_sceneries`. It stays open for the life of the view and is disposed in
        /// Dispose, while the other methods open and dispose their own short-lived realms.
        /// </summary>
        private readonly Realm _realmInstance;
        /// <summary>
        /// Static, so it is shared by every instance; it keeps the notification handler and the
        /// availability callback from changing rows at the same time.
        /// </summary>
        private static readonly object Padlock = new object();

        private static Color GreyColor { get; } = UIHelper.LightGray;

        public SceneryList()
        {
            // Opened before the build because CreateSceneryList queries it.
            _realmInstance = ByMeRealmProvider.GetRealm();
            Common.Utils.SafeViewInitialization(CreateSceneryList);
        }

        private void CreateSceneryList()
        {
            // Drops any earlier notification subscription, so a repeated build does not leave an
            // old handler writing into a replaced row list.
            _disposable.TryDispose();

            _sceneryListSource = new ObservableCollection<RowModel>();
            _sceneryList = new ByMeList { ItemsSource = _sceneryListSource };
            _sceneries = Queries.GetSceneries(_realmInstance);

            // Snapshot of the enable conditions for the first render; EnableDisableList later
            // overrides it with live values.
            var isDisabled = !IsSceneryEnable();

            var addSceneryButton = new ByMeListWidget.ByMeRowWidget.AddNewRow.AddNewRowModel
            {
                MainText = new List<(string, Color)>
                {
                    (AppResources.CreateNewScenario, Color.White)
                },
                Description = new List<(string, Color)>
                {
                    (AppResources.CreateNewScenarioSuggestion, GreyColor)
                },
                IsDisabled = isDisabled
            };
            // The add-new row must stay at index 0, because the +1 offsets in NotifySceneAdded and
            // the loop from 1 in ModifyScenaries depend on it.
            _sceneryListSource.Add(addSceneryButton);

            _sceneryList.IconTapped += List_IconTapped;

            if (_sceneryListSource.Count > 1)
            {
                var newSceneryButton = _sceneryListSource[0];
                _sceneryListSource.Clear();
                _sceneryListSource.Add(newSceneryButton);
            }

            // Ambients are fetched once and searched for each scenery. When no ambient matches,
            // the description starts with ", ".
            var ambients = Queries.GetAmbients(_realmInstance);

            _sceneries.ForEach(s =>
            {
                var ambient = ambients.FirstOrDefault(a => a.IdAmbient == s.IdAmbient);
                var ambientName = ambient?.TryGetLocalizedName() ?? string.Empty;

                // A null Sflist gives a null count, which interpolates as empty. For example,
                // ambient "Kitchen" with 3 devices gives "Kitchen, 3 " followed by the Elements
                // text.
                var numberOfSelectedDevices = s.Sflist?.Count();

                _sceneryListSource.Add(new SceneryRowModel
                {
                    MainTextFormattedString = new List<(string, Color)>
                    {
                        (s.TryGetLocalizedName(), Color.White)
                    },
                    Description = new List<(string, Color)>
                    {
                        ($"{ambientName}, {numberOfSelectedDevices} {AppResources.Elements}", GreyColor)
                    },
                    IsLocked = s.IsLocked,
                    IsDisabled = isDisabled,
                    IdSf = s.Idsf,
                    IsButtonAssociated = CheckButtonAssociated(s)
                });
            });

            // Runs after every row is added, so the shared third-button flag sees all rows.
            UpdateRow();
            // Subscribing emits a combined value at once, because both inputs are seeded with
            // StartWith, and then emits again on each gateway change.
            EnableDisableList();

            // Subscribes only after the initial rows exist. Realm's first callback has null
            // changes, which NotifySceneAdded ignores, so those rows are not added twice.
            _disposable = _sceneries.SubscribeForNotifications(NotifySceneAdded);

            Content = _sceneryList;
        }

        private bool CheckButtonAssociated(SceneryData scenery)
        {
            // True when any activator of the scenery has one of the two up-key or down-key
            // active-scene command types.
            return scenery.Activatorlist.Any(b => b.Sfetype == "SFE_Cmd_DownKey_ActiveScene" || b.Sfetype == "SFE_Cmd_UpKey_ActiveScene");
        }

        private void UpdateRow()
        {
            if (_sceneryListSource != null)
            {
                // If at least one scenery row has a button associated, every row shows the third
                // button, the add-new row included. For example, rows A(false) and B(true) set all
                // rows to true.
                var isOneSceneButtonAssociated = _sceneryListSource.OfType<SceneryRowModel>().Any(
                    row => row.IsButtonAssociated
                );

                foreach (var item in _sceneryListSource)
                {
                    item.IsThirdSceneryButtonVisible = isOneSceneButtonAssociated;
                }
            }
        }

        private void EnableDisableList()
        {
            // Only one availability subscription is kept; the previous one is disposed first.
            _updateDisposable.TryDispose();

            _updateDisposable =
                IsSceneryAvailable()
                    .Subscribe(
                        isAvailable =>
                        {
                            lock (Padlock)
                            {
                                // Iterates a copy, so a row inserted or removed during the loop
                                // does not break enumeration.
                                foreach (var row in _sceneryListSource.ToList())
                                {
                                    // Applies to every row, including the add-new row.
                                    row.IsDisabled = !isAvailable;
                                }
                            }
                        },
                        ex => ex.TraceException()
                    );
        }

        private static IObservable<bool> IsSceneryAvailable()
        {
            // Observable.Create attaches the CollectionChanged handlers for each subscriber, and
            // FromEventPattern detaches them when that subscription is disposed.
            return Observable
                .Create<bool>(
                        observer =>
                        {
                            // On every change to the connected gateways, recomputes whether any
                            // Domo gateway is present from the event sender, cast to the client
                            // sequence.
                            var isConnectedObservable =
                                Observable
                                    .FromEventPattern<NotifyCollectionChangedEventArgs>(
                                        e => ConnectionSetupService.Instance.ConnectedGateways.CollectionChanged += new NotifyCollectionChangedEventHandler(e),
                                        e => ConnectionSetupService.Instance.ConnectedGateways.CollectionChanged -= new NotifyCollectionChangedEventHandler(e)
                                    )
                                    .Select(res => IsDomoticGatewayInList((IEnumerable<IpcClient>)res.Sender));

                            // On every change to the connecting gateways, emits true while that
                            // collection holds any entry.
                            var isInConnectingPhase =
                                Observable
                                    .FromEventPattern<NotifyCollectionChangedEventArgs>(
                                        e => ConnectionSetupService.Instance.ConnectingGateway.CollectionChanged += new NotifyCollectionChangedEventHandler(e),
                                        e => ConnectionSetupService.Instance.ConnectingGateway.CollectionChanged -= new NotifyCollectionChangedEventHandler(e)
                                    )
                                    .Select(res => IsGatewayInConnectingPhase(((IEnumerable<IpcClient>)res.Sender).Select(g => g.Duid)));

                            // Seed values read at subscription time, so CombineLatest has both
                            // inputs and emits immediately.
                            var connectedDefault = IsDomoticGatewayInList(ConnectionSetupService.Instance.ConnectedGateways);
                            var connectingDefault = IsGatewayInConnectingPhase(ConnectionSetupService.Instance.ConnectingGateway.Select(g => g.Duid));

                            return isConnectedObservable
                                .StartWith(connectedDefault)
                                .CombineLatest(
                                    isInConnectingPhase.StartWith(connectingDefault),
                                    (isConnected, isInConnectingPhase) =>
                                    {
                                        // Reread on each emission because it is not an event
                                        // source; a change to it alone does not trigger a new
                                        // value.
                                        var isSfForSceneryInList = IsSfForSceneryInList();
                                        return isSfForSceneryInList && isConnected && !isInConnectingPhase;
                                    }
                                )
                                .Subscribe(observer);
                        }
                );
        }

        /// <summary>
        /// Synchronous form of the same three conditions, used when rows are created.
        /// </summary>
        private static bool IsSceneryEnable()
        {
            var isSfForSceneryInList = IsSfForSceneryInList();
            var isConnected = IsDomoticGatewayInList(ConnectionSetupService.Instance.ConnectedGateways);
            var isInConnectingPhase = IsGatewayInConnectingPhase(ConnectionSetupService.Instance.ConnectingGateway.Select(g => g.Duid));

            return isSfForSceneryInList && isConnected && !isInConnectingPhase;
        }

        /// <summary>
        /// True while any gateway (given by its Duid) is still connecting.
        /// </summary>
        private static bool IsGatewayInConnectingPhase(IEnumerable<string> duids)
        {
            // Only the presence of entries matters: any element gives true and an empty sequence
            // gives false.
            return duids.Any();
        }

        private static bool IsDomoticGatewayInList(IEnumerable<IpcClient> gateways)
        {
            // Works on a ToList copy of the sequence, then looks for any gateway whose model
            // parses as the Domo type.
            return gateways.ToList().Any(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.Domo);
        }

        //metodo siconcron
        private static bool IsSfForSceneryInList()
        {
            // Opens and disposes its own realm because the method is static and cannot use the
            // instance realm.
            var realmInstance = ByMeRealmProvider.GetRealm();

            bool isSfForSceneryInList = false;

            // Stops at the first allowed category that has any item; an empty category list leaves
            // the result false.
            foreach (var category in ScenerySFCategories.SceneryCategoriesAllowed)
            {
                isSfForSceneryInList = ScenerySFCategories.AnyBySceneryCategory(realmInstance, category);
                if (isSfForSceneryInList)
                    break;
                else
                    continue;
            }

            realmInstance.TryDispose();

            return isSfForSceneryInList;
        }

        private void List_IconTapped(object sender, ByMeRowIconTapped e)
        {
            // Scenery rows raise SceneryRowIconTapped, and any other tap event falls to default,
            // which opens an empty wizard.
            switch (e)
            {
                case SceneryRowIconTapped ev:
                    // Short-lived realm, disposed after the branch whether or not the scenery was
                    // found.
                    var realm = ByMeRealmProvider.GetRealm();
                    // Matched by Idsf; when no scenery matches, nothing happens apart from
                    // disposing the realm.
                    var scenery = Queries.GetSceneries(realm, true).FirstOrDefault(sc => sc.Idsf == ev.IdSf);
                    if (scenery != null)
                    {
                        // An exception while preparing the delete or the edit is traced, and the
                        // realm is still disposed afterwards.
                        try
                        {
                            switch (e.Id)
                            {
                                case RowButton.RightButton:
                                    // Stored because the popup's accept command and the response
                                    // handler run later, after this method returns.
                                    _sceneryToDelete = scenery.Idsf;
                                    DeleteSceneryPopup(scenery.UuidGateway, scenery.TryGetLocalizedName());
                                    break;
                                case RowButton.SecondRightButton:
                                    var listOfSelectedDevice = scenery.Sflist.ToList();
                                    // True when a favourite exists whose UniqueId is this
                                    // scenery's Idsf as a string and whose category is Scenario.
                                    var addedForHome = Queries.GetFavouritesFor(realm, null)
                                        .FirstOrDefault(f => f.UniqueId == scenery.Idsf.ToString() && f.ItemsCategoryInt == (int)ItemsCategory.Scenario) != null;
                                    // Each of the scenery's activators goes into every one of the
                                    // four lists whose set contains its Idsf, so one activator can
                                    // appear in more than one list.
                                    var physicActivators = Queries.GetSceneActivators(realm).ToList();
                                    var saiActivators = Queries.GetSaiSceneActivators(realm).ToList();
                                    var logicProgramActivators = Queries.GetLogicProgramsForSceneries(realm).ToList();
                                    var videoentryphoneActivators = Queries.GetVideoentryphoneActivators(realm).ToList();
                                    var list = scenery.Activatorlist.ToList();
                                    // SelectedSFsId keeps the text before the first '-', so "12-3"
                                    // becomes "12"; null entries stay null and an empty list is
                                    // passed as is.
                                    var model = new ScenarioViewModel
                                    {
                                        IsAddedForHome = addedForHome,
                                        GatewayUuid = scenery.UuidGateway,
                                        SceneId = scenery.Idsf.ToString(),
                                        ScenarioName = scenery.TryGetLocalizedName(),
                                        SelectedSFsId =
                                            listOfSelectedDevice.Count > 0
                                                ? listOfSelectedDevice.Select(s => s?.Split('-')[0]).ToList()
                                                : listOfSelectedDevice,
                                        SelectedAmbient = scenery.IdAmbient ?? default,
                                        SelectedActivators =
                                            list.Where(a => physicActivators.Any(p => p.Idsf == a.Idsf))
                                                .Select(a => new Comm.IPConnector.RequestArgs.ActivatorArgs
                                                {
                                                    Idsf = a.Idsf,
                                                    Sfetype = a.Sfetype,
                                                    Value = "Execute"
                                                })
                                                .ToList(),
                                        SelectedSaiActivators =
                                            list.Where(a => saiActivators.Any(s => s.Idsf == a.Idsf))
                                                .Select(a => new Comm.IPConnector.RequestArgs.ActivatorArgs
                                                {
                                                    Idsf = a.Idsf,
                                                    Sfetype = a.Sfetype,
                                                    Value = "Execute"
                                                })
                                                .ToList(),
                                        SelectedLogicProgramActivators =
                                            list.Where(a => logicProgramActivators.Any(s => s.Idsf == a.Idsf))
                                                .Select(a => new Comm.IPConnector.RequestArgs.ActivatorArgs
                                                {
                                                    Idsf = a.Idsf,
                                                    Sfetype = a.Sfetype,
                                                    Value = "Execute"
                                                })
                                                .ToList(),
                                        SelectedVideoentryphoneActivators =
                                            list.Where(a => videoentryphoneActivators.Any(s => s.Idsf == a.Idsf))
                                                .Select(a => new Comm.IPConnector.RequestArgs.ActivatorArgs
                                                {
                                                    Idsf = a.Idsf,
                                                    Sfetype = a.Sfetype,
                                                    Value = "Execute"
                                                })
                                                .ToList()
                                    };  
                                    // Scenario navigation streams are invalidated before the
                                    // wizard opens.
                                    NavigationStreamFactory.Scenarios.InvalidateAll();
                                    Lazy<SceneryWizard> sceneryWizard = new Lazy<SceneryWizard>(() => new SceneryWizard(model, true));
                                    Navigation.TryPushAsync(sceneryWizard.Value);
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.TraceException();
                        }
                    }
                    realm.TryDispose();
                    break;
                default:
                    // Reached for any tap that is not a SceneryRowIconTapped, such as the add-new
                    // row.
                    var addSceneryPage = new SceneryWizard();
                    Navigation.TryPushAsync(addSceneryPage);
                    break;
            }
        }

        private void NotifySceneAdded(IRealmCollection<SceneryData> sender, ChangeSet changes, Exception error)
        {
            // The whole update runs under the same lock as the availability callback.
            lock (Padlock)
            {
                // On a notification error the message is logged and no row is touched.
                if (error != null)
                {
                    LogBroker.Instance.TraceError(error.Message, true);
                    return;
                }

                // Null changes come with the initial callback; the rows were already built by
                // CreateSceneryList.
                if (changes == null)
                {
                    return;
                }

                // Separate realm for the ambient lookups, disposed at the end of the update.
                var realmInstance = ByMeRealmProvider.GetRealm();

                var isDisabled = !IsSceneryEnable();

                // Deletions are applied before insertions because inserted indices refer to the
                // collection after deletion.
                if (changes.DeletedIndices.Length > 0)
                {
                    //ATTENZIONE reverse
                    foreach (var index in changes.DeletedIndices.Reverse())
                    {
                        // A failed removal is traced and the loop goes on to the remaining
                        // indices.
                        try
                        {
                            // Indices arrive in descending order, so removing a later row does not
                            // shift the earlier ones. For example, deleted [1,3] removes row 4,
                            // then row 2; the +1 skips the add-new row.
                            var item = _sceneryListSource[index + 1];
                            _sceneryListSource.Remove(item);
                        }
                        catch (Exception ex)
                        {
                            ex.TraceException(false);
                        }
                    }
                }

                // Inserted indices ascend, so inserting at index + 1 in order places each row
                // where the query has it.
                foreach (var index in changes.InsertedIndices)
                {
                    var scenery = sender[index];
                    var ambient = Queries.GetAmbients(realmInstance).FirstOrDefault(a => a.IdAmbient == scenery.IdAmbient);
                    var ambientName = ambient?.TryGetLocalizedName() ?? string.Empty;
                    var numberOfSelectedDevices = scenery.Sflist?.Count;

                    // The first inserted scenery's name is yellow and the others are white. For
                    // example, InsertedIndices [2,5] puts scenery 2 in yellow at row 3 and scenery
                    // 5 in white at row 6.
                    _sceneryListSource.Insert(index + 1, new SceneryRowModel
                    {
                        MainTextFormattedString = new List<(string, Color)>
                        {
                            (scenery.TryGetLocalizedName(), index.Equals(changes.InsertedIndices[0]) ? UIHelper.Yellow : Color.White)
                        },
                        Description = new List<(string, Color)>
                        {
                            ($"{ambientName}, {numberOfSelectedDevices} {AppResources.Elements}", GreyColor)
                        },
                        IsLocked = scenery.IsLocked,
                        IsDisabled = isDisabled,
                        IdSf = scenery.Idsf,
                        IsButtonAssociated = CheckButtonAssociated(scenery)
                    });
                }

                // Modified rows are found by Idsf rather than by position.
                if (changes.ModifiedIndices.Length > 0)
                {
                    ModifyScenaries(sender, changes.ModifiedIndices, realmInstance, isDisabled);
                }

                // Recomputed after deletions and insertions, because either can change whether any
                // row has a button associated.
                UpdateRow();

                realmInstance.TryDispose();
            }
        }

        /// <summary>
        /// For each modified query index, scans the rows from 1 for a matching Idsf and rewrites
        /// that row's text, lock state, enable state and button flag. An error for one index is
        /// logged and the next index is still processed.
        /// </summary>
        private void ModifyScenaries(IRealmCollection<SceneryData> sender, int[] modifiedIndices,
            Realm realmInstance, bool isDisabled)
        {
            // ATTENZIONE: sender e' la lista DEGLI SCENARI, MA _SCENERYLIST e' la lista delle RIGHE!
            foreach (var rowIndex in modifiedIndices)
            {
                // QUESTO PER TROVARE DATI MODIFICATI
                // ATTENZIONE
                // QUESTO E' IL METODO CORRETTO PER GESTIRE SCENARI INVIATI DAL SERVER
                // CON UN ORDINAMENTO DIVERSO RISPETTO ALLA LISTA CARICATA
                try
                {
                    // An index outside the sender collection throws here and ends up in the catch
                    // below.
                    var item = sender[rowIndex];
                    // Starts at 1 to skip the add-new row at index 0.
                    for (var i = 1; i < _sceneryListSource.Count; i++)
                    {
                        var currentRow = _sceneryListSource[i] as SceneryRowModel;
                        if (currentRow.IdSf == item.Idsf)
                        {
                            var ambient = Queries.GetAmbients(realmInstance).FirstOrDefault(a => a.IdAmbient == item.IdAmbient);
                            var ambientName = ambient?.TryGetLocalizedName() ?? string.Empty;
                            var numberOfSelectedDevices = item.Sflist?.Count;
                            currentRow.MainText = new List<(string, Color)>{
                                (item.TryGetLocalizedName(), Color.White)
                            };
                            currentRow.Description = new List<(string, Color)>{
                                ($"{ambientName}, {numberOfSelectedDevices} {AppResources.Elements}", GreyColor)
                            };
                            currentRow.IsLocked = item.IsLocked;
                            currentRow.IsDisabled = isDisabled;
                            currentRow.IdSf = item.Idsf;
                            currentRow.IsButtonAssociated = CheckButtonAssociated(item);
                            // Stops at the first matching row.
                            break;
                        }
                    }
                    // Recomputed after each modified index, since any row can change the shared
                    // flag.
                    UpdateRow();
                }
                catch (Exception)
                {
                    // [CROPCEN-1798] SceneryList aggiorna con PUSH gli scenari ricevuti da gateway
                    LogBroker.Instance.TraceError($"Query result order is inconsistent with respect to scenery list order: index = {rowIndex}", true);
                }
            }
        }

        /// <summary>
        /// The target is the scenery's gateway UUID, matched against the Duid of the connected
        /// gateways.
        /// </summary>
        private void DeleteSceneryPopup(string target, string sceneryName)
        {
            // The cancel command just pops the popup.
            var command = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(() => Navigation.PopAsync());
            });
            
            // The message is built as three spans, with the scenery name in yellow between two
            // localized white pieces.
            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span() { Text = AppResources.DeleteScenerySubtitle1, TextColor = Color.White });
            formattedString.Spans.Add(new Span() { Text = sceneryName, TextColor = UIHelper.Yellow });
            formattedString.Spans.Add(new Span() { Text = AppResources.DeleteScenerySubtitle2, TextColor = Color.White });

            var popUp = new ConfirmationPopUp(command, null, false)
            {
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                PopUpTitle = AppResources.DeleteSceneryTitle,
                PopUpText = formattedString,
                AcceptButtonVisible = true
            };

            // Assigned after construction because the command captures popUp so it can remove it.
            popUp.AcceptCommand = new Command(() =>
            {
                var client =
                    ConnectionSetupService.Instance.ConnectedGateways
                        .FirstOrDefault(g => g.Duid == target);

                if (client != null)
                {
                    // Removing the handler before adding it keeps a single subscription even if
                    // accept is pressed repeatedly.
                    IPConnectorBroker.Instance.OnDeleteScene -= OnDeleteScene;
                    IPConnectorBroker.Instance.OnDeleteScene += OnDeleteScene;

                    // The result arrives later through OnDeleteScene.
                    client.DeleteScene(_sceneryToDelete);
                    MainThread.BeginInvokeOnMainThread(() => Navigation.RemovePage(popUp));
                }
                else
                {
                    LogBroker.Instance.TraceError($"Gateway {target} not in ConnectedList", true);
                    // With no connected gateway for the target, the failure is logged and the
                    // popup is popped.
                    MainThread.BeginInvokeOnMainThread(() => Navigation.PopAsync());
                }
            });

            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Pushed on the main thread; a navigation exception is traced instead of
                    // thrown.
                    Navigation.TryPushAsync(popUp);
                }
                catch (Exception ex)
                {
                    ex.TraceException();
                }
            });
        }

        private void OnDeleteScene(object sender, EventArgs e)
        {
            // A response of any other type gives null and takes the failure branch without
            // logging.
            var res = ((OnResponseArgs)e).Response as DeleteSceneResponse;

            var realm = ByMeRealmProvider.GetRealm();

            // Looked up before DataManager deletes the scenery, so its name is still available for
            // the result popup.
            var scenery = Queries.GetSceneries(realm, true).FirstOrDefault(sc => sc.Idsf == _sceneryToDelete).ToUnmanaged() as SceneryData;
            realm.TryDispose();

            // Error 0 means success; only then are the favourite and the scenery deleted locally.
            if (res?.Error == 0)
            {
                DataManager.DeleteFavourite(null, _sceneryToDelete.ToString(), ItemsCategory.Scenario);
                DataManager.Instance.DeleteScenery(_sceneryToDelete);
                DeleteResult(scenery.TryGetLocalizedName(), true);
            }
            else
            {
                if (res != null)
                {
                    LogBroker.Instance.TraceError("Delete Scene error " + res.Error, true);
                }

                DeleteResult(scenery.TryGetLocalizedName(), false);
            }

            // Unsubscribes, so the handler runs once per delete request.
            IPConnectorBroker.Instance.OnDeleteScene -= OnDeleteScene;
        }

        /// <summary>
        /// The success message has three coloured parts; on failure the third part is empty and the
        /// first is the error title.
        /// </summary>
        private void DeleteResult(string sceneryName, bool isSuccess)
        {
            // Declared before the command so the lambda can dispose the popup that is assigned
            // below.
            ConfirmationPopUp popUp = null;

            var popUpMessage = new List<(string, Color)>
            {
                (isSuccess ? AppResources.DeleteScenerySuccessTitle1 : AppResources.DeleteSceneryErrorTitle, Color.White),
                (sceneryName, UIHelper.Yellow),
                (isSuccess ? AppResources.DeleteScenerySuccessTitle2 : "", Color.White)
            };

            // Pops back to the root page on the main thread and disposes the popup.
            var popUpCommand = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () => await NavigationManager.PopToRootAsync().ConfigureAwait(true));
                popUp.TryDispose();
            });

            popUp = new ConfirmationPopUp(popUpCommand, null, false)
            {
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                IsAutoClosingEnabled = true,
                PopUpColoredTitle = popUpMessage
            };

            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A navigation exception is traced rather than thrown.
                    Navigation.PushAsync(popUp);
                }
                catch (Exception ex)
                {
                    ex.TraceException();
                }
            });
        }

        /// <summary>
        /// Detaches the tap handler and disposes both subscriptions before the realm that owns
        /// `_sceneries`.
        /// </summary>
        public override void Dispose()
        {
            Common.Utils.FastCellCache?.FlushAllCaches();
            _sceneryList.IconTapped -= List_IconTapped;
            _disposable.TryDispose();
            _updateDisposable.TryDispose();
            _realmInstance.TryDispose();
        }
    }
}
