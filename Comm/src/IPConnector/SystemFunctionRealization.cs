/*
 * String identifiers prefixed SS_ for gateway, user, cloud and date-time realizations; several
 * share their suffix with an SF_ name in SystemFunctionType.
 */
namespace Comm.IPConnector
{
    public struct SystemFunctionRealization
    {
        public const string SS_GATEWAY_SETTINGS = "SS_GatewaySetting";
        public const string SS_GATEWAY_ASSOCIATION = "SS_Association";
        public const string SS_USER_ADMIN = "SS_User_Admin";
        public const string SS_USER_USER = "SS_User_User";
        public const string SS_USER_INST = "SS_User_Inst";
        public const string SS_CLOUD = "SS_Cloud";
        public const string SS_DATE_TIME_CONFIG = "SS_DateTimeConfig";
        public const string SS_DATE_TIME_SETTINGS = "SS_DateTimeSetting";
    }
}
