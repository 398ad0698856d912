using System;
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Comm;
using Comm.IPConnector;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.Model;
using Comm.Websocket;
using Comm.Log;
using Comm.Common;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using MethodBoundaryAspect;
using Realms;
using static Comm.Model.Gateway;

using Swordfish.NET.Collections;

#if !__UNIFIED__

#if WINDOWS_APP || WINDOWS_PHONE_APP  || WINDOWS_PHONE || WINDOWS_PHONE_81 || WINDOWS_PHONE_APP81 || WINDOWS_UAP
#elif __iOS__
#elif __ANDROID__
#elif __MAC__
#endif
#endif


namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        #region IPC Connections

        /// <summary>
        /// Clean connect using the provided credentials
        /// </summary>
        /// <param name="reason">Attach reason.</param>
        public async Task IpcConnectFromAttach(int reason)
        {
            bool deleteSfs = reason == 3 ||
                             reason == 4 ||
                             reason == 7 ||
                             reason == 8 ||
                             reason == 9 ||
                             reason == 10;

            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            this.Dispose();
            try
            {
                if (UserManager.UserManager.Instance.CurrentUser == null)
                {
                    throw new ByMeIpcErrorException("CurrentUser is null",
                                                           12);
                }

                AttachResponse attachResponse = await Observable.SingleOrDefaultAsync(this.Attach());
                if (attachResponse == null)
                {
                    LogBroker.Instance.TraceWarning("AttachResponse is null");

                    this.ManagedDisconnect();
                    return;
                }

                LogBroker.Instance.TraceDebug("Attach response");

                GatewayResult gatewayResult = attachResponse.Result.FirstOrDefault();
                string newPlantHash = gatewayResult?.Serverinfo.Hash;
                if (newPlantHash?.Equals(this.PlantHash) == false)
                {
                    LogBroker.Instance.TraceDebug($"PlantHash changed for {this.Duid} - " +
                                                                $"NewHash = {newPlantHash}, " +
                                                                $"OldPlant = {this.PlantHash}");
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"PlantHash not changed for {this.Duid} - " +
                                                                $"PlantHash = {this.PlantHash}");
                }

                string model = gatewayResult?.Serverinfo?.Model;

                this.EndPointType = GatewayTypes.MCM;
                if (model != null)
                {
                    this.EndPointType = Gateway.ParseGatewayType(model);
                }

                string[] permissionCategories = gatewayResult?.Sfcategory;

                this.SipData = gatewayResult?.Sipdata;

                string dictionaryHash = gatewayResult?.Serverinfo?.DictionaryHash;
                LogBroker.Instance.TraceDebug($"Gateway {this.Duid}, DictionaryHash: {dictionaryHash}");

                string token = attachResponse.Result[0].Token;

#if (__IOS__)
                Async.CreateNewTask(() =>
                {
                    this.stream = this.InitializeUdpManager().Result;
                    this.Representatives = (int)Representatives.BRIDGE;
                }).Await();
#endif

                IObservable<(string, string)> finalSub = null;

                IObservable<(string, string)> sfDiscoverSub = null;
                IObservable<(string, string)> confSub = null;

                if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_LINKS]) ?? false)
                {
                    sfDiscoverSub = InfoDiscovery(this.EndPointType)
                                    .SelectMany(async (sfDiscoveryResponse) =>
                                    {
                                        LogBroker.Instance.TraceDebug($"Stream for {Duid}");

                                        ConnectionSetupService.Instance.GatewayTitle = sfDiscoveryResponse.PlantName;

                                        LogBroker.Instance.TraceDebug("Start parsing infoDiscovery for links and gateways " +
                                                                                        $"**ON ThreadID: {Thread.CurrentThread.ManagedThreadId} **");
                                        
                                        LinkParser linkParser = new LinkParser(sfDiscoveryResponse.ParseChildsList(),
                                                                               this.EndPointType);

                                        linkParser.DoParseLinks(out List<SfDataGateway> sfs, out List<SfDataGateway> alarms);

                                        string cameraPassword = this.CameraPassword;
                                        string gatewaysPassword = this.GatewayPassword;

                                        RealmRepository.GetRealmSynchronously((Realm realm) =>
                                        {
                                            foreach (SfDataGateway alarm in alarms)
                                            {
                                                alarm.Location = realm.OneFind<SfDataGateway>((sfdg) => sfdg.SystemFunctionDataId == alarm.Id);

                                                if (gatewaysPassword != null)
                                                {
                                                    alarm.Location.ManagerPassword = gatewaysPassword;
                                                }

                                                alarm.Location.Name = alarm.Name;

                                                realm.Write(() =>
                                                {
                                                    realm.Add(alarm, true);
                                                });
                                                LogBroker.Instance.TraceDebug("Writed alarm sf");
                                            }

                                            foreach (SfDataGateway sf in sfs)
                                            {
                                                sf.Location = realm.OneFind<SfDataVideoEntryphone>((sfdve) => sfdve.SystemFunctionDataId == sf.Id);

                                                if (cameraPassword != null)
                                                {
                                                    sf.Location.Password = cameraPassword;
                                                }

                                                sf.Name = sf.Location.SystemFunctionData.Name;

                                                realm.Write(() =>
                                                {
                                                    realm.Add(sf, true);
                                                });
                                                LogBroker.Instance.TraceDebug("Writed sf");
                                            }
                                        });

                                        ConnectionSetupService.Instance.SfGateways.AddRange(sfs);
                                        ConnectionSetupService.Instance.SfGateways.AddRange(alarms);

                                        LogBroker.Instance.TraceDebug("Finish parsing infoDiscovery for links and gateways " +
                                                                                        $"**ON ThreadID: {Thread.CurrentThread.ManagedThreadId} **");

                                        return (Duid, token);
                                    });


                }

                if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_ADMIN]) ?? false)
                {
                    confSub = ConfDiscovery(this.EndPointType, this.EndPointType == GatewayTypes.MCM3 || deleteSfs)
                             .SelectMany(async (sfDiscoveryResponse) =>
                             {
                                 ConnectionSetupService.Instance.MachineType = sfDiscoveryResponse.MachineType;

                                 LogBroker.Instance.TraceDebug("Start parsing configDiscovery for configurations " +
                                                                               $"**ON ThreadID: {Thread.CurrentThread.ManagedThreadId} **");

                                 ContactParser contactParser = new ContactParser(sfDiscoveryResponse.ParseChildsList(), this.EndPointType);

                                 contactParser.DoParseContacts(out List<SystemFunctionData> automationSlots,
                                                                                            out List<SfDataCondition> conditions,
                                                                                            out List<SfDataSchedulerTimer> schedulerTimers,
                                                                                            out List<MacroFunctionStep> macroSteps,
                                                                                            out List<MacroFunction> scenarios);

                                 RealmRepository.GetRealmSynchronously((Realm realm) =>
                                {
                                    foreach (var automation in automationSlots)
                                    {
                                        automation.Write(realm);
                                    }

                                    foreach (var scenario in scenarios)
                                    {
                                        realm.Write(() =>
                                        {
                                            realm.Add(scenario, true);
                                        });
                                    }

                                    foreach (var macroStep in macroSteps)
                                    {
                                        realm.Write(() =>
                                        {
                                            realm.Add(macroStep, true);
                                        });
                                    }

                                    foreach (var condition in conditions)
                                    {
                                        realm.Write(() =>
                                        {
                                            realm.Add(condition, true);
                                        });
                                    }

                                    foreach (var schedulerTimer in schedulerTimers)
                                    {
                                        realm.Write(() =>
                                        {
                                            realm.Add(schedulerTimer, true);
                                        });

                                        if (schedulerTimer.Scenario != null)
                                        {
                                            realm.Write(() =>
                                            {
                                                realm.Add(schedulerTimer.Scenario, true);
                                            });
                                        }
                                    }
                                });

                                 LogBroker.Instance.TraceDebug("Finish parsing configDiscovery for configurations " +
                                                                               $"**ON ThreadID: {Thread.CurrentThread.ManagedThreadId} **");

                                 return (Duid, token);
                             });
                }

                if (sfDiscoverSub != null &&
                    confSub != null)
                {
                    finalSub = sfDiscoverSub.SelectMany(confSub);
                }
                else if (sfDiscoverSub != null)
                {
                    finalSub = sfDiscoverSub;
                }
                else if (confSub != null)
                {
                    finalSub = confSub;
                }

                finalSub = (finalSub ??
                           Observable.Return<(string, string)>((this.Duid, this.Token)))
                           .SelectMany(async (arg) =>
                           {
                               return arg;
                           });

                switch (this.EndPointType)
                {
                    case GatewayTypes.VSC6280:
                    case GatewayTypes.VSC6284:

                        if (this.EndPointType == GatewayTypes.VSC6284)
                        {
                            if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_MEDIA]) == false)
                            {
                                Realm realm = ByMeRealmProvider.GetRealm();

                                List<SfDataVideoEntryphone> video = realm.GetAllVideoentryphone().Where((sf) => sf.Sftype != "SF_Digital_Camera").ToList();
                                List<SystemFunctionData> sfs = realm.GetActuatorAccessSip().ToList();
                                List<SystemFunctionData> sfa = realm.GetActuatorAutomationSip().ToList();
                                List<SystemFunctionData> sfl = realm.GetActuatorLightsSip().ToList();

                                try
                                {
                                    realm.Write(() =>
                                    {
                                        foreach (SfDataVideoEntryphone sf in video)
                                        {
                                            sf.RemoveFromDb(realm);
                                        }

                                        foreach (SystemFunctionData sf in sfs)
                                        {
                                            sf.RemoveFromDb(realm);
                                        }

                                        foreach (SystemFunctionData sf in sfa)
                                        {
                                            sf.RemoveFromDb(realm);
                                        }

                                        foreach (SystemFunctionData sf in sfl)
                                        {
                                            sf.RemoveFromDb(realm);
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Utils.TraceException(ex);
                                }
                                finally
                                {
                                    video.TryDispose();
                                    sfs.TryDispose();
                                    sfa.TryDispose();
                                    sfl.TryDispose();
                                    realm.TryDispose();
                                }
                            }
                        }

                        if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_MEDIA]) ?? false)
                        {
                            finalSub = (finalSub ??
                                        Observable.Return<(string, string)>((this.Duid, this.Token)))
                                         .SelectMany((argil) => InfoDiscoveryIlv(argil.Item1, argil.Item2))
                                         .SelectMany(async (ambientDiscoveryResponseILV) =>
                                         {
                                             InfoDiscoveryIlvAction(this.Duid, ambientDiscoveryResponseILV);

                                             return (this.Duid, token);
                                         });
                        }
                        else
                        {
                            finalSub = (finalSub ??
                                        Observable.Return<(string, string)>((this.Duid, this.Token)))
                                        .Select((arg) =>
                                        {
                                            ConditonDiscoveryIlv(arg.Item1, arg.Item2);

                                            return (arg.Item1, arg.Item2);
                                        });
                        }
                        break;

                    case GatewayTypes.MCM:

                        if (permissionCategories != null)
                        {
                            finalSub = (finalSub ??
                                      Observable.Return<(string, string)>((this.Duid, this.Token)))
                                      .SelectMany((argmcm) => InfoDiscoveryMcm(argmcm.Item1, argmcm.Item2))
                                      .SelectMany(async (ambientDiscoveryResponseMcm) =>
                                      {
                                          InfoDiscoveryMcmAction(this.Duid, ambientDiscoveryResponseMcm);

                                          return (this.Duid, token);
                                      });
                        }
                        else
                        {
                            finalSub = (finalSub ??
                                        Observable.Return<(string, string)>((this.Duid, this.Token)))
                                        .Select((arg) =>
                                        {
                                            ConfDiscoveryMcm(arg.Item1, arg.Item2);

                                            return (arg.Item1, arg.Item2);
                                        });
                        }
                        break;

                    case GatewayTypes.MCM3:
                        if (permissionCategories != null)
                        {
                            finalSub = (finalSub ??
                                        Observable.Return<(string, string)>((this.Duid, this.Token)))
                                        .SelectMany(async (arg) =>
                                        {
                                            (string duid2, string ipcToken2) = arg;

                                            AmbientDiscoveryResponse ambientDiscoveryResponseMcm3 = await ByMeLib.Connections.IpcClient.InfoDiscoverMcm3(duid2, ipcToken2);

                                            InfoDiscoveryMcm3Action(duid2, ambientDiscoveryResponseMcm3);

                                            return (duid2, ipcToken2);
                                        });
                        }
                        else
                        {
                            finalSub = (finalSub ??
                                        Observable.Return<(string, string)>((this.Duid, this.Token)))
                                        .Select((arg) =>
                                        {
                                            ConfDiscoveryMcm3(arg.Item1, arg.Item2);

                                            return (arg.Item1, arg.Item2);
                                        });
                        }
                        break;

                    case GatewayTypes.VSCSERVER:
                        if (!string.IsNullOrEmpty(DataManager.Instance.AccessCodeByAlarm))
                        {
                            finalSub = (finalSub ??
                                     Observable.Return<(string, string)>((this.Duid, this.Token)))
                                     .SelectMany(async (arg) =>
                                     {
                                         (string duid2, string ipcToken2) = arg;

                                         await InfoDiscoveryVscServer(duid2, ipcToken2);

                                         return (duid2, ipcToken2);
                                     });
                        }
                        break;
                }

                this.StreamSub = finalSub.Subscribe((arg) =>
                                {
                                }, async (ex) =>
                                {
                                    this.IpcError(ex);

                                    Detach(DetachAction.StopStream)
                                    .Subscribe(_ => ManagedDisconnect(),
                                               __ => ManagedDisconnect());
                                });
            }
            catch (Exception err)
            {
                this.IpcError(err);
                this.ManagedDisconnect();
            }
        }

        public async Task IpcConnectFromOndemandAttach(int reason,
                                                       ConcurrentObservableCollection<IpcClient> connectedGateways,
                                                       ConcurrentObservableCollection<IpcClient> connectingGateways,
                                                       Action<SFDiscoveryResponse> subAction,
                                                       string password)
        {
            bool deleteSfs = reason == ReasonOndemandAttach.ChDe_Global_TimeOnline ||
                             reason == ReasonOndemandAttach.ChDe_UnlockFault_TimeOnline ||
                             reason == ReasonOndemandAttach.ChDe_PlantHashChange_TimeOnline ||
                             reason == ReasonOndemandAttach.ChDe_BackgroundTask_TimeOnline ||
                             reason == ReasonOndemandAttach.ChDe_CheckPairing_TimeOnline ||
                             reason == ReasonOndemandAttach.ChDe_CloseApp ||
                             reason == ReasonOndemandAttach.ChDe_UnlockApp;

            try
            {
                LogBroker.Instance.TraceDebug($"OndemandAttach invoked for {Duid} by reason {reason}");

                if (UserManager.UserManager.Instance.CurrentUser == null)
                {
                    throw new ByMeIpcErrorException("CurrentUser is null",
                                                           (int)ErrorType.EnumUserNotValid);
                }

                AttachResponse attachResponse = await Observable.SingleOrDefaultAsync(OnDemandAttach(password));

                if (attachResponse == null)
                {
                    LogBroker.Instance.TraceError("AttachResponse is null");
                    this.ManagedDisconnect();
                    return;
                }

                LogBroker.Instance.TraceDebug("AttachOndemand response");

                GatewayResult gatewayResult = attachResponse.Result.FirstOrDefault();

                string newPlantHash = gatewayResult?.Serverinfo.Hash;
                if (!newPlantHash?.Equals(this.PlantHash) ?? true)
                {
                    LogBroker.Instance.TraceDebug($"PlantHash changed for {this.Duid} - " +
                                                        $"NewHash = {newPlantHash}, " +
                                                        $"OldPlant = {this.PlantHash}");
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"PlantHash not changed for {this.Duid} - " +
                                                        $"PlantHash = {this.PlantHash}");
                }

                string model = gatewayResult?.Serverinfo?.Model;

                this.EndPointType = GatewayTypes.MCM;
                if (model != null)
                {
                    this.EndPointType = Gateway.ParseGatewayType(model);
                }

                string[] permissionCategories = gatewayResult?.Sfcategory;

                this.SipData = gatewayResult?.Sipdata;

                string dictionaryHash = gatewayResult?.Serverinfo?.DictionaryHash;
                LogBroker.Instance.TraceDebug($"Gateway {this.Duid}, DictionaryHash: {dictionaryHash}");

                string token = attachResponse.Result[0].Token;
#if (__IOS__)
                Async.CreateNewTask(() =>
                {
                    this.stream = this.InitializeUdpManager().Result;
                    this.Representatives = (int)Representatives.BRIDGE;
                }).Await();
#endif

                IObservable<(string, string)> finalSub = null;
                IObservable<(string, string)> sfDiscoverSub = null;
                IObservable<(string, string)> confSub = null;

                if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_MEDIA]) ?? false)
                {
                    sfDiscoverSub = InfoDiscovery(this.EndPointType)
                                    .SelectMany(async (sfDiscoveryResponse) =>
                                    {
                                        LogBroker.Instance.TraceDebug($"Stream subscription called for {Duid}");

                                        connectedGateways.Add(this);

                                        bool addedToConnectedGateway = connectedGateways.Any((ipc) => ipc.Duid == Duid);

                                        LogBroker.Instance.TraceDebug($"{Duid} addedToConnectedGateway = {addedToConnectedGateway}");

                                        if (addedToConnectedGateway)
                                        {
                                            connectingGateways.Remove(this);

                                            ConnectionSetupService.Instance.ExpireReasonStorage
                                                                 .Where((item) => item.Item1 == Duid)
                                                                 .ToList()
                                                                 .ForEach((item) =>
                                                                 {
                                                                     ConnectionSetupService.Instance.ExpireReasonStorage.Remove(item);

                                                                     LogBroker.Instance.TraceDebug($"ExpireStorage: reason = {item.Item2} for {item.Item1} managed");
                                                                 });

                                            LogBroker.Instance.TraceDebug($"KeepAlive for {Duid}");
                                            SendKeepAlive();

                                            LogBroker.Instance.TraceDebug($"Changestatus for {Duid}");
                                            RegisterChangeStatusReceiver();

                                            LogBroker.Instance.TraceDebug($"Expire for {Duid}");
                                            RegisterExpireStatusReceiver();

                                            subAction(sfDiscoveryResponse);
                                        }
                                        else
                                        {
                                            LogBroker.Instance.TraceDebug($"ReuseConnection and addedToConnectedGateway are false for {Duid}");
                                            this.ManagedDisconnect(connectedGateways, connectingGateways);
                                        }
                                        return (Duid, token);
                                    });
                }

                if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_ADMIN]) ?? false)
                {
                    confSub = ConfDiscovery(this.EndPointType, this.EndPointType == GatewayTypes.MCM2 || deleteSfs)
                              .SelectMany(async (sfDiscoveryResponse) =>
                              {
                                  LogBroker.Instance.TraceDebug("Start parsing configDiscovery for configurations " +
                                                     $"ON ThreadID: {Thread.CurrentThread.ManagedThreadId} ");

                                  ContactParser contactParser = new ContactParser(sfDiscoveryResponse.ParseChildsList(), this.EndPointType);

                                  contactParser.DoParseContacts(out List<SystemFunctionData> automationSlots,
                                                                                             out List<SfDataCondition> conditions,
                                                                                             out List<SfDataSchedulerTimer> schedulerTimers,
                                                                                             out List<MacroFunctionStep> macroSteps,
                                                                                             out List<MacroFunction> scenarios);
                                  LogBroker.Instance.TraceDebug("Writing parsed data for configurations");

                                  RealmRepository.GetRealmSynchronously((Realm realm) =>
                                  {
                                      foreach (var automation in automationSlots)
                                      {
                                          automation.Write(realm);
                                      }

                                      foreach (var scenario in scenarios)
                                      {
                                          realm.Write(() =>
                                          {
                                              realm.Add(scenario, true);
                                          });
                                      }

                                      foreach (var macroStep in macroSteps)
                                      {
                                          realm.Write(() =>
                                          {
                                              realm.Add(macroStep, true);
                                          });
                                      }

                                      foreach (var condition in conditions)
                                      {
                                          realm.Write(() =>
                                          {
                                              realm.Add(condition, true);
                                          });
                                      }

                                      foreach (var schedulerTimer in schedulerTimers)
                                      {
                                          realm.Write(() =>
                                          {
                                              realm.Add(schedulerTimer, true);
                                          });

                                          if (schedulerTimer.Scenario != null)
                                          {
                                              realm.Write(() =>
                                              {
                                                  realm.Add(schedulerTimer.Scenario, true);
                                              });
                                          }
                                      }
                                  });

                                  LogBroker.Instance.TraceDebug("Finish parsing configDiscovery for configurations and writed sf");

                                  return (Duid, token);
                              });
                }

                if (sfDiscoverSub != null &&
                    confSub != null)
                {
                    finalSub = sfDiscoverSub.SelectMany(confSub);
                }
                else if (sfDiscoverSub != null)
                {
                    finalSub = sfDiscoverSub;
                }
                else if (confSub != null)
                {
                    finalSub = confSub;
                }

                finalSub = (finalSub ??
                           Observable.Return<(string, string)>((this.Duid, this.Token)))
                           .SelectMany(async (arg) =>
                           {
                               (string duid, string ipcToken) = arg;

                               IObservable<(string, string)> finalSub = Observable.Return<(string, string)>((duid, ipcToken));

                               switch (this.EndPointType)
                               {
                                   case GatewayTypes.VSC6740:
                                   case GatewayTypes.VSC6280:
                                   case GatewayTypes.VSC6284:
                                   default:

                                       if (this.EndPointType == GatewayTypes.VSC6284)
                                       {
                                           if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_MEDIA]) == false)
                                           {
                                               Realm realm = ByMeRealmProvider.GetRealm();

                                               LogBroker.Instance.TraceDebug($"Sfs to delete = {realm.Where<SystemFunctionData>().ToList().Count}");

                                               List<SfDataVideoEntryphone> video = realm.Where<SfDataVideoEntryphone>((sf) => sf.Sftype != "SF_Digital_Camera").ToList();
                                               List<SystemFunctionData> sfs = realm.GetActuatorAccessSip().ToList();
                                               List<SystemFunctionData> sfa = realm.GetActuatorAutomationSip().ToList();
                                               List<SystemFunctionData> sfl = realm.GetActuatorLightsSip().ToList();

                                               try
                                               {
                                                   realm.Write(() =>
                                                   {
                                                       foreach (SfDataVideoEntryphone sf in video)
                                                       {
                                                           sf.RemoveFromDb(realm);
                                                       }

                                                       foreach (SystemFunctionData sf in sfs)
                                                       {
                                                           sf.RemoveFromDb(realm);
                                                       }

                                                       foreach (SystemFunctionData sf in sfa)
                                                       {
                                                           sf.RemoveFromDb(realm);
                                                       }

                                                       foreach (SystemFunctionData sf in sfl)
                                                       {
                                                           sf.RemoveFromDb(realm);
                                                       }
                                                   });
                                               }
                                               catch (Exception ex)
                                               {
                                                   Utils.TraceException(ex);
                                               }
                                               finally
                                               {
                                                   video.TryDispose();
                                                   sfs.TryDispose();
                                                   sfa.TryDispose();
                                                   sfl.TryDispose();
                                                   realm.TryDispose();
                                               }
                                           }
                                       }

                                       if (permissionCategories?.Contains(IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_SYS_MEDIA]) ?? false)
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                        .SelectMany(async (argil) =>
                                                        {
                                                            AmbientDiscoveryResponse ambientDiscoveryResponseILV = await InfoDiscoveryIlv(duid, ipcToken);

                                                            InfoDiscoveryIlvAction(duid, ambientDiscoveryResponseILV);

                                                            return (duid, ipcToken);
                                                        });
                                       }
                                       else
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                       .Select((arg) =>
                                                       {
                                                           ConditonDiscoveryIlv(arg.Item1, arg.Item2);

                                                           return (arg.Item1, arg.Item2);
                                                       });
                                       }
                                       break;

                                   case GatewayTypes.MCM:

                                       if (permissionCategories != null)
                                       {
                                           finalSub = (finalSub ??
                                                     Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                     .SelectMany(async (argmcm) =>
                                                     {
                                                         AmbientDiscoveryResponse ambientDiscoveryResponseMcm = await ByMeLib.Connections.IpcClient.InfoDiscoveryMcm(duid, ipcToken);

                                                         InfoDiscoveryMcmAction(duid, ambientDiscoveryResponseMcm);

                                                         return (duid, ipcToken);
                                                     });
                                       }
                                       else
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                       .Select((arg) =>
                                                       {
                                                           ConfDiscoveryMcm(arg.Item1, arg.Item2);

                                                           return (arg.Item1, arg.Item2);
                                                       });
                                       }
                                       break;

                                   case GatewayTypes.MCM3:
                                       if (permissionCategories != null)
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                       .SelectMany(async (arg) =>
                                                       {
                                                           (string duid, string ipcToken) = arg;

                                                           AmbientDiscoveryResponse ambientDiscoveryResponseMcm3 = await ByMeLib.Connections.IpcClient.InfoDiscoverMcm3(duid, ipcToken);

                                                           InfoDiscoveryMcm3Action(duid, ambientDiscoveryResponseMcm3);

                                                           return (duid, ipcToken);
                                                       });
                                       }
                                       else
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                       .Select((arg) =>
                                                       {
                                                           ConfDiscoveryMcm3(arg.Item1, arg.Item2);

                                                           return (arg.Item1, arg.Item2);
                                                       });
                                       }
                                       break;

                                   case GatewayTypes.VSC:
                                       if (permissionCategories != null)
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                       .SelectMany(async (arg) =>
                                                       {
                                                           (string duid, string ipcToken) = arg;

                                                           await InfoDiscoveryVsc(duid, ipcToken);

                                                           return (duid, ipcToken);
                                                       });
                                       }
                                       else
                                       {
                                           finalSub = (finalSub ??
                                                       Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                       .Select((arg) =>
                                                       {
                                                           ConfDiscoveryVsc(arg.Item1, arg.Item2);

                                                           return (arg.Item1, arg.Item2);
                                                       });
                                       }
                                       break;
                                        
                                   case GatewayTypes.VSCSERVER:
                                       if (!string.IsNullOrEmpty(DataManager.Instance.AccessCodeByAlarm))
                                       {
                                           finalSub = (finalSub ??
                                                    Observable.Return<(string, string)>((this.Duid, this.Token)))
                                                    .SelectMany(async (arg) =>
                                                    {
                                                        (string duid2, string ipcToken2) = arg;

                                                        await InfoDiscoveryVscServer(duid2, ipcToken2);

                                                        return (duid2, ipcToken2);
                                                    });
                                       }
                                       break;
                               }

                               await finalSub;

                               return arg;
                           });


                this.StreamSub = finalSub.Subscribe((arg) =>
                {
                },
                (ex) =>
                {
                    this.IpcError(ex);

                    Detach(DetachAction.StopStream)
                    .Subscribe(a => ManagedDisconnect(connectedGateways, connectingGateways),
                               a => ManagedDisconnect(connectedGateways, connectingGateways));
                });
            }
            catch (Exception err)
            {
                this.IpcError(err);
                Detach(DetachAction.StopStream)
                    .Subscribe(a => ManagedDisconnect(),
                               a => ManagedDisconnect());
            }
        }

        #endregion

        #region Plant methods

        private async Task CheckSipRegisterSwitch()
        {
            if (this.SipCloudRegistered && !this.Connection?.IsCloudConnection == true)
            {
                if (!await (this.IsCloudReachable().ConfigureAwait(false)))
                {
                    LogBroker.Instance.TraceDebug("ONREGISTRATION - Network not reachable, go local");
                    this.SipRegisterByConnectionType();
                }
            }
        }

        #endregion
    }
}
