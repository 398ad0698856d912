/*
 * Holds a server system function and its elements as Realm objects, filled from JSON through
 * FromJson. Opt-in serialization means only members marked JsonProperty are read or written.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;
using ExpressMapper.Extensions;
using Comm.Common;

namespace ByMeLib.DataModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SfServer : RealmObject
    {
        [JsonProperty("idsf")]
        public long Idsf { get; set; }

        [JsonProperty("sftype")]
        public string Sftype { get; set; }

        [JsonProperty("sstype")]
        public string Sstype { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("elements")]
        public IList<Element> Elements { get; }

        /// <summary>
        /// Sfuid has no JsonProperty, so FromJson leaves it null and the caller must set it before
        /// it can serve as the key.
        /// </summary>
        [PrimaryKey]
        public string Sfuid { get; set; }      

        public SfServer() { }

        public SfServer(SfServer sfServer)
        {
            Sfuid   = sfServer.Sfuid;
            Idsf    = sfServer.Idsf;
            Sftype  = sfServer.Sftype;
            Sstype  = sfServer.Sstype;
            Name    = sfServer.Name;
            // Elements is get-only, so the copied list comes from ExpressMapper.
            Elements = sfServer.Elements.Map<IList<Element>, IList<Element>>();
        }


        public static SfServer FromJson(string json) => JsonConvert.DeserializeObject<SfServer>(json, Converter.Settings);
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Element : RealmObject
    {
        [JsonProperty("sfetype")]
        public string Sfetype { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("enable")]
        public bool Enable { get; set; }
        
        [PrimaryKey]
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }

}
