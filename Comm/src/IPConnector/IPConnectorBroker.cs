using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Comm.Common;
using Comm.IPConnector.Request;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.ParamItem;
using Comm.IPConnector.Response;
using Comm.IPConnector.ParamsItem;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Websocket;
using Xamarin.Essentials;
using Action = System.Action;

namespace Comm.IPConnector
{
    public class IPConnectorBroker
    {
        #region SINGLETON

        private static IPConnectorBroker _instance;

        /// <summary>
        /// Created on first access and kept in a static field. Every event lives on this one
        /// instance, so subscribers and the code calling HandleResponse must both go through
        /// Instance.
        /// </summary>
        public static IPConnectorBroker Instance => _instance ?? (_instance = new IPConnectorBroker());

        #region RequestDelegate

        /// <summary>
        /// Session is the only delegate declared with OnResponseArgs directly.
        /// </summary>
        public delegate void IPConnectorBroker_OnSessionResponse(object sender, OnResponseArgs e);

        /// <summary>
        /// Apart from the session delegate, these take plain EventArgs, while the handlers pass
        /// OnResponseArgs or OnGatewayRequestArgs; subscribers must cast to reach the response or
        /// request.
        /// </summary>
        public delegate void IPConnectorBroker_OnAttachResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnChangeStatusRequest(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnAmbientDiscoveryResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnCreateSceneResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnDeleteSceneResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnDetachResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnDoActionResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnError(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnExpireRequest(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnGetLogResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnGetStatusResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnKeepAliveResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnModifySceneResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnRegisterResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnRetrieveLangDictionaryResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnSFDiscoveryResponse(object sender, EventArgs e);

        public delegate void IPConnectorBroker_OnUnregisterResponse(object sender, EventArgs e);

        public delegate void IpConnectorBroker_OnCreateAppResponse(object sender, EventArgs e);

        public delegate void IpConnectorBroker_OnModifyAppContentResponse(object sender, EventArgs e);

        public delegate void IpConnectorBroker_OnModifyAppInfoResponse(object sender, EventArgs e);

        #endregion

        /// <summary>Raised with OnResponseArgs for every parsed response, before its typed event.</summary>
        public event EventHandler<EventArgs> OnResponse;
        public event IPConnectorBroker_OnSessionResponse OnSession;
        public event IPConnectorBroker_OnAttachResponse OnAttach;
        public event IPConnectorBroker_OnAmbientDiscoveryResponse OnAmbientDiscovery;
        public event IPConnectorBroker_OnSFDiscoveryResponse OnSfDiscovery;
        public event IPConnectorBroker_OnRegisterResponse OnRegister;
        public event IPConnectorBroker_OnUnregisterResponse OnUnregister;
        public event IPConnectorBroker_OnDoActionResponse OnDoAction;
        public event IPConnectorBroker_OnGetStatusResponse OnGetStatus;
        public event IPConnectorBroker_OnDetachResponse OnDetach;
        public event IPConnectorBroker_OnKeepAliveResponse OnKeepAlive;
        public event IPConnectorBroker_OnCreateSceneResponse OnCreateScene;
        public event IPConnectorBroker_OnModifySceneResponse OnModifyScene;
        public event IPConnectorBroker_OnDeleteSceneResponse OnDeleteScene;
        public event IPConnectorBroker_OnGetLogResponse OnGetLog;
        public event IpConnectorBroker_OnCreateAppResponse OnCreateApp;
        public event IpConnectorBroker_OnModifyAppInfoResponse OnModifyAppInfo;
        public event IpConnectorBroker_OnModifyAppContentResponse OnModifyAppContent;
        public event IPConnectorBroker_OnRetrieveLangDictionaryResponse OnRetrieveLangDictionary;
        /// <summary>
        /// Shares the SF discovery delegate and fires for every SF discovery response, always
        /// before OnSfDiscovery.
        /// </summary>
        public event IPConnectorBroker_OnSFDiscoveryResponse OnSfDiscoveryByAlarm;
        /// <summary>
        /// Raised for a request the gateway initiates; the matching reply is sent with
        /// DoChangeStatusResponse.
        /// </summary>
        public event IPConnectorBroker_OnChangeStatusRequest OnChangeStatus;
        /// <summary>
        /// Raised for a request the gateway initiates; the matching reply is sent with
        /// DoExpireResponse.
        /// </summary>
        public event IPConnectorBroker_OnExpireRequest OnExpire;


        #endregion

        /// <summary>
        /// One builder serves every sender in this class, static or instance. Attach is the
        /// exception: it calls a static RequestBuilder method instead.
        /// </summary>
        private static readonly RequestBuilder Builder = new RequestBuilder();


        #region PUBLISHER

        /**Task methods for IPV2 and above*/
        /// <summary>
        /// Start Session request with IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="useSsl">Using SSL</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoSession(WebSocketConnection connection, string target, bool useSsl)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.Session(target, useSsl);
            // Both the built request and the connection must be non-null; otherwise the failure is
            // logged and a fixed error text is returned in place of a msg id. Callers that match
            // replies by id must not treat that text as an id.
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                // The task is already completed when returned: the send has happened synchronously
                // on the calling thread.
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform Session");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Start Attach request with IPConnector. Is used with Login.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="username">Username of user</param>
        /// <param name="userId">Real userId</param>
        /// <param name="password">Password of user</param>
        /// <param name="clienttag">Client Device Id</param>
        /// <param name="lang">Client Language</param>
        /// <param name="isAG">is attach for AG</param>
        /// <param name="isIoT">is standard attach, but important for close rele</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoAttach(WebSocketConnection connection, string target, string username,
            string userId, string password, string clienttag, string lang, bool isAG = false, bool isIoT = false)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            // Attach is built by a static RequestBuilder method rather than through Builder.
            var req = RequestBuilder.Attach(target, username, userId, password, clienttag, lang, isAG, isIoT);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform Attach");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Request for retrieveLangDictionary. Used for add/modify application
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target"></param>
        /// <param name="token">IPConnector token of user</param>
        /// <param name="lang">Client Language</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoRetrieveLangDictionary(WebSocketConnection connection, string target, string token,
            string lang)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.RetrieveLangDictionary(target, token, lang);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform RetrieveLangDictionary");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Request of ambient discovery
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target"></param>
        /// <param name="token">IPConnector token of user</param>
        /// <returns></returns>
        public static Task<string> DoAmbientdiscovery(WebSocketConnection connection, string target, string token)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.AmbientDiscovery(target, token);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform AmbientDiscovery");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Perform Send<SFDiscoveryRequest> operation on IPConnector. /// WARNING /// --- Result if you search with Gateway categories will be * W A R N I N G * empty  else you will receive * W A R N I N G * somethings /// WARNING ///
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoSfDiscovery_ConfGateway(WebSocketConnection connection, string target,
            string token)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.SfDicoveryConfGateway(target, token);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform SFUsersDiscovery");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Perform Send<SFDiscoveryRequest> operation on IPConnector. Used to get Service function by InfoGateway
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoSfDiscovery_InfoGateway(WebSocketConnection connection, string target,
            string token)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.SfDicoveryInfoGateway(target, token);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform SFUsersDiscovery");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }


        /// <summary>
        /// Perform Send<SFDiscoveryRequest> operation on IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="ambients">Ambient Ids</param>
        /// <param name="sfCategory">Category of SF</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoSfDiscovery(WebSocketConnection connection, string target, string token,
            List<int> ambients, string sfCategory)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            // The ambient ids and category go to the builder unchanged; this method adds no checks
            // on them.
            var req = Builder.SfDiscovery(target, token, ambients, sfCategory);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform SFDiscovery");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Perform Send<SFDiscoveryRequest> operation on IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="passCode">Code</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoSFDiscovery_ByAlarm(WebSocketConnection connection, string target, string token,
            string passCode)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            // The passCode is handed to the builder for the alarm discovery; the reply comes back
            // through both SF discovery events.
            var req = Builder.SfDiscoveryByAlarm(target, token, passCode);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform SFDiscovery");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Perform Send<DoActionRequest<Params>> or Send<DoActionRequest<DoActionByAlarmParams>> operation on IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="commands">Actions to perform on Service Functions</param>
        /// <param name="passCode">Alarm passCode</param>
        /// <param name="logOnMqtt">Log the message on send</param>
        /// <returns>MsgId of request</returns>
        public static String DoAction(WebSocketConnection connection, string target, string token,
            List<ActionArgs> commands, string passCode, bool logOnMqtt = true)
        {
            // A null or empty passCode picks the plain action request; any other value sends the
            // alarm variant, which carries the passCode.
            if (String.IsNullOrEmpty(passCode))
            {
                DoActionRequest<Params> request = Builder.DoAction(target, token, commands);
                if (request != null && connection != null)
                {
                    // The plain request is serialized and sent on a pool thread, so the msg id is
                    // returned before the message is sent, and an exception from serializing or
                    // sending is not seen by the caller.
                    Task.Run(() =>
                    {
                        // Running inside the task, this check looks at the pool thread, not the
                        // thread that called DoAction.
                        Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
                        string doAction = JsonKungFoo.SerializeRequest(request);
                        // logOnMqtt is forwarded to Send on both paths and defaults to true.
                        connection.Send(doAction, logOnMqtt);
                    });
                    return request.Msgid;
                }

                Error("IPConnectorBroker: Could not perform DoAction");
                return "Not a valid msgId - Error";
            }

            DoActionRequest<DoActionByAlarmParams> requestByAlarm =
                Builder.DoActionByAlarm(target, token, commands, passCode);
            if (requestByAlarm != null && connection != null)
            {
                // Unlike the plain path, the alarm path sends on the calling thread before
                // returning.
                var doAction = JsonKungFoo.SerializeRequest(requestByAlarm);
                connection.Send(doAction, logOnMqtt);
                return requestByAlarm.Msgid;
            }

            Error("IPConnectorBroker: Could not perform DoActionByAlarm");
            return "Not a valid msgId - Error";
        }


        /// <summary>
        /// Perform Send<GetStatusRequest> operation on IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="SFGetStatus">List of Sf whose status is requested</param>
        public static void DoGetStatus(WebSocketConnection connection, string target, string token,
            List<RegisterArgs> SFGetStatus)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.GetStatus(target, token, SFGetStatus);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform GetStatus");
            return;
        }


        /// <summary>
        /// Perform register on listSf argument. Used by RealTime Activator
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="SFToRegister">List of Sf to register</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoRegister(WebSocketConnection connection, string target, string token,
            List<RegisterArgs> SFToRegister)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.Register(target, token, SFToRegister);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform Register");

            return Task.FromResult<string>("Not a valid msgId - Error");
        }


        /// <summary>
        /// Perform unregister on listSf argument. Used by RealTime Activator
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="SFToUnregister">List of Sf to unregister</param>
        public static void DoUnregister(WebSocketConnection connection, string target, string token,
            List<RegisterArgs> SFToUnregister)
        {
            // Like GetStatus, this returns nothing, so the outcome arrives only through
            // OnUnregister.
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.Unregister(target, token, SFToUnregister);

            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform Unregister");
            return;
        }


        /// <summary>
        /// Perform Detach/Unregister request on IPConnector. Logout user
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <returns>MsgId of request</returns>
        public static Task<string> DoDetach(WebSocketConnection connection, string target, string token,
            DetachAction action = DetachAction.Logout)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            // With no action given, the detach is sent as a logout.
            var req = Builder.Detach(target, token, action);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return Task.FromResult<string>(req.Msgid);
            }

            Error("IPConnectorBroker: Could not perform Detach");
            return Task.FromResult<string>("Not a valid msgId - Error");
        }

        /// <summary>
        /// Perform KeepAlive request on IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        public static Task<(bool, string)> DoKeepAlive(WebSocketConnection connection, string target, string token)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var req = Builder.KeepAlive(target, token);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                // Keepalive is the only sender that hands back Send's boolean result, paired with
                // the msg id. A false with the error text means no request was built or no
                // connection was given.
                return Task.FromResult<(bool, string)>((connection.Send(jsonObject), req.Msgid));
            }

            Error("IPConnectorBroker: Could not perform KeepAlive");
            return Task.FromResult<(bool, string)>((false, "Not a valid msgId - Error"));
        }


        /// <summary>
        /// Perform Create Scene functions or Activator
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="idAmbient">Id of Ambient on which to create Scene</param>
        /// <param name="name">Scene Name</param>
        /// <param name="sflist">System user's id on which to do action</param>
        /// <param name="activatorlist">Activator action used to Activate</param>
        public static void DoCreateScene(WebSocketConnection connection, string target, string token, int idAmbient,
            string name, List<int> sflist, List<ActivatorArgs> activatorlist)
        {
            // There is no thread check, no log and no msg id here: when the request or connection
            // is null nothing is sent, and the outcome of a send arrives only through
            // OnCreateScene.
            var req = Builder.CreateScene(target, token, idAmbient, name, sflist, activatorlist);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
            }
        }

        /// <summary>
        /// Perform Modify Scene functions or Activator
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="idsfScene">Id of Scene or Activator to Modify</param>
        /// <param name="name">Name of Scene or Activator to Modify</param>
        /// <param name="idAmbient">(Optional) Id of Ambient on which to move Activator or Scene</param>
        /// <param name="sflist">(Optional) List of System or User Sf that must to be added</param>
        /// <param name="activatorlist">(Optional) List of action performed by Activator or Scene</param>
        /// <param name="language">(Optional) Language of Name on which to create Activator or Scene</param>
        public static void DoModifyScene(WebSocketConnection connection, string target, string token, int idsfScene,
            string name, int? idAmbient, List<int> sflist, List<ActivatorArgs> activatorlist, String language)
        {
            // As with scene creation, a null request or connection is neither logged nor reported;
            // the outcome of a send arrives only through OnModifyScene.
            var req = Builder.ModifyScene(target, token, idsfScene, name, idAmbient, sflist, activatorlist,
                language);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
            }
        }


        /// <summary>
        /// Perform Delete Scene functions or Activator
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="idsfScene">Id of Scene or Activator to Delete</param>
        /// <returns>MsgId of request</returns>
        public static string DoDeleteScene(WebSocketConnection connection, string target, string token, int idsfScene)
        {
            var req = Builder.DeleteScene(target, token, idsfScene);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return req.Msgid;
            }

            Error("IPConnectorBroker: Could not perform Delete");
            return "Not a valid msgId - Error";
        }

        /// <summary>
        /// Perform GetLog functions on IPConnector
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of Attach/Login of user</param>
        /// <param name="passCode">Alarm passCode</param>
        /// <param name="levels">(Optional) Level of log</param>
        /// <param name="categories">(Optional) Category of log</param>
        /// <param name="from">(Optional) Start Timestamp of log</param>
        /// <param name="to">(Optional) End Timestamp of log</param>
        /// <param name="count">(Optional) Number maximum of result</param>
        /// <param name="skip">(Optional) skip value</param>
        /// <returns>MsgId of request</returns>

        public string DoGetLog(WebSocketConnection connection, string target, string token, string passCode,
            List<string> levels = null, List<string> categories = null, long from = 0, long to = 0, int count = 250,
            int skip = 0)
        {
            // A zero end means now, as whole seconds since the Unix epoch in UTC; the cast drops
            // the fraction, so 86400.9 seconds past the epoch becomes 86400. With the other
            // defaults, from 0 and count 250, the request asks for at most 250 entries from the
            // epoch up to now.
            if (to == 0)
            {
                to = (long) DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            }

            // passCode, levels and categories go to the builder as given; levels and categories
            // may be null by default.
            GetLogRequest req = Builder.GetLog(target, token, passCode, levels, categories, from, to, count,
                skip);
            if (req != null && connection != null)
            {
                string getLog = JsonKungFoo.SerializeRequest(req);
                connection.Send(getLog);
                return req.Msgid;
            }

            Error("IPConnectorBroker: Could not perform GetLog");
            return "Not a valid msgId - Error";
        }


        /// <summary>
        /// Create Application Platform request
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of user</param>
        /// <param name="appName">Application Name</param>
        /// <param name="appType">Application Type</param>
        /// <param name="idAmbient">Ambient Id on which create Application</param>
        /// <param name="deviceCategory">Application category</param>
        /// <param name="deviceData">Application body</param>
        /// <param name="requiredResp">if Response ResultCode required</param>
        public void DoCreateApp(WebSocketConnection connection, string target, string token, string appName,
            string appType, int idAmbient, string deviceCategory, DeviceData deviceData, bool requiredResp)
        {
            // requiredResp is handed to the builder as given; nothing here waits for the reply,
            // which comes through OnCreateApp.
            var req = Builder.CreateApp(target, token, appName, appType, idAmbient, deviceCategory, deviceData,
                requiredResp);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform CreateApp");
        }

        /// <summary>
        /// Modify Application Platform request
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of user</param>
        /// <param name="appId">Application to Modify Id</param>
        /// <param name="idAmbient">Ambient Id on which Application is placed</param>
        /// <param name="appName">new Application Name</param>
        /// <param name="language">Actual Language</param>
        /// <param name="requiredResp">if Response ResultCode required</param>
        public void DoModifyAppInfo(WebSocketConnection connection, string target, string token, int appId,
            int idAmbient, string appName, string language, bool requiredResp)
        {
            // Same pattern as app creation: no msg id is returned, and any reply arrives through
            // OnModifyAppInfo.
            var req = Builder.ModifyAppInfo(target, token, appId, idAmbient, appName, language,
                requiredResp);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform ModifyAppInfo");
        }

        /// <summary>
        /// Perform Modify Application Content request
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="token">IPConnector token of user</param>
        /// <param name="appId">Application to Modify Id</param>
        /// <param name="action">Modify action (MODIFY, ADDTO, REMOVEFROM)</param>
        /// <param name="devCategory">Application category</param>
        /// <param name="deviceData">Application new body</param>
        /// <param name="requiredResp">if Response ResultCode required</param>
        public void DoModifyAppContent(WebSocketConnection connection, string target, string token, int appId,
            string action,
            string devCategory, DeviceData deviceData, bool requiredResp)
        {
            // action is passed to the builder unchecked; any reply arrives through
            // OnModifyAppContent.
            var req = Builder.ModifyAppContent(target, token, appId, action, devCategory, deviceData,
                requiredResp);
            if (req != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeRequest(req);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform ModifyAppContent");
        }


        /// <summary>
        /// Answers a ChangeStatus request from the gateway, so it is serialized as a response, not
        /// a request. msgId goes back in the reply, and error is passed through as given.
        /// </summary>
        public void DoChangeStatusResponse(WebSocketConnection connection, string target, string token, int error, String msgId)
        {
            var response = Builder.ChangeStatusResponse(target, token, error, msgId);
            if (response != null && connection != null)
            {
                // A reply to the gateway, so it goes through the response serializer.
                var jsonObject = JsonKungFoo.SerializeResponse(response);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform ChangeStatus Response");
        }

        /// <summary>
        /// Unlike the ChangeStatus reply, this one takes no msg id.
        /// </summary>
        public void DoExpireResponse(WebSocketConnection connection, string target, string token, int error)
        {
            var response = Builder.ExpireResponse(target, token, error);
            if (response != null && connection != null)
            {
                var jsonObject = JsonKungFoo.SerializeResponse(response);
                connection.Send(jsonObject);
                return;
            }

            Error("IPConnectorBroker: Could not perform Expire Response");
        }

        #endregion


        #region SUBSCRIBER

        private static void Error(String message)
        {
            // Every send failure ends here; apart from the error text some senders return, this
            // log entry is the only trace of it.
            Comm.Log.LogBroker.Instance.TraceError(message, true);
        }

        /// <summary>
        /// Handles responses from IPConnector (Session, SFDiscovery, Login, etc...)
        /// </summary>
        /// <param name="device"></param>
        /// <param name="message">Response</param>
        public void HandleResponse(String device, String message)
        {
            // Messages typed "request" come from the gateway itself rather than answering one of
            // ours. Only ChangeStatus and Expire are dispatched; any other request type is dropped
            // without a log entry.
            if (JsonKungFoo.IsType(message, "request"))
            {
                var gatewayRequest = JsonKungFoo.ParseGatewayRequest(message);
                if (gatewayRequest == null)
                {
                    LogBroker.Instance.TraceError("IPConnectorBroker: got Null gatewayRequest", true);
                    return;
                }

                if (gatewayRequest is ChangeStatusGatewayRequest statusGateway)
                    HandleChangeStatus(statusGateway, device);
                else if (gatewayRequest is Request.ExpireGatewayRequest expireGateway)
                    HandleExpire(expireGateway, device);
            }
            else
            {
                // Each check below returns after its handler, so at most one event is raised per
                // message. A type that matches none is only logged at debug level and dropped.
                var response = JsonKungFoo.ParseResponse(message);
                if (response == null)
                {
                    LogBroker.Instance.TraceError("IPConnectorBroker: got null response", true);
                    return;
                }

                OnResponse?.Invoke(this, new OnResponseArgs(response));
                LogBroker.Instance.TraceDebug("Check response type");
                if (response is SessionResponse responseSession)
                {
                    LogBroker.Instance.TraceDebug("Response is session");
                    HandleSession(responseSession, device);
                    return;
                }

                if (response is AttachResponse responseAttach)
                {
                    LogBroker.Instance.TraceDebug("Response is attach");
                    HandleAttach(responseAttach, device);
                    return;
                }

                if (response is AmbientDiscoveryResponse responseAmbientdiscovery)
                {
                    LogBroker.Instance.TraceDebug("Response is ambientdiscovery");
                    HandleAmbientDiscovery(responseAmbientdiscovery, device);
                    return;
                }

                if (response is SFDiscoveryResponse responseSfDiscovery)
                {
                    LogBroker.Instance.TraceDebug("Response is sfdiscovery");
                    HandleSfDiscovery(responseSfDiscovery, device);
                    return;
                }

                if (response is GetStatusResponse responseGetstatus)
                {
                    LogBroker.Instance.TraceDebug("Response is getstatus");
                    HandleGetStatus(responseGetstatus, device);
                    return;
                }

                if (response is RegisterResponse responseRegister)
                {
                    LogBroker.Instance.TraceDebug("Response is register");
                    HandleRegister(responseRegister, device);
                    return;
                }

                if (response is UnregisterResponse responseUnregister)
                {
                    LogBroker.Instance.TraceDebug("Response is unregister");
                    HandleUnregister(responseUnregister, device);
                    return;
                }

                if (response is DoActionResponse responseDoAction)
                {
                    LogBroker.Instance.TraceDebug("Response is doaction");
                    HandleDoAction(responseDoAction, device);
                    return;
                }

                if (response is DetachResponse responseDetach)
                {
                    LogBroker.Instance.TraceDebug("Response is detach");
                    HandleDetach(responseDetach, device);
                    return;
                }

                if (response is KeepaliveResponse responseKeepalive)
                {
                    LogBroker.Instance.TraceDebug("Response is keepalive");
                    HandleKeepAlive(responseKeepalive, device);
                    return;
                }

                if (response is CreateSceneResponse responseCreateScene)
                {
                    LogBroker.Instance.TraceDebug("Response is createscene");
                    HandleCreateScene(responseCreateScene, device);
                    return;
                }

                if (response is ModifySceneResponse responseModifyScene)
                {
                    LogBroker.Instance.TraceDebug("Response is modifyscene");
                    HandleModifyScene(responseModifyScene, device);
                    return;
                }

                if (response is DeleteSceneResponse responseDeleteScene)
                {
                    LogBroker.Instance.TraceDebug("Response is deletescene");
                    HandleDeleteScene(responseDeleteScene, device);
                    return;
                }

                if (response is GetLogResponse responseGetLog)
                {
                    LogBroker.Instance.TraceDebug("Response is logresponse");
                    HandleGetLog(responseGetLog, device);
                    return;
                }

                if (response is CreateAppResponse responseCreateApp)
                {
                    LogBroker.Instance.TraceDebug("Response is createapp");
                    HandleCreateApp(responseCreateApp, device);
                    return;
                }

                if (response is ModifyAppInfoResponse responseModifyApp)
                {
                    LogBroker.Instance.TraceDebug("Response is modifyapp");
                    HandleModifyAppInfo(responseModifyApp, device);
                    return;
                }

                if (response is ModifyAppContentResponse responseModifyAppContent)
                {
                    LogBroker.Instance.TraceDebug("Response is modifyapp");
                    HandleModifyAppContent(responseModifyAppContent, device);
                    return;
                }

                if (response is RetrieveLangDictionaryResponse respRetrieveLangDict)
                {
                    LogBroker.Instance.TraceDebug("Response is retrievelangdictionary");
                    HandlerRetrieveLangDictionary(respRetrieveLangDict, device);
                    return;
                }

                LogBroker.Instance.TraceDebug("No response handle found");
            }
        }

        #region RequestHandlers

        /// <summary>
        /// The device key is not forwarded here or in any handler below, so subscribers cannot tell
        /// which connection a message came from.
        /// </summary>
        private void HandleChangeStatus(ChangeStatusGatewayRequest gatewayRequest, string key)
        {
            OnChangeStatus?.Invoke(this, new OnGatewayRequestArgs(gatewayRequest));
        }

        /// <summary>
        /// Language dictionary replies reach OnRetrieveLangDictionary wrapped in OnResponseArgs.
        /// </summary>
        private void HandlerRetrieveLangDictionary(RetrieveLangDictionaryResponse retrieveLangDictionaryResponse,
            string key)
        {
            OnRetrieveLangDictionary?.Invoke(this, new OnResponseArgs(retrieveLangDictionaryResponse));
        }

        private void HandleExpire(ExpireGatewayRequest gatewayRequest, string key)
        {
            OnExpire?.Invoke(this, new OnGatewayRequestArgs(gatewayRequest));
        }

        #endregion

        private void HandleSession(IPConnectorResponse response, string key)
        {
            OnSession?.Invoke(this, new OnResponseArgs(response));
        }

        /// <summary>
        /// Raises OnAttach with the token copied from the first result only when the response is
        /// not an error. If reading that token throws, for instance on an empty Result, the catch
        /// swallows it and OnAttach is not raised at all, so subscribers waiting for a login reply
        /// get nothing.
        /// </summary>
        private void HandleAttach(AttachResponse response, string key)
        {
            try
            {
                OnResponseArgs eventArgs = new OnResponseArgs(response);
                if (!response.IsError())
                {
                    LogBroker.Instance.TraceDebug("No Attach error");
                    eventArgs.StoredToken = response.Result[0].Token;
                }
                else
                {
                    // No token is stored on an error, but OnAttach is still raised below, so
                    // subscribers see the failure through the args.
                    LogBroker.Instance.TraceDebug($"Attach error: {response?.Error}", true);
                }

                // This check only traces whether anyone listens; the call itself behaves like a
                // null-conditional invoke.
                if (OnAttach != null && OnAttach.GetInvocationList().Length > 0)
                {
                    LogBroker.Instance.TraceError($"OnAttach has subscribers");
                    OnAttach(this, eventArgs);
                }
                else
                {
                    LogBroker.Instance.TraceError($"OnAttach hasn't subscribers");
                }
            }
            catch (Exception)
            {
                // This catch also receives any exception thrown by an OnAttach subscriber, which
                // is then logged with this same token message.
                LogBroker.Instance.TraceError("Attach response without Token field");
            }
        }

        private void HandleAmbientDiscovery(IPConnectorResponse response, string key)
        {
            OnAmbientDiscovery?.Invoke(this, new OnResponseArgs(response));
        }

        /// <summary>
        /// Every SF discovery response reaches OnSfDiscoveryByAlarm first, whichever request
        /// produced it.
        /// </summary>
        private void HandleSfDiscovery(SFDiscoveryResponse response, string key)
        {
            // For Alarm
            OnSfDiscoveryByAlarm?.Invoke(this, new OnResponseArgs(response));

            // A result holding any item of type SF_Area is kept from OnSfDiscovery, so area
            // results reach only the alarm listeners. Result must be non-null here, as Exists is
            // called on it directly.
            if (response.Result.Exists(s => s.Sftype == "SF_Area")) return;
            OnSfDiscovery?.Invoke(this, new OnResponseArgs(response));
            LogBroker.Instance.TraceDebug($"SfDiscovery invoked for {key}");
        }

        private void HandleRegister(IPConnectorResponse response, string key)
        {
            OnRegister?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleUnregister(IPConnectorResponse response, string key)
        {
            OnUnregister?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleDoAction(IPConnectorResponse response, string key)
        {
            OnDoAction?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleGetStatus(IPConnectorResponse response, string key)
        {
            OnGetStatus?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleDetach(IPConnectorResponse response, string key)
        {
            OnDetach?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleKeepAlive(IPConnectorResponse response, string key)
        {
            OnKeepAlive?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleCreateScene(IPConnectorResponse response, string key)
        {
            OnCreateScene?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleModifyScene(IPConnectorResponse response, string key)
        {
            OnModifyScene?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleDeleteScene(IPConnectorResponse response, string key)
        {
            OnDeleteScene?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleGetLog(IPConnectorResponse response, string key)
        {
            OnGetLog?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleCreateApp(IPConnectorResponse response, string key)
        {
            OnCreateApp?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleModifyAppInfo(IPConnectorResponse response, string key)
        {
            OnModifyAppInfo?.Invoke(this, new OnResponseArgs(response));
        }

        private void HandleModifyAppContent(IPConnectorResponse response, string key)
        {
            OnModifyAppContent?.Invoke(this, new OnResponseArgs(response));
        }

        #endregion
    }
}
