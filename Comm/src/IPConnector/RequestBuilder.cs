/*
 * Assembles outgoing request objects, one method per protocol function. Each creates the matching
 * request type, copies target and token onto it, attaches argument or parameter objects built from
 * its inputs, and returns it without sending anything. Every request builder except Session ends
 * with RequestSanityCheck, which throws when a non-session request has a null Token.
 * ChangeStatusResponse and ExpireResponse build reply envelopes instead and skip that check. The
 * class has no fields; only Attach is static.
 */
using System;
using System.Collections.Generic;
using Comm.IPConnector.Exceptions;
using Comm.IPConnector.InfoItems;
using Comm.IPConnector.ParamItem;
using Comm.IPConnector.ParamsItem;
using Comm.IPConnector.Request;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector {
    public class RequestBuilder {
        /// <summary>
        /// The Token is never set here; SessionRequest is exempt from the token check anyway. Mode
        /// is always websocket, and useSsl true becomes Requireencryption 1, false becomes 0.
        /// </summary>
        public SessionRequest Session (string target, bool useSsl) {
            SessionRequest request = new SessionRequest ();
            request.Target = target;
            ArgsDescriptor ags = new ArgsDescriptor ();
            CommunicationClientArgs communicationClientArgs = new CommunicationClientArgs ();
            communicationClientArgs.Communicationmode = CommunicationModes.COMM_WEBSOCKET;
            communicationClientArgs.Requireencryption = useSsl ? 1 : 0;
            ags.Communication = communicationClientArgs;
            request.Args.Add (ags);
            return request;
        }

        /// <summary>
        /// Builds one args entry with client info, a communication section and the credentials.
        /// Either isAG or isIoT selects AGProtocolVersion; with both false, ProtocolVersion is
        /// used. Token is not assigned here, so the final check passes only if AttachRequest starts
        /// out with a non-null Token.
        /// </summary>
        public static AttachRequest Attach (string target, string username, string userId, string password, string clienttag, string lang, bool isAG = false, bool isIoT = false) {
            AttachRequest request = new AttachRequest ();
            request.Target = target;
            var ags = new ArgsDescriptor ();
            ClientInfoArgs clientInfoArgs = new ClientInfoArgs ();
            clientInfoArgs.Protocolversion = (isAG || isIoT) ? IpConnectorProtocolInfo.AGProtocolVersion : IpConnectorProtocolInfo.ProtocolVersion;
            clientInfoArgs.Clienttag = clienttag;
            clientInfoArgs.Lang = lang;
            ags.Clientinfo = clientInfoArgs;
            CommunicationClientArgs communicationClientArgs = new CommunicationClientArgs ();
            // The Communication object exists but holds no mode, encryption flag or port, unlike
            // the one Session builds.
            communicationClientArgs.Communicationmode = null;
            communicationClientArgs.Requireencryption = null;
            communicationClientArgs.Ipport = null;
            ags.Communication = communicationClientArgs;
            CredentialArgs credentialArgs = new CredentialArgs ();
            credentialArgs.Username = username;
            credentialArgs.Useruid = userId;
            credentialArgs.Password = password;
            ags.Credential = credentialArgs;
            request.Args.Add (ags);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Adds a single args entry with only Lang set; its other sections stay null.
        /// </summary>
        public RetrieveLangDictionaryRequest RetrieveLangDictionary (string target, string token, string lang) {
            var retrieveLangDictionaryRequest = new RetrieveLangDictionaryRequest {
                Target = target,
                Token = token
            };
            var ags = new ArgsDescriptor ();
            ags.Lang = lang;
            retrieveLangDictionaryRequest.Args.Add (ags);
            RequestSanityCheck (retrieveLangDictionaryRequest);
            return retrieveLangDictionaryRequest;
        }
        /// <summary>
        /// Carries only target and token; no args or params are added.
        /// </summary>
        public AmbientDiscoveryRequest AmbientDiscovery (string target, string token) {
            AmbientDiscoveryRequest ambientDiscoveryRequest = new AmbientDiscoveryRequest ();
            ambientDiscoveryRequest.Target = target;
            ambientDiscoveryRequest.Token = token;
            RequestSanityCheck (ambientDiscoveryRequest);
            return ambientDiscoveryRequest;
        }

        /// <summary>
        /// The category is matched by exact, case-sensitive string equality against the plant and
        /// logic-program entries of SystemFunctionCategory. Only for those two does it add one
        /// DiscoveryParams, appending every id from idAmbients in order, so ids [3, 7] give
        /// Idambient [3, 7]. For other categories idAmbients is never read and may be null. For
        /// these two, a null list makes the foreach throw NullReferenceException, and an empty list
        /// still adds one params entry with no ids.
        /// </summary>
        public SFDiscoveryRequest<DiscoveryParams> SfDiscovery (string target, string token, List<int> idAmbients, string sfCategory) {
            var ags = new ArgsDescriptor {
                Sfcategory = sfCategory
            };
            var request = new SFDiscoveryRequest<DiscoveryParams> {
                Target = target,
                Token = token
            };
            request.Args.Add (ags);
            if (sfCategory == IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_PLANT] ||
                sfCategory == IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_LOGIC_PROGRAM]) {
                var discoveryParams = new DiscoveryParams ();
                foreach (int id in idAmbients) {
                    discoveryParams.Idambient.Add (id);
                }
                request.Params.Add (discoveryParams);
            }
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// The category is fixed to the SF_GW_SAI entry, and passCode becomes Accesscode of a
        /// single params entry.
        /// </summary>
        public SFDiscoveryRequest<DiscoveryParamsByAlarm> SfDiscoveryByAlarm (string target, string token, string passCode) {
            var ags = new ArgsDescriptor {
                Sfcategory = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_SAI]
            };
            SFDiscoveryRequest<DiscoveryParamsByAlarm> request = new SFDiscoveryRequest<DiscoveryParamsByAlarm> {
                Target = target,
                Token = token,
                Args = {
                    ags
                }
            };
            var discoveryParams = new DiscoveryParamsByAlarm {
                Accesscode = passCode
            };
            request.Params.Add (discoveryParams);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Discovery with the SF_GW_CONF category and no params entry.
        /// </summary>
        public SFDiscoveryRequest<DiscoveryParams> SfDicoveryConfGateway (string target, string token) {
            var ags = new ArgsDescriptor () {
                Sfcategory = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_CONF]
            };
            var request = new SFDiscoveryRequest<DiscoveryParams> {
                Target = target,
                Token = token,
                Args = {
                    ags
                }
            };
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Discovery with the SF_GW_INFO category and no params entry.
        /// </summary>
        public SFDiscoveryRequest<DiscoveryParams> SfDicoveryInfoGateway (string target, string token) {
            var ags = new ArgsDescriptor () {
                Sfcategory = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_INFO]
            };
            var request = new SFDiscoveryRequest<DiscoveryParams> {
                Target = target,
                Token = token,
                Args = {
                    ags
                }
            };
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Args = commands replaces the request's list with the caller's own list object. Changes
        /// the caller makes to commands afterwards therefore appear in the request. No params are
        /// added.
        /// </summary>
        public DoActionRequest<Params> DoAction (string target, string token, List<ActionArgs> commands) {
            var request = new DoActionRequest<Params> {
                Target = target,
                Token = token,
                Args = commands
            };
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Same as DoAction, plus one DoActionByAlarmParams whose accesscode is passCode.
        /// </summary>
        public DoActionRequest<DoActionByAlarmParams> DoActionByAlarm (string target, string token, List<ActionArgs> commands, string passCode) {
            var request = new DoActionRequest<DoActionByAlarmParams> {
                Target = target,
                Token = token,
                Args = commands
            };
            var paramsItems = new DoActionByAlarmParams {
                accesscode = passCode
            };
            request.Params.Add (paramsItems);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Args is the caller's list object itself. Register, Unregister and GetStatus differ only
        /// in the request type they create.
        /// </summary>
        public RegisterRequest Register (string target, string token, List<RegisterArgs> SFToRegister) {
            var request = new RegisterRequest {
                Target = target,
                Token = token,
                Args = SFToRegister
            };
            RequestSanityCheck (request);
            return request;
        }

        public UnregisterRequest Unregister (string target, string token, List<RegisterArgs> SFToUnregister) {
            var request = new UnregisterRequest {
                Target = target,
                Token = token,
                Args = SFToUnregister
            };
            RequestSanityCheck (request);
            return request;
        }

        public GetStatusRequest GetStatus (string target, string token, List<RegisterArgs> SFStatus) {
            var request = new GetStatusRequest {
                Target = target,
                Token = token,
                Args = SFStatus
            };
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// User gets the enum value's name via ToString().ToLower(); a member named Abc would be
        /// sent as "abc".
        /// </summary>
        public DetachRequest Detach (string target, string token, DetachAction action) {
            var request = new DetachRequest {
                Target = target,
                Token = token
            };
            var detachArgs = new DetachArgs {
                User = action.ToString ().ToLower ()
            };
            request.Args.Add (detachArgs);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Only target and token are set, yet the token check still applies, so a null token throws
        /// here.
        /// </summary>
        public KeepaliveRequest KeepAlive (string target, string token) {
            var request = new KeepaliveRequest {
                Target = target,
                Token = token
            };
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// The object initializer runs after the CreateSceneArgs constructor. The caller's sflist
        /// and activatorlist therefore replace the empty lists it created, and passing null leaves
        /// those properties null.
        /// </summary>
        public CreateSceneRequest CreateScene (string target, string token, int idAmbient, string name, List<int> sflist, List<ActivatorArgs> activatorlist) {
            var request = new CreateSceneRequest {
                Target = target,
                Token = token,
            };
            var createSceneArgs = new CreateSceneArgs {
                Idambient = idAmbient,
                Name = name,
                Activatorlist = activatorlist,
                Sflist = sflist
            };
            request.Args.Add (createSceneArgs);
            RequestSanityCheck (request);
            return request;
        }
        /// <summary>
        /// Copies every input into one ModifySceneArgs unchanged; idAmbient may be null.
        /// </summary>
        public ModifySceneRequest ModifyScene (string target, string token, int IdsfScene, string name, int? idAmbient, List<int> sflist, List<ActivatorArgs> activatorlist, string lang) {
            var request = new ModifySceneRequest {
                Target = target,
                Token = token,
            };
            var modifySceneArgs = new ModifySceneArgs {
                Idsf = IdsfScene,
                Name = name,
                Idambient = idAmbient,
                Sflist = sflist,
                Lang = lang,
                Activatorlist = activatorlist
            };
            request.Args.Add (modifySceneArgs);
            RequestSanityCheck (request);
            return request;
        }
        /// <summary>
        /// Adds one DeleteSceneArgs holding idsfScene.
        /// </summary>
        public DeleteSceneRequest DeleteScene (string target, string token, int idsfScene) {
            var request = new DeleteSceneRequest {
                Target = target,
                Token = token,
            };
            var deleteSceneArgs = new DeleteSceneArgs {
                Idsf = idsfScene
            };
            request.Args.Add (deleteSceneArgs);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// The log filters go unchanged into a single LogArgs. A params entry holding the access
        /// code, reusing the DoActionByAlarmParams type, is added only when passCode is non-null.
        /// </summary>
        public GetLogRequest GetLog (string target, string token, string passCode, List<string> levels, List<string> categories, long from, long to, int count, int skip) {
            var request = new GetLogRequest {
                Target = target,
                Token = token
            };
            var logArgs = new LogArgs {
                Levels = levels,
                Categories = categories,
                From = from,
                To = to,
                Count = count,
                Skip = skip
            };
            request.Args.Add (logArgs);
            if (passCode != null) {
                var agsAttach = new DoActionByAlarmParams {
                    accesscode = passCode
                };
                request.Params.Add (agsAttach);
            }
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Copies name, type, ambient, device category and device data into one CreateAppArgs.
        /// </summary>
        public CreateAppRequest CreateApp (string target, string token, string appName, string appType, int idAmbient, string deviceCategory, DeviceData deviceData, bool requiredResp) {
            var request = new CreateAppRequest {
                Target = target,
                Token = token
            };
            var createAppArgs = new CreateAppArgs {
                Name = appName,
                AppType = appType,
                IdAmbient = idAmbient,
                DeviceCategory = deviceCategory,
                DeviceData = deviceData
            };
            request.Args.Add (createAppArgs);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Copies the app id, ambient id, name and language into one ModifyAppInfoArgs.
        /// </summary>
        public ModifyAppInfoRequest ModifyAppInfo (string target, string token, int appId, int idAmbient, string appName, string language, bool requiredResp) {
            var request = new ModifyAppInfoRequest {
                Target = target,
                Token = token
            };
            var modifyAppInfoArgs = new ModifyAppInfoArgs {
                AppId = appId,
                IdAmbient = idAmbient,
                Name = appName,
                Language = language
            };
            request.Args.Add (modifyAppInfoArgs);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Copies the app id, action, device category and device data into one
        /// ModifyAppContentArgs.
        /// </summary>
        public ModifyAppContentRequest ModifyAppContent (string target, string token, int appId, string action, string devCategory, DeviceData deviceData, bool requiredResp) {
            var request = new ModifyAppContentRequest {
                Target = target,
                Token = token
            };
            var modifyAppContentArgs = new ModifyAppContentArgs {
                AppId = appId,
                Action = action,
                DeviceCategory = devCategory,
                DeviceData = deviceData
            };
            request.Args.Add (modifyAppContentArgs);
            RequestSanityCheck (request);
            return request;
        }

        /// <summary>
        /// Builds a reply, not a request. Source comes from Info.DeviceSerial, Msgid is set from
        /// msgId, and error goes into Error, where nonzero counts as failure in IsError. No token
        /// check runs, so token may be null.
        /// </summary>
        public ChangeStatusResponse ChangeStatusResponse (string target, string token, int error, string msgId) {
            return new ChangeStatusResponse {
                Source = Info.DeviceSerial,
                Target = target,
                Token = token,
                Error = error,
                Msgid = msgId
            };
        }

        /// <summary>
        /// Unlike ChangeStatusResponse, this sets neither Source nor Msgid, and it also skips the
        /// token check.
        /// </summary>
        public ExpireResponse ExpireResponse (string target, string token, int error) {
            return new ExpireResponse {
                Target = target,
                Token = token,
                Error = error
            };
        }

        #region private methods
        /// <summary>
        /// helper method to check the request before sending it
        /// </summary>
        /// <param name="request"></param>
        static void RequestSanityCheck (IPConnectorRequest request) {
            // A null request and any SessionRequest pass untouched. Every other request must have
            // a non-null Token, or IPConnectorRequestInvalidTokenException is thrown. Only null is
            // rejected, so any non-null string passes.
            if (request != null && !(request is SessionRequest)) {
                if (request.Token == null) {
                    throw new IPConnectorRequestInvalidTokenException ("Token should not be null!");
                }
            }
        }

        #endregion
    }
}
