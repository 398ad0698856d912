/*
 * Holds canned gateway replies and shared protocol constants for a WebSocket-based IP connector.
 * Mocks keeps identity values and one JSON reply per protocol function, each built on the same
 * envelope of type, function, source, target, msgid, error and result. IPConnectorProtocol hands
 * out increasing message ids from one static counter, maps category enum keys to the names used on
 * the wire, and nests the shapes of a verbose attach outcome. No call order is needed; the counter
 * is the only state that changes.
 */
using Comm.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WebSocketSharp;

namespace Comm.IPConnector
{
    /// <summary>
    /// Every member is static readonly, so the struct acts only as a holder of fixed values and its
    /// instances carry no data.
    /// </summary>
    public struct Mocks
    {
        /// <summary>
        /// Identity values are kept as plain strings; none is computed from or checked against the
        /// JSON replies below.
        /// </summary>
        public static readonly string DeviceSerial = "k4194";
        public static readonly string ManufacturerTag = "Melveto";
        public static readonly string ClientIpAddress = "172.20.30.135";
        public static readonly string DebugPassword = "<debug-password>";
        public static readonly string ProtocolVersion = "2.1";
        public static readonly string SFModelVersion = "1.0.0";
        public static readonly string Username = "Melveto User";
        public static readonly string Puid = "ccbbaa1234567890";

        /// <summary>
        /// Session reply: error 0 and one result object holding the serverinfo versions and a
        /// communication block with an ipport number.
        /// </summary>
        public static readonly string SessionResponse = "{\"type\":\"response\",\"function\":\"session\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"0\",\"error\":0,\"result\":[{\"serverinfo\":{\"manufacturertag\":\"Melveto\",\"servertag\":\"AutomationGatewayPlus\",\"protocolversion\":\"1.2.0\",\"sfmodelversion\":\"1.0.0\",\"softwareversion\":\"1.0.0\",\"firmwareversion\":\"1.0.0\",\"dbmodelversion\":\"1.0.0\",\"hardwareversion\":\"1.0.0\",\"hash\":\"13FE\"},\"communication\":{\"ipport\":1234}}]}";

        /// <summary>
        /// The attach reply carries the token and the sfcategory list; those six names equal the
        /// first six values of IPConnectorProtocol.SystemFunctionCategory, so a lookup there for
        /// SF_PLANT through SF_GW_INFO yields strings found in this list.
        /// </summary>
        public static readonly string AttachResponse = "{\"type\":\"response\",\"function\":\"attach\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"0\",\"error\":0,\"result\":[{\"serverinfo\":{\"manufacturertag\":\"Melveto\",\"servertag\":\"AutomationGatewayPlus\",\"sfmodelversion\":\"1.0.0\",\"softwareversion\":\"1.0.0\",\"firmwareversion\":\"1.0.0\",\"dbmodelversion\":\"1.0.0\",\"hardwareversion\":\"1.0.0\",\"hash\":\"13FE\"},\"plantname\":\"Casa al lago\",\"usertype\":\"admin\",\"password\":\"<debug-password>\",\"token\":\"WjJkRkZGRkY=\",\"sfcategory\":[\"Plant\",\"BigData\",\"Scene\",\"LogicProgram\",\"ConfGateway\",\"InfoGateway\"]}]}";

        /// <summary>
        /// Ambients form a tree through idparent: ambient 3 names ambient 1 as its parent, while
        /// ambients 0, 1 and 2 all give 0.
        /// </summary>
        public static readonly string AmbientDiscoveryResponse = "{\"type\":\"response\",\"function\":\"ambientdiscovery\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"1\",\"error\":0,\"result\":[{\"idambient\":0,\"name\":\"Primo piano\",\"hash\":\"ADBF1\",\"idparent\":0},{\"idambient\":1,\"name\":\"Soggiorno\",\"hash\":\"BBE1\",\"idparent\":0},{\"idambient\":2,\"name\":\"Cucina\",\"hash\":\"234A\",\"idparent\":0},{\"idambient\":3,\"name\":\"Angolo giochi\",\"hash\":\"BB87\",\"idparent\":1}]}";

        /// <summary>
        /// Results are grouped per idambient, each with an sf array of functions and their
        /// elements; an ambient may have an empty sf array, as ambient 3 does, and command elements
        /// carry an empty value while state elements carry the current reading.
        /// </summary>
        public static readonly string SFDiscoveryResponse1 = "{\"type\":\"response\",\"function\":\"sfdiscovery\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"2\",\"error\":0,\"result\":[{\"idambient\":2,\"sf\":[{\"idsf\":122,\"sftype\":\"SF_Light\",\"sstype\":\"SS_Light_Switch\",\"name\":\"Lampdario centrale\",\"elements\":[{\"sfetype\":\"SFE_Cmd_OnOff\",\"value\":\"\",\"enable\":true},{\"sfetype\":\"SFE_State_OnOff\",\"value\":\"Off\",\"enable\":true}]}]},{\"idambient\":1,\"sf\":[{\"idsf\":134,\"sftype\":\"SF_Light\",\"sstype\":\"SS_Light_Switch\",\"name\":\"Luce Soggiorno\",\"elements\":[{\"sfetype\":\"SFE_Cmd_OnOff\",\"value\":\"\",\"enable\":true},{\"sfetype\":\"SFE_State_OnOff\",\"value\":\"On\",\"enable\":true}]},{\"idsf\":135,\"sftype\":\"SF_Light\",\"sstype\":\"SS_Light_Dimmer\",\"name\":\"lampada TV\",\"elements\":[{\"sfetype\":\"SFE_Cmd_OnOff\",\"value\":\"\",\"enable\":true},{\"sfetype\":\"SFE_State_OnOff\",\"value\":\"On\",\"enable\":true},{\"sfetype\":\"SFE_Cmd_Brightness\",\"value\":\"\",\"enable\":true},{\"sfetype\":\"SFE_State_Brightness\",\"value\":\"50%\",\"enable\":true},{\"sfetype\":\"SFE_State_FailureAlarm\",\"value\":\"No alarm\",\"enable\":true}]},{\"idsf\":155,\"sftype\":\"SF_Shutter\",\"sstype\":\"SF_Shutter_WithoutPosition\",\"name\":\"Tapparelle Soggiorno\",\"elements\":[{\"sfetype\":\"SFE_Cmd_ShutterWithoutPosition\",\"value\":\"\",\"enable\":true},{\"sfetype\":\"SFE_State_ShutterWithoutPosition\",\"value\":\"Idle\",\"enable\":true}]}]},{\"idambient\":3,\"sf\":[]}]}";

        /// <summary>
        /// Unlike the first discovery reply, result is a flat list of user functions with no
        /// ambient grouping and no enable flags on the elements.
        /// </summary>
        public static readonly string SFDiscoveryResponse2 = "{\"type\":\"response\",\"function\":\"sfdiscovery\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"2\",\"error\":0,\"result\":[{\"idsf\":122,\"sftype\":\"SF_User\",\"sstype\":\"SS_User_Admin\",\"elements\":[{\"sfetype\":\"SFE_State_Name\",\"value\":\"Giovanni\"}]},{\"idsf\":134,\"sftype\":\"SF_User\",\"sstype\":\"SS_User_User\",\"elements\":[{\"sfetype\":\"SFE_Cmd_Delete\",\"value\":\"\"},{\"sfetype\":\"SFE_Cmd_Permission\",\"value\":\"\"},{\"sfetype\":\"SFE_Cmd_ResetPW\",\"value\":\"\"},{\"sfetype\":\"SFE_State_Name\",\"value\":\"Maria\"},{\"sfetype\":\"SFE_State_Permission\",\"value\":\"\"}]},{\"idsf\":135,\"sftype\":\"SF_User\",\"sstype\":\"SS_User_User\",\"elements\":[{\"sfetype\":\"SFE_Cmd_Delete\",\"value\":\"\"},{\"sfetype\":\"SFE_Cmd_Permission\",\"value\":\"\"},{\"sfetype\":\"SFE_Cmd_ResetPW\",\"value\":\"\"},{\"sfetype\":\"SFE_State_Name\",\"value\":\"Giuseppe\"},{\"sfetype\":\"SFE_State_Permission\",\"value\":\"\"}]},{\"idsf\":136,\"sftype\":\"SF_User\",\"sstype\":\"SS_User_Installer\",\"elements\":[{\"sfetype\":\"SFE_Cmd_Delete\",\"value\":\"\"},{\"sfetype\":\"SFE_State_Name\",\"value\":\"Maria\"}]}]}";

        /// <summary>
        /// Register, unregister and doaction replies have an empty result array, so only error and
        /// msgid carry the outcome.
        /// </summary>
        public static readonly string RegisterResponse = "{\"type\":\"response\",\"function\":\"register\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"3\",\"error\":0,\"result\":[]}";

        public static readonly string UnregisterResponse = "{\"type\":\"response\",\"function\":\"unregister\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"8\",\"error\":0,\"result\":[]}";

        public static readonly string DoActionResponse = "{\"type\":\"response\",\"function\":\"doaction\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"5\",\"error\":0,\"result\":[]}";

        /// <summary>
        /// The status reply lists current element values per idsf and may hold only some of the
        /// elements discovery returned, as with idsf 135 here.
        /// </summary>
        public static readonly string GetStatusResponse = "{\"type\":\"response\",\"function\":\"getstatus\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"4\",\"error\":0,\"result\":[{\"idsf\":155,\"elements\":[{\"sfetype\":\"SFE_Cmd_ShutterWithoutPosition\",\"value\":\"\",\"enable\":true},{\"sfetype\":\"SFE_State_ShutterWithoutPosition\",\"value\":\"idle\",\"enable\":true}]},{\"idsf\":135,\"elements\":[{\"sfetype\":\"SFE_State_OnOff\",\"value\":\"On\",\"enable\":true},{\"sfetype\":\"SFE_State_Brightness\",\"value\":\"95%\",\"enable\":true}]}]}";

        /// <summary>
        /// In this reply and the expire reply, source and target are the reverse of the other
        /// replies, and a token field sits in the envelope.
        /// </summary>
        public static readonly string ChangeStatusResponse = "{\"type\":\"response\",\"function\":\"changestatus\",\"source\":\"AA:BB:CC:DD:EE:FF\",\"target\":\"FF:EE:DD:CC:BB:AA\",\"token\":\"WjJkRkZGRkY=\",\"msgid\":\"6\",\"error\":0,\"result\":[]}";

        public static readonly string ExpireResponse = "{\"type\":\"response\",\"function\":\"expire\",\"source\":\"AA:BB:CC:DD:EE:FF\",\"target\":\"FF:EE:DD:CC:BB:AA\",\"token\":\"WjJkRkZGRkY=\",\"msgid\":\"10\",\"error\":0,\"result\":[]}";

        public static readonly string DetachResponse = "{\"type\":\"response\",\"function\":\"detach\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msg_id\":\"9\",\"error\":0,\"result\":[]}";

        public static readonly string KeepaliveResponse = "{\"type\":\"response\",\"function\":\"keepalive\",\"source\":\"FF:EE:DD:CC:BB:AA\",\"target\":\"AA:BB:CC:DD:EE:FF\",\"msgid\":\"12\",\"error\":0,\"result\":[]}";

        /// <summary>
        /// Two-letter language code.
        /// </summary>
        public static readonly string Lang = "it";
    }

    /// <summary>
    /// Everything here is static, so all callers in the process share one message counter and one
    /// category table.
    /// </summary>
    public static class IPConnectorProtocol
    {
        /// <summary>
        /// Declared const, so its value is copied into calling code at build time.
        /// </summary>
        public const string ProtocolTag = "ipconnector-protocol";
        /// <summary>
        /// Returns the counter value from before the increment as a decimal string: the first call
        /// gives "0", the next "1", and so on. The checked addition throws OverflowException only
        /// when the counter is at long.MaxValue; the catch then returns "0" and traces the
        /// exception, and because the assignment never ran, the counter stays at long.MaxValue.
        /// </summary>
        public static string NextMessageId
        {
            get
            {
                long l;
                try
                {
                    // Read first so that the id handed out is the pre-increment value.
                    long lRet = _Sequence;
                    _Sequence = checked(_Sequence + 1);
                    l = lRet;
                }
                catch (OverflowException e)
                {
                    l = 0;
                    Utils.TraceException(e);
                }
                return l.ToString();
            }
        }

        /// <summary>
        /// The only counter behind NextMessageId, starting at 0 when the class is first used.
        /// </summary>
        private static long _Sequence = 0;

        /// <summary>
        /// Only primary enum names are keys. Every alias equals one of them, so a lookup through
        /// Confdiscovery finds the SF_GW_CONF entry and returns "ConfGateway". Adding an alias as
        /// its own key would make the initializer's Add throw for a duplicate key during static
        /// initialization. Each distinct value from 0 to 18 has an entry, so indexing by any
        /// defined key succeeds, while an integer cast outside that range throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<SystemFunctionCategoryKeys, string> SystemFunctionCategory = new Dictionary<SystemFunctionCategoryKeys, string>()
        {
            { SystemFunctionCategoryKeys.SF_PLANT, "Plant" },
            { SystemFunctionCategoryKeys.SF_BIG_DATA, "BigData" },
            { SystemFunctionCategoryKeys.SF_SCENE, "Scene" },
            { SystemFunctionCategoryKeys.SF_LOGIC_PROGRAM, "LogicProgram" },
            { SystemFunctionCategoryKeys.SF_GW_CONF, "ConfGateway" },
            { SystemFunctionCategoryKeys.SF_GW_INFO, "InfoGateway" },
            { SystemFunctionCategoryKeys.SF_GW_SAI, "Sai" },
            { SystemFunctionCategoryKeys.SF_PROPERTY, "Property" },
            { SystemFunctionCategoryKeys.SF_PHILIPS_HUE, "PhilipsHUE" },
            { SystemFunctionCategoryKeys.SF_THIRD_PARTY_INTEGRATION, "ThirdPartIntegration" },
            { SystemFunctionCategoryKeys.Diagnostics, "Diagnostics" },
            { SystemFunctionCategoryKeys.Gw, "Gw" },
            { SystemFunctionCategoryKeys.NetworkingConfiguration, "NetworkingConfiguration" },
            { SystemFunctionCategoryKeys.NetworkingStatus, "NetworkingStatus" },
            { SystemFunctionCategoryKeys.SF_SYS_ADMIN, "SysAdmin" },
            { SystemFunctionCategoryKeys.SF_SYS_LINKS, "SysLinks" },
            { SystemFunctionCategoryKeys.SF_SYS_MEDIA, "SysMedia" },
            { SystemFunctionCategoryKeys.SYSTEMPROTOCOL, "SystemProtocol" },
            { SystemFunctionCategoryKeys.WhereIAm, "WhereIAm" }
        };

        /// <summary>Keys of the runtime information a verbose attach outcome carries.</summary>
        public static class IPConnectorConstants
        {
            public const string KeyMissing = "KeyMissing";
            public const string KeyCAT = "CAT";

            /// <summary>Verbose outcome: where the gateway runs (key, port, endpoint type) and how long it took.</summary>
            public class Verbose
            {
                /// <summary>
                /// Both parts start as new objects, so a fresh Verbose never has null
                /// RuntimeInformation or TimeInformation, though their string properties start as
                /// null.
                /// </summary>
                public RuntimeInformationArgs RuntimeInformation { get; set; } = new RuntimeInformationArgs();
                public TimeInformationArgs TimeInformation { get; set; } = new TimeInformationArgs();
            }

            public class RuntimeInformationArgs
            {
                public string KEY { get; set; }
                /// <summary>
                /// Port is kept as a string like the other fields, so any number is formatted
                /// before it is stored.
                /// </summary>
                public string Port { get; set; }
                public string EndPointType { get; set; }
            }

            public class TimeInformationArgs
            {
                public string TimeElapsed { get; set; }
            }
        }

        /// <summary>
        /// SF_PLANT is 0 through SF_THIRD_PARTY_INTEGRATION at 9. Aliases reuse those numbers, and
        /// Diagnostics continues at 10, so Gw is 11 and WhereIAm is 18. Since an alias shares its
        /// value, comparing with an alias matches its primary name too, and one switch cannot hold
        /// case labels for both.
        /// </summary>
        public enum SystemFunctionCategoryKeys
        {
            SF_PLANT,
            SF_BIG_DATA,
            SF_SCENE,
            SF_LOGIC_PROGRAM,
            SF_GW_CONF,
            SF_GW_INFO,
            SF_GW_SAI,
            SF_PROPERTY,
            SF_PHILIPS_HUE,
            SF_THIRD_PARTY_INTEGRATION,
            // Other names the app's parts use for the categories above.
            GlobalFunctions = SF_PLANT,
            BigData = SF_BIG_DATA,
            GlideScenarioModality = SF_SCENE,
            AppLogic = SF_LOGIC_PROGRAM,
            SfConfigCategory = SF_GW_CONF,
            /// <summary>
            /// Two aliases map to SF_GW_CONF and two to SF_GW_INFO, so all four names resolve to
            /// the same two table entries.
            /// </summary>
            Confdiscovery = SF_GW_CONF,
            SystemCategory = SF_GW_INFO,
            Infodiscovery = SF_GW_INFO,
            AggregatorPhilipsHue = SF_PHILIPS_HUE,
            AggregatorHomeKit = SF_THIRD_PARTY_INTEGRATION,
            // Further categories the app's parts ask for.
            Diagnostics = SF_THIRD_PARTY_INTEGRATION + 1, Gw, NetworkingConfiguration, NetworkingStatus, SF_SYS_ADMIN, SF_SYS_LINKS, SF_SYS_MEDIA, SYSTEMPROTOCOL, WhereIAm
        }


    }
}
