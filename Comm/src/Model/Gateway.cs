/*
 * Describes a gateway found by Zeroconf discovery and classifies gateway model strings. Parse
 * reads a discovered host's named service and the first of its property sets into a new Gateway.
 * WssEndpoint then builds the websocket address from Address, Port and the IS_SECURE preference.
 * Model strings are classified two ways: the Is* helpers compare exactly against the GatewayModels
 * constants, while ParseGatewayType upper-cases the name, looks it up in _gwModelMap and otherwise
 * matches it against GatewayTypes names. ParseGatewayGroupModel narrows that result to a group.
 */
using System;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;

using Comm.Common;
using Comm.Log;
using Comm.IPConnector;

namespace Comm.Model
{
    public class Gateway
    {
        /// <summary>
        /// The Is* helpers compare these exactly, so "ag" fails IsAG, while ParseGatewayType
        /// upper-cases first. "AG+" and "VG2F+" contain '+', so they can never equal an enum name
        /// and are typed only through _gwModelMap.
        /// </summary>
        public struct GatewayModels
        {
            public const string AG = "AG";
            public const string AGPLUS = "AG+";
            public const string SELDATIX = "SELDATIX";
            public const string SELDATIX2 = "SELDATIX2";
            public const string VG2F = "VG2F+";
            public const string VGIP = "VGIP";
            public const string MTS7 = "MTS7";
            public const string MTS4 = "MTS4";
            public const string MTS10 = "MTS10";
            public const string BLEG = "BLEG";
            public const string SVS = "SVS";
            public const string STW = "STW";
            public const string STL = "STL";
        }
       
        /// <summary>
        /// Coarse grouping returned by ParseGatewayGroupModel: both video types fall into
        /// VideoGateway, and Mts, IoT and every other type fall into NoTypeOfGateway.
        /// </summary>
        public enum GatewayGroupModels
        {
            NoTypeOfGateway = 0,
            Domotica,
            ByAlarm,
            VideoGateway,
        }

        /// <summary>Endpoint type a gateway reports at attach (runtime information), by name.</summary>
        public enum DeviceVirtualTypes
        {
            /// <summary>
            /// Values 0 to 6 line up with the first seven GatewayTypes values (Undefined with
            /// NoTypeOfGateway, then Domotica 1 through IoT 6), so a numeric cast between the two
            /// enums keeps the same name for these.
            /// </summary>
            Undefined = 0,
            Domotica,
            ByAlarm,
            VideoGateway2F,
            VideoGatewayIP,
            Mts,
            IoT,
        }

        /// <summary>
        /// Parse does not set this, so a parsed Gateway carries Undefined.
        /// </summary>
        public DeviceVirtualTypes DeviceVirtualType { get; set; }

        /// <summary>
        /// The first seven names take 0 to 6, and the alias names reuse those numbers, so
        /// GatewayTypes.Ag == GatewayTypes.Domotica and ToString on such a value may return any of
        /// its names. BUS is IoT + 1 = 7 and each later name counts up by one (BYMEBTICINO 8,
        /// ByMeBox 9, ... HUB 18), so inserting a name inside that list shifts every later value.
        /// Enum.GetNames returns the aliases too, which lets ParseGatewayType match "domo".
        /// </summary>
        public enum GatewayTypes
        {
            NoTypeOfGateway = 0,
            Domotica,
            ByAlarm,
            VideoGateway2F,
            VideoGatewayIP,
            Mts,
            IoT,
            // Other names the app's parts use for the types above.
            Undefined = NoTypeOfGateway,
            Ag = Domotica,
            PlantAg = Domotica,
            Domo = Domotica,
            BYALARM = ByAlarm,
            PlantSeldatix = ByAlarm,
            VG2F = VideoGateway2F,
            VGIP = VideoGatewayIP,
            // Types the app's parts name; ParseGatewayType gives them for a model of that name (HUB, KNX...).
            BUS = IoT + 1, BYMEBTICINO, ByMeBox, Controller2, Delos3, DomusTek, EV, GATEWAY10,
            GWF, GWY, Gateway2, HUB, Hac3Km, Hac3Rb, Ii8Delos, Ii8Epic,
            KNX_BRIDGE, Knx, MCM, MCM2, MCM3, MobileVideoGatewayM4, MobileVideoGatewayS, MyHomeServer1,
            MyHomeServerOpen, Philips, SCS, THERMOSTAT, Tlk, VMG, VOCAL_ASSISTANT, VOIP,
            VSC, VSC6280, VSC6284, VSC6740, VSCSERVER, Vdec, Vdes, VideoBase,
            VideoDoorEntry, VideoStb, WGateway, Web, XW, Xmpp, byalarmpro, byme,
            byme_plus, videodoor, videodoor_hub,
        }

        /// <summary>
        /// Property keys Parse reads from the service's first property set; an absent key gives an
        /// empty string for that field.
        /// </summary>
        private struct Constants
        {
            public const string GwxAttModel = "model";
            public const string GwxAttSerial = "deviceuid";
            public const string GwxAttMac = "mac";
            public const string GwxAttSwVersion = "softwareversion";
            public const string GwxAttProtocolVersion = "protocolversion";
            public const string GwxAttCommMode = "communicationmode";
            public const string GwxAttPuid = "plantuid";
            public const string GwxAttPlantname = "plantname";
            public const string GwxAttInstuuid = "uuid1";
            public const string GwxAttAdminuuid = "uuid2";
        }

        /// <summary>
        /// True only for an exact, case-sensitive match with one of the thirteen GatewayModels
        /// constants; null or empty gives false.
        /// </summary>
        public static bool IsValidModel(string model)
        {
            return model == GatewayModels.AG ||
                   model == GatewayModels.AGPLUS ||
                   model == GatewayModels.SELDATIX ||
                   model == GatewayModels.SELDATIX2 ||
                   model == GatewayModels.VG2F ||
                   model == GatewayModels.VGIP ||
                   model == GatewayModels.MTS4 ||
                   model == GatewayModels.MTS7 ||
                   model == GatewayModels.MTS10 ||
                   model == GatewayModels.BLEG ||
                   model == GatewayModels.SVS ||
                   model == GatewayModels.STW ||
                   model == GatewayModels.STL;
        }

        /// <summary>
        /// True for VG2F+, VGIP, AG, AG+, SELDATIX and SELDATIX2; BLEG, MTS and IoT models give
        /// false even though ParseGatewayType gives them a type.
        /// </summary>
        public static bool IsP378Gateway(string model)
        {
            return IsVideoGateway(model) || IsAG(model) || IsAlarmGateway(model);
        }

        /// <summary>
        /// Exact string match, so "vgip" fails here although ParseGatewayType("vgip") yields
        /// VideoGatewayIP, which the enum overload accepts.
        /// </summary>
        public static bool IsVideoGateway(string model)
        {
            return model == GatewayModels.VG2F || 
                   model == GatewayModels.VGIP;
        }

        public static bool IsVideoGateway(GatewayTypes gwType)
        {
            return gwType == GatewayTypes.VideoGateway2F || 
                   gwType == GatewayTypes.VideoGatewayIP;
        }

        /// <summary>
        /// All three MTS strings map to the single Mts value in _gwModelMap, which is all the enum
        /// overload checks.
        /// </summary>
        public static bool IsMts(string model)
        {
            return model == GatewayModels.MTS4 ||
                   model == GatewayModels.MTS7 ||
                   model == GatewayModels.MTS10;
        }

        public static bool IsMts(GatewayTypes gwType)
        {
            return gwType == GatewayTypes.Mts; 
        }

        /// <summary>
        /// IsThermostat narrows this set to STW and STL, and IsThermostatLTE to STL alone, so every
        /// thermostat model is also IoT.
        /// </summary>
        public static bool IsIoT(string model)
        {
            return model == GatewayModels.SVS ||
                   model == GatewayModels.STW ||
                   model == GatewayModels.STL;
        }

        public static bool IsThermostat(string model)
        {
            return model == GatewayModels.STW ||
                   model == GatewayModels.STL;
        }

        public static bool IsThermostatLTE(string model)
        {
            return model == GatewayModels.STL;
        }

        public static bool IsIoT(GatewayTypes gwType)
        {
            return gwType == GatewayTypes.IoT;
        }

        /// <summary>
        /// BLEG is typed Domotica by _gwModelMap but is not counted as AG here.
        /// </summary>
        public static bool IsAG(string model)
        {
            return model == GatewayModels.AG ||
                   model == GatewayModels.AGPLUS;
        }

        public static bool IsBLEG(string model)
        {
            return model == GatewayModels.BLEG;
        }

        public static bool IsAlarmGateway(string model)
        {
            return model == GatewayModels.SELDATIX ||
                   model == GatewayModels.SELDATIX2;
        }

        #region Properties

        public string DeviceUUID { get; set; }

        public string Name { get; set; }

        public string Service { get; set; }

        public string Hostname { get; set; }

        public string Address { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Read on every access. When the IS_SECURE key is absent it is created as true and true is
        /// returned; a Preferences failure is traced and also yields true, so only a stored false
        /// turns SSL off.
        /// </summary>
        private static bool RequireSsl
        {
            get
            {
                var isSecure = true;
                try
                {
                    if (Preferences.ContainsKey("IS_SECURE"))
                    {
                        isSecure = Preferences.Get("IS_SECURE", true);
                    }
                    else
                    {
                        //return true by default!
                        Preferences.Set("IS_SECURE", true);
                    }
                }
                catch (Exception ex)
                {
                    ex.TraceException(true);
                }

                return isSecure;
            }
        }

        public string Model { get; set; }

        public string MAC { get; set; }

        public string Puid { get; set; }

        public string PlantName { get; set; }

        public string SWVersion { get; set; }

        public string ProtocolVersion { get; set; }

        public string InstallerUuid { get; set; }

        public string AdminUuid { get; set; }

        public int CommunicationMode { get; set; }

        public string WssEndpoint
        {
            get
            {
                return RequireSsl ? "wss://" + this.Address + ":" + this.Port + "/ws"
                                  : "ws://" + this.Address + ":" + this.Port + "/ws";
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns null when the host lacks the named service, when the service has no property
        /// set, or when reading it throws, and each of these cases is logged.
        /// </summary>
        public static Gateway Parse(Zeroconf.IZeroconfHost device, string serviceName)
        {
            // With no known IP address the Zeroconf host Id is used, and it becomes the
            // WssEndpoint host.
            var ipOrUUID = device.IPAddress ?? device.Id;

            device.Services.TryGetValue(serviceName, out var gwxService);
            Gateway gw = null;

            if (gwxService != null)
            {
                try
                {
                    var serviceType = gwxService.Name;
                    // Service and Hostname both take the service's Name.
                    var hostname = gwxService.Name;
                    var port = gwxService.Port;

                    // Only the first property set is read; any further sets are ignored.
                    var properties = gwxService.Properties.FirstOrDefault();
                    if (properties != null)
                    {
                        var model = properties.ContainsKey(Constants.GwxAttModel) ? properties[Constants.GwxAttModel] : string.Empty;
                        var deviceuid = properties.ContainsKey(Constants.GwxAttSerial) ? properties[Constants.GwxAttSerial] : string.Empty;
                        var mac = properties.ContainsKey(Constants.GwxAttMac) ? properties[Constants.GwxAttMac] : string.Empty;
                        var softwareversion = properties.ContainsKey(Constants.GwxAttSwVersion) ? properties[Constants.GwxAttSwVersion] : string.Empty ;
                        var protocolversion = properties.ContainsKey(Constants.GwxAttProtocolVersion) ? properties[Constants.GwxAttProtocolVersion] : string.Empty;
                        var communicationmode = properties.ContainsKey(Constants.GwxAttCommMode) ? properties[Constants.GwxAttCommMode] : string.Empty;
                        var plantuid = properties.ContainsKey(Constants.GwxAttPuid) ? properties[Constants.GwxAttPuid] : string.Empty;
                        var plantname = properties.ContainsKey(Constants.GwxAttPlantname) ? properties[Constants.GwxAttPlantname] : string.Empty;
                        var uuid1 = properties.ContainsKey(Constants.GwxAttInstuuid) ? properties[Constants.GwxAttInstuuid] : string.Empty;
                        var uuid2 = properties.ContainsKey(Constants.GwxAttAdminuuid) ? properties[Constants.GwxAttAdminuuid] : string.Empty;

                        // An absent or empty communicationmode gives 4; otherwise TryParse
                        // decides, so "2" gives 2 and "x" leaves commMode at 0.
                        int commMode;
                        if (string.IsNullOrEmpty(communicationmode))
                        {
                            commMode = 4;
                        }
                        else
                        {
                            int.TryParse(communicationmode, out commMode);
                        }

                        gw = new Gateway
                        {
                            DeviceUUID = deviceuid,
                            Name = device.DisplayName,
                            Address = ipOrUUID,
                            Model = model,
                            Service = serviceType,
                            MAC = mac,
                            SWVersion = softwareversion,
                            ProtocolVersion = protocolversion,
                            CommunicationMode = commMode,
                            Port = port,
                            Hostname = hostname,
                            Puid = plantuid,
                            PlantName = plantname,
                            InstallerUuid = uuid1,
                            AdminUuid = uuid2
                        };
                    }
                    else
                    {
                        LogBroker.Instance.TraceError("Gwx " + ipOrUUID + "hasn't properties");
                    }
                }
                catch (Exception ex)
                {
                    LogBroker.Instance.TraceError("MelvetoByeMe: invalid avahi" + ex);
                }
            }
            else
            {
                LogBroker.Instance.TraceError("Gwx " + ipOrUUID + "hasn't " + serviceName + " service");
            }

            return gw;
        }

        /// <summary>
        /// Reads RequireSsl twice, through WssEndpoint and directly, so a first call may write the
        /// IS_SECURE preference.
        /// </summary>
        public override string ToString()
        {
            return $"Gateway@{this.DeviceUUID}: name={this.Name}, endpoint={this.WssEndpoint}, SSL={RequireSsl}, MAC={this.MAC}";
        }

        #endregion

        #region type parsing

        /// <summary>
        /// Null or empty gives NoTypeOfGateway. Otherwise the map is checked first ("mts7" → Mts,
        /// "ag+" → Domotica), then every GatewayTypes name including aliases ("hub" → HUB,
        /// "plantag" → Domotica).
        /// </summary>
        public static GatewayTypes ParseGatewayType(string modelName)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                return GatewayTypes.NoTypeOfGateway;
            }
            // All map keys are already upper case, so this culture-independent upper-casing makes
            // both lookups case-insensitive.
            var gwModel = modelName.ToUpperInvariant();
            // A model outside the map is the type of its name (HUB, KNX, PHILIPS...); any other
            // leaves the default value, which is NoTypeOfGateway.
            if (!_gwModelMap.TryGetValue(gwModel, out var value))
                Enum.TryParse(Enum.GetNames(typeof(GatewayTypes)).FirstOrDefault(n => n.ToUpperInvariant() == gwModel), out value);
            return value;
        }

        /// <summary>
        /// Traced: "BLEG" → Domotica → Domotica group; "STW" → IoT → NoTypeOfGateway group; "vg2f"
        /// → VideoGateway2F by enum name → VideoGateway group.
        /// </summary>
        public static GatewayGroupModels ParseGatewayGroupModel(string modelName)
        {
            switch (ParseGatewayType(modelName))
            {
                case GatewayTypes.ByAlarm:
                    return GatewayGroupModels.ByAlarm;
                case GatewayTypes.Domotica:
                    return GatewayGroupModels.Domotica;
                case GatewayTypes.VideoGateway2F:
                case GatewayTypes.VideoGatewayIP:
                    return GatewayGroupModels.VideoGateway;
                default:
                    return GatewayGroupModels.NoTypeOfGateway;
            }
        }

        /// <summary>
        /// Keys are exact upper-case model strings. The constructor argument is only an initial
        /// capacity; the dictionary holds all thirteen entries.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, GatewayTypes> _gwModelMap =
        new System.Collections.Generic.Dictionary<string, GatewayTypes>(9)
            {
            { GatewayModels.AG     , GatewayTypes.Domotica },
            { GatewayModels.AGPLUS , GatewayTypes.Domotica },
            { GatewayModels.BLEG   , GatewayTypes.Domotica },
            { GatewayModels.SELDATIX   , GatewayTypes.ByAlarm },
            { GatewayModels.SELDATIX2  , GatewayTypes.ByAlarm },
            { GatewayModels.VG2F   , GatewayTypes.VideoGateway2F },
            { GatewayModels.VGIP   , GatewayTypes.VideoGatewayIP },
            { GatewayModels.MTS4   , GatewayTypes.Mts },
            { GatewayModels.MTS7   , GatewayTypes.Mts },
            { GatewayModels.MTS10  , GatewayTypes.Mts },
            { GatewayModels.SVS    , GatewayTypes.IoT },
            { GatewayModels.STW    , GatewayTypes.IoT },
            { GatewayModels.STL    , GatewayTypes.IoT }
            };
        #endregion

    }
}
