/*
 * Persists identity and version data for one server as a Realm object keyed by ServerUuid: a hash,
 * tags, a MAC address and protocol, model, software, firmware and hardware version strings.
 * ServerData links to it and adds it to the realm before setting the link. The nested RealmHelper
 * here copies each string field into the stored object when it is inserted.
 */
using Realms;

// ReSharper disable once CheckNamespace

namespace ByMeLib.DataModel
{
    [Realms.Preserve(AllMembers = true)]
    [Woven(typeof(ServerInfoDataModel.RealmHelper))]
    public class ServerInfoDataModel :  RealmObject
    {
        [PrimaryKey]
        public string ServerUuid { get; set; }

        public string Hash { get; set; }

        public string ManufacturerTag { get; set; }

        public string Servertag { get; set; }

        /// <summary>
        /// Read-only alias of Servertag with no storage of its own.
        /// </summary>
        public string TopTitle => Servertag;

        public string MacAddress { get; set; } 

        public string Protocolversion { get; set; }

        public string Sfmodelversion { get; set; }
        
        public string Dbmodelversion { get; set; }

        public string Softwareversion { get; set; }

        public string Firmwareversion { get; set; }

        public string Hardwareversion { get; set; }

        /// <summary>
        /// CreateInstance in the helper relies on this parameterless constructor.
        /// </summary>
        public ServerInfoDataModel()
        {

        }

        class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public void CopyToRealm(RealmObjectBase instance, bool update, bool skipDefaults)
            {
                var that = (ServerInfoDataModel)instance;

                // Each block writes one field back through its setter; when skipDefaults is true a
                // null field is skipped, so a null Hash leaves the stored default while "x" is
                // written. ServerUuid is not written here, because the key comes from
                // TryGetPrimaryKeyValue.
                if (!skipDefaults || that.Hash != null)
                {
                    that.Hash = that.Hash;
                }
                if (!skipDefaults || that.ManufacturerTag != null)
                {
                    that.ManufacturerTag = that.ManufacturerTag;
                }
                if (!skipDefaults || that.Servertag != null)
                {
                    that.Servertag = that.Servertag;
                }
                if (!skipDefaults || that.MacAddress != null)
                {
                    that.MacAddress = that.MacAddress;
                }
                if (!skipDefaults || that.Protocolversion != null)
                {
                    that.Protocolversion = that.Protocolversion;
                }
                if (!skipDefaults || that.Sfmodelversion != null)
                {
                    that.Sfmodelversion = that.Sfmodelversion;
                }
                if (!skipDefaults || that.Dbmodelversion != null)
                {
                    that.Dbmodelversion = that.Dbmodelversion;
                }
                if (!skipDefaults || that.Softwareversion != null)
                {
                    that.Softwareversion = that.Softwareversion;
                }
                if (!skipDefaults || that.Firmwareversion != null)
                {
                    that.Firmwareversion = that.Firmwareversion;
                }
                if (!skipDefaults || that.Hardwareversion != null)
                {
                    that.Hardwareversion = that.Hardwareversion;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var that = (ServerInfoDataModel)instance;
                // Returns true even when ServerUuid is null.
                value = that.ServerUuid;
                return true;
            }

            public RealmObjectBase CreateInstance()
            {
                return new ServerInfoDataModel();
            }
        }
    }
}
