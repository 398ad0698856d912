/*
 * Purges Realm data tied to gateways outside the given plant and clears several cached data types,
 * all inside one write transaction. Gateways are first read into a list, and those from another
 * plant are picked out. Scene, function, video-entryphone and clima items that belong to those
 * gateways are removed. Four data types are then emptied and aggregator counts updated in the same
 * transaction.
 */
using Comm;
using Comm.Common;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Interfaces;

using Newtonsoft.Json;
using Realms;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models;
using ByMeLib.Services;

using ExpressMapper;

using MethodBoundaryAspect.Fody.Attributes;

using Nito.AsyncEx;

using SkiaSharp;

using Swordfish.NET.Collections;

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using System.Timers;
using System.Security.Cryptography;
using System.Threading;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Auth;
using Constants = ByMeLib.Constants;
using IpcClient = ByMeLib.Connections.IpcClient;
using System.Drawing.Imaging;
using System.Net.Http;
using EnergyData = ByMeLib.DataModel.EnergyData;
using VGSipConfig = ByMeLib.DataModel.VGSipConfig;
using Timer = System.Timers.Timer;

namespace ByMeLib.DataModel
{
    public sealed partial class DataManager
    {
        /// <summary>
        /// Static, so one lock object is shared by every DataManager instance.
        /// </summary>
        private static readonly object Padlock = new object();

        /// <summary>
        /// Does some operations necessary to keep the DB of this object clean. Currently it does:
        /// - remove from the DB items belonging to a system that doesn't exist anymore (not in the current plant)
        /// </summary>
        /// <param name="plantUid">The Uid of the current plant toggled</param>
        private void SfSanityCheck(string plantUid)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            List<ServerData> servers = [.. realm.GetGateways()];
            try
            {
                // A null or empty plantUid treats every gateway as outside the plant; e.g. with
                // gateways in plants A and B and plantUid A, only B's gateway is selected.
                List<ServerData> notInPlant = string.IsNullOrEmpty(plantUid) ? servers : servers.Where(x => (x.PlantUid != plantUid)).ToList();

                // Removals and the count update share one transaction, so the update sees every
                // removal made above.
                realm.Write(() =>
                {
                    if (notInPlant.Count > 0)
                    {
                        List<string> gatewaysUids = [.. notInPlant.Select(x => x.GatewayUid)];
                        // Five item sources are chained into one ISystemFunctionData sequence, so
                        // a single loop matches GatewayUid and lets each item remove itself
                        // through RemoveFromDb.
                        foreach (ISystemFunctionData item in
                            Enumerable.Empty<ISystemFunctionData>()
                            .Concat(realm.GetSceneries(true))
                            .Concat(realm.GetAllSceneActivatorData())
                            .Concat(realm.GetAllSfData())
                            .Concat(realm.GetAllVideoentryphone())
                            .Concat(realm.GetAllSceneryData())
                            )
                        {
                            if (gatewaysUids.Contains(item.GatewayUid))
                            {
                                item.RemoveFromDb(realm);
                            }
                        }
                        // Clima modality entries keep their gateway in UuidGateway, so they need
                        // their own matching loop.
                        foreach (ClimaOnOffModalityData item in realm.GetClimaOnOffModalityData())
                        {
                            if (gatewaysUids.Contains(item.UuidGateway))
                            {
                                realm.Remove(item);
                            }
                        }
                    }
                    // These four removals run for any plantUid, even when no gateway lies outside
                    // the plant.
                    realm.RemoveAll<EnergyData>();
                    realm.RemoveAll<ClimaOnOffModalityData>();
                    realm.RemoveAll<AmbientDataModel>();
                    realm.RemoveAll<VGSipConfig>();
                    // Called inside the Write lambda, as its name requires an open write
                    // transaction.
                    UpdateAggregatorsCountInWriteTransaction(realm);
                });
            }
            catch (Exception ex)
            {
                // Errors are traced but not rethrown, so the caller carries on after a failed
                // check.
                ex.TraceException(true);
            }
            finally
            {
                // Runs after success or failure, releasing the gateway list and realm once the
                // write has ended.
                servers.TryDispose();
                realm.TryDispose();
            }
        }
    }
}
