/*
 * Models Philips Hue bridges as Realm objects together with a JSON request for associating a
 * bridge. Bridge and BridgesList use the same managed/unmanaged accessor pattern, with private
 * fields before the object is added to a realm and Realm storage afterwards. Each type converts to
 * and from JSON through Newtonsoft, using the lowercase field names given in its attributes.
 */
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;

namespace ByMeLib.Models.PhilipsHue
{
    [Preserve(AllMembers = true)]
    public class Bridge : RealmObject
    {
        #region Private Members
        private string bridgeId;
        private bool associated;
        private bool connected;
        #endregion

        #region JsonProperties
        [JsonProperty("bridgeId")]
        public string BridgeId
        {
            get { return IsManaged ? this.GetValue<string>(Helpers.Naming.GetMemberName(() => BridgeId)) : bridgeId; }
            set { if (!IsManaged) { bridgeId = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => BridgeId)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => BridgeId), value); } }

        }

        [JsonProperty("associated")]
        public bool Associated
        {
            get { return IsManaged ? this.GetValue<bool>(Helpers.Naming.GetMemberName(() => Associated)) : associated; }
            set { if (!IsManaged) { associated = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => Associated)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => Associated), value); } }

        }

        [JsonProperty("connected")]
        public bool Connected
        {
            get { return IsManaged ? this.GetValue<bool>(Helpers.Naming.GetMemberName(() => Connected)) : connected; }
            set { if (!IsManaged) { connected = value; RaisePropertyChanged(Helpers.Naming.GetMemberName(() => Connected)); } else { this.SetValue(Helpers.Naming.GetMemberName(() => Connected), value); } }
        }

        #endregion

        #region Ctor
        [Preserve]
        public Bridge()
        {
            // The parameterless constructor is the one Realm and Newtonsoft use. Any JSON that
            // lacks bridgeId therefore keeps this fixed id, and missing flags stay false.
            BridgeId = "123456";
            Associated = false;
            Connected = false;
        }

        /// <summary>
        /// The parameter named action supplies Associated.
        /// </summary>
        public Bridge(string bridgeId, bool action, bool connected)
        {
            BridgeId = bridgeId;
            Associated = action;
            Connected = connected;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// With a public parameterless constructor present, Newtonsoft creates the object through
        /// it and then overwrites only the fields found in the JSON.
        /// </summary>
        public static Bridge Parse(string json)
        {
            return JsonConvert.DeserializeObject<Bridge>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
        #endregion
    }

    [Preserve(AllMembers = true)]
    public class BridgesList : RealmObject
    {
        #region Private Members
        /// <summary>
        /// Caches the list once it has been resolved, so later reads return the same list instance.
        /// </summary>
        private IList<Bridge> bridges;
        #endregion

        #region JsonProperties
        [JsonProperty("bridges")]
        public IList<Bridge> Bridges
        {
            // The list is created on first read. Because the property is get-only, Newtonsoft
            // fills a deserialized BridgesList by adding items to the list this getter returns.
            get
            {
                if (bridges == null)
                {
                    var bl = this;
                    if (IsManaged)
                    {
                        // For a managed object the list comes from Realm, so adding to it writes
                        // through to the realm.
                        bl.bridges = GetListValue<Bridge>(Helpers.Naming.GetMemberName(() => Bridges));
                    }
                    else
                    {
                        bl.bridges = new List<Bridge>();
                    }

                }
                return bridges;
            }

        }

        #endregion

        #region Ctor
        [Preserve]
        public BridgesList()
        {
        }

        #endregion

        #region Public Methods
        public static BridgesList Parse(string json)
        {
            // A null or empty string yields an empty list rather than reaching the deserializer.
            return string.IsNullOrEmpty(json) ? new BridgesList() : JsonConvert.DeserializeObject<BridgesList>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
        #endregion

    }

    /// <summary>
    /// Request payload naming an action and the bridge it applies to. Newtonsoft builds it through
    /// the constructor, matching parameter names to the action and bridgeId fields.
    /// </summary>
    public class Associate
    {
        #region JsonProperties
        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("bridgeId")]
        public string BridgeId { get; set; }
        #endregion

        #region Ctor
        public Associate(string action, string bridgeId)
        {
            Action = action;
            BridgeId = bridgeId;
        }
        #endregion

        #region Public Methods
        public static Associate Parse(string json)
        {
            return JsonConvert.DeserializeObject<Associate>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
        #endregion
    }

}
