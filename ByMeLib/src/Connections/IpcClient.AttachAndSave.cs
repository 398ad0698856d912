/*
 * Handles the session work done over the gateway connection: attaching with user credentials,
 * registering to system functions, detaching, sending periodic keep-alives, and watching for
 * gateway requests aimed at this gateway. After an attach, the response is saved to the data
 * layer, and for some gateway models it is also saved to local preferences. That save updates the
 * shared Model and Token state, which later requests such as Detach depend on. Discovery results
 * are written to the database. On MTS devices they are also used to point the device at the
 * gateway as its NTP server and to set its clock, followed by a one-off resync a day later.
 */
namespace ByMeLib.Connections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading.Tasks;

    using ByMeLib.ExtensionsAndUtils;

    using Comm;
    using Constants = ByMeLib.Constants;
    using Comm.IPConnector.Response;
    using Comm.Model;
    using Comm.Common;
    using Comm.IPConnector;
    using Comm.IPConnector.Request;
    using Comm.IPConnector.RequestArgs;
    using Comm.IPConnector.ResponseResult;
    using Element = Comm.IPConnector.Element;

    using ByMeLib.DataModel;
    using Comm.Log;
    using Xamarin.Essentials;

    public sealed partial class IpcClient : IDisposable
    {
        /// <summary>
        /// Attach + Discovery + Register
        /// </summary>
        /// <param name="response">If registering existing connection, pass its SFResponse</param>
        public IObservable<RegisterResponse> Register(SFDiscoveryResponse response = null)
        {
            // With no discovery response there is nothing to register to, so the list stays empty
            // and no request is sent.
            var listRegisterArgs = response != null ? RegisterToAllSystemFunctions(response) : new List<RegisterArgs>();

            // An empty list yields a single default RegisterResponse, so subscribers always get at
            // least one item and a completion even when nothing was sent.
            return listRegisterArgs.Count > 0
                // Each RegisterArgs is sent as its own request; each reply is logged and handed on,
                // and the observable completes once every function has its reply.
                ? listRegisterArgs.Select(registerArgs => Send(registerArgs).Do(LogResponse<RegisterResponse>)).Merge()
                : Observable.Return(new RegisterResponse());
        }

        /// <summary>
        /// Logout is the default action when the caller does not give one.
        /// </summary>
        public IObservable<DetachResponse> Detach(DetachAction action = DetachAction.Logout)
        {
            // Observable.Create builds the request anew on each subscription. Each subscriber
            // therefore sends its own detach using the Token current at that moment, not the one
            // current when Detach was called.
            return Observable.Create<DetachResponse>(observer =>
                                                     {
                                                         var request =
                                                             HelpersExtension.CreateDetachArgs(Token, action);

                                                         // The client description is set on the request
                                                         // before sending; the response is logged, as with
                                                         // Register, and handed on to the subscriber.
                                                         HelpersExtension.TrySetClientDescription(request, Connection);

                                                         return Send(request).Do(IpcClient.LogResponse<DetachResponse>).Subscribe(observer);
                                                     });
        }

        /// <summary>
        /// Nothing is sent until something subscribes. The first keep-alive goes out one full
        /// interval after subscribing, and another follows every interval after that until the
        /// subscription is disposed.
        /// </summary>
        private IObservable<KeepaliveResponse> KeepAlive()
        {
            // Each tick sends its own request, and SelectMany merges all replies into one stream.
            // A slow reply therefore does not hold back the next tick.
            return Observable.Interval(_keepAliveInterval)
                .Select(_ => Send(new KeepaliveArgs(HelpersExtension.defaultTag)))
                .SelectMany(responseObservable => responseObservable.Select(
                                x =>
                                {
                                    LogBroker.Instance.TraceDebug("KeepAlive");
                                    return x;
                                }));
        }

        /// <summary>
        /// Builds a fresh event subscription per subscriber and removes the handler when that
        /// subscriber disposes.
        /// </summary>
        private IObservable<ChangeStatusGatewayRequest> ChangeStatusReceiver()
        {
            // Event args that are not OnGatewayRequestArgs become null through the as cast and are
            // dropped by args?. in the filter. Requests for other gateways are also dropped,
            // comparing the identifier to Duid case-insensitively.
            return Observable.FromEventPattern<EventArgs>(
                handler => Connection.OnGatewayRequestArgs += handler,
                handler => Connection.OnGatewayRequestArgs -= handler)
                .Select(pattern => pattern.EventArgs as OnGatewayRequestArgs)
                .Where(args => args?.Request is ChangeStatusGatewayRequest &&
                               string.Equals(args.GatewayIdentifier, Duid, StringComparison.OrdinalIgnoreCase))
                .Select(args => args.Request as ChangeStatusGatewayRequest);
        }

        /// <summary>
        /// Uses the same filtering as ChangeStatusReceiver but passes on only expire requests for
        /// this gateway.
        /// </summary>
        private IObservable<ExpireGatewayRequest> ExpireReceiver()
        {
            return Observable.FromEventPattern<EventArgs>(
                handler => Connection.OnGatewayRequestArgs += handler,
                handler => Connection.OnGatewayRequestArgs -= handler)
                .Select(pattern => pattern.EventArgs as OnGatewayRequestArgs)
                .Where(args => args?.Request is ExpireGatewayRequest &&
                               string.Equals(args.GatewayIdentifier, Duid, StringComparison.OrdinalIgnoreCase))
                .Select(args => args.Request as ExpireGatewayRequest);
        }

        /// <summary>
        /// Resolves the credentials and language for an attach, then hands them to
        /// IPConnectorBroker.DoAttach and returns its string result. Returns an empty string,
        /// without contacting the gateway, when no user is logged in.
        /// </summary>
        private async Task<string> ExecAttach(bool enDefaultLang = false)
        {
            string password = Mocks.DebugPassword;

            var uiManager = ByMeLib.UserManager.UserManager.Instance;

            var currentUser = uiManager.CurrentUser;

            // The language is worked out before the user check. Passing enDefaultLang forces "en"
            // and skips SetCurrentLang.
            string lang = enDefaultLang ? "en" : SetCurrentLang();

            if (currentUser == null)
            {
                return string.Empty;
            }

            string currentUsername;
            string currentUuid;
            string currentClientType;

            // MTS devices attach with the mock username, the device type name as client type and
            // the device serial as uuid. All other devices use the logged-in user's identity and
            // the app client type.
            if (Constants.UIMeasure.DeviceType.IsMts())
            {
                currentUsername = Mocks.Username;
                currentClientType = Constants.UIMeasure.DeviceType.ToString();
                currentUuid = Info.DeviceSerial;
            }
            else
            {
                currentUsername = currentUser.Username;
                currentUuid = currentUser.Uuid;
                currentClientType = Clients.CLIENT_APP;
            }

            var (serversData, gwxConnections) = ConnectionSetupService.Instance.GetMainPlantGateways();

            // The stored password is looked up by Duid. A gateway entry takes priority over a
            // server entry, so if both match the gateway's password is used.
            var serverData = serversData.FirstOrDefault(g => g.ServerUuid == Duid);
            var gatewayData = gwxConnections.FirstOrDefault(g => g.DeviceUUID == Duid);
            if (gatewayData != null)
            {
                password = gatewayData?.Password;
            }
            else if (serverData != null)
            {
                password = serverData?.Password;
            }

            //probably AG connection with no password
            if(string.IsNullOrEmpty(password))
            {
                password = Mocks.DebugPassword;
            }

            // Both flags come from Model, so they reflect whatever model was saved by the last
            // SetClientParameters call.
            bool isAG = Model.IsAG();
            bool isIoT = Model.IsIoT();

            return await
                       IPConnectorBroker.DoAttach(
                                                  Connection,
                                                  Duid,
                                                  currentUsername,
                                                  currentUuid,
                                                  password,
                                                  currentClientType,
                                                  lang,
                                                  isAG,
                                                  isIoT).ConfigureAwait(false);
        }

        /// <summary>
        /// Differs from ExecAttach in that the caller supplies the password and the language is
        /// always "en". It also has no MTS branch: the logged-in user's name and uuid and the app
        /// client type are always used.
        /// </summary>
        private async Task<string> ExecOnDemandAttach(string password)
        {
            var uiManager = ByMeLib.UserManager.UserManager.Instance;

            var currentUser = uiManager.CurrentUser;

            if (currentUser == null)
            {
                return string.Empty;
            }

            string currentUsername = currentUser.Username;
            string currentUuid = currentUser.Uuid;
            string currentClientType = Clients.CLIENT_APP;
            bool isAG = Model.IsAG();
            bool isIoT = Model.IsIoT();

            return await
                       IPConnectorBroker.DoAttach(
                                                  Connection,
                                                  Duid,
                                                  currentUsername,
                                                  currentUuid,
                                                  password,
                                                  currentClientType,
                                                  "en",
                                                  isAG,
                                                  isIoT).ConfigureAwait(false);
        }

        /// <summary>
        /// Expects a response with at least one Result entry, since Result[0] is read directly both
        /// here and in SetClientParameters.
        /// </summary>
        private void SaveAttachStatus(AttachResponse response)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            LogBroker.Instance.TraceDebug("SaveAttachStatus");
            // The admin flag for the current plant is set only on non-MTS devices, from the first
            // result's user type.
            DataManager.UpdateServer(response);

            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                DataManager.Instance.IsCurrentUserAdminOfCurrentPlant =
                    response.Result[0].Usertype == Comm.IPConnector.UserType.ADMINISTRATOR;
            }

            // This must run before the Model check below, because it replaces Model with the model
            // reported in the response. The check therefore sees the new model, not the one held
            // before the attach.
            SetClientParameters(response);

            if (Model != null)
            {
                // Permissions and protocol version are stored only for AG, AG+ and thermostat
                // models. Both are taken from the first result only.
                if (Model.Equals("AG") || Model.Equals("AG+")
                                       || Gateway.IsThermostat(Model))
                {
                    var plantResult = response?.Result?.FirstOrDefault();

                    SavePermissions(plantResult);
                    SaveProtocolVersion(plantResult);
                }
            }
        }

        /// <summary>
        /// The gateway type is worked out from Model before Model is overwritten. For example, if
        /// Model was "AG" before this call, the type is parsed from "AG" even if the response
        /// reports another model. If the old Model is not a valid model name, the connection keeps
        /// its current type.
        /// </summary>
        private void SetClientParameters(AttachResponse response)
        {
            Gateway.GatewayTypes photoFrameUsed = Gateway.IsValidModel(Model)
                                                      ? Gateway.ParseGatewayType(Model)
                                                      : Connection.GatewayType;

            Connection.GatewayType = photoFrameUsed;
            LogBroker.Instance.TraceDebug($"Model set: {photoFrameUsed}");
            // Model becomes null when the first result carries no server info.
            Model = response.Result[0].Serverinfo?.Model;
            Token = response.Result[0].Token;
        }

        private void SavePermissions(GatewayResult plantResult)
        {
            // The permissions are stored as a JSON array under a key that includes the plant uuid,
            // so each plant keeps its own entry. Nothing is written when the uuid or the list is
            // missing.
            List<string> permissions = plantResult?.Permissions;
            string plantUuid = plantResult?.Serverinfo?.DeviceUID;

            if (plantUuid != null && permissions != null)
            {
                string permissionsJSON = Newtonsoft.Json.JsonConvert.SerializeObject(permissions);
                Preferences.Set($"Permissions_{plantUuid}", permissionsJSON);
            }
        }

        private void SaveProtocolVersion(GatewayResult plantResult)
        {
            // Stored under a per-plant key, only when both the uuid and the version are present;
            // an existing value is overwritten.
            string plantUuid = plantResult?.Serverinfo?.DeviceUID;
            string protocolVersion = plantResult?.Serverinfo?.Protocolversion;

            if (plantUuid != null && protocolVersion != null)
            {
                Preferences.Set($"AGProtocolVersion_{plantUuid}", protocolVersion);
            }
        }

        /// <summary>
        /// Opens a realm for this single call and always disposes it in finally. Any exception from
        /// the update is traced and swallowed, so callers get no sign that the save failed.
        /// </summary>
        private static void SaveSystemFunctions(
            SFDiscoveryResponse response,
            Gateway.GatewayTypes gatewayTypes,
            string sfCategory,
            bool deleteSfs = false)
        {
            var realm = ByMeLib.Database.ByMeRealmProvider.GetRealm(); 
            try
            {
                // Whether the gateway type is a video gateway is passed along as a separate flag.
                // deleteSfs is false unless the caller asks for it.
                DataManager.Instance.UpdateSystemFunction(response, realm, gatewayTypes, sfCategory,
                                                          Gateway.IsVideoGateway(gatewayTypes), deleteSfs);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex);
            }
            finally
            {
                ByMeLib.ExtensionsAndUtils.ObjectExtensions.TryDispose(realm);
            }
        }

        private static void SaveAmbients(AmbientDiscoveryResponse response, Gateway.GatewayTypes gatewayType)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            DataManager.Instance.UpdateAmbients(response, gatewayType);
        }

        /// <summary>
        /// Falls back to "Europe/Rome" when elements is null, when no timezone element exists, or
        /// when its value is null.
        /// </summary>
        private static string GetNtpServerTimezone(IEnumerable<Element> elements)
        {
            return elements?.FirstOrDefault(
                s =>
                    s.Sfetype == "SFE_State_Timezone")?.Value ?? "Europe/Rome";
        }

        /// <summary>
        /// The DateTime element is read as a Unix timestamp and converted in the gateway's
        /// timezone. For example, "abc" or a missing element fails to parse and gives the local
        /// DateTime.Now instead.
        /// </summary>
        private static DateTime GetNtpServerDateTime(IEnumerable<Element> elements)
        {
            bool parsed = long.TryParse(
                elements?.FirstOrDefault(
                    s =>
                        s.Sfetype == "SFE_State_DateTime")?.Value,
                out long res);

            string tmzone = elements?.FirstOrDefault(
                                           s =>
                                               s.Sfetype == "SFE_State_Timezone")?.Value ?? "Europe/Rome";

            return !parsed ? DateTime.Now : ByMeLibUtils.DateTimeFromUnixTimeStamp(res, tmzone);
        }

        /// <summary>
        /// Runs only on MTS devices with a known Gateway. Every exception is traced and swallowed,
        /// so a failure here never interrupts the discovery handling that calls it.
        /// </summary>
        private void TrySyncWithNtpServer(SFDiscoveryResponse resp)
        {
            try
            {
                //Set NTP Server
                if (Constants.UIMeasure.DeviceType.IsMts() && Gateway != null)
                {
                    // Collects the elements of every system function together with each result's
                    // own elements. Union also drops any element that compares equal to one
                    // already taken.
                    var allElements = resp.Result.SelectMany(sfResult =>
                                                             {
                                                                 LogBroker.Instance.TraceDebug(
                                                                     $"NTPSERVER: Result Sfs - {sfResult.Sf.Count} | Elements - {sfResult.Elements.Count}",
                                                                     true);

                                                                 return sfResult.Sf
                                                                     .SelectMany(sfItem => sfItem.Elements)
                                                                     .Union(sfResult.Elements);
                                                             })?.ToList();

                    // isNtpServer is a nullable bool because of the ?. call, which is why it is
                    // compared with == true below. The gateway counts as NTP server when any
                    // element is an NTPServerClient state with value "Server".
                    var isNtpServer = allElements?.Any(
                        sfeState =>
                        {
                            LogBroker.Instance.TraceDebug(
                                $"NTPSERVER SFResult State Type {sfeState?.Sfetype} Equals SFE_State_NTPServerClient? " +
                                $"{sfeState?.Sfetype == "SFE_State_NTPServerClient"}",
                                true);

                            LogBroker.Instance.TraceDebug(
                                $"NTPSERVER SFResult State Value {sfeState?.Value} Equals Server? {sfeState?.Value == "Server"}",
                                true);

                            return sfeState?.Sfetype == "SFE_State_NTPServerClient" &&
                                   sfeState?.Value == "Server";
                        });

                    LogBroker.Instance.TraceDebug(
                        $"NTPSERVER: isNtpServer? {isNtpServer} | Result {resp.Result.Count}",
                        true);

                    if (isNtpServer == true)
                    {
                        LogBroker.Instance.TraceDebug("Is Ntp Server", true);

                        // The outcome is only logged. The clock is set below whether setting the
                        // NTP server succeeded, was already set or failed.
                        NtpServer.NtpServerSetResponse ntpServerResponse =
                            Xamarin.Forms.DependencyService.Get<Interfaces.IApplicationLauncher>().SetNtpServer(Gateway.Address);

                        if (ntpServerResponse == NtpServer.NtpServerSetResponse.Success)
                        {
                            LogBroker.Instance.TraceDebug(
                                $"Ntp server is {Gateway.Address} - Model: {Gateway.Model}",
                                true);
                        }
                        else if (ntpServerResponse == NtpServer.NtpServerSetResponse.AlreadySet)
                        {
                            LogBroker.Instance.TraceDebug(
                                $"Keeping Ntp server {Gateway.Address} - Model: {Gateway.Model}",
                                true);
                        }
                        else if (ntpServerResponse == NtpServer.NtpServerSetResponse.Fail)
                        {
                            LogBroker.Instance.TraceDebug(
                                $"Failed setting {Gateway.Address} as Ntp Server",
                                true);
                        }

                        LogBroker.Instance.TraceDebug("Getting DataTime", true);
                        DateTime serverTime = GetNtpServerDateTime(allElements);
                        LogBroker.Instance.TraceDebug($"DateTime is {serverTime}", true);

                        string serverTmz = GetNtpServerTimezone(allElements);
                        LogBroker.Instance.TraceDebug($"PRE - Time set to: {serverTime} - Timezone: {serverTmz}", true);
                        // The date and timezone both come from the same discovery elements. If the
                        // timestamp could not be read, the device's own current time is written
                        // back.
                        Xamarin.Forms.DependencyService.Get<Interfaces.IDeviceInfoManager>()
                                         .TrySetDateTime(serverTime, serverTmz);
                        LogBroker.Instance.TraceDebug(
                            $"POST - Time set to: {serverTime} - Timezone: {serverTmz}",
                            true);
                        // Called only after a successful match, so devices that are not NTP
                        // clients of this gateway never schedule a resync.
                        StartResyncTimer();
                    }
                }
            }
            catch (Exception e)
            {
                Utils.TraceException(e, true);
            }
        }

        /// <summary>
        /// Any earlier timer is disposed first, so at most one resync is pending per client.
        /// </summary>
        private void StartResyncTimer()
        {
            _resyncTimeoutDisposable?.TryDispose();
            _resyncTimeoutDisposable = null;

            // The action disposes its own timer after the first resync. Each StartResyncTimer call
            // therefore triggers exactly one resync, one day later, not a daily repeat.
            var resyncTimeoutAction = new Action(
                () =>
                {
                    ByMeLibUtils.ResyncNtpServerInfo();
                    _resyncTimeoutDisposable?.TryDispose();
                    _resyncTimeoutDisposable = null;
                });

            // Each tick hands the work to the thread pool through Task.Run, so the resync does not
            // run on the timer's callback thread.
            _resyncTimeoutDisposable = Observable.Interval(TimeSpan.FromDays(1))
                .Subscribe((_) => Task.Run(resyncTimeoutAction));
        }
    }
}
