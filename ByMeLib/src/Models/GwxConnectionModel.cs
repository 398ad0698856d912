/*
 * Defines a Realm-stored record of one gateway connection, plus two comparers over such records.
 * While the object is unmanaged, each stored property uses its private field and raises a change
 * notification. Once the object is managed, the property reads and writes through the Realm
 * accessors instead, so one instance works before and after it is added to a realm. The password
 * is kept only in encrypted form and is converted on every get and set. GwxComparer treats records
 * with the same DeviceUUID as equal, and GatewayPriorityComparer orders records by the gateway
 * type parsed from Model.
 */
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Comm.Model;
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;

namespace ByMeLib.Models
{
    #region RealmModel

    /// <summary>
    /// With opt-in serialization only members marked [JsonProperty] reach JSON. PasswordEncrypted
    /// and SipData stay out, while Password is written in plain form because serialization reads
    /// its decrypting getter.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    [Preserve(AllMembers = true)]
    public class GwxConnectionModel : RealmObject
    {
        #region Private Member

        /// <summary>
        /// These backing fields hold values only while IsManaged is false; after the object is
        /// managed, the getters ignore them and read from Realm.
        /// </summary>
        private string deviceUUID;
        private string capability;
        private string url;
        private string displayName;
        private string plantName;
        private string plantUid;
        private bool admin;
        private string model;
        private string hardwareVersion;
        private string softwareVersion;
        #endregion        

        #region JsonProperties

        [JsonProperty] 
        [PrimaryKey]
        public string DeviceUUID
        {
            // The IsManaged branch picks the data source: the realm column for a managed object,
            // the private field otherwise.
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(()=> DeviceUUID)) : deviceUUID; }
            // DeviceUUID is the primary key, so the managed branch calls SetValueUnique rather
            // than SetValue, as Realm requires for primary key properties.
            set { if (!IsManaged) { deviceUUID = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => DeviceUUID)); } else { this.SetValueUnique(Helpers.Naming.GetMemberName(() => DeviceUUID), value); } }
        }

        [JsonProperty]
        public string Url
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => Url)) : url; }
            set { if (!IsManaged) { url = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => Url)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => Url), value); } }
        }

        [JsonProperty]
        public string DisplayName
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => DisplayName)) : displayName; }
            set { if (!IsManaged) { displayName = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => DisplayName)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => DisplayName), value); } }
        }

        [JsonProperty]
        public string PlantName
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => PlantName)) : plantName; }
            set { if (!IsManaged) { plantName = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => PlantName)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => PlantName), value); } }
        }

        [JsonProperty]
        public string PlantUid
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => PlantUid)) : plantUid; }
            set { if (!IsManaged) { plantUid = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => PlantUid)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => PlantUid), value); } }
        }

        [JsonProperty]
        public string Password
        {
            // Each read decrypts the stored value again. An empty stored value returns "" without
            // calling Decrypt.
            get { return  string.IsNullOrEmpty(PasswordEncrypted) == false? RijndaelEncryption.Instance.Decrypt(PasswordEncrypted) : ""; }
            set {
                // A null or empty value is only logged and leaves PasswordEncrypted unchanged, so
                // the password cannot be cleared through this property; assigning
                // PasswordEncrypted directly is the way to do that.
                if (!string.IsNullOrEmpty(value))
                {
                    PasswordEncrypted = RijndaelEncryption.Instance.Encrypt(value);
                } else
                {
                    LogBroker.Instance.TraceDebug("ERROR: incoming password is null or empty", true, false);
                } 
            }
        }

        [Preserve]
        private string passwordEncrypted = "";

        [Preserve]
        public string PasswordEncrypted
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => PasswordEncrypted)) : passwordEncrypted; }
            set {
                if (!IsManaged) { passwordEncrypted = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => PasswordEncrypted)); }
                else { this.SetValue(Helpers.Naming.GetMemberName(() => PasswordEncrypted), value); }
            }
        }

        [JsonProperty]
        public bool Admin
        {
            get { return IsManaged ? this.GetValue<bool>(Helpers.Naming.GetMemberName(() => Admin)) : admin; }
            set { if (!IsManaged) { admin = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => Admin)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => Admin), value); } }
        }

        [JsonProperty]
        public string Model
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => Model)) : model; }
            set { if (!IsManaged) { model = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => Model)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => Model), value); } }
        }

        /// <summary>
        /// [Ignored] keeps Online out of the realm schema, so its value exists only on the instance
        /// where it was set. It is still written to JSON.
        /// </summary>
        [JsonProperty]
        [Ignored]
        public bool Online { get; set; }

        [JsonProperty]
        public string HardwareVersion
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => HardwareVersion)) : hardwareVersion; }
            set { if (!IsManaged) { hardwareVersion = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => HardwareVersion)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => HardwareVersion), value); } }
        }

        /// <summary>Capability stamp the gateway reported at its last attach.</summary>
        [JsonProperty]
        public string Capability
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => Capability)) : capability; }
            set { if (!IsManaged) { capability = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => Capability)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => Capability), value); } }
        }

        /// <summary>SIP account the gateway gave at attach; not stored.</summary>
        [Ignored]
        public Comm.IPConnector.ResponseResult.SipDataArgs SipData { get; set; }

        [JsonProperty]
        public string SoftwareVersion
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => SoftwareVersion)) : softwareVersion; }
            set { if (!IsManaged) { softwareVersion = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => SoftwareVersion)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => SoftwareVersion), value); } }
        }

        #endregion

        #region CTor

        [Preserve]
        public GwxConnectionModel()
        {

        }

        /// <summary>
        /// Copy constructor producing an unmanaged record, so every setter writes its field. A null
        /// source leaves strings null and both flags false. The password is decrypted from the
        /// source and encrypted again for the copy. If the source has none, the Password setter
        /// logs an error and the copy keeps "". Capability and SipData are not copied.
        /// </summary>
        public GwxConnectionModel(GwxConnectionModel gwx)
        {
            this.DeviceUUID = gwx?.DeviceUUID;
            this.Url = gwx?.Url;
            this.DisplayName = gwx?.DisplayName;
            this.PlantName = gwx?.PlantName;
            this.PlantUid = gwx?.PlantUid;
            this.Password = gwx?.Password;
            this.Admin = gwx?.Admin ?? false;
            this.Model = gwx?.Model;
            this.Online = gwx?.Online ?? false;
            this.HardwareVersion = gwx?.HardwareVersion;
            this.SoftwareVersion = gwx?.SoftwareVersion;
        }

        #endregion
    }
    #endregion


    #region Helper Classes

    /// <summary>
    /// Equality rests on DeviceUUID alone. Through the null-conditional operator, two null models,
    /// or a null model and a model whose DeviceUUID is null, both compare equal.
    /// </summary>
    public class GwxComparer : IEqualityComparer<GwxConnectionModel>
    {
        public bool Equals(GwxConnectionModel x, GwxConnectionModel y)
        {
            return x?.DeviceUUID == y?.DeviceUUID;
        }

        public int GetHashCode(GwxConnectionModel obj) {

            // A constant hash stays consistent with an Equals that looks only at DeviceUUID. Every
            // record lands in one bucket, so hashed operations such as Distinct with this comparer
            // test each element through Equals.
            return 0;
        }
    }

    public class GatewayPriorityComparer : IComparer<GwxConnectionModel>
    {
        /// <summary>
        /// Negative means x sorts first. Ranks are GWY, then VMG and ByMeBox sharing a tier, then
        /// GWF, then everything else. Example: x = GWF, y = VMG fails both GWY tests and the
        /// x-in-VMG test, then hits the y-in-VMG test and returns 1, so the VMG record sorts ahead.
        /// </summary>
        public int Compare(GwxConnectionModel x, GwxConnectionModel y)
        {
            var xType = Gateway.ParseGatewayType(x?.Model);
            var yType = Gateway.ParseGatewayType(y?.Model);

            if(xType == Gateway.GatewayTypes.GWY )
            {
                return yType == Gateway.GatewayTypes.GWY ? 0 : -1;
            } else if(yType == Gateway.GatewayTypes.GWY)
            {
                return 1;
            } else if( xType == Gateway.GatewayTypes.VMG || xType == Gateway.GatewayTypes.ByMeBox)
            {
                return (yType == Gateway.GatewayTypes.VMG || yType == Gateway.GatewayTypes.ByMeBox) ? 0 : -1;
            } else if(yType == Gateway.GatewayTypes.VMG || yType == Gateway.GatewayTypes.ByMeBox)
            {
                return 1;
            } else if(xType == Gateway.GatewayTypes.GWF )
            {
                return yType == Gateway.GatewayTypes.GWF ? 0 : -1;
            }else if( yType == Gateway.GatewayTypes.GWF)
            {
                return 1;
            }

            // Types outside every ranked tier compare as equal to each other, so their relative
            // order is left to the sort algorithm.
            return 0;
        }
    }
    #endregion
}
