/*
 * Request message classes, each a Function name plus Args and Params lists. Every concrete class
 * gets Function from a RequestTypes constant and starts Args and Params as empty lists, so callers
 * add items without null checks. Most derive from IPConnectorRequest: its parameterless
 * constructor stamps Type, a Msgid, Source and an empty Token, while its JsonConstructor path sets
 * only Type and leaves the rest to the JSON being read. The two gateway classes derive from
 * IPConnectorGatewayRequest instead, which assigns no Msgid.
 */
using System;
using System.Collections.Generic;
using Comm.IPConnector.ParamsItem;
using Comm.IPConnector.RequestArgs;
using Newtonsoft.Json;


namespace Comm.IPConnector.Request
{
    /// <summary>
    /// Discovery request whose arguments are plain ArgItem entries. OperationName and
    /// OperationObject have no default and stay null until set.
    /// </summary>
    public class AmbientDiscoveryRequest : IPConnectorRequest
    {
        public List<ArgItem> Args { get; set; }

        public List<Params> Params { get; set; }

        public string OperationName { get; set; }
        public string OperationObject { get; set; }

        /// <summary>
        /// Outgoing path: base() assigns a Msgid and the device serial. With both constructors
        /// present, new AmbientDiscoveryRequest() binds here, because C# prefers the overload that
        /// needs no omitted optional argument; the same holds for every class below that has both.
        /// </summary>
        public AmbientDiscoveryRequest() : base()
        {
            this.Function = RequestTypes.RQ_AMBIENT_DISCOVERY;
            Args = new List<ArgItem>();
            Params = new List<Params>();
        }

        /// <summary>
        /// Newtonsoft picks this through the attribute when reading JSON. base(parseFromJson) sets
        /// only Type, so Msgid, Source, Target and Token come from the JSON members. Function has a
        /// protected setter, which default Newtonsoft settings do not use, so it keeps the value
        /// set here.
        /// </summary>
        [JsonConstructor]
        public AmbientDiscoveryRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_AMBIENT_DISCOVERY;
            // Creating the lists before Newtonsoft fills members means a JSON object with no Args
            // or Params member still yields empty lists rather than null.
            Args = new List<ArgItem>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Its Args use ArgsDescriptor, the same argument type as the session, language-dictionary and
    /// SF discovery requests.
    /// </summary>
    public class AttachRequest : IPConnectorRequest
    {
        public List<ArgsDescriptor> Args { get; set; }

        public List<Params> Params { get; set; }

        public AttachRequest() : base()
        {
            this.Function = RequestTypes.RQ_ATTACH;
            Args = new List<ArgsDescriptor>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public AttachRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_ATTACH;
            Args = new List<ArgsDescriptor>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Gateway form of the change-status request, with the same Args and Params types as
    /// ChangeStatusRequest. It is built on IPConnectorGatewayRequest, so no Msgid is assigned and
    /// there is no JSON constructor.
    /// </summary>
    public class ChangeStatusGatewayRequest : IPConnectorGatewayRequest
    {
        public List<ChangeStatusArgs> Args { get; set; }

        public List<ChangeStatusParams> Params { get; set; }

        public ChangeStatusGatewayRequest() : base()
        {
            this.Function = RequestTypes.RQ_CHANGE_STATUS;
            Args = new List<ChangeStatusArgs>();
            Params = new List<ChangeStatusParams>();
        }
    }

    public class ChangeStatusRequest : IPConnectorRequest
    {
        public List<ChangeStatusArgs> Args { get; set; }

        public List<ChangeStatusParams> Params { get; set; }

        public ChangeStatusRequest() : base()
        {
            this.Function = RequestTypes.RQ_CHANGE_STATUS;
            Args = new List<ChangeStatusArgs>();
            Params = new List<ChangeStatusParams>();
        }

        /// <summary>
        /// Here the flag has no default, so new ChangeStatusRequest() always reaches the
        /// parameterless constructor, and only an explicit bool argument or Newtonsoft reaches this
        /// one.
        /// </summary>
        [JsonConstructor]
        public ChangeStatusRequest(bool parseFromJson) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_CHANGE_STATUS;
            Args = new List<ChangeStatusArgs>();
            Params = new List<ChangeStatusParams>();
        }
    }

    /// <summary>
    /// Has only the parameterless constructor, so Newtonsoft also builds it through base(). That
    /// reads IPConnectorProtocol.NextMessageId before any JSON Msgid value overwrites it through
    /// the public setter.
    /// </summary>
    public class CreateAppRequest : IPConnectorRequest
    {
        public List<CreateAppArgs> Args { get; set; }

        public List<CreateAppParams> Params{ get; set; }

        public CreateAppRequest() : base()
        {
            this.Function = RequestTypes.RQ_CREATEAPP;
            Args = new List<CreateAppArgs>();
            Params = new List<CreateAppParams>();
        }
    }

    public class CreateSceneRequest : IPConnectorRequest
    {
        public List<CreateSceneArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public CreateSceneRequest() : base()
        {
            this.Function = RequestTypes.RQ_CREATESCENE;
            Args = new List<CreateSceneArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public CreateSceneRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_CREATESCENE;
            Args = new List<CreateSceneArgs>();
            Params = new List<Params>();
        }
    }

    public class DeleteSceneRequest : IPConnectorRequest
    {
        public List<DeleteSceneArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public DeleteSceneRequest() : base()
        {
            this.Function = RequestTypes.RQ_DELETESCENE;
            Args = new List<DeleteSceneArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public DeleteSceneRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_DELETESCENE;
            Args = new List<DeleteSceneArgs>();
            Params = new List<Params>();
        }
    }

    public class DetachRequest : IPConnectorRequest
    {
        public List<DetachArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public DetachRequest() : base()
        {
            this.Function = RequestTypes.RQ_DETACH;
            Args = new List<DetachArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public DetachRequest(bool parseFromJson) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_DETACH;
            Args = new List<DetachArgs>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Generic over the Params element type, so each action can carry its own parameter class.
    /// Tparam has no constraint, so it need not derive from Params.
    /// </summary>
    public class DoActionRequest<Tparam> : IPConnectorRequest
    {
        public List<ActionArgs> Args { get; set; }

        public List<Tparam> Params { get; set; }

        public DoActionRequest() : base()
        {
            this.Function = RequestTypes.RQ_DOACTION;
            Args = new List<ActionArgs>();
            Params = new List<Tparam>();
        }

        [JsonConstructor]
        public DoActionRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_DOACTION;
            Args = new List<ActionArgs>();
            Params = new List<Tparam>();
        }
    }

    /// <summary>
    /// Gateway expire request. Like ChangeStatusGatewayRequest, its base assigns no Msgid, and it
    /// has no JSON constructor.
    /// </summary>
    public class ExpireGatewayRequest : IPConnectorGatewayRequest
    {
        public List<ExpireArgs> Args { get; set; }

        public List<ExpireParams> Params { get; set; }

        public ExpireGatewayRequest() : base()
        {
            this.Function = RequestTypes.RQ_EXPIRE;
            Args = new List<ExpireArgs>();
            Params = new List<ExpireParams>();
        }
    }


    public class ExpireRequest : IPConnectorRequest
    {
        public List<ExpireArgs> Args { get; set; }

        public List<ExpireParams> Params { get; set; }

        /// <summary>
        /// The only constructor, with the flag defaulting to true, so new ExpireRequest() binds
        /// here and takes the JSON base path. Msgid, Source and Token are not assigned and stay
        /// null until set.
        /// </summary>
        public ExpireRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_EXPIRE;
            Args = new List<ExpireArgs>();
            Params = new List<ExpireParams>();
        }
    }

    /// <summary>
    /// Log request with LogArgs arguments. It has no JSON constructor, so Newtonsoft uses the
    /// parameterless one and its base() stamping.
    /// </summary>
    public class GetLogRequest : IPConnectorRequest
    {
        public List<LogArgs> Args { get; set; }
        public List<Params> Params { get; set; }

        public GetLogRequest() : base()
        {
            this.Function = RequestTypes.RQ_GETLOG;
            Args = new List<LogArgs>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Status query that uses RegisterArgs for its arguments, as the register and unregister
    /// requests do.
    /// </summary>
    public class GetStatusRequest : IPConnectorRequest
    {
        public List<RegisterArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public GetStatusRequest() : base()
        {
            this.Function = RequestTypes.RQ_GET_STATUS;
            Args = new List<RegisterArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public GetStatusRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_GET_STATUS;
            Args = new List<RegisterArgs>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Base for gateway requests. Its only constructor sets Type, Source from Info.DeviceSerial and
    /// an empty Token. Msgid and Target stay null until assigned, and Function is set by each
    /// subclass.
    /// </summary>
    public abstract class IPConnectorGatewayRequest
    {
        /// <summary>
        /// The private setter means every gateway request keeps the "request" value from the
        /// constructor.
        /// </summary>
        public string Type { get; private set; }
        public string Function { get; protected set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public string Token { get; set; }
        public string Msgid { get; set; }

        public IPConnectorGatewayRequest()
        {
            Type = "request";
            Source = Info.DeviceSerial;
            Token = "";
        }
    }

    /// <summary>
    /// Base for the other requests, with the same members as IPConnectorGatewayRequest but two
    /// construction paths: one for building outgoing messages and one for reading JSON.
    /// </summary>
    public abstract class IPConnectorRequest
    {
        /// <summary>
        /// Type has a private setter, so under default Newtonsoft settings it stays "request" even
        /// if incoming JSON carries another value.
        /// </summary>
        public string Type { get; private set; }
        public string Function { get; protected set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public string Token { get; set; }
        public string Msgid { get; set; }

        /// <summary>
        /// Outgoing path: takes a message id from IPConnectorProtocol.NextMessageId and the device
        /// serial as Source. Token starts as an empty string rather than null.
        /// </summary>
        public IPConnectorRequest()
        {
            this.Type = "request";
            this.Msgid = IPConnectorProtocol.NextMessageId;
            this.Source = Info.DeviceSerial;
            this.Token = "";
        }

        /// <summary>
        /// Incoming path for Newtonsoft. The flag's value is never read and only Type is set, so
        /// Msgid, Source, Target and Token hold whatever the JSON supplies, or null.
        /// </summary>
        [JsonConstructor]
        public IPConnectorRequest(bool parseFromJson = true)
        {
            this.Type = "request";
        }
    }

    public class KeepaliveRequest : IPConnectorRequest
    {
        public List<ArgItem> Args { get; set; }

        public List<Params> Params { get; set; }

        public KeepaliveRequest() : base()
        {
            this.Function = RequestTypes.RQ_KEEPALIVE;
            Args = new List<ArgItem>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public KeepaliveRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_KEEPALIVE;
            Args = new List<ArgItem>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Its Params element type, ModifyAppContentParams, does not derive from Params. Like
    /// ModifyAppInfoRequest, it has only a parameterless constructor.
    /// </summary>
    public class ModifyAppContentRequest : IPConnectorRequest
    {
        public List<ModifyAppContentArgs> Args { get; set; }

        public List<ModifyAppContentParams> Params { get; set; }

        public ModifyAppContentRequest() : base()
        {
            this.Function = RequestTypes.RQ_MODIFYAPPCONTENT;
            Args = new List<ModifyAppContentArgs>();
            Params = new List<ModifyAppContentParams>();
        }
    }

    /// <summary>
    /// Uses ModifyAppInfoParams, which also stands outside the Params hierarchy, and has no JSON
    /// constructor.
    /// </summary>
    public class ModifyAppInfoRequest : IPConnectorRequest
    {
        public List<ModifyAppInfoArgs> Args { get; set; }

        public List<ModifyAppInfoParams> Params { get; set; }

        public ModifyAppInfoRequest() : base()
        {
            this.Function = RequestTypes.RQ_MODIFYAPPINFO;
            Args = new List<ModifyAppInfoArgs>();
            Params = new List<ModifyAppInfoParams>();
        }
    }

    /// <summary>
    /// Scene modification request. Its ModifySceneArgs entries carry the scene id, the name, an
    /// optional ambient and the lists of functions and activators.
    /// </summary>
    public class ModifySceneRequest : IPConnectorRequest
    {
        public List<ModifySceneArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public ModifySceneRequest() : base()
        {
            this.Function = RequestTypes.RQ_MODIFYSCENE;
            Args = new List<ModifySceneArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public ModifySceneRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_MODIFYSCENE;
            Args = new List<ModifySceneArgs>();
            Params = new List<Params>();

        }
    }

    /// <summary>
    /// Registration request. Each RegisterArgs entry pairs an Idsf with a list of Sfetype strings.
    /// </summary>
    public class RegisterRequest : IPConnectorRequest
    {
        public List<RegisterArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public RegisterRequest() : base()
        {
            this.Function = RequestTypes.RQ_REGISTER;
            Args = new List<RegisterArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public RegisterRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_REGISTER;
            Args = new List<RegisterArgs>();
            Params = new List<Params>();
        }
    }

    public class RetrieveLangDictionaryRequest : IPConnectorRequest
    {
        public List<ArgsDescriptor> Args { get; set; }

        public List<Params> Params { get; set; }

        public RetrieveLangDictionaryRequest() : base()
        {
            this.Function = RequestTypes.RQ_RETRIEVELANGDICTIONARY;
            Args = new List<ArgsDescriptor>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public RetrieveLangDictionaryRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_RETRIEVELANGDICTIONARY;
            Args = new List<ArgsDescriptor>();
            Params = new List<Params>();
        }
    }

    public class SessionRequest : IPConnectorRequest
    {
        public List<ArgsDescriptor> Args { get; set; }
        public List<Params> Params { get; set; }

        public SessionRequest() : base()
        {
            this.Function = RequestTypes.RQ_SESSION;
            Args = new List<ArgsDescriptor>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public SessionRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_SESSION;
            Args = new List<ArgsDescriptor>();
            Params = new List<Params>();
        }
    }

    /// <summary>
    /// Generic over the Params element type. The non-generic SFDiscoveryRequest below fixes it to
    /// DiscoveryParams.
    /// </summary>
    public class SFDiscoveryRequest<Tparam> : IPConnectorRequest
    {
        public List<ArgsDescriptor> Args { get; set; }
        public List<Tparam> Params { get; set; }

        public SFDiscoveryRequest() : base()
        {
            this.Function = RequestTypes.RQ_SF_DISCOVERY;
            Args = new List<ArgsDescriptor>();
            Params = new List<Tparam>();
        }

        [JsonConstructor]
        public SFDiscoveryRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_SF_DISCOVERY;
            Args = new List<ArgsDescriptor>();
            Params = new List<Tparam>();
        }
    }

    /// <summary>
    /// Discovery of one function category (Category goes into the first args descriptor), with
    /// the operation (Action) and the object it applies to.
    /// </summary>
    public class SFDiscoveryRequest : SFDiscoveryRequest<Comm.IPConnector.ParamItem.DiscoveryParams>
    {
        /// <summary>
        /// SFDiscoveryRequest declares no constructor, so its implicit one calls base(), the
        /// outgoing path. Category is a proxy for Args[0].Sfcategory, not a stored value. Reading
        /// it with empty Args gives null. Setting it with empty Args first appends a new
        /// ArgsDescriptor, so a fresh request after Category = "x" has one descriptor with that
        /// category. Later descriptors are never touched.
        /// </summary>
        public string Category
        {
            get => Args.Count > 0 ? Args[0].Sfcategory : null;
            set
            {
                if (Args.Count == 0) Args.Add(new ArgsDescriptor());
                Args[0].Sfcategory = value;
            }
        }

        /// <summary>
        /// Action, Object and Intent are plain properties with no default, and nothing here copies
        /// them into Args or Params.
        /// </summary>
        public string Action { get; set; }
        public string Object { get; set; }
        public string Intent { get; set; }
    }

    /// <summary>
    /// Unregistration request using the same RegisterArgs as registration and status requests.
    /// </summary>
    public class UnregisterRequest : IPConnectorRequest
    {
        public List<RegisterArgs> Args { get; set; }

        public List<Params> Params { get; set; }

        public UnregisterRequest() : base()
        {
            this.Function = RequestTypes.RQ_UNREGISTER;
            Args = new List<RegisterArgs>();
            Params = new List<Params>();
        }

        [JsonConstructor]
        public UnregisterRequest(bool parseFromJson = true) : base(parseFromJson)
        {
            this.Function = RequestTypes.RQ_UNREGISTER;
            Args = new List<RegisterArgs>();
            Params = new List<Params>();
        }
    }
}
