/*
 * Describes a light reported by a bridge as a Realm-persisted object that also maps to JSON keys,
 * with Parse and Serialize using Newtonsoft.Json. Preserve keeps the members from being stripped
 * by the linker.
 */
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;

namespace ByMeLib.Models.PhilipsHue
{
    [Preserve(AllMembers = true)]
    public class LightHue : RealmObject
    {
        /// <summary>
        /// Realm needs a parameterless constructor to create the objects it reads back.
        /// </summary>
        [Preserve]
        public LightHue() { }

        public LightHue(string bridgeId, string lightId, string philipsName)
        {
            BridgeId = bridgeId;
            LightId = lightId;
            PhilipsName = philipsName;
        }

        [JsonProperty("bridgeId")]
        public string BridgeId { get; set; }

        [JsonProperty("lightId")]
        public string LightId { get; set; }

        [JsonProperty("typePhilips")]
        public string TypePhilips { get; set; }

        /// <summary>
        /// TypeByMeLightsHue is itself a RealmObject, so Realm stores this as a link to a separate
        /// object.
        /// </summary>
        [JsonProperty("typeByMe")]
        public TypeByMeLightsHue TypeByMe { get; set; }

        [JsonProperty("reachable")]
        public bool Reachable { get; set; }

        [JsonProperty("philipsName")]
        public string PhilipsName { get; set; }

        [JsonProperty("philipsRoom")]
        public string PhilipsRoom { get; set; }

        [JsonProperty("applicationId")]
        public string ApplicationId { get; set; }

        /// <summary>
        /// Realm requires list properties to be getter-only, so Newtonsoft.Json fills this list by
        /// adding items to the existing instance rather than assigning a new one.
        /// </summary>
        [JsonProperty("compatibleAppTypes")]
        public IList<string> CompatibleAppTypes { get; }

        public static LightHue Parse(string json)
        {
            return JsonConvert.DeserializeObject<LightHue>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
