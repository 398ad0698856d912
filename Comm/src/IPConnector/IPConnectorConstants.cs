/*
 * Protocol constants: version strings, user-type and client identifiers, paired command and state
 * element names with a command-to-state lookup, integer communication modes and request-type
 * names. Every holder is a struct used only for its static members, never for instance data.
 */
using System;
namespace Comm.IPConnector
{

    public struct IpConnectorProtocolInfo
    {
        /// <summary>
        /// These are static readonly rather than const, so callers read them at run time instead of
        /// having the values copied in at compile time.
        /// </summary>
        public static readonly string Version = "1.23";
        public static readonly string ProtocolVersion = "1.0";
        public static readonly string AGProtocolVersion = "2.1";
    }

    /// <summary>
    /// User-type strings differ in case and form: Administrator is capitalized and spelled out,
    /// while the others are short lower-case tokens.
    /// </summary>
    public struct UserType
    {
        public static readonly string ADMINISTRATOR = "Administrator";
        public static readonly string USER = "user";
        public static readonly string INSTALLER  = "inst";
        public static readonly string AUTO = "auto";
    }

    /// <summary>
    /// Element names mostly come in SFE_Cmd_ and SFE_State_ pairs. They are const, so they can
    /// serve as switch case labels and attribute arguments.
    /// </summary>
    public struct SystemFunctionElementType
    {
        /// <summary>
        /// Delete has no state counterpart, so GetMatchingState returns null for it.
        /// </summary>
        public const string SFE_CMD_DELETE = "SFE_Cmd_Delete";
        public const string SFE_CMD_PLANT_UNIQUE_ID = "SFE_Cmd_PlantUniqueID";
        public const string SFE_STATE_PLANT_UNIQUE_ID = "SFE_State_PlantUniqueID";
        public const string SFE_CMD_PLANT_NAME = "SFE_Cmd_PlantName";
        public const string SFE_STATE_PLANT_NAME = "SFE_State_PlantName";
        public const string SFE_CMD_DEVICE_NAME = "SFE_Cmd_DeviceName";
        public const string SFE_STATE_DEVICE_NAME = "SFE_State_DeviceName";
        public const string SFE_CMD_ASSOCIATION = "SFE_Cmd_Association";
        public const string SFE_STATE_ASSOCIATION = "SFE_State_Association";
        public const string SFE_CMD_CREDENTIAL_ASSOCIATION = "SFE_Cmd_CredentialAssociation";
        public const string SFE_STATE_CREDENTIAL_ASSOCIATION = "SFE_State_CredentialAssociation";
        public const string SFE_CMD_DISPLAY_NAME = "SFE_Cmd_DisplayName";
        public const string SFE_STATE_DISPLAY_NAME = "SFE_State_DisplayName";
        public const string SFE_CMD_UUID = "SFE_Cmd_UUID";
        public const string SFE_STATE_UUID = "SFE_State_UUID";
        public const string SFE_CMD_PERMISSION = "SFE_Cmd_Permission";
        public const string SFE_STATE_PERMISSION = "SFE_State_Permission";
        /// <summary>
        /// Connected, ConfDoc, Cloud and AvailableTimezone exist only as states, and no command
        /// maps to them.
        /// </summary>
        public const string SFE_STATE_CONNECTED = "SFE_State_Connected";
        public const string SFE_STATE_CONFDOC = "SFE_State_ConfDoc";
        /// <summary>
        /// The constant names say ENABLE while the string values say CloudEnable; the lookup
        /// compares the values, so it still pairs them.
        /// </summary>
        public const string SFE_CMD_ENABLE = "SFE_Cmd_CloudEnable";
        public const string SFE_STATE_ENABLE = "SFE_State_CloudEnable";
        public const string SFE_STATE_CLOUD = "SFE_State_Cloud";
        public const string SFE_CMD_NTPSERVERCLIENT = "SFE_Cmd_NTPServerClient";
        public const string SFE_STATE_NTPSERVERCLIENT = "SFE_State_NTPServerClient";
        public const string SFE_CMD_TIMEZONE = "SFE_Cmd_Timezone";
        public const string SFE_STATE_TIMEZONE = "SFE_State_Timezone";
        public const string SFE_CMD_CONFIGCOMPLETED = "SFE_Cmd_ConfigCompleted";
        public const string SFE_STATE_CONFIGCOMPLETED = "SFE_State_ConfigCompleted";
        public const string SFE_STATE_AVAILABLETIMEZONE = "SFE_State_AvailableTimezone";
        public const string SFE_CMD_DATETIMEMODE = "SFE_Cmd_DateTimeMode";
        public const string SFE_STATE_DATETIMEMODE = "SFE_State_DateTimeMode";
        public const string SFE_CMD_DATETIME = "SFE_Cmd_DateTime";
        public const string SFE_STATE_DATETIME = "SFE_State_DateTime";
        /// <summary>
        /// FactoryReset, like Delete, has no matching state and yields null from the lookup.
        /// </summary>
        public const string SFE_CMD_FACTORYRESET = "SFE_Cmd_FactoryReset";

        /// <summary>
        /// Maps a command name to the state name with the same suffix by testing each known command
        /// in turn with string ==, which is an exact, case-sensitive ordinal comparison. For
        /// example, SFE_Cmd_Timezone returns SFE_State_Timezone. SFE_Cmd_Delete,
        /// SFE_Cmd_FactoryReset, a state name, any unknown or differently cased string, and null
        /// all fall through. Adding a new pair means adding both constants and a branch here.
        /// </summary>
        public static string GetMatchingState(string cmd)
        {
            if (cmd == SFE_CMD_PLANT_UNIQUE_ID)
            {
                return SFE_STATE_PLANT_UNIQUE_ID;
            }
            else if (cmd == SFE_CMD_PLANT_NAME)
            {
                return SFE_STATE_PLANT_NAME;
            }

            else if (cmd == SFE_CMD_DEVICE_NAME)
            {
                return SFE_STATE_DEVICE_NAME;
            }
            else if (cmd == SFE_CMD_ASSOCIATION)
            {
                return SFE_STATE_ASSOCIATION;
            }
            else if (cmd == SFE_CMD_CREDENTIAL_ASSOCIATION)
            {
                return SFE_STATE_CREDENTIAL_ASSOCIATION;
            }
            else if (cmd == SFE_CMD_DISPLAY_NAME)
            {
                return SFE_STATE_DISPLAY_NAME;
            }
            else if (cmd == SFE_CMD_UUID)
            {
                return SFE_STATE_UUID;
            }
            else if (cmd == SFE_CMD_PERMISSION)
            {
                return SFE_STATE_PERMISSION;
            }
            else if (cmd == SFE_CMD_ENABLE)
            {
                return SFE_STATE_ENABLE;
            }
            else if (cmd == SFE_CMD_NTPSERVERCLIENT)
            {
                return SFE_STATE_NTPSERVERCLIENT;
            }
            else if (cmd == SFE_CMD_TIMEZONE)
            {
                return SFE_STATE_TIMEZONE;
            }
            else if (cmd == SFE_CMD_CONFIGCOMPLETED)
            {
                return SFE_STATE_CONFIGCOMPLETED;
            }
            else if (cmd == SFE_CMD_DATETIMEMODE)
            {
                return SFE_STATE_DATETIMEMODE;
            }
            else if (cmd == SFE_CMD_DATETIME)
            {
                return SFE_STATE_DATETIME;
            }
            // Null means no paired state exists, so callers must check for it before using the
            // result.
            return null;
        }
    }

    /// <summary>
    /// Client identifier strings; because they are static readonly, they cannot be used as case
    /// labels.
    /// </summary>
    public struct Clients
    {
        public static readonly string CLIENT_MTS = "mts7";
        public static readonly string CLIENT_APP = "userapp";
    }

    /// <summary>
    /// Integer modes run from 0 to 4. Static readonly ints cannot be case labels, so comparisons
    /// against them need if/else. CommunicationClientArgs.Communicationmode is an int? that its
    /// constructor leaves null, which is not the same as COMM_UNSPECIFIED.
    /// </summary>
    public struct CommunicationModes
    {
        public static readonly int COMM_UNSPECIFIED = 0;
        public static readonly int COMM_TCP_ON_DEMAND = 1;
        public static readonly int COMM_TCP_ALWAYS_ON = 2;
        public static readonly int COMM_TCP_DUAL_MODE = 3;
        public static readonly int COMM_WEBSOCKET = 4;
    }

    /// <summary>
    /// Request type names, all lower-case single words without separators.
    /// </summary>
    public struct RequestTypes
    {
        public static readonly string RQ_SESSION = "session";
        public static readonly string RQ_ATTACH = "attach";
        public static readonly string RQ_AMBIENT_DISCOVERY = "ambientdiscovery";
        public static readonly string RQ_SF_DISCOVERY = "sfdiscovery";
        public static readonly string RQ_KEEPALIVE = "keepalive";
        public static readonly string RQ_DETACH = "detach";
        public static readonly string RQ_DOACTION = "doaction";
        public static readonly string RQ_REGISTER = "register";
        public static readonly string RQ_UNREGISTER = "unregister";
        public static readonly string RQ_CHANGE_STATUS = "changestatus";
        public static readonly string RQ_GET_STATUS = "getstatus";
        public static readonly string RQ_EXPIRE = "expire";
        public static readonly string RQ_CREATESCENE = "createscene";
        public static readonly string RQ_MODIFYSCENE = "modifyscene";
        public static readonly string RQ_DELETESCENE = "deletescene";
        public static readonly string RQ_GETLOG = "getlog";
        public static readonly string RQ_CREATEAPP = "createapp";
        public static readonly string RQ_MODIFYAPPINFO = "modifyappinfo";
        public static readonly string RQ_MODIFYAPPCONTENT = "modifyappcontent";
        public static readonly string RQ_RETRIEVELANGDICTIONARY = "retrievelangdictionary";
        

    }
}
