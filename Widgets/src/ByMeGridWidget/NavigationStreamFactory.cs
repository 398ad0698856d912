/*
 * Keeps named registries of navigation streams, each registry a lazily created singleton and each
 * stream keyed by a tuple of category, label, extended type and extended category. Build creates
 * and stores a stream only when no stream with an equal key exists, and raises Signal only when
 * asked to; Request looks up a stream and raises Signal with whatever it finds. Refresh,
 * Invalidate and InvalidateAll act on stored streams by category or all at once, disposing the
 * ones they remove. NavigationStreamPart fills view models from a compiled Realm query when it is
 * created, then keeps them in step with Realm change notifications, falling back to a full reset
 * when a change set cannot be applied. Each registry guards its stream list by locking on the list
 * itself, and each part guards notification handling and Refresh with its own lock.
 */
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Realms;
using Comm.Log;
using ByMeLib;
using ByMeLib.Database;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms.Internals;

namespace Widgets.ByMeGridWidget
{
    public sealed class NavigationStreamFactory
   {
        /// <summary>
        /// Shared by all six singleton getters; the null check is repeated inside the lock so that
        /// two threads racing past the outer check still create only one instance per field.
        /// </summary>
        static readonly object Padlock = new object();
        private static NavigationStreamFactory _navigation;
        private static NavigationStreamFactory _left;
        private static NavigationStreamFactory _scenarios;
        private static NavigationStreamFactory _outgoingCall;
        private static NavigationStreamFactory _ambientView;
        private static NavigationStreamFactory _ambientViewChooseElements;

        /// <summary>
        /// Every read and write of this list in the class happens inside lock(Streams).
        /// </summary>
        List<NavigationStream> Streams { get; }

        /// <summary>
        /// Navigation is the only registry created with bypassCache false; the other five pass
        /// true.
        /// </summary>
        public static NavigationStreamFactory Navigation
        {
            get
            {
                if (_navigation == null)
                {
                    lock (Padlock)
                    {
                        if (_navigation == null)
                            _navigation = new NavigationStreamFactory(false);
                    }
                }
                return _navigation;
            }
        }

        public static NavigationStreamFactory Left
        {
            get
            {
                if (_left == null)
                {
                    lock (Padlock)
                    {
                        if (_left == null)
                            _left = new NavigationStreamFactory(true);
                    }
                }
                return _left;
            }
        }

        public static NavigationStreamFactory Scenarios
        {
            get
            {
                if (_scenarios == null)
                {
                    lock (Padlock)
                    {
                        if (_scenarios == null)
                            _scenarios = new NavigationStreamFactory(true);
                    }
                }
                return _scenarios;
            }
        }

        public static NavigationStreamFactory OutgoingCall
        {
            get
            {
                if (_outgoingCall == null)
                {
                    lock (Padlock)
                    {
                        if (_outgoingCall == null)
                            _outgoingCall = new NavigationStreamFactory(true);
                    }
                }
                return _outgoingCall;
            }
        }

        public static NavigationStreamFactory AmbientView
        {
            get
            {
                if (_ambientView == null)
                {
                    lock (Padlock)
                    {
                        if (_ambientView == null)
                            _ambientView = new NavigationStreamFactory(true);
                    }
                }
                return _ambientView;
            }
        }

        public static NavigationStreamFactory AmbientViewChooseElements
        {
            get
            {
                if (_ambientViewChooseElements == null)
                {
                    lock (Padlock)
                    {
                        if (_ambientViewChooseElements == null)
                            _ambientViewChooseElements = new NavigationStreamFactory(true);
                    }
                }
                return _ambientViewChooseElements;
            }
        }

        /// <summary>
        /// Handed unchanged to every stream this registry creates in Build.
        /// </summary>
        bool BypassCache { get; }

        /// <summary>
        /// Starts with a no-op handler so raising the event never needs a null check.
        /// </summary>
        public event Action<(NavigationStream, object)> Signal = a => { };



        /// <summary>
        /// Tuple equality compares all four key components. The Signal is raised even when no
        /// stream matches, so handlers can receive a null stream.
        /// </summary>
        public void Request(
           (ItemsCategory? Category, String Label, Type ExtendedType, ItemsCategory ExtendedCategory) c,
           object caller)
        {
            NavigationStream existing;
            lock (Streams)
            {
                existing = Streams.Find(x => x.Key == c);
            }

            Signal((existing, caller));
        }

        private NavigationStreamFactory(bool bypassCache = false)
        {
            BypassCache = bypassCache;

            Streams = new List<NavigationStream>();
        }

        /// <summary>
        /// Does nothing when the category is null or when a stream with an equal key is already
        /// stored; an existing stream is neither replaced nor signalled.
        /// </summary>
        public void Build(
            (ItemsCategory? Category, string Label, Type ExtendedType, ItemsCategory ExtendedCategory) c,
            IEnumerable<Expression<Func<Realm, IQueryable<RealmObject>>>> queries,
            ICommand streamItemTapHandler,
            List<ISystemFunction> scenerySelectedElements,
            object caller,
            bool isLeft,
            bool hasPriority = false)
        {
            if (!c.Category.HasValue)
                return;

            NavigationStream existing;
            lock (Streams)
            {
                existing = Streams.Find(x => x.Key == c);
            }

            if (existing == null)
            {
                // Each selected element is cast to RealmObject and copied with ToUnmanaged, so an
                // element that is not a RealmObject throws InvalidCastException here.
                List<ISystemFunction> selectedItemList = scenerySelectedElements != null ? scenerySelectedElements.Select(x => ((RealmObject)x).ToUnmanaged() as ISystemFunction).ToList() : null;
                NavigationStream newStream = new NavigationStream(
                    c,
                    queries,
                    scenerySelectedElements,
                    streamItemTapHandler,
                    BypassCache,
                    isLeft);
                lock (Streams)
                {
                    Streams.Add(newStream);
                }
                // Reference comparison: the stream was constructed with the caller's list, not
                // these copies, so the copies replace it and the selection is recomputed.
                if (selectedItemList != null && newStream.ScenerySelectedElements != selectedItemList)
                {
                    newStream.ScenerySelectedElements = selectedItemList;
                    newStream.UpdateSelectionScenery();

                }
                // Without hasPriority the new stream is stored silently and listeners learn of it
                // only through a later Request.
                if (hasPriority)
                    Signal((newStream, caller));
            }
        }

        /// <summary>
        /// Refreshes only the first stored stream whose category matches, and does so while still
        /// holding the list lock.
        /// </summary>
        public void Refresh(ItemsCategory? c)
        {
            lock (Streams)
            {
                NavigationStream streamItem = Streams.Find(stream => stream.Key.Category == c);
                if (streamItem == null)
                    return;

                streamItem.Refresh();
            }
        }

        /// <summary>
        /// Removes every stream of the given category, disposes each one and returns them. The
        /// matches are copied with ToList first because removing from Streams while enumerating it
        /// directly would throw.
        /// </summary>
        public List<NavigationStream> Invalidate(ItemsCategory? c)
        {
            List<NavigationStream> removedList = new List<NavigationStream>();
            lock (Streams)
            {
                foreach (var stream in Streams.Where(x => x.Key.Category == c).ToList())
                {
                    bool isRemoved = Streams.Remove(stream);
                    if (isRemoved)
                    {
                        stream.TryDispose();
                        removedList.Add(stream);
                    }
                    else
                    {
                        throw new Exception("unable to remove element, something went wrong");
                    }
                }
            }
            return removedList;
        }

        /// <summary>
        /// Reading each property creates that registry if it does not exist yet, so all six are
        /// touched even if some were never used.
        /// </summary>
        public static void InvalidateAllNavigationStreams()
        {
            Navigation.InvalidateAll();
            Scenarios.InvalidateAll();
            AmbientView.InvalidateAll();
            AmbientViewChooseElements.InvalidateAll();
            OutgoingCall.InvalidateAll();
            Left.InvalidateAll();
            LogBroker.Instance.TraceDebug($"Invalidating Cache", true);
        }

        /// <summary>
        /// Only drops the six references, without locking or disposing; the next property access
        /// builds a new, empty registry, and streams still held by the old ones are not disposed by
        /// this method.
        /// </summary>
        public static void DisposeAllNavigationStream()
        {
            _navigation = null;
            _scenarios = null;
            _ambientView = null;
            _ambientViewChooseElements = null;
            _outgoingCall = null;
            _left = null;
        }

        /// <summary>
        /// Disposes each stream before clearing, so the registry is empty afterwards.
        /// </summary>
        public void InvalidateAll()
        {
            lock (Streams)
            {
                foreach (NavigationStream stream in Streams)
                {
                    stream.TryDispose();
                }
                Streams.Clear();
            }
        }
    }

   /// <summary>
   /// A set of view models produced by one Realm query; it can be shared by several streams through
   /// Containers.
   /// </summary>
   public sealed class NavigationStreamPart : IDisposable
   {
      object PadLock { get; } = new object();

      /// <summary>
      /// Built from the query expression's ToString, and used as the prefix in this part's log
      /// lines.
      /// </summary>
      public String Id { get; }
      /// <summary>
      /// Stamped onto every OrderedViewModel the part creates; -1 when the caller passes none.
      /// </summary>
      int OrderId { get; }

      public Swordfish.NET.Collections.ConcurrentObservableCollection<OrderedViewModel> Items { get; }
      Func<Realm, IQueryable<RealmObject>> Query { get; }
      IDisposable RealmSub { get; set; }

      public ICollection<NavigationStream> Containers { get; }

      /// <summary>
      /// A null query leaves the compiled delegate null and ends in ArgumentException. Items are
      /// filled synchronously, then the subscription is queued; RealmSub stays unset until that
      /// task completes.
      /// </summary>
      public NavigationStreamPart(Expression<Func<Realm, IQueryable<RealmObject>>> query, NavigationStream container, int orderId = -1)
      {
         var queryExpression = query?.Compile();
         Query = queryExpression;
         if (queryExpression == null)
            throw new ArgumentException("Cannot create part with an empty query");

         Id = query.ToString();
         OrderId = orderId;

         Items = new Swordfish.NET.Collections.ConcurrentObservableCollection<OrderedViewModel>();
         Containers = new List<NavigationStream> { container };

         Populate();

         RealmAsyncServiceProvider.Instance.QueueSubscriptionAsync<RealmObject>(Query, OnRealmNotification)
            .ContinueWith(x => RealmSub = x.Result);
      }

      private void Populate()
      {
         var realm = ByMeRealmProvider.GetRealm(false);
         // Objects are copied to unmanaged ones, and only ISystemFunction instances become view
         // models; the realm is disposed once the copies exist.
         var functions = Query(realm).AsRealmCollection().Select(x => x.ToUnmanaged()).OfType<ISystemFunction>().ToList();
         var viewmodels = functions.Select(x => IconWidgetConverter.FromISystemFunction(x, this)).ToList();
         if (viewmodels.Count > 0)
         {
            var k = viewmodels.Select(x => new OrderedViewModel(x, OrderId, null)).ToList();
            Items.AddRange(k);
         }

         realm.TryDispose();
         functions.Clear();
         viewmodels.Clear();
         viewmodels = null;
      }

      /// <summary>
      /// With a change set the changes are applied one by one; if that throws, the counts are
      /// logged and the whole list is rebuilt from sender. Without a change set, Items is rebuilt
      /// only when its count differs from sender's.
      /// </summary>
      private void OnRealmNotification(IRealmCollection<RealmObject> sender, ChangeSet changes, Exception error)
      {
         lock (PadLock)
         {
            if (changes != null)
            {
               try
               {
                  HandleChanges(sender, changes);
                  return;
               }
               catch (Exception ex)
               {
                  LogBroker.Instance.TraceDebug($"[StreamPart] {Id} - exception changes " + $"D{changes?.DeletedIndices?.Length}-I{changes?.InsertedIndices?.Length}-M{changes?.NewModifiedIndices?.Length}");
                  LogBroker.Instance.TraceDebug($"[StreamPart] {Id} - exception sender: {sender?.Count} - Items: {Items?.Count}");
                  Comm.Common.Utils.TraceException(ex);
                  ResetItems(sender);
               }
            }
            else if (sender?.Count != Items?.Count)
            {
               ResetItems(sender);
            }
         }
      }

      /// <summary>
      /// Deletions use positions in the old list and insertions and modifications use positions in
      /// the new one, so this order is required. All deleted items are looked up before RemoveRange
      /// runs, so indices 1 and 3 still name the right items even though removing 1 would shift 3.
      /// </summary>
      private void HandleChanges(IReadOnlyList<RealmObject> sender, ChangeSet changes)
      {
         if (changes.DeletedIndices.Length > 0)
         {
            var deletedItems = changes.DeletedIndices.Select(x =>
            {
               Items[x].ViewModel.TryDispose();
               return Items[x];
            }).ToList();
            Items.RemoveRange(deletedItems);
         }

         if (changes.InsertedIndices.Length > 0)
         {
            // Each group is inserted as one range starting at its first index, which puts its
            // elements at their new positions when the group's indices are consecutive and
            // ascending, for example 4 and 5 landing at 4 and 5.
            Comm.Common.Utils.GroupByContiguity(changes.InsertedIndices).ForEach(x =>
            {
               var elements = x.Select(y =>
               new OrderedViewModel(IconWidgetConverter.FromISystemFunction(sender[y].ToUnmanaged() as ISystemFunction, this), OrderId, null)).ToList();

               Items.InsertRange(x[0], elements);
            });
         }

         // Modified rows keep their view model and update it in place; rows that are not
         // ISystemFunction are skipped.
         changes?.NewModifiedIndices?.ForEach(x =>
            {
               if (sender[x] is ISystemFunction)
               {
                  var systemElement = sender[x].ToUnmanaged() as ISystemFunction;
                  Items[x].ViewModel.Update(systemElement);
               }
            });
      }

      /// <summary>
      /// Replaces the whole contents of Items in one call, building a view model for every object
      /// in sender.
      /// </summary>
      private void ResetItems(IReadOnlyList<RealmObject> sender)
      {
         var elements = sender.Select(x => new OrderedViewModel(IconWidgetConverter.FromISystemFunction(x.ToUnmanaged() as ISystemFunction, this), OrderId, null)).ToList();

         Items.Reset(elements);

         LogBroker.Instance.TraceDebug($"[StreamPart] {Id} - reset Items");
      }

      public void AddContainer(NavigationStream c)
      {
         Containers.Add(c);
      }

      public void RemoveContainer(NavigationStream c)
      {
         Containers.Remove(c);
      }

      /// <summary>
      /// Builds the complete new list before touching Items, so if the query or a conversion
      /// throws, the exception is only logged and the old items stay in place, undisposed. The
      /// realm is disposed in every case.
      /// </summary>
      public void Refresh()
      {
         lock (PadLock)
         {
            var realm = ByMeRealmProvider.GetRealm(false);
            try
            {
               var viewmodels = Query(realm)
                   .AsEnumerable()
                   .Select(x => x.ToUnmanaged())
                   .OfType<ISystemFunction>()
                   .ToList()
                   .Select(x => IconWidgetConverter.FromISystemFunction(x, this))
            .ToList()
            .Select(x => new OrderedViewModel(x, OrderId, null)).ToList();

               foreach (var item in Items)
               {
                  item.ViewModel.TryDispose();
               }
               Items.Reset(viewmodels);
            }
            catch (Exception ex)
            {
               Comm.Common.Utils.TraceException(ex, true);
            }
            finally
            {
               realm.TryDispose();
            }
         }
      }

      /// <summary>
      /// Releases the subscription first, then disposes every view model and empties Items.
      /// </summary>
      public void Dispose()
      {
         RealmSub.TryDispose();
         foreach (OrderedViewModel item in Items)
         {
            item.ViewModel.TryDispose();
         }
         Items.Clear();
      }
   }
}
