using System;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib.DataModel;
using Realms;

namespace ByMeLib.Database
{
    public enum RealmProviderStatus
    {
        PreLoaded,
        Loaded
    }

    /// <summary>
    /// A live query subscription; disposing it stops the notifications.
    /// </summary>
    public sealed class DisposableSubscription : IDisposable
    {
        private IDisposable _token;

        public DisposableSubscription(IDisposable token)
        {
            _token = token;
        }

        public void Dispose()
        {
            _token?.Dispose();
            _token = null;
        }
    }

    /// <summary>
    /// Work on the default realm instance: query subscriptions, the stored gateway of a uid and
    /// the removal of a gateway's system functions. Status turns Loaded once the default instance
    /// has been opened.
    /// </summary>
    public sealed class RealmAsyncServiceProvider
    {
        private static readonly Lazy<RealmAsyncServiceProvider> LazyInstance = new Lazy<RealmAsyncServiceProvider>(() => new RealmAsyncServiceProvider());
        private readonly object _lock = new object();
        private Realm _defaultInstance;

        public static RealmAsyncServiceProvider Instance => LazyInstance.Value;

        public RealmProviderStatus Status { get; private set; } = RealmProviderStatus.PreLoaded;

        /// <summary>True while the database is being exported.</summary>
        public bool IsExport { get; set; }

        public Realm GetRealmDefaultInstance()
        {
            lock (_lock)
            {
                if (_defaultInstance == null || _defaultInstance.IsClosed)
                {
                    _defaultInstance = ByMeRealmProvider.GetRealm();
                    Status = RealmProviderStatus.Loaded;
                }
                return _defaultInstance;
            }
        }

        public Task<DisposableSubscription> QueueSubscriptionAsync<T>(Func<Realm, IQueryable<T>> query, NotificationCallbackDelegate<T> callback)
        {
            var realm = GetRealmDefaultInstance();
            return Task.FromResult(new DisposableSubscription(query(realm).SubscribeForNotifications(callback)));
        }

        public Task<ServerData> GetGateway(string duid)
        {
            return Task.FromResult(Queries.GetGateways(GetRealmDefaultInstance()).FirstOrDefault(s => s.ServerUuid == duid));
        }

        public Task DeleteAllSfFromGateway(string duid)
        {
            var realm = GetRealmDefaultInstance();
            realm.Write(() =>
            {
                foreach (var sf in Queries.GetAllSfData(realm).Where(sf => sf.UuidGateway == duid).ToList())
                {
                    sf.RemoveFromDb(realm);
                }
            });
            return Task.CompletedTask;
        }
    }
}
