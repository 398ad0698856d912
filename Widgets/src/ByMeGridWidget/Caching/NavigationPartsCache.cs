using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Realms;

namespace Widgets.ByMeGridWidget.Caching
{
    /// <summary>
    /// Record-Struct containing subscribers to the streams of the part
    /// </summary>
    public readonly struct PartSub
    {
        /// <summary>
        /// One shared part per distinct query; Subscribers lists every stream that holds it.
        /// </summary>
        public readonly NavigationStreamPart Part;
        public readonly IList<NavigationStream> Subscribers;

        public PartSub(NavigationStreamPart p)
        {
            Part = p;
            Subscribers = new List<NavigationStream>();
        }

    }

    /// <summary>
    /// Simple Cache in memory for NavigationStreamParts
    /// </summary>
    public class NavigationPartsCache
    {

        /// <summary>
        /// Dictionary to cache every query and its relative results
        /// so we don't have to query every time on different
        /// instances of NavigationStreams over the database.
        /// The parts will be disposed once there are no more
        /// subscribers.
        /// <see cref="Sub"/> and <see cref="Unsub"/>
        /// </summary>
        private IDictionary<Expression<Func<Realm, IQueryable<RealmObject>>>, PartSub> Cache { get; }

        public NavigationPartsCache()
        {
            // The comparer lets structurally equal query expressions land on the same entry.
            Cache = new ConcurrentDictionary<Expression<Func<Realm, IQueryable<RealmObject>>>, PartSub>(new ExpressionEqualityComparer());
        }

        /// <summary>
        /// Adds a client to the cache.
        /// The client and its part will be cached until there are no more
        /// clients for the part.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="client"></param>
        /// <param name="orderId"></param>
        /// <returns>the part containing every object relative to the query specified</returns>
        public NavigationStreamPart Sub(Expression<Func<Realm, IQueryable<RealmObject>>> query, NavigationStream client, int orderId = -1)
        {

            NavigationStreamPart part;
            PartSub sub;

            // The check and the later Add are separate steps, so two calls racing on a new query
            // can both reach Add and the second Add throws.
            if (Cache.ContainsKey(query))
            {

                if (Cache[query].Subscribers.Contains(client))
                {
                    throw new InvalidOperationException($"stream {client} was already subscribed to part");
                }

                sub = Cache[query];
                // An existing part records the new client as a container; a new part gets the
                // client through its constructor instead.
                sub.Part.AddContainer(client);
                part = sub.Part;
            }

            else
            {

                var p = new NavigationStreamPart(query, client, orderId);
                sub = new PartSub(p);
                Cache.Add(query, sub);

                part = p;
            }

            // Subscribers is a shared reference-type list, so adding through the struct copy
            // updates the cached entry.
            sub.Subscribers.Add(client);

            return part;

        }

        /// <summary>
        /// Remove a client from the cache
        /// </summary>
        /// <param name="p"></param>
        /// <param name="client"></param>
        /// <exception cref="InvalidOperationException"></exception>
        public void Unsub(NavigationStreamPart p, NavigationStream client)
        {

            // A part not found in the cache is only logged, so unsubscribing twice does nothing
            // more.
            if (Cache.All(x => x.Value.Part != p))
            {
                LogBroker.Instance.TraceDebug("trying to unsubscribe from non existent part => " + p.Id);
                return;
            }

            try
            {

                // Looks the entry up by part reference because the caller holds the part, not the
                // query.
                var sub = Cache.First(x => x.Value.Part == p);
                sub.Value.Subscribers.Remove(client);
                sub.Value.Part.RemoveContainer(client);

                //no more subscribers -> part removal from memory
                if (sub.Value.Subscribers.Count == 0)
                {
                    // The part is disposed before its entry is removed; a failed removal is
                    // reported through the catch below rather than thrown to the caller.
                    sub.Value.Part.TryDispose();

                    if (!Cache.Remove(sub))
                    {
                        throw new InvalidOperationException("part was disposed but not removed from cache");
                    }

                }

            }
            catch (Exception e)
            {
                Comm.Common.Utils.TraceException(e);
            }

        }

        public void Dump()
        {
            if (Cache?.Keys.Count > 0)
            {
                foreach (var item in Cache.Values)
                {
                    LogBroker.Instance.TraceDebug($"[CACHE ENTRY] {item.Part?.Id}");
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug("[NO CACHE ENTRIES FOUND]");
            }
        }

    }
}
