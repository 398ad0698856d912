/*
 * String identifiers for the kinds of system function, each value prefixed SF_ and written in
 * CamelCase after the prefix.
 */
namespace Comm.IPConnector
{
    /// <summary>
    /// Only const members, so the struct carries no instance data; under default string equality a
    /// differently cased value such as sf_light would not match SF_LIGHT.
    /// </summary>
    public struct SystemFunctionType
    {
        public const string SF_LIGHT = "SF_Light";
        public const string SF_SHUTTER = "SF_Shutter";
        public const string SF_AUTOMATION = "SF_Automation";
        public const string SF_LOGIC_PROGRAM = "SF_LogicProgram";
        /// <summary>
        /// This value and the two date-time values share their suffixes with SS_ values in
        /// SystemFunctionRealization.
        /// </summary>
        public const string SF_GATEWAY_SETTINGS = "SF_GatewaySetting";
        public const string SF_ASSOCIATION = "SF_Association";
        public const string SF_INFO_GATEWAY = "SF_InfoGateway";
        public const string SF_AREA = "SF_Area";
        public const string SF_USER = "SF_User";
        public const string SF_DATE_TIME_CONFIG = "SF_DateTimeConfig";
        public const string SF_DATE_TIME_SETTINGS = "SF_DateTimeSetting";
        public const string SF_CLOUD = "SF_Cloud";
        public const string SF_SERVICE = "SF_Service";
        public const string SF_SCENE = "SF_Scene";
        public const string SF_SCENE_ACTIVATOR = "SF_SceneActivator";
        public const string SF_ACCESS = "SF_Access";
        public const string SF_AUDIO = "SF_Audio";
        public const string SF_CLIMA = "SF_Clima";
        public const string SF_ENERGY = "SF_Energy";
        public const string SF_SENSOR = "SF_Sensor";
        public const string SF_SAI_PLANT = "SF_SaiPlant";
        public const string SF_ZONE = "SF_Zone";
    }
}
