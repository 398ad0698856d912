/*
 * Holds general helpers: dispose calls that trace exceptions instead of throwing, a JSON
 * round-trip that gives a detached copy of an object, WhenAll overloads that return tuples, and
 * self-to-self ExpressMapper registrations. For a Realm, TryDispose refreshes it, disposes it and
 * removes it from ByMeRealmProvider. If that sequence throws, the same steps are queued on the
 * main thread. InitTypeMappings must run before RealmExtension.ToUnmanaged maps any object,
 * because that method maps through these registrations.
 */
using System;
using System.Collections.Generic;
using Comm.Common;

namespace ByMeLib.ExtensionsAndUtils
{
    using DataModel;
    using Database;
    using Models;
    using System.Reactive;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using ExpressMapper;


    using System.Collections.Immutable;
    using Comm.Log;

    public static class ObjectExtensions
    {
        /// <summary>
        /// Returns false for a null input, for a Realm that is already closed, and when an
        /// exception is traced. Other disposables are disposed directly and return true. For a
        /// Realm, the result is whether the direct attempt disposed it. When called off the main
        /// thread, the queued retry has not necessarily run by the time this returns.
        /// </summary>
        public static bool TryDispose(
            this IDisposable obj,
            [CallerMemberName] string callingMethod = "",
            [CallerFilePath] string callingFilePath = "",
            [CallerLineNumber] int callingFileLineNumber = 0)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is Realms.Realm re)
                    {
                        // Stays false if the realm was already closed, so closing a realm twice
                        // reports false the second time.
                        var disposed = false;
                        try
                        {
                            if (re.IsClosed == false)
                            {
                                try
                                {
                                    // A failed Refresh is only traced, and disposal still goes
                                    // ahead.
                                    re.Refresh();
                                }
                                catch (Exception ex)
                                {
                                    Utils.TraceTryDisposeException(ex, callingMethod, callingFilePath, callingFileLineNumber);
                                }

                                re.Dispose();
                                disposed = true;
                                // Unregisters the instance from the provider only after Dispose
                                // has succeeded, so a failed Dispose leaves it registered.
                                ByMeRealmProvider.RemoveInstance(re);
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception from the block above, including from IsClosed, Dispose
                            // or RemoveInstance, repeats the check, refresh, dispose and
                            // unregister steps inside a main-thread callback.
                            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    if (re.IsClosed == false)
                                    {
                                        try
                                        {
                                            re.Refresh();
                                        }
                                        catch (Exception ex)
                                        {
                                            Utils.TraceTryDisposeException(ex, callingMethod, callingFilePath, callingFileLineNumber);
                                        }

                                        re.Dispose();
                                        disposed = true;
                                        ByMeRealmProvider.RemoveInstance(re);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Utils.TraceTryDisposeException(ex, callingMethod, callingFilePath, callingFileLineNumber);
                                    // Marks the main-thread attempt as failed. Off the main
                                    // thread, this can happen after the method has already
                                    // returned.
                                    disposed = false;
                                }
                            });
                        }

                        return disposed;
                    }
                    else
                    {
                        obj.Dispose();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.TraceTryDisposeException(ex, callingMethod, callingFilePath, callingFileLineNumber);
            }

            return false;
        }

        /// <summary>
        /// Empties the caller's list of Realm objects and traces any exception. It returns false in
        /// every case, including success.
        /// </summary>
        public static bool TryDispose<T>(
            this List<T> list,
            [CallerMemberName] string callingMethod = "",
            [CallerFilePath] string callingFilePath = "",
            [CallerLineNumber] int callingFileLineNumber = 0)
            where T : Realms.RealmObject
        {
            try
            {
                if (list != null)
                {
                    list.Clear();
                    list = null;
                }
            }
            catch (Exception ex)
            {
                Utils.TraceTryDisposeException(ex, callingMethod, callingFilePath, callingFileLineNumber);
            }

            return false;
        }

        /// <summary>
        /// Builds a new T by serializing the input to JSON and deserializing it, so the result
        /// shares no references with the input. The shared settings route serializer errors through
        /// Error. If the round-trip throws, the exception is traced and the input is cast to T: the
        /// caller then gets the same object back, or an InvalidCastException if the input is not a
        /// T.
        /// </summary>
        public static T ToUnmanaged<T>(this object input)
        {
            var jsonSettings = new Newtonsoft.Json.JsonSerializerSettings();
            jsonSettings.Error += Error;

            T unmanagedObject;

            try
            {
                unmanagedObject = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(input, jsonSettings), jsonSettings);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex);
                unmanagedObject = (T)input;
            }

            jsonSettings.Error -= Error;

            return unmanagedObject;
        }

        #region JsonSerializer Utils
        /// <summary>
        /// Marks a serializer error as handled only when its inner exception is a
        /// NotImplementedException, so those members are skipped. Any other error still throws and
        /// ends in the catch of ToUnmanaged.
        /// </summary>
        private static void Error(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args)
        {
            if (args.ErrorContext.Error.InnerException is NotImplementedException)
            {
                args.ErrorContext.Handled = true;
            }
        }

        #endregion

        public static class TaskEx
        {
            /// <summary>
            /// Once Task.WhenAll has completed without throwing, reading Result no longer blocks.
            /// If either task faults, the await rethrows the first exception and no tuple is
            /// returned.
            /// </summary>
            public static async Task<(T1, T2)> WhenAll<T1, T2>(Task<T1> task1, Task<T2> task2)
            {
                await Task.WhenAll(task1, task2).ConfigureAwait(false);
                return (task1.Result, task2.Result);
            }

            public static async Task<ValueTuple<T1, T2, T3>> WhenAll<T1, T2, T3>(Task<T1> task1, Task<T2> task2, Task<T3> task3)
            {
                await Task.WhenAll(task1, task2, task3).ConfigureAwait(false);
                return (task1.Result, task2.Result, task3.Result);
            }
        }
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Disposes only tasks that have already completed. A null or still-running task returns
        /// false without being touched, and an exception from Dispose is traced and also gives
        /// false.
        /// </summary>
        public static bool TryDispose(this Task source, bool shouldMarkExceptionsHandled = true)
        {
            if (source == null)
            {
                return false;
            }

            try
            {
                if (source.IsCompleted)
                {
                    if (shouldMarkExceptionsHandled == true)
                    {
                        // Flattens nested AggregateExceptions and traces each inner exception. The
                        // predicate returns true for all of them, so Handle never rethrows.
                        source.Exception?.Flatten().Handle(_ => { Utils.TraceException(_); return true; });
                    }

                    source.Dispose();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex);
            }

            return false;
        }
    }

    public static class TypeMappingUtils
    {
        /// <summary>
        /// Maps each model type onto itself so Mapper.Map can produce copies. Most registrations
        /// build the destination with the type's copy constructor from the source. AggregatorModel,
        /// CommandItemModel and GwxConnectionModel have no Instantiate, and
        /// RealmExtension.ToUnmanaged passes a ready destination instance for exactly those three.
        /// </summary>
        public static void InitTypeMappings()
        {
            Mapper
            .Register<AggregatorModel, AggregatorModel>();

            Mapper
            .Register<CommandItemModel, CommandItemModel>();

            Mapper
            .Register<GwxConnectionModel, GwxConnectionModel>();

            Mapper
            .Register<SfDataVideoEntryphone, SfDataVideoEntryphone>()
            .Instantiate(src => new SfDataVideoEntryphone(src));

            Mapper
            .Register<SceneryData, SceneryData>()
            .Instantiate(src => new SceneryData(src));

            Mapper
            .Register<SystemFunctionData, SystemFunctionData>()
            .Instantiate(src => new SystemFunctionData(src));

            Mapper
            .Register<AmbientDataModel, AmbientDataModel>()
            .Instantiate(src => new AmbientDataModel(src));

            Mapper
            .Register<FavouriteModel, FavouriteModel>()
            .Instantiate(src => new FavouriteModel(src));

            Mapper
            .Register<WebViewModel, WebViewModel>()
            .Instantiate(src => new WebViewModel(src));

            Mapper
            .Register<HomeItem, HomeItem>()
            .Instantiate(src => new HomeItem(src));

            Mapper
            .Register<SettingItemModel, SettingItemModel>()
            .Instantiate(src => new SettingItemModel(src));

            Mapper
            .Register<ServerData, ServerData>()
            .Instantiate(src => new ServerData(src));

            Mapper
            .Register<User, User>()
            .Instantiate(src => new User(src));

            Mapper
            .Register<SfServer, SfServer>()
            .Instantiate(src => new SfServer(src));

            Mapper
            .Register<BellyElement, BellyElement>()
            .Instantiate(src => new BellyElement(src));

            Mapper
            .Register<DeviceInfoData, DeviceInfoData>()
            .Instantiate(src => new DeviceInfoData(src));

            // Compile comes after every Register call, so a new mapping belongs above this line.
            Mapper
            .Compile();
        }
    }
}
