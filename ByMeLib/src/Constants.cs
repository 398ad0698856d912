/*
 * Collects the string keys, icon names, enumerations and lookup tables that the app uses to talk
 * to gateways and to build its pages. They are grouped into nested structs by device family, and
 * then by command, state, value or subtype. Dictionaries and lists are built once, when their type
 * initialises. The permission lists and the SystemFunction predicates are built again on every
 * read. UIMeasure holds layout measures that startup code must fill before GetPixels or any page
 * reads them. VG2FHelper keeps the SIP device name in Preferences and remembers earlier names in
 * memory, and Colors picks a background from NavigationManager's main category.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Comm;
using Comm.Log;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.DataModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using ByMeLib.Helper;
using ByMeLib.Resx;
using ByMeLib.Enum;
using ByMeLib.NavigationManager;
using Comm.Common;

namespace ByMeLib
{
    /// <summary>
    /// Shared protocol keys, icon names, texts and layout measures for the app; the nested types
    /// group keys by device family, and the string values must match those the gateways send and
    /// expect.
    /// </summary>
    public static class Constants
    {

        //Common Constants
        public const string BuzzerEnabledKey = "IsBuzzerEnabled";
        /// <summary>
        /// The key text equals the constant's own name. BuzzerEnabledKey above differs, since its
        /// name and its text are not the same. A stored value must be read back with the text,
        /// never with the constant name.
        /// </summary>
        public const string ShutterValueKey = "ShutterValueKey";
        /// <summary>
        /// The path begins with a slash, so it is rooted. Path.Combine with any base folder returns
        /// this path unchanged, so nothing joined in front of it has any effect.
        /// </summary>
        public const string OtaDownloadFolderPath = "/cache/MelvetoOTAapp";
        /// <summary>
        /// A bare file name with no folder part. A reader must join it to a directory before
        /// opening it; otherwise the name resolves against the current working directory.
        /// </summary>
        public const string DBSchemaVersionInfo = "db_schema_version_info.txt";
        /// <summary>
        /// 1024 × 1024 bytes; for example, 5 MB is 5 × 1048576 = 5242880 bytes.
        /// </summary>
        public const int MegaBytes = 1048576;
        /// <summary>
        /// A zero timeout is the value used to mean that no timeout applies.
        /// </summary>
        public const int NoTimeout = 0;
        /// <summary>
        /// A positive default for calls that arrive through a push notification, as opposed to
        /// NoTimeout above. The name carries no unit, so its meaning comes from the code that reads
        /// it.
        /// </summary>
        public const int DefaultRingTimeoutFromPushNotification = 30;
        /// <summary>
        /// Product page address for one model, kept as a compile-time constant. STW_ProductLink
        /// below differs from it only in the last digit of the trailing product code.
        /// </summary>
        public const string STL_ProductLink = "https://www.catalog.example/it/it/catalog/product/index/code/02913";
        public const string STW_ProductLink = "https://www.catalog.example/it/it/catalog/product/index/code/02912";
        /// <summary>
        /// The getter builds a new list on every read, so a caller that edits the result never
        /// changes what the next caller gets.
        /// </summary>
        public static List<Permissions> ThermostatPermissions =>
            new List<Permissions>
            {
                Permissions.CLIMATE_PERSONALIZE,
                Permissions.CLIMATE_CONTROL
            };

        /// <summary>
        /// Also builds a new list per read; it grants the two climate permissions plus light and
        /// actuator control.
        /// </summary>
        public static List<Permissions> ThermostatLTEPermissions =>
            new List<Permissions>
            {
                Permissions.CLIMATE_PERSONALIZE,
                Permissions.CLIMATE_CONTROL,
                Permissions.LIGHT_CONTROL,
                Permissions.ACTUATOR_CONTROL
            };

        /// <summary>
        /// A mutable static field with no guard, so any writer changes it for the whole process.
        /// </summary>
        public static int GCTimeInterval = 0;

        /// <summary>
        /// Unit symbols for the temperature setting; a lookup needs a key for each
        /// TemperatureConfiguration value, or it throws.
        /// </summary>
        public static IDictionary<TemperatureConfiguration, string> Temperatures { get; } =
            new Dictionary<TemperatureConfiguration, string>
            {
                { TemperatureConfiguration.Celsius, "°C" },
                { TemperatureConfiguration.Fahrenheit, "°F" }
            };

        /// <summary>
        /// Labels for the hour format setting, keyed by the HourFormat values.
        /// </summary>
        public static IDictionary<HourFormat, string> Hours { get; } =
            new Dictionary<HourFormat, string>
            {
                { HourFormat.TwentyFour, "24h" },
                { HourFormat.Twelve, "12h" }
            };




        /// <summary>
        /// Maps a ringtone file name, the same strings as RingtoneFiles, to the name shown to the
        /// user; a lookup with any other key throws.
        /// </summary>
        public static readonly Dictionary<string, string> RingtoneNames = new Dictionary<string, string>
        {
            { "AnalogueDream", "Analogue Dream" },
            { "BeepContinuous", "Beep Continuous" },
            { "BeepInSpace", "Beep In Space" },
            { "ClassicTwist", "Classic Twist" },
            { "ElectroSwift", "Electro Swift" },
            { "MetalGift", "Metal Gift" },
            { "NatureCalls", "Nature Calls" },
            { "OrientExpress", "Orient Express" },
            { "SimpleStep", "Simple Step" },
            { "SlowMood", "Slow Mood" },
            { "SomeoneOutThere", "Someone Out There" },
            { "StylishAttitude", "Stylish Attitude" },
            { "SweetBells", "SweetBells" }
        };

        //Rimappatura delle tipologie device in lista comandi
        public static readonly IDictionary<string, List<IconCommand>> TypeToCmdIcons = new ReadOnlyDictionary<string, List<IconCommand>>(
            new Dictionary<string, List<IconCommand>>
            {
            { "20102", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.KnxAuto, Cmd = ClimaStateValue.Auto},
                    new IconCommand{Icon = ImageSourceItem.Knx20102Standby, Cmd = "Standby"},
                    new IconCommand{Icon = ImageSourceItem.Knx20102Comfort, Cmd = ClimaStateValue.Comfort},
                    new IconCommand{Icon = ImageSourceItem.Knx20102Protection, Cmd = ClimaStateValue.Protection},
                    new IconCommand{Icon = ImageSourceItem.ClimaMidSeason, Cmd = ClimaStateValue.Economy}
                }},
            { "20107", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.KnxAuto, Cmd = ClimaStateValue.Auto},
                    new IconCommand{Icon = ImageSourceItem.Knx20107Cooling, Cmd = ClimaStateValue.Cooling},
                    new IconCommand{Icon = ImageSourceItem.Knx20107Heating, Cmd = ClimaStateValue.Heating}
                }},
            { "18001", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx18001, Cmd = StateValues.Execute}
                }},
            { "1001", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1001B0, Cmd = ClimaStateValue.Off},
                    new IconCommand{Icon = ImageSourceItem.Knx1001B1, Cmd = ClimaStateValue.On}
                }},
            { "1002", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1003A0, Cmd = StateValues.State_False},
                    new IconCommand{Icon = ImageSourceItem.Knx1003A1, Cmd = StateValues.State_True}
                }},
            { "1003", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1003A0, Cmd = StateValues.State_Disable},
                    new IconCommand{Icon = ImageSourceItem.Knx1003A1, Cmd = StateValues.State_Enable}
                }},
            { "1004", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1004A0, Cmd = "No ramp"},
                    new IconCommand{Icon = ImageSourceItem.Knx1004A1, Cmd = "Ramp"}
                }},
            { "1005", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1005A0, Cmd = EnergyStateValue.NoAlarm},
                    new IconCommand{Icon = ImageSourceItem.Knx1005A1, Cmd = ClimaStateValue.Alarm}
                }},
            { "1006", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1003A0, Cmd = ClimaStateValue.Low},
                    new IconCommand{Icon = ImageSourceItem.Knx1003A1, Cmd = ClimaStateValue.High}
                }},
            { "1007", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1007B0, Cmd = ClimaStateValue.Increase},
                    new IconCommand{Icon = ImageSourceItem.Knx1007B1, Cmd = ClimaStateValue.Decrease}
                }},
            { "1008", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1008A0, Cmd = StateValues.State_ShutterUp},
                    new IconCommand{Icon = ImageSourceItem.Knx1008A1, Cmd = StateValues.State_ShutterDown}
                }},
            { "1009", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1009A0, Cmd = ClimaStateValue.Open},
                    new IconCommand{Icon = ImageSourceItem.Knx1009A1, Cmd = ClimaStateValue.Close}
                }},
            { "1010", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1010A0, Cmd = ClimaStateValue.Start},
                    new IconCommand{Icon = ImageSourceItem.Knx1010A1, Cmd = StateValues.Stop}
                }},
            { "1011", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1001B0, Cmd = "Inactive"},
                    new IconCommand{Icon = ImageSourceItem.Knx1001B1, Cmd = "Active"}
                }},
            { "1012", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1012A0, Cmd = "Not inverted"},
                    new IconCommand{Icon = ImageSourceItem.Knx1012A1, Cmd = "Inverted"}
                }},
            { "1013", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1013A0, Cmd = "Cyclically"},
                    new IconCommand{Icon = ImageSourceItem.Knx1013A1, Cmd = "Start/stop"}
                }},
            { "1014", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1014A0, Cmd = "Calculated"},
                    new IconCommand{Icon = ImageSourceItem.Knx1014A1, Cmd = ClimaStateValue.Fixed}
                }},
            { "1015", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx1015, Cmd = EnergyStateValue.Reset}
                }},
            { "1100", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx20107Heating, Cmd = ClimaStateValue.Heating},
                    new IconCommand{Icon = ImageSourceItem.Knx20107Cooling, Cmd = ClimaStateValue.Cooling}
                }},
            { "3007", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx3007A0, Cmd = ClimaStateValue.Increase},
                    new IconCommand{Icon = ImageSourceItem.Knx3007A1, Cmd = ClimaStateValue.Decrease}
                }},
            { "3008", new List<IconCommand>
                {
                    new IconCommand{Icon = ImageSourceItem.Knx3008A0, Cmd = StateValues.State_ShutterUp},
                    new IconCommand{Icon = ImageSourceItem.Knx3008A1, Cmd = StateValues.State_ShutterDown}
                }}
            } );

        /// <summary>
        /// Each limitation state maps to one pair of label and colour; a state not listed here,
        /// such as any other LineState value, is not a key.
        /// </summary>
        public static Dictionary<LineState, List<(string, Color)>> LimitationState { get; } =
            new Dictionary<LineState, List<(string, Color)>>()
            {
                {LineState.AUTO_ON, new List<(string, Color)>(){(AppResources.AutoOn, UIHelper.LightGray)}},
                {LineState.AUTO_OFF, new List<(string, Color)>(){(AppResources.AutoOff, UIHelper.IconAlarmRed)}},
                {LineState.FORCED_ON, new List<(string, Color)>(){(AppResources.ForcedOn, UIHelper.Yellow)}},
                {LineState.FORCED_OFF, new List<(string, Color)>(){(AppResources.ForcedOff, UIHelper.IconAlarmRed)}}
            };

        /// <summary>
        /// Maps the gateway log event code to an English text; the braces mark the parameters that
        /// event carries, and "{i}" stands for an index such as a zone or area number.
        /// </summary>
        public static readonly IDictionary<string, string> TranslationsDictionary = new Dictionary<string, string>
        {
             {"GW_LOG_ETHERNET_LINK_DOWN","No ethernet connection"},
            {"GW_LOG_ETHERNET_LINK_UP","Ethernet connection is up"},
            {"GW_LOG_INTERNET_CONNECTION_DOWN","No internet connection"},
            {"GW_LOG_INTERNET_CONNECTION_UP","Internet connection is up"},
            {"GW_LOG_CLOUD_CONNECTION_DOWN","No cloud connection"},
            {"GW_LOG_CLOUD_CONNECTION_UP","Cloud connection is up"},
            {"GW_LOG_IP_ADDRESS_CHANGED","Ip address changed {IP address}"},
            {"GW_LOG_NETWORK_SETTINGS_CHANGED","Network configuration changed {dhcp on/off, IP address, Netmask, DNS1, DNS2}"},
            {"GW_LOG_NETWORK_SETTINGS_RESET","Network configuration reset"},
            {"GW_LOG_INST_LOGIN_PERMISSION_GRANTED","Granted login permission to installer"},
            {"GW_LOG_INST_LOGIN_PERMISSION_REVOKED","Revoked login permission to installer"},
            {"GW_LOG_INST_LOGIN","Login installer"},
            {"GW_LOG_INST_LOGOUT","Logout installer"},
            {"GW_LOG_VPN_START","The installer has started a remote VPN connection {IP address}"},
            {"GW_LOG_VPN_STOP","The installer has closed a remote VPN connection"},
            {"GW_LOG_NEW_USER_ASSOCIATED","A new user has been associated {user mail, role (inst, admin, user)}"},
            {"GW_LOG_USER_REMOVED","A user has been removed {user mail, role (inst, admin, user)}"},
            {"GW_LOG_WATCHDOG_REBOOT","Reboot of the automation gateway (watchdog)"},
            {"GW_LOG_REBOOT","Reboot of the automation gateway"},
            {"GW_LOG_NEW_UPDATE_AVAILABLE","New software update available {sw version new}"},
            {"GW_LOG_UPDATED","Software updated {sw version new}"},
            {"GW_LOG_UPDATING_ERROR","Software update error {sw version new}"},
            {"GW_LOG_LOGIN_ERROR","Login error {user mail, error code IP Connector}\t"},
            {"GW_LOG_DATE_TIME_MODIFIED","Date/time modified {old timestamp, new timestamp}"},
            {"GW_LOG_CLOUD_ENABLED","Cloud connection service enabled { role (inst, admin)}"},
            {"GW_LOG_CLOUD_DISABLED","Cloud connection service disabled { role (inst, admin)}"},
            {"GW_LOG_FACTORY_RESET","Factory reset\t"},
            {"GW_LOG_PLANT_ASSOCIATED","Associated to a new plant {Plant UID, Plant Name}"},
            {"GW_LOG_PLANT_DISASSOCIATED","Removed from plant {Plant UID, Plant Name}"},
            {"GW_LOG_NTP_SERVER_DOWN","NTP server connection is down (only for NTP master)"},
            {"GW_LOG_NTP_SERVER_UP","NTP server connection is up (only for NTP master)"},
            {"GW_DEVICE_CONNECTED","Connected to a device {Device Type, Device DUID}"},
            {"GW_DEVICE_DISCONNECTED","Device disconnected {Device Type, Device DUID}"},
            {"GW_OFFLINE_UPDATE_OK","Software updated correctly (OFFLINE)"},
            {"GW_OFFLINE_UPDATE_MD5_ERROR","Software update file corrupted (OFFLINE)"},
            {"GW_LOG_RTC_ALERT","RTC failure detected"},

            {"AGX_LOG_DEVICE_ASSOCIATED","New device associated {Device Type, Device DUID}"},
            {"AGX_LOG_DEVICE_DIASSOCIATED","Device removed {Device Type, Device DUID}"},
            {"AGX_LOG_BYME_LINK_DOWN","By-me bus connection is down"},
            {"AGX_LOG_BYME_LINK_UP","By-me bus connection is up"},
            {"AGX_LOG_BYME_PLANT_RESET","By-me plant has been reset"},
            {"AGX_LOG_PLANT_EXPORTED","The plant has been exported"},
            {"AGX_LOG_PLANT_IMPORTED","The plant has been imported"},
            {"AGX_LOG_DEVICE_FAULT","Fault device {physical address}"},
            {"AGX_LOG_DEVICE_SUBSTITUTED","Fault device replaced {physical address}"},
            {"AGX_LOG_DEVICE_ENROLLED","New device enrolled by By-me bus {physical address}"},
            {"AGX_LOG_DEVICE_DELETED","Device removed by By-me bus {physical address}"},
            {"AGX_LOG_CATALOG_DEVICE_ENROLLED","New device enrolled by catalogue {physical address}"},
            {"AGX_LOG_CATALOG_DEVICE_DELETED","Device removed by catalogue {physical address}"},
            {"AGX_LOG_APPLICATION_CREATED","Application created {application ID, application name}"},
            {"AGX_LOG_APPLICATION_DELETED","Application deleted {application ID, application name}"},
            {"AGX_LOG_APPLICATION_MODIFIED","Application modified {application ID, application name}"},
            {"AGX_LOG_ENVIRONMENT_CREATED","Environmento created {environment ID, environement name}"},
            {"AGX_LOG_ENVIRONMENT_DELETED","Environment deleted {environment ID, environment name}"},
            {"AGX_LOG_ENVIRONMENT_MODIFIED","Environment modified {environment ID, environment name}"},
            {"AGX_LOG_DEVICE_ENROLLING_ERROR","Error on device enrollment "},
            {"AGX_LOG_SCENE_CREATED","Scene created"},
            {"AGX_LOG_SCENE_DELETED","Scene deleted {user mail, scene ID, scene name}"},
            {"AGX_LOG_SCENE_MODIFIED","Scene modified {user mail, scene ID, scene name}"},
            {"AGX_LOG_SCREED_ALARM","Screed alarm {application ID, application name}"},
            {"AGX_LOG_CLIMATIC_CONTROLLER_BLOCKED","Climatic controller blocked {application ID, application name}"},
            {"AGX_LOG_CLIMATIC_CONTROLLER_DELIVERY_PROBE_FAULT","Block on delivery probe of the climatic controller {application ID, application name}"},

            {"SELDATIX_LOG_BY_ALARM_MANAGER_CONNECTION_START","Start By-alarm manager connection {TCP Socket Port}"},
            {"SELDATIX_LOG_BY_ALARM_MANAGER_CONNECTION_STOP","Stop By-alarm manager connection"},
            {"SELDATIX_LOG_BY_ALARM_CONFIGURATION_FILE_LOADED","By-alarm configuration file loaded"},
            {"SELDATIX_LOG_SYSTEM_PIN_MODIFIED","System PIN modified"},
            {"BYALARM_LOG_ZONE_ALARM","Zone alarm"},
            {"BYALARM_LOG_ZONE_RESTORE","Zone restore"},
            {"BYALARM_LOG_ZONE_BYPASSING","Zone bypassing "},
            {"BYALARM_LOG_ZONE_UNBYPASS","Zone unbypass "},
            {"BYALARM_LOG_ZONE_ANTI_TAMPERING","Zone anti-tampering"},
            {"BYALARM_LOG_SYSTEM_RESET","System reset"},
            {"BYALARM_LOG_USER_CODES_MODIFIED","User codes modified"},
            {"BYALARM_LOG_CODES_RESET","Codes reset"},
            {"BYALARM_LOG_BY_ALARM_FACTORY_RESET","Factory reset"},
            {"BYALARM_LOG_INSTALLER_CODE_1","Installer code 1"},
            {"BYALARM_LOG_INSTALLER_CODE_2","Installer code 2"},
            {"BYALARM_LOG_PHONE_LINE_TROUBLE","Phone line trouble"},
            {"BYALARM_LOG_PHONE_LINE_RESTORAL","Phone line restoral"},
            {"BYALARM_LOG_EVENT_MEMORY_SENT","Event memory sent"},
            {"BYALARM_LOG_BREAK_IN_COMMUNICATIONS","Break in communications\t"},
            {"BYALARM_LOG_SYSTEM_DATE_TIME_MODIFIED","System date time modified"},
            {"BYALARM_LOG_FIRE_MESSAGE","Fire message"},
            {"BYALARM_LOG_DOCTOR_MESSAGE","Doctor message\t"},
            {"BYALARM_LOG_REMOTE_PROGRAMMING_SUCCESS","Remote programming success"},
            {"BYALARM_LOG_REMOTE_PROGRAMMING_FAILED","Remote programming failed"},
            {"BYALARM_LOG_REMOTE_ACCESS_DENIED","Remote access denied"},
            {"BYALARM_LOG_CONTROL_UNIT_ANTI_TAMPERING","Control unit anti-tampering"},
            {"BYALARM_LOG_CONTROL_UNIT_ANTI_TAMPERING_RESTORE","Reset control unit anti-tampering"},
            {"BYALARM_LOG_SELF_TEST","Self test"},
            {"BYALARM_LOG_USER_REMOTE_FUNCTION_ACCESS_START","Start user remote function access"},
            {"BYALARM_LOG_USER_REMOTE_FUNCTION_ACCESS_END","End user remote function access"},
            {"BYALARM_LOG_PC_LOCAL_CONNECTION_END","End PC local connection"},
            {"BYALARM_LOG_PC_LOCAL_CONNECTION_START","Start PC local connection"},
            {"BYALARM_LOG_CODE_SHUT_DOWN_SLOT_START","Start code shut-down slot"},
            {"BYALARM_LOG_CODE_SHUT_DOWN_SLOT_END","End code sthut-down slot"},
            {"BYALARM_LOG_ZONE_TEST_START","Start test zone"},
            {"BYALARM_LOG_ZONE_TEST_END","End test zone"},
            {"BYALARM_LOG_RELAY_2_ACTIVATED","Relay 2 activated"},
            {"BYALARM_LOG_RELAY_2_DEACTIVATED","Relay 2 deactivated"},
            {"BYALARM_LOG_GSM_SIGNAL_NO","No GSM signal"},
            {"BYALARM_LOG_GSM_SIGNAL_RESTORE","Restore GSM signal"},
            {"BYALARM_LOG_RELAY_ACTIVATED","Relay activated"},
            {"BYALARM_LOG_RELAY_DEACTIVATED","Relay deactivated"},
            {"BYALARM_LOG_PRE_ALARM_START","Start pre-alarm"},
            {"BYALARM_LOG_PRE_ALARM_RESET","Pre-alarm reset"},
            {"BYALARM_LOG_SIM_NOT_CHARGED","SIM not charged"},
            {"BYALARM_LOG_SIM_RECHARGED","SIM recharged"},
            {"BYALARM_LOG_SIM_EXPIRING_WARNING","SIM expiring warning"},
            {"BYALARM_LOG_ZONE_MULTIPLE_ALARM","Zone multiple alarm {i}"},
            {"BYALARM_LOG_ZONE_MULTIPLE_ALARM_RESET","Reset zone multiple alarm {i}"},
            { "BYALARM_LOG_ZONE_MULTIPLE_ANTI_TAMPERING_ALARM","Zone multiple anti-tampering alarm {i}"},
            {"BYALARM_LOG_ZONE_MULTIPLE_ANTI_TAMPERING_RESET","Reset zone multiple anti-tampering {i}"},
            {"BYALARM_LOG_KEYPAD_ANTI_TAMPERING_ALARM","Keypad anti-tampering alarm {i}"},
            {"BYALARM_LOG_KEYPAD_ANTI_TAMPERING_RESET","Reset keypad anti-tampering {i}"},
            {"BYALARM_LOG_AUTOMATIC_ZONE_EXCLUSION","Automatic zone exclusion {i}"},
            {"BYALARM_LOG_AUTOMATIC_ZONE_RE_INCLUSION","Automatic zone re-inclusion {i}"},
            {"BYALARM_LOG_CONTROL_UNIT_NO_MAINS","Control unit no mains"},
            {"BYALARM_LOG_ADDITIONAL_POWER_SUPPLY_UNITS_AC_LOSS","Additional power supply units AC loss {i}"},
            {"BYALARM_LOG_CONTROL_UNIT_MAINS_RESTORATIONS","Control unit mains restorations"},
            {"BYALARM_LOG_ADDITIONAL_POWER_SUPPLY_UNITS_AC_LOSS_RESTORE","Additional power supply units AC loss restore {i}"},
            {"BYALARM_LOG_CONTROL_UNIT_LOW_BATTERY","Control unit low battery"},
            {"BYALARM_LOG_ADDITIONAL_POWER_SUPPLY_UNITS_LOW_BATTERY","Additional power supply units low battery {i}"},
            {"BYALARM_LOG_CONTROL_UNIT_BATTERY_RESTORATION","Control unit restore battery"},
            {"BYALARM_LOG_ADDITIONAL_POWER_SUPPLY_UNITS_BATTERY_RESTORE","Additional power supply units battery restore {i}"},
            {"BYALARM_LOG_CONTROL_UNIT_NO_BATTERY","Control unit no battery"},
            {"BYALARM_LOG_ADDITIONAL_POWER_SUPPLY_UNITS_NO_BATTERY","Additional power supply units no battery {i}"},
            {"BYALARM_LOG_AREA_ON_ON","Area ON on {i}"},
            {"BYALARM_LOG_TURNED_OFF_FROM_AREA_ON_ON","Turned off from Area ON on {i}"},
            {"BYALARM_LOG_AREA_INT_ON","Area INT on {i}"},
            {"BYALARM_LOG_TURNED_OFF_FROM_AREA_INT_ON","Turned off from Area INT on {i}"},
            {"BYALARM_LOG_AREA_PAR_ON","Area PAR on {i}"},
            {"BYALARM_LOG_TURNED_OFF_FROM_AREA_PAR_ON","Turned off from Area PAR on {i}"},
            {"BYALARM_LOG_ZONE_MASKING","Zone masking {i}"},
            {"BYALARM_LOG_INSTALLER_ID_ENTRY","Installer ID entry"},
            {"BYALARM_LOG_INCORRECT_CODE_ON_KEYPAD","Incorrect code on keypad {i}"},
            {"BYALARM_LOG_AREA_SUSPENSION_START","Start area suspension {i}"},
            {"BYALARM_LOG_AREA_SUSPENSION_END","End area suspension {i}"},
            {"BYALARM_LOG_AUTOMATIC_AREA_SWITCH_ON","Automatic area switch on {i}"},
            {"BYALARM_LOG_AUTOMATIC_AREA_SWITCH_OFF","Automatic area switch off {i}"},
            {"BYALARM_LOG_OUTPUT_ACTIVATION","Output activation {i}"},
            {"BYALARM_LOG_OUTPUT_DEACTIVATION","Output deactivation {i}"},
            {"BYALARM_LOG_RADIO_ZONE_LOW_BATTERY","Low battery radio zone {i}"},
            {"BYALARM_LOG_RADIO_ZONE_LOW_BATTERY_RESTORATION","Low battery radio zone restoration {i}"},
            {"BYALARM_LOG_RADIO_ZONE_SUPERVISION","Radio zone supervision {i}"},
            {"BYALARM_LOG_RADIO_ZONE_SUPERVISION_RESTORATION","Restoration of radio zone supervision {i}"},
            {"BYALARM_LOG_KEYPAD_LOCK","Keypad lock {i}"},
            {"BYALARM_LOG_KEYPAD_UNLOCK","Keypad unlock {i}"},
            {"BYALARM_LOG_MACRO_ACTIVATION","Macro activation {i}"},
            {"BYALARM_LOG_MACRO_LOCK","Lock macro {i}"},
            {"BYALARM_LOG_MACRO_RESET","Reset macro {i}"},
            {"BYALARM_LOG_PROGRAMMABLE_TIME_SWITCH_FOR_AREA_DEACTIVATED","Programmable time switch deactivated for area {i}"},
            {"BYALARM_LOG_PROGRAMMABLE_TIME_SWITCH_FOR_AREA_ACTIVATED","Programmable time switch activated for area {i}"},
            {"BYALARM_LOG_EXPANSION_ANTI_TAMPERING_OUTPUT","Output expansion anti-tampering {i}"},
            {"BYALARM_LOG_EXPANSION_ANTI_TAMPERING_ALARM_ON_OUTPUT_RESET","Reset by anti-tampering Alarm on output expansions {i}"},
            {"BYALARM_LOG_NON_ROUTINE_AREA_ACTIVATION","Non-routine area activation {i}"},
            {"BYALARM_LOG_EXPANSION_COMMUNICATION_ANTI_TAMPERING_INPUT","Input expansion communication anti-tampering {i}"},
            {"BYALARM_LOG_EXPANSION_COMMUNICATION_ANTI_TAMPERING_OUTPUT","Output expansion communication anti-tampering {i}"},
            {"BYALARM_LOG_COMMUNICATION_ANTI_TAMPERING_KEYPAD","Communication anti-tampering Keypad {i}"},
            {"BYALARM_LOG_TAG_RECOGNITION","Key (TAG) recognition {i}"},
            {"BYALARM_LOG_TAG_ON_CONNECTOR_INVALID","Invalid TAG on connector {i}"},
            {"BYALARM_LOG_CODE_ENABLED","Code enabled {i}"},
            {"BYALARM_LOG_CODE_DISABLED","Code disabled {i}"},
            {"BYALARM_LOG_ZONE_WARNINGS_RESET","Zone warnings reset {i}"},
            {"BYALARM_LOG_GATE_LOCKED","Gate locked {i}"},
            {"BYALARM_LOG_GATE_UNLOCKED","Gate unlocked {i}"},
            {"BYALARM_LOG_AREA_SWITCH_ON_FAILED","Area switch on failed {i}"},
            {"BYALARM_LOG_AREA_SWITCH_ON_FORCED","Area switch on forced {i}"},
            {"BYALARM_LOG_SENSOR_FAULT","Sensor fault {i}"},
            {"BYALARM_LOG_SENSOR_FAULT_RESTORATION","Sensor fault restoration {i}"},
            {"BYALARM_LOG_BURGLAR_ALARM_SYSTEM_FAULT","Burglar alarm system fault {i}"},
            {"BYALARM_LOG_BURGLAR_ALARM_SYSTEM_RESTORATION","Burglar alarm system restoration {i}"},
            {"BYALARM_LOG_BURGLARY_FAULT","Burglary fault {i}"},
            {"BYALARM_LOG_BURGLARY_FAULT_RESTORE","Burglary fault restoration{i}"},
            {"BYALARM_LOG_AUTOMATIC_AREA_SWITCH_ON_ALARM","Automatic area switch on alarm {i}"},
            {"BYALARM_LOG_CONNECTOR_ANTI_TAMPERING_ALARM","Connector anti-tampering alarm {i}"},
            {"BYALARM_LOG_CONNECTOR_COMMUNICATION_ANTI_TAMPERING_ALARM","Connector communication anti-tampering alarm {i}"},
            {"BYALARM_LOG_CONNECTOR_ANTI_TAMPERING_RESET","Reset connector anti-tampering {i}"},
            {"BYALARM_LOG_BY_ME_COMMAND","By-me command {i}"},
            {"BYALARM_LOG_USER_CODE_FROM_BY_ME","User code from By-me {i}"},
            {"BYALARM_LOG_EMERGENCY_CODE_FROM_BY_ME","Emergency code from By-me {i}"}


        };
        #region Struct
        /// <summary>
        /// Layout measures kept in static properties; they stay zero until startup code sets them,
        /// so reading one earlier gives 0.
        /// </summary>
        public struct UIMeasure
        {
            /// <summary>
            /// Opacity used for dimmed elements, against 1 for normal ones.
            /// </summary>
            public const double FadedOpacity = 0.4;
            /// <summary>
            /// Full opacity. Switching an element between this value and FadedOpacity is the whole
            /// dimming effect, so if either value is tuned, the other should be checked too.
            /// </summary>
            public const double NormalOpacity = 1;
            /// <summary>
            /// Length of a sequence step in seconds.
            /// </summary>
            public const double SecondsOfSequence = 15;
            /// <summary>
            /// Star width of the arrow columns beside the time-out picker on phones, against 1 for
            /// the picker between them.
            /// </summary>
            public const double ArrowButtonTimeOutSettings = 0.25;

            /// <summary>
            /// Six font sizes, from Ultra down to Micro. They are independent setters, so nothing
            /// keeps them in descending order; startup code must assign each one for the sizes to
            /// stay graded.
            /// </summary>
            public static double UltraFontSize_Default { get; set; }
            public static double BigFontSize_Default { get; set; }
            public static double LargeFontSize_Default { get; set; }
            public static double MediumFontSize_Default { get; set; }
            public static double SmallFontSize_Default { get; set; }
            public static double MicroFontSize_Default { get; set; }

            /// <summary>
            /// Title padding, left and top, in layout units. The properties are static, so every
            /// page title reads the same pair.
            /// </summary>
            public static double LeftPaddingTitle { get; set; }
            public static double TopPaddingTitle { get; set; }
            /// <summary>
            /// Static and settable, so one value is shared by every screen of the app.
            /// </summary>
            public static double ScaleValue { get; set; }
            /// <summary>
            /// Header height and the portrait gap are kept apart, so a change to one does not move
            /// the other. A page that needs the full header room has to combine them itself.
            /// </summary>
            public static double HeaderHeight { get; set; }
            public static double PortraitHeaderGap { get; set; }
            /// <summary>
            /// Footer height, and the width of each footer cell below it. These are plain setters
            /// with no checks, so any value, even a negative one, is stored as given.
            /// </summary>
            public static double FooterHeight { get; set; }
            public static double FooterCellWidth { get; set; }
            /// <summary>
            /// Full, half and third cell widths are each set on their own. DynamicCellHalfWidth and
            /// DynamicCellThirdWidth are not derived from DynamicCellWidth, so changing only the
            /// full width leaves the other two as they were.
            /// </summary>
            public static double DynamicCellWidth { get; set; }
            public static double DynamicCellHalfWidth { get; set; }
            public static double DynamicCellThirdWidth { get; set; }
            /// <summary>
            /// Cell height and its half are also separate. For example, setting DynamicCellHeight
            /// to 120 does not make DynamicCellHalfHeight 60; that value must be written too.
            /// </summary>
            public static double DynamicCellHeight { get; set; }
            public static double DynamicCellHalfHeight { get; set; }
            /// <summary>
            /// Widget cells have a landscape height and a portrait height. Nothing here chooses
            /// between them by orientation, so the reading page picks one.
            /// </summary>
            public static double DynamicWidgetCellHeight { get; set; }
            public static double DynamicWidgetCellHeightPortrait { get; set; }
            /// <summary>
            /// Square button size and list row height, in layout units, shared by every page that
            /// reads them.
            /// </summary>
            public static double ButtonDimension { get; set; }
            public static double ListRowsHeight { get; set; }
            /// <summary>
            /// Only the last value written is kept, since these properties are static.
            /// </summary>
            public static DeviceType DeviceType { get; set; }
            /// <summary>
            /// Screen height in layout units. GetPixels multiplies by this value on the vertical
            /// axis, so while it is still 0, every vertical result is 0 for a display with a
            /// non-zero height.
            /// </summary>
            public static double DeviceHeight { get; set; }
            /// <summary>
            /// Screen width in layout units, the horizontal counterpart that GetPixels uses when it
            /// is asked for the horizontal axis.
            /// </summary>
            public static double DeviceWidth { get; set; }
            /// <summary>
            /// A process-wide flag kept with the measures. One write changes it for every reader,
            /// on every page.
            /// </summary>
            public static bool IsSilent { get; set; }
            /// <summary>
            /// These three margins are float, while the other measures are double. Assigning a
            /// double to them needs an explicit cast and loses precision.
            /// </summary>
            public static float MarginBottomGrid { get; set; }
            public static float HorizontalMarginGrid { get; set; }
            public static float HorizontalMarginList { get; set; }
            /// <summary>
            /// Rectangle is a struct, so each read returns a copy. To change one field, read the
            /// value, edit the copy and assign it back; otherwise the stored rectangle stays as it
            /// was.
            /// </summary>
            public static Rectangle Partial1 { get; set; }
            public static Rectangle Partial2 { get; set; }
            public static Rectangle Partial3 { get; set; }
            public static Rectangle Partial4 { get; set; }
            public static Rectangle Partial5 { get; set; }
            /// <summary>
            /// Five line rectangles, numbered one to five like the Partial ones above. The same
            /// copy-on-read rule applies to them.
            /// </summary>
            public static Rectangle PartialLine1 { get; set; }
            public static Rectangle PartialLine2 { get; set; }
            public static Rectangle PartialLine3 { get; set; }
            public static Rectangle PartialLine4 { get; set; }
            public static Rectangle PartialLine5 { get; set; }
            /// <summary>
            /// Top and left margins of the icon shown beside a title.
            /// </summary>
            public static double IconTitleTopMargin { get; set; }
            public static double IconTitleLeftMargin { get; set; }



            /// <summary>
            /// Scales a quantity given in physical display pixels to the device size in layout
            /// units along one axis.
            /// </summary>
            public static double GetPixels(int qty, ItemsLayoutOrientation orientation)
            {
                // Physical pixel size of the main display along the chosen axis.
                var reference = orientation == ItemsLayoutOrientation.Horizontal
                    ? DeviceDisplay.MainDisplayInfo.Width
                    : DeviceDisplay.MainDisplayInfo.Height;

                // Layout size of the device along the same axis, which must be set before this
                // call.
                var deviceSize = orientation == ItemsLayoutOrientation.Horizontal
                    ? DeviceWidth
                    : DeviceHeight;

                // Because the reference is a double, the division is not integer division; for
                // example, 100 pixels on a 1080 pixel wide display with DeviceWidth 360 gives 360
                // × (100 / 1080) ≈ 33.3. A zero reference gives infinity or NaN, not an exception.
                return deviceSize * (qty / reference);
            }

            /// <summary>
            /// Button size, held both as absolute values and as percentages.
            /// </summary>
            public struct ByMeButton
            {
                /// <summary>
                /// Absolute button size. The two percentage properties below are separate values
                /// and are not computed from these, so startup code must set both pairs.
                /// </summary>
                public static double ButtonWidth { get; set; }
                public static double ButtonHeight { get; set; }
                /// <summary>
                /// Button size as percentages, held apart from the absolute pair. How a percentage
                /// becomes a size is left to the code that reads it.
                /// </summary>
                public static double ButtonWidthPercentage { get; set; }
                public static double ButtonHeightPercentage { get; set; }
            }

            /// <summary>
            /// Size of the loading spinner. It is static, so every loading spinner shown reads the
            /// same width and height.
            /// </summary>
            public struct LoadingSpinner
            {
                public static double Width { get; set; }
                public static double Height { get; set; }
            }

            /// <summary>
            /// A second spinner size, kept apart from LoadingSpinner so that the two can be tuned
            /// independently.
            /// </summary>
            public struct SendProgrammingSpinner
            {
                public static double Width { get; set; }
                public static double Height { get; set; }
            }

            /// <summary>
            /// Grid row and column sizes, spans and margins shared by list rows.
            /// </summary>
            public struct ByMeList
            {
                /// <summary>
                /// GridLength carries a value and a unit. An unset property holds the default, an
                /// absolute length of 0, so a row built before startup sets it has no height.
                /// </summary>
                public static GridLength FirstRowHeight { get; set; }
                public static GridLength SecondRowHeight { get; set; }
                /// <summary>
                /// Column widths for list rows, first to sixth. Each is a GridLength, so a column
                /// can be absolute, star-sized or auto.
                /// </summary>
                public static GridLength FirstColumnWidth { get; set; }
                public static GridLength SecondColumnWidth { get; set; }
                public static GridLength ThirdColumnWidth { get; set; }
                public static GridLength FourthColumnWidth { get; set; }
                public static GridLength FifthColumnWidth { get; set; }
                public static GridLength SixthColumnWidth { get; set; }
                /// <summary>
                /// Spans and column positions are int because Grid.SetColumnSpan and Grid.SetColumn
                /// take int values.
                /// </summary>
                public static int BorderSpan { get; set; }
                public static int TextsSpan { get; set; }
                /// <summary>
                /// Column indexes of up to three buttons on the right side of a row, each set on
                /// its own.
                /// </summary>
                public static int RightButtonPosition { get; set; }
                public static int SecondRightButtonPosition { get; set; }
                public static int ThirdRightButtonPosition { get; set; }
                /// <summary>
                /// Font size of a row title, held here apart from the UIMeasure font sizes, so
                /// changing those does not resize list titles.
                /// </summary>
                public static double TitleFontSize { get; set; }
                /// <summary>
                /// Separate scale factors for left buttons, right buttons and right-hand text. None
                /// is derived from another.
                /// </summary>
                public static double LeftButtonsScale { get; set; }
                public static double RightButtonsScale { get; set; }
                public static double RightTextScale { get; set; }
                /// <summary>
                /// Margins of up to three right-hand buttons. Thickness is a struct, so a read
                /// gives a copy that must be assigned back after any edit.
                /// </summary>
                public static Thickness RightButtonsMargin { get; set; }
                public static Thickness SecondRightButtonsMargin { get; set; }
                public static Thickness ThirdRightButtonsMargin { get; set; }
                /// <summary>
                /// Margins around a row's title and its description text.
                /// </summary>
                public static Thickness TitleMargins { get; set; }
                public static Thickness DescriptionMargins { get; set; }
            }

            /// <summary>
            /// Rectangles that place the panels of the video call screen.
            /// </summary>
            public struct VideoCallMeasures
            {
                /// <summary>
                /// Placements of the video call panels. Like the other rectangles, each read gives
                /// a copy.
                /// </summary>
                public static Rectangle LeftPanelDimension { get; set; }
                public static Rectangle SecondLeftPanelDimension { get; set; }
                public static Rectangle RightPanelDimension { get; set; }
            }

            /// <summary>
            /// Margins and the number of squares across and down in the ambient view grid.
            /// </summary>
            public struct AmbientViewMeasures
            {
                /// <summary>
                /// Margins of the ambient view grid, in layout units.
                /// </summary>
                public static double HorizontalMarginGrid { get; set; }
                public static double TopMarginGrid { get; set; }
                public static double BottomMarginGrid { get; set; }
                /// <summary>
                /// How many squares fit across and down. Both are int, so for example a 4 by 3 grid
                /// has 12 cells.
                /// </summary>
                public static int NumberOfSquareWidth { get; set; }
                public static int NumberOfSquareHeight { get; set; }
            }
        }

        /// <summary>
        /// Identity values of this app and this device; the static properties are filled in at
        /// runtime.
        /// </summary>
        public struct DeviceInfoMobile
        {
            /// <summary>
            /// Name and package of this app, as compile-time constants fixed in the build, unlike
            /// the settable properties below.
            /// </summary>
            public const string AppName = "MobileByMe";
            public const string PackageName = "com.melveto.view";
            /// <summary>
            /// Upper-case platform name as a fixed text.
            /// </summary>
            public const string AndroidOS = "ANDROID";
            public const string LanguageMock = "IT";

            /// <summary>
            /// Device name, assigned at runtime; until then it is null.
            /// </summary>
            public static string DeviceName { get; set; }
            /// <summary>
            /// Two file paths assigned at runtime; both are null until something sets them.
            /// </summary>
            public static string RcPath { get; set; }
            public static string CaPath { get; set; }
            /// <summary>
            /// Platform flag assigned at runtime. It reads false until something sets it.
            /// </summary>
            public static bool IsIOS { get; set; }
        }

        /// <summary>
        /// Keys of the system function types, each with the "SF_" prefix.
        /// </summary>
        public struct SystemFunction
        {
            /// <summary>
            /// Each value is the sftype text that a gateway uses. Compare against these texts, not
            /// against the constant names, which can differ from them.
            /// </summary>
            public const string Access = "SF_Access";
            public const string Audio = "SF_Audio";
            public const string Automation = "SF_Automation";
            public const string Clima = "SF_Clima";
            public const string Energy = "SF_Energy";
            public const string Light = "SF_Light";
            public const string PhilipsHueBridge = "SF_PhilipsHue_Config_Bridge";
            public const string PhilipsHueLights = "SF_PhilipsHue_Config_Lights";
            public const string LogicProgram = "SF_LogicProgram";
            public const string AstroTimerLogicProgram = "SF_AstroTimerLogicProgram";
            public const string CalendarTimerLogicProgram = "SF_CalendarTimerLogicProgram";
            public const string Scene = "SF_Scene";
            public const string Sensor = "SF_Sensor";
            public const string Shutter = "SF_Shutter";
            public const string User = "SF_User";
            public const string Area = "SF_Area";
            public const string SaiPlant = "SF_SaiPlant";
            public const string Zone = "SF_Zone";
            public const string SceneActivator = "SF_SceneActivator";
            /// <summary>
            /// Cloud and Service together make up SfInfoList. Neither appears in the plant or
            /// configuration groups below.
            /// </summary>
            public const string Cloud = "SF_Cloud";
            public const string Service = "SF_Service";
            public const string Association = "SF_Association";
            /// <summary>
            /// Both date-time types are in SfConfigList and SfConfigVideoGatewayList. Only
            /// DateTimeConfig is also in SfConfigIoTList.
            /// </summary>
            public const string DateTimeConfig = "SF_DateTimeConfig";
            public const string DateTimeSetting = "SF_DateTimeSetting";
            /// <summary>
            /// GatewaySetting is in all three configuration lists. User and DateTimeConfig are the
            /// only other types shared by all three.
            /// </summary>
            public const string GatewaySetting = "SF_GatewaySetting";
            public const string TelemetryEnergy = "SF_TelemetryEnergy";
            public const string TelemetryWater = "SF_TelemetryWater";
            public const string TelemetryThermostat = "SF_Telemetry";
            public const string TelemetryGas = "SF_TelemetryGas";
            public const string OutputControl = "SF_OutputControl";
            /// <summary>
            /// Irrigation is a plant type in SfPlantAgList. IrrigationLogicProgram instead belongs
            /// to the logic program and application lists.
            /// </summary>
            public const string Irrigation = "SF_Irrigation";
            public const string IrrigationLogicProgram = "SF_IrrigationLogicProgram";
            public const string VideoDoorEntrySystem = "SF_VideoDoorEntrySystem";
            public const string HomeKit = "SF_ThirdPartyIntegration";
            /// <summary>
            /// VocalAssistantConfig, OutputConfig, InputConfig, UiConfig, FwUpdate,
            /// ThermostatConfig and WifiConfig appear only in SfConfigIoTList, so only an IoT
            /// configuration check matches them.
            /// </summary>
            public const string VocalAssistantConfig = "SF_VocalAssistant_Config";
            public const string OutputConfig = "SF_Output_Config";
            public const string InputConfig = "SF_Input_Config";
            public const string UiConfig = "SF_UI_Config";
            public const string FwUpdate = "SF_FW_Update";
            public const string ByAlarmCommand = "SF_ByalarmCommand";
            public const string ThermostatConfig = "SF_Thermostat_Config";
            public const string WifiConfig = "SF_Wifi_Config";

            /// <summary>
            /// Built from SfConfigList on every read, as a predicate that matches a
            /// SystemFunctionData whose type is any item of the list.
            /// </summary>
            public static Expression<Func<SystemFunctionData, bool>> SfConfigExpression => SfConfigList.GetOrExpression();
            /// <summary>
            /// Same as above, but from the video gateway configuration list, which adds the SIP
            /// configuration function.
            /// </summary>
            public static Expression<Func<SystemFunctionData, bool>> SfConfigExpressionVideoGateway => SfConfigVideoGatewayList.GetOrExpression();
            /// <summary>
            /// Predicate matching the information functions, cloud and service.
            /// </summary>
            public static Expression<Func<SystemFunctionData, bool>> SfInfoExpression => SfInfoList.GetOrExpression();

            /// <summary>
            /// System function types grouped for an automation gateway plant.
            /// </summary>
            public static readonly List<string> SfPlantAgList = new List<string>()
            {
                Access,
                Audio,
                Automation,
                Clima,
                Energy,
                Light,
                Sensor,
                Shutter,
                SceneActivator,
                Scene,
                Irrigation
            };
            /// <summary>
            /// System function types of an alarm plant: areas, the plant itself and zones.
            /// </summary>
            public static readonly List<string> SfPlantSeldatixList = new List<string>()
            {
                Area,
                SaiPlant,
                Zone
            };
            /// <summary>
            /// System function types shown as applications; Clima and Automation are also in the
            /// plant list above.
            /// </summary>
            public static readonly List<string> SfApplicationList = new List<string>()
            {
                Clima,
                LogicProgram,
                IrrigationLogicProgram,
                AstroTimerLogicProgram,
                CalendarTimerLogicProgram,
                Automation
            };
            /// <summary>
            /// Function types of an IoT plant. All three are also in SfPlantAgList, so a type alone
            /// does not tell these two plants apart.
            /// </summary>
            public static readonly List<string> SfPlantIoTList = new List<string>()
            {
                Automation,
                Light,
                Clima
            };
            /// <summary>
            /// System function types of a video gateway plant.
            /// </summary>
            public static readonly List<string> SfPlantVideoGateway = new List<string>()
            {
                VG2FHelper.KeyButtonSF,
                VG2FHelper.CallSF,
                VG2FHelper.ActuatorSF,
                VG2FHelper.CloseCallWithKeySF,
                VG2FHelper.DndSF,
                VG2FHelper.AwmGreetingdMSGSF,
                VG2FHelper.MailBoxSF,
                VG2FHelper.AwmSettingsSF,
                VideoDoorEntrySystem,
                VG2FHelper.ActuatorSF,
                VG2FHelper.PlateSF,
                VG2FHelper.PorterSF,
                VG2FHelper.IntercomSF,
                VG2FHelper.CameraTvccSF,
                VG2FHelper.MtsSF,
                VG2FHelper.MobileSF
            };
            /// <summary>
            /// The subset of video gateway types that are video entry phone endpoints.
            /// </summary>
            public static readonly List<string> VideoEntryPhonePlantVideoGateway = new List<string>()
            {
                VG2FHelper.IntercomSF,
                VG2FHelper.PlateSF,
                VG2FHelper.CameraTvccSF,
                VG2FHelper.MtsSF,
                VG2FHelper.MobileSF,
                VG2FHelper.PorterSF
            };
            /// <summary>
            /// Telemetry system functions; note that the thermostat one uses the plain
            /// "SF_Telemetry" key.
            /// </summary>
            public static readonly List<string> SfBigDataList = new List<string>()
            {
                TelemetryEnergy,
                TelemetryWater,
                TelemetryGas,
                TelemetryThermostat
            };
            /// <summary>
            /// The four logic program types. Each is also in SfApplicationList, which adds Clima
            /// and Automation to them.
            /// </summary>
            public static readonly List<string> SfLogicProgramList = new List<string>()
            {
                LogicProgram,
                IrrigationLogicProgram,
                AstroTimerLogicProgram,
                CalendarTimerLogicProgram
            };
            /// <summary>
            /// Configuration functions of an automation gateway; SfConfigExpression is built from
            /// this list.
            /// </summary>
            public static readonly List<string> SfConfigList = new List<string>()
            {
                User,
                Association,
                DateTimeConfig,
                DateTimeSetting,
                GatewaySetting
            };

            /// <summary>
            /// Configuration functions of an IoT device.
            /// </summary>
            public static readonly List<string> SfConfigIoTList = new List<string>()
            {
                GatewaySetting,
                DateTimeConfig,
                VocalAssistantConfig,
                ThermostatConfig,
                OutputConfig,
                InputConfig,
                UiConfig,
                FwUpdate,
                WifiConfig,
                User
            };

            /// <summary>
            /// The same items as SfConfigList plus the SIP configuration function;
            /// SfConfigExpressionVideoGateway is built from this list.
            /// </summary>
            public static readonly List<string> SfConfigVideoGatewayList = new List<string>()
            {
                User,
                Association,
                DateTimeConfig,
                DateTimeSetting,
                GatewaySetting,
                VG2FHelper.SIPConfigSF
            };
            /// <summary>
            /// Source list of SfInfoExpression. Because that getter rebuilds its predicate on each
            /// read, an item added here is matched from the next read on.
            /// </summary>
            public static readonly List<string> SfInfoList = new List<string>()
            {
                Cloud,
                Service
            };
            /// <summary>
            /// Two configuration types: one for a bridge and one for its lights.
            /// </summary>
            public static readonly List<string> SfPhilipsHueList = new List<string>()
            {
                PhilipsHueBridge,
                PhilipsHueLights
            };
            /// <summary>
            /// A one-item list, so callers can test it with the same Contains or predicate calls as
            /// the larger groups.
            /// </summary>
            public static readonly List<string> SfHomeKitList = new List<string>()
            {
                HomeKit
            };
        }

        /// <summary>
        /// Keys for the video gateway and the SIP device name kept in the device preferences.
        /// </summary>
        public struct VG2FHelper
        {
            /// <summary>
            /// A threshold used as a count; its use is not in this file.
            /// </summary>
            public const int CondomiumThreshold = 3;
            /// <summary>
            /// The preference key that holds the SIP device name; HasSipAddress depends only on
            /// whether this key exists.
            /// </summary>
            public const string DeviceNameKey = "DEVICE_NAME";
            /// <summary>
            /// Preference key of the numeric id kept with the SIP name. SetSipDeviceName writes it
            /// only when an id is given, and GetSipIdsf reads it with -1 as the default.
            /// </summary>
            public const string DeviceIdsf = "DEVICE_IDSF";
            /// <summary>
            /// RemoveSipDeviceName deletes this key, if it is present, together with DeviceNameKey.
            /// </summary>
            public const string DeviceNameOldKey = "DEVICE_NAME_OLD";

            /// <summary>
            /// A function flag is sent as the string "1" or "0", not as a boolean.
            /// </summary>
            public const string SfActive = "1";
            /// <summary>
            /// Flags are compared as text. A value that is neither of the two strings, such as
            /// "true", matches neither constant.
            /// </summary>
            public const string SfInactive = "0";

            /// <summary>
            /// Holds the same text as SystemFunction.VideoDoorEntrySystem, so either constant
            /// matches that function type.
            /// </summary>
            public const string VideoDoorEntrySystemSF = "SF_VideoDoorEntrySystem";
            /// <summary>
            /// Same text as VideoEntryphoneType.SF_Porter. It is one of the three types that
            /// IsPhonebookSf accepts.
            /// </summary>
            public const string PorterSF = "SF_Porter";
            public const string KeyButtonSF = "SF_Key_Button";
            public const string CallSF = "SF_Call";
            public const string IntercomSF = "SF_Intercom";
            /// <summary>
            /// Same text as VideoEntryphoneType.SF_Plate.
            /// </summary>
            public const string PlateSF = "SF_Plate";
            public const string ActuatorSF = "SF_Actuator";
            /// <summary>
            /// Same text as VideoEntryphoneType.SF_Tvcc.
            /// </summary>
            public const string CameraTvccSF = "SF_Tvcc";
            /// <summary>
            /// Same text as VideoEntryphoneType.SF_Digital_Camera.
            /// </summary>
            public const string DigitalCamera = "SF_Digital_Camera";

            /// <summary>
            /// Function types of two flags. Their SS_ subtypes and SFE_ element keys follow further
            /// below.
            /// </summary>
            public const string CloseCallWithKeySF = "SF_FlagCloseCallWithKey";
            public const string DndSF = "SF_FlagDND";

            /// <summary>
            /// Three function types with an Awm prefix; MailBoxSF is listed between the other two.
            /// </summary>
            public const string AwmGreetingdMSGSF = "SF_AwmGreetingsMsg";
            public const string MailBoxSF = "SF_AwmMailbox";
            public const string AwmSettingsSF = "SF_AwmSettings";

            /// <summary>
            /// Function types for MTS and mobile endpoints. Both are also in
            /// VideoEntryPhonePlantVideoGateway.
            /// </summary>
            public const string MtsSF = "SF_MTS";
            public const string MobileSF = "SF_Mobile";

            /// <summary>
            /// The only type that SfConfigVideoGatewayList adds to the items of SfConfigList.
            /// </summary>
            public const string SIPConfigSF = "SF_SIPConfig";
            /// <summary>
            /// SS_ values are subtype names. Several come in pairs that differ only in a _2F or
            /// _Sip ending, so a match must use the full text.
            /// </summary>
            public const string VideoDoorEntrySystem2FSS = "SS_VideoDoorEntrySystem_2F";
            public const string VideoDoorEntrySystemSipSS = "SS_VideoDoorEntrySystem_Sip";
            public const string PorterSipSS = "SS_Porter_Sip";

            /// <summary>
            /// Endpoint subtypes without a 2F or Sip pair, each in plain SS_ form.
            /// </summary>
            public const string IntercomSS = "SS_Intercom";
            public const string MtsSS = "SS_MTS";
            public const string MobileSS = "SS_Mobile";
            public const string SIPConfigMobileSS = "SS_SIPConfigMobile";
            public const string PlateSS = "SS_Plate";
            /// <summary>
            /// The constant name does not match its text, which ends in Centralino; match on the
            /// text.
            /// </summary>
            public const string IntercomCentralinoSS = "SS_Centralino";
            public const string CallSS = "SS_Call";
            public const string KeyButtonSS = "SS_Key_Button";
            public const string CameraTvccSS = "SS_Tvcc";

            public const string CloseCallWithKeySS = "SS_FlagCloseCallWithKey";
            public const string DndSS = "SS_FlagDND";

            public const string AwmGreetingdMSGSS = "SS_AwmGreetingsMsg";
            public const string MailBoxSS = "SS_AwmMailbox";
            public const string AwmSettingsSS = "SS_AwmSettings";
            /// <summary>
            /// Three actuator subtypes, light, access and automation, each with a _2F and a _Sip
            /// form.
            /// </summary>
            public const string LightActuatorSS = "SS_Actuator_Light_2F";
            public const string LightActuatorSSSip = "SS_Actuator_Light_Sip";
            public const string AccessActuatorSS = "SS_Actuator_Access_2F";
            public const string AccessActuatorSSSip = "SS_Actuator_Access_Sip";
            public const string AutomationActuator = "SS_Actuator_Automation_2F";
            public const string AutomationActuatorSip = "SS_Actuator_Automation_Sip";
            /// <summary>
            /// SFE_ texts name single elements. Cmd and State forms are different keys, so a
            /// command key never matches the state it changes.
            /// </summary>
            public const string ActuatorCommandSFE = "SFE_Cmd_Actuator";

            /// <summary>
            /// SIP association add and remove commands, and the state key that lists the current
            /// associations.
            /// </summary>
            public const string SIPConfigAddSFE = "SFE_Cmd_SipAssociationAdd";
            public const string SIPConfigRemoveSFE = "SFE_Cmd_SipAssociationRemove";
            public const string SIPStateAssociationsSFE = "SFE_State_SipAssociations";
            public const string ActuatorStatedSFE = "SFE_State_Actuator";

            /// <summary>
            /// Contrast and brightness, each with a state key and a command key. The brightness
            /// pair has the same texts as the light brightness keys.
            /// </summary>
            public const string ContrastStateSFE = "SFE_State_Contrast";
            public const string ContrastCommandSFE = "SFE_Cmd_Contrast";
            public const string BrightnessStateSFE = "SFE_State_Brightness";
            public const string BrightnessCommandSFE = "SFE_Cmd_Brightness";
            public const string KeyButtonCmd = "SFE_Cmd_Key_Button_On";
            /// <summary>
            /// This text has no Cmd_ or State_ part, unlike its neighbours, so it is matched only
            /// by this exact text.
            /// </summary>
            public const string CloseCallWithKeyCmdSate = "SFE_CloseCallWithKey";


            /// <summary>
            /// The SFE_ form of the DND flag; DndSF and DndSS above hold the function and subtype
            /// forms.
            /// </summary>
            public const string DndSFE = "SFE_FlagDND";

            /// <summary>
            /// Label and two SIP address keys of an intercom. The hi-res address is a separate key,
            /// not a suffix added at run time.
            /// </summary>
            public const string IntercomLabelSFE = "SFE_Label";
            public const string IntercomSipSfe = "SFE_Sip_Address";
            public const string IntercomSipSfeHiRes = "SFE_Sip_Address_Hires";


            /// <summary>
            /// Element keys of the Awm functions: enable, mailbox, greetings file, its reset
            /// command and media length.
            /// </summary>
            public const string AWMEnableSFE = "SFE_AwmEnable";
            public const string MailBoxSFE = "SFE_MailBox";
            public const string GreetingsFileSFE = "SFE_GreetingsFile";
            public const string GreetingsFileResetCmdSFE = "SFE_Cmd_GreetingsFileReset";
            public const string MediaLengthInSecondsSFE = "SFE_MediaLengthInSeconds";
            public const string DeleteMailboxMsgSFE = "SFE_DeleteMailboxMsg";
            public const string DeleteMailboxSFE = "SFE_DeleteMailbox";
            public const string AnswerAfterSecondsSFE = "SFE_AnswerAfterSeconds";
            /// <summary>
            /// A key separate from AnswerAfterSecondsSFE, with its own text, so the two are read
            /// and written apart.
            /// </summary>
            public const string AnswerAfterSecondsValuesSFE = "SFE_Braverex_AnswerAfterSeconds";
            /// <summary>
            /// MD5 and length keys of the greetings file, kept next to the file key itself.
            /// </summary>
            public const string GreetingsFileMD5SFE = "SFE_GreetingsFileMd5";
            public const string GreetingsFileDurationSFE = "SFE_GreetingsFileLength";

            /// <summary>
            /// Door lock state key, and a SIP key for the door lock message body.
            /// </summary>
            public const string DoorLockSfe = "SFE_State_DoorLock";
            public const string DoorLockSfeSip = "SFE_Sip_DoorLock_MsgBody";
            public const string ActuatorMsgBodySfe = "SFE_State_MsgBody";
            /// <summary>
            /// From here to VmPrefix every key starts with SFE_Sip_Address_, like IntercomSipSfe
            /// above, so one prefix test picks up all of them.
            /// </summary>
            public const string MagicAptSgaAddressSfe = "SFE_Sip_Address_MagicApt";
            public const string SipAddressPicgSfe = "SFE_Sip_Address_Picg";
            public const string WelcomeMessageRecSFE = "SFE_Sip_Address_WMRec";
            public const string WelcomeMessagePlaySFE = "SFE_Sip_Address_WMPlay";
            public const string VmPrefix = "SFE_Sip_Address_VMPrefix";

            /// <summary>
            /// Names this device used before, kept in memory only, so the list is empty again after
            /// each restart.
            /// </summary>
            private static readonly List<string> _deviceNamesHistory = new List<string>();
            /// <summary>
            /// Raised with a null sender, since the event is static.
            /// </summary>
            public static event EventHandler<RegisterToSipChangedArg> RegisterToSipChanged;
            /// <summary>
            /// Stores the new SIP name and remembers the old one, then always raises
            /// RegisterToSipChanged with HasSipUser true, even when the name did not change.
            /// </summary>
            public static void SetSipDeviceName(string newName, int? idsf)
            {
                // When no name is stored, the default string passed here is what is returned.
                var oldName = Preferences.Get(DeviceNameKey, string.Empty);
                // Only a real change writes the preferences and records the old name. Calling
                // again with the same name skips both and just raises the event.
                if (oldName != newName)
                {
                    // The new name is stored before the history is touched, so IsCurrentDeviceName
                    // matches it at once.
                    Preferences.Set(DeviceNameKey, newName);
                    // A null idsf leaves any stored id as it is, so an older id can outlive a name
                    // change.
                    if (idsf != null)
                        Preferences.Set(DeviceIdsf, idsf.Value);

                    // Each old name is added once; the lock guards the shared list against two
                    // callers adding at the same time.
                    lock (_deviceNamesHistory)
                        if (!_deviceNamesHistory.Contains(oldName))
                            _deviceNamesHistory.Add(oldName);
                }
                // Raised outside the if, so listeners are told on every call.
                RegisterToSipChanged?.Invoke(null, new RegisterToSipChangedArg { HasSipUser = true });
            }

            /// <summary>
            /// True for the stored name or any name recorded in this run; a name used only before a
            /// restart is not matched.
            /// </summary>
            public static bool IsCurrentDeviceName(string devName)
            {
                // The preference is read on every call, so a name written from elsewhere is seen
                // at once, without any cached copy.
                if (devName == Preferences.Get(DeviceNameKey, string.Empty))
                    return true;

                // Falls back to the old names kept in memory. List.Contains compares ordinally and
                // is case-sensitive, so "Dev1" and "dev1" do not match.
                return _deviceNamesHistory.Contains(devName);
            }


            /// <summary>
            /// Does nothing when no name is stored, so no event is raised then.
            /// </summary>
            public static void RemoveSipDeviceName()
            {
                // HasSipAddress tests only whether the key exists, so the removal and the event
                // run whatever value is stored.
                if (HasSipAddress)
                {
                    // The id stored under DeviceIdsf is left in place, so GetSipIdsf can still
                    // return it after the name is gone.
                    Preferences.Remove(DeviceNameKey);
                    // The old name key is removed too, so both keys are gone after this call.
                    if (Preferences.ContainsKey(DeviceNameOldKey))
                        Preferences.Remove(DeviceNameOldKey);

                    // Listeners are told that there is no SIP user any more.
                    RegisterToSipChanged?.Invoke(null, new RegisterToSipChangedArg { HasSipUser = false });
                }
            }
            /// <summary>
            /// Returns the stored SIP name, or the device name from IPConnector when none is
            /// stored.
            /// </summary>
            public static string GetSipDeviceName()
            {
                // Preferences.Get takes its fallback as an argument.
                // Comm.IPConnector.Info.DeviceName is therefore evaluated on every call, even when
                // a name is stored.
                try
                {
                    return Preferences.Get(DeviceNameKey, Comm.IPConnector.Info.DeviceName);
                }
                catch (Exception ex)
                {
                    // The log line records whether the key existed when the read failed.
                    LogBroker.Instance.TraceError($"Got exception in {nameof(GetSipDeviceName)}: {nameof(HasSipAddress)} {HasSipAddress}", true);
                    ex.TraceException(true);
                    // On any exception the connector's device name is returned, so the caller
                    // never sees the failure.
                    return Comm.IPConnector.Info.DeviceName;
                }
            }
            /// <summary>
            /// Returns the stored SIP id, or -1 when no id is stored or the read throws.
            /// </summary>
            public static int GetSipIdsf()
            {
                try
                {
                    // Reads the preference a second time for the log, so what is logged and what
                    // is returned come from two separate reads.
                    LogBroker.Instance.TraceDebug($"DeviceIdsf - {nameof(GetSipIdsf)} : {Preferences.Get(DeviceIdsf, -1)}", true, false);
                    return Preferences.Get(DeviceIdsf, -1);
                }
                catch (Exception ex)
                {
                    LogBroker.Instance.TraceError($"DeviceIdsf - Got exception in {nameof(GetSipDeviceName)}: {nameof(HasSipAddress)} {HasSipAddress}", true);
                    ex.TraceException(true);
                    // The same -1 means no id is stored, so a caller cannot tell a failed read
                    // from a missing value.
                    return -1;
                }
            }
            /// <summary>
            /// Checks only whether the key exists, not whether its value is usable.
            /// </summary>
            public static bool HasSipAddress => Preferences.ContainsKey(DeviceNameKey);
            /// <summary>
            /// True only for porter, intercom and plate functions, the ones listed in the phone
            /// book.
            /// </summary>
            public static bool IsPhonebookSf(string sfType)
            {
                // An exact, case-sensitive comparison of function types. The SS_ forms, such as
                // IntercomSS, do not match.
                return (sfType == PorterSF || sfType == IntercomSF || sfType == PlateSF);
            }
        }

        /// <summary>
        /// Pairs an icon name with the command value sent when that icon is chosen.
        /// </summary>
        public struct IconCommand
        {
            /// <summary>
            /// An icon name, either an ImageSourceItem constant or any other icon text.
            /// </summary>
            public string Icon { get; set; }
            /// <summary>
            /// The value sent. It can be a shared constant, such as StateValues.State_True, or a
            /// literal text like "Standby".
            /// </summary>
            public string Cmd { get; set; }
        }

        /// <summary>
        /// Maps notification events to their gateway keys and groups.
        /// </summary>
        public struct NotificationLed
        {
            /// <summary>
            /// Members have no set numbers, so each one's value is its position. The key named
            /// beside each member is the one NotificationEventDictionary returns for it.
            /// </summary>
            public enum NotificationEvent
            {
                /// <summary>
                /// The seven alarm events map to SFENotification keys. In
                /// NotificationGatewayDictionary, six of them fall in the Allarme group and
                /// TechnicalAlarm falls in Anomalia.
                /// </summary>
                Alarm,                  // SFE_State_AreaAlarm
                ZoneMaskAlarm,          // SFE_State_ZoneMask
                ZoneTamperAlarm,        // SFE_State_ZoneTamper
                DeviceTamperAlarm,      // SFE_State_DeviceTamperAlarm
                DeviceTamperMemoryAlarm,// SFE_State_DeviceTamperAlarmMemory
                AreaMemoryAlarm,        // SFE_State_AreaAlarmMemory
                TechnicalAlarm,         // SFE_State_Alarm

                /// <summary>
                /// EnergyLoad and SDOutOfMemory take their keys from EventNotification, not from
                /// SFENotification.
                /// </summary>
                EnergyLoad,             // SFE_State_Load
                /// <summary>
                /// Its key is absent from NotificationGatewayDictionary, so a group lookup for it
                /// through that dictionary's indexer throws KeyNotFoundException.
                /// </summary>
                SDOutOfMemory,          // SD_Out_Of_Memory

                /// <summary>
                /// The three message events all map to the Messaggi_Chiamate_perse group in
                /// NotificationGatewayDictionary.
                /// </summary>
                NewTextMessage,         // New_Text_Message
                NewVideoMessage,        // New_Video_Message
                NewMissedCall,          // New_Missed_Call
            }

            /// <summary>
            /// The map is read only; every NotificationEvent value has a key here.
            /// </summary>
            public static readonly IDictionary<NotificationEvent, string> NotificationEventDictionary = new ReadOnlyDictionary<NotificationEvent, string>(new Dictionary<NotificationEvent, string> {
                                        { NotificationEvent.Alarm, SFENotification.AreaAlarm_Noti },
                                        { NotificationEvent.ZoneMaskAlarm, SFENotification.State_ZoneMask_Noti },
                                        { NotificationEvent.ZoneTamperAlarm, SFENotification.ZoneTamper_Noti },
                                        { NotificationEvent.DeviceTamperAlarm, SFENotification.DeviceTamperAlarm_Noti },
                                        { NotificationEvent.DeviceTamperMemoryAlarm, SFENotification.DeviceTamperAlarmMemory_Noti },
                                        { NotificationEvent.AreaMemoryAlarm, SFENotification.AreaAlarmMemory_Noti },
                                        { NotificationEvent.TechnicalAlarm, SFENotification.State_Alarm_Noti },

                                        { NotificationEvent.EnergyLoad, EventNotification.State_Load_Noti },
                                        { NotificationEvent.SDOutOfMemory, EventNotification.SD_Out_Of_Memory_Noti },

                                        { NotificationEvent.NewTextMessage, EventNotification.New_Text_Message_Noti },
                                        { NotificationEvent.NewVideoMessage, EventNotification.New_Video_Message_Noti },
                                        { NotificationEvent.NewMissedCall, EventNotification.New_Missed_Call_Noti },
            });

            // Per ogni evento ritorna la tipologia notifica corrispondente
            public static readonly IDictionary<string, GatewayGroupModels> NotificationGatewayDictionary = new ReadOnlyDictionary<string, GatewayGroupModels>(
                                        new Dictionary<string, GatewayGroupModels> {
                                        { SFENotification.AreaAlarm_Noti, GatewayGroupModels.Allarme },
                                        { SFENotification.State_ZoneMask_Noti, GatewayGroupModels.Allarme },
                                        { SFENotification.ZoneTamper_Noti, GatewayGroupModels.Allarme },
                                        { SFENotification.DeviceTamperAlarm_Noti, GatewayGroupModels.Allarme },
                                        { SFENotification.DeviceTamperAlarmMemory_Noti, GatewayGroupModels.Allarme },
                                        { SFENotification.AreaAlarmMemory_Noti, GatewayGroupModels.Allarme },
                                        { SFENotification.State_Alarm_Noti, GatewayGroupModels.Anomalia },

                                        { EventNotification.State_Load_Noti, GatewayGroupModels.Anomalia },

                                        { EventNotification.New_Text_Message_Noti, GatewayGroupModels.Messaggi_Chiamate_perse },
                                        { EventNotification.New_Video_Message_Noti, GatewayGroupModels.Messaggi_Chiamate_perse },
                                        { EventNotification.New_Missed_Call_Noti, GatewayGroupModels.Messaggi_Chiamate_perse }
                                        });

            /// <summary>
            /// Built by swapping key and value of NotificationEventDictionary, so every gateway key
            /// there must be distinct, or ToDictionary throws while the type is initialised.
            /// </summary>
            public static readonly IDictionary<string, NotificationEvent> NotificationEventDictionaryInverse = new ReadOnlyDictionary<string, NotificationEvent>(NotificationEventDictionary.ToDictionary(i => i.Value, i => i.Key));

            /// <summary>
            /// Keys of the non-alarm events. Only State_Load_Noti carries the SFE_State_ prefix,
            /// the others are plain texts.
            /// </summary>
            public struct EventNotification
            {
                public const string New_Text_Message_Noti = "New_Text_Message";
                public const string New_Video_Message_Noti = "New_Video_Message";
                public const string New_Missed_Call_Noti = "New_Missed_Call";
                public const string SD_Out_Of_Memory_Noti = "SD_Out_Of_Memory";
                /// <summary>
                /// Same text as EnergyState.Load, so this notification key and that state key are
                /// one string.
                /// </summary>
                public const string State_Load_Noti = "SFE_State_Load";
            }
            /// <summary>
            /// Six of the seven texts equal a ServiceState key, for example AreaAlarm_Noti and
            /// ServiceState.AreaAlarm. State_Alarm_Noti instead equals ClimaState.State_Alarm.
            /// </summary>
            public struct SFENotification
            {
                public const string AreaAlarm_Noti = "SFE_State_AreaAlarm";
                public const string AreaAlarmMemory_Noti = "SFE_State_AreaAlarmMemory";
                public const string State_ZoneMask_Noti = "SFE_State_ZoneMask";
                public const string ZoneTamper_Noti = "SFE_State_ZoneTamper";
                public const string DeviceTamperAlarm_Noti = "SFE_State_DeviceTamperAlarm";
                public const string DeviceTamperAlarmMemory_Noti = "SFE_State_DeviceTamperAlarmMemory";
                public const string State_Alarm_Noti = "SFE_State_Alarm";
            }
        }

        /// <summary>
        /// Colour strings, and helpers that wrap a text in an HTML font tag.
        /// </summary>
        public struct Colors
        {
            /// <summary>
            /// Hex colour strings with a leading # and six digits. Only Yellow is used by a helper
            /// below; the other font helpers embed their own hex literals.
            /// </summary>
            public const string Yellow = "#FFC006";
            public const string Green = "#4caf50";
            public const string Red = "#ed4645";

            /// <summary>
            /// The text is put in as it is, with no escaping, so any markup in it stays in the
            /// output.
            /// </summary>
            public static string HtmlYellowFont(string text)
            {
                // For example, HtmlYellowFont("Hi") gives <font color='#FFC006'>Hi</font>. A null
                // text is concatenated as nothing, so the result is an empty font tag.
                return "<font color='" + Yellow + "'>" + text + "</font>";
            }

            /// <summary>
            /// The same pattern as HtmlYellowFont with a white literal, and with the same lack of
            /// escaping.
            /// </summary>
            public static string HtmlWhiteFont(string text)
            {
                return "<font color='#FFFFFF'>" + text + "</font>";
            }

            /// <summary>
            /// This red literal is not the Red constant above, so the helper's red and Colors.Red
            /// are two different shades.
            /// </summary>
            public static string HtmlRedFont(string text)
            {
                return "<font color='#EF5350'>" + text + "</font>";
            }

            /// <summary>
            /// Wraps the text in a blue font tag; the hex is a literal, with no constant behind it.
            /// </summary>
            public static string HtmlBlueFont(string text)
            {
                return "<font color='#18ACD2'>" + text + "</font>";
            }

            /// <summary>
            /// Wraps the text in a light grey font tag, again with a literal hex.
            /// </summary>
            public static string HtmlLightGrayFont(string text)
            {
                return "<font color='#949494'>" + text + "</font>";
            }

            // Return Main Sfondo Color
            public static Color GetMainColor()
            {
                // The background follows the main section; any other category gives a transparent
                // colour.
                ItemsCategory mainCategory = NavigationManager.NavigationManager.Instance.GetMainCategory();
                // GetMainCategory is read once per call, so the colour follows whichever section
                // is current at the moment of the call. Nothing is cached.
                if (mainCategory == ItemsCategory.Gestisci)
                    return UIHelper.ColoreSfondoComanda;
                else if (mainCategory == ItemsCategory.Esplora)
                    return UIHelper.ColoreSfondoGuarda;
                else if (mainCategory == ItemsCategory.Personalizza)
                    return UIHelper.ColoreSfondoPersonalizza;
                else
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Access command keys. Cmd_OnOff has the same text as the OnOff command keys of audio,
        /// clima, light and automation, so the key alone does not tell the family.
        /// </summary>
        public struct AccessCommand
        {
            public const string Cmd_OnOff = "SFE_Cmd_OnOff";
            public const string Cmd_Swipe = "SFE_Cmd_Swipe";
        }
        /// <summary>
        /// Same text as StateValues.Execute and SceneActivatorCommand.Execute.
        /// </summary>
        public struct AccessCommandValue
        {
            public const string Execute = "Execute";
        }
        /// <summary>
        /// SS_Access_ subtypes, one for each kind of access device.
        /// </summary>
        public struct AccessRealizations
        {
            public const string DoorWindow = "SS_Access_DoorWindow";
            public const string Gate = "SS_Access_Gate";
            public const string InterfaceContact = "SS_Access_InterfaceContact";
            public const string BadgeReader = "SS_Access_BadgeReader";
            public const string PresenceDetector = "SS_Access_PresenceDetector";
            public const string RadarDetector = "SS_Access_RadarDetector";
        }
        /// <summary>
        /// Access state keys. State_OnOff has the same text as the OnOff state of audio, clima and
        /// light.
        /// </summary>
        public struct AccessState
        {
            public const string State_OnOff = "SFE_State_OnOff";
            public const string State_Access = "SFE_State_Access";
            public const string State_Presence = "SFE_State_Presence";
            public const string State_PresenceType = "SFE_State_PresenceType";
            public const string State_Crowding = "SFE_State_Crowding";
        }
        /// <summary>
        /// Value texts of the access states. On and Off are the same strings as the audio and clima
        /// On and Off values.
        /// </summary>
        public struct AccessStateValue
        {
            public const string On = "On";
            public const string Off = "Off";
            public const string Open = "Open";
            public const string Absent = "Absent";
            public const string Detected = "Detected";
            public const string Standing = "Standing";
            public const string Moving = "Moving";
        }
        /// <summary>
        /// The first alarm family uses the bare SS_Area text and the second adds a suffix. The
        /// command and state structs below are split the same way.
        /// </summary>
        public struct AreaRealizations
        {
            public const string Area_Seldatix1 = "SS_Area";
            public const string Area_Seldatix2 = "SS_Area_Seldatix2";
        }
        /// <summary>
        /// Per-area insert commands of the first family. They match the keys with an All suffix in
        /// SaiPlantSeldatix1Command.
        /// </summary>
        public struct AreaSeldatix1Command
        {
            public const string Cmd_Inclusion = "SFE_Cmd_Inclusion";
            public const string Cmd_Dis = "SFE_Cmd_Dis";
            public const string Cmd_On = "SFE_Cmd_On";
            public const string Cmd_Int = "SFE_Cmd_Int";
            public const string Cmd_Par = "SFE_Cmd_Par";
            /// <summary>
            /// Special variants of Int and Par. Their names have no underscore after Cmd, unlike
            /// the others.
            /// </summary>
            public const string CmdIntSpecial = "SFE_Cmd_IntSpecial";
            public const string CmdParSpecial = "SFE_Cmd_ParSpecial";
        }
        public struct AreaSeldatix1State
        {
            /// <summary>
            /// Status state key of a first-family area.
            /// </summary>
            public const string State_Status = "SFE_State_Status";
        }
        /// <summary>
        /// A single insert command for the second family, in place of the separate On, Int and Par
        /// commands of the first.
        /// </summary>
        public struct AreaSeldatix2Command
        {
            public const string Cmd_Insert = "SFE_Cmd_Insert";
        }
        /// <summary>
        /// Keys for the available insert modes and for the area status of the second family.
        /// </summary>
        public struct AreaSeldatix2State
        {
            public const string AvailableInsertMode = "SFE_AvailableInsertMode";
            public const string State_AreaStatus = "SFE_State_AreaStatus";
        }
        /// <summary>
        /// Status words. Memory is capitalised here, while StateValues.State_AreaMemory is lower
        /// case, so a case-sensitive compare treats the two as different.
        /// </summary>
        public struct AreaStatusStateValues
        {
            public const string State_Burglar = "Burglar";
            public const string State_Technical = "Technical";
            public const string State_Memory = "Memory";
        }
        /// <summary>
        /// Area state keys: id, buzzer, zone alarm, zones and insert.
        /// </summary>
        public struct AreasState
        {
            public const string State_AreaId = "SFE_State_AreaId";
            /// <summary>
            /// The constant name is shorter than its text, which names an exit time buzzer; match
            /// on the text.
            /// </summary>
            public const string State_Buzzer = "SFE_State_ExitTimeBuzzer";
            public const string State_ZoneAlarm = "SFE_State_ZoneAlarm";
            public const string State_Zones = "SFE_State_Zones";
            public const string State_Insert = "SFE_State_Insert";
        }
        /// <summary>
        /// Audio command keys. Cmd_OnOff shares its text with other families, and most of the
        /// others have a State_ counterpart in AudioState.
        /// </summary>
        public struct AudioCommand
        {
            public const string Cmd_Play = "SFE_Cmd_Play";
            public const string Cmd_Pause = "SFE_Cmd_Pause";
            public const string Cmd_Stop = "SFE_Cmd_Stop";
            public const string Cmd_Resume = "SFE_Cmd_Resume";
            public const string Cmd_OnOff = "SFE_Cmd_OnOff";
            public const string Cmd_Volume = "SFE_Cmd_Volume";
            public const string Cmd_Sleep = "SFE_Cmd_Sleep";
            public const string Cmd_SleepSetting = "SFE_Cmd_SleepSetting";
            public const string Cmd_CurrentSource = "SFE_Cmd_CurrentSource";
            public const string Cmd_MemFrequencyControl = "SFE_Cmd_MemFrequencyControl";
            /// <summary>
            /// The text carries FMFrequency, while the constant is just Cmd_Frequency.
            /// </summary>
            public const string Cmd_Frequency = "SFE_Cmd_FMFrequency";
            public const string Cmd_MemFrequencyNames = "SFE_Cmd_MemFrequencyNames";
            public const string Cmd_SkipStation = "SFE_Cmd_SkipStation";
            public const string Cmd_SkipForward = "SFE_Cmd_SkipForward";
            public const string Cmd_SkipBackward = "SFE_Cmd_SkipBackward";
            public const string Cmd_SkipForwardAux = "SFE_Cmd_SkipForwardAux";
            public const string Cmd_SkipBackwardAux = "SFE_Cmd_SkipBackwardAux";
            public const string Cmd_InterfaceMode = "SFE_Cmd_InterfaceMode";
            public const string Cmd_Shuffle = "SFE_Cmd_Shuffle";
            public const string Cmd_Repeat = "SFE_Cmd_Repeat";
            public const string Cmd_CatalogMenu = "SFE_Cmd_CatalogMenu";
            public const string Cmd_PlayPause = "SFE_Cmd_PlayPause";
            public const string Cmd_SkipTrack = "SFE_Cmd_SkipTrack";
            public const string Cmd_RadioModuleOnOff = "SFE_Cmd_RadioModuleOnOff";
        }
        /// <summary>
        /// Values sent with the audio commands. Several are multi-word texts with spaces, such as
        /// "Next category", and must be sent exactly as written.
        /// </summary>
        public struct AudioCommandValues
        {
            public const string On = "On";
            public const string Off = "Off";
            public const string Sleep = "Sleep";
            public const string Awake = "Awake";
            public const string Enable = "Enable";
            public const string Play = "Play";
            public const string Stop = "Stop";
            public const string Pause = "Pause";
            public const string Rusume = "Rusume";
            public const string SkipForward = "SkipForward";
            public const string SkipBackward = "SkipBackward";
            public const string SkipAuxForward = "SkipAuxForward";
            public const string SkipAuxBackward = "SkipAuxBackward";
            /// <summary>
            /// Tracks and Albums, One and All also appear with the same texts in AudioStateValue.
            /// </summary>
            public const string Tracks = "Tracks";
            public const string Albums = "Albums";
            public const string One = "One";
            public const string All = "All";
            public const string NextCategory = "Next category";
            public const string PreviousCategory = "Previous category";
            public const string NextElement = "Next element";
            public const string PreviousElement = "Previous element";
            /// <summary>
            /// Local and Remote, and below them two scan texts with spaces.
            /// </summary>
            public const string Local = "Local";
            public const string Remote = "Remote";
            public const string ScanNext = "Scan next";
            public const string ScanPrev = "Scan prev";
            /// <summary>
            /// Up and Down, the same texts as StateValues.State_ShutterUp and State_ShutterDown.
            /// </summary>
            public const string Up = "Up";
            public const string Down = "Down";
        }
        /// <summary>
        /// SS_Audio_ subtypes; FmRadio's text ends in RadioFM.
        /// </summary>
        public struct AudioRealizations
        {
            public const string Zone = "SS_Audio_Zone";
            public const string FmRadio = "SS_Audio_RadioFM";
            public const string RCA = "SS_Audio_RCA";
            public const string DockingStation = "SS_Audio_DockingStation";
            public const string Bluetooth = "SS_Audio_Bluetooth";
        }
        /// <summary>
        /// Audio state keys. Many pair with an AudioCommand key that differs only in State_ against
        /// Cmd_.
        /// </summary>
        public struct AudioState
        {
            public const string State_SourceId = "SFE_State_SourceId";
            public const string State_OnOff = "SFE_State_OnOff";
            public const string State_Volume = "SFE_State_Volume";
            public const string State_Sleep = "SFE_State_Sleep";
            public const string State_SleepSetting = "SFE_State_SleepSetting";
            public const string State_CurrentSource = "SFE_State_CurrentSource";
            public const string State_RDS = "SFE_State_RDS";
            /// <summary>
            /// Its text carries FMFrequency, like the command key Cmd_Frequency.
            /// </summary>
            public const string State_Frequency = "SFE_State_FMFrequency";
            public const string State_MemFrequencyId = "SFE_State_MemFrequencyId";
            public const string State_RSSI = "SFE_State_RSSI";
            public const string State_MemFrequencyNames = "SFE_State_MemFrequencyNames";
            public const string State_Aux = "SFE_State_Aux";
            /// <summary>
            /// Playback, catalogue and current keys each name an artist, album and track, in three
            /// separate groups.
            /// </summary>
            public const string State_PBEngine = "SFE_State_PBEngine";
            public const string State_InterfaceMode = "SFE_State_InterfaceMode";
            public const string State_Shuffle = "SFE_State_Shuffle";
            public const string State_Repeat = "SFE_State_Repeat";
            public const string State_CatalogPlaylist = "SFE_State_CatalogPlaylist";
            public const string State_CatalogArtist = "SFE_State_CatalogArtist";
            public const string State_CatalogAlbum = "SFE_State_CatalogAlbum";
            public const string State_CatalogTrack = "SFE_State_CatalogTrack";
            public const string State_PBArtist = "SFE_State_PBArtist";
            public const string State_PBAlbum = "SFE_State_PBAlbum";
            public const string State_PBTrack = "SFE_State_PBTrack";
            public const string State_CurrentArtist = "SFE_State_CurrentArtist";
            public const string State_CurrentAlbum = "SFE_State_CurrentAlbum";
            public const string State_CurrentTrack = "SFE_State_CurrentTrack";
            public const string State_PlayPause = "SFE_State_PlayPause";
            public const string State_DeviceConnected = "SFE_State_DeviceConnected";
        }
        /// <summary>
        /// Value texts read from the audio states.
        /// </summary>
        public struct AudioStateValue
        {
            public const string On = "On";
            public const string Off = "Off";
            public const string Sleep = "Sleep";
            public const string Awake = "Awake";
            public const string Enable = "Enable";
            public const string Play = "Play";
            public const string Stop = "Stop";
            public const string Pause = "Pause";
            public const string Resume = "Resume";
            public const string SkipForward = "SkipForward";
            public const string SkipBackward = "SkipBackward";
            public const string SkipAuxForward = "SkipAuxForward";
            public const string SkipAuxBackward = "SkipAuxBackward";
            /// <summary>
            /// Contains a space and no digit, so it differs from Aux0 to Aux2 in form, not only in
            /// number.
            /// </summary>
            public const string NoAux = "No Aux";
            public const string Aux0 = "Aux0";
            public const string Aux1 = "Aux1";
            public const string Aux2 = "Aux2";
            public const string Tracks = "Tracks";
            public const string Albums = "Albums";
            public const string One = "One";
            public const string All = "All";
            /// <summary>
            /// "Not connected" and "Disconnected" are separate values, so a check for one does not
            /// catch the other.
            /// </summary>
            public const string NotConnected = "Not connected";
            public const string Connected = "Connected";
            public const string Disconnected = "Disconnected";
        }
        /// <summary>
        /// The nested structs are named after SS_ subtypes and hold the state keys of each one.
        /// </summary>
        public struct AutomationState
        {
            public struct SS_Automation_OnOff
            {
                /// <summary>
                /// Same text as the OnOff state keys of the other families.
                /// </summary>
                public const string OnOff = "SFE_State_OnOff";
            }
            public struct SS_Automation_OutputControl
            {
                public const string OnOff = "SFE_State_OnOff";
                public const string Value = "SFE_State_Value";
            }
            public struct SS_Automation_TimerAstronomic
            {
                /// <summary>
                /// Named OnOff, but its text is an astronomic program settings key. Go by the text.
                /// </summary>
                public const string OnOff = "SFE_State_AstronomicProgramSettings";
            }
            public struct SS_Automation_TimerPeriodic
            {
                /// <summary>
                /// Named OnOff, but its text is the periodic program key.
                /// </summary>
                public const string OnOff = "SFE_State_TimerPeriodicProgram";
            }
            public struct SS_Automation_TimerWeekly
            {
                /// <summary>
                /// Named OnOff, but its text is the weekly program key.
                /// </summary>
                public const string OnOff = "SFE_State_TimerWeeklyProgram";
            }


        }
        /// <summary>
        /// Command keys for each automation subtype, laid out parallel to AutomationState.
        /// </summary>
        public struct AutomationsCmd
        {
            public struct SS_Automation_OnOff
            {

                public const string OnOff = "SFE_Cmd_OnOff";
            }
            public struct SS_Automation_OutputControl
            {
                public const string OnOff = "SFE_Cmd_OnOff";
                public const string Value = "SFE_Cmd_Value";
            }
            public struct SS_Automation_TimerAstronomic
            {
                /// <summary>
                /// Each timer subtype has an ActiveScene key and a Program key. The Program texts
                /// of the weekly and periodic timers equal two LogicProgramCommand keys.
                /// </summary>
                public const string ActiveScene = "SFE_Cmd_TimerAstronomicActiveScene";
                public const string Program = "SFE_Cmd_AstronomicProgramSettings";
            }
            public struct SS_Automation_TimerPeriodic
            {
                public const string ActiveScene = "SFE_Cmd_TimerPeriodicActiveScene";
                public const string Program = "SFE_Cmd_TimerPeriodicProgram";
            }
            public struct SS_Automation_TimerWeekly
            {
                public const string ActiveScene = "SFE_Cmd_TimerWeeklyActiveScene";
                public const string Program = "SFE_Cmd_TimerWeeklyProgram";
            }
        }
        /// <summary>
        /// onOff is lower case as it stands. Synopytic holds the same text as
        /// SynopticRealization.Synoptic.
        /// </summary>
        public struct AutomationsRealization
        {
            public const string onOff = "SS_Automation_OnOff";
            public const string TechnicalAlarm = "SS_Automation_TechnicalAlarm";
            public const string Synopytic = "SS_Synoptic";
            public const string OutputControl = "SS_Automation_OutputControl";
            public const string TimerWeekly = "SS_Automation_TimerWeekly";
            public const string TimerPeriodic = "SS_Automation_TimerPeriodic";
            public const string TimerAstronomic = "SS_Automation_TimerAstronomic";
        }
        /// <summary>
        /// Insert mode values: Dis, Tot and four partial modes, A to D. ImageSourceItem has icons
        /// named Mod_PAR_A to Mod_PAR_D and Mod_TOT for the same set.
        /// </summary>
        public struct AvailableInsertModeValues
        {
            public const string State_Dis = "Dis";
            public const string State_Tot = "Tot";
            public const string State_ParA = "ParA";
            public const string State_ParB = "ParB";
            public const string State_ParC = "ParC";
            public const string State_ParD = "ParD";
        }
        /// <summary>
        /// Upper-case status words, unlike most value strings in this class, so they must be
        /// compared in upper case.
        /// </summary>
        public struct ButtonStates
        {
            public const string StatusNormal = "NORMAL";
            public const string StatusActive = "ACTIVE";
            public const string StatusError = "ERROR";
            public const string StatusHidden = "HIDDEN";
            public const string StatusNotifNormal = "NOTIF_NORMAL";
            public const string StatusNotifActive = "NOTIF_ACTIVE";
        }
        public struct ButtonUtilities
        {
            /// <summary>
            /// Time in milliseconds before a button can be pressed again.
            /// </summary>
            public const int TimeToEnableButton = 500;
            /// <summary>
            /// A setpoint changes in steps of a tenth of a degree.
            /// </summary>
            public const double climaSetpointStep = 0.1;
        }
        public struct ByAlarmCommandRealizations
        {
            /// <summary>
            /// Subtype of the alarm command function.
            /// </summary>
            public const string ByalarmCommand = "SS_ByalarmCommand";
        }
        public struct ByAlarmCommandState
        {
            /// <summary>
            /// The one state key of that subtype.
            /// </summary>
            public const string State_Trigger = "SFE_State_Trigger";
        }
        /// <summary>
        /// Clima command keys. Cmd_ResetDispersionAlarm shares its text with the energy and light
        /// keys, and Cmd_Enable shares its text with the cloud, input, output and sensor keys.
        /// </summary>
        public struct ClimaCommands
        {
            public const string Cmd_OnOff = "SFE_Cmd_OnOff";
            public const string Cmd_LimitedSetpointRange = "SFE_Cmd_LimitedSetpointRange";
            public const string Cmd_AmbientSetpoint = "SFE_Cmd_AmbientSetpoint";
            /// <summary>
            /// The text writes SetPoint with a capital P, unlike the other setpoint keys, so it
            /// must be matched exactly.
            /// </summary>
            public const string Cmd_AmbientSetpointStep = "SFE_Cmd_AmbientSetPointStep";
            public const string Cmd_WaterSetpoint = "SFE_Cmd_WaterSetpoint";
            public const string Cmd_RainAmountSetpoint = "SFE_Cmd_RainAmountSetpoint";
            public const string Cmd_WindSpeedSetpoint = "SFE_Cmd_WindSpeedSetpoint";
            /// <summary>
            /// Same texts as the temperature and pressure setpoint commands in SensorsCommands.
            /// </summary>
            public const string Cmd_TemperatureSetpoint = "SFE_Cmd_TemperatureSetpoint";
            public const string Cmd_PressureSetpoint = "SFE_Cmd_PressureSetpoint";
            /// <summary>
            /// Program setpoints for heat and cool, each with a Fixed variant.
            /// </summary>
            public const string Cmd_HeatProgramSetpoints = "SFE_Cmd_HeatProgramSetpoints";
            public const string Cmd_CoolProgramSetpoints = "SFE_Cmd_CoolProgramSetpoints";
            public const string Cmd_HeatProgramSetpointsFixed = "SFE_Cmd_HeatProgramSetpointsFixed";
            public const string Cmd_CoolProgramSetpointsFixed = "SFE_Cmd_CoolProgramSetpointsFixed";
            /// <summary>
            /// Four Fixed and four Mod setpoints, covering heat and cool for comfort and eco.
            /// </summary>
            public const string Cmd_FixedCoolComfortSetpoint = "SFE_Cmd_FixedCoolComfortSetpoint";
            public const string Cmd_FixedHeatComfortSetpoint = "SFE_Cmd_FixedHeatComfortSetpoint";
            public const string Cmd_FixedCoolEcoSetpoint = "SFE_Cmd_FixedCoolEcoSetpoint";
            public const string Cmd_FixedHeatEcoSetpoint = "SFE_Cmd_FixedHeatEcoSetpoint";
            public const string Cmd_ModCoolComfortSetpoint = "SFE_Cmd_ModCoolComfortSetpoint";
            public const string Cmd_ModHeatComfortSetpoint = "SFE_Cmd_ModHeatComfortSetpoint";
            public const string Cmd_ModCoolEcoSetpoint = "SFE_Cmd_ModCoolEcoSetpoint";
            public const string Cmd_ModHeatEcoSetpoint = "SFE_Cmd_ModHeatEcoSetpoint";
            /// <summary>
            /// Reduction, absence and protection setpoints, each in a heat form and a cool form.
            /// </summary>
            public const string Cmd_HeatReductionSetpoint = "SFE_Cmd_HeatReductionSetpoint";
            public const string Cmd_CoolReductionSetpoint = "SFE_Cmd_CoolReductionSetpoint";
            public const string Cmd_HeatAbsenceSetpoint = "SFE_Cmd_HeatAbsenceSetpoint";
            public const string Cmd_CoolAbsenceSetpoint = "SFE_Cmd_CoolAbsenceSetpoint";
            public const string Cmd_HeatProtectionSetpoint = "SFE_Cmd_HeatProtectionSetpoint";
            public const string Cmd_CoolProtectionSetpoint = "SFE_Cmd_CoolProtectionSetpoint";
            /// <summary>
            /// Weekly program keys for heat and cool.
            /// </summary>
            public const string Cmd_HeatProgramWeekly = "SFE_Cmd_HeatProgramWeekly";
            public const string Cmd_CoolProgramWeekly = "SFE_Cmd_CoolProgramWeekly";
            /// <summary>
            /// Hysteresis keys, one for each measured quantity.
            /// </summary>
            public const string Cmd_RainAmountHysteresis = "SFE_Cmd_RainAmountHysteresis";
            public const string Cmd_WindSpeedHysteresis = "SFE_Cmd_WindSpeedHysteresis";
            public const string Cmd_TemperatureHysteresis = "SFE_Cmd_TemperatureHysteresis";
            public const string Cmd_PressureHysteresis = "SFE_Cmd_PressureHysteresis";
            public const string Cmd_HumidityHysteresis = "SFE_Cmd_HumidityHysteresis";
            /// <summary>
            /// Cmd_TimedDynamicMode has the same text as the energy and sensor keys of that name.
            /// </summary>
            public const string Cmd_TimedManual = "SFE_Cmd_TimedManual";
            public const string Cmd_TimedDynamicMode = "SFE_Cmd_TimedDynamicMode";
            public const string Cmd_OnBehaviour = "SFE_Cmd_OnBehaviour";
            public const string Cmd_OffBehaviour = "SFE_Cmd_OffBehaviour";
            /// <summary>
            /// Five ContrMode keys differ only by their suffix. SFEType lists the same five texts
            /// as enum names.
            /// </summary>
            public const string Cmd_HVACMode = "SFE_Cmd_HVACMode";
            public const string Cmd_HVACModeControl = "SFE_Cmd_HVACModeControl";
            public const string Cmd_HVACModeDeadZone = "SFE_Cmd_HVACModeDeadZone";
            public const string Cmd_HVACContrMode = "SFE_Cmd_HVACContrMode";
            public const string Cmd_HVACContrModeNoFan = "SFE_Cmd_HVACContrModeNoFan";
            public const string Cmd_HVACContrModeNoAuto = "SFE_Cmd_HVACContrModeNoAuto";
            public const string Cmd_HVACContrModeNoHeat = "SFE_Cmd_HVACContrModeNoHeat";
            public const string Cmd_HVACContrModeNoAutoNoHeat = "SFE_Cmd_HVACContrModeNoAutoNoHeat";
            /// <summary>
            /// Change-over mode, with and without dead zone.
            /// </summary>
            public const string Cmd_ChangeOverModeDeadZone = "SFE_Cmd_ChangeOverModeDeadZone";
            public const string Cmd_ChangeOverMode = "SFE_Cmd_ChangeOverMode";
            /// <summary>
            /// Fan keys: two numbered speeds, a plain speed, a 3V speed, a mode and a step.
            /// </summary>
            public const string Cmd_FanSpeed1 = "SFE_Cmd_FanSpeed1";
            public const string Cmd_FanSpeed0 = "SFE_Cmd_FanSpeed0";
            public const string Cmd_FanSpeed = "SFE_Cmd_FanSpeed";
            public const string Cmd_FanSpeed3V = "SFE_Cmd_FanSpeed3V";
            public const string Cmd_FanMode = "SFE_Cmd_FanMode";
            public const string Cmd_FanSpeedStep = "SFE_Cmd_FanSpeedStep";
            public const string Cmd_ResetDispersionAlarm = "SFE_Cmd_ResetDispersionAlarm";
            public const string Cmd_Enable = "SFE_Cmd_Enable";
            public const string Cmd_CompareMode = "SFE_Cmd_CompareMode";
            /// <summary>
            /// Vane and swing keys, with separate up-down and left-right swing and swirl.
            /// </summary>
            public const string Cmd_Vane = "SFE_Cmd_Vane";
            public const string Cmd_HorizontalSwing = "SFE_Cmd_HorizontalSwing";
            public const string Cmd_VerticalSwing = "SFE_Cmd_VerticalSwing";
            public const string Cmd_VanesUDSwing = "SFE_Cmd_VanesUDSwing";
            public const string Cmd_VanesLRSwing = "SFE_Cmd_VanesLRSwing";
            public const string Cmd_VanesUDSwirl = "SFE_Cmd_VanesUDSwirl";
            public const string Cmd_VanesLRSwirl = "SFE_Cmd_VanesLRSwirl";
            /// <summary>
            /// Mid season command, with the matching State_MidSeason key in ClimaState.
            /// </summary>
            public const string Cmd_MidSeason = "SFE_Cmd_MidSeason";
            /// <summary>
            /// Limited setpoint range split into heat and cool forms, besides the plain one above.
            /// </summary>
            public const string Cmd_HeatLimitedSetpointRange = "SFE_Cmd_HeatLimitedSetpointRange";
            public const string Cmd_CoolLimitedSetpointRange = "SFE_Cmd_CoolLimitedSetpointRange";
            /// <summary>
            /// Display mode of the device, with a matching state key.
            /// </summary>
            public const string Cmd_DeviceDisplayMode = "SFE_Cmd_DeviceDisplayMode";
        }
        /// <summary>
        /// Limits for climate setpoints; the "Fixed" values apply in place of the plain ones for
        /// the fixed variant.
        /// </summary>
        public struct ClimaConstants
        {
            /// <summary>
            /// Setpoints change in steps of 0.1, so a range from 4 to 40 holds 361 values.
            /// </summary>
            public const double SetPointStep = 0.1;
            /// <summary>
            /// Plain setpoints lie between 4 and 40. The Fixed pair raises the bottom to 10 and the
            /// top to 100.
            /// </summary>
            public const double MinValue = 4;
            public const double MinValueFixed = 10;
            public const double MaxValue = 40;
            public const double MaxValueFixed = 100;
            /// <summary>
            /// 360 × SetPointStep (0.1) gives 36, which equals MaxValue − MinValue (40 − 4).
            /// </summary>
            public const double MinStepValue = 0;
            public const double MaxStepValue = 360;
            /// <summary>
            /// 900 × 0.1 gives 90, which equals MaxValueFixed − MinValueFixed (100 − 10).
            /// </summary>
            public const double MaxStepValueFixed = 900;
            public const string TempInf = "Tinf";
            public const string TempSup = "Tsup";
        }
        /// <summary>
        /// SS_Clima_ subtypes, from zones and controls to weather readings and brand units. Four of
        /// the brand texts are also the names in SystemFunctionComponentType.
        /// </summary>
        public struct ClimaRealization
        {
            public const string ClimaZone = "SS_Clima_Zone";
            public const string ClimaControl = "SS_Clima_Control";
            public const string ClimaRainAmount = "SS_Clima_RainAmount";
            public const string ClimaWindSpeed = "SS_Clima_WindSpeed";
            public const string ClimaTemperature = "SS_Clima_Temperature";
            public const string ClimaPressure = "SS_Clima_Pressure";
            public const string ClimaMitsubishi = "SS_Clima_Mitsubishi";
            public const string ClimaMitsubishiNoFan = "SS_Clima_MitsubishiNoFan";
            public const string ClimaDaikin = "SS_Clima_Daikin";
            public const string ClimaDaikinVRV = "SS_Clima_DaikinVRV";
            public const string ClimaLG = "SS_Clima_LG";
            public const string ClimaHumidity = "SS_Clima_Humidity";
            public const string ClimaInterfaceContact = "SS_Clima_InterfaceContact";
        }
        /// <summary>
        /// State keys that mirror ClimaCommands. Some repeat under a second name; for example,
        /// State_Humidity and State_ClimaHumidity both hold SFE_State_Humidity.
        /// </summary>
        public struct ClimaState
        {
            public const string State_OnOff = "SFE_State_OnOff";
            public const string State_OutStatus = "SFE_State_OutStatus";
            public const string State_Output = "SFE_State_Output";
            public const string State_Enable = "SFE_State_Enable";
            public const string State_CompareMode = "SFE_State_CompareMode";
            /// <summary>
            /// Working mode keys, one for heat and one for cool.
            /// </summary>
            public const string State_WorkingModeHeat = "SFE_State_WorkingModeHeat";
            public const string State_WorkingModeCool = "SFE_State_WorkingModeCool";
            public const string State_OpenWindow = "SFE_State_OpenWindow";
            public const string State_Humidity = "SFE_State_Humidity";
            public const string State_RainAmount = "SFE_State_RainAmount";
            public const string State_Pressure = "SFE_State_Pressure";
            public const string State_ChangeOverMode = "SFE_State_ChangeOverMode";
            public const string State_HVACMode = "SFE_State_HVACMode";
            public const string State_OnBehaviour = "SFE_State_OnBehaviour";
            public const string State_OffBehaviour = "SFE_State_OffBehaviour";
            public const string State_TimedManual = "SFE_State_TimedManual";
            /// <summary>
            /// Error flag and error code are separate keys.
            /// </summary>
            public const string State_Error = "SFE_State_Error";
            public const string State_ErrorCode = "SFE_State_ErrorCode";
            /// <summary>
            /// Temperature keys: plain, external, ambient and water.
            /// </summary>
            public const string State_Temperature = "SFE_State_Temperature";
            public const string State_ExternalTemperature = "SFE_State_ExternalTemperature";
            public const string State_AmbientTemperature = "SFE_State_AmbientTemperature";
            public const string State_WaterTemperature = "SFE_State_WaterTemperature";
            /// <summary>
            /// Sensor alarm keys of the temperature, water and external probes.
            /// </summary>
            public const string State_TemperatureSensorAlarm = "SFE_State_TemperatureSensorAlarm";
            public const string State_WaterTemperatureSensorAlarm = "SFE_State_WaterTemperatureSensorAlarm";

            public const string State_ExternalTemperatureSensorAlarm = "SFE_State_ExternalTemperatureSensorAlarm";
            public const string State_WaterTemperatureCalculated = "SFE_State_WaterTemperatureCalculated";
            public const string State_WindSpeed = "SFE_State_WindSpeed";
            /// <summary>
            /// Fan state keys, parallel to the fan command keys.
            /// </summary>
            public const string State_FanSpeed = "SFE_State_FanSpeed";
            public const string State_FanSpeed3V = "SFE_State_FanSpeed3V";
            public const string State_FanMode = "SFE_State_FanMode";
            public const string State_LimitedSetpointRange = "SFE_State_LimitedSetpointRange";
            /// <summary>
            /// Setpoint state keys. They match the Cmd_ keys of ClimaCommands with State_ in place
            /// of Cmd_.
            /// </summary>
            public const string State_TemperatureSetpoint = "SFE_State_TemperatureSetpoint";
            public const string State_AmbientSetpoint = "SFE_State_AmbientSetpoint";
            public const string State_WaterSetpoint = "SFE_State_WaterSetpoint";
            public const string State_RainAmountSetpoint = "SFE_State_RainAmountSetpoint";
            public const string State_WindSpeedSetpoint = "SFE_State_WindSpeedSetpoint";
            public const string State_PressureSetpoint = "SFE_State_PressureSetpoint";
            public const string State_HumiditySetpoint = "SFE_State_HumiditySetpoint";
            public const string State_HeatProgramSetpoints = "SFE_State_HeatProgramSetpoints";
            public const string State_CoolProgramSetpoints = "SFE_State_CoolProgramSetpoints";
            public const string State_HeatProgramWeekly = "SFE_State_HeatProgramWeekly";
            public const string State_CoolProgramWeekly = "SFE_State_CoolProgramWeekly";
            public const string State_HeatReductionSetpoint = "SFE_State_HeatReductionSetpoint";
            public const string State_CoolReductionSetpoint = "SFE_State_CoolReductionSetpoint";
            public const string State_HeatAbsenceSetpoint = "SFE_State_HeatAbsenceSetpoint";
            public const string State_CoolAbsenceSetpoint = "SFE_State_CoolAbsenceSetpoint";
            public const string State_HeatProtectionSetpoint = "SFE_State_HeatProtectionSetpoint";
            public const string State_CoolProtectionSetpoint = "SFE_State_CoolProtectionSetpoint";
            public const string State_FixedCoolComfortSetpoint = "SFE_State_FixedCoolComfortSetpoint";
            public const string State_FixedHeatComfortSetpoint = "SFE_State_FixedHeatComfortSetpoint";
            public const string State_FixedCoolEcoSetpoint = "SFE_State_FixedCoolEcoSetpoint";
            public const string State_FixedHeatEcoSetpoint = "SFE_State_FixedHeatEcoSetpoint";
            public const string State_ModCoolComfortSetpoint = "SFE_State_ModCoolComfortSetpoint";
            public const string State_ModHeatComfortSetpoint = "SFE_State_ModHeatComfortSetpoint";
            public const string State_ModCoolEcoSetpoint = "SFE_State_ModCoolEcoSetpoint";
            public const string State_ModHeatEcoSetpoint = "SFE_State_ModHeatEcoSetpoint";
            public const string State_RainAmountHysteresis = "SFE_State_RainAmountHysteresis";
            public const string State_WindSpeedHysteresis = "SFE_State_WindSpeedHysteresis";
            public const string State_TemperatureHysteresis = "SFE_State_TemperatureHysteresis";
            public const string State_PressureHysteresis = "SFE_State_PressureHysteresis";
            public const string State_HumidityHysteresis = "SFE_State_HumidityHysteresis";
            /// <summary>
            /// DispersionAlarm and FailureAlarm share their texts with EnergyState and LightState.
            /// </summary>
            public const string State_Alarm = "SFE_State_Alarm";
            public const string State_ScreedAlarm = "SFE_State_ScreedAlarm";
            public const string State_ArrestAlarm = "SFE_State_ArrestAlarm";
            public const string State_OutputAlarm = "SFE_State_OutputAlarm";
            public const string State_FailureAlarm = "SFE_State_FailureAlarm";
            public const string State_DispersionAlarm = "SFE_State_DispersionAlarm";
            public const string State_Vane = "SFE_State_Vane";
            public const string State_HorizontalSwing = "SFE_State_HorizontalSwing";
            public const string State_VerticalSwing = "SFE_State_VerticalSwing";
            public const string State_VanesUDSwing = "SFE_State_VanesUDSwing";
            public const string State_VanesLRSwing = "SFE_State_VanesLRSwing";
            public const string State_VanesUDSwirl = "SFE_State_VanesUDSwirl";
            public const string State_VanesLRSwirl = "SFE_State_VanesLRSwirl";
            public const string State_MidSeason = "SFE_State_MidSeason";
            /// <summary>
            /// Unlike the other Clima-prefixed names below, this one has its own text and does not
            /// repeat a plain key.
            /// </summary>
            public const string State_ClimaTemperature = "SFE_State_ClimaTemperature";
            public const string State_ClimaHumidity = "SFE_State_Humidity";
            public const string State_ClimaWindSpeed = "SFE_State_WindSpeed";
            public const string State_ClimaRainAmount = "SFE_State_RainAmount";
            public const string State_ClimaPressure = "SFE_State_Pressure";
            public const string State_HeatLimitedSetpointRange = "SFE_State_HeatLimitedSetpointRange";
            public const string State_CoolLimitedSetpointRange = "SFE_State_CoolLimitedSetpointRange";
            public const string State_DeviceDisplayMode = "SFE_State_DeviceDisplayMode";
        }
        /// <summary>
        /// Value texts. Some contain spaces or symbols, such as "Dead zone" and "Heat + Boost", and
        /// must match exactly.
        /// </summary>
        public struct ClimaStateValue
        {
            public const string On = "On";
            public const string Off = "Off";
            public const string Open = "Open";
            public const string Close = "Close";
            public const string Start = "Start";
            public const string Auto = "Auto";
            public const string Manual = "Manual";
            public const string Automatic = "Automatic";
            public const string Heating = "Heating";
            public const string Cooling = "Cooling";
            public const string Deadzone = "Dead zone";
            public const string Reduction = "Reduction";
            public const string Absence = "Absence";
            public const string Protection = "Protection";
            public const string TimedManual = "Timed manual";
            public const string Comfort = "Comfort";
            public const string Economy = "Economy";
            public const string Fixed = "Fixed";
            public const string Modulating = "Modulating";
            public const string Alarm = "Alarm";
            /// <summary>
            /// Has no space, while EnergyStateValue.NoAlarm is "No alarm". TypeToCmdIcons uses the
            /// energy one for type 1005.
            /// </summary>
            public const string NoAlarm = "NoAlarm";
            public const string Heat = "Heat";
            public const string Fan = "Fan";
            public const string Dry = "Dry";
            public const string HeatBoost = "Heat + Boost";
            public const string Cool = "Cool";
            public const string CoolBoost = "Cool + Boost";
            public const string Error = "Error";
            public const string Idle = "Idle";
            public const string Enabled = "Enabled";
            public const string Disabled = "Disabled";
            public const string GreaterThan = "Greater than";
            public const string LessThan = "Less than";
            /// <summary>
            /// Three numbered values, V1 to V3.
            /// </summary>
            public const string V1 = "V1";
            public const string V2 = "V2";
            public const string V3 = "V3";
            /// <summary>
            /// The Mid names hold the shortened texts Md1 to Md3.
            /// </summary>
            public const string Low = "Low";
            public const string Mid1 = "Md1";
            public const string Mid2 = "Md2";
            public const string Mid3 = "Md3";
            public const string High = "High";
            /// <summary>
            /// Positions run from Hor through Pos1 to Pos5 up to Ver, followed by Swing.
            /// </summary>
            public const string Hor = "Hor";
            public const string Pos1 = "Pos1";
            public const string Pos2 = "Pos2";
            public const string Pos3 = "Pos3";
            public const string Pos4 = "Pos4";
            public const string Pos5 = "Pos5";
            public const string Ver = "Ver";
            public const string Swing = "Swing";
            /// <summary>
            /// TypeToCmdIcons uses these for types 1007 and 3007, with Increase first.
            /// </summary>
            public const string Decrease = "Decrease";
            public const string Increase = "Increase";
            /// <summary>
            /// Three multi-word texts with spaces.
            /// </summary>
            public const string AmbientTemperature = "Ambient Temperature";
            public const string ActualSetpoint = "Actual Setpoint";
            public const string DeltaSetpoint = "Delta Setpoint";
        }

        /// <summary>
        /// Two enable keys: one specific to the cloud, and the generic SFE_Cmd_Enable shared with
        /// other families.
        /// </summary>
        public struct CloudCommands
        {
            public const string Enable = "SFE_Cmd_CloudEnable";
            public const string Cmd_Enable = "SFE_Cmd_Enable";
        }

        public struct CloudRealization
        {
            /// <summary>
            /// Cloud subtype.
            /// </summary>
            public const string Cloud = "SS_Cloud";
        }

        public struct CloudState
        {
            /// <summary>
            /// Cloud enable state, and the cloud state itself.
            /// </summary>
            public const string Enable = "SFE_State_CloudEnable";
            public const string Cloud = "SFE_State_Cloud";
        }
        /// <summary>
        /// Order of day, month and year; the numbers are the stored values, so they must not be
        /// renumbered.
        /// </summary>
        public enum DateFormat
        {
            GGMMAA = 0,
            MMGGAA = 1
        }
        public struct DateTimeConfigCommands
        {
            /// <summary>
            /// Date-time configuration commands: NTP role, time zone and a completion flag.
            /// </summary>
            public const string Cmd_NTPServerClient = "SFE_Cmd_NTPServerClient";
            public const string Cmd_Timezone = "SFE_Cmd_Timezone";
            public const string Cmd_ConfigCompleted = "SFE_Cmd_ConfigCompleted";
        }
        public struct DateTimeConfigState
        {
            /// <summary>
            /// States of the same date-time configuration, plus the list of available zones.
            /// </summary>
            public const string State_NTPServerClient = "SFE_State_NTPServerClient";
            public const string State_Timezone = "SFE_State_Timezone";
            public const string State_ConfigCompleted = "SFE_State_ConfigCompleted";
            /// <summary>
            /// The constant name is singular, but its text ends in Timezones.
            /// </summary>
            public const string State_AvailableTimezone = "SFE_State_AvailableTimezones";
        }
        public struct DateTimeConfigStateValues
        {
            /// <summary>
            /// Server and Client are the values of the NTP server-client state. The three zone
            /// texts are IANA time zone names.
            /// </summary>
            public const string State_Server = "Server";
            public const string State_Client = "Client";
            public const string State_Pacific_Tz = "Pacific/Honolulu";
            public const string State_Europe_Tz = "Europe/Rome";
            public const string State_America_Tz = "America/Chicago";
        }
        public struct DateTimeSettingCommands
        {
            /// <summary>
            /// Date-time mode and date-time commands.
            /// </summary>
            public const string Cmd_DateTimeMode = "SFE_Cmd_DateTimeMode";
            public const string Cmd_DateTime = "SFE_Cmd_DateTime";
        }
        public struct DateTimeSettingState
        {
            /// <summary>
            /// The matching state keys.
            /// </summary>
            public const string State_DateTimeMode = "SFE_State_DateTimeMode";
            public const string State_DateTime = "SFE_State_DateTime";
        }
        public struct EnergyCommand
        {
            /// <summary>
            /// Energy command keys. ResetDispersionAlarm and TimedDynamicMode share their texts
            /// with the clima keys.
            /// </summary>
            public const string ResetDispersionAlarm = "SFE_Cmd_ResetDispersionAlarm";
            public const string Load = "SFE_Cmd_Load";
            public const string LoadTimed = "SFE_Cmd_LoadTimed";
            public const string LoadsPriority = "SFE_Cmd_LoadsPriority";
            public const string GlobalThreshold = "SFE_Cmd_GlobalThreshold";
            /// <summary>
            /// A global threshold and three per-line thresholds.
            /// </summary>
            public const string Line1Threshold = "SFE_Cmd_Line1Threshold";
            public const string Line2Threshold = "SFE_Cmd_Line2Threshold";
            public const string Line3Threshold = "SFE_Cmd_Line3Threshold";
            public const string TimedDynamicMode = "SFE_Cmd_TimedDynamicMode";
            public const string PartialCounterReset = "SFE_Cmd_PartialCounterReset";
            public const string ForcedOnTime = "SFE_Cmd_ForcedOnTime";
        }
        /// <summary>
        /// Energy subtypes. Accumulo's text reads SS_Accumolo, so match on the text and not on the
        /// name.
        /// </summary>
        public struct EnergyRealization
        {
            public const string Load = "SS_Energy_Load";
            /// <summary>
            /// Single-phase and three-phase load control, each with a Production variant.
            /// </summary>
            public const string LoadControl1P = "SS_Energy_LoadControl1P";
            public const string LoadControl1PProduction = "SS_Energy_LoadControl1PProduction";
            public const string LoadControl3P = "SS_Energy_LoadControl3P";
            public const string LoadControl3PProduction = "SS_Energy_LoadControl3PProduction";
            public const string Measure1P = "SS_Energy_Measure1P";
            public const string Measure3P = "SS_Energy_Measure3P";
            public const string MeasureCounter = "SS_Energy_MeasureCounter";
            public const string Accumulo = "SS_Accumolo";
            public const string Water = "SS_Water";
            public const string Gas = "SS_Gas";
        }
        /// <summary>
        /// Many keys come in fours, a Global one plus Line1 to Line3, for alerts, thresholds,
        /// detach and reactive alarms, and power values.
        /// </summary>
        public struct EnergyState
        {
            public const string DispersionAlarm = "SFE_State_DispersionAlarm";
            public const string FailureAlarm = "SFE_State_FailureAlarm";
            public const string Load = "SFE_State_Load";
            public const string LoadId = "SFE_State_LoadId";
            public const string EnergySystemId = "SFE_State_EnergySystemId";
            public const string LoadsPriority = "SFE_State_LoadsPriority";
            public const string OverloadAlarm = "SFE_State_OverloadAlarm";
            public const string Line1Alert = "SFE_State_Line1Alert";
            public const string Line2Alert = "SFE_State_Line2Alert";
            public const string Line3Alert = "SFE_State_Line3Alert";
            public const string GlobalAlert = "SFE_State_GlobalAlert";
            public const string GlobalThreshold = "SFE_State_GlobalThreshold";
            public const string Line1Threshold = "SFE_State_Line1Threshold";
            public const string Line2Threshold = "SFE_State_Line2Threshold";
            public const string Line3Threshold = "SFE_State_Line3Threshold";
            /// <summary>
            /// Load detach alarms in the global-plus-three-lines pattern.
            /// </summary>
            public const string GlobalLoadDetachAlarm = "SFE_State_GlobalLoadDetachAlarm";
            public const string Line1LoadDetachAlarm = "SFE_State_Line1LoadDetachAlarm";
            public const string Line2LoadDetachAlarm = "SFE_State_Line2LoadDetachAlarm";
            public const string Line3LoadDetachAlarm = "SFE_State_Line3LoadDetachAlarm";
            /// <summary>
            /// Reactive power alarms in the same pattern.
            /// </summary>
            public const string GlobalReactivePowerAlarm = "SFE_State_GlobalReactivePowerAlarm";
            public const string Line1ReactivePowerAlarm = "SFE_State_Line1ReactivePowerAlarm";
            public const string Line2ReactivePowerAlarm = "SFE_State_Line2ReactivePowerAlarm";
            public const string Line3ReactivePowerAlarm = "SFE_State_Line3ReactivePowerAlarm";
            /// <summary>
            /// Active and reactive exchange, global and per line.
            /// </summary>
            public const string GlobalActivePowerExchange = "SFE_State_GlobalActivePowerExchange";
            public const string GlobalReactivePowerExchange = "SFE_State_GlobalReactivePowerExchange";
            public const string Line1ActivePowerExchange = "SFE_State_Line1ActivePowerExchange";
            public const string Line1ReactivePowerExchange = "SFE_State_Line1ReactivePowerExchange";
            public const string Line2ActivePowerExchange = "SFE_State_Line2ActivePowerExchange";
            public const string Line2ReactivePowerExchange = "SFE_State_Line2ReactivePowerExchange";
            public const string Line3ActivePowerExchange = "SFE_State_Line3ActivePowerExchange";
            public const string Line3ReactivePowerExchange = "SFE_State_Line3ReactivePowerExchange";
            /// <summary>
            /// Active and reactive product, global and per line.
            /// </summary>
            public const string GlobalActivePowerProduct = "SFE_State_GlobalActivePowerProduct";
            public const string GlobalReactivePowerProduct = "SFE_State_GlobalReactivePowerProduct";
            public const string Line1ActivePowerProduct = "SFE_State_Line1ActivePowerProduct";
            public const string Line1ReactivePowerProduct = "SFE_State_Line1ReactivePowerProduct";
            public const string Line2ActivePowerProduct = "SFE_State_Line2ActivePowerProduct";
            public const string Line2ReactivePowerProduct = "SFE_State_Line2ReactivePowerProduct";
            public const string Line3ActivePowerProduct = "SFE_State_Line3ActivePowerProduct";
            public const string Line3ReactivePowerProduct = "SFE_State_Line3ReactivePowerProduct";
            /// <summary>
            /// Active and reactive consumption, global and per line.
            /// </summary>
            public const string GlobalActivePowerConsumption = "SFE_State_GlobalActivePowerConsumption";
            public const string GlobalReactivePowerConsumption = "SFE_State_GlobalReactivePowerConsumption";
            public const string Line1ActivePowerConsumption = "SFE_State_Line1ActivePowerConsumption";
            public const string Line1ReactivePowerConsumption = "SFE_State_Line1ReactivePowerConsumption";
            public const string Line2ActivePowerConsumption = "SFE_State_Line2ActivePowerConsumption";
            public const string Line2ReactivePowerConsumption = "SFE_State_Line2ReactivePowerConsumption";
            public const string Line3ActivePowerConsumption = "SFE_State_Line3ActivePowerConsumption";
            public const string Line3ReactivePowerConsumption = "SFE_State_Line3ReactivePowerConsumption";
            /// <summary>
            /// Partial counters, one for each kind of quantity.
            /// </summary>
            public const string GenericPartialCounter = "SFE_State_GenericPartialCounter";
            public const string GasVolumePartialCounter = "SFE_State_GasVolumePartialCounter";
            public const string ColdWaterVolumePartialCounter = "SFE_State_ColdWaterVolumePartialCounter";
            public const string HotWaterVolumePartialCounter = "SFE_State_HotWaterVolumePartialCounter";
            public const string ThermalEnergyPartialCounter = "SFE_State_ThermalEnergyPartialCounter";
            public const string ElectricEnergyPartialCounter = "SFE_State_ElectricEnergyPartialCounter";
            public const string WindSpeedPartialCounter = "SFE_State_WindSpeedPartialCounter";
            public const string PartialCounter = "SFE_State_PartialCounter";
            public const string CountingFrequency = "SFE_State_CountingFrequency";
            public const string TimedDynamicMode = "SFE_State_TimedDynamicMode";
            public const string ForcedOnTime = "SFE_State_ForcedOnTime";
        }
        /// <summary>
        /// Energy value texts, lower case after the first word, such as "Auto on" and "No alarm".
        /// </summary>
        public struct EnergyStateValue
        {
            public const string Alarm = "Alarm";
            public const string NoAlarm = "No alarm";
            /// <summary>
            /// Two numbered alerts, and the no-alert value.
            /// </summary>
            public const string Alert1 = "Alert 1";
            public const string Alert2 = "Alert 2";
            public const string NoAlert = "No alert";
            public const string Reset = "Reset";
            public const string Auto = "Auto";
            /// <summary>
            /// The four words named after the LineState values in LimitationState. The labels there
            /// come from AppResources, not from these strings.
            /// </summary>
            public const string AutoOn = "Auto on";
            public const string AutoOff = "Auto off";
            public const string ForcedOn = "Forced on";
            public const string ForcedOff = "Forced off";
            public const string Start = "Start";
        }
        public struct EventKeys
        {
            /// <summary>
            /// Names of in-app events, not gateway keys. Each text equals its constant name.
            /// </summary>
            public const string MenuList_ElementClicked = "MenuList_ElementClicked";
            public const string HomeButton_Clicked = "HomeButton_Clicked";
        }
        public struct FwUpdateCommand
        {
            /// <summary>
            /// Apply command of a firmware update.
            /// </summary>
            public const string Cmd_Apply = "SFE_Cmd_Apply";
        }
        public struct FwUpdateRealizations
        {
            /// <summary>
            /// Firmware update subtype.
            /// </summary>
            public const string FW_Update = "SS_FW_Update";
        }
        public struct FwUpdateState
        {
            /// <summary>
            /// State key that holds the available version.
            /// </summary>
            public const string State_AvailableVersion = "SFE_State_AvailableVersion";
        }
        public struct FwUpdateValue
        {
            /// <summary>
            /// Two fixed texts that the available version value can hold instead of a version
            /// number.
            /// </summary>
            public struct AvailableVersion
            {
                public const string UpToDate = "No Update";
                public const string Unknown = "Unknown Version";
            }
            public struct SfeApply
            {
                /// <summary>
                /// The value sent with the apply command.
                /// </summary>
                public const string Apply = "Apply";
            }
        }
        public struct GatewaySettingCmdConfigSessionValue
        {
            /// <summary>
            /// Lower-case start and stop, unlike the capitalised Start in ClimaStateValue and
            /// EnergyStateValue.
            /// </summary>
            public const string Start = "start";
            public const string Stop = "stop";
        }
        public struct GatewaySettingCommand
        {
            /// <summary>
            /// Commands for plant id, config session, plant and device names, and factory reset.
            /// </summary>
            public const string Cmd_PlantUniqueID = "SFE_Cmd_PlantUniqueID";
            public const string Cmd_ConfigSession = "SFE_Cmd_ConfigSession";
            public const string Cmd_PlantName = "SFE_Cmd_PlantName";
            public const string Cmd_DeviceName = "SFE_Cmd_DeviceName";
            public const string Cmd_FactoryReset = "SFE_Cmd_FactoryReset";
        }
        public struct GatewaySettingRealizations
        {
            /// <summary>
            /// Gateway setting subtype.
            /// </summary>
            public const string GatewaySetting = "SS_GatewaySetting";
        }
        public struct GatewaySettingState
        {
            /// <summary>
            /// Gateway setting states, including a configuration document key with no command
            /// counterpart.
            /// </summary>
            public const string State_PlantUniqueID = "SFE_State_PlantUniqueID";
            public const string State_PlantName = "SFE_State_PlantName";
            public const string State_DeviceName = "SFE_State_DeviceName";
            public const string State_ConfDoc = "SFE_State_ConfDoc";
        }
        public struct HomeKitRealization
        {
            public const string HomeKit = "SS_HomeKit";
        }
        public struct HomeKitState
        {
            public const string ThirdPartySetupCode = "SFE_State_SetupCode";
        }
        /// <summary>
        /// The numbers are the stored values of the setting.
        /// </summary>
        public enum HourFormat
        {
            TwentyFour = 0,
            Twelve = 1
        }

        // Oggetti immagine
        public struct ImageSourceItem
        {
            /// <summary>
            /// Icon names. Many constants share one name, so two different items can show the same
            /// icon; for example, Attuatori and Actuators.
            /// </summary>
            public const string Favourite = "SS_header_preferiti";
            public const string Light = "SC_Luci";
            public const string LightConstantControl = "SS_Light_ConstantControl";
            public const string Multimedia = "SC_Multimedi";
            public const string Attuatori = "SC_Attuatori";
            public const string Clima = "SC_Clima";
            /// <summary>
            /// Same icon as ClimaHVACOff.
            /// </summary>
            public const string OnOff = "SFE_Cmd_HVACModeOFF";
            public const string Slat_Position_100 = "SS_Slat_Position_100";
            public const string Delete = "delete";
            /// <summary>
            /// Navigation icons. Back holds the same text as SystemBarBack.
            /// </summary>
            public const string Hamburger = "SS_home_options";
            public const string Back = "SS_home_back";
            public const string Confirm = "SS_home_confirm";
            public const string Cancel = "SS_home_close";
            public const string Next = "SS_home_forward";
            /// <summary>
            /// Same icon as AcceptCall.
            /// </summary>
            public const string Call = "SFE_chiamata";

            //Seldatix1 Aree - Gestione Totale
            public const string AllAlarmAreas = "SFE_aree";
            /// <summary>
            /// Disable icon for areas.
            /// </summary>
            public const string DisableArea = "SFE_aree_Disattiva";
            /// <summary>
            /// Icons for the On, Int and Par modes of the first alarm family.
            /// </summary>
            public const string Mod_ON = "Mod_ON";
            public const string Mod_INT = "Mod_INT";
            public const string Mod_PAR = "Mod_PAR";
            //Per seldatix2
            public const string Mod_PAR_A = "SELDATIX_mod_A";
            /// <summary>
            /// Partial and total mode icons of the second family.
            /// </summary>
            public const string Mod_PAR_B = "SELDATIX_mod_B";
            public const string Mod_PAR_C = "SELDATIX_mod_C";
            public const string Mod_PAR_D = "SELDATIX_mod_D";
            public const string Mod_TOT = "SELDATIX_mod_tot";

            /// <summary>
            /// The plain area icon, then areas 1 to 20. The number is the text's suffix; for
            /// example, "SFE_area" followed by 7 is Area7.
            /// </summary>
            public const string Area = "SFE_area";
            public const string Area1 = "SFE_area1";
            public const string Area2 = "SFE_area2";
            public const string Area3 = "SFE_area3";
            public const string Area4 = "SFE_area4";
            public const string Area5 = "SFE_area5";
            public const string Area6 = "SFE_area6";
            public const string Area7 = "SFE_area7";
            public const string Area8 = "SFE_area8";
            public const string Area9 = "SFE_area9";
            public const string Area10 = "SFE_area10";
            public const string Area11 = "SFE_area11";
            public const string Area12 = "SFE_area12";
            public const string Area13 = "SFE_area13";
            public const string Area14 = "SFE_area14";
            public const string Area15 = "SFE_area15";
            public const string Area16 = "SFE_area16";
            public const string Area17 = "SFE_area17";
            public const string Area18 = "SFE_area18";
            public const string Area19 = "SFE_area19";
            public const string Area20 = "SFE_area20";

            //Per il reset memoria allarme per device
            public const string ResetMemory = "SFE_reset_allarmi";


            /// <summary>
            /// Video entry phone icons, such as key, intercom, watch, microphone and plate.
            /// </summary>
            public const string VideoEntryPhone = "SC_Citofonia";
            public const string Brightness = "SS_State_Device_Brightness";
            public const string Contrast = "SS_State_Device_Contrast";
            /// <summary>
            /// Same icon as Attuatori.
            /// </summary>
            public const string Actuators = "SC_Attuatori";
            public const string Key = "SFE_apriporta";
            public const string Intercom = "SFE_posto";
            public const string Guarda = "SFE_video_ON";
            public const string Nascondi = "SS_header_nascondi";
            public const string CloseMic = "SFE_microfono_OFF";
            public const string Plate = "SFE_esterno";
            /// <summary>
            /// Energy graph icons for grid draw, production, exchange, consumption and storage.
            /// </summary>
            public const string Prelievo = "SS_energy_graf_rete";
            public const string DatiStorici = "SS_energy_DatiStorici";
            /// <summary>
            /// Uses the generic share icon.
            /// </summary>
            public const string DownloadDatiStorici = "share";
            public const string Produzione = "SS_energy_graf_sole";
            public const string EnergyScambio = "SS_energy_graf_scambio";
            public const string Consumo = "SS_energy_graf_casa";
            public const string Accumulo = "SS_energy_graf_accu";
            /// <summary>
            /// Same icon as Load.
            /// </summary>
            public const string PrelievoLinee = "SS_Power_NO";
            public const string Camera = "SC_Telecamere";
            /// <summary>
            /// Camera controls for sequence and fit.
            /// </summary>
            public const string Sequence = "SFE_Cmd_sequenza";
            public const string Fit = "SFE_Cmd_adatta";
            public const string Setup = "SS_list_calibra";
            public const string NoSystemfunction = "SFE_nessuna";
            public const string NoPosition = "SS_posizione_no";
            /// <summary>
            /// Same icons as Knx3007A0 and Knx3007A1, and the 3008 pair.
            /// </summary>
            public const string ValueUp = "SS_value_more";
            public const string ValueDown = "SS_value_less";
            /// <summary>
            /// Same icons as AudioPlay, AudioPause and AudioStop.
            /// </summary>
            public const string Play = "SS_Audio_Play_Cmd_PLAY";
            public const string Pause = "SS_Audio_Pause_Cmd_PAUSE";
            public const string Stop = "SS_Audio_Stop_Cmd_STOP";
            public const string Rec = "SS_Audio_Rec_Cmd";
            public const string Reset = "SS_list_reset";

            /// <summary>
            /// Sensor power and current icons.
            /// </summary>
            public const string SensorPowerOut = "SS_Sensor_Power_OUT";
            public const string EnergySave = "SS_Sensor_Current_OUT";

            /// <summary>
            /// Same icon as EnergyOptions.
            /// </summary>
            public const string AggregatoreEnergia = "SS_energia";
            public const string AggregatoreElettricità = "SFE_Cmd_impulsi_ParzialeElettrico";
            public const string AggregatoreAcqua = "SFE_Cmd_impulsi_acqua";
            /// <summary>
            /// Same icon as Sensor.
            /// </summary>
            public const string AggregatoreSensori = "SC_Sensori";
            public const string AggregatoreGas = "SFE_Cmd_impulsi_gas";
            /// <summary>
            /// Same icon as Clima.
            /// </summary>
            public const string AggregatoreTermostato = "SC_Clima";

            /// <summary>
            /// This icon name contains a space, as the system bar ones do.
            /// </summary>
            public const string EntryTick = "SS_system bar_piu";

            /// <summary>
            /// Video message icon.
            /// </summary>
            public const string VideoMessagesIcon = "SS_mess_vide";

            //SMS Icons
            public const string MessagesSmsIcon = "SS_mess_test";
            /// <summary>
            /// ReceivedMessagesSmsIcon and CloseMessageIcon share MessagesSmsIcon's icon.
            /// </summary>
            public const string ReceivedMessagesSmsIcon = "SS_mess_test";
            public const string SentMessagesSmsIcon = "SS_mess_invio";
            public const string AnswerMessagesSmsIcon = "SS_mess_risp";
            public const string ForwardMessagesSmsIcon = "SS_mess_inol";
            public const string CreateMessagesSmsIcon = "SS_mess_nuovo";
            public const string CloseMessageIcon = "SS_mess_test";

            //Call Icons
            public const string CallIcon = "SS_mess_audi";
            /// <summary>
            /// Icons for missed, received, made and refused calls.
            /// </summary>
            public const string MissedCallIcon = "SS_call_persa";
            public const string ReceivedCallIcon = "SS_call_ric";
            public const string DoneCallIcon = "SS_call_eff";
            public const string RefusedCallIcon = "SS_call_rifiut";

            //Switch Icons
            public const string SilentModeIcon = "SFE_VC_silenzioso";
            /// <summary>
            /// Register and absent mode icons of the switch group.
            /// </summary>
            public const string RegisterIcon = "SFE_VC_segreteria";
            public const string AbsentMode = "SFE_VC_assente";


            //Energy
            public const string EnergyCursor = "EN_Cursore";
            /// <summary>
            /// Same icon as AggregatoreEnergia.
            /// </summary>
            public const string EnergyOptions = "SS_energia";

            /// <summary>
            /// Same icon as PrelievoLinee.
            /// </summary>
            public const string Load = "SS_Power_NO";


            /// <summary>
            /// System bar icons. Each notification icon has a Notif variant for the state with
            /// pending items.
            /// </summary>
            public const string SystemBarHome = "SS_system bar_home";
            public const string SystemBarBack = "SS_home_back";
            public const string SystemBarMessage = "SS_system bar_notf_Passive";
            public const string SystemBarMessageNotif = "SS_system bar_notf_PassiveNotif";
            public const string SystemBarAlarm = "SS_system bar_Alarm_Passive";
            public const string SystemBarAlarmNotif = "SS_system bar_Alarm_PassiveNotif";
            public const string SystemBarSearch = "SS_system bar_cerca";
            /// <summary>
            /// Forward icon.
            /// </summary>
            public const string Forward = "SFE_Inoltra";

            /// <summary>
            /// Modify and minus icons.
            /// </summary>
            public const string Modify = "SFE_modifica";
            public const string Minus = "SFE_meno";

            /// <summary>
            /// Same icon as CreateMessagesSmsIcon.
            /// </summary>
            public const string Plus = "SS_mess_nuovo";

            //Clima
            public const string ClimaAllOn = "SFE_Cmd_tutto_on";
            /// <summary>
            /// Clima all-off icon, next to the all-on one.
            /// </summary>
            public const string ClimaAllOff = "SFE_Cmd_tutto_off";
            /// <summary>
            /// Clima control and KNX status icons.
            /// </summary>
            public const string ClimaControl = "SS_Clima_General_OutStatus_State";
            public const string ClimaKnx = "SS_Clima_General_OutStatus_State_Alternative";
            public const string ClimaTemperature = "SS_Sensor_Temperature_read";
            public const string ClimaInterfaceContact = "SS_Sensor_InterfaceContact_OUT";
            public const string ClimaHumidity = "SS_Sensor_Humidity_read";
            public const string ClimaWindSpeed = "SS_Sensor_WindSpeed_OUT";
            public const string ClimaRainAmount = "SS_Sensor_RainAmount_OUT";
            public const string ClimaPressure = "SS_Sensor_Pressure_OUT";
            public const string ClimaGroup = "SS_Clima_General_Cmd_aggrega";
            /// <summary>
            /// Same icons as Knx20107Cooling and Knx20107Heating.
            /// </summary>
            public const string ClimaSummerMode = "SFE_Cmd_ChangeCOOLING";
            public const string ClimaWinterMode = "SFE_Cmd_ChangeHEATING";
            public const string ClimaFanMode = "SFE_Cmd_FAN";
            /// <summary>
            /// Same icon as KnxAuto.
            /// </summary>
            public const string ClimaAutoMode = "SS_Clima_General_FanMode_State";
            public const string ClimaNeutralMode = "SFE_Cmd_ChangeDEADZONE";
            public const string ClimaCloneProgram = "SFE_Clima_replica";
            /// <summary>
            /// Same icon as RGBCromoterapia and FadingShow.
            /// </summary>
            public const string ClimaModifyProgram = "SS_Light_FadingShow_State";
            public const string ClimaModifyProgramDay = "SS_Clima_General_State_Day";
            public const string ClimaAutoTemperature = "SFE_Clima_Tauto";
            public const string ClimaOtherTemperatures = "SFE_Clima_Taltre";

            //Cmd HVAC
            public const string ClimaHVACCooling = "SFE_Cmd_HVACMstatusCOOLING";
            /// <summary>
            /// HVAC mode icons. ClimaHVACOff is the same as OnOff.
            /// </summary>
            public const string ClimaHVACHeating = "SFE_Cmd_HVACMstatusHEATING";
            public const string ClimaHVACReduction = "SFE_Cmd_HVACModeREDUCTION";
            public const string ClimaHVACOptions = "SFE_Cmd_HVACModeOPTIONS";
            public const string ClimaHVACOff = "SFE_Cmd_HVACModeOFF";
            public const string ClimaHVACAuto = "SFE_Cmd_HVACModeAUTO";
            public const string ClimaHVACManual = "SFE_Cmd_HVACModeMANUAL";
            public const string ClimaHVACAntifreeze = "SFE_Cmd_HVACModeANTIGELO";
            public const string ClimaHVACAbsence = "SFE_Cmd_HVACModeABSENCE";
            public const string ClimaAnnulla = "SS_Clima_General_Cmd_annulla";
            public const string ClimaEco = "SFE_Clima_eco";
            public const string ClimaGradient = "SFE_Clima_gradiente";
            public const string ClimaWorkingModeFix = "SFE_State_WorkingMode_fix";
            public const string ClimaWorkingModeMod = "SFE_State_WorkingMode_mod";
            public const string ClimaMitsubishiLGDaikin = "SS_Clima_Mitsu_OutStatus_State";
            public const string ClimaDaikinNoTemperature = "SS_Clima_Mitsu_OutStatus_State_Alternative";
            public const string ClimaMitsubishiSlatChange = "DP_SwingVer";
            /// <summary>
            /// Dry mode uses a humidity sensor icon.
            /// </summary>
            public const string ClimaDryModality = "SS_Sensor_Humidity_OUT";
            public const string ClimaSwingHorizontal = "DP_SwingHorizontal";
            public const string ClimaSwingVertical = "DP_SwingVer";
            public const string ClimaSwirlHorizontal = "DP_Vanes_Swirl_Horizontal";
            public const string ClimaSwirlVertical = "DP_Vanes_Swirl";

            /// <summary>
            /// Mid season icon, and a transparent variant of it.
            /// </summary>
            public const string ClimaMidSeason = "SFE_Clima_mezzastagione";
            public const string ClimaMidSeasonTransparent = "SFE_Clima_mezzastagione_trans";

            public const string AbilitazioniOptions = "SS_abilitazioni_bridge";

            //Filter Notification system
            public const string FilterSystemAutomation = "SS_notcat_auto";
            /// <summary>
            /// Filter icons for system notifications.
            /// </summary>
            public const string FilterSystemAlarm = "SS_notcat_SELDATIX";
            public const string FilterSystemVideo = "SS_notcat_video";
            public const string FilterSystemInfo = "SS_notsys_info";
            public const string FilterSystemFault = "SS_notsys_anom";
            public const string FilterSystemUpgrade = "SS_notsys_upgr";
            public const string FilterSystemMaintenance = "SS_notsys_manut";

            //Filter Notification Alarm
            public const string FilterAlarmAll = "SS_notal_all";
            /// <summary>
            /// Same icon as FilterUnknown and OnDemandConnectionError.
            /// </summary>
            public const string FilterAlarmFault = "SS_notal_anom";
            public const string FilterAlarmOperation = "SS_notal_opera";
            public const string FilterAlarmMaintenance = "SS_notal_manut";
            public const string FilterAlarmTamper = "SS_notal_tamper";
            /// <summary>
            /// Same icon as FilterSystemUpgrade.
            /// </summary>
            public const string FilterAlarmUpgrade = "SS_notsys_upgr";
            public const string FilterUnknown = "SS_notal_anom";

            public const string Add = "SS_add";

            /// <summary>
            /// RGB icons; the first is the same as FadingShow.
            /// </summary>
            public const string RGBCromoterapia = "SS_Light_FadingShow_State";
            public const string RGBAvanzate = "SS_Energy_Load_Energy_Reorder";

            /// <summary>
            /// Radio navigation and scan icons.
            /// </summary>
            public const string AudioNext = "SS_Audio_RadioFM_FMFrequency_Cmd_NEXT";
            /// <summary>
            /// Lower-case name, same icon as ClimaPressure.
            /// </summary>
            public const string sensorPressure = "SS_Sensor_Pressure_OUT";
            public const string AudioScanNext = "SS_Audio_RadioFM_FMFrequency_Cmd_SCAN_NEXT";
            public const string AudioPrev = "SS_Audio_RadioFM_FMFrequency_Cmd_PREV";
            public const string AudioScanPrev = "SS_Audio_RadioFM_FMFrequency_Cmd_SCAN_PREV";
            /// <summary>
            /// Same icons as Play, Pause and Stop.
            /// </summary>
            public const string AudioPlay = "SS_Audio_Play_Cmd_PLAY";
            public const string AudioPause = "SS_Audio_Pause_Cmd_PAUSE";
            public const string AudioStop = "SS_Audio_Stop_Cmd_STOP";
            public const string AudioCasual = "SS_Audio_Shuffle";
            public const string AudioRepeat = "SS_Audio_Repeat";
            public const string AudioChoose = "SS_Audio_Navigate";

            /// <summary>
            /// Buzzer list icon.
            /// </summary>
            public const string AlarmBuzzer = "SS_list_suono";

            /// <summary>
            /// Edit icons. EditImage is the same as EditAmbientView.
            /// </summary>
            public const string EditName = "SS_nome_Edit";
            public const string EditImage = "SS_vistamb_Edit";
            public const string EditPosition = "SS_posizione_Edit";
            /// <summary>
            /// Same icon as ImageFromCamera.
            /// </summary>
            public const string CaptureImage = "SS_videocitofonia_Cmd_cattura";
            public const string NoImage = "SS_videocitofonia_nopict";

            /// <summary>
            /// Access icons for door, interface, and gate closed and open.
            /// </summary>
            public const string AccessDoor = "SFE_Ingresso_closed";
            public const string AccessInterface = "SFE_Ingresso_open";
            public const string AccessGateClosed = "SFE_Cancello_State_OFF";
            public const string AccessGateOpen = "SFE_Cancello_State_ON";

            /// <summary>
            /// AccessPresence and AccessRadarPerson share one icon.
            /// </summary>
            public const string AccessPresence = "436_presenza";
            public const string AccessRadarPerson = "436_presenza";
            public const string AccessRadarPeople = "596_presenza_AFF";

            /// <summary>
            /// Automation control and logic program icons.
            /// </summary>
            public const string AutomationControl = "SC_Dimmer";
            public const string AstroLogicalProgram = "SS_programmastro";
            public const string LogicalProgram = "SC_Programmi";
            public const string LogicalProgramCyclical = "SS_programmi_ciclico";
            public const string LogicalProgramPeriodic = "SS_programmi_periodico";
            public const string LogicalProgramWeek = "SS_programmi_settimanale";
            /// <summary>
            /// Start-all and stop-all icons of logic programs.
            /// </summary>
            public const string LogicalProgramStartAll = "SFE_progr_avvia";
            public const string LogicalProgramStopAll = "SS_programma_OFF";

            //Fdroid/Ota
            public const string FdroidUpdateApp = "SS_list_scarica";
            public const string FdroidUpdatingApp = "SS_list_raggiungi";

            //Allarmi
            public const string ByAlarmZona_A_E_A = "SELDATIX_Zona_A_E_A";
            /// <summary>
            /// Eight coded zone combinations, followed by alarm, tamper and mask icons with memory
            /// variants. The Tech set below follows the same pattern.
            /// </summary>
            public const string ByAlarmZona_A_E = "SELDATIX_Zona_A_E";
            public const string ByAlarmZona_A_NE_A = "SELDATIX_Zona_A_NE_A";
            public const string ByAlarmZona_A_NE = "SELDATIX_Zona_A_NE";
            public const string ByAlarmZona_NA_E_A = "SELDATIX_Zona_NA_E_A";
            public const string ByAlarmZona_NA_E = "SELDATIX_Zona_NA_E";
            public const string ByAlarmZona_NA_NE_A = "SELDATIX_Zona_NA_NE_A";
            public const string ByAlarmZona_NA_NE = "SELDATIX_Zona_NA_NE";
            /// <summary>
            /// Zone alarm, mask and tamper icons.
            /// </summary>
            public const string ByAlarmZona_InAlarm = "SELDATIX_Zona_Allarme";
            public const string ByAlarmZona_InAlarm_Mask = "SELDATIX_Zona_Offuscamento";
            public const string ByAlarmZona_InAlarm_Tamper = "SELDATIX_Zona_Manomesso";
            public const string ByAlarmZona_Memory = "SELDATIX_Zona_Allarme_memoria";
            public const string ByAlarmZona_Memory_Tamper = "SELDATIX_Zona_Manomesso_memoria";
            public const string ByAlarmZona_Memory_Mask = "SELDATIX_Zona_Offuscamento_memoria";

            /// <summary>
            /// Technical zone icons in the same pattern as the zone set above.
            /// </summary>
            public const string ByAlarmZonaTech_A_E_A = "SELDATIX_Tech_A_E_A";
            public const string ByAlarmZonaTech_A_E = "SELDATIX_Tech_A_E";
            public const string ByAlarmZonaTech_A_NE_A = "SELDATIX_Tech_A_NE_A";
            public const string ByAlarmZonaTech_A_NE = "SELDATIX_Tech_A_NE";
            public const string ByAlarmZonaTech_NA_E_A = "SELDATIX_Tech_NA_E_A";
            public const string ByAlarmZonaTech_NA_E = "SELDATIX_Tech_NA_E";
            public const string ByAlarmZonaTech_NA_NE_A = "SELDATIX_Tech_NA_NE_A";
            public const string ByAlarmZonaTech_NA_NE = "SELDATIX_Tech_NA_NE";
            public const string ByAlarmZonaTech_InAlarm = "SELDATIX_Tech_Allarme";
            public const string ByAlarmZonaTech_InAlarm_Mask = "SELDATIX_Tech_Offuscamento";
            public const string ByAlarmZonaTech_InAlarm_Tamper = "SELDATIX_Tech_Allarme_Manomesso";
            public const string ByAlarmZonaTech_Memory = "SELDATIX_Tech_NA_NE_A";
            public const string ByAlarmZonaTech_Memory_Tamper = "SELDATIX_Tech_Allarme_Manomesso_memoria";
            public const string ByAlarmZonaTech_Memory_Mask = "SELDATIX_Tech_Offuscamento_memoria";

            /// <summary>
            /// SFE_ zone icons for open, active, excluded and memory states.
            /// </summary>
            public const string ByAlarmOpenActiveZone = "SFE_Zona_AA";
            public const string ByAlarmNotOpenNotActiveZone = "SFE_zona";
            public const string ByAlarmOpenNotActiveZone = "SFE_Zona_AD";
            public const string ByAlarmNotOpenActiveZone = "SFE_Zona_CA";
            public const string ByAlarmOpenExcludedZone = "SFE_Zona_Esclusa_A";
            public const string ByAlarmNotOpenExcludedZone = "SFE_zona_esclusa";
            public const string ByAlarmOpenInMemoryZone = "SFE_Zona_memoria_A";
            public const string ByAlarmNotOpenInMemoryZone = "SFE_Zona_memoria_NA";
            public const string ByAlarmOpenInMemoryExcludedZone = "SFE_Zona_A_E_A";

            //Audio

            public const string AudioStation1 = "SS_Audio_RadioFM_Button_1";
            /// <summary>
            /// Eight station buttons, numbered one to eight in their text.
            /// </summary>
            public const string AudioStation2 = "SS_Audio_RadioFM_Button_2";
            public const string AudioStation3 = "SS_Audio_RadioFM_Button_3";
            public const string AudioStation4 = "SS_Audio_RadioFM_Button_4";
            public const string AudioStation5 = "SS_Audio_RadioFM_Button_5";
            public const string AudioStation6 = "SS_Audio_RadioFM_Button_6";
            public const string AudioStation7 = "SS_Audio_RadioFM_Button_7";
            public const string AudioStation8 = "SS_Audio_RadioFM_Button_8";
            /// <summary>
            /// RDS icon of the FM radio.
            /// </summary>
            public const string AudioRDS = "SS_Audio_RadioFM_RDS";

            //Irrigation
            public const string Irrigation = "SC_irriga";
            /// <summary>
            /// Irrigation icons.
            /// </summary>
            public const string IrrigationOff = "SS_irriga_OFF";
            public const string IrrigationFirst = "SS_irrigazione_primo";
            public const string IrrigationSecond = "SS_irrigazione_doppio";

            //Portineria

            public const string Portineria = "SFE_portineria";

            //Ambient
            public const string AmbientView = "SS_vistamb";

            //PHUE
            public const string PhilipsSwitchImage = "SS_PhLamp_OnOff";
            public const string PhilipsDimmerImage = "SS_PhLamp_OnOff";
            public const string PhilipsDynamicDimmerImage = "SS_PhLamp_Whi";
            public const string PhilipsDimmerRgbImage = "SS_PhLamp_RGB";
            public const string PhilipsDynamicDimmerRgbImage = "SS_PhLamp_RGBWhi";
            public const string PhilipsMoveToDynamicWhite = "SS_Light_dynwhite";

            /// <summary>
            /// Inbox icon for messages and calls.
            /// </summary>
            public const string MessagesCallsIcon = "Inbox_videocit";

            /// <summary>
            /// Apartment and mobile icons.
            /// </summary>
            public const string Apartment = "SFE_appartamento";
            public const string MobileSVG = "SFE_mobile";


            //Shutter
            public const string ShutterUp = "SS_Shutter_ShutterWithoutPosition_Cmd_UP";
            /// <summary>
            /// Shutter up, down, stop and middle position icons.
            /// </summary>
            public const string ShutterDown = "SS_Shutter_ShutterWithoutPosition_Cmd_DOWN";
            public const string ShutterStop = "SS_Shutter_ShutterWithoutPosition_Cmd_STOP";
            public const string ShutterMiddlePos = "SS_Shutter_Position_34_66";

            //Aggregatori di default
            public const string PowerConsumptions = "SFE_Cmd_impulsi_ConsumiElettrici";
            /// <summary>
            /// User icons for plain users, admins and installers, with a display icon between them.
            /// </summary>
            public const string Utente = "SF_utente";
            public const string Display = "SS_opzioni_display";
            public const string UtenteAmm = "SF_utente_amm";
            public const string UtenteIns = "SF_utente_ins";
            /// <summary>
            /// Web view icon and its side arrow.
            /// </summary>
            public const string WebView = "webview_generica";
            public const string SideIconArrow = "Bg_webview";
            /// <summary>
            /// Manage apps icon.
            /// </summary>
            public const string ManageApps = "SS_app";
            /// <summary>
            /// Same icon as RGBCromoterapia.
            /// </summary>
            public const string FadingShow = "SS_Light_FadingShow_State";
            //Aggregatori di default
            public const string ByAlarm = "SC_By-alarm";
            /// <summary>
            /// Default aggregator icons for shutter, access, sensor and energy.
            /// </summary>
            public const string Shutter = "SC_Serrande";
            public const string Access = "SC_Ingressi";
            public const string Sensor = "SC_Sensori";
            public const string Energy = "SC_Consumi";


            //Aggregatori di default
            public const string Programs = "SC_Programmi";

            /// <summary>
            /// Network options icon.
            /// </summary>
            public const string Network = "SS_opzioni_rete";

            /// <summary>
            /// Same icon as AmbientView. The edit one is the same as EditImage.
            /// </summary>
            public const string CreateAmbientView = "SS_vistamb";
            public const string DeleteAmbientView = "SS_vistamb_Delete";
            public const string EditAmbientView = "SS_vistamb_Edit";

            //Grafici
            public const string VistaGraf0 = "Alcon_vista_graf_0";
            /// <summary>
            /// Two graph view icons.
            /// </summary>
            public const string VistaGraf1 = "Alcon_vista_graf_1";

            //EventlogWebView
            public const string NotificationOption = "SS_notifi";
            /// <summary>
            /// Same icon as FilterAlarmFault.
            /// </summary>
            public const string OnDemandConnectionError = "SS_notal_anom";

            //Immagini generiche
            public const string ImageFromGallery = "SS_list_immagine";
            /// <summary>
            /// Same icon as CaptureImage.
            /// </summary>
            public const string ImageFromCamera = "SS_videocitofonia_Cmd_cattura";

            /// <summary>
            /// Close and accept call icons. AcceptCall is the same as Call.
            /// </summary>
            public const string CloseCall = "SFE_chiamataOFF";
            public const string AcceptCall = "SFE_chiamata";


            //Meteo
            public const string Sun = "home_KNX_giorno_no";
            /// <summary>
            /// Weather icons for day and night, each with and without rain.
            /// </summary>
            public const string Rain = "home_KNX_giorno_pi";
            public const string Cloud = "home_KNX_notte_pi";
            public const string Night = "home_KNX_notte_no";
            public const string MelvetoVocalAssistant = "SFE_AVdevice";

            //Iot
            public const string VocalAssistantRelayOnOff = "SFE_onoff";
            /// <summary>
            /// Relay on-off and timed-on icons.
            /// </summary>
            public const string VocalAssistantRelayTimedOn = "SFE_Temporizzato";

            /// <summary>
            /// Pending, unreachable cloud and maintenance icons.
            /// </summary>
            public const string Pending = "SS_pending";
            public const string UnreacheableCloud = "SS_cloud_no";
            public const string Maintenance = "Manutenzione";

            //Telemetria Termostato
            public const string ThermostatDeviceParams = "SFE_AVinfo";
            /// <summary>
            /// Device info, delete, and three thermostat option icons.
            /// </summary>
            public const string DeviceInfo = "SS_opzioni_info";
            public const string DeleteThermostat = "SS_header_elimina";
            public const string AnimationsEnable = "495_animazioni";
            public const string AuxInput = "495_ingresso";
            public const string AuxOutput = "495_uscita";

            //Seldatix
            public const string SeldatixAnomalies = "SFE_SELDATIX";
            /// <summary>
            /// Alarm anomaly icons. Each has a _memoria variant right after it.
            /// </summary>
            public const string SeldatixSirena = "SELDATIX_Sirena";
            public const string SeldatixTamper = "SELDATIX_manomissione";
            public const string SeldatixTamperMemory = "SELDATIX_manomissione_memoria";
            public const string SeldatixBattery = "SELDATIX_batteria";
            public const string SeldatixBatteryMemory = "SELDATIX_batteria_memoria";
            public const string SeldatixAC = "SELDATIX_alimentazione";
            public const string SeldatixACMemory = "SELDATIX_alimentazione_memoria";
            public const string SeldatixNetwork = "SELDATIX_rete";
            public const string SeldatixNetworkMemory = "SELDATIX_rete_memoria";
            public const string SeldatixComm = "SELDATIX_comunicazione";
            public const string SeldatixCommMemory = "SELDATIX_comunicazione_memoria";

            //Knx Signal
            public const string Knx1001B0 = "KNX_1001B_0";
            /// <summary>
            /// KNX icons with A or B and 0 or 1 suffixes. TypeToCmdIcons gives the 0 icon to a
            /// type's first command and the 1 icon to its second; types 1002, 1003 and 1006 all use
            /// the 1003A pair.
            /// </summary>
            public const string Knx1001B1 = "KNX_1001B_1";
            public const string Knx1003A0 = "KNX_1003A_0";
            public const string Knx1003A1 = "KNX_1003A_1";
            public const string Knx1004A0 = "KNX_1004A_0";
            public const string Knx1004A1 = "KNX_1004A_1";
            public const string Knx1005A0 = "KNX_1005A_0";
            public const string Knx1005A1 = "KNX_1005A_1";
            /// <summary>
            /// An A pair for type 1007. TypeToCmdIcons uses the B pair for that type.
            /// </summary>
            public const string Knx1007A0 = "KNX_1007A_0";
            public const string Knx1007A1 = "KNX_1007A_1";
            public const string Knx1007B0 = "KNX_1007B_0";
            public const string Knx1007B1 = "KNX_1007B_1";
            public const string Knx1008A0 = "KNX_1008A_0";
            public const string Knx1008A1 = "KNX_1008A_1";
            public const string Knx1009A0 = "KNX_1009A_0";
            public const string Knx1009A1 = "KNX_1009A_1";
            public const string Knx1010A0 = "KNX_1010A_0";
            public const string Knx1010A1 = "KNX_1010A_1";
            public const string Knx1012A0 = "KNX_1012A_0";
            public const string Knx1012A1 = "KNX_1012A_1";
            public const string Knx1013A0 = "KNX_1013A_0";
            public const string Knx1013A1 = "KNX_1013A_1";
            public const string Knx1014A0 = "KNX_1014A_0";
            public const string Knx1014A1 = "KNX_1014A_1";
            public const string Knx1015 = "KNX_1015";

            /// <summary>
            /// These signals reuse the general increase and decrease icons and not KNX ones.
            /// </summary>
            public const string Knx3007A0 = "SS_value_more";
            public const string Knx3007A1 = "SS_value_less";
            public const string Knx3008A0 = "SS_value_more";
            public const string Knx3008A1 = "SS_value_less";
            /// <summary>
            /// Icons named after KNX types. Some of them reuse sensor or clima icons instead of KNX
            /// ones.
            /// </summary>
            public const string Knx5001 = "KNX_5001";
            public const string Knx5010 = "KNX_5010";
            public const string Knx9001 = "KNX_9001";
            public const string Knx9004 = "KNX_9004";
            public const string Knx9005 = "KNX_9005";
            public const string Knx9006 = "KNX_9006";
            public const string Knx9007 = "SFE_Clima_sensU";
            public const string Knx9008 = "SS_Sensor_AirQuality_OUT";
            public const string Knx9010 = "KNX_9010";
            public const string Knx9020 = "KNX_9020";
            public const string Knx9025 = "SS_Sensor_VolumeFlow_OUT";
            /// <summary>
            /// Type 18001 uses the scenario icon.
            /// </summary>
            public const string Knx18001 = "SS_scenario";
            /// <summary>
            /// Protection, comfort and standby icons of type 20102.
            /// </summary>
            public const string Knx20102Protection = "SFE_Clima_protezione";
            public const string Knx20102Comfort = "SFE_Clima_comfort";
            public const string Knx20102Standby = "KNX_20102";
            /// <summary>
            /// Same icons as ClimaWinterMode and ClimaSummerMode. Type 1100 in TypeToCmdIcons lists
            /// heating first, and type 20107 lists cooling first.
            /// </summary>
            public const string Knx20107Heating = "SFE_Cmd_ChangeHEATING";
            public const string Knx20107Cooling = "SFE_Cmd_ChangeCOOLING";
            /// <summary>
            /// Same icon as ClimaAutoMode.
            /// </summary>
            public const string KnxAuto = "SS_Clima_General_FanMode_State";
            /// <summary>
            /// Negative and positive KNX icons.
            /// </summary>
            public const string KnxNegativo = "KNX_negativo";
            public const string KnxPositivo = "KNX_positivo";
        }
        public struct InputConfigCommand
        {
            /// <summary>
            /// Input configuration commands: enable, config, set and reset times, and two alarm
            /// strings.
            /// </summary>
            public const string Cmd_Enable = "SFE_Cmd_Enable";
            public const string Cmd_InputConfig = "SFE_Cmd_InputConfig";
            public const string Cmd_InputSetTime = "SFE_Cmd_InputSetTime";
            public const string Cmd_InputResetTime = "SFE_Cmd_InputResetTime";
            public const string Cmd_AlarmOnString = "SFE_Cmd_AlarmOnString";
            public const string Cmd_AlarmOffString = "SFE_Cmd_AlarmOffString";
        }
        public struct InputConfigRealizations
        {
            /// <summary>
            /// Input alarm configuration subtype.
            /// </summary>
            public const string Relay_Config = "SS_InputAlarm_Config";
        }
        /// <summary>
        /// State keys matching the input commands.
        /// </summary>
        public struct InputConfigState
        {
            public const string State_Enable = "SFE_State_Enable";
            public const string State_InputConfig = "SFE_State_InputConfig";
            public const string State_InputSetTime = "SFE_State_InputSetTime";
            public const string State_InputResetTime = "SFE_State_InputResetTime";
            public const string State_AlarmOnString = "SFE_State_AlarmOnString";
            public const string State_AlarmOffString = "SFE_State_AlarmOffString";
            /// <summary>
            /// Has no command counterpart in InputConfigCommand.
            /// </summary>
            public const string State_InputID = "SFE_State_InputID";
        }
        public struct InputConfigValue
        {
            public struct EnableStatusString
            {
                /// <summary>
                /// Two fixed status texts in Italian.
                /// </summary>
                public const string Enabled = "Allame attivo";
                public const string Disabled = "Allarme non attivo";
            }
            public struct OutputConfig
            {
                /// <summary>
                /// Same texts as OutputRelayConfigValue.OutputConfig.
                /// </summary>
                public const string NO = "NO";
                public const string NC = "NC";
            }
            public struct SfeEnable
            {
                /// <summary>
                /// Enable and Disable, the same texts as in the other config value structs.
                /// </summary>
                public const string Enable = "Enable";
                public const string Disable = "Disable";
            }
        }
        public struct IrrigationCommands
        {
            /// <summary>
            /// Irrigation commands: immediate start-stop, skip zone and program settings.
            /// </summary>
            public const string Cmd_ImmediateStartStop = "SFE_Cmd_ImmediateStartStop";
            public const string Cmd_SkipZone = "SFE_Cmd_SkipZone";
            public const string Cmd_ProgramSettings = "SFE_Cmd_ProgramSettings";
        }
        public struct IrrigationLogicProgramCommands
        {
            /// <summary>
            /// Same text as LogicProgramCommand.Cmd_Program.
            /// </summary>
            public const string Cmd_Program = "SFE_Cmd_Program";
        }
        public struct IrrigationLogicProgramRealization
        {
            /// <summary>
            /// Main program subtype of irrigation logic.
            /// </summary>
            public const string MainProgram = "SS_IrrigationLogicProgram_MainProgram";
        }
        public struct IrrigationLogicProgramState
        {
            /// <summary>
            /// Same texts as the program keys in LogicProgramState and IrrigationState.
            /// </summary>
            public const string State_Program = "SFE_State_Program";
            public const string ProgramId = "SFE_State_ProgramId";
        }
        public struct IrrigationRealization
        {
            /// <summary>
            /// Multi-zone irrigation subtype.
            /// </summary>
            public const string IrrigationMultiZones = "SS_Irrigation_MultiZones";
        }
        public struct IrrigationState
        {
            public const string State_ProgramSettings = "SFE_State_ProgramSettings";
            public const string ProgramId = "SFE_State_ProgramId";
            /// <summary>
            /// Active zone state, next to the program settings and id.
            /// </summary>
            public const string State_ActiveZone = "SFE_State_ActiveZone";
        }
        /// <summary>
        /// Category of each menu item or page; the enum has no set numbers, so adding a member in
        /// the middle shifts the value of every member after it.
        /// </summary>
        /// <summary>Root menu entries by the category of their aggregator.</summary>
        public enum RootItemsId
        {
            /// <summary>
            /// Takes its number from ItemsCategory, so Notifications and
            /// ItemsCategory.SystemNotification both convert to 118.
            /// </summary>
            Notifications = ItemsCategory.SystemNotification,
        }

        public enum ItemsCategory
        {
            /// <summary>
            /// SceneryOptions is 0, and each member after it is one more; for example, Home is 16
            /// and Gestisci 17.
            /// </summary>
            SceneryOptions,
            NetOptions,
            ChangeDefaultLauncher,
            ConfigurationsSystem,
            /// <summary>
            /// Five shutter and five slat position bands, from Shutter_Position_0 at 4 to
            /// Slat_Position_100 at 13.
            /// </summary>
            Shutter_Position_0,
            Shutter_Position_1_33,
            Shutter_Position_34_66,
            Shutter_Position_67_99,
            Shutter_Position_100,
            Slat_Position_0,
            Slat_Position_1_33,
            Slat_Position_34_66,
            Slat_Position_67_99,
            Slat_Position_100,
            Light_DimmerRGB_State,
            HomeLogin,
            Home,
            /// <summary>
            /// Gestisci, Esplora and Personalizza are the three sections that Colors.GetMainColor
            /// checks.
            /// </summary>
            Gestisci,
            Esplora,
            Personalizza,
            Ambiente,
            Programma,
            Luci,
            Clima,
            Multimedia,
            Scenario,
            LuciRGB,
            Tapparelle,
            AggregatoreLuci,
            AggregatoreTapparelle,
            AggregatoreClima,
            AggregatoriMultimedia,
            AggregatoriAccess,
            AggregatoreAutomation,
            AggregatoreProgrammiLogici,
            Gateway,
            ConfigurazioneSistema,
            GestioneUtentiEPermessi,
            Comando,
            ComandoBlocca,
            Add,
            RedDelete,
            Setting,
            GeneralOptions,
            InfoDevice,
            ApplicationRef,
            User,
            LocalSettings,
            /// <summary>
            /// Category.Cmdzb takes this member's number, 48, and OpenAllShutters and
            /// CloseAllShutters give Comu481 and Comuttcbtn 50 and 49.
            /// </summary>
            LightsAllOff,
            CloseAllShutters,
            OpenAllShutters,
            AggregatoreAllarme,
            CloseCall,
            AcceptCall,
            DoorOpener,
            Area,
            Register,
            Call,
            ForwardCall,
            AlarmOptions,
            AllAreas,
            AggregatorVideoEntryphone,
            AggregatorActuatorsVarious,
            ActuatorsVG2F,
            CallParams,
            KeyActuator,
            AggregatorActuators,
            Actuators,
            VideoentryphoneIntercom,
            Watch,
            CloseMic,
            Plate,
            CamerasAggregator,
            Camera,
            /// <summary>
            /// Number 74, the value of Category.Cmdoperatortvcc.
            /// </summary>
            Sequence,
            Fit,
            Setup,
            PrelievoLinee,
            CameraOptions,
            AggregatoreEnergia,
            AggregatoreElettricità,
            AggregatoreAcqua,
            AggregatoreGas,
            EnergyOptions,
            VideoentryphoneOptions,
            Load,
            /// <summary>
            /// From here, 86 to 89 are the values of Category.Cmdinst, Cmdist, Cmdone and Cmdtwo.
            /// </summary>
            MessagesAndMissedCalls,
            SilentModeCategory,
            AbsentModeCategory,
            EnableGreetingsMessageCategory,
            /// <summary>
            /// ClimaAllOn is 90 and ClimaAllOff 91, the values of Category.Cmdctr and Cmdctrh.
            /// </summary>
            ClimaAllOn,
            ClimaAllOff,
            ClimaOptions,
            ClimaControl,
            ClimaTemperature,
            ClimaHumidity,
            ClimaSummerMode,
            ClimaWinterMode,
            ClimaNeutralMode,
            ClimaCloneProgram,
            ClimaModifyProgram,
            ClimaAutoTemperature,
            ClimaOtherTemperatures,
            ClimaGroup,
            ClimaHVACCooling,
            ClimaHVACHeating,
            ClimaHVACReduction,
            ClimaHVACOptions,
            ClimaHVACOff,
            ClimaHVACAuto,
            ClimaHVACManual,
            ClimaHVACAntifreeze,
            ClimaHVACAbsence,
            ClimaModifyProgramDay,
            ClimaAnnulla,
            Abilitazioni,
            ClimaReplicateProgramming,
            AlarmNotification,
            /// <summary>
            /// Number 118, the value RootItemsId.Notifications takes.
            /// </summary>
            SystemNotification,
            Breadcrumb,
            AggregatoreSensori,
            SensoriOptions,
            SettingsProgrammiLogici,
            LogicProgram,
            /// <summary>
            /// StartAll is 124 and StopAll 125, the values of Category.CmdlogInt and CmdlogRef.
            /// </summary>
            StartAll,
            StopAll,
            AccessDoor,
            AccessInterfaceContact,
            AccessGate,
            Porter,
            OutputControl,
            AggregatoreIrrigazione,
            Irrigator,
            IrrigationOptions,
            IrrigationLogicPrograms,
            ThirdPartyIntegration,
            PhilipsHue,
            BridgeHue,
            LampadeHue,
            ActuatorLight,
            ActuatorAccess,
            PhilipsSwitch,
            PhilipsDimmer,
            PhilipsDynamicDimmer,
            PhilipsDimmerRGB,
            PhilipsDynamicDimmerRGB,
            ActuatorOnOff,
            ActuatorProportional,
            Automation,
            NotImplemented,
            AstroTimerLogicProgram,
            AggregatoreCondominio,
            ClimaMitsubishi,
            KnxDevice,
            ManageWebView,
            WebViewIcon,
            WebViewInternet,
            WebViewVideoentryPhone,
            WebViewCamera,
            WebViewByAlarm,
            WebViewShutter,
            WebViewAccess,
            WebViewLight,
            WebViewMultimedia,
            WebViewClima,
            WebViewSensor,
            WebViewEnergy,
            WebViewIrrigation,
            WebViewProgram,
            WebViewActuator,
            AmbientPermission,
            /// <summary>
            /// Undefined is 171, not 0, so a default ItemsCategory value is SceneryOptions, not
            /// Undefined.
            /// </summary>
            Undefined,
            ManageApps,
            ClimaLG,
            ClimaDaikin,
            AmbientOptions,
            ClimaDaikinNoTemperature,
            NotificationOptions,
            ClimaMidSeason,
            AccessBadgeReader,
            AccessPresenceDetector,
            HomeKit,
            ClimaRainAmount,
            ClimaWindSpeed,
            ClimaPressure,
            AddThirdPartyIntegration,
            MelvetoVocalAssistant,
            ClimaInterfaceContact,
            Display,
            AnomaliesAlarm,
            MelvetoSmartThermostat,
            TelemetriaTermostato,
            AccessRadarDetector,
            OptionSchedule,
            // Categories the widgets and pages name; added after the others so no value shifts.
            ALARM_ALL_AREA,
            ALARM_AREA,
            ANOMALIES,
            AccessRedirection,
            AddToGroup,
            AdvancedIrrigation,
            Alarm,
            AllLights,
            AmbientClimateAggregated,
            AmbientPowerMeter,
            AmbientTemperatureSensor,
            Anomalies,
            Aoip,
            AppInformation,
            Areas,
            AreeImageList,
            Astro,
            Audios,
            /// <summary>
            /// BY_ALARM and ByAlarm are different members with different numbers. Enum.Parse with
            /// ignoreCase set can return either one for the same text.
            /// </summary>
            BY_ALARM,
            ByAlarm,
            Calibration,
            CameraByAlarm,
            CameraReset,
            CimAlarm,
            CimAlarmOutput,
            CimAlarmPin,
            CimAlarmSounderStrobe,
            CimAllLightsOff,
            CimAux,
            CimCamera,
            CimCentralUnit,
            CimClimaMultiSplit,
            CimClimaMultiSplitMaster,
            CimClimaMultiSplitO,
            CimControlPanel,
            CimGeneral,
            CimHVAC,
            CimIntercoternetCamera,
            CimKNX,
            CimLight,
            CimPhilipsHue,
            CimProgram,
            CimProgrammingUnitStart,
            CimProgrammingUnitStop,
            CimSPlus,
            CimScenario,
            CimSettings,
            ClimaEmergency,
            ClimaGeneral,
            ClimaGeneralWithDayAlternative,
            ClimateModeSelector,
            ClimateReduction,
            ClimateRegister,
            ClimateReplica,
            ClimateSummerWinterSwitch,
            CommandAccessRedirection,
            CommandClimateAbsence,
            CommandClimateAntiFreeze,
            CommandClimateAuto,
            CommandClimateManual,
            CommandClimateMitsubishi,
            CommandClimateOff,
            CommandClimateOff2,
            CommandClimateOptions,
            CommandClimateReduction,
            CommandGlobalClimatization,
            CommandSempliceStatus,
            CommandaLogicalProgram,
            Cooling,
            CoolingAlternative,
            CostChart,
            CustomizeAmbients,
            CustomizeCategories,
            DCGasMeter,
            DCWaterMeter,
            DEVICES,
            DeleteEnergyConsumitionChart,
            DeleteEnergyProductionChart,
            DenyOpenDoor,
            DimmerBit,
            Door,
            DoorOn,
            Doors,
            ELEMENT_ALARM,
            EnergyRegister,
            EntranceClosed,
            EntranceOpen,
            Entrances,
            /// <summary>
            /// Explore is a separate member from Esplora.
            /// </summary>
            Explore,
            FavouritesMoveDown,
            FavouritesMoveUp,
            FavouritesRemove,
            FewHue,
            GatewayCommunicationRegister,
            Generic,
            GenericWebPage,
            Guarda,
            Heating,
            HeatingAlternative,
            HomePageLogin,
            IconLoading,
            InstallationsRegister,
            Irrigation,
            IrrigationMonitorSensor,
            IrrigationRegister,
            IrrigationSequence,
            IrrigationZone,
            IsSfAggregator,
            IsVideoEntryPhone,
            LastMinuteConsumption,
            Light,
            LightOn,
            LightsRGB,
            Lock,
            LogicalProgram,
            MainGridContainer,
            ManageImagesSavedRestored,
            MessageCenter,
            MicrophoneMute,
            MicrophoneOn,
            MultimediaRegister,
            NfcReader,
            OIGasMeter,
            OIWaterMeter,
            OpenDoor,
            Optionals,
            PickUpCall,
            PlantRegister,
            PowerNo,
            PowerOff,
            PresenceDetectorCrowding,
            PresenceDetectorStandard,
            RegisterLight,
            SFESAIGCentralUnit,
            SFESAIGTrigger,
            SFEVC_AVdevice,
            SFEVC_AbsenceProgram,
            SFEVC_Alarm,
            SFEVC_AllarmeMod,
            SFEVC_BuildingEntranceDevice,
            SFEVC_Cameras,
            SFEVC_Communication,
            SFEVC_VideoCall,
            SFEVC_WeatherStation,
            SFEVC_WeatherStation_OutStatus,
            SFEVC_videocenterSegreteria,
            Scale,
            ScenarioWithB,
            Scene,
            Scenery,
            SelectorTouchMenuClima,
            SensorRegister,
            SettingsBridgeEnabling,
            SettingsConnections,
            SettingsConnectionsPhilipsCategory,
            SettingsDisplay,
            SettingsInformation,
            SettingsLanguage,
            SettingsNotification,
            SettingsPhilipsBridge,
            SettingsVersion,
            Shutter,
            ShutterClosed,
            ShutterOpen,
            ShutterPosition,
            ShutterSlatUp,
            ShuttersRegister,
            SilentMode,
            SlatPos0,
            SlatPos1,
            SlatPos100,
            SlatPos2,
            SlatPos3,
            SmartAmbient,
            StandAloneIrrigation,
            Statistics,
            StatoSfBase,
            Switch,
            SwitchOn,
            Systems,
            Thermostat,
            TimerAdd,
            TimerRemove,
            TouchMenuClima,
            Troubleshooting,
            Users,
            VCAddonsCamera,
            Value,
            ValveRoll,
            VideoEntryphone,
            VideoOn,
            VideocallCallList,
            VideocallClima,
            VideocallMobile,
            VideoentryPhone,
            VideoentryPhoneGridSettings,
            VideoentryPhonePage,
            WeatherStationHumidity,
            WeatherStationPressure,
            WeatherStationRain,
            WeatherStationTemperature,
            WeatherStationWind,
            WindowClosed,
            addons,
            ambienti,
            irrigazione,
            telecamere,
            teleloop,
            vcAiria,
            videocitofonia,
            videocontrollo,
            /// <summary>
            /// The last member, at 405. Adding a new member after it shifts no existing value.
            /// </summary>
            ProductsConfiguration
        }
        /// <summary>
        /// Groups of home items (Main, Menas, Iothome, Iotsettings; numbered after the item
        /// categories) and the commands of each system function type, numbered as the
        /// ItemsCategory a CommandItemModel is stored with.
        /// </summary>
        public enum Category
        {
            /// <summary>
            /// Starts at 1000, above the largest ItemsCategory value of 405, so Main to Iotsettings
            /// never equal a category number.
            /// </summary>
            Main = 1000,
            /// <summary>
            /// Menas to Iotsettings follow Main, as 1001 to 1003.
            /// </summary>
            Menas,
            Iothome,
            Iotsettings,
            /// <summary>
            /// Takes 48 from ItemsCategory.LightsAllOff. A cast between the two enums keeps its
            /// meaning only while ItemsCategory keeps its order.
            /// </summary>
            Cmdzb = (int)ItemsCategory.LightsAllOff,
            Comu481 = (int)ItemsCategory.OpenAllShutters,
            Comuttcbtn = (int)ItemsCategory.CloseAllShutters,
            /// <summary>
            /// Takes 74 from ItemsCategory.Sequence.
            /// </summary>
            Cmdoperatortvcc = (int)ItemsCategory.Sequence,
            Cmdctr = (int)ItemsCategory.ClimaAllOn,
            Cmdctrh = (int)ItemsCategory.ClimaAllOff,
            Cmdinst = (int)ItemsCategory.MessagesAndMissedCalls,
            Cmdist = (int)ItemsCategory.SilentModeCategory,
            Cmdone = (int)ItemsCategory.AbsentModeCategory,
            Cmdtwo = (int)ItemsCategory.EnableGreetingsMessageCategory,
            /// <summary>
            /// The command category entries end here, at 124 and 125.
            /// </summary>
            CmdlogInt = (int)ItemsCategory.StartAll,
            CmdlogRef = (int)ItemsCategory.StopAll,
        }


        /// <summary>
        /// Sftype values of video entry phone functions.
        /// </summary>
        public static class VideoEntryphoneType
        {
            /// <summary>
            /// Same texts as the VG2FHelper constants PlateSF, DigitalCamera, CameraTvccSF and
            /// PorterSF.
            /// </summary>
            public const string SF_Plate = "SF_Plate";
            public const string SF_Digital_Camera = "SF_Digital_Camera";
            public const string SF_Tvcc = "SF_Tvcc";
            public const string SF_Porter = "SF_Porter";
        }

        /// <summary>
        /// NotActive is 0; AlarmMemoryNotActive, the last member, is 6.
        /// </summary>
        public enum ItemsState
        {
            NotActive,
            Active,
            AlarmMemory,
            Alarm,
            NotAvailable,
            ActiveMemory,
            AlarmMemoryNotActive
        }
        public struct LightCommands
        {
            /// <summary>
            /// Light command keys. Cmd_Brightness has the same text as
            /// VG2FHelper.BrightnessCommandSFE, so the key alone does not tell a light from a video
            /// device setting.
            /// </summary>
            public const string Cmd_OnOff = "SFE_Cmd_OnOff";
            public const string Cmd_Brightness = "SFE_Cmd_Brightness";
            public const string Cmd_EnvBrightness = "SFE_Cmd_EnvBrightness";
            public const string Cmd_RGB = "SFE_Cmd_RGB";
            public const string Cmd_HSV = "SFE_Cmd_HSV";
            public const string Cmd_FadingShow = "SFE_Cmd_FadingShow";
            /// <summary>
            /// The command text has an On before PersistanceTime that the matching state key lacks.
            /// </summary>
            public const string Cmd_PersistanceTime = "SFE_Cmd_OnPersistanceTime";
            public const string Cmd_TransitionTime = "SFE_Cmd_TransitionTime";
            public const string Cmd_RGBColorValues = "SFE_Cmd_RGBColorValues";
            public const string Cmd_HSVColorValues = "SFE_Cmd_HSVColorValues";
            public const string Cmd_ConstantLightControl = "SFE_Cmd_ConstantLightControl";
            public const string Cmd_ResetDispersionAlarm = "SFE_Cmd_ResetDispersionAlarm";
            /// <summary>
            /// Bridge refresh, associate, refresh and completion commands.
            /// </summary>
            public const string Cmd_RefreshBridges = "SFE_Cmd_RefreshBridges";
            public const string Cmd_Associate = "SFE_Cmd_Associate";
            public const string Cmd_Refresh = "SFE_Cmd_Refresh";
            public const string Cmd_ConfigCompleted = "SFE_Cmd_ConfigCompleted";
            /// <summary>
            /// Blink and white mixing commands.
            /// </summary>
            public const string Cmd_Blink = "SFE_Cmd_Blink";
            public const string Cmd_MixingWhiteValue = "SFE_Cmd_MixingWhiteValue";
        }
        public struct LightRealization
        {
            /// <summary>
            /// Light subtypes: switch, dimmers and constant control, followed by five bridge light
            /// subtypes.
            /// </summary>
            public const string Switch = "SS_Light_Switch";
            public const string Dimmer = "SS_Light_Dimmer";
            public const string DimmerRGB = "SS_Light_DimmerRGB";
            public const string DynamicDimmer = "SS_Light_DynamicDimmer";
            public const string ConstantControl = "SS_Light_ConstantControl";
            public const string PhilipsSwitch = "SS_Light_PhilipsSwitch";
            public const string PhilipsDimmer = "SS_Light_PhilipsDimmer";
            public const string PhilipsDynamicDimmer = "SS_Light_PhilipsDynamicDimmer";
            public const string PhilipsDimmerRGB = "SS_Light_PhilipsDimmerRGB";
            public const string PhilipsDynamicDimmerRGB = "SS_Light_PhilipsDynamicDimmerRGB";
        }
        public struct LightState
        {
            public const string State_OnOff = "SFE_State_OnOff";
            /// <summary>
            /// Same text as VG2FHelper.BrightnessStateSFE.
            /// </summary>
            public const string State_Brightness = "SFE_State_Brightness";
            public const string State_RGB = "SFE_State_RGB";
            public const string State_HSV = "SFE_State_HSV";
            public const string State_FadingShow = "SFE_State_FadingShow";
            public const string State_PersistanceTime = "SFE_State_PersistanceTime";
            public const string State_TransitionTime = "SFE_State_TransitionTime";
            public const string State_RGBColorValues = "SFE_State_RGBColorValues";
            public const string State_HSVColorValues = "SFE_State_HSVColorValues";
            public const string State_ConstantLightControl = "SFE_State_ConstantLightControl";
            public const string State_DispersionAlarm = "SFE_State_DispersionAlarm";
            public const string State_FailureAlarm = "SFE_State_FailureAlarm";
            /// <summary>
            /// Current bridges and lights, and the bridge application state.
            /// </summary>
            public const string State_CurrentBridges = "SFE_State_CurrentBridges";
            public const string State_CurrentLights = "SFE_State_CurrentLights";
            public const string State_PhilipsHueApplication = "SFE_State_PhilipsHueApplication";
            public const string State_MixingWhiteValue = "SFE_State_MixingWhiteValue";
        }
        /// <summary>
        /// Lower-case category texts. ByAlarm_All is just "all", the same text as LogLevels.All.
        /// </summary>
        public struct LogCategories
        {
            public const string Info = "info";
            public const string Maintenance = "maintenance";
            public const string Upgrade = "upgrade";
            public const string Fault = "fault";
            public const string ByAlarm_Alarm = "byalarm_alarm";
            public const string ByAlarm_Tamper = "byalarm_tamper";
            public const string ByAlarm_Fault = "byalarm_fault";
            public const string ByAlarm_Maintenance = "byalarm_maintenance";
            public const string ByAlarm_Operation = "byalarm_operation";
            public const string ByAlarm_All = "all";
        }
        /// <summary>
        /// Log level texts. Info is the same as LogCategories.Info.
        /// </summary>
        public struct LogLevels
        {
            public const string All = "all";
            public const string Alarm = "alarm";
            public const string Error = "error";
            public const string Warning = "warning";
            public const string Info = "info";
            public const string Debug = "debug";
        }
        public struct LogicProgramCommand
        {
            /// <summary>
            /// Logic program commands: program, id, and three program kinds.
            /// </summary>
            public const string Cmd_Program = "SFE_Cmd_Program";
            public const string Cmd_ProgramId = "SFE_Cmd_ProgramId";
            public const string Cmd_WeekProgram = "SFE_Cmd_WeekProgram";
            public const string Cmd_PeriodicProgram = "SFE_Cmd_PeriodicProgram";
            public const string Cmd_CyclicalProgram = "SFE_Cmd_CyclicalProgram";
            /// <summary>
            /// Same texts as the Program keys of the weekly and periodic timers in AutomationsCmd.
            /// </summary>
            public const string Cmd_WeeklyTimerProgram = "SFE_Cmd_TimerWeeklyProgram";
            public const string Cmd_PeriodicTimerProgram = "SFE_Cmd_TimerPeriodicProgram";
        }
        public struct LogicProgramCommandValue
        {
            /// <summary>
            /// The values are "Running" and "Stopped", not the constant names Run and Stop.
            /// </summary>
            public const string Run = "Running";
            public const string Stop = "Stopped";
        }
        public struct LogicProgramRealizations
        {
            /// <summary>
            /// Main, week, periodic and cyclical subtypes, plus two timer main programs.
            /// </summary>
            public const string MainProgram = "SS_LogicProgram_MainProgram";
            public const string WeekProgram = "SS_LogicProgram_WeekProgram";
            public const string PeriodicProgram = "SS_LogicProgram_PeriodicProgram";
            public const string CyclicalProgram = "SS_LogicProgram_CyclicalProgram";
            public const string AstroTimerMainProgram = "SS_AstroTimerLogicProgram_MainProgram";
            public const string CalendarTimerMainProgram = "SS_CalendarTimerLogicProgram_MainProgram";
        }
        public struct LogicProgramState
        {
            /// <summary>
            /// State keys of the logic programs.
            /// </summary>
            public const string State_Program = "SFE_State_Program";
            public const string State_ProgramId = "SFE_State_ProgramId";
            public const string State_WeekProgram = "SFE_State_WeekProgram";
            public const string State_PeriodicProgram = "SFE_State_PeriodicProgram";
            public const string State_CyclicalProgram = "SFE_State_CyclicalProgram";
        }
        public struct LogicProgramStateValue
        {
            /// <summary>
            /// Same texts as LogicProgramCommandValue and StateValues.Running and Stopped.
            /// </summary>
            public const string Running = "Running";
            public const string Stopped = "Stopped";
        }
        public enum LogicProgramType
        {
            /// <summary>
            /// Periodic is 0, Weekly 1 and Cyclical 2. This order differs from the one in
            /// LogicProgramRealizations, so do not map between them by position.
            /// </summary>
            Periodic,
            Weekly,
            Cyclical
        }
        public enum ManageAlarmZoneStatus
        {
            /// <summary>
            /// NoStatus is 0, followed by four Memory values and four InAlarm values, up to
            /// InAlarmMaskTamper at 8.
            /// </summary>
            NoStatus,
            Memory,
            MemoryTamper,
            MemoryMask,
            MemoryMaskTamper,
            InAlarm,
            InAlarmTamper,
            InAlarmMask,
            InAlarmMaskTamper
        }
        public struct MatrixLedConfigCommand
        {
            /// <summary>
            /// LED matrix commands. Cmd_BrightnessLedOff has the same text as the
            /// SimpleLedConfigCommand one.
            /// </summary>
            public const string Cmd_BrightnessLedOff = "SFE_Cmd_BrightnessLedOff";
            public const string Cmd_LockPINEnable = "SFE_Cmd_LockPINEnable";
            public const string Cmd_LockPIN = "SFE_Cmd_LockPIN";
            public const string Cmd_AnimationEnable = "SFE_Cmd_AnimationEnable";
        }
        public struct MatrixLedConfigState
        {
            /// <summary>
            /// State keys matching the LED matrix commands.
            /// </summary>
            public const string State_BrightnessLedOff = "SFE_State_BrightnessLedOff";
            public const string State_LockPINEnable = "SFE_State_LockPINEnable";
            public const string State_LockPIN = "SFE_State_LockPIN";
            public const string State_AnimationEnable = "SFE_State_AnimationEnable";
        }
        public struct MatrixLedConfigValue
        {
            public struct BrightnessLed
            {
                /// <summary>
                /// Same texts as SimpleLedConfigValue.BrightnessLed.
                /// </summary>
                public const string Off = "Off";
                public const string Low = "Low";
                public const string Medium = "Medium";
                public const string High = "High";
            }
            public struct SfeEnable
            {
                public const string Enable = "Enable";
                public const string Disable = "Disable";
            }
        }
        /// <summary>
        /// Call is 0 and Default is 10.
        /// </summary>
        public enum MessagesType
        {
            Call,
            MissedCall,
            DoneCall,
            ReceivedCall,
            RefusedCall,
            VideoMessage,
            Message,
            ReceivedMessage,
            SemtMessage,
            CreateMessage,
            Default
        }
        /// <summary>
        /// Lowest versions of each device type that support this feature set; the values are
        /// version strings, so compare them part by part, not as text.
        /// </summary>
        public struct MinVersionsForEpic173
        {
            public const string MinAgSeldatixVersion = "1.7";
            public const string MinVgipVersion = "1.1";
            /// <summary>
            /// Compared part by part, 1.8.3 lies above 1.8 and below 1.10.
            /// </summary>
            public const string MinVg2fVersion = "1.8.3";
            /// <summary>
            /// Here 1.10 has minor part 10, above 9; a plain text compare would place it below
            /// 1.8.3.
            /// </summary>
            public const string MinMtsVersion = "1.10";
        }
        public enum Modality
        {
            /// <summary>
            /// VideoentryTest is 0 and CompleteConfiguration 1.
            /// </summary>
            VideoentryTest,
            CompleteConfiguration
        }
        public enum NetworkConfigurationType
        {
            /// <summary>
            /// DHCP is 0 and Manual 1.
            /// </summary>
            DHCP,
            Manual
        }
        /// <summary>
        /// The numbers are the values exchanged, so they must stay as they are.
        /// </summary>
        public enum OnOffModality
        {
            Auto = 0,
            Manual = 1,
            Reduction = 2,
            Protection = 3,
            Absence = 4,
            /// <summary>
            /// Off is 5, in the middle of the list, so 0 means Auto, not off.
            /// </summary>
            Off = 5,
            Comfort = 6,
            Economy = 7
        }
        public struct OutputConfigRealizations
        {
            /// <summary>
            /// Relay and thermostat output configuration subtypes.
            /// </summary>
            public const string Relay_Config = "SS_OutputRelay_Config";
            public const string OutputThermostat_Config = "SS_OutputThermostat_Config";
        }
        public struct OutputRelayConfigCommand
        {
            /// <summary>
            /// OutputEnable and Enable are two separate keys, so setting one does not change the
            /// other.
            /// </summary>
            public const string Cmd_OutputEnable = "SFE_Cmd_OutputEnable";
            public const string Cmd_Enable = "SFE_Cmd_Enable";
            public const string Cmd_OutputConfig = "SFE_Cmd_OutputConfig";
            public const string Cmd_RelayBehavior = "SFE_Cmd_RelayBehavior";
            public const string Cmd_RelayOnTime = "SFE_Cmd_RelayOnTime";
            public const string Cmd_PowerOnBehavior = "SFE_Cmd_PowerOnBehavior";
            public const string Cmd_ApplicationName = "SFE_Cmd_ApplicationName";
            public const string Cmd_ApplicationType = "SFE_Cmd_ApplicationType";
        }
        public struct OutputRelayConfigState
        {
            /// <summary>
            /// State keys matching the relay commands.
            /// </summary>
            public const string State_OutputEnable = "SFE_State_OutputEnable";
            public const string State_Enable = "SFE_State_Enable";
            public const string State_OutputConfig = "SFE_State_OutputConfig";
            public const string State_RelayBehavior = "SFE_State_RelayBehavior";
            public const string State_RelayOnTime = "SFE_State_RelayOnTime";
            public const string State_PowerOnBehavior = "SFE_State_PowerOnBehavior";
            public const string State_ApplicationName = "SFE_State_ApplicationName";
            public const string State_ApplicationType = "SFE_State_ApplicationType";
            /// <summary>
            /// Has no command counterpart in OutputRelayConfigCommand.
            /// </summary>
            public const string State_OutputID = "SFE_State_OutputID";
        }
        public struct OutputRelayConfigValue
        {
            public struct ApplicationType
            {
                /// <summary>
                /// Application types of an output.
                /// </summary>
                public const string Light = "Light";
                public const string Automation = "Automation";
            }
            public struct OutputConfig
            {
                public const string NO = "NO";
                public const string NC = "NC";
            }
            public struct PowerOnBehavior
            {
                /// <summary>
                /// Power-on behaviour values. Previous is the third choice besides On and Off.
                /// </summary>
                public const string On = "On";
                public const string Off = "Off";
                public const string Previous = "Previous";
            }
            public struct RelayBehavior
            {
                /// <summary>
                /// Normal and timed relay behaviour.
                /// </summary>
                public const string Normal = "Normal";
                public const string Timed = "Timed";
            }
            public struct SfeEnable
            {
                public const string Enable = "Enable";
                public const string Disable = "Disable";
            }

        }
        /// <summary>
        /// Without set numbers, each value is its position; inserting a member shifts the ones
        /// after it.
        /// </summary>
        public enum Permissions
        {
            /// <summary>
            /// USER_MANAGEMENT is 0. CLIMATE_PERSONALIZE is 3 and CLIMATE_CONTROL 7, the two values
            /// in ThermostatPermissions.
            /// </summary>
            USER_MANAGEMENT,
            SCENE_PERSONALIZE,
            PROGRAM_PERSONALIZE,
            CLIMATE_PERSONALIZE,
            ENERGY_PERSONALIZE,
            LIGHT_CONTROL,
            SHUTTER_CONTROL,
            CLIMATE_CONTROL,
            LOAD_CONTROL,
            IRRIGATION_CONTROL,
            PROGRAM_CONTROL,
            ACCESS_CONTROL,
            ACTUATOR_CONTROL,
            CONSUMPTION_CONTROL,
            MULTIMEDIA_CONTROL,
            SENSOR_CONTROL,
            SCENE_CONTROL,
            LOGIN,
            INSTALL_MANAGEMENT,
            DATETIME_CONTROL,
            /// <summary>
            /// UNDEFINED is 20 and is not last; the seven members after it run from 21 to 27.
            /// </summary>
            UNDEFINED,
            LIGHT_PERSONALIZE,
            APP_PERSONALIZE,
            IRRIGATION_PERSONALIZE,
            INTEGRATION_CONTROL,
            USER_INFO,
            SENSOR_PERSONALIZE,
            SMARTDEVICE_PERSONALIZE
        }
        /// <summary>
        /// The number of each combination; for example, OpenedTamperMaskInserted is 15.
        /// </summary>
        public enum PersonalizeAlarmDescriptionStatus
        {
            NoStatus = 0,
            Opened = 1,
            Tamper = 2,
            Mask = 3,
            Inserted = 4,
            /// <summary>
            /// These are plain codes, not bit flags. OpenedTamper is 5, not Opened plus Tamper (1 +
            /// 2 = 3, which is Mask).
            /// </summary>
            OpenedTamper = 5,
            OpenedMask = 6,
            OpenedInserted = 7,
            TamperMask = 8,
            TamperInserted = 9,
            MaskInserted = 10,
            TamperMaskInserted = 11,
            OpenedTamperMask = 12,
            OpenedTamperInserted = 13,
            OpenedMaskInserted = 14,
            OpenedTamperMaskInserted = 15
        }
        /// <summary>
        /// The number of each zone state; the values from 5 to 8 mirror 1 to 4 for a zone in memory
        /// or alarm.
        /// </summary>
        public enum PersonalizeAlarmZoneStatus
        {
            NoStatus = 0,
            Idle = 1,
            IdleOpened = 2,
            IdleExcluded = 3,
            IdleOpenedExluded = 4,
            MemoryOrAlarm = 5,
            MemoryOrAlarmOpened = 6,
            MemoryOrAlarmExcluded = 7,
            MemoryOrAlarmOpenedExcluded = 8,
        }
        public struct PlantInfo
        {
            /// <summary>
            /// Keys of stored plant information.
            /// </summary>
            public const string PersistentPlantUid = "PersistentPlantUid";
            public const string Plants = "plants";
            public const string MainPlantType = "MainPlantType";
            public const string IsAdmin = "IsAdmin";
            /// <summary>
            /// Inside PlantInfo, the name Permissions refers to this string, so the enum must be
            /// written as Constants.Permissions there.
            /// </summary>
            public const string Permissions = "Permissions";
            public const string AGProtocolVersion = "AGProtocolVersion";

        }
        public struct PushNotification
        {
            public const string GoogleConsoleProjectId = "YOUR_GOOGLE_PROJECT_ID";
        }
        /// <summary>
        /// File names of the ringtones; they are the keys of RingtoneNames.
        /// </summary>
        public struct RingtoneFiles
        {
            /// <summary>
            /// Same texts as the keys of RingtoneNames, so a lookup with any of these finds a
            /// display name.
            /// </summary>
            public const string Ringtone_1 = "AnalogueDream";
            public const string Ringtone_2 = "BeepContinuous";
            public const string Ringtone_3 = "BeepInSpace";
            public const string Ringtone_4 = "ClassicTwist";
            public const string Ringtone_5 = "ElectroSwift";
            public const string Ringtone_6 = "MetalGift";
            public const string Ringtone_7 = "NatureCalls";
            public const string Ringtone_8 = "OrientExpress";
            public const string Ringtone_9 = "SimpleStep";
            public const string Ringtone_10 = "SlowMood";
            public const string Ringtone_11 = "SomeoneOutThere";
            public const string Ringtone_12 = "StylishAttitude";
            public const string Ringtone_13 = "SweetBells";
        }
        public struct SaiPlant
        {
            /// <summary>
            /// SS_SaiPlant_ subtypes. The whole-plant subtype comes in a plain form and a Seldatix2
            /// form.
            /// </summary>
            public const string All = "SS_SaiPlant_All";
            public const string All_Seldatix2 = "SS_SaiPlant_All_Seldatix2";
            public const string InputExp = "SS_SaiPlant_InputExp";
            public const string OutputExp = "SS_SaiPlant_OutputExp";
            public const string Connector = "SS_SaiPlant_Connector";
            public const string Keyboard = "SS_SaiPlant_Keyboard";
            public const string Expansion = "SS_SaiPlant_Expansion";
        }
        public struct SaiPlantCommand
        {
            /// <summary>
            /// Reset-all-memory command of the plant.
            /// </summary>
            public const string Cmd_MemResetAll = "SFE_Cmd_MemResetAll";
        }
        public struct SaiPlantControlUnitState
        {
            /// <summary>
            /// Control unit state keys for link, mains, battery and phone lines.
            /// </summary>
            public const string State_ControlUnitNoLink = "SFE_State_ControlUnitNoLink";
            public const string State_MainsACAbsent = "SFE_State_MainsACAbsent";
            public const string State_LowBattery = "SFE_State_LowBattery";
            public const string State_BatteryDisconnected = "SFE_State_BatteryDisconnected";
            public const string State_PSTNNoLine = "SFE_State_PSTNNoLine";
            public const string State_GSMNoLine = "SFE_State_GSMNoLine";
            public const string State_GSMJamming = "SFE_State_GSMJamming";
            public const string State_SomeDeviceBatteryLow = "SFE_State_SomeDeviceBatteryLow";
            public const string State_BatteryShortCircuit = "SFE_State_BatteryShortCircuit";
            public const string State_BatteryInefficiency = "SFE_State_BatteryInefficiency";
        }
        public struct SaiPlantSeldatix1
        {
            /// <summary>
            /// Control unit subtype of the first family.
            /// </summary>
            public const string ControlUnit = "SS_SaiPlant_ControlUnit";
        }

        public struct SaiPlantSeldatix1Command
        {
            /// <summary>
            /// Whole-plant insert commands with an All suffix, parallel to AreaSeldatix1Command.
            /// </summary>
            public const string Cmd_OnAll = "SFE_Cmd_OnAll";
            public const string Cmd_IntAll = "SFE_Cmd_IntAll";
            public const string CmdIntSpecialAll = "SFE_Cmd_IntSpecialAll";
            public const string Cmd_ParAll = "SFE_Cmd_ParAll";
            public const string CmdParSpecialAll = "SFE_Cmd_ParSpecialAll";
            public const string Cmd_DisAll = "SFE_Cmd_DisAll";
        }
        public struct SaiPlantSeldatix2
        {
            /// <summary>
            /// Anomalies subtype of the second family.
            /// </summary>
            public const string ControlUnitAnomalies = "SS_SaiPlant_ControlUnitAnomalies";
        }
        public struct SaiPlantSeldatix2Command
        {
            /// <summary>
            /// Mute-all command of the second family.
            /// </summary>
            public const string MuteAll = "SFE_Cmd_MuteAll";
        }
        public struct SaiPlantState
        {
            /// <summary>
            /// Device id and tamper state keys.
            /// </summary>
            public const string State_DeviceId = "SFE_State_DeviceId";
            public const string State_DeviceTamper = "SFE_State_DeviceTamper";
        }
        public struct SceneActivatorCommand
        {
            /// <summary>
            /// Trigger keys, all ending in _ActiveScene. Execute is a value text, the same as
            /// StateValues.Execute.
            /// </summary>
            public const string Cmd_DownKey_ActiveScene = "SFE_Cmd_DownKey_ActiveScene";
            public const string Cmd_UpKey_ActiveScene = "SFE_Cmd_UpKey_ActiveScene";
            public const string Cmd_AreaDis_ActiveScene = "SFE_Cmd_AreaDis_ActiveScene";
            public const string Cmd_AreaOn_ActiveScene = "SFE_Cmd_AreaOn_ActiveScene";
            public const string Cmd_AreaInt_ActiveScene = "SFE_Cmd_AreaInt_ActiveScene";
            public const string Cmd_AreaPar_ActiveScene = "SFE_Cmd_AreaPar_ActiveScene";
            public const string Cmd_AreaAlarm_ActiveScene = "SFE_Cmd_AreaAlarm_ActiveScene";
            public const string Cmd_AreaAlarmMemory_ActiveScene = "SFE_Cmd_AreaAlarmMemory_ActiveScene";
            public const string Cmd_AreaAlarmMemoryReset_ActiveScene = "SFE_Cmd_AreaAlarmMemoryReset_ActiveScene";
            public const string Cmd_AreaAlarmReset_ActiveScene = "SFE_Cmd_AreaAlarmReset_ActiveScene";
            public const string Cmd_CallStart_ActiveScene = "SFE_Cmd_CallStart_ActiveScene";
            public const string Cmd_CallEnd_ActiveScene = "SFE_Cmd_CallEnd_ActiveScene";
            public const string Execute = "Execute";
        }
        public struct SceneActivatorCommandSeldatix2
        {
            /// <summary>
            /// The second family adds partial A to D and total triggers.
            /// </summary>
            public const string Cmd_AreaParA_ActiveScene = "SFE_Cmd_AreaParA_ActiveScene";
            public const string Cmd_AreaParB_ActiveScene = "SFE_Cmd_AreaParB_ActiveScene";
            public const string Cmd_AreaParC_ActiveScene = "SFE_Cmd_AreaParC_ActiveScene";
            public const string Cmd_AreaParD_ActiveScene = "SFE_Cmd_AreaParD_ActiveScene";
            public const string Cmd_AreaTotal_ActiveScene = "SFE_Cmd_AreaTotal_ActiveScene";
        }

        public struct SceneActivatorRealization
        {
            /// <summary>
            /// Activator subtypes for plain, Sai, second-family and video entry activators.
            /// </summary>
            public const string Activator = "SS_SceneActivator_Activator";
            public const string SaiActivator = "SS_SceneActivator_Sai";
            public const string Seldatix2Activator = "SS_SceneActivator_Seldatix2";
            public const string VideoentryphoneActivator = "SS_SceneActivator_Videoentry";
        }
        public struct SceneCommand
        {
            /// <summary>
            /// Scene commands: execute, memo and add.
            /// </summary>
            public const string Cmd_Execute = "SFE_Cmd_Execute";
            public const string Cmd_Memo = "SFE_Cmd_Memo";
            public const string Cmd_Add = "SFE_Cmd_Add";
        }
        public struct SceneRealization
        {
            /// <summary>
            /// Scene executor subtype.
            /// </summary>
            public const string Scene = "SS_Scene_Executor";
        }
        public struct SceneState
        {
            /// <summary>
            /// Function list, activator list and locked state keys of a scene.
            /// </summary>
            public const string SFList = "SFE_State_SFList";
            public const string ActivatorList = "SFE_State_ActivatorList";
            public const string Locked = "SFE_State_Locked";
        }
        public struct SensorsCmd
        {
            /// <summary>
            /// Separate Enable and Disable command keys. TimedDynamicMode has the same text as the
            /// clima and energy ones.
            /// </summary>
            public const string TimedDynamicMode = "SFE_Cmd_TimedDynamicMode";
            public const string Enable = "SFE_Cmd_Enable";
            public const string Disable = "SFE_Cmd_Disable";
        }
        public struct SensorsCommands
        {
            public struct SS_Sensor_AirQuality
            {
                /// <summary>
                /// Most setpoint command texts here lack the word Setpoint, such as
                /// SFE_Cmd_Humidity. Only AirQuality, Pressure and Temperature keep it.
                /// </summary>
                public const string AirQualitySetpoint = "SFE_Cmd_AirQualitySetpoint";
            }
            public struct SS_Sensor_Current
            {
                /// <summary>
                /// The text lacks Setpoint, unlike the constant name.
                /// </summary>
                public const string CurrentSetpoint = "SFE_Cmd_Current";
            }
            public struct SS_Sensor_ExternalTemperature
            {
                /// <summary>
                /// Named TimeDynamicMode, but its text is a lower-case cmd key for the external
                /// temperature sensor alarm. Go by the text.
                /// </summary>
                public const string TimeDynamicMode = "SFE_cmd_ExternalTemperatureSensorAlarm";
            }
            public struct SS_Sensor_Generic
            {
                public const string GenericSetpoint = "SFE_Cmd_Generic";
            }
            public struct SS_Sensor_Humidity
            {
                public const string HumiditySetpoint = "SFE_Cmd_Humidity";
            }
            public struct SS_Sensor_InterfaceContact
            {
                /// <summary>
                /// Uses SFE_cmd_ with a lower-case c, so a case-sensitive match against SFE_Cmd_
                /// keys fails.
                /// </summary>
                public const string EdgeMode = "SFE_cmd_EdgeMode";
            }
            public struct SS_Sensor_Luminosity
            {
                public const string LuminositySetpoint = "SFE_Cmd_Luminosity";
            }
            public struct SS_Sensor_Power
            {
                public const string PowerSetpoint = "SFE_Cmd_Power";
            }
            public struct SS_Sensor_Pressure
            {
                public const string PressureSetpoint = "SFE_Cmd_PressureSetpoint";
            }
            public struct SS_Sensor_RainAmount
            {
                public const string RainAmountSetpoint = "SFE_Cmd_RainAmount";
            }
            public struct SS_Sensor_Temperature
            {
                public const string TemperatureSetpoint = "SFE_Cmd_TemperatureSetpoint";
            }
            public struct SS_Sensor_Tension
            {
                public const string TensionSetpoint = "SFE_Cmd_Tension";
            }
            public struct SS_Sensor_VolumeFlow
            {
                public const string VolumeFlowSetpoint = "SFE_Cmd_VolumeFlow";
            }
            public struct SS_Sensor_WeatherStation
            {
                /// <summary>
                /// Weather station thresholds and an absolute reset command.
                /// </summary>
                public const string SensorTemperatureThreshold1 = "SFE_Cmd_SensorTemperatureThreshold1";
                public const string BrightnessThreshold1 = "SFE_Cmd_BrightnessThreshold1";
                public const string DawnThreshold1 = "SFE_Cmd_DawnThreshold1";
                public const string WindSpeedThreshold1 = "SFE_Cmd_WindSpeedThreshold1";
                public const string AbsoluteReset = "SFE_Cmd_AbsoluteReset";
            }
            public struct SS_Sensor_WindSpeed
            {
                public const string WindSpeedSetpoint = "SFE_Cmd_WindSpeed";
            }
        }
        public struct SensorsRealization
        {
            /// <summary>
            /// SS_Sensor_ subtypes, one for each measured quantity, plus the weather station.
            /// </summary>
            public const string InterfaceContact = "SS_Sensor_InterfaceContact";
            public const string ExternalTemperature = "SS_Sensor_ExternalTemperature";
            public const string Temperature = "SS_Sensor_Temperature";
            public const string Pressure = "SS_Sensor_Pressure";
            public const string AirQuality = "SS_Sensor_AirQuality";
            public const string Current = "SS_Sensor_Current";
            public const string Generic = "SS_Sensor_Generic";
            public const string Humidity = "SS_Sensor_Humidity";
            public const string Luminosity = "SS_Sensor_Luminosity";
            public const string Power = "SS_Sensor_Power";
            public const string RainAmount = "SS_Sensor_RainAmount";
            public const string Tension = "SS_Sensor_Tension";
            public const string VolumeFlow = "SS_Sensor_VolumeFlow";
            public const string WindSpeed = "SS_Sensor_WindSpeed";
            public const string WeatherStation = "SS_Sensor_WeatherStation";
        }
        public struct SensorsState
        {
            /// <summary>
            /// Mixes value texts, such as "Greater than" and "Rising", with state keys such as
            /// Output and Enable. The two comparison texts equal the ClimaStateValue ones.
            /// </summary>
            public const string Greater = "Greater than";
            public const string LessThan = "Less than";
            public const string Rising = "Rising";
            public const string Falling = "Falling";
            public const string Disabled = "Disabled";
            public const string Enabled = "Enabled";
            public const string Output = "SFE_State_Output";
            public const string Enable = "SFE_State_Enable";
            /// <summary>
            /// Threshold switch direction state key.
            /// </summary>
            public const string ThresholdDirection = "SFE_State_ThresholdSwitchDirection";
            public struct SS_Sensor_AirQuality
            {
                /// <summary>
                /// Each sensor struct pairs a reading key with a setpoint key.
                /// </summary>
                public const string AirQuality = "SFE_State_AirQuality";
                public const string AirQualitySetpoint = "SFE_State_AirQualitySetpoint";
            }
            public struct SS_Sensor_Current
            {
                /// <summary>
                /// Current reading and setpoint state keys.
                /// </summary>
                public const string Current = "SFE_State_Current";
                public const string CurrentSetpoint = "SFE_State_CurrentSetpoint";
            }
            public struct SS_Sensor_ExternalTemperature
            {
                /// <summary>
                /// Same texts as the external temperature keys in ClimaState.
                /// </summary>
                public const string ExternalTemperatureSensorAlarm = "SFE_State_ExternalTemperatureSensorAlarm";
                public const string ExternalTemperature = "SFE_State_ExternalTemperature";
            }
            public struct SS_Sensor_Generic
            {
                public const string Generic = "SFE_State_Generic";
                public const string GenericSetpoint = "SFE_State_GenericSetpoint";
            }
            public struct SS_Sensor_Humidity
            {
                /// <summary>
                /// Same text as ClimaState.State_Humidity.
                /// </summary>
                public const string Humidity = "SFE_State_Humidity";
                public const string HumiditySetpoint = "SFE_State_HumiditySetpoint";
            }
            public struct SS_Sensor_InterfaceContact
            {
                /// <summary>
                /// The state form uses State_ with a capital S, unlike the lower-case command key.
                /// </summary>
                public const string EdgeMode = "SFE_State_EdgeMode";
            }
            public struct SS_Sensor_Luminosity
            {
                /// <summary>
                /// Same reading text as the weather station Luminosity key.
                /// </summary>
                public const string Luminosity = "SFE_State_Luminosity";
                public const string LuminositySetpoint = "SFE_State_LuminositySetpoint";
            }
            public struct SS_Sensor_Power
            {
                public const string Power = "SFE_State_Power";
                public const string PowerSetpoint = "SFE_State_PowerSetpoint";
            }
            public struct SS_Sensor_Pressure
            {
                /// <summary>
                /// Same reading text as ClimaState.State_Pressure.
                /// </summary>
                public const string Pressure = "SFE_State_Pressure";
                public const string PressureSetpoint = "SFE_State_PressureSetpoint";
            }
            public struct SS_Sensor_RainAmount
            {
                /// <summary>
                /// Same reading text as ClimaState.State_RainAmount.
                /// </summary>
                public const string RainAmount = "SFE_State_RainAmount";
                public const string RainAmountSetpoint = "SFE_State_RainAmountSetpoint";
            }
            public struct SS_Sensor_Temperature
            {
                /// <summary>
                /// Its text is SFE_State_SensorTemperature, the same as the weather station's
                /// SensorTemperature, not the clima temperature key.
                /// </summary>
                public const string Temperature = "SFE_State_SensorTemperature";
                public const string TemperatureSetpoint = "SFE_State_TemperatureSetpoint";
            }
            public struct SS_Sensor_Tension
            {
                /// <summary>
                /// Tension reading and setpoint state keys.
                /// </summary>
                public const string Tension = "SFE_State_Tension";
                public const string TensionSetpoint = "SFE_State_TensionSetpoint";
            }
            public struct SS_Sensor_VolumeFlow
            {
                /// <summary>
                /// Volume flow reading and setpoint state keys.
                /// </summary>
                public const string VolumeFlow = "SFE_State_VolumeFlow";
                public const string VolumeFlowSetpoint = "SFE_State_VolumeFlowSetpoint";
            }
            public struct SS_Sensor_WeatherStation
            {
                /// <summary>
                /// Night and rain flags, followed by readings with min, max and absolute variants.
                /// </summary>
                public const string ItsNight = "SFE_State_ItsNight";
                public const string ItsRaining = "SFE_State_ItsRaining";
                public const string SensorTemperature = "SFE_State_SensorTemperature";
                public const string SensorTemperatureMax = "SFE_State_SensorTemperatureMax";
                public const string SensorTemperatureMin = "SFE_State_SensorTemperatureMin";
                public const string AbsoluteSensorTemperatureMax = "SFE_State_AbsoluteSensorTemperatureMax";
                public const string AbsoluteSensorTemperatureMin = "SFE_State_AbsoluteSensorTemperatureMin";
                /// <summary>
                /// Each threshold has a matching output state key.
                /// </summary>
                public const string SensorTemperatureThreshold1 = "SFE_State_SensorTemperatureThreshold1";
                public const string SensorTemperatureOutput1 = "SFE_State_SensorTemperatureOutput1";
                public const string Luminosity = "SFE_State_Luminosity";
                public const string BrightnessThreshold1 = "SFE_State_BrightnessThreshold1";
                public const string BrightnessOutput1 = "SFE_State_BrightnessOutput1";
                public const string DawnThreshold1 = "SFE_State_DawnThreshold1";
                public const string DawnOutput1 = "SFE_State_DawnOutput1";
                public const string WindSpeed = "SFE_State_WindSpeed";
                public const string WindSpeedMax = "SFE_State_WindSpeedMax";
                public const string AbsoluteWindSpeedMax = "SFE_State_AbsoluteWindSpeedMax";
                public const string WindSpeedThreshold1 = "SFE_State_WindSpeedThreshold1";
                public const string WindSpeedOutput1 = "SFE_State_WindSpeedOutput1";
            }
            public struct SS_Sensor_WindSpeed
            {
                /// <summary>
                /// Same reading text as ClimaState.State_WindSpeed.
                /// </summary>
                public const string WindSpeed = "SFE_State_WindSpeed";
                public const string WindSpeedSetpoint = "SFE_State_WindSpeedSetpoint";
            }
        }
        public struct ServiceRealization
        {
            /// <summary>
            /// Service subtypes: plain, alarm family and gateway.
            /// </summary>
            public const string Service = "SS_Service";
            public const string ServiceSeldatix = "SS_Service_Seldatix";
            public const string ServiceGw = "SS_Service_Gw";
        }
        public struct ServiceState
        {
            /// <summary>
            /// Maintenance and two last-event keys, then six keys equal to the SFENotification
            /// texts.
            /// </summary>
            public const string Maintenance = "SFE_State_Maintenance";
            public const string SeldatixLastEvent = "SFE_State_SeldatixLastEvent";
            public const string GatewayLastEvent = "SFE_State_GatewayLastEvent";
            public const string AreaAlarm = "SFE_State_AreaAlarm";
            public const string AreaAlarmMemory = "SFE_State_AreaAlarmMemory";
            public const string State_ZoneMask = "SFE_State_ZoneMask";
            public const string ZoneTamper = "SFE_State_ZoneTamper";
            public const string DeviceTamperAlarm = "SFE_State_DeviceTamperAlarm";
            public const string DeviceTamperAlarmMemory = "SFE_State_DeviceTamperAlarmMemory";
        }
        public struct ShutterCommand
        {
            /// <summary>
            /// Shutter and slat commands, with and without position, plus a lock command.
            /// </summary>
            public const string Cmd_Shutter = "SFE_Cmd_Shutter";
            public const string Cmd_ShutterWithoutPosition = "SFE_Cmd_ShutterWithoutPosition";
            public const string Cmd_Slat = "SFE_Cmd_Slat";
            public const string Cmd_SlatWithoutPosition = "SFE_Cmd_SlatWithoutPosition";
            public const string Cmd_Lock = "SFE_Cmd_Lock";
        }
        public struct ShutterRealization
        {
            /// <summary>
            /// Shutter, slat and curtain subtypes, each with and without position.
            /// </summary>
            public const string Position = "SS_Shutter_Position";
            public const string WithoutPosition = "SS_Shutter_WithoutPosition";
            public const string SlatPosition = "SS_Shutter_SlatPosition";
            public const string SlatWithoutPosition = "SS_Shutter_SlatWithoutPosition";
            public const string CurtainPosition = "SS_Curtain_Position";
            public const string CurtainWithoutPosition = "SS_Curtain_WithoutPosition";
        }
        public struct ShutterState
        {
            /// <summary>
            /// Shutter state keys. Slat and lock states are read alongside the shutter state.
            /// </summary>
            public const string State_Shutter = "SFE_State_Shutter";
            public const string State_ShutterWithoutPosition = "SFE_State_ShutterWithoutPosition";
            public const string State_Slat = "SFE_State_Slat";
            public const string State_Lock = "SFE_State_Lock";
        }
        public struct ShutterWithoutPositionValue
        {
            /// <summary>
            /// Idle has the same text as ClimaStateValue.Idle and ZoneStateValue.Idle.
            /// </summary>
            public const string Moving = "Moving";
            public const string Idle = "Idle";
            public const string Unknown = "Unknown";
        }
        public struct SimpleLedConfigCommand
        {
            /// <summary>
            /// Single-LED commands. Cmd_BrightnessLedOff has the same text as the matrix one.
            /// </summary>
            public const string Cmd_LedColor = "SFE_Cmd_LedColor";
            public const string Cmd_BrightnessLedOn = "SFE_Cmd_BrightnessLedOn";
            public const string Cmd_BrightnessLedOff = "SFE_Cmd_BrightnessLedOff";
        }
        public struct SimpleLedConfigState
        {
            /// <summary>
            /// The LED id has no command counterpart.
            /// </summary>
            public const string State_LedID = "SFE_State_LedID";
            public const string State_LedColor = "SFE_State_LedColor";
            public const string State_BrightnessLedOn = "SFE_State_BrightnessLedOn";
            public const string State_BrightnessLedOff = "SFE_State_BrightnessLedOff";
        }
        public struct SimpleLedConfigValue
        {
            public struct BrightnessLed
            {
                /// <summary>
                /// Same texts as MatrixLedConfigValue.BrightnessLed.
                /// </summary>
                public const string Off = "Off";
                public const string Low = "Low";
                public const string Medium = "Medium";
                public const string High = "High";
            }
            public struct LedColor
            {
                /// <summary>
                /// Eight colour names as values, plain words rather than hex strings.
                /// </summary>
                public const string Red = "Red";
                public const string Green = "Green";
                public const string Blue = "Blue";
                public const string Amber = "Amber";
                public const string White = "White";
                public const string Cyan = "Cyan";
                public const string Magenta = "Magenta";
                public const string Yellow = "Yellow";
            }

        }
        public struct SmartThermostatConfigCommand
        {
            /// <summary>
            /// Thermostat configuration commands, including the PID parameters and the PWM period.
            /// </summary>
            public const string Cmd_HeatTempCompensation = "SFE_Cmd_HeatTempCompensation";
            public const string Cmd_CoolTempCompensation = "SFE_Cmd_CoolTempCompensation";
            public const string Cmd_RegulationMode = "SFE_Cmd_RegulationMode";
            public const string Cmd_Hysteresis = "SFE_Cmd_Hysteresis";
            public const string Cmd_ProportionalBand = "SFE_Cmd_ProportionalBand";
            public const string Cmd_IntegralTime = "SFE_Cmd_IntegralTime";
            public const string Cmd_DerivativeTime = "SFE_Cmd_DerivativeTime";
            public const string Cmd_PWMPeriod = "SFE_Cmd_PWMPeriod";
        }
        public struct SmartThermostatConfigRealizations
        {
            /// <summary>
            /// Thermostat configuration subtype.
            /// </summary>
            public const string Config = "SS_Thermostat_Config";
        }
        public struct SmartThermostatConfigState
        {
            public const string State_HeatTempCompensation = "SFE_State_HeatTempCompensation";
            public const string State_CoolTempCompensation = "SFE_State_CoolTempCompensation";
            public const string State_RegulationMode = "SFE_State_RegulationMode";
            public const string State_Hysteresis = "SFE_State_Hysteresis";
            public const string State_ProportionalBand = "SFE_State_ProportionalBand";
            public const string State_IntegralTime = "SFE_State_IntegralTime";
            public const string State_DerivativeTime = "SFE_State_DerivativeTime";
            public const string State_PWMPeriod = "SFE_State_PWMPeriod";
            /// <summary>
            /// Total active time has no command counterpart.
            /// </summary>
            public const string State_TotalActiveTime = "SFE_State_TotalActiveTime";
        }
        public struct SmartThermostatConfigValue
        {
            public struct RegulationMode
            {
                /// <summary>
                /// The two regulation modes, on-off and PID.
                /// </summary>
                public const string OnOff = "OnOff";
                public const string PID = "PID";
            }
        }
        /// <summary>
        /// Value strings shared by several device families; some names share the same string, for
        /// example "On" and "Off".
        /// </summary>
        public struct StateValues
        {
            public const string State_LightOn = "On";
            public const string State_LightOff = "Off";
            /// <summary>
            /// Same text as State_ShutterOpen, so a lookup by value alone cannot tell the two
            /// apart.
            /// </summary>
            public const string State_DimmerOff = "0%";
            public const string State_DimmerChanging = "Changing";
            public const string State_DimmerChangeDown = "Change up";
            public const string State_DimmerChangeUp = "Change down";
            /// <summary>
            /// The shutter position is given as a percentage, "0%" open and "100%" closed.
            /// </summary>
            public const string State_ShutterOpen = "0%";
            /// <summary>
            /// The closed position text, with the up and down words after it.
            /// </summary>
            public const string State_ShutterClose = "100%";
            public const string State_ShutterUp = "Up";
            public const string State_ShutterDown = "Down";
            /// <summary>
            /// Insert states. Dis has the same text as AvailableInsertModeValues.State_Dis.
            /// </summary>
            public const string State_Dis = "Dis";
            public const string State_On = "On";
            public const string State_Off = "Off";
            public const string State_Int = "Int";
            public const string StateIntSpecial = "IntSpecial";
            public const string State_Par = "Par";
            public const string StateParSpecial = "ParSpecial";
            /// <summary>
            /// Idle and Alarm are capitalised, while memory is lower case, unlike
            /// ZoneStateValue.Memory.
            /// </summary>
            public const string State_AreaIdle = "Idle";
            public const string State_AreaAlarm = "Alarm";
            public const string State_AreaMemory = "memory";
            /// <summary>
            /// Two pairs: Enabled and Disabled are states, and Enable and Disable are the other
            /// form. They are not equal texts.
            /// </summary>
            public const string State_Enabled = "Enabled";
            public const string State_Disabled = "Disabled";
            public const string State_Enable = "Enable";
            public const string State_Disable = "Disable";
            /// <summary>
            /// State_True and TrueValue hold the same text, and so do State_False and FalseValue.
            /// </summary>
            public const string State_True = "True";
            public const string State_False = "False";
            public const string State_Auto = "Auto";
            public const string State_Manual = "Manual";
            /// <summary>
            /// Active and not active are sent as "1" and "0".
            /// </summary>
            public const string State_Active = "1";
            public const string State_Not_Active = "0";
            public const string TrueValue = "True";
            public const string FalseValue = "False";
            /// <summary>
            /// Included and excluded as short texts.
            /// </summary>
            public const string Included = "Incl";
            public const string Excluded = "Excl";
            public const string State_Installer_Permission = "17";
            public const string Execute = "Execute";
            public const string Running = "Running";
            public const string Stopped = "Stopped";
            /// <summary>
            /// Same text as State_Not_Active.
            /// </summary>
            public const string Zero = "0";
            /// <summary>
            /// TypeToCmdIcons uses this for the second command of type 1010.
            /// </summary>
            public const string Stop = "Stop";
        }
        public struct SynopticRealization
        {
            /// <summary>
            /// Synoptic subtype, the same text as AutomationsRealization.Synopytic.
            /// </summary>
            public const string Synoptic = "SS_Synoptic";
        }
        public struct SynopticSfe
        {
            /// <summary>
            /// Synoptic element keys, one for each kind of control.
            /// </summary>
            public const string Alarm = "SFE_Synoptic_Alarm";
            public const string Power = "SFE_Synoptic_Power";
            public const string Switch = "SFE_Synoptic_Switch";
            public const string UpDown = "SFE_Synoptic_UpDown";
            public const string Scaling = "SFE_Synoptic_Scaling";
            public const string OpenClose = "SFE_Synoptic_OpenClose";
            public const string ValueTemp = "SFE_Synoptic_ValueTemp";
            public const string ValueTime = "SFE_Synoptic_ValueTime";
            public const string ControlBlinds = "SFE_Synoptic_ControlBlinds";
            public const string DimmingControl = "SFE_Synoptic_DimmingControl";
        }
        public enum TemperatureConfiguration
        {
            /// <summary>
            /// Celsius is 0 and Fahrenheit 1. The Temperatures dictionary has a key for both.
            /// </summary>
            Celsius,
            Fahrenheit
        }
        public enum TemperatureModality
        {
            /// <summary>
            /// Default is the last member, at 3.
            /// </summary>
            Summer,
            Winter,
            NeutralArea,
            Default
        }
        public struct ThirdPartyApp
        {
            /// <summary>
            /// Package identifier of a separate app, in the same reverse-domain form as
            /// DeviceInfoMobile.PackageName.
            /// </summary>
            public const string WebViewPackageName = "com.melveto.bymewebview";
        }
        public struct UIConfigRealizations
        {
            /// <summary>
            /// Simple LED and LED matrix configuration subtypes.
            /// </summary>
            public const string SimpleLed_Config = "SS_SimpleLed_Config";
            public const string MatrixLed_Config = "SS_LedMatrix_Config";
        }
        public enum UserCategory
        {
            /// <summary>
            /// MTS roles are 0 to 3 and mobile roles 4 to 6. Mobile_Installer comes after
            /// Mobile_User.
            /// </summary>
            MTS_Installer,
            MTS_Administrator,
            MTS_BaseUser,
            MTS_User,
            Mobile_Administrator,
            Mobile_User,
            Mobile_Installer
        }
        public struct UserCommands
        {
            /// <summary>
            /// User commands: delete, permission, name, association and environment permissions.
            /// </summary>
            public const string Delete = "SFE_Cmd_Delete";
            public const string Permission = "SFE_Cmd_Permission";
            public const string DisplayName = "SFE_Cmd_DisplayName";
            public const string Association = "SFE_Cmd_Association";
            public const string ModifyEnvironmentPermissions = "SFE_Cmd_ModifyEnvironmentPermissions";
        }
        public struct UserRealization
        {
            /// <summary>
            /// User subtypes for installer, admin, user, MTS and third party.
            /// </summary>
            public const string Installer = "SS_User_Inst";
            public const string Administrator = "SS_User_Admin";
            public const string User = "SS_User_User";
            public const string User_MTS = "SS_User_MTS";
            public const string User_ThirdParty = "SS_User_ThirdParty";
        }
        public struct UserState
        {
            /// <summary>
            /// User state keys.
            /// </summary>
            public const string Uuid = "SFE_State_UUID";
            public const string DisplayName = "SFE_State_DisplayName";
            public const string Permission = "SFE_State_Permission";
            public const string Association = "SFE_State_Association";
            public const string Connected = "SFE_State_Connected";
            /// <summary>
            /// Go by the text, which spells Environments in full.
            /// </summary>
            public const string ExcludedEnviroments = "SFE_State_ExcludedEnvironments";
        }
        public struct VocalAssistantConfigCommand
        {
            /// <summary>
            /// Language and sounds commands of the vocal assistant.
            /// </summary>
            public const string Cmd_Language = "SFE_Cmd_Language";
            public const string Cmd_EnableSounds = "SFE_Cmd_EnableSounds";
        }
        public struct VocalAssistantConfigRealizations
        {
            /// <summary>
            /// Vocal assistant configuration subtype.
            /// </summary>
            public const string Config = "SS_VocalAssistant_Config";
        }
        public struct VocalAssistantConfigState
        {
            /// <summary>
            /// Language, available languages and sounds state keys.
            /// </summary>
            public const string State_Language = "SFE_State_Language";
            public const string State_AvailableLanguages = "SFE_State_AvailableLanguages";
            public const string State_EnableSounds = "SFE_State_EnableSounds";
        }
        public struct VocalAssistantConfigValue
        {
            public struct EnableSounds
            {
                /// <summary>
                /// On and Off values of the sounds setting.
                /// </summary>
                public const string On = "On";
                public const string Off = "Off";
            }
            public struct Language
            {
                /// <summary>
                /// Two-letter codes. UK and US are separate values, as are ES and MX.
                /// </summary>
                public const string IT = "IT";
                public const string UK = "UK";
                public const string US = "US";
                public const string DE = "DE";
                public const string ES = "ES";
                public const string MX = "MX";
                public const string FR = "FR";
                public const string GR = "GR";
                public const string RU = "RU";
                public const string CN = "CN";
                public const string IL = "IL";
                public const string PT = "PT";
                public const string PL = "PL";
                public const string TR = "TR";
            }

        }
        public struct WiFiConfigCommand
        {
            /// <summary>
            /// Named with Enable, but its text ends in WifiScheduling.
            /// </summary>
            public const string Cmd_WifiSchedulingEnable = "SFE_Cmd_WifiScheduling";
        }
        public struct WiFiConfigRealizations
        {
            /// <summary>
            /// Wi-Fi configuration subtype.
            /// </summary>
            public const string Wifi_Config = "SS_Wifi_Config";
        }
        public struct WiFiConfigState
        {
            /// <summary>
            /// State key matching the scheduling command.
            /// </summary>
            public const string State_WifiSchedulingEnable = "SFE_State_WifiScheduling";
        }
        public struct WiFiConfigValue
        {
            public struct SfeEnable
            {
                /// <summary>
                /// Enable and Disable, the same texts as the other config value structs.
                /// </summary>
                public const string Enable = "Enable";
                public const string Disable = "Disable";
            }
        }
        public struct ZoneRealizations
        {
            /// <summary>
            /// Plain and technical zone subtypes.
            /// </summary>
            public const string SSZone = "SS_Zone";
            public const string SSZoneTechnical = "SS_Zone_Technical";
        }
        public struct ZoneState
        {
            /// <summary>
            /// Zone state keys: id, areas, opened, excluded, timed, alarm info, tamper and mask.
            /// </summary>
            public const string State_ZoneId = "SFE_State_ZoneId";
            public const string State_Areas = "SFE_State_Areas";
            public const string State_Opened = "SFE_State_Opened";
            public const string State_Excluded = "SFE_State_Excluded";
            public const string State_Timed = "SFE_State_Timed";
            public const string State_AlarmInfo = "SFE_State_AlarmInfo";
            public const string State_Tamper = "SFE_State_Tamper";
            public const string State_Mask = "SFE_State_Mask";
        }
        public struct ZoneStateValue
        {
            /// <summary>
            /// Capitalised Memory, unlike the lower-case StateValues.State_AreaMemory.
            /// </summary>
            public const string Alarm = "Alarm";
            public const string Memory = "Memory";
            public const string Idle = "Idle";
        }
        #endregion

        /// <summary>
        /// Element types named by their own names (ToString gives the sfetype), for the climate
        /// mode pages.
        /// </summary>
        public enum SFEType
        {
            /// <summary>
            /// SFE_State_HVACMode is 0. Its name equals the text of ClimaState.State_HVACMode, so
            /// ToString yields that key. The last three names equal the ClimaFanMode,
            /// ClimaWinterMode and ClimaSummerMode icon texts.
            /// </summary>
            SFE_State_HVACMode,
            SFE_Cmd_HVACContrMode,
            SFE_Cmd_HVACContrModeNoAuto,
            SFE_Cmd_HVACContrModeNoAutoNoHeat,
            SFE_Cmd_HVACContrModeNoFan,
            SFE_Cmd_HVACContrModeNoHeat,
            SFE_Cmd_FAN,
            SFE_Cmd_ChangeHEATING,
            SFE_Cmd_ChangeCOOLING
        }

        /// <summary>
        /// Function subtypes named by their own names (ToString gives the sstype): the climate
        /// units of the air-conditioner brands.
        /// </summary>
        public enum SystemFunctionComponentType
        {
            /// <summary>
            /// Each name equals a ClimaRealization text, so Enum.TryParse maps such a text back to
            /// a member; other subtypes fail to parse.
            /// </summary>
            SS_Clima_Mitsubishi,
            SS_Clima_Daikin,
            SS_Clima_DaikinVRV,
            SS_Clima_LG
        }
    }
}
