/*
 * Provides Realm helpers: a guarded write that serializes writes from background threads, a
 * conversion of managed Realm objects into detached copies through the ExpressMapper registrations
 * from InitTypeMappings, and a reflection-based deep clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Comm.Common;
using Comm.Log;
using SkiaSharp;
using System.Linq;
using System.Runtime.CompilerServices;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ExpressMapper;
using ByMeLib.Models;

namespace ByMeLib.ExtensionsAndUtils
{
    using Xamarin.Essentials;

    public static class RealmExtension
    {
        /// <summary>
        /// All write operations must be done through this method
        /// in order to make them thread-safe.
        /// </summary>
        public static void LockedWrite(this Realms.Realm realm, Action action, [CallerMemberName] string callingMethod = "")
        {
            // A null or closed realm only logs a warning, and the action is not run.
            if (realm?.IsClosed ?? true)
            {
                LogBroker.Instance.TraceWarning($"[{callingMethod}]: Realm instance is null or already Closed");
                return;
            }

            // Writes on the main thread skip both the lock and the Refresh. Other threads take
            // ByMeRealmProvider.RealmWriteLock and refresh the realm to its latest version before
            // writing.
            if (MainThread.IsMainThread)
            {
                realm.Write(action);
            }
            else
            {
                lock (ByMeRealmProvider.RealmWriteLock)
                {
                    realm.Refresh();
                    realm.Write(action);
                }
            }
        }

        /// <summary>
        /// Chooses the mapping by the object's runtime type. Returns null, with a warning, for a
        /// null input or a type missing from the switch. A new model type needs a case here and a
        /// registration in InitTypeMappings.
        /// </summary>
        public static Realms.RealmObject ToUnmanaged(this Realms.RealmObject obj)
        {
            if (obj == null)
            {
                LogBroker.Instance.TraceWarning("Realm object is null");
                return null;
            }

            switch (obj)
            {
                case HomeItem item:
                    return Mapper.Map<HomeItem, HomeItem>(item);
                case AggregatorModel item:
                    // This type has no Instantiate registration, so the destination is built here
                    // from the source's Category and OrderParameter.
                    return Mapper.Map<AggregatorModel, AggregatorModel>(item, new AggregatorModel(item.Category, item.OrderParameter));
                case AmbientDataModel item:
                    return Mapper.Map<AmbientDataModel, AmbientDataModel>(item);
                case WebViewModel item:
                    return Mapper.Map<WebViewModel, WebViewModel>(item);
                case CommandItemModel item:
                    return Mapper.Map<CommandItemModel, CommandItemModel>(item, new CommandItemModel(item.Category, item.OrderParameter));
                case SettingItemModel item:
                    return Mapper.Map<SettingItemModel, SettingItemModel>(item);
                case SfDataVideoEntryphone item:
                    return Mapper.Map<SfDataVideoEntryphone, SfDataVideoEntryphone>(item);
                case SystemFunctionData item:
                    return Mapper.Map<SystemFunctionData, SystemFunctionData>(item);
                case SceneryData item:
                    return Mapper.Map<SceneryData, SceneryData>(item);
                case FavouriteModel item:
                    return Mapper.Map<FavouriteModel, FavouriteModel>(item);
                case GwxConnectionModel item:
                    return Mapper.Map<GwxConnectionModel, GwxConnectionModel>(item, new GwxConnectionModel(item));
                case ServerData item:
                    return Mapper.Map<ServerData, ServerData>(item);
                case User item:
                    return Mapper.Map<User, User>(item);
                case SfServer item:
                    return Mapper.Map<SfServer, SfServer>(item);
                case BellyElement item:
                    return Mapper.Map<BellyElement, BellyElement>(item);
                case DeviceInfoData item:
                    return Mapper.Map<DeviceInfoData, DeviceInfoData>(item);
                default:

                    LogBroker.Instance.TraceWarning($"Unhandled input type: unable to map object {obj} to unmanaged counterpart");
                    return null;
            }

        }

        /// <summary>
        /// Creates a new T and copies the public, writable instance properties declared directly on
        /// T. Inherited properties are skipped because of DeclaredOnly. RealmObject-valued
        /// properties and items of System.Collections.Generic collections are cloned recursively,
        /// while strings and value types in lists are copied as they are. A null source returns
        /// default.
        /// </summary>
        public static T Clone<T>(this T source)
            where T : new()
        {
            if (source == null)
            {
                return default;
            }

            var cloned = new T();
            var type = typeof(T);

            var namespaces = new List<string>
            {
                typeof(Realms.Realm).Namespace,
            };

            var listNamespace = typeof(List<string>).Namespace;

            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly);

            if (properties.Length == 0)
            {
                return cloned;
            }

            foreach (var p in properties)
            {
                try
                {
                    if (p.DeclaringType != null && namespaces.Contains(p.DeclaringType.Namespace))
                        continue;

                    var clonedProperty = type.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly);

                    if (clonedProperty == null || !p.CanWrite)
                        continue;

                    var value = p.GetValue(source);

                    // Clone is called through reflection so the generic argument is the property's
                    // declared type. The new() constraint means that type needs a public
                    // parameterless constructor.
                    if (p.PropertyType.IsSubclassOf(typeof(Realms.RealmObject)) && value is Realms.RealmObject)
                    {
                        var t = p.PropertyType;
                        var cast = Convert.ChangeType(value, t);

                        value = typeof(RealmExtension)
                            .GetMethod(nameof(Clone), BindingFlags.Public | BindingFlags.Static)?.MakeGenericMethod(t).Invoke(cast, new[] { cast });
                    }

                    // Every type from System.Collections.Generic takes this path. An empty
                    // instance of the property's type is created and then filled, so the clone
                    // never shares a list with the source.
                    if (p.PropertyType.Namespace == listNamespace)
                    {
                        if (value != null)
                        {
                            var t = p.PropertyType;

                            var clonedList = (IList)Activator.CreateInstance(t);
                            var castedList = Convert.ChangeType(value, t) as IEnumerable;

                            if (castedList != null)
                            {
                                foreach (var item in castedList)
                                {
                                    if (item is string || (item?.GetType().IsValueType ?? false))
                                    {
                                        clonedList.Add(item);
                                        continue;
                                    }

                                    var clonedItem = typeof(RealmExtension)
                                        .GetMethod(nameof(Clone), BindingFlags.Public | BindingFlags.Static)?.MakeGenericMethod(item.GetType()).Invoke(item, new[] { item });

                                    clonedList.Add(clonedItem);
                                }
                            }
                            value = clonedList;
                        }
                    }

                    clonedProperty.SetValue(cloned, value);
                }
                catch (TargetInvocationException ex)
                {
                    if (ex.InnerException is NotImplementedException)
                    {
                        // it is not managed by realm
                    }
                    else
                    {
                        Utils.TraceException(ex);
                    }
                }
            }
            return cloned;
        }
    }
}
