/*
 * Keeps the app's logical navigation history as a stack of NavigationToken objects, and also edits
 * the Xamarin.Forms page stack of Application.Current.MainPage. The singleton's
 * ObservableRangeCollection publishes its last token through HeadBehavior on every change, so
 * subscribers see the current head, or null when the stack is empty. Public moves such as Push,
 * Pop, GoTo and GoHome first pass through ConfirmStepExit, which lets the head token's
 * ExitConfirmation approve or block leaving. They then call private Do* methods that edit the
 * token stack. Static helpers remove, dispose and pop Forms pages by type, and PopulateNavigation
 * seeds the Realm database with fixed menu, aggregator, command, setting and ringtone records
 * whenever the manager is created or reset.
 */
using Comm.Common;
using Comm.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.ExtensionsAndUtils.ByMeLib.ExtensionsAndUtils;
using Swordfish.NET.General;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ByMeLib.NavigationManager
{
    /// <summary>
    /// Singleton reached through Instance; the constructor is private, so all callers share one
    /// token stack and one HeadBehavior subject.
    /// </summary>
    public sealed class NavigationManager
    {
        public static bool IsLauncher { get; set; }

        /// <summary>
        /// Builds a fresh one-token stack for the home screen; each call creates new objects, so
        /// replacing the stack with it discards every deeper level. The token carries Realm query
        /// expressions rather than results: one query for the left list, and two fixed queries plus
        /// the favourites queries for the right list.
        /// </summary>
        public static IEnumerable<NavigationToken> GetHomeStack()
        {
            // The IoT check sits inside the expression, so which left-side query runs is decided
            // when the expression is evaluated, not when the token is built.
            var plantsLeftStacks = new List<System.Linq.Expressions.Expression<Func<Realms.Realm, System.Linq.IQueryable<Realms.RealmObject>>>>
            {
                (r) => ByMeLibUtils.IsPlantIoT()
                    ? Database.Queries.GetIotHomeLeftItems(r)
                    : Database.Queries.GetHomeLeftItems(r),
            };

            var plantsRightStacks = new List<System.Linq.Expressions.Expression<Func<Realms.Realm, System.Linq.IQueryable<Realms.RealmObject>>>>  
            { 
                (r) => Database.Queries.GetHomeRightItems(r),
                (r) => Database.Queries.GetWebViewModel(r)
            };

            // Favourites queries are appended after the two fixed right-side queries, so those two
            // stay first.
            plantsRightStacks.AddRange(ByMeLib.Database.Queries.GetFavouritesItemsQueries(null));

            // HomeLogin is the category that DoGoTo treats as a no-op and that GetMainCategory
            // returns when no main menu token is on the stack.
            var homeNavigation = new NavigationToken(
                selectedItem: new HomeItem(Constants.ItemsCategory.HomeLogin, "Sample Home", null),
                title: "Sample Home",
                plantsLeftStacks,
                plantsRightStacks,
                exitConfirmation: null
            );

            return new List<NavigationToken>
            {
                homeNavigation
            };
        }

        #region Events
        /// <summary>
        /// Raised at the start of GoHome, before any exit confirmation, so handlers run even if the
        /// user then declines to leave.
        /// </summary>
        public event System.EventHandler GoHomeCalled;
        /// <summary>
        /// Raised with a null sender by ForceBackToHome after it has sent the app back toward home.
        /// </summary>
        public static event System.EventHandler<System.EventArgs> ReconnectedAfterExpire;
        /// <summary>
        /// Raised with a null sender by GoToPlantsPage; what happens next is left to subscribers.
        /// </summary>
        public static event System.EventHandler<System.EventArgs> UserMustChoosePlant;
        #endregion

        /// <summary>
        /// Exposed as ICollection, so outside code can add or remove tokens directly, and those
        /// edits still reach HeadBehavior through CollectionChanged.
        /// </summary>
        public ICollection<NavigationToken> Stack => _stack;

        /// <summary>
        /// Ordered from bottom (the home token) to head (the last element).
        /// </summary>
        private readonly ObservableRangeCollection<NavigationToken> _stack;
        /// <summary>
        /// Starts with null and then emits the last token after every change of _stack; as a
        /// BehaviorSubject it replays the latest head to new subscribers.
        /// </summary>
        public readonly BehaviorSubject<NavigationToken> HeadBehavior;
        /// <summary>
        /// Set by DoPush to the pushed token and by DoPop to the token that was on top before
        /// popping.
        /// </summary>
        public NavigationToken PreviousToken { get; private set; }

        private static NavigationManager _instance;
        /// <summary>
        /// Created lazily on first access, and that first access also runs PopulateNavigation and
        /// its database writes.
        /// </summary>
        public static NavigationManager Instance => _instance ?? (_instance = new NavigationManager());

        /// <summary>
        /// Reseeds the database records and replaces the whole token stack with a new home stack,
        /// without going through ConfirmStepExit or raising GoHomeCalled.
        /// </summary>
        public void Reset()
        {
            PopulateNavigation();
            _stack.ReplaceRange(GetHomeStack());
        }

        /// <summary>
        /// PopulateNavigation runs before the stack exists. The stack stays empty until Reset or
        /// GoHome fills it, and until then HeadBehavior holds its initial null.
        /// </summary>
        private NavigationManager()
        {
            PopulateNavigation();
            HeadBehavior = new BehaviorSubject<NavigationToken>(null);
            _stack = new ObservableRangeCollection<NavigationToken>();
            _stack.CollectionChanged += StackCollectionChanged;
        }

        /// <summary>
        /// Takes the collection from the sender rather than from _stack; an emptied stack yields
        /// null from LastOrDefault, and subscribers receive that null as the head.
        /// </summary>
        private void StackCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is IEnumerable<NavigationToken> collection)
            {
                var head = collection.LastOrDefault();
                HeadBehavior.OnNext(head);
            }
        }

        /// <summary>
        /// Queues the work on the main thread and returns at once. Only the first page whose exact
        /// runtime type equals c is removed; subclasses do not match.
        /// </summary>
        public static void RemovePage(Type c)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var page = Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p => p.GetType() == c);
                if (page != null)
                {
                    Application.Current.MainPage.Navigation.RemovePage(page);
                }
            });
        }

        /// <summary>
        /// Unwinds the Forms page stack to the page of type t in two phases. First, pages strictly
        /// between the target and the current top are disposed if they are IDisposable and then
        /// removed. Next, action runs while the current page is still shown. Last, the top page is
        /// disposed and removed unless it is itself of type t.
        /// </summary>
        public static void BackToPage(Type t, Action action = null)
        {
            var stack = Application.Current.MainPage.Navigation?.NavigationStack;

            // tIndex is null when there is no navigation stack, and the method then only logs and
            // returns.
            var tIndex = stack?.IndexOf(p => p.GetType() == t);

            if (tIndex == null)
            {
                LogBroker.Instance.TraceDebug($"Page {t} is not in the NavigationStack");
                return;
            }

            // Walks downward from the page just under the top, so removing a page never shifts the
            // indices still to visit. Example: stack [A, T, B, C, D] with target T at index 1 runs
            // i = 3 and then i = 2, removing C and B and leaving [A, T, D].
            for (int i = stack.Count - 2; i > tIndex; i--)
            {
                var page = stack[i];
                if (page is IDisposable disposable)
                    disposable.TryDispose();
                else
                    LogBroker.Instance.TraceInfo($"NAVIGATIONMANAGER: Dispose not implemented");
                Application.Current.MainPage.Navigation?.RemovePage(page);
            }

            // The action runs before the top page goes, so it can still work with that page; in
            // the example above it sees [A, T, D].
            action?.Invoke();

            // The stack is read again after the removals; in the example D is then removed and [A,
            // T] remains.
            var lastPage = Application.Current.MainPage.Navigation?.NavigationStack.LastOrDefault();
            if (lastPage != null && lastPage.GetType() != t)
            {
                if (lastPage is IDisposable disposable)
                    disposable.TryDispose();
                else
                    LogBroker.Instance.TraceInfo($"NAVIGATIONMANAGER: Dispose not implemented");
                
                Application.Current.MainPage.Navigation?.RemovePage(lastPage);
            }
        }

        /// <summary>
        /// Pops the Forms stack back to the topmost page of type t, or to the root when no such
        /// page exists, because a missing target falls back to index 0. The lookup runs on a worker
        /// thread and the removals are queued on the main thread, so the returned task can complete
        /// before the pages are actually gone.
        /// </summary>
        public static async Task PopTo(Type t, bool popCaller = true)
        {
            await Task.Run(() =>
            {
                var stack = Application.Current.MainPage.Navigation.NavigationStack;
                var target = stack.LastOrDefault(x => x.GetType() == t);
                int targetId = target != null ? stack.ToList().IndexOf(target) : 0;

                if (targetId >= 0)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // i starts as the number of pages above the target, and the loop body runs
                        // one time fewer because the top page is handled separately below.
                        // Example: [R, T, A, B, C] with T at index 1 gives i = 3; the loop removes
                        // B and then A, always taking the page just under the top, and leaves [R,
                        // T, C].
                        int i = stack.Count - 1 - targetId;
                        while (i-- > 1)
                        {
                            var page = stack[stack.Count - 2];
                            if (page is IDisposable disposable)
                                disposable.TryDispose();
                            Application.Current.MainPage.Navigation.RemovePage(page);
                            // The stack is read again after each removal so that Count - 2 always
                            // points at the page directly under the current top.
                            stack = Application.Current.MainPage.Navigation.NavigationStack;
                        }

                        // With popCaller, the calling top page is also removed when it is not of
                        // type t, which gives [R, T] in the example; without it the caller stays
                        // above the target.
                        if (popCaller)
                        {
                            var lastPage = stack.Last();
                            if (lastPage.GetType() != t)
                            {
                                if (lastPage is IDisposable disposable)
                                    disposable.TryDispose();
                                Application.Current.MainPage.Navigation.RemovePage(lastPage);
                            }
                        }
                    });
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Pops to the type of the bottom page. Because PopTo looks for the last page of that type,
        /// it stops higher up if the root's type appears again in the stack. CallerMemberName fills
        /// caller with the calling method's name for the debug log.
        /// </summary>
        public static async Task PopToRootAsync([CallerMemberName] string caller = "")
        {
            LogBroker.Instance.TraceDebug("PopToRoot called by " + caller);
            
            var stack = Application.Current.MainPage.Navigation?.NavigationStack;
            // Returns quietly when MainPage has no navigation object.
            if (stack == null) return;
            await PopTo(stack[0].GetType(), true).ConfigureAwait(false);
        }

        /// <summary>
        /// Disposes every page currently on the Forms stack without removing any of them; it
        /// iterates over a copy, not the live stack.
        /// </summary>
        public static void DisposeStack()
        {
            var stack = Application.Current.MainPage?.Navigation?.NavigationStack?.ToList();
            if (stack != null)
            {
                foreach (var page in stack)
                {
                    // The direct cast throws InvalidCastException for a page that does not
                    // implement IDisposable. That exception, like any other from the call, is
                    // caught and only logged, so one page cannot stop the rest from being
                    // disposed.
                    try
                    {
                        ((IDisposable)page).TryDispose();
                    }
                    catch (Exception)
                    {
                        LogBroker.Instance.TraceInfo($"Dispose not implemented by {page?.GetType().FullName}");
                    }
                }
            }
        }

        /// <summary>
        /// Pushes a token behind the exit check. ConfirmStepExit passes true only after a confirmed
        /// exit, and DoPush then replaces the head instead of stacking on top of it. pageToOpen is
        /// pushed as a Forms page after the token change, and execPopToRoot is passed through to
        /// ConfirmStepExit.
        /// </summary>
        public void Push(NavigationToken newState, Page pageToOpen = null, bool execPopToRoot = false)
        {
            ConfirmStepExit(removeLastToken => { DoPush(newState, removeLastToken); }, execPopToRoot, pageToOpen);
        }

        /// <summary>
        /// Opens a page without adding a token. The head token is dropped only when the head's exit
        /// is confirmed; otherwise the token stack stays as it is.
        /// </summary>
        public void Push(Page pageToOpen)
        {
            ConfirmStepExit(execute =>
            {
                if (execute)
                {
                    _stack.Remove(_stack.LastOrDefault());
                }
            }, false, pageToOpen);
        }

        /// <summary>
        /// Decides whether newToken should replace oldToken at the top instead of being stacked on
        /// it. The checks run in order and the first match wins. A missing category or an old
        /// Home-type category gives false, and a move from a main menu to Home gives false. Two
        /// categories from the same group (main menu, aggregator, setting, sub-setting, Hue lamp)
        /// give true.
        /// </summary>
        public static bool TokensAreOnSameLevel(NavigationToken oldToken, NavigationToken newToken)
        {
            var oldCategory = oldToken?.SelectedItem?.Category;
            var newCategory = newToken?.SelectedItem?.Category;

            // An old Home-type token is never replaced, so anything opened from home is stacked
            // above it.
            if (oldCategory == null || newCategory == null || oldCategory.Value.IsHome())
            {
                return false;
            }
            
            if (oldCategory.Value.IsOneOfMainCategories() && newCategory.Value.IsHome())
            {
                return false;
            }

            if (oldCategory.Value.IsOneOfMainCategories() && newCategory.Value.IsOneOfMainCategories())
            {
                return true;
            }

            if (oldCategory.Value.IsSfAggregator() && newCategory.Value.IsSfAggregator())
            {
                return true;
            }

            if (oldCategory.Value.IsSetting() && newCategory.Value.IsSetting())
            {
                return true;
            }

            if (oldCategory.Value.IsSubSetting() && newCategory.Value.IsSubSetting())
            {
                return true;
            }
            
            // Two rooms count as siblings only when they share IdParent; a nested room with a
            // different parent is stacked, so the parent room stays on the stack for DoPop to
            // find.
            if (oldToken?.SelectedItem != null && newToken?.SelectedItem != null && oldCategory.Value == Constants.ItemsCategory.Ambiente && newCategory.Value == Constants.ItemsCategory.Ambiente)
            {
                var oldIdParent = (oldToken?.SelectedItem as AmbientDataModel)?.IdParent;
                var newIdParent = (newToken?.SelectedItem as AmbientDataModel)?.IdParent;
                return oldIdParent == newIdParent;
            }  
            
            if (oldCategory.Value == Constants.ItemsCategory.LampadeHue && newCategory.Value == Constants.ItemsCategory.LampadeHue)
            {
                return true;
            }
            
            if (oldCategory.Value == Constants.ItemsCategory.BridgeHue && newCategory.Value == Constants.ItemsCategory.BridgeHue)
            {
                // If either item is not a SettingItemModel, its SettingCategory reads as null; two
                // nulls compare equal, so that case also counts as the same level.
                var oldSettingCategory = (oldToken.SelectedItem as SettingItemModel)?.SettingCategory;
                var newSettingCategory = (newToken.SelectedItem as SettingItemModel)?.SettingCategory;
                if (oldSettingCategory == newSettingCategory)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the head when the caller confirmed an exit on a non-empty stack, or when the
        /// new token is on the same level as the head; otherwise it appends the token. The token
        /// then becomes PreviousToken, and an Action stored in its Params runs synchronously after
        /// the stack has changed and HeadBehavior has emitted.
        /// </summary>
        private void DoPush(NavigationToken newState, bool removeLastToken = false)
        {
            if (_stack == null)
            {
                return;
            }

            // && binds tighter than ||, so the same-level test applies even when removeLastToken
            // is false.
            if (removeLastToken && _stack.Any()
                || TokensAreOnSameLevel(_stack.LastOrDefault(), newState))
            {
                UpdateCurrentState(newState);
            }
            else
            {
                _stack.Add(newState);
            }

            PreviousToken = newState;
            if (newState.Params is Action andThat)
                andThat();
        }

        /// <summary>
        /// Writes the fixed navigation records to Realm in one transaction. Each object is added
        /// with update set to true, so the Realm library updates existing records by primary key
        /// instead of rejecting duplicates, and the method can run again on every Reset.
        /// </summary>
        private void PopulateNavigation()
        {
            var menuList = new List<HomeItem> { new HomeItem(Constants.ItemsCategory.Gestisci), new HomeItem(Constants.ItemsCategory.Esplora), new HomeItem(Constants.ItemsCategory.Personalizza) };
            var aggregators = new List<AggregatorModel>
            {
                new AggregatorModel  (Constants.ItemsCategory.AggregatorVideoEntryphone, 1),
                new AggregatorModel  (Constants.ItemsCategory.CamerasAggregator, 2),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreAllarme, 3),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoriAccess, 4),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreTapparelle, 5),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreLuci, 6),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoriMultimedia, 7),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreClima, 8),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreSensori, 9),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreEnergia, 10),
                new AggregatorModel  (Constants.ItemsCategory.AggregatoreIrrigazione, 11),
                new AggregatorModel(Constants.ItemsCategory.AggregatoreProgrammiLogici, 12),
                new AggregatorModel(Constants.ItemsCategory.AggregatorActuatorsVarious, 13),
                new AggregatorModel(Constants.ItemsCategory.AggregatoreElettricità, 14),
                new AggregatorModel(Constants.ItemsCategory.AggregatoreGas, 15),
                new AggregatorModel(Constants.ItemsCategory.AggregatoreAcqua, 16),
                new AggregatorModel(Constants.ItemsCategory.AggregatoreCondominio, 17)
            };
            var commands = new List<CommandItemModel>
            {
                new CommandItemModel (Constants.ItemsCategory.LightsAllOff, 1),
                new CommandItemModel (Constants.ItemsCategory.OpenAllShutters, 1),
                new CommandItemModel (Constants.ItemsCategory.CloseAllShutters, 2),
                new CommandItemModel (Constants.ItemsCategory.Sequence, 1),
                new CommandItemModel (Constants.ItemsCategory.MessagesAndMissedCalls, 1),
                new CommandItemModel (Constants.ItemsCategory.SilentModeCategory, 2),
                new CommandItemModel (Constants.ItemsCategory.AbsentModeCategory, 3),
                new CommandItemModel (Constants.ItemsCategory.EnableGreetingsMessageCategory, 4),
                new CommandItemModel (Constants.ItemsCategory.ClimaAllOn, 1),
                new CommandItemModel (Constants.ItemsCategory.ClimaAllOff, 2),
                new CommandItemModel (Constants.ItemsCategory.StartAll, 1),
                new CommandItemModel (Constants.ItemsCategory.StopAll, 2),
                new CommandItemModel (Constants.ItemsCategory.AddThirdPartyIntegration, 1),
                new CommandItemModel (Constants.ItemsCategory.AnomaliesAlarm, 1),
            };
            var settings = new List<SettingItemModel>
            {
                new SettingItemModel(Constants.ItemsCategory.VideoentryphoneOptions, 1, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.InfoDevice, 1, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.PhilipsHue, 2, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.BridgeHue, 1, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.LampadeHue, 2, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.HomeKit, 3, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.LocalSettings, 2, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.CameraOptions, 2, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.SettingsProgrammiLogici, 2, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.AlarmOptions, 3, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.ClimaOptions, 4, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.NetOptions, 4, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.SensoriOptions, 5, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.EnergyOptions, 6, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.ManageWebView, 6, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.IrrigationOptions, 7, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.AmbientOptions, 8, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.SceneryOptions, 9, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.SettingsProgrammiLogici, 10, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.ThirdPartyIntegration, 11, SettingItemType.Plant),
                new SettingItemModel(Constants.ItemsCategory.GeneralOptions, 12, SettingItemType.Device),
                new SettingItemModel(Constants.ItemsCategory.ManageApps, 13, SettingItemType.Device),
                new SettingItemModel(Constants.ItemsCategory.NotificationOptions, 14, SettingItemType.Device),
                new SettingItemModel(Constants.ItemsCategory.GestioneUtentiEPermessi, 15, SettingItemType.Device),
                new SettingItemModel(Constants.ItemsCategory.Abilitazioni, 16, SettingItemType.Device),
                new SettingItemModel(Constants.ItemsCategory.Display, 3, SettingItemType.Device),
            };

            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                RingtonesSettings callSettings = null, interComSettings = null, fuoriportaSettings = null, centralinoSettings = null;
                // Defaults are built only when the number of stored ringtone settings is not
                // exactly four; in that case all four default objects are written, not only the
                // missing ones.
                if (Queries.GetRingtonesSettings(realm).Count() != 4)
                {
                    callSettings = new RingtonesSettings
                    {
                        SettingKey = (int)DataModel.RingtonesSettings.SoundsSettings.Call,
                        CallRingtonesPath = "Ringtones/AnalogueDream.mp3",
                        TimeoutSec = 0
                    };
                    interComSettings = new RingtonesSettings
                    {
                        SettingKey = (int)DataModel.RingtonesSettings.SoundsSettings.Intercom,
                        CallRingtonesPath = "Ringtones/AnalogueDream.mp3",
                        TimeoutSec = 0
                    };
                    fuoriportaSettings = new RingtonesSettings
                    {
                        SettingKey = (int)DataModel.RingtonesSettings.SoundsSettings.AnalogFrontDoorIntercom,
                        CallRingtonesPath = "Ringtones/AnalogueDream.mp3",
                        TimeoutSec = 0
                    };
                    centralinoSettings = new RingtonesSettings
                    {
                        SettingKey = (int)DataModel.RingtonesSettings.SoundsSettings.AnalogMainStation,
                        CallRingtonesPath = "Ringtones/AnalogueDream.mp3",
                        TimeoutSec = 0
                    };
                }

                // Everything is done inside this single write transaction, including the
                // aggregator count update at the end, so an exception inside it leaves the whole
                // batch uncommitted.
                realm.Write(() =>
                {
                    foreach (var i in menuList)
                    {
                        realm.Add(i, true);
                    }

                    foreach (var aggregator in aggregators)
                    {
                        realm.Add(aggregator, true);
                    }

                    foreach (var command in commands)
                    {
                        realm.Add(command, true);
                    }

                    foreach (var setting in settings)
                    {
                        realm.Add(setting, true);
                    }
                    // Each default ringtone is also passed to the platform user-defaults service
                    // when one is registered; DependencyService.Get returns null otherwise, and
                    // the ?. skips the call.
                    if (callSettings != null)
                    {
                        DependencyService.Get<IUserDefaultsDependencyService>()?.SetCustomRingtone(callSettings);
                        realm.Add(callSettings, true);
                    }
                    if (interComSettings != null)
                    {
                        DependencyService.Get<IUserDefaultsDependencyService>()?.SetCustomRingtone(interComSettings);
                        realm.Add(interComSettings, true);
                    }
                    if (fuoriportaSettings != null)
                    {
                        DependencyService.Get<IUserDefaultsDependencyService>()?.SetCustomRingtone(fuoriportaSettings);
                        realm.Add(fuoriportaSettings, true);
                    }
                    if (centralinoSettings != null)
                    {
                        DependencyService.Get<IUserDefaultsDependencyService>()?.SetCustomRingtone(centralinoSettings);
                        realm.Add(centralinoSettings, true);
                    }


                    // Runs inside the same transaction, after the aggregators above have been
                    // written.
                    DataManager.Instance.UpdateAggregatorsCountInWriteTransaction(realm);
                });
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so construction and Reset carry on even
                // when seeding fails; the Realm instance is disposed in every case.
                Utils.TraceException(ex);
            }
            finally
            {
                realm.TryDispose();
            }

        }

        /// <summary>
        /// The event fires before the exit check. The switch to the home stack happens only if the
        /// head's ExitConfirmation, when present, is confirmed.
        /// </summary>
        public void GoHome(bool execPopToRoot = false, Page pageToOpenAfterActionExecution = null)
        {
            GoHomeCalled?.Invoke(this, EventArgs.Empty);
            ConfirmStepExit(_ => { DoGoHome(); }, execPopToRoot, pageToOpenAfterActionExecution);
        }

        /// <summary>
        /// Immersive mode is reset later on the main thread, while the stack is replaced at once on
        /// the calling thread.
        /// </summary>
        private void DoGoHome()
        {
            MainThread.BeginInvokeOnMainThread(ByMeLibUtils.ResetImmersiveMode);
            _stack.ReplaceRange(GetHomeStack());
        }

        /// <summary>
        /// Sends the app back to home only when three conditions hold: it is not in factory-reset
        /// mode, a page whose type name contains MainView is on the Forms stack, and none of the
        /// pages checked below is present. All of this runs on the main thread.
        /// </summary>
        public void ForceBackToHome()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var stack = Application.Current.MainPage?.Navigation?.NavigationStack;
                // Matching uses substrings of the runtime type name, so any page type whose name
                // contains one of these words counts as a match.
                var isOtaHome = stack?.FirstOrDefault(p => p.GetType().Name.Contains("OtaHome"));
                var isMainView = stack?.FirstOrDefault(p => p.GetType().Name.Contains("MainView"));
                var isEnablingDetailPage = stack?.FirstOrDefault(p => p.GetType().Name.Contains("EnablingDetailPage"));
                var isPlantsManagementPage = stack?.FirstOrDefault(p => p.GetType().Name.Contains("PlantsManagement"));
                var isLogout = stack?.FirstOrDefault(p => p.GetType().Name.Contains("LogoutPage"));
                var isBluetoothWizardPage = stack?.FirstOrDefault(p => p.GetType().Name.Contains("BluetoothWizardPage"));
                if (!Utils.IsInFactoryResetModality 
                    && isOtaHome == null
                    && isEnablingDetailPage  == null
                    && isPlantsManagementPage  == null
                    && isLogout == null
                    && isBluetoothWizardPage == null
                    && isMainView != null )
                {
                    // PopToRootAsync is not awaited, so the token reset and the event below are
                    // queued without waiting for the page removals.
                    if (stack != null && stack.Count > 1)
                    {
                        LogBroker.Instance.TraceDebug("PopToRoot");
                        PopToRootAsync();
                    }

                    // GoHome is queued again on the main thread, so it runs after this callback
                    // ends, and it still goes through the head token's exit confirmation.
                    if (_stack?.Count > 1)
                    {
                        LogBroker.Instance.TraceDebug("GoHome");
                        MainThread.BeginInvokeOnMainThread(() => { GoHome(); });
                    }

                    ReconnectedAfterExpire?.Invoke(null, EventArgs.Empty);
                }
            });
        }

        public void GoToPlantsPage()
        {
            UserMustChoosePlant?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Overwrites the head token in place, which raises CollectionChanged and so emits the new
        /// head; a negative index is clamped to 0.
        /// </summary>
        public void UpdateCurrentState(NavigationToken updatedState)
        {
            var i = _stack.Count - 1;
            _stack[i < 0 ? 0 : i] = updatedState;
        }

        /// <summary>
        /// Goes up one level after the exit check. The single home token is never popped, because
        /// the stack must hold more than one token for DoPop to run.
        /// </summary>
        public void Pop()
        {
            ConfirmStepExit(_ =>
            {
                if (_stack.Count > 1)
                {
                    DoPop();
                }
            });
        }

        /// <summary>
        /// Chooses how far to go back based on the head's category. Rooms return to their parent
        /// room if it is on the stack, and Hue lamps and bridges return to the Philips Hue settings
        /// token. Plates, intercom items and items flagged PopForwardLevel drop just the head. Any
        /// other non-menu item climbs to its main menu through GoToUpperLevel, a main menu item
        /// returns home, and a Home item is left as it is.
        /// </summary>
        private void DoPop()
        {
            if (!_stack.Any())
            {
                return;
            }

            PreviousToken = _stack?.LastOrDefault();
            var currentState =  _stack.LastOrDefault()?.SelectedItem?.Category;

            if (currentState == Constants.ItemsCategory.Ambiente)
            {
                // Looks for the room whose IdAmbient equals the head's IdParent; DoGoTo then cuts
                // the stack back to the first token whose item has that same Uid.
                var parent = _stack.Where(t => t.SelectedItem is AmbientDataModel).Select(t => t.SelectedItem).Cast<AmbientDataModel>().FirstOrDefault(t => t.IdAmbient == ((_stack?.LastOrDefault()?.SelectedItem) as AmbientDataModel)?.IdParent);
                if (parent != null)
                {
                    DoGoTo(parent);
                }  
                else
                {
                    GoToUpperLevel();
                }
            }
            else if (currentState == Constants.ItemsCategory.LampadeHue || currentState == Constants.ItemsCategory.BridgeHue)
            {
                // Takes any SettingItemModel with category PhilipsHue on the stack, provided the
                // head item is itself a SettingItemModel; otherwise parent is null and the pop
                // climbs to the main menu instead.
                var parent = _stack.Where(t => t.SelectedItem is SettingItemModel).Select(t => t.SelectedItem).Cast<SettingItemModel>().FirstOrDefault(t => ((_stack?.LastOrDefault()?.SelectedItem) is SettingItemModel) 
                                                                                                                                                           && t.Category == Constants.ItemsCategory.PhilipsHue);
                if (parent != null)
                {
                    DoGoTo(parent);
                }
                else
                {
                    GoToUpperLevel();
                }
            }
            else if (currentState == Constants.ItemsCategory.Plate || currentState == Constants.ItemsCategory.VideoentryphoneIntercom)
            {
                _stack.Remove(_stack.LastOrDefault());
            }
            else if (_stack?.LastOrDefault()?.SelectedItem?.PopForwardLevel == true)
            {
                _stack.Remove(_stack.LastOrDefault());
            }
            else if (currentState != Constants.ItemsCategory.Gestisci &&
                     currentState != Constants.ItemsCategory.Esplora &&
                     currentState != Constants.ItemsCategory.Personalizza &&
                     currentState != Constants.ItemsCategory.Home)
            {
                GoToUpperLevel();
            }
            // This is a separate if, not part of the chain above, because main menu items skip
            // every branch there and must go straight home.
            if (currentState == Constants.ItemsCategory.Gestisci ||
                currentState == Constants.ItemsCategory.Esplora ||
                currentState == Constants.ItemsCategory.Personalizza)
            {
                DoGoHome();
            }
        }

        /// <summary>
        /// Searches from the head downward for the nearest Gestisci, Esplora or Personalizza token
        /// and cuts the stack just after it. Example: [Home, Gestisci, A, B] becomes [Home,
        /// Gestisci]. If no such token exists, the stack is reset to home.
        /// </summary>
        private void GoToUpperLevel()
        {
            var needHome = true;
            foreach (var navigationToken in _stack.Reverse())
            {
                if (navigationToken.SelectedItem.Category == Constants.ItemsCategory.Gestisci
                    || navigationToken.SelectedItem.Category == Constants.ItemsCategory.Esplora
                    || navigationToken.SelectedItem.Category == Constants.ItemsCategory.Personalizza)
                {
                    // The lookup by Id returns the first token with that Id, and DoGoTo then
                    // matches by Uid, so the cut lands at the earliest matching entry.
                    var isHomeMenu = _stack.FirstOrDefault(s => s.Id == navigationToken.Id);
                    if (isHomeMenu == null)
                    {
                        break;
                    }
                    DoGoTo(isHomeMenu.SelectedItem);
                    needHome = false;
                    break;
                }
            }

            if (needHome)
            {
                DoGoHome();
            }
        }

        /// <summary>
        /// Returns the category of the nearest main menu token, searching from the head downward,
        /// or HomeLogin when the stack holds none, as on the home stack.
        /// </summary>
        public Constants.ItemsCategory GetMainCategory()
        {
            foreach (var navigationToken in _stack.Reverse())
            {
                if (navigationToken.SelectedItem.Category == Constants.ItemsCategory.Gestisci
                    || navigationToken.SelectedItem.Category == Constants.ItemsCategory.Esplora
                    || navigationToken.SelectedItem.Category == Constants.ItemsCategory.Personalizza)
                {
                    return navigationToken.SelectedItem.Category;
                }
            }

            return Constants.ItemsCategory.HomeLogin;
        }

        /// <summary>
        /// True exactly when one token is left, as after GoHome or Reset when only the home token
        /// remains.
        /// </summary>
        public bool IsInHome()
        {
            return _stack.Count == 1;
        }

        public void GoTo(ISystemFunction item)
        {
            ConfirmStepExit(_ => { DoGoTo(item); });
        }

        /// <summary>
        /// HomeLogin does nothing and Home resets to the home stack. Any other item cuts the stack
        /// just after the first token whose item has the same Uid, or resets to home if no token
        /// has it.
        /// </summary>
        private void DoGoTo(ISystemFunction item)
        {
            switch (item.Category)
            {
                case Constants.ItemsCategory.HomeLogin:
                    break;
                case Constants.ItemsCategory.Home:
                    DoGoHome();
                    break;
                default:

                    var indexIfExist = _stack.IndexOf(_stack.FirstOrDefault(i => i.SelectedItem.Uid == item.Uid));

                    if (indexIfExist == -1)
                    {
                        DoGoHome();
                        return;
                    }

                    var currentStack = new List<NavigationToken>(_stack);
                    // Example: with four tokens and the match at index 1, RemoveRange(2, 2) keeps
                    // indices 0 and 1, and ReplaceRange swaps that shorter list into the observed
                    // stack.
                    currentStack.RemoveRange(indexIfExist + 1, _stack.Count - indexIfExist - 1);
                    _stack.ReplaceRange(currentStack);
                    break;
            }

        }

        /// <summary>
        /// Gates every token-changing move. When the head has an ExitConfirmation, that callback
        /// receives a continuation and this method returns at once. The move, the optional pop to
        /// root and the page push then happen only if the callback reports true, and exitAction
        /// receives true. With no head or no confirmation, exitAction runs at once with false, and
        /// the page push is started without being awaited.
        /// </summary>
        private void ConfirmStepExit(Action<bool> exitAction, bool execPopToRoot = false, Page pageToOpenAfterActionExecution = null)
        {
            if (_stack.Any())
            {
                var currentState = _stack.LastOrDefault();
                if (currentState?.ExitConfirmation != null)
                {
                    currentState.ExitConfirmation(async (confirmed) =>
                    {
                        if (confirmed)
                        {
                            exitAction?.Invoke(true);
                            if (execPopToRoot)
                                await PopToRootAsync().ConfigureAwait(true);
                            if (pageToOpenAfterActionExecution != null)
                                await Application.Current.MainPage.Navigation.TryPushAsync(pageToOpenAfterActionExecution).ConfigureAwait(false);
                        }
                    });

                    return;
                }
            }

            exitAction?.Invoke(false);
            if (pageToOpenAfterActionExecution != null)
                Application.Current.MainPage.Navigation.TryPushAsync(pageToOpenAfterActionExecution);
        }
    }
}
