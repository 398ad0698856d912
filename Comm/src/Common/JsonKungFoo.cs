/*
 * Routes raw JSON messages by the value of their "function" field. ParseResponse and
 * ParseGatewayRequest test the text against each request-type name with a regex, then deserialize
 * it into the matching response or gateway-request class, or return null when no name matches. The
 * serialize methods write requests and responses as compact JSON through the shared JsonSettings.
 * GetMsgId and GetSource read a single field by plain string search rather than by parsing, so
 * they rely on a compact "key":"value" layout.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.IPConnector.Response;
using Comm.JsonBackendModel;
using Comm.Log;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;

namespace Comm.Common
{
    public class JsonKungFoo
    {
        /// <summary>
        /// Used by every method here: property names are written in camelCase and null members are
        /// left out. MissingMemberHandling is not set, so unknown incoming fields are ignored
        /// rather than rejected.
        /// </summary>
        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
                                                                     {
                                                                         ContractResolver = new CamelCasePropertyNamesContractResolver(),
                                                                         NullValueHandling = NullValueHandling.Ignore
                                                                     };

        /// <summary>
        /// The checks run in a fixed order and the first match wins. Because Is requires a quote
        /// right after the name (spaces aside), a type name that is a prefix of another type name
        /// does not match that other name.
        /// </summary>
        public static IPConnectorResponse ParseResponse(string json)
        {
            if (Is(json, RequestTypes.RQ_SESSION))
            {
                return ParseResponse<SessionResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_ATTACH))
            {
                return ParseResponse<AttachResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_AMBIENT_DISCOVERY))
            {
                return ParseResponse<AmbientDiscoveryResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_SF_DISCOVERY))
            {
                return ParseResponse<SFDiscoveryResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_REGISTER))
            {
                return ParseResponse<RegisterResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_UNREGISTER))
            {
                return ParseResponse<UnregisterResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_DOACTION))
            {
                return ParseResponse<DoActionResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_GET_STATUS))
            {
                return ParseResponse<GetStatusResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_DETACH))
            {
                return ParseResponse<DetachResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_KEEPALIVE))
            {
                return ParseResponse<KeepaliveResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_CREATESCENE))
            {
                return ParseResponse<CreateSceneResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_MODIFYSCENE))
            {
                return ParseResponse<ModifySceneResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_DELETESCENE))
            {
                return ParseResponse<DeleteSceneResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_GETLOG))
            {
                return ParseResponse<GetLogResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_CREATEAPP))
            {
                return ParseResponse<CreateAppResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_MODIFYAPPINFO))
            {
                return ParseResponse<ModifyAppInfoResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_MODIFYAPPCONTENT))
            {
                return ParseResponse<ModifyAppContentResponse>(json);
            }
            if (Is(json, RequestTypes.RQ_RETRIEVELANGDICTIONARY))
            {
                return ParseResponse<RetrieveLangDictionaryResponse>(json);
            }
            // No known function name, or no "function" field at all, gives null, so callers must
            // handle null.
            return null;
        }

        /// <summary>
        /// Only two gateway-initiated kinds are recognised here; any other message returns null.
        /// </summary>
        public static IPConnectorGatewayRequest ParseGatewayRequest(string json)
        {
            if (Is(json, RequestTypes.RQ_CHANGE_STATUS))
            {
                return ParseGatewayRequest<ChangeStatusGatewayRequest>(json);
            }
            if (Is(json, RequestTypes.RQ_EXPIRE))
            {
                return ParseGatewayRequest<ExpireGatewayRequest>(json);
            }
            return null;
        }

        public static IPConnectorResponse ParseResponse<T>(string json)
            where T : IPConnectorResponse
        {
            // obj starts as null, so a deserialization failure returns null instead of throwing.
            T obj = null;
            try
            {
                obj = JsonConvert.DeserializeObject<T>(json, JsonSettings);
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message.
                LogBroker.Instance.TraceError("Incorrect json formatting: " + e.StackTrace);
            }
            return obj;
        }

        public static IPConnectorGatewayRequest ParseGatewayRequest<T>(string json)
            where T : IPConnectorGatewayRequest
        {
            // Unlike ParseResponse<T>, this does not catch anything: malformed JSON throws to the
            // caller.
            return JsonConvert.DeserializeObject<T>(json, JsonSettings);
        }

        public static string SerializeRequest<T>(T request)
            where T : IPConnectorRequest
        {
            // The object overload of SerializeObject writes the members of the runtime type of
            // request, not only those declared on T.
            return JsonConvert.SerializeObject(request as T, Formatting.None, JsonSettings);
        }

        public static string SerializeBackendRequest<T>(BackendRequest request)
            where T : BackendRequest
        {
            // If request is not a T, the as-cast yields null and the output is the text "null".
            return JsonConvert.SerializeObject(request as T, Formatting.None, JsonSettings);
        }

        public static string SerializeBackendRequest<T>(List<T> request)
            where T : BackendRequest
        {
            // The list is written as a JSON array, and an empty list gives "[]".
            return JsonConvert.SerializeObject(request, Formatting.None, JsonSettings);
        }

        /// <summary>
        /// Returns the T result boxed as object, so the caller must cast it. Malformed JSON throws.
        /// </summary>
        public static object DeserializeBackendRequestResponse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, JsonSettings);
        }

        public static string SerializeResponse<T>(T response)
            where T : IPConnectorResponse
        {
            return JsonConvert.SerializeObject(response as T, Formatting.None, JsonSettings);
        }

        public static bool Is(string json, string funcName)
        {
            // Matches "function" followed by the name, allowing whitespace around the colon and
            // inside both quoted strings. For example, {"function" : " X "} matches the name X.
            // The match is case-sensitive, and a null json throws ArgumentNullException.
            return Regex.IsMatch(json, "\"\\s*function\\s*\"\\s*:\\s*\"\\s*" + funcName + "\\s*\"");
        }

        public static bool IsType(string json, string typeName)
        {
            // Only zero or one space after the colon is accepted. "type":"A" and "type": "A"
            // match, but "type" : "A" or a tab does not.
            return json.Contains("\"type\": \"" + typeName + "\"") || json.Contains("\"type\":\"" + typeName + "\"");
        }

        public static string GetMsgId(string json)
        {
            try
            {
                // The +8 skips the five letters of msgid plus the three characters ":" that
                // follow. For "msgid":"42", the substring starts at 4, and splitting on quotes
                // gives "42". The last occurrence is used. If the key is absent, -1 + 8 starts the
                // substring at index 7.
                return json.Substring(json.LastIndexOf("msgid", StringComparison.Ordinal) + 8).Split('"').FirstOrDefault();
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
                // This is reached, for example, when json is null or shorter than the computed
                // start index.
                return string.Empty;
            }
        }

        /// <summary>
        /// Covers the first fourteen types in the same order as ParseResponse. The app, app-content
        /// and dictionary types that ParseResponse handles fall through to an empty string here.
        /// </summary>
        public static string GetType(string json)
        {
            if (Is(json, RequestTypes.RQ_SESSION))
            {
                return RequestTypes.RQ_SESSION;
            }
            else if (Is(json, RequestTypes.RQ_ATTACH))
            {
                return RequestTypes.RQ_ATTACH;
            }
            else if (Is(json, RequestTypes.RQ_AMBIENT_DISCOVERY))
            {
                return RequestTypes.RQ_AMBIENT_DISCOVERY;
            }
            else if (Is(json, RequestTypes.RQ_SF_DISCOVERY))
            {
                return RequestTypes.RQ_SF_DISCOVERY;
            }
            else if (Is(json, RequestTypes.RQ_REGISTER))
            {
                return RequestTypes.RQ_REGISTER;
            }
            else if (Is(json, RequestTypes.RQ_UNREGISTER))
            {
                return RequestTypes.RQ_UNREGISTER;
            }
            else if (Is(json, RequestTypes.RQ_DOACTION))
            {
                return RequestTypes.RQ_DOACTION;
            }
            else if (Is(json, RequestTypes.RQ_GET_STATUS))
            {
                return RequestTypes.RQ_GET_STATUS;
            }
            else if (Is(json, RequestTypes.RQ_DETACH))
            {
                return RequestTypes.RQ_DETACH;
            }
            else if (Is(json, RequestTypes.RQ_KEEPALIVE))
            {
                return RequestTypes.RQ_KEEPALIVE;
            }
            else if (Is(json, RequestTypes.RQ_CREATESCENE))
            {
                return RequestTypes.RQ_CREATESCENE;
            }
            else if (Is(json, RequestTypes.RQ_MODIFYSCENE))
            {
                return RequestTypes.RQ_MODIFYSCENE;
            }
            else if (Is(json, RequestTypes.RQ_DELETESCENE))
            {
                return RequestTypes.RQ_DELETESCENE;
            }
            else if (Is(json, RequestTypes.RQ_GETLOG))
            {
                return RequestTypes.RQ_GETLOG;
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetSource(string json)
        {
            try
            {
                // The +9 skips the six letters of source plus the three characters ":". For
                // "source":"gw1", this returns gw1. The last occurrence in the text wins, and
                // whitespace around the colon shifts the result.
                return json.Substring(json.LastIndexOf("source", StringComparison.Ordinal) + 9).Split('"').FirstOrDefault();
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
                // This is reached, for example, when json is null or shorter than the computed
                // start index.
                return string.Empty;
            }
        }
    }
}
